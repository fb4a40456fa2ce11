/*
 * Builds and runs the detail screen for one entry of a book, chosen by the controller's YqrCode.
 * The constructor reads the list of entries passed in the controller's object data and sets the
 * previous/next buttons. uiConfig lays out the header, the play/download bar and the hidden audio
 * bar. initForWebService then fetches master and detail data on background tasks and fills those
 * views on the UI thread. Audio runs through an AudioPlayControl created on demand; its start,
 * time and finish callbacks update the bar and, depending on the loop mode, rebuild the page for
 * another entry. Downloads use one WebClient at a time, writing to a temporary file that is
 * renamed on success.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using System.Threading.Tasks;
using System.Net;
using Android.Views;
using Android.Widget;
using FileSystem;
using CommonTool;
using Newtonsoft.Json;
using System.IO;
using System.ComponentModel;

namespace LorlaLix
{
    public class ShowDetailForBook : BaseShowDetail
    {
        #region ファイルdownload
        /// <summary>
        /// Non-null only while a download is running. GetBtnDownLoad_TouchUpInside uses it to
        /// choose between starting and cancelling, and the completion handler disposes it and sets
        /// it back to null.
        /// </summary>
        private WebClient downloadClient;
        /// <summary>
        /// Hidden until detail data with an audio URL arrives. Its image switches between the audio
        /// and pause icons to show the playback state.
        /// </summary>
        private MyButton BtnAudioPlay;
        /// <summary>
        /// Shown only when the detail data has a video URL. It only navigates to another screen and
        /// does not play anything here.
        /// </summary>
        private MyButton BtnVideoPlay;
        /// <summary>
        /// Its image shows the download state: plain, three animated frames while downloading, or
        /// complete when the local file exists.
        /// </summary>
        private MyButton BtnDownLoad;
        /// <summary>
        /// Shows the download percentage while a download runs and is cleared when it finishes.
        /// </summary>
        private MyLabel DownloadProcess;
        /// <summary>
        /// Created only by InitAudio when null, and set back to null by CloseAudio and
        /// PageCloseAudio. Callbacks that run later check it for null because the page may have
        /// dropped it in the meantime.
        /// </summary>
        private AudioPlayControl audioPlay;
        #endregion
        //詳細情報UI
        #region 書を見る画面登録
        private List<BookRirekiEntity> BookListInfo { get; set; }//読んでいる本のリスト
        /// <summary>
        /// Sized to a quarter of the view height in uiConfig. Title, picture, loop controls and
        /// later the genre, favourite, buy and homework items are placed inside it.
        /// </summary>
        private MyView HeadView { get; set; }//詳細情報欄
        private MyImageView BookPic { get; set; }//本の画像
        private MyLabel BookTitle { get; set; }//刊行物名
        private MyLabel BookDetail { get; set; }//刊行物説明文
        /// <summary>
        /// Holds the audio, video and download buttons and the download progress label.
        /// </summary>
        private MyView PlayControlView { get; set; }//音声や動画、ダウンロードのコントロールバー
        /// <summary>
        /// AudioTimeUpdateCallback relies on its children being added in this order: current-time
        /// label, total-time label, slider.
        /// </summary>
        private MyView AudioControlView { get; set; }//音声のコントロールバー
        #endregion
        #region 音声・動画URL
        /// <summary>
        /// Filled from the detail info. When both URLs are set, audio is preferred over video for
        /// the download and local-file paths.
        /// </summary>
        private string AudioURL { get; set; }//音声のURL
        public string VideoURL { get; set; }//動画のURL
        #endregion
        #region 繰返し再生登録
        /// <summary>
        /// When this equals NONE, SetLoopTypeForIcon loads the stored value. toLoopType_Click
        /// cycles it and saves each change.
        /// </summary>
        private LoopType LoopTypeNew { get; set; }
        private MyLabel LoopTypeInfo { get; set; }
        private MyLabel LoopTypeLbl { get; set; }
        #endregion

        /// <summary>
        /// A new indicator is created on each StartAudio. AudioStartedCallback or
        /// AudioFinishCallback stops it.
        /// </summary>
        private MyActivityIndicatorView indicatorAudio { get; set; }

        #region 詳細情報
        /// <summary>
        /// 詳細情報
        /// </summary>
        /// <param name="view"></param>
        /// <param name="controller"></param>
        public ShowDetailForBook(RelativeLayout view, BaseController controller,bool isLoop) : base(view, controller, LANG.getString("LANG_TITLE_DETAILINFO"))
        {
            // Without object data, the list stays null and the previous/next buttons keep whatever
            // state the base class gave them.
            if(Controller.ObjectData != null)
            {
                // Any failure here is swallowed so the screen still builds. This includes bad
                // JSON, or an empty list where index 0 does not exist. BookListInfo may then be
                // null or empty.
                try
                {
                    // The object data's string form is read as a JSON array of BookRirekiEntity.
                    BookListInfo = JsonConvert.DeserializeObject<List<BookRirekiEntity>>(Controller.ObjectData.ToString());
                    // Previous is disabled when the current entry is first in the list. Example:
                    // list A, B, C with current A gives previous off and next on; current C gives
                    // previous on and next off.
                    if (BookListInfo[0].yqrCd == controller.YqrCode)
                    {
                        SetEnableForPrev(false);
                    }
                    else
                    {
                        SetEnableForPrev(true);
                    }
                    // Same check against the last entry, for the next button.
                    if (BookListInfo[BookListInfo.Count - 1].yqrCd == controller.YqrCode)
                    {
                        SetEnableForNext(false);
                    }
                    else
                    {
                        SetEnableForNext(true);
                    }
                }
                catch
                {
                    //何もしない
                }
            }

            //次ページに移動
            if (NextBtn != null) { NextBtn.Click += new EventHandler(btnNext_Click); }

            //前ページに移動
            if (PrevBtn != null) { PrevBtn.Click += new EventHandler(btnPrev_Click); }

            //UI
            uiConfig();

            //WebServiceからデータ取得
            initForWebService(controller.YqrCode, isLoop);
        }

        /// <summary>
        /// 前の本の詳細を見る
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnPrev_Click(object sender, EventArgs e)
        {
            // Linear search for the current code. The entry before it becomes the new current one.
            for (int i = 0; i < BookListInfo.Count; i++)
            {
                if (BookListInfo[i].yqrCd == Controller.YqrCode)
                {
                    // The controller's code must change before ReViewPage, because the rebuilt
                    // page reads Controller.YqrCode to load its data.
                    Controller.YqrCode = BookListInfo[i - 1].yqrCd;
                    // Clears the scroll content so the rebuilt page starts from an empty list of
                    // subviews.
                    ScrollView.RemoveAllViews();

                    //詳細情報を取得
                    MyView view = (MyView)PrevBtn.Parent;
                    // Both navigation buttons are taken off their parent before the page is
                    // rebuilt.
                    view.RemoveView(PrevBtn);
                    view.RemoveView(NextBtn);
                    // Closes and drops the audio player so playback of this entry does not
                    // continue after the page changes.
                    PageCloseAudio();
                    ((ShowDetailViewController)Controller).ReViewPage(false);
                    // Stops after the first match. A duplicate code further down the list is never
                    // reached.
                    return;
                }
            }
        }

        /// <summary>
        /// 次の本の詳細を見る
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnNext_Click(object sender, EventArgs e)
        {
            // Mirror of btnPrev_Click: finds the current code and moves to the entry after it.
            for (int i = 0; i < BookListInfo.Count; i++)
            {
                if (BookListInfo[i].yqrCd == Controller.YqrCode)
                {
                    // The following entry becomes current before the page is cleared and rebuilt.
                    Controller.YqrCode = BookListInfo[i + 1].yqrCd;
                    // Empties the scroll content before the rebuild, as in btnPrev_Click.
                    ScrollView.RemoveAllViews();

                    //詳細情報を取得
                    MyView view = (MyView)PrevBtn.Parent;
                    // The navigation buttons are removed here as well, in the same order as for
                    // previous.
                    view.RemoveView(PrevBtn);
                    view.RemoveView(NextBtn);
                    // Audio is closed before ReViewPage so the new page starts without a player.
                    PageCloseAudio();
                    ((ShowDetailViewController)Controller).ReViewPage(false);
                    // Return after the first match, as in btnPrev_Click.
                    return;
                }
            }
        }

        /// <summary>
        /// UIの共通設計
        /// </summary>
        public void uiConfig()
        {
            //コントロールの初期化
            ScrollView.SetFrame(0, 0, Common.ScreenWidth, View.LayoutParameters.Height - Common.StatusBarHeight);

            //刊行物情報欄
            HeadView = new MyView(Controller);
            // The header is a quarter of the view height, inset by INTERVAL on each side. Example:
            // a view 1600 high gives a header 400 high.
            HeadView.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, Common.ScreenWidth - 2 * CommonConst.INTERVAL, View.LayoutParameters.Height / 4);
            HeadView.ClearBackgroundColor();
            // AddLinearSubview stacks the header first, then PlayControlView, then
            // AudioControlView, then the detail items from ShowDetailInfoAsync.
            ScrollView.AddLinearSubview(HeadView);

            //画像
            BookPic = new MyImageView(Controller);
            // The picture's width is four fifths of the header height, a 4:5 box. Example: a
            // header 400 high gives a 320 by 400 picture.
            BookPic.SetFrame(0, 0, HeadView.LayoutParameters.Height * 4 / 5, HeadView.LayoutParameters.Height);
            // A bundled placeholder is shown until a picture URL is loaded in initForWebService.
            BookPic.SetImageFromFile(Resource.Drawable.img_display, ImageView.ScaleType.FitXy);
            HeadView.AddSubview(BookPic);

            //タイトル
            BookTitle = new MyLabel(Controller);
            // Font sizes throughout are fractions of INTERVAL. Here 15/20 of it, so an INTERVAL of
            // 40 gives 30.
            BookTitle.SetTextFontSizeBold(CommonConst.INTERVAL*15/20);
            BookTitle.SetTextColor(Color.DarkGray);
            // The title starts one INTERVAL to the right of the picture and takes the rest of the
            // header width.
            BookTitle.SetFrame(BookPic.LayoutParameters.Width + CommonConst.INTERVAL, CommonConst.INTERVAL, HeadView.LayoutParameters.Width - (BookPic.LayoutParameters.Width + CommonConst.INTERVAL), CommonConst.INTERVAL);
            HeadView.AddSubview(BookTitle);

            //説明文
            BookDetail = new MyLabel(Controller);
            // The description starts two intervals down. Its height is the header height minus
            // three intervals, so it ends one INTERVAL above the header bottom, where the loop row
            // sits.
            BookDetail.SetFrame(BookTitle.Left, 2 * CommonConst.INTERVAL, BookTitle.LayoutParameters.Width, HeadView.LayoutParameters.Height - 3 * CommonConst.INTERVAL);
            BookDetail.ClearBackgroundColor();
            BookDetail.SetTextFontSize(CommonConst.INTERVAL * 14/20);
            BookDetail.SetTextAlignment(GravityFlags.Top);
            BookDetail.SetSingleLine(false);
            // Up to five lines of description text are shown.
            BookDetail.SetLines(5);
            BookDetail.SetTextColor(Color.Gray);
            HeadView.AddSubview(BookDetail);
            
            //繰返しタイプ応域
            LoopTypeLbl = new MyLabel(Controller);
            // The loop-mode caption sits on the header's bottom row. Its width stops 3.5 intervals
            // short of the title width, which leaves room for the icon on the right.
            LoopTypeLbl.SetFrame(BookTitle.Left, HeadView.LayoutParameters.Height - 1 * CommonConst.INTERVAL, (float)(BookTitle.LayoutParameters.Width - 3.5 * CommonConst.INTERVAL), 1 * CommonConst.INTERVAL);
            LoopTypeLbl.SetTextFontSizeBold(CommonConst.INTERVAL * 15 / 20);
            // Right-aligned so the caption text ends next to the loop icon.
            LoopTypeLbl.SetTextAlignment(GravityFlags.Right|GravityFlags.Center);
            LoopTypeLbl.SetTextColor(Color.DarkGray);
            HeadView.AddSubview(LoopTypeLbl);

            //LoopTypeアイコイ(透明)
            MyButton btnLoopType = new MyButton(Controller);
            btnLoopType.SetFrame(HeadView.LayoutParameters.Width - 3 * CommonConst.INTERVAL, (float)(HeadView.GetRectHeight()-1.2*CommonConst.INTERVAL), (float)(2.5 * CommonConst.INTERVAL), (float)(1.2 * CommonConst.INTERVAL));
            btnLoopType.ClearBackgroundColor();

            //LoopTypeアイコイ
            MyLabel lblLoopType = new MyLabel(Controller);
            // Same frame as the transparent button; this label only draws the background image.
            lblLoopType.SetFrame(HeadView.LayoutParameters.Width - 3 * CommonConst.INTERVAL, (float)(HeadView.GetRectHeight() - 1.2 * CommonConst.INTERVAL), (float)(2.5 * CommonConst.INTERVAL), (float)(1.2 * CommonConst.INTERVAL));
            lblLoopType.SetBackgroundResource(Resource.Drawable.radio);
            HeadView.AddSubview(lblLoopType);

            //LoopTypeアイコイ
            LoopTypeInfo = new MyLabel(Controller);
            // A circle one INTERVAL square, 1.5 intervals from the right edge, showing the short
            // text of the current loop mode.
            LoopTypeInfo.SetFrame((float)(HeadView.LayoutParameters.Width - 1.5*CommonConst.INTERVAL), HeadView.GetRectHeight() - 1 * CommonConst.INTERVAL, CommonConst.INTERVAL, CommonConst.INTERVAL);
            LoopTypeInfo.SetBackgroundColor(Color.DarkGray);
            LoopTypeInfo.CreateCircle(CommonConst.INTERVAL, CommonConst.INTERVAL);
            LoopTypeInfo.SetTextColor(Color.White);
            LoopTypeInfo.SetTextAlignment(GravityFlags.Center);
            LoopTypeInfo.SetTextFontSize(CommonConst.INTERVAL * 14 / 20);
            HeadView.AddSubview(LoopTypeInfo);

            // Each tap cycles the loop mode and saves it, see toLoopType_Click.
            btnLoopType.Click += new EventHandler(toLoopType_Click);
            HeadView.AddSubview(btnLoopType);

            //繰返しタイプ表示
            SetLoopTypeForIcon();

            //動画、音声プレイと購入、ダウンロードコントロール画面
            PlayControlView = new MyView(Controller);
            // The control bar is three intervals tall, and its buttons are two intervals square,
            // one INTERVAL from the top.
            PlayControlView.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL * 3);
            PlayControlView.ClearBackgroundColor();
            ScrollView.AddLinearSubview(PlayControlView);

            //音声ボタン
            BtnAudioPlay = new MyButton(Controller);
            // The audio button sits at the left edge of the bar.
            BtnAudioPlay.SetFrame(0, CommonConst.INTERVAL, CommonConst.INTERVAL*2, CommonConst.INTERVAL * 2);
            BtnAudioPlay.ClearBackgroundColor();
            BtnAudioPlay.SetBackgroundImage(Resource.Drawable.icon_audio);
            BtnAudioPlay.Click += GetAudioBtnPlayDown;
            // All three buttons start hidden; initForWebService shows them according to the URLs
            // in the detail data.
            BtnAudioPlay.SetHidden(true);
            PlayControlView.AddSubview(BtnAudioPlay);

            //動画ボタンUI
            BtnVideoPlay = new MyButton(Controller);
            // Placed so the button's centre is the bar's centre: half the width minus INTERVAL,
            // with a width of two intervals.
            BtnVideoPlay.SetFrame(PlayControlView.LayoutParameters.Width/2 - CommonConst.INTERVAL, CommonConst.INTERVAL, CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2);
            BtnVideoPlay.ClearBackgroundColor();
            BtnVideoPlay.SetBackgroundImage(Resource.Drawable.video);
            BtnVideoPlay.Click += GetBtnVideoPlay_TouchUpInside;
            BtnVideoPlay.SetHidden(true);
            PlayControlView.AddSubview(BtnVideoPlay);

            //ダウンロードボタン
            BtnDownLoad = new MyButton(Controller);
            // Placed 3.5 intervals from the right edge, which leaves room for the progress label
            // beside it.
            BtnDownLoad.SetFrame(PlayControlView.LayoutParameters.Width- CommonConst.INTERVAL * 70 / 20, CommonConst.INTERVAL, CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2);
            BtnDownLoad.ClearBackgroundColor();
            BtnDownLoad.SetBackgroundImage(Resource.Drawable.icon_download);
            BtnDownLoad.Click += GetBtnDownLoad_TouchUpInside;
            BtnDownLoad.SetHidden(true);
            PlayControlView.AddSubview(BtnDownLoad);

            //ダウンロードタイム
            DownloadProcess = new MyLabel(Controller);
            // The progress label is 1.5 intervals wide at the bar's right edge, with its text at
            // the bottom left.
            DownloadProcess.SetFrame(PlayControlView.LayoutParameters.Width - CommonConst.INTERVAL * 30 / 20, 2*CommonConst.INTERVAL, CommonConst.INTERVAL * 30 / 20, CommonConst.INTERVAL);
            DownloadProcess.ClearBackgroundColor();
            DownloadProcess.SetTextAlignment(GravityFlags.Bottom|GravityFlags.Left);
            DownloadProcess.SetTextFontSize(CommonConst.INTERVAL * 10 / 20);
            PlayControlView.AddSubview(DownloadProcess);

            //音声のコントロールバー
            AudioControlView = new MyView(Controller);
            // A thin bar 1.5 intervals tall, hidden until ShowAudioControlBar(true) is called.
            AudioControlView.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, PlayControlView.LayoutParameters.Width, (float)(1.5 * CommonConst.INTERVAL));
            AudioControlView.ClearBackgroundColor();
            AudioControlView.SetHidden(true);
            ScrollView.AddLinearSubview(AudioControlView);

            // The slider sits between two time labels, each two intervals wide.
            MySlider audioSlider = new MySlider(Controller);
            audioSlider.SetFrame(CommonConst.INTERVAL * 2, 0, AudioControlView.LayoutParameters.Width - CommonConst.INTERVAL * 4, AudioControlView.LayoutParameters.Height);
            // A range of 0 to 1000 lets the position be shown in thousandths of the track.
            // AudioTimeUpdateCallback scales to the same range.
            audioSlider.SetMinMaxValue(0, 1000);
            audioSlider.SetTrackColorAndThumbImg(Color.Brown, Color.Gray);
            audioSlider.ClearBackgroundColor();

            // The first MyLabel child, which AudioTimeUpdateCallback fills with the elapsed time.
            MyLabel lblBefore = new MyLabel(Controller);
            lblBefore.SetFrame(0, 0, CommonConst.INTERVAL * 2, AudioControlView.LayoutParameters.Height);
            lblBefore.SetTextAlignment(GravityFlags.Right | GravityFlags.Center);
            lblBefore.SetTextFontSize(CommonConst.INTERVAL * 11 / 20);
            AudioControlView.AddSubview(lblBefore);

            // The second MyLabel child, which receives the total time.
            MyLabel lblAfter = new MyLabel(Controller);
            lblAfter.SetFrame(AudioControlView.LayoutParameters.Width - CommonConst.INTERVAL * 2, 0, CommonConst.INTERVAL * 2, AudioControlView.LayoutParameters.Height);
            lblAfter.SetTextAlignment(GravityFlags.Left | GravityFlags.Center);
            lblAfter.SetTextFontSize(CommonConst.INTERVAL * 11 / 20);
            AudioControlView.AddSubview(lblAfter);

            // ProgressChanged also fires when the callback moves the slider in code. The FromUser
            // check keeps only drags by the user, so those updates do not feed back as seeks.
            audioSlider.ProgressChanged += delegate (object s, SeekBar.ProgressChangedEventArgs e)
            {
                if(e.FromUser)
                {
                    // Passes the 0..1000 slider value to the player.
                    audioPlay.ChangeTimeByUser(e.Progress);
                }
            };
            // Added after both labels, matching the child order AudioTimeUpdateCallback expects.
            AudioControlView.AddSubview(audioSlider);
        }
        #endregion
        
        #region ループさせるかどうかの設定

        /// <summary>
        /// ループさせるかどうかの設定
        /// </summary>
        private void toLoopType_Click(object sender, EventArgs e)
        {
            MyButton btn = (MyButton)sender;
            // Cycles ALL → SECTION → SINGLE → ONE → ALL. Any other value, including NONE, goes to
            // SECTION.
            switch(LoopTypeNew)
            {
                case LoopType.ALL:
                    LoopTypeNew = LoopType.SECTION;
                    break;
                case LoopType.SECTION:
                    LoopTypeNew = LoopType.SINGLE;
                    break;
                case LoopType.SINGLE:
                    LoopTypeNew = LoopType.ONE;
                    break;
                case LoopType.ONE:
                    LoopTypeNew = LoopType.ALL;
                    break;
                default:
                    LoopTypeNew = LoopType.SECTION;
                    break;
            }
            // The new mode is saved at once under the user JSON path, so later pages read it back
            // through SetLoopTypeForIcon.
            FileSystemForUserInfo.WriteJsonForLoopType(CommonFileNameConst.JSON_PATH_USER, (int)LoopTypeNew);
            // Refreshes the circle text and the caption for the new mode.
            SetLoopTypeForIcon();
        }

        /// <summary>
        /// ループさせるかどうかアイコンを設定
        /// </summary>
        private void SetLoopTypeForIcon()
        {
            // On the first call the mode is still NONE, so the value saved in the user JSON is
            // loaded.
            if(LoopTypeNew == LoopType.NONE)
            {
                LoopTypeNew = (LoopType)FileSystemForUserInfo.ReadJsonForLoopType(CommonFileNameConst.JSON_PATH_USER);
            }
            // If nothing usable was saved, SECTION becomes the default and is written back, so
            // later reads find a value.
            if (LoopTypeNew == LoopType.NONE)
            {
                LoopTypeNew = LoopType.SECTION;
                FileSystemForUserInfo.WriteJsonForLoopType(CommonFileNameConst.JSON_PATH_USER, (int)LoopTypeNew);
            }
            // By this point the mode is no longer NONE. Each of the four modes sets both the
            // circle text and the longer caption from the language table.
            switch (LoopTypeNew)
            {
                case LoopType.ALL:
                    LoopTypeInfo.SetText(LANG.getString("LANG_DETAIL_BTN_LOOP_ALL"));
                    LoopTypeLbl.SetText(LANG.getString("LANG_DETAIL_TTL_LOOP_MODE_ALL"));
                    break;
                case LoopType.SECTION:
                    LoopTypeInfo.SetText(LANG.getString("LANG_DETAIL_BTN_LOOP_SECTION"));
                    LoopTypeLbl.SetText(LANG.getString("LANG_DETAIL_TTL_LOOP_MODE_SECTION"));
                    break;
                case LoopType.SINGLE:
                    LoopTypeInfo.SetText(LANG.getString("LANG_DETAIL_BTN_LOOP_SINGLE"));
                    LoopTypeLbl.SetText(LANG.getString("LANG_DETAIL_TTL_LOOP_MODE_SINGLE"));
                    break;
                case LoopType.ONE:
                    LoopTypeInfo.SetText(LANG.getString("LANG_DETAIL_BTN_LOOP_ONE"));
                    LoopTypeLbl.SetText(LANG.getString("LANG_DETAIL_TTL_LOOP_MODE_ONE"));
                    break;
            }
        }
        #endregion

        #region WebServiceからデータを取得
        /// <summary>
        /// GUI初期化メソッド
        /// </summary>
        public void initForWebService(string YqrCode,bool isLoop)
        {
            // The code is sliced by position: its first three characters are passed as the country
            // code, the next thirteen (indexes 3 to 15) as the book code. A code shorter than 16
            // characters throws here.
            string countryCd = YqrCode.Substring(0, 3);
            string bookCd = YqrCode.Substring(3, 13);
            // The indicator starts here. It is stopped either after the detail data arrives or
            // when the master data is missing.
            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);

            // Stays null when the entry did not come from the passed list. Later steps use that to
            // decide whether to write the book history and who fills the title.
            BookRirekiEntity bookRirekiEntity = null;//詳細情報　参照対象
            if (BookListInfo != null)
            {
                // The loop does not stop at a match, so with duplicate codes the last matching
                // entry is used.
                for (int i = 0; i < BookListInfo.Count; i++)
                {
                    if (YqrCode.Equals(BookListInfo[i].yqrCd))
                    {
                        bookRirekiEntity = BookListInfo[i];
                    }
                }
            }

            // All web calls run off the UI thread. Every change to the views is sent back through
            // Controller.RunOnUiThread.
            Task.Run(() =>
            {
                //WebServiceからデータを取得
                BookMastInfoEntity mastInfo = WebMstService.getBookMastInfo(Controller, countryCd, bookCd);

                //refer情報ではない場合、記録追加
                if (bookRirekiEntity == null && mastInfo != null)
                {
                    // The book history file is per user. It is written only for entries not
                    // reached through the list and only when master data came back.
                    string FILE_NAME = CommonFileNameConst.JSON_PATH_BOOK_RIREKI + Common.UserId + ".json";
                    FileSystemForBookRireki.WriteJsonForRireki(FILE_NAME, Common.UserId, mastInfo);
                }

                //更新
                if (mastInfo != null)
                {
                    // From here the UI is extended with items that need master data: genre,
                    // favourite count, buy button and homework button.
                    Controller.RunOnUiThread(() =>
                    {
                        //刊行物ジャンル
                        MyLabel lblBookType = new MyLabel(Controller);
                        // A small genre badge with a red border at the top of the header, just
                        // right of the picture.
                        lblBookType.SetFrame(BookPic.LayoutParameters.Width + CommonConst.INTERVAL, CommonConst.INTERVAL / 8, (float)(CommonConst.INTERVAL * 1.3),(CommonConst.INTERVAL * 3)/ 4);
                        lblBookType.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Red, CommonConst.INTERVAL / 2);
                        lblBookType.SetText(mastInfo.bookType);
                        lblBookType.SetTextAlignment(GravityFlags.Center);
                        lblBookType.SetTextFontSize(CommonConst.INTERVAL * 2/5);
                        HeadView.AddSubview(lblBookType);

                        //Okiniiri数量
                        MyLabel lblOkiniiri = new MyLabel(Controller, HeadView);
                        // The favourite count, shown with a leading icon, next to the genre badge.
                        lblOkiniiri.SetFrame(BookPic.LayoutParameters.Width + 3* CommonConst.INTERVAL, CommonConst.INTERVAL / 8, Common.ScreenWidth - CommonConst.INTERVAL * 10 -4*CommonConst.INTERVAL, (CommonConst.INTERVAL * 3) / 4);
                        lblOkiniiri.AddLeftImageForLabel(Resource.Drawable.icon_okiniiri, CommonConst.INTERVAL / 10, CommonConst.INTERVAL * 3 / 5,mastInfo.saleKiniiriKount);
                        lblOkiniiri.SetTextFontSize(CommonConst.INTERVAL / 2);
                        lblOkiniiri.SetTextColor(Color.DarkGray);
                        HeadView.AddSubview(lblOkiniiri);

                        //Okiniiri登録ボタン
                        MyButton btn = new MyButton(Controller);
                        btn.ClearBackgroundColor();
                        // A transparent button laid over the favourite label. A tap asks the
                        // server to count up and shows the returned count on a background task.
                        btn.SetFrame(CommonConst.INTERVAL * 9, CommonConst.INTERVAL / 8, Common.ScreenWidth - CommonConst.INTERVAL * 10 - 4 * CommonConst.INTERVAL, (CommonConst.INTERVAL * 3) / 4);
                        btn.Click += delegate
                        {
                            Task.Run(() =>
                            {

                                // Uses mastInfo's country and book codes, not the values sliced
                                // from YqrCode.
                                string newCount = WebMstService.countupOkiniiri(Controller, mastInfo.countyCd, mastInfo.bookCd);
                                Controller.RunOnUiThread(() =>
                                {
                                    // Shows whatever string the service returned as the new count.
                                    lblOkiniiri.SetText(newCount);
                                });
                            });
                        };
                        HeadView.AddSubview(btn);

                        //刊行物購入ボタン
                        if (!string.IsNullOrEmpty(mastInfo.saleUrl_1) || !string.IsNullOrEmpty(mastInfo.saleUrl_2) || !string.IsNullOrEmpty(mastInfo.saleUrl_3))
                        {
                            // The buy button appears only when at least one of the three sale URLs
                            // is set. It carries mastInfo in objData so saleBook_Click can read
                            // the URLs.
                            var SaleBook = new MyButton(Controller, HeadView);
                            SaleBook.SetFrame(HeadView.LayoutParameters.Width - 3 * CommonConst.INTERVAL, 0, 3 * CommonConst.INTERVAL, CommonConst.INTERVAL);
                            SaleBook.ClearBackgroundColor();
                            SaleBook.objData = mastInfo;
                            SaleBook.Click += saleBook_Click;
                            HeadView.AddSubview(SaleBook);

                            // The red label with the buy text is drawn inside the transparent
                            // button.
                            MyLabel lblSaleBook = new MyLabel(Controller);
                            lblSaleBook.SetBackgroundResource(Resource.Drawable.box_red);
                            lblSaleBook.SetTextColor(Color.White);
                            lblSaleBook.SetPadding((int)CommonConst.INTERVAL * 3 / 4, 0, 0, 0);
                            lblSaleBook.SetText(LANG.getString("LANG_BOOK_SHOP_BUY"));
                            lblSaleBook.SetTextFontSizeBold(CommonConst.INTERVAL / 2);
                            lblSaleBook.SetTextAlignment(GravityFlags.Center);
                            lblSaleBook.SetFrame(0f, 0f, 3 * CommonConst.INTERVAL, CommonConst.INTERVAL);
                            SaleBook.AddSubview(lblSaleBook);
                        }

                        //履歴の情報を表示
                        if (bookRirekiEntity != null)
                        {
                            // Entries from the list show their stored name, title and picture at
                            // once. Otherwise these fields are filled after the detail info
                            // arrives.
                            BookTitle.Text = bookRirekiEntity.bookMei;
                            BookDetail.Text = bookRirekiEntity.title;

                            //本リストに表示するため
                            if (!string.IsNullOrEmpty(bookRirekiEntity.bookPic))
                            {
                                // The picture is loaded from its URI asynchronously into BookPic.
                                BaseService.ShowUriPictureAsync(bookRirekiEntity.bookPic, BookPic, CommonConst.LOAD_TYPE_UIIMG_FULL);
                            }
                        }

                        //ホームワークはあるかどうかチェック
                        Task.Run(() =>
                        {
                            // The homework check runs on its own background task. It does not wait
                            // for the detail data, so the button may appear before or after the
                            // text.
                            bool isHasHomeWork = WebHwkService.getIsHaveHomework(Controller, mastInfo.bookCd);
                            if (isHasHomeWork)
                            {
                                Controller.RunOnUiThread(() =>
                                {
                                    //宿題ボタン
                                    MyButton homeWorkBtn = new MyButton(Controller);
                                    homeWorkBtn.SetFrame(HeadView.LayoutParameters.Width - (float)(4.5 * CommonConst.INTERVAL), 0, CommonConst.INTERVAL, CommonConst.INTERVAL);
                                    homeWorkBtn.SetBackgroundImage(Resource.Drawable.res_icon_01);
                                    homeWorkBtn.Click += delegate
                                    {
                                        // Screen mode and object data are set before the segue so
                                        // the homework screen knows why it was opened and for
                                        // which book.
                                        Controller.ScreenMode = CommonConst.START_FOR_HOMEWORK;
                                        Controller.ObjectData = mastInfo;
                                        Controller.PerformSegue("to_hwk", Controller);
                                    };
                                    HeadView.AddSubview(homeWorkBtn);
                                });
                            }
                        });

                        //詳細情報
                        Task.Run(() =>
                        {
                            // Detail info and item list are fetched one after the other in the
                            // same task. Both are handed to the UI thread together.
                            DetailInfoEntity detailInfo = WebMstService.getDatailInfoByQRCode(Controller, YqrCode);
                            List<DetailImgInfoEntity> detailItemInfo = WebMstService.getDatailItemInfoByQRCode(Controller, YqrCode);

                            Controller.RunOnUiThread(() =>
                            {
                                // The indicator stops as soon as the detail response is back,
                                // whatever it holds.
                                indicatorView.StopAnimating();
                                // Missing detail info sends the user to the start screen instead
                                // of showing a partial page.
                                if (detailInfo != null)
                                {
                                    //DBに刊行物情報を記録（存在すれば更新）
                                    string FILE_NAME = CommonFileNameConst.JSON_PATH_RIREKI + Common.UserId + ".json";
                                    BookRirekiEntity BookData = new BookRirekiEntity();
                                    BookData.yqrCd = YqrCode;
                                    if (mastInfo != null)
                                    {
                                        BookData.bookMei = mastInfo.bookMei;
                                        BookData.bookPic = mastInfo.bookPic;
                                    }
                                    if (!string.IsNullOrEmpty(detailInfo.bookPic))
                                    {
                                        BookData.bookPic = detailInfo.bookPic;
                                    }
                                    BookData.title = detailInfo.snTitle;
                                    // Written on every visit with detail info, whether or not the
                                    // entry came from the list.
                                    FileSystemForRireki.WriteJsonForRireki(FILE_NAME, Common.UserId, BookData);

                                    //是非刊行物情報をリストから取得する場合は表示しない
                                    if (bookRirekiEntity == null)
                                    {
                                        BookTitle.Text = BookData.bookMei;
                                        BookDetail.Text = BookData.title;

                                        //本リストに表示するため
                                        if (!string.IsNullOrEmpty(BookData.bookPic))
                                        {
                                            BaseService.ShowUriPictureAsync(BookData.bookPic, BookPic, CommonConst.LOAD_TYPE_UIIMG_FULL);
                                        }
                                    }

                                    //詳細情報テキスト
                                    List<string> ShowTxt = new List<string>();
                                    // The text list holds the detail content first, then each
                                    // item's content in order. ShowDetailInfoAsync decides per
                                    // string whether it is an image URL or text.
                                    if (!string.IsNullOrEmpty(detailInfo.content))
                                    {
                                        ShowTxt.Add(detailInfo.content);
                                    }
                                    for (int i = 0; detailItemInfo != null && i < detailItemInfo.Count; i++)
                                    {
                                        ShowTxt.Add(detailItemInfo[i].content);
                                    }
                                    // Starts rendering at index 0.
                                    ShowDetailInfoAsync(ShowTxt, 0, PlayControlView.GetRectPosition());

                                    // Both URLs are kept in properties because the download,
                                    // playback and video handlers read them later.
                                    AudioURL = detailInfo.audioPath;
                                    VideoURL = detailInfo.videoPath;

                                    //タイトルを設定
                                    SetTitleText(detailInfo.snTitle);

                                    //音声ファイルがある場合
                                    if (String.IsNullOrEmpty(AudioURL))
                                    {
                                        BtnAudioPlay.Enabled = false;
                                        BtnAudioPlay.SetHidden(true);
                                    }
                                    else
                                    {
                                        // The audio button appears only with an audio URL, and the
                                        // player is created right away.
                                        BtnAudioPlay.Enabled = true;
                                        BtnAudioPlay.SetHidden(false);

                                        //ネットから音声URLを取ってくる
                                        InitAudio();
                                        // Playback starts on its own when the detail's auto-play
                                        // status is "1", or when the page was rebuilt with isLoop
                                        // set. The loop and finish paths pass true.
                                        if (("1".Equals(detailInfo.autoPalySts)) | isLoop)
                                        {
                                            // The pause icon is set before starting, so the button
                                            // shows that tapping it will pause.
                                            BtnAudioPlay.SetBackgroundImage(Resource.Drawable.icon_pause);
                                            StartAudio();
                                        }
                                        else
                                        {
                                            // Otherwise the audio bar stays hidden until the user
                                            // presses play.
                                            ShowAudioControlBar(false);
                                        }
                                    }

                                    //動画ファイルがある場合
                                    if (String.IsNullOrEmpty(VideoURL))
                                    {
                                        BtnVideoPlay.Enabled = false;
                                        BtnVideoPlay.SetHidden(true);
                                    }
                                    else
                                    {
                                        // The video button is shown only when a video URL exists.
                                        BtnVideoPlay.Enabled = true;
                                        BtnVideoPlay.SetHidden(false);

                                        //音声がない場合
                                        if (String.IsNullOrEmpty(AudioURL))
                                        {

                                            // With no audio button, the video button moves from
                                            // the centre to the left, one INTERVAL from the edge.
                                            BtnVideoPlay.Left = (int)CommonConst.INTERVAL;
                                            PlayControlView.AddSubview(BtnVideoPlay);
                                        }
                                    }

                                    //動画、音声ファイルがない場合
                                    if (String.IsNullOrEmpty(VideoURL) && String.IsNullOrEmpty(AudioURL))
                                    {
                                        // The download button is hidden only when neither audio
                                        // nor video exists.
                                        BtnDownLoad.Enabled = false;
                                        BtnDownLoad.SetHidden(true);
                                    }
                                    else
                                    {
                                        BtnDownLoad.Enabled = true;
                                        BtnDownLoad.SetHidden(false);

                                        // The local name uses the last four characters of the URL
                                        // as its extension. Example: an audio URL ending ".mp3"
                                        // maps to "<base>/<code chars 3..15>/<YqrCode>.mp3".
                                        string pathforfile = String.IsNullOrEmpty(AudioURL) ? VideoURL : AudioURL;
                                        string localfile = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + Controller.YqrCode.Substring(3, 13) + "/" + Controller.YqrCode + pathforfile.Substring(pathforfile.Length - 4);
                                        // An already downloaded file is shown with the complete
                                        // icon. Tapping it then offers deletion, see
                                        // GetBtnDownLoad_TouchUpInside.
                                        if (File.Exists(localfile))
                                        {
                                            BtnDownLoad.SetBackgroundImage(Resource.Drawable.icon_download_complete);
                                        }
                                    }
                                }
                                else
                                {
                                    // Sends the user back to the start screen when the detail info
                                    // is missing.
                                    Controller.PerformSegue("to_start", Controller);
                                }
                            });
                        });
                    });
                }
                else
                {
                    // When the master data is missing, the indicator is stopped and the user goes
                    // back to the start screen.
                    Controller.RunOnUiThread(() =>
                    {
                        indicatorView.StopAnimating();
                        Controller.PerformSegue("to_start", Controller);
                    });
                }
            });
        }
        #endregion

        #region 「購入」ボタンを押す
        /// <summary>
        /// 発行物を購入するために、外部のサイトに行く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void saleBook_Click(object sender, EventArgs e)
        {
            // The button's objData holds the BookMastInfoEntity stored when the buy button was
            // created.
            MyButton btn = (MyButton)sender;
            BookMastInfoEntity info = (BookMastInfoEntity)btn.objData;

            // Repeats the check made when the button was built, so nothing opens without a sale
            // URL.
            if (!String.IsNullOrEmpty(info.saleUrl_1) || !String.IsNullOrEmpty(info.saleUrl_2) || !String.IsNullOrEmpty(info.saleUrl_3))
            {
                // A full-screen overlay with about half-transparent black (alpha 125 of 255). Both
                // the close button and each link button remove it through SubViewClose.
                MyView MessageView = new MyView(Controller);
                MessageView.SetFrame(0, 0, View.LayoutParameters.Width, View.LayoutParameters.Height);
                MessageView.SetBackgroundColor(Color.Argb(125, 0, 0, 0));
                View.AddSubview(MessageView);

                // A disabled button covering the whole overlay, placed under the message box.
                MyButton MessageViewBg = new MyButton(Controller);
                MessageViewBg.SetFrame(0, 0, View.LayoutParameters.Width, View.LayoutParameters.Height);
                MessageViewBg.ClearBackgroundColor();
                MessageViewBg.Enabled = false;
                MessageView.AddSubview(MessageViewBg);

                MyView MessageBox = new MyView(Controller);
                // A square box whose side is the view width minus four intervals, centred
                // vertically. Example: width 1000, height 1800, INTERVAL 50 gives an 800 square at
                // y = 400 + 100 = 500, the same as (1800 − 800) / 2.
                MessageBox.SetFrame(2 * CommonConst.INTERVAL, (View.LayoutParameters.Height - View.LayoutParameters.Width) / 2 + 2 * CommonConst.INTERVAL, View.LayoutParameters.Width - 4 * CommonConst.INTERVAL, View.LayoutParameters.Width - 4 * CommonConst.INTERVAL);
                MessageBox.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Rgb(238, 238, 238), CommonConst.INTERVAL * 10 / 20);

                //閉じるボタン
                MyButton btnClose = new MyButton(Controller);
                btnClose.SetBackgroundImage(Resource.Drawable.icon_close);
                btnClose.SetFrame(MessageBox.LayoutParameters.Width - (float)(1.5 * CommonConst.INTERVAL), CommonConst.INTERVAL / 2, CommonConst.INTERVAL, CommonConst.INTERVAL);
                // Closing only removes the overlay and opens no URL.
                btnClose.Click += delegate { Controller.SubViewClose(MessageView); };
                MessageBox.AddSubview(btnClose);

                MessageView.AddSubview(MessageBox);

                // Starts at 1 so the first link row is below the close button. Each row is 2.5
                // intervals lower, and empty URL slots take no row. Example: only URLs 1 and 3 set
                // gives rows at 3.5 and 6 intervals.
                int convertY = 1;
                var strList = new List<string> { info.saleUrl_1, info.saleUrl_2, info.saleUrl_3 };
                for (int i = 0; i < strList.Count; i++)
                {
                    if (!String.IsNullOrEmpty(strList[i]))
                    {
                        MyButton bookSaleUrl = new MyButton(Controller, MessageBox);
                        // The button's objData keeps the URL that CrossFunction derives from the
                        // sale entry. saleBookUrl_Click opens it.
                        bookSaleUrl.objData = CrossFunction.GetBookSaleUrl(strList[i]);
                        bookSaleUrl.SetFrame(CommonConst.INTERVAL * 2, CommonConst.INTERVAL + convertY * (CommonConst.INTERVAL * 2.5f), MessageBox.LayoutParameters.Width - CommonConst.INTERVAL * 4, CommonConst.INTERVAL * 2);
                        // The button title is the name CrossFunction derives from the same entry.
                        bookSaleUrl.SetTitle(CrossFunction.GetBookSaleUrlName(strList[i]));
                        bookSaleUrl.SetPadding((int)CommonConst.INTERVAL, 0, 0, 0);
                        bookSaleUrl.SetTitleColor(Color.White);
                        bookSaleUrl.SetTitleFont(CommonConst.INTERVAL * 13 / 20, true);
                        bookSaleUrl.SetBackgroundColor(Color.Red);
                        // Opens the URL, then closes the overlay.
                        bookSaleUrl.Click += delegate (object urlSender, EventArgs urlArgs) {
                            saleBookUrl_Click(urlSender, urlArgs);
                            Controller.SubViewClose(MessageView);
                        };
                        MessageBox.AddSubview(bookSaleUrl);

                        // Each link gets an icon two intervals square at its left edge, with a red
                        // border. The padding of one INTERVAL on the button keeps its title clear
                        // of the icon.
                        MyImageView icon = new MyImageView(Controller);
                        icon.SetImageFromFile(Resource.Drawable.icon_login);
                        icon.SetBackgroundColor(Color.White);
                        icon.SetPadding((int)(CommonConst.INTERVAL / 10), (int)(CommonConst.INTERVAL / 10) , (int)(CommonConst.INTERVAL / 10) , (int)(CommonConst.INTERVAL / 10) );
                        icon.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Red, CommonConst.INTERVAL / 5);

                        // A remote image replaces the bundled icon only when CrossFunction returns
                        // a non-empty address for this entry.
                        string imgStr = CommonTool.CrossFunction.GetBookSaleUrlImg(strList[i]);
                        if (!string.IsNullOrEmpty(imgStr))
                        {
                            BaseService.ShowUriPictureAsync(imgStr, icon, CommonConst.LOAD_TYPE_UIIMG_FULL);
                        }
                        icon.SetFrame(0f, 0f, 2 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
                        bookSaleUrl.AddSubview(icon);
                        convertY++;
                    }
                }
            }
        }


        /// <summary>
        /// Reads the URL string from the button's objData and hands it to BaseService.OpenNewURL.
        /// </summary>
        void saleBookUrl_Click(object sender, EventArgs e)
        {
            MyButton btn = (MyButton)sender;
            string url = (string)btn.objData;
            BaseService.OpenNewURL(Controller, url);
        }
        #endregion

        #region 詳細情報テキストを表示
        /// <summary>
        /// 詳細情報テキストを表示
        /// </summary>
        /// <param name="listInfo">詳細情報テキスト情報</param>
        /// <param name="position">現在の位置</param>
        /// <param name="currentY">現在Y情報</param>
        public void ShowDetailInfoAsync(List<string> listInfo, int position, float currentY)
        {
            // Renders the items one at a time by recursing on position. When all are placed, an
            // empty label is added after them at the bottom.
            if (position >= listInfo.Count)
            {
                ScrollView.AddLinearSubview(new MyLabel(Controller, string.Empty));
                return;
            }
            string show = listInfo[position];
            if (!string.IsNullOrEmpty(show) && show.Length > 4 && "http".Equals(show.Substring(0, 4).ToLower()))
            {
                // Each image gets its own WebClient. The next item is rendered only from its
                // completion handler, so the items appear in list order.
                WebClient wc = new WebClient();
                Uri uri = new Uri(show);
                wc.DownloadDataAsync(uri);
                wc.DownloadDataCompleted += delegate (object sender, DownloadDataCompletedEventArgs e)
                {
                    if (e != null)
                    {
                        // If the download or decoding fails, the image is skipped and rendering
                        // moves on to the next item.
                        try
                        {
                            byte[] mydata = e.Result;
                            if (mydata != null && mydata.Length != 0)
                            {
                                Bitmap mybitmap = BitmapFactory.DecodeByteArray(mydata, 0, mydata.Length);

                                //画面幅に合わせた高さ
                                int imgHeight = mybitmap.Height;
                                int imgWidth = mybitmap.Width;
                                // Scales the height so the image fills the screen width minus two
                                // intervals at its aspect ratio. Example: an 800×600 bitmap with
                                // screen width 1080 and INTERVAL 40 gives 600 × 1000 / 800 = 750.
                                int newImgHeight = (int)(imgHeight * (Common.ScreenWidth - CommonConst.INTERVAL - CommonConst.INTERVAL) / imgWidth);

                                MyImageView img = new MyImageView(Controller);
                                img.SetImageBitmap(mybitmap);
                                img.SetX(CommonConst.INTERVAL);
                                img.LayoutParameters.Width = (int)(Common.ScreenWidth - 2 * CommonConst.INTERVAL);
                                img.SetY(CommonConst.INTERVAL);
                                img.LayoutParameters.Height = newImgHeight;
                                // FitCenter keeps the aspect ratio inside the computed box.
                                img.SetScaleType(ImageView.ScaleType.FitCenter);
                                ScrollView.AddLinearSubview(img);

                                // A one-space label one INTERVAL tall acts as a gap below each
                                // image.
                                MyLabel lbl = new MyLabel(Controller);
                                lbl.Text = " ";
                                lbl.LayoutParameters.Height = (int)CommonConst.INTERVAL;
                                ScrollView.AddLinearSubview(lbl);

                                // Adds the image height plus the gap to the running Y value passed
                                // on.
                                currentY = currentY + CommonConst.INTERVAL + newImgHeight;
                            }
                        }
                        catch
                        {
                            //表示できない画像は飛ばして次へ
                        }
                    }
                    // Called whether or not the image was shown, so one bad item does not stop the
                    // ones after it.
                    ShowDetailInfoAsync(listInfo, ++position, currentY);
                };
            }
            else
            {
                //テキスト
                MyTextView dtlTxt = new MyTextView(Controller);
                dtlTxt.SetX(CommonConst.INTERVAL);
                dtlTxt.SetWidth((int)(Common.ScreenWidth - CommonConst.INTERVAL - CommonConst.INTERVAL));
                dtlTxt.SetY(CommonConst.INTERVAL);
                dtlTxt.Enabled = false;
                dtlTxt.SetBackgroundColor(Color.Argb(0, 0, 0, 0));
                dtlTxt.Text = show;
                ScrollView.AddLinearSubview(dtlTxt);

                // The next call gets the text view's position as its Y value.
                currentY = dtlTxt.GetRectPosition();
                ShowDetailInfoAsync(listInfo, ++position, currentY);
            }
        }
        #endregion

        #region Androidプレーヤーのアクション
        /// <summary>
        /// Called by the player as time advances. Updates the two time labels and the slider on the
        /// UI thread.
        /// </summary>
        public void AudioTimeUpdateCallback()
        {
            // Counts the labels seen so far. The first MyLabel gets the current time and the later
            // one the total.
            int count = 0;
            Controller.RunOnUiThread(() =>
            {
                // Walks the children of AudioControlView in the order uiConfig added them.
                for (int i = 0; i < AudioControlView.ChildCount; i++)
                {
                    // The page can close and drop the player before this lambda runs, so the loop
                    // checks again and returns.
                    if (audioPlay == null)
                    {
                        return;
                    }
                    Android.Views.View view = AudioControlView.GetChildAt(i);
                    if (view is MyLabel && audioPlay != null)
                    {
                        if (count == 0)
                        {
                            ((MyLabel)view).Text = getTimeBySecond(audioPlay.CurrentTime / 1000);
                            count++;
                        }
                        else
                        {
                            ((MyLabel)view).Text = getTimeBySecond(audioPlay.TotalTime / 1000);
                        }
                    }
                    if (view is MySlider && audioPlay != null)
                    {
                        // Position in thousandths, matching the slider's 0..1000 range. Example:
                        // 30000 of 120000 gives 250. A total of zero gives 0 instead of dividing
                        // by zero.
                        float changeValue = audioPlay.TotalTime == 0 ? 0 : (audioPlay.CurrentTime * 1000) / audioPlay.TotalTime;
                        ((MySlider)view).SetCurrentValue(changeValue);
                    }
                }
            });
        }

        /// <summary>
        /// 秒数から「時間:分:秒」の文字列を作成
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        public string getTimeBySecond(int second)
        {
            string hourTime = string.Empty;
            // Hours appear only when there is at least one full hour. Example: 3725 gives
            // "01:02:05", while 125 gives "02:05".
            if (second / 3600 > 0)
            {
                hourTime = string.Format("{0:d2}", second / 3600) + ":";
            }
            // Minutes come from the remainder after whole hours, and seconds from the remainder
            // after whole minutes. Each part is padded to two digits.
            hourTime = hourTime + string.Format("{0:d2}", (second % 3600) / 60) + ":";
            hourTime = hourTime + string.Format("{0:d2}", (second % 60));
            return hourTime;
        }

        /// <summary>
        /// Called when playback ends or fails. Resets the button and bar, then may move on to
        /// another entry according to the loop mode.
        /// </summary>
        public void AudioFinishCallback()
        {
            Controller.RunOnUiThread(() =>
            {
                // The icon is reset and the bar hidden first, whatever happens next.
                BtnAudioPlay.SetBackgroundImage(Resource.Drawable.icon_audio);
                ShowAudioControlBar(false);
                //再生できなかった場合もWAITING停止
                if (indicatorAudio != null)
                {
                    // Stops the waiting indicator even when playback never started.
                    indicatorAudio.StopAnimating();
                }
                // When the player reports IsStop, the page does not move to another entry.
                if (audioPlay != null && audioPlay.IsStop)
                {
                    return;
                }
                // Without a list there is nothing to move to, so playback simply ends.
                if (BookListInfo == null)
                {
                    return;
                }
                // With a single entry, ALL, SECTION and SINGLE all replay the same page; ONE just
                // stops.
                if (BookListInfo.Count == 1)
                {
                    if (LoopTypeNew == LoopType.ALL || LoopTypeNew == LoopType.SECTION || LoopTypeNew == LoopType.SINGLE)
                    {
                        ScrollView.RemoveAllViews();
                        ((ShowDetailViewController)Controller).ReViewPage(true);
                    }
                }
                else
                {
                    string nextYqrCode = string.Empty;
                    // For several entries: ALL moves through the whole list, SECTION through
                    // entries sharing a section key, SINGLE repeats the page, and ONE has no case,
                    // so it stops.
                    switch (this.LoopTypeNew)
                    {
                        case LoopType.ALL:
                            //絵刊行物内ループ(前半あり、後半なし)
                            for (int i = 0; i < BookListInfo.Count; i++)
                            {
                                // Finds the current entry. The one after it becomes current,
                                // wrapping from the last to the first. Example: list A, B, C with
                                // current C moves to A.
                                if (BookListInfo[i].yqrCd == Controller.YqrCode)
                                {
                                    if (i == (BookListInfo.Count - 1))
                                    {
                                        nextYqrCode = BookListInfo[0].yqrCd;
                                    }
                                    else
                                    {
                                        nextYqrCode = BookListInfo[i + 1].yqrCd;
                                    }
                                    Controller.YqrCode = nextYqrCode;
                                    // Both buttons are enabled first. Next is then disabled when
                                    // the new entry is the last one, and previous when the wrap
                                    // went from the last entry to the first.
                                    SetEnableForPrev(true);
                                    SetEnableForNext(true);
                                    if ((i + 1) == (BookListInfo.Count - 1))
                                    {
                                        SetEnableForNext(false);
                                    }
                                    if ((i) == (BookListInfo.Count - 1))
                                    {
                                        SetEnableForPrev(false);
                                    }
                                    // The page is rebuilt with isLoop true, so the new entry
                                    // starts playing on its own.
                                    ScrollView.RemoveAllViews();
                                    ((ShowDetailViewController)Controller).ReViewPage(true);
                                    break;
                                }
                            }
                            break;
                        case LoopType.SECTION:
                            //章ないループ(前半あり、後半なし)
                            string bookCode = Controller.YqrCode.Substring(16, 3);
                            int first = -1, last = -1;
                            for (int i = 0; i < BookListInfo.Count; i++)
                            {
                                if (bookCode.Equals(BookListInfo[i].yqrCd.Substring(16, 3)))
                                {
                                    if (first == -1)
                                    {
                                        first = i;
                                    }
                                    last = i;
                                }
                            }
                            // Searches between those bounds and wraps from last back to first.
                            // Example: keys X, Y, Y, Y, Z with current at index 3 gives first 1
                            // and last 3, so index 1 is next.
                            for (int i = first; i <= last; i++)
                            {
                                if (BookListInfo[i].yqrCd == Controller.YqrCode)
                                {
                                    if (i == last)
                                    {
                                        nextYqrCode = BookListInfo[first].yqrCd;
                                    }
                                    else
                                    {
                                        nextYqrCode = BookListInfo[i + 1].yqrCd;
                                    }
                                    Controller.YqrCode = nextYqrCode;
                                    SetEnableForPrev(true);
                                    SetEnableForNext(true);
                                    if ((i + 1) == (BookListInfo.Count - 1))
                                    {
                                        SetEnableForNext(false);
                                    }
                                    if ((i) == (BookListInfo.Count - 1))
                                    {
                                        SetEnableForPrev(false);
                                    }
                                    ScrollView.RemoveAllViews();

                                    ((ShowDetailViewController)Controller).ReViewPage(true);
                                    break;
                                }
                            }
                            break;
                        // Rebuilds the same page, which restarts its audio through the isLoop
                        // flag.
                        case LoopType.SINGLE:
                            //同じページを繰り返す
                            ScrollView.RemoveAllViews();
                            ((ShowDetailViewController)Controller).ReViewPage(true);
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// Stops the waiting indicator that StartAudio created once playback has begun.
        /// </summary>
        public void AudioStartedCallback()
        {
            Controller.RunOnUiThread(() =>
            {
                //WAITING停止
                indicatorAudio.StopAnimating();
            });
        }
        #endregion

        #region レコーディングファイルのダウンロード
        /// <summary>
        /// 音声、動画画面に行く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GetBtnVideoPlay_TouchUpInside(object sender, EventArgs e)
        {
            // Only navigates to the "to_trans" screen; the video URL stays in the public VideoURL
            // property.
            Controller.PerformSegue("to_trans", Controller);
        }

        /// <summary>
        /// DLボタンを押した場合に動作するイベント。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GetBtnDownLoad_TouchUpInside(object sender, EventArgs e)
        {
            //まだダウンロードしていない
            if (downloadClient == null)
            {
                //音声を優先にダウンロード
                string pathforfile = String.IsNullOrEmpty(AudioURL) ? VideoURL : AudioURL;
                // Files are grouped in a folder named after characters 3 to 15 of the code, the
                // book code sliced in initForWebService.
                string dirPath = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + Controller.YqrCode.Substring(3, 13);
                string localfile = dirPath + "/" + Controller.YqrCode + pathforfile.Substring(pathforfile.Length - 4);
                // Data goes first to a "_temp" file, so the final name exists only for finished
                // downloads. The existing-file checks rely on that.
                string localfileTemp = dirPath + "/" + Controller.YqrCode + "_temp" + pathforfile.Substring(pathforfile.Length - 4);
                // A tap on a finished download asks to delete it. Confirming deletes the file and
                // restores the plain icon, and no new download starts.
                if (File.Exists(localfile))
                {
                    MessageBox.Show(Controller, LANG.getString("LANG_MSG_INFORMATION"), LANG.getString("LANG_MSG_DELETE_DOWNLOAD"), "OK", "Cancel", msg =>
                    {
                        File.Delete(localfile);
                        BtnDownLoad.SetBackgroundImage(Resource.Drawable.icon_download);
                    }, null);
                    return;
                }

                //混ざるためにテンポファイル
                if (!Directory.Exists(dirPath))
                {
                    // The book folder is created on the first download.
                    Directory.CreateDirectory(dirPath);
                }
                // A leftover temp file from an earlier attempt is removed before writing again.
                if (File.Exists(localfileTemp))
                {
                    File.Delete(localfileTemp);
                }
                downloadClient = new WebClient();
                // Both handlers are attached before the download starts, so no progress or
                // completion event is missed.
                downloadClient.DownloadProgressChanged += downloadClient_DownloadProgressChanged;
                downloadClient.DownloadFileCompleted += downloadClient_DownloadFileCompleted;
                downloadClient.DownloadFileAsync(new Uri(pathforfile), localfileTemp);
                // Shows the first animation frame right away, before any progress event arrives.
                BtnDownLoad.SetBackgroundImage(Resource.Drawable.icon_download_1);
            }
            else //ダウンロード中
            {
                // A second tap while downloading cancels. Cleanup happens in
                // downloadClient_DownloadFileCompleted, which still runs, with Cancelled set.
                downloadClient.CancelAsync();
            }
        }
        #region ファイルダウンロードThread

        /// <summary>
        /// ダウンロード進捗の通知回数
        /// </summary>
        private long countOfDownload = 0;
        /// <summary>
        /// Updates the percentage text and advances the button animation on each progress event.
        /// </summary>
        private void downloadClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Logs percent, total bytes and received bytes to the console for each event.
            System.Console.WriteLine("{0}% ({1}byte 中 {2}byte) ダウンロードが終了しました。", e.ProgressPercentage, e.TotalBytesToReceive, e.BytesReceived);
            this.DownloadProcess.SetText(string.Format("{0}%", e.ProgressPercentage));
            // Changes frame every 20 events and cycles through three images. Example: events 0–19
            // show frame 1, 20–39 frame 2, 40–59 frame 3, and 60 returns to frame 1.
            switch ((countOfDownload / 20 )% 3)
            {
                case 0:
                    BtnDownLoad.SetBackgroundImage(Resource.Drawable.icon_download_1);
                    break;
                case 1:
                    BtnDownLoad.SetBackgroundImage(Resource.Drawable.icon_download_2);
                    break;
                case 2:
                    BtnDownLoad.SetBackgroundImage(Resource.Drawable.icon_download_3);
                    break;
            }
            countOfDownload++;
        }
        private void downloadClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // On cancel or error, the controller deletes the files for this code and URL, and the
            // icon goes back to plain.
            if (e.Cancelled || e.Error != null)
            {
                ((ShowDetailViewController)Controller).DeleteDownloadFileByYqrCode(Controller.YqrCode, String.IsNullOrEmpty(AudioURL) ? VideoURL : AudioURL);
                BtnDownLoad.SetBackgroundImage(Resource.Drawable.icon_download);
            }
            else
            {
                BtnDownLoad.SetBackgroundImage(Resource.Drawable.icon_download_complete);
                // Rebuilds the same paths as the tap handler from AudioURL, VideoURL and the
                // current code.
                string pathforfile = String.IsNullOrEmpty(AudioURL) ? VideoURL : AudioURL;
                string dirPath = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + Controller.YqrCode.Substring(3, 13);
                string localfile = dirPath + "/" + Controller.YqrCode + pathforfile.Substring(pathforfile.Length - 4);
                string localfileTemp = dirPath + "/" + Controller.YqrCode + "_temp" + pathforfile.Substring(pathforfile.Length - 4);
                if (File.Exists(localfileTemp))
                {
                    // The temp file is renamed to the final name only after a successful download.
                    File.Move(localfileTemp, localfile);
                }
            }
            // Resets all download state so the next tap starts a new download instead of
            // cancelling.
            downloadClient.Dispose();
            downloadClient = null;
            countOfDownload = 0;
            DownloadProcess.SetText(String.Empty);
        }

        /// <summary>
        /// Lets the page cancel a running download when it closes. The completion handler then
        /// deletes the files and resets the state.
        /// </summary>
        public void CancelDownloadByClose()
        {
            if (downloadClient != null)
            {
                downloadClient.CancelAsync();
            }
        }
        #endregion
        #endregion

        #region 读者のプレイ
        /// <summary>
        /// 読者プレイヤーの開始ポジション
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GetAudioBtnPlayDown(object sender, EventArgs e)
        {
            // Makes sure a player exists before its state is read.
            InitAudio();

            // A ready player is toggled between play and pause. Otherwise playback is started from
            // the URL.
            if (audioPlay.IsReady())
            {
                audioPlay.PlayOrPauseAudio();
                // Waits half a second on the calling thread before reading IsPlaying, then sets
                // the icon and bar from that state.
                System.Threading.Thread.Sleep(500);
                if (audioPlay.IsPlaying)
                {
                    BtnAudioPlay.SetBackgroundImage(Resource.Drawable.icon_pause);
                    ShowAudioControlBar(true);
                }
                else
                {
                    BtnAudioPlay.SetBackgroundImage(Resource.Drawable.icon_audio);
                    ShowAudioControlBar(false);
                }
            }
            else
            {
                // The pause icon is set before StartAudio, as on the auto-play path.
                BtnAudioPlay.SetBackgroundImage(Resource.Drawable.icon_pause);
                StartAudio();
            }
        }

        /// <summary>
        /// Creates at most one player at a time and gives it this page's finish, start and
        /// time-update callbacks.
        /// </summary>
        public void InitAudio()
        {
            if (audioPlay == null)
            {
                audioPlay = new AudioPlayControl(AudioFinishCallback, AudioStartedCallback, AudioTimeUpdateCallback);
            }
        }

        private void ShowAudioControlBar(bool isShow)
        {
            if (isShow)
            {
                AudioControlView.SetHidden(false);
            }
            else
            {
                AudioControlView.SetHidden(true);
            }
        }

        public void StartAudio()
        {
            // The playback address comes from CommonFunction.GetDownLoadLink, given the audio URL
            // and the current code.
            string urlPath = CommonFunction.GetDownLoadLink(AudioURL, Controller.YqrCode);
            // A new waiting indicator is shown on the view; the started or finish callback stops
            // it.
            indicatorAudio = new MyActivityIndicatorView(Controller, View);
            // The bar is shown right after playback is requested, before the player reports that
            // it started.
            audioPlay.StartPlayback(urlPath);
            ShowAudioControlBar(true);
            System.Threading.Thread.Sleep(300);
        }

        /// <summary>
        /// Closes the player, resets the icon, waits 300 ms and drops the player. The next
        /// InitAudio then builds a new one.
        /// </summary>
        public void CloseAudio()
        {
            if (audioPlay != null)
            {
                audioPlay.AudioPlayerClose();
                BtnAudioPlay.SetBackgroundImage(Resource.Drawable.icon_audio);
                System.Threading.Thread.Sleep(300);
                audioPlay = null;
            }
        }

        /// <summary>
        /// ページを閉じる場合に動作するイベント。
        /// </summary>
        public void PageCloseAudio()
        {
            // Same steps as CloseAudio. Used when the page changes or closes, so no player
            // outlives the page.
            if (audioPlay != null)
            {
                audioPlay.AudioPlayerClose();
                BtnAudioPlay.SetBackgroundImage(Resource.Drawable.icon_audio);
                System.Threading.Thread.Sleep(300);
                audioPlay = null;
            }
        }

        /// <summary>
        /// ページが一時的に背景に送るが、読者プレイヤーの動作はまだ必要な場合に使用する
        /// </summary>
        /// <param name="isPause"></param>
        public void PagePauseAudio(bool isPause)
        {
            // Pauses or resumes the existing player without releasing it, then waits 300 ms.
            // Nothing happens when there is no player.
            if (audioPlay != null)
            {
                if (isPause)
                {
                    audioPlay.PauseAudio();
                }
                else
                {
                    audioPlay.PlayAudio();
                }
                System.Threading.Thread.Sleep(300);
            }
        }

        /// <summary>
        /// 再生中かどうかを判断
        /// </summary>
        /// <returns></returns>
        public bool IsAudioPlaying()
        {
            // False when no player exists, so callers need no null check.
            return audioPlay != null && audioPlay.IsPlaying;
        }
        #endregion
    }
}
