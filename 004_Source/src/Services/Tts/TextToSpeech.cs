/*
 * Queues spoken alerts and plays them one sentence at a time through the Android speech engine
 * while holding transient, duckable audio focus. Alerts enter a waiting list. When the speaker is
 * idle, the first alert is rendered to text and split on periods into fragments on a second queue,
 * and each call speaks one fragment. Each engine completion callback runs HandleComplete, which
 * speaks the next fragment or pulls the next alert, so playback advances by itself until both
 * queues drain. The IsSpeaking flag is the shared state that drives focus requests and the
 * speaking-state event.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Speech.Tts;
using Valvadex.Services.Settings;
using Valvadex.Services.Tts;
using Valvadex.Support.Language;
using Valvadex.TextResources;
using Xamarin.Forms;

namespace Valvadex.Droid.Services.Tts
{
    public class TextToSpeech : UtteranceProgressListener, ITextToSpeech, global::Android.Speech.Tts.TextToSpeech.IOnInitListener, global::Android.Speech.Tts.TextToSpeech.IOnUtteranceCompletedListener
    {
        /// <summary>
        /// Clears queued work and stops playback before detaching subscribers, so listeners still
        /// receive a final None state if speech was in progress; engine shutdown errors are
        /// swallowed.
        /// </summary>
        protected override void Dispose(bool disposing) ///< intentionally overridden
        {
            base.Dispose(disposing);
            Reset();
            try
            {
                SpeakingStateEvent = null;
                _speaker.Shutdown();
            }
            catch (Exception e)
            {
                // app is closing
            }
        }
    
        private readonly AudioManager _audioManager;
        /// <summary>
        /// Built only on API 26 and later; on older versions it stays null and the focus methods
        /// use the listener-based calls instead.
        /// </summary>
        private readonly AudioFocusRequestClass _audioFocusRequest;
        private readonly AudioFocusChangeListener _audioFocusChangeListener;
        private readonly global::Android.Speech.Tts.TextToSpeech _speaker;
        /// <summary>
        /// Holds the sentence fragments of the alert currently being spoken.
        /// </summary>
        private readonly ConcurrentQueue<string> _speakingQueue;
        /// <summary>
        /// Holds alerts not yet rendered to text, in arrival order; writers lock the list itself.
        /// </summary>
        private readonly List<TtsBean> _waitingQueue;

    
        private bool _isSpeaking;
        /// <summary>
        /// The setter acts only on a real change: true requests audio focus, false releases it, and
        /// either raises SpeakingStateEvent. Assigning the current value does nothing, which is why
        /// the constructor's false assignment is silent.
        /// </summary>
        public bool IsSpeaking
        {
            get => _isSpeaking;
            set
            {
                if (_isSpeaking != value)
                {
                    _isSpeaking = value;
                    if(_isSpeaking)
                        this.DuckAudio();
                    else
                        this.AbandonAudio();
                    
                    SpeakingStateEvent?.Invoke(this,_isSpeaking ? SpeakingState.Speaking : SpeakingState.None);
                }
            }
        }
        public event EventHandler<SpeakingState> SpeakingStateEvent;

        public TextToSpeech(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    
        public TextToSpeech()
        {
            var context = global::Android.App.Application.Context;
            _audioManager = (AudioManager)context.GetSystemService(Context.AudioService);
            _audioFocusChangeListener = new AudioFocusChangeListener();
            _speakingQueue = new ConcurrentQueue<string>();
            _waitingQueue = new List<TtsBean>();
            // Passing this as the init listener means OnInit runs later, once the engine is ready,
            // and sets the language there.
            _speaker = new global::Android.Speech.Tts.TextToSpeech(context, this);
            IsSpeaking = false;

            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                _audioFocusRequest =
                    new AudioFocusRequestClass.Builder(AudioFocus.GainTransientMayDuck)
                        .SetOnAudioFocusChangeListener(_audioFocusChangeListener)
                        .SetAudioAttributes(
                            new AudioAttributes.Builder()
                                .SetLegacyStreamType(Stream.Music)
                                .Build())
                        .Build();
            }

            // API 21 and later report progress through OnStart and OnDone on this object; older
            // versions only get OnUtteranceCompleted. Both completion paths end in HandleComplete.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                _speaker.SetOnUtteranceProgressListener(this);
            }
            else
            {
#pragma warning disable 618
                _speaker.SetOnUtteranceCompletedListener(this);
#pragma warning restore 618
            }
        }

        /// <summary>
        /// Appends an alert and starts playback only when nothing is speaking or pending; otherwise
        /// HandleComplete picks it up once the current alert finishes.
        /// </summary>
        public void PushTts(TtsBean bean)
        {
            lock (_waitingQueue)
            {
                this._waitingQueue.Add(bean);
            }

            if (!IsSpeaking && _speakingQueue.IsEmpty && _waitingQueue.Count > 0)
            {
                TakeWaitingQueue();
            }
        }
        
        /// <summary>
        /// Removes the oldest alert, converts it with ToTtsString and queues its fragments; an
        /// empty list simply ends the playback chain.
        /// </summary>
        private void TakeWaitingQueue()
        {
            lock (_waitingQueue)
            {
                if (_waitingQueue.Count == 0)
                {
                    return;
                }

                var first = this._waitingQueue[0];
                _waitingQueue.RemoveAt(0);
                var nextMent = first.ToTtsString();
                this.PushSpeach(nextMent);
            }
        }
        
        /// <summary>
        /// Splitting on periods drops empty pieces, so "Run done. Pace 5:30." yields "Run done" and
        /// " Pace 5:30", and a null message queues nothing. Only the first fragment is spoken now;
        /// the rest wait for completion callbacks.
        /// </summary>
        private void PushSpeach(string message)
        {
            lock (_speakingQueue)
            {
                // break up the message
                foreach (var messagePart in message?.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries) ?? new string[0])
                {
                    // split the message into parts and enqueue it
                    _speakingQueue.Enqueue(messagePart);
                }
            }

            TriggerSpeaking();
        }
        
        /// <summary>
        /// Takes exactly one fragment per call and queues it plus a 200 ms pause on the engine in
        /// Add mode, so audio already queued is never interrupted.
        /// </summary>
        private void TriggerSpeaking()
        {
            if (_speakingQueue.IsEmpty)
            {
                return;
            }

            lock (_speakingQueue)
            {
                // get the next message off the queue
                this._speakingQueue.TryDequeue(out var message);

                if (message?.Length > 0)
                {
                    IsSpeaking = true;
                    var lang = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                    if (lang.ToLower().Equals("ko"))
                    {
                        message = KoreanPostPosition.ReplaceJosa(message);//괄호 친 것에 대해 조사 대응
                    }

                    if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                    {
                        IsSpeaking = true;
                        // The utterance id is the 12-hour UTC time followed by the text, for
                        // example 03:14:07.512Run done.
                        this._speaker.Speak(message,
                            QueueMode.Add,
                            null,
                            DateTimeOffset.UtcNow.ToString("hh:mm:ss.fff") + message);
                        // allow a short silence between spoken text
                        _speaker.PlaySilentUtterance(200, QueueMode.Add, "Silence");
                    }
                    else
                    {
                        IsSpeaking = true;
                        this._speaker.Speak(message,
                            QueueMode.Add,
                            (IDictionary<string, string>) null);


                        // allow a short silence between spoken text
                        _speaker.PlaySilence(200, QueueMode.Add, (IDictionary<string, string>) null);
                    }
                }
            }
        }
        
        /// <summary>
        /// Drops all pending alerts and fragments and stops the engine; clearing IsSpeaking
        /// releases focus and raises None if speech was active.
        /// </summary>
        public void Reset()
        {
            lock (_waitingQueue){_waitingQueue.Clear();}
            lock (_speakingQueue){_speakingQueue.Clear();}
            this._speaker.Stop();
            IsSpeaking = false;
        }

        /// <summary>
        /// Runs after each finished utterance. The flag is cleared only when both queues are empty.
        /// Otherwise the next fragment is spoken or, once fragments run out, the next alert is
        /// taken.
        /// </summary>
        private void HandleComplete()
        {
            if (_waitingQueue.Count == 0 && this._speakingQueue.IsEmpty && IsSpeaking)
            {
                // last speakingQ content spoken
                IsSpeaking = false;
            }

            if (!_speakingQueue.IsEmpty)
            {
                TriggerSpeaking();
            }
            else
            {
                TakeWaitingQueue();
            }
        }
        /// <summary>
        /// Requests transient focus that lets other apps lower their volume rather than stop. The
        /// result does not change behaviour, and any exception is caught so speech proceeds without
        /// focus.
        /// </summary>
        private void DuckAudio()
        {
            bool oldApi = Build.VERSION.SdkInt < BuildVersionCodes.O;

            try
            {
                var result = oldApi
                    ? _audioManager.RequestAudioFocus(
                        _audioFocusChangeListener,
                        // Use the music stream.
                        Stream.Music,
                        // Request transient focus that lets others duck.
                        AudioFocus.GainTransientMayDuck
                    )
                    : _audioManager.RequestAudioFocus(_audioFocusRequest);

                switch (result)
                {
                    case AudioFocusRequest.Failed:
                        break;
                    case AudioFocusRequest.Granted:
                        break;
                    case AudioFocusRequest.Delayed:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Releases focus through the same API-level split as DuckAudio, letting other audio return
        /// to normal volume.
        /// </summary>
        private void AbandonAudio()
        {
            bool oldApi = Build.VERSION.SdkInt < BuildVersionCodes.O;

            try
            {
                var result = oldApi
                    ? _audioManager.AbandonAudioFocus(_audioFocusChangeListener)
                    : _audioManager.AbandonAudioFocusRequest(_audioFocusRequest);

                switch (result)
                {
                    case AudioFocusRequest.Failed:
                        break;
                    case AudioFocusRequest.Granted:
                        break;
                    case AudioFocusRequest.Delayed:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception e)
            {
                // App is closing
            }
        }
        
        /// <summary>
        /// Builds a Java locale from the three-letter language code of the app's resource culture
        /// and the device region's two-letter code; English resources in Korea give eng and KR. If
        /// the engine lacks data or support, the user is alerted and then sent to the engine's data
        /// installer from the current activity.
        /// </summary>
        public async void OnInit(OperationResult status)
        {
            var applyCultureInfo = System.Globalization.CultureInfo.GetCultureInfo(TextResource.Common_CultureInfo);
            var currentCultureInfo = System.Globalization.CultureInfo.CurrentCulture;
            var region = System.Globalization.RegionInfo.CurrentRegion;
            Java.Util.Locale locale = new Java.Util.Locale(applyCultureInfo.ThreeLetterISOLanguageName, region.TwoLetterISORegionName);
            // Hong Kong Chinese resources are mapped to Cantonese for Hong Kong instead.
            if (applyCultureInfo.Equals(new System.Globalization.CultureInfo("zh-hk")))
            {
                locale = new Java.Util.Locale("yue","HK");
            }
            var result = _speaker.SetLanguage(locale);
            if (result == LanguageAvailableResult.MissingData || result == LanguageAvailableResult.NotSupported)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(
                    TextResource.Common_DialogTtsInstallTitle,
                    string.Format(TextResource.Common_DialogTtsInstallContent , locale.DisplayName),
                    TextResource.Common_OK);

                var activity = Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;

                Intent intent = new Android.Content.Intent();
                intent.SetAction("android.speech.tts.engine.INSTALL_TTS_DATA");
                activity.StartActivity(intent);
            }
        }
        
        public void OnUtteranceCompleted(string utteranceId) => HandleComplete();

        public override void OnDone(string utteranceId) => HandleComplete();

        public override void OnError(string utteranceId)
        {
        }

        /// <summary>
        /// Marks speaking as soon as the engine starts an utterance; the setter ignores this when
        /// the flag is already true.
        /// </summary>
        public override void OnStart(string utteranceId)
        {
            IsSpeaking = true;
        }
    }
    /// <summary>
    /// Supplies the listener object that the focus calls require; focus changes are ignored, so
    /// losing focus does not pause speech.
    /// </summary>
    public class AudioFocusChangeListener : Java.Lang.Object, AudioManager.IOnAudioFocusChangeListener
    {
        public AudioFocusChangeListener(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public AudioFocusChangeListener()
        {
        }

        public void OnAudioFocusChange(AudioFocus focusChange)
        {
        }
    }
}
