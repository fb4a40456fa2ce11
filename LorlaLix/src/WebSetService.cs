/*
 * Wraps the remote settings service (serverSetService.DSBSetServiceImplService) for feedback
 * questions and their answers, help entries, notifications, the newest app version and a policy
 * text. Read methods open their own client, call one operation with BaseService.SetCtx(), pass the
 * reply through BaseService.GetDataInfo, and parse a non-empty result as JSON. Write and delete
 * methods work differently: they send their input, pass the reply to GetDataInfo and ignore its
 * result, and return nothing. Before the remote call, write methods turn the entity into JSON with
 * BaseService.ChgObjectToJsonStr. Most methods call BaseService.ShowNetErrorMsgBox on failure,
 * while getNotification, getNewVersionForAndroid and getPrivacyPolicyInfo fail silently and return
 * preset defaults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Text;
using System.Net.NetworkInformation;

using ReadYQRCode;
using FileSystem;
using CommonTool;
using Android.Content;

namespace LorlaLix
{
    /// <summary>
    /// 設定
    /// </summary>
    public static class WebSetService
    {
        #region 質問情報

        /// <summary>
        /// 質問を取得
        /// </summary>
        /// <returns></returns>
        public static List<FeedbackEntity> getFeedbackListInfo(BaseController controller, int currentPage, int maxCount)
        {
            // The result is null on an empty reply or a failure. Note the argument order here:
            // page first, then count, which is the reverse of the book list methods in
            // WebMstService.
            List<FeedbackEntity> retFeedbackList = null;
            try
            {
                using (var server = new serverSetService.DSBSetServiceImplService())
                {
                    var retStr = server.getFeedbackListInfo(BaseService.SetCtx(), currentPage, maxCount);
                    server.Dispose();
                    var jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(List<FeedbackEntity>));
                            retFeedbackList = (List<FeedbackEntity>)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return retFeedbackList;
        }

        /// <summary>
        /// 質問を取得
        /// </summary>
        /// <param name="feedbackNo">質問No</param>
        /// <returns>質問情報</returns>
        public static FeedbackEntity getFeedbackInfo(BaseController controller, int feedbackNo)
        {
            // The result is null when the reply is empty or the call fails. A failure also shows
            // the network error box.
            FeedbackEntity retFeedbackInfo = null;

            try
            {
                using (serverSetService.DSBSetServiceImplService server = new serverSetService.DSBSetServiceImplService())
                {
                    string retStr = server.getFeedbackInfo(BaseService.SetCtx(), feedbackNo);
                    server.Dispose();

                    string jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {

                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(FeedbackEntity));
                            retFeedbackInfo = (FeedbackEntity)js.ReadObject(mStream);

                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return retFeedbackInfo;
        }

        /// <summary>
        /// 質問を設定
        /// </summary>
        /// <returns></returns>
        public static void setFeedbackInfo(BaseController controller, FeedbackEntity entity)
        {
            // The entity is turned into JSON before the try block, so an exception from
            // ChgObjectToJsonStr reaches the caller instead of the network error box.
            string jsonStr = BaseService.ChgObjectToJsonStr(entity);

            try
            {
                using (serverSetService.DSBSetServiceImplService server = new serverSetService.DSBSetServiceImplService())
                {
                    // The whole entity is sent as a single JSON string argument.
                    string retStr = server.setFeedbackInfo(BaseService.SetCtx(), jsonStr);
                    server.Dispose();
                    // The reply is still passed to GetDataInfo, but its result isn't used. The
                    // method returns void, so the caller gets no sign of success.
                    BaseService.GetDataInfo(controller, retStr);
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
        }

        /// <summary>
        /// 質問を削除
        /// </summary>
        /// <returns></returns>
        public static void delFeedbackInfo(BaseController controller, int feedbackNo)
        {
            try
            {
                using (var server = new serverSetService.DSBSetServiceImplService())
                {
                    // The question is deleted by feedbackNo alone. The reply goes through
                    // GetDataInfo and the result is ignored, as in setFeedbackInfo.
                    var retStr = server.deleteFeedbackInfo(BaseService.SetCtx(), feedbackNo);
                    server.Dispose();
                    BaseService.GetDataInfo(controller, retStr);
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
        }

        #endregion

        #region 回答情報

        /// <summary>
        /// 回答を取得
        /// </summary>
        /// <returns></returns>
        public static List<FeedbackAnsEntity> getFeedbackAnsListInfo(BaseController controller, int feedbackNo)
        {
            // This lists the answers under one question, chosen by feedbackNo. The result is null
            // on an empty reply or a failure.
            List<FeedbackAnsEntity> retFeedbackAnsList = null;
            try
            {
                using (var server = new serverSetService.DSBSetServiceImplService())
                {
                    var retStr = server.getFeedbackAnsListInfo(BaseService.SetCtx(), feedbackNo);
                    server.Dispose();
                    var jsonStr = BaseService.GetDataInfo(controller, retStr);

                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(List<FeedbackAnsEntity>));
                            retFeedbackAnsList = (List<FeedbackAnsEntity>)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return retFeedbackAnsList;
        }


        /// <summary>
        /// 回答情報を取得
        /// </summary>
        /// <param name="feedbackNo">質問No</param>
        /// <returns></returns>
        public static FeedbackAnsEntity getFeedbackAnsInfo(BaseController controller, int feedbackNo, int snBang)
        {
            // An answer is identified by two keys: the question's feedbackNo and snBang within
            // that question.
            FeedbackAnsEntity retFeedbackAnsInfo = null;
            try
            {
                using (var server = new serverSetService.DSBSetServiceImplService())
                {
                    var retStr = server.getFeedbackAnsInfo(BaseService.SetCtx(), feedbackNo, snBang);
                    server.Dispose();

                    var jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(FeedbackAnsEntity));
                            retFeedbackAnsInfo = (FeedbackAnsEntity)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return retFeedbackAnsInfo;
        }

        /// <summary>
        /// 回答情報を設定
        /// </summary>
        /// <returns></returns>
        public static void setFeedbackAnsInfo(BaseController controller, FeedbackAnsEntity entity)
        {
            // As in setFeedbackInfo, the JSON is built outside the try block, so errors from
            // building it aren't caught here.
            string jsonStr = BaseService.ChgObjectToJsonStr(entity);

            try
            {
                using (serverSetService.DSBSetServiceImplService server = new serverSetService.DSBSetServiceImplService())
                {
                    string retStr = server.setFeedbackAnsInfo(BaseService.SetCtx(), jsonStr);
                    server.Dispose();
                    BaseService.GetDataInfo(controller, retStr);
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
        }

        /// <summary>
        /// 回答情報を削除
        /// </summary>
        /// <param name="feedbackNo">質問No</param>
        /// <returns></returns>
        public static void delFeedbackAnsInfo(BaseController controller, int feedbackNo, int snBang)
        {
            try
            {
                using (var server = new serverSetService.DSBSetServiceImplService())
                {
                    // Both keys are needed to choose which answer to delete. The reply's result is
                    // ignored.
                    var retStr = server.deleteFeedbackAnsInfo(BaseService.SetCtx(), feedbackNo, snBang);
                    server.Dispose();
                    BaseService.GetDataInfo(controller, retStr);
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
        }

        #endregion

        #region ヘルプ情報

        /// <summary>
        /// ヘルプ一覧情報を取得
        /// </summary>
        /// <returns></returns>
        public static List<HelpEntity> getHelpListInfo(BaseController controller)
        {
            // The result is null on an empty reply or a failure, and a failure also shows the
            // network error box.
            List<HelpEntity> retHelpList = null;

            try
            {
                using (var server = new serverSetService.DSBSetServiceImplService())
                {
                    var retStr = server.getHelpListInfo(BaseService.SetCtx());
                    server.Dispose();

                    var jsonStr = BaseService.GetDataInfo(controller, retStr);

                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(List<HelpEntity>));
                            retHelpList = (List<HelpEntity>)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return retHelpList;
        }

        /// <summary>
        /// ヘルプ情報を取得
        /// </summary>
        /// <param name="snBang">ID</param>
        /// <returns>ヘルプ情報</returns>
        public static HelpEntity getHelpInfo(BaseController controller, int snBang)
        {
            // snBang chooses one help entry. The result is null on an empty reply or a failure.
            HelpEntity retHelpInfo = null;

            try
            {
                using (var server = new serverSetService.DSBSetServiceImplService())
                {
                    var retStr = server.getHelpInfo(BaseService.SetCtx(), snBang);
                    server.Dispose();

                    var jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(HelpEntity));
                            retHelpInfo = (HelpEntity)js.ReadObject(mStream);

                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return retHelpInfo;
        }

        #endregion
        #region おしらせ

        /// <summary>
        /// おしらせのを取得
        /// </summary>
        /// <param name="controller"></param>
        /// <returns></returns>
        public static NotificationInfo getNotification(BaseController controller)
        {
            // retEntity is never reassigned, only its fields are set, so the returned object is
            // never null even after a swallowed exception.
            NotificationInfo retEntity = new NotificationInfo();

            try
            {
                using (serverSetService.DSBSetServiceImplService server = new serverSetService.DSBSetServiceImplService())
                {
                    // Common.NotificationDt is passed to the server with the request.
                    string retStr = server.getNotificationListInfo(BaseService.SetCtx(), Common.NotificationDt);
                    server.Dispose();
                    // 現在日付
                    retEntity.datetime = BaseService.GetExecuteDateTime(retStr);

                    // datetime has already been read from the raw reply, so it stays set even when
                    // the data part is empty or parsing fails afterwards.
                    string jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(List<NotificationEntity>));
                            // If the reply is empty or parsing throws, listEntity keeps its
                            // initial value.
                            retEntity.listEntity = (List<NotificationEntity>)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
            }
            // This is returned after a swallowed exception too, with whichever fields were set
            // before the exception.
            return retEntity;
        }

        #endregion
        #region 新しいバージョンを取得

        /// <summary>
        ///  新しいバージョンを取得
        /// </summary>
        /// <param name="controller"></param>
        public static string getNewVersionForAndroid(BaseController controller)
        {
            // The result starts as the app's own Common.Version, so a failure or an empty reply
            // reports the installed version as the newest one, with no error shown.
            string retVersion = Common.Version;

            try
            {
                using (serverSetService.DSBSetServiceImplService server = new serverSetService.DSBSetServiceImplService())
                {
                    string retStr = server.getNewVersion(BaseService.SetCtx(), "2");
                    server.Dispose();

                    string jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            // The payload is expected to be a single quoted JSON string literal.
                            DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(string));
                            retVersion = (string)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {

            }
            return retVersion;
        }
	
		#endregion
        #region FBダイアログ情報

        /// <summary>
        /// FBダイアログ情報を取得
        /// </summary>
        /// <returns></returns>
        public static PrivacyPolicyEntity getPrivacyPolicyInfo(BaseController controller)
        {
            // The result is created up front, so a failure or an empty reply returns an empty
            // instance. Exceptions are swallowed with no message.
            PrivacyPolicyEntity retEntity = new PrivacyPolicyEntity();
            try
            {
                using (var server = new serverSetService.DSBSetServiceImplService())
                {
                    var retStr = server.getPrivacyPolicyInfo(BaseService.SetCtx());
                    server.Dispose();

                    var jsonStr = BaseService.GetDataInfo(controller, retStr);

                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(PrivacyPolicyEntity));
                            retEntity = (PrivacyPolicyEntity)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
            }
            return retEntity;
        }

        #endregion
    }
}
