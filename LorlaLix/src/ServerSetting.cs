/*
 * Builds a web service URL from a base address and a service name. The base is the DSB_SERVER_URL
 * environment variable when it is set and non-empty, and URL_DEFAULT otherwise.
 */
using System;

namespace LorlaLix
{
    /// <summary>
    /// サーバーの接続先設定（Webサービスのプロキシ共通）
    /// </summary>
    internal static class ServerSetting
    {
        /// <summary>
        /// 接続先を指定する環境変数
        /// </summary>
        public const string URL_ENV_NAME = "DSB_SERVER_URL";

        /// <summary>
        /// 環境変数がない場合の接続先
        /// </summary>
        public const string URL_DEFAULT = "http://127.0.0.1:8080/";

        /// <summary>
        /// サービスのURLを取得（接続先 + サービス名）
        /// </summary>
        /// <param name="serviceName">サービス名</param>
        public static string GetServiceUrl(string serviceName)
        {
            string baseUrl = Environment.GetEnvironmentVariable(URL_ENV_NAME);
            if (string.IsNullOrEmpty(baseUrl))
            {
                baseUrl = URL_DEFAULT;
            }
            // Guarantees one joining slash when the base lacks one, e.g. base "X" and name "book"
            // give "X/book"; a base already ending in "/" is used as is.
            if (!baseUrl.EndsWith("/"))
            {
                baseUrl += "/";
            }
            return baseUrl + serviceName;
        }
    }
}
