/*
 * Runs a detail activity that, on each start that is not a restart, builds one detail view for the
 * current YqrCode and ObjectData and ties that view's audio and downloads to the activity
 * lifecycle. Online modes read their entry from the JSON in ObjectData. For the other modes, when
 * ObjectData is missing, the book info is fetched on a background task, saved to the user's
 * history file, and the resulting book list is serialized into ObjectData before ReViewPage runs
 * on the UI thread. ReViewPage picks a book, picture-page or web-page view from bookViewKbn.
 * PrepareForSegue forwards the active view's download link or the shared screen data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Runtime;
using CommonTool;
using FileSystem;
using static LorlaLix.Common;

namespace LorlaLix
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class ShowDetailViewController : BaseController
    {
        private ShowDetailForBook classForBook;
        private ShowDetailForPicPage classForPicPage;
        private ShowDetailForOnlinev classForOnlinev;
        private ShowDetailForWebPage classForWebPage;
        /// <summary>
        /// Used instead of YqrCode when building the download link for the online-video view.
        /// </summary>
        public string onlineYqr;
        /// <summary>
        /// Set only when OnPause pauses playing picture-page audio, and cleared by the first
        /// OnResume that acts on it.
        /// </summary>
        private bool isPaused = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            FromPage = "to_detail";
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.ShowDetail);
            this.SetBaseController(new onComplete(PrepareForSegue));
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            if (ScreenWidth > Common.ScreenHeight)
            {
                float tempValue = Common.ScreenHeight;
                ScreenHeight = Common.ScreenWidth;
                ScreenWidth = tempValue;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();   
            if (IsReStart)
            {
                IsReStart = false;
                return;
            }

            // Online modes never fetch anything on start; their data must already be in
            // ObjectData.
            if ("ONLINEV_START".Equals(ScreenMode) || "ONLINEV_GRPLIST".Equals(ScreenMode))
            {
                ReViewOnlinevPage();
            }
            else
            {
                if (ObjectData == null)
                {
                    // YqrCode holds a 3-character country code followed by a 13-character book
                    // code, so it needs at least 16 characters. A shorter code makes Substring
                    // throw.
                    string countryCd = YqrCode.Substring(0, 3);
                    string bookCd = YqrCode.Substring(3, 13);
                    MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(this, View);

                    // Network and file work runs off the UI thread, and every UI change is posted
                    // back with RunOnUiThread.
                    Task.Run(() =>
                    {
                        var bookInfo = WebMstService.getBookMastInfo(this, countryCd, bookCd);
                        if (bookInfo != null)
                        {
                            //insert、update hon_jyoho 
                            string personalBookRirekiFile = CommonFileNameConst.JSON_PATH_BOOK_RIREKI + Common.UserId + ".json";
                            FileSystemForBookRireki.WriteJsonForRireki(personalBookRirekiFile, Common.UserId, bookInfo);

                            //get book list
                            List<BookRirekiEntity> listBookRireki = WebMstService.getBookListInfoByBookCd(
                                this,
                                countryCd,
                                bookCd,
                                bookInfo.bookMei,
                                bookInfo.bookPic
                            );

                            RunOnUiThread(() =>
                            {
                                indicatorView.StopAnimating();
                                // A null or empty book list sends the user back to the start
                                // screen instead of showing a detail page.
                                if (listBookRireki == null || listBookRireki.Count == 0)
                                {
                                    PerformSegue("to_start", this);
                                }
                                else
                                {
                                    // ObjectData is filled before ReViewPage, so later starts take
                                    // the branch that skips the fetch.
                                    ObjectData = CommonFunction.Serialize(listBookRireki);
                                    ReViewPage(false);
                                }
                            });
                        }
                        else
                        {
                            RunOnUiThread(() =>
                            {
                                indicatorView.StopAnimating();
                                PerformSegue("to_start", this);
                            });
                        }
                    });
                }
                else
                {
                    ReViewPage(false);
                }
            }
        }

        /// <summary>
        /// Resets the book and picture-page fields and then sets at most one of them, so OnResume
        /// never has both. classForWebPage is not reset here. When no detail info is found, nothing
        /// is built. Mapping: "0" gives the book view, "1" the picture page, and any other value
        /// the web page, which receives the value itself.
        /// </summary>
        public void ReViewPage(bool isLoop)
        {
            DetailInfoEntity showDetailInfo = WebMstService.getDatailInfoByQRCode(this, YqrCode);
            this.classForBook = null;
            this.classForPicPage = null;
            if (showDetailInfo != null)
            {
                if ("0".Equals(showDetailInfo.bookViewKbn))
                {
                    this.classForBook = new ShowDetailForBook(View, this, isLoop);
                }
                else if ("1".Equals(showDetailInfo.bookViewKbn))
                {
                    this.classForPicPage = new ShowDetailForPicPage(View, this, isLoop);
                }
                else
                {
                    this.classForWebPage = new ShowDetailForWebPage(View, this, showDetailInfo.bookViewKbn, CrossFunction.GetTitleByWebPage(Common.PageIsWebInfo.showDetailForWebPage.isShowStatus, Common.PageIsWebInfo.showDetailForWebPage.title, LANG.getString("LANG_TITLE_DETAILINFO")));
                }
            }
        }

        public void ReViewOnlinevPage()
        {
            // With no YqrCode, ObjectData holds a single entry. Otherwise it holds a list and
            // YqrCode is an index into it, so "2" picks the third entry.
            OnlinevDetailEntity showDetailInfo = string.IsNullOrEmpty(YqrCode) ? Newtonsoft.Json.JsonConvert.DeserializeObject<OnlinevDetailEntity>(ObjectData.ToString())
                : Newtonsoft.Json.JsonConvert.DeserializeObject<List<OnlinevDetailEntity>>(ObjectData.ToString())[int.Parse(YqrCode)];

            // Only "00" uses the online-video view; every other value builds the web page.
            if (!showDetailInfo.bookViewKbn.Equals("00"))
            {
                this.classForWebPage = new ShowDetailForWebPage(View, this, showDetailInfo.bookViewKbn, CrossFunction.GetTitleByWebPage(Common.PageIsWebInfo.showDetailForWebPage.isShowStatus, Common.PageIsWebInfo.showDetailForWebPage.title, LANG.getString("LANG_TITLE_DETAILINFO")));
            }
            else
            {
                this.classForOnlinev = new ShowDetailForOnlinev(View, this);
            }
        }
        protected override void OnPause()
        {
            // Audio is paused only if the picture page is playing, and the flag records that so
            // OnResume can act on it.
            if (this.classForPicPage != null && this.classForPicPage.IsAudioPlaying())
            {
                this.classForPicPage.PagePauseAudio(true);
                this.isPaused = true;
            }
            base.OnPause();
        }

        protected override void OnResume()
        {
            if (this.classForBook != null)
            {
                // Book audio is set up again on every resume, because OnStop does not close it but
                // OnDestroy does.
                this.classForBook.InitAudio();
                if (this.isPaused)
                {
                    this.classForBook.PagePauseAudio(true);
                    this.isPaused = false;
                }
            }
            if (this.classForPicPage != null && this.isPaused)
            {
                this.classForPicPage.PagePauseAudio(true);
                this.isPaused = false;
            }
            base.OnResume();
        }
        protected override void OnStop()
        {
            if (classForBook != null)
            {
                classForBook.CancelDownloadByClose();
            }
            // Picture-page audio is closed on stop, while book audio is closed only in OnDestroy.
            if (classForPicPage != null)
            {
                classForPicPage.CloseAudio();
                classForPicPage.CancelDownloadByClose();
            }
            if (classForOnlinev != null)
            {
                classForOnlinev.CancelDownloadByClose();
            }
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            if (classForBook != null)
            {
                classForBook.CloseAudio();
                classForBook.CancelDownloadByClose();
            }
            if (classForPicPage != null)
            {
                classForPicPage.CloseAudio();
                classForPicPage.CancelDownloadByClose();
            }
            if (classForOnlinev != null)
            {
                classForOnlinev.CancelDownloadByClose();
            }
            // The web page is closed only on destroy, not on stop.
            if (classForWebPage != null)
            {
                classForWebPage.PageCloseForWeb();
            }
            base.OnDestroy();
        }

        public void PrepareForSegue(string to, Intent intent)
        {
            if (string.Equals(to, "to_trans"))
            {
                // The book download is cancelled before its link is read. Priority is book, then
                // picture page, then online video. With none of them, the intent gets no
                // ObjectData.
                if (classForBook != null)
                {
                    classForBook.CancelDownloadByClose();
                }
                if (classForBook != null)
                {
                    intent.PutExtra("ObjectData", CommonFunction.GetDownLoadLink(classForBook.VideoURL, YqrCode));
                }
                else if (classForPicPage != null)
                {
                    intent.PutExtra("ObjectData", CommonFunction.GetDownLoadLink(classForPicPage.ToVideoURL, YqrCode));
                }
                else if (classForOnlinev != null)
                {
                    intent.PutExtra("ObjectData", CommonFunction.GetDownLoadLink(classForOnlinev.VideoURL, onlineYqr));
                }
            }

            //common for segue
            else if (string.Equals(to, "to_hwk"))
            {
                // Forwards the shared data and then nulls it on this controller.
                SetObjectDataToIntent(intent, ObjectData);
                SetDataToIntent(intent, "ScreenMode", ScreenMode);
                ObjectData = null;
                ScreenMode = null;
            }
        }

        /// <summary>
        /// Deletes the download file by yqr code.
        /// </summary>
        /// <param name="yqrCode">Yqr code.</param>
        public void DeleteDownloadFileByYqrCode(string yqrCode, string url)
        {
            // Codes of 16 characters or fewer are ignored. Characters 3 to 15 give the book
            // folder, and the last four characters of url give the extension, so url must be at
            // least four characters long. For example, a url ending in ".mp4" yields yqrCode.mp4
            // and yqrCode_temp.mp4, and each is deleted only if it exists.
            if (!string.IsNullOrEmpty(yqrCode) && yqrCode.Length > 16)
            {
                var bookCd = yqrCode.Substring(3, 13);
                var filePath = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + bookCd + "/" + yqrCode + url.Substring(url.Length - 4);
                var filePathTemp = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + bookCd + "/" + yqrCode + "_temp" + url.Substring(url.Length - 4);
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }
                if (System.IO.File.Exists(filePathTemp))
                {
                    System.IO.File.Delete(filePathTemp);
                }
            }
        }
    }
}
