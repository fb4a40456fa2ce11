/*
 * Wraps Android TextToSpeech to read text aloud in the source or target language of a language
 * pair. A request made before the engine finishes initializing, or while voice data is installing,
 * is held as one pending text and language and replayed from OnInit. When the engine lacks data
 * for a language, the install activity is started with REQUEST_CODE_STT. The caller's
 * OnActivityResult must pass that result here so the engine is recreated. OnFinish is raised on
 * the UI thread after each utterance ends or fails.
 */
using System;
using Android.App;
using Android.Content;
using Android.Speech.Tts;
using CommonTool;

namespace LorlaLix
{
    /// <summary>
    /// 読み上げ（TextToSpeech）
    /// 言語：翻訳の組合せ（例 TYPE_CHN_ENG = 156840：元156、先840）または読み上げ言語（0：無し、1：日本語、2：中国語、3：英語、4：韓国語）
    /// </summary>
    public class Speech : Java.Lang.Object, TextToSpeech.IOnInitListener
    {
        // 音声データのインストール（ShowSetController.OnActivityResult から戻る）
        public const int REQUEST_CODE_STT = 103;

        public delegate void FinishHandler();

        /// <summary>
        /// 読み上げ終了
        /// </summary>
        public event FinishHandler OnFinish;

        private BaseController Controller;
        private TextToSpeech tts;
        /// <summary>
        /// Set only by a successful OnInit; until then Speak stores its text as pending.
        /// </summary>
        private bool isReady;
        private int fromCode;
        private int toCode;

        // 準備前に頼まれた文と言語
        private string pendingText;
        /// <summary>
        /// Only the latest request is held; a newer one replaces it.
        /// </summary>
        private int pendingCode;

        public Speech(BaseController controller)
        {
            Controller = controller;
            // The engine reports readiness through OnInit on this object.
            tts = new TextToSpeech(Controller, this);
        }

        /// <summary>
        /// 言語を設定する
        /// </summary>
        public void SetTransLang(TransLang lang)
        {
            int code = (int)lang;
            // Codes of 1000 or more hold two languages, e.g. 156840 gives from 156 and to 840;
            // smaller codes such as 3 use one language for both.
            if (code >= 1000)
            {
                fromCode = code / 1000;
                toCode = code % 1000;
            }
            else
            {
                fromCode = code;
                toCode = code;
            }
        }

        /// <summary>
        /// 翻訳先の言語で読み上げる（空文字は準備のみ）
        /// </summary>
        public void Start(string text)
        {
            Speak(text, toCode);
        }

        /// <summary>
        /// 翻訳元の言語で読み上げる
        /// </summary>
        public void StartFrom(string text)
        {
            Speak(text, fromCode);
        }

        /// <summary>
        /// 読み上げ停止
        /// </summary>
        public void Stop()
        {
            // Clearing the pending text keeps a later OnInit from starting a request made before
            // Stop.
            pendingText = null;
            if (tts != null)
            {
                tts.Stop();
            }
        }

        /// <summary>
        /// 音声データのインストールから戻った時、読み上げを作り直す
        /// </summary>
        public void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode == REQUEST_CODE_STT && resultCode == Result.Ok)
            {
                // The old engine is shut down and a new one created so the installed voice data is
                // used; isReady stays false until its OnInit replays the pending text.
                isReady = false;
                tts.Shutdown();
                tts = new TextToSpeech(Controller, this);
            }
        }

        public void OnInit(OperationResult status)
        {
            if (status != OperationResult.Success)
            {
                // On failure isReady stays false, so later requests are only stored as pending.
                return;
            }
            isReady = true;
            // The listener is attached once the engine is ready, so finish events reach OnFinish.
            tts.SetOnUtteranceProgressListener(new ProgressListener(this));
            if (!string.IsNullOrEmpty(pendingText))
            {
                string text = pendingText;
                pendingText = null;
                Speak(text, pendingCode);
            }
        }

        private void Speak(string text, int code)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            if (!isReady)
            {
                pendingText = text;
                pendingCode = code;
                return;
            }
            string tag = GetLanguageTag(code);
            // A null tag leaves the engine's current language unchanged.
            if (tag != null)
            {
                string[] parts = tag.Split('-');
                // Every tag returned by GetLanguageTag has the form language-country, so parts[0]
                // and parts[1] both exist.
                LanguageAvailableResult result = tts.SetLanguage(new Java.Util.Locale(parts[0], parts[1]));
                if (result == LanguageAvailableResult.MissingData || result == LanguageAvailableResult.NotSupported)
                {
                    // 音声データが無い場合、インストールを頼む
                    pendingText = text;
                    pendingCode = code;
                    // If no installer activity exists the error is ignored, and the text stays
                    // pending until a later OnInit.
                    try
                    {
                        Controller.StartActivityForResult(new Intent(TextToSpeech.Engine.ActionInstallTtsData), REQUEST_CODE_STT);
                    }
                    catch (ActivityNotFoundException)
                    {
                    }
                    return;
                }
            }
            // Flush drops anything queued or playing; a new unique utterance ID is passed each
            // time so the progress listener receives callbacks.
            tts.Speak(text, QueueMode.Flush, null, Guid.NewGuid().ToString());
        }

        private void Finished()
        {
            // Listener callbacks can arrive off the UI thread, so OnFinish is raised on it.
            Controller.RunOnUiThread(() =>
            {
                if (OnFinish != null)
                {
                    OnFinish();
                }
            });
        }

        /// <summary>
        /// 言語コード → 言語タグ（無し・不明は null：端末の既定の言語）
        /// </summary>
        public static string GetLanguageTag(int code)
        {
            // The numeric codes used in pairs and the small reading-language codes map to the same
            // tag, e.g. 840 and 3 both give en-US.
            switch (code)
            {
                case 392:
                case 1:
                    return "ja-JP";
                case 156:
                case 2:
                    return "zh-CN";
                case 840:
                case 3:
                    return "en-US";
                case 410:
                case 4:
                    return "ko-KR";
                default:
                    return null;
            }
        }

        // 読み上げの進み具合
        private class ProgressListener : UtteranceProgressListener
        {
            private readonly Speech Owner;

            public ProgressListener(Speech owner)
            {
                Owner = owner;
            }

            public override void OnStart(string utteranceId)
            {
            }

            public override void OnDone(string utteranceId)
            {
                Owner.Finished();
            }

            public override void OnError(string utteranceId)
            {
                // Errors also raise OnFinish, so callers waiting for the end are not left waiting.
                Owner.Finished();
            }
        }
    }
}
