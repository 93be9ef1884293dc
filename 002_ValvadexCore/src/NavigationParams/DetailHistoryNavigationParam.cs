/*
 * Navigation parameters carrying an optional running record index for a history detail view, plus
 * the inherited transition.
 */
namespace Valvadex.Core.NavigationParams
{
    public class DetailHistoryNavigationParam : BaseNavigationParam
    {
        #region Input Parameters

        protected const string KeyRunningRecordIndex = "RunningRecordIndex";

        public long? RunningRecordIndex
        {
            // Casting to long? accepts a stored null or a boxed long; a value boxed as any other
            // type throws.
            get => (long?) this[KeyRunningRecordIndex];
            set => this.Add(KeyRunningRecordIndex, value);
        }

        #endregion

        #region Input constructors

        public DetailHistoryNavigationParam(
            UserControl.TransitionType transition = UserControl.TransitionType.None)
            : base(transition) { }
        public DetailHistoryNavigationParam() { }

        #endregion
    }
}
