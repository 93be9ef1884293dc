/*
 * Navigation parameters carrying a password reset token string, plus the inherited transition
 * setting.
 */
namespace Valvadex.Core.NavigationParams
{
    public class PasswordResetNavigationParam : BaseNavigationParam
    {
        #region Input Parameters

        protected const string KeyToken = "Token";

        public string Token
        {
            // The string cast lets a stored null through but throws InvalidCastException for any
            // non-string value.
            get => (string) this[KeyToken];
            set => this.Add(KeyToken, value);
        }

        #endregion

        #region Input constructors

        public PasswordResetNavigationParam(
            UserControl.TransitionType transition = UserControl.TransitionType.None)
            : base(transition) { }
        public PasswordResetNavigationParam() { }

        #endregion
    }
}
