/*
 * Activity that hosts the settings-area screens, choosing one ShowSetFor* page by ScreenMode in
 * OnStart and building it into View. It keeps fields only for pages it must call back into later:
 * translator, dictionary, setting, recite and information. As the speech recognition listener, it
 * forwards recognizer results to the translator or dictionary page, whichever exists. Activity
 * results from file recognition, speech-to-text and child screens go to those pages or trigger a
 * rebuild chosen by BackToInfo. PrepareForSegue, registered in OnCreate, adds extras to outgoing
 * intents.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Speech;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Content;
using Android.Net;
using Newtonsoft.Json;
using Android.Text;
using Android.Telephony;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using FileSystem;
using CommonTool;

namespace LorlaLix
{
    /// <summary>
    /// Locked to portrait; the keyboard starts hidden and does not resize the layout.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustNothing | SoftInput.StateHidden)]
    public class ShowSetController : BaseController, IRecognitionListener
    {
        /// <summary>
        /// Each page field stays null unless the current mode built that page; the speech callbacks
        /// and OnActivityResult test these for null to decide who gets a result.
        /// </summary>
        private ShowSetForTranslator classForTranslator { get; set; }
        private ShowSetForDictionary classForDictionary { get; set; }
        private ShowSetForSetting classForSetting { get; set; }
        private ShowSetForRecite classForRecite { get; set; }
        private ShowSetForInformation classForInformation { get; set; }
        public SpeechRecognizer sr { get; set; }

        /// <summary>
        /// Snapshot of ObjectData taken when the recite page opens; it is copied back into
        /// ObjectData after returning from recite detail or a cancelled child screen.
        /// </summary>
        private Object InputData { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Layouts are sized from ScreenWidth, so landscape values are swapped for the portrait
            // screen: 1920x1080 becomes width 1080, height 1920.
            if (Common.ScreenWidth > Common.ScreenHeight)
            {
                float temp = Common.ScreenHeight;
                Common.ScreenHeight = Common.ScreenWidth;
                Common.ScreenWidth = temp;
            }

            FromPage = "to_set";
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.set);

            // Registers PrepareForSegue, which receives the destination name and the intent to
            // fill.
            this.SetBaseController(this.PrepareForSegue);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // On a restart only an existing translator page is rebuilt; the recognizer and other
            // pages are kept, and the flag is cleared for the next start.
            if (IsReStart)
            {
                if (classForTranslator != null)
                {
                    classForTranslator = new ShowSetForTranslator(View, this, CrossFunction.GetTitleByWebPage(
                        Common.PageIsWebInfo.showSetForTranslator.isShowStatus, Common.PageIsWebInfo.showSetForTranslator.title, LANG.getString("LANG_OTHER_TOTRANS")));
                }
                IsReStart = false;
                return;
            }

            // A fresh start makes a new recognizer with this activity as listener and drops the
            // old translator and dictionary pages, so they stop receiving speech events.
            sr = SpeechRecognizer.CreateSpeechRecognizer(this);
            sr.SetRecognitionListener(this);
            classForTranslator = null;
            classForDictionary = null;
            // At most one page is built per ScreenMode, and an unmatched mode builds none; pages
            // that nothing here calls back into are kept only in locals.
            if (CommonConst.START_FOR_VERSION.Equals(ScreenMode))
            {
                ShowSetForVersion classForVersion = new ShowSetForVersion(View, this,
                                        CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForVersion.isShowStatus, Common.PageIsWebInfo.showSetForVersion.title, LANG.getString("LANG_VERSION_INFO")));
            }
            else if (CommonConst.START_FOR_ABOUTUS.Equals(ScreenMode))
            {
                ShowSetForAboutUs classForAboutUs = new ShowSetForAboutUs(View, this,
                                        CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForAboutUs.isShowStatus, Common.PageIsWebInfo.showSetForAboutUs.title, LANG.getString("LANG_ABOUT_US")));
            }
            else if (CommonConst.START_FOR_SETTING.Equals(ScreenMode))
            {
                classForSetting = new ShowSetForSetting(View, this,
                                        CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForSetting.isShowStatus, Common.PageIsWebInfo.showSetForSetting.title, LANG.getString("LANG_USER_SETTING")));
            }
            else if (CommonConst.START_FOR_INFORMATION.Equals(ScreenMode))
            {
                classForInformation = new ShowSetForInformation(View, this,
                                        CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForInformation.isShowStatus, Common.PageIsWebInfo.showSetForInformation.title, LANG.getString("LANG_USER_HELP")));
            }
            else if (CommonConst.START_FOR_NOTIFICATION.Equals(ScreenMode))
            {
                ShowSetForNotification classForNotification = new ShowSetForNotification(View, this, 
                    CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForNotification.isShowStatus, Common.PageIsWebInfo.showSetForNotification.title, LANG.getString("LANG_TITLE_NOTIFICATION")));
            }
            else if (CommonConst.START_FOR_DICTIONARY.Equals(ScreenMode) || CommonConst.START_FOR_TRANSLATOR.Equals(ScreenMode))
            {
                if (CommonConst.START_FOR_DICTIONARY.Equals(ScreenMode))
                {
                    classForDictionary = new ShowSetForDictionary(View, this, 
                    CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForDictionary.isShowStatus, Common.PageIsWebInfo.showSetForDictionary.title, LANG.getString("LANG_OTHER_TODIC")));
                }
                else
                {
                    classForTranslator = new ShowSetForTranslator(View, this, 
                    CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForTranslator.isShowStatus, Common.PageIsWebInfo.showSetForTranslator.title, LANG.getString("LANG_OTHER_TOTRANS")));
                }
                // Both speech pages need the microphone, so RecordAudio is requested with request
                // code 100 when not already granted.
                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.RecordAudio) != Permission.Granted)
                {
                    ActivityCompat.RequestPermissions(this, new[] { Android.Manifest.Permission.RecordAudio }, 100);
                }
            }
            else if ("recite".Equals(ScreenMode))
            {
                classForRecite = new ShowSetForRecite(View, this, 
                    CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForRecite.isShowStatus, Common.PageIsWebInfo.showSetForRecite.title, LANG.getString("LANG_RECITE_INFO")));
                // Saved so ObjectData can be restored after child screens replace it.
                InputData = ObjectData;
            }
            else if (CommonConst.START_FOR_PRIVACY.Equals(ScreenMode))
            {
                // The privacy page is the only one built without a title argument.
                ShowSetForPrivacy classForPrivacy = new ShowSetForPrivacy(View, this);
            }
            else if (CommonConst.START_FOR_PERSONAL.Equals(ScreenMode))
            {
                ShowSetForPersonal classForPersonal = new ShowSetForPersonal(View, this,
                    CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForPersonal.isShowStatus, Common.PageIsWebInfo.showSetForPersonal.title, LANG.getString("LANG_SET_TTL_PERSONAL")));
            }
            else if (CommonConst.START_FOR_SHOW_RIREKI.Equals(ScreenMode))
            {
                ShowSetForRireki classForRireki = new ShowSetForRireki(View, this, 
                    CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForRireki.isShowStatus, Common.PageIsWebInfo.showSetForRireki.title, LANG.getString("LANG_RIREKI")));
            }
        }

        /// <summary>
        /// Adds extras by destination; "to_start" adds none.
        /// </summary>
        public void PrepareForSegue(string to, Intent intent)
        {
            if (string.Equals(to, "to_start")) //点击返回主页
            {
            }
            else if (string.Equals(to, "to_set_detail")) //点击每个按钮，进入相应的详细界面
            {
                SetObjectDataToIntent(intent, ObjectData);
                intent.PutExtra("ScreenMode", ScreenMode);
            }
            else if (string.Equals(to, "to_detail"))
            {
                intent.PutExtra("YqrCode", YqrCode);
                intent.PutExtra("ScreenMode", ScreenMode);
                SetObjectDataToIntent(intent, ObjectData);
                // Cleared after being put on the intent, so the code goes out with only one
                // "to_detail" segue.
                YqrCode = string.Empty;
            }
        }

        /// <summary>
        /// Rebuilds a page according to BackToInfo; only "notification" clears it, so "chglang" and
        /// "chguserinfo" rebuild again on each later restart until BackToInfo changes.
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();
            if ("chglang".Equals(BackToInfo))
            {
                classForSetting = new ShowSetForSetting(View, this,
                                        CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForSetting.isShowStatus, Common.PageIsWebInfo.showSetForSetting.title, LANG.getString("LANG_USER_SETTING")));
            }
            else if ("notification".Equals(BackToInfo))
            {
                BackToInfo = string.Empty;
                ShowSetForNotification classForNotification = new ShowSetForNotification(View, this, 
                    CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForNotification.isShowStatus, Common.PageIsWebInfo.showSetForNotification.title, LANG.getString("LANG_TITLE_NOTIFICATION")));
            }
            else if ("chguserinfo".Equals(BackToInfo))
            {
                ShowSetForPersonal classForPersonal = new ShowSetForPersonal(View, this,
                    CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForPersonal.isShowStatus, Common.PageIsWebInfo.showSetForPersonal.title, LANG.getString("LANG_SET_TTL_PERSONAL")));
            }
        }

        /// <summary>
        /// Releases audio on whichever speech page exists when the activity stops.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            if (classForDictionary != null) {
                classForDictionary.CloseAudio();
            }
            if (classForTranslator != null) {
                classForTranslator.CloseAudio();
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent intent)
        {
            // Same swap as OnCreate, done before any page is rebuilt below.
            if (Common.ScreenWidth > Common.ScreenHeight)
            {
                float temp = Common.ScreenHeight;
                Common.ScreenHeight = Common.ScreenWidth;
                Common.ScreenWidth = temp;
            }

            // Three request codes: file recognition, speech-to-text and child screens; for the
            // first two only Result.Ok is forwarded, to whichever speech pages exist.
            if (requestCode == Recognizer.FROM_FILE)
            {
                if (resultCode == Result.Ok)
                {
                    if (classForTranslator != null)
                    {
                        classForTranslator.recognizer.OnActivityResult(requestCode, resultCode, intent);
                        // After a file result the translator also ends recording; the dictionary
                        // only takes the result.
                        classForTranslator.endRecord_Click(null, null);
                    }

                    if (classForDictionary != null)
                    {
                        classForDictionary.recognizer.OnActivityResult(requestCode, resultCode, intent);
                    }
                }
            }
            else if (requestCode == Speech.REQUEST_CODE_STT)
            {
                if (resultCode == Result.Ok)
                {
                    if (classForTranslator != null)
                    {
                        classForTranslator.speech.OnActivityResult(requestCode, resultCode, intent);
                    }

                    if (classForDictionary != null)
                    {
                        classForDictionary.speech.OnActivityResult(requestCode, resultCode, intent);
                    }
                }
            }
            else if(requestCode == Common.REQUEST_PARENT_CODE)
            {
                // Ok with an intent goes through BackToSetController; Canceled refreshes the
                // recite page and restores ObjectData, or rebuilds the information page only when
                // no recite page exists.
                if (resultCode == Result.Ok)
                {
                    if (intent != null)
                    {
                        BackToSetController(intent);
                    }
                }
                else if (resultCode == Result.Canceled)
                {
                    if (classForRecite != null)
                    {
                        classForRecite.ShowStatusInfo();
                        this.ObjectData = this.InputData;
                    }
                    else if (classForInformation != null)
                    {
                        classForInformation = new ShowSetForInformation(View, this,
                                        CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForInformation.isShowStatus, Common.PageIsWebInfo.showSetForInformation.title, LANG.getString("LANG_USER_HELP")));
                    }
                }
            }
            // The base handler runs last, after the pages have been updated.
            base.OnActivityResult(requestCode, resultCode, intent);
        }

        /// <summary>
        /// Takes BackToInfo from the intent when present, otherwise keeps the previous value, then
        /// rebuilds to match. Example: BackToInfo "recitedetail" restores ObjectData from
        /// InputData, clears the flag and rebuilds the recite page.
        /// </summary>
        public void BackToSetController(Intent intent)
        {
            if (intent != null && intent.HasExtra("BackToInfo"))
            {
                this.BackToInfo = intent.GetStringExtra("BackToInfo");
            }
            if (intent != null && "chglang".Equals(BackToInfo))
            {
                classForSetting = new ShowSetForSetting(View, this,
                                        CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForSetting.isShowStatus, Common.PageIsWebInfo.showSetForSetting.title, LANG.getString("LANG_USER_SETTING")));
            }
            else if (intent != null && "notification".Equals(BackToInfo))
            {
                BackToInfo = string.Empty;
                ShowSetForNotification classForNotification = new ShowSetForNotification(View, this, 
                    CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForNotification.isShowStatus, Common.PageIsWebInfo.showSetForNotification.title, LANG.getString("LANG_TITLE_NOTIFICATION")));
            }
            else if (intent != null && "chguserinfo".Equals(BackToInfo))
            {
                ShowSetForPersonal classForPersonal = new ShowSetForPersonal(View, this,
                    CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForPersonal.isShowStatus, Common.PageIsWebInfo.showSetForPersonal.title, LANG.getString("LANG_SET_TTL_PERSONAL")));
            }
            else if (intent != null && "recitedetail".Equals(BackToInfo))
            {
                this.ObjectData = this.InputData;
                BackToInfo = string.Empty;
                classForRecite = new ShowSetForRecite(View, this, 
                    CrossFunction.GetTitleByWebPage(
                                        Common.PageIsWebInfo.showSetForRecite.isShowStatus, Common.PageIsWebInfo.showSetForRecite.title, LANG.getString("LANG_RECITE_INFO")));
            }
        }

        /// <summary>
        /// Empty members required by IRecognitionListener.
        /// </summary>
        public void OnBeginningOfSpeech()
        {
        }

        public void OnBufferReceived(byte[] buffer)
        {
        }

        public void OnEndOfSpeech()
        {
        }

        public void OnError([GeneratedEnum] SpeechRecognizerError error)
        {
        }

        public void OnEvent(int eventType, Bundle @params)
        {
        }

        /// <summary>
        /// Partial results use the same OnResults path on the recognizers as final results.
        /// </summary>
        public void OnPartialResults(Bundle partialResults)
        {
            if (classForTranslator != null)
            {
                classForTranslator.recognizer.OnResults(partialResults);
            }

            if (classForDictionary != null)
            {
                classForDictionary.recognizer.OnResults(partialResults);
            }
        }

        /// <summary>
        /// Only the translator's recognizer has isStartByActivity cleared.
        /// </summary>
        public void OnReadyForSpeech(Bundle @params)
        {
            if (classForTranslator != null)
            {
                classForTranslator.recognizer.isStartByActivity = false;
            }
        }

        /// <summary>
        /// The translator gets the results, ends recording and clears isReading; the dictionary
        /// only gets the results.
        /// </summary>
        public void OnResults(Bundle results)
        {
            if (classForTranslator != null)
            {
                classForTranslator.recognizer.OnResults(results);
                classForTranslator.endRecord_Click(null, null);
                classForTranslator.recognizer.isReading = false;
            }

            if (classForDictionary != null)
            {
                classForDictionary.recognizer.OnResults(results);
            }
        }

        public void OnRmsChanged(float rmsdB)
        {
        }
    }
}
