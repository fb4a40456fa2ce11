/*
 * Detail screen that shows a book's web page and lets the user step through a list of books passed
 * in ObjectData. The constructor loads the page with the current YqrCode, the view kind and the
 * user id as query parameters, registers this class's handlers as the controller's JavaScript
 * bridge, and sets the previous and next buttons. Stepping changes YqrCode, tears down the current
 * page and asks ShowDetailViewController to rebuild it.
 */
using Android.Widget;

using System;
using System.Collections.Generic;










using FileSystem;











using Newtonsoft.Json;

namespace LorlaLix
{
    public class ShowDetailForWebPage : BaseShowDetail
    {
        private MyWebView resultView;
        private List<BookRirekiEntity> BookListInfo { get; set; }

        private MyActivityIndicatorView indicatorAudio
        {
            get;
            set;
        }
        public ShowDetailForWebPage(RelativeLayout view, BaseController controller,string bookViewKbn, string title)
            : base(view, controller, title)
        {
           

            uiConfigForWeb(Common.PageIsWebInfo.showDetailForWebPage.url + "?code=" + Controller.YqrCode + "&kubun=" + bookViewKbn + "&userid=" + Common.UserId);

            Controller.setMethodByJs = new BaseController.SetMethodByJs(SetMethodByJs);
            Controller.getMethodByJs = new BaseController.GetMethodByJs(GetMethodByJs);

            btnNextPreShow();
            if (NextBtn != null)
            {
                NextBtn.Click += new EventHandler(btnNext_Click);
            }
            if (PrevBtn != null)
            {
                PrevBtn.Click += new EventHandler(btnPrev_Click);
            }


        }

        /// <summary>
        /// info is split on double underscores, the first part naming the command. For example
        /// setloop__2 writes loop type 2 to the user file, setrireki__a__b looks up the book for a
        /// and b and writes it to the per-user history file, and setyqrcode__X switches the current
        /// code and refreshes the buttons. Unknown commands do nothing.
        /// </summary>
        public void SetMethodByJs(string info)
        {
            String[] param = info.Split(new string[] { "__" }, StringSplitOptions.None);

            if ("setrireki".Equals(param[0]))
            {
                BookMastInfoEntity bookInfo = WebMstService.getBookMastInfo(Controller, param[1], param[2]);

                string path = CommonFileNameConst.JSON_PATH_BOOK_RIREKI + Common.UserId + ".json";

                FileSystemForBookRireki.WriteJsonForRireki(path, Common.UserId, bookInfo);
            }
            else if ("setloop".Equals(param[0]))
            {
                FileSystemForUserInfo.WriteJsonForLoopType(CommonFileNameConst.JSON_PATH_USER, int.Parse(param[1]));
            }
            else if ("setyqrcode".Equals(param[0]))
            {
                Controller.YqrCode = param[1];
                btnNextPreShow();
            }
        }

        public string GetMethodByJs(string info)
        {
            // The request text is not used; the stored loop type is returned only when a book list
            // was passed in, otherwise an empty string.
            string rtnValue = string.Empty;

            if (Controller.ObjectData != null)
            {
                rtnValue = FileSystemForUserInfo.ReadJsonForLoopType(CommonFileNameConst.JSON_PATH_USER).ToString();
            }

            return rtnValue;

        }

        /// <summary>
        /// ObjectData holds the book list as JSON. Previous is disabled on the first code and next
        /// on the last: with codes A, B, C and YqrCode A, previous is off and next is on. Any parse
        /// or lookup error leaves the buttons as they were.
        /// </summary>
        private void btnNextPreShow()
        {
            if (Controller.ObjectData != null)
            {
                try
                {
                    BookListInfo = JsonConvert.DeserializeObject<List<BookRirekiEntity>>(Controller.ObjectData.ToString());

                    if (BookListInfo[0].yqrCd == Controller.YqrCode)
                    {
                        SetEnableForPrev(false);
                    }
                    else
                    {
                        SetEnableForPrev(true);
                    }

                    if (BookListInfo[BookListInfo.Count - 1].yqrCd == Controller.YqrCode)
                    {
                        SetEnableForNext(false);
                    }
                    else
                    {
                        SetEnableForNext(true);
                    }
                }
                catch
                {}
            }

        }

        void btnPrev_Click(Object sender, EventArgs e)
        {
            // Moves to the entry before the current code, removes the scroll content and both
            // buttons, closes the web page and has the controller rebuild the screen; the loop
            // stops at the first match.
            for (int i = 0; i < BookListInfo.Count; i++)
            {
                if (BookListInfo[i].yqrCd == Controller.YqrCode)
                {
                    Controller.YqrCode = BookListInfo[i - 1].yqrCd;
                    ScrollView.RemoveAllViews();
                    MyView view = (MyView)PrevBtn.Parent;
                    view.RemoveView(PrevBtn);
                    view.RemoveView(NextBtn);
                    base.PageCloseForWeb();
                    ((ShowDetailViewController)Controller).ReViewPage(false);
                    return;
                }
            }
        }

        void btnNext_Click(Object sender, EventArgs e)
        {
            // Same steps as btnPrev_Click, but moves to the entry after the current code.
            for (int i = 0; i < BookListInfo.Count; i++)
            {
                if (BookListInfo[i].yqrCd == Controller.YqrCode)
                {
                    Controller.YqrCode = BookListInfo[i + 1].yqrCd;
                    ScrollView.RemoveAllViews();
                    MyView view = (MyView)PrevBtn.Parent;
                    view.RemoveView(PrevBtn);
                    view.RemoveView(NextBtn);
                    base.PageCloseForWeb();
                    ((ShowDetailViewController)Controller).ReViewPage(false);
                    return;
                }
            }
        }
    }
}
