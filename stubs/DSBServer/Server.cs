// DSB バックエンドの代替（本物ではない）: a small replacement of the DSB backend (JAX-WS SOAP services
// User, Set, Hwk, Onv, Html, Book, Yqr), not the real one. HTTP on 127.0.0.1 only, SOAP 1.1 document/literal,
// state in memory loaded from data.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using CommonTool;
using Newtonsoft.Json;

namespace DSBServer
{
    /// <summary>
    /// サーバー本体（HttpListener、SOAP の受け渡し、ファイル配信）
    /// </summary>
    public partial class Server
    {
        static readonly XNamespace SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace OpNs = "http://impl.service.dsb/";

        /// <summary>状態（データ）。書き換えるときは lock (Data) の中で</summary>
        public Data Data { get; private set; }
        public int Port { get; private set; }
        /// <summary>http://127.0.0.1:PORT/</summary>
        public string BaseUrl { get; private set; }
        /// <summary>リクエストごとの一行ログ（null なら出さない）</summary>
        public TextWriter Log { get; set; }

        HttpListener listener;
        string filesDir;
        // アップロードされたファイル（アバター等）: 名前 → 中身
        readonly Dictionary<string, byte[]> uploads = new Dictionary<string, byte[]>();
        // "Service.op" → 処理
        readonly Dictionary<string, Func<Call, object>> ops = new Dictionary<string, Func<Call, object>>();

        public Server()
        {
            Register();
        }

        /// <summary>既定の data.json（実行フォルダ）</summary>
        public static string DefaultDataPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"); }
        }

