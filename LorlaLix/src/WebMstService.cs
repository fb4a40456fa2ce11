/*
 * Wraps the remote book service (serverBookService.DSBBookServiceImplService). Each method opens
 * its own client, makes one remote call with BaseService.SetCtx() as the first argument, passes
 * the raw reply and the controller to BaseService.GetDataInfo, and parses the string it returns as
 * JSON with DataContractJsonSerializer, but only when that string is non-empty. The class holds no
 * state of its own, and its methods don't depend on one another, so they can be called in any
 * order. Each method catches its own exceptions and returns whatever its result variable holds at
 * that point. Most methods also call BaseService.ShowNetErrorMsgBox on failure, but
 * getPageIsWebInfo and the two by-language list methods fail silently. Two methods reshape the
 * parsed data: getBookListInfoByBookCd maps section details into history entries with a composed
 * code, and getSectionListInfoByBookCd fills in missing pictures from a value the caller passes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Text;

using Android.Content;
using Android.Graphics;

using FileSystem;
using CommonTool;

namespace LorlaLix
{
    /// <summary>
    /// マスタ情報取得
    /// </summary>
    public static class WebMstService
    {
        #region ページが見れるの情報取得

        /// <summary>
        /// ページが見れるの情報取得
        /// </summary>
        /// <param name="controller"></param>
        public static PageIsWebEntity getPageIsWebInfo(BaseController controller)
        {
            // The result starts as an empty instance rather than null, so the caller still gets an
            // object when the reply is empty or the call fails. Exceptions here are swallowed
            // without any message.
            var entity = new PageIsWebEntity();
            try
            {
                using (var server = new serverBookService.DSBBookServiceImplService())
                {
                    // The raw reply is never parsed directly. It always goes through GetDataInfo
                    // with the controller first, and only the string that comes back is treated as
                    // JSON.
                    var retStr = server.getPageIsWebInfo(BaseService.SetCtx());
                    server.Dispose();
                    var jsonStr = BaseService.GetDataInfo(controller, retStr);
                    // A null or empty payload skips parsing and leaves the preset default in
                    // place.
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(PageIsWebEntity));
                        // The JSON text is turned into UTF-8 bytes and wrapped in a MemoryStream
                        // because DataContractJsonSerializer reads from a stream. The data
                        // contract of the target type must match the field names in the reply.
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            entity = (PageIsWebEntity)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
            }
            // This is reached after a swallowed exception too. The value is then still the default
            // instance unless ReadObject had already finished.
            return entity;
        }

        #endregion

        #region 本のを取得

        /// <summary>
        ///  本のを取得
        /// </summary>
        /// <returns></returns>
        public static BookMastInfoEntity getBookMastInfo(BaseController controller, string countryCd, string bookCd)
        {
            // Null means either an empty reply or a failure. On failure the network error box has
            // already been shown, so callers should check for null and not show their own message.
            BookMastInfoEntity entity = null;

            try
            {
                using (serverBookService.DSBBookServiceImplService server = new serverBookService.DSBBookServiceImplService())
                {
                    string retStr = server.getBookMastInfo(BaseService.SetCtx(), countryCd, bookCd);
                    server.Dispose();
                    
                    string jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(BookMastInfoEntity));
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            entity = (BookMastInfoEntity)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
				// On failure the error box is shown and the method still returns null.
				BaseService.ShowNetErrorMsgBox(controller);
            }
            return entity;
        }

        /// <summary>
        /// 本一覧のを取得
        /// </summary>
        /// <returns></returns>
        public static List<BookMastInfoEntity> getBookShopInfoList(BaseController controller, string bookType, int maxCount, int pageNo)
        {
            // maxCount and pageNo are passed to the server unchanged, and paging happens on the
            // server side. The result is null, not an empty list, when there is no data or the
            // call fails.
            List<BookMastInfoEntity> entity = null;

            try
            {
                using (serverBookService.DSBBookServiceImplService server = new serverBookService.DSBBookServiceImplService())
                {
                    string retStr = server.getBookMastListInfo(BaseService.SetCtx(), bookType, maxCount, pageNo);
                    server.Dispose();

                    string jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(List<BookMastInfoEntity>));
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            entity = (List<BookMastInfoEntity>)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
				BaseService.ShowNetErrorMsgBox(controller);
            }
            return entity;
        }

        /// <summary>
        ///  二次元コードより章情報を取得
        /// </summary>
        /// <param name="controller"></param>
        public static DetailInfoEntity getDatailInfoByQRCode(BaseController controller, string yqrCode)
        {
            // yqrCode is sent as given, and the reply is parsed as a single detail entry. The
            // result is null on an empty reply or a failure.
            DetailInfoEntity entity = null;
            try
            {
                using (var server = new serverBookService.DSBBookServiceImplService())
                {
                    var retStr = server.getDatailInfoByQRCode(BaseService.SetCtx(), yqrCode);
                    server.Dispose();
                    var jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream m = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            DataContractJsonSerializer s = new DataContractJsonSerializer(typeof(DetailInfoEntity));
                            entity = (DetailInfoEntity)s.ReadObject(m);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return entity;
        }

        /// <summary>
        ///  リストを取得
        /// </summary>
        /// <returns></returns>
        public static List<DetailImgInfoEntity> getDatailItemInfoByQRCode(BaseController controller, string yqrCode)
        {
            // This takes the same code as getDatailInfoByQRCode but calls a different remote
            // operation, whose reply is parsed as a list of image entries. The result is null on
            // an empty reply or a failure.
            List<DetailImgInfoEntity> entity = null;

            try
            {
                using (serverBookService.DSBBookServiceImplService server = new serverBookService.DSBBookServiceImplService())
                {
                    string retStr = server.getDatailItemInfoByQRCode(BaseService.SetCtx(), yqrCode);
                    server.Dispose();

                    string jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(List<DetailImgInfoEntity>));
                            entity = (List<DetailImgInfoEntity>)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
				BaseService.ShowNetErrorMsgBox(controller);
            }
            return entity;
        }

        /// <summary>
        ///  lang一覧のを取得
        /// </summary>
        /// <param name="controller"></param>
        public static List<BookMastInfoEntity> getBookShopInfoListByLang(BaseController controller, string lang, string bookType, int maxCount, int pageNo)
        {
            // Unlike getBookShopInfoList, a failure here shows no message and just returns null.
            // Callers therefore can't tell an error apart from an empty reply.
            List<BookMastInfoEntity> entity = null;
            try
            {
                using (var server = new serverBookService.DSBBookServiceImplService())
                {
                    var retStr = server.getBookMastListInfoByLang(BaseService.SetCtx(), lang, bookType, maxCount, pageNo);
                    server.Dispose();
                    var jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(List<BookMastInfoEntity>));
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            entity = (List<BookMastInfoEntity>)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
            }
            return entity;
        }

        /// <summary>
        ///  langおすすめ本一覧のを取得
        /// </summary>
        /// <returns></returns>
        public static List<BookMastInfoEntity> getBookReCommendInfoListByLang(BaseController controller, string lang)
        {
            // This is also silent on failure: it returns null and shows no error box.
            List<BookMastInfoEntity> entity = null;

            try
            {
                using (serverBookService.DSBBookServiceImplService server = new serverBookService.DSBBookServiceImplService())
                {
                    string retStr = server.getBookReCommendInfoListByLang(BaseService.SetCtx(), lang);
                    server.Dispose();
                    string jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(List<BookMastInfoEntity>));
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            entity = (List<BookMastInfoEntity>)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
            }
            return entity;
        }

        /// <summary>
        ///  テキストブック
        /// </summary>
        /// <param name="controller"></param>
        public static List<BookRirekiEntity> getBookListInfoByBookCd(BaseController controller, string countryCd, string bookCd,string bookMei,string bookPic)
        {
            // This stays null when the reply is empty or has no entries, so callers never get an
            // empty list. Once the list exists, an exception partway through the loop leaves the
            // entries built so far in the list that is returned.
            List<BookRirekiEntity> retBookList = null;
            try
            {
                using (var server = new serverBookService.DSBBookServiceImplService())
                {
                    var retStr = server.getBookListInfoByBookCd(BaseService.SetCtx(), countryCd, bookCd);
                    server.Dispose();
                    var jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream m = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            // The reply is parsed as DetailInfoEntity items, not as
                            // BookRirekiEntity, and each item is then mapped by hand.
                            DataContractJsonSerializer s = new DataContractJsonSerializer(typeof(List<DetailInfoEntity>));
                            var entityList = (List<DetailInfoEntity>)s.ReadObject(m);

                            if (entityList != null && entityList.Count > 0)
                            {
                                retBookList = new List<BookRirekiEntity>();
                                foreach (var entity in entityList)
                                {
                                    BookRirekiEntity temp = new BookRirekiEntity();
                                    // The code is built by concatenation: countryCd, then bookCd,
                                    // then the section number and the sequence number, each parsed
                                    // as an int and zero-padded to at least three digits. For
                                    // example, "JP", "0012", "5" and "17" give "JP0012005017". A
                                    // number above 999 is not cut down (1234 stays "1234"), and a
                                    // non-numeric value throws FormatException, which the catch
                                    // reports through the network error box.
                                    temp.yqrCd = entity.countryCd + entity.bookCd + int.Parse(entity.sectionBang).ToString("D3") + int.Parse(entity.snBang).ToString("D3");
                                    // Every entry gets the caller's book name and picture. The
                                    // entry's own bookPic replaces that picture only when it is
                                    // non-empty.
                                    temp.bookMei = bookMei;
                                    temp.bookPic = bookPic;
                                    if (!string.IsNullOrEmpty(entity.bookPic))
                                    {
                                        temp.bookPic = entity.bookPic;
                                    }

                                    temp.title = entity.snTitle;
                                    retBookList.Add(temp);
                                }
                            }

                        }
                    }
                }
            }
            catch
            {
				BaseService.ShowNetErrorMsgBox(controller);
            }
            return retBookList;
        }

        /// <summary>
        /// ダウンロードリストを取得
        /// </summary>
        /// <returns></returns>
        internal static List<BookDownloadUrlEntity> getDownloadInfoList(BaseController controller, string countryCd, string bookCd)
        {
            // The result is null on an empty reply or a failure, and failures show the network
            // error box.
            List<BookDownloadUrlEntity> entity = null;

            try
            {
                using (serverBookService.DSBBookServiceImplService server = new serverBookService.DSBBookServiceImplService())
                {
                    string retStr = server.getDownloadInfoList(BaseService.SetCtx(), countryCd, bookCd);
                    server.Dispose();

                    string jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream m = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(List<BookDownloadUrlEntity>));
                            entity = (List<BookDownloadUrlEntity>)js.ReadObject(m);
                        }
                    }
                }
            }
            catch
            {
				BaseService.ShowNetErrorMsgBox(controller);
            }
            return entity;
        }

        /// <summary>
        ///  本の章リストを取得
        /// </summary>
        /// <returns></returns>
        public static List<SectionDetailEntity> getSectionListInfoByBookCd(BaseController controller, string countryCd, string bookCd,string bookPic)
        {
            // bookPic is only a fallback, used for sections whose own picture is empty.
            List<SectionDetailEntity> entity = null;

            try
            {
                using (serverBookService.DSBBookServiceImplService server = new serverBookService.DSBBookServiceImplService())
                {
                    string retStr = server.getBookSectionListByBookCd(BaseService.SetCtx(), countryCd, bookCd);
                    server.Dispose();

                    string jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            DataContractJsonSerializer s = new DataContractJsonSerializer(typeof(List<SectionDetailEntity>));
                            entity = (List<SectionDetailEntity>)s.ReadObject(mStream);

                            // The parsed entries are changed in place. An empty list is returned
                            // as parsed and not turned into null.
                            if (entity != null && entity.Count > 0)
                            {
                                foreach(var item in entity)
                                {
                                    // IsNullOrEmpty treats both a missing picture field and an
                                    // empty one as absent.
                                    if (string.IsNullOrEmpty(item.bookPic))
                                    {
                                         item.bookPic = bookPic;
                                    }
                                }
                            }
                          
                        }
                    }
                }
            }
            catch(Exception)
            {
				BaseService.ShowNetErrorMsgBox(controller);
            }
            return entity;

        }

        #region おきにいり countup

        /// <summary>
        /// おきにいりのcountup
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="countryCd"></param>
        /// <param name="bookCd"></param>
        /// <returns></returns>
        public static string countupOkiniiri(BaseController controller, string countryCd,string bookCd)
        {
            // The result defaults to "1", which the caller receives when the reply is empty or the
            // call fails. Otherwise it is the value the server returns.
            string retData = "1";
            try
            {
                using (serverBookService.DSBBookServiceImplService server = new serverBookService.DSBBookServiceImplService())
                {
                    string retStr = server.countupOkiniiri(BaseService.SetCtx(), countryCd, bookCd);
                    server.Dispose();
                    string jsonStr = BaseService.GetDataInfo(controller, retStr);
                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                        {
                            // Parsing as typeof(string) expects the payload to be a quoted JSON
                            // string literal, not a bare number.
                            DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(string));
                            retData = (string)js.ReadObject(mStream);
                        }
                    }
                }
            }
            catch
            {
                BaseService.ShowNetErrorMsgBox(controller);
            }
            return retData;
        }

        #endregion
        #endregion
    }
}
