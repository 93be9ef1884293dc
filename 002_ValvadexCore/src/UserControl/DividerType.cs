namespace Valvadex.Core.UserControl
{
    /// <summary> 水滴状进度条分隔符样式 </summary>
    public enum DividerType
    {
        /// <summary>
        /// Clip is the zero value, so an unset divider style reads as Clip.
        /// </summary>
        Clip, Round
    }
}
