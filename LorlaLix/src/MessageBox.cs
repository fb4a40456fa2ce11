/*
 * Shows dialogs in three forms: a custom HTML panel drawn into a controller's view, a native alert
 * with one button, and native alerts with two buttons, one of which adds a text field. Callbacks
 * are kept in two static fields, so only one pending pair exists at a time, and a newer dialog
 * replaces the handlers of an older one that is still open. Each button runs a callback and then
 * clears both fields. The single-button Show never sets a handler; it runs whatever MessageBoxOk
 * already holds.
 */
using System;
using Android.Content;
using Android.App;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using CommonTool;

namespace LorlaLix
{
    public static class MessageBox
    {
        public delegate void OkBtnHandler(string msg);
        public delegate void CancelBtnHandler();

        /// <summary>
        /// Shared by every dialog; null means no handler is waiting.
        /// </summary>
        public static OkBtnHandler MessageBoxOk;
        public static CancelBtnHandler MessageCancel;

        /// <summary>
        /// Only wraps the text between CDATA markers; nothing inside is escaped or checked.
        /// </summary>
        public static string ConvertTheHtmlToString(string html)
        {
            return "<![CDATA[" + html + "]]>";
        }
        /// <summary>
        /// Builds an overlay panel inset two INTERVAL units from the left and top, with a width of
        /// screen width minus four units and a height of screen height minus eight. With INTERVAL
        /// at 20 on a 1080 by 1920 screen, the panel sits at (40, 40) and measures 1000 by 1760.
        /// </summary>
        public static void ShowHtml(BaseController context, string title, string message, string btnOkName, string btnCancelName,
                                OkBtnHandler messageBoxOk, CancelBtnHandler messageCancel, int width, int height)
        {

            MessageBoxOk = messageBoxOk;
            MessageCancel = messageCancel;

            var subView = new MyView(context);
            subView.SetFrame(CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2, Common.ScreenWidth - CommonConst.INTERVAL * 4,
                             Common.ScreenHeight - CommonConst.INTERVAL * 8);
            subView.SetBackgroundColor(Android.Graphics.Color.LightCyan);
            subView.SetBorderInfo(1, Android.Graphics.Color.Gray, CommonConst.INTERVAL * 5 / 20);
            // Added straight to context.View, so the panel draws over existing content until one
            // of its buttons removes it.
            context.View.AddView(subView);

            MyLabel titleLb = new MyLabel(context);
            titleLb.SetText(title);
            titleLb.SetTextAlignment(GravityFlags.Center);
            titleLb.SetTextFontSizeBold(CommonConst.INTERVAL);
            titleLb.SetBackgroundColor(Android.Graphics.Color.Gray);
            // The title bar spans the full panel width and is two INTERVAL units high.
            titleLb.SetFrame(0, 0, subView.LayoutParameters.Width, CommonConst.INTERVAL * 2);
            subView.AddSubview(titleLb);

            var scroll = new MyScrollView(context, subView);
            // The scroll area starts two units down and is five units shorter than the panel, so
            // it ends exactly where the three-unit button row begins.
            scroll.SetFrame(0, CommonConst.INTERVAL * 2,
                             subView.LayoutParameters.Width, subView.LayoutParameters.Height - CommonConst.INTERVAL * 5);
            scroll.SetBackgroundColor(Android.Graphics.Color.LightPink);

            var label = new MyLabel(context);
            // Html.FromHtml turns the message's markup into styled text. The label starts five
            // twentieths of a unit in and is half a unit narrower than the panel.
            label.SetText(Android.Text.Html.FromHtml(message), TextView.BufferType.Normal);
            label.SetTextAlignment(GravityFlags.Left);
            label.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
            label.SetMultiLines();
            label.SetRectForAutoHeight(CommonConst.INTERVAL * 5 / 20, 0, subView.LayoutParameters.Width -
                                       CommonConst.INTERVAL * 10 / 20);
            scroll.AddSubview(label);

            subView.AddSubview(scroll);

            MyButton btnOK = new MyButton(context);
            btnOK.SetTitle(btnOkName);
            btnOK.SetTitleColor(Android.Graphics.Color.Black);
            btnOK.SetTitleFont(CommonConst.INTERVAL * 17 / 20, false);
            btnOK.SetBackgroundColor(Android.Graphics.Color.LightGray);
            // OK fills the left half and Cancel the right half of the bottom row.
            btnOK.SetFrame(0, subView.LayoutParameters.Height - CommonConst.INTERVAL * 3,
                           subView.LayoutParameters.Width/2, CommonConst.INTERVAL * 3);
            btnOK.SetBorderInfo(1, Android.Graphics.Color.DarkGray, 0);
            // Calls the messageBoxOk parameter captured by this closure, not the static field,
            // with an empty string. A later dialog that replaces the static handlers therefore
            // does not change what this button runs. Afterwards the panel's children are removed
            // and the panel is taken out of the view.
            btnOK.Click += delegate
            {
                if(messageBoxOk != null)
                    messageBoxOk("");
                MessageBoxOk = null;
                MessageCancel = null;

                subView.RemoveAllViews();
                context.View.RemoveView(subView);
            };
            subView.AddSubview(btnOK);

            MyButton btnCancel = new MyButton(context);
            btnCancel.SetTitle(btnCancelName);
            btnCancel.SetBackgroundColor(Android.Graphics.Color.LightGray);
            btnCancel.SetTitleColor(Android.Graphics.Color.Black);
            btnCancel.SetTitleFont(CommonConst.INTERVAL * 17 / 20, false);
            btnCancel.SetFrame(subView.LayoutParameters.Width/2, subView.LayoutParameters.Height - CommonConst.INTERVAL * 3,
                               subView.LayoutParameters.Width/2, CommonConst.INTERVAL * 3);
            btnCancel.SetBorderInfo(1, Android.Graphics.Color.DarkGray, 0);
            // Mirrors the OK handler, using the captured messageCancel parameter.
            btnCancel.Click += delegate
            {
                if(messageCancel != null)
                    messageCancel();
                MessageBoxOk = null;
                MessageCancel = null;

                subView.RemoveAllViews();
                context.View.RemoveView(subView);
            };
            subView.AddSubview(btnCancel);
        }

