namespace Valvadex.TextResources {
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    public class TextResource_ko {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        internal TextResource_ko() {
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager("Valvadex.TextResources.TextResource.ko", typeof(TextResource_ko).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            get => resourceCulture;
            set => resourceCulture = value;
        }
        public static string Tts_AlertClearSingle {
            get => ResourceManager.GetString("Tts_AlertClearSingle", resourceCulture);
        }
        public static string Tts_AlertVoHigh {
            get => ResourceManager.GetString("Tts_AlertVoHigh", resourceCulture);
        }
        public static string Tts_AlertBriefingGood {
            get => ResourceManager.GetString("Tts_AlertBriefingGood", resourceCulture);
        }
        public static string Tts_AlertShockHigh {
            get => ResourceManager.GetString("Tts_AlertShockHigh", resourceCulture);
        }
        public static string Tts_AlertClearMulti {
            get => ResourceManager.GetString("Tts_AlertClearMulti", resourceCulture);
        }
        public static string Tts_AlertHeadAngleLow {
            get => ResourceManager.GetString("Tts_AlertHeadAngleLow", resourceCulture);
        }
        public static string Tts_AlertHeadAngleHigh {
            get => ResourceManager.GetString("Tts_AlertHeadAngleHigh", resourceCulture);
        }
        public static string Tts_AlertCadenceLow {
            get => ResourceManager.GetString("Tts_AlertCadenceLow", resourceCulture);
        }
        public static string Tts_AlertCadenceHigh {
            get => ResourceManager.GetString("Tts_AlertCadenceHigh", resourceCulture);
        }
        public static string Tts_AlertStepWidthHigh {
            get => ResourceManager.GetString("Tts_AlertStepWidthHigh", resourceCulture);
        }
        public static string Tts_AlertSymmetryRight {
            get => ResourceManager.GetString("Tts_AlertSymmetryRight", resourceCulture);
        }
        public static string Tts_AlertSymmetryLeft {
            get => ResourceManager.GetString("Tts_AlertSymmetryLeft", resourceCulture);
        }
        public static string Tts_AlertPaceLow {
            get => ResourceManager.GetString("Tts_AlertPaceLow", resourceCulture);
        }
        public static string Tts_AlertPaceHigh {
            get => ResourceManager.GetString("Tts_AlertPaceHigh", resourceCulture);
        }
        public static string Tts_AlertBriefingBad {
            get => ResourceManager.GetString("Tts_AlertBriefingBad", resourceCulture);
        }
        public static string PasswordResetMailTitle {
            get => ResourceManager.GetString("PasswordResetMailTitle", resourceCulture);
        }
        public static string EmailVerificationMailTitle {
            get => ResourceManager.GetString("EmailVerificationMailTitle", resourceCulture);
        }
        public static string EuWelcomePage_Title {
            get => ResourceManager.GetString("EuWelcomePage_Title", resourceCulture);
        }
        public static string NSBluetoothPeripheralUsageDescription {
            get => ResourceManager.GetString("NSBluetoothPeripheralUsageDescription", resourceCulture);
        }
        public static string NSLocationWhenInUseUsageDescription {
            get => ResourceManager.GetString("NSLocationWhenInUseUsageDescription", resourceCulture);
        }
        public static string NSCalendarsUsageDescription {
            get => ResourceManager.GetString("NSCalendarsUsageDescription", resourceCulture);
        }
        public static string Common_NotificationStateRunningBriefing {
            get => ResourceManager.GetString("Common_NotificationStateRunningBriefing", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelMilestoneMetric {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelMilestoneMetric", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelMilestoneImperial {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelMilestoneImperial", resourceCulture);
        }
        public static string LedSettingPage_LabelBrightnessUnit {
            get => ResourceManager.GetString("LedSettingPage_LabelBrightnessUnit", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitConsistency {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitConsistency", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderConsistency {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderConsistency", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderSymmetry {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderSymmetry", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitSymmetry {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitSymmetry", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeadAngle {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeadAngle", resourceCulture);
        }
        public static string MetricChartPage_LabelHeadAngleDown {
            get => ResourceManager.GetString("MetricChartPage_LabelHeadAngleDown", resourceCulture);
        }
        public static string MetricChartPage_LabelHeadAngleUp {
            get => ResourceManager.GetString("MetricChartPage_LabelHeadAngleUp", resourceCulture);
        }
        public static string MetricChartPage_LabelDefinitionAltitude {
            get => ResourceManager.GetString("MetricChartPage_LabelDefinitionAltitude", resourceCulture);
        }
        public static string MetricChartPage_LabelDefinitionCadence {
            get => ResourceManager.GetString("MetricChartPage_LabelDefinitionCadence", resourceCulture);
        }
        public static string MetricChartPage_LabelDefinitionShock {
            get => ResourceManager.GetString("MetricChartPage_LabelDefinitionShock", resourceCulture);
        }
        public static string MetricChartPage_LabelDefinitionConsistency {
            get => ResourceManager.GetString("MetricChartPage_LabelDefinitionConsistency", resourceCulture);
        }
        public static string MetricChartPage_LabelDefinitionMaxForce {
            get => ResourceManager.GetString("MetricChartPage_LabelDefinitionMaxForce", resourceCulture);
        }
        public static string MetricChartPage_LabelDefinitionHeadAngle {
            get => ResourceManager.GetString("MetricChartPage_LabelDefinitionHeadAngle", resourceCulture);
        }
        public static string MetricChartPage_LabelDefinitionVO {
            get => ResourceManager.GetString("MetricChartPage_LabelDefinitionVO", resourceCulture);
        }
        public static string MetricChartPage_LabelDefinitionFlightTime {
            get => ResourceManager.GetString("MetricChartPage_LabelDefinitionFlightTime", resourceCulture);
        }
        public static string FaqPage_LabelOthersSubTitle2 {
            get => ResourceManager.GetString("FaqPage_LabelOthersSubTitle2", resourceCulture);
        }
        public static string FaqPage_LabelVoiceCoachingAndSoundSubTitle2 {
            get => ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundSubTitle2", resourceCulture);
        }
        public static string FaqPage_LabelVoiceCoachingAndSoundSubTitle3 {
            get => ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundSubTitle3", resourceCulture);
        }
        public static string FaqPage_LabelVoiceCoachingAndSoundSubTitle1 {
            get => ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundSubTitle1", resourceCulture);
        }
        public static string FaqPage_LabelDataTrackingAndCollectingSubTitle3 {
            get => ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingSubTitle3", resourceCulture);
        }
        public static string FaqPage_LabelVoiceCoachingAndSoundSubTitle4 {
            get => ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundSubTitle4", resourceCulture);
        }
        public static string FaqPage_LabelDeviceAndConnectionSubTitle1 {
            get => ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionSubTitle1", resourceCulture);
        }
        public static string FaqPage_LabelDeviceAndConnectionSubTitle2 {
            get => ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionSubTitle2", resourceCulture);
        }
        public static string FaqPage_LabelDataTrackingAndCollectingSubTitle2 {
            get => ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingSubTitle2", resourceCulture);
        }
        public static string FaqPage_LabelOthersSubTitle1 {
            get => ResourceManager.GetString("FaqPage_LabelOthersSubTitle1", resourceCulture);
        }
        public static string FaqPage_LabelDataTrackingAndCollectingSubTitle5 {
            get => ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingSubTitle5", resourceCulture);
        }
        public static string FaqPage_LabelDataTrackingAndCollectingSubTitle4 {
            get => ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingSubTitle4", resourceCulture);
        }
        public static string FaqPage_LabelDeviceAndConnectionSubTitle3 {
            get => ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionSubTitle3", resourceCulture);
        }
        public static string FaqPage_LabelVoiceCoachingAndSoundSubTitle5 {
            get => ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundSubTitle5", resourceCulture);
        }
        public static string FaqPage_LabelDeviceAndConnectionSubTitle4 {
            get => ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionSubTitle4", resourceCulture);
        }
        public static string FaqPage_LabelDataTrackingAndCollectingSubTitle1 {
            get => ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingSubTitle1", resourceCulture);
        }
        public static string FaqPage_LabelVoiceCoachingAndSoundContent5 {
            get => ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundContent5", resourceCulture);
        }
        public static string EmailVerificationMailContent {
            get => ResourceManager.GetString("EmailVerificationMailContent", resourceCulture);
        }
        public static string FaqPage_LabelVoiceCoachingAndSoundContent1 {
            get => ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundContent1", resourceCulture);
        }
        public static string FaqPage_LabelVoiceCoachingAndSoundContent2 {
            get => ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundContent2", resourceCulture);
        }
        public static string FaqPage_LabelDataTrackingAndCollectingContent5 {
            get => ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingContent5", resourceCulture);
        }
        public static string FaqPage_LabelDeviceAndConnectionContent2 {
            get => ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionContent2", resourceCulture);
        }
        public static string FaqPage_LabelOthersContent2 {
            get => ResourceManager.GetString("FaqPage_LabelOthersContent2", resourceCulture);
        }
        public static string FaqPage_LabelDataTrackingAndCollectingContent1 {
            get => ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingContent1", resourceCulture);
        }
        public static string FaqPage_LabelDataTrackingAndCollectingContent4 {
            get => ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingContent4", resourceCulture);
        }
        public static string FaqPage_LabelDeviceAndConnectionContent4 {
            get => ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionContent4", resourceCulture);
        }
        public static string FaqPage_LabelDataTrackingAndCollectingContent2 {
            get => ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingContent2", resourceCulture);
        }
        public static string FaqPage_LabelOthersContent1 {
            get => ResourceManager.GetString("FaqPage_LabelOthersContent1", resourceCulture);
        }
        public static string FaqPage_LabelDataTrackingAndCollectingContent3 {
            get => ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingContent3", resourceCulture);
        }
        public static string FaqPage_LabelVoiceCoachingAndSoundContent4 {
            get => ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundContent4", resourceCulture);
        }
        public static string FaqPage_LabelDeviceAndConnectionContent3 {
            get => ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionContent3", resourceCulture);
        }
        public static string PasswordResetMailContent {
            get => ResourceManager.GetString("PasswordResetMailContent", resourceCulture);
        }
        public static string FaqPage_LabelDeviceAndConnectionContent1 {
            get => ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionContent1", resourceCulture);
        }
        public static string FaqPage_LabelVoiceCoachingAndSoundContent3 {
            get => ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundContent3", resourceCulture);
        }
        public static string InterfaceTutorialPage_LabelGpsSectionContent {
            get => ResourceManager.GetString("InterfaceTutorialPage_LabelGpsSectionContent", resourceCulture);
        }
        public static string TutorialHowToConnectPage_LabelSetupTutorialContent {
            get => ResourceManager.GetString("TutorialHowToConnectPage_LabelSetupTutorialContent", resourceCulture);
        }
        public static string TutorialConnectDevicePage_LabelContent2 {
            get => ResourceManager.GetString("TutorialConnectDevicePage_LabelContent2", resourceCulture);
        }
        public static string TutorialRegisterBiomechEnginePage_LabelContent {
            get => ResourceManager.GetString("TutorialRegisterBiomechEnginePage_LabelContent", resourceCulture);
        }
        public static string TutorialConnectDevicePage_LabelContent1 {
            get => ResourceManager.GetString("TutorialConnectDevicePage_LabelContent1", resourceCulture);
        }
        public static string SettingsTabPage_SubTitleAbout {
            get => ResourceManager.GetString("SettingsTabPage_SubTitleAbout", resourceCulture);
        }
        public static string AboutUsPage_SubTitle {
            get => ResourceManager.GetString("AboutUsPage_SubTitle", resourceCulture);
        }
        public static string AboutUsPage_Title {
            get => ResourceManager.GetString("AboutUsPage_Title", resourceCulture);
        }
        public static string SettingsTabPage_LabelAboutUs {
            get => ResourceManager.GetString("SettingsTabPage_LabelAboutUs", resourceCulture);
        }
        public static string LicenseAgreementPage_ButtonAgree {
            get => ResourceManager.GetString("LicenseAgreementPage_ButtonAgree", resourceCulture);
        }
        public static string SignUpAccountPage_ButtonAgree {
            get => ResourceManager.GetString("SignUpAccountPage_ButtonAgree", resourceCulture);
        }
        public static string TransferPersonalInfoPage_SubTitle {
            get => ResourceManager.GetString("TransferPersonalInfoPage_SubTitle", resourceCulture);
        }
        public static string SignInPage_LabelPersonalInformationAgreement {
            get => ResourceManager.GetString("SignInPage_LabelPersonalInformationAgreement", resourceCulture);
        }
        public static string PersonalSensitiveInfoPage_SubTitle {
            get => ResourceManager.GetString("PersonalSensitiveInfoPage_SubTitle", resourceCulture);
        }
        public static string PersonalLocationInfoPage_SubTitle {
            get => ResourceManager.GetString("PersonalLocationInfoPage_SubTitle", resourceCulture);
        }
        public static string Common_DialogTurnOnLocationServiceContent {
            get => ResourceManager.GetString("Common_DialogTurnOnLocationServiceContent", resourceCulture);
        }
        public static string Common_DialogNetworkNotConnectedContent {
            get => ResourceManager.GetString("Common_DialogNetworkNotConnectedContent", resourceCulture);
        }
        public static string ActivityView_Title {
            get => ResourceManager.GetString("ActivityView_Title", resourceCulture);
        }
        public static string RunTabPage_ButtonHelp {
            get => ResourceManager.GetString("RunTabPage_ButtonHelp", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelOnOff {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelOnOff", resourceCulture);
        }
        public static string LedSettingPage_LabelEffectTypeOnOff {
            get => ResourceManager.GetString("LedSettingPage_LabelEffectTypeOnOff", resourceCulture);
        }
        public static string CalibrationPage_LabelStep1Content {
            get => ResourceManager.GetString("CalibrationPage_LabelStep1Content", resourceCulture);
        }
        public static string ActivityView_LabelAltitude {
            get => ResourceManager.GetString("ActivityView_LabelAltitude", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNameAltitude {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNameAltitude", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelHeadAngle {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelHeadAngle", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNameHeadAngle {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNameHeadAngle", resourceCulture);
        }
        public static string RunningFormView_LabelHeadAngle {
            get => ResourceManager.GetString("RunningFormView_LabelHeadAngle", resourceCulture);
        }
        public static string Tts_AlertTypeHeadAngle {
            get => ResourceManager.GetString("Tts_AlertTypeHeadAngle", resourceCulture);
        }
        public static string Common_DialogBatteryCautionCancel {
            get => ResourceManager.GetString("Common_DialogBatteryCautionCancel", resourceCulture);
        }
        public static string Common_DialogCalibrationFailedCancel {
            get => ResourceManager.GetString("Common_DialogCalibrationFailedCancel", resourceCulture);
        }
        public static string Common_DialogCancel {
            get => ResourceManager.GetString("Common_DialogCancel", resourceCulture);
        }
        public static string Common_DialogConnectionFailedCancel {
            get => ResourceManager.GetString("Common_DialogConnectionFailedCancel", resourceCulture);
        }
        public static string Common_DialogFirmwareUpdateFailedCancel {
            get => ResourceManager.GetString("Common_DialogFirmwareUpdateFailedCancel", resourceCulture);
        }
        public static string Common_DialogNoDeviceCancel {
            get => ResourceManager.GetString("Common_DialogNoDeviceCancel", resourceCulture);
        }
        public static string Common_DialogNotCalibratedCancel {
            get => ResourceManager.GetString("Common_DialogNotCalibratedCancel", resourceCulture);
        }
        public static string Common_DialogPowerSavingModeCancel {
            get => ResourceManager.GetString("Common_DialogPowerSavingModeCancel", resourceCulture);
        }
        public static string Common_DialogBleTitle {
            get => ResourceManager.GetString("Common_DialogBleTitle", resourceCulture);
        }
        public static string MyDevicePage_LabelRegisteredDevice {
            get => ResourceManager.GetString("MyDevicePage_LabelRegisteredDevice", resourceCulture);
        }
        public static string Common_DialogNotCalibratedTitle {
            get => ResourceManager.GetString("Common_DialogNotCalibratedTitle", resourceCulture);
        }
        public static string MyDevicePage_LabelNearbyDevice {
            get => ResourceManager.GetString("MyDevicePage_LabelNearbyDevice", resourceCulture);
        }
        public static string RunningView_LabelHoldToStop {
            get => ResourceManager.GetString("RunningView_LabelHoldToStop", resourceCulture);
        }
        public static string Common_DialogCalibrationFailedContent {
            get => ResourceManager.GetString("Common_DialogCalibrationFailedContent", resourceCulture);
        }
        public static string Common_DialogDeviceErrorContent {
            get => ResourceManager.GetString("Common_DialogDeviceErrorContent", resourceCulture);
        }
        public static string Common_DialogBatteryCautionContent {
            get => ResourceManager.GetString("Common_DialogBatteryCautionContent", resourceCulture);
        }
        public static string MetricChartPage_LabelTipShock {
            get => ResourceManager.GetString("MetricChartPage_LabelTipShock", resourceCulture);
        }
        public static string LedSettingPage_LabelEffectTypeNone {
            get => ResourceManager.GetString("LedSettingPage_LabelEffectTypeNone", resourceCulture);
        }
        public static string Common_DialogConnectDeviceTitle {
            get => ResourceManager.GetString("Common_DialogConnectDeviceTitle", resourceCulture);
        }
        public static string Common_DialogDeviceNotFoundTitle {
            get => ResourceManager.GetString("Common_DialogDeviceNotFoundTitle", resourceCulture);
        }
        public static string MyDevicePage_LabelNoDevice {
            get => ResourceManager.GetString("MyDevicePage_LabelNoDevice", resourceCulture);
        }
        public static string SignInPage_LabelUsernameIsEmpty {
            get => ResourceManager.GetString("SignInPage_LabelUsernameIsEmpty", resourceCulture);
        }
        public static string SignUpAccountPage_LabelUsernameIsEmpty {
            get => ResourceManager.GetString("SignUpAccountPage_LabelUsernameIsEmpty", resourceCulture);
        }
        public static string SignUpAccountPage_LabelVerifyPasswordIsEmpty {
            get => ResourceManager.GetString("SignUpAccountPage_LabelVerifyPasswordIsEmpty", resourceCulture);
        }
        public static string ChangePasswordPage_LabelPasswordIsEmpty {
            get => ResourceManager.GetString("ChangePasswordPage_LabelPasswordIsEmpty", resourceCulture);
        }
        public static string SignInPage_LabelPasswordIsEmpty {
            get => ResourceManager.GetString("SignInPage_LabelPasswordIsEmpty", resourceCulture);
        }
        public static string SignUpAccountPage_LabelPasswordIsEmpty {
            get => ResourceManager.GetString("SignUpAccountPage_LabelPasswordIsEmpty", resourceCulture);
        }
        public static string Common_DialogNoDeviceTitle {
            get => ResourceManager.GetString("Common_DialogNoDeviceTitle", resourceCulture);
        }
        public static string Common_DialogCannotFindDevice {
            get => ResourceManager.GetString("Common_DialogCannotFindDevice", resourceCulture);
        }
        public static string FaqPage_LabelOthers {
            get => ResourceManager.GetString("FaqPage_LabelOthers", resourceCulture);
        }
        public static string MetricChartPage_LabelAverage {
            get => ResourceManager.GetString("MetricChartPage_LabelAverage", resourceCulture);
        }
        public static string AboutUsPage_LabelContentValvadex {
            get => ResourceManager.GetString("AboutUsPage_LabelContentValvadex", resourceCulture);
        }
        public static string TutorialHowToConnectPage_SubTitleSetupTutorial {
            get => ResourceManager.GetString("TutorialHowToConnectPage_SubTitleSetupTutorial", resourceCulture);
        }
        public static string VerificationPage_LabelEmailContent {
            get => ResourceManager.GetString("VerificationPage_LabelEmailContent", resourceCulture);
        }
        public static string EuWelcomePage_LabelContent {
            get => ResourceManager.GetString("EuWelcomePage_LabelContent", resourceCulture);
        }
        public static string DuringRunningPage_LabelBiomechEngine {
            get => ResourceManager.GetString("DuringRunningPage_LabelBiomechEngine", resourceCulture);
        }
        public static string Common_DialogDeviceRequiredTitle {
            get => ResourceManager.GetString("Common_DialogDeviceRequiredTitle", resourceCulture);
        }
        public static string TutorialChooseProductPage_LabelDeviceName3 {
            get => ResourceManager.GetString("TutorialChooseProductPage_LabelDeviceName3", resourceCulture);
        }
        public static string Common_DialogBleTurnOnRequiredContent {
            get => ResourceManager.GetString("Common_DialogBleTurnOnRequiredContent", resourceCulture);
        }
        public static string SaveRunningPage_LabelGreatWork {
            get => ResourceManager.GetString("SaveRunningPage_LabelGreatWork", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitMaxForce {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitMaxForce", resourceCulture);
        }
        public static string Common_UnitLegStiffness {
            get => ResourceManager.GetString("Common_UnitLegStiffness", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitShock {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitShock", resourceCulture);
        }
        public static string ActivityView_LabelCadence {
            get => ResourceManager.GetString("ActivityView_LabelCadence", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelCadence {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelCadence", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNameCadence {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNameCadence", resourceCulture);
        }
        public static string Tts_AlertTypeCadence {
            get => ResourceManager.GetString("Tts_AlertTypeCadence", resourceCulture);
        }
        public static string Common_UnitCalories {
            get => ResourceManager.GetString("Common_UnitCalories", resourceCulture);
        }
        public static string CalibrationPage_Title {
            get => ResourceManager.GetString("CalibrationPage_Title", resourceCulture);
        }
        public static string SettingsTabPage_LabelCalibration {
            get => ResourceManager.GetString("SettingsTabPage_LabelCalibration", resourceCulture);
        }
        public static string CalibrationOverlayPage_LabelInProgress {
            get => ResourceManager.GetString("CalibrationOverlayPage_LabelInProgress", resourceCulture);
        }
        public static string CalibrationOverlayPage_LabelSuccess {
            get => ResourceManager.GetString("CalibrationOverlayPage_LabelSuccess", resourceCulture);
        }
        public static string SettingsTabPage_LabelCalibrationCalibrated {
            get => ResourceManager.GetString("SettingsTabPage_LabelCalibrationCalibrated", resourceCulture);
        }
        public static string CalibrationPage_ButtonStartCalibration {
            get => ResourceManager.GetString("CalibrationPage_ButtonStartCalibration", resourceCulture);
        }
        public static string Common_DialogNotCalibratedCalibrate {
            get => ResourceManager.GetString("Common_DialogNotCalibratedCalibrate", resourceCulture);
        }
        public static string CalibrationPage_SubTitle {
            get => ResourceManager.GetString("CalibrationPage_SubTitle", resourceCulture);
        }
        public static string Common_DialogNotCalibratedContent {
            get => ResourceManager.GetString("Common_DialogNotCalibratedContent", resourceCulture);
        }
        public static string ActivityView_LabelCalories {
            get => ResourceManager.GetString("ActivityView_LabelCalories", resourceCulture);
        }
        public static string SignUpAccountPage_LabelUsernameInUse {
            get => ResourceManager.GetString("SignUpAccountPage_LabelUsernameInUse", resourceCulture);
        }
        public static string Common_DialogPermissionAppleHealthTitle {
            get => ResourceManager.GetString("Common_DialogPermissionAppleHealthTitle", resourceCulture);
        }
        public static string AccountPage_LabelChangePassword {
            get => ResourceManager.GetString("AccountPage_LabelChangePassword", resourceCulture);
        }
        public static string ChangePasswordPage_Title {
            get => ResourceManager.GetString("ChangePasswordPage_Title", resourceCulture);
        }
        public static string EnterNewPasswordPage_Title {
            get => ResourceManager.GetString("EnterNewPasswordPage_Title", resourceCulture);
        }
        public static string Common_DialogLedBleDeviceRequiredContent {
            get => ResourceManager.GetString("Common_DialogLedBleDeviceRequiredContent", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelShock {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelShock", resourceCulture);
        }
        public static string InjuryRiskView_LabelShock {
            get => ResourceManager.GetString("InjuryRiskView_LabelShock", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNameShock {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNameShock", resourceCulture);
        }
        public static string Tts_AlertTypeIlr {
            get => ResourceManager.GetString("Tts_AlertTypeIlr", resourceCulture);
        }
        public static string TutorialChooseManufacturerPage_SubTitleChooseManufacturer {
            get => ResourceManager.GetString("TutorialChooseManufacturerPage_SubTitleChooseManufacturer", resourceCulture);
        }
        public static string TutorialChooseProductPage_SubTitleChooseDevice {
            get => ResourceManager.GetString("TutorialChooseProductPage_SubTitleChooseDevice", resourceCulture);
        }
        public static string Common_UnitCentimeter {
            get => ResourceManager.GetString("Common_UnitCentimeter", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderStepWidth {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderStepWidth", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderVO {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderVO", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitStepWidth {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitStepWidth", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitVO {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitVO", resourceCulture);
        }
        public static string ProfilePage_LabelUnitHeight {
            get => ResourceManager.GetString("ProfilePage_LabelUnitHeight", resourceCulture);
        }
        public static string RunningView_LabelVoiceCoach {
            get => ResourceManager.GetString("RunningView_LabelVoiceCoach", resourceCulture);
        }
        public static string RunTabPage_LabelVoiceCoaching {
            get => ResourceManager.GetString("RunTabPage_LabelVoiceCoaching", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_Title {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_Title", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNameConsistency {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNameConsistency", resourceCulture);
        }
        public static string CalibrationPage_LabelStep3Content {
            get => ResourceManager.GetString("CalibrationPage_LabelStep3Content", resourceCulture);
        }
        public static string TutorialHowToConnectPage_Title {
            get => ResourceManager.GetString("TutorialHowToConnectPage_Title", resourceCulture);
        }
        public static string AccountPage_Title {
            get => ResourceManager.GetString("AccountPage_Title", resourceCulture);
        }
        public static string SettingsTabPage_LabelAccount {
            get => ResourceManager.GetString("SettingsTabPage_LabelAccount", resourceCulture);
        }
        public static string MetricChartPage_LabelTipVO {
            get => ResourceManager.GetString("MetricChartPage_LabelTipVO", resourceCulture);
        }
        public static string MetricChartPage_LabelTipStanceTime {
            get => ResourceManager.GetString("MetricChartPage_LabelTipStanceTime", resourceCulture);
        }
        public static string MetricChartPage_LabelTipStepWidth {
            get => ResourceManager.GetString("MetricChartPage_LabelTipStepWidth", resourceCulture);
        }
        public static string Common_DialogConfirm {
            get => ResourceManager.GetString("Common_DialogConfirm", resourceCulture);
        }
        public static string Common_DialogDeleteErrorOccuredOK {
            get => ResourceManager.GetString("Common_DialogDeleteErrorOccuredOK", resourceCulture);
        }
        public static string Common_DialogFirmwareInstallationCancelConfirm {
            get => ResourceManager.GetString("Common_DialogFirmwareInstallationCancelConfirm", resourceCulture);
        }
        public static string Common_DialogNetworkNotConnectedOK {
            get => ResourceManager.GetString("Common_DialogNetworkNotConnectedOK", resourceCulture);
        }
        public static string Common_DialogTtsInstallConfirm {
            get => ResourceManager.GetString("Common_DialogTtsInstallConfirm", resourceCulture);
        }
        public static string GrantPermissionPage_LabelConfirm {
            get => ResourceManager.GetString("GrantPermissionPage_LabelConfirm", resourceCulture);
        }
        public static string Common_PasswordChangeConfirmOK {
            get => ResourceManager.GetString("Common_PasswordChangeConfirmOK", resourceCulture);
        }
        public static string ConnectedServicesPage_LabelConnected {
            get => ResourceManager.GetString("ConnectedServicesPage_LabelConnected", resourceCulture);
        }
        public static string Common_DialogConnect {
            get => ResourceManager.GetString("Common_DialogConnect", resourceCulture);
        }
        public static string DuringRunningPage_ButtonConnecting {
            get => ResourceManager.GetString("DuringRunningPage_ButtonConnecting", resourceCulture);
        }
        public static string Common_DialogConnectStravaTitle {
            get => ResourceManager.GetString("Common_DialogConnectStravaTitle", resourceCulture);
        }
        public static string Common_DialogConnectDeviceContent {
            get => ResourceManager.GetString("Common_DialogConnectDeviceContent", resourceCulture);
        }
        public static string TutorialConnectDevicePage_SubTitle {
            get => ResourceManager.GetString("TutorialConnectDevicePage_SubTitle", resourceCulture);
        }
        public static string CalibrationOverlayPage_LabelConnecting {
            get => ResourceManager.GetString("CalibrationOverlayPage_LabelConnecting", resourceCulture);
        }
        public static string MetricChartPage_LabelTips {
            get => ResourceManager.GetString("MetricChartPage_LabelTips", resourceCulture);
        }
        public static string Common_DialogBatteryCautionConfirm {
            get => ResourceManager.GetString("Common_DialogBatteryCautionConfirm", resourceCulture);
        }
        public static string Common_DialogContinue {
            get => ResourceManager.GetString("Common_DialogContinue", resourceCulture);
        }
        public static string Common_DialogPowerSavingModeConfirm {
            get => ResourceManager.GetString("Common_DialogPowerSavingModeConfirm", resourceCulture);
        }
        public static string EuWelcomePage_LabelAgree {
            get => ResourceManager.GetString("EuWelcomePage_LabelAgree", resourceCulture);
        }
        public static string MyDevicePage_ButtonContinue {
            get => ResourceManager.GetString("MyDevicePage_ButtonContinue", resourceCulture);
        }
        public static string TutorialHowToConnectPage_ButtonContinue {
            get => ResourceManager.GetString("TutorialHowToConnectPage_ButtonContinue", resourceCulture);
        }
        public static string TutorialConnectDevicePage_ButtonContinue {
            get => ResourceManager.GetString("TutorialConnectDevicePage_ButtonContinue", resourceCulture);
        }
        public static string TutorialRegisterBiomechEnginePage_ButtonContinue {
            get => ResourceManager.GetString("TutorialRegisterBiomechEnginePage_ButtonContinue", resourceCulture);
        }
        public static string CalibrationPage_ButtonContinue {
            get => ResourceManager.GetString("CalibrationPage_ButtonContinue", resourceCulture);
        }
        public static string SignUpEmailPage_ButtonContinue {
            get => ResourceManager.GetString("SignUpEmailPage_ButtonContinue", resourceCulture);
        }
        public static string SignUpAccountPage_ButtonContinue {
            get => ResourceManager.GetString("SignUpAccountPage_ButtonContinue", resourceCulture);
        }
        public static string SignInPage_ButtonContinue {
            get => ResourceManager.GetString("SignInPage_ButtonContinue", resourceCulture);
        }
        public static string RootTabbedPage_TitleRunTab {
            get => ResourceManager.GetString("RootTabbedPage_TitleRunTab", resourceCulture);
        }
        public static string Tts_RunningCompleted {
            get => ResourceManager.GetString("Tts_RunningCompleted", resourceCulture);
        }
        public static string SignUpAccountPage_LabelContent {
            get => ResourceManager.GetString("SignUpAccountPage_LabelContent", resourceCulture);
        }
        public static string ProfilePage_LabelDateOfBirth {
            get => ResourceManager.GetString("ProfilePage_LabelDateOfBirth", resourceCulture);
        }
        public static string Common_DialogDisconnect {
            get => ResourceManager.GetString("Common_DialogDisconnect", resourceCulture);
        }
        public static string Common_DialogDisconnectStravaTitle {
            get => ResourceManager.GetString("Common_DialogDisconnectStravaTitle", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderHeadAngle {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderHeadAngle", resourceCulture);
        }
        public static string DuringRunningPage_ButtonStartRun {
            get => ResourceManager.GetString("DuringRunningPage_ButtonStartRun", resourceCulture);
        }
        public static string Common_NotificationStateInitializing {
            get => ResourceManager.GetString("Common_NotificationStateInitializing", resourceCulture);
        }
        public static string Common_DialogRestrictionsContent {
            get => ResourceManager.GetString("Common_DialogRestrictionsContent", resourceCulture);
        }
        public static string SettingsTabPage_SubTitleDevice {
            get => ResourceManager.GetString("SettingsTabPage_SubTitleDevice", resourceCulture);
        }
        public static string ActivityView_LabelDistance {
            get => ResourceManager.GetString("ActivityView_LabelDistance", resourceCulture);
        }
        public static string RunningView_LabelDistance {
            get => ResourceManager.GetString("RunningView_LabelDistance", resourceCulture);
        }
        public static string HistoryTabPage_LabelTotalDistance {
            get => ResourceManager.GetString("HistoryTabPage_LabelTotalDistance", resourceCulture);
        }
        public static string Tts_BriefingForm {
            get => ResourceManager.GetString("Tts_BriefingForm", resourceCulture);
        }
        public static string Tts_BriefingFormMile {
            get => ResourceManager.GetString("Tts_BriefingFormMile", resourceCulture);
        }
        public static string FirmwareProgressPage_LabelFailed {
            get => ResourceManager.GetString("FirmwareProgressPage_LabelFailed", resourceCulture);
        }
        public static string SaveRunningPage_LabelEditTitle {
            get => ResourceManager.GetString("SaveRunningPage_LabelEditTitle", resourceCulture);
        }
        public static string Common_DialogEditTitle {
            get => ResourceManager.GetString("Common_DialogEditTitle", resourceCulture);
        }
        public static string Common_DialogDelete {
            get => ResourceManager.GetString("Common_DialogDelete", resourceCulture);
        }
        public static string RunningDetailInfoPage_ButtonDelete {
            get => ResourceManager.GetString("RunningDetailInfoPage_ButtonDelete", resourceCulture);
        }
        public static string SaveRunningPage_ButtonDelete {
            get => ResourceManager.GetString("SaveRunningPage_ButtonDelete", resourceCulture);
        }
        public static string LedSettingPage_LabelEffect {
            get => ResourceManager.GetString("LedSettingPage_LabelEffect", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelHigh {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelHigh", resourceCulture);
        }
        public static string SignUpAccountPage_LabelLoginEmail {
            get => ResourceManager.GetString("SignUpAccountPage_LabelLoginEmail", resourceCulture);
        }
        public static string SignInPage_LabelEmail {
            get => ResourceManager.GetString("SignInPage_LabelEmail", resourceCulture);
        }
        public static string ForgotPasswordPage_LabelEmailNotFounded {
            get => ResourceManager.GetString("ForgotPasswordPage_LabelEmailNotFounded", resourceCulture);
        }
        public static string EmailVerificationPage_LabelEmailVerified {
            get => ResourceManager.GetString("EmailVerificationPage_LabelEmailVerified", resourceCulture);
        }
        public static string GrantPermissionPage_LabelLocation {
            get => ResourceManager.GetString("GrantPermissionPage_LabelLocation", resourceCulture);
        }
        public static string SignInPage_LabelAgreeByTappingContinue {
            get => ResourceManager.GetString("SignInPage_LabelAgreeByTappingContinue", resourceCulture);
        }
        public static string LicenseAgreementPage_LabelAcknowledgement {
            get => ResourceManager.GetString("LicenseAgreementPage_LabelAcknowledgement", resourceCulture);
        }
        public static string LedSettingPage_LabelModeTypeOnRunning {
            get => ResourceManager.GetString("LedSettingPage_LabelModeTypeOnRunning", resourceCulture);
        }
        public static string RunTabPage_LabelOutdoor {
            get => ResourceManager.GetString("RunTabPage_LabelOutdoor", resourceCulture);
        }
        public static string Common_DialogDeviceRequiredLearnMore {
            get => ResourceManager.GetString("Common_DialogDeviceRequiredLearnMore", resourceCulture);
        }
        public static string MyDevicePage_LabelRegisteredDeviceRegistered {
            get => ResourceManager.GetString("MyDevicePage_LabelRegisteredDeviceRegistered", resourceCulture);
        }
        public static string SettingsTabPage_LabelMyBiomechEngineRegistered {
            get => ResourceManager.GetString("SettingsTabPage_LabelMyBiomechEngineRegistered", resourceCulture);
        }
        public static string Common_DialogNoDeviceRegister {
            get => ResourceManager.GetString("Common_DialogNoDeviceRegister", resourceCulture);
        }
        public static string TutorialRegisterBiomechEnginePage_SubTitle {
            get => ResourceManager.GetString("TutorialRegisterBiomechEnginePage_SubTitle", resourceCulture);
        }
        public static string GrantPermissionPage_LabelStorageContent {
            get => ResourceManager.GetString("GrantPermissionPage_LabelStorageContent", resourceCulture);
        }
        public static string FaqPage_LabelVoiceCoachingAndSoundIssues {
            get => ResourceManager.GetString("FaqPage_LabelVoiceCoachingAndSoundIssues", resourceCulture);
        }
        public static string ChangePasswordPage_LabelOldPassword {
            get => ResourceManager.GetString("ChangePasswordPage_LabelOldPassword", resourceCulture);
        }
        public static string ForgotPasswordPage_LabelRegisterdEmail {
            get => ResourceManager.GetString("ForgotPasswordPage_LabelRegisterdEmail", resourceCulture);
        }
        public static string ForgotPasswordPage_LabelContent {
            get => ResourceManager.GetString("ForgotPasswordPage_LabelContent", resourceCulture);
        }
        public static string EmailVerificationPage_LabelSentTo {
            get => ResourceManager.GetString("EmailVerificationPage_LabelSentTo", resourceCulture);
        }
        public static string ForgotPasswordPage_LabelSendEmail {
            get => ResourceManager.GetString("ForgotPasswordPage_LabelSendEmail", resourceCulture);
        }
        public static string MetricChartPage_LabelTipMaxForce {
            get => ResourceManager.GetString("MetricChartPage_LabelTipMaxForce", resourceCulture);
        }
        public static string Tts_AlertConjunction {
            get => ResourceManager.GetString("Tts_AlertConjunction", resourceCulture);
        }
        public static string TutorialConnectDevicePage_LabelStep1 {
            get => ResourceManager.GetString("TutorialConnectDevicePage_LabelStep1", resourceCulture);
        }
        public static string TutorialRegisterBiomechEnginePage_LabelStep2 {
            get => ResourceManager.GetString("TutorialRegisterBiomechEnginePage_LabelStep2", resourceCulture);
        }
        public static string CalibrationPage_LabelStep3 {
            get => ResourceManager.GetString("CalibrationPage_LabelStep3", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelMilestone {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelMilestone", resourceCulture);
        }
        public static string Common_DialogDeleteRunningRecordContent {
            get => ResourceManager.GetString("Common_DialogDeleteRunningRecordContent", resourceCulture);
        }
        public static string DeleteAccountPage_LabelContent {
            get => ResourceManager.GetString("DeleteAccountPage_LabelContent", resourceCulture);
        }
        public static string Common_DialogDeleteAccountContent {
            get => ResourceManager.GetString("Common_DialogDeleteAccountContent", resourceCulture);
        }
        public static string Common_DialogLedSettingTimeoutTitle {
            get => ResourceManager.GetString("Common_DialogLedSettingTimeoutTitle", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelLow {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelLow", resourceCulture);
        }
        public static string FaqPage_Title {
            get => ResourceManager.GetString("FaqPage_Title", resourceCulture);
        }
        public static string SettingsTabPage_LabelFAQ {
            get => ResourceManager.GetString("SettingsTabPage_LabelFAQ", resourceCulture);
        }
        public static string ProfilePage_LabelFemale {
            get => ResourceManager.GetString("ProfilePage_LabelFemale", resourceCulture);
        }
        public static string ChangePasswordPage_ButtonClose {
            get => ResourceManager.GetString("ChangePasswordPage_ButtonClose", resourceCulture);
        }
        public static string Common_DialogClose {
            get => ResourceManager.GetString("Common_DialogClose", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelClose {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelClose", resourceCulture);
        }
        public static string ForgotPasswordPage_LabelClose {
            get => ResourceManager.GetString("ForgotPasswordPage_LabelClose", resourceCulture);
        }
        public static string InterfaceTutorialPage_LabelClose {
            get => ResourceManager.GetString("InterfaceTutorialPage_LabelClose", resourceCulture);
        }
        public static string MetricChartPage_ButtonClose {
            get => ResourceManager.GetString("MetricChartPage_ButtonClose", resourceCulture);
        }
        public static string TutorialEndTutorialPage_LabelEndOfTutorial {
            get => ResourceManager.GetString("TutorialEndTutorialPage_LabelEndOfTutorial", resourceCulture);
        }
        public static string MetricChartPage_LabelTipConsistency {
            get => ResourceManager.GetString("MetricChartPage_LabelTipConsistency", resourceCulture);
        }
        public static string InjuryRiskView_LabelMaxForce {
            get => ResourceManager.GetString("InjuryRiskView_LabelMaxForce", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNameMaxForce {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNameMaxForce", resourceCulture);
        }
        public static string RunningFormView_SubTitle {
            get => ResourceManager.GetString("RunningFormView_SubTitle", resourceCulture);
        }
        public static string Common_CultureInfo {
            get => ResourceManager.GetString("Common_CultureInfo", resourceCulture);
        }
        public static string Common_UnitFeet {
            get => ResourceManager.GetString("Common_UnitFeet", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderStepLengthNonMetric {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderStepLengthNonMetric", resourceCulture);
        }
        public static string InterfaceTutorialPage_Title {
            get => ResourceManager.GetString("InterfaceTutorialPage_Title", resourceCulture);
        }
        public static string TutorialChooseProductPage_LabelDeviceName4 {
            get => ResourceManager.GetString("TutorialChooseProductPage_LabelDeviceName4", resourceCulture);
        }
        public static string TutorialChooseProductPage_LabelDeviceName5 {
            get => ResourceManager.GetString("TutorialChooseProductPage_LabelDeviceName5", resourceCulture);
        }
        public static string HistoryTabPage_Title {
            get => ResourceManager.GetString("HistoryTabPage_Title", resourceCulture);
        }
        public static string RootTabbedPage_TitleHistoryTab {
            get => ResourceManager.GetString("RootTabbedPage_TitleHistoryTab", resourceCulture);
        }
        public static string ProfilePage_LabelMale {
            get => ResourceManager.GetString("ProfilePage_LabelMale", resourceCulture);
        }
        public static string ProfilePage_LabelImperial {
            get => ResourceManager.GetString("ProfilePage_LabelImperial", resourceCulture);
        }
        public static string Common_DialogNetworkNotConnectedTitle {
            get => ResourceManager.GetString("Common_DialogNetworkNotConnectedTitle", resourceCulture);
        }
        public static string Common_DialogTurnOnLocationServiceTitle {
            get => ResourceManager.GetString("Common_DialogTurnOnLocationServiceTitle", resourceCulture);
        }
        public static string Common_DialogConnectionFailedContent {
            get => ResourceManager.GetString("Common_DialogConnectionFailedContent", resourceCulture);
        }
        public static string LedSettingPage_LabelEffectTypePulse {
            get => ResourceManager.GetString("LedSettingPage_LabelEffectTypePulse", resourceCulture);
        }
        public static string Common_UnitInch {
            get => ResourceManager.GetString("Common_UnitInch", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderStepWidthNonMetric {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderStepWidthNonMetric", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderVONonMetric {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderVONonMetric", resourceCulture);
        }
        public static string Common_DialogTtsInstallTitle {
            get => ResourceManager.GetString("Common_DialogTtsInstallTitle", resourceCulture);
        }
        public static string RunTabPage_LabelIndoor {
            get => ResourceManager.GetString("RunTabPage_LabelIndoor", resourceCulture);
        }
        public static string TutorialChooseProductPage_ButtonNoBiomechEngine {
            get => ResourceManager.GetString("TutorialChooseProductPage_ButtonNoBiomechEngine", resourceCulture);
        }
        public static string TutorialHowToConnectPage_LabelJVC {
            get => ResourceManager.GetString("TutorialHowToConnectPage_LabelJVC", resourceCulture);
        }
        public static string Common_UnitKilogram {
            get => ResourceManager.GetString("Common_UnitKilogram", resourceCulture);
        }
        public static string ProfilePage_LabelUnitWeight {
            get => ResourceManager.GetString("ProfilePage_LabelUnitWeight", resourceCulture);
        }
        public static string Common_UnitKilometer {
            get => ResourceManager.GetString("Common_UnitKilometer", resourceCulture);
        }
        public static string SplitsView_LabelKm {
            get => ResourceManager.GetString("SplitsView_LabelKm", resourceCulture);
        }
        public static string Common_UnitKilometerPerHour {
            get => ResourceManager.GetString("Common_UnitKilometerPerHour", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitSymmetryLeft {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitSymmetryLeft", resourceCulture);
        }
        public static string ForgotPasswordPage_LabelEmailNotVerified {
            get => ResourceManager.GetString("ForgotPasswordPage_LabelEmailNotVerified", resourceCulture);
        }
        public static string TutorialEndTutorialPage_LabelSetupComplete {
            get => ResourceManager.GetString("TutorialEndTutorialPage_LabelSetupComplete", resourceCulture);
        }
        public static string Common_DialogBleFailedToConnectTitle {
            get => ResourceManager.GetString("Common_DialogBleFailedToConnectTitle", resourceCulture);
        }
        public static string Common_DialogConnectionFailedTitle {
            get => ResourceManager.GetString("Common_DialogConnectionFailedTitle", resourceCulture);
        }
        public static string Common_DialogDeviceErrorTitle {
            get => ResourceManager.GetString("Common_DialogDeviceErrorTitle", resourceCulture);
        }
        public static string Common_DialogLedBleDeviceRequiredTitle {
            get => ResourceManager.GetString("Common_DialogLedBleDeviceRequiredTitle", resourceCulture);
        }
        public static string Common_DialogLedSettingTimeoutContent {
            get => ResourceManager.GetString("Common_DialogLedSettingTimeoutContent", resourceCulture);
        }
        public static string Common_DialogBleDeviceDisconnectedContent {
            get => ResourceManager.GetString("Common_DialogBleDeviceDisconnectedContent", resourceCulture);
        }
        public static string Tts_RunningRestarted {
            get => ResourceManager.GetString("Tts_RunningRestarted", resourceCulture);
        }
        public static string Tts_RunningStarted {
            get => ResourceManager.GetString("Tts_RunningStarted", resourceCulture);
        }
        public static string Tts_RunningPaused {
            get => ResourceManager.GetString("Tts_RunningPaused", resourceCulture);
        }
        public static string Common_DialogDisconnectStravaContent {
            get => ResourceManager.GetString("Common_DialogDisconnectStravaContent", resourceCulture);
        }
        public static string Common_DialogFirmwareUpdateFaileTitle {
            get => ResourceManager.GetString("Common_DialogFirmwareUpdateFaileTitle", resourceCulture);
        }
        public static string Common_DialogUpdateUserApiNotSupportedTitle {
            get => ResourceManager.GetString("Common_DialogUpdateUserApiNotSupportedTitle", resourceCulture);
        }
        public static string MetricChartPage_LabelDefinitionStepWidth {
            get => ResourceManager.GetString("MetricChartPage_LabelDefinitionStepWidth", resourceCulture);
        }
        public static string MetricChartPage_LabelDefinitionStepLength {
            get => ResourceManager.GetString("MetricChartPage_LabelDefinitionStepLength", resourceCulture);
        }
        public static string MetricChartPage_LabelDefinitionSymmetry {
            get => ResourceManager.GetString("MetricChartPage_LabelDefinitionSymmetry", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelStepWidth {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelStepWidth", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNameStepWidth {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNameStepWidth", resourceCulture);
        }
        public static string Tts_AlertTypeStepWidth {
            get => ResourceManager.GetString("Tts_AlertTypeStepWidth", resourceCulture);
        }
        public static string RunningFormView_LabelStepWidth {
            get => ResourceManager.GetString("RunningFormView_LabelStepWidth", resourceCulture);
        }
        public static string Common_UnitPound {
            get => ResourceManager.GetString("Common_UnitPound", resourceCulture);
        }
        public static string Common_DialogCalibrationFailedTitle {
            get => ResourceManager.GetString("Common_DialogCalibrationFailedTitle", resourceCulture);
        }
        public static string CalibrationOverlayPage_LabelBeginSoon {
            get => ResourceManager.GetString("CalibrationOverlayPage_LabelBeginSoon", resourceCulture);
        }
        public static string InterfaceTutorialPage_LabelVoiceCoachingSectionContent {
            get => ResourceManager.GetString("InterfaceTutorialPage_LabelVoiceCoachingSectionContent", resourceCulture);
        }
        public static string Common_DialogRestrictionsTitle {
            get => ResourceManager.GetString("Common_DialogRestrictionsTitle", resourceCulture);
        }
        public static string Common_DialogPowerSavingModeTitle {
            get => ResourceManager.GetString("Common_DialogPowerSavingModeTitle", resourceCulture);
        }
        public static string InterfaceTutorialPage_LabelGps {
            get => ResourceManager.GetString("InterfaceTutorialPage_LabelGps", resourceCulture);
        }
        public static string ChangePasswordPage_LabelPasswordIsIncorrect {
            get => ResourceManager.GetString("ChangePasswordPage_LabelPasswordIsIncorrect", resourceCulture);
        }
        public static string ForgotPasswordPage_LabelUsernameEmailFormat {
            get => ResourceManager.GetString("ForgotPasswordPage_LabelUsernameEmailFormat", resourceCulture);
        }
        public static string SignInPage_LabelUsernameEmailFormat {
            get => ResourceManager.GetString("SignInPage_LabelUsernameEmailFormat", resourceCulture);
        }
        public static string SignUpAccountPage_LabelUsernameMustBeEmail {
            get => ResourceManager.GetString("SignUpAccountPage_LabelUsernameMustBeEmail", resourceCulture);
        }
        public static string ChangePasswordPage_LabelConfirmPassword {
            get => ResourceManager.GetString("ChangePasswordPage_LabelConfirmPassword", resourceCulture);
        }
        public static string MetricChartPage_LabelDefinitionStanceTime {
            get => ResourceManager.GetString("MetricChartPage_LabelDefinitionStanceTime", resourceCulture);
        }
        public static string LegalPrivacyPage_LabelOpensourceLicenses {
            get => ResourceManager.GetString("LegalPrivacyPage_LabelOpensourceLicenses", resourceCulture);
        }
        public static string OpensourceLicensePage_SubTitle {
            get => ResourceManager.GetString("OpensourceLicensePage_SubTitle", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNameStepLength {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNameStepLength", resourceCulture);
        }
        public static string RunningFormView_LabelStepLength {
            get => ResourceManager.GetString("RunningFormView_LabelStepLength", resourceCulture);
        }
        public static string LedSettingPage_LabelBrightness {
            get => ResourceManager.GetString("LedSettingPage_LabelBrightness", resourceCulture);
        }
        public static string Common_UnitMeter {
            get => ResourceManager.GetString("Common_UnitMeter", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitAltitude {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitAltitude", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderAltitude {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderAltitude", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderStepLength {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderStepLength", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitStepLength {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitStepLength", resourceCulture);
        }
        public static string RunningView_LabelKeepHoldToStop {
            get => ResourceManager.GetString("RunningView_LabelKeepHoldToStop", resourceCulture);
        }
        public static string MetricChartPage_LabelMax {
            get => ResourceManager.GetString("MetricChartPage_LabelMax", resourceCulture);
        }
        public static string Tts_AlertFormSingle {
            get => ResourceManager.GetString("Tts_AlertFormSingle", resourceCulture);
        }
        public static string Tts_AlertFormDouble {
            get => ResourceManager.GetString("Tts_AlertFormDouble", resourceCulture);
        }
        public static string LegalPrivacyPage_Title {
            get => ResourceManager.GetString("LegalPrivacyPage_Title", resourceCulture);
        }
        public static string LicenseAgreementPage_Title {
            get => ResourceManager.GetString("LicenseAgreementPage_Title", resourceCulture);
        }
        public static string SettingsTabPage_LabelLegalPrivacy {
            get => ResourceManager.GetString("SettingsTabPage_LabelLegalPrivacy", resourceCulture);
        }
        public static string ProfilePage_LabelMetric {
            get => ResourceManager.GetString("ProfilePage_LabelMetric", resourceCulture);
        }
        public static string CalibrationPage_LabelContent2 {
            get => ResourceManager.GetString("CalibrationPage_LabelContent2", resourceCulture);
        }
        public static string Common_DialogFirmwareUpdateRequiredUpdate {
            get => ResourceManager.GetString("Common_DialogFirmwareUpdateRequiredUpdate", resourceCulture);
        }
        public static string Common_UnitMile {
            get => ResourceManager.GetString("Common_UnitMile", resourceCulture);
        }
        public static string SplitsView_LabelMile {
            get => ResourceManager.GetString("SplitsView_LabelMile", resourceCulture);
        }
        public static string Common_UnitMilePerHour {
            get => ResourceManager.GetString("Common_UnitMilePerHour", resourceCulture);
        }
        public static string Common_UnitMinute {
            get => ResourceManager.GetString("Common_UnitMinute", resourceCulture);
        }
        public static string MetricChartPage_LabelXaxis {
            get => ResourceManager.GetString("MetricChartPage_LabelXaxis", resourceCulture);
        }
        public static string SplitsView_LabelMinute {
            get => ResourceManager.GetString("SplitsView_LabelMinute", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderPace {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderPace", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderPaceNonMetric {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderPaceNonMetric", resourceCulture);
        }
        public static string Common_DialogAppUpdateIsRequiredTitle {
            get => ResourceManager.GetString("Common_DialogAppUpdateIsRequiredTitle", resourceCulture);
        }
        public static string Common_DialogBatteryCautionTitle {
            get => ResourceManager.GetString("Common_DialogBatteryCautionTitle", resourceCulture);
        }
        public static string Common_DialogFirmwareUpdateRequiredTitle {
            get => ResourceManager.GetString("Common_DialogFirmwareUpdateRequiredTitle", resourceCulture);
        }
        public static string FirmwareProgressPage_Title {
            get => ResourceManager.GetString("FirmwareProgressPage_Title", resourceCulture);
        }
        public static string FirmwareUpdatePage_Title {
            get => ResourceManager.GetString("FirmwareUpdatePage_Title", resourceCulture);
        }
        public static string SettingsTabPage_LabelFirmwareUpdate {
            get => ResourceManager.GetString("SettingsTabPage_LabelFirmwareUpdate", resourceCulture);
        }
        public static string Common_DialogFirmwareInstallationCancelTitle {
            get => ResourceManager.GetString("Common_DialogFirmwareInstallationCancelTitle", resourceCulture);
        }
        public static string LedSettingPage_LabelMode {
            get => ResourceManager.GetString("LedSettingPage_LabelMode", resourceCulture);
        }
        public static string RunningDetailInfoPage_ButtonEdit {
            get => ResourceManager.GetString("RunningDetailInfoPage_ButtonEdit", resourceCulture);
        }
        public static string MyDevicePage_Title {
            get => ResourceManager.GetString("MyDevicePage_Title", resourceCulture);
        }
        public static string SettingsTabPage_LabelMyBiomechEngine {
            get => ResourceManager.GetString("SettingsTabPage_LabelMyBiomechEngine", resourceCulture);
        }
        public static string SignUpAccountPage_LabelPassword {
            get => ResourceManager.GetString("SignUpAccountPage_LabelPassword", resourceCulture);
        }
        public static string SignInPage_LabelPassword {
            get => ResourceManager.GetString("SignInPage_LabelPassword", resourceCulture);
        }
        public static string SignUpAccountPage_LabelPasswordNotMatch {
            get => ResourceManager.GetString("SignUpAccountPage_LabelPasswordNotMatch", resourceCulture);
        }
        public static string EnterNewPasswordPage_LabelPasswordNotMatch {
            get => ResourceManager.GetString("EnterNewPasswordPage_LabelPasswordNotMatch", resourceCulture);
        }
        public static string ForgotPasswordPage_Title {
            get => ResourceManager.GetString("ForgotPasswordPage_Title", resourceCulture);
        }
        public static string SignInPage_LabelForgotPassword {
            get => ResourceManager.GetString("SignInPage_LabelForgotPassword", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitFlightTime {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitFlightTime", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderFlightTime {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderFlightTime", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderStanceTime {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderStanceTime", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitStanceTime {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitStanceTime", resourceCulture);
        }
        public static string AccountPage_LabelUserName {
            get => ResourceManager.GetString("AccountPage_LabelUserName", resourceCulture);
        }
        public static string ActivityView_LabelStepCount {
            get => ResourceManager.GetString("ActivityView_LabelStepCount", resourceCulture);
        }
        public static string SettingsTabPage_LabelCalibrationNotCalibrated {
            get => ResourceManager.GetString("SettingsTabPage_LabelCalibrationNotCalibrated", resourceCulture);
        }
        public static string SettingsTabPage_LabelMyBiomechEngineNotRegistered {
            get => ResourceManager.GetString("SettingsTabPage_LabelMyBiomechEngineNotRegistered", resourceCulture);
        }
        public static string SettingsTabPage_LabelAccountNotVerified {
            get => ResourceManager.GetString("SettingsTabPage_LabelAccountNotVerified", resourceCulture);
        }
        public static string MetricChartPage_LabelTipSymmetry {
            get => ResourceManager.GetString("MetricChartPage_LabelTipSymmetry", resourceCulture);
        }
        public static string GrantPermissionPage_LabelNotification {
            get => ResourceManager.GetString("GrantPermissionPage_LabelNotification", resourceCulture);
        }
        public static string DetectEuPage_LabelLawExplanation {
            get => ResourceManager.GetString("DetectEuPage_LabelLawExplanation", resourceCulture);
        }
        public static string ProfilePage_LabelGuide {
            get => ResourceManager.GetString("ProfilePage_LabelGuide", resourceCulture);
        }
        public static string ChangePasswordPage_LabelNewPassword {
            get => ResourceManager.GetString("ChangePasswordPage_LabelNewPassword", resourceCulture);
        }
        public static string EnterNewPasswordPage_LabelEnterPassword {
            get => ResourceManager.GetString("EnterNewPasswordPage_LabelEnterPassword", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelOff {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelOff", resourceCulture);
        }
        public static string Common_DialogUpdateUserApiNotSupportedOK {
            get => ResourceManager.GetString("Common_DialogUpdateUserApiNotSupportedOK", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelOn {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelOn", resourceCulture);
        }
        public static string InterfaceTutorialPage_SubTitleVoiceCoaching {
            get => ResourceManager.GetString("InterfaceTutorialPage_SubTitleVoiceCoaching", resourceCulture);
        }
        public static string InterfaceTutorialPage_SubTitleGps {
            get => ResourceManager.GetString("InterfaceTutorialPage_SubTitleGps", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelVO {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelVO", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNameVO {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNameVO", resourceCulture);
        }
        public static string RunningFormView_LabelVO {
            get => ResourceManager.GetString("RunningFormView_LabelVO", resourceCulture);
        }
        public static string Tts_AlertTypeVo {
            get => ResourceManager.GetString("Tts_AlertTypeVo", resourceCulture);
        }
        public static string HistoryTabPage_LabelRunHere {
            get => ResourceManager.GetString("HistoryTabPage_LabelRunHere", resourceCulture);
        }
        public static string LegalPrivacyPage_LabelPersonalInformationTransfer {
            get => ResourceManager.GetString("LegalPrivacyPage_LabelPersonalInformationTransfer", resourceCulture);
        }
        public static string LicenseAgreementPage_LabelShareAndTransfer {
            get => ResourceManager.GetString("LicenseAgreementPage_LabelShareAndTransfer", resourceCulture);
        }
        public static string ConnectedServicesPage_LabelNotConnected {
            get => ResourceManager.GetString("ConnectedServicesPage_LabelNotConnected", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderCadence {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderCadence", resourceCulture);
        }
        public static string Common_DialogSkipSetupSkipAll {
            get => ResourceManager.GetString("Common_DialogSkipSetupSkipAll", resourceCulture);
        }
        public static string EmailVerificationPage_ButtonSkip {
            get => ResourceManager.GetString("EmailVerificationPage_ButtonSkip", resourceCulture);
        }
        public static string Common_DialogSkipSetupTitle {
            get => ResourceManager.GetString("Common_DialogSkipSetupTitle", resourceCulture);
        }
        public static string RunningView_LabelPause {
            get => ResourceManager.GetString("RunningView_LabelPause", resourceCulture);
        }
        public static string DetectEuPage_LabelCountry {
            get => ResourceManager.GetString("DetectEuPage_LabelCountry", resourceCulture);
        }
        public static string LedSettingPage_LabelPeriod {
            get => ResourceManager.GetString("LedSettingPage_LabelPeriod", resourceCulture);
        }
        public static string Common_DialogBleLocationPermissionTitle {
            get => ResourceManager.GetString("Common_DialogBleLocationPermissionTitle", resourceCulture);
        }
        public static string Common_DialogStoragePermissionTitle {
            get => ResourceManager.GetString("Common_DialogStoragePermissionTitle", resourceCulture);
        }
        public static string MetricChartPage_LabelOptimalRange {
            get => ResourceManager.GetString("MetricChartPage_LabelOptimalRange", resourceCulture);
        }
        public static string Common_DialogLater {
            get => ResourceManager.GetString("Common_DialogLater", resourceCulture);
        }
        public static string MetricChartPage_LabelTipFlightTime {
            get => ResourceManager.GetString("MetricChartPage_LabelTipFlightTime", resourceCulture);
        }
        public static string ProfilePage_LabelWeight {
            get => ResourceManager.GetString("ProfilePage_LabelWeight", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderMaxForce {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderMaxForce", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitHeaderShock {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitHeaderShock", resourceCulture);
        }
        public static string LegalPrivacyPage_LabelPrivacyPolicy {
            get => ResourceManager.GetString("LegalPrivacyPage_LabelPrivacyPolicy", resourceCulture);
        }
        public static string LicenseAgreementPage_LabelPrivacyPolicy {
            get => ResourceManager.GetString("LicenseAgreementPage_LabelPrivacyPolicy", resourceCulture);
        }
        public static string PrivacyPolicyPage_SubTitle {
            get => ResourceManager.GetString("PrivacyPolicyPage_SubTitle", resourceCulture);
        }
        public static string MetricChartPage_LabelTipCadence {
            get => ResourceManager.GetString("MetricChartPage_LabelTipCadence", resourceCulture);
        }
        public static string ProfilePage_Title {
            get => ResourceManager.GetString("ProfilePage_Title", resourceCulture);
        }
        public static string SettingsTabPage_LabelProfile {
            get => ResourceManager.GetString("SettingsTabPage_LabelProfile", resourceCulture);
        }
        public static string FaqPage_LabelDeviceAndConnectionIssues {
            get => ResourceManager.GetString("FaqPage_LabelDeviceAndConnectionIssues", resourceCulture);
        }
        public static string DuringRunningPage_ButtonQuit {
            get => ResourceManager.GetString("DuringRunningPage_ButtonQuit", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitSymmetryRight {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitSymmetryRight", resourceCulture);
        }
        public static string RunningFormView_LabelFlightStanceRatio {
            get => ResourceManager.GetString("RunningFormView_LabelFlightStanceRatio", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNameFlightStanceRatio {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNameFlightStanceRatio", resourceCulture);
        }
        public static string GrantPermissionPage_LabelNotificationContent {
            get => ResourceManager.GetString("GrantPermissionPage_LabelNotificationContent", resourceCulture);
        }
        public static string RunningView_LabelResume {
            get => ResourceManager.GetString("RunningView_LabelResume", resourceCulture);
        }
        public static string DuringRunningPage_ButtonReconnect {
            get => ResourceManager.GetString("DuringRunningPage_ButtonReconnect", resourceCulture);
        }
        public static string Common_DialogCalibrationFailedRetry {
            get => ResourceManager.GetString("Common_DialogCalibrationFailedRetry", resourceCulture);
        }
        public static string Common_DialogConnectionFailedRetry {
            get => ResourceManager.GetString("Common_DialogConnectionFailedRetry", resourceCulture);
        }
        public static string Common_DialogFirmwareUpdateFailedRetry {
            get => ResourceManager.GetString("Common_DialogFirmwareUpdateFailedRetry", resourceCulture);
        }
        public static string DuringRunningPage_ButtonRetry {
            get => ResourceManager.GetString("DuringRunningPage_ButtonRetry", resourceCulture);
        }
        public static string MetricChartPage_LabelTipHeadAngle {
            get => ResourceManager.GetString("MetricChartPage_LabelTipHeadAngle", resourceCulture);
        }
        public static string CalibrationPage_LabelStep2Content {
            get => ResourceManager.GetString("CalibrationPage_LabelStep2Content", resourceCulture);
        }
        public static string CalibrationOverlayPage_LabelLookAhead {
            get => ResourceManager.GetString("CalibrationOverlayPage_LabelLookAhead", resourceCulture);
        }
        public static string LedSettingPage_Title {
            get => ResourceManager.GetString("LedSettingPage_Title", resourceCulture);
        }
        public static string Common_DialogGoToSettings {
            get => ResourceManager.GetString("Common_DialogGoToSettings", resourceCulture);
        }
        public static string RootTabbedPage_TitleSettingsTab {
            get => ResourceManager.GetString("RootTabbedPage_TitleSettingsTab", resourceCulture);
        }
        public static string SettingsTabPage_Title {
            get => ResourceManager.GetString("SettingsTabPage_Title", resourceCulture);
        }
        public static string SettingsTabPage_LabelLedSettings {
            get => ResourceManager.GetString("SettingsTabPage_LabelLedSettings", resourceCulture);
        }
        public static string EmailVerificationPage_ButtonResend {
            get => ResourceManager.GetString("EmailVerificationPage_ButtonResend", resourceCulture);
        }
        public static string ForgotPasswordCheckEmailPage_LabelResend {
            get => ResourceManager.GetString("ForgotPasswordCheckEmailPage_LabelResend", resourceCulture);
        }
        public static string LedSettingPage_LabelEffectTypeBreathing {
            get => ResourceManager.GetString("LedSettingPage_LabelEffectTypeBreathing", resourceCulture);
        }
        public static string Common_Back {
            get => ResourceManager.GetString("Common_Back", resourceCulture);
        }
        public static string FirmwareProgressPage_LabelSuccess {
            get => ResourceManager.GetString("FirmwareProgressPage_LabelSuccess", resourceCulture);
        }
        public static string InjuryRiskView_LabelLegStiffness {
            get => ResourceManager.GetString("InjuryRiskView_LabelLegStiffness", resourceCulture);
        }
        public static string InjuryRiskView_SubTitle {
            get => ResourceManager.GetString("InjuryRiskView_SubTitle", resourceCulture);
        }
        public static string TutorialChooseProductPage_LabelDeviceName1 {
            get => ResourceManager.GetString("TutorialChooseProductPage_LabelDeviceName1", resourceCulture);
        }
        public static string ActivityView_LabelPace {
            get => ResourceManager.GetString("ActivityView_LabelPace", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNamePace {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNamePace", resourceCulture);
        }
        public static string Tts_AlertTypePace {
            get => ResourceManager.GetString("Tts_AlertTypePace", resourceCulture);
        }
        public static string RunningView_LabelCurrentPace {
            get => ResourceManager.GetString("RunningView_LabelCurrentPace", resourceCulture);
        }
        public static string RunningView_LabelAveragePace {
            get => ResourceManager.GetString("RunningView_LabelAveragePace", resourceCulture);
        }
        public static string SignInPage_LabelSignIn {
            get => ResourceManager.GetString("SignInPage_LabelSignIn", resourceCulture);
        }
        public static string SignInPage_Title {
            get => ResourceManager.GetString("SignInPage_Title", resourceCulture);
        }
        public static string StartPage_ButtonSignIn {
            get => ResourceManager.GetString("StartPage_ButtonSignIn", resourceCulture);
        }
        public static string Common_DialogAppUpdateIsRequiredContent {
            get => ResourceManager.GetString("Common_DialogAppUpdateIsRequiredContent", resourceCulture);
        }
        public static string TutorialChooseManufacturerPage_LabelChooseManufacturer {
            get => ResourceManager.GetString("TutorialChooseManufacturerPage_LabelChooseManufacturer", resourceCulture);
        }
        public static string Common_DialogEmailResentContent {
            get => ResourceManager.GetString("Common_DialogEmailResentContent", resourceCulture);
        }
        public static string SignUpAccountPage_LabelSignUp {
            get => ResourceManager.GetString("SignUpAccountPage_LabelSignUp", resourceCulture);
        }
        public static string StartPage_ButtonSignUp {
            get => ResourceManager.GetString("StartPage_ButtonSignUp", resourceCulture);
        }
        public static string ConnectedServicesPage_LabelAppleHealth {
            get => ResourceManager.GetString("ConnectedServicesPage_LabelAppleHealth", resourceCulture);
        }
        public static string ChangePasswordPage_ButtonSave {
            get => ResourceManager.GetString("ChangePasswordPage_ButtonSave", resourceCulture);
        }
        public static string LedSettingPage_LabelSave {
            get => ResourceManager.GetString("LedSettingPage_LabelSave", resourceCulture);
        }
        public static string SaveRunningPage_ButtonSave {
            get => ResourceManager.GetString("SaveRunningPage_ButtonSave", resourceCulture);
        }
        public static string MyDevicePage_ButtonScan {
            get => ResourceManager.GetString("MyDevicePage_ButtonScan", resourceCulture);
        }
        public static string SettingsTabPage_LabelLogout {
            get => ResourceManager.GetString("SettingsTabPage_LabelLogout", resourceCulture);
        }
        public static string LedSettingPage_LabelPeriodUnit {
            get => ResourceManager.GetString("LedSettingPage_LabelPeriodUnit", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelCoachingSensitivity {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelCoachingSensitivity", resourceCulture);
        }
        public static string Common_DialogGPSTitle {
            get => ResourceManager.GetString("Common_DialogGPSTitle", resourceCulture);
        }
        public static string DuringRunningPage_LabelLocationService {
            get => ResourceManager.GetString("DuringRunningPage_LabelLocationService", resourceCulture);
        }
        public static string ConnectedServicesPage_Title {
            get => ResourceManager.GetString("ConnectedServicesPage_Title", resourceCulture);
        }
        public static string SettingsTabPage_LabelConnectedServices {
            get => ResourceManager.GetString("SettingsTabPage_LabelConnectedServices", resourceCulture);
        }
        public static string ProfilePage_LabelSex {
            get => ResourceManager.GetString("ProfilePage_LabelSex", resourceCulture);
        }
        public static string TutorialHowToConnectPage_LabelSoul {
            get => ResourceManager.GetString("TutorialHowToConnectPage_LabelSoul", resourceCulture);
        }
        public static string AboutUsPage_LabelContentSoul {
            get => ResourceManager.GetString("AboutUsPage_LabelContentSoul", resourceCulture);
        }
        public static string SplitsView_Title {
            get => ResourceManager.GetString("SplitsView_Title", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelCadenceUnit {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelCadenceUnit", resourceCulture);
        }
        public static string MetricChartPage_LabelUnitCadence {
            get => ResourceManager.GetString("MetricChartPage_LabelUnitCadence", resourceCulture);
        }
        public static string GrantPermissionPage_LabelStorage {
            get => ResourceManager.GetString("GrantPermissionPage_LabelStorage", resourceCulture);
        }
        public static string ConnectedServicesPage_LabelStrava {
            get => ResourceManager.GetString("ConnectedServicesPage_LabelStrava", resourceCulture);
        }
        public static string GrantPermissionPage_LabelLocationContent {
            get => ResourceManager.GetString("GrantPermissionPage_LabelLocationContent", resourceCulture);
        }
        public static string FaqPage_LabelDataTrackingAndCollectingIssues {
            get => ResourceManager.GetString("FaqPage_LabelDataTrackingAndCollectingIssues", resourceCulture);
        }
        public static string DeleteAccountPage_LabelDelete {
            get => ResourceManager.GetString("DeleteAccountPage_LabelDelete", resourceCulture);
        }
        public static string Common_DialogDeleteRunningRecordTitle {
            get => ResourceManager.GetString("Common_DialogDeleteRunningRecordTitle", resourceCulture);
        }
        public static string AccountPage_ButtonDeleteAccount {
            get => ResourceManager.GetString("AccountPage_ButtonDeleteAccount", resourceCulture);
        }
        public static string Common_DialogDeleteAccountTitle {
            get => ResourceManager.GetString("Common_DialogDeleteAccountTitle", resourceCulture);
        }
        public static string DeleteAccountPage_Title {
            get => ResourceManager.GetString("DeleteAccountPage_Title", resourceCulture);
        }
        public static string DeleteAccountPage_LabelDeleteAccount {
            get => ResourceManager.GetString("DeleteAccountPage_LabelDeleteAccount", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelSymmetry {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelSymmetry", resourceCulture);
        }
        public static string InjuryRiskView_LabelSymmetry {
            get => ResourceManager.GetString("InjuryRiskView_LabelSymmetry", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNameSymmetry {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNameSymmetry", resourceCulture);
        }
        public static string Tts_AlertTypeSymmetry {
            get => ResourceManager.GetString("Tts_AlertTypeSymmetry", resourceCulture);
        }
        public static string HistoryTabPage_LabelSyncData {
            get => ResourceManager.GetString("HistoryTabPage_LabelSyncData", resourceCulture);
        }
        public static string ProfilePage_LabelUnitSystem {
            get => ResourceManager.GetString("ProfilePage_LabelUnitSystem", resourceCulture);
        }
        public static string ProfilePage_LabelHeight {
            get => ResourceManager.GetString("ProfilePage_LabelHeight", resourceCulture);
        }
        public static string DeleteAccountPage_LabelPlaceholderTypeDelete {
            get => ResourceManager.GetString("DeleteAccountPage_LabelPlaceholderTypeDelete", resourceCulture);
        }
        public static string DeleteAccountPage_LabelTypeDelete {
            get => ResourceManager.GetString("DeleteAccountPage_LabelTypeDelete", resourceCulture);
        }
        public static string FirmwareProgressPage_LabelDownloading {
            get => ResourceManager.GetString("FirmwareProgressPage_LabelDownloading", resourceCulture);
        }
        public static string FirmwareProgressPage_LabelUploading {
            get => ResourceManager.GetString("FirmwareProgressPage_LabelUploading", resourceCulture);
        }
        public static string FirmwareUpdatePage_LabelInstall {
            get => ResourceManager.GetString("FirmwareUpdatePage_LabelInstall", resourceCulture);
        }
        public static string ActivityView_LabelTotalTime {
            get => ResourceManager.GetString("ActivityView_LabelTotalTime", resourceCulture);
        }
        public static string RunningView_LabelTime {
            get => ResourceManager.GetString("RunningView_LabelTime", resourceCulture);
        }
        public static string ActivityView_LabelActivityTime {
            get => ResourceManager.GetString("ActivityView_LabelActivityTime", resourceCulture);
        }
        public static string RunningFormView_LabelStanceTime {
            get => ResourceManager.GetString("RunningFormView_LabelStanceTime", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNameStanceTime {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNameStanceTime", resourceCulture);
        }
        public static string ActivityView_LabelWalkingTime {
            get => ResourceManager.GetString("ActivityView_LabelWalkingTime", resourceCulture);
        }
        public static string ActivityView_LabelRunningTime {
            get => ResourceManager.GetString("ActivityView_LabelRunningTime", resourceCulture);
        }
        public static string RunningFormView_LabelFlightTime {
            get => ResourceManager.GetString("RunningFormView_LabelFlightTime", resourceCulture);
        }
        public static string MetricChartPage_LabelMetricNameFlightTime {
            get => ResourceManager.GetString("MetricChartPage_LabelMetricNameFlightTime", resourceCulture);
        }
        public static string LegalPrivacyPage_LabelTermsAndConditions {
            get => ResourceManager.GetString("LegalPrivacyPage_LabelTermsAndConditions", resourceCulture);
        }
        public static string LicenseAgreementPage_LabelTermsAndConditions {
            get => ResourceManager.GetString("LicenseAgreementPage_LabelTermsAndConditions", resourceCulture);
        }
        public static string TermsAndConditionPage_SubTitle {
            get => ResourceManager.GetString("TermsAndConditionPage_SubTitle", resourceCulture);
        }
        public static string SignInPage_LabelTermsAndConditions {
            get => ResourceManager.GetString("SignInPage_LabelTermsAndConditions", resourceCulture);
        }
        public static string CalibrationOverlayPage_LabelDone {
            get => ResourceManager.GetString("CalibrationOverlayPage_LabelDone", resourceCulture);
        }
        public static string EmailVerificationPage_ButtonDone {
            get => ResourceManager.GetString("EmailVerificationPage_ButtonDone", resourceCulture);
        }
        public static string ProfilePage_ButtonDone {
            get => ResourceManager.GetString("ProfilePage_ButtonDone", resourceCulture);
        }
        public static string TutorialEndTutorialPage_ButtonDone {
            get => ResourceManager.GetString("TutorialEndTutorialPage_ButtonDone", resourceCulture);
        }
        public static string DeleteAccountConfirmPage_LabelDone {
            get => ResourceManager.GetString("DeleteAccountConfirmPage_LabelDone", resourceCulture);
        }
        public static string ActivityView_LabelTitle {
            get => ResourceManager.GetString("ActivityView_LabelTitle", resourceCulture);
        }
        public static string HistoryTabPage_LabelTotalRuns {
            get => ResourceManager.GetString("HistoryTabPage_LabelTotalRuns", resourceCulture);
        }
        public static string LedSettingPage_LabelModeTypeAlwaysOn {
            get => ResourceManager.GetString("LedSettingPage_LabelModeTypeAlwaysOn", resourceCulture);
        }
        public static string LedSettingPage_LabelModeTypeAlwaysOff {
            get => ResourceManager.GetString("LedSettingPage_LabelModeTypeAlwaysOff", resourceCulture);
        }
        public static string HistoryTabPage_LabelRunsCount {
            get => ResourceManager.GetString("HistoryTabPage_LabelRunsCount", resourceCulture);
        }
        public static string FeedbackSensitivitySettingPage_LabelAllCoaching {
            get => ResourceManager.GetString("FeedbackSensitivitySettingPage_LabelAllCoaching", resourceCulture);
        }
        public static string Common_DialogConnectStravaContent {
            get => ResourceManager.GetString("Common_DialogConnectStravaContent", resourceCulture);
        }
        public static string LegalPrivacyPage_LabelPersonalLocationInformation {
            get => ResourceManager.GetString("LegalPrivacyPage_LabelPersonalLocationInformation", resourceCulture);
        }
        public static string LicenseAgreementPage_LabelPersonalLocation {
            get => ResourceManager.GetString("LicenseAgreementPage_LabelPersonalLocation", resourceCulture);
        }
        public static string LegalPrivacyPage_LabelSensitivePersonalInformation {
            get => ResourceManager.GetString("LegalPrivacyPage_LabelSensitivePersonalInformation", resourceCulture);
        }
        public static string LicenseAgreementPage_LabelPersonalSensitive {
            get => ResourceManager.GetString("LicenseAgreementPage_LabelPersonalSensitive", resourceCulture);
        }
        public static string SettingsTabPage_LabelSetupTutorial {
            get => ResourceManager.GetString("SettingsTabPage_LabelSetupTutorial", resourceCulture);
        }
        public static string TutorialHowToConnectPage_LabelSetupTutorial {
            get => ResourceManager.GetString("TutorialHowToConnectPage_LabelSetupTutorial", resourceCulture);
        }
        public static string CalibrationPage_LabelContent1 {
            get => ResourceManager.GetString("CalibrationPage_LabelContent1", resourceCulture);
        }
        public static string Common_DialogEmailResentTitle {
            get => ResourceManager.GetString("Common_DialogEmailResentTitle", resourceCulture);
        }
        public static string ForgotPasswordCheckEmailPage_LabelContent {
            get => ResourceManager.GetString("ForgotPasswordCheckEmailPage_LabelContent", resourceCulture);
        }
        public static string Common_DialogBleLocationPermissionContent {
            get => ResourceManager.GetString("Common_DialogBleLocationPermissionContent", resourceCulture);
        }
        public static string Common_DialogStoragePermissionContent {
            get => ResourceManager.GetString("Common_DialogStoragePermissionContent", resourceCulture);
        }
        public static string Common_DialogDeleteErrorOccuredTitle {
            get => ResourceManager.GetString("Common_DialogDeleteErrorOccuredTitle", resourceCulture);
        }
        public static string Common_DialogDeleteErrorOccuredContent {
            get => ResourceManager.GetString("Common_DialogDeleteErrorOccuredContent", resourceCulture);
        }
        public static string MetricChartPage_LabelTipStepLength {
            get => ResourceManager.GetString("MetricChartPage_LabelTipStepLength", resourceCulture);
        }
        public static string InjuryRiskView_LabelConsistency {
            get => ResourceManager.GetString("InjuryRiskView_LabelConsistency", resourceCulture);
        }
        public static string SettingsTabPage_SubTitleUser {
            get => ResourceManager.GetString("SettingsTabPage_SubTitleUser", resourceCulture);
        }
        public static string FirmwareProgressPage_LabelValidating {
            get => ResourceManager.GetString("FirmwareProgressPage_LabelValidating", resourceCulture);
        }
        public static string ChangePasswordPage_LabelVerifyPassword {
            get => ResourceManager.GetString("ChangePasswordPage_LabelVerifyPassword", resourceCulture);
        }
        public static string EnterNewPasswordPage_LabelConfirmPassword {
            get => ResourceManager.GetString("EnterNewPasswordPage_LabelConfirmPassword", resourceCulture);
        }
        public static string SignUpAccountPage_LabelVerifyPassword {
            get => ResourceManager.GetString("SignUpAccountPage_LabelVerifyPassword", resourceCulture);
        }
        public static string EmailVerificationPage_Title {
            get => ResourceManager.GetString("EmailVerificationPage_Title", resourceCulture);
        }
        public static string VerificationEmailPage_LabelTitle {
            get => ResourceManager.GetString("VerificationEmailPage_LabelTitle", resourceCulture);
        }
        public static string AccountPage_LabelVerifyEmailNotVerified {
            get => ResourceManager.GetString("AccountPage_LabelVerifyEmailNotVerified", resourceCulture);
        }
        public static string ForgotPasswordCheckEmailPage_Title {
            get => ResourceManager.GetString("ForgotPasswordCheckEmailPage_Title", resourceCulture);
        }
        public static string SettingsTabPage_LabelAppVersion {
            get => ResourceManager.GetString("SettingsTabPage_LabelAppVersion", resourceCulture);
        }
        public static string LicenseAgreementPage_LabelContent {
            get => ResourceManager.GetString("LicenseAgreementPage_LabelContent", resourceCulture);
        }
        public static string GrantPermissionPage_Title {
            get => ResourceManager.GetString("GrantPermissionPage_Title", resourceCulture);
        }
        public static string Common_DialogTurnOnGPSTitle {
            get => ResourceManager.GetString("Common_DialogTurnOnGPSTitle", resourceCulture);
        }
        public static string Common_DialogNoDeviceContent {
            get => ResourceManager.GetString("Common_DialogNoDeviceContent", resourceCulture);
        }
        public static string Common_DialogTtsInstallContent {
            get => ResourceManager.GetString("Common_DialogTtsInstallContent", resourceCulture);
        }
        public static string Common_DialogFirmwareUpdateRequiredContent {
            get => ResourceManager.GetString("Common_DialogFirmwareUpdateRequiredContent", resourceCulture);
        }
        public static string Common_DialogFirmwareInstallationCancelContent {
            get => ResourceManager.GetString("Common_DialogFirmwareInstallationCancelContent", resourceCulture);
        }
        public static string Common_DialogUpdateUserApiNotSupportedContent {
            get => ResourceManager.GetString("Common_DialogUpdateUserApiNotSupportedContent", resourceCulture);
        }
        public static string Common_DialogFirmwareUpdateFaileContent {
            get => ResourceManager.GetString("Common_DialogFirmwareUpdateFaileContent", resourceCulture);
        }
        public static string TutorialChooseProductPage_LabelChooseDevice {
            get => ResourceManager.GetString("TutorialChooseProductPage_LabelChooseDevice", resourceCulture);
        }
        public static string DetectEuPage_SubTitle {
            get => ResourceManager.GetString("DetectEuPage_SubTitle", resourceCulture);
        }
        public static string Common_DialogDeviceNotFoundContentiOS {
            get => ResourceManager.GetString("Common_DialogDeviceNotFoundContentiOS", resourceCulture);
        }
        public static string EmailVerificationPage_LabelContent {
            get => ResourceManager.GetString("EmailVerificationPage_LabelContent", resourceCulture);
        }
        public static string Common_PasswordChangeConfirmContent {
            get => ResourceManager.GetString("Common_PasswordChangeConfirmContent", resourceCulture);
        }
        public static string Common_DialogAlreadyMemberConfirmContent {
            get => ResourceManager.GetString("Common_DialogAlreadyMemberConfirmContent", resourceCulture);
        }
        public static string ActivityView_LabelSpeed {
            get => ResourceManager.GetString("ActivityView_LabelSpeed", resourceCulture);
        }
        public static string RunningView_LabelSpeed {
            get => ResourceManager.GetString("RunningView_LabelSpeed", resourceCulture);
        }
        public static string Tts_AlertTypeSpeed {
            get => ResourceManager.GetString("Tts_AlertTypeSpeed", resourceCulture);
        }
        public static string SignInPage_LabelIncorrectLoginInfo {
            get => ResourceManager.GetString("SignInPage_LabelIncorrectLoginInfo", resourceCulture);
        }
        public static string Tts_DeviceConnected {
            get => ResourceManager.GetString("Tts_DeviceConnected", resourceCulture);
        }
        public static string Tts_DeviceDisconnected {
            get => ResourceManager.GetString("Tts_DeviceDisconnected", resourceCulture);
        }
        public static string DeleteAccountConfirmPage_LabelContent {
            get => ResourceManager.GetString("DeleteAccountConfirmPage_LabelContent", resourceCulture);
        }
        public static string DeleteAccountConfirmPage_Title {
            get => ResourceManager.GetString("DeleteAccountConfirmPage_Title", resourceCulture);
        }
        public static string AccountPage_LabelVerifyEmailVerified {
            get => ResourceManager.GetString("AccountPage_LabelVerifyEmailVerified", resourceCulture);
        }
        public static string SaveRunningPage_LabelInterrupted {
            get => ResourceManager.GetString("SaveRunningPage_LabelInterrupted", resourceCulture);
        }
        public static string FirmwareUpdatePage_LabelUpToDate {
            get => ResourceManager.GetString("FirmwareUpdatePage_LabelUpToDate", resourceCulture);
        }
        public static string Common_PasswordChangeConfirmTitle {
            get => ResourceManager.GetString("Common_PasswordChangeConfirmTitle", resourceCulture);
        }
        public static string Common_DialogPowerSavingModeContent {
            get => ResourceManager.GetString("Common_DialogPowerSavingModeContent", resourceCulture);
        }
        public static string TutorialChooseProductPage_LabelChooseDeviceContent1 {
            get => ResourceManager.GetString("TutorialChooseProductPage_LabelChooseDeviceContent1", resourceCulture);
        }
        public static string SaveRunningPage_LabelCompleted {
            get => ResourceManager.GetString("SaveRunningPage_LabelCompleted", resourceCulture);
        }
        public static string SaveRunningPage_LabelUnsaved {
            get => ResourceManager.GetString("SaveRunningPage_LabelUnsaved", resourceCulture);
        }
        public static string Common_DialogAlreadyMemberConfirmTitle {
            get => ResourceManager.GetString("Common_DialogAlreadyMemberConfirmTitle", resourceCulture);
        }
        public static string HistoryTabPage_LabelNoData {
            get => ResourceManager.GetString("HistoryTabPage_LabelNoData", resourceCulture);
        }
        public static string Common_DialogPermissionAppleHealthContent {
            get => ResourceManager.GetString("Common_DialogPermissionAppleHealthContent", resourceCulture);
        }
        public static string Common_DialogDeviceRequiredContent {
            get => ResourceManager.GetString("Common_DialogDeviceRequiredContent", resourceCulture);
        }
        public static string Common_DialogSkipSetupContent {
            get => ResourceManager.GetString("Common_DialogSkipSetupContent", resourceCulture);
        }
        public static string GrantPermissionPage_LabelLater {
            get => ResourceManager.GetString("GrantPermissionPage_LabelLater", resourceCulture);
        }
        public static string TutorialChooseProductPage_LabelDeviceName2 {
            get => ResourceManager.GetString("TutorialChooseProductPage_LabelDeviceName2", resourceCulture);
        }
        public static string ChangePasswordPage_PasswordConditionGuide {
            get => ResourceManager.GetString("ChangePasswordPage_PasswordConditionGuide", resourceCulture);
        }
        public static string ChangePasswordPage_LabelPasswordLengthLimit {
            get => ResourceManager.GetString("ChangePasswordPage_LabelPasswordLengthLimit", resourceCulture);
        }
        public static string ChangePasswordPage_LabelUnsupportedCharacters {
            get => ResourceManager.GetString("ChangePasswordPage_LabelUnsupportedCharacters", resourceCulture);
        }
        public static string Common_DialogDeviceNotFoundContentAndroid {
            get => ResourceManager.GetString("Common_DialogDeviceNotFoundContentAndroid", resourceCulture);
        }
        public static string Common_UnitDatePostfix {
            get => ResourceManager.GetString("Common_UnitDatePostfix", resourceCulture);
        }
        public static string EnterNewPasswordPage_PasswordConditionGuide {
            get => ResourceManager.GetString("EnterNewPasswordPage_PasswordConditionGuide", resourceCulture);
        }
        public static string EnterNewPasswordPage_LabelPasswordLengthLimit {
            get => ResourceManager.GetString("EnterNewPasswordPage_LabelPasswordLengthLimit", resourceCulture);
        }
        public static string EnterNewPasswordPage_LabelUnsupportedCharacters {
            get => ResourceManager.GetString("EnterNewPasswordPage_LabelUnsupportedCharacters", resourceCulture);
        }
        public static string SignUpAccountPage_PasswordConditionGuide {
            get => ResourceManager.GetString("SignUpAccountPage_PasswordConditionGuide", resourceCulture);
        }
        public static string SignUpAccountPage_LabelPasswordLengthLimit {
            get => ResourceManager.GetString("SignUpAccountPage_LabelPasswordLengthLimit", resourceCulture);
        }
        public static string SignUpAccountPage_LabelUnsupportedCharacters {
            get => ResourceManager.GetString("SignUpAccountPage_LabelUnsupportedCharacters", resourceCulture);
        }
        public static string NSHealthUpdateUsageDescription {
            get => ResourceManager.GetString("NSHealthUpdateUsageDescription", resourceCulture);
        }
        public static string NSHealthShareUsageDescription {
            get => ResourceManager.GetString("NSHealthShareUsageDescription", resourceCulture);
        }
        public static string Common_EmailSentAlert {
            get => ResourceManager.GetString("Common_EmailSentAlert", resourceCulture);
        }
        public static string Common_DeviceRegisteredAlert {
            get => ResourceManager.GetString("Common_DeviceRegisteredAlert", resourceCulture);
        }
        public static string Common_DialogLocationServiceContent {
            get => ResourceManager.GetString("Common_DialogLocationServiceContent", resourceCulture);
        }
        public static string SettingsTabPage_SubTitleSync {
            get => ResourceManager.GetString("SettingsTabPage_SubTitleSync", resourceCulture);
        }
        public static string SettingsTabPage_SubTitleSupport {
            get => ResourceManager.GetString("SettingsTabPage_SubTitleSupport", resourceCulture);
        }
        public static string SettingsTabPage_LabelImportExport {
            get => ResourceManager.GetString("SettingsTabPage_LabelImportExport", resourceCulture);
        }
        public static string SettingsTabPage_LabelContactUs {
            get => ResourceManager.GetString("SettingsTabPage_LabelContactUs", resourceCulture);
        }
        public static string SettingsTabPage_LabelReview {
            get => ResourceManager.GetString("SettingsTabPage_LabelReview", resourceCulture);
        }
    }
}
