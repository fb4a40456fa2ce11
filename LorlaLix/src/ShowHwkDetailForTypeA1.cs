/*
 * Shows one multiple-choice homework question at a time, with previous, next and commentary
 * buttons at the top right. The question list comes from a local JSON cache together with its
 * saved position, or else from the server on a background task; in that case it is shown and
 * cached on the UI thread. Position, listHwkInfo and the result overlay are shared by the button
 * handlers. Tapping a choice covers the screen with a correct or wrong mark, a two-second timer
 * removes it, and a correct answer then moves on to the next question. Each move rebuilds the view
 * and saves the new position.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonTool;
using FileSystem;
using Newtonsoft.Json;
using Android.Widget;
using Android.Graphics;
using LorlaLix;
using System.Timers;

namespace LorlaLix
{
    /// <summary>
    /// 宿題回答Ａ１画面
    /// </summary>
    public class ShowHwkDetailForTypeA1 : BaseShowHwkDetail
    {
        private FingerPaintCanvasView canvasView;
        private MyImageView myImageView;
        /// <summary>
        /// Set when the last tapped choice was correct; the timer handler reads it to advance and
        /// then resets it.
        /// </summary>
        private bool IsToNext;
        /// <summary>
        /// Index into listHwkInfo of the question on screen; only initForWebService and
        /// getNextPosition change it.
        /// </summary>
        private int Position;
        private List<HwkTypeAEntity> listHwkInfo;
        /// <summary>
        /// Darkened overlay that holds the correct or wrong mark; the timer handler closes it and
        /// sets it to null.
        /// </summary>
        private MyView resultView;
        /// <summary>
        /// System.Timers.Timer, whose Elapsed event runs off the UI thread; this is why
        /// timer_CloseResult posts its view work through RunOnUiThread.
        /// </summary>
        private Timer timer;//タイマー

        public ShowHwkDetailForTypeA1(RelativeLayout view, BaseController controller)
            : base(view, controller, LANG.getString("LANG_OTHER_HOMEWORK"))
        {
            // The buttons are laid out before the questions are loaded, so they are on screen even
            // when loading yields nothing.
            uiConfig();
            initForWebService();
        }

        /// <summary>
        /// UI制御
        /// </summary>
        public void uiConfig()
        {
            // Clears everything in the content area, including the previous question and its
            // choices, before the buttons are added again; showNextHwkInfoToScreen relies on this
            // to replace the old question.
            View.RemoveAllViews();

            //前の問題
            var btnBeforeQus = new MyButton(Controller);
            btnBeforeQus.SetFrame(Common.ScreenWidth - CommonConst.INTERVAL * 9, CommonConst.INTERVAL, 4 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            btnBeforeQus.ClearBackgroundColor();
            btnBeforeQus.SetTitle(LANG.getString("LANG_HWKDETAIL_BTN_PREV"));
            btnBeforeQus.Click += (object sender, EventArgs e) =>
            {
                showNextHwkInfoToScreen(false);
            };
            btnBeforeQus.SetBackgroundImage(Resource.Drawable.hwk_btn_before);
            View.AddSubview(btnBeforeQus);

            //次の問題
            var btnNextQus = new MyButton(Controller);
            btnNextQus.SetFrame(Common.ScreenWidth - CommonConst.INTERVAL * 5, CommonConst.INTERVAL, 4 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            btnNextQus.Click += (object sender, EventArgs e) =>
            {
                showNextHwkInfoToScreen(true);

            };
            btnNextQus.ClearBackgroundColor();
            btnNextQus.SetTitle(LANG.getString("LANG_HWKDETAIL_BTN_NEXT"));
            btnNextQus.SetBackgroundImage(Resource.Drawable.hwk_btn_next);
            View.AddSubview(btnNextQus);

            var btnCommentary = new MyButton(Controller);
            btnCommentary.SetFrame(Common.ScreenWidth - CommonConst.INTERVAL * 9, CommonConst.INTERVAL * 4, 8 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);//解説
            btnCommentary.Click += (object sender, EventArgs e) =>
            {
                // Does nothing until the question list has loaded; otherwise it shows the
                // commentary text of the current question.
                if (listHwkInfo != null)
                {
                    var entity = listHwkInfo[Position];
                    MessageBox.Show(Controller, "", entity.content, "OK");
                }
            };
            btnCommentary.ClearBackgroundColor();
            btnCommentary.SetTitle(LANG.getString("LANG_HWKDETAIL_BTN_COMMENTARY"));
            btnCommentary.SetBackgroundImage(Resource.Drawable.hwkdetail_btn_content);
            View.AddSubview(btnCommentary);
        }

        /// <summary>
        /// 画面の初期表示制御(ネットワーク接続)
        /// </summary>
        public void initForWebService()
        {

            // The controller's ObjectData must have a JSON string form that carries the book code
            // and homework kind; the same pair is used for the cache and for the server call.
            var paramInfo = JsonConvert.DeserializeObject<HwkTypeInfoEntity>(Controller.ObjectData?.ToString());

            // A null result means nothing is cached for this book and homework kind.
            var fileInfo = FileSystemForHomework.ReadJsonForHwkHwkInfo(CommonFileNameConst.JSON_PATH_HOMEWORK, paramInfo.bookCd, paramInfo.homeworkKbn);

            //ネットワークから取得
            if (fileInfo == null)
            {
                // The server call is synchronous, so it runs on a background task; the screen
                // update and the cache write are posted back to the UI thread.
                Task.Run(() =>
                {
                    listHwkInfo = WebHwkService.getListHomeworkTypeA(Controller, paramInfo.bookCd, paramInfo.homeworkKbn);
                    Controller.RunOnUiThread(() =>
                    {
                        // A null list, which the service returns on any failure or empty reply,
                        // leaves the screen with only its buttons.
                        if (listHwkInfo != null)
                        {
                            Position = 0;
                            //問題表示
                            showHwkInfoToScreen(Position);
                            // The cache is written only after a successful fetch, so the next
                            // visit takes the file branch.
                            FileSystemForHomework.WriteJsonForHwkHwkInfo(CommonFileNameConst.JSON_PATH_HOMEWORK, paramInfo.bookCd, paramInfo.homeworkKbn, listHwkInfo);
                        }
                    });
                });

            }
            //Fileから取得
            else
            {
                listHwkInfo = fileInfo.hwkDetail;
                // Restores the position saved by showNextHwkInfoToScreen, so the user returns to
                // the question last shown.
                Position = fileInfo.position;
                //問題表示
                showHwkInfoToScreen(Position);


            }


        }

        /// <summary>
        /// 問題表示
        /// </summary>
        /// <param name="position">Position.</param>
        private void showHwkInfoToScreen(int position)
        {
            var entity = listHwkInfo[position];

            //タイトル
            SetTitleText(entity.title);

            //問題
            if (!string.IsNullOrEmpty(entity.qusContent) && entity.qusContent.Length > 4 && "http".Equals(entity.qusContent.Substring(0, 4).ToLower()))
            {

                var imgQusView = new MyImageView(Controller);
                imgQusView.SetFrame(CommonConst.INTERVAL*2, CommonConst.INTERVAL, Common.ScreenWidth-CommonConst.INTERVAL*12, Common.ScreenHeight / 2 - CommonConst.INTERVAL*3);
                BaseService.ShowUriPictureAsync(entity.qusContent, imgQusView, CommonConst.LOAD_TYPE_UIIMG);
                imgQusView.SetBorderInfo(CommonConst.INTERVAL * 2 / 20, Color.DarkGray, CommonConst.INTERVAL * 10 / 20);
                View.AddSubview(imgQusView);
            }
            else
            {
                var txtQusView = new MyTextView(Controller);
                txtQusView.SetText(entity.qusContent);
                txtQusView.SetFrame(CommonConst.INTERVAL * 2, CommonConst.INTERVAL, Common.ScreenWidth - CommonConst.INTERVAL * 12, Common.ScreenHeight / 2 - CommonConst.INTERVAL * 3);
                // Disabled so the question text does not respond to input.
                txtQusView.Enabled = false;
                txtQusView.SetBackgroundColor(Color.Cyan);
                txtQusView.SetTextFontSizeBold(CommonConst.INTERVAL * 25 / 20);
                txtQusView.SetBorderInfo(0, Color.Cyan, CommonConst.INTERVAL * 10 / 20);
                View.AddSubview(txtQusView);
            }

            //選択
            if (entity.selItemList != null)
            {
                // Number of rows for two columns, rounded up: 5 choices give 3 rows, and 4 give 2.
                int rowCount = entity.selItemList.Count % 2 == 0 ? entity.selItemList.Count / 2 : entity.selItemList.Count / 2 + 1;

                for (int i = 0; i < entity.selItemList.Count; i++)
                {
                    HwkSelItemEntity subEntity = entity.selItemList[i];

                    var btnQus1 = new MyButton(Controller);
                    int row = i / 2;
                    btnQus1.SetFrame(CommonConst.INTERVAL * 2 + Common.ScreenWidth / 2 * (i % 2), Common.ScreenHeight / 2 - 2 * CommonConst.INTERVAL + (Common.ScreenHeight / 2 - 4 * CommonConst.INTERVAL * rowCount) / 2 + row * 4 * CommonConst.INTERVAL, Common.ScreenWidth / 2 - CommonConst.INTERVAL*4, CommonConst.INTERVAL * 3);
                    btnQus1.SetTitle(subEntity.selItem);
                    View.AddSubview(btnQus1);

                    // entity and subEntity are declared per question and per loop pass, so each
                    // handler checks its own choice.
                    btnQus1.Click += (object a, EventArgs e) =>
                    {
                        // A tap while a previous mark is still showing stops that timer and
                        // removes its overlay, so only one overlay exists at a time.
                        if (timer != null)
                        {
                            timer.Stop();
                            Controller.SubViewClose(resultView);
                        }
                        resultView = new MyView(Controller);
                        resultView.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight);
                        resultView.SetBackgroundColor(Color.Argb(125,0,0,0));
                        View.AddSubview(resultView);

                        var imgResult = new MyImageView(Controller);                       
                        imgResult.SetFrame(Common.ScreenWidth / 2 - 3 * CommonConst.INTERVAL, Common.ScreenHeight / 2 - 3 * CommonConst.INTERVAL, CommonConst.INTERVAL * 6, CommonConst.INTERVAL*6);
                        imgResult.SetBackgroundColor(Color.Cyan);
                        imgResult.SetBorderInfo(0, Color.Cyan, CommonConst.INTERVAL * 10 / 20);

                        //タイマー
                        timer = new Timer();
                        // Fires after two seconds; timer_CloseResult stops it so it does not
                        // repeat.
                        timer.Interval = 2000;        // ２秒
                        timer.Elapsed += timer_CloseResult;
                        timer.Start();
                        resultView.AddSubview(imgResult);

                        // A choice counts as correct when the answer matches either its text or
                        // its number written as a string.
                        if (entity.answer.Equals(subEntity.selItem) || entity.answer.Equals(subEntity.snBang.ToString())) {
                            imgResult.SetImageFromFile(Resource.Drawable.hwk_hint_ok);
                            // Only a correct answer sets this; after a wrong one the same question
                            // stays on screen once the overlay closes.
                            IsToNext = true;
                        }
                        else {
                            imgResult.SetImageFromFile(Resource.Drawable.hwk_hint_ng);
                        }
                        
                    };
                }
            }

        }

        /// <summary>
        /// 回答AイベントA処理
        /// </summary>
        private void btnTypeA_Click(object sender, EventArgs e)
        {
            myImageView.SetImageBitmap(canvasView.image.Copy(Bitmap.Config.Argb8888,false));
        }

        /// <summary>
        /// タイマークローズ
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        public void timer_CloseResult(Object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread. The timer is stopped and dropped here, and all view
            // work is posted to the UI thread.
            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }

            Controller.RunOnUiThread(() =>
            {
                //既存画面を閉じる
                Controller.SubViewClose(resultView);
                resultView = null;
                // Advances only after a correct answer, then clears the flag so a later wrong tap
                // does not advance.
                if (IsToNext)
                {
                    //次の画像へ
                    showNextHwkInfoToScreen(true);
                    IsToNext = false;
                }
            });
        }

        /// <summary>
        /// 次の問題を表示
        /// </summary>
        /// <param name="isToRight">If set to <c>true</c> is to right.</param>
        private void showNextHwkInfoToScreen(bool isToRight)
        {
            // There is nothing to move to until a non-empty list has loaded.
            if (listHwkInfo == null || listHwkInfo.Count == 0)
            {
                return;
            }

            //次のPosition取得
            var position = getNextPosition(isToRight);

            //現在情報表示
            uiConfig();
            //情報表示
            showHwkInfoToScreen(position);

            // Saves the new index under the question's own book code and homework kind;
            // initForWebService reads it back as the start position.
            var entity = listHwkInfo[position];
            FileSystemForHomework.WriteJsonForHwkHwkPosition(CommonFileNameConst.JSON_PATH_HOMEWORK, entity.bookCd, entity.homeworkKbn, position);


        }

        /// <summary>
        /// 次の問題情報番号取得
        /// </summary>
        /// <param name="isToRight">If set to <c>true</c> is to right.</param>
        private int getNextPosition(bool isToRight)
        {
            // Moves Position with wrap-around: with 5 questions, next from 4 gives 0 and previous
            // from 0 gives 4. Position is updated in place as well as returned.
            if (isToRight)
            {

                if (Position == listHwkInfo.Count - 1)
                {
                    Position = 0;
                }
                else
                {
                    Position = Position + 1;
                }
            }
            else
            {
                if (Position == 0)
                {
                    Position = listHwkInfo.Count - 1;
                }
                else
                {
                    Position = Position - 1;
                }

            }
            return Position;
        }


    }
}
