/*
 * Wraps speech recognition. StartRecording uses the in-app SpeechRecognizer when one is supplied
 * and the device supports it; otherwise it launches the system recognition screen with request
 * code FROM_FILE. The owning page forwards recognizer callbacks to OnResults and activity results
 * to OnActivityResult, and both pass the first candidate text to the Recognition event.
 * SetTransLang decides which language each direction listens in.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Speech;
using CommonTool;

namespace LorlaLix
{
    /// <summary>
    /// 音声認識（SpeechRecognizer、使えない端末では認識画面 RecognizerIntent）
    /// 結果は ShowSetController（IRecognitionListener）から OnResults / OnActivityResult で戻る
    /// </summary>
    public class Recognizer
    {
        // 認識画面から戻る（ShowSetController.OnActivityResult の FROM_FILE）
        public const int FROM_FILE = 10;

        public delegate void RecognitionHandler(string text);

        /// <summary>
        /// 認識した文
        /// </summary>
        public event RecognitionHandler Recognition;

        // 認識画面で開始した（準備完了 OnReadyForSpeech で false）
        public bool isStartByActivity;
        // 認識中
        public bool isReading;

        private BaseController Controller;
        private SpeechRecognizer Sr;
        private int fromCode;
        private int toCode;

        public Recognizer(BaseController controller, SpeechRecognizer sr)
        {
            Controller = controller;
            Sr = sr;
        }

        /// <summary>
        /// 言語を設定する
        /// </summary>
        public void SetTransLang(TransLang lang)
        {
            int code = (int)lang;
            // Codes of 1000 or more pack a pair, so 2003 means from 2 and to 3. Smaller codes use
            // the same language in both directions.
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
        /// 逆方向の組合せ（例 CHN_ENG → ENG_CHN）
        /// </summary>
        public TransLang GetReversalTransLang(TransLang lang)
        {
            int code = (int)lang;
            // Swaps the two halves: 2003 becomes 3 × 1000 + 2 = 3002.
            return (TransLang)(code % 1000 * 1000 + code / 1000);
        }

        /// <summary>
        /// 認識開始（isFrom：翻訳元の言語で聞く、false は翻訳先の言語）
        /// </summary>
        public void StartRecording(bool isFrom = true)
        {
            Intent intent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
            intent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
            intent.PutExtra(RecognizerIntent.ExtraPartialResults, true);
            string tag = Speech.GetLanguageTag(isFrom ? fromCode : toCode);
            // When the code has no tag, the recognizer uses its default language.
            if (tag != null)
            {
                intent.PutExtra(RecognizerIntent.ExtraLanguage, tag);
            }

            // isReading is set before either path starts; here, only a successful activity result
            // clears it.
            isReading = true;
            if (Sr != null && SpeechRecognizer.IsRecognitionAvailable(Controller))
            {
                isStartByActivity = false;
                Sr.StartListening(intent);
            }
            else
            {
                isStartByActivity = true;
                Controller.StartActivityForResult(intent, FROM_FILE);
            }
        }

        /// <summary>
        /// 認識終了
        /// </summary>
        public void StopRecording()
        {
            // Only the in-app recognizer can be stopped; the recognition screen ends on its own.
            if (isReading && !isStartByActivity && Sr != null)
            {
                Sr.StopListening();
            }
        }

        /// <summary>
        /// 認識結果（途中結果も）
        /// </summary>
        public void OnResults(Bundle results)
        {
            if (results != null)
            {
                Raise(results.GetStringArrayList(SpeechRecognizer.ResultsRecognition));
            }
        }

        /// <summary>
        /// 認識画面の結果
        /// </summary>
        public void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // A cancelled screen leaves isReading and isStartByActivity set.
            if (requestCode == FROM_FILE && resultCode == Result.Ok && data != null)
            {
                isStartByActivity = false;
                isReading = false;
                Raise(data.GetStringArrayListExtra(RecognizerIntent.ExtraResults));
            }
        }

        private void Raise(IList<string> list)
        {
            // Only the first candidate is passed on; with no subscribers or an empty list, nothing
            // happens.
            if (list != null && list.Count > 0 && Recognition != null)
            {
                Recognition(list[0]);
            }
        }
    }
}
