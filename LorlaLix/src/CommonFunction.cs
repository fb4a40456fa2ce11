/*
 * Static helpers: dp/px conversion, JSON for data passed between screens, device id, app restart,
 * rounded bitmaps, local-file lookup for downloads, and by-name access used from JS. The JS path
 * reads or writes a BaseController member only when its name is in JsVariables and invokes a
 * method only when its name is in JsMethods, turning the string arguments into the target type
 * through ConvertTo. setClassMethod and getClassMethod both go through InvokeByString and differ
 * only in returning the result, with null replaced by an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Util;
using Android.Views;
using Newtonsoft.Json;

namespace LorlaLix
{
    /// <summary>
    /// 共通関数
    /// </summary>
    public static class CommonFunction
    {
        /// <summary>
        /// Public and non-public, instance and static, so private fields and static methods
        /// declared on the controller's own type are found too.
        /// </summary>
        private const BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        // JSから触れるメンバー（画面間の受渡しデータと、JS用のメソッド）
        private static readonly string[] JsVariables = { "FromPage", "ToPage", "ScreenMode", "BackToInfo", "YqrCode", "ObjectData" };
        private static readonly string[] JsMethods = { "CallSetMethodByJs", "CallGetMethodByJs", "GetCommonInfo" };

        /// <summary>
        /// dp → px
        /// </summary>
        public static float ConvertDp2Px(Context context, float dp)
        {
            // Scales by display density: at density 2.0, 10 dp gives 20 px, and ConvertPx2Dp
            // divides by the same density to turn 20 px back into 10.
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, context.Resources.DisplayMetrics);
        }

        /// <summary>
        /// px → dp
        /// </summary>
        public static float ConvertPx2Dp(Context context, float px)
        {
            return px / context.Resources.DisplayMetrics.Density;
        }

        /// <summary>
        /// オブジェクトをJSON文字列にする（画面間の受渡しデータ、文字列はそのまま）
        /// </summary>
        public static string Serialize(object obj)
        {
            // A string passes through unchanged, so abc stays abc instead of becoming a quoted
            // JSON string literal.
            return obj is string ? (string)obj : JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// 端末の識別子
        /// </summary>
        public static string GetUUID(Context context)
        {
            return Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId);
        }

        /// <summary>
        /// アプリを再起動する（画面をすべて閉じて起動画面から始める）
        /// </summary>
        public static void RestartApp()
        {
            // The page-type list is reset to hold only StartViewController before the new task
            // starts.
            Common.ListTypeOfPage = new List<Type>();
            Common.ListTypeOfPage.Add(typeof(StartViewController));

            Context context = Application.Context;
            Intent intent = new Intent(context, typeof(SplashActivity));
            // NewTask is required when starting from the application context rather than from an
            // activity, and ClearTask removes the activities already in that task.
            intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            context.StartActivity(intent);
        }

        /// <summary>
        /// 表示サイズに縮めて、角を丸めた画像を作る（枠線の幅だけ内側に描く）
        /// </summary>
        public static Bitmap GetCroppedBitmap(Bitmap bitmap, int borderWidth, int cornerRadius, int width, int height)
        {
            if (bitmap == null)
            {
                return null;
            }
            if (width <= 0 || height <= 0)
            {
                width = bitmap.Width;
                height = bitmap.Height;
            }
            Bitmap scaled = Bitmap.CreateScaledBitmap(bitmap, width, height, true);
            Bitmap output = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);

            Paint paint = new Paint();
            paint.AntiAlias = true;
            paint.SetShader(new BitmapShader(scaled, Shader.TileMode.Clamp, Shader.TileMode.Clamp));

            Canvas canvas = new Canvas(output);
            // The rectangle is inset by borderWidth on every side while the shader draws the
            // scaled image at its own coordinates, so a 100x100 output with border 2 fills
            // (2,2)-(98,98) and leaves the ring outside it transparent.
            canvas.DrawRoundRect(new RectF(borderWidth, borderWidth, width - borderWidth, height - borderWidth), cornerRadius, cornerRadius, paint);
            return output;
        }

        /// <summary>
        /// ダウンロード済みなら端末のファイル、なければURLを返す
        /// </summary>
        public static string GetDownLoadLink(string url, string yqrCode)
        {
            // These checks guard the Substring calls below: url needs 4 characters for its
            // extension and yqrCode 16 for characters 3 to 15.
            if (string.IsNullOrEmpty(url) || url.Length < 4 || string.IsNullOrEmpty(yqrCode) || yqrCode.Length < 16)
            {
                return url;
            }
            // The path is base/yqrCode[3..15]/yqrCode plus the url's last four characters, so a
            // url ending in ".mp3" looks for yqrCode + ".mp3" in that folder.
            string filePath = CommonFileNameConst.BASE_PERSONAL_PATH + "/" + yqrCode.Substring(3, 13) + "/" + yqrCode + url.Substring(url.Length - 4);
            return System.IO.File.Exists(filePath) ? filePath : url;
        }

        /// <summary>
        /// クリック音
        /// </summary>
        public static void PlayDefaultClickSound(View view)
        {
            view.PlaySoundEffect(SoundEffects.Click);
        }

        //-------------------JSから（文字列でクラスのメンバーを操作）-------------------

        /// <summary>
        /// 二つのURLが同じオリジン（スキーム・ホスト・ポート）か
        /// </summary>
        public static bool IsSameOrigin(string url1, string url2)
        {
            // Both must parse as absolute URIs; scheme, host and port are compared ignoring case,
            // so paths and queries may differ.
            return Uri.TryCreate(url1, UriKind.Absolute, out Uri uri1) && Uri.TryCreate(url2, UriKind.Absolute, out Uri uri2)
                && Uri.Compare(uri1, uri2, UriComponents.SchemeAndServer, UriFormat.SafeUnescaped, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// 文字列からクラスインスタンスに値をセット
        /// </summary>
        public static void setClassInfoByString(BaseController obj, string name, string value)
        {
            if (Array.IndexOf(JsVariables, name) < 0)
            {
                return;
            }
            // Percent-encoding is undone first, so "a%20b" is stored as "a b"; a null value
            // becomes an empty string.
            value = Uri.UnescapeDataString(value ?? string.Empty);
            // A field of that name takes precedence; the property is tried only when no such field
            // exists, and a property without a setter is left unchanged.
            FieldInfo field = obj.GetType().GetField(name, MemberFlags);
            if (field != null)
            {
                field.SetValue(obj, ConvertTo(value, field.FieldType));
                return;
            }
            PropertyInfo property = obj.GetType().GetProperty(name, MemberFlags);
            if (property != null && property.CanWrite)
            {
                property.SetValue(obj, ConvertTo(value, property.PropertyType));
            }
        }

        /// <summary>
        /// 文字列からクラスインスタンスの値を取得
        /// </summary>
        public static object getClassInfoByString(BaseController obj, string name)
        {
            // Unlisted names, missing members and null values all come back as an empty string, so
            // the caller never sees null.
            if (Array.IndexOf(JsVariables, name) < 0)
            {
                return string.Empty;
            }
            object result = null;
            FieldInfo field = obj.GetType().GetField(name, MemberFlags);
            if (field != null)
            {
                result = field.GetValue(obj);
            }
            else
            {
                PropertyInfo property = obj.GetType().GetProperty(name, MemberFlags);
                if (property != null && property.CanRead)
                {
                    result = property.GetValue(obj);
                }
            }
            return result ?? string.Empty;
        }

        /// <summary>
        /// 文字列からクラスのメソッドを呼ぶ
        /// </summary>
        public static void setClassMethod(BaseController obj, string name, string[] args)
        {
            InvokeByString(obj, name, args);
        }

        /// <summary>
        /// 文字列からクラスのメソッドを呼び、戻り値を返す
        /// </summary>
        public static object getClassMethod(BaseController obj, string name, string[] args)
        {
            return InvokeByString(obj, name, args) ?? string.Empty;
        }

        // 引数の数が合うメソッドを呼ぶ（引数一つのメソッドには「,」で分けた文字列を戻して渡す）
        private static object InvokeByString(BaseController obj, string name, string[] args)
        {
            if (Array.IndexOf(JsMethods, name) < 0)
            {
                return null;
            }
            args = args ?? new string[0];
            // Methods are tried one by one and the first whose parameter count fits the adjusted
            // arguments is invoked; an unlisted name or no fitting method gives null.
            foreach (MethodInfo method in obj.GetType().GetMethods(MemberFlags))
            {
                if (!method.Name.Equals(name))
                {
                    continue;
                }
                ParameterInfo[] parameters = method.GetParameters();
                string[] values = args;
                // A single empty argument counts as none, so [""] can call a parameterless method.
                if (parameters.Length == 0 && args.Length == 1 && args[0].Length == 0)
                {
                    values = new string[0];
                }
                else if (parameters.Length == 1 && args.Length > 1)
                {
                    // A one-parameter method gets all arguments joined back together: ["a","b"]
                    // becomes "a,b".
                    values = new string[] { string.Join(",", args) };
                }
                if (parameters.Length != values.Length)
                {
                    continue;
                }
                object[] invokeArgs = new object[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    invokeArgs[i] = ConvertTo(values[i], parameters[i].ParameterType);
                }
                // Static methods are invoked without a target; conversion errors propagate
                // directly, and an exception from the method itself arrives wrapped in
                // TargetInvocationException.
                return method.Invoke(method.IsStatic ? null : obj, invokeArgs);
            }
            return null;
        }

        /// <summary>
        /// string and object take the text as is; enums parse by name ignoring case; other types
        /// use Convert.ChangeType with invariant culture, so "1.5" reads as 1.5 whatever the device
        /// locale, and bad text throws.
        /// </summary>
        private static object ConvertTo(string value, Type type)
        {
            if (type == typeof(string) || type == typeof(object))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value, true);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
