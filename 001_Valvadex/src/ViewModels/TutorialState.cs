namespace Valvadex.ViewModels
{
    /// <summary>
    /// 튜토리얼 단계 (TutorialPageViewModel.State)
    /// </summary>
    public enum TutorialState
    {
        /// <summary>
        /// Members take ordinals 0 to 5 in listed order, so inserting or reordering members changes
        /// their numeric values.
        /// </summary>
        Paring,
        Registering,
        UpdateFirmware,
        Tts,
        Calibrate,
        ConnectService
    }
}
