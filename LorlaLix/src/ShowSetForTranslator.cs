/*
 * Builds the translator settings screen, either as a web page with JavaScript bridge callbacks or
 * as native controls. On the native path, cached dictionary types are read from a JSON file,
 * entries with a type code below 10 are removed, and the rest are sorted by usage count.
 * Recognizer, translator and speech objects are then created, the controls are laid out, and a
 * current dictionary is chosen, fetching the list from the web service when the cache is empty.
 * Two press-and-hold buttons record speech into the input box and translate it on release, each in
 * a different direction. Translation runs on a worker task and posts its result back to the UI
 * thread, optionally reading it aloud. The selected dictionary lives in DicName.objData, which
 * every translation needs, and each choice is written back to the JSON file.
 */
using System;
using System.Threading.Tasks;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using  FileSystem;
using  CommonTool;

namespace LorlaLix
{
	/// <summary>
	/// 表示设定界面类
	/// </summary>
	public class ShowSetForTranslator : BaseShowSet
    {
        private Color EnglishModeColor;

        private Color JapaneseModeColor;

        /// <summary>
        /// Spinner shown while a translation request is running; it is stopped and replaced for
        /// each new request and cleared when the result arrives.
        /// </summary>
        private MyActivityIndicatorView indicatorView { get; set; }

        #region "define"
        public Recognizer recognizer;
        private Translator translator;
        public Speech speech;
        /// <summary>
        /// Remembers which record button started the current recording, so endRecord_Click can pick
        /// the translation direction on release.
        /// </summary>
        private bool IsRightBtn;

        /// <summary>
        /// Dictionary types offered in the picker, ordered by usedCount with the largest first;
        /// stays null when the JSON file gave none and the web fetch has not finished.
        /// </summary>
        private List<DictionaryTypeEntity> JsonDicTypeList { get; set; }

        private MyTextField ReadResultArea;

        private MyTextView TransResultArea;

        private MySwitch SwitchRead;

        private MyLabel StatusArea;

        /// <summary>
        /// Label on the picker button; its objData holds the selected DictionaryTypeEntity, and
        /// toTranslator refuses to run while that is null.
        /// </summary>
        private MyLabel DicName { get; set; }

    

        /// <summary>
        /// The open dictionary dropdown, or null when closed; the button handlers close it before
        /// doing their own work.
        /// </summary>
        private MyView DicTypeView { get; set; }

        /// <summary>
        /// Preferred dictionary type code, used only to choose the initial selection; the file
        /// value replaces this default when the JSON file can be read.
        /// </summary>
        private int TransType = (int)TransLang.TYPE_CHN_ENG;

        /// <summary>
        /// endRecord_Click does nothing while this is true; startRecord_Click resets it to false at
        /// the start of each recording.
        /// </summary>
        private bool isAlreadyTrans = false;
        #endregion

        /// <summary>
        /// 翻訳画面の表示
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="title"></param>
        public ShowSetForTranslator(RelativeLayout view, BaseController controller, string title)
            : base(view, controller, title)
        {
            EnglishModeColor = Color.Rgb(238, 238, 238);
            JapaneseModeColor = Color.Rgb(238, 238, 238);

            // Any flag value other than "0" shows the web page and returns early, so no native
            // controls, recognizer or speech objects exist in that mode.
            if (!"0".Equals(Common.PageIsWebInfo.showSetForTranslator.ispage))
            {
                uiConfigForWeb(Common.PageIsWebInfo.showSetForTranslator.url);
                Controller.setMethodByJs = new BaseController.SetMethodByJs(SetMethodByJs);
                Controller.getMethodByJs = new BaseController.GetMethodByJs(GetMethodByJs);
                return;
            }

            // The cast throws unless the screen is opened by a ShowSetController, whose sr member
            // the recognizer needs.
            ShowSetController con = (ShowSetController)controller;
            JsonDicTypeContent content = FileSystemForDicType.ReadJsonForDicType(CommonFileNameConst.JSON_PATH_DICTYPE);
            if (content != null)
            {
                JsonDicTypeList = content.Types;
                if (JsonDicTypeList != null && JsonDicTypeList.Count > 0)
                {
                    // Walks backwards so RemoveAt does not shift entries that have not been
                    // checked yet; for codes [3, 12, 7], j=2 removes 7 and j=0 removes 3, leaving
                    // [12].
                    for (int j = JsonDicTypeList.Count - 1; j >= 0; j--)
                    {
                        if (JsonDicTypeList[j].dicType < 10)
                        {
                            JsonDicTypeList.RemoveAt(j);
                        }
                    }
                }
                if (JsonDicTypeList != null)
                {
                    // Comparing y to x gives descending order: usedCount 5 and 9 sort as 9, then
                    // 5. List.Sort is not stable, so entries with equal counts may come out in any
                    // order.
                    JsonDicTypeList.Sort(delegate(DictionaryTypeEntity x, DictionaryTypeEntity y) { return y.usedCount.CompareTo(x.usedCount); });
                }
                TransType = content.typeForTrans;
            }
            // These three objects must exist before uiConfig runs, because uiConfig sets their
            // language. uiConfig must in turn run before initForWebService, which reads DicName.
            recognizer = new Recognizer(Controller, con.sr);
            translator = new Translator(Controller);
            speech = new Speech(Controller);
            speech.Start(string.Empty);
            uiConfig();
            initForWebService();
            // Each recognition result replaces the whole input box text, which endRecord_Click and
            // toTranslator later read back.
            recognizer.Recognition += delegate(string buffer)
            {
                ReadResultArea.Text = buffer;
            };
            speech.OnFinish += delegate
            {
            };
        }

