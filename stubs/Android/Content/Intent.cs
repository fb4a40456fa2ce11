// Stand-in for the Android platform (Mono.Android): Android.Content.Intent (action, data, type, extras, target class).
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        public Intent() { }
        public Intent(string action) { Action = action; }
        /// <summary>
        /// packageContext is ignored. The target is kept as a .NET Type, where Android stores a
        /// ComponentName built from the package and the class name.
        /// </summary>
        public Intent(Context packageContext, Type type) { Component = type; }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras { get; private set; }

        // 起動するアクティビティのクラス (明示的インテント)
        internal Type Component { get; set; }

        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        internal Intent PutObject(string name, object value) { (Extras ?? (Extras = new Bundle())).PutObject(name, value); return this; }
        public Intent PutExtra(string name, string value) => PutObject(name, value);
        public Intent PutExtra(string name, bool value) => PutObject(name, value);

        public bool HasExtra(string name) => Extras != null && Extras.ContainsKey(name);
        public string GetStringExtra(string name) => Extras?.GetString(name);
        public IList<string> GetStringArrayListExtra(string name) => Extras?.GetStringArrayList(name);
        public Java.IO.ISerializable GetSerializableExtra(string name) => Extras?.Get(name) as Java.IO.ISerializable;
        public Intent PutStringArrayListExtra(string name, IList<string> value) => PutObject(name, value);

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutObject(ExtraIntent, target);

        /// <summary>
        /// Prints every field, empty ones included. Android leaves out the fields that are not set.
        /// </summary>
        public override string ToString() => "Intent { act=" + Action + " dat=" + Data + " typ=" + Type + " cmp=" + Component?.Name + " }";
    }

    [Flags]
    public enum ActivityFlags { ClearTask = 0x8000, ClearTop = 0x4000000, NewTask = 0x10000000 }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}
