// DSB バックエンドの代替（本物ではない）: the operations of the replacement DSB backend, one small handler each.
// A handler returns the payload (entity, list, string, bool or int; the dispatcher puts its JSON into
// JsonReturnEntity.result), null for "nothing found" (result stays empty), or a MessageEntity for an error box.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using CommonTool;
using FileSystem;
using Newtonsoft.Json;

namespace DSBServer
{
    public partial class Server
    {
        void Op(string service, string name, Func<Call, object> handler)
        {
            ops[service + "." + name] = handler;
        }

        void Register()
        {
            // ---- User ----
            Op("User", "getUserInfo", c => Data.users.FirstOrDefault(u => u.userId == c.S(1) && u.password == c.S(2)));
            Op("User", "setUserInfo", SetUserInfo);
            Op("User", "isHaveUserId", c => User(c.S(1)) != null ? "0" : "1");
            Op("User", "getBaseUserInfoForGPS", c =>
            {
                var u = User(c.S(1));
                return u == null ? null : new UserInfoEntity { userId = u.userId, nickName = u.nickName, userPic = u.userPic };
            });
            // 自分から出した関係（相手の名前と画像）
            Op("User", "getGPSUserList", c => Data.gpsUsers.Where(r => r.fromUserId == c.S(1)).Select(r => Joined(r, r.toUserId)).ToList());
            // 自分あての未処理の依頼（依頼者の名前と画像）
            Op("User", "getNewGPSUserList", c => Data.gpsUsers.Where(r => r.toUserId == c.S(1) && (r.approveKbn == "0" || r.posShareKbn == "0"))
                .Select(r => Joined(r, r.fromUserId)).ToList());
            Op("User", "setNewGPSUser", c =>
            {
                var g = c.J<GPSUserEntity>(1);
                if (g == null || User(g.fromUserId) == null || User(g.toUserId) == null) return Error("user not found");
                var row = Data.gpsUsers.FirstOrDefault(r => r.fromUserId == g.fromUserId && r.toUserId == g.toUserId);
                if (row == null) Data.gpsUsers.Add(row = new GPSUserEntity { fromUserId = g.fromUserId, toUserId = g.toUserId });
                row.approveKbn = g.approveKbn;
                row.posShareKbn = g.posShareKbn;
                row.openKbn = g.openKbn;
                return Joined(row, row.toUserId);
            });
            Op("User", "delNewGPSUser", c =>
            {
                var g = c.J<GPSUserEntity>(1);
                return g != null && Data.gpsUsers.RemoveAll(r => r.fromUserId == g.fromUserId && r.toUserId == g.toUserId
                    || r.fromUserId == g.toUserId && r.toUserId == g.fromUserId) > 0;
            });
            // 位置は共有（posShareKbn "2"）している相手のものだけ
            Op("User", "getGPSInfoByUserId", c =>
            {
                var me = Me(c);
                string to = c.S(1);
                LocationEntity loc;
                bool shared = me != null && Data.gpsUsers.Any(r => r.posShareKbn == "2"
                    && (r.fromUserId == me.userId && r.toUserId == to || r.fromUserId == to && r.toUserId == me.userId));
                return shared && Data.locations.TryGetValue(to, out loc) ? loc : null;
            });
            // 利用者も位置も ctx から（バックグラウンドから呼ばれるのでメッセージは返さない）
            Op("User", "setGPSInfoByUserId", c =>
            {
                var me = Me(c);
                if (me == null || string.IsNullOrEmpty(c.Ctx.location)) return false;
                var loc = JsonConvert.DeserializeObject<LocationEntity>(c.Ctx.location);
                if (string.IsNullOrEmpty(loc.datetime)) loc.datetime = Now();
                Data.locations[me.userId] = loc;
                return true;
            });
            Op("User", "setBaseTerminal", c =>
            {
                var t = Data.terminals.FirstOrDefault(x => x.facilityNo == c.S(2));
                if (t == null) Data.terminals.Add(t = new Terminal { facilityNo = c.S(2) });
                t.agencyId = c.S(1);
                t.blandMei = c.S(3);
                t.modelMei = c.S(4);
                t.userId = c.Ctx.userID;
                t.updateDt = Now();
                return true;
            });

            // ---- Set ----
            Op("Set", "getFeedbackListInfo", c => Data.feedbacks.Where(f => f.openKbn != "1" || f.userId == c.Ctx.userID)
                .OrderByDescending(f => f.feedbackNo).Skip(c.I(1) * c.I(2)).Take(c.I(2)).Select(Counted).ToList());
            Op("Set", "getFeedbackInfo", c => Counted(Data.feedbacks.FirstOrDefault(f => f.feedbackNo == c.I(1))));
            Op("Set", "setFeedbackInfo", c =>
            {
                var f = c.J<FeedbackEntity>(1);
                if (f == null || string.IsNullOrEmpty(f.title)) return Error("no title");
                var old = Data.feedbacks.FirstOrDefault(x => f.feedbackNo > 0 && x.feedbackNo == f.feedbackNo);
                if (old != null) Data.feedbacks.Remove(old);
                else f.feedbackNo = Data.feedbacks.Select(x => x.feedbackNo).DefaultIfEmpty(0).Max() + 1;
                f.userId = f.userId ?? c.Ctx.userID;
                f.lang = f.lang ?? c.Ctx.lang;
                f.groupKbn = f.groupKbn ?? "0";
                f.groupKbnMei = f.groupKbnMei ?? "";
                f.updateDt = Now();
                Data.feedbacks.Add(f);
                return Counted(f);
            });
            Op("Set", "deleteFeedbackInfo", c =>
            {
                Data.feedbackAnswers.RemoveAll(a => a.feedbackNo == c.I(1));
                return Data.feedbacks.RemoveAll(f => f.feedbackNo == c.I(1)) > 0;
            });
            Op("Set", "getFeedbackAnsListInfo", c => Data.feedbackAnswers.Where(a => a.feedbackNo == c.I(1)).OrderBy(a => a.snBang).ToList());
            Op("Set", "getFeedbackAnsInfo", c => Data.feedbackAnswers.FirstOrDefault(a => a.feedbackNo == c.I(1) && a.snBang == c.I(2)));
            Op("Set", "setFeedbackAnsInfo", c =>
            {
                var a = c.J<FeedbackAnsEntity>(1);
                if (a == null || !Data.feedbacks.Any(f => f.feedbackNo == a.feedbackNo)) return Error("question not found");
                a.snBang = Data.feedbackAnswers.Where(x => x.feedbackNo == a.feedbackNo).Select(x => x.snBang).DefaultIfEmpty(0).Max() + 1;
                a.userId = a.userId ?? c.Ctx.userID;
                a.updateDt = Now();
                Data.feedbackAnswers.Add(a);
                return a;
            });
            Op("Set", "deleteFeedbackAnsInfo", c => Data.feedbackAnswers.RemoveAll(a => a.feedbackNo == c.I(1) && a.snBang == c.I(2)) > 0);
            Op("Set", "getHelpListInfo", c => Data.help.OrderBy(h => h.snBang).ToList());
            Op("Set", "getHelpInfo", c => Data.help.FirstOrDefault(h => h.snBang == c.I(1)));
            // 与えられた日時より新しいお知らせ（応答の datetime が次の基準になる）
            Op("Set", "getNotificationListInfo", c => Data.notifications.Where(n => string.CompareOrdinal(n.updateDt, c.S(1) ?? "") > 0)
                .OrderBy(n => n.updateDt).ToList());
            Op("Set", "getNewVersion", c =>
            {
                string v;
                return Data.version.TryGetValue(c.S(1) ?? "", out v) ? v : null;
            });
            Op("Set", "getPrivacyPolicyInfo", c => Data.privacyPolicy);

            // ---- Hwk ----
            Op("Hwk", "getBookListWithHomework", c => Data.books.Where(b => Data.hwkTypes.Any(t => t.bookCd == b.bookCd)).ToList());
            Op("Hwk", "getHomeworkTypeListWithBookcd", c => Data.hwkTypes.Where(t => t.bookCd == c.S(1)).ToList());
            Op("Hwk", "getListHomeworkTypeA", c => Data.hwkA.Where(q => q.bookCd == c.S(1) && q.homeworkKbn == c.S(2))
                .OrderBy(q => q.sectionBang).ThenBy(q => q.qusNo).ToList());
            // sectionBang 0 = 全課
            Op("Hwk", "getListHomeworkTypeB", c => HwkB(c).Where(s => c.I(3) == 0 || s.sectionBang == c.I(3)).SelectMany(s => s.cards).ToList());
            Op("Hwk", "getListHomeworkTypeBSection", c => HwkB(c).Select(s => new SectionDetailEntity
            {
                countryCd = Book(null, s.bookCd)?.countyCd, bookCd = s.bookCd, sectionBang = s.sectionBang.ToString(), snTitle = s.snTitle,
            }).ToList());
            Op("Hwk", "isHaveHomework", c => Data.hwkTypes.Any(t => t.bookCd == c.S(1)));
            Op("Hwk", "getReciteGrpListCount", c => Data.reciteGrps.Count);
            // 単語（detailInfo）は getReciteDetailInfoList で別に取る
            Op("Hwk", "getReciteGrpList", c => Data.reciteGrps.Select(g =>
            {
                var copy = JsonConvert.DeserializeObject<ReciteGrpEntity>(JsonConvert.SerializeObject(g));
                copy.detailInfo = new List<ReciteDetailEntity>();
                copy.sectionInfo = copy.sectionInfo ?? new List<ReciteSectionEntity>();
                return copy;
            }).ToList());
            Op("Hwk", "getReciteDetailInfoListCount", c => ReciteWords(c).Count());
            Op("Hwk", "getReciteDetailInfoList", c => ReciteWords(c).ToList());

            // ---- Onv ----
            // 国 "0"（アプリがまだ国を知らない）は全部
            Op("Onv", "getOnlinevGrpListInfo", c => Data.onvGrps.Where(g => c.S(1) == null || c.S(1) == "0" || c.S(1) == "" || g.countyCd == c.S(1)).ToList());
            Op("Onv", "getOnlinevGrpInfo", c => Data.onvGrps.FirstOrDefault(g => g.countyCd == c.S(1) && g.onlineGrpCd == c.S(2)));
            Op("Onv", "getOnlinevSectionListInfo", c => Data.onvSections.Where(s => s.countyCd == c.S(1) && s.onlineGrpCd == c.S(2))
                .OrderBy(s => Num(s.sectionBang)).ToList());
            Op("Onv", "getOnlinevDetailListInfo", c => Data.onvDetails.Where(d => d.countyCd == c.S(1) && d.onlineGrpCd == c.S(2)
                && (string.IsNullOrEmpty(c.S(3)) || Num(d.sectionBang) == Num(c.S(3)))).OrderBy(d => Num(d.sectionBang)).ThenBy(d => Num(d.snBang)).ToList());
            Op("Onv", "getOnlinevDetailInfo", c => Data.onvDetails.FirstOrDefault(d => d.countyCd == c.S(1) && d.onlineGrpCd == c.S(2)
                && Num(d.sectionBang) == Num(c.S(3)) && Num(d.snBang) == Num(c.S(4))));
            // アップロード: 画像（arg1）が先、JSON（arg2）が後
            Op("Onv", "setOnlinevGrpInfo", c =>
            {
                var g = c.J<OnlinevGrpEntity>(2);
                if (g == null) return Error("no group");
                g.onlineGrpPic = Upload(c.B(1), "onv_" + g.countyCd + "_" + g.onlineGrpCd) ?? g.onlineGrpPic;
                Upsert(Data.onvGrps, g, x => x.countyCd == g.countyCd && x.onlineGrpCd == g.onlineGrpCd);
                return g;
            });
            Op("Onv", "setOnlinevSectionInfo", c =>
            {
                var s = c.J<OnlinevSectionEntity>(2);
                if (s == null) return Error("no section");
                s.bookPic = Upload(c.B(1), "onv_" + s.countyCd + "_" + s.onlineGrpCd + "_" + s.sectionBang) ?? s.bookPic;
                Upsert(Data.onvSections, s, x => x.countyCd == s.countyCd && x.onlineGrpCd == s.onlineGrpCd && Num(x.sectionBang) == Num(s.sectionBang));
                return s;
            });
            Op("Onv", "setOnlinevDetailInfo", c =>
            {
                var d = c.J<OnlinevDetailEntity>(2);
                if (d == null) return Error("no lesson");
                d.bookPic = Upload(c.B(1), "onv_" + d.countyCd + "_" + d.onlineGrpCd + "_" + d.sectionBang + "_" + d.snBang) ?? d.bookPic;
                Upsert(Data.onvDetails, d, x => x.countyCd == d.countyCd && x.onlineGrpCd == d.onlineGrpCd
                    && Num(x.sectionBang) == Num(d.sectionBang) && Num(x.snBang) == Num(d.snBang));
                return d;
            });

            // ---- Html ----
            Op("Html", "getDictionaryTypes", c => Data.dicTypes);
            Op("Html", "getDictionaryInfoByWord", c => Lookup(c.I(2), (c.S(1) ?? "").Trim()));
            Op("Html", "getTranslatorInfoBySentence", c => new TransSearchedInfoEntity { dicType = c.I(2), sentence = c.S(1), transResult = Translate(c.S(1) ?? "", c.I(2)) });

            // ---- Book ----
            Op("Book", "getPageIsWebInfo", c => Data.pageIsWeb);
            Op("Book", "getBookMastInfo", c => Book(c.S(1), c.S(2)));
            Op("Book", "getBookMastListInfo", c => Page(Data.books, c.S(1), c.I(2), c.I(3)));
            Op("Book", "getBookMastListInfoByLang", c => Page(Books(Data.shopByLang, c.S(1)), c.S(2), c.I(3), c.I(4)));
            Op("Book", "getBookReCommendInfoListByLang", c => Books(Data.recommendByLang, c.S(1)).ToList());
            Op("Book", "getDatailInfoByQRCode", c => Details(c.S(1)).FirstOrDefault());
            Op("Book", "getDatailItemInfoByQRCode", c => Details(c.S(1)).SelectMany(d => Data.items.Where(i => i.countryCd == d.countryCd
                && i.bookCd == d.bookCd && Num(i.sectionBang) == Num(d.sectionBang) && Num(i.snBang) == Num(d.snBang))).OrderBy(i => Num(i.orderBy)).ToList());
            Op("Book", "getBookListInfoByBookCd", c => Pages(c.S(1), c.S(2)).ToList());
            Op("Book", "getBookSectionListByBookCd", c => Data.sections.Where(s => s.countryCd == c.S(1) && s.bookCd == c.S(2))
                .OrderBy(s => Num(s.sectionBang)).ToList());
            Op("Book", "getDownloadInfoList", c => Downloads(c.S(1), c.S(2)));
            Op("Book", "countupOkiniiri", c =>
            {
                var b = Book(c.S(1), c.S(2));
                if (b == null) return null;
                b.saleKiniiriKount = (Num(b.saleKiniiriKount) + 1).ToString();
                return b.saleKiniiriKount;
            });

            // ---- Yqr ----
            Op("Yqr", "getYqrByImg", c =>
            {
                byte[] px = c.B(1);
                int w = c.I(2), h = c.I(3);
                return px == null || w <= 0 || h <= 0 || px.Length < w * h ? "" : ReadYQRCode.BitmapBinary.ConvertToStringByBytes(px, w, h) ?? "";
            });
        }

