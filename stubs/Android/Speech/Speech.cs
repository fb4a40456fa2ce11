// Stand-in for the Android platform (Mono.Android): Android.Speech and Android.Speech.Tts.
// SpeechRecognizer hears what the host types (AndroidHost.Say); TextToSpeech records "speak <lang>: <text>".
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Speech
{
    public enum SpeechRecognizerError { Client = 5, NoMatch = 7 }

    public interface IRecognitionListener : IJavaObject
    {
        void OnBeginningOfSpeech();
        void OnBufferReceived(byte[] buffer);
        void OnEndOfSpeech();
        void OnError([GeneratedEnum] SpeechRecognizerError error);
        void OnEvent(int eventType, Bundle @params);
        void OnPartialResults(Bundle partialResults);
        void OnReadyForSpeech(Bundle @params);
        void OnResults(Bundle results);
        void OnRmsChanged(float rmsdB);
    }

    public static class RecognizerIntent
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";
        public const string ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL";
        public const string LanguageModelFreeForm = "free_form";
        public const string ExtraLanguage = "android.speech.extra.LANGUAGE";
        public const string ExtraPartialResults = "android.speech.extra.PARTIAL_RESULTS";
        public const string ExtraResults = "android.speech.extra.RESULTS";
    }

    public class SpeechRecognizer : Java.Lang.Object
    {
        public const string ResultsRecognition = "results_recognition";

        IRecognitionListener listener;

        SpeechRecognizer() { }

        public static SpeechRecognizer CreateSpeechRecognizer(Context context) => new SpeechRecognizer();
        /// <summary>
        /// Always true here, while Android answers by whether a recognition service is installed.
        /// </summary>
        public static bool IsRecognitionAvailable(Context context) => true;

        public void SetRecognitionListener(IRecognitionListener listener) => this.listener = listener;

        public void StartListening(Intent recognizerIntent)
        {
            // The intent's extras, such as language and partial results, are ignored here, while
            // Android honours them.
            lock (AndroidHost.listening) if (!AndroidHost.listening.Contains(this)) AndroidHost.listening.Add(this);
            AndroidHost.Record("speech listening");
            AndroidHost.Post(() => listener?.OnReadyForSpeech(new Bundle()));
        }

        /// <summary>
        /// Does nothing here, while Android stops taking audio and then delivers its results.
        /// </summary>
        public void StopListening() { }

        // ホストが話した言葉 (UI スレッド)
        internal void Hear(string text)
        {
            if (listener == null) return;
            var results = new Bundle();
            results.PutStringArrayList(ResultsRecognition, new List<string> { text });
            listener.OnBeginningOfSpeech();
            listener.OnEndOfSpeech();
            listener.OnResults(results);
        }
    }
}

namespace Android.Speech.Tts
{
    public enum OperationResult { Error = -1, Success = 0 }

    public enum LanguageAvailableResult { NotSupported = -2, MissingData = -1, CountryAvailable = 1 }

    public enum QueueMode { Flush = 0, Add = 1 }

    public abstract class UtteranceProgressListener : Java.Lang.Object
    {
        public abstract void OnStart(string utteranceId);
        public abstract void OnDone(string utteranceId);
        public abstract void OnError(string utteranceId);
    }

    // 話さない: "speak <言語>: <文>" を記録し、すぐ話し終える。初期化は常に成功
    public class TextToSpeech : Java.Lang.Object
    {
        UtteranceProgressListener progress;

        public static class Engine
        {
            public const string ActionInstallTtsData = "android.speech.tts.engine.INSTALL_TTS_DATA";
        }

        public interface IOnInitListener : IJavaObject
        {
            void OnInit([GeneratedEnum] OperationResult status);
        }

        public TextToSpeech(Context context, IOnInitListener listener)
        {
            AndroidHost.Post(() => listener?.OnInit(OperationResult.Success));
        }

        public Java.Util.Locale Language { get; private set; } = Java.Util.Locale.Default;

        public LanguageAvailableResult SetLanguage(Java.Util.Locale loc)
        {
            // Any locale is accepted with CountryAvailable here, while Android returns
            // NotSupported or MissingData when the engine lacks it.
            Language = loc;
            return LanguageAvailableResult.CountryAvailable;
        }

        public OperationResult Speak(string text, QueueMode queueMode, Bundle @params, string utteranceId)
        {
            // queueMode and params are ignored here, so Flush does not drop queued speech as it
            // does on Android.
            AndroidHost.Record("speak " + Language + ": " + text);
            var p = progress;
            if (p != null)
                AndroidHost.Post(() => { p.OnStart(utteranceId); AndroidHost.Post(() => p.OnDone(utteranceId)); });
            return OperationResult.Success;
        }

        public OperationResult SetOnUtteranceProgressListener(UtteranceProgressListener listener)
        {
            progress = listener;
            return OperationResult.Success;
        }

        public OperationResult Stop() => OperationResult.Success;
        public void Shutdown() { }
    }
}
