/*
 * Navigation parameters carrying two flags, outdoor mode and voice feedback, plus the inherited
 * transition setting.
 */
using Valvadex.Core.UserControl;

namespace Valvadex.Core.NavigationParams
{
    public class DuringRunningNavigationParam : BaseNavigationParam
    {
        #region Input Parameters

        protected const string KeyIsOutdoor = "IsOutdoor";
        protected const string KeyIsVoiceFeedbackEnabled = "IsVoiceFeedbackEnabled";


        public bool IsOutdoor
        {
            // Unboxes to bool, so the key must hold a boxed bool; a stored null throws rather than
            // reading as false.
            get => (bool) this[KeyIsOutdoor];
            set => this.Add(KeyIsOutdoor, value);
        }

        public bool IsVoiceFeedbackEnabled
        {
            // Follows the same rule as IsOutdoor: the value must have been stored as a bool.
            get => (bool) this[KeyIsVoiceFeedbackEnabled];
            set => this.Add(KeyIsVoiceFeedbackEnabled, value);
        }

        #endregion

        #region Input constructors

        public DuringRunningNavigationParam(
            TransitionType transition = TransitionType.None)
            : base(transition) { }
        public DuringRunningNavigationParam() { }

        #endregion
    }
}