        /// <summary>
        /// オーディオ閉じる処理
        /// </summary>
        public void CloseAudio()
        {
            // The null check covers the web-page mode, where speech is never created.
            if (speech != null)
            {
                speech.Stop();
            }
        }

        private void initForWebService()
        {
            // When there is no cached list, the list is fetched on a worker thread; otherwise the
            // current type is chosen at once from the cached list.
            if (JsonDicTypeList == null || JsonDicTypeList.Count == 0)
            {
                Task.Run(delegate
                {
                    // Blocking web call, made off the UI thread.
                    List<DictionaryTypeEntity> entityList = WebHtmlService.getDictionaryTypes(Controller);
                    if (entityList != null && entityList.Count > 0)
                    {
                        // The list and the label are changed on the UI thread, the same thread the
                        // picker handlers use to read them.
                        Controller.RunOnUiThread(delegate
                        {
                            for (int j = 0; j < entityList.Count; j++)
                            {
                                // Only entries that were written to the JSON file are added to the
                                // in-memory list, so the picker matches the cache.
                                if (FileSystemForDicType.WriteJsonForDicType(CommonFileNameConst.JSON_PATH_DICTYPE, entityList[j]))
                                {
                                    if (JsonDicTypeList == null)
                                    {
                                        JsonDicTypeList = new List<DictionaryTypeEntity>();
                                    }
                                    JsonDicTypeList.Add(entityList[j]);
                                }
                            }

                            // Nothing was saved, so the label stays empty and toTranslator keeps
                            // reporting that no dictionary is selected.
                            if (JsonDicTypeList == null || JsonDicTypeList.Count == 0)
                            {
                                return;
                            }
                            JsonDicTypeList.Sort(delegate (DictionaryTypeEntity x, DictionaryTypeEntity y) { return y.usedCount.CompareTo(x.usedCount); });
                            // A dictionary that is already selected is not overwritten.
                            if (string.IsNullOrEmpty(DicName.GetText()))
                            {
                                bool isExists = false;
                                for (int j = 0; j < JsonDicTypeList.Count; j++)
                                {
                                    if (TransType.Equals(JsonDicTypeList[j].dicType))
                                    {
                                        isExists = true;
                                        break;
                                    }
                                }
                                // When the preferred type is missing, the first entry is used,
                                // which after the sort has the highest usedCount; for example,
                                // TransType 12 with types [15, 20] becomes 15.
                                if (!isExists)
                                {
                                    TransType = JsonDicTypeList[0].dicType;
                                }
                                for (int j = 0; j < JsonDicTypeList.Count; j++)
                                {
                                    if (TransType.Equals(JsonDicTypeList[j].dicType))
                                    {
                                        DicName.SetText(JsonDicTypeList[j].kbnMei);
                                        DicName.objData = JsonDicTypeList[j];
                                        recognizer.SetTransLang((TransLang)JsonDicTypeList[j].dicType);
                                        translator.SetTransLang((TransLang)JsonDicTypeList[j].dicType);
                                        speech.SetTransLang((TransLang)JsonDicTypeList[j].dicType);
                                        // Saves the chosen type as the current one so the next
                                        // launch starts from it.
                                        FileSystemForDicType.WriteJsonForCurrentType(CommonFileNameConst.JSON_PATH_DICTYPE, JsonDicTypeList[j].dicType, false);
                                        break;
                                    }
                                }
                            }
                        });
                    }
                });
            }
            else
            {
                // uiConfig has already selected TransType when it is in the list, so the label is
                // empty here only when it is not; this branch then falls back to the first entry
                // and also saves that choice, which uiConfig does not.
                if (string.IsNullOrEmpty(DicName.GetText()))
                {
                    bool isExists = false;
                    for (int j = 0; j < JsonDicTypeList.Count; j++)
                    {
                        if (TransType.Equals(JsonDicTypeList[j].dicType))
                        {
                            isExists = true;
                            break;
                        }
                    }
                    if (!isExists)
                    {
                        TransType = JsonDicTypeList[0].dicType;
                    }
                    for (int j = 0; j < JsonDicTypeList.Count; j++)
                    {
                        if (TransType.Equals(JsonDicTypeList[j].dicType))
                        {
                            DicName.SetText(JsonDicTypeList[j].kbnMei);
                            DicName.objData = JsonDicTypeList[j];
                            recognizer.SetTransLang((TransLang)JsonDicTypeList[j].dicType);
                            translator.SetTransLang((TransLang)JsonDicTypeList[j].dicType);
                            speech.SetTransLang((TransLang)JsonDicTypeList[j].dicType);
                            FileSystemForDicType.WriteJsonForCurrentType(CommonFileNameConst.JSON_PATH_DICTYPE, JsonDicTypeList[j].dicType, false);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lays out every native control from the view's width and height, using
        /// CommonConst.INTERVAL as the unit of size.
        /// </summary>
        private void uiConfig()
        {

            MyButton btnDispatch = new MyButton(Controller);
            // Left record button, centred at a quarter of the width: with width 1080 and INTERVAL
            // 40, x = 270 - 80 = 190, and the 160-wide circle spans 190 to 350.
            btnDispatch.SetFrame(View.LayoutParameters.Width / 4 - 2 * CommonConst.INTERVAL, View.LayoutParameters.Height - 6 * CommonConst.INTERVAL, 4 * CommonConst.INTERVAL, 4 * CommonConst.INTERVAL);
            btnDispatch.ClearBackgroundColor();
            btnDispatch.CreateCircle(4 * CommonConst.INTERVAL, 4 * CommonConst.INTERVAL);
            btnDispatch.SetBackgroundImage(Resource.Drawable.LuYinNoBg);
            // false marks this as the left button; startRecord_Click reads it as isRightBtn and
            // passes !false, which is true, to StartRecording.
            btnDispatch.objData = false;
            // Down starts recording and Up or Cancel stops it, so recording lasts only while the
            // finger is held.
            btnDispatch.Touch += delegate (object sender, View.TouchEventArgs e) {
                if (MotionEventActions.Down == e.Event.Action)
                {
                    startRecord_Click(sender, e);
                }
                if (MotionEventActions.Cancel == e.Event.Action || MotionEventActions.Up == e.Event.Action)
                {
                    endRecord_Click(sender, e);
                }
            };
            View.AddSubview(btnDispatch);

            MyButton btnChangeDic = new MyButton(Controller,View);


            // Picker button, 3.5 INTERVAL wide and centred: half of its width is 7/4 INTERVAL, so
            // with width 1080 and INTERVAL 40, x = 540 - 70 = 470.
            btnChangeDic.SetFrame((View.LayoutParameters.Width) / 2- (CommonConst.INTERVAL*7)/4, View.LayoutParameters.Height - 5 * CommonConst.INTERVAL, (float)(3.5*CommonConst.INTERVAL), 2 * CommonConst.INTERVAL);
            btnChangeDic.SetBackgroundColor (Color.Rgb (0, 153, 255));
            btnChangeDic.SetBorderInfo(0f,Color.Rgb(51,255,255),CommonConst.INTERVAL*5/20f);
            btnChangeDic.Click += toSelectDic_Click;
            DicName = new MyLabel(Controller);
            DicName.SetFrame(0, 0, btnChangeDic.LayoutParameters.Width, (float)(1.5 * CommonConst.INTERVAL));
            DicName.SetMultiLines();
            DicName.SetTextFontSizeBold(CommonConst.INTERVAL * 15/20f);
            DicName.SetTextColor(Color.White);
            DicName.SetTextAlignment(GravityFlags.Center);
            btnChangeDic.AddSubview(DicName);
            MyButton imgView = new MyButton(Controller);
            imgView.SetFrame((float)(btnChangeDic.LayoutParameters.Width / 2 - 0.6 * CommonConst.INTERVAL), (float)(1.3 * CommonConst.INTERVAL), (float)(1.2 * CommonConst.INTERVAL), (float)(0.5 * CommonConst.INTERVAL));
            imgView.ClearBackgroundColor();
            imgView.SetBackgroundImage(Resource.Drawable.Triangle);
            imgView.Enabled = false;
            btnChangeDic.AddSubview(imgView);

            View.AddSubview(btnChangeDic);

            // Selects the dictionary matching TransType without any fallback and without saving;
            // initForWebService handles the case where there is no match.
            if (JsonDicTypeList != null && JsonDicTypeList.Count > 0 && string.IsNullOrEmpty(DicName.GetText()))
            {
                for (int j = 0; j < JsonDicTypeList.Count; j++)
                {
                    if (TransType.Equals(JsonDicTypeList[j].dicType))
                    {
                        DicName.SetText(JsonDicTypeList[j].kbnMei);
                        DicName.objData = JsonDicTypeList[j];
                        recognizer.SetTransLang((TransLang)JsonDicTypeList[j].dicType);
                        speech.SetTransLang((TransLang)JsonDicTypeList[j].dicType);
                        translator.SetTransLang((TransLang)JsonDicTypeList[j].dicType);
                        break;
                    }
                }
            }

            MyButton btnReceive = new MyButton(Controller);
            // Right record button, the mirror of the left one at three quarters of the width.
            btnReceive.SetFrame(View.LayoutParameters.Width * 3 / 4 - 2 * CommonConst.INTERVAL, View.LayoutParameters.Height - 6 * CommonConst.INTERVAL, 4 * CommonConst.INTERVAL, 4 * CommonConst.INTERVAL);
            btnReceive.ClearBackgroundColor();
            btnReceive.CreateCircle(4 * CommonConst.INTERVAL, 4 * CommonConst.INTERVAL);
            btnReceive.SetBackgroundImage(Resource.Drawable.LuYinNoBg);
            // true marks the right button; its translations run in the reverse language direction.
            btnReceive.objData = true;
            btnReceive.Touch += delegate (object sender, View.TouchEventArgs e) {
                if (MotionEventActions.Down == e.Event.Action)
                {
                    startRecord_Click(sender, e);
                }
                if (MotionEventActions.Cancel == e.Event.Action || MotionEventActions.Up == e.Event.Action)
                {
                    endRecord_Click(sender, e);
                }
            };
            View.AddSubview(btnReceive);

            MyLabel dispatchLabel = new MyLabel(Controller);
            dispatchLabel.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL);
            dispatchLabel.SetText(LANG.getString("LANG_SET_TRANS_BEFORE"));
            dispatchLabel.SetTextFontSizeBold(CommonConst.INTERVAL * 17/20f);
            View.AddSubview(dispatchLabel);

            MyLabel switchReadLabel = new MyLabel(Controller);
            switchReadLabel.SetFrame(View.LayoutParameters.Width / 2, CommonConst.INTERVAL, View.LayoutParameters.Width / 2 - 4 * CommonConst.INTERVAL, CommonConst.INTERVAL);
            switchReadLabel.SetText(LANG.getString("LANG_SET_TRANS_AUTO"));
            switchReadLabel.SetTextFontSize(CommonConst.INTERVAL * 17 / 20f);
            switchReadLabel.SetTextAlignment(GravityFlags.Right | GravityFlags.CenterVertical);
            View.AddSubview(switchReadLabel);

            // The auto-read choice is loaded from the user JSON file, and every toggle is saved
            // back at once.
            bool isAutoRead = FileSystemForUserInfo.ReadJsonForIsAutoRead(CommonFileNameConst.JSON_PATH_USER);
            //声の再生スイッチ
            SwitchRead = new MySwitch(Controller);
            SwitchRead.SetFrame((float)(View.LayoutParameters.Width - 3.5 * CommonConst.INTERVAL), CommonConst.INTERVAL * 3 / 4, (float)(2.5 * CommonConst.INTERVAL), CommonConst.INTERVAL);
            SwitchRead.Checked = isAutoRead;
            SwitchRead.CheckedChange += delegate (object sender, CompoundButton.CheckedChangeEventArgs e)
            {
                // Ends any editing in the input box before the new setting is saved.
                ReadResultArea.EndEditing(true);
                FileSystemForUserInfo.WriteJsonForIsAutoRead(CommonFileNameConst.JSON_PATH_USER, ((MySwitch)sender).Checked);
            };
            View.AddSubview(SwitchRead);

            // Editable input box holding either recognized or typed text; it is the source text
            // for every translation.
            ReadResultArea = new MyTextField(Controller);
            ReadResultArea.SetFrame(CommonConst.INTERVAL, (float)(2.5 * CommonConst.INTERVAL), View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, (float)(View.LayoutParameters.Height / 2 - 6.5 * CommonConst.INTERVAL));
            ReadResultArea.SetTextFontSize(CommonConst.INTERVAL * 17 / 20f);
            ReadResultArea.SetBackgroundColor(Color.Cyan);

            ReadResultArea.SetTextAlignment(GravityFlags.Top | GravityFlags.Left);
            View.AddSubview(ReadResultArea);

            MyButton btnTrans = new MyButton(Controller);
            // The translate button and the read-aloud button sit just above the middle line at the
            // right edge.
            btnTrans.SetFrame((float)(View.LayoutParameters.Width - 3.5 * CommonConst.INTERVAL), (float)(View.LayoutParameters.Height / 2 - 3.7 * CommonConst.INTERVAL), (float)(2.5 * CommonConst.INTERVAL), (float)(2.5 * CommonConst.INTERVAL));
            btnTrans.ClearBackgroundColor();
            btnTrans.SetBackgroundImage(Resource.Drawable.FaYi);
            btnTrans.Click += btnTrans_Click;
            View.AddSubview(btnTrans);

            MyButton btnRead = new MyButton(Controller);
            btnRead.SetFrame(View.LayoutParameters.Width - 8 * CommonConst.INTERVAL, (float)(View.LayoutParameters.Height / 2 - 3.7 * CommonConst.INTERVAL), (float)(2.5 * CommonConst.INTERVAL), (float)(2.5 * CommonConst.INTERVAL));
            btnRead.ClearBackgroundColor();
            btnRead.SetBackgroundImage(Resource.Drawable.DuYin);
            btnRead.Click += btnRead_Click;
            View.AddSubview(btnRead);

            MyLabel lblReadResult = new MyLabel(Controller);
            lblReadResult.SetFrame(CommonConst.INTERVAL, (float)(View.LayoutParameters.Height / 2 - 2.5 * CommonConst.INTERVAL), View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL);
            lblReadResult.SetText(LANG.getString("LANG_SET_TRANS_AFTER"));
            lblReadResult.SetTextFontSizeBold(CommonConst.INTERVAL * 17/20f);
            View.AddSubview(lblReadResult);

            // Disabled box used only to display the translation, which btnRead_Click reads aloud.
            TransResultArea = new MyTextView(Controller);
            TransResultArea.SetFrame(CommonConst.INTERVAL, View.LayoutParameters.Height / 2 - CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, View.LayoutParameters.Height / 2 - 6 * CommonConst.INTERVAL);
            TransResultArea.SetBackgroundColor(Color.Rgb(238, 222, 238));
            TransResultArea.SetTextFontSizeBold(CommonConst.INTERVAL * 18 / 20f);
            TransResultArea.Enabled = false;
            View.AddSubview(TransResultArea);

            // Red status line, used for the message that no translation or no dictionary is
            // available.
            StatusArea = new MyLabel(Controller);
            StatusArea.SetFrame(CommonConst.INTERVAL, View.LayoutParameters.Height - 7 * CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL);
            StatusArea.SetText (string.Empty);
            StatusArea.SetTextFontSizeBold(CommonConst.INTERVAL * 16 / 20f);
            StatusArea.SetTextColor(Color.Red);
            View.AddSubview(StatusArea);
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void startRecord_Click(object sender, EventArgs e)
        {
            // Closes the dropdown and clears the old input, result and status, so a new recording
            // starts from empty boxes.
            if (DicTypeView != null)
            {
                Controller.SubViewClose(DicTypeView);
                DicTypeView = null;
            }
            ReadResultArea.EndEditing(true);
            ReadResultArea.Text = string.Empty;
            TransResultArea.Text = string.Empty;
            StatusArea.SetText(string.Empty);
            // sender must be one of the two record buttons, whose objData is a bool; any other
            // sender makes the cast throw.
            bool isRightBtn = (bool)((MyButton)sender).objData;
            IsRightBtn = isRightBtn;
            recognizer.StartRecording(!isRightBtn);
            isAlreadyTrans = false;
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void endRecord_Click(object sender, EventArgs e)
        {
            // Stops recording first, then translates whatever the Recognition event has put in the
            // input box, skipping text that is blank after trimming.
            if (!isAlreadyTrans)
            {
                bool isRightBtn = IsRightBtn;
                recognizer.StopRecording();
                string buffer = ReadResultArea.Text.Trim();
                if (!string.IsNullOrEmpty(buffer))
                {
                    toTranslator(isRightBtn);
                }
            }
        }

        /// <summary>
        /// The manual translate button always uses the forward direction of the selected
        /// dictionary.
        /// </summary>
        private void btnTrans_Click(object sender, EventArgs e)
        {
            if (DicTypeView != null)
            {
                Controller.SubViewClose(DicTypeView);
                DicTypeView = null;
            }

            ReadResultArea.EndEditing(true);
            toTranslator(false);
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
			if (DicTypeView != null)
			{
				Controller.SubViewClose(DicTypeView);
				DicTypeView = null;
			}

            ReadResultArea.EndEditing(true);
            // Reads the translation aloud only when there is non-blank text.
            string buffer = TransResultArea.Text.Trim();
            if (!string.IsNullOrEmpty (buffer)) {
                speech.Start (buffer);
            }
        }

        private void toTranslator(bool isRightBtn)
        {
            // Without a selected dictionary, only the status message is shown and no request is
            // made.
            if (DicName.objData == null)
            {
                StatusArea.SetText(LANG.getString("LANG_SET_TRANS_STATUS_NONE"));
                return;
            }
            // Any earlier spinner is stopped first, so only one is tracked at a time.
            if (indicatorView != null)
            {
                indicatorView.StopAnimating();
                indicatorView = null;
            }
            indicatorView = new MyActivityIndicatorView(Controller, View);
            // The text is read on the UI thread before the worker task starts.
            string str = CrossFunction.ReplaceLineCode (ReadResultArea.Text.Trim ());
            StatusArea.SetText(string.Empty);
            Task.Run(delegate {
                int transType = ((DictionaryTypeEntity)DicName.objData).dicType;
                // For the right button, speech keeps the dictionary's own language, and the
                // request uses the reversed pair returned by GetReversalTransLang.
                if (isRightBtn)
                {
                    speech.SetTransLang((TransLang)transType);
                    transType = (int)recognizer.GetReversalTransLang((TransLang)transType);
                }

                // Blocking web request on the worker thread; the result is then handled on the UI
                // thread.
                TransSearchedInfoEntity result = WebHtmlService.getTranslatorInfoByWord(Controller, str, transType);
                Controller.RunOnUiThread(delegate {
                    if (indicatorView != null)
                    {
                        indicatorView.StopAnimating();
                        indicatorView = null;
                    }

                    // A null result or an empty translation are both reported as "none".
                    if (result == null || string.IsNullOrEmpty(result.transResult))
                    {
                        StatusArea.SetText(LANG.getString("LANG_SET_TRANS_STATUS_NONE"));
                    }
                    else
                    {
                        // In the forward direction, speech switches to the dictionary type
                        // reported by the service.
                        if (!isRightBtn)
                        {
                            speech.SetTransLang((TransLang)result.dicType);
                        }
                        if (!string.IsNullOrEmpty(result.transResult))
                        {
                            TransResultArea.Text = result.transResult;
                            // Auto-read uses StartFrom for the right button and Start for the left
                            // one.
                            if (SwitchRead.Checked)
                            {
                                if (isRightBtn)
                                {
                                    speech.StartFrom(TransResultArea.Text);
                                }
                                else
                                {
                                    speech.Start(TransResultArea.Text);
                                }
                            }
                        }
                    }
                });
            });
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toSelectDic_Click(object sender, EventArgs e)
        {
            // The picker button works as a toggle: a second press closes the open dropdown and
            // returns.
            ReadResultArea.EndEditing(true);
            if (DicTypeView != null)
            {
                Controller.SubViewClose(DicTypeView);
                DicTypeView = null;
                return;
            }
            ReadResultArea.EndEditing(true);
            // With no dictionary list there is nothing to show, so no dropdown opens.
            if (JsonDicTypeList == null || JsonDicTypeList.Count == 0)
            {
                return;
            }
            float heightOneLine = 2 * CommonConst.INTERVAL;

			DicTypeView = new MyView(Controller);
            // The dropdown has the picker's x and width, and its bottom edge sits at the picker's
            // top, growing upwards; with 3 entries, INTERVAL 40 and height 1800, it is 240 tall at
            // y = 1800 - 200 - 240 = 1360.
            DicTypeView.SetFrame((int)(View.LayoutParameters.Width / 2 - CommonConst.INTERVAL*7 / 4), (int)(View.LayoutParameters.Height - 5 * CommonConst.INTERVAL - JsonDicTypeList.Count * heightOneLine), (int)(3.5 * CommonConst.INTERVAL), (int)(JsonDicTypeList.Count * heightOneLine));
            DicTypeView.ClearBackgroundColor ();
            DicTypeView.SetBorderInfo(CommonConst.INTERVAL/20f, Color.Rgb(238,238,238), CommonConst.INTERVAL * 5 / 20f);
			View.AddSubview(DicTypeView);

			for (int j = 0; j < JsonDicTypeList.Count; j++)
			{
				DictionaryTypeEntity entity = JsonDicTypeList[j];
				addDicTypeItem(j, entity, heightOneLine);
			}
        }

        private void addDicTypeItem(int count, DictionaryTypeEntity entity, float heightOneLine)
        {
			MyButton btnSelectDic = new MyButton(Controller);
			// Reads the current selection to highlight its row.
			DictionaryTypeEntity curSelectType = ((DictionaryTypeEntity)DicName.objData);
			btnSelectDic.SetFrame(0, (int)(count * heightOneLine), DicTypeView.LayoutParameters.Width, (int)heightOneLine);
            btnSelectDic.objData = entity;
            // Rows alternate between two shades by index; the selected row is then recoloured to
            // the picker's blue with white text.
            if (count % 2 == 0)
            {
                btnSelectDic.SetBackgroundColor(Color.Rgb(0, 221, 255));
            }
            else
            {
                btnSelectDic.SetBackgroundColor(Color.Rgb(0, 255, 255));
            }

            if (entity.dicType.Equals(curSelectType.dicType))
            {
                btnSelectDic.SetBackgroundColor(Color.Rgb(0, 153, 255));
                btnSelectDic.SetTitleColor(Color.White);
            }

			// Picking a row updates the label, closes the dropdown and sets all three language
			// objects. Any existing input is translated again, and the new type is saved.
			btnSelectDic.Click += delegate (object sender, EventArgs eventArgs) {

				DicName.SetText(entity.kbnMei);
				DicName.objData = entity;
				Controller.SubViewClose(DicTypeView);
				DicTypeView = null;

				recognizer.SetTransLang((TransLang)entity.dicType);
				translator.SetTransLang((TransLang)entity.dicType);
				speech.SetTransLang((TransLang)entity.dicType);
				if (!string.IsNullOrEmpty(ReadResultArea.Text.Trim()))
				{
					toTranslator(false);
				}
				FileSystemForDicType.WriteJsonForCurrentType(CommonFileNameConst.JSON_PATH_DICTYPE, entity.dicType, false);
            };
			btnSelectDic.SetTitle(entity.kbnMei);
			DicTypeView.AddSubview(btnSelectDic);
        }

        private void setReadResultText(String buffer)
        {
            ReadResultArea.Text = buffer;
        }
	}
}
