/*
 * Looks up UI strings for the current language from JSON assets, loading each language's file on
 * first use and caching it for the life of the process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;

using Newtonsoft.Json;

using CommonTool;

namespace LorlaLix
{
    public static class LANG
    {
        //言語ごとの文字列（アプリのアセット lang_xx.json、言語ごとに一回だけ読む）
        private static Dictionary<string, Dictionary<string, string>> ListOfLang = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// 現在の言語(Common.Lang)でキーの文字列を取得する。キーがなければキーそのものを返す
        /// </summary>
        public static string getString(string key)
        {
            string lang = string.IsNullOrEmpty(Common.Lang) ? CommonConst.LANG_CHINESE : Common.Lang;
            Dictionary<string, string> strings;
            // The lock stops two threads from loading and storing the same language at once. A
            // language whose file failed to load is cached as empty, so it is never retried.
            lock (ListOfLang)
            {
                if (!ListOfLang.TryGetValue(lang, out strings))
                {
                    strings = ReadLang(lang);
                    ListOfLang[lang] = strings;
                }
            }

            string value;
            if (key != null && strings.TryGetValue(key, out value))
            {
                return value;
            }
            // Unknown keys come back unchanged, so a missing "Cancel" yields "Cancel"; a null key
            // returns null.
            return key;
        }

        //言語ファイル読込（例：アセットの lang_zh.json）
        private static Dictionary<string, string> ReadLang(string lang)
        {
            Dictionary<string, string> strings = null;
            try
            {
                // The language code is lowercased, so "EN" reads lang_en.json.
                using (StreamReader reader = new StreamReader(Application.Context.Assets.Open("lang_" + lang.ToLower() + ".json")))
                {
                    strings = JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.ReadToEnd());
                }
            }
            catch (Exception)
            {
                //その言語のファイルがない
            }
            return strings ?? new Dictionary<string, string>();
        }
    }
}
