/*
 * Shows the detail page for one book entry picked by the controller's YqrCode. It builds a header,
 * a play and download row and a hidden audio seek bar, then fetches master and detail data on
 * background tasks and fills the views on the UI thread. Detail items become a three-column grid
 * of tiles; a tap plays audio, opens video or speaks text. Single-file and list downloads share
 * one WebClient field, and the list download walks items through the position and isStop fields.
 * Prev and next buttons step through a JSON list in ObjectData and have the controller rebuild the
 * page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using CommonTool;
using FileSystem;
using Newtonsoft.Json;
using Android.Graphics;
using System.ComponentModel;
using System.IO;
using System.Net;

namespace LorlaLix
{
    /// <summary>
    /// 詳細（静止画）ページ
    /// </summary>
    public class ShowDetailForPicPage : BaseShowDetail
    {
        // ダウンロード
        private WebClient downloadClient = null;
        /// <summary>
        /// Created in the constructor and used to read an item's answer text aloud. CloseAudio and
        /// PageCloseAudio stop it.
        /// </summary>
        private Speech speech;
        private MyButton BtnAudioPlay;
        private MyButton BtnVideoPlay = null;
        private MyButton BtnDownLoad = null;
        private MyLabel DownloadProcess = null;
        /// <summary>
        /// Main player for the page's AudioURL. It is created once AudioURL proves non-empty and is
        /// reused after that. The close methods set it back to null, which AudioTimeUpdateCallback
        /// and IsAudioPlaying check for.
        /// </summary>
        private AudioPlayControl audioPlay;// 音声再生用
        /// <summary>
        /// Player for tiles whose audio ends in a supported audio suffix. It is built with only a
        /// start callback, so it has no finish or progress handling.
        /// </summary>
        private AudioPlayControl pageAudioPlay;// ボタン効果音声再生用
        /// <summary>
        /// Its objData holds a bool that is true when every list item with audio already has a
        /// local file. ShowDownloadIcon, StopDownLoadList and the list completion handler set it,
        /// and the tap handler unboxes it, so it must be set before the button can be tapped.
        /// </summary>
        private MyButton BtnDownLoadList = null;
        /// <summary>
        /// Shows list download progress as a percentage of items, not bytes.
        /// </summary>
        private MyLabel DownloadListProcess = null;
        // ファイルサイズ取得用
        private long countOfDownload = 0;
        // リスト一括ダウンロード可否用
        private bool isStop;
        // リスト一括ダウンロード時の位置
        private int position = 0;

        /// <summary>
        /// 本棚情報の取得
        /// </summary>
        /// <value>取得した本棚情報</value>
        private List<BookRirekiEntity> BookListInfo { get; set; }
        /// <summary>
        /// 本情報内部リスト
        /// </summary>
        /// <value>詳細ページ用のリスト</value>
        private List<DetailImgInfoEntity> detailItemInfo { get; set; }
        /// <summary>
        /// ヘッド部View
        /// </summary>
        /// <value>本情報内表示するView</value>
        private MyView HeadView { get; set; }
        /// <summary>
        /// 書籍の写真View
        /// </summary>
        /// <value>表示写真</value>
        private MyImageView BookPic { get; set; }
        /// <summary>
        /// 書籍のタイトルView
        /// </summary>
        /// <value>表示タイトル</value>
        private MyLabel BookTitle { get; set; }
        /// <summary>
        /// 書籍の概要View
        /// </summary>
        /// <value>表示概要</value>
        private MyLabel BookDetail { get; set; }
        /// <summary>
        /// 音声・ビデオコントロールView
        /// </summary>
        /// <value>コントロールされるView</value>
        private MyView PlayControlView { get; set; }
        /// <summary>
        /// 音声コントロールView
        /// </summary>
        /// <value>コントロールされるView</value>
        private MyView AudioControlView { get; set; }
        /// <summary>
        /// 音声のURL
        /// </summary>
        /// <value>URL</value>
        private string AudioURL { get; set; }
        /// <summary>
        /// ビデオのURL
        /// </summary>
        /// <value>URL</value>
        public string VideoURL { get; set; }
        /// <summary>
        /// ビデオ遷移画面用URL
        /// </summary>
        /// <value>URL</value>
        public string ToVideoURL { get; set; }
        /// <summary>
        /// 音声インジゲータ
        /// </summary>
        /// <value>音声インジゲータ</value>
        private MyActivityIndicatorView indicatorAudio { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ShowDetailForPicPage(RelativeLayout view, BaseController controller, bool isLoop) : base(view, controller, LANG.getString("LANG_TITLE_DETAILINFO"))
        {
            // 上下の矢印表示制御
            if (Controller.ObjectData != null)
            {
                // ObjectData is parsed as a JSON list of history entries. The arrows depend on
                // where the current code sits: prev is off when it is first, next is off when it
                // is last, so codes A,B,C with current B enable both. Bad JSON or an empty list
                // throws inside the try and is swallowed, which leaves the arrows in their base
                // state.
                try {
                    BookListInfo = JsonConvert.DeserializeObject<List<BookRirekiEntity>>(Controller.ObjectData.ToString());
                    // An empty list throws on index 0 here, and the catch below absorbs it.
                    if (BookListInfo[0].yqrCd == controller.YqrCode)
                    {
                        SetEnableForPrev(false);
                    }
                    else
                    {
                        SetEnableForPrev(true);
                    }
                    // Compares with the last entry, so a one-entry list disables both arrows.
                    if (BookListInfo[BookListInfo.Count - 1].yqrCd == controller.YqrCode)
                    {
                        SetEnableForNext(false);
                    }
                    else
                    {
                        SetEnableForNext(true);
                    }

                } catch {
                    // なし
                }
            }
            // 上下矢印ボタンのイベント
            if (NextBtn != null)
            {
                // Handlers attach only when the base class created the arrow buttons.
                NextBtn.Click += btnNext_Click;
            }
            if (PrevBtn != null)
            {
                PrevBtn.Click += btnPrev_Click;
            }
            // スピーチエンジン
            speech = new Speech(Controller);
            // The engine is started with an empty string here. Tile taps later call SetTransLang
            // and Start again with real text.
            speech.Start(string.Empty);
            // 画面Config
            uiConfig();
            // IDに紐づくデータの取得
            initForWebService(controller.YqrCode, isLoop);
        }

        /// <summary>
        /// 前へボタンのClickイベント
        /// </summary>
        private void btnPrev_Click(Object sender, EventArgs e)
        {
            // Finds the current code in the list and moves to the entry before it. The constructor
            // disables this button when the current code is first, which keeps i - 1 at 0 or more.
            // The return stops the loop at the first match.
            for (int i = 0; i < BookListInfo.Count; i ++) {
                if (BookListInfo[i].yqrCd == Controller.YqrCode)
                {
                    Controller.YqrCode = BookListInfo[i - 1].yqrCd;
                    // The old content and both arrows are removed before ReViewPage builds the
                    // page again for the new code. Both arrows share the parent taken from
                    // PrevBtn.
                    ScrollView.RemoveAllViews();
                    MyView view = (MyView)PrevBtn.Parent;
                    view.RemoveView(PrevBtn);
                    view.RemoveView(NextBtn);
                    // Stops main audio and speech so playback does not carry over to the next
                    // entry.
                    PageCloseAudio();
                    ((ShowDetailViewController)Controller).ReViewPage(false);
                    return;
                }
            }

        }

        /// <summary>
        /// 先へボタンClickイベント
        /// </summary>
        private void btnNext_Click(Object sender, EventArgs e)
        {
            // Mirrors btnPrev_Click but moves to the entry after the match. The constructor
            // disables this button on the last entry, which keeps i + 1 inside the list.
            for (int i = 0; i < BookListInfo.Count; i++)
            {
                if (BookListInfo[i].yqrCd == Controller.YqrCode)
                {
                    // The new code is written first because ReViewPage and initForWebService read
                    // Controller.YqrCode.
                    Controller.YqrCode = BookListInfo[i + 1].yqrCd;
                    ScrollView.RemoveAllViews();
                    MyView view = (MyView)PrevBtn.Parent;
                    view.RemoveView(PrevBtn);
                    view.RemoveView(NextBtn);
                    PageCloseAudio();
                    ((ShowDetailViewController)Controller).ReViewPage(false);
                    return;
                }
            }
        }

        /// <summary>
        ///  詳細ページの背景色と透明度を再設定
        /// </summary>
        /// <returns>なし</returns>
        public void uiConfig()
        {
            // Viewの基本設定
            ScrollView.SetFrame(0, 0, Common.ScreenWidth, View.LayoutParameters.Height - Common.StatusBarHeight);
            // Header spans the screen width minus one INTERVAL margin on each side, and its height
            // is a quarter of the page view's height.
            HeadView = new MyView(Controller);
            HeadView.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, (Common.ScreenWidth - 2 * CommonConst.INTERVAL), (View.LayoutParameters.Height / 4));
            HeadView.ClearBackgroundColor();
            ScrollView.AddLinearSubview(HeadView);

            BookPic = new MyImageView(Controller);
            // The picture is as tall as the header and 4/5 as wide as it is tall; a 400-pixel
            // header gives a 320 by 400 picture.
            BookPic.SetFrame(0, 0, HeadView.LayoutParameters.Height * 4 / 5, HeadView.LayoutParameters.Height);
            // A placeholder image stays until a picture URL loads from history or detail data.
            BookPic.SetImageFromFile(Resource.Mipmap.midori_logo, ImageView.ScaleType.FitXy);
            HeadView.AddSubview(BookPic);

            BookTitle = new MyLabel(Controller);
            BookTitle.SetTextFontSizeBold(CommonConst.INTERVAL * 15 / 20);
            BookTitle.SetTextColor(Color.DarkGray);
            // Title starts one INTERVAL right of the picture and takes the rest of the header
            // width.
            BookTitle.SetFrame((BookPic.LayoutParameters.Width + CommonConst.INTERVAL), CommonConst.INTERVAL, (HeadView.LayoutParameters.Width - (BookPic.LayoutParameters.Width + CommonConst.INTERVAL)), CommonConst.INTERVAL);
            HeadView.AddSubview(BookTitle);

            BookDetail = new MyLabel(Controller);
            // Detail text sits two INTERVAL down and fills the header height minus three INTERVAL.
            BookDetail.SetFrame(BookTitle.Left, 2 * CommonConst.INTERVAL, BookTitle.LayoutParameters.Width, HeadView.LayoutParameters.Height - 3 * CommonConst.INTERVAL);
            BookDetail.ClearBackgroundColor();
            BookDetail.SetTextFontSize(CommonConst.INTERVAL * 14 / 20);
            BookDetail.SetTextAlignment(GravityFlags.Top);
            BookDetail.SetMultiLines();
            BookDetail.SetTextColor(Color.Gray);
            HeadView.AddSubview(BookDetail);

            // Hidden until ShowDownloadIcon finds at least one item with an audio path.
            BtnDownLoadList = new MyButton(Controller);
            BtnDownLoadList.SetFrame((HeadView.LayoutParameters.Width - CommonConst.INTERVAL * 4), (HeadView.LayoutParameters.Height - 2 * CommonConst.INTERVAL), CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2);
            BtnDownLoadList.ClearBackgroundColor();
            BtnDownLoadList.SetBackgroundImage(Resource.Mipmap.download);
            BtnDownLoadList.Click += GetBtnDownLoadList_TouchUpInside;
            BtnDownLoadList.SetHidden(true);
            HeadView.AddSubview(BtnDownLoadList);

            DownloadListProcess = new MyLabel(Controller);
            // Sits under the list download button in the header's bottom-right corner.
            DownloadListProcess.SetFrame((HeadView.LayoutParameters.Width - CommonConst.INTERVAL * 2), (HeadView.LayoutParameters.Height - CommonConst.INTERVAL), (CommonConst.INTERVAL * 30 / 20), CommonConst.INTERVAL);
            DownloadListProcess.ClearBackgroundColor();
            DownloadListProcess.SetTextAlignment(GravityFlags.Left);
            DownloadListProcess.SetTextFontSize(CommonConst.INTERVAL * 10 / 20);
            DownloadListProcess.SetText("");
            HeadView.AddSubview(DownloadListProcess);

            // Row that holds the audio, video and download buttons. It is hidden later when
            // neither URL exists.
            PlayControlView = new MyView(Controller);
            PlayControlView.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, (CommonConst.INTERVAL * 3));
            PlayControlView.ClearBackgroundColor();
            ScrollView.AddLinearSubview(PlayControlView);

            // Left slot of the row. It stays hidden until detail data supplies an AudioURL.
            BtnAudioPlay = new MyButton(Controller);
            BtnAudioPlay.SetFrame(0, CommonConst.INTERVAL, CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2);
            BtnAudioPlay.ClearBackgroundColor();
            BtnAudioPlay.SetBackgroundImage(Resource.Mipmap.play);
            BtnAudioPlay.Click += GetAudioBtnPlayDown;
            BtnAudioPlay.SetHidden(true);
            PlayControlView.AddSubview(BtnAudioPlay);

            // Placed just past the row's midpoint. The detail callback moves it to the left slot
            // when there is no audio.
            BtnVideoPlay = new MyButton(Controller);
            BtnVideoPlay.SetFrame((PlayControlView.LayoutParameters.Width) / 2 + CommonConst.INTERVAL, CommonConst.INTERVAL, CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2);
            BtnVideoPlay.ClearBackgroundColor();
            BtnVideoPlay.SetBackgroundImage(Resource.Mipmap.start);
            BtnVideoPlay.Click += GetBtnVideoPlay_TouchUpInside;
            BtnVideoPlay.SetHidden(true);
            PlayControlView.AddSubview(BtnVideoPlay);

            // Placed 3.5 INTERVAL in from the right edge, with DownloadProcess beside it.
            BtnDownLoad = new MyButton(Controller);
            BtnDownLoad.SetFrame((PlayControlView.LayoutParameters.Width) - CommonConst.INTERVAL * 70 / 20, CommonConst.INTERVAL, CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2);
            BtnDownLoad.ClearBackgroundColor();
            BtnDownLoad.SetBackgroundImage(Resource.Mipmap.download);
            BtnDownLoad.Click += GetBtnDownLoad_TouchUpInside;
            BtnDownLoad.SetHidden(true);
            PlayControlView.AddSubview(BtnDownLoad);

            // Holds the single-file download percentage and is cleared when that download ends.
            DownloadProcess = new MyLabel(Controller);
            DownloadProcess.SetFrame((PlayControlView.LayoutParameters.Width) - CommonConst.INTERVAL * 30 / 20, CommonConst.INTERVAL * 2, (CommonConst.INTERVAL * 30 / 20), CommonConst.INTERVAL);
            DownloadProcess.ClearBackgroundColor();
            DownloadProcess.SetTextAlignment(GravityFlags.Bottom | GravityFlags.Left);
            DownloadProcess.SetTextFontSize(CommonConst.INTERVAL * 10 / 20);
            PlayControlView.AddSubview(DownloadProcess);

            // Seek bar row. ShowAudioControlBar toggles it, and it starts hidden.
            AudioControlView = new MyView(Controller);
            AudioControlView.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, PlayControlView.LayoutParameters.Width, 15 * CommonConst.INTERVAL / 10);
            AudioControlView.ClearBackgroundColor();
            AudioControlView.SetHidden(true);
            ScrollView.AddLinearSubview(AudioControlView);

            // The slider runs from 0 to 1000, so its value is thousandths of the track.
            // AudioTimeUpdateCallback uses the same scale.
            MySlider slider = new MySlider(Controller);
            slider.SetFrame(2 * CommonConst.INTERVAL, 0, (AudioControlView.LayoutParameters.Width - 4 * CommonConst.INTERVAL), AudioControlView.LayoutParameters.Height);
            slider.ClearBackgroundColor();
            slider.SetMinMaxValue(0, 1000);
            slider.SetTrackColorAndThumbImg(Color.Brown, Color.Gray, null);

            // First label added to AudioControlView. AudioTimeUpdateCallback writes the elapsed
            // time into the first MyLabel it finds, so this order matters.
            MyLabel lbStartLabel = new MyLabel(Controller);
            lbStartLabel.SetFrame(0, 0, 2 * CommonConst.INTERVAL, AudioControlView.LayoutParameters.Height);
            lbStartLabel.SetTextAlignment(GravityFlags.Right | GravityFlags.CenterVertical);
            lbStartLabel.SetTextFontSize((CommonConst.INTERVAL * 11) / 20);
            AudioControlView.AddSubview(lbStartLabel);

            // Second label, which receives the total time.
            MyLabel lbEndLabel = new MyLabel(Controller);
            lbEndLabel.SetFrame(AudioControlView.LayoutParameters.Width - 2 * CommonConst.INTERVAL, 0, 2 * CommonConst.INTERVAL, AudioControlView.LayoutParameters.Height);
            lbEndLabel.SetTextAlignment(GravityFlags.Left | GravityFlags.CenterVertical);
            lbEndLabel.SetTextFontSize((CommonConst.INTERVAL * 11) / 20);
            AudioControlView.AddSubview(lbEndLabel);

            // Only user drags seek the player. Updates made by AudioTimeUpdateCallback through
            // SetCurrentValue arrive with FromUser false and are ignored, so they do not feed back
            // into a seek.
            slider.ProgressChanged += (object s, SeekBar.ProgressChangedEventArgs e) =>
            {
                if (e.FromUser)
                {
                    // Passes the 0–1000 slider value straight to the player.
                    audioPlay.ChangeTimeByUser(e.Progress);
                }
            };
            // The slider is added after both labels, so the children are start label, end label,
            // then slider.
            AudioControlView.AddSubview(slider);
        }


        /// <summary>
        /// 書籍情報の取得
        /// </summary>
        /// <param name="YqrCode">この読み取るQRコード</param>
        /// <param name="isLoop">ループ再生用</param>
        public void initForWebService(string YqrCode, bool isLoop)
        {
            // The first 3 characters are the country code and the next 13 the book code, so
            // YqrCode must have at least 16 characters or Substring throws. For example
            // "0011234567890123" gives "001" and "1234567890123".
            string countryCd = YqrCode.Substring(0, 3);
            string bookCd = YqrCode.Substring(3, 13);
            // Stopped on both outcomes: in the detail callback when master data exists, and in the
            // failure branch when it does not.
            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);
            
            BookRirekiEntity bookRirekiEntity = null;

            // Looks for the current code in the list passed in. A match lets the header fill as
            // soon as master data arrives. The loop does not break, so with duplicates the last
            // match wins.
            if (BookListInfo != null)
            {
                for (int i = 0; i < BookListInfo.Count; i++)
                {
                    if (YqrCode.Equals(BookListInfo[i].yqrCd))
                    {
                        bookRirekiEntity = BookListInfo[i];
                    }
                }
            }

            // 非同期で並行処理で実施
            Task.Run(() =>
            {
                //マスタJson取得・出力
                BookMastInfoEntity mastInfo = WebMstService.getBookMastInfo(Controller, countryCd, bookCd);
                // Runs on the background task. Master info goes to the per-user JSON file under
                // JSON_PATH_BOOK_RIREKI only when the code was not in the passed list and the
                // lookup succeeded.
                if (bookRirekiEntity == null && mastInfo != null)
                {
                    string filePath = CommonFileNameConst.JSON_PATH_BOOK_RIREKI + Common.UserId + ".json";
                    FileSystemForBookRireki.WriteJsonForRireki(filePath, Common.UserId, mastInfo);
                }
                // Every view change below is posted to the UI thread. When the lookup returns
                // null, the else branch sends the user back to the start page.
                if (mastInfo != null)
                {
                    Controller.RunOnUiThread(() =>
                    {
                        // Red rounded badge right of the picture that shows mastInfo.bookType.
                        MyLabel lblRireki = new MyLabel(Controller);
                        lblRireki.SetFrame(BookPic.LayoutParameters.Width + CommonConst.INTERVAL, CommonConst.INTERVAL / 8, CommonConst.INTERVAL*13/10, CommonConst.INTERVAL * 3 / 4);
                        lblRireki.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Red, CommonConst.INTERVAL / 2);
                        lblRireki.SetText(mastInfo.bookType);
                        lblRireki.SetTextAlignment(GravityFlags.Center);
                        lblRireki.SetTextFontSize(CommonConst.INTERVAL * 2 / 5);
                        HeadView.AddSubview(lblRireki);
                        // Heart icon with the count from saleKiniiriKount. The transparent button
                        // below covers the same strip and updates this label.
                        MyLabel lblOkiniiri = new MyLabel(Controller, HeadView);
                        lblOkiniiri.SetFrame(BookPic.LayoutParameters.Width + CommonConst.INTERVAL * 3, CommonConst.INTERVAL / 8, (Common.ScreenWidth - CommonConst.INTERVAL * 10 - 4 * CommonConst.INTERVAL), CommonConst.INTERVAL * 3 / 4);
                        lblOkiniiri.AddLeftImageForLabel(Resource.Mipmap.heart, CommonConst.INTERVAL / 10, CommonConst.INTERVAL * 3 / 5, mastInfo.saleKiniiriKount);
                        lblOkiniiri.SetTextFontSize(CommonConst.INTERVAL / 2);
                        lblOkiniiri.SetTextColor(Color.DarkGray);
                        HeadView.AddSubview(lblOkiniiri);

                        // Invisible tap area. Each tap makes its own countupOkiniiri call on a
                        // background task and writes the returned count into the label on the UI
                        // thread.
                        MyButton btnOkiniiri = new MyButton(Controller);
                        btnOkiniiri.ClearBackgroundColor();
                        btnOkiniiri.SetFrame((CommonConst.INTERVAL * 9), CommonConst.INTERVAL / 8, (Common.ScreenWidth - CommonConst.INTERVAL * 10 - 4 * CommonConst.INTERVAL), CommonConst.INTERVAL * 3 / 4);
                        btnOkiniiri.Click += (object sender, EventArgs e) =>
                        {
                            Task.Run(() =>
                            {
                                // 遅延し、カウントアップ後の件数取得
                                var newCount = WebMstService.countupOkiniiri(Controller, mastInfo.countyCd, mastInfo.bookCd);
                                Controller.RunOnUiThread(() => {
                                    lblOkiniiri.SetText(newCount);
                                });
                            });

                        };
                        HeadView.AddSubview(btnOkiniiri);

                        // The condition negates "all three empty", so the sale button appears when
                        // at least one sale URL is set.
                        if (!(string.IsNullOrEmpty(mastInfo.saleUrl_1) && string.IsNullOrEmpty(mastInfo.saleUrl_2) && string.IsNullOrEmpty(mastInfo.saleUrl_3)))
                        {
                            // Carries mastInfo in objData, where saleBook_Click reads it back.
                            MyButton btnSaleBook = new MyButton(Controller, HeadView);
                            btnSaleBook.SetFrame(HeadView.LayoutParameters.Width - 3 * CommonConst.INTERVAL, 0, 3 * CommonConst.INTERVAL, CommonConst.INTERVAL);
                            btnSaleBook.ClearBackgroundColor();
                            btnSaleBook.objData = mastInfo;
                            btnSaleBook.Click += saleBook_Click;
                            HeadView.AddSubview(btnSaleBook);
                            // Red strip label with left padding that shows the localized buy text
                            // inside the sale button.
                            MyLabel lblBookSale = new MyLabel(Controller);
                            lblBookSale.SetBackgroundResource(Resource.Mipmap.red_line);
                            lblBookSale.SetTextColor(Color.White);
                            lblBookSale.SetPadding((int)CommonConst.INTERVAL * 3 / 4, 0,0,0);
                            lblBookSale.SetText(LANG.getString("LANG_BOOK_SHOP_BUY"));
                            lblBookSale.SetTextFontSizeBold(CommonConst.INTERVAL / 2);
                            lblBookSale.SetTextAlignment(GravityFlags.Center);
                            lblBookSale.SetFrame(0, 0, 3 * CommonConst.INTERVAL, CommonConst.INTERVAL);
                            btnSaleBook.AddSubview(lblBookSale);
                        }

                        // A list match fills title, detail and picture right away. Otherwise the
                        // detail callback fills them from fresher data.
                        if (bookRirekiEntity != null)
                        {
                            BookTitle.Text = bookRirekiEntity.bookMei;
                            BookDetail.Text = bookRirekiEntity.title;
                            if (!string.IsNullOrEmpty(bookRirekiEntity.bookPic))
                            {
                                BaseService.ShowUriPictureAsync(bookRirekiEntity.bookPic, BookPic, CommonConst.LOAD_TYPE_UIIMG_FULL);
                            }
                        }

                        // The homework check runs on its own task, independent of the detail task,
                        // so its button may appear before or after the grid.
                        Task.Run(() =>
                        {
                            bool isHaveHomework = WebHwkService.getIsHaveHomework(Controller, mastInfo.bookCd);
                            if (isHaveHomework) {
                                Controller.RunOnUiThread(() =>
                                {
                                    // Tapping it puts mastInfo in ObjectData, sets the homework
                                    // screen mode and moves to "to_hwk".
                                    MyButton btnHomework = new MyButton(Controller);
                                    btnHomework.SetFrame(HeadView.LayoutParameters.Width - CommonConst.INTERVAL * 9 / 2, 0, CommonConst.INTERVAL, CommonConst.INTERVAL);
                                    btnHomework.SetBackgroundImage(Resource.Mipmap.ic_pencil);
                                    btnHomework.Click += (object sender, EventArgs e) => {
                                        Controller.ScreenMode = CommonConst.START_FOR_HOMEWORK;
                                        Controller.ObjectData = mastInfo;
                                        Controller.PerformSegue("to_hwk", Controller);
                                    };
                                    HeadView.AddSubview(btnHomework);
                                });
                            }
                        });

                        // 詳細情報
                        Task.Run(() =>
                        {
                            // Both detail calls run one after the other on this task.
                            // detailItemInfo is written here and read on the UI thread afterwards.
                            DetailInfoEntity detailInfo = WebMstService.getDatailInfoByQRCode(Controller, YqrCode);
                            detailItemInfo = WebMstService.getDatailItemInfoByQRCode(Controller, YqrCode);
                            Controller.RunOnUiThread(() =>
                            {
                                indicatorView.StopAnimating();
                                // Without detail info the page cannot be drawn, so the else branch
                                // moves to "to_start".
                                if (detailInfo != null)
                                {
                                    if (detailItemInfo != null)
                                    {
                                        // Checks list download state only when an item list was
                                        // returned.
                                        ShowDownloadIcon();
                                    }

                                    // 詳細書籍情報を閲覧履歴に保存
                                    string filePath = CommonFileNameConst.JSON_PATH_RIREKI + Common.UserId + ".json";
                                    // Builds a history entry: the code, then name and picture from
                                    // master data, with the detail picture taking over when
                                    // non-empty, and the title from snTitle. It is written to the
                                    // file under JSON_PATH_RIREKI, not the one used for master
                                    // info.
                                    BookRirekiEntity bookRireki = new BookRirekiEntity();
                                    bookRireki.yqrCd = YqrCode;
                                    if (mastInfo != null)
                                    {
                                        bookRireki.bookMei = mastInfo.bookMei;
                                        bookRireki.bookPic = mastInfo.bookPic;
                                    }
                                    if (!string.IsNullOrEmpty(detailInfo.bookPic))
                                    {
                                        bookRireki.bookPic = detailInfo.bookPic;
                                    }
                                    bookRireki.title = detailInfo.snTitle;
                                    FileSystemForRireki.WriteJsonForRireki(filePath, Common.UserId, bookRireki);

                                    // Fallback header fill for codes that were not in the passed
                                    // list.
                                    if (bookRirekiEntity == null)
                                    {
                                        BookTitle.Text = bookRireki.bookMei;
                                        BookDetail.Text = bookRireki.title;
                                        if (!string.IsNullOrEmpty(bookRireki.bookPic))
                                        {
                                            BaseService.ShowUriPictureAsync(bookRireki.bookPic, BookPic, CommonConst.LOAD_TYPE_UIIMG_FULL);
                                        }
                                    }
                                    // 各ページ区画の表示領域
                                    MyView forAddView = new MyView(Controller);
                                    // These metrics must stay equal to the ones in
                                    // addPicBtnInfoToScreen or the container height will not match
                                    // the tiles. A 1080-wide screen gives width 270, height 225
                                    // and gap 64, since 1080 × 0.06 = 64.8 truncates to 64.
                                    int VIEW_WIDTH = (int)(Common.ScreenWidth * 0.25);
                                    int VIEW_HEIGHT = VIEW_WIDTH * 5 / 6;
                                    int VIEW_INTERVAL = (int)(Common.ScreenWidth * 0.06);
                                    float NUMBER_HEIGHT = CommonConst.INTERVAL / 4;
                                    float TITLE_HEIGHT = CommonConst.INTERVAL * 3 / 4;
                                    // リスト計算
                                    int listCount = 0;
                                    if (detailItemInfo != null)
                                    {
                                        // Rounds the item count up to whole rows of three: 7 items
                                        // give 7/3 + 1 = 3 rows and 6 items give 2.
                                        listCount = detailItemInfo.Count % 3 == 0 ? detailItemInfo.Count / 3 : detailItemInfo.Count / 3 + 1;
                                    }
                                    // Height is 1.5 INTERVAL plus one band per row of tile, gap,
                                    // number and title. With a 1080 screen and INTERVAL 40, 3 rows
                                    // give 60 + 3 × (225 + 64 + 10 + 30) = 1047.
                                    float heightOfForAddView = (float)(1.5 * CommonConst.INTERVAL) + listCount * (VIEW_HEIGHT + VIEW_INTERVAL + NUMBER_HEIGHT + TITLE_HEIGHT);
                                    forAddView.SetFrame(0, CommonConst.INTERVAL, Common.ScreenWidth, heightOfForAddView);
                                    ScrollView.AddLinearSubview(forAddView);
                                    forAddView.ClearBackgroundColor();
                                    if (detailItemInfo != null)
                                    {
                                        for (int i = 0; i < detailItemInfo.Count; i++)
                                        {
                                            // Each tile is positioned from its index and holds its
                                            // entity for the click handler.
                                            addPicBtnInfoToScreen(i, detailItemInfo[i], forAddView);
                                        }
                                    }

                                    // 音楽URL
                                    AudioURL = detailInfo.audioPath;
                                    // 映像URL
                                    VideoURL = detailInfo.videoPath;
                                    // ToVideoURL starts as the page video. A video tile tap
                                    // replaces it before "to_trans", while VideoURL keeps the
                                    // page's own value.
                                    ToVideoURL = VideoURL;
                                    SetTitleText(detailInfo.snTitle);
                                    // 音声控えるボタンが配備する
                                    if (string.IsNullOrEmpty(AudioURL))
                                    {
                                        // With no audio URL the button is disabled as well as
                                        // hidden.
                                        BtnAudioPlay.Enabled = false;
                                        BtnAudioPlay.SetHidden(true);
                                    }
                                    else
                                    {
                                        BtnAudioPlay.Enabled = true;
                                        BtnAudioPlay.SetHidden(false);
                                        // Created only once, so a later fill reuses the player and
                                        // its three callbacks.
                                        if (audioPlay == null)
                                        {
                                            audioPlay = new AudioPlayControl(
                                                 AudioFinishCallback
                                                , AudioStartedCallback
                                                , AudioTimeUpdateCallback);
                                        }

                                        // Autoplay happens when autoPalySts is "1" or the caller
                                        // asked for loop. The non-short-circuit | evaluates both
                                        // sides, with the same result as ||.
                                        if ("1".Equals(detailInfo.autoPalySts) | isLoop)
                                        {
                                            BtnAudioPlay.SetBackgroundImage(Resource.Mipmap.play_on);
                                            StartAudio();
                                        }
                                        else
                                        {
                                            // Without autoplay the seek bar stays hidden until the
                                            // play button is pressed.
                                            ShowAudioControlBar(false);
                                        }
                                    }

                                    // 映像再生するボタンが配備する
                                    if (string.IsNullOrEmpty(VideoURL))
                                    {
                                        BtnVideoPlay.Enabled = false;
                                        BtnVideoPlay.SetHidden(true);
                                    }
                                    else
                                    {
                                        BtnVideoPlay.Enabled = true;
                                        BtnVideoPlay.SetHidden(false);
                                        if (string.IsNullOrEmpty(AudioURL))
                                        {
                                            // With no audio, the video button moves into the left
                                            // slot the audio button would use.
                                            BtnVideoPlay.Left = (int)CommonConst.INTERVAL;
                                            PlayControlView.AddSubview(BtnVideoPlay);
                                        }

                                    }

                                    // Hides the whole row when there is neither audio nor video.
                                    if (string.IsNullOrEmpty(AudioURL) && string.IsNullOrEmpty(VideoURL))
                                    {
                                        PlayControlView.SetHidden(true);
                                    }

                                    // ダウンロードボタンが配備する
                                    if (string.IsNullOrEmpty(VideoURL) && string.IsNullOrEmpty(AudioURL))
                                    {
                                        BtnDownLoad.Enabled = false;
                                        BtnDownLoad.SetHidden(true);
                                    }
                                    else
                                    {
                                        BtnDownLoad.Enabled = true;
                                        BtnDownLoad.SetHidden(false);

                                        // The single-file download prefers audio over video. The
                                        // local name is BASE_PERSONAL_PATH/bookCd/YqrCode plus the
                                        // URL's last 4 characters, so a URL ending in ".mp4" gives
                                        // YqrCode.mp4. GetBtnDownLoad_TouchUpInside and the
                                        // completion handler build the same name.
                                        string path = string.IsNullOrEmpty(AudioURL) ? VideoURL : AudioURL;
                                        string localfile = CommonFileNameConst.BASE_PERSONAL_PATH + "/"
                                                        + Controller.YqrCode.Substring(3, 13) + "/"
                                                        + Controller.YqrCode + path.Substring(path.Length - 4);
                                        // An existing file shows the downloaded icon, and a later
                                        // tap offers to delete it.
                                        if (File.Exists(localfile))
                                        {
                                            BtnDownLoad.SetBackgroundImage(Resource.Mipmap.download_ok);
                                        }
                                    }

                                }
                                else
                                {
                                    //TOPページに戻る（IDに正確なデータがない場合）
                                    Controller.PerformSegue("to_start", Controller);
                                }
                            });

                        });
                    });
                }
                else
                {
                    // Master lookup failed: stop the spinner and return to the start page.
                    Controller.RunOnUiThread(() =>
                    {
                        indicatorView.StopAnimating();
                        //TOPページに戻る（IDに正確なデータがない場合）
                        Controller.PerformSegue("to_start", Controller);
                    });
                }
            });
        }

        /// <summary>
        /// ダウンロード済み確認
        /// </summary>
        private void ShowDownloadIcon()
        {
            // リスト有無判定
            for (int i = 0; i < detailItemInfo.Count; i++)
            {
                // The list button is shown as soon as any item has an audio path.
                if (!string.IsNullOrEmpty(detailItemInfo[i].audioPath))
                {
                    BtnDownLoadList.SetHidden(false);
                    break;
                }
            }

            // リストダウンロード済み判定
            bool isDownLoadList = true;
            // Stays true only if every item with audio has its local file, and stops at the first
            // missing one. If no item has audio it stays true, but the button remains hidden.
            for (int i = 0; i < detailItemInfo.Count; i++)
            {
                if (!string.IsNullOrEmpty(detailItemInfo[i].audioPath))
                {
                    string path = detailItemInfo[i].audioPath;
                    // Folder is BASE_PERSONAL_PATH/bookCd/countryCd+bookCd+sectionBang+snBang,
                    // each number padded to 3 digits. The file adds orderBy and the URL's last 4
                    // characters, so sectionBang "2", snBang "15", orderBy "7" give 002, 015 and
                    // 007. Non-numeric fields make int.Parse throw.
                    string sectionPath = CommonFileNameConst.BASE_PERSONAL_PATH + "/"
                                    + detailItemInfo[i].bookCd + "/"
                                    + detailItemInfo[i].countryCd + detailItemInfo[i].bookCd
                                    + int.Parse(detailItemInfo[i].sectionBang).ToString("D3")
                                    + int.Parse(detailItemInfo[i].snBang).ToString("D3");
                    string localfile = sectionPath + "/"
                                    + detailItemInfo[i].countryCd + detailItemInfo[i].bookCd
                                    + int.Parse(detailItemInfo[i].sectionBang).ToString("D3")
                                    + int.Parse(detailItemInfo[i].snBang).ToString("D3")
                                    + int.Parse(detailItemInfo[i].orderBy).ToString("D3")
                                    + path.Substring(path.Length - 4);

                    if (!File.Exists(localfile))
                    {
                        isDownLoadList = false;
                        break;
                    }
                }
            }

            if (isDownLoadList)
            {
                BtnDownLoadList.SetBackgroundImage(Resource.Mipmap.download_ok);
                // Read by GetBtnDownLoadList_TouchUpInside to decide between the delete prompt and
                // a new download.
                BtnDownLoadList.objData = true;
            }
            else
            {
                BtnDownLoadList.SetBackgroundImage(Resource.Mipmap.download);
                BtnDownLoadList.objData = false;
            }
        }

        /// <summary>
        /// 各ページ区画の描画
        /// </summary>
        /// <param name="i">番号</param>
        /// <param name="entity">詳細項目</param>
        /// <param name="forAddView">各区画を追加して親要素</param>
        private void addPicBtnInfoToScreen(int i, DetailImgInfoEntity entity, MyView forAddView)
        {
            // 1ページ分の幅、高さ、間隔
            int VIEW_WIDTH = (int)(Common.ScreenWidth * 0.25);
            // Must match the metrics used for the container height in initForWebService.
            int VIEW_HEIGHT = VIEW_WIDTH * 5 / 6;
            int VIEW_INTERVAL = (int)(Common.ScreenWidth * 0.06);

            // All sizes scale with INTERVAL; the border is a tenth of it and the corner radius a
            // quarter.
            float BORDER_WIDTH = CommonConst.INTERVAL * 2 / 20;	// シーン枠太さ
            float BORDER_RADIUS = CommonConst.INTERVAL * 5 / 20;	// シーン枠半径
            float NUMBER_RADIUS = CommonConst.INTERVAL;	// シーン番号背景円半径
            float NUMBER_HEIGHT = CommonConst.INTERVAL / 4;		// シーン番号比率
            float TITLE_HEIGHT = CommonConst.INTERVAL * 3 / 4;	// 題名比率

            // シーン番号テキストフォント
            float NUMBER_FONT_SIZE = CommonConst.INTERVAL / 2;

            // Three tiles per row: index 4 gives row 1, column 1.
            int row = i / 3;// 行
            int col = i % 3;// 列
                            // 各ページ枠ボタン
            MyButton btnViewPage = new MyButton(Controller, forAddView);
            btnViewPage.SetBorderInfo(BORDER_WIDTH, Color.Green, BORDER_RADIUS);
            // x = col × (width + gap) + gap and y = row × (height + gap + number + title) + gap.
            // With a 1080 screen and INTERVAL 40, index 4 lands at x 398 and y 393.
            btnViewPage.SetFrame(col * (VIEW_WIDTH + VIEW_INTERVAL) + VIEW_INTERVAL, row * (VIEW_HEIGHT + VIEW_INTERVAL + NUMBER_HEIGHT + TITLE_HEIGHT) + VIEW_INTERVAL, VIEW_WIDTH, VIEW_HEIGHT);
            btnViewPage.Click += addPicBtn_Click;
            // The entity rides in objData so addPicBtn_Click can read it from the sender.
            btnViewPage.objData = entity;
            forAddView.AddSubview(btnViewPage);
            // 写真かテキストか
            if ("0".Equals(entity.flgIsImg))
            {
                // A flgIsImg of "0" takes this image branch. Any other value, including null,
                // draws text instead.
                MyImageView pageImage = new MyImageView(Controller);
                // 写真用ページ
                pageImage.SetBackgroundColor(Color.White);
                // The image sits inside the button, inset by a tenth of INTERVAL on every side.
                pageImage.SetFrame(CommonConst.INTERVAL * 2 / 20, CommonConst.INTERVAL * 2 / 20, VIEW_WIDTH - CommonConst.INTERVAL * 4 / 20, VIEW_HEIGHT - CommonConst.INTERVAL * 4 / 20);
                pageImage.ClearBackgroundColor();
                btnViewPage.AddSubview(pageImage);
                // Viewの背景にWebから取得した写真を表示する（load中の写真を挿入する）
                BaseService.ShowUriPictureAsync(entity.content, pageImage, CommonConst.LOAD_TYPE_UIIMG_FULL, true);
            }
            else
            {
                // The text label goes into forAddView rather than the button, so it uses grid
                // coordinates plus the horizontal inset and lies over the tile.
                MyLabel pageText = new MyLabel(Controller);
                // テキスト用ページ
                pageText.SetFrame(col * (VIEW_WIDTH + VIEW_INTERVAL) + VIEW_INTERVAL + CommonConst.INTERVAL * 2 / 20, row * (VIEW_HEIGHT + VIEW_INTERVAL + NUMBER_HEIGHT + TITLE_HEIGHT) + VIEW_INTERVAL, VIEW_WIDTH - CommonConst.INTERVAL * 4 / 20, VIEW_HEIGHT - CommonConst.INTERVAL * 4 / 20);
                pageText.SetText(entity.content);
                pageText.SetTextFontSize(CommonConst.INTERVAL * 2 / 3);
                pageText.SetTextColor(Color.DarkGray);
                pageText.SetTextAlignment(GravityFlags.Top);
                pageText.SetMultiLines();
                forAddView.AddSubview(pageText);
            }

            // The gray circular number badge in the tile's top-left appears only when showNo is
            // non-empty.
            if (!string.IsNullOrEmpty(entity.showNo))
            {
                // シーン番号
                MyLabel pageNumber = new MyLabel(Controller);
                pageNumber.SetFrame(CommonConst.INTERVAL * 4 / 20, CommonConst.INTERVAL * 4 / 20, CommonConst.INTERVAL, CommonConst.INTERVAL);
                pageNumber.SetText(entity.showNo);
                pageNumber.SetTextFontSizeBold(NUMBER_FONT_SIZE);
                pageNumber.SetTextColor(Color.White);
                pageNumber.SetTextAlignment(GravityFlags.Center);
                pageNumber.SetBackgroundColor(Color.Gray);
                pageNumber.CreateCircle(NUMBER_RADIUS, NUMBER_RADIUS);
                btnViewPage.AddSubview(pageNumber);
            }
            // エピソードタインル
            MyLabel pageTitle = new MyLabel(Controller, entity.title);
            // The title sits under the tile, offset by tile height, gap and number height, and
            // wraps to at most two lines.
            pageTitle.SetTextColor(Color.Gray);
            pageTitle.SetTextAlignment(GravityFlags.CenterHorizontal | GravityFlags.Top);
            pageTitle.SetTextFontSize(CommonConst.INTERVAL * 10 / 20);
            pageTitle.SetRectForAutoHeight(col * (VIEW_WIDTH + VIEW_INTERVAL) + VIEW_INTERVAL, row * (VIEW_HEIGHT + VIEW_INTERVAL + NUMBER_HEIGHT + TITLE_HEIGHT) + VIEW_HEIGHT + VIEW_INTERVAL + NUMBER_HEIGHT, VIEW_WIDTH);
            pageTitle.SetSingleLine(false);
            pageTitle.SetLines(2);
            forAddView.AddSubview(pageTitle);
        }

        /// <summary>
        /// 各ページ区画をタップかの時
        /// </summary>
        private void addPicBtn_Click(object sender, EventArgs e)
        {
            // The sender is always a tile button whose objData was set to its entity.
            MyButton btn = (MyButton)sender;
            DetailImgInfoEntity entity = (DetailImgInfoEntity)btn.objData;
            // Only paths longer than 4 characters are dispatched, by their last 4 characters.
            // Video suffixes open the transition page and audio suffixes play here. Any other
            // suffix does nothing, and items without a path fall through to spoken text.
            if (!string.IsNullOrEmpty(entity.audioPath) && entity.audioPath.Length > 4)
            {
                // 動画再生か音声出力かのは挙げ分かれる
                if (CommonConst.VIDEO_SUFFIX_FLV.Equals(entity.audioPath.Substring(entity.audioPath.Length - 4))
                        || CommonConst.VIDEO_SUFFIX_MP4.Equals(entity.audioPath.Substring(entity.audioPath.Length - 4)))
                {
                    // The transition page target is replaced with this tile's path before the
                    // segue.
                    ToVideoURL = entity.audioPath;
                    Controller.PerformSegue("to_trans", Controller);
                }
                else if (CommonConst.AUDIO_SUFFIX_MP3.Equals(entity.audioPath.Substring(entity.audioPath.Length - 4))
                        || CommonConst.AUDIO_SUFFIX_WAV.Equals(entity.audioPath.Substring(entity.audioPath.Length - 4)))
                {
                    // Built once and reused for later tile taps. Only its start callback is set.
                    if (pageAudioPlay == null)
                    {
                        pageAudioPlay = new AudioPlayControl(null, AudioStartedCallback, null);
                        // ボタン押下使用再生時、完了時に何もしない用
                    }
                    // The same indicatorAudio field is used by the main player, and
                    // AudioStartedCallback stops whichever indicator it holds last.
                    indicatorAudio = new MyActivityIndicatorView(Controller, View);
                    string path = entity.audioPath;
                    string sectionPath = CommonFileNameConst.BASE_PERSONAL_PATH + "/"
                                    + entity.bookCd + "/"
                                    + entity.countryCd + entity.bookCd
                                    + int.Parse(entity.sectionBang).ToString("D3")
                                    + int.Parse(entity.snBang).ToString("D3");
                    string localfile = sectionPath + "/"
                                    + entity.countryCd + entity.bookCd
                                    + int.Parse(entity.sectionBang).ToString("D3")
                                    + int.Parse(entity.snBang).ToString("D3")
                                    + int.Parse(entity.orderBy).ToString("D3")
                                    + path.Substring(path.Length - 4);
                    // A file saved by the list download, named as in ShowDownloadIcon, is played
                    // in place of the remote URL.
                    if (File.Exists(localfile))
                    {
                        path = localfile;
                    }
                    pageAudioPlay.StartPlayback(path);
                }
            }
            else if (!string.IsNullOrEmpty(entity.answer))
            {
                // 読み上げ言語タイプ（0：無し、1：日本語、2：中国語、3：英語、4：韓国語）
                TransLang talk = TransLang.JapLang;
                if (!string.IsNullOrEmpty(entity.autoSoundKbn))
                {
                    // autoSoundKbn is cast straight to the enum as an int. An empty value leaves
                    // the Japanese default, and a non-numeric value makes int.Parse throw.
                    talk = (TransLang)int.Parse(entity.autoSoundKbn);
                }
                // フリガナ読んは表示異なる
                speech.SetTransLang(talk);
                // Speaks the answer with the chosen language.
                speech.Start(entity.answer);
                speech.OnFinish += () =>
                {

                };
            }
        }

        /// <summary>
        /// Amazon商品リンク処理
        /// </summary>
        /// <param name="sender">イベントオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void saleBook_Click(object sender, EventArgs e)
        {
            // objData was set to the master info when the sale button was created.
            MyButton btn = (MyButton)sender;
            BookMastInfoEntity mastInfo = (BookMastInfoEntity)btn.objData;
            // Shows the overlay only when at least one sale URL is set.
            if (!string.IsNullOrEmpty(mastInfo.saleUrl_1) || !string.IsNullOrEmpty(mastInfo.saleUrl_2) || !string.IsNullOrEmpty(mastInfo.saleUrl_3))
            {
                // Full-page overlay in black at alpha 125 of 255. Closing removes it, and
                // everything inside goes with it.
                MyView coverView = new MyView(Controller);
                coverView.SetFrame(0, 0, View.LayoutParameters.Width, View.LayoutParameters.Height);
                coverView.SetBackgroundColor(Color.Argb(125, 0, 0, 0));
                View.AddSubview(coverView);
                // 画面制御
                MyButton btnDummy = new MyButton(Controller);
                // A disabled, transparent button that covers the whole overlay under the dialog.
                btnDummy.SetFrame(0, 0, View.LayoutParameters.Width, View.LayoutParameters.Height);
                btnDummy.ClearBackgroundColor();
                btnDummy.Enabled = false;
                coverView.AddSubview(btnDummy);
                // 各枠を囲う
                MyView saleView = new MyView(Controller);
                // Square dialog with side = page width − 4 INTERVAL, placed at (height − width) /
                // 2 + 2 INTERVAL. A 1080 × 1920 page with INTERVAL 40 gives a side of 920 at y
                // 500.
                saleView.SetFrame(2 * CommonConst.INTERVAL, (View.LayoutParameters.Height - View.LayoutParameters.Width) / 2 + 2 * CommonConst.INTERVAL, View.LayoutParameters.Width - 4 * CommonConst.INTERVAL, View.LayoutParameters.Width - 4 * CommonConst.INTERVAL);
                saleView.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Rgb(238, 238, 238), CommonConst.INTERVAL * 10 / 20);
                // 閉じるボタン
                MyButton btnClose = new MyButton(Controller);
                btnClose.SetBackgroundImage(Resource.Mipmap.close);
                btnClose.SetFrame((float)(saleView.LayoutParameters.Width - 1.5 * CommonConst.INTERVAL), CommonConst.INTERVAL / 2, CommonConst.INTERVAL, CommonConst.INTERVAL);
                // Closing goes through SubViewClose with the whole overlay.
                btnClose.Click += (object a, EventArgs ev) =>
                {
                    Controller.SubViewClose(coverView);
                };
                saleView.AddSubview(btnClose);
                // 枠追加
                coverView.AddSubview(saleView);

                // count starts at 1 so the first button sits below the close button, at y =
                // INTERVAL + count × 2.5 INTERVAL; with INTERVAL 40 that is 140, then 240. Empty
                // URLs do not raise count, so the buttons stack without gaps.
                int count = 1;
                List<string> bookSaleInfo = new List<string>();
                bookSaleInfo.Add(mastInfo.saleUrl_1);
                bookSaleInfo.Add(mastInfo.saleUrl_2);
                bookSaleInfo.Add(mastInfo.saleUrl_3);
                foreach (var saleInfo in bookSaleInfo)
                {
                    if (!string.IsNullOrEmpty(saleInfo))
                    {
                        MyButton btnSaleBook = new MyButton(Controller, saleView);
                        // objData holds the URL made by GetBookSaleUrl, and saleBookUrl_Click
                        // opens it.
                        btnSaleBook.objData = CrossFunction.GetBookSaleUrl(saleInfo);
                        btnSaleBook.SetFrame(CommonConst.INTERVAL * 2, CommonConst.INTERVAL + count * (2 * CommonConst.INTERVAL + CommonConst.INTERVAL / 2), saleView.LayoutParameters.Width - 4 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
                        btnSaleBook.SetTitle(CrossFunction.GetBookSaleUrlName(saleInfo));
                        btnSaleBook.SetPadding((int)(CommonConst.INTERVAL), 0, 0, 0);
                        btnSaleBook.SetTitleColor(Color.White);
                        btnSaleBook.SetTitleFont(CommonConst.INTERVAL * 13 / 20, true);
                        btnSaleBook.SetBackgroundColor(Color.Red);
                        // Opens the link, then removes the overlay.
                        btnSaleBook.Click += (object sender1, EventArgs e1) =>
                        {
                            saleBookUrl_Click(sender1, e1);
                            Controller.SubViewClose(coverView);
                        };
                        saleView.AddSubview(btnSaleBook);

                        // Uses a local logo image until a remote logo loads, when one is returned.
                        MyImageView imgLogo = new MyImageView(Controller);
                        imgLogo.SetImageFromFile(Resource.Mipmap.img3);
                        imgLogo.SetBackgroundColor(Color.White);
                        imgLogo.SetPadding((int)(CommonConst.INTERVAL / 10), (int)(CommonConst.INTERVAL / 10), (int)(CommonConst.INTERVAL / 10), (int)(CommonConst.INTERVAL / 10));
                        imgLogo.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Red, CommonConst.INTERVAL / 5);
                        string saleImg = CrossFunction.GetBookSaleUrlImg(saleInfo);
                        if(!string.IsNullOrEmpty(saleImg))
                            BaseService.ShowUriPictureAsync(saleImg, imgLogo, CommonConst.LOAD_TYPE_UIIMG_FULL);
                        imgLogo.SetFrame(0, 0, 2 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
                        btnSaleBook.AddSubview(imgLogo);

                        count++;
                    }
                }
            }

        }

        /// <summary>
        /// Amazon商品リンク処理
        /// </summary>
        /// <param name="sender">イベントオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void saleBookUrl_Click(object sender, EventArgs e)
        {
            // サーチURL取得
            MyButton btn = (MyButton)sender;
            // The URL string was stored by saleBook_Click.
            string searchUrl = (string)btn.objData;
            // 該当してアドレスを開く
            BaseService.OpenNewURL(Controller, searchUrl);
        }


        /// <summary>
        /// 音声再生経過表示コールバック
        /// </summary>
        public void AudioTimeUpdateCallback()
        {
            // 画面更新
            int count = 0;
            // The player calls this from its own side, so all view updates are posted to the UI
            // thread.
            Controller.RunOnUiThread(() =>
            {
                for (int i = 0; i < AudioControlView.ChildCount; i++)
                {
                    // Close methods can set audioPlay to null between the callback and the UI run,
                    // so the loop stops there.
                    if (audioPlay == null)
                    {
                        return;
                    }
                    // Depends on the child order from uiConfig: start label, end label, slider.
                    View view = AudioControlView.GetChildAt(i);
                    if (view is MyLabel)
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
                    if (view is MySlider)
                    {
                        // Maps progress onto the 0–1000 slider, with 0 for a zero total to avoid
                        // dividing by zero. 30000 of 120000 gives 250.
                        float value = (audioPlay.TotalTime == 0) ? 0 : (audioPlay.CurrentTime * 1000) / audioPlay.TotalTime;
                        ((MySlider)view).SetCurrentValue(value);
                    }
                }
            });
        }

        /// <summary>
        /// ミリ秒を時間形式に変換
        /// </summary>
        /// <param name="second">ミリ秒</param>
        /// <returns>時間表示</returns>
        public String getTimeBySecond(int second)
        {
            // Hours appear only from 3600 upward: 3725 gives "01:02:05" and 125 gives "02:05". The
            // argument is in seconds, as its callers divide by 1000 first.
            string time = string.Empty;
            if (second / 3600 > 0)
            {
                time += string.Format("{0:d2}", second / 3600);
                time += ":";
            }
            time += string.Format("{0:d2}", (second % 3600) / 60);
            time += ":";
            time += string.Format("{0:d2}", (second % 60));
            return time;
        }

        /// <summary>
        /// 音声再生完了コールバック
        /// </summary>
        public void AudioFinishCallback()
        {
            // Resets the play icon and hides the seek bar on the UI thread.
            Controller.RunOnUiThread(() =>
            {
                BtnAudioPlay.SetBackgroundImage(Resource.Mipmap.play);
                ShowAudioControlBar(false);
                // 再生できなかった場合もインジゲータを止める
                if (indicatorAudio != null)
                {
                    indicatorAudio.StopAnimating();
                }
                if (audioPlay != null && audioPlay.IsStop)
                {
                    return;
                }
            });
        }

        /// <summary>
        /// 音声が始まった時のコールバック
        /// </summary>
        public void AudioStartedCallback()
        {
            // Shared by the main and tile players. It stops the spinner created by the latest
            // StartAudio or tile tap.
            Controller.RunOnUiThread(() =>
            {
                if (indicatorAudio != null)
                {
                    indicatorAudio.StopAnimating();
                }
            });
        }

        ///  <summary>
        /// 再生するビューを表示
        /// </summary>
        /// <param name="sender">イベントオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void GetBtnVideoPlay_TouchUpInside(object sender, EventArgs e)
        {
            // The transition page uses ToVideoURL, which holds the page video or the last tapped
            // video tile.
            Controller.PerformSegue("to_trans", Controller);
        }

        /// <summary>
        /// 動画ダウンロード有無確認ボタンメソッド
        /// </summary>
        /// <param name="sender">イベントオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void GetBtnDownLoad_TouchUpInside(object sender, EventArgs e)
        {
            // Works as a toggle. With no active client it starts a download; otherwise it cancels
            // the current one. The list download uses the same field, so a tap here during a list
            // download cancels that transfer.
            if (downloadClient == null)
            {
                // Same naming as the existing-file check in initForWebService. The temp name adds
                // "_temp" before the extension.
                string path = string.IsNullOrEmpty(AudioURL) ? VideoURL : AudioURL;
                string dirPath = CommonFileNameConst.BASE_PERSONAL_PATH + "/"
                                + Controller.YqrCode.Substring(3, 13);
                string localfile = dirPath + "/"
                                + Controller.YqrCode + path.Substring(path.Length - 4);
                string tmpfile = dirPath + "/"
                                + Controller.YqrCode + "_temp" + path.Substring(path.Length - 4);
                // For a file already on disk the tap offers deletion instead. OK deletes it and
                // resets the icon, and the return keeps a download from starting.
                if (File.Exists(localfile))
                {
                    MessageBox.Show(Controller, LANG.getString("LANG_MSG_INFORMATION"), LANG.getString("LANG_MSG_DELETE_DOWNLOAD"), "OK", "Cancel", (msg) => {
                        File.Delete(localfile);
                        BtnDownLoad.SetBackgroundImage(Resource.Mipmap.download);
                        return;
                    }, null);
                    return;
                }
                
                // ディレクトりない場合
                if (!Directory.Exists(dirPath))
                {
                    // The per-book folder must exist before the file download writes into it.
                    Directory.CreateDirectory(dirPath);
                }
                // 一時ファイルは有る場合、削除
                if (File.Exists(tmpfile))
                {
                    // A leftover temp file from an interrupted run is removed first.
                    File.Delete(tmpfile);
                }
                // Downloads to the temp name, so the final name, which existence checks look for,
                // appears only after success.
                downloadClient = new WebClient();
                downloadClient.DownloadProgressChanged += downloadClient_DownloadProgressChanged;
                downloadClient.DownloadFileCompleted += downloadClient_DownloadFileCompleted;
                downloadClient.DownloadFileAsync(new Uri(path), tmpfile);
                BtnDownLoad.SetBackgroundImage(Resource.Mipmap.download_on);
            }
            else
            {
                downloadClient.CancelAsync();
            }
        }

        /// <summary>
        /// ダウンロード中の処理
        /// </summary>
        /// <param name="sender">イベントオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void downloadClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            Console.WriteLine("{0}% ({1}byte 中 {2}byte) ダウンロードが終了しました。", e.ProgressPercentage, e.TotalBytesToReceive, e.BytesReceived);
            // Shows the byte-based percentage next to the button.
            DownloadProcess.SetText(string.Format("{0}%", e.ProgressPercentage));

            // Cycles the icon every 20 progress events through three images: events 0–19 use the
            // first, 20–39 the second, 40–59 the third, then it starts over. The post-increment
            // counts the current event.
            switch (countOfDownload++ / 20 % 3)
            {
                case 0:
                    BtnDownLoad.SetBackgroundImage(Resource.Mipmap.download_on);
                    break;
                case 1:
                    BtnDownLoad.SetBackgroundImage(Resource.Mipmap.img5);
                    break;
                case 2:
                    BtnDownLoad.SetBackgroundImage(Resource.Mipmap.img6);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ダウンロードした時の処理
        /// </summary>
        /// <param name="sender">イベントオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void downloadClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // キャンセルされたか、エラー発生した時
            if (e.Cancelled || e.Error != null)
            {
                // On cancel or error the controller deletes files for this code and URL, and the
                // icon returns to its not-downloaded state.
                Console.WriteLine("キャンセルされました。");
                ((ShowDetailViewController)Controller).DeleteDownloadFileByYqrCode(
                    Controller.YqrCode,
                    string.IsNullOrEmpty(AudioURL) ? VideoURL : AudioURL);
                BtnDownLoad.SetBackgroundImage(Resource.Mipmap.download);
            }
            else
            {
                // ダウンロード完了の処理
                Console.WriteLine("ダウンロードが完了しました。");
                // On success the temp file is renamed to the final name built the same way as at
                // the start.
                BtnDownLoad.SetBackgroundImage(Resource.Mipmap.download_ok);
                string path = string.IsNullOrEmpty(AudioURL) ? VideoURL : AudioURL;
                string dirPath = CommonFileNameConst.BASE_PERSONAL_PATH + "/"
                                + Controller.YqrCode.Substring(3, 13);
                string localfile = dirPath + "/"
                                + Controller.YqrCode + path.Substring(path.Length - 4);
                string tmpfile = dirPath + "/"
                                + Controller.YqrCode + "_temp" + path.Substring(path.Length - 4);
                if (File.Exists(tmpfile))
                {
                    File.Move(tmpfile, localfile);
                }
            }
            //dispose前に破棄しないとアプリが落ちる
            downloadClient.Dispose();
            // A null field lets the next tap start a fresh download instead of cancelling.
            downloadClient = null;
            // Resets the icon animation and clears the percentage for the next download.
            countOfDownload = 0;
            DownloadProcess.SetText("");
        }

        /// <summary>
        /// ダウンロードキャンセル
        /// </summary>
        public void CancelDownloadByClose()
        {
            // Cancels whatever client is active, whether single-file or list.
            if (downloadClient != null)
            {
                downloadClient.CancelAsync();
            }
            // position above 0 means the list download is past its first item, so it is stopped
            // and its files removed. A cancelled list client also reaches StopDownLoadList through
            // its completion handler.
            if (position > 0)
            {
                isStop = true;
                StopDownLoadList();
            }
        }

        /// <summary>
        /// リスト一括ダウンロードメソッド
        /// </summary>
        /// <param name="sender">イベントオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void GetBtnDownLoadList_TouchUpInside(object sender, EventArgs e)
        {
            // ダウンロード済みの場合
            if ((bool)BtnDownLoadList.objData)
            {
                // All items are on disk: isStop is set at once, and only OK in the dialog deletes
                // the folder through StopDownLoadList.
                isStop = true;
                MessageBox.Show(Controller, LANG.getString("LANG_MSG_INFORMATION"), LANG.getString("LANG_MSG_DELETE_DOWNLOAD"), "OK", "Cancel", (msg) => {
                    StopDownLoadList();
                    return;
                }, null);
            }
            else if (position > 0 || downloadClient != null)
            {
                // A running transfer, or a list in progress, is stopped and its folder cleared.
                isStop = true;
                StopDownLoadList();
            }
            else
            {
                // Nothing running: clear the stop flag and start from the current position.
                isStop = false;
                StartDownLoadList();
            }
        }

        /// <summary>
        /// 一括ダウンロードの停止
        /// </summary>
        private void StopDownLoadList()
        {
            // Cancelling makes the completion handler run later with Cancelled set.
            if (downloadClient != null)
            {
                downloadClient.CancelAsync();
            }
            isStop = true;
            position = 0;
            // Only the folder built from the first item is cleared. Items whose section or sn
            // numbers differ live in other folders. An empty item list throws on index 0.
            string path = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + detailItemInfo[0].bookCd + "/"
                                + detailItemInfo[0].countryCd + detailItemInfo[0].bookCd
                                + int.Parse(detailItemInfo[0].sectionBang).ToString("D3")
                                + int.Parse(detailItemInfo[0].snBang).ToString("D3");
            // ダウンロードが終了していたら、ファイルを削除する
            if (Directory.Exists(path))
            {
                // Plain files are deleted first because Directory.Delete without recursion needs
                // an empty folder.
                DirectoryInfo di = new DirectoryInfo(path);
                foreach (FileInfo fi in di.GetFiles())
                {
                    fi.Delete();
                }
                Directory.Delete(path);
            }

            BtnDownLoadList.SetBackgroundImage(Resource.Mipmap.download);
            BtnDownLoadList.objData = false;
            DownloadListProcess.SetText(string.Empty);
        }

        /// <summary>
        /// 一括ダウンロードの開始
        /// </summary>
        private void StartDownLoadList()
        {
            // 停止
            if (isStop)
            {
                // Stops the chain when a stop was requested between items.
                return;
            }
            // Searches forward from position for the next item with audio and moves position
            // there. For items [none, audio, none, audio] at position 0 it picks 1, and after that
            // item finishes, position 2 leads to 3.
            int i = position;
            bool isFound = false;
            for (int j = i; j < detailItemInfo.Count; j++)
            {
                if (!string.IsNullOrEmpty(detailItemInfo[j].audioPath))
                {
                    position = j;
                    i = j;
                    isFound = true;
                    break;
                }
            }
            // 残りに音声がない場合、完了とする
            if (!isFound)
            {
                // No item with audio is left, so the list counts as fully downloaded.
                BtnDownLoadList.SetBackgroundImage(Resource.Mipmap.download_ok);
                DownloadListProcess.SetText(string.Empty);
                BtnDownLoadList.objData = true;
                position = 0;
                return;
            }

            string file = detailItemInfo[i].audioPath;
            string dirPath = CommonFileNameConst.BASE_PERSONAL_PATH + "/"
                                + detailItemInfo[i].bookCd + "/"
                                + detailItemInfo[i].countryCd + detailItemInfo[i].bookCd
                                + int.Parse(detailItemInfo[i].sectionBang).ToString("D3")
                                + int.Parse(detailItemInfo[i].snBang).ToString("D3");
            string localfile = dirPath + "/"
                                + detailItemInfo[i].countryCd + detailItemInfo[i].bookCd
                                + int.Parse(detailItemInfo[i].sectionBang).ToString("D3")
                                + int.Parse(detailItemInfo[i].snBang).ToString("D3")
                                + int.Parse(detailItemInfo[i].orderBy).ToString("D3")
                                + file.Substring(file.Length - 4);
            // サウンドファイルは有る場合、削除
            if (File.Exists(localfile))
            {
                // An existing file is deleted and downloaded again straight to its final name,
                // without a temp file.
                File.Delete(localfile);
            }
            // ディレクトりない場合
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            // Each item gets its own client. The completion handler starts the next item.
            downloadClient = new WebClient();
            downloadClient.DownloadProgressChanged += downloadClient_DownloadListChanged;
            downloadClient.DownloadFileCompleted += downloadClient_DownloadListCompleted;
            downloadClient.DownloadFileAsync(new Uri(file), localfile);
            BtnDownLoadList.SetBackgroundImage(Resource.Mipmap.download_on);
        }

        /// <summary>
        /// ダウンロード中
        /// </summary>
        /// <param name="sender">イベントオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void downloadClient_DownloadListChanged(object sender, DownloadProgressChangedEventArgs e)
        {

            // Progress counts items, not bytes: position 3 of 8 shows 37%. Position 0 shows
            // nothing.
            DownloadListProcess.SetText((position == 0) ? string.Empty : string.Format("{0}%", position * 100 / detailItemInfo.Count));

            // The icon is chosen by that percentage modulo 3, so 37 selects the second image.
            switch ((position * 100 / detailItemInfo.Count) % 3)
            {
                case 0:
                    BtnDownLoadList.SetBackgroundImage(Resource.Mipmap.download_on);
                    break;
                case 1:
                    BtnDownLoadList.SetBackgroundImage(Resource.Mipmap.img5);
                    break;
                case 2:
                    BtnDownLoadList.SetBackgroundImage(Resource.Mipmap.img6);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ダウンロード完了
        /// </summary>
        /// <param name="sender">イベントオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void downloadClient_DownloadListCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // キャンセルされたか、エラー発生した時
            if (e.Cancelled || e.Error != null)
            {
                // An error or cancel ends the whole list and deletes its folder through
                // StopDownLoadList.
                Console.WriteLine("キャンセルされました。");
                // ダウンロード停止
                StopDownLoadList();
                BtnDownLoadList.SetBackgroundImage(Resource.Mipmap.download);
                BtnDownLoadList.objData = false;
                DownloadListProcess.SetText(string.Empty);
            }
            else
            {
                // ダウンロード中止の処理
                if (isStop)
                {
                    // A stop asked for while this item finished: reset the icon and position and
                    // return before the disposal block at the end.
                    BtnDownLoadList.SetBackgroundImage(Resource.Mipmap.download);
                    position = 0;
                    return;
                }
                // ダウンロード完了の処理
                Console.WriteLine("ダウンロードが完了しました。");
                // Moves past the finished item. StartDownLoadList then skips items without audio.
                position++;
                if (position <= detailItemInfo.Count - 1)
                {
                    StartDownLoadList();
                }
                else
                {
                    // The last item finished, so the list shows as downloaded.
                    BtnDownLoadList.SetBackgroundImage(Resource.Mipmap.download_ok);
                    DownloadListProcess.SetText(string.Empty);
                    BtnDownLoadList.objData = true;
                    position = 0;
                }
            }

            // StartDownLoadList may already have put a new client in the field. Disposing only
            // when the field still holds the sender keeps that new client alive.
            if (downloadClient == sender)
            {
                //dispose前に破棄しないとアプリが落ちる
                downloadClient.Dispose();
                downloadClient = null;
            }
        }

        /// <summary>
        /// 画面上にある音声コントロールボタンが押す時の処理
        /// </summary>
        /// <param name="sender">イベントオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void GetAudioBtnPlayDown(object sender, EventArgs e)
        {
            // 再生中する場合
            if (audioPlay.IsReady())
            {
                // Reached only after a play started earlier; otherwise the else branch starts
                // playback. The button is visible only after audioPlay was created.
                audioPlay.PlayOrPauseAudio();
                // プレイ・非プレイ間0.5S以上空ける（再生完了し時に必ずコールバックするー＞プレイ）
                System.Threading.Thread.Sleep(500);
                if (audioPlay.IsPlaying)
                {
                    BtnAudioPlay.SetBackgroundImage(Resource.Mipmap.play_on);
                    ShowAudioControlBar(true);
                }
                else
                {
                    BtnAudioPlay.SetBackgroundImage(Resource.Mipmap.play);
                    ShowAudioControlBar(false);
                }
            }
            else
            {
                BtnAudioPlay.SetBackgroundImage(Resource.Mipmap.play_on);
                // First press when autoplay did not run: start playback and show the playing icon.
                StartAudio();
            }
        }

        /// <summary>
        /// 音声コントロールView表示制御
        /// </summary>
        /// <param name="isShow">表示するかどうか</param>
        private void ShowAudioControlBar(bool isShow)
        {
            if (isShow)
            {
                // Shows the seek bar while audio plays and hides it otherwise.
                AudioControlView.SetHidden(false);
            }
            else
            {
                AudioControlView.SetHidden(true);
            }
        }

        /// <summary>
        /// 音声の開始
        /// </summary>
        public void StartAudio()
        {
            // The path comes from CommonFunction.GetDownLoadLink with the URL and the current
            // code.
            string path = CommonFunction.GetDownLoadLink(AudioURL, Controller.YqrCode);
            // A new spinner for this start. AudioStartedCallback or AudioFinishCallback stops it.
            indicatorAudio = new MyActivityIndicatorView(Controller, View);
            // Uses audioPlay as created in the detail callback, which runs before any call here.
            audioPlay.StartPlayback(path);
            ShowAudioControlBar(true);

            // Briefly blocks the calling thread after starting playback.
            System.Threading.Thread.Sleep(50);
        }

        /// <summary>
        /// 音声の終了
        /// </summary>
        public void CloseAudio()
        {
            // Closes both players and sets them to null, so later callbacks see no player, then
            // stops speech.
            if (audioPlay != null)
            {
                audioPlay.AudioPlayerClose();
                audioPlay = null;
            }
            if (pageAudioPlay != null)
            {
                pageAudioPlay.AudioPlayerClose();
                pageAudioPlay = null;
            }
            // 読み上げ終了
            if (speech != null)
            {
                speech.Stop();
            }
        }
        /// <summary>
        /// 画面を消す時、音声を停止する
        /// </summary>
        public void PageCloseAudio()
        {

            // Closes only the main player, resets its icon and waits 300 ms before dropping it.
            // The tile player is left open.
            if (audioPlay != null)
            {
                audioPlay.AudioPlayerClose();
                BtnAudioPlay.SetBackgroundImage(Resource.Mipmap.play);
                System.Threading.Thread.Sleep(300);
                audioPlay = null;
            }
            // 読み上げ終了
            if (speech != null)
            {
                // Speech is stopped whether or not a player existed.
                speech.Stop();
            }
        }
        /// <summary>
        /// 画面から離れる時、音声を停止する
        /// </summary>
        public void PagePauseAudio(bool isPause)
        {

            // true pauses and false resumes the main player. The 300 ms wait happens only when a
            // player exists.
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
        /// ページを移動る時確認
        /// </summary>
        public bool IsAudioPlaying()
        {
            // With no player, reports not playing.
            if (audioPlay == null)
            {
                return false;
            }
            return audioPlay.IsPlaying;
        }
    }
}
