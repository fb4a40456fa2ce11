/*
 * Wraps each call to the DSBUserServiceImplService web service in a static helper that turns the
 * service's string reply into a typed result for a BaseController. Every helper follows the same
 * path: it opens the service client, calls one remote method with the context from
 * BaseService.SetCtx, and releases the client. It then passes the raw reply and the controller to
 * BaseService.GetDataInfo and, when that yields a non-empty string, reads it as UTF-8 JSON with
 * DataContractJsonSerializer. Objects sent to the service are first turned into JSON by
 * BaseService.ChgObjectToJsonStr. Errors never leave these helpers: a catch-all turns them into
 * the method's default result, and most helpers also call BaseService.ShowNetErrorMsgBox.
 */
using System;
using System.IO;
using System.Text;
using FileSystem;
using CommonTool;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;
using LorlaLix.serverUserService;

namespace LorlaLix
{
    /// <summary>
    /// Holds no state, so calls can be made in any order, and each call creates and releases its
    /// own service client.
    /// </summary>
    public static class WebUserService
    {
        #region Web用户相关接口
        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <returns>用户信息</returns>
        public static UserInfoEntity getUserInfo(BaseController controller, string userid, string password)
        {
            // Stays null when GetDataInfo yields null or empty, when ReadObject yields null, or
            // when any step throws, so callers must check for null.
            UserInfoEntity result = null;
            try
            {
                using (DSBUserServiceImplService service = new DSBUserServiceImplService())
                {
                    // The password goes to the service as given; this method does not change it
                    // before sending.
                    string ret = service.getUserInfo(BaseService.SetCtx(), userid, password);
                    service.Dispose();
                    // Only the reply string is needed from here on, so the client has already been
                    // released; GetDataInfo receives both the controller and the raw reply, and
                    // only a non-empty string it returns gets parsed.
                    string dataInfo = BaseService.GetDataInfo(controller, ret);
                    if (!string.IsNullOrEmpty(dataInfo))
                    {
                        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(dataInfo)))
                        {
                            // The JSON is wrapped in a UTF-8 byte stream because
                            // DataContractJsonSerializer reads from a stream rather than a string;
                            // malformed JSON throws and ends in the catch below.
                            var ser = new DataContractJsonSerializer(typeof(UserInfoEntity));
                            result = ser.ReadObject(ms) as UserInfoEntity;
                        }
                    }
                }
            }
            catch
            {
                // This bare catch also traps deserialization errors, not only network failures,
                // and all of them show the same network error box.
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return result;
        }

