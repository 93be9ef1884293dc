namespace Valvadex.Core.Services.Beans
{
    /// <summary>
    /// Success is the zero value, so an unset result reads as Success.
    /// </summary>
    public enum LocationInitResult
    {
        Success,
        /// <summary> GPS模块没有启用 </summary>
        ModuleDisabled,
        /// <summary> 初始化超时 </summary>
        Timeout,
        NoPermission
    }
}