        // ---------------- helpers ----------------

        static MessageEntity Error(string text)
        {
            return new MessageEntity { messageID = "ERROR", messageText = text };
        }

        static int Num(string s)
        {
            int n;
            return int.TryParse(s, out n) ? n : 0;
        }

        UserInfoEntity User(string userId)
        {
            return Data.users.FirstOrDefault(u => u.userId == userId);
        }

        /// <summary>ctx の userID とパスワードが合う利用者</summary>
        UserInfoEntity Me(Call c)
        {
            return Data.users.FirstOrDefault(u => u.userId == c.Ctx.userID && u.password == c.Ctx.password);
        }

        /// <summary>関係の行に相手（whoId）の名前と画像を付ける</summary>
        GPSUserEntity Joined(GPSUserEntity r, string whoId)
        {
            var u = User(whoId);
            return new GPSUserEntity
            {
                fromUserId = r.fromUserId, toUserId = r.toUserId, approveKbn = r.approveKbn, posShareKbn = r.posShareKbn, openKbn = r.openKbn,
                userPic = u?.userPic ?? "", nickName = u?.nickName ?? "",
            };
        }

        /// <summary>
        /// 利用者情報の更新。bytePic は RGB24 の生の画素（幅×高さ×3）、PNG にして URL を userPic に入れる
        /// </summary>
        object SetUserInfo(Call c)
        {
            var me = Me(c);
            var u = c.J<UserInfoEntity>(1);
            if (me == null || u == null || u.userId != me.userId) return Error("not logged in");
            me.nickName = u.nickName ?? me.nickName;
            me.sex = u.sex ?? me.sex;
            me.postCode = u.postCode ?? me.postCode;
            me.address = u.address ?? me.address;
            me.fixTel = u.fixTel ?? me.fixTel;
            me.tel = u.tel ?? me.tel;
            me.birth = u.birth ?? me.birth;
            me.mail = u.mail ?? me.mail;
            byte[] rgb = c.B(2);
            int w = c.I(3), h = c.I(4);
            if (rgb != null && rgb.Length > 0)
            {
                string name = "avatar_" + me.userId + "_" + DateTime.Now.Ticks;
                me.userPic = w > 0 && h > 0 && rgb.Length == w * h * 3 ? PutFile(name + ".png", RgbToPng(rgb, w, h)) : PutFile(name + ".jpg", rgb);
            }
            return me;
        }

