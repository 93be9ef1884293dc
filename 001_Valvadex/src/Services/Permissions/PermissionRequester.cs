/*
 * Checks one permission through CrossPermissions, asks for it when it is Denied or Unknown, and
 * can show explanation alerts through the injected dialog service. Callers pass the permission and
 * dialog service to the constructor, set the alert texts with the three setter methods, then call
 * RequestPermissionAsync. The alerts read those texts only when they are displayed, so the texts
 * must be set first. Whichever branch runs, the result comes from a final status check, so it is
 * true only when the permission is Granted at the end.
 */
using Xamarin.Forms;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using Valvadex.TextResources;
using Prism.Services;

namespace Valvadex.Services.Permissions
{
    public class PermissionRequester
    {
        readonly Permission _permission;
        readonly IPageDialogService _dialogService;
        /// <summary>
        /// The rationale texts serve both the plain rationale alert and the go-to-settings alert,
        /// which has no texts of its own.
        /// </summary>
        string RationaleAlertTitle { get; set; }
        string RationaleAlertContent { get; set; }
        string DisabledAlertTitle { get; set; }
        string DisabledAlertContent { get; set; }
        string RestrictedAlertTitle { get; set; }
        string RestrictedAlertContent { get; set; }

        public PermissionRequester(Permission permission, IPageDialogService dialogService)
        {
            _permission = permission;
            _dialogService = dialogService;
        }

        public void SetRationaleAlertMessage(string title, string content)
        {
            this.RationaleAlertTitle = title;
            this.RationaleAlertContent = content;
        }

        /// <summary>
        /// Sets the disabled alert message, dealing with PermissionStatus.Disabled.
        /// </summary>
        public void SetDisabledAlertMessage(string title, string content)
        {
            this.DisabledAlertTitle = title;
            this.DisabledAlertContent = content;
        }

        public void SetRestrictionAlertMessage(string title, string content)
        {
            this.RestrictedAlertTitle = title;
            this.RestrictedAlertContent = content;
        }

        /// <summary>
        /// Requests the permission.
        /// </summary>
        /// <returns>Whether the permission is granted.</returns>
        /// <param name="showExplanationDialog">Whether explanation dialogs are shown.</param>
        public async Task<bool> RequestPermissionAsync(bool showExplanationDialog = false)
        {
            // The status is read before asking because the branch depends on it, and the iOS path
            // also compares it with the status after the request.
            var currentPermission = await CrossPermissions.Current.CheckPermissionStatusAsync(_permission);

            switch (currentPermission)
            {
                case PermissionStatus.Denied:
                case PermissionStatus.Unknown:
                    if (Device.RuntimePlatform == Device.iOS) // 另外處理：ios會自動詢問，但若用戶不點選拒絕/允許的話，現況會一直佔在原地
                    {
                        #region 自動提問

                        await CrossPermissions.Current.RequestPermissionsAsync(_permission);

                        var askedPermission = await CrossPermissions.Current.CheckPermissionStatusAsync(_permission);
                        // The settings alert needs Denied both before and after the request, so a
                        // first request from Unknown that ends in Denied shows no dialog.
                        if (currentPermission == PermissionStatus.Denied && askedPermission == PermissionStatus.Denied)
                        {
                            if (showExplanationDialog)
                                await ShowAlertGoSettingPage();
                        }

                        #endregion
                    }
                    else
                    {
                        #region 手動提問：當用戶不點選拒絕/允許的話，就會自動進入「應該顯示解釋對話框」內

                        await CrossPermissions.Current.RequestPermissionsAsync(_permission);

                        // isSure is true when the status is still Denied after the request.
                        var isSure = await CrossPermissions.Current.CheckPermissionStatusAsync(_permission) == PermissionStatus.Denied;

                        // A Denied status with no rationale wanted by the platform leads to the
                        // settings prompt; otherwise, if a rationale is wanted, the rationale
                        // alert is shown. The rationale check runs again in the else-if, and with
                        // showExplanationDialog false neither alert appears.
                        if (isSure && !await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(_permission) && showExplanationDialog)
                        {
                            await ShowAlertGoSettingPage();
                        }
                        else if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(_permission) && showExplanationDialog) // 應該顯示解釋對話框
                        {
                            await ShowRationaleAlert();
                        }

                        #endregion
                    }
                    break;
                // Disabled and Restricted are not requested again; they only get their own alert,
                // and only when explanations are asked for.
                case PermissionStatus.Disabled:
                    if (showExplanationDialog) await ShowDisabledAlert();
                    break;
                case PermissionStatus.Restricted: // 意即於「訪問受限制」
                    if (showExplanationDialog) await ShowRestrictedAlert();
                    break;
                default:
                    // PermissionStatus.Granted:
                    // 無需再驗證
                    break;
            }

            // The status is re-read instead of relying on the branch taken, so a Granted start
            // returns true and any other start returns true only if the request turned it into
            // Granted.
            var result = await CrossPermissions.Current.CheckPermissionStatusAsync(_permission);

            return result == PermissionStatus.Granted;
        }

        private async Task ShowRationaleAlert()
        {
            await _dialogService.DisplayAlertAsync(RationaleAlertTitle, RationaleAlertContent, CloseMessage);
        }

        private async Task ShowDisabledAlert()
        {
            await _dialogService.DisplayAlertAsync(DisabledAlertTitle, DisabledAlertContent, CloseMessage);
        }

        private async Task ShowRestrictedAlert()
        {
            await _dialogService.DisplayAlertAsync(RestrictedAlertTitle, RestrictedAlertContent, CloseMessage);
        }

        private async Task ShowAlertGoSettingPage()
        {
            // Prism returns true for the accept button, which here carries the settings text, and
            // false for cancel; only true opens the app's settings page.
            var response = await _dialogService.DisplayAlertAsync(RationaleAlertTitle, RationaleAlertContent, GoToSettingMessage, CancelMessage);

            if (response)
            {
                CrossPermissions.Current.OpenAppSettings();
            }
        }

        #region dialog param

        /// <summary>
        /// Button labels are read from TextResource on each access rather than being stored in
        /// fields.
        /// </summary>
        string CloseMessage => TextResource.Common_DialogClose;
        string GoToSettingMessage => TextResource.Common_Settings;
        string CancelMessage => TextResource.Common_Cancel;
        #endregion
    }
}
