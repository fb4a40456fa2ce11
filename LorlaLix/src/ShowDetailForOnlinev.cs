/*
 * Shows one online item's detail page on Android and lets the user play or download its video. The
 * constructor reads the item from the controller's ObjectData. That is either one entity or a list
 * indexed by YqrCode. It then logs the item to the user's history file, sets the onlineYqr key on
 * the controller and builds the layout in uiConfig. Prev and Next step YqrCode by one and ask the
 * controller to rebuild the page. One WebClient field carries downloads: the download button
 * starts or cancels them, progress events animate the button, and completion moves the temporary
 * file into place and clears the client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using FileSystem;
using Newtonsoft.Json;

namespace LorlaLix
{
    /// <summary>
    /// Android用オンvページ画面を定義する
    /// </summary>
    public class ShowDetailForOnlinev : BaseShowDetail
    {
        /// <summary>
        /// Non-null only while a download is running; the download click handler uses this to
        /// choose between starting and cancelling, and the completion handler sets it back to null.
        /// </summary>
        private WebClient downloadClient;
        /// <summary>
        /// Download button whose icon shows the state: idle, one of three progress frames, or
        /// finished.
        /// </summary>
        private MyButton BtnDownLoad;
        /// <summary>
        /// Percentage text shown during a download and emptied when it completes.
        /// </summary>
        private MyLabel DownloadProcess;
        /// <summary>
        /// Counts progress events of the current download so the button icon can cycle; reset to 0
        /// on completion.
        /// </summary>
        private long countOfDownload = 0;

        /// <summary>
        /// Whole list parsed from ObjectData when YqrCode is set; Prev and Next walk it by index.
        /// </summary>
        private List<OnlinevDetailEntity> OnlineListInfo { get; set; }
        private MyView HeadView { get; set; }
        /// <summary>
        /// VideoURL
        /// </summary>
        public string VideoURL { get; set; }

        /// <summary>
        /// オンv画面のコンストラクタ
        /// </summary>
        /// <param name="view">実際のビューオブジェクト</param>
        /// <param name="controller">コントローラ</param>
        public ShowDetailForOnlinev(RelativeLayout view, BaseController controller) :
            base(view, controller, LANG.getString("LANG_TITLE_DETAILINFO"))
        {
            OnlinevDetailEntity entity = null;
            // With a YqrCode, ObjectData holds a JSON array and YqrCode is the decimal index of
            // the shown item; without one, ObjectData holds a single item.
            if (this.Controller.ObjectData != null && !string.IsNullOrEmpty(this.Controller.YqrCode))
            {
                OnlineListInfo = JsonConvert.DeserializeObject<List<OnlinevDetailEntity>>(this.Controller.ObjectData.ToString());
                // Index 0 has no predecessor, so Prev is disabled there.
                if (controller.YqrCode.Equals("0"))
                {
                    SetEnableForPrev(false);
                }
                else
                {
                    SetEnableForPrev(true);
                }

                // The last index disables Next: with 5 items, YqrCode "4" matches (5 - 1).
                if (controller.YqrCode.Equals((OnlineListInfo.Count - 1).ToString()))
                {
                    SetEnableForNext(false);
                }
                else
                {
                    SetEnableForNext(true);
                }
                this.NextBtn.Click += new EventHandler(btnNext_Click);
                this.PrevBtn.Click += new EventHandler(btnPrev_Click);
                // int.Parse throws on a non-numeric code, and the list indexer throws for an index
                // outside 0..Count-1.
                entity = OnlineListInfo[int.Parse(controller.YqrCode)];
            }
            else if (this.Controller.ObjectData != null)
            {
                entity = JsonConvert.DeserializeObject<OnlinevDetailEntity>(this.Controller.ObjectData.ToString());
            }
            this.Controller.BackToInfo = "onlinev";
            // 履歴情報
            string rirekiFile = CommonFileNameConst.JSON_PATH_ONLINEV_RIREKI + Common.UserId + ".json";
            // History is kept per user in a file named from the path constant, the user id and
            // ".json"; entity is dereferenced from here on, so one of the branches above must have
            // set it.
            FileSystemForOnlinevRireki.WriteJsonForRireki(rirekiFile, Common.UserId, entity);
            ((ShowDetailViewController)this.Controller).onlineYqr = entity.countyCd + entity.onlineGrpCd +
                                                                    entity.sectionBang.PadLeft(3, '0') +
                                                                    entity.snBang.PadLeft(3, '0');
            // The onlineYqr key set just above joins countyCd, onlineGrpCd and the section and sn
            // numbers left-padded to three digits, so sectionBang "7" and snBang "12" end it in
            // "007012"; uiConfig builds file paths from it, so it must be set first.
            uiConfig(entity);
            initForWebService();
        }
        /// <summary>
        /// 画面表示処理
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            // Finds the position whose index text equals YqrCode; a code outside 0..Count-1
            // matches nothing and the click does nothing.
            for (int i = 0; i < OnlineListInfo.Count; i++)
            {
                if (i.ToString().Equals(this.Controller.YqrCode))
                {
                    // Steps back one index; the constructor disables Prev at index 0.
                    this.Controller.YqrCode = (i - 1) + "";
                    // Clears the current content and detaches Prev and Next from their header view
                    // before ReViewOnlinevPage is asked to show the new index.
                    this.ScrollView.RemoveAllViews();
                    var headView = (MyView)this.PrevBtn.Parent;
                    headView.RemoveView(this.PrevBtn);
                    headView.RemoveView(this.NextBtn);
                    ((ShowDetailViewController)this.Controller).ReViewOnlinevPage();
                    break;
                }
            }
        }

        /// <summary>
        /// 画面表示処理
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Same search as btnPrev_Click but moving forward; the constructor disables Next on
            // the last index.
            for (int i = 0; i < OnlineListInfo.Count; i++)
            {
                if (i.ToString().Equals(this.Controller.YqrCode))
                {
                    this.Controller.YqrCode = (i + 1) + "";
                    this.ScrollView.RemoveAllViews();
                    var headView = (MyView)this.PrevBtn.Parent;
                    headView.RemoveView(this.PrevBtn);
                    headView.RemoveView(this.NextBtn);
                    ((ShowDetailViewController)this.Controller).ReViewOnlinevPage();
                    break;
                }
            }
        }

        /// <summary>
        /// 画面表示処理
        /// </summary>
        public void uiConfig(OnlinevDetailEntity entity)
        {
            // Builds the page top to bottom inside ScrollView: a black header with cover image and
            // play button, then title, content, the download button and its percentage label.
            this.SetTitleText(entity.title);
            VideoURL = entity.videoPath;
            HeadView = new MyView(Controller);
            // The header height is 70% of screen width, so a 1000 px wide screen gives a 700 px
            // header.
            HeadView.SetFrame(0, CommonTool.CommonConst.INTERVAL, Common.ScreenWidth, (float)(Common.ScreenWidth * 0.7));
            HeadView.SetBackgroundColor(Color.Black);
            this.ScrollView.AddSubview(HeadView);

            MyImageView imgOnvBook = new MyImageView(Controller);
            imgOnvBook.SetFrame(0, 0, HeadView.LayoutParameters.Width, HeadView.LayoutParameters.Height);
            // The bundled placeholder shows until the bookPic image, when there is one, loads
            // asynchronously into the same view.
            imgOnvBook.SetImageFromFile(Resource.Drawable.ic_item);
            if (!string.IsNullOrEmpty(entity.bookPic))
            {
                BaseService.ShowUriPictureAsync(entity.bookPic, imgOnvBook, CommonTool.CommonConst.LOAD_TYPE_UIIMG);
            }
            HeadView.AddSubview(imgOnvBook);

            // The play button appears only when the item has a video path.
            if (!string.IsNullOrEmpty(entity.videoPath))
            {
                MyButton btnVideoPlay = new MyButton(Controller);
                btnVideoPlay.ClearBackgroundColor();
                // A 3 x INTERVAL square centred in the header: with INTERVAL 20 and width 1000, x
                // = 500 - 30 = 470 and the side is 60.
                btnVideoPlay.SetFrame((float)(Common.ScreenWidth / 2f - 1.5 * CommonTool.CommonConst.INTERVAL), (float)(HeadView.LayoutParameters.Height / 2 - 1.5 * CommonTool.CommonConst.INTERVAL), 3 * CommonTool.CommonConst.INTERVAL, 3 * CommonTool.CommonConst.INTERVAL);
                btnVideoPlay.SetBackgroundImage(Resource.Drawable.video_play_ic);
                btnVideoPlay.Click += GetBtnVideoPlay_TouchUpInside;
                HeadView.AddSubview(btnVideoPlay);
            }

            MyLabel lblBookInfo = new MyLabel(Controller);
            // Font sizes scale from INTERVAL: 19/20 here, 17/20 for the content and 10/20 for the
            // percentage, giving 19, 17 and 10 at INTERVAL 20.
            lblBookInfo.SetTextFontSizeBold(CommonTool.CommonConst.INTERVAL * 19f / 20);
            lblBookInfo.SetTextColor(Color.DarkGray);
            lblBookInfo.SetFrame(CommonTool.CommonConst.INTERVAL, HeadView.GetRectPosition() + CommonTool.CommonConst.INTERVAL, Common.ScreenWidth - 4 * CommonTool.CommonConst.INTERVAL, 2 * CommonTool.CommonConst.INTERVAL);
            lblBookInfo.SetText(entity.title);
            this.ScrollView.AddSubview(lblBookInfo);

            MyLabel lblPagePartInfo = new MyLabel(Controller);
            lblPagePartInfo.SetMultiLines();
            // Placed one INTERVAL below the title's GetRectPosition and sized in height from its
            // text, since content length varies.
            lblPagePartInfo.SetRectForAutoHeight(CommonTool.CommonConst.INTERVAL, lblBookInfo.GetRectPosition() + CommonTool.CommonConst.INTERVAL, Common.ScreenWidth - 2 * CommonTool.CommonConst.INTERVAL);
            lblPagePartInfo.ClearBackgroundColor();
            lblPagePartInfo.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 17f / 20);
            lblPagePartInfo.SetTextColor(Color.Gray);
            lblPagePartInfo.SetText(entity.content);
            ScrollView.AddSubview(lblPagePartInfo);

            this.BtnDownLoad = new MyButton(Controller);
            // Sits at the right of the title row as a 2 x INTERVAL square starting 3.5 x INTERVAL
            // from the right edge, so x = 930 at width 1000 and INTERVAL 20.
            this.BtnDownLoad.SetFrame(Common.ScreenWidth - CommonTool.CommonConst.INTERVAL * 70f / 20, HeadView.GetRectPosition() + CommonTool.CommonConst.INTERVAL, CommonTool.CommonConst.INTERVAL * 2, CommonTool.CommonConst.INTERVAL * 2);
            this.BtnDownLoad.ClearBackgroundColor();
            this.BtnDownLoad.SetBackgroundImage(Resource.Drawable.download_ic);
            this.BtnDownLoad.Click += GetBtnDownLoad_TouchUpInside;
            // The button is added in every case and only hidden when there is no video, so
            // BtnDownLoad is set for the download handlers.
            if (string.IsNullOrEmpty(VideoURL))
            {
                this.BtnDownLoad.SetHidden(true);
            }
            this.ScrollView.AddSubview(this.BtnDownLoad);

            this.DownloadProcess = new MyLabel(Controller);
            // Percentage label 1.5 x INTERVAL wide against the right edge, one INTERVAL lower than
            // the download button.
            this.DownloadProcess.SetFrame(Common.ScreenWidth - CommonTool.CommonConst.INTERVAL * 30f / 20, HeadView.GetRectPosition() + 2 * CommonTool.CommonConst.INTERVAL, CommonTool.CommonConst.INTERVAL * 30f / 20, CommonTool.CommonConst.INTERVAL);
            this.DownloadProcess.ClearBackgroundColor();
            this.DownloadProcess.SetTextAlignment(GravityFlags.Bottom | GravityFlags.Left);
            this.DownloadProcess.SetTextFontSize(CommonTool.CommonConst.INTERVAL * 10f / 20);
            this.ScrollView.AddSubview(this.DownloadProcess);

            if (!string.IsNullOrEmpty(VideoURL))
            {
                // Same path rule as the download code: the folder is the 13 characters of
                // onlineYqr from index 3, and the name is onlineYqr plus the last four characters
                // of VideoURL, such as ".mp4". The file only takes this name after a finished
                // download, so its presence marks the item as downloaded.
                string localFileName = CommonFileNameConst.BASE_PERSONAL_PATH + "/" +
                    ((ShowDetailViewController)Controller).onlineYqr.Substring(3, 13) + "/" +
                    ((ShowDetailViewController)Controller).onlineYqr + VideoURL.Substring(VideoURL.Length - 4);
                if (File.Exists(localFileName))
                {
                    this.BtnDownLoad.SetBackgroundImage(Resource.Drawable.download_over_ic);
                }
            }

        }

        /// <summary>
        /// サービスの初期化処理を行う
        /// </summary>
        public void initForWebService()
        {
        }

        private void GetBtnVideoPlay_TouchUpInside(object sender, EventArgs e)
        {
            // Opens the "to_trans" segue, passing the controller itself.
            Controller.PerformSegue("to_trans", Controller);
        }

        private void GetBtnDownLoad_TouchUpInside(object sender, EventArgs e)
        {
            // A null client means no download is running, so the click either offers deletion or
            // starts a download; otherwise it cancels the running one.
            if (downloadClient == null)
            {
                string url = VideoURL;
                string fileFolder = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + ((ShowDetailViewController)Controller).onlineYqr.Substring(3, 13);
                string localfile = fileFolder + "/" + ((ShowDetailViewController)Controller).onlineYqr + url.Substring(url.Length - 4);
                // Downloads land in a "_temp" file first, so the final name exists only once a
                // transfer has completed.
                string localTempfile = fileFolder + "/" + ((ShowDetailViewController)Controller).onlineYqr + "_temp" + url.Substring(url.Length - 4);

                // An existing final file turns the click into a delete prompt; only OK deletes it
                // and restores the idle icon, and nothing is downloaded.
                if (File.Exists(localfile))
                {

                    MessageBox.Show(this.Controller, LANG.getString("LANG_MSG_INFORMATION"), LANG.getString("LANG_MSG_DELETE_DOWNLOAD"), "OK", "Cancel", delegate (string msg) {
                        File.Delete(localfile);
                        this.BtnDownLoad.SetBackgroundImage(Resource.Drawable.download_ic);

                    }, null);
                    return;
                }
                else
                {
                    //下载文件 
                    if (!Directory.Exists(fileFolder))
                    {
                        Directory.CreateDirectory(fileFolder);
                    }
                    // A leftover temp file from an earlier attempt is removed before the new
                    // transfer writes to that name.
                    if (File.Exists(localTempfile))
                    {
                        File.Delete(localTempfile);
                    }

                    this.downloadClient = new WebClient();
                    downloadClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(downloadClient_DownloadProgressChanged);
                    downloadClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(downloadClient_DownloadFileCompleted);
                    // DownloadFileAsync returns at once; progress and completion arrive through
                    // the two handlers wired above.
                    downloadClient.DownloadFileAsync(new Uri(url), localTempfile);
                    this.BtnDownLoad.SetBackgroundImage(Resource.Drawable.download_process1_ic);
                }

            }
            else
            {
                // ダウンロード中止
                this.downloadClient.CancelAsync();
            }
        }

        private void downloadClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Each progress step goes to the console as well as to the label.
            Console.WriteLine("{0}% ({1}byte 中 {2}byte) ダウンロードが終了しました。", e.ProgressPercentage, e.TotalBytesToReceive, e.BytesReceived);
            this.DownloadProcess.SetText(string.Format("{0}%", e.ProgressPercentage));
            // Each icon is held for 20 progress events: events 0-19 show frame 1, 20-39 frame 2,
            // 40-59 frame 3, and event 60 returns to frame 1.
            switch ((countOfDownload++ / 20) % 3)
            {
                case 0:
                    this.BtnDownLoad.SetBackgroundImage(Resource.Drawable.download_process1_ic);
                    break;
                case 1:
                    this.BtnDownLoad.SetBackgroundImage(Resource.Drawable.download_process2_ic);
                    break;
                case 2:
                    this.BtnDownLoad.SetBackgroundImage(Resource.Drawable.download_process3_ic);
                    break;
                default:
                    break;
            }
        }

        private void downloadClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Cancel and failure both pass the key and URL to the controller's
            // DeleteDownloadFileByYqrCode and restore the idle icon.
            if (e.Cancelled || e.Error != null)
            {
                ((ShowDetailViewController)Controller).DeleteDownloadFileByYqrCode(((ShowDetailViewController)Controller).onlineYqr, VideoURL);
                this.BtnDownLoad.SetBackgroundImage(Resource.Drawable.download_ic);

            }
            else
            {
                this.BtnDownLoad.SetBackgroundImage(Resource.Drawable.download_over_ic);
                string url = VideoURL;
                string fileFolder = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + ((ShowDetailViewController)Controller).onlineYqr.Substring(3, 13);
                string localfile = fileFolder + "/" + ((ShowDetailViewController)Controller).onlineYqr + url.Substring(url.Length - 4);
                string localTempfile = fileFolder + "/" + ((ShowDetailViewController)Controller).onlineYqr + "_temp" + url.Substring(url.Length - 4);
                // The temp file is renamed to the final name the page checks for; the paths are
                // rebuilt by the same rule as in the click handler.
                if (File.Exists(localTempfile))
                {
                    File.Move(localTempfile, localfile);
                }
            }
            // Clearing the client after every outcome lets the next click start a new download;
            // the counter and label reset with it.
            this.downloadClient.Dispose();
            this.downloadClient = null;
            countOfDownload = 0;
            this.DownloadProcess.SetText("");
        }

        public void CancelDownloadByClose()
        {
            // This acts only while a download runs. The cancelled transfer then reaches the
            // completion handler with Cancelled set, which resets the client and icon.
            if (this.downloadClient != null)
            {
                this.downloadClient.CancelAsync();
            }
        }
    }
}