        static byte[] RgbToPng(byte[] rgb, int w, int h)
        {
            using (var bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb))
            {
                var bits = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                var row = new byte[bits.Stride];
                for (int y = 0; y < h; y++)
                {
                    for (int x = 0; x < w; x++)
                    {
                        int s = (y * w + x) * 3;
                        row[x * 3] = rgb[s + 2];      // B
                        row[x * 3 + 1] = rgb[s + 1];  // G
                        row[x * 3 + 2] = rgb[s];      // R
                    }
                    Marshal.Copy(row, 0, bits.Scan0 + y * bits.Stride, row.Length);
                }
                bmp.UnlockBits(bits);
                using (var ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }

        string Upload(byte[] bytes, string name)
        {
            return bytes == null || bytes.Length == 0 ? null : PutFile(name + ".jpg", bytes);
        }

        static void Upsert<T>(List<T> list, T item, Predicate<T> same)
        {
            int i = list.FindIndex(same);
            if (i >= 0) list[i] = item;
            else list.Add(item);
        }

        FeedbackEntity Counted(FeedbackEntity f)
        {
            if (f != null) f.ansCount = Data.feedbackAnswers.Count(a => a.feedbackNo == f.feedbackNo);
            return f;
        }

        IEnumerable<HwkBSection> HwkB(Call c)
        {
            return Data.hwkB.Where(s => s.bookCd == c.S(1) && s.homeworkKbn == c.S(2)).OrderBy(s => s.sectionBang);
        }

        IEnumerable<ReciteDetailEntity> ReciteWords(Call c)
        {
            return Data.reciteWords.Where(w => w.countyCd == c.S(1) && w.onlineGrpCd == c.S(2)).OrderBy(w => w.sectionBang);
        }

        /// <summary>本（countryCd が null なら bookCd だけで）</summary>
        BookMastInfoEntity Book(string countryCd, string bookCd)
        {
            return Data.books.FirstOrDefault(b => (countryCd == null || b.countyCd == countryCd) && b.bookCd == bookCd);
        }

        IEnumerable<BookMastInfoEntity> Books(Dictionary<string, List<string>> byLang, string lang)
        {
            List<string> codes;
            return byLang.TryGetValue(lang ?? "", out codes) ? codes.Select(cd => Book(null, cd)).Where(b => b != null) : Enumerable.Empty<BookMastInfoEntity>();
        }

        /// <summary>bookType "00" は全種類。pageNo は 0 から</summary>
        static List<BookMastInfoEntity> Page(IEnumerable<BookMastInfoEntity> books, string bookType, int maxCount, int pageNo)
        {
            var list = books.Where(b => string.IsNullOrEmpty(bookType) || bookType == "00" || b.bookType == bookType);
            return (maxCount > 0 ? list.Skip(pageNo * maxCount).Take(maxCount) : list).ToList();
        }

        /// <summary>本の全ページ（課、通し番の順）</summary>
        IEnumerable<DetailInfoEntity> Pages(string countryCd, string bookCd)
        {
            return Data.details.Where(d => d.countryCd == countryCd && d.bookCd == bookCd).OrderBy(d => Num(d.sectionBang)).ThenBy(d => Num(d.snBang));
        }

        /// <summary>YQR コード = 国(3) + 本(13) + 課(3) + 通し番(3)</summary>
        IEnumerable<DetailInfoEntity> Details(string yqr)
        {
            if (yqr == null || yqr.Length != 22 || !yqr.All(char.IsDigit)) return Enumerable.Empty<DetailInfoEntity>();
            int sec = Num(yqr.Substring(16, 3)), sn = Num(yqr.Substring(19, 3));
            return Pages(yqr.Substring(0, 3), yqr.Substring(3, 13)).Where(d => Num(d.sectionBang) == sec && Num(d.snBang) == sn).ToList();
        }

        /// <summary>ページの音声・動画と、絵のページの各項目の音声</summary>
        List<BookDownloadUrlEntity> Downloads(string countryCd, string bookCd)
        {
            var list = new List<BookDownloadUrlEntity>();
            foreach (var d in Pages(countryCd, bookCd))
            {
                foreach (string url in new[] { d.audioPath, d.videoPath }.Where(u => !string.IsNullOrEmpty(u)))
                {
                    list.Add(new BookDownloadUrlEntity { countryCd = d.countryCd, bookCd = d.bookCd, sectionBang = d.sectionBang, snBang = d.snBang, urlPath = url });
                }
                var sel = Data.items.Where(i => i.countryCd == d.countryCd && i.bookCd == d.bookCd && Num(i.sectionBang) == Num(d.sectionBang)
                    && Num(i.snBang) == Num(d.snBang) && !string.IsNullOrEmpty(i.audioPath))
                    .Select(i => new SelItemEntity { orderBy = Num(i.orderBy), urlPath = i.audioPath }).ToList();
                if (sel.Count > 0)
                {
                    list.Add(new BookDownloadUrlEntity { countryCd = d.countryCd, bookCd = d.bookCd, sectionBang = d.sectionBang, snBang = d.snBang, urlPath = "", selItemList = sel });
                }
            }
            return list;
        }

        DicSearchedInfoEntity Lookup(int dicType, string word)
        {
            return Data.dictionary.FirstOrDefault(e => e.dicType == dicType && string.Equals(e.word, word, StringComparison.OrdinalIgnoreCase));
        }

        static bool IsLatin(char ch)
        {
            return ch < 0x250 && char.IsLetterOrDigit(ch) || ch == '\'';
        }

        /// <summary>
        /// 翻訳の代わり: 辞書の見出し語を左から最長一致で置き換える（"__" は改行）。英語へは空白で区切る
        /// </summary>
        string Translate(string sentence, int dicType)
        {
            var words = Data.dictionary.Where(e => e.dicType == dicType && !string.IsNullOrEmpty(e.word)).OrderByDescending(e => e.word.Length).ToList();
            bool spaced = dicType % 1000 == 840;
            bool found = false;
            var lines = new List<string>();
            foreach (string line in sentence.Replace("__", "\n").Split('\n'))
            {
                var sb = new StringBuilder();
                int i = 0;
                while (i < line.Length)
                {
                    char ch = line[i];
                    if (char.IsWhiteSpace(ch)) { i++; continue; }
                    var hit = words.FirstOrDefault(e => string.Compare(line, i, e.word, 0, e.word.Length, StringComparison.OrdinalIgnoreCase) == 0
                        && !(IsLatin(ch) && i + e.word.Length < line.Length && IsLatin(line[i + e.word.Length])));
                    int len = hit != null ? hit.word.Length : 1;
                    if (hit == null && IsLatin(ch)) while (i + len < line.Length && IsLatin(line[i + len])) len++;
                    string part = hit != null ? Meaning(hit) : line.Substring(i, len);
                    if (spaced && hit == null) part = part.Replace('。', '.').Replace('，', ',').Replace('！', '!').Replace('？', '?');
                    // 英語へは語の間に空白、それ以外はラテン文字どうしの間だけ（句読点の前には入れない）
                    bool punct = hit == null && char.IsPunctuation(ch);
                    if (sb.Length > 0 && part.Length > 0 && !punct && (spaced || IsLatin(sb[sb.Length - 1]) && IsLatin(part[0]))) sb.Append(' ');
                    sb.Append(part);
                    found |= hit != null;
                    i += len;
                }
                lines.Add(sb.ToString());
            }
            return found ? string.Join("\n", lines) : "";
        }

        /// <summary>最初の意味の最初の語（"；" "," の前）</summary>
        static string Meaning(DicSearchedInfoEntity e)
        {
            string m = e.searchedWords != null && e.searchedWords.Count > 0 ? e.searchedWords[0].word ?? "" : "";
            int cut = m.IndexOfAny(new[] { '；', ';', ',', '，' });
            return (cut > 0 ? m.Substring(0, cut) : m).Trim();
        }
    }
}
