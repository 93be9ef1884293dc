// Stand-in for Mono.Android's Android.Speech.Tts (not served here): an engine that records each text and reports every utterance started, then done, on the main queue.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Speech.Tts
{
    public enum OperationResult
    {
        Error = -1,
        Success = 0
    }

    public enum QueueMode
    {
        Add = 1
    }

    public enum LanguageAvailableResult
    {
        NotSupported = -2,
        MissingData = -1,
        Available = 0
    }

    public abstract class UtteranceProgressListener : Java.Lang.Object
    {
        protected UtteranceProgressListener()
        {
        }

        protected UtteranceProgressListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract void OnStart(string utteranceId);

        public abstract void OnDone(string utteranceId);

        public abstract void OnError(string utteranceId);
    }

    public class TextToSpeech : Java.Lang.Object
    {
        private const string EngineName = "valvadex.standin.tts";
        private const long EngineBindMillis = 100;

        private static readonly List<string> _spokenTexts = new List<string>();

        private readonly object _gate = new object();
        private Task _engine = Task.CompletedTask;
        private int _generation;
        private UtteranceProgressListener _progressListener;
        private IOnUtteranceCompletedListener _completedListener;

        // The engine binds asynchronously, as on a phone: OnInit comes later, on the main queue.
        public TextToSpeech(Context context, IOnInitListener listener)
        {
            if (listener != null)
            {
                Handler.PostToMain(() => listener.OnInit(OperationResult.Success), EngineBindMillis);
            }
        }

        public interface IOnInitListener
        {
            void OnInit(OperationResult status);
        }

        public interface IOnUtteranceCompletedListener
        {
            void OnUtteranceCompleted(string utteranceId);
        }

        public class EngineInfo : Java.Lang.Object
        {
            public string Name { get; set; }

            public string Label { get; set; }
        }

        // Stand-in only: every text spoken by any instance, in order.
        public static IList<string> SpokenTexts
        {
            get
            {
                lock (_spokenTexts)
                {
                    return _spokenTexts.ToList();
                }
            }
        }

        /// <summary>
        /// A fixed one-entry list, while Android lists the speech engines installed on the device.
        /// </summary>
        public IList<EngineInfo> Engines => new List<EngineInfo> { new EngineInfo { Name = EngineName, Label = "Valvadex stand-in speech" } };

        public string DefaultEngine => EngineName;

        public LanguageAvailableResult SetLanguage(Java.Util.Locale loc)
        {
            // Every locale is reported available here, while Android answers from the engine's
            // language data and can return MissingData or NotSupported.
            return LanguageAvailableResult.Available;
        }

        public OperationResult SetOnUtteranceProgressListener(UtteranceProgressListener listener)
        {
            _progressListener = listener;
            _completedListener = null;
            return OperationResult.Success;
        }

        [Obsolete]
        public OperationResult SetOnUtteranceCompletedListener(IOnUtteranceCompletedListener listener)
        {
            _completedListener = listener;
            _progressListener = null;
            return OperationResult.Success;
        }

        public OperationResult Speak(string text, QueueMode queueMode, Bundle @params, string utteranceId)
        {
            Record(text);
            return Utter(utteranceId);
        }

        public OperationResult Speak(string text, QueueMode queueMode, IDictionary<string, string> @params)
        {
            Record(text);
            return Utter(UtteranceIdOf(@params));
        }

        public OperationResult PlaySilentUtterance(long durationInMs, QueueMode queueMode, string utteranceId)
        {
            // The duration is ignored here and in PlaySilence, so the utterance is reported
            // without waiting; Android plays that much silence first.
            return Utter(utteranceId);
        }

        public OperationResult PlaySilence(long durationInMs, QueueMode queueMode, IDictionary<string, string> @params)
        {
            return Utter(UtteranceIdOf(@params));
        }

        public OperationResult Stop()
        {
            lock (_gate)
            {
                _generation++;
            }

            return OperationResult.Success;
        }

        public void Shutdown()
        {
            Stop();
            _progressListener = null;
            _completedListener = null;
        }

        private static void Record(string text)
        {
            lock (_spokenTexts)
            {
                _spokenTexts.Add(text);
            }
        }

        private static string UtteranceIdOf(IDictionary<string, string> @params)
        {
            return @params != null && @params.TryGetValue("utteranceId", out var id) ? id : null;
        }

        // Utterances are reported one after another, each after the call that queued it has returned.
        private OperationResult Utter(string utteranceId)
        {
            if (utteranceId == null)
            {
                return OperationResult.Success;
            }

            lock (_gate)
            {
                var generation = _generation;
                _engine = _engine.ContinueWith(_ => Handler.PostToMain(() => Report(utteranceId, generation), 0), TaskScheduler.Default);
            }

            return OperationResult.Success;
        }

        private void Report(string utteranceId, int generation)
        {
            if (generation != _generation)
            {
                return;
            }

            if (_progressListener != null)
            {
                _progressListener.OnStart(utteranceId);
                _progressListener.OnDone(utteranceId);
            }
            else
            {
                _completedListener?.OnUtteranceCompleted(utteranceId);
            }
        }
    }
}
