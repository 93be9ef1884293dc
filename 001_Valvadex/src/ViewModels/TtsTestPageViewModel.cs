/*
 * Backs a text-to-speech test screen: one command plays a test utterance and another opens the
 * system TTS settings. On Android it also shows the current TTS engine name. That name is read
 * once in the constructor and read again on each "OnResume" message, which the page subscribes to
 * while navigating to it and unsubscribes from when navigated away.
 */
using System.Threading;
using Valvadex.Services.Settings;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Valvadex.ViewModels
{
    public class TtsTestPageViewModel : BindableBase, INavigationAware, INavigatedAware, INavigatingAware
    {
        private readonly ITextToSpeechSettingsService _textToSpeechSettingsService;

        public DelegateCommand TestTtsCommand { get; set; }
        public DelegateCommand ShowTtsSettingsCommand { get; set; }

        private CancellationTokenSource _cts;

        private bool _isTtsPlaying;

        public bool IsTtsPlaying
        {
            get => _isTtsPlaying;
            set => SetProperty(ref _isTtsPlaying, value);
        }

        private string _currentTtsEngine;

        public string CurrentTtsEngine
        {
            get => _currentTtsEngine;
            set => SetProperty(ref _currentTtsEngine, value);
        }

        public TtsTestPageViewModel(
            ITextToSpeechSettingsService textToSpeechSettingsService)
        {
            _textToSpeechSettingsService = textToSpeechSettingsService;

            TestTtsCommand = new DelegateCommand(TestTts);
            ShowTtsSettingsCommand = new DelegateCommand(ShowTtsSettings);

            // The engine name is read once at construction. Later updates come only from the
            // Android resume subscription.
            RefreshCurrentTtsEngine();
        }

        private async void TestTts()
        {
            // Ignores taps while a test is playing, so test utterances never overlap. The flag is
            // cleared only after the awaited test completes.
            if (IsTtsPlaying) return;

            IsTtsPlaying = true;
            await _textToSpeechSettingsService.TestTts();
            IsTtsPlaying = false;
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
            // Cancels the token source once. If it is already cancelled, the method returns before
            // the unsubscribe below.
            if (_cts?.IsCancellationRequested == true) return;
            _cts?.Cancel();
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                // Removes the resume handler added in OnNavigatingTo, so this view model stops
                // refreshing after the page is left.
                MessagingCenter.Unsubscribe<object>(this, "OnResume");
            }
        }

        private void ShowTtsSettings()
        {
            // Opens the platform TTS settings. On Android, returning to the app sends "OnResume",
            // which refreshes the engine name.
            _textToSpeechSettingsService.OpenTtsSettings();
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        private void RefreshCurrentTtsEngine()
        {
            // The engine name is read only on Android. On other platforms CurrentTtsEngine stays
            // null.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                CurrentTtsEngine = _textToSpeechSettingsService.GetCurrentTtsEngine();
            }
        }

        public void OnNavigatingTo(INavigationParameters parameters)
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                // Refreshes the engine name whenever the app resumes, so an engine changed in
                // system settings shows up when the user comes back.
                MessagingCenter.Subscribe<object>(this, "OnResume", (obj) => { RefreshCurrentTtsEngine(); });
            }
        }
    }
}
