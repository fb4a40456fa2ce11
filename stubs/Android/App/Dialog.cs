// Stand-in for the Android platform (Mono.Android): Android.App.Dialog and AlertDialog (+Builder).
// A shown dialog is in AndroidHost.OpenDialogs; its HostContentView holds title, message, view, items and buttons
// as plain views, so the host can show them and press them (PerformClick) as a user would.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        View content;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public bool IsShowing { get; private set; }

        /// <summary>Host: the view tree of the dialog while shown.</summary>
        public View HostContentView => content;

        // AlertDialog はここで画面を組み立てる
        protected virtual View CreateHostView() => content;

        public virtual void Show()
        {
            if (IsShowing) return;
            content = CreateHostView();
            IsShowing = true;
            lock (AndroidHost.dialogs) AndroidHost.dialogs.Add(this);
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            lock (AndroidHost.dialogs) AndroidHost.dialogs.Remove(this);
        }

        /// <summary>
        /// Cancel only dismisses here. Android also calls the dialog's cancel listener.
        /// </summary>
        public void Cancel() => Dismiss();
    }

    public class AlertDialog : Dialog
    {
        string title, message;
        View view;
        string[] items;
        EventHandler<DialogClickEventArgs> itemsHandler;
        readonly SortedDictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons =
            new SortedDictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();
        readonly Dictionary<int, Button> shownButtons = new Dictionary<int, Button>();

        protected AlertDialog(Context context) : base(context) { }

        public void SetTitle(string title) => this.title = title;
        public void SetMessage(string message) => this.message = message;
        public void SetView(View view) => this.view = view;

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) =>
            buttons[whichButton] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Positive, text, handler);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Negative, text, handler);

        /// <summary>The button shown for DialogButtonType (null before Show, as on a device).</summary>
        public Button GetButton(int whichButton) => shownButtons.TryGetValue(whichButton, out var b) ? b : null;

        protected override View CreateHostView()
        {
            var ctx = Context;
            var root = new LinearLayout(ctx) { Orientation = Orientation.Vertical };
            if (title != null) root.AddView(new TextView(ctx) { Text = title });
            if (message != null) root.AddView(new TextView(ctx) { Text = message });
            if (view != null) { (view.Parent as ViewGroup)?.RemoveView(view); root.AddView(view); }
            if (items != null)
                for (int i = 0; i < items.Length; i++)
                {
                    int which = i;
                    var row = new TextView(ctx) { Text = items[i], Clickable = true };
                    row.Click += (s, e) => { itemsHandler?.Invoke(this, new DialogClickEventArgs(which)); Dismiss(); };
                    root.AddView(row);
                }
            shownButtons.Clear();
            // 左から Neutral, Negative, Positive (画面の並び)
            foreach (var kv in buttons)
            {
                int which = kv.Key;
                var handler = kv.Value.Value;
                var b = new Button(ctx) { Text = kv.Value.Key };
                b.Click += (s, e) => { handler?.Invoke(this, new DialogClickEventArgs(which)); Dismiss(); };
                shownButtons[which] = b;
                root.AddView(b);
            }
            return root;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            string title;
            string[] items;
            EventHandler<DialogClickEventArgs> itemsHandler;

            public Builder(Context context) { this.context = context; }

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { this.items = items; itemsHandler = handler; return this; }

            /// <summary>
            /// Create copies only the title and the items. Android's Builder also carries a
            /// message, buttons and a view.
            /// </summary>
            public AlertDialog Create() => new AlertDialog(context) { title = title, items = items, itemsHandler = itemsHandler };
        }
    }
}

namespace Android.Content
{
    public enum DialogButtonType { Neutral = -3, Negative = -2, Positive = -1 }
}
