namespace Valvadex.ViewModels
{
    /// <summary>
    /// 화면 이동에 쓰는 페이지 이름
    /// </summary>
    public enum PageNames
    {
        /// <summary>
        /// Used through nameof to build navigation paths, so renaming a member changes its route.
        /// </summary>
        DeviceScanDialogPage,
        TutorialPage,
        FirmwareUpdatePage,
        CalibrationPage,
        LedSettingPage,
        TtsTestPage,
        NoticePage
    }
}
