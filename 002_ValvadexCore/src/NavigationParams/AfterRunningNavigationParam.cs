/*
 * Typed navigation parameters that carry a temporary running record index alongside the inherited
 * transition setting.
 */
namespace Valvadex.Core.NavigationParams
{
    public class AfterRunningNavigationParam : BaseNavigationParam
    {
        #region Input Parameters

        protected const string KeyTempRunningRecordIndex = "TempRunningRecordIndex";

        public long TempRunningRecordIndex
        {
            // Unboxes to long, so the stored value must be a boxed long; an int stored under this
            // key throws InvalidCastException.
            get => (long)this[KeyTempRunningRecordIndex];
            set => this.Add(KeyTempRunningRecordIndex, value);
        }

        #endregion

        #region Input constructors

        public AfterRunningNavigationParam(
            UserControl.TransitionType transition = UserControl.TransitionType.None)
            : base(transition) { }
        public AfterRunningNavigationParam() { }

        #endregion
    }
}
