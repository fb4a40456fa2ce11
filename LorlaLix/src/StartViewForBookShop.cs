/*
 * Builds the book-shop start screen either natively or as a web page, depending on a page-config
 * flag. On the native path, a background task fetches recommended books. Then, on the UI thread,
 * uiConfig draws a horizontal strip of those books followed by the user's reading history, and
 * initForWebService adds grid sections of shop books for each language below it. HeightOfHead is
 * the shared layout cursor: uiConfig resets it and each language section moves it down. shopLoadNo
 * lets a history deletion rebuild the screen while dropping the results of loads that were already
 * running.
 */
using CommonTool;
using FileSystem;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorlaLix
{
    public class StartViewForBookShop : BaseStartView
    {
        private const string KEY_FOR_BOOK = "KEY_FOR_BOOK";

        /// <summary>
        /// Running y-offset in ScrollView where the next section is placed. uiConfig resets it to 0
        /// or to just below the recommendation strip, and each shop section that initForWebService
        /// adds moves it down by that section's height.
        /// </summary>
        private float HeightOfHead;
        /// <summary>
        /// Recommendations are fetched once in the constructor and kept here, so deleteBtn_Click
        /// can rebuild the screen without fetching them again.
        /// </summary>
        private List<BookMastInfoEntity> listOfRecommend;
        private int shopLoadNo;  // 削除で作り直すたびに増やす（前の読み込みの続きは捨てる）

        public StartViewForBookShop(StartViewController controller, string title) : base(controller, title)
        {
            // "0" selects the native layout. Any other value shows the configured URL in a web
            // view instead.
            if ("0".Equals(Common.PageIsWebInfo.startViewForBookShop.ispage)) {
                MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, ScrollView);
                // The network call runs off the UI thread, and layout happens back on the UI
                // thread. uiConfig must run before initForWebService because the shop sections are
                // placed from the HeightOfHead it leaves.
                Task.Run(() => {
                    listOfRecommend = WebMstService.getBookReCommendInfoListByLang(Controller, Common.Lang);
                    Controller.RunOnUiThread(() => {
                        indicatorView.StopAnimating();

                        uiConfig(listOfRecommend);
                        initForWebService(Controller.YqrCode, Common.Lang, 0);
                    });
                });
            } else {
                uiConfigForWeb(Common.PageIsWebInfo.startViewForBookShop.url);
                // The controller's JavaScript bridge callbacks are routed to this view's handlers
                // only in web mode.
                Controller.setMethodByJs = SetMethodByJs;
                Controller.getMethodByJs = GetMethodByJs;
            }
        }

        public void uiConfig(List<BookMastInfoEntity> listOfRecommend)
        {
            // Reset so that, when there is neither history nor any recommendation, the shop
            // sections start at the top of ScrollView.
            HeightOfHead = 0;

            // History is stored per user in a JSON file named from the user id. bookPicBtn_Click
            // and deleteBtn_Click build the same path.
            string path = CommonFileNameConst.JSON_PATH_BOOK_RIREKI + Common.UserId + ".json";
			JsonBookContent jsonContent = FileSystemForBookRireki.ReadJsonForRireki(path);
            // && binds tighter than ||, so the strip is drawn when either the history or the
            // recommendations have entries. With both empty, nothing is added here.
            if (jsonContent != null && jsonContent.Rireki != null && jsonContent.Rireki.Count > 0 || listOfRecommend != null && listOfRecommend.Count > 0) {
                MyButton lineYellow1 = new MyButton(Controller);
                lineYellow1.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, 5 * CommonConst.INTERVAL, (float)(1.5 * CommonConst.INTERVAL));
                lineYellow1.ClearBackgroundColor();

                MyLabel headView = new MyLabel(Controller);
                headView.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL, 5 * CommonConst.INTERVAL, (float)(1.5 * CommonConst.INTERVAL));
                headView.SetText(LANG.getString("LANG_BOOK_SHOP_RECOMMEND"));
                headView.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
                headView.SetTextAlignment(Android.Views.GravityFlags.Center);
                ScrollView.AddSubview(headView);
                headView.SetBackgroundColor(Android.Graphics.Color.Rgb(238, 238, 238));

                ScrollView.AddSubview(lineYellow1);
                MyLabel label3 = new MyLabel(Controller);
                // Thin grey divider whose top is 2.5·INTERVAL minus its own height
                // (INTERVAL·2/20), so its bottom edge sits at 2.5·INTERVAL; it spans the width
                // inside the side margins.
                label3.SetFrame(CommonConst.INTERVAL, (float)(2.5 * CommonConst.INTERVAL - CommonConst.INTERVAL * 2 / 20), Common.ScreenWidth - CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2 / 20);
                label3.SetBackgroundColor(Android.Graphics.Color.LightGray);
                ScrollView.AddSubview(label3);

                //============================= RecentlyBook START
                double itemWidth = Common.ScreenWidth * 0.25;
                double itemHeight = itemWidth * 1.5;
                int interval = (int)(Common.ScreenWidth * 0.06);
                MyHScrollView recentlyHScrollView = new MyHScrollView(Controller, View);
                recentlyHScrollView.SetFrame(CommonConst.INTERVAL, lineYellow1.GetRectPosition() + CommonConst.INTERVAL / 2, Common.ScreenWidth - 2 * CommonConst.INTERVAL, (float)(itemHeight + interval + CommonConst.INTERVAL));
                ScrollView.AddSubview(recentlyHScrollView);

                // scrollCount is the next free slot in the horizontal strip. Both loops share it,
                // so history items follow the recommendations without gaps.
                int scrollCount = 0;
                if (listOfRecommend != null) {
                    for (int i = 0; i < listOfRecommend.Count; i++) {
                        addRecommendBookInfoToScreen(recentlyHScrollView, scrollCount, listOfRecommend[i], false);
                        scrollCount++;
                    }
                }
                // History entries already shown as recommendations (same bookCd) are skipped. Only
                // history items get a working delete button.
                if (jsonContent != null && jsonContent.Rireki != null) {
                    for (int i = 0; i < jsonContent.Rireki.Count; i++) {
                        if (listOfRecommend == null || !IsContains(listOfRecommend, jsonContent.Rireki[i])) {
                            addRecommendBookInfoToScreen(recentlyHScrollView, scrollCount, jsonContent.Rireki[i], true);
                            scrollCount++;
                        }
                    }
                }

                // Moves the layout cursor below the strip, so initForWebService places the first
                // shop section there.
                HeightOfHead = lineYellow1.GetRectPosition() + (float)(itemHeight + interval + CommonConst.INTERVAL * 20 / 30);
                //============================= Recent List END
            }
        }

        /// <summary>
        /// Linear search by bookCd that returns true on the first match.
        /// </summary>
        private bool IsContains(List<BookMastInfoEntity> listEntity, BookMastInfoEntity entity)
        {
            for (int i = 0; i < listEntity.Count; i++) {
                if (listEntity[i].bookCd.Equals(entity.bookCd)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds one language section of up to 60 shop books (type "00", page 0) below HeightOfHead,
        /// then chains to the next language. count is the position in that chain: 0 for the user's
        /// language, 1 and 2 for the other two.
        /// </summary>
        public void initForWebService(string YqrCode, string langCode, int count)
        {
            string bookType = "00";
            int maxCount = 60;
            int pageNo = 0;
            MyActivityIndicatorView indicatorView = null;
            // Snapshot of shopLoadNo. If deleteBtn_Click rebuilds the screen before the fetch
            // returns, the numbers differ and this result is dropped.
            int loadNo = shopLoadNo;
            // Only the call for the current UI language shows a spinner. The same check later
            // decides whether there is a spinner to stop, so the chained calls for other languages
            // run without one.
            if (langCode.Equals(Common.Lang)) {
                indicatorView = new MyActivityIndicatorView(Controller, View);
            }
            Task.Run(() => {
                List<BookMastInfoEntity> entityList = WebMstService.getBookShopInfoListByLang(Controller, langCode, bookType, maxCount, pageNo);
                Controller.RunOnUiThread(() => {
                    if (langCode.Equals(Common.Lang)) {
                        indicatorView.StopAnimating();
                    }
                    // Returning here also skips the chaining below, so a stale chain stops instead
                    // of adding more sections.
                    if (loadNo != shopLoadNo) {
                        return;
                    }
                    // A null or empty result adds no section and leaves HeightOfHead unchanged,
                    // but the chain still moves on to the next language.
                    if (entityList != null && entityList.Count > 0) {
                        // ======================= new start
                        MyButton yellowLine1 = new MyButton(Controller);
                        yellowLine1.SetFrame(CommonConst.INTERVAL, HeightOfHead, 5 * CommonConst.INTERVAL, (float)(1.5 * CommonConst.INTERVAL));
                        yellowLine1.ClearBackgroundColor();

                        // Section title key: "Ja" and "Zh" have their own keys, and any other
                        // language code falls back to the English title.
                        string language = "LANG_BOOK_SHOP_ENGLISH";
                        if ("Ja".Equals(langCode)) {
                            language = "LANG_BOOK_SHOP_JAPANESE";
                        } else if ("Zh".Equals(langCode)) {
                            language = "LANG_BOOK_SHOP_CHINESE";
                        }
                        MyLabel headView = new MyLabel(Controller);
                        headView.SetFrame(CommonConst.INTERVAL, HeightOfHead + (float)(0.5 * CommonConst.INTERVAL), 5 * CommonConst.INTERVAL, (float)(1.5 * CommonConst.INTERVAL));
                        headView.SetText(LANG.getString(language));
                        headView.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
                        headView.SetTextAlignment(Android.Views.GravityFlags.Center);
                        ScrollView.AddSubview(headView);
                        headView.SetBackgroundColor(Android.Graphics.Color.Rgb(238, 238, 238));

                        //============================ body
                        ScrollView.AddSubview(yellowLine1);
                        MyLabel label3 = new MyLabel(Controller);
                        label3.SetFrame(CommonConst.INTERVAL, HeightOfHead + (float)(2 * CommonConst.INTERVAL - CommonConst.INTERVAL * 2 / 20), Common.ScreenWidth - CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2 / 20);
                        label3.SetBackgroundColor(Android.Graphics.Color.LightGray);
                        ScrollView.AddSubview(label3);

                        //=========== ListBook
                        for (int i = 0; i < entityList.Count; i++) {
                            addBookInfoToScreen(i, entityList.ToArray()[i]);
                        }
                        // Moves down by the header (2·INTERVAL) plus one row step for each row of
                        // three, rounded up. For example, 7 books give 3 rows, and with
                        // ScreenWidth 1000 each row step is (int)(375 + 60 + INTERVAL). This
                        // corresponds to addBookInfoToScreen's row step of itemHeight + interval +
                        // lineWidth + tvHeight.
                        HeightOfHead += 2 * CommonConst.INTERVAL + (entityList.Count % 3 == 0 ? entityList.Count / 3 : ((entityList.Count / 3) + 1)) * (int)(Common.ScreenWidth * 0.25 * 1.5 + Common.ScreenWidth * 0.06 + CommonConst.INTERVAL);
                        //======================= new end
                    }
                    
                    // EN->Zh->JA
                    string lang = Common.Lang;
                    if (count == 0) {
                        if ("En".Equals(Common.Lang)) {
                            lang = "Zh";
                        } else {
                            lang = "En";
                        }
                        initForWebService(Controller.YqrCode, lang, count + 1);
                    } else if (count == 1) {
                        if ("Ja".Equals(Common.Lang)) {
                            lang = "Zh";
                        } else {
                            lang = "Ja";
                        }
                        initForWebService(Controller.YqrCode, lang, count + 1);
                    }
                });
            });
        }

        /// <summary>
        /// Places one book in a three-column grid in ScrollView, below the header of the section
        /// that starts at HeightOfHead.
        /// </summary>
        private void addBookInfoToScreen(int i, BookMastInfoEntity entity)
        {
            int itemWidth = (int)(Common.ScreenWidth * 0.25);
            int itemHeight = (int)(itemWidth * 1.5);
            int interval = (int)(Common.ScreenWidth * 0.06);
            float lineWidth = CommonConst.INTERVAL / 4;
            float tvHeight = CommonConst.INTERVAL * 3 / 4;
            // Maps the index to a grid cell. For example, i = 4 gives row x = 1 and column y = 1,
            // so with ScreenWidth 1000 the cover's left edge is 1·(250+60)+60 = 370.
            int x = i / 3; // 換行
            int y = i % 3; // 行内
            MyImageButton smallPic = new MyImageButton(Controller);
            smallPic.SetBackgroundColor(Android.Graphics.Color.White);
            smallPic.SetBorderInfo(CommonConst.INTERVAL / 20, Android.Graphics.Color.LightGray);
            smallPic.objData = entity;
            // The placeholder drawable is set first, so the cell shows something until the
            // asynchronous cover load replaces it.
            smallPic.SetBackgroundImage(Resource.Drawable.sampleAll);
            BaseService.ShowUriPictureAsync(entity.bookPic, smallPic, CommonConst.LOAD_TYPE_UIBTN);
            smallPic.SetBackgroundImageMode(Android.Widget.ImageView.ScaleType.FitXy);
            smallPic.SetFrame(y * (itemWidth + interval) + interval, HeightOfHead + (float)(1.5 * CommonConst.INTERVAL) + x * (itemHeight + interval + lineWidth + tvHeight) + interval, itemWidth, itemHeight);
            smallPic.Click += bookPicBtn_Click;
            ScrollView.AddSubview(smallPic);
            MyLabel label2 = new MyLabel(Controller);
            label2.SetTextColor(Android.Graphics.Color.Gray);
            label2.SetTextFontSize(CommonConst.INTERVAL * 10 / 20);
            label2.SetText(entity.bookMei);
            label2.SetSingleLine(false);
            label2.SetLines(2);
            // The title label sits lineWidth below the cover, in a two-line area as wide as the
            // cover.
            label2.SetFrame(y * (itemWidth + interval) + interval, HeightOfHead + (float)(1.5 * CommonConst.INTERVAL) + x * (itemHeight + interval + lineWidth + tvHeight) + itemHeight + interval + lineWidth, itemWidth, CommonConst.INTERVAL * 30 / 20);
            label2.SetTextAlignment(Android.Views.GravityFlags.Top | Android.Views.GravityFlags.CenterHorizontal);
            ScrollView.AddSubview(label2);
        }

        /// <summary>
        /// Places one book at slot i of the horizontal strip. isCanDelete marks history items,
        /// which get a working delete overlay.
        /// </summary>
        private void addRecommendBookInfoToScreen(MyHScrollView scrollView, int i, BookMastInfoEntity entity, bool isCanDelete)
        {
            double itemWidth = Common.ScreenWidth * 0.25;
            double itemHeight = itemWidth * 1.5;
            int interval = (int)(Common.ScreenWidth * 0.06);
            float lineWidth = CommonConst.INTERVAL / 4;
            float tvHeight = CommonConst.INTERVAL * 3 / 4;
            int x = i;
            MyImageButton smallPic = new MyImageButton(Controller);
            smallPic.SetBackgroundColor(Android.Graphics.Color.White);
            smallPic.SetBorderInfo(CommonConst.INTERVAL / 20, Android.Graphics.Color.LightGray);
            smallPic.objData = entity;
            smallPic.SetBackgroundImage(Resource.Drawable.sampleAll);
            smallPic.SetBackgroundImageMode(Android.Widget.ImageView.ScaleType.FitCenter);
            BaseService.ShowUriPictureAsync(entity.bookPic, smallPic, CommonConst.LOAD_TYPE_UIBTN);
            smallPic.SetFrame((float)(x * (itemWidth + interval)), 0, (float)itemWidth, (float)itemHeight);
            smallPic.Click += bookPicBtn_Click;
            scrollView.AddSubview(smallPic);

            // The overlay covers the top band of the cover, half the item width tall. For
            // recommended books it only shows a decoration image and has no click handler.
            MyButton deleteBtn = new MyButton(Controller);
            deleteBtn.SetFrame((float)(x * (itemWidth + interval)), 0, (float)itemWidth, (float)(itemWidth / 2));
            if (isCanDelete) {
                deleteBtn.SetBackgroundImage(Resource.Drawable.bookDelteBtn);
                deleteBtn.objData = entity;
                deleteBtn.Click += deleteBtn_Click;
            } else {
                deleteBtn.SetBackgroundImage(Resource.Drawable.colorBook1);
            }
            scrollView.AddSubview(deleteBtn);
            MyLabel label2 = new MyLabel(Controller);
            label2.SetTextColor(Android.Graphics.Color.Gray);
            label2.SetTextFontSize(CommonConst.INTERVAL * 10 / 20);
            label2.SetText(entity.bookMei);
            label2.SetSingleLine(false);
            label2.SetLines(2);
            label2.SetFrame((float)(x * (itemWidth + interval)), (float)(itemHeight + lineWidth), (float)itemWidth, CommonConst.INTERVAL * 30 / 20);
            label2.SetTextAlignment(Android.Views.GravityFlags.Top | Android.Views.GravityFlags.CenterHorizontal);
            scrollView.AddSubview(label2);
        }

        /// <summary>
        /// Passes the tapped book on through Controller.ObjectData, writes it to the user's history
        /// file, and opens the detail list in "MODE_BOOK_1".
        /// </summary>
        private void bookPicBtn_Click(object sender, EventArgs e)
        {
            MyImageButton imageBtn = (MyImageButton)sender;
            Controller.ObjectData = imageBtn.objData;
            string path = CommonFileNameConst.JSON_PATH_BOOK_RIREKI + Common.UserId + ".json";
            FileSystemForBookRireki.WriteJsonForRireki(path, Common.UserId, (BookMastInfoEntity)Controller.ObjectData);
            Controller.ScreenMode = "MODE_BOOK_1";
            Controller.PerformSegue("to_detail_list", Controller);
        }

        private void deleteBtn_Click(object sender, EventArgs e)
        {
            // The entity attached in addRecommendBookInfoToScreen identifies the history entry to
            // remove, by its bookCd.
            MyButton btn = (MyButton)sender;
            BookMastInfoEntity entity = (BookMastInfoEntity)btn.objData;
            string path = CommonFileNameConst.JSON_PATH_BOOK_RIREKI + Common.UserId + ".json";
            FileSystemForBookRireki.RemoveJsonForRireki(path, entity.bookCd);
            // Clears every view in the scroll content, shop sections included, because the whole
            // screen is rebuilt below.
            ScrollView.ForAddViews.RemoveAllViews();
            // Must increase before the new initForWebService call. That call then captures the new
            // number, while loads already running see a mismatch and drop their results.
            shopLoadNo++;
            // Reuses the cached recommendations and re-reads only the history file, so the removed
            // book no longer appears in the strip.
            uiConfig(listOfRecommend);
            initForWebService(Controller.YqrCode, Common.Lang, 0);
        }
    }
}
