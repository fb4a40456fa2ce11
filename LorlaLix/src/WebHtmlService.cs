/*
 * Client calls for the dictionary and translator features. Each method builds a request context
 * with BaseService.SetCtx and calls the remote DSBHtmlServiceImplService. It then unwraps the
 * reply with BaseService.GetDataInfo, which shows any server message, and deserializes the
 * remaining JSON into an entity. An exception in any of these steps shows the network error
 * dialog, and the method returns whatever it had assigned, normally null. Empty input returns null
 * without contacting the server.
 */
using System.Collections.Generic;
using System.Text;
using FileSystem;

namespace LorlaLix
{
    /// <summary>
    /// 追加機能のService
    /// </summary>
    public static class WebHtmlService
    {
        /// <summary>
        /// 辞書の検索結果
        /// </summary>
        public static DicSearchedInfoEntity getDictionaryInfoByWord(BaseController controller, string word, int type)
        {
            DicSearchedInfoEntity dicInfo = null;
            //入力内容がない場合
            if (string.IsNullOrEmpty(word))
            {
                // A null or empty word returns null without making a service call.
                return dicInfo;
            }
            try
            {
                // A service proxy is created per call and disposed by the using block.
                using (var ht = new LorlaLix.serverHtmlService.DSBHtmlServiceImplService())
                {
                    //辞書の検索結果
                    string resultJson = ht.getDictionaryInfoByWord(BaseService.SetCtx(), word, type);
                    ht.Dispose();
                    //JSONから必要なデータを取り出す
                    string json = BaseService.GetDataInfo(controller, resultJson);
                    // Empty here means either that a server message was shown or that no result
                    // came back; in both cases the method returns null.
                    if (!string.IsNullOrEmpty(json))
                    {
                        //戻りJSONを変換し使う
                        using (var msw = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(json)))
                        {
                            var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(DicSearchedInfoEntity));
                            // Malformed result JSON throws, which is caught below and shown as the
                            // network error dialog.
                            dicInfo = (DicSearchedInfoEntity)ser.ReadObject(msw);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return dicInfo;
        }

        /// <summary>
        /// 辞書入手
        /// </summary>
        public static List<DictionaryTypeEntity> getDictionaryTypes(BaseController controller)
        {
            List<DictionaryTypeEntity> dicList = null;
            try
            {
                using (var ht = new LorlaLix.serverHtmlService.DSBHtmlServiceImplService())
                {
                    string json = ht.getDictionaryTypes(BaseService.SetCtx());
                    ht.Dispose();
                    //JSONから必要なデータを取り出す
                    string json_ = BaseService.GetDataInfo(controller, json);
                    if (!string.IsNullOrEmpty(json_))
                    {
                        //戻りJSONを変換し使う
                        var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(List<DictionaryTypeEntity>));
                        using (var msw = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(json_)))
                        {
                            // The list is assigned before the remap loop runs.
                            dicList = (List<DictionaryTypeEntity>)ser.ReadObject(msw);
                            if (dicList != null)
                            {
                                //辞書区分の修正
                                for (int i = 0; i < dicList.Count; i++)
                                {
                                    DictionaryTypeEntity dic = dicList[i];
                                    // Server type codes 0 to 5 are replaced in place by the fixed
                                    // values below, for example 2 becomes 392840. Any other code
                                    // is left unchanged.
                                    switch (dic.dicType)
                                    {
                                        case 0:
                                            dicList[i].dicType = 156840;
                                            break;
                                        case 1:
                                            dicList[i].dicType = 840156;
                                            break;
                                        case 2:
                                            dicList[i].dicType = 392840;
                                            break;
                                        case 3:
                                            dicList[i].dicType = 840392;
                                            break;
                                        case 4:
                                            dicList[i].dicType = 392156;
                                            break;
                                        case 5:
                                            dicList[i].dicType = 156392;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // If the failure comes after deserializing, the list already read is still
                // returned.
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return dicList;
        }

        /// <summary>
        /// 翻訳の検索結果
        /// </summary>
        public static TransSearchedInfoEntity getTranslatorInfoByWord(BaseController controller, string sentence, int type)
        {
            TransSearchedInfoEntity transInfo = null;
            // A null or empty sentence returns null without making a service call.
            if (string.IsNullOrEmpty(sentence)) return transInfo;
            try
            {
                // The flow matches the dictionary search: build the context, call the service,
                // unwrap with GetDataInfo, then deserialize.
                using (var ht = new LorlaLix.serverHtmlService.DSBHtmlServiceImplService())
                {
                    //翻訳の検索結果
                    string resultJson = ht.getTranslatorInfoBySentence(BaseService.SetCtx(), sentence, type);
                    ht.Dispose();
                    //JSONから必要なデータを取り出す
                    string json = BaseService.GetDataInfo(controller, resultJson);
                    if (!string.IsNullOrEmpty(json))
                    {
                        //戻りJSONを変換し使う
                        using (var msw = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(json)))
                        {
                            var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(TransSearchedInfoEntity));
                            // A missing result leaves transInfo null. Malformed JSON is caught
                            // below and shown as the network error dialog.
                            transInfo = (TransSearchedInfoEntity)ser.ReadObject(msw);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return transInfo;
        }
    }

}
