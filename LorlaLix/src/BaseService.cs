/*
 * Builds the JSON request context sent with every server call, unwraps the JSON envelope that the
 * server returns, and provides shared UI helpers for error dialogs, external links and remotely
 * loaded images. SetCtx reads login, location, version and language state from Common and
 * serializes it with Json.NET. GetDataInfo and GetExecuteDateTime parse replies into
 * CommonTool.JsonReturnEntity with DataContractJsonSerializer, and GetDataInfo also writes a
 * returned country code back into Common. Dialogs are posted through the controller's
 * RunOnUiThread, so they appear on the UI thread whichever thread calls in. The image loaders all
 * end in one overload that downloads bytes, decodes a bitmap and applies it to the view according
 * to a target type string.
 */
using System;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using LorlaLix;

namespace LorlaLix
{
    public static class BaseService
    {
        /// <summary>
        /// BaseContextエンティティのデータを設定する
        /// </summary>
        /// <returns>BaseContextのJSON文字列</returns>
        public static string SetCtx()
        {
            string ctx = string.Empty;
            // A new context object is built on every call, so nothing carries over between
            // requests. Fields that a branch does not set keep their defaults; for example, the
            // password stays unset in demo mode.
            var baseContext = new CommonTool.BaseContext();
            //ログイン状態の場合
            if (Common.IsLogin) 
            {
                // When logged in, the user id, password and authKbn are copied from
                // Common.UserInfoApp.
                baseContext.userID = Common.UserInfoApp.userId;
                baseContext.password = Common.UserInfoApp.password;
                baseContext.authKbn = Common.UserInfoApp.authKbn;
            }
            else//デモ
            {
                // When not logged in, a fixed demo user id and authKbn "1" are sent with no
                // password.
                baseContext.userID = "AndClient";
                baseContext.authKbn = "1";
            }
            //位置情報追加
            if (Common.ListLocation != null && Common.ListLocation.Count > 0)
            {
                // Only the newest location (the last list entry) is sent. It is serialized to its
                // own JSON string and stored as a string field, so it appears as encoded text
                // inside the context JSON. A null or empty list leaves location unset.
                baseContext.location = ChgObjectToJsonStr(Common.ListLocation[Common.ListLocation.Count - 1]);
            }
            //バージョン
            baseContext.version = Common.Version;
            //現在言語
            baseContext.lang = Common.Lang;
            baseContext.applID = "APPClient";
            //圧縮
            baseContext.flags = 2;

            // The resulting JSON string is passed as the first argument of each service call in
            // WebHtmlService.
            ctx = ChgObjectToJsonStr(baseContext);
            return ctx;
        }
        #region Object→JSON
        /// <summary>
        /// Object→JSON
        /// </summary>
        public static string ChgObjectToJsonStr(object obj)
        {
            string result = string.Empty;

            // Json.NET serializes a null object as the text "null" rather than an empty string.
            result = Newtonsoft.Json.JsonConvert.SerializeObject(obj);
            return result;
        }
        #endregion

        #region JSON→Object
        /// <summary>
        /// サーバから返回JSONデータを処理する
        /// </summary>
        /// <param name="controller">画面のコントローラ</param>
        /// <param name="json">サーバから返されたJSON文字列</param>
        /// <returns>結果データ</returns>
        public static string GetDataInfo(BaseController controller, string json)
        {
            String data = String.Empty;

            // Null or empty input returns an empty string, with no parsing and no change to
            // Common.Country.
            if (!String.IsNullOrEmpty(json))
            {
                //戻りJSONを変換し使う
                var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(CommonTool.JsonReturnEntity));
                using (var msw = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(json)))
                {
                    // ReadObject throws on malformed JSON, and nothing here catches it, so the
                    // exception reaches the caller; the WebHtmlService callers then show the
                    // network error dialog. After parsing, a non-zero ctx.countryCd is stored in
                    // Common.Country whether or not a message was shown; zero leaves it unchanged.
                    var jsonInfo = (CommonTool.JsonReturnEntity)ser.ReadObject(msw);
                    // A non-empty messageID means the server sent a message instead of data. The
                    // message is shown in a dialog and data stays empty, so callers see an empty
                    // string and skip deserializing. Otherwise the result field is returned.
                    if (jsonInfo.messageEntity!=null && !string.IsNullOrEmpty(jsonInfo.messageEntity.messageID))
                    {
                        // The delegate captures jsonInfo and runs later on the UI thread, after
                        // this method may already have returned.
                        controller.RunOnUiThread(delegate ()
                        {
                            MessageBox.Show(controller, jsonInfo.messageEntity.messageID, jsonInfo.messageEntity.messageText, "OK");
                        });
                    }
                    else
                    {
                        data = jsonInfo.result;
                    }
                    //指定データを設定する
                    if (jsonInfo.ctx != null)
                    {
                        //国
                        if (jsonInfo.ctx.countryCd != 0) Common.Country = jsonInfo.ctx.countryCd;
                    }
                }
            }

