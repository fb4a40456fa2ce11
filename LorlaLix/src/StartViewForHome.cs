/*
 * Builds the home start screen either natively or as a web page, depending on a page-config flag.
 * The native layout has a scan button near the centre and a row of icon buttons along the top
 * right, placed from right to left by a slot counter: folder, history, then one button for each
 * saved tool entry. When the tool history file is empty it is first seeded with three default
 * tools, and stored icons are refreshed by toolType against the current drawables. Every icon
 * button shares listItem_Click, which picks a destination from the type string stored on the
 * button.
 */
using CommonTool;
using FileSystem;
using System;
using System.Collections.Generic;

namespace LorlaLix
{
    public class StartViewForHome : BaseStartView
    {
        private MyWebView resultView;
        public StartViewForHome(StartViewController controller, string title) : base(controller, title)
        {
            // "0" selects the native layout. Any other value shows the configured URL in a web
            // view and hooks up the JavaScript bridge handlers.
            if ("0".Equals(Common.PageIsWebInfo.startViewForHome.ispage)) {
                uiConfig();
            } else {
                uiConfigForWeb(Common.PageIsWebInfo.startViewForHome.url);
                Controller.setMethodByJs = SetMethodByJs;
                Controller.getMethodByJs = GetMethodByJs;
            }
        }

        public void uiConfig()
        {
            MyButton scanBtn = new MyButton(Controller);
            // The scan button is 4.5×5.25 INTERVAL and centred horizontally. Its top is
            // (ScreenHeight − 1.5·height)/2, a quarter of its height above true vertical centre.
            scanBtn.SetFrame((float)((Common.ScreenWidth - CommonConst.INTERVAL * 4.5) / 2), (int)(Common.ScreenHeight - 1.5 * CommonConst.INTERVAL * 5.25) / 2, (float)(CommonConst.INTERVAL * 4.5), (float)(CommonConst.INTERVAL * 5.25));
            scanBtn.ClearBackgroundColor();
            scanBtn.SetBackgroundImage(Resource.Drawable.scanBtn);
            scanBtn.Click += scanBtn_Click;
            View.AddSubview(scanBtn);

            //文件夹
            int right = 1;
            addUpRightItem(Resource.Drawable.openFolderBtn, "0", right);
            right++;
            addUpRightItem(Resource.Drawable.rirekiBtn, "rireki", right);
            right++;

            //ユーザーの道具の履歴
			JsonToolsContent jsonContent = FileSystemForToolsRireki.ReadJsonForRireki(CommonFileNameConst.JSON_PATH_TOOLS_RIREKI);
            // With no saved tools, the file is seeded with dictionary, translator and homework
            // entries and then read back, so the loops below work on the stored list.
            if (jsonContent == null || jsonContent.Rireki == null || jsonContent.Rireki.Count == 0) {
                ToolsEntity tool1 = new ToolsEntity();

                tool1.toolIcon = Resource.Drawable.toDic;
                tool1.toolType = "dic";
                tool1.toolName = LANG.getString("LANG_OTHER_TODIC");
				FileSystemForToolsRireki.WriteJsonForRireki(CommonFileNameConst.JSON_PATH_TOOLS_RIREKI, tool1);

                tool1.toolIcon = Resource.Drawable.toTrans;
                tool1.toolType = "trans";
                tool1.toolName = LANG.getString("LANG_OTHER_TOTRANS");
                FileSystemForToolsRireki.WriteJsonForRireki(CommonFileNameConst.JSON_PATH_TOOLS_RIREKI, tool1);

                tool1.toolIcon = Resource.Drawable.toWorkbook;
                tool1.toolType = "12";
                tool1.toolName = LANG.getString("LANG_OTHER_HOMEWORK");
                FileSystemForToolsRireki.WriteJsonForRireki(CommonFileNameConst.JSON_PATH_TOOLS_RIREKI, tool1);

                jsonContent = FileSystemForToolsRireki.ReadJsonForRireki(CommonFileNameConst.JSON_PATH_TOOLS_RIREKI);
            }
            // For each saved entry, looks up the known tool with the same toolType and, if the
            // stored icon differs from that tool's drawable, updates and rewrites the entry.
            // Entries of an unknown type are left as they are.
            for (int i = 0; i < jsonContent.Rireki.Count; i++) {
                List<ToolsEntity> list = new List<ToolsEntity>();
                ToolsEntity tool1 = new ToolsEntity();
                tool1.toolIcon = Resource.Drawable.toDic;
                tool1.toolType = "dic";
                tool1.toolName = LANG.getString("LANG_OTHER_TODIC");
                list.Add(tool1);
                ToolsEntity tool2 = new ToolsEntity();
                tool2.toolIcon = Resource.Drawable.toTrans;
                tool2.toolType = "trans";
                tool2.toolName = LANG.getString("LANG_OTHER_TOTRANS");
                list.Add(tool2);
                ToolsEntity tool3 = new ToolsEntity();
                tool3.toolIcon = Resource.Drawable.toWorkbook;
                tool3.toolType = "12";
                tool3.toolName = LANG.getString("LANG_OTHER_HOMEWORK");
                list.Add(tool3);
                ToolsEntity tool4 = new ToolsEntity();
                tool4.toolIcon = Resource.Drawable.toOpus;
                tool4.toolType = "recite";
                tool4.toolName = LANG.getString("LANG_OTHER_RECITE");
                list.Add(tool4);
                ToolsEntity tool5 = new ToolsEntity();
                tool5.toolIcon = Resource.Drawable.toTource;
                tool5.toolType = "map";
                tool5.toolName = LANG.getString("LANG_OTHER_TOMAP");
                list.Add(tool5);
                foreach (ToolsEntity tool in list) {
                    if (jsonContent.Rireki[i].toolType.Equals(tool.toolType)) {
                        // Icons are compared by their string form, the same form that int.Parse
                        // reads further down.
                        if (!jsonContent.Rireki[i].toolIcon.ToString().Equals(tool.toolIcon.ToString())) {
                            jsonContent.Rireki[i].toolIcon = tool.toolIcon;
                            FileSystemForToolsRireki.WriteJsonForRireki(CommonFileNameConst.JSON_PATH_TOOLS_RIREKI, jsonContent.Rireki[i]);
                        }
                        break;
                    }
                }
            }
            if (jsonContent != null && jsonContent.Rireki != null && jsonContent.Rireki.Count > 0) {
                for (int i = 0; i < jsonContent.Rireki.Count; i++) {
                    if (jsonContent.Rireki[i] != null && jsonContent.Rireki[i].toolType != null) {
                        // Entries with a null toolType are skipped and take no slot, so the
                        // remaining buttons stay packed to the left of the history button.
                        addUpRightItem(int.Parse(jsonContent.Rireki[i].toolIcon.ToString()), jsonContent.Rireki[i].toolType.ToString(), right);
                        right++;
                    }
                }
            }
        }

