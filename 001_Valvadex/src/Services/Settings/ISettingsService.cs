namespace Valvadex.Services.Settings
{
    // This lets the user switch to the OS settings function such as GPS or location.
    public interface ISettingsService
    {
        /// <summary>
        /// Both methods return void and give the caller no result.
        /// </summary>
        void OpenLocationSettings();
        void OpenBluetoothSettings();
    }
}
