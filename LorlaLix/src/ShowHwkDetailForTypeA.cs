/*
 * Two homework detail screens built on BaseShowHwkDetail. The first loads a list of type-A
 * homework items, either from a JSON file cached per book code and homework kind or from a web
 * service on a background task. It then shows one item at a time with prev/next/commentary buttons
 * and a finger-paint canvas, plus a result overlay that a two-second timer closes. Navigation, the
 * result check and the saved position all share the Position index and listHwkInfo. The second
 * screen only opens a web page for the same book code and kind.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;
using Android.Graphics;
using Android.Webkit;
using Android.Widget;
using CommonTool;
using FileSystem;
using Newtonsoft.Json;
using Exception = System.Exception;

namespace LorlaLix
{

    /// <summary>
    /// Holds per-screen state shared by the button handlers, the timer callback and the background
    /// loader, so every handler reads the same Position and listHwkInfo.
    /// </summary>
    public class ShowHwkDetailForTypeA2 : BaseShowHwkDetail
    {
        private FingerPaintCanvasView canvasView;
        private MyImageView myImageView;
        /// <summary>
        /// Set by BtnTypeA_Click when the answer matches and consumed once by timer_CloseResult,
        /// which advances to the next item and clears it.
        /// </summary>
        private bool IsToNext = false;
        /// <summary>
        /// Index into listHwkInfo; wraps at both ends and is persisted after each navigation so a
        /// cached reload resumes here.
        /// </summary>
        private int Position = 0;
        /// <summary>
        /// Stays null until loading finishes, which can be after the buttons are live, so handlers
        /// check it before indexing.
        /// </summary>
        private List<HwkTypeAEntity> listHwkInfo = null;
        private MyView resultView;
        /// <summary>
        /// Non-null only while a result overlay is pending; BtnTypeA_Click uses this to close an
        /// earlier overlay first.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// The UI is built before data is loaded, so showHwkInfoToScreen can later add the question
        /// view on top of the existing controls.
        /// </summary>
        public ShowHwkDetailForTypeA2(RelativeLayout view, BaseController controller) : base(view, controller, LANG.getString("LANG_OTHER_HOMEWORK"))
        {
            uiConfig();
            initForWebService();
        }

        public void uiConfig()
        {
            // uiConfig runs again on every navigation, so clearing here drops the previous item's
            // question view and controls instead of stacking them.
            View.RemoveAllViews();

            MyButton btnPrev = new MyButton(Controller);
            // Prev starts 9 intervals from the right edge and next 5, each 4 intervals wide, so
            // they sit side by side at the top right; commentary below spans both.
            btnPrev.SetFrame(Common.ScreenWidth - CommonConst.INTERVAL * 9, CommonConst.INTERVAL, 4 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            btnPrev.ClearBackgroundColor();
            btnPrev.SetTitle(LANG.getString("LANG_HWKDETAIL_BTN_PREV"));
            btnPrev.Click += (sender, e) =>
            {
                showNextHwkInfoToScreen(false);
            };
            btnPrev.SetBackgroundImage(CommonFileNameConst.IMAGE_HWKDETAIL_BTN_LEFT);
            View.AddSubview(btnPrev);

            MyButton btnNext = new MyButton(Controller);
            btnNext.SetFrame(Common.ScreenWidth - CommonConst.INTERVAL * 5, CommonConst.INTERVAL, 4 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            btnNext.Click += (sender, e) =>
            {
                showNextHwkInfoToScreen(true);
            };

            btnNext.ClearBackgroundColor();
            btnNext.SetTitle(LANG.getString("LANG_HWKDETAIL_BTN_NEXT"));
            btnNext.SetBackgroundImage(CommonFileNameConst.IMAGE_HWKDETAIL_BTN_RIGHT);
            View.AddSubview(btnNext);


            MyButton btnCommentary = new MyButton(Controller);
            btnCommentary.SetFrame(Common.ScreenWidth - CommonConst.INTERVAL * 9, CommonConst.INTERVAL * 4, 8 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            btnCommentary.Click += (sender, e) =>
            {
                if (listHwkInfo != null)
                {
                    HwkTypeAEntity hwkInfo = listHwkInfo[Position];

                    MessageBox.Show(Controller, "", hwkInfo.content, "OK");
                }
            };
            btnCommentary.ClearBackgroundColor();
            btnCommentary.SetTitle(LANG.getString("LANG_HWKDETAIL_BTN_COMMENTARY"));
            btnCommentary.SetBackgroundImage(CommonFileNameConst.IMAGE_HWKDETAIL_BTN_CONTENT);
            View.AddSubview(btnCommentary);

            // The canvas and the image view share one frame; the image view is added first, so the
            // canvas is drawn above it.
            canvasView = new FingerPaintCanvasView(Controller);
            canvasView.SetFrame(CommonConst.INTERVAL, Common.ScreenHeight / 2, Common.ScreenWidth - CommonConst.INTERVAL * 12, Common.ScreenHeight / 2 - CommonConst.INTERVAL);
            canvasView.StrokeColor = Color.Blue;
            canvasView.StrokeWidth = 10;

            MyImageView iv = new MyImageView(Controller);
            iv.SetFrame(CommonConst.INTERVAL, Common.ScreenHeight / 2, Common.ScreenWidth - CommonConst.INTERVAL * 12, Common.ScreenHeight / 2 - CommonConst.INTERVAL);
            View.AddSubview(iv);
            iv.SetImageBitmap(canvasView.image);

            View.AddSubview(canvasView);

            myImageView = new MyImageView(Controller);
            myImageView.SetFrame(0 , 0, 5 * CommonConst.INTERVAL, 5 * CommonConst.INTERVAL);
            View.AddSubview(myImageView);

            MyButton btnTypeA = new MyButton(Controller);
            btnTypeA.SetFrame(Common.ScreenWidth - CommonConst.INTERVAL * 10, Common.ScreenHeight / 2, 3 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            btnTypeA.SetTitle("to detail");
            btnTypeA.Click += BtnTypeA_Click;
            View.AddSubview(btnTypeA);
        }

        public void initForWebService()
        {
            HwkTypeInfoEntity data = JsonConvert.DeserializeObject<HwkTypeInfoEntity>(Controller.ObjectData == null ? null : Controller.ObjectData.ToString());
            // A cached model supplies both the item list and the saved position, so no network
            // call is made in that case.
            var model = FileSystemForHomework.ReadJsonForHwkHwkInfo(CommonFileNameConst.JSON_PATH_HOMEWORK, data.bookCd, data.homeworkKbn);
            if (model == null)
            {
                // The fetch runs off the UI thread; display and cache writing happen back on the
                // UI thread, and a null result leaves the screen empty with nothing cached.
                Task.Run(() =>
                {
                    listHwkInfo = WebHwkService.getListHomeworkTypeA(Controller, data.bookCd, data.homeworkKbn);
                    Controller.RunOnUiThread(() =>
                    {
                        if (listHwkInfo != null)
                        {
                            // A fresh fetch has no saved position, so it always starts at the
                            // first item.
                            Position = 0;
                            showHwkInfoToScreen(Position);
                            FileSystemForHomework.WriteJsonForHwkHwkInfo(CommonFileNameConst.JSON_PATH_HOMEWORK, data.bookCd, data.homeworkKbn,listHwkInfo);
                        }
                    });
                });
            }
            else
            {
                listHwkInfo = model.hwkDetail;
                Position = model.position;
                showHwkInfoToScreen(Position);
            }
        }

        private void showHwkInfoToScreen(int position)
        {
            // position must be a valid index; there is no bounds check here.
            HwkTypeAEntity hwkInfo = listHwkInfo[position];

            SetTitleText(hwkInfo.title);

            if (!string.IsNullOrEmpty(hwkInfo.qusContent) && hwkInfo.qusContent.Length > 4 && "http".Equals(hwkInfo.qusContent.Substring(0, 4).ToLower()))
            {
                MyImageView iv1 = new MyImageView(Controller);
                iv1.SetFrame(CommonConst.INTERVAL*2, CommonConst.INTERVAL, Common.ScreenWidth - CommonConst.INTERVAL * 12, Common.ScreenHeight / 2 - CommonConst.INTERVAL * 3);
                BaseService.ShowUriPictureAsync(hwkInfo.qusContent, iv1, CommonConst.LOAD_TYPE_UIIMG);
                // Integer arithmetic: with INTERVAL of 20 the arguments come out as 2 and 10.
                iv1.SetBorderInfo(CommonConst.INTERVAL * 2 / 20, Color.DarkGray, CommonConst.INTERVAL * 10 / 20);

                View.AddSubview(iv1);
            }
            else
            {
                MyTextView tvsmalla = new MyTextView(Controller);
                tvsmalla.SetText(hwkInfo.qusContent);
                tvsmalla.SetFrame(CommonConst.INTERVAL*2, CommonConst.INTERVAL, Common.ScreenWidth - CommonConst.INTERVAL * 12, Common.ScreenHeight / 2 - CommonConst.INTERVAL * 3);
                tvsmalla.Enabled = false;
                tvsmalla.SetBackgroundColor(Color.Cyan);

                tvsmalla.SetTextFontSizeBold(CommonConst.INTERVAL * 25 / 20);
                tvsmalla.SetBorderInfo(0, Color.Cyan, CommonConst.INTERVAL * 10 / 20);

                View.AddSubview(tvsmalla);
            }
        }

        private void BtnTypeA_Click(object sender, EventArgs e)
        {
             // The work is queued to a task, but every step runs inside RunOnUiThread because it
             // creates and changes views.
             Task.Run(() =>
             {
                 // result stays the empty string, so the null branch is reached only through
                 // listHwkInfo, and the match test compares answer with "".
                 String result = string.Empty;

                 Controller.RunOnUiThread(() =>
                 {
                     // Stopping the old timer and closing its overlay keeps a single overlay and a
                     // single pending close.
                     if (timer != null)
                     {
                         timer.Stop();
                         Controller.SubViewClose(resultView);
                     }
                     resultView = new MyView(Controller);
                     resultView.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight);
                     // Alpha 125 out of 255 gives a roughly half-transparent black cover over the
                     // whole screen.
                     resultView.SetBackgroundColor(Color.Argb(125,0,0,0));
                     View.AddSubview(resultView);

                     MyImageView iv = new MyImageView(Controller);
                     iv.SetFrame(Common.ScreenWidth / 2 - CommonConst.INTERVAL * 3, Common.ScreenHeight / 2 - CommonConst.INTERVAL * 3, CommonConst.INTERVAL * 6, CommonConst.INTERVAL * 6);
                     iv.SetBackgroundColor(Color.Cyan);
                     iv.SetBorderInfo(0, Color.Cyan, CommonConst.INTERVAL * 10 / 20);

                     // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why
                     // timer_CloseResult marshals its view work to the UI thread.
                     timer = new Timer();
                     timer.Interval = 2000;
                     timer.Elapsed += timer_CloseResult;
                     timer.Start();

                     resultView.AddSubview(iv);

                     if (result == null || listHwkInfo == null)
                     {
                         iv.SetImageFromFile(CommonFileNameConst.IMAGE_HWKDETAIL_NO);
                     }
                     else
                     {
                         HwkTypeAEntity hwkInfo = listHwkInfo[Position];
                         // string.Equals is an exact, case-sensitive comparison.
                         if (hwkInfo.answer.Equals(result))
                         {
                             iv.SetImageFromFile(CommonFileNameConst.IMAGE_HWKDETAIL_YES);
                             IsToNext = true;
                         }
                         else
                         {
                             iv.SetImageFromFile(CommonFileNameConst.IMAGE_HWKDETAIL_NO);
                         }
                     }
                 });
             });
        }

        public void timer_CloseResult(object sender, ElapsedEventArgs e)
        {
            // Stopping and clearing the timer ends repeated firing and lets a later click create a
            // new one.
            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }
            Controller.RunOnUiThread(() =>
            {
                Controller.SubViewClose(resultView);
                resultView = null;
                // Advancing only after the overlay closes lets the user see the result first; the
                // flag is reset so it fires once.
                if (IsToNext)
                {
                    showNextHwkInfoToScreen(true);
                    IsToNext = false;
                }
            });
        }

        private void showNextHwkInfoToScreen(Boolean isToRight)
        {
            // With nothing loaded, navigation does nothing rather than indexing an empty list.
            if (listHwkInfo == null || listHwkInfo.Count == 0)
            {
                return;
            }
            // getNextPosition updates Position itself, so the saved position and later handlers
            // see the new index.
            int position = this.getNextPosition(isToRight);
            uiConfig();
            showHwkInfoToScreen(position);
            var model = listHwkInfo[position];
            // The position is stored under the item's own book code and kind, matching the key
            // initForWebService reads.
            FileSystemForHomework.WriteJsonForHwkHwkPosition(CommonFileNameConst.JSON_PATH_HOMEWORK,model.bookCd, model.homeworkKbn, position);
        }

        /// <summary>
        /// Wraps around: with 5 items, right from 4 gives 0 and left from 0 gives 4; with 1 item
        /// both directions stay at 0.
        /// </summary>
        private int getNextPosition(Boolean isToRight)
        {
            if (isToRight)
            {
                if (Position == listHwkInfo.Count - 1)
                {
                    Position = 0;
                }
                else
                {
                    Position++;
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
                    Position--;
                }
            }
            return Position;

        }

    }

    /// <summary>
    /// Shows the homework detail as a web page instead of native views, with an empty title.
    /// </summary>
    public class ShowHwkDetailForTypeA4 : BaseShowHwkDetail
    {
        private WebView resultView;
        public ShowHwkDetailForTypeA4(RelativeLayout view, BaseController controller) : base(view, controller, String.Empty)
        {
            HwkTypeInfoEntity data = JsonConvert.DeserializeObject<HwkTypeInfoEntity>(Controller.ObjectData == null ? null : Controller.ObjectData.ToString());

            // Book code, kind and user id are appended to the query string as they are.
            uiConfigForWeb(Common.PageIsWebInfo.showDetailForHwk.url + "?code=" + data.bookCd + "&kubun=" + data.homeworkKbn + "&userid="+ Common.UserId);

        }
    }
}
