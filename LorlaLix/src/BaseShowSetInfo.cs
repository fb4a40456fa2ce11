/*
 * Builds a portrait activity that shows one of three settings info screens: help text, one
 * feedback item with its answers, or a form for writing new feedback. OnStart picks the screen
 * from ScreenMode. BaseShowSetInfo lays out the shared frame (an optional grey title bar, a white
 * content View and a scroll view inside it), and each subclass fills that frame. Entities come
 * from Controller.ObjectData as JSON. WebSetService calls run inside Task.Run, and their results
 * are applied through RunOnUiThread after the activity indicator is stopped. A successful submit
 * sets Controller.BackToInfo to "feedback" and then either rebuilds the answer list or segues to
 * "to_set_detail", where PrepareForSegue forwards ScreenMode and ObjectData.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.IO;
using CommonTool;
using Android.Graphics;
using Newtonsoft.Json;

namespace LorlaLix
{
    /// <summary>
    /// Shared layout for the info screens. The constructor attaches its views straight to the given
    /// parent, so building an instance is enough to put it on screen.
    /// </summary>
    public class BaseShowSetInfo
    {
        /// <summary>
        /// White content area: it sits under the title bar when a title is given and fills the
        /// whole screen otherwise. Subclasses size their children from its LayoutParameters.
        /// </summary>
        protected MyView View;
        protected BaseController Controller;
        /// <summary>
        /// Lives inside View. Scrolling content goes here, while fixed controls are added to View
        /// directly.
        /// </summary>
        protected MyScrollView ScrollView;
        /// <summary>
        /// Stays null when the constructor receives a null or empty title.
        /// </summary>
        protected MyLabel LabelTitle; 

        /// <summary>
        /// The title bar is ScreenWidth/10 high and View starts just below it. For example, on a
        /// 1080x1920 screen the bar is 108 high and View is placed at y 108 with height 1812.
        /// </summary>
        protected BaseShowSetInfo(RelativeLayout view, BaseController controller, string titleText)
        {
            Controller = controller;

            View = new MyView(Controller);
            if (!String.IsNullOrEmpty(titleText))
            {

                LabelTitle = new MyLabel(Controller);
                LabelTitle.SetBackgroundColor(Android.Graphics.Color.Rgb(0xEE, 0xEE, 0xEE));
                LabelTitle.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenWidth / 10);
                // The title font is 18/20 of INTERVAL.
                LabelTitle.SetTextFontSize(CommonConst.INTERVAL * 18 / 20);
                LabelTitle.Text = titleText;
                LabelTitle.SetTextAlignment(GravityFlags.Center);
                view.AddView(LabelTitle);

                View.SetFrame(0, Common.ScreenWidth / 10, Common.ScreenWidth, Common.ScreenHeight - Common.ScreenWidth / 10);
            }
            else
            {
                View.SetFrame(0, 0, Common.ScreenWidth, Common.ScreenHeight);
            }
            View.SetBackgroundColor(Android.Graphics.Color.White);
           
            view.AddView(View);

            ScrollView = new MyScrollView(Controller,View);
            // The height comes from ScreenHeight, not from View's own height. It leaves
            // ScreenWidth/4 plus two INTERVALs unused below the top, and the scroll view starts
            // INTERVAL down inside View.
            ScrollView.SetFrame(0, CommonConst.INTERVAL, Common.ScreenWidth, Common.ScreenHeight - Common.ScreenWidth / 4 - 2 * CommonConst.INTERVAL);
            View.AddSubview(ScrollView);
        }

        void closeBtn_Click(object sender, EventArgs e)
        {
            // Navigates back to the start screen through the controller's segue.
            Controller.PerformSegue("to_start", Controller);
        }

        void btnReturn_Click(object sender, EventArgs e)
        {
            // Clears BackToInfo before the segue, so the detail screen receives no "feedback"
            // marker from this path.
            Controller.BackToInfo = null;
            Controller.PerformSegue("to_set_detail", Controller);
        }

        /// <summary>
        /// Requires that the constructor got a non-empty title, because only then does LabelTitle
        /// exist.
        /// </summary>
        public void SetTitleText(string titleText)
        {
            LabelTitle.Text = titleText;
        }

        /// <summary>
        /// Empties View of its children. View itself and the title label stay attached to the
        /// parent layout.
        /// </summary>
        public void close()
        {
            View.RemoveAllViews();
        }
    }

    [Activity(ScreenOrientation = ScreenOrientation.Portrait,WindowSoftInputMode = SoftInput.StateHidden)]   
    public class ShowSetInfoController : BaseController
    {
        /// <summary>
        /// The constructor passes PrepareForSegue to the base as an onComplete delegate, after the
        /// layout is set.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {

            FromPage = "to_set_info";
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.show_use_info);
            SetBaseController(new onComplete(this.PrepareForSegue));
        }

        protected override  void OnStart()
        {
            base.OnStart();

            // When the activity restarts, the screen built earlier is still attached. Skipping
            // here, and clearing the flag, keeps a second set of views from being stacked on top
            // of it.
            if (IsReStart)
            {
                IsReStart = false;
                return;
            }

            // Each branch builds its screen into View; the instance is kept alive only by the
            // handlers it attaches. A ScreenMode matching none of the three constants leaves the
            // page empty.
            if(CommonConst.START_FOR_READ_FEEDBACK.Equals(ScreenMode))
            {
                new ShowSetInfoForReadFeedback(View, this);
            }
            else if (CommonConst.START_FOR_WRITE_FEEDBACK.Equals(ScreenMode))
            {
                new ShowSetInfoForWriteFeedback(View, this);
            }
            else if (CommonConst.START_FOR_SET_HELP.Equals(ScreenMode))
            {
                new ShowSetInfoForHelp(View, this);
            }
        }

        /// <summary>
        /// Adds extras to the outgoing intent according to the segue name. "to_start" gets none.
        /// "to_set_detail" carries ScreenMode (only when it is not null) and ObjectData. Any other
        /// name leaves the intent untouched.
        /// </summary>
        public void PrepareForSegue(string to, Intent intent)
        {
            if (String.Equals(to, "to_start"))
            { 
            }
            else if (String.Equals(to, "to_set_detail"))
            {
                if (this.ScreenMode!=null)
                    intent.PutExtra("ScreenMode", this.ScreenMode);
                this.SetObjectDataToIntent(intent, this.ObjectData);
            }
        }
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent intent)
        {
            // Makes sure ScreenWidth is not larger than ScreenHeight before any further layout
            // math. For example, stored values of 1920x1080 become 1080x1920.
            if (Common.ScreenWidth > Common.ScreenHeight)
            {
                float temp = Common.ScreenHeight;
                Common.ScreenHeight = Common.ScreenWidth;
                Common.ScreenWidth = temp;
            }
            // Only an Ok result with an intent, for REQUEST_PARENT_CODE, is routed on. Every
            // result still reaches the base implementation afterwards.
            if (requestCode == Common.REQUEST_PARENT_CODE)
            {
                if (Result.Ok == resultCode && null != intent)
                {
                    BackToSetInfoController(intent);
                }
            }
            base.OnActivityResult(requestCode, resultCode, intent);
        }

        /// <summary>
        /// Overwrites BackToInfo only when the intent carries that extra; otherwise the earlier
        /// value stays.
        /// </summary>
        public void BackToSetInfoController(Intent intent)
        {
            if (intent != null && intent.HasExtra("BackToInfo"))
            {
                this.BackToInfo = intent.GetStringExtra("BackToInfo");
            }
        }
    }

    /// <summary>
    /// Help screen whose title and body come from a HelpEntity serialized in Controller.ObjectData.
    /// </summary>
    public class ShowSetInfoForHelp : BaseShowSetInfo
    {
        public ShowSetInfoForHelp(RelativeLayout view, BaseController controller)
            : base(view, controller, LANG.getString("LANG_TITLE_HELP"))
        {
            // ObjectData is read through ToString() as JSON. The entity's title then replaces the
            // localized header passed to the base constructor.
            HelpEntity helpEntity = JsonConvert.DeserializeObject<HelpEntity>(Controller.ObjectData.ToString());
            LabelTitle.Text = helpEntity.title;
            uiConfig(helpEntity);
        }

        /// <summary>
        /// Stacks the title and the body inside the scroll view. The body starts INTERVAL below the
        /// position the title label reports and grows to fit its text.
        /// </summary>
        public void uiConfig(HelpEntity helpEntity)
        {
            MyLabel labelTitle = new MyLabel(Controller, helpEntity.title);
            labelTitle.SetTextAlignment(GravityFlags.Center);
            labelTitle.SetTextFontSize(CommonConst.INTERVAL);
            labelTitle.SetBackgroundColor(Android.Graphics.Color.White);
            // The label is inset by INTERVAL on both sides, so its width is the View width minus
            // 2*INTERVAL.
            labelTitle.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            ScrollView.AddSubview(labelTitle);

            MyLabel labelContent = new MyLabel(Controller,helpEntity.content);
            labelContent.SetMultiLines();
            labelContent.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
            labelContent.SetTextColor(Android.Graphics.Color.Gray);
            labelContent.SetRectForAutoHeight(CommonConst.INTERVAL, labelTitle.GetRectPosition() + CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL);
            ScrollView.AddSubview(labelContent);
        }

    }

    /// <summary>
    /// Shows one feedback item, the answers to it and a button for posting a new answer. FbEntity
    /// is read from ObjectData once and then updated in place after each answer is posted.
    /// </summary>
    public class ShowSetInfoForReadFeedback : BaseShowSetInfo
    {
        private FeedbackEntity FbEntity;
        public ShowSetInfoForReadFeedback(RelativeLayout view, BaseController controller)
            : base(view, controller, LANG.getString("LANG_TITLE_FEEDBACK"))
        {
            FbEntity = JsonConvert.DeserializeObject<FeedbackEntity>(Controller.ObjectData.ToString());
            LabelTitle.Text = FbEntity.title;              
            uiConfig();

            // This button is added to View rather than the scroll view, so it stays fixed near the
            // bottom. Its top is View height minus 3.5*INTERVAL minus the status bar height.
            MyButton ansFeedbackBtn = new MyButton(Controller);
            ansFeedbackBtn.SetTitle(LANG.getString("LANG_SETINFO_BTN_ANSFEEDBACK"));
            ansFeedbackBtn.SetTitleColor(Android.Graphics.Color.White);
            ansFeedbackBtn.SetBackgroundColor(Android.Graphics.Color.Red);
            ansFeedbackBtn.SetBorderInfo(2 * CommonConst.INTERVAL / 20, Android.Graphics.Color.Red, 5 * CommonConst.INTERVAL / 20);
            ansFeedbackBtn.SetFrame(CommonConst.INTERVAL,
                (int)(View.LayoutParameters.Height - 3.5 * CommonConst.INTERVAL - Common.StatusBarHeight),
                View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL * 2);
           
            ansFeedbackBtn.Click += feedbackAnsBtn_Click;
            View.AddSubview(ansFeedbackBtn);
        }

        /// <summary>
        /// Rebuilds the whole list. Clearing the scroll view first lets this run again after an
        /// answer is posted without leaving a duplicate copy behind.
        /// </summary>
        public void uiConfig()
        {
            ScrollView.RemoveAllViews();

            MyView titleView = new MyView(Controller);
            titleView.SetBackgroundColor(Android.Graphics.Color.Rgb(250, 250, 250));

            MyLabel labelTitle = new MyLabel(Controller, FbEntity.title);            
            labelTitle.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL);
            labelTitle.ClearBackgroundColor();
            labelTitle.SetTextAlignment(GravityFlags.Center);
            labelTitle.SetTextFontSize(CommonConst.INTERVAL * 17 / 20);
            titleView.AddSubview(labelTitle);

            MyLabel labelContent = new MyLabel(Controller,FbEntity.content);
            labelContent.ClearBackgroundColor();
            labelContent.Gravity = GravityFlags.Top | GravityFlags.Left;
            labelContent.SetMultiLines();
            labelContent.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
            labelContent.SetTextColor(Android.Graphics.Color.DarkGray);
            labelContent.SetRectForAutoHeight(CommonConst.INTERVAL, labelTitle.GetRectPosition() + CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL);
            titleView.AddSubview(labelContent);

            // The three meta labels share one row INTERVAL below the content. The count sits at
            // the left, the update date starts at a quarter of the width and spans half of it, and
            // the last label fills from three quarters to INTERVAL short of the right edge.
            MyLabel uploadLabel = new MyLabel(Controller, titleView);
            uploadLabel.ClearBackgroundColor();
            uploadLabel.SetFrame(CommonConst.INTERVAL, labelContent.GetRectPosition() + CommonConst.INTERVAL, CommonConst.INTERVAL * 2, (float)(CommonConst.INTERVAL * 0.75));
            uploadLabel.AddLeftImageForLabel
                (Resource.Drawable.labelImage_pl, CommonConst.INTERVAL / 4, (float)(CommonConst.INTERVAL * 0.75), FbEntity.ansCount.ToString());
            uploadLabel.SetTextColor(Android.Graphics.Color.DarkGray);
            uploadLabel.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
            titleView.AddSubview(uploadLabel);

            MyLabel unameLabel = new MyLabel(Controller, titleView);
            unameLabel.SetFrame(View.LayoutParameters.Width / 4, 
                labelContent.GetRectPosition() + CommonConst.INTERVAL,
                View.LayoutParameters.Width / 2, (float)(CommonConst.INTERVAL * 0.75));
            unameLabel.AddLeftImageForLabel(Resource.Drawable.labelImage_time, CommonConst.INTERVAL / 4, (float)(CommonConst.INTERVAL * 0.75), FbEntity.updateDt);
            unameLabel.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
            unameLabel.SetTextColor(Android.Graphics.Color.DarkGray);
            titleView.AddSubview(unameLabel);

            MyLabel groupmeiLabel = new MyLabel(Controller, titleView);
            groupmeiLabel.SetFrame(View.LayoutParameters.Width * 3 / 4, 
                labelContent.GetRectPosition() + CommonConst.INTERVAL,
                View.LayoutParameters.Width / 4 - CommonConst.INTERVAL, (float)(CommonConst.INTERVAL * 0.75));
            groupmeiLabel.AddLeftImageForLabel(Resource.Drawable.labelImage_name, CommonConst.INTERVAL / 4, (float)(CommonConst.INTERVAL * 0.75), FbEntity.groupKbnMei);
            groupmeiLabel.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
            groupmeiLabel.SetTextColor(Android.Graphics.Color.DarkGray);
            titleView.AddSubview(groupmeiLabel);

            titleView.SetBorderInfo(CommonConst.INTERVAL / 20, Android.Graphics.Color.Gray,0);
            // The card's height ends INTERVAL below the meta row, and the border is drawn around
            // the whole card.
            titleView.SetFrame(0, 0, View.LayoutParameters.Width, groupmeiLabel.GetRectPosition() + CommonConst.INTERVAL);

            ScrollView.AddSubview(titleView);
            // Running y for the answer rows that follow. The UI-thread callback below captures it
            // and advances it.
            float position = titleView.GetRectPosition();

            // Answers are fetched only when the count is positive. After an answer is posted the
            // count is raised first, so the rebuilt list fetches even if it was zero before.
            if (FbEntity.ansCount > 0)
            {
                var indicatorView = new MyActivityIndicatorView(Controller, View);
                // The web call runs off the UI thread. Everything that touches views is sent back
                // through RunOnUiThread, with the indicator stopped first.
                Task.Run(() =>
                {
                   var entityList = WebSetService.getFeedbackAnsListInfo(Controller, FbEntity.feedbackNo);
                        Controller.RunOnUiThread(() =>
                            {
                                indicatorView.StopAnimating();

                                // A null or empty list only stops the indicator, so the card stays
                                // alone.
                                if (entityList != null && entityList.Count > 0)
                                {
                                    for (int index = 0; index < entityList.Count; index++)
                                    {
                                        position = this.addItemForAns(entityList[index],position);
                                    }

                                    // This transparent view reaches from the top to 2*INTERVAL
                                    // past the last answer, which extends the scroll content below
                                    // it.
                                    MyView myView = new MyView(Controller);
                                    myView.SetFrame(0, 0, Common.ScreenWidth, position + 2 * CommonConst.INTERVAL);
                                    myView.ClearBackgroundColor();
                                    ScrollView.AddSubview(myView);
                                }
                            });
                });
            }
        }

        /// <summary>
        /// Adds one answer row whose top is INTERVAL/2 below oldPosition, and returns the next free
        /// y (the row's reported position plus INTERVAL). For example, if oldPosition were 500 and
        /// INTERVAL 40, the row would start at 520.
        /// </summary>
        private float addItemForAns(FeedbackAnsEntity entity,float oldPosition)
        {
            MyView myView = new MyView(Controller);
            myView.ClearBackgroundColor();
         
            // A fixed placeholder image 2*INTERVAL square at the row's left. The name, time and
            // bubble all start at x 3*INTERVAL, to its right.
            MyImageView imageView = new MyImageView(Controller);
            imageView.SetFrame(CommonConst.INTERVAL/2, CommonConst.INTERVAL / 2, CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2);
            imageView.SetImageFromFile(Resource.Drawable.no_image);
            myView.AddSubview(imageView);

            MyLabel labelUname = new MyLabel(Controller, entity.userId);
            labelUname.SetBackgroundColor(Android.Graphics.Color.White);
            labelUname.SetFrame(CommonConst.INTERVAL * 3, CommonConst.INTERVAL / 2, View.LayoutParameters.Width - CommonConst.INTERVAL * 4, CommonConst.INTERVAL );
            labelUname.SetTextAlignment(GravityFlags.Left | GravityFlags.CenterVertical);
            labelUname.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
            myView.AddSubview(labelUname);

            MyLabel labelTime = new MyLabel(Controller, entity.updateDt);
            labelTime.SetBackgroundColor(Android.Graphics.Color.White);
            // The time label is stacked directly under the user label by adding that label's
            // height to its y.
            labelTime.SetFrame(CommonConst.INTERVAL * 3, CommonConst.INTERVAL / 2 + labelUname.LayoutParameters.Height, View.LayoutParameters.Width - CommonConst.INTERVAL * 4, CommonConst.INTERVAL);
            labelTime.SetTextAlignment(GravityFlags.Left);
            labelTime.SetTextFontSize(CommonConst.INTERVAL * 14 / 20);
            myView.AddSubview(labelTime);

            MyView nrView = new MyView(Controller);
            nrView.SetBorderInfo(CommonConst.INTERVAL / 20, Android.Graphics.Color.Gray, CommonConst.INTERVAL * 5 / 20);

            MyLabel labelContent = new MyLabel(Controller, entity.content);
            labelContent.SetMultiLines();
            labelContent.SetTextFontSize(CommonConst.INTERVAL * 14 / 20);
            labelContent.SetTextColor(Android.Graphics.Color.DarkGray);
            // The bubble is the View width minus 4*INTERVAL wide, and the text starts INTERVAL/2
            // inside it. A text width of the View width minus 4.5*INTERVAL therefore ends flush
            // with the bubble's right edge.
            labelContent.SetRectForAutoHeight(CommonConst.INTERVAL / 2, CommonConst.INTERVAL / 2, View.LayoutParameters.Width - CommonConst.INTERVAL * 9 / 2);
            nrView.AddSubview(labelContent);

            MyLabel labelUpload = new MyLabel(Controller, nrView);
            labelUpload.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL / 2 + labelContent.GetRectPosition(), View.LayoutParameters.Width - CommonConst.INTERVAL * 6, CommonConst.INTERVAL);
            labelUpload.AddLeftImageForLabel(Resource.Drawable.labelImage_time, CommonFunction.ConvertDp2Px(Controller,5), CommonFunction.ConvertDp2Px(Controller,12), entity.updateDt);
            labelUpload.SetTextFontSize(CommonConst.INTERVAL * 12 / 20);
            labelUpload.SetTextColor(Color.Gray);
            nrView.AddSubview(labelUpload);

            // The bubble's height is only known once its last label is placed: it ends INTERVAL/2
            // below the time label inside it.
            nrView.SetFrame(CommonConst.INTERVAL * 3, labelTime.GetRectPosition() + CommonConst.INTERVAL / 2, View.LayoutParameters.Width - 4 * CommonConst.INTERVAL, labelUpload.GetRectPosition() + CommonConst.INTERVAL / 2);
            myView.AddSubview(nrView);

            // The row's height is taken from the bubble's reported position, because the bubble is
            // its lowest child.
            myView.SetFrame(0, (int)(CommonConst.INTERVAL / 2 + oldPosition), View.LayoutParameters.Width, nrView.GetRectPosition());
            ScrollView.AddSubview(myView);
            oldPosition = myView.GetRectPosition() + CommonConst.INTERVAL;
            return oldPosition;

        }

        private void feedbackAnsBtn_Click(Object sender, EventArgs e)
        {
            // Posting requires login. Otherwise a warning is shown and no dialog is opened.
            if (!Common.IsLogin)
            {
                MessageBox.Show(Controller, LANG.getString("LANG_MSG_WARNING"), LANG.getString("LANG_MSG_NOT_LOGIN"), "OK");
                return;
            }

            // A black overlay at alpha 125 of 255 covers all of View and holds the answer dialog.
            // Removing it from View closes everything at once.
            MyView coverView = new MyView(Controller);
            coverView.SetFrame(0, 0, View.LayoutParameters.Width, View.LayoutParameters.Height);
            coverView.SetBackgroundColor(Android.Graphics.Color.Argb(125, 0, 0, 0));
            View.AddSubview(coverView);

            MyView answerView = new MyView(Controller);
            // The dialog is square: both sides are the View width minus 2*INTERVAL.
            answerView.SetFrame(CommonConst.INTERVAL, 2 * CommonConst.INTERVAL,
                View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL);


            MyButton closeNotice = new MyButton(Controller);
            closeNotice.SetBackgroundImage(Resource.Drawable.close_dialog);
            closeNotice.SetFrame(answerView.LayoutParameters.Width - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL, CommonConst.INTERVAL, CommonConst.INTERVAL);
            // Closing clears the dialog and the overlay, then detaches the overlay from View.
            closeNotice.Click += (object sender1, EventArgs e1) =>
            {
                answerView.RemoveAllViews();
                coverView.RemoveAllViews();
                View.RemoveView(coverView);
            };
            answerView.AddSubview(closeNotice);
            answerView.SetBorderInfo(CommonConst.INTERVAL / 20f, Android.Graphics.Color.Gray, CommonConst.INTERVAL*10 / 20);

            MyLabel labelTitle = new MyLabel(Controller,FbEntity.title);
            labelTitle.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, answerView.LayoutParameters.Width - 4 * CommonConst.INTERVAL, CommonConst.INTERVAL);
            labelTitle.SetNeedsResize(true);
            answerView.AddSubview(labelTitle);

            MyTextField ansField = new MyTextField(Controller);
            ansField.SetFrame(CommonConst.INTERVAL, labelTitle.GetRectPosition() + CommonConst.INTERVAL, answerView.LayoutParameters.Width - 2 * CommonConst.INTERVAL, answerView.LayoutParameters.Width / 2);
            ansField.SetBorderInfo(CommonConst.INTERVAL / 20f, Android.Graphics.Color.Gray, 0);
            ansField.SetTextAlignment(GravityFlags.Top | GravityFlags.Left);
            ansField.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
            answerView.AddSubview(ansField);

            MyButton ansFeedbackBtn = new MyButton(Controller);
            ansFeedbackBtn.SetTitle(LANG.getString("LANG_SETINFO_BTN_ANSFEEDBACK"));
            ansFeedbackBtn.SetTitleColor(Android.Graphics.Color.White);
            ansFeedbackBtn.SetBackgroundColor(Android.Graphics.Color.Red);
            ansFeedbackBtn.SetBorderInfo(2 * CommonConst.INTERVAL / 20, Android.Graphics.Color.Red, 5 * CommonConst.INTERVAL / 20);
            ansFeedbackBtn.SetFrame(CommonConst.INTERVAL, ansField.GetRectPosition() + CommonConst.INTERVAL, answerView.LayoutParameters.Width - 2 *CommonConst.INTERVAL, CommonConst.INTERVAL*2);
            ansFeedbackBtn.Click += (object sender1, EventArgs e1) =>
            {
                // Editing is ended before the text is read. Input that is empty after trimming
                // only shows a warning.
                ansField.EndEditing(true);

                if (String.IsNullOrEmpty(ansField.Text.Trim()))
                {
                    MessageBox.Show(Controller, LANG.getString("LANG_MSG_WARNING"), LANG.getString("LANG_SETINFO_CONTENT_ANSWER"), "OK");
                }
                else
                {
                    // The text is read on the UI thread before Task.Run, so the background work
                    // never touches the text field.
                    string ansContent = ansField.Text.Trim();
                    var indicatorView = new MyActivityIndicatorView(Controller,answerView);
                    Task.Run(() =>
                    {
                        WebSetService.setFeedbackAnsInfo(Controller, getAnsEntity(ansContent));
                            Controller.RunOnUiThread(() =>
                                {
                                    indicatorView.StopAnimating();
                                    // After the web call the dialog is torn down and the answer
                                    // count is raised by one. uiConfig then refetches and redraws
                                    // the list with the new answer included.
                                    Controller.BackToInfo = "feedback";
                                    answerView.RemoveAllViews();
                                    coverView.RemoveAllViews();
                                    View.RemoveView(coverView);
                                    FbEntity.ansCount += 1;
                                    uiConfig();
                                });
                    });
                }

            };
            answerView.AddSubview(ansFeedbackBtn);
            coverView.AddSubview(answerView);
        }

        /// <summary>
        /// Builds the answer to post: the current feedback's number, the trimmed text and the
        /// logged-in user's id, with ansKbn fixed to "0".
        /// </summary>
        private FeedbackAnsEntity getAnsEntity(string text)
        {
            FeedbackAnsEntity entity = new FeedbackAnsEntity();
            entity.feedbackNo = FbEntity.feedbackNo;
            entity.content = text;
            entity.userId = Common.UserInfoApp.userId;
            entity.ansKbn = "0";
            return entity;
        }
    }

    /// <summary>
    /// Form for writing new feedback. Its fields are added straight to View, not to the scroll
    /// view.
    /// </summary>
    public class ShowSetInfoForWriteFeedback : BaseShowSetInfo
    {
        public ShowSetInfoForWriteFeedback(RelativeLayout view, BaseController controller)
            : base(view, controller, LANG.getString("LANG_SETINFO_TITLE_FEEDBACK"))
        {
            uiConfig(); 
        }

        public void uiConfig()
        {
            // Rows sit at fixed offsets: the title caption at INTERVAL, the title field at
            // 2*INTERVAL, the content caption at 4*INTERVAL and the content box at 5*INTERVAL. The
            // content box is half the View width minus INTERVAL tall.
            MyLabel feedbackTitle = new MyLabel(Controller, LANG.getString("LANG_SETINFO_TTL_FEEDBACK"));
            feedbackTitle.SetFrame(CommonConst.INTERVAL,CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL);
            feedbackTitle.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
            View.AddSubview(feedbackTitle);

            MyTextField txtfTitle = new MyTextField(Controller);
            txtfTitle.SetFrame(CommonConst.INTERVAL, 2 * CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, 1 * CommonConst.INTERVAL);
            txtfTitle.SetBorderInfo(CommonConst.INTERVAL / 20, Android.Graphics.Color.Gray, CommonConst.INTERVAL * 2 / 20);
            txtfTitle.SetPadding(CommonConst.INTERVAL * 6 / 20);
            txtfTitle.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
            View.AddSubview(txtfTitle);

            MyLabel feedbackContent = new MyLabel(Controller, LANG.getString("LANG_SETINFO_CONTENT_FEEDBACK"));
            feedbackContent.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
            feedbackContent.SetFrame(CommonConst.INTERVAL, 4 * CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL);
            View.AddSubview(feedbackContent);

            MyTextView txtvContent = new MyTextView(Controller);
            txtvContent.SetFrame(CommonConst.INTERVAL, 5 * CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, View.LayoutParameters.Width / 2 - CommonConst.INTERVAL);
            txtvContent.SetBorderInfo(CommonConst.INTERVAL / 20, Android.Graphics.Color.Gray, CommonConst.INTERVAL * 5 / 20);
            txtvContent.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
            txtvContent.SetTextAlignment(GravityFlags.Top | GravityFlags.Left);
            View.AddSubview(txtvContent);

            MyButton feedbackBtn = new MyButton(Controller);
            feedbackBtn.SetTitle(LANG.getString("LANG_SETINFO_BTN_FEEDBACK"));
            feedbackBtn.SetTitleColor(Android.Graphics.Color.White);
            feedbackBtn.SetBackgroundColor(Android.Graphics.Color.Red);
            feedbackBtn.SetBorderInfo(2 * CommonConst.INTERVAL / 20, Android.Graphics.Color.Red, 5 * CommonConst.INTERVAL / 20);
            // The button is placed INTERVAL below the content box and matches its width.
            feedbackBtn.SetFrame(CommonConst.INTERVAL, txtvContent.GetRectPosition() + CommonConst.INTERVAL, txtvContent.LayoutParameters.Width, CommonConst.INTERVAL * 2);
            View.AddSubview(feedbackBtn);
            feedbackBtn.Click += (object sender, EventArgs e) =>
            {
                txtfTitle.EndEditing(true);
                txtvContent.EndEditing(true);
                // Both the title and the content must be non-empty after trimming. Otherwise a
                // warning is shown and nothing is sent.
                if (String.IsNullOrEmpty(txtfTitle.Text.Trim()) || String.IsNullOrEmpty(txtvContent.Text.Trim()))
                {
                    MessageBox.Show(Controller, LANG.getString("LANG_MSG_WARNING"), LANG.getString("LANG_MSG_NOTINPUT"), "OK");
                }
                else
                {
                    string title = txtfTitle.Text.Trim();
                    string content = txtvContent.Text.Trim();
                    var indicatorView = new MyActivityIndicatorView(Controller,View);
                    Task.Run(() =>
                    {
                        // After the web call, BackToInfo is set to "feedback" before the segue to
                        // "to_set_detail". PrepareForSegue then adds ScreenMode and ObjectData to
                        // that intent.
                        WebSetService.setFeedbackInfo(Controller, getFeedbackEntity(title, content));
                        Controller.RunOnUiThread(() =>
                            {
                                indicatorView.StopAnimating();
                                Controller.BackToInfo = "feedback";
                                Controller.PerformSegue("to_set_detail", Controller);
                            });
                    });
                }

            };

        }

        /// <summary>
        /// Fills a FeedbackEntity from the form and the app state, with feedbackNo set to 0 and the
        /// language taken from Common.Lang.
        /// </summary>
        private FeedbackEntity getFeedbackEntity(string title, string content)
        {
            FeedbackEntity entity = new FeedbackEntity();
            entity.feedbackNo = 0;
            entity.lang = Common.Lang;
            entity.userId = Common.UserInfoApp.userId;
            // openKbn is "0" when Common.IsFeedbackOpen is true and "1" otherwise.
            entity.openKbn = Common.IsFeedbackOpen ?"0":"1";
            entity.title = title;
            entity.content = content;
            return entity;
        }
    }

}
