/*
 * Wraps calls to the remote online service proxy that read and write groups, sections and detail
 * items. Each method opens a DSBOnvServiceImplService and calls one remote operation with the
 * context from BaseService.SetCtx. It passes the reply with the controller to
 * BaseService.GetDataInfo to get a JSON string and, if that string is not empty, parses it with
 * DataContractJsonSerializer into the entity type. Exceptions are swallowed, and every method
 * except setOnlinevGrpInfo then calls ShowNetErrorMsgBox. Callers get null, or false from
 * setOnlinevDetailInfo, both when the call fails and when the reply text is empty.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using CommonTool;
using FileSystem;

namespace LorlaLix
{
    /// <summary>
    /// サーバのオンv情報の取得・登録機能を定義する
    /// </summary>
    public static class WebOnvService
    {

        /// <summary>
        /// サーバのオンv情報リストを取得する
        /// </summary>
        /// <param name="controller">コントローラ</param>
        /// <returns>オンvグループ情報リスト(異常時はnull)</returns>
        public static List<FileSystem.OnlinevGrpEntity>getOnlinevGrpInfoList(BaseController controller, string  countryCd)
        {
            // Stays null unless a non-empty reply parses, so null covers both a failed call and an
            // empty result.
            List<FileSystem.OnlinevGrpEntity> OnlinevGrpInfo = null;
            try
            
            {
                using (var service = new serverOnvService.DSBOnvServiceImplService())
                {
                    var web = service.getOnlinevGrpListInfo(BaseService.SetCtx(), countryCd);
                    // The proxy is disposed as soon as the reply is in; the using block still
                    // disposes it if the remote call throws.
                    service .Dispose();
                    // GetDataInfo, given the controller as well, turns the raw reply into the JSON
                    // text.
                    var strJson = BaseService.GetDataInfo(controller, web);
                    if (!string.IsNullOrEmpty(strJson))
                    {
                        var serializer = new DataContractJsonSerializer(typeof(List<FileSystem.OnlinevGrpEntity>));
                        // The JSON text is handed to the serializer as UTF-8 bytes in a memory
                        // stream, because ReadObject reads from a stream.
                        using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(strJson)))
                        {
                            OnlinevGrpInfo = (List<FileSystem.OnlinevGrpEntity>)serializer.ReadObject(ms);
                        }
                    }
                }
            }
            catch
            {
                // Parse errors also land here, so malformed JSON shows the same network error box
                // as a failed connection.
                BaseService.ShowNetErrorMsgBox(controller);
                
            }
            return OnlinevGrpInfo;
        }
        /// <summary>
        /// サーバのオンv情報を取得する
        /// </summary>
        /// <param name="controller">コントローラ</param>
        /// <returns>オンvグループ情報(異常時はnull)</returns>
        public static FileSystem.OnlinevGrpEntity getOnlinevGrpInfo(BaseController controller,string countryCd,  string onlinevGrpCd)
        {
            // Same flow as getOnlinevGrpInfoList, for a single group chosen by country code and
            // group code.
            OnlinevGrpEntity OnlinevGrpInfo = null;
            try
            {
                using (var service = new serverOnvService.DSBOnvServiceImplService())
                {
                    var web = service.getOnlinevGrpInfo(BaseService.SetCtx(),countryCd, onlinevGrpCd);
                    service.Dispose();
                    var strJson = BaseService.GetDataInfo(controller, web);
                    if (!string.IsNullOrEmpty(strJson))
                    {
                        var serializer = new DataContractJsonSerializer(typeof(FileSystem.OnlinevGrpEntity));
                        using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(strJson)))
                        {
                            OnlinevGrpInfo = (FileSystem.OnlinevGrpEntity)serializer.ReadObject(ms);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return OnlinevGrpInfo;
        }
        /// <summary>
        /// サーバのオンv情報リストを取得する
        /// </summary>
        /// <param name="controller">コントローラ</param>
        /// <returns>オンv詳細情報リスト(異常時はnull)</returns>
        public static List<OnlinevDetailEntity> getOnlinevDetailListInfo(BaseController controller, string country , string grpCd, string sectionBang)
        {
            // Detail items of one section, chosen by country, group code and section number.
            List<OnlinevDetailEntity> onlinevDetailInfo = null;
            try
            {
                using (var service = new serverOnvService.DSBOnvServiceImplService())
                {
                    var web = service.getOnlinevDetailListInfo(BaseService.SetCtx(),country, grpCd, sectionBang);
                    service.Dispose();
                    var strJson = BaseService.GetDataInfo(controller, web);
                    if (!string.IsNullOrEmpty(strJson))
                    {
                        var serializer = new DataContractJsonSerializer(typeof(List<FileSystem.OnlinevDetailEntity>));
                        using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(strJson)))
                        {
                            onlinevDetailInfo = (List<FileSystem.OnlinevDetailEntity>)serializer.ReadObject(ms);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return onlinevDetailInfo;
        }



        /// <summary>
        /// Sends the group entity as JSON text together with picture bytes and returns the group
        /// parsed from the reply.
        /// </summary>
        internal static FileSystem.OnlinevGrpEntity setOnlinevGrpInfo(BaseController controller, byte[] picBytes, OnlinevGrpEntity OnlinevInfo)
        {
            OnlinevGrpEntity onlinevGrpInfo = null;
            try
            {  
                using (var service = new serverOnvService.DSBOnvServiceImplService())
                {
                    // ChgObjectToJsonStr turns the entity into the text form the remote call
                    // takes.
                    var detailInfo = BaseService.ChgObjectToJsonStr(OnlinevInfo);
                    var web = service.setOnlinevGrpInfo(BaseService.SetCtx(),  picBytes, detailInfo);
                    service.Dispose();
                    var strJson = BaseService.GetDataInfo(controller, web);
                    if (!string.IsNullOrEmpty(strJson))
                    {
                        var serializer = new DataContractJsonSerializer(typeof(FileSystem.OnlinevGrpEntity));
                        using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(strJson)))
                        {
                            onlinevGrpInfo = (FileSystem.OnlinevGrpEntity)serializer.ReadObject(ms);
                        }
                    }
                }
            }
            catch
            {
            }
            // The catch above is empty, so a failure here shows no message and just returns null.
            return onlinevGrpInfo;
        }

        /// <summary>
        /// Fetches one detail item addressed by county code, group code, section number and sn
        /// number.
        /// </summary>
        internal static OnlinevDetailEntity getOnlinevDetailInfo(BaseController controller, string countyCd, string grpCd, string sectionBang, string snBang)
        {
            OnlinevDetailEntity onlinevDetailInfo = null;
            try
            {
                using (var service = new serverOnvService.DSBOnvServiceImplService())
                {
                    var web = service.getOnlinevDetailInfo(BaseService.SetCtx(), countyCd, grpCd, sectionBang, snBang);
                    service.Dispose();
                    var strJson = BaseService.GetDataInfo(controller, web);
                    if (!string.IsNullOrEmpty(strJson))
                    {
                        using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(strJson)))
                        {
                            var serializer = new DataContractJsonSerializer(typeof(FileSystem.OnlinevDetailEntity));
                            onlinevDetailInfo = (FileSystem.OnlinevDetailEntity)serializer.ReadObject(ms);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return onlinevDetailInfo;

        }


        /// <summary>
        /// Uploads one detail item with its picture bytes and reports the outcome as a bool.
        /// </summary>
        internal static bool setOnlinevDetailInfo(BaseController controller, byte[] picBytes, OnlinevDetailEntity detailInfo)
        {
            bool flg = false;
            try
            {
                using (var service = new serverOnvService.DSBOnvServiceImplService())
                {
                    var detailStr = BaseService.ChgObjectToJsonStr(detailInfo);
                    var web = service.setOnlinevDetailInfo(BaseService.SetCtx(), picBytes, detailStr);
                    service.Dispose();
                
                    var strJson = BaseService.GetDataInfo(controller, web);
                    if (!string.IsNullOrEmpty(strJson))
                    {
                        var serializer = new DataContractJsonSerializer(typeof(FileSystem.OnlinevDetailEntity));
                        using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(strJson)))
                        {
                            detailInfo = (FileSystem.OnlinevDetailEntity)serializer.ReadObject(ms);
                            // flg is true only when a non-empty reply parses; the parsed entity
                            // replaces only the local detailInfo parameter and is not passed back
                            // to the caller.
                            flg = true;
                        }
                    }
                }
            }
            catch
            {
                // After the error box, flg stays false.
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return flg;
        }

        /// <summary>
        /// Section list for one group within one country.
        /// </summary>
        internal static List<OnlinevSectionEntity> getSectionListInfoByGrpCd(BaseController controller, string countryCd, string onlineGrpCd)
        {
            List<OnlinevSectionEntity> SectionDetailInfo = null;
            try
            {
                using (var service = new serverOnvService.DSBOnvServiceImplService())
                {
                    var web = service.getOnlinevSectionListInfo(BaseService.SetCtx(), countryCd, onlineGrpCd);
                    service.Dispose();
                    var strJson = BaseService.GetDataInfo(controller, web);
                    if (!string.IsNullOrEmpty(strJson))
                    {
                        var serializer = new DataContractJsonSerializer(typeof(List<FileSystem.OnlinevSectionEntity>));
                        using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(strJson)))
                        {
                            SectionDetailInfo = (List<FileSystem.OnlinevSectionEntity>)serializer.ReadObject(ms);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return SectionDetailInfo;
        }

        /// <summary>
        /// Uploads one section with its picture bytes and returns the section parsed from the
        /// reply, or null.
        /// </summary>
        internal static OnlinevSectionEntity setOnlinevSectionInfo(BaseController controller, byte[] picBytes, OnlinevSectionEntity detailInfo)
        {
            OnlinevSectionEntity sectionInfo = null;
            try
            {
                using (var service = new serverOnvService.DSBOnvServiceImplService())
                {
                    var detailStr = BaseService.ChgObjectToJsonStr(detailInfo);
                    var web = service.setOnlinevSectionInfo(BaseService.SetCtx(), picBytes, detailStr);
                    service.Dispose();

                    var strJson = BaseService.GetDataInfo(controller, web);
                    if (!string.IsNullOrEmpty(strJson))
                    {
                        var serializer = new DataContractJsonSerializer(typeof(FileSystem.OnlinevSectionEntity));
                        using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(strJson)))
                        {
                            sectionInfo = (FileSystem.OnlinevSectionEntity)serializer.ReadObject(ms);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return sectionInfo;
        }
    }
}