        private void scanBtn_Click(object sender, EventArgs e)
        {
            Controller.PerformSegue("to_camera", Controller);
        }

        private void addUpRightItem(int titlePic, string type, int count)
        {
            float upRightWidth = CommonConst.INTERVAL * 2;
            MyButton upRightBtn = new MyButton(Controller);
            upRightBtn.objData = type;
            upRightBtn.ClearBackgroundColor();
            upRightBtn.SetBackgroundImage(titlePic);
            // Right-aligned placement: x = viewWidth − count·3·INTERVAL. For example, width 1080
            // and INTERVAL 40 put slot 1 at 960 and slot 2 at 840, each 80 wide with 40 between
            // them.
            upRightBtn.SetFrame((int)(View.LayoutParameters.Width - count * (CommonConst.INTERVAL + upRightWidth)), CommonConst.INTERVAL, upRightWidth, upRightWidth);
            upRightBtn.Click += listItem_Click;
            View.AddSubview(upRightBtn);
        }

        /// <summary>
        /// Picks a destination from the type string that addUpRightItem stored in objData. Several
        /// types share the "to_set" segue and differ only in the ScreenMode set before it, and an
        /// unknown type does nothing.
        /// </summary>
        private void listItem_Click(object sender, EventArgs e)
        {
            MyButton btn = (MyButton)sender;
            string type = (string)btn.objData;
            if ("0".Equals(type)) {
                Controller.PerformSegue("to_open_folder", Controller);
            } else if ("rireki".Equals(type)) {
                Controller.ScreenMode = CommonConst.START_FOR_SHOW_RIREKI;
                Controller.PerformSegue("to_set", Controller);
            } else if ("map".Equals(type)) {
                Controller.PerformSegue("to_map", Controller);
            } else if ("dic".Equals(type)) {
                Controller.ScreenMode = CommonConst.START_FOR_DICTIONARY;
                Controller.PerformSegue("to_set", Controller);
            } else if ("trans".Equals(type)) {
                Controller.ScreenMode = CommonConst.START_FOR_TRANSLATOR;
                Controller.PerformSegue("to_set", Controller);
            } else if ("recite".Equals(type)) {
                Controller.ScreenMode = "recite";
                Controller.PerformSegue("to_set", Controller);
            } else if ("12".Equals(type)) {
                Controller.ScreenMode = CommonConst.START_FOR_HOMEWORK;
                Controller.ObjectData = FileSystemForHomework.ReadJsonForHwkBookInfo(CommonFileNameConst.JSON_PATH_HOMEWORK);
                Controller.PerformSegue("to_hwk", Controller);
            }
        }
    }
}