        /// <summary>
        /// 起動する。port 0 なら空いているポートを選ぶ
        /// </summary>
        public void Start(int port, string dataPath = null)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            BaseUrl = "http://127.0.0.1:" + port + "/";
            Load(dataPath ?? DefaultDataPath);
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "DSBServer" }.Start();
        }

        public void Stop()
        {
            var l = listener;
            listener = null;
            if (l != null) l.Close();
        }

        /// <summary>
        /// データを読み込む（"{BASE}" はこのサーバーの URL に置き換える）。files/ はデータの隣
        /// </summary>
        public void Load(string dataPath)
        {
            string text = File.ReadAllText(dataPath, Encoding.UTF8).Replace("{BASE}", BaseUrl);
            var data = JsonConvert.DeserializeObject<Data>(text);
            lock (uploads)
            {
                filesDir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dataPath)), "files");
                uploads.Clear();
            }
            Data = data;
        }

        void Loop()
        {
            while (listener != null)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch { break; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext hc)
        {
            var res = hc.Response;
            try
            {
                string path = hc.Request.Url.AbsolutePath.Trim('/');
                if (hc.Request.HttpMethod == "GET")
                {
                    byte[] file = path.StartsWith("files/") ? GetFile(path.Substring(6)) : null;
                    Say("GET /" + path + (file == null ? " 404" : ""));
                    if (file == null) res.StatusCode = 404;
                    else Write(res, file, ContentType(path));
                    return;
                }
                string op = "?";
                try
                {
                    var body = XDocument.Load(hc.Request.InputStream).Root.Element(SoapNs + "Body").Elements().First();
                    op = body.Name.LocalName;
                    // DSBUserServiceImplService → User
                    string service = path.StartsWith("DSB") && path.EndsWith("ServiceImplService") ? path.Substring(3, path.Length - 21) : path;
                    Func<Call, object> h;
                    if (!ops.TryGetValue(service + "." + op, out h)) throw new InvalidOperationException("Cannot find dispatch method for {" + OpNs + "}" + op + " in " + path);
                    var call = new Call(body.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value));
                    string json;
                    lock (Data) json = Answer(h, call);
                    Say(service + "." + op);
                    var env = Envelope(new XElement(OpNs + (op + "Response"), new XAttribute(XNamespace.Xmlns + "ns2", OpNs), new XElement("return", json)));
                    Write(res, Encoding.UTF8.GetBytes(env), "text/xml; charset=utf-8");
                }
                catch (Exception e)
                {
                    Say(op + " FAULT " + e.Message);
                    res.StatusCode = 500;
                    var env = Envelope(new XElement(SoapNs + "Fault", new XElement("faultcode", "S:Server"), new XElement("faultstring", e.Message)));
                    Write(res, Encoding.UTF8.GetBytes(env), "text/xml; charset=utf-8");
                }
            }
            catch (Exception e)
            {
                Say("ERROR " + e.Message);
            }
            finally
            {
                try { res.Close(); } catch { }
            }
        }

        /// <summary>
        /// 処理の戻り値を JsonReturnEntity にする（result は JSON を文字列に入れる）
        /// </summary>
        string Answer(Func<Call, object> h, Call call)
        {
            object r = h(call);
            var ret = new JsonReturnEntity
            {
                datetime = Now(),
                ctx = new BaseContext { countryCd = Data.countryCd },
            };
            if (r is MessageEntity) ret.messageEntity = (MessageEntity)r;
            else if (r != null) ret.result = JsonConvert.SerializeObject(r);
            return JsonConvert.SerializeObject(ret);
        }

        static string Envelope(XElement content)
        {
            var doc = new XElement(SoapNs + "Envelope", new XAttribute(XNamespace.Xmlns + "S", SoapNs), new XElement(SoapNs + "Body", content));
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + doc.ToString(SaveOptions.DisableFormatting);
        }

        static void Write(HttpListenerResponse res, byte[] bytes, string type)
        {
            res.ContentType = type;
            res.ContentLength64 = bytes.Length;
            res.OutputStream.Write(bytes, 0, bytes.Length);
        }

        static string ContentType(string name)
        {
            switch (Path.GetExtension(name).ToLowerInvariant())
            {
                case ".png": return "image/png";
                case ".jpg": return "image/jpeg";
                case ".mp3": return "audio/mpeg";
                case ".mp4": return "video/mp4";
                default: return "application/octet-stream";
            }
        }

        /// <summary>
        /// files/NAME の中身。x_sml.png がなければ x.png（アプリは縮小版の名前で取りに来る）
        /// </summary>
        byte[] GetFile(string name)
        {
            name = Uri.UnescapeDataString(name);
            if (name != Path.GetFileName(name)) return null;
            foreach (string n in new[] { name, name.Replace("_sml.", ".") })
            {
                lock (uploads)
                {
                    byte[] b;
                    if (uploads.TryGetValue(n, out b)) return b;
                    string p = Path.Combine(filesDir, n);
                    if (File.Exists(p)) return File.ReadAllBytes(p);
                }
            }
            return null;
        }

        /// <summary>アップロードを保存し、その URL を返す</summary>
        string PutFile(string name, byte[] bytes)
        {
            lock (uploads) uploads[name] = bytes;
            return BaseUrl + "files/" + name;
        }

        void Say(string s)
        {
            var log = Log;
            if (log != null) lock (log) log.WriteLine("DSBServer: " + s);
        }

        static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 0;
            var server = new Server { Log = Console.Out };
            server.Start(port, args.Length > 1 ? args[1] : null);
            // DSB_WEB_PAGES=startMainView,showSetForSetting: そのページ設定をウェブ表示（ispage "1"）にする
            foreach (string page in (Environment.GetEnvironmentVariable("DSB_WEB_PAGES") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                ((PageUrlInfo)typeof(PageIsWebEntity).GetField(page.Trim()).GetValue(server.Data.pageIsWeb)).ispage = "1";
            Console.WriteLine("DSBServer (replacement of the DSB backend) listening on " + server.BaseUrl);
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
        }
    }

    /// <summary>
    /// 一つの SOAP 呼び出し: arg0 = ctx (BaseContext の JSON), arg1.. = 引数
    /// </summary>
    public class Call
    {
        readonly Dictionary<string, string> args;
        public BaseContext Ctx { get; private set; }

        public Call(Dictionary<string, string> args)
        {
            this.args = args;
            Ctx = (S(0) == null ? null : JsonConvert.DeserializeObject<BaseContext>(S(0))) ?? new BaseContext();
        }

        public string S(int i)
        {
            string v;
            return args.TryGetValue("arg" + i, out v) ? v : null;
        }

        public int I(int i)
        {
            return string.IsNullOrEmpty(S(i)) ? 0 : int.Parse(S(i).Trim());
        }

        public byte[] B(int i)
        {
            return string.IsNullOrEmpty(S(i)) ? null : Convert.FromBase64String(S(i).Trim());
        }

        public T J<T>(int i) where T : class
        {
            return string.IsNullOrEmpty(S(i)) ? null : JsonConvert.DeserializeObject<T>(S(i));
        }
    }
}
