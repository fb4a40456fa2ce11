/*
 * Shows the homework menu in portrait: either a web page, or a native list that first offers books
 * with homework and then, once a book is chosen, that book's homework types. ShowHwkController
 * builds a ShowHwkForMenu in OnStart. The menu keeps the chosen book or type in the controller's
 * ObjectData. Choosing a type performs the "to_hwk_detail" segue, whose PrepareForSegue copies
 * ObjectData and ScreenMode into the intent. Each chosen book is also written to a JSON file.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using CommonTool;
using FileSystem;
using Newtonsoft.Json;

namespace LorlaLix
{
    /// <summary>
    /// 宿題メニュー（ScreenMode「12」、ObjectData：本 BookMastInfoEntity）
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class ShowHwkController : BaseController
    {
        /// <summary>
        /// Kept so OnDestroy can close its web page.
        /// </summary>
        private ShowHwkForMenu classForMenu;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            FromPage = "to_hwk";
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Main);
            SetBaseController(PrepareForSegue, false);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // When IsReStart is set the menu already exists, so it is not rebuilt; the flag is
            // cleared for the next start.
            if (IsReStart)
            {
                IsReStart = false;
                return;
            }
            classForMenu = new ShowHwkForMenu(View, this, CrossFunction.GetTitleByWebPage(
                Common.PageIsWebInfo.showHwkForMenu.isShowStatus, Common.PageIsWebInfo.showHwkForMenu.title, LANG.getString("LANG_OTHER_HOMEWORK")));
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // 宿題画面（横）から戻る
            if (Common.ScreenWidth > Common.ScreenHeight)
            {
                // The detail screen runs in landscape, so on return the stored sizes may still be
                // swapped; swapping them back before base handling restores portrait values, e.g.
                // 1920 by 1080 becomes 1080 by 1920.
                float temp = Common.ScreenHeight;
                Common.ScreenHeight = Common.ScreenWidth;
                Common.ScreenWidth = temp;
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }

        protected override void OnDestroy()
        {
            if (classForMenu != null)
            {
                classForMenu.PageCloseForWeb();
            }
            base.OnDestroy();
        }

        public void PrepareForSegue(string to, Intent intent)
        {
            if (string.Equals(to, "to_hwk_detail"))
            {
                SetObjectDataToIntent(intent, ObjectData);
                intent.PutExtra("ScreenMode", ScreenMode);
            }
        }
    }

    /// <summary>
    /// 宿題メニュー：本の宿題の種類（本が無い時は宿題のある本）から選ぶ
    /// </summary>
    public class ShowHwkForMenu : BaseShowHwk
    {
        /// <summary>
        /// Row height is two INTERVALs, and AddRow leaves half an INTERVAL between rows.
        /// </summary>
        private float RowHeight = CommonConst.INTERVAL * 2;

        public ShowHwkForMenu(RelativeLayout view, BaseController controller, string title) : base(view, controller, title)
        {
            // Any ispage value other than "0" shows the configured web page and wires the
            // JavaScript callbacks, and the native list is then not built.
            if (!"0".Equals(Common.PageIsWebInfo.showHwkForMenu.ispage))
            {
                uiConfigForWeb(Common.PageIsWebInfo.showHwkForMenu.url);
                Controller.setMethodByJs = SetMethodByJs;
                Controller.getMethodByJs = GetMethodByJs;
                return;
            }

            BookMastInfoEntity book = null;
            if (Controller.ObjectData != null)
            {
                // ObjectData is read through ToString, so its text must be the book's JSON for
                // this to yield a book.
                book = JsonConvert.DeserializeObject<BookMastInfoEntity>(Controller.ObjectData.ToString());
            }
            // With no book, or a book without bookCd, the user must first pick a book; otherwise
            // the book is saved and its types are listed directly.
            if (book == null || string.IsNullOrEmpty(book.bookCd))
            {
                ShowBookList();
            }
            else
            {
                FileSystemForHomework.WriteJsonForHwkBookInfo(CommonFileNameConst.JSON_PATH_HOMEWORK, book);
                ShowTypeList(book);
            }
        }

        /// <summary>
        /// 宿題のある本の一覧
        /// </summary>
        private void ShowBookList()
        {
            // Clearing first lets this be called again from the book row in ShowTypeList without
            // stacking rows.
            ScrollView.RemoveAllViews();
            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);
            Task.Run(() =>
            {
                List<BookMastInfoEntity> books = WebHwkService.getBookListWithHomework(Controller);
                Controller.RunOnUiThread(() =>
                {
                    indicatorView.StopAnimating();
                    // A null or empty list yields one unclickable no-data row at index 0, and the
                    // content height is left as it is.
                    if (books == null || books.Count == 0)
                    {
                        AddRow(0, LANG.getString("LANG_TITLE_DETAIL_NO_DATA"), null, null);
                        return;
                    }
                    for (int i = 0; i < books.Count; i++)
                    {
                        AddRow(i, books[i].bookMei, books[i], bookItem_Click);
                    }
                    SetContentHeight(books.Count);
                });
            });
        }

        /// <summary>
        /// 本の宿題の種類（先頭の行は本の名前：押すと本を選び直す）
        /// </summary>
        private void ShowTypeList(BookMastInfoEntity book)
        {
            ScrollView.RemoveAllViews();
            // Row 0 is the book itself in grey, and tapping it goes back to the book list. Types
            // therefore start at index 1 and the height counts one extra row, e.g. 3 types fill
            // rows 0 to 3 and call SetContentHeight(4).
            MyButton bookBtn = AddRow(0, book.bookMei, null, (sender, e) => ShowBookList());
            bookBtn.SetBackgroundColor(Color.Rgb(238, 238, 238));

            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);
            Task.Run(() =>
            {
                List<HwkTypeInfoEntity> types = WebHwkService.getHomeworkTypeListWithBookcd(Controller, book.bookCd);
                Controller.RunOnUiThread(() =>
                {
                    indicatorView.StopAnimating();
                    if (types == null || types.Count == 0)
                    {
                        AddRow(1, LANG.getString("LANG_TITLE_DETAIL_NO_DATA"), null, null);
                        return;
                    }
                    for (int i = 0; i < types.Count; i++)
                    {
                        AddRow(i + 1, types[i].kbnMei, types[i], typeItem_Click);
                    }
                    SetContentHeight(types.Count + 1);
                });
            });
        }

        private void bookItem_Click(object sender, EventArgs e)
        {
            // objData was set by AddRow in ShowBookList, so it holds a BookMastInfoEntity here.
            BookMastInfoEntity book = (BookMastInfoEntity)((MyButton)sender).objData;
            FileSystemForHomework.WriteJsonForHwkBookInfo(CommonFileNameConst.JSON_PATH_HOMEWORK, book);
            // Kept in ObjectData until typeItem_Click replaces it with the chosen type.
            Controller.ObjectData = book;
            ShowTypeList(book);
        }

        private void typeItem_Click(object sender, EventArgs e)
        {
            // The chosen HwkTypeInfoEntity goes to ObjectData, which PrepareForSegue then puts
            // into the detail intent.
            Controller.ObjectData = ((MyButton)sender).objData;
            Controller.PerformSegue("to_hwk_detail", Controller);
        }

        private MyButton AddRow(int index, string title, object data, EventHandler click)
        {
            MyButton button = new MyButton(Controller);
            button.objData = data;
            // Rows are stacked at index × (RowHeight + INTERVAL/2); with INTERVAL 20 that is
            // 40-high rows at y 0, 50, 100 and so on.
            button.SetFrame(0, index * (RowHeight + CommonConst.INTERVAL / 2), View.LayoutParameters.Width, RowHeight);
            button.SetBackgroundColor(Color.White);
            button.SetTitle(title);
            button.SetTitleColor(Color.Black);
            button.SetTitleFont(CommonConst.INTERVAL * 17 / 20, false);
            // Rows given no handler, such as the no-data row, do nothing when tapped.
            if (click != null)
            {
                button.Click += click;
            }
            ScrollView.AddSubview(button);
            return button;
        }

        private void SetContentHeight(int rows)
        {
            // Uses the same per-row step as AddRow, e.g. 4 rows with INTERVAL 20 need a height of
            // 200.
            float height = rows * (RowHeight + CommonConst.INTERVAL / 2);
            // The container only grows, so a shorter list leaves a larger height from an earlier
            // list in place.
            if (ScrollView.ForAddViews != null && height > ScrollView.ForAddViews.LayoutParameters.Height)
            {
                ScrollView.ForAddViews.LayoutParameters.Height = (int)height;
            }
        }
    }
}