        /// <summary>
        /// 只有OK按钮的弹出框.
        /// </summary>
        /// <param name="context">BaseController.</param>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        /// <param name="btnName">Button name.</param>
        public static void Show(Context context, string title, string message, string btnName)
        {
            var dialog = new AlertDialog.Builder(context);
            AlertDialog alert = dialog.Create();
            alert.SetTitle(title);
            alert.SetMessage(message);
            // The field is not cleared here, so the same handler can fire again from a later
            // single-button alert.
            alert.SetButton(btnName, (sender, e) =>
            {
                if(MessageBoxOk != null)
                    MessageBoxOk("");
            });

            alert.Show();

        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="context">BaseController.</param>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        /// <param name="btnOkName">Button ok name.</param>
        /// <param name="btnCancelName">Button cancel name.</param>
        /// <param name="messageBoxOk">OK按钮的回调.</param>
        /// <param name="messageCancel">Cancel按钮的回调.</param>
        public static void Show(Context context, string title, string message, string btnOkName, string btnCancelName,
                             OkBtnHandler messageBoxOk, CancelBtnHandler messageCancel)
        {

            // Stored so that a later single-button Show can reach them. Both buttons below clear
            // them again.
            MessageBoxOk = messageBoxOk;
            MessageCancel = messageCancel;

            var dialog = new AlertDialog.Builder(context);
            AlertDialog alert = dialog.Create();
            alert.SetTitle(title);
            alert.SetMessage(message);
            // SetButton takes the Cancel label and SetButton2 the OK label. Both handlers call the
            // captured parameters rather than the fields.
            alert.SetButton(btnCancelName, (sender, e) =>
            {
                if(messageCancel != null)
                    messageCancel();
                MessageBoxOk = null;
                MessageCancel = null;
            });
            alert.SetButton2(btnOkName, (sender, e) =>
            {
                if(messageBoxOk != null)
                    messageBoxOk("");
                MessageBoxOk = null;
                MessageCancel = null;
            });
            
            alert.Show();

        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="context">BaseController.</param>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        /// <param name="btnOkName">Button ok name.</param>
        /// <param name="btnCancelName">Button cancel name.</param>
        /// <param name="messageBoxOk">OK按钮的回调.</param>
        public static void Show(Context context, string title, string message, string btnOkName, string btnCancelName,
                            OkBtnHandler messageBoxOk)
        {

            // Only MessageBoxOk is set, so MessageCancel keeps whatever an earlier call stored.
            // The Cancel button below runs that field.
            MessageBoxOk = messageBoxOk;

            var dialog = new AlertDialog.Builder(context);
            AlertDialog alert = dialog.Create();
            alert.SetTitle(title);
            // The trimmed text of this field is what the OK callback receives.
            var et = new EditText(context);
            alert.SetView(et);
            alert.SetMessage(message);
            alert.SetButton(btnOkName, (sender, e) =>
            {
                // Blank or whitespace-only input drops the OK handler and opens a warning instead.
                // That warning's button reads the now-null MessageBoxOk and does nothing, so the
                // caller never hears about this dialog again.
                if (String.IsNullOrEmpty(et.Text.Trim()))
                {
                    MessageBoxOk = null;
                    Show(context, "Warning", "Please input something.", "OK");
                    return;
                }
                // Reads the static field, so if another dialog has replaced it in the meantime,
                // that dialog's handler receives this text.
                if(MessageBoxOk != null)
                    MessageBoxOk(et.Text.Trim());
                MessageBoxOk = null;
                MessageCancel = null;
            });
            alert.SetButton2(btnCancelName, (sender, e) =>
            {
                if(MessageCancel != null)
                    MessageCancel();
                MessageBoxOk = null;
                MessageCancel = null;
            });
            alert.Show();

        }
    }
}
