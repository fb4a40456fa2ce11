// Stand-in for the Android platform (Mono.Android): Android.Views.View. Plain: no measuring, layout or drawing;
// what the app sets is kept and read back. Input comes through the real members (PerformClick, DispatchTouchEvent,
// DispatchKeyEvent), which raise the app's events as on a device.
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum SoundEffects { Click = 0 }

    public interface IViewParent : Android.Runtime.IJavaObject { }

    public class View : Java.Lang.Object
    {
        Drawable background;
        float translationX, translationY;
        bool pressed;
        EventHandler click;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public Resources Resources => Context.Resources;
        public int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent { get; internal set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool IsFocused { get; private set; }
        public float Alpha { get; set; } = 1;
        public float Rotation { get; set; }
        public float Elevation { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int ScrollX { get; private set; }
        public int ScrollY { get; private set; }
        public Animation Animation { get; private set; }
        /// <summary>
        /// Always null here; on a device this is the token of the window the view is attached to.
        /// </summary>
        public Android.OS.IBinder WindowToken => null;

        // X = Left + TranslationX (setX は translation を変える)
        public float GetX() => Left + translationX;
        public float GetY() => Top + translationY;
        public void SetX(float x) => translationX = x - Left;
        public void SetY(float y) => translationY = y - Top;

        // ---------------- background ----------------
        public Drawable Background { get => background; set { if (value != background) HostBackgroundResource = 0; background = value; } }
        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundDrawable(Drawable d) => Background = d;

        /// <summary>Not in the real API: the resource id last set with SetBackgroundResource (0 when none), for the host.</summary>
        public int HostBackgroundResource { get; private set; }

        // 0 は背景を消す。ファイルのない id は端末と同じく Resources.NotFoundException
        public void SetBackgroundResource(int resid)
        {
            Background = resid == 0 ? null : ResourceDrawable(resid) ?? throw new Resources.NotFoundException("Resource ID #0x" + resid.ToString("x"));
            HostBackgroundResource = resid;
        }

        // 画像は読むときに復号する
        internal static Drawable ResourceDrawable(int resid)
        {
            var file = BitmapFactory.ResourceFile(resid);
            return file == null ? null : new BitmapDrawable(file);
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
        }

        public void SetPaddingRelative(int start, int top, int end, int bottom) => SetPadding(start, top, end, bottom);

        // ---------------- tree ----------------
        public View FindViewById(int id) => id == -1 ? null : FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        internal virtual View FindViewTraversal(int id) => id == Id ? this : null;

        // ---------------- drawing (nothing is drawn) ----------------
        public void Invalidate() { }
        public void PlaySoundEffect(SoundEffects soundConstant) { }
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        // ---------------- the UI thread ----------------
        public bool Post(Action action) { AndroidHost.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { AndroidHost.Post(action, delayMillis); return true; }

        // ---------------- focus ----------------
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        /// <summary>
        /// One focused view is shared by the whole process, where Android keeps one per window.
        /// </summary>
        static View focused;

        // フォーカスは一つだけ: 前のビューは失う
        public bool RequestFocus()
        {
            if (IsFocused) return true;
            // Only the view's own flags are checked. Android also refuses focus in touch mode
            // unless FocusableInTouchMode is set, and when an ancestor is hidden or blocks its
            // descendants from taking focus.
            if (!Focusable || !Enabled || Visibility != ViewStates.Visible) return false;
            focused?.ClearFocus();
            focused = this;
            IsFocused = true;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        public void ClearFocus()
        {
            if (!IsFocused) return;
            IsFocused = false;
            if (focused == this) focused = null;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
        }

        // ---------------- animation (nothing moves: it ends on the next turn of the UI thread) ----------------
        public void StartAnimation(Animation animation)
        {
            Animation = animation;
            animation.Run();
        }

        public void ClearAnimation() => Animation = null;

        // ---------------- scrolling ----------------
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;

        public virtual void ScrollTo(int x, int y)
        {
            int ox = ScrollX, oy = ScrollY;
            if (x == ox && y == oy) return;
            ScrollX = x; ScrollY = y;
            ScrollChange?.Invoke(this, new ScrollChangeEventArgs(x, y, ox, oy));
        }

        // ---------------- click ----------------
        public event EventHandler Click
        {
            add { click += value; Clickable = true; }
            remove { click -= value; }
        }

        /// <summary>Raises Click. As the host's tap, a disabled view does not click (the real performClick does not check Enabled).</summary>
        public virtual bool PerformClick()
        {
            if (!Enabled || click == null) return false;
            click(this, EventArgs.Empty);
            return true;
        }

        // ---------------- touch ----------------
        public event EventHandler<TouchEventArgs> Touch;

        // Touch の処理が済まなければ OnTouchEvent (端末と同じ)
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Enabled && Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled) return true;
            }
            return OnTouchEvent(e);
        }

        // 押せるビューは Down から Up でクリック
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            bool clickable = Clickable;
            if (!Enabled) return clickable;
            if (!clickable) return false;
            switch (e.Action & MotionEventActions.Mask)
            {
                case MotionEventActions.Down: pressed = true; break;
                case MotionEventActions.Cancel: pressed = false; break;
                // Move is ignored, so a press that slides off the view still clicks on Up. Android
                // drops the press once the touch leaves the view, and it posts the click to the UI
                // thread rather than running it at once.
                case MotionEventActions.Up:
                    // 最初のタップがフォーカスを取るときはクリックしない (端末と同じ)
                    if (pressed && !(FocusableInTouchMode && !IsFocused && RequestFocus())) PerformClick();
                    pressed = false;
                    break;
            }
            return true;
        }

        // ---------------- keys ----------------
        public event EventHandler<KeyEventArgs> KeyPress;

        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (Enabled && KeyPress != null)
            {
                var args = new KeyEventArgs(true, e.KeyCode, e);
                KeyPress(this, args);
                if (args.Handled) return true;
            }
            // Returns false without calling OnKeyDown or OnKeyUp, so Enter or the centre key never
            // clicks the view as it would on a device.
            return false;
        }

        // ---------------- event args (Xamarin.Android) ----------------
        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }

        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(int scrollX, int scrollY, int oldScrollX, int oldScrollY)
            { ScrollX = scrollX; ScrollY = scrollY; OldScrollX = oldScrollX; OldScrollY = oldScrollY; }
            public int ScrollX { get; }
            public int ScrollY { get; }
            public int OldScrollX { get; }
            public int OldScrollY { get; }
        }
    }
}
