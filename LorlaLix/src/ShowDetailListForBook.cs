/*
 * Builds a native screen for one book. It has a header with the cover, labels, a counter button,
 * an optional store popup, an optional homework button and a bulk-download button. Below the
 * header are a section tab strip and a list of entries. Web-service calls run on Task.Run, and
 * every view change is posted back with Controller.RunOnUiThread. The bulk download is a chain
 * driven by the fields position, positionSub, isMainDone and isStop: each WebClient completion
 * calls StartDownLoadList again until the cursor passes the last item, and stopping deletes the
 * book's folder. Section tabs re-filter the already fetched listInfo by a section number parsed
 * from each entry's yqrCd.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CommonTool;
using FileSystem;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;

namespace LorlaLix
{
    public class ShowDetailListForBook : BaseShowDetailList
    {
        /// <summary>
        /// Container for every header control; child frames are in its coordinates, and its height
        /// of 7.5 * INTERVAL matches the cover picture.
        /// </summary>
        private MyView HeadView { get; set; }

        /// <summary>
        /// Full entry list fetched once on a background task; sectionBtn_Click filters this copy
        /// instead of fetching again.
        /// </summary>
        private List<BookRirekiEntity> listInfo { get; set; }

        /// <summary>
        /// Download items, each with an optional main urlPath and an optional selItemList of
        /// sub-items; null until the fetch returns, and the download button stays hidden unless it
        /// holds at least one entry, so the download handlers can index it from 0.
        /// </summary>
        private List<BookDownloadUrlEntity> detailItemInfo { get; set; }

        /// <summary>
        /// The WebClient for the file currently downloading; it is non-null only between
        /// StartDownLoadList creating it and the completed handler disposing it, so the button
        /// handler treats non-null as "download running".
        /// </summary>
        private WebClient downloadClient = null;
        /// <summary>
        /// Its objData holds a Boolean: true when every expected file is on disk, false otherwise;
        /// the click handler casts it back to choose delete or download.
        /// </summary>
        private MyButton BtnDownLoadList = null;
        /// <summary>
        /// Shows the percentage text written by the progress handler and is cleared when the chain
        /// stops or finishes.
        /// </summary>
        private MyLabel DownloadListProcess = null;
        private MyImageView BookPic = null;
        /// <summary>
        /// Created only when the section list is non-empty; sectionBtn_Click walks its children to
        /// restyle the tabs.
        /// </summary>
        private MyHScrollView ScrollSection = null;

        /// <summary>
        /// Copied from the master entity in initForWebService and passed on to
        /// getBookListFromWebService by the constructor.
        /// </summary>
        private string BookMei { get; set; }

        private string BookPicURL { get; set; }

        /// <summary>
        /// Set to halt the download chain: StartDownLoadList returns at once and the completed
        /// handler resets counters instead of continuing.
        /// </summary>
        private bool isStop = false;
        /// <summary>
        /// Index into detailItemInfo of the item the next StartDownLoadList call works on; it is
        /// advanced before the file starts downloading, and it also feeds the percentage and the
        /// "download running" checks.
        /// </summary>
        private int position = 0;
        /// <summary>
        /// Index of the next sub-item to try within the current item's selItemList; reset to 0
        /// whenever position moves to the next item.
        /// </summary>
        private int positionSub = 0;
        /// <summary>
        /// True once the current item's main file has been queued, so the next step moves on to
        /// that item's sub-items instead of the main file again.
        /// </summary>
        private bool isMainDone = false;
        /// <summary>
        /// Counts progress events only to pick the animated cloud frame; reset to 0 when the chain
        /// ends.
        /// </summary>
        private long countOfDownload = 0;

        public ShowDetailListForBook(RelativeLayout view, BaseController controller, string title)
            : base(view, controller, title)
        {
            // Any ispage value other than "0" means the page is shown as web content: the web UI
            // is loaded, SetMethodByJs is registered and the constructor returns before any native
            // view or field is set up.
            if (!"0".Equals(Common.PageIsWebInfo.showListForBook.ispage))
            {
                this.uiConfigForWeb(Common.PageIsWebInfo.showListForBook.url);
                Controller.setMethodByJs = SetMethodByJs;
                return;
            }
            // On the native path, BackToInfo is set to "book" before uiConfig builds the header
            // and moves the base scroll view.
            Controller.BackToInfo = "book";
            this.uiConfig();

            // Without ObjectData only the empty header with the no_photo cover is shown and
            // nothing is fetched.
            if (Controller.ObjectData != null)
            {
                // ObjectData is turned back into a BookMastInfoEntity from its string form.
                // initForWebService must run first: it needs HeadView from uiConfig, and it sets
                // BookMei and BookPicURL, which the next call passes as arguments.
                BookMastInfoEntity mast = JsonConvert.DeserializeObject<BookMastInfoEntity>(controller.ObjectData.ToString());
                this.initForWebService(mast);
                this.getBookListFromWebService(mast.countyCd, mast.bookCd, BookMei, BookPicURL);
            }
        }

        /// <summary>
        /// Creates the header box and the placeholder cover, then places the base ScrollView below
        /// the header; getBookListFromWebService moves that scroll view again once a section strip
        /// exists.
        /// </summary>
        public void uiConfig()
        {
            HeadView = new MyView(Controller);
            HeadView.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, Common.ScreenWidth - 2f * CommonConst.INTERVAL, (float)(CommonConst.INTERVAL * 7.5));
            HeadView.ClearBackgroundColor();
            this.View.AddSubview(HeadView);

            BookPic = new MyImageView(Controller);
            BookPic.SetFrame(0, 0, CommonConst.INTERVAL * 6, (float)(CommonConst.INTERVAL * 7.5));
            BookPic.SetImageFromFile(Resource.Drawable.no_photo, ImageView.ScaleType.FitXy);
            HeadView.AddSubview(BookPic);

            // With INTERVAL 40 the header runs from y 40 to 340 (top margin plus 7.5 * INTERVAL),
            // so a top of 2 * 40 + 40 * 15 / 2 = 380 leaves one INTERVAL gap; the height subtracts
            // 11.5 * INTERVAL, leaving 2 * INTERVAL free at the bottom.
            this.ScrollView.SetFrame(0, 2 * CommonConst.INTERVAL + CommonConst.INTERVAL * 15 / 2, Common.ScreenWidth, this.View.LayoutParameters.Height - (4 * CommonConst.INTERVAL + CommonConst.INTERVAL * 15 / 2));
        }

        /// <summary>
        /// Fills the header from the master entity. It adds synchronous labels and buttons, starts
        /// two background checks that can add a homework button and reveal the download button, and
        /// records BookMei and BookPicURL before returning.
        /// </summary>
        public void initForWebService(BookMastInfoEntity mastInfo)
        {
            this.SetTitleText(mastInfo.bookMei);

            MyLabel lblBookType = new MyLabel(Controller);
            // x starts at 7 * INTERVAL because the cover occupies the first 6 * INTERVAL of the
            // header.
            lblBookType.SetFrame(CommonConst.INTERVAL * 7, CommonConst.INTERVAL / 8, (float)(CommonConst.INTERVAL * 1.3), CommonConst.INTERVAL * 3 / 4);
            lblBookType.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Red, CommonConst.INTERVAL / 2);
            lblBookType.SetText(mastInfo.bookType);
            lblBookType.SetTextAlignment(GravityFlags.Center);
            lblBookType.SetTextFontSize(CommonConst.INTERVAL * 2 / 5);
            this.HeadView.AddSubview(lblBookType);

            // The label draws the heart icon at its left and shows saleKiniiriKount as its
            // starting text.
            MyLabel lblOkiniiri = new MyLabel(Controller, HeadView);
            lblOkiniiri.SetFrame(CommonConst.INTERVAL * 9, CommonConst.INTERVAL / 8, Common.ScreenWidth - CommonConst.INTERVAL * 10 - 4 * CommonConst.INTERVAL, CommonConst.INTERVAL * 3 / 4);
            lblOkiniiri.AddLeftImageForLabel(Resource.Drawable.heart_icon_off, (float)(CommonConst.INTERVAL / 10.0), CommonConst.INTERVAL * 3 / 5, mastInfo.saleKiniiriKount);
            lblOkiniiri.SetTextFontSize(CommonConst.INTERVAL / 2);
            lblOkiniiri.SetTextColor(Color.DarkGray);
            this.HeadView.AddSubview(lblOkiniiri);

            // A transparent button with exactly the label's frame is laid over lblOkiniiri, so a
            // tap on the label area reaches this button.
            MyButton btnOkiniiri = new MyButton(Controller);
            btnOkiniiri.ClearBackgroundColor();
            btnOkiniiri.SetFrame(CommonConst.INTERVAL * 9, CommonConst.INTERVAL / 8, Common.ScreenWidth - CommonConst.INTERVAL * 10 - 4 * CommonConst.INTERVAL, CommonConst.INTERVAL * 3 / 4);
            // The count-up call runs off the UI thread, and whatever string it returns replaces
            // the label text on the UI thread; each tap sends its own call.
            btnOkiniiri.Click += delegate(object sender, EventArgs e)
            {
                System.Threading.Tasks.Task.Run(() =>
                {
                    var newCount = WebMstService.countupOkiniiri(Controller
                            , mastInfo.countyCd, mastInfo.bookCd);

                    Controller.RunOnUiThread(() =>
                    {
                        lblOkiniiri.SetText(newCount);
                    });
                });
            };
            this.HeadView.AddSubview(btnOkiniiri);

            // The buy button appears only when at least one of the three sale URLs is non-empty;
            // saleBook_Click checks the same condition again.
            if (!String.IsNullOrEmpty(mastInfo.saleUrl_1)
               || !String.IsNullOrEmpty(mastInfo.saleUrl_2)
               || !String.IsNullOrEmpty(mastInfo.saleUrl_3))
            {
                MyButton btnBuy = new MyButton(Controller, HeadView);
                // Placed flush with the header's right edge, 3 * INTERVAL wide; the homework
                // button added later starts at 4.5 * INTERVAL from that edge, leaving half an
                // INTERVAL between them.
                btnBuy.SetFrame(this.HeadView.LayoutParameters.Width - 3 * CommonConst.INTERVAL, 0
                    , 3 * CommonConst.INTERVAL, CommonConst.INTERVAL);
                btnBuy.ClearBackgroundColor();
                // saleBook_Click reads the master entity back from objData, so this assignment
                // must stay in place for the popup to work.
                btnBuy.objData = mastInfo;
                btnBuy.Click += saleBook_Click;
                this.HeadView.AddSubview(btnBuy);

                MyLabel lblBuy = new MyLabel(Controller);
                lblBuy.SetBackgroundResource(Resource.Drawable.zairyobtn_bg);
                lblBuy.SetTextColor(Color.White);
                lblBuy.SetPadding((int)CommonConst.INTERVAL * 3 / 4, 0, 0, 0);
                lblBuy.SetText(LANG.getString("LANG_BOOK_SHOP_BUY"));
                lblBuy.SetTextFontSizeBold(CommonConst.INTERVAL / 2);
                lblBuy.SetTextAlignment(GravityFlags.Center);
                lblBuy.SetFrame(0, 0, 3 * CommonConst.INTERVAL, CommonConst.INTERVAL);
                btnBuy.AddSubview(lblBuy);
            }

            MyLabel lblTitle = new MyLabel(Controller);
            lblTitle.Text = mastInfo.bookMei;
            lblTitle.SetFrame(CommonConst.INTERVAL * 7, CommonConst.INTERVAL, Common.ScreenWidth - CommonConst.INTERVAL * 8 - CommonConst.INTERVAL, CommonConst.INTERVAL);
            this.HeadView.AddSubview(lblTitle);

            // Multi-line, top-aligned text area of up to six lines under the title, from y 2.05 *
            // INTERVAL, within the header's 7.5 * INTERVAL height.
            MyLabel lblBikou = new MyLabel(Controller);
            lblBikou.SetFrame(CommonConst.INTERVAL * 7, (float)(CommonConst.INTERVAL * 2.05), Common.ScreenWidth - CommonConst.INTERVAL * 8 - CommonConst.INTERVAL, (float)(CommonConst.INTERVAL * 3.9));
            lblBikou.SetSingleLine(false);
            lblBikou.SetLines(6);
            lblBikou.Text = mastInfo.bikou;
            lblBikou.ClearBackgroundColor();
            lblBikou.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
            lblBikou.SetTextAlignment(GravityFlags.Top);
            lblBikou.SetTextColor(Color.DarkGray);
            this.HeadView.AddSubview(lblBikou);

            // Starts hidden with the off icon; only the download-list fetch below can reveal it,
            // which guarantees objData is set by ShowDownloadIcon before any click.
            this.BtnDownLoadList = new MyButton(Controller, this.HeadView);
            this.BtnDownLoadList.SetFrame(this.HeadView.LayoutParameters.Width - CommonConst.INTERVAL * 60 / 20
                , CommonConst.INTERVAL * 6, CommonConst.INTERVAL * 30 / 20, CommonConst.INTERVAL * 30 / 20);
            this.BtnDownLoadList.ClearBackgroundColor();
            this.BtnDownLoadList.SetBackgroundImage(Resource.Drawable.cloud_icon_off);
            this.BtnDownLoadList.Click += GetBtnDownLoadList_TouchUpInside;
            this.BtnDownLoadList.SetHidden(true);
            this.HeadView.AddSubview(this.BtnDownLoadList);

            // The percentage label sits to the right of the download button at y 6.5 * INTERVAL,
            // bottom-left aligned, and starts empty.
            this.DownloadListProcess = new MyLabel(Controller);
            this.DownloadListProcess.SetFrame(this.HeadView.LayoutParameters.Width - CommonConst.INTERVAL * 30 / 20
                , (float)(CommonConst.INTERVAL * 6.5), CommonConst.INTERVAL * 40 / 20, CommonConst.INTERVAL);
            this.DownloadListProcess.ClearBackgroundColor();
            this.DownloadListProcess.SetTextAlignment(GravityFlags.Bottom | GravityFlags.Left);
            this.DownloadListProcess.SetTextFontSize(CommonConst.INTERVAL * 10 / 20);
            this.DownloadListProcess.SetText("");
            this.HeadView.AddSubview(this.DownloadListProcess);

            // The homework check runs in the background; the button is added on the UI thread only
            // when the service answers true, and tapping it sets ScreenMode, stores mastInfo in
            // ObjectData and performs the "to_hwk" segue.
            System.Threading.Tasks.Task.Run(() =>
            {
                var isHomework = WebHwkService.getIsHaveHomework(Controller, mastInfo.bookCd);
                if (isHomework)
                {
                    Controller.RunOnUiThread(() =>
                    {
                        var btnHomework = new MyButton(Controller);
                        btnHomework.SetFrame((float)(this.HeadView.LayoutParameters.Width - 4.5 * CommonConst.INTERVAL), 0
                            , CommonConst.INTERVAL, CommonConst.INTERVAL);
                        btnHomework.SetBackgroundImage(Resource.Drawable.ico_memo_blue);
                        btnHomework.Click += delegate(object sender, EventArgs e)
                        {
                            Controller.ScreenMode = CommonConst.START_FOR_HOMEWORK;
                            Controller.ObjectData = mastInfo;
                            Controller.PerformSegue("to_hwk", Controller);
                        };
                        this.HeadView.AddSubview(btnHomework);
                    });
                }
            });

            // detailItemInfo is assigned from the background thread; when it is null or empty the
            // download button stays hidden, so none of the download handlers can run for this
            // book.
            System.Threading.Tasks.Task.Run(() =>
            {
                this.detailItemInfo = WebMstService.getDownloadInfoList(Controller, mastInfo.countyCd, mastInfo.bookCd);

                if (this.detailItemInfo != null && this.detailItemInfo.Count > 0)
                {
                    Controller.RunOnUiThread(() =>
                    {
                        // Revealed only after detailItemInfo has entries; ShowDownloadIcon then
                        // picks on or off from the files already on disk.
                        this.BtnDownLoadList.SetHidden(false);
                        this.ShowDownloadIcon();
                    });
                }
            });

            // Assigned synchronously, before the background tasks finish, which is what the
            // constructor relies on when it passes them to getBookListFromWebService.
            this.BookMei = mastInfo.bookMei;
            this.BookPicURL = mastInfo.bookPic;

            // The cover is loaded asynchronously only for a non-empty bookPic; otherwise the
            // no_photo image from uiConfig stays.
            if (!String.IsNullOrEmpty(mastInfo.bookPic))
            {
                BaseService.ShowUriPictureAsync(mastInfo.bookPic, BookPic, CommonConst.LOAD_TYPE_UIIMG_FULL);
            }
        }

        #region ダウンロード

        /// <summary>
        /// Decides whether every expected file is already on disk and sets the icon and the Boolean
        /// in objData to match. Paths are built exactly as StartDownLoadList builds them, so the
        /// two must change together.
        /// </summary>
        private void ShowDownloadIcon()
        {
            var isDownLoadAll = true;
            for (var i = 0; i < this.detailItemInfo.Count; i++)
            {
                // Items with an empty urlPath have no main file and skip this check.
                if (!String.IsNullOrEmpty(this.detailItemInfo[i].urlPath))
                {
                    var urlPath = detailItemInfo[i].urlPath;
                    var folder = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + this.detailItemInfo[i].bookCd;
                    // Example: countryCd "X", bookCd "B1", sectionBang "2", snBang "15" and a
                    // urlPath ending in ".pdf" give BASE/B1/XB1002015.pdf; Int32.Parse throws for
                    // non-numeric numbers, and Substring throws for a urlPath shorter than 4
                    // characters.
                    var filePath = folder + "/" + this.detailItemInfo[i].countryCd + detailItemInfo[i].bookCd + Int32.Parse(this.detailItemInfo[i].sectionBang).ToString("D3") + Int32.Parse(this.detailItemInfo[i].snBang).ToString("D3") + urlPath.Substring(urlPath.Length - 4);
                    if (!System.IO.File.Exists(filePath))
                    {
                        isDownLoadAll = false;
                        break;
                    }
                }

                // For sub-items only the last entry of selItemList is checked, and its presence is
                // taken to mean the item's sub-items are all present.
                if (this.detailItemInfo[i].selItemList != null && this.detailItemInfo[i].selItemList.Count > 0)
                {
                    var lastItem = this.detailItemInfo[i].selItemList[this.detailItemInfo[i].selItemList.Count - 1];
                    var urlPath = lastItem.urlPath;

                    if (!String.IsNullOrEmpty(urlPath))
                    {
                        // Sub-item files live one folder deeper, in a folder named after the main
                        // file's stem, e.g. BASE/B1/XB1002015.
                        var folder = CommonFileNameConst.BASE_PERSONAL_PATH + "/"
                            + this.detailItemInfo[i].bookCd + "/"
                            + this.detailItemInfo[i].countryCd + detailItemInfo[i].bookCd + Int32.Parse(this.detailItemInfo[i].sectionBang).ToString("D3") + Int32.Parse(this.detailItemInfo[i].snBang).ToString("D3");
                        // The file name appends orderBy as three digits, so orderBy 7 in the
                        // example above gives XB1002015007 plus the extension.
                        var filePath = folder + "/" + this.detailItemInfo[i].countryCd + detailItemInfo[i].bookCd + Int32.Parse(this.detailItemInfo[i].sectionBang).ToString("D3") + Int32.Parse(this.detailItemInfo[i].snBang).ToString("D3") + lastItem.orderBy.ToString("D3") + urlPath.Substring(urlPath.Length - 4);

                        if (!System.IO.File.Exists(filePath))
                        {
                            isDownLoadAll = false;
                            break;
                        }
                    }
                }
            }
            // If detailItemInfo were empty the flag would stay true, but this method is only
            // called after a non-empty fetch.
            if (isDownLoadAll)
            {
                this.BtnDownLoadList.SetBackgroundImage(Resource.Drawable.cloud_icon_on);
                this.BtnDownLoadList.objData = true;
            }
            else
            {
                this.BtnDownLoadList.SetBackgroundImage(Resource.Drawable.cloud_icon_off);
                this.BtnDownLoadList.objData = false;
            }
        }

        /// <summary>
        /// Acts only when position is above 0, meaning the chain has advanced past its first step;
        /// StopDownLoadList then cancels the client and deletes the book folder.
        /// </summary>
        public void CancelDownloadByClose()
        {
            if (this.position > 0)
            {
                this.isStop = true;
                this.StopDownLoadList();
            }
        }

        private void GetBtnDownLoadList_TouchUpInside(object sender, EventArgs e)
        {
            // objData true means everything is downloaded: the chain is flagged to stop, and only
            // the OK answer of the confirmation deletes the files.
            if ((Boolean)this.BtnDownLoadList.objData == true)
            {
                this.isStop = true;

                MessageBox.Show(Controller, LANG.getString("LANG_MSG_INFORMATION")
                    , LANG.getString("LANG_MSG_DELETE_DOWNLOAD"), "OK", "Cancel"
                    , (string msg) =>
                    {
                        this.StopDownLoadList();
                    }, null);
            }
            else
            {//ダウンロードを取消するため、キンセルかをチェックします。
                // A position above 0 or a live client means a download is running, so this tap
                // cancels it and deletes what was saved so far.
                if (this.position > 0 || this.downloadClient != null)
                {
                    this.isStop = true;
                    this.StopDownLoadList();
                }
                else
                {//ダウンロード機能を開始する
                    // Idle and incomplete: the cursor and flags are reset and the first step of
                    // the chain is started.
                    this.position = 0;
                    this.isStop = false;
                    this.isMainDone = false;

                    this.StartDownLoadList();
                }
            }
        }

        /// <summary>
        /// Cancels any running transfer and removes the whole book folder. CancelAsync makes the
        /// completed handler run with Cancelled set, and that handler calls this method again after
        /// clearing downloadClient.
        /// </summary>
        private void StopDownLoadList()
        {
            if (downloadClient != null)
            {
                downloadClient.CancelAsync();
            }

            this.isStop = true;
            this.position = 0;

            // The folder comes from the first item's bookCd only, so every item's files are
            // expected under that one folder.
            var folder = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + this.detailItemInfo[0].bookCd;
            if (System.IO.Directory.Exists(folder))
            {
                // Top-level files are deleted first, then each subfolder with its files; the final
                // Directory.Delete is non-recursive and succeeds only because the folder is empty
                // by then.
                DirectoryInfo di = new DirectoryInfo(folder);
                // フォルダに含まれる全ファイルを削除
                foreach (var fileInfo in di.GetFiles())
                {
                    fileInfo.Delete();  // ファイル削除
                }
                foreach (var dirInfo in di.GetDirectories())
                {
                    foreach (var file in dirInfo.GetFiles())
                    {
                        file.Delete();  // ファイル削除
                    }
                    dirInfo.Delete(true); // フォルダ削除
                }

                System.IO.Directory.Delete(folder);
            }

            // objData false means the next tap starts a fresh download instead of asking to
            // delete.
            this.BtnDownLoadList.SetBackgroundImage(Resource.Drawable.cloud_icon_off);
            this.BtnDownLoadList.objData = false;
            this.DownloadListProcess.SetText(String.Empty);
        }

        /// <summary>
        /// Runs one step of the download chain: it picks the next file, moves the cursor past it
        /// before starting, and starts an async download whose completion calls this method again.
        /// Example with items A (main url, sub-items s0 and s1) and B (no url, no sub-items): call
        /// 1 queues A's main file with isMainDone true, call 2 queues s0, call 3 queues s1 and
        /// moves position to 1, and call 4 finds nothing in B, moves position to 2 and completes
        /// the chain.
        /// </summary>
        private void StartDownLoadList()
        {
            if (this.isStop)
            {
                return;
            }

            var actPosition = this.position;
            string urlPath = this.detailItemInfo[actPosition].urlPath;
            string folder = string.Empty;
            string filePath = string.Empty;

            // The sub-item branch runs when the item has no main file or its main file was already
            // queued.
            if (String.IsNullOrEmpty(urlPath) || this.isMainDone)
            {
                if (detailItemInfo[actPosition].selItemList != null && detailItemInfo[actPosition].selItemList.Count > 0)
                {
                    // The scan starts at positionSub and skips sub-items with an empty urlPath
                    // inside the same call, stopping at the first one that yields a path.
                    for (int j = positionSub; j < detailItemInfo[actPosition].selItemList.Count; j++)
                    {
                        var subItem = detailItemInfo[actPosition].selItemList[j];

                        if (!String.IsNullOrEmpty(subItem.urlPath))
                        {
                            urlPath = subItem.urlPath;

                            folder = CommonFileNameConst.BASE_PERSONAL_PATH + "/"
                                + detailItemInfo[actPosition].bookCd + "/"
                                + detailItemInfo[actPosition].countryCd + detailItemInfo[actPosition].bookCd + Int32.Parse(detailItemInfo[actPosition].sectionBang).ToString("D3") + Int32.Parse(detailItemInfo[actPosition].snBang).ToString("D3");
                            filePath = folder + "/" + detailItemInfo[actPosition].countryCd + detailItemInfo[actPosition].bookCd + Int32.Parse(detailItemInfo[actPosition].sectionBang).ToString("D3") + Int32.Parse(detailItemInfo[actPosition].snBang).ToString("D3") + subItem.orderBy.ToString("D3") + urlPath.Substring(urlPath.Length - 4);
                        }

                        // j is the index just examined, so reaching the last sub-item moves to the
                        // next item even when that sub-item had no url; if every remaining
                        // sub-item is empty, filePath stays empty and the step is skipped.
                        if (j >= detailItemInfo[actPosition].selItemList.Count - 1)
                        {
                            this.position++;
                            this.positionSub = 0;
                            this.isMainDone = false;
                        }
                        else
                        {
                            this.positionSub++;
                        }

                        if (!String.IsNullOrEmpty(filePath))
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // An item with no main file and no sub-items is skipped by advancing the
                    // cursor with nothing to download.
                    this.position++;
                }
            }
            else
            {
                folder = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + detailItemInfo[actPosition].bookCd;
                filePath = folder + "/" + detailItemInfo[actPosition].countryCd + detailItemInfo[actPosition].bookCd + Int32.Parse(detailItemInfo[actPosition].sectionBang).ToString("D3") + Int32.Parse(detailItemInfo[actPosition].snBang).ToString("D3") + urlPath.Substring(urlPath.Length - 4);

                // With no sub-items the item is finished after its main file; otherwise isMainDone
                // keeps position on this item for its sub-items.
                if (detailItemInfo[actPosition].selItemList == null || detailItemInfo[actPosition].selItemList.Count == 0)
                {
                    this.position++;
                }
                else
                {//本体の後にサブ項目をダウンロードする
                    this.isMainDone = true;
                }
            }

            //ダウンロードするものがない場合、次へ
            if (String.IsNullOrEmpty(filePath))
            {
                // Calls the completion handler directly with a non-cancelled, error-free result so
                // the chain moves on; consecutive empty items therefore recurse synchronously, one
                // level per item.
                this.downloadClient_DownloadListCompleted(this, new AsyncCompletedEventArgs(null, false, null));
                return;
            }


            // A leftover file at the target path is deleted before the new download writes it.
            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }

            // CreateDirectory also creates the missing parent folder for the deeper sub-item
            // folders.
            if (!System.IO.Directory.Exists(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }

            // A new WebClient per file; the completed handler disposes it and clears the field.
            downloadClient = new WebClient();
            downloadClient.DownloadProgressChanged += downloadClient_DownloadListChanged;
            downloadClient.DownloadFileCompleted += downloadClient_DownloadListCompleted;
            downloadClient.DownloadFileAsync(new System.Uri(urlPath), filePath);

            this.BtnDownLoadList.SetBackgroundImage(Resource.Drawable.cloud_icon_on1);
        }

        void downloadClient_DownloadListChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The percentage counts items the cursor has passed, not bytes: position 3 of 12 items
            // gives 3 * 100 / 12 = 25%, with integer division, and position 0 shows no text.
            this.DownloadListProcess.SetText(((this.position == 0) ? String.Empty : String.Format("{0}%", (this.position * 100 / this.detailItemInfo.Count))));

            // The frame changes every 20 progress events and cycles on1, on2, on3: events 0-19
            // show on1, 20-39 on2, 40-59 on3, and 60 returns to on1; the default case is not
            // reached for non-negative counts.
            switch (countOfDownload++ / 20 % 3)
            {
                case 0:
                    this.BtnDownLoadList.SetBackgroundImage(Resource.Drawable.cloud_icon_on1);
                    break;
                case 1:
                    this.BtnDownLoadList.SetBackgroundImage(Resource.Drawable.cloud_icon_on2);
                    break;
                case 2:
                    this.BtnDownLoadList.SetBackgroundImage(Resource.Drawable.cloud_icon_on3);
                    break;
                default:
                    break;
            }
        }

        void downloadClient_DownloadListCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The client is disposed and cleared first, so the button handler sees no running
            // download while this handler decides what to do next.
            if (this.downloadClient != null)
            {
                this.downloadClient.Dispose();
                this.downloadClient = null;
            }

            // A cancel or any download error abandons the whole book: StopDownLoadList deletes
            // every file saved so far, and all cursors and counters are reset.
            if (e.Cancelled || e.Error != null)
            {
                Console.WriteLine("キャンセルされました。");
                this.StopDownLoadList();
                this.BtnDownLoadList.SetBackgroundImage(Resource.Drawable.cloud_icon_off);
                this.BtnDownLoadList.objData = false;
                this.DownloadListProcess.SetText(String.Empty);

                this.position = 0;
                this.positionSub = 0;
                this.countOfDownload = 0;
                return;
            }

            // A stop request without a cancelled transfer only resets the icon and counters and
            // leaves the saved files in place.
            if (this.isStop)
            {
                this.BtnDownLoadList.SetBackgroundImage(Resource.Drawable.cloud_icon_off);
                this.position = 0;
                this.positionSub = 0;
                this.countOfDownload = 0;
            }
            else
            {
                Console.WriteLine("ダウンロードが完了しました。");
                // More items remain while position is at most the last index; otherwise the chain
                // is finished and the button switches to the on state with objData true.
                if (this.position <= this.detailItemInfo.Count - 1)
                {
                    this.StartDownLoadList();
                }
                else
                {
                    this.BtnDownLoadList.SetBackgroundImage(Resource.Drawable.cloud_icon_on);
                    this.DownloadListProcess.SetText(String.Empty);
                    this.BtnDownLoadList.objData = true;

                    this.position = 0;
                    this.positionSub = 0;
                    this.countOfDownload = 0;
                }
            }
        }

        # endregion

        /// <summary>
        /// 赤い「購入」ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saleBook_Click(object sender, EventArgs e)
        {
            // objData holds the master entity stored when the buy button was created.
            MyButton btn = (MyButton)sender;
            BookMastInfoEntity mastInfo = (BookMastInfoEntity)btn.objData;

            if (!String.IsNullOrEmpty(mastInfo.saleUrl_1)
                || !String.IsNullOrEmpty(mastInfo.saleUrl_2)
                || !String.IsNullOrEmpty(mastInfo.saleUrl_3))
            {
                //書店リストView - coverView
                MyView coverView = new MyView(Controller);
                // A full-size, half-transparent black cover (alpha 125) is added over the whole
                // screen; the close button and each store button remove it through SubViewClose.
                coverView.SetFrame(0, 0, this.View.LayoutParameters.Width, this.View.LayoutParameters.Height);
                coverView.SetBackgroundColor(Color.Argb(125, 0, 0, 0));
                this.View.AddSubview(coverView);

                MyButton btnAll = new MyButton(Controller);
                btnAll.SetFrame(0, 0, this.View.LayoutParameters.Width, this.View.LayoutParameters.Height);
                btnAll.ClearBackgroundColor();
                btnAll.Enabled = false;
                coverView.AddSubview(btnAll);

                //書店リスト
                MyView bookStoreView = new MyView(Controller);
                // The store box is square with side W - 4 * INTERVAL and is vertically centred:
                // with height 1600, width 900 and INTERVAL 40, y = (1600 - 900) / 2 + 80 = 430 and
                // the side is 740, so its centre falls at 800.
                bookStoreView.SetFrame(2 * CommonConst.INTERVAL
                    , (this.View.LayoutParameters.Height - this.View.LayoutParameters.Width) / 2 + 2 * CommonConst.INTERVAL
                    , this.View.LayoutParameters.Width - 4 * CommonConst.INTERVAL
                    , this.View.LayoutParameters.Width - 4 * CommonConst.INTERVAL);
                bookStoreView.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Rgb(238, 238, 238), CommonConst.INTERVAL * 10 / 20);

                MyButton btnCloseBookView = new MyButton(Controller);
                btnCloseBookView.SetBackgroundImage(Resource.Drawable.close_icon);
                btnCloseBookView.SetFrame((float)(bookStoreView.LayoutParameters.Width - 1.5 * CommonConst.INTERVAL), CommonConst.INTERVAL / 2
                    , CommonConst.INTERVAL, CommonConst.INTERVAL);
                btnCloseBookView.Click += delegate(object a, EventArgs arg)
                {
                    Controller.SubViewClose(coverView);
                };
                bookStoreView.AddSubview(btnCloseBookView);
                coverView.AddSubview(bookStoreView);

                // count starts at 1 so the first store button sits 3.5 * INTERVAL down, below the
                // close button, and it advances only for non-empty URLs. If only saleUrl_3 is set,
                // it takes the first slot.
                int count = 1;
                List<string> listNetStoreInfo = new List<string> { mastInfo.saleUrl_1, mastInfo.saleUrl_2, mastInfo.saleUrl_3 }; 
                for (int i = 0; i < listNetStoreInfo.Count; i++)
                {
                    if (!String.IsNullOrEmpty(listNetStoreInfo[i]))
                    {
                        MyButton btnSaleBook = new MyButton(Controller, bookStoreView);
                        // objData holds the resolved store URL, which saleBookUrl_Click opens
                        // before the overlay is closed.
                        btnSaleBook.objData = CrossFunction.GetBookSaleUrl(listNetStoreInfo[i]);
                        btnSaleBook.SetFrame(2 * CommonConst.INTERVAL, CommonConst.INTERVAL + count * (float)(CommonConst.INTERVAL * 2.5), bookStoreView.LayoutParameters.Width - 4 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
                        btnSaleBook.SetTitle(CrossFunction.GetBookSaleUrlName(listNetStoreInfo[i]));
                        btnSaleBook.SetPadding((int)CommonConst.INTERVAL, 0, 0, 0);
                        btnSaleBook.SetTitleColor(Color.White);
                        btnSaleBook.SetTitleFont(CommonConst.INTERVAL * 13 / 20, true);
                        btnSaleBook.SetBackgroundColor(Color.Red);
                        btnSaleBook.Click += delegate(object sender1, EventArgs e1)
                        {
                            saleBookUrl_Click(sender1, e1);
                            Controller.SubViewClose(coverView);
                        };
                        bookStoreView.AddSubview(btnSaleBook);

                        MyImageView imgSaleBook = new MyImageView(Controller);
                        imgSaleBook.SetImageFromFile(Resource.Drawable.shopping_cart);
                        imgSaleBook.SetBackgroundColor(Color.White);
                        imgSaleBook.SetPadding((int)(CommonConst.INTERVAL / 10), (int)(CommonConst.INTERVAL / 10), (int)(CommonConst.INTERVAL / 10), (int)(CommonConst.INTERVAL / 10));
                        imgSaleBook.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Red, CommonConst.INTERVAL / 5);

                        // The store's own image is loaded only when one is returned; otherwise the
                        // shopping_cart image stays.
                        var pic = CrossFunction.GetBookSaleUrlImg(listNetStoreInfo[i]);
                        if (!String.IsNullOrEmpty(pic))
                        {
                            BaseService.ShowUriPictureAsync(pic, imgSaleBook, CommonConst.LOAD_TYPE_UIIMG_FULL);
                        }

                        imgSaleBook.SetFrame(0, 0, 2 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
                        btnSaleBook.AddSubview(imgSaleBook);

                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// 書店リストのボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saleBookUrl_Click(object sender, EventArgs e)
        {
            // Reads the URL string placed in objData when the store button was built and opens it
            // with BaseService.OpenNewURL.
            MyButton btn = (MyButton)sender;
            String netShopInfo = (String)btn.objData;
            BaseService.OpenNewURL(Controller, netShopInfo);
        }

        /// <summary>
        /// Shows a busy indicator, then fetches sections and entries in the background. Two UI
        /// posts follow in that order: the section strip, if any, and then the rows, after the
        /// indicator stops.
        /// </summary>
        public void getBookListFromWebService(String countryCd, String bookCd, String bookMei, String bookPic)
        {
            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, this.View);
            System.Threading.Tasks.Task.Run(() =>
            {
                // Sections are fetched first; when the result is null or empty no strip is built
                // and the scroll view keeps the position set by uiConfig.
                List<SectionDetailEntity> listSection = WebMstService.getSectionListInfoByBookCd(Controller
                                , countryCd, bookCd, bookPic);
                if (listSection != null && listSection.Count > 0)
                {
                    Controller.RunOnUiThread(() =>
                    {
                        ScrollSection = new MyHScrollView(Controller, View);
                        ScrollSection.SetFrame(CommonConst.INTERVAL, this.HeadView.GetRectPosition() + CommonConst.INTERVAL / 2
                            , Common.ScreenWidth - 2 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);

                        // Each tab is a quarter of the strip's width, so four tabs are visible at
                        // once and the rest scroll horizontally.
                        var btnWidth = (Common.ScreenWidth - 2 * CommonConst.INTERVAL) / 4;
                        // Tab 0 is a synthetic "all" entry with sectionBang "0", which
                        // sectionBtn_Click treats as "show everything"; real sections take indexes
                        // 1 and up.
                        SectionDetailEntity sectionAllInfo = new SectionDetailEntity();
                        sectionAllInfo.sectionBang = "0";
                        sectionAllInfo.snTitle = LANG.getString("LANG_DETAIL_VIEW_TTL_ALL");
                        addSectionItems(ScrollSection, btnWidth, 0, sectionAllInfo);

                        for (int i = 0; i < listSection.Count; i++)
                        {
                            addSectionItems(ScrollSection, btnWidth, i + 1, listSection[i]);
                        }

                        View.AddSubview(ScrollSection);

                        // The entry list is moved to start one INTERVAL below the strip and shrunk
                        // to fit.
                        this.ScrollView.SetFrame(0, ScrollSection.GetRectPosition() + CommonConst.INTERVAL, Common.ScreenWidth, this.View.LayoutParameters.Height - (ScrollSection.GetRectPosition() + 3 * CommonConst.INTERVAL));
                    });
                }

                this.listInfo = WebMstService.getBookListInfoByBookCd(Controller
                                , countryCd, bookCd, bookMei, bookPic);

                this.Controller.RunOnUiThread(() =>
                {
                    // The indicator is stopped even when the list is null or empty, in which case
                    // no rows are added.
                    indicatorView.StopAnimating();
                    if (this.listInfo != null && this.listInfo.Count > 0)
                    {
                        for (int i = 0; i < this.listInfo.Count; i++)
                        {
                            addItems(i, this.listInfo[i]);
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Adds one tappable row at slot i of the entry list. With INTERVAL 40: itemHeight 100,
        /// imgWidth 150 (the row height), space 33 after truncation, so row 2 starts at y 2 * 183 =
        /// 366.
        /// </summary>
        private void addItems(int i, BookRirekiEntity entity)
        {
            var itemHeight = (float)(CommonConst.INTERVAL * 2.5);
            var imgWidth = (float)(itemHeight * 1.5);
            var space = (int)(itemHeight / 3);

            MyButton subView = new MyButton(Controller, this.ScrollView);
            subView.SetFrame(CommonConst.INTERVAL
                , (int)(i * (imgWidth + space))
                , this.ScrollView.LayoutParameters.Width - 2 * CommonConst.INTERVAL, (int)imgWidth);
            subView.Click += bookPicBtn_Click;
            subView.objData = entity;
            this.ScrollView.AddSubview(subView);

            //表紙
            MyImageView imgPicBook = new MyImageView(Controller);
            imgPicBook.SetBackgroundColor(Color.White);
            imgPicBook.SetImageFromFile(Resource.Drawable.no_photo);
            // The cover is portrait, itemHeight wide and imgWidth tall, filling the row's height.
            imgPicBook.SetFrame(0, 0, (int)itemHeight, (int)imgWidth);
            imgPicBook.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Gray, CommonConst.INTERVAL * 5 / 20);

            BaseService.ShowUriPictureAsync(entity.bookPic, imgPicBook, CommonConst.LOAD_TYPE_UIIMG_FULL);
            subView.AddSubview(imgPicBook);

            //セクション
            MyLabel lblSection = new MyLabel(Controller);
            lblSection.SetFrame((int)(itemHeight + CommonConst.INTERVAL / 4), 0, (int)(subView.LayoutParameters.Width - (itemHeight + CommonConst.INTERVAL / 4)), imgWidth / 2);
            // Reads the last six characters of yqrCd as two three-digit numbers; a yqrCd ending in
            // "012005" gives "12-5", since Int32.Parse drops the leading zeros. A shorter or
            // non-numeric yqrCd throws.
            lblSection.Text = " " +  LANG.getString("LANG_TITLE_SECTION") + Int32.Parse(entity.yqrCd.Substring(entity.yqrCd.Length - 6, 3)).ToString() + "-" + Int32.Parse(entity.yqrCd.Substring(entity.yqrCd.Length - 3, 3)).ToString();
            lblSection.SetBackgroundColor(Color.Rgb(238, 255, 255));
            lblSection.SetTextFontSize(CommonConst.INTERVAL * 17 / 20);
            subView.AddSubview(lblSection);

            //タイトル
            MyLabel lblTitle = new MyLabel(Controller);
            // The title fills the lower half of the row, up to two lines, beside the cover.
            lblTitle.SetFrame(itemHeight + CommonConst.INTERVAL / 4, imgWidth / 2, subView.LayoutParameters.Width - (itemHeight + CommonConst.INTERVAL / 4), imgWidth / 2);
            lblTitle.Text = " " + entity.title;
            lblTitle.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
            lblTitle.SetBackgroundColor(Color.Rgb(221, 255, 255));
            lblTitle.SetSingleLine(false);
            lblTitle.SetLines(2);
            subView.AddSubview(lblTitle);
        }

        private void bookPicBtn_Click(object sender, EventArgs e)
        {
            MyButton btn = (MyButton)sender;
            BookRirekiEntity entity = (BookRirekiEntity)btn.objData;
            // ObjectData is cleared before the segue, so only YqrCode carries the chosen entry to
            // the "to_detail" screen.
            Controller.ObjectData = null;
            Controller.YqrCode = entity.yqrCd;
            Controller.PerformSegue("to_detail", Controller);
        }

        /// <summary>
        /// Adds a transparent tap button and a separate label at the same x in the strip. The label
        /// keeps a reference to its button in objData, which is how sectionBtn_Click finds the
        /// label that belongs to the tapped button.
        /// </summary>
        private void addSectionItems(MyHScrollView scrollSection, float btnWidth, int i, SectionDetailEntity sectionEntity)
        {
            var height = scrollSection.LayoutParameters.Height;

            MyButton backBtn = new MyButton(Controller);
            backBtn.SetFrame((int)(i * btnWidth), 0, (int)btnWidth, height);
            backBtn.Click += sectionBtn_Click;
            backBtn.objData = sectionEntity;
            backBtn.ClearBackgroundColor();
            backBtn.SetLeftLine();

            MyLabel title = new MyLabel(Controller, sectionEntity.snTitle);
            title.SetFrame((int)(i * btnWidth), 1, backBtn.LayoutParameters.Width - 2, backBtn.LayoutParameters.Height);
            title.SetBackgroundColor(Color.Rgb(239, 255, 255));
            title.SetTextFontSize(CommonConst.INTERVAL * 14 / 20);
            title.SetTextAlignment(GravityFlags.Center);
            title.SetMultiLines();
            title.objData = backBtn;

            // Tab 0 starts highlighted because the initial list shows every entry.
            if (i == 0)
            {
                title.SetBackgroundColor(Color.Orange);
                title.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Rgb(239, 255, 255), CommonConst.INTERVAL * 3 / 20);
                title.SetTextFontSizeBold(CommonConst.INTERVAL * 14 / 20);
                title.SetTextColor(Color.White);
            }
            scrollSection.AddSubview(backBtn);
            scrollSection.AddSubview(title);
        }

        private void sectionBtn_Click(object sender, EventArgs e)
        {
            // Nothing happens when the entry scroll view has no inner container.
            if (ScrollView.ForAddViews == null)
            {
                return;
            }

            MyButton btn = (MyButton)sender;
            SectionDetailEntity sectionEntity = (SectionDetailEntity)btn.objData;
            // Only labels are restyled: the one linked to the tapped button gets the orange
            // highlight, and every other label returns to the plain style.
            for (int j = 0; j < ScrollSection.ForAddViews.ChildCount; j++)
            {
                View childView = ScrollSection.ForAddViews.GetChildAt(j);
                if (childView is MyLabel)
                {
                    MyButton sectionBtn = (MyButton)((MyLabel)childView).objData;
                    if (sectionBtn.Equals(btn))
                    {
                        ((MyLabel)childView).SetBackgroundColor(Color.Orange);
                        ((MyLabel)childView).SetBorderInfo(CommonConst.INTERVAL / 20, Color.Rgb(239, 255, 255), CommonConst.INTERVAL * 3 / 20);
                        ((MyLabel)childView).SetTextFontSizeBold(CommonConst.INTERVAL * 14 / 20);
                        ((MyLabel)childView).SetTextColor(Color.White);
                    }
                    else
                    {
                        ((MyLabel)childView).SetBackgroundColor(Color.Rgb(239, 255, 255));
                        ((MyLabel)childView).SetBorderInfo(0, Color.Rgb(239, 255, 255), 0);
                        ((MyLabel)childView).SetTextFontSize(CommonConst.INTERVAL * 14 / 20);
                        ((MyLabel)childView).SetTextColor(Color.Black);
                    }
                }
            }

            // All rows are removed and matching entries are re-added with their own counter j, so
            // filtered rows pack from the top without gaps.
            ScrollView.ForAddViews.RemoveAllViews();
            if (this.listInfo != null && this.listInfo.Count > 0)
            {
                int j = 0;
                for (int i = 0; i < this.listInfo.Count; i++)
                {
                    // "0" matches everything; otherwise sectionBang is compared as a string with
                    // the unpadded number taken from yqrCd, so "12" matches a yqrCd ending
                    // "012005" but "012" would not.
                    if (sectionEntity.sectionBang.Equals("0") || sectionEntity.sectionBang.Equals(Int32.Parse(this.listInfo[i].yqrCd.Substring(this.listInfo[i].yqrCd.Length - 6, 3)).ToString()))
                    {
                        addItems(j, this.listInfo[i]);
                        j++;
                    }
                }
            }
        }
    }
}