        /// <summary>
        /// 更新用户信息
        /// </summary>
        /// <param name="entity">新用户信息</param>
        /// <param name="bytePic">图片</param>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        /// <returns>用户信息</returns>
        public static UserInfoEntity SetUserInfo(BaseController controller, UserInfoEntity entity, byte[] bytePic, int width, int height)
        {
            // Starts as the passed entity, so if GetDataInfo yields nothing or any step throws,
            // the caller gets that same object back rather than null, unlike getUserInfo.
            UserInfoEntity result = entity;

            try
            {
                using (DSBUserServiceImplService service = new DSBUserServiceImplService())
                {
                    // The entity travels as a JSON string, while the picture bytes, width and
                    // height go as separate arguments.
                    string strJson = BaseService.ChgObjectToJsonStr(entity);
                    string ret = service.setUserInfo(BaseService.SetCtx(), strJson, bytePic, width, height);
                    service.Dispose();
                    string dataInfo = BaseService.GetDataInfo(controller, ret);
                    if (!string.IsNullOrEmpty(dataInfo))
                    {
                        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(dataInfo)))
                        {
                            var ser = new DataContractJsonSerializer(typeof(UserInfoEntity));
                            // If ReadObject yields null, result is overwritten with null, so the
                            // fallback to the passed entity only holds when no data came back or
                            // an error was thrown.
                            result = ser.ReadObject(ms) as UserInfoEntity;
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return result;
        }
        #endregion

        #region Web通讯相关接口
        /// <summary>
        /// 判断是否是发送给自己的消息
        /// </summary>
        /// <returns>是:true, 不是:false</returns>
        public static bool IsHaveUserId(BaseController controller, string userId)
        {
            // Stays false unless the decoded reply is exactly "0"; failures, empty replies and any
            // other value all give false.
            bool result = false;

            try
            {
                using (DSBUserServiceImplService service = new DSBUserServiceImplService())
                {
                    string ret = service.isHaveUserId(BaseService.SetCtx(), userId);
                    service.Dispose();
                    string dataInfo = BaseService.GetDataInfo(controller, ret);
                    if (!string.IsNullOrEmpty(dataInfo))
                    {
                        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(dataInfo)))
                        {
                            // dataInfo is reused: it first holds the JSON text, then the string
                            // decoded from it, e.g. the JSON text "0" with its quotes becomes the
                            // plain string 0.
                            var ser = new DataContractJsonSerializer(typeof(string));
                            dataInfo = ser.ReadObject(ms) as string;
                        }
                    }

                    // If GetDataInfo returned empty, dataInfo is still empty here and the result
                    // stays false.
                    if (!string.IsNullOrEmpty(dataInfo) && string.Equals("0", dataInfo))
                    {
                        result = true;
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return result;
        }
        #endregion

        #region GPS管理相关接口
        /// <summary>
        /// 获取GPS用户列表
        /// </summary>
        /// <returns>GPS用户列表</returns>
        public static List<GPSUserEntity> getGPSUserList(BaseController controller, string fromUserId)
        {
            // Null, not an empty list, is returned when there is no data or the call fails, so
            // callers should test for null before iterating.
            List<GPSUserEntity> result = null;
            try
            {
                using (DSBUserServiceImplService service = new DSBUserServiceImplService())
                {
                    string ret = service.getGPSUserList(BaseService.SetCtx(), fromUserId);
                    service.Dispose();
                    string dataInfo = BaseService.GetDataInfo(controller, ret);
                    if (!string.IsNullOrEmpty(dataInfo))
                    {
                        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(dataInfo)))
                        {
                            // The reply must be a JSON array of GPSUserEntity objects.
                            var ser = new DataContractJsonSerializer(typeof(List<GPSUserEntity>));
                            result = ser.ReadObject(ms) as List<GPSUserEntity>;
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return result;
        }

        /// <summary>
        /// 获取用户的简易信息
        /// </summary>
        public static UserInfoEntity getBaseUserInfoForGPS(BaseController controller, string userid)
        {
            // Same flow as getUserInfo, but only the user id is sent, without a password.
            UserInfoEntity result = null;
            try
            {
                using (DSBUserServiceImplService service = new DSBUserServiceImplService())
                {
                    string ret = service.getBaseUserInfoForGPS(BaseService.SetCtx(), userid);
                    service.Dispose();
                    string dataInfo = BaseService.GetDataInfo(controller, ret);
                    if (!string.IsNullOrEmpty(dataInfo))
                    {
                        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(dataInfo)))
                        {
                            var ser = new DataContractJsonSerializer(typeof(UserInfoEntity));
                            result = ser.ReadObject(ms) as UserInfoEntity;
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return result;
        }

        /// <summary>
        /// 添加新GPS用户
        /// </summary>
        /// <param name="entity">GPS用户信息</param>
        /// <returns>GPS用户信息</returns>
        public static GPSUserEntity SetNewGpsUser(BaseController controller, GPSUserEntity entity)
        {
            // Null on any failure; on success it holds the object deserialized from the service's
            // reply, not the entity passed in.
            GPSUserEntity result = null;

            try
            {
                using (DSBUserServiceImplService service = new DSBUserServiceImplService())
                {
                    string strJson = BaseService.ChgObjectToJsonStr(entity);
                    string ret = service.setNewGPSUser(BaseService.SetCtx(), strJson);
                    service.Dispose();
                    string dataInfo = BaseService.GetDataInfo(controller, ret);
                    if (!string.IsNullOrEmpty(dataInfo))
                    {
                        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(dataInfo)))
                        {
                            var ser = new DataContractJsonSerializer(typeof(GPSUserEntity));
                            result = ser.ReadObject(ms) as GPSUserEntity;
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return result;
        }

        /// <summary>
        /// 删除新GPS用户
        /// </summary>
        /// <param name="entity">GPS用户信息</param>
        /// <returns>结果</returns>
        public static bool DelNewGpsUser(BaseController controller, GPSUserEntity entity)
        {
            // False is returned both when the service reports false and when the call fails or
            // returns no data, so a false result does not tell these cases apart.
            bool result = false;

            try
            {
                using (DSBUserServiceImplService service = new DSBUserServiceImplService())
                {
                    string strJson = BaseService.ChgObjectToJsonStr(entity);
                    string ret = service.delNewGPSUser(BaseService.SetCtx(), strJson);
                    service.Dispose();
                    string dataInfo = BaseService.GetDataInfo(controller, ret);
                    if (!string.IsNullOrEmpty(dataInfo))
                    {
                        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(dataInfo)))
                        {
                            var ser = new DataContractJsonSerializer(typeof(bool));
                            // Unboxed with a direct cast rather than as, since bool is a value
                            // type; if ReadObject gives back null, the cast throws, and the catch
                            // shows the error box and returns false.
                            result = (bool)ser.ReadObject(ms);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return result;
        }

        /// <summary>
        /// 获取新GPS用户列表
        /// </summary>
        /// <returns>GPS用户列表</returns>
        public static List<GPSUserEntity> getNewGPSUserList(BaseController controller, string toUserId)
        {
            List<GPSUserEntity> result = null;
            try
            {
                using (DSBUserServiceImplService service = new DSBUserServiceImplService())
                {
                    string ret = service.getNewGPSUserList(BaseService.SetCtx(), toUserId);
                    service.Dispose();
                    string dataInfo = BaseService.GetDataInfo(controller, ret);
                    if (!string.IsNullOrEmpty(dataInfo))
                    {
                        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(dataInfo)))
                        {
                            var ser = new DataContractJsonSerializer(typeof(List<GPSUserEntity>));
                            result = ser.ReadObject(ms) as List<GPSUserEntity>;
                        }
                    }
                }
            }
            catch
            {
            }
            // The catch above is empty, so unlike getGPSUserList a failure here shows no message
            // box and just returns null.
            return result;
        }

        /// <summary>
        /// 根据GPS用户ID获取GPS位置信息
        /// </summary>
        /// <returns>GPS位置信息</returns>
        public static LocationEntity GetGPSInfoByUserId(BaseController controller, string toUserId)
        {
            // Null when there is no location data or the call fails.
            LocationEntity result = null;
            try
            {
                using (DSBUserServiceImplService service = new DSBUserServiceImplService())
                {
                    string ret = service.getGPSInfoByUserId(BaseService.SetCtx(), toUserId);
                    service.Dispose();
                    string dataInfo = BaseService.GetDataInfo(controller, ret);
                    if (!string.IsNullOrEmpty(dataInfo))
                    {
                        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(dataInfo)))
                        {
                            var ser = new DataContractJsonSerializer(typeof(LocationEntity));
                            result = ser.ReadObject(ms) as LocationEntity;
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return result;
        }

        /// <summary>
        /// 将收集到的GPS信息发送到GPS服务器
        /// </summary>
        /// <returns>GPS信息</returns>
        public static bool SetGPSInfoByUserId(BaseController controller)
        {
            // Starts as true, so an empty reply from GetDataInfo counts as success; only a thrown
            // error or an explicit false from the service returns false.
            bool result = true;
            try
            {
                using (DSBUserServiceImplService service = new DSBUserServiceImplService())
                {
                    // No GPS data is passed from this method; the only argument sent is the
                    // context from SetCtx.
                    string ret = service.setGPSInfoByUserId(BaseService.SetCtx());
                    service.Dispose();
                    string dataInfo = BaseService.GetDataInfo(controller, ret);
                    if (!string.IsNullOrEmpty(dataInfo))
                    {
                        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(dataInfo)))
                        {
                            var ser = new DataContractJsonSerializer(typeof(bool));
                            result = (bool)ser.ReadObject(ms);
                        }
                    }
                }
            }
            catch
            {
                // No error box is shown here: a failure is reported only through the return value.
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Sends the agency id, facility number, brand and model strings to the service; unlike the
        /// other helpers it returns nothing, and its empty catch hides any error from the caller.
        /// </summary>
        public static void setBaseTerminal(BaseController controller, string agencyId, string facilityNo, string brandMei, string modelMei)
        {
            try
            {
                using (DSBUserServiceImplService service = new DSBUserServiceImplService())
                {
                    string ret = service.setBaseTerminal(BaseService.SetCtx(), agencyId, facilityNo, brandMei, modelMei);
                    service.Dispose();
                }
            }
            catch
            {
            }
        }
        #endregion


    }
}
