/*
 * Navigation parameters carrying the email address for a resend-email step, plus the inherited
 * transition setting.
 */
using Valvadex.Core.UserControl;

namespace Valvadex.Core.NavigationParams
{
    public class ResendEmailNavigationParam : BaseNavigationParam
    {
        #region Input Parameters

        protected const string KeyEmailAddress = "EmailAddress";

        public string EmailAddress
        {
            // A stored null comes back as null; any non-string value makes the cast throw
            // InvalidCastException.
            get => (string) this[KeyEmailAddress];
            set => this.Add(KeyEmailAddress, value);
        }

        #endregion

        #region Input constructors

        public ResendEmailNavigationParam(
            TransitionType transition = TransitionType.None)
            : base(transition) { }
        public ResendEmailNavigationParam() { }

        #endregion
    }
}