            return data;
        }

        public static void ShowNetErrorMsgBox(BaseController controller)
        {
            controller.RunOnUiThread(delegate ()
            {
                // Title and body text come from the LANG string table, so the wording follows the
                // current language.
                MessageBox.Show(controller, LANG.getString("LANG_MSG_ERROR"), LANG.getString("LANG_MSG_NETSTATE"), "OK");
            });
        }

        /// <summary>
        /// Reads only the datetime field of the same envelope and ignores any server message. Null
        /// or empty input returns an empty string; malformed JSON throws to the caller.
        /// </summary>
        public static string GetExecuteDateTime(string json)
        {
            string result = string.Empty;
        
            if (!String.IsNullOrEmpty(json))
            {
                //戻りJSONを変換し使う
                var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(CommonTool.JsonReturnEntity));
                using (var msw = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(json)))
                {
                    var jsonInfo = (CommonTool.JsonReturnEntity)ser.ReadObject(msw);
                    result = jsonInfo.datetime;
                }
            }
            return result;
        }
        #endregion

        #region UIプログラム

        /// <summary>
        /// 海外のURLを開く
        /// </summary>
        public static void OpenNewURL(BaseController controller, string url)
        {
            // ActionView with the parsed URI lets the system pick an app, such as a browser. The
            // activity is started from the given controller.
            Intent intent = new Intent(Intent.ActionView);
            intent.SetData(Android.Net.Uri.Parse(url));
            controller.StartActivity(intent);
        }

        /// <summary>
        /// WebClient による非同期通信を使った画像の表示
        /// </summary>
        public static void ShowUriPictureAsync(string picUrl, object imageFace, string targetType)
        {
            // A border width of 0 gives the view no padding.
            float borderWidth = 0;
            ShowUriPictureAsync(picUrl, imageFace, targetType, borderWidth);
        }
        /// <summary>
        /// WebClient による非同期通信を使った画像の表示
        /// </summary>
        /// <param name="targetType">1:FitSizeの場合</param>
        public static void ShowUriPictureAsync(string picUrl, object imageFace, string targetType, bool small)
        {
            float borderWidth = 0;
            //簡易版の場合
            if (small && picUrl?.Length >= 4)
            {
                // Inserts "_sml" before the last four characters, for example "a.png" becomes
                // "a_sml.png". Strings shorter than four characters, or a null URL, are passed on
                // unchanged.
                picUrl = picUrl.Substring(0, picUrl.Length - 4) + "_sml" + picUrl.Substring(picUrl.Length - 4, 4);
            }
            ShowUriPictureAsync(picUrl, imageFace, targetType, borderWidth);
        }
        /// <summary>
        /// WebClient による非同期通信を使った画像の表示
        /// </summary>
        /// <param name="targetType">1:FitSizeの場合</param>
        public static void ShowUriPictureAsync(string picUrl, object imageFace, string targetType, float borderWidth, bool retried = false)
        {
            // A null or empty URL returns at once, with no download and no retry.
            if (string.IsNullOrEmpty(picUrl)) return;
            try
            {
                // Each call creates its own WebClient, so concurrent loads do not share a client.
                System.Net.WebClient client = new System.Net.WebClient();
                var uri = new Uri(picUrl);
                // The download runs asynchronously and the call returns immediately; the handler
                // runs when the download completes.
                client.DownloadDataAsync(uri);
                client.DownloadDataCompleted += delegate (object sender, System.Net.DownloadDataCompletedEventArgs e)
                {
                    if (e != null)
                    {
                        try
                        {
                            // Result throws if the download failed or was cancelled. The catch
                            // below turns that into at most one retry.
                            byte[] bytes = e.Result;
                            if (bytes != null && bytes.Length > 0)
                            {
                                // BitmapFactory returns null for bytes it cannot decode.
                                Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                                // targetType selects the view type and scaling: UIIMG uses
                                // FitCenter and UIIMG_FULL uses FitXy on a MyImageView, UIBTN sets
                                // a button image, and UIBTN_MODE uses FitCenter on a
                                // MyImageButton. Any other type decodes the bitmap but never
                                // applies it. A view of the wrong type makes the cast throw, which
                                // also leads to a retry.
                                if (string.Equals(targetType, CommonTool.CommonConst.LOAD_TYPE_UIIMG))
                                {
                                    ((MyImageView)imageFace).SetScaleType(Android.Widget.ImageView.ScaleType.FitCenter);
                                    ((MyImageView)imageFace).SetPadding((int)borderWidth, (int)borderWidth, (int)borderWidth, (int)borderWidth);
                                    ((MyImageView)imageFace).SetImageWithBitmap(bitmap);
                                }
                                else if (string.Equals(targetType, CommonTool.CommonConst.LOAD_TYPE_UIIMG_FULL))
                                {
                                    ((MyImageView)imageFace).SetScaleType(Android.Widget.ImageView.ScaleType.FitXy);
                                    ((MyImageView)imageFace).SetPadding((int)borderWidth, (int)borderWidth, (int)borderWidth, (int)borderWidth);
                                    ((MyImageView)imageFace).SetImageWithBitmap(bitmap);
                                }
                                else if (string.Equals(targetType, CommonTool.CommonConst.LOAD_TYPE_UIBTN))//図書館一覧
                                {
                                    // A MyButton receives the bitmap as its background. Any other
                                    // view is cast to MyImageButton, which gets the bitmap as its
                                    // image with FitXy scaling, and its background image is
                                    // cleared.
                                    if (imageFace is MyButton)
                                    {
                                        ((MyButton)imageFace).SetPadding((int)borderWidth, (int)borderWidth, (int)borderWidth, (int)borderWidth);
                                        ((MyButton)imageFace).SetBackgroundBitmap(bitmap);
                                    }
                                    else
                                    {
                                        ((MyImageButton)imageFace).SetScaleType(ImageView.ScaleType.FitXy);
                                        ((MyImageButton)imageFace).SetPadding((int)borderWidth, (int)borderWidth, (int)borderWidth, (int)borderWidth);
                                        ((MyImageButton)imageFace).SetImageWithBitmap(bitmap);
                                        ((MyImageButton)imageFace).ClearBackgroundImage();
                                    }
                                }
                                else if (string.Equals(targetType, CommonTool.CommonConst.LOAD_TYPE_UIBTN_MODE))
                                {
                                    ((MyImageButton)imageFace).SetScaleType(ImageView.ScaleType.FitCenter);
                                    ((MyImageButton)imageFace).SetPadding((int)borderWidth, (int)borderWidth, (int)borderWidth, (int)borderWidth);
                                    ((MyImageButton)imageFace).SetImageWithBitmap(bitmap);
                                    ((MyImageButton)imageFace).ClearBackgroundImage();
                                }

                            }
                        }
                        catch
                        {
                            // The retry passes retried = true, so a failure in the second attempt
                            // is swallowed and no third attempt is made.
                            if (!retried) ShowUriPictureAsync(picUrl, imageFace, targetType, borderWidth, true);
                        }
                    }
                };
            }
            catch
            {
                // Synchronous failures, such as an invalid URI from the Uri constructor, get the
                // same single retry.
                if (!retried) ShowUriPictureAsync(picUrl, imageFace, targetType, borderWidth, true);
            }
        }
        #endregion
    }
}
