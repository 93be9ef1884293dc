namespace Valvadex.TextResources {
    using System.Reflection;

    /// <summary>
    ///   지역화된 문자열 등을 찾기 위한 강력한 형식의 리소스 클래스입니다.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class TextResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TextResource() {
        }
        
        /// <summary>
        ///   이 클래스에서 사용하는 캐시된 ResourceManager 인스턴스를 반환합니다.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Valvadex.TextResources.TextResource", typeof(TextResource).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   이 강력한 형식의 리소스 클래스를 사용하여 모든 리소스 조회에 대한 현재 스레드의 CurrentUICulture
        ///   속성을 재정의합니다.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AboutUsPage_LabelContentValvadex {
            get {
                return ResourceManager.GetString("AboutUsPage_LabelContentValvadex", resourceCulture);
            }
        }
        
        public static string AboutUsPage_LabelContentSoul {
            get {
                return ResourceManager.GetString("AboutUsPage_LabelContentSoul", resourceCulture);
            }
        }
        
        public static string AboutUsPage_SubTitle {
            get {
                return ResourceManager.GetString("AboutUsPage_SubTitle", resourceCulture);
            }
        }
        
        public static string AccountPage_ButtonDeleteAccount {
            get {
                return ResourceManager.GetString("AccountPage_ButtonDeleteAccount", resourceCulture);
            }
        }
        
        public static string AccountPage_LabelUserName {
            get {
                return ResourceManager.GetString("AccountPage_LabelUserName", resourceCulture);
            }
        }
        
        public static string AccountPage_LabelVerifyEmailNotVerified {
            get {
                return ResourceManager.GetString("AccountPage_LabelVerifyEmailNotVerified", resourceCulture);
            }
        }
        
        public static string AccountPage_LabelVerifyEmailVerified {
            get {
                return ResourceManager.GetString("AccountPage_LabelVerifyEmailVerified", resourceCulture);
            }
        }
        
        public static string ActivityView_LabelActivityTime {
            get {
                return ResourceManager.GetString("ActivityView_LabelActivityTime", resourceCulture);
            }
        }
        
        public static string ActivityView_LabelAltitude {
            get {
                return ResourceManager.GetString("ActivityView_LabelAltitude", resourceCulture);
            }
        }
        
        public static string ActivityView_LabelCadence {
            get {
                return ResourceManager.GetString("ActivityView_LabelCadence", resourceCulture);
            }
        }
        
        public static string ActivityView_LabelCalories {
            get {
                return ResourceManager.GetString("ActivityView_LabelCalories", resourceCulture);
            }
        }
        
        public static string ActivityView_LabelDistance {
            get {
                return ResourceManager.GetString("ActivityView_LabelDistance", resourceCulture);
            }
        }
        
        public static string ActivityView_LabelPace {
            get {
                return ResourceManager.GetString("ActivityView_LabelPace", resourceCulture);
            }
        }
        
        public static string ActivityView_LabelRunningTime {
            get {
                return ResourceManager.GetString("ActivityView_LabelRunningTime", resourceCulture);
            }
        }
        
        public static string ActivityView_LabelSpeed {
            get {
                return ResourceManager.GetString("ActivityView_LabelSpeed", resourceCulture);
            }
        }
        
        public static string ActivityView_LabelStepCount {
            get {
                return ResourceManager.GetString("ActivityView_LabelStepCount", resourceCulture);
            }
        }
        
        public static string ActivityView_LabelTitle {
            get {
                return ResourceManager.GetString("ActivityView_LabelTitle", resourceCulture);
            }
        }
        
        public static string ActivityView_LabelTotalTime {
            get {
                return ResourceManager.GetString("ActivityView_LabelTotalTime", resourceCulture);
            }
        }
        
        public static string ActivityView_LabelWalkingTime {
            get {
                return ResourceManager.GetString("ActivityView_LabelWalkingTime", resourceCulture);
            }
        }
        
        public static string ActivityView_Title {
            get {
                return ResourceManager.GetString("ActivityView_Title", resourceCulture);
            }
        }
        
        public static string CalibrationOverlayPage_LabelBeginSoon {
            get {
                return ResourceManager.GetString("CalibrationOverlayPage_LabelBeginSoon", resourceCulture);
            }
        }
        
        public static string CalibrationOverlayPage_LabelConnecting {
            get {
                return ResourceManager.GetString("CalibrationOverlayPage_LabelConnecting", resourceCulture);
            }
        }
        
        public static string CalibrationOverlayPage_LabelDone {
            get {
                return ResourceManager.GetString("CalibrationOverlayPage_LabelDone", resourceCulture);
            }
        }
        
        public static string CalibrationOverlayPage_LabelInProgress {
            get {
                return ResourceManager.GetString("CalibrationOverlayPage_LabelInProgress", resourceCulture);
            }
        }
        
        public static string CalibrationOverlayPage_LabelLookAhead {
            get {
                return ResourceManager.GetString("CalibrationOverlayPage_LabelLookAhead", resourceCulture);
            }
        }
        
        public static string CalibrationOverlayPage_LabelSuccess {
            get {
                return ResourceManager.GetString("CalibrationOverlayPage_LabelSuccess", resourceCulture);
            }
        }
        
        public static string CalibrationPage_ButtonStartCalibration {
            get {
                return ResourceManager.GetString("CalibrationPage_ButtonStartCalibration", resourceCulture);
            }
        }
        
        public static string CalibrationPage_LabelContent1 {
            get {
                return ResourceManager.GetString("CalibrationPage_LabelContent1", resourceCulture);
            }
        }
        
        public static string CalibrationPage_LabelContent2 {
            get {
                return ResourceManager.GetString("CalibrationPage_LabelContent2", resourceCulture);
            }
        }
        
        public static string CalibrationPage_LabelStep1Content {
            get {
                return ResourceManager.GetString("CalibrationPage_LabelStep1Content", resourceCulture);
            }
        }
        
        public static string CalibrationPage_LabelStep2Content {
            get {
                return ResourceManager.GetString("CalibrationPage_LabelStep2Content", resourceCulture);
            }
        }
        
        public static string CalibrationPage_LabelStep3 {
            get {
                return ResourceManager.GetString("CalibrationPage_LabelStep3", resourceCulture);
            }
        }
        
        public static string CalibrationPage_LabelStep3Content {
            get {
                return ResourceManager.GetString("CalibrationPage_LabelStep3Content", resourceCulture);
            }
        }
        
        public static string CalibrationPage_SubTitle {
            get {
                return ResourceManager.GetString("CalibrationPage_SubTitle", resourceCulture);
            }
        }
        
        public static string CalibrationPage_Title {
            get {
                return ResourceManager.GetString("CalibrationPage_Title", resourceCulture);
            }
        }
        
        public static string ChangePasswordPage_ButtonClose {
            get {
                return ResourceManager.GetString("ChangePasswordPage_ButtonClose", resourceCulture);
            }
        }
        
        public static string ChangePasswordPage_LabelConfirmPassword {
            get {
                return ResourceManager.GetString("ChangePasswordPage_LabelConfirmPassword", resourceCulture);
            }
        }
        
        public static string ChangePasswordPage_LabelOldPassword {
            get {
                return ResourceManager.GetString("ChangePasswordPage_LabelOldPassword", resourceCulture);
            }
        }
        
        public static string ChangePasswordPage_LabelPasswordIsEmpty {
            get {
                return ResourceManager.GetString("ChangePasswordPage_LabelPasswordIsEmpty", resourceCulture);
            }
        }
        
        public static string ChangePasswordPage_LabelPasswordIsIncorrect {
            get {
                return ResourceManager.GetString("ChangePasswordPage_LabelPasswordIsIncorrect", resourceCulture);
            }
        }
        
        public static string ChangePasswordPage_LabelVerifyPassword {
            get {
                return ResourceManager.GetString("ChangePasswordPage_LabelVerifyPassword", resourceCulture);
            }
        }
        
        public static string Common_AboutUs {
            get {
                return ResourceManager.GetString("Common_AboutUs", resourceCulture);
            }
        }
        
        public static string Common_Account {
            get {
                return ResourceManager.GetString("Common_Account", resourceCulture);
            }
        }
        
        public static string Common_Back {
            get {
                return ResourceManager.GetString("Common_Back", resourceCulture);
            }
        }
        
        public static string Common_ValvadexIsTheCreaterOfRunspect {
            get {
                return ResourceManager.GetString("Common_ValvadexIsTheCreaterOfRunspect", resourceCulture);
            }
        }
        
        public static string Common_Cadence {
            get {
                return ResourceManager.GetString("Common_Cadence", resourceCulture);
            }
        }
        
        public static string Common_Calibrate {
            get {
                return ResourceManager.GetString("Common_Calibrate", resourceCulture);
            }
        }
        
        public static string Common_Cancel {
            get {
                return ResourceManager.GetString("Common_Cancel", resourceCulture);
            }
        }
        
        public static string Common_ChangePassword {
            get {
                return ResourceManager.GetString("Common_ChangePassword", resourceCulture);
            }
        }
        
        public static string Common_Close {
            get {
                return ResourceManager.GetString("Common_Close", resourceCulture);
            }
        }
        
        public static string Common_Cm {
            get {
                return ResourceManager.GetString("Common_Cm", resourceCulture);
            }
        }
        
        public static string Common_Confirm {
            get {
                return ResourceManager.GetString("Common_Confirm", resourceCulture);
            }
        }
        
        public static string Common_ConnectionFailed {
            get {
                return ResourceManager.GetString("Common_ConnectionFailed", resourceCulture);
            }
        }
        
        public static string Common_Continue {
            get {
                return ResourceManager.GetString("Common_Continue", resourceCulture);
            }
        }
        
        public static string Common_CreateNewPasswordBetween8to16 {
            get {
                return ResourceManager.GetString("Common_CreateNewPasswordBetween8to16", resourceCulture);
            }
        }
        
        public static string Common_CultureInfo {
            get {
                return ResourceManager.GetString("Common_CultureInfo", resourceCulture);
            }
        }
        
        public static string Common_Delete {
            get {
                return ResourceManager.GetString("Common_Delete", resourceCulture);
            }
        }
        
        public static string Common_DeleteAccount {
            get {
                return ResourceManager.GetString("Common_DeleteAccount", resourceCulture);
            }
        }
        
        public static string Common_DeviceRegisteredAlert {
            get {
                return ResourceManager.GetString("Common_DeviceRegisteredAlert", resourceCulture);
            }
        }
        
        public static string Common_DialogAlreadyMemberConfirmTitle {
            get {
                return ResourceManager.GetString("Common_DialogAlreadyMemberConfirmTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogAlreadyMemberContent {
            get {
                return ResourceManager.GetString("Common_DialogAlreadyMemberContent", resourceCulture);
            }
        }
        
        public static string Common_DialogAlreadyMemberTitle {
            get {
                return ResourceManager.GetString("Common_DialogAlreadyMemberTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogAppUpdateIsRequiredContent {
            get {
                return ResourceManager.GetString("Common_DialogAppUpdateIsRequiredContent", resourceCulture);
            }
        }
        
        public static string Common_DialogAppUpdateIsRequiredTitle {
            get {
                return ResourceManager.GetString("Common_DialogAppUpdateIsRequiredTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogBatteryCautionConfirm {
            get {
                return ResourceManager.GetString("Common_DialogBatteryCautionConfirm", resourceCulture);
            }
        }
        
        public static string Common_DialogBatteryCautionContent {
            get {
                return ResourceManager.GetString("Common_DialogBatteryCautionContent", resourceCulture);
            }
        }
        
        public static string Common_DialogBleDeviceDisconnectedContent {
            get {
                return ResourceManager.GetString("Common_DialogBleDeviceDisconnectedContent", resourceCulture);
            }
        }
        
        public static string Common_DialogBleLocationPermissionContent {
            get {
                return ResourceManager.GetString("Common_DialogBleLocationPermissionContent", resourceCulture);
            }
        }
        
        public static string Common_DialogBleLocationPermissionTitle {
            get {
                return ResourceManager.GetString("Common_DialogBleLocationPermissionTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogBleTitle {
            get {
                return ResourceManager.GetString("Common_DialogBleTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogBleTurnOnRequiredContent {
            get {
                return ResourceManager.GetString("Common_DialogBleTurnOnRequiredContent", resourceCulture);
            }
        }
        
        public static string Common_DialogCalibrationFailedContent {
            get {
                return ResourceManager.GetString("Common_DialogCalibrationFailedContent", resourceCulture);
            }
        }
        
        public static string Common_DialogCalibrationFailedTitle {
            get {
                return ResourceManager.GetString("Common_DialogCalibrationFailedTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogCannotFindDevice {
            get {
                return ResourceManager.GetString("Common_DialogCannotFindDevice", resourceCulture);
            }
        }
        
        public static string Common_DialogClose {
            get {
                return ResourceManager.GetString("Common_DialogClose", resourceCulture);
            }
        }
        
        public static string Common_DialogConnect {
            get {
                return ResourceManager.GetString("Common_DialogConnect", resourceCulture);
            }
        }
        
        public static string Common_DialogConnectDeviceContent {
            get {
                return ResourceManager.GetString("Common_DialogConnectDeviceContent", resourceCulture);
            }
        }
        
        public static string Common_DialogConnectDeviceTitle {
            get {
                return ResourceManager.GetString("Common_DialogConnectDeviceTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogConnectionFailedContent {
            get {
                return ResourceManager.GetString("Common_DialogConnectionFailedContent", resourceCulture);
            }
        }
        
        public static string Common_DialogConnectStravaContent {
            get {
                return ResourceManager.GetString("Common_DialogConnectStravaContent", resourceCulture);
            }
        }
        
        public static string Common_DialogConnectStravaTitle {
            get {
                return ResourceManager.GetString("Common_DialogConnectStravaTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogContinue {
            get {
                return ResourceManager.GetString("Common_DialogContinue", resourceCulture);
            }
        }
        
        public static string Common_DialogDeleteAccountContent {
            get {
                return ResourceManager.GetString("Common_DialogDeleteAccountContent", resourceCulture);
            }
        }
        
        public static string Common_DialogDeleteAccountTitle {
            get {
                return ResourceManager.GetString("Common_DialogDeleteAccountTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogDeleteErrorOccuredContent {
            get {
                return ResourceManager.GetString("Common_DialogDeleteErrorOccuredContent", resourceCulture);
            }
        }
        
        public static string Common_DialogDeleteErrorOccuredTitle {
            get {
                return ResourceManager.GetString("Common_DialogDeleteErrorOccuredTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogDeleteRunningRecordContent {
            get {
                return ResourceManager.GetString("Common_DialogDeleteRunningRecordContent", resourceCulture);
            }
        }
        
        public static string Common_DialogDeleteRunningRecordTitle {
            get {
                return ResourceManager.GetString("Common_DialogDeleteRunningRecordTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogDeviceErrorContent {
            get {
                return ResourceManager.GetString("Common_DialogDeviceErrorContent", resourceCulture);
            }
        }
        
        public static string Common_DialogDeviceErrorTitle {
            get {
                return ResourceManager.GetString("Common_DialogDeviceErrorTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogDeviceNotFoundContentAndroid {
            get {
                return ResourceManager.GetString("Common_DialogDeviceNotFoundContentAndroid", resourceCulture);
            }
        }
        
        public static string Common_DialogDeviceNotFoundContentiOS {
            get {
                return ResourceManager.GetString("Common_DialogDeviceNotFoundContentiOS", resourceCulture);
            }
        }
        
        public static string Common_DialogDeviceNotFoundTitle {
            get {
                return ResourceManager.GetString("Common_DialogDeviceNotFoundTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogDeviceRequiredContent {
            get {
                return ResourceManager.GetString("Common_DialogDeviceRequiredContent", resourceCulture);
            }
        }
        
        public static string Common_DialogDeviceRequiredLearnMore {
            get {
                return ResourceManager.GetString("Common_DialogDeviceRequiredLearnMore", resourceCulture);
            }
        }
        
        public static string Common_DialogDeviceRequiredTitle {
            get {
                return ResourceManager.GetString("Common_DialogDeviceRequiredTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogDisconnect {
            get {
                return ResourceManager.GetString("Common_DialogDisconnect", resourceCulture);
            }
        }
        
        public static string Common_DialogDisconnectStravaContent {
            get {
                return ResourceManager.GetString("Common_DialogDisconnectStravaContent", resourceCulture);
            }
        }
        
        public static string Common_DialogDisconnectStravaTitle {
            get {
                return ResourceManager.GetString("Common_DialogDisconnectStravaTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogEmailResentContent {
            get {
                return ResourceManager.GetString("Common_DialogEmailResentContent", resourceCulture);
            }
        }
        
        public static string Common_DialogEmailResentTitle {
            get {
                return ResourceManager.GetString("Common_DialogEmailResentTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogFirmwareInstallationCancelContent {
            get {
                return ResourceManager.GetString("Common_DialogFirmwareInstallationCancelContent", resourceCulture);
            }
        }
        
        public static string Common_DialogFirmwareInstallationCancelTitle {
            get {
                return ResourceManager.GetString("Common_DialogFirmwareInstallationCancelTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogFirmwareUpdateFaileContent {
            get {
                return ResourceManager.GetString("Common_DialogFirmwareUpdateFaileContent", resourceCulture);
            }
        }
        
        public static string Common_DialogFirmwareUpdateFaileTitle {
            get {
                return ResourceManager.GetString("Common_DialogFirmwareUpdateFaileTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogFirmwareUpdateRequiredContent {
            get {
                return ResourceManager.GetString("Common_DialogFirmwareUpdateRequiredContent", resourceCulture);
            }
        }
        
        public static string Common_DialogFirmwareUpdateRequiredTitle {
            get {
                return ResourceManager.GetString("Common_DialogFirmwareUpdateRequiredTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogFirmwareUpdateRequiredUpdate {
            get {
                return ResourceManager.GetString("Common_DialogFirmwareUpdateRequiredUpdate", resourceCulture);
            }
        }
        
        public static string Common_DialogGoBackTutorialContent {
            get {
                return ResourceManager.GetString("Common_DialogGoBackTutorialContent", resourceCulture);
            }
        }
        
        public static string Common_DialogGoBackTutorialTitle {
            get {
                return ResourceManager.GetString("Common_DialogGoBackTutorialTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogGPSTitle {
            get {
                return ResourceManager.GetString("Common_DialogGPSTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogLater {
            get {
                return ResourceManager.GetString("Common_DialogLater", resourceCulture);
            }
        }
        
        public static string Common_DialogLedBleDeviceRequiredContent {
            get {
                return ResourceManager.GetString("Common_DialogLedBleDeviceRequiredContent", resourceCulture);
            }
        }
        
        public static string Common_DialogLedSettingTimeoutContent {
            get {
                return ResourceManager.GetString("Common_DialogLedSettingTimeoutContent", resourceCulture);
            }
        }
        
        public static string Common_DialogLedSettingTimeoutTitle {
            get {
                return ResourceManager.GetString("Common_DialogLedSettingTimeoutTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogLicenseAgreementButton {
            get {
                return ResourceManager.GetString("Common_DialogLicenseAgreementButton", resourceCulture);
            }
        }
        
        public static string Common_DialogLicenseAgreementContent {
            get {
                return ResourceManager.GetString("Common_DialogLicenseAgreementContent", resourceCulture);
            }
        }
        
        public static string Common_DialogLicenseAgreementTitle {
            get {
                return ResourceManager.GetString("Common_DialogLicenseAgreementTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogLocationServiceContent {
            get {
                return ResourceManager.GetString("Common_DialogLocationServiceContent", resourceCulture);
            }
        }
        
        public static string Common_DialogNetworkNotConnectedContent {
            get {
                return ResourceManager.GetString("Common_DialogNetworkNotConnectedContent", resourceCulture);
            }
        }
        
        public static string Common_DialogNetworkNotConnectedTitle {
            get {
                return ResourceManager.GetString("Common_DialogNetworkNotConnectedTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogNoDeviceContent {
            get {
                return ResourceManager.GetString("Common_DialogNoDeviceContent", resourceCulture);
            }
        }
        
        public static string Common_DialogNoDeviceRegister {
            get {
                return ResourceManager.GetString("Common_DialogNoDeviceRegister", resourceCulture);
            }
        }
        
        public static string Common_DialogNoDeviceTitle {
            get {
                return ResourceManager.GetString("Common_DialogNoDeviceTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogNotCalibratedCalibrate {
            get {
                return ResourceManager.GetString("Common_DialogNotCalibratedCalibrate", resourceCulture);
            }
        }
        
        public static string Common_DialogNotCalibratedContent {
            get {
                return ResourceManager.GetString("Common_DialogNotCalibratedContent", resourceCulture);
            }
        }
        
        public static string Common_DialogNotCalibratedTitle {
            get {
                return ResourceManager.GetString("Common_DialogNotCalibratedTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogPermissionAppleHealthContent {
            get {
                return ResourceManager.GetString("Common_DialogPermissionAppleHealthContent", resourceCulture);
            }
        }
        
        public static string Common_DialogPermissionAppleHealthTitle {
            get {
                return ResourceManager.GetString("Common_DialogPermissionAppleHealthTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogPowerSavingModeContent {
            get {
                return ResourceManager.GetString("Common_DialogPowerSavingModeContent", resourceCulture);
            }
        }
        
        public static string Common_DialogPowerSavingModeTitle {
            get {
                return ResourceManager.GetString("Common_DialogPowerSavingModeTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogProfileIsIncompleteContent {
            get {
                return ResourceManager.GetString("Common_DialogProfileIsIncompleteContent", resourceCulture);
            }
        }
        
        public static string Common_DialogProfileIsIncompleteTitle {
            get {
                return ResourceManager.GetString("Common_DialogProfileIsIncompleteTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogRestrictionsContent {
            get {
                return ResourceManager.GetString("Common_DialogRestrictionsContent", resourceCulture);
            }
        }
        
        public static string Common_DialogRestrictionsTitle {
            get {
                return ResourceManager.GetString("Common_DialogRestrictionsTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogSkipSetupContent {
            get {
                return ResourceManager.GetString("Common_DialogSkipSetupContent", resourceCulture);
            }
        }
        
        public static string Common_DialogSkipSetupSkipAll {
            get {
                return ResourceManager.GetString("Common_DialogSkipSetupSkipAll", resourceCulture);
            }
        }
        
        public static string Common_DialogSkipSetupTitle {
            get {
                return ResourceManager.GetString("Common_DialogSkipSetupTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogStoragePermissionContent {
            get {
                return ResourceManager.GetString("Common_DialogStoragePermissionContent", resourceCulture);
            }
        }
        
        public static string Common_DialogStoragePermissionTitle {
            get {
                return ResourceManager.GetString("Common_DialogStoragePermissionTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogTtsInstallContent {
            get {
                return ResourceManager.GetString("Common_DialogTtsInstallContent", resourceCulture);
            }
        }
        
        public static string Common_DialogTtsInstallTitle {
            get {
                return ResourceManager.GetString("Common_DialogTtsInstallTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogTurnOnGPSTitle {
            get {
                return ResourceManager.GetString("Common_DialogTurnOnGPSTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogTurnOnLocationServiceContent {
            get {
                return ResourceManager.GetString("Common_DialogTurnOnLocationServiceContent", resourceCulture);
            }
        }
        
        public static string Common_DialogTurnOnLocationServiceTitle {
            get {
                return ResourceManager.GetString("Common_DialogTurnOnLocationServiceTitle", resourceCulture);
            }
        }
        
        public static string Common_DialogUpdateUserApiNotSupportedContent {
            get {
                return ResourceManager.GetString("Common_DialogUpdateUserApiNotSupportedContent", resourceCulture);
            }
        }
        
        public static string Common_DialogUpdateUserApiNotSupportedOK {
            get {
                return ResourceManager.GetString("Common_DialogUpdateUserApiNotSupportedOK", resourceCulture);
            }
        }
        
        public static string Common_DialogUpdateUserApiNotSupportedTitle {
            get {
                return ResourceManager.GetString("Common_DialogUpdateUserApiNotSupportedTitle", resourceCulture);
            }
        }
        
        public static string Common_Done {
            get {
                return ResourceManager.GetString("Common_Done", resourceCulture);
            }
        }
        
        public static string Common_EditTitle {
            get {
                return ResourceManager.GetString("Common_EditTitle", resourceCulture);
            }
        }
        
        public static string Common_Email {
            get {
                return ResourceManager.GetString("Common_Email", resourceCulture);
            }
        }
        
        public static string Common_EmailSentAlert {
            get {
                return ResourceManager.GetString("Common_EmailSentAlert", resourceCulture);
            }
        }
        
        public static string Common_FAQ {
            get {
                return ResourceManager.GetString("Common_FAQ", resourceCulture);
            }
        }
        
        public static string Common_FirmwareUpdate {
            get {
                return ResourceManager.GetString("Common_FirmwareUpdate", resourceCulture);
            }
        }
        
        public static string Common_HeadAngle {
            get {
                return ResourceManager.GetString("Common_HeadAngle", resourceCulture);
            }
        }
        
        public static string Common_Inch {
            get {
                return ResourceManager.GetString("Common_Inch", resourceCulture);
            }
        }
        
        public static string Common_Kg {
            get {
                return ResourceManager.GetString("Common_Kg", resourceCulture);
            }
        }
        
        public static string Common_LabelEdit {
            get {
                return ResourceManager.GetString("Common_LabelEdit", resourceCulture);
            }
        }
        
        public static string Common_LabelFinish {
            get {
                return ResourceManager.GetString("Common_LabelFinish", resourceCulture);
            }
        }
        
        public static string Common_LabelNext {
            get {
                return ResourceManager.GetString("Common_LabelNext", resourceCulture);
            }
        }
        
        public static string Common_LegalAndPrivacy {
            get {
                return ResourceManager.GetString("Common_LegalAndPrivacy", resourceCulture);
            }
        }
        
        public static string Common_Login {
            get {
                return ResourceManager.GetString("Common_Login", resourceCulture);
            }
        }
        
        public static string Common_M {
            get {
                return ResourceManager.GetString("Common_M", resourceCulture);
            }
        }
        
        public static string Common_Ms {
            get {
                return ResourceManager.GetString("Common_Ms", resourceCulture);
            }
        }
        
        public static string Common_MyDevice {
            get {
                return ResourceManager.GetString("Common_MyDevice", resourceCulture);
            }
        }
        
        public static string Common_NewPassword {
            get {
                return ResourceManager.GetString("Common_NewPassword", resourceCulture);
            }
        }
        
        public static string Common_NotificationStateInitializing {
            get {
                return ResourceManager.GetString("Common_NotificationStateInitializing", resourceCulture);
            }
        }
        
        public static string Common_NotificationStateRunningBriefing {
            get {
                return ResourceManager.GetString("Common_NotificationStateRunningBriefing", resourceCulture);
            }
        }
        
        public static string Common_OK {
            get {
                return ResourceManager.GetString("Common_OK", resourceCulture);
            }
        }
        
        public static string Common_OnOff {
            get {
                return ResourceManager.GetString("Common_OnOff", resourceCulture);
            }
        }
        
        public static string Common_OrLoginWithEmail {
            get {
                return ResourceManager.GetString("Common_OrLoginWithEmail", resourceCulture);
            }
        }
        
        public static string Common_OrRegisterWithEmail {
            get {
                return ResourceManager.GetString("Common_OrRegisterWithEmail", resourceCulture);
            }
        }
        
        public static string Common_Pace {
            get {
                return ResourceManager.GetString("Common_Pace", resourceCulture);
            }
        }
        
        public static string Common_PasswordChangeConfirmOK {
            get {
                return ResourceManager.GetString("Common_PasswordChangeConfirmOK", resourceCulture);
            }
        }
        
        public static string Common_PasswordChangeConfirmTitle {
            get {
                return ResourceManager.GetString("Common_PasswordChangeConfirmTitle", resourceCulture);
            }
        }
        
        public static string Common_PercentSign {
            get {
                return ResourceManager.GetString("Common_PercentSign", resourceCulture);
            }
        }
        
        public static string Common_PersonalLocationInfo {
            get {
                return ResourceManager.GetString("Common_PersonalLocationInfo", resourceCulture);
            }
        }
        
        public static string Common_PersonalSensitiveInfo {
            get {
                return ResourceManager.GetString("Common_PersonalSensitiveInfo", resourceCulture);
            }
        }
        
        public static string Common_PleaseLoginAgain {
            get {
                return ResourceManager.GetString("Common_PleaseLoginAgain", resourceCulture);
            }
        }
        
        public static string Common_PrivacyPolicy {
            get {
                return ResourceManager.GetString("Common_PrivacyPolicy", resourceCulture);
            }
        }
        
        public static string Common_Profile {
            get {
                return ResourceManager.GetString("Common_Profile", resourceCulture);
            }
        }
        
        public static string Common_Registered {
            get {
                return ResourceManager.GetString("Common_Registered", resourceCulture);
            }
        }
        
        public static string Common_Retry {
            get {
                return ResourceManager.GetString("Common_Retry", resourceCulture);
            }
        }
        
        public static string Common_Save {
            get {
                return ResourceManager.GetString("Common_Save", resourceCulture);
            }
        }
        
        public static string Common_Settings {
            get {
                return ResourceManager.GetString("Common_Settings", resourceCulture);
            }
        }
        
        public static string Common_Share {
            get {
                return ResourceManager.GetString("Common_Share", resourceCulture);
            }
        }
        
        public static string Common_ShareAndTransfer {
            get {
                return ResourceManager.GetString("Common_ShareAndTransfer", resourceCulture);
            }
        }
        
        public static string Common_Shock {
            get {
                return ResourceManager.GetString("Common_Shock", resourceCulture);
            }
        }
        
        public static string Common_Spm {
            get {
                return ResourceManager.GetString("Common_Spm", resourceCulture);
            }
        }
        
        public static string Common_Symmetry {
            get {
                return ResourceManager.GetString("Common_Symmetry", resourceCulture);
            }
        }
        
        public static string Common_TermsAndConditions {
            get {
                return ResourceManager.GetString("Common_TermsAndConditions", resourceCulture);
            }
        }
        
        public static string Common_TtsEngineFailedContent {
            get {
                return ResourceManager.GetString("Common_TtsEngineFailedContent", resourceCulture);
            }
        }
        
        public static string Common_TtsEngineFailedTitle {
            get {
                return ResourceManager.GetString("Common_TtsEngineFailedTitle", resourceCulture);
            }
        }
        
        public static string Common_UnitCalories {
            get {
                return ResourceManager.GetString("Common_UnitCalories", resourceCulture);
            }
        }
        
        public static string Common_UnitDatePostfix {
            get {
                return ResourceManager.GetString("Common_UnitDatePostfix", resourceCulture);
            }
        }
        
        public static string Common_UnitFeet {
            get {
                return ResourceManager.GetString("Common_UnitFeet", resourceCulture);
            }
        }
        
        public static string Common_UnitKilometer {
            get {
                return ResourceManager.GetString("Common_UnitKilometer", resourceCulture);
            }
        }
        
        public static string Common_UnitKilometerPerHour {
            get {
                return ResourceManager.GetString("Common_UnitKilometerPerHour", resourceCulture);
            }
        }
        
        public static string Common_UnitLegStiffness {
            get {
                return ResourceManager.GetString("Common_UnitLegStiffness", resourceCulture);
            }
        }
        
        public static string Common_UnitMile {
            get {
                return ResourceManager.GetString("Common_UnitMile", resourceCulture);
            }
        }
        
        public static string Common_UnitMilePerHour {
            get {
                return ResourceManager.GetString("Common_UnitMilePerHour", resourceCulture);
            }
        }
        
        public static string Common_UnitMinute {
            get {
                return ResourceManager.GetString("Common_UnitMinute", resourceCulture);
            }
        }
        
        public static string Common_UnitPound {
            get {
                return ResourceManager.GetString("Common_UnitPound", resourceCulture);
            }
        }
        
        public static string Common_VoiceCoach {
            get {
                return ResourceManager.GetString("Common_VoiceCoach", resourceCulture);
            }
        }
        
        public static string Common_YourPasswordCannotContain {
            get {
                return ResourceManager.GetString("Common_YourPasswordCannotContain", resourceCulture);
            }
        }
        
        public static string Common_YourPasswordMustBe8to16 {
            get {
                return ResourceManager.GetString("Common_YourPasswordMustBe8to16", resourceCulture);
            }
        }
        
        public static string ConnectedServicesPage_LabelAppleHealth {
            get {
                return ResourceManager.GetString("ConnectedServicesPage_LabelAppleHealth", resourceCulture);
            }
        }
        
        public static string ConnectedServicesPage_LabelConnected {
            get {
                return ResourceManager.GetString("ConnectedServicesPage_LabelConnected", resourceCulture);
            }
        }
        
        public static string ConnectedServicesPage_LabelNotConnected {
            get {
                return ResourceManager.GetString("ConnectedServicesPage_LabelNotConnected", resourceCulture);
            }
        }
        
        public static string ConnectedServicesPage_LabelStrava {
            get {
                return ResourceManager.GetString("ConnectedServicesPage_LabelStrava", resourceCulture);
            }
        }
        
        public static string ConnectedServicesPage_Title {
            get {
                return ResourceManager.GetString("ConnectedServicesPage_Title", resourceCulture);
            }
        }
        
        public static string DeleteAccountConfirmPage_LabelContent {
            get {
                return ResourceManager.GetString("DeleteAccountConfirmPage_LabelContent", resourceCulture);
            }
        }
        
        public static string DeleteAccountConfirmPage_LabelDone {
            get {
                return ResourceManager.GetString("DeleteAccountConfirmPage_LabelDone", resourceCulture);
            }
        }
        
        public static string DeleteAccountConfirmPage_Title {
            get {
                return ResourceManager.GetString("DeleteAccountConfirmPage_Title", resourceCulture);
            }
        }
        
        public static string DeleteAccountPage_LabelContent {
            get {
                return ResourceManager.GetString("DeleteAccountPage_LabelContent", resourceCulture);
            }
        }
        
        public static string DeleteAccountPage_LabelDelete {
            get {
                return ResourceManager.GetString("DeleteAccountPage_LabelDelete", resourceCulture);
            }
        }
        
        public static string DeleteAccountPage_LabelPlaceholderTypeDelete {
            get {
                return ResourceManager.GetString("DeleteAccountPage_LabelPlaceholderTypeDelete", resourceCulture);
            }
        }
        
        public static string DeleteAccountPage_LabelTypeDelete {
            get {
                return ResourceManager.GetString("DeleteAccountPage_LabelTypeDelete", resourceCulture);
            }
        }
        
        public static string DetectEuPage_LabelCountry {
            get {
                return ResourceManager.GetString("DetectEuPage_LabelCountry", resourceCulture);
            }
        }
        
        public static string DetectEuPage_LabelLawExplanation {
            get {
                return ResourceManager.GetString("DetectEuPage_LabelLawExplanation", resourceCulture);
            }
        }
        
        public static string DetectEuPage_SubTitle {
            get {
                return ResourceManager.GetString("DetectEuPage_SubTitle", resourceCulture);
            }
        }
        
        public static string DeviceScanDialogPage_LabelChooseBiomechEngine {
            get {
                return ResourceManager.GetString("DeviceScanDialogPage_LabelChooseBiomechEngine", resourceCulture);
            }
        }
        
        public static string DeviceScanDialogPage_LabelRegister {
            get {
                return ResourceManager.GetString("DeviceScanDialogPage_LabelRegister", resourceCulture);
            }
        }
        
        public static string DeviceScanDialogPage_LabelRescan {
            get {
                return ResourceManager.GetString("DeviceScanDialogPage_LabelRescan", resourceCulture);
            }
        }
        
        public static string DuringRunningPage_ButtonConnecting {
            get {
                return ResourceManager.GetString("DuringRunningPage_ButtonConnecting", resourceCulture);
            }
        }
        
        public static string DuringRunningPage_ButtonQuit {
            get {
                return ResourceManager.GetString("DuringRunningPage_ButtonQuit", resourceCulture);
            }
        }
        
        public static string DuringRunningPage_ButtonReconnect {
            get {
                return ResourceManager.GetString("DuringRunningPage_ButtonReconnect", resourceCulture);
            }
        }
        
        public static string DuringRunningPage_ButtonStartRun {
            get {
                return ResourceManager.GetString("DuringRunningPage_ButtonStartRun", resourceCulture);
            }
        }
        
        public static string DuringRunningPage_LabelBiomechEngine {
            get {
                return ResourceManager.GetString("DuringRunningPage_LabelBiomechEngine", resourceCulture);
            }
        }
        
        public static string DuringRunningPage_LabelLocationService {
            get {
                return ResourceManager.GetString("DuringRunningPage_LabelLocationService", resourceCulture);
            }
        }
        
        public static string EmailVerificationMailContent {
            get {
                return ResourceManager.GetString("EmailVerificationMailContent", resourceCulture);
            }
        }
        
        public static string EmailVerificationMailTitle {
            get {
                return ResourceManager.GetString("EmailVerificationMailTitle", resourceCulture);
            }
        }
        
        public static string EmailVerificationPage_ButtonResend {
            get {
                return ResourceManager.GetString("EmailVerificationPage_ButtonResend", resourceCulture);
            }
        }
        
        public static string EmailVerificationPage_ButtonSkip {
            get {
                return ResourceManager.GetString("EmailVerificationPage_ButtonSkip", resourceCulture);
            }
        }
        
        public static string EmailVerificationPage_LabelContent {
            get {
                return ResourceManager.GetString("EmailVerificationPage_LabelContent", resourceCulture);
            }
        }
        
        public static string EmailVerificationPage_LabelEmailVerified {
            get {
                return ResourceManager.GetString("EmailVerificationPage_LabelEmailVerified", resourceCulture);
            }
        }
        
        public static string EmailVerificationPage_LabelSentTo {
            get {
                return ResourceManager.GetString("EmailVerificationPage_LabelSentTo", resourceCulture);
            }
        }
        
        public static string EmailVerificationPage_Title {
            get {
                return ResourceManager.GetString("EmailVerificationPage_Title", resourceCulture);
            }
        }
        
        public static string EnterNewPasswordPage_LabelConfirmPassword {
            get {
                return ResourceManager.GetString("EnterNewPasswordPage_LabelConfirmPassword", resourceCulture);
            }
        }
        
        public static string EnterNewPasswordPage_LabelPasswordNotMatch {
            get {
                return ResourceManager.GetString("EnterNewPasswordPage_LabelPasswordNotMatch", resourceCulture);
            }
        }
        
        public static string EuWelcomePage_LabelAgree {
            get {
                return ResourceManager.GetString("EuWelcomePage_LabelAgree", resourceCulture);
            }
        }
        
        public static string EuWelcomePage_LabelContent {
            get {
                return ResourceManager.GetString("EuWelcomePage_LabelContent", resourceCulture);
            }
        }
        
        public static string EuWelcomePage_Title {
            get {
                return ResourceManager.GetString("EuWelcomePage_Title", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDataTrackingAndCollectingContent1 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingContent1", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDataTrackingAndCollectingContent2 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingContent2", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDataTrackingAndCollectingContent3 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingContent3", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDataTrackingAndCollectingContent4 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingContent4", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDataTrackingAndCollectingContent5 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingContent5", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDataTrackingAndCollectingIssues {
            get {
                return ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingIssues", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDataTrackingAndCollectingSubTitle1 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingSubTitle1", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDataTrackingAndCollectingSubTitle2 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingSubTitle2", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDataTrackingAndCollectingSubTitle3 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingSubTitle3", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDataTrackingAndCollectingSubTitle4 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingSubTitle4", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDataTrackingAndCollectingSubTitle5 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingSubTitle5", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDeviceAndConnectionContent1 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionContent1", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDeviceAndConnectionContent2 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionContent2", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDeviceAndConnectionContent3 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionContent3", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDeviceAndConnectionContent4 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionContent4", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDeviceAndConnectionIssues {
            get {
                return ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionIssues", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDeviceAndConnectionSubTitle1 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionSubTitle1", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDeviceAndConnectionSubTitle2 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionSubTitle2", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDeviceAndConnectionSubTitle3 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionSubTitle3", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelDeviceAndConnectionSubTitle4 {
            get {
                return ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionSubTitle4", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelOthers {
            get {
                return ResourceManager.GetString("FaqPage_LabelOthers", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelOthersContent1 {
            get {
                return ResourceManager.GetString("FaqPage_LabelOthersContent1", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelOthersContent2 {
            get {
                return ResourceManager.GetString("FaqPage_LabelOthersContent2", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelOthersSubTitle1 {
            get {
                return ResourceManager.GetString("FaqPage_LabelOthersSubTitle1", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelOthersSubTitle2 {
            get {
                return ResourceManager.GetString("FaqPage_LabelOthersSubTitle2", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelVoiceCoachingAndSoundContent1 {
            get {
                return ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundContent1", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelVoiceCoachingAndSoundContent2 {
            get {
                return ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundContent2", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelVoiceCoachingAndSoundContent3 {
            get {
                return ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundContent3", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelVoiceCoachingAndSoundContent4 {
            get {
                return ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundContent4", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelVoiceCoachingAndSoundContent5 {
            get {
                return ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundContent5", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelVoiceCoachingAndSoundIssues {
            get {
                return ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundIssues", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelVoiceCoachingAndSoundSubTitle1 {
            get {
                return ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundSubTitle1", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelVoiceCoachingAndSoundSubTitle2 {
            get {
                return ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundSubTitle2", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelVoiceCoachingAndSoundSubTitle3 {
            get {
                return ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundSubTitle3", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelVoiceCoachingAndSoundSubTitle4 {
            get {
                return ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundSubTitle4", resourceCulture);
            }
        }
        
        public static string FaqPage_LabelVoiceCoachingAndSoundSubTitle5 {
            get {
                return ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundSubTitle5", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelAllCoaching {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelAllCoaching", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelClose {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelClose", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelCoachingSensitivity {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelCoachingSensitivity", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelGoal {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelGoal", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelGoalSettings {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelGoalSettings", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelHigh {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelHigh", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelLow {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelLow", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelMilestone {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelMilestone", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelMilestoneImperial {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelMilestoneImperial", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelMilestoneMetric {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelMilestoneMetric", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelOff {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelOff", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelOn {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelOn", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelSensitivity {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelSensitivity", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelStepWidth {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelStepWidth", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_LabelVO {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelVO", resourceCulture);
            }
        }
        
        public static string FeedbackSensitivitySettingPage_Title {
            get {
                return ResourceManager.GetString("FeedbackSensitivitySettingPage_Title", resourceCulture);
            }
        }
        
        public static string FirmwareProgressPage_LabelDownloading {
            get {
                return ResourceManager.GetString("FirmwareProgressPage_LabelDownloading", resourceCulture);
            }
        }
        
        public static string FirmwareProgressPage_LabelFailed {
            get {
                return ResourceManager.GetString("FirmwareProgressPage_LabelFailed", resourceCulture);
            }
        }
        
        public static string FirmwareProgressPage_LabelFirmwareUpToDateTitle {
            get {
                return ResourceManager.GetString("FirmwareProgressPage_LabelFirmwareUpToDateTitle", resourceCulture);
            }
        }
        
        public static string FirmwareProgressPage_LabelSuccess {
            get {
                return ResourceManager.GetString("FirmwareProgressPage_LabelSuccess", resourceCulture);
            }
        }
        
        public static string FirmwareProgressPage_LabelUploading {
            get {
                return ResourceManager.GetString("FirmwareProgressPage_LabelUploading", resourceCulture);
            }
        }
        
        public static string FirmwareProgressPage_LabelValidating {
            get {
                return ResourceManager.GetString("FirmwareProgressPage_LabelValidating", resourceCulture);
            }
        }
        
        public static string FirmwareUpdatePage_LabelInstall {
            get {
                return ResourceManager.GetString("FirmwareUpdatePage_LabelInstall", resourceCulture);
            }
        }
        
        public static string FirmwareUpdatePage_LabelUpToDate {
            get {
                return ResourceManager.GetString("FirmwareUpdatePage_LabelUpToDate", resourceCulture);
            }
        }
        
        public static string FirmwareUpdatePage_Title {
            get {
                return ResourceManager.GetString("FirmwareUpdatePage_Title", resourceCulture);
            }
        }
        
        public static string ForgotPasswordCheckEmailPage_LabelContent {
            get {
                return ResourceManager.GetString("ForgotPasswordCheckEmailPage_LabelContent", resourceCulture);
            }
        }
        
        public static string ForgotPasswordCheckEmailPage_LabelResend {
            get {
                return ResourceManager.GetString("ForgotPasswordCheckEmailPage_LabelResend", resourceCulture);
            }
        }
        
        public static string ForgotPasswordCheckEmailPage_Title {
            get {
                return ResourceManager.GetString("ForgotPasswordCheckEmailPage_Title", resourceCulture);
            }
        }
        
        public static string ForgotPasswordPage_LabelContent {
            get {
                return ResourceManager.GetString("ForgotPasswordPage_LabelContent", resourceCulture);
            }
        }
        
        public static string ForgotPasswordPage_LabelEmailNotFounded {
            get {
                return ResourceManager.GetString("ForgotPasswordPage_LabelEmailNotFounded", resourceCulture);
            }
        }
        
        public static string ForgotPasswordPage_LabelEmailNotVerified {
            get {
                return ResourceManager.GetString("ForgotPasswordPage_LabelEmailNotVerified", resourceCulture);
            }
        }
        
        public static string ForgotPasswordPage_LabelLoginEmail {
            get {
                return ResourceManager.GetString("ForgotPasswordPage_LabelLoginEmail", resourceCulture);
            }
        }
        
        public static string ForgotPasswordPage_LabelNoLoginInformation {
            get {
                return ResourceManager.GetString("ForgotPasswordPage_LabelNoLoginInformation", resourceCulture);
            }
        }
        
        public static string ForgotPasswordPage_LabelRegisterdEmail {
            get {
                return ResourceManager.GetString("ForgotPasswordPage_LabelRegisterdEmail", resourceCulture);
            }
        }
        
        public static string ForgotPasswordPage_LabelSendEmail {
            get {
                return ResourceManager.GetString("ForgotPasswordPage_LabelSendEmail", resourceCulture);
            }
        }
        
        public static string ForgotPasswordPage_LabelUsernameEmailFormat {
            get {
                return ResourceManager.GetString("ForgotPasswordPage_LabelUsernameEmailFormat", resourceCulture);
            }
        }
        
        public static string ForgotPasswordPage_Title {
            get {
                return ResourceManager.GetString("ForgotPasswordPage_Title", resourceCulture);
            }
        }
        
        public static string GrantPermissionPage_LabelLater {
            get {
                return ResourceManager.GetString("GrantPermissionPage_LabelLater", resourceCulture);
            }
        }
        
        public static string GrantPermissionPage_LabelLocation {
            get {
                return ResourceManager.GetString("GrantPermissionPage_LabelLocation", resourceCulture);
            }
        }
        
        public static string GrantPermissionPage_LabelLocationContent {
            get {
                return ResourceManager.GetString("GrantPermissionPage_LabelLocationContent", resourceCulture);
            }
        }
        
        public static string GrantPermissionPage_LabelNotification {
            get {
                return ResourceManager.GetString("GrantPermissionPage_LabelNotification", resourceCulture);
            }
        }
        
        public static string GrantPermissionPage_LabelNotificationContent {
            get {
                return ResourceManager.GetString("GrantPermissionPage_LabelNotificationContent", resourceCulture);
            }
        }
        
        public static string GrantPermissionPage_LabelStorage {
            get {
                return ResourceManager.GetString("GrantPermissionPage_LabelStorage", resourceCulture);
            }
        }
        
        public static string GrantPermissionPage_LabelStorageContent {
            get {
                return ResourceManager.GetString("GrantPermissionPage_LabelStorageContent", resourceCulture);
            }
        }
        
        public static string GrantPermissionPage_Title {
            get {
                return ResourceManager.GetString("GrantPermissionPage_Title", resourceCulture);
            }
        }
        
        public static string HistoryTabPage_LabelNoData {
            get {
                return ResourceManager.GetString("HistoryTabPage_LabelNoData", resourceCulture);
            }
        }
        
        public static string HistoryTabPage_LabelRunHere {
            get {
                return ResourceManager.GetString("HistoryTabPage_LabelRunHere", resourceCulture);
            }
        }
        
        public static string HistoryTabPage_LabelRunsCount {
            get {
                return ResourceManager.GetString("HistoryTabPage_LabelRunsCount", resourceCulture);
            }
        }
        
        public static string HistoryTabPage_LabelSyncData {
            get {
                return ResourceManager.GetString("HistoryTabPage_LabelSyncData", resourceCulture);
            }
        }
        
        public static string HistoryTabPage_LabelTotalDistance {
            get {
                return ResourceManager.GetString("HistoryTabPage_LabelTotalDistance", resourceCulture);
            }
        }
        
        public static string HistoryTabPage_LabelTotalRuns {
            get {
                return ResourceManager.GetString("HistoryTabPage_LabelTotalRuns", resourceCulture);
            }
        }
        
        public static string HistoryTabPage_Title {
            get {
                return ResourceManager.GetString("HistoryTabPage_Title", resourceCulture);
            }
        }
        
        public static string InjuryRiskView_LabelConsistency {
            get {
                return ResourceManager.GetString("InjuryRiskView_LabelConsistency", resourceCulture);
            }
        }
        
        public static string InjuryRiskView_LabelLegStiffness {
            get {
                return ResourceManager.GetString("InjuryRiskView_LabelLegStiffness", resourceCulture);
            }
        }
        
        public static string InjuryRiskView_LabelMaxForce {
            get {
                return ResourceManager.GetString("InjuryRiskView_LabelMaxForce", resourceCulture);
            }
        }
        
        public static string InjuryRiskView_LabelShock {
            get {
                return ResourceManager.GetString("InjuryRiskView_LabelShock", resourceCulture);
            }
        }
        
        public static string InjuryRiskView_LabelSymmetry {
            get {
                return ResourceManager.GetString("InjuryRiskView_LabelSymmetry", resourceCulture);
            }
        }
        
        public static string InjuryRiskView_SubTitle {
            get {
                return ResourceManager.GetString("InjuryRiskView_SubTitle", resourceCulture);
            }
        }
        
        public static string InterfaceTutorialPage_LabelGps {
            get {
                return ResourceManager.GetString("InterfaceTutorialPage_LabelGps", resourceCulture);
            }
        }
        
        public static string InterfaceTutorialPage_LabelGpsSectionContent {
            get {
                return ResourceManager.GetString("InterfaceTutorialPage_LabelGpsSectionContent", resourceCulture);
            }
        }
        
        public static string InterfaceTutorialPage_LabelVoiceCoachingSectionContent {
            get {
                return ResourceManager.GetString("InterfaceTutorialPage_LabelVoiceCoachingSectionContent", resourceCulture);
            }
        }
        
        public static string InterfaceTutorialPage_SubTitleGps {
            get {
                return ResourceManager.GetString("InterfaceTutorialPage_SubTitleGps", resourceCulture);
            }
        }
        
        public static string InterfaceTutorialPage_SubTitleVoiceCoaching {
            get {
                return ResourceManager.GetString("InterfaceTutorialPage_SubTitleVoiceCoaching", resourceCulture);
            }
        }
        
        public static string InterfaceTutorialPage_Title {
            get {
                return ResourceManager.GetString("InterfaceTutorialPage_Title", resourceCulture);
            }
        }
        
        public static string LedSettingPage_LabelBrightness {
            get {
                return ResourceManager.GetString("LedSettingPage_LabelBrightness", resourceCulture);
            }
        }
        
        public static string LedSettingPage_LabelEffect {
            get {
                return ResourceManager.GetString("LedSettingPage_LabelEffect", resourceCulture);
            }
        }
        
        public static string LedSettingPage_LabelEffectTypeBreathing {
            get {
                return ResourceManager.GetString("LedSettingPage_LabelEffectTypeBreathing", resourceCulture);
            }
        }
        
        public static string LedSettingPage_LabelEffectTypeNone {
            get {
                return ResourceManager.GetString("LedSettingPage_LabelEffectTypeNone", resourceCulture);
            }
        }
        
        public static string LedSettingPage_LabelEffectTypePulse {
            get {
                return ResourceManager.GetString("LedSettingPage_LabelEffectTypePulse", resourceCulture);
            }
        }
        
        public static string LedSettingPage_LabelMode {
            get {
                return ResourceManager.GetString("LedSettingPage_LabelMode", resourceCulture);
            }
        }
        
        public static string LedSettingPage_LabelModeTypeAlwaysOff {
            get {
                return ResourceManager.GetString("LedSettingPage_LabelModeTypeAlwaysOff", resourceCulture);
            }
        }
        
        public static string LedSettingPage_LabelModeTypeAlwaysOn {
            get {
                return ResourceManager.GetString("LedSettingPage_LabelModeTypeAlwaysOn", resourceCulture);
            }
        }
        
        public static string LedSettingPage_LabelModeTypeOnRunning {
            get {
                return ResourceManager.GetString("LedSettingPage_LabelModeTypeOnRunning", resourceCulture);
            }
        }
        
        public static string LedSettingPage_LabelPeriod {
            get {
                return ResourceManager.GetString("LedSettingPage_LabelPeriod", resourceCulture);
            }
        }
        
        public static string LedSettingPage_LabelPeriodUnit {
            get {
                return ResourceManager.GetString("LedSettingPage_LabelPeriodUnit", resourceCulture);
            }
        }
        
        public static string LedSettingPage_LabelSave {
            get {
                return ResourceManager.GetString("LedSettingPage_LabelSave", resourceCulture);
            }
        }
        
        public static string LedSettingPage_Title {
            get {
                return ResourceManager.GetString("LedSettingPage_Title", resourceCulture);
            }
        }
        
        public static string LegalPrivacyPage_LabelOpensourceLicenses {
            get {
                return ResourceManager.GetString("LegalPrivacyPage_LabelOpensourceLicenses", resourceCulture);
            }
        }
        
        public static string LicenseAgreementPage_ButtonAgree {
            get {
                return ResourceManager.GetString("LicenseAgreementPage_ButtonAgree", resourceCulture);
            }
        }
        
        public static string LicenseAgreementPage_LabelAcknowledgement {
            get {
                return ResourceManager.GetString("LicenseAgreementPage_LabelAcknowledgement", resourceCulture);
            }
        }
        
        public static string LicenseAgreementPage_LabelContent {
            get {
                return ResourceManager.GetString("LicenseAgreementPage_LabelContent", resourceCulture);
            }
        }
        
        public static string LicenseAgreementPage_Title {
            get {
                return ResourceManager.GetString("LicenseAgreementPage_Title", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelAverage {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelAverage", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelDefinitionAltitude {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelDefinitionAltitude", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelDefinitionCadence {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelDefinitionCadence", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelDefinitionConsistency {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelDefinitionConsistency", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelDefinitionFlightTime {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelDefinitionFlightTime", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelDefinitionHeadAngle {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelDefinitionHeadAngle", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelDefinitionMaxForce {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelDefinitionMaxForce", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelDefinitionShock {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelDefinitionShock", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelDefinitionStanceTime {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelDefinitionStanceTime", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelDefinitionStepLength {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelDefinitionStepLength", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelDefinitionStepWidth {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelDefinitionStepWidth", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelDefinitionSymmetry {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelDefinitionSymmetry", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelDefinitionVO {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelDefinitionVO", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelDown {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelDown", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelHeadAngleDown {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelHeadAngleDown", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelHeadAngleUp {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelHeadAngleUp", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelMax {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelMax", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelMetricNameAltitude {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelMetricNameAltitude", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelMetricNameConsistency {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelMetricNameConsistency", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelMetricNameFlightStanceRatio {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelMetricNameFlightStanceRatio", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelMetricNameFlightTime {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelMetricNameFlightTime", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelMetricNameMaxForce {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelMetricNameMaxForce", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelMetricNamePace {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelMetricNamePace", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelMetricNameStanceTime {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelMetricNameStanceTime", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelMetricNameStepLength {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelMetricNameStepLength", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelMetricNameStepWidth {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelMetricNameStepWidth", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelMetricNameVO {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelMetricNameVO", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelOptimalRange {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelOptimalRange", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelTipCadence {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelTipCadence", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelTipConsistency {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelTipConsistency", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelTipFlightTime {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelTipFlightTime", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelTipHeadAngle {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelTipHeadAngle", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelTipMaxForce {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelTipMaxForce", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelTips {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelTips", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelTipShock {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelTipShock", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelTipStanceTime {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelTipStanceTime", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelTipStepLength {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelTipStepLength", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelTipStepWidth {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelTipStepWidth", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelTipSymmetry {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelTipSymmetry", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelTipVO {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelTipVO", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitHeadAngle {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitHeadAngle", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitHeaderCadence {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitHeaderCadence", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitHeaderHeadAngle {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitHeaderHeadAngle", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitHeaderMaxForce {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitHeaderMaxForce", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitHeaderPace {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitHeaderPace", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitHeaderPaceNonMetric {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitHeaderPaceNonMetric", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitHeaderShock {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitHeaderShock", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitHeaderStepLengthNonMetric {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitHeaderStepLengthNonMetric", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitHeaderStepWidth {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitHeaderStepWidth", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitHeaderVO {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitHeaderVO", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitHeaderVONonMetric {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitHeaderVONonMetric", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitMaxForce {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitMaxForce", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitShock {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitShock", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitStepWidth {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitStepWidth", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitSymmetryLeft {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitSymmetryLeft", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUnitSymmetryRight {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUnitSymmetryRight", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelUp {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelUp", resourceCulture);
            }
        }
        
        public static string MetricChartPage_LabelXaxis {
            get {
                return ResourceManager.GetString("MetricChartPage_LabelXaxis", resourceCulture);
            }
        }
        
        public static string MilestoneSettingPage_LabelDescription {
            get {
                return ResourceManager.GetString("MilestoneSettingPage_LabelDescription", resourceCulture);
            }
        }
        
        public static string MilestoneSettingPage_LabelFrequency {
            get {
                return ResourceManager.GetString("MilestoneSettingPage_LabelFrequency", resourceCulture);
            }
        }
        
        public static string MilestoneSettingPage_LabelSummary {
            get {
                return ResourceManager.GetString("MilestoneSettingPage_LabelSummary", resourceCulture);
            }
        }
        
        public static string MilestoneSettingPage_LabelVoiceSummary {
            get {
                return ResourceManager.GetString("MilestoneSettingPage_LabelVoiceSummary", resourceCulture);
            }
        }
        
        public static string MyDevicePage_ButtonContinue {
            get {
                return ResourceManager.GetString("MyDevicePage_ButtonContinue", resourceCulture);
            }
        }
        
        public static string MyDevicePage_ButtonScan {
            get {
                return ResourceManager.GetString("MyDevicePage_ButtonScan", resourceCulture);
            }
        }
        
        public static string MyDevicePage_LabelAddNewDevice {
            get {
                return ResourceManager.GetString("MyDevicePage_LabelAddNewDevice", resourceCulture);
            }
        }
        
        public static string MyDevicePage_LabelCalibrated {
            get {
                return ResourceManager.GetString("MyDevicePage_LabelCalibrated", resourceCulture);
            }
        }
        
        public static string MyDevicePage_LabelDeleteDeviceContent {
            get {
                return ResourceManager.GetString("MyDevicePage_LabelDeleteDeviceContent", resourceCulture);
            }
        }
        
        public static string MyDevicePage_LabelDeleteDeviceTitle {
            get {
                return ResourceManager.GetString("MyDevicePage_LabelDeleteDeviceTitle", resourceCulture);
            }
        }
        
        public static string MyDevicePage_LabelDeviceSettings {
            get {
                return ResourceManager.GetString("MyDevicePage_LabelDeviceSettings", resourceCulture);
            }
        }
        
        public static string MyDevicePage_LabelHowToConnect {
            get {
                return ResourceManager.GetString("MyDevicePage_LabelHowToConnect", resourceCulture);
            }
        }
        
        public static string MyDevicePage_LabelNearbyDevice {
            get {
                return ResourceManager.GetString("MyDevicePage_LabelNearbyDevice", resourceCulture);
            }
        }
        
        public static string MyDevicePage_LabelNewUpdate {
            get {
                return ResourceManager.GetString("MyDevicePage_LabelNewUpdate", resourceCulture);
            }
        }
        
        public static string MyDevicePage_LabelNoDevice {
            get {
                return ResourceManager.GetString("MyDevicePage_LabelNoDevice", resourceCulture);
            }
        }
        
        public static string MyDevicePage_LabelRegisteredDevice {
            get {
                return ResourceManager.GetString("MyDevicePage_LabelRegisteredDevice", resourceCulture);
            }
        }
        
        public static string MyDevicePage_LabelUpToDate {
            get {
                return ResourceManager.GetString("MyDevicePage_LabelUpToDate", resourceCulture);
            }
        }
        
        public static string MyDevicePage_LabelUuid {
            get {
                return ResourceManager.GetString("MyDevicePage_LabelUuid", resourceCulture);
            }
        }
        
        public static string NoticeListPage_Title {
            get {
                return ResourceManager.GetString("NoticeListPage_Title", resourceCulture);
            }
        }
        
        public static string NoticePage_LabelNoInternet {
            get {
                return ResourceManager.GetString("NoticePage_LabelNoInternet", resourceCulture);
            }
        }
        
        public static string NSBluetoothPeripheralUsageDescription {
            get {
                return ResourceManager.GetString("NSBluetoothPeripheralUsageDescription", resourceCulture);
            }
        }
        
        public static string NSCalendarsUsageDescription {
            get {
                return ResourceManager.GetString("NSCalendarsUsageDescription", resourceCulture);
            }
        }
        
        public static string NSHealthShareUsageDescription {
            get {
                return ResourceManager.GetString("NSHealthShareUsageDescription", resourceCulture);
            }
        }
        
        public static string NSHealthUpdateUsageDescription {
            get {
                return ResourceManager.GetString("NSHealthUpdateUsageDescription", resourceCulture);
            }
        }
        
        public static string NSLocationWhenInUseUsageDescription {
            get {
                return ResourceManager.GetString("NSLocationWhenInUseUsageDescription", resourceCulture);
            }
        }
        
        public static string NSPhotoLibraryAddUsageDescription {
            get {
                return ResourceManager.GetString("NSPhotoLibraryAddUsageDescription", resourceCulture);
            }
        }
        
        public static string OpensourceLicensePage_SubTitle {
            get {
                return ResourceManager.GetString("OpensourceLicensePage_SubTitle", resourceCulture);
            }
        }
        
        public static string PaceAlertPage_LabelCoachingRange {
            get {
                return ResourceManager.GetString("PaceAlertPage_LabelCoachingRange", resourceCulture);
            }
        }
        
        public static string PaceAlertPage_LabelFastestPace {
            get {
                return ResourceManager.GetString("PaceAlertPage_LabelFastestPace", resourceCulture);
            }
        }
        
        public static string PaceAlertPage_LabelPaceCoaching {
            get {
                return ResourceManager.GetString("PaceAlertPage_LabelPaceCoaching", resourceCulture);
            }
        }
        
        public static string PaceAlertPage_LabelSlowestPace {
            get {
                return ResourceManager.GetString("PaceAlertPage_LabelSlowestPace", resourceCulture);
            }
        }
        
        public static string PaceSettingPage_LabelAlertMeFasterThan {
            get {
                return ResourceManager.GetString("PaceSettingPage_LabelAlertMeFasterThan", resourceCulture);
            }
        }
        
        public static string PaceSettingPage_LabelAlertMeSlowerThan {
            get {
                return ResourceManager.GetString("PaceSettingPage_LabelAlertMeSlowerThan", resourceCulture);
            }
        }
        
        public static string PasswordResetMailContent {
            get {
                return ResourceManager.GetString("PasswordResetMailContent", resourceCulture);
            }
        }
        
        public static string PasswordResetMailTitle {
            get {
                return ResourceManager.GetString("PasswordResetMailTitle", resourceCulture);
            }
        }
        
        public static string PersonalLocationInfoPage_SubTitle {
            get {
                return ResourceManager.GetString("PersonalLocationInfoPage_SubTitle", resourceCulture);
            }
        }
        
        public static string PersonalSensitiveInfoPage_SubTitle {
            get {
                return ResourceManager.GetString("PersonalSensitiveInfoPage_SubTitle", resourceCulture);
            }
        }
        
        public static string ProfilePage_LabelCustomizeCoachingFor {
            get {
                return ResourceManager.GetString("ProfilePage_LabelCustomizeCoachingFor", resourceCulture);
            }
        }
        
        public static string ProfilePage_LabelDateOfBirth {
            get {
                return ResourceManager.GetString("ProfilePage_LabelDateOfBirth", resourceCulture);
            }
        }
        
        public static string ProfilePage_LabelFemale {
            get {
                return ResourceManager.GetString("ProfilePage_LabelFemale", resourceCulture);
            }
        }
        
        public static string ProfilePage_LabelGender {
            get {
                return ResourceManager.GetString("ProfilePage_LabelGender", resourceCulture);
            }
        }
        
        public static string ProfilePage_LabelGuide {
            get {
                return ResourceManager.GetString("ProfilePage_LabelGuide", resourceCulture);
            }
        }
        
        public static string ProfilePage_LabelHeight {
            get {
                return ResourceManager.GetString("ProfilePage_LabelHeight", resourceCulture);
            }
        }
        
        public static string ProfilePage_LabelImperial {
            get {
                return ResourceManager.GetString("ProfilePage_LabelImperial", resourceCulture);
            }
        }
        
        public static string ProfilePage_LabelMale {
            get {
                return ResourceManager.GetString("ProfilePage_LabelMale", resourceCulture);
            }
        }
        
        public static string ProfilePage_LabelMetric {
            get {
                return ResourceManager.GetString("ProfilePage_LabelMetric", resourceCulture);
            }
        }
        
        public static string ProfilePage_LabelSex {
            get {
                return ResourceManager.GetString("ProfilePage_LabelSex", resourceCulture);
            }
        }
        
        public static string ProfilePage_LabelUnitSystem {
            get {
                return ResourceManager.GetString("ProfilePage_LabelUnitSystem", resourceCulture);
            }
        }
        
        public static string ProfilePage_LabelWeight {
            get {
                return ResourceManager.GetString("ProfilePage_LabelWeight", resourceCulture);
            }
        }
        
        public static string RootTabbedPage_TitleHistoryTab {
            get {
                return ResourceManager.GetString("RootTabbedPage_TitleHistoryTab", resourceCulture);
            }
        }
        
        public static string RootTabbedPage_TitleRunTab {
            get {
                return ResourceManager.GetString("RootTabbedPage_TitleRunTab", resourceCulture);
            }
        }
        
        public static string RunningDetailInfoPage_ButtonEdit {
            get {
                return ResourceManager.GetString("RunningDetailInfoPage_ButtonEdit", resourceCulture);
            }
        }
        
        public static string RunningFormView_LabelFlightStanceRatio {
            get {
                return ResourceManager.GetString("RunningFormView_LabelFlightStanceRatio", resourceCulture);
            }
        }
        
        public static string RunningFormView_LabelFlightTime {
            get {
                return ResourceManager.GetString("RunningFormView_LabelFlightTime", resourceCulture);
            }
        }
        
        public static string RunningFormView_LabelHeadAngle {
            get {
                return ResourceManager.GetString("RunningFormView_LabelHeadAngle", resourceCulture);
            }
        }
        
        public static string RunningFormView_LabelStanceTime {
            get {
                return ResourceManager.GetString("RunningFormView_LabelStanceTime", resourceCulture);
            }
        }
        
        public static string RunningFormView_LabelStepLength {
            get {
                return ResourceManager.GetString("RunningFormView_LabelStepLength", resourceCulture);
            }
        }
        
        public static string RunningFormView_LabelStepWidth {
            get {
                return ResourceManager.GetString("RunningFormView_LabelStepWidth", resourceCulture);
            }
        }
        
        public static string RunningFormView_LabelVO {
            get {
                return ResourceManager.GetString("RunningFormView_LabelVO", resourceCulture);
            }
        }
        
        public static string RunningFormView_SubTitle {
            get {
                return ResourceManager.GetString("RunningFormView_SubTitle", resourceCulture);
            }
        }
        
        public static string RunningView_LabelAveragePace {
            get {
                return ResourceManager.GetString("RunningView_LabelAveragePace", resourceCulture);
            }
        }
        
        public static string RunningView_LabelCurrentPace {
            get {
                return ResourceManager.GetString("RunningView_LabelCurrentPace", resourceCulture);
            }
        }
        
        public static string RunningView_LabelDistance {
            get {
                return ResourceManager.GetString("RunningView_LabelDistance", resourceCulture);
            }
        }
        
        public static string RunningView_LabelHoldToStop {
            get {
                return ResourceManager.GetString("RunningView_LabelHoldToStop", resourceCulture);
            }
        }
        
        public static string RunningView_LabelKeepHoldToStop {
            get {
                return ResourceManager.GetString("RunningView_LabelKeepHoldToStop", resourceCulture);
            }
        }
        
        public static string RunningView_LabelPause {
            get {
                return ResourceManager.GetString("RunningView_LabelPause", resourceCulture);
            }
        }
        
        public static string RunningView_LabelResume {
            get {
                return ResourceManager.GetString("RunningView_LabelResume", resourceCulture);
            }
        }
        
        public static string RunningView_LabelSpeed {
            get {
                return ResourceManager.GetString("RunningView_LabelSpeed", resourceCulture);
            }
        }
        
        public static string RunningView_LabelTime {
            get {
                return ResourceManager.GetString("RunningView_LabelTime", resourceCulture);
            }
        }
        
        public static string RunTabPage_ButtonHelp {
            get {
                return ResourceManager.GetString("RunTabPage_ButtonHelp", resourceCulture);
            }
        }
        
        public static string RunTabPage_LabelAutoPause {
            get {
                return ResourceManager.GetString("RunTabPage_LabelAutoPause", resourceCulture);
            }
        }
        
        public static string RunTabPage_LabelIndoor {
            get {
                return ResourceManager.GetString("RunTabPage_LabelIndoor", resourceCulture);
            }
        }
        
        public static string RunTabPage_LabelIndoorContent {
            get {
                return ResourceManager.GetString("RunTabPage_LabelIndoorContent", resourceCulture);
            }
        }
        
        public static string RunTabPage_LabelIndoorMode {
            get {
                return ResourceManager.GetString("RunTabPage_LabelIndoorMode", resourceCulture);
            }
        }
        
        public static string RunTabPage_LabelLocation {
            get {
                return ResourceManager.GetString("RunTabPage_LabelLocation", resourceCulture);
            }
        }
        
        public static string RunTabPage_LabelMilestone {
            get {
                return ResourceManager.GetString("RunTabPage_LabelMilestone", resourceCulture);
            }
        }
        
        public static string RunTabPage_LabelOff {
            get {
                return ResourceManager.GetString("RunTabPage_LabelOff", resourceCulture);
            }
        }
        
        public static string RunTabPage_LabelOn {
            get {
                return ResourceManager.GetString("RunTabPage_LabelOn", resourceCulture);
            }
        }
        
        public static string RunTabPage_LabelOutdoor {
            get {
                return ResourceManager.GetString("RunTabPage_LabelOutdoor", resourceCulture);
            }
        }
        
        public static string RunTabPage_LabelSummary {
            get {
                return ResourceManager.GetString("RunTabPage_LabelSummary", resourceCulture);
            }
        }
        
        public static string RunTabPage_LabelVoiceCoach {
            get {
                return ResourceManager.GetString("RunTabPage_LabelVoiceCoach", resourceCulture);
            }
        }
        
        public static string SaveRunningPage_LabelCompleted {
            get {
                return ResourceManager.GetString("SaveRunningPage_LabelCompleted", resourceCulture);
            }
        }
        
        public static string SaveRunningPage_LabelGreatWork {
            get {
                return ResourceManager.GetString("SaveRunningPage_LabelGreatWork", resourceCulture);
            }
        }
        
        public static string SaveRunningPage_LabelInterrupted {
            get {
                return ResourceManager.GetString("SaveRunningPage_LabelInterrupted", resourceCulture);
            }
        }
        
        public static string SaveRunningPage_LabelUnsaved {
            get {
                return ResourceManager.GetString("SaveRunningPage_LabelUnsaved", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelAccountNotVerified {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelAccountNotVerified", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelAppVersion {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelAppVersion", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelCalibration {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelCalibration", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelCalibrationCalibrated {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelCalibrationCalibrated", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelCalibrationNotCalibrated {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelCalibrationNotCalibrated", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelConnectedServices {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelConnectedServices", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelContactUs {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelContactUs", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelImportExport {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelImportExport", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelLedSettings {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelLedSettings", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelLogout {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelLogout", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelMyBiomechEngineNotRegistered {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelMyBiomechEngineNotRegistered", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelNotice {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelNotice", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelReview {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelReview", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_LabelSetupTutorial {
            get {
                return ResourceManager.GetString("SettingsTabPage_LabelSetupTutorial", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_SubTitleAbout {
            get {
                return ResourceManager.GetString("SettingsTabPage_SubTitleAbout", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_SubTitleDevice {
            get {
                return ResourceManager.GetString("SettingsTabPage_SubTitleDevice", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_SubTitleSupport {
            get {
                return ResourceManager.GetString("SettingsTabPage_SubTitleSupport", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_SubTitleSync {
            get {
                return ResourceManager.GetString("SettingsTabPage_SubTitleSync", resourceCulture);
            }
        }
        
        public static string SettingsTabPage_SubTitleUser {
            get {
                return ResourceManager.GetString("SettingsTabPage_SubTitleUser", resourceCulture);
            }
        }
        
        public static string SharePage_ButtonEditBackground {
            get {
                return ResourceManager.GetString("SharePage_ButtonEditBackground", resourceCulture);
            }
        }
        
        public static string SharePage_ButtonShareActivity {
            get {
                return ResourceManager.GetString("SharePage_ButtonShareActivity", resourceCulture);
            }
        }
        
        public static string SharePage_SheetDarkBackground {
            get {
                return ResourceManager.GetString("SharePage_SheetDarkBackground", resourceCulture);
            }
        }
        
        public static string SharePage_SheetLightBackground {
            get {
                return ResourceManager.GetString("SharePage_SheetLightBackground", resourceCulture);
            }
        }
        
        public static string SignInPage_LabelAgreeByTappingContinue {
            get {
                return ResourceManager.GetString("SignInPage_LabelAgreeByTappingContinue", resourceCulture);
            }
        }
        
        public static string SignInPage_LabelAppleButton {
            get {
                return ResourceManager.GetString("SignInPage_LabelAppleButton", resourceCulture);
            }
        }
        
        public static string SignInPage_LabelFacebookButton {
            get {
                return ResourceManager.GetString("SignInPage_LabelFacebookButton", resourceCulture);
            }
        }
        
        public static string SignInPage_LabelForgotPassword {
            get {
                return ResourceManager.GetString("SignInPage_LabelForgotPassword", resourceCulture);
            }
        }
        
        public static string SignInPage_LabelGoogleButton {
            get {
                return ResourceManager.GetString("SignInPage_LabelGoogleButton", resourceCulture);
            }
        }
        
        public static string SignInPage_LabelIncorrectLoginInfo {
            get {
                return ResourceManager.GetString("SignInPage_LabelIncorrectLoginInfo", resourceCulture);
            }
        }
        
        public static string SignInPage_LabelPassword {
            get {
                return ResourceManager.GetString("SignInPage_LabelPassword", resourceCulture);
            }
        }
        
        public static string SignInPage_LabelPasswordIsEmpty {
            get {
                return ResourceManager.GetString("SignInPage_LabelPasswordIsEmpty", resourceCulture);
            }
        }
        
        public static string SignInPage_LabelPersonalInformationAgreement {
            get {
                return ResourceManager.GetString("SignInPage_LabelPersonalInformationAgreement", resourceCulture);
            }
        }
        
        public static string SignInPage_LabelTermsAndConditions {
            get {
                return ResourceManager.GetString("SignInPage_LabelTermsAndConditions", resourceCulture);
            }
        }
        
        public static string SignInPage_LabelTitle {
            get {
                return ResourceManager.GetString("SignInPage_LabelTitle", resourceCulture);
            }
        }
        
        public static string SignInPage_LabelUsernameEmailFormat {
            get {
                return ResourceManager.GetString("SignInPage_LabelUsernameEmailFormat", resourceCulture);
            }
        }
        
        public static string SignInPage_LabelUsernameIsEmpty {
            get {
                return ResourceManager.GetString("SignInPage_LabelUsernameIsEmpty", resourceCulture);
            }
        }
        
        public static string SignUpAccountPage_ButtonAgree {
            get {
                return ResourceManager.GetString("SignUpAccountPage_ButtonAgree", resourceCulture);
            }
        }
        
        public static string SignUpAccountPage_LabelContent {
            get {
                return ResourceManager.GetString("SignUpAccountPage_LabelContent", resourceCulture);
            }
        }
        
        public static string SignUpAccountPage_LabelFirstNameIsEmpty {
            get {
                return ResourceManager.GetString("SignUpAccountPage_LabelFirstNameIsEmpty", resourceCulture);
            }
        }
        
        public static string SignUpAccountPage_LabelPassword {
            get {
                return ResourceManager.GetString("SignUpAccountPage_LabelPassword", resourceCulture);
            }
        }
        
        public static string SignUpAccountPage_LabelPasswordIsEmpty {
            get {
                return ResourceManager.GetString("SignUpAccountPage_LabelPasswordIsEmpty", resourceCulture);
            }
        }
        
        public static string SignUpAccountPage_LabelPasswordNotMatch {
            get {
                return ResourceManager.GetString("SignUpAccountPage_LabelPasswordNotMatch", resourceCulture);
            }
        }
        
        public static string SignUpAccountPage_LabelSignUp {
            get {
                return ResourceManager.GetString("SignUpAccountPage_LabelSignUp", resourceCulture);
            }
        }
        
        public static string SignUpAccountPage_LabelUsernameInUse {
            get {
                return ResourceManager.GetString("SignUpAccountPage_LabelUsernameInUse", resourceCulture);
            }
        }
        
        public static string SignUpAccountPage_LabelUsernameIsEmpty {
            get {
                return ResourceManager.GetString("SignUpAccountPage_LabelUsernameIsEmpty", resourceCulture);
            }
        }
        
        public static string SignUpAccountPage_LabelUsernameMustBeEmail {
            get {
                return ResourceManager.GetString("SignUpAccountPage_LabelUsernameMustBeEmail", resourceCulture);
            }
        }
        
        public static string SignUpAccountPage_LabelVerifyPassword {
            get {
                return ResourceManager.GetString("SignUpAccountPage_LabelVerifyPassword", resourceCulture);
            }
        }
        
        public static string SignUpAccountPage_LabelVerifyPasswordIsEmpty {
            get {
                return ResourceManager.GetString("SignUpAccountPage_LabelVerifyPasswordIsEmpty", resourceCulture);
            }
        }
        
        public static string SignUpPage_LabelAppleButton {
            get {
                return ResourceManager.GetString("SignUpPage_LabelAppleButton", resourceCulture);
            }
        }
        
        public static string SignUpPage_LabelByTappingSignUp {
            get {
                return ResourceManager.GetString("SignUpPage_LabelByTappingSignUp", resourceCulture);
            }
        }
        
        public static string SignUpPage_LabelCountryOfResidence {
            get {
                return ResourceManager.GetString("SignUpPage_LabelCountryOfResidence", resourceCulture);
            }
        }
        
        public static string SignUpPage_LabelFacebookButton {
            get {
                return ResourceManager.GetString("SignUpPage_LabelFacebookButton", resourceCulture);
            }
        }
        
        public static string SignUpPage_LabelGoogleButton {
            get {
                return ResourceManager.GetString("SignUpPage_LabelGoogleButton", resourceCulture);
            }
        }
        
        public static string SignUpPage_LabelPlaceholderTypeFirstNameOrNickname {
            get {
                return ResourceManager.GetString("SignUpPage_LabelPlaceholderTypeFirstNameOrNickname", resourceCulture);
            }
        }
        
        public static string SignUpPage_LabelPlaceholderTypeLastName {
            get {
                return ResourceManager.GetString("SignUpPage_LabelPlaceholderTypeLastName", resourceCulture);
            }
        }
        
        public static string SignUpPage_LabelTitle {
            get {
                return ResourceManager.GetString("SignUpPage_LabelTitle", resourceCulture);
            }
        }
        
        public static string SplitsView_LabelKm {
            get {
                return ResourceManager.GetString("SplitsView_LabelKm", resourceCulture);
            }
        }
        
        public static string SplitsView_LabelMile {
            get {
                return ResourceManager.GetString("SplitsView_LabelMile", resourceCulture);
            }
        }
        
        public static string SplitsView_LabelMinute {
            get {
                return ResourceManager.GetString("SplitsView_LabelMinute", resourceCulture);
            }
        }
        
        public static string SplitsView_Title {
            get {
                return ResourceManager.GetString("SplitsView_Title", resourceCulture);
            }
        }
        
        public static string StartPage_ButtonSignUp {
            get {
                return ResourceManager.GetString("StartPage_ButtonSignUp", resourceCulture);
            }
        }
        
        public static string StartPage_ButtonTermsPrivacyPolicy {
            get {
                return ResourceManager.GetString("StartPage_ButtonTermsPrivacyPolicy", resourceCulture);
            }
        }
        
        public static string StartPage_LabelAnalyze {
            get {
                return ResourceManager.GetString("StartPage_LabelAnalyze", resourceCulture);
            }
        }
        
        public static string TransferPersonalInfoPage_SubTitle {
            get {
                return ResourceManager.GetString("TransferPersonalInfoPage_SubTitle", resourceCulture);
            }
        }
        
        public static string Tts_AlertBriefingBad {
            get {
                return ResourceManager.GetString("Tts_AlertBriefingBad", resourceCulture);
            }
        }
        
        public static string Tts_AlertBriefingGood {
            get {
                return ResourceManager.GetString("Tts_AlertBriefingGood", resourceCulture);
            }
        }
        
        public static string Tts_AlertCadenceHigh {
            get {
                return ResourceManager.GetString("Tts_AlertCadenceHigh", resourceCulture);
            }
        }
        
        public static string Tts_AlertCadenceLow {
            get {
                return ResourceManager.GetString("Tts_AlertCadenceLow", resourceCulture);
            }
        }
        
        public static string Tts_AlertClearMulti {
            get {
                return ResourceManager.GetString("Tts_AlertClearMulti", resourceCulture);
            }
        }
        
        public static string Tts_AlertClearSingle {
            get {
                return ResourceManager.GetString("Tts_AlertClearSingle", resourceCulture);
            }
        }
        
        public static string Tts_AlertConjunction {
            get {
                return ResourceManager.GetString("Tts_AlertConjunction", resourceCulture);
            }
        }
        
        public static string Tts_AlertFormDouble {
            get {
                return ResourceManager.GetString("Tts_AlertFormDouble", resourceCulture);
            }
        }
        
        public static string Tts_AlertFormSingle {
            get {
                return ResourceManager.GetString("Tts_AlertFormSingle", resourceCulture);
            }
        }
        
        public static string Tts_AlertHeadAngleHigh {
            get {
                return ResourceManager.GetString("Tts_AlertHeadAngleHigh", resourceCulture);
            }
        }
        
        public static string Tts_AlertHeadAngleLow {
            get {
                return ResourceManager.GetString("Tts_AlertHeadAngleLow", resourceCulture);
            }
        }
        
        public static string Tts_AlertPaceHigh {
            get {
                return ResourceManager.GetString("Tts_AlertPaceHigh", resourceCulture);
            }
        }
        
        public static string Tts_AlertPaceLow {
            get {
                return ResourceManager.GetString("Tts_AlertPaceLow", resourceCulture);
            }
        }
        
        public static string Tts_AlertShockHigh {
            get {
                return ResourceManager.GetString("Tts_AlertShockHigh", resourceCulture);
            }
        }
        
        public static string Tts_AlertStepWidthHigh {
            get {
                return ResourceManager.GetString("Tts_AlertStepWidthHigh", resourceCulture);
            }
        }
        
        public static string Tts_AlertSymmetryLeft {
            get {
                return ResourceManager.GetString("Tts_AlertSymmetryLeft", resourceCulture);
            }
        }
        
        public static string Tts_AlertSymmetryRight {
            get {
                return ResourceManager.GetString("Tts_AlertSymmetryRight", resourceCulture);
            }
        }
        
        public static string Tts_AlertTypeCadence {
            get {
                return ResourceManager.GetString("Tts_AlertTypeCadence", resourceCulture);
            }
        }
        
        public static string Tts_AlertTypeHeadAngle {
            get {
                return ResourceManager.GetString("Tts_AlertTypeHeadAngle", resourceCulture);
            }
        }
        
        public static string Tts_AlertTypeIlr {
            get {
                return ResourceManager.GetString("Tts_AlertTypeIlr", resourceCulture);
            }
        }
        
        public static string Tts_AlertTypePace {
            get {
                return ResourceManager.GetString("Tts_AlertTypePace", resourceCulture);
            }
        }
        
        public static string Tts_AlertTypeSpeed {
            get {
                return ResourceManager.GetString("Tts_AlertTypeSpeed", resourceCulture);
            }
        }
        
        public static string Tts_AlertTypeStepWidth {
            get {
                return ResourceManager.GetString("Tts_AlertTypeStepWidth", resourceCulture);
            }
        }
        
        public static string Tts_AlertTypeSymmetry {
            get {
                return ResourceManager.GetString("Tts_AlertTypeSymmetry", resourceCulture);
            }
        }
        
        public static string Tts_AlertTypeVo {
            get {
                return ResourceManager.GetString("Tts_AlertTypeVo", resourceCulture);
            }
        }
        
        public static string Tts_AlertVoHigh {
            get {
                return ResourceManager.GetString("Tts_AlertVoHigh", resourceCulture);
            }
        }
        
        public static string Tts_BriefingForm {
            get {
                return ResourceManager.GetString("Tts_BriefingForm", resourceCulture);
            }
        }
        
        public static string Tts_BriefingFormHalfKilo {
            get {
                return ResourceManager.GetString("Tts_BriefingFormHalfKilo", resourceCulture);
            }
        }
        
        public static string Tts_BriefingFormHalfMile {
            get {
                return ResourceManager.GetString("Tts_BriefingFormHalfMile", resourceCulture);
            }
        }
        
        public static string Tts_BriefingFormMile {
            get {
                return ResourceManager.GetString("Tts_BriefingFormMile", resourceCulture);
            }
        }
        
        public static string Tts_DeviceConnected {
            get {
                return ResourceManager.GetString("Tts_DeviceConnected", resourceCulture);
            }
        }
        
        public static string Tts_DeviceDisconnected {
            get {
                return ResourceManager.GetString("Tts_DeviceDisconnected", resourceCulture);
            }
        }
        
        public static string Tts_RunningCompleted {
            get {
                return ResourceManager.GetString("Tts_RunningCompleted", resourceCulture);
            }
        }
        
        public static string Tts_RunningPaused {
            get {
                return ResourceManager.GetString("Tts_RunningPaused", resourceCulture);
            }
        }
        
        public static string Tts_RunningRestarted {
            get {
                return ResourceManager.GetString("Tts_RunningRestarted", resourceCulture);
            }
        }
        
        public static string Tts_RunningStarted {
            get {
                return ResourceManager.GetString("Tts_RunningStarted", resourceCulture);
            }
        }
        
        public static string TtsTestPage_LabelContent {
            get {
                return ResourceManager.GetString("TtsTestPage_LabelContent", resourceCulture);
            }
        }
        
        public static string TtsTestPage_LabelSettingsContent {
            get {
                return ResourceManager.GetString("TtsTestPage_LabelSettingsContent", resourceCulture);
            }
        }
        
        public static string TtsTestPage_Title {
            get {
                return ResourceManager.GetString("TtsTestPage_Title", resourceCulture);
            }
        }
        
        public static string TutorialChooseManufacturerPage_LabelChooseManufacturer {
            get {
                return ResourceManager.GetString("TutorialChooseManufacturerPage_LabelChooseManufacturer", resourceCulture);
            }
        }
        
        public static string TutorialChooseManufacturerPage_SubTitleChooseManufacturer {
            get {
                return ResourceManager.GetString("TutorialChooseManufacturerPage_SubTitleChooseManufacturer", resourceCulture);
            }
        }
        
        public static string TutorialChooseProductPage_ButtonNoBiomechEngine {
            get {
                return ResourceManager.GetString("TutorialChooseProductPage_ButtonNoBiomechEngine", resourceCulture);
            }
        }
        
        public static string TutorialChooseProductPage_LabelChooseDevice {
            get {
                return ResourceManager.GetString("TutorialChooseProductPage_LabelChooseDevice", resourceCulture);
            }
        }
        
        public static string TutorialChooseProductPage_LabelChooseDeviceContent1 {
            get {
                return ResourceManager.GetString("TutorialChooseProductPage_LabelChooseDeviceContent1", resourceCulture);
            }
        }
        
        public static string TutorialChooseProductPage_LabelDeviceName1 {
            get {
                return ResourceManager.GetString("TutorialChooseProductPage_LabelDeviceName1", resourceCulture);
            }
        }
        
        public static string TutorialChooseProductPage_LabelDeviceName2 {
            get {
                return ResourceManager.GetString("TutorialChooseProductPage_LabelDeviceName2", resourceCulture);
            }
        }
        
        public static string TutorialChooseProductPage_LabelDeviceName3 {
            get {
                return ResourceManager.GetString("TutorialChooseProductPage_LabelDeviceName3", resourceCulture);
            }
        }
        
        public static string TutorialChooseProductPage_LabelDeviceName4 {
            get {
                return ResourceManager.GetString("TutorialChooseProductPage_LabelDeviceName4", resourceCulture);
            }
        }
        
        public static string TutorialChooseProductPage_LabelDeviceName5 {
            get {
                return ResourceManager.GetString("TutorialChooseProductPage_LabelDeviceName5", resourceCulture);
            }
        }
        
        public static string TutorialChooseProductPage_SubTitleChooseDevice {
            get {
                return ResourceManager.GetString("TutorialChooseProductPage_SubTitleChooseDevice", resourceCulture);
            }
        }
        
        public static string TutorialConnectDevicePage_LabelContent1 {
            get {
                return ResourceManager.GetString("TutorialConnectDevicePage_LabelContent1", resourceCulture);
            }
        }
        
        public static string TutorialConnectDevicePage_LabelContent2 {
            get {
                return ResourceManager.GetString("TutorialConnectDevicePage_LabelContent2", resourceCulture);
            }
        }
        
        public static string TutorialConnectDevicePage_LabelStep1 {
            get {
                return ResourceManager.GetString("TutorialConnectDevicePage_LabelStep1", resourceCulture);
            }
        }
        
        public static string TutorialConnectDevicePage_SubTitle {
            get {
                return ResourceManager.GetString("TutorialConnectDevicePage_SubTitle", resourceCulture);
            }
        }
        
        public static string TutorialEndTutorialPage_ButtonDone {
            get {
                return ResourceManager.GetString("TutorialEndTutorialPage_ButtonDone", resourceCulture);
            }
        }
        
        public static string TutorialEndTutorialPage_LabelEndOfTutorial {
            get {
                return ResourceManager.GetString("TutorialEndTutorialPage_LabelEndOfTutorial", resourceCulture);
            }
        }
        
        public static string TutorialEndTutorialPage_LabelSetupComplete {
            get {
                return ResourceManager.GetString("TutorialEndTutorialPage_LabelSetupComplete", resourceCulture);
            }
        }
        
        public static string TutorialHowToConnectPage_LabelJVC {
            get {
                return ResourceManager.GetString("TutorialHowToConnectPage_LabelJVC", resourceCulture);
            }
        }
        
        public static string TutorialHowToConnectPage_LabelSetupTutorial {
            get {
                return ResourceManager.GetString("TutorialHowToConnectPage_LabelSetupTutorial", resourceCulture);
            }
        }
        
        public static string TutorialHowToConnectPage_LabelSetupTutorialContent {
            get {
                return ResourceManager.GetString("TutorialHowToConnectPage_LabelSetupTutorialContent", resourceCulture);
            }
        }
        
        public static string TutorialHowToConnectPage_LabelSoul {
            get {
                return ResourceManager.GetString("TutorialHowToConnectPage_LabelSoul", resourceCulture);
            }
        }
        
        public static string TutorialHowToConnectPage_SubTitleSetupTutorial {
            get {
                return ResourceManager.GetString("TutorialHowToConnectPage_SubTitleSetupTutorial", resourceCulture);
            }
        }
        
        public static string TutorialHowToConnectPage_Title {
            get {
                return ResourceManager.GetString("TutorialHowToConnectPage_Title", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelCalibrateContent {
            get {
                return ResourceManager.GetString("TutorialPage_LabelCalibrateContent", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelCalibrateTitle {
            get {
                return ResourceManager.GetString("TutorialPage_LabelCalibrateTitle", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelConnectAppleHealthButton {
            get {
                return ResourceManager.GetString("TutorialPage_LabelConnectAppleHealthButton", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelConnectedAppleHealthButton {
            get {
                return ResourceManager.GetString("TutorialPage_LabelConnectedAppleHealthButton", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelConnectedStravaButton {
            get {
                return ResourceManager.GetString("TutorialPage_LabelConnectedStravaButton", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelConnectServiceContent {
            get {
                return ResourceManager.GetString("TutorialPage_LabelConnectServiceContent", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelConnectServiceTitle {
            get {
                return ResourceManager.GetString("TutorialPage_LabelConnectServiceTitle", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelConnectStravaButton {
            get {
                return ResourceManager.GetString("TutorialPage_LabelConnectStravaButton", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelCurrentTtsEngine {
            get {
                return ResourceManager.GetString("TutorialPage_LabelCurrentTtsEngine", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelFirmwareUpdateContent {
            get {
                return ResourceManager.GetString("TutorialPage_LabelFirmwareUpdateContent", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelFirmwareUpdateTitle {
            get {
                return ResourceManager.GetString("TutorialPage_LabelFirmwareUpdateTitle", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelPairingHeadphoneContent {
            get {
                return ResourceManager.GetString("TutorialPage_LabelPairingHeadphoneContent", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelPairingHeadphoneTitle {
            get {
                return ResourceManager.GetString("TutorialPage_LabelPairingHeadphoneTitle", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelRegisterDeviceContent {
            get {
                return ResourceManager.GetString("TutorialPage_LabelRegisterDeviceContent", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelRegisterDeviceTitle {
            get {
                return ResourceManager.GetString("TutorialPage_LabelRegisterDeviceTitle", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelTtsContent {
            get {
                return ResourceManager.GetString("TutorialPage_LabelTtsContent", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelTtsTestButton {
            get {
                return ResourceManager.GetString("TutorialPage_LabelTtsTestButton", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelTtsTitle {
            get {
                return ResourceManager.GetString("TutorialPage_LabelTtsTitle", resourceCulture);
            }
        }
        
        public static string TutorialPage_LabelTutorialPageTitle {
            get {
                return ResourceManager.GetString("TutorialPage_LabelTutorialPageTitle", resourceCulture);
            }
        }
        
        public static string TutorialRegisterBiomechEnginePage_LabelContent {
            get {
                return ResourceManager.GetString("TutorialRegisterBiomechEnginePage_LabelContent", resourceCulture);
            }
        }
        
        public static string TutorialRegisterBiomechEnginePage_LabelStep2 {
            get {
                return ResourceManager.GetString("TutorialRegisterBiomechEnginePage_LabelStep2", resourceCulture);
            }
        }
        
        public static string TutorialRegisterBiomechEnginePage_SubTitle {
            get {
                return ResourceManager.GetString("TutorialRegisterBiomechEnginePage_SubTitle", resourceCulture);
            }
        }
        
        public static string VerificationEmailPage_LabelTitle {
            get {
                return ResourceManager.GetString("VerificationEmailPage_LabelTitle", resourceCulture);
            }
        }
        
        public static string VerificationPage_LabelEmailContent {
            get {
                return ResourceManager.GetString("VerificationPage_LabelEmailContent", resourceCulture);
            }
        }
    }
}
