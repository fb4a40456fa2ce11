/*
 * Wraps calls to the homework server and turns each reply into app objects. Every method follows
 * the same path. It opens a DSBHwkServiceImplService in a using block and calls the server with
 * the context from BaseService.SetCtx. BaseService.GetDataInfo turns the reply into JSON text,
 * which DataContractJsonSerializer reads into the return type. Any exception along this path, from
 * the call or from deserializing, is caught; a network error message is shown and the method
 * returns its starting value. The calls are synchronous, so ShowHwkDetailForTypeA1 runs one of
 * them on a background task.
 */
using CommonTool;
using LorlaLix.serverHwkService;
using FileSystem;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LorlaLix
{
    /// <summary>
    /// サーバへ通信Service（宿題にて使用）
    /// </summary>
    public static class WebHwkService
    {
        /// <summary>
        /// 教科書一覧（宿題回答用）
        /// </summary>
        /// <param name="Controller">画面</param>
        public static List<BookMastInfoEntity> getBookListWithHomework(BaseController controller)
        {
            // Stays null when the call fails or when GetDataInfo gives null or empty text, so
            // callers must treat null as no data.
            List<BookMastInfoEntity> bookMastInfoEntityList = null;
            try
            {
                // The using block disposes the service client whether the call returns or throws.
                using (var webService = new DSBHwkServiceImplService())
                {
                    // サーバー処理を呼び出し
                    var result = webService.getBookListWithHomework(BaseService.SetCtx());

                    // The raw server result is turned into the JSON text that is read below; null
                    // or empty text skips deserializing.
                    var jsonStr = BaseService.GetDataInfo(controller, result);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        // The JSON text is encoded as UTF-8 bytes because
                        // DataContractJsonSerializer reads from a stream.
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            // DataContractJsonSerializer オブジェクトをシリアライズして、オブジェクトに戻す
                            var deserializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(List<BookMastInfoEntity>));
                            bookMastInfoEntityList = (List<BookMastInfoEntity>)deserializer.ReadObject(stream);
                        }
                    }
                }
            }
            catch
            {
                // Catches every exception type, including serialization errors from malformed
                // JSON, and reports each one as a network error.
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return bookMastInfoEntityList;
        }

        /// <summary>
        /// 宿題種別情報一覧（宿題回答用）
        /// </summary>
        /// <param name="Controller">画面</param>
        /// <param name="bookCd">教科書コード</param>
        public static List<HwkTypeInfoEntity> getHomeworkTypeListWithBookcd(BaseController controller, string bookCd)
        {
            // Null on failure or on an empty reply, as in the other list methods.
            List<HwkTypeInfoEntity> hwkTypeInfoEntityList = null;
            try
            {
                using (var webService = new DSBHwkServiceImplService())
                {
                    // サーバー処理を呼び出し
                    var result = webService.getHomeworkTypeListWithBookcd(BaseService.SetCtx(), bookCd);

                    var jsonStr = BaseService.GetDataInfo(controller, result);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            // DataContractJsonSerializer オブジェクトをシリアライズして、オブジェクトに戻す
                            var deserializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(List<HwkTypeInfoEntity>));
                            hwkTypeInfoEntityList = (List<HwkTypeInfoEntity>)deserializer.ReadObject(stream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return hwkTypeInfoEntityList;
        }

        /// <summary>
        /// 宿題回答種別Ａ一覧（宿題回答用）
        /// </summary>
        /// <param name="Controller">画面</param>
        /// <param name="bookCd">教科書コード</param>
        /// <param name="homeworkKbn">宿題種別コード</param>
        /// <returns>宿題回答種別Ａ.</returns>
        public static List<HwkTypeAEntity> getListHomeworkTypeA(BaseController controller, string bookCd, string homeworkKbn)
        {
            // Null on failure or on an empty reply; ShowHwkDetailForTypeA1 then shows no question
            // and writes no cache.
            List<HwkTypeAEntity> listHwkTypeA = null;

            try
            {
                using (var webService = new DSBHwkServiceImplService())
                {
                    //サーバー処理を呼び出し
                    var result = webService.getListHomeworkTypeA(BaseService.SetCtx(), bookCd, homeworkKbn);

                    var jsonStr = BaseService.GetDataInfo(controller, result);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            //DataContractJsonSerializer オブジェクトをシリアライズして、オブジェクトに戻す
                            var deserializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(List<HwkTypeAEntity>));
                            listHwkTypeA = (List<HwkTypeAEntity>)deserializer.ReadObject(stream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return listHwkTypeA;
        }

        /// <summary>
        /// 宿題回答種別Ｂ一覧（宿題回答用）
        /// </summary>
        /// <param name="Controller">画面</param>
        /// <param name="bookCd">教科書コード</param>
        /// <param name="homeworkKbn">宿題種別コード</param>
        /// <param name="sectionBang">区分番号</param>
        public static List<HwkTypeBEntity> getListHomeworkTypeB(BaseController controller, string bookCd, string homeworkKbn, int sectionBang)
        {
            // Null on failure or on an empty reply.
            List<HwkTypeBEntity> listHwkTypeB = null;

            try
            {
                using (var webService = new DSBHwkServiceImplService())
                {
                    // サーバー処理を呼び出し
                    var result = webService.getListHomeworkTypeB(BaseService.SetCtx(), bookCd, homeworkKbn, sectionBang);

                    var jsonStr = BaseService.GetDataInfo(controller, result);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            // DataContractJsonSerializer オブジェクトをシリアライズして、オブジェクトに戻す
                            var deserializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(List<HwkTypeBEntity>));
                            listHwkTypeB = (List<HwkTypeBEntity>)deserializer.ReadObject(stream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return listHwkTypeB;
        }

        /// <summary>
        /// 音読ページ一覧（宿題回答用）
        /// </summary>
        /// <param name="controller">Controller.</param>
        /// <param name="bookCd">Book cd.</param>
        /// <param name="homeworkKbn">Homework kbn.</param>
        public static List<SectionDetailEntity> getListHomeworkTypeBSection(BaseController controller, string bookCd, string homeworkKbn)
        {
            // Null on failure or on an empty reply; it is deserialized as a list of section
            // details.
            List<SectionDetailEntity> sectionDetailEntityList = null;

            try
            {
                using (var webService = new DSBHwkServiceImplService())
                {
                    // サーバー処理を呼び出し
                    var result = webService.getListHomeworkTypeBSection(BaseService.SetCtx(), bookCd, homeworkKbn);

                    var jsonStr = BaseService.GetDataInfo(controller, result);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            // DataContractJsonSerializer オブジェクトをシリアライズして、オブジェクトに戻す
                            var deserializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(List<SectionDetailEntity>));
                            sectionDetailEntityList = (List<SectionDetailEntity>)deserializer.ReadObject(stream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return sectionDetailEntityList;
        }

        /// <summary>
        /// 宿題未回答判断（セット選択用）
        /// </summary>
        public static Boolean getIsHaveHomework(BaseController controller, string bookCd)
        {
            // Starts as true, so a failed call or an empty reply reports that homework exists
            // rather than that there is none.
            var ret = true;
            try
            {
                using (var webService = new DSBHwkServiceImplService())
                {
                    // サーバー処理を呼び出し
                    var result = webService.isHaveHomework(BaseService.SetCtx(), bookCd);

                    var jsonStr = BaseService.GetDataInfo(controller, result);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            // DataContractJsonSerializer オブジェクトをシリアライズして、オブジェクトに戻す
                            var deserializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(Boolean));
                            // The reply is read as a bare JSON true or false.
                            ret = (Boolean)deserializer.ReadObject(stream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return ret;
        }

        /// <summary>
        /// オンライングループ情報数取得
        /// </summary>
        /// <returns>オンライングループ情報数.</returns>
        public static int getReciteGrpListCount(BaseController controller)
        {
            // Starts at 0, so a failure or an empty reply cannot be told apart from a real count
            // of zero.
            int intRet = 0;
            try
            {
                using (var webService = new DSBHwkServiceImplService())
                {
                    // サーバー処理を呼び出し
                    var result = webService.getReciteGrpListCount(BaseService.SetCtx());

                    var jsonStr = BaseService.GetDataInfo(controller, result);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            // DataContractJsonSerializer オブジェクトをシリアライズして、オブジェクトに戻す
                            var deserializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(int));
                            // The reply is read as a bare JSON number.
                            intRet = (int)deserializer.ReadObject(stream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return intRet;
        }

        /// <summary>
        /// オンライングループ情報取得
        /// </summary>
        /// <returns>オンライングループ情報.</returns>
        public static List<ReciteGrpEntity> getReciteGrpList(BaseController controller)
        {
            // Null on failure or on an empty reply; no arguments besides the context go to the
            // server.
            List<ReciteGrpEntity> reciteGrpEntityList = null;
            try
            {
                using (var webService = new DSBHwkServiceImplService())
                {
                    // サーバー処理を呼び出し
                    var result = webService.getReciteGrpList(BaseService.SetCtx());

                    var jsonStr = BaseService.GetDataInfo(controller, result);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            // DataContractJsonSerializer オブジェクトをシリアライズして、オブジェクトに戻す
                            var deserializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(List<ReciteGrpEntity>));
                            reciteGrpEntityList = (List<ReciteGrpEntity>)deserializer.ReadObject(stream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return reciteGrpEntityList;
        }

        /// <summary>
        /// オンライングループ詳細情報数取得
        /// </summary>
        /// <param name="countyCd">県コード.</param>
        /// <param name="onlineGrpCd">生徒ＩＤ.</param>
        internal static int getReciteDetailInfoListCount(BaseController controller, string countyCd, string onlineGrpCd)
        {
            // Internal, unlike the methods above. It gives 0 on failure or on an empty reply, the
            // same as a real count of zero.
            int iRetCount = 0;
            try
            {
                using (var webService = new DSBHwkServiceImplService())
                {
                    // サーバー処理を呼び出し
                    var result = webService.getReciteDetailInfoListCount(BaseService.SetCtx(), countyCd, onlineGrpCd);

                    var jsonStr = BaseService.GetDataInfo(controller, result);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            // DataContractJsonSerializer オブジェクトをシリアライズして、オブジェクトに戻す
                            var deserializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(int));
                            iRetCount = (int)deserializer.ReadObject(stream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return iRetCount;
        }

        /// <summary>
        /// オンライングループ情報詳細情報取得
        /// </summary>
        /// <returns>オンライングループ詳細情報.</returns>
        /// <param name="countyCd">県コード.</param>
        /// <param name="onlineGrpCd">生徒ＩＤ.</param>
        internal static List<ReciteDetailEntity> getReciteDetailInfoList(BaseController controller, string countyCd, string onlineGrpCd)
        {
            // Null on failure or on an empty reply; it takes the same two codes as the count call
            // above.
            List<ReciteDetailEntity> reciteDetailEntityList = null;
            try
            {
                using (var webService = new DSBHwkServiceImplService())
                {
                    //サーバー処理を呼び出し
                    var result = webService.getReciteDetailInfoList(BaseService.SetCtx(), countyCd, onlineGrpCd);

                    var jsonStr = BaseService.GetDataInfo(controller, result);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            // DataContractJsonSerializer オブジェクトをシリアライズして、オブジェクトに戻す
                            var deserializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(List<ReciteDetailEntity>));
                            reciteDetailEntityList = (List<ReciteDetailEntity>)deserializer.ReadObject(stream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return reciteDetailEntityList;
        }
    }
}
