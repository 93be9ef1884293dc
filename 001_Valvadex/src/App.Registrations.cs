/*
 * Registers the app's services and pages with the Prism container by overriding RegisterTypes in
 * this part of the App class. Services come first: the popup navigation service, one shared
 * user-dialog object and one RealmSynchronizer shared by everything that resolves it. Each page is
 * then registered for navigation under its type name, so navigation calls can refer to it by that
 * name. Two pages name their view model explicitly; the rest rely on Prism's naming convention. A
 * page not listed here cannot be reached by name-based navigation.
 */
using Acr.UserDialogs;
using Prism.Ioc;
using Prism.Plugin.Popups;
using Valvadex.Services.Database;
using Valvadex.UIComponents.PopupPages;
using Valvadex.UIComponentsViewModels;
using Valvadex.ViewModels;
using Valvadex.Views;
using Valvadex.Views.Popups;
using Valvadex.Views.RunTabOptions;
using Valvadex.Views.Tests;
using Valvadex.Views.Tutorial;
using StartPage = Valvadex.Views.Soul.StartPage;

namespace Valvadex
{
    public partial class App
    {
        /// <summary>
        /// Prism calls this during application initialization, before OnInitialized runs, so any
        /// service a page's view model resolves has to be registered here.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Swaps in the popup plugin's navigation service so popup pages such as
            // PromptPopupPage can be pushed through the same navigation calls as ordinary pages.
            containerRegistry.RegisterPopupNavigationService();
            // The plugin's static UserDialogs.Instance is registered as it is, so every view model
            // that asks for IUserDialogs gets that one object.
            containerRegistry.RegisterInstance<IUserDialogs>(UserDialogs.Instance);
            // As a singleton, one RealmSynchronizer is created on first resolve and the same
            // object is handed out afterwards.
            containerRegistry.RegisterSingleton<RealmSynchronizer>();

            // Without an explicit view model type, Prism's ViewModelLocator pairs each page with
            // its view model by naming convention. The navigation key defaults to the page's type
            // name, so renaming a page class changes the name used to navigate to it. Each name in
            // the PageNames enum matches a page registered here.
            containerRegistry.RegisterForNavigation<RootNavigationPage>();
            containerRegistry.RegisterForNavigation<RootTabbedPage>();
            containerRegistry.RegisterForNavigation<RunTabPage>();
            containerRegistry.RegisterForNavigation<HistoryTabPage>();
            containerRegistry.RegisterForNavigation<SettingTabPage>();
            // Registration order does not affect navigation, because each call only adds a
            // name-to-type mapping.
            containerRegistry.RegisterForNavigation<InitializingPage>();
            containerRegistry.RegisterForNavigation<GrantPermissionPage>();
            containerRegistry.RegisterForNavigation<DetectEuPage>();
            // StartPage is the alias for Valvadex.Views.Soul.StartPage declared in the usings. Its
            // view model is named explicitly, so this pairing does not depend on the naming
            // convention.
            containerRegistry.RegisterForNavigation<StartPage, StartPageViewModel>();
            containerRegistry.RegisterForNavigation<SignInPage>();
            containerRegistry.RegisterForNavigation<SignUpAccountPage>();
            containerRegistry.RegisterForNavigation<SignUpGooglePage>();
            containerRegistry.RegisterForNavigation<SignUpFacebookPage>();
            containerRegistry.RegisterForNavigation<SignUpApplePage>();
            containerRegistry.RegisterForNavigation<SignUpProfilePage>();
            containerRegistry.RegisterForNavigation<ForgotPasswordPage>();
            containerRegistry.RegisterForNavigation<ForgotPasswordCheckEmailPage>();
            containerRegistry.RegisterForNavigation<EnterNewPasswordPage>();
            containerRegistry.RegisterForNavigation<EmailVerificationPage>();
            containerRegistry.RegisterForNavigation<LicenseAgreementPage>();
            containerRegistry.RegisterForNavigation<LegalPrivacyPage>();
            containerRegistry.RegisterForNavigation<TermsAndConditionPage>();
            containerRegistry.RegisterForNavigation<PrivacyPolicyPage>();
            containerRegistry.RegisterForNavigation<TransferPersonalInfoPage>();
            containerRegistry.RegisterForNavigation<PersonalSensitiveInfoPage>();
            containerRegistry.RegisterForNavigation<PersonalLocationInfoPage>();
            containerRegistry.RegisterForNavigation<OpensourceLicensePage>();
            containerRegistry.RegisterForNavigation<ProfilePage>();
            containerRegistry.RegisterForNavigation<AccountPage>();
            containerRegistry.RegisterForNavigation<ChangePasswordPage>();
            containerRegistry.RegisterForNavigation<DeleteAccountPage>();
            containerRegistry.RegisterForNavigation<DeleteAccountConfirmPage>();
            containerRegistry.RegisterForNavigation<ConnectedServicesPage>();
            containerRegistry.RegisterForNavigation<MyDevicePage>();
            containerRegistry.RegisterForNavigation<DeviceScanDialogPage>();
            containerRegistry.RegisterForNavigation<CalibrationPage>();
            containerRegistry.RegisterForNavigation<CalibrationOverlayPage>();
            containerRegistry.RegisterForNavigation<FirmwareUpdatePage>();
            containerRegistry.RegisterForNavigation<FirmwareProgressPage>();
            containerRegistry.RegisterForNavigation<LedSettingPage>();
            containerRegistry.RegisterForNavigation<TtsTestPage>();
            containerRegistry.RegisterForNavigation<DuringRunningPage>();
            containerRegistry.RegisterForNavigation<SaveRunningPage>();
            containerRegistry.RegisterForNavigation<FeedbackSensitivitySettingPage>();
            containerRegistry.RegisterForNavigation<PaceAlertPage>();
            containerRegistry.RegisterForNavigation<PaceSettingPage>();
            containerRegistry.RegisterForNavigation<MilestoneSettingPage>();
            containerRegistry.RegisterForNavigation<RunningDetailInfoPage>();
            containerRegistry.RegisterForNavigation<MetricChartPage>();
            containerRegistry.RegisterForNavigation<SharePage>();
            // PromptPopupPage is also paired explicitly, with a view model from the
            // UIComponentsViewModels namespace.
            containerRegistry.RegisterForNavigation<PromptPopupPage, PromptPopupPageViewModel>();
            containerRegistry.RegisterForNavigation<NoticeListPage>();
            containerRegistry.RegisterForNavigation<NoticePage>();
            containerRegistry.RegisterForNavigation<AboutUsPage>();
            containerRegistry.RegisterForNavigation<FaqPage>();
            containerRegistry.RegisterForNavigation<TutorialStartPage>();
            containerRegistry.RegisterForNavigation<TutorialPage>();
            containerRegistry.RegisterForNavigation<TutorialHowToConnectPage>();
            containerRegistry.RegisterForNavigation<TutorialChooseManufacturerPage>();
            containerRegistry.RegisterForNavigation<TutorialChooseProductPage>();
            containerRegistry.RegisterForNavigation<TutorialConnectDevicePage>();
            containerRegistry.RegisterForNavigation<TutorialRegisterBiomechEnginePage>();
            containerRegistry.RegisterForNavigation<TutorialEndTutorialPage>();
            containerRegistry.RegisterForNavigation<UserControlTestPage>();
        }
    }
}
