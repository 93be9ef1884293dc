namespace Valvadex.Core.Services.Beans
{
    /// <summary>
    /// Members run from least to most usable; only Available is ready for positioning.
    /// </summary>
    public enum GpsModuleStatus
    {
        /// <summary> 设备不支持GPS </summary>
        NoFeature,
        /// <summary> 程序没有定位授权 </summary>
        NoPermission,
        /// <summary> GPS模块没有启用 </summary>
        Disabled,
        /// <summary> 正在初始化 </summary>
        Initializing,
        /// <summary> 可用于定位 </summary>
        Available
    }
}
