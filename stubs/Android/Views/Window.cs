// Stand-in for the Android platform (Mono.Android): Android.Views Window, IWindowManager, Display and their enums.
// The display has the host's size (AndroidHost.ScreenWidth x ScreenHeight) with a 48dp navigation bar.
using System;
using Android.App;
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
    public enum WindowFeatures { OptionsPanel = 0, NoTitle = 1, Progress = 2, ActionBar = 8 }

    [Flags]
    public enum WindowManagerFlags { AllowLockWhileScreenOn = 1, KeepScreenOn = 128, Fullscreen = 1024 }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5,
        AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48,
    }

    public class Window : Java.Lang.Object
    {
        public Window(Context context) { Context = context; }

        public Context Context { get; }
        public WindowManagerFlags Flags { get; private set; }
        public Color NavigationBarColor { get; private set; }
        public IWindowManager WindowManager { get; } = new WindowManagerImpl();

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void SetNavigationBarColor(Color color) => NavigationBarColor = color;

        class WindowManagerImpl : Java.Lang.Object, IWindowManager
        {
            public Display DefaultDisplay { get; } = new Display();
        }
    }

    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    public class Display : Java.Lang.Object
    {
        internal Display() { }

        public void GetRealSize(Point outSize)
        {
            outSize.X = AndroidHost.ScreenWidth;
            outSize.Y = AndroidHost.ScreenHeight;
        }

        // ナビゲーションバーを除いた大きさ
        public void GetSize(Point outSize)
        {
            outSize.X = AndroidHost.ScreenWidth;
            // A fixed 48dp bar is subtracted, rounded to the nearest pixel (density 2.75 gives 132
            // px), unlike Android, where the height left out depends on the device's system bars.
            outSize.Y = AndroidHost.ScreenHeight - (int)(48 * AndroidHost.Density + 0.5f);
        }
    }
}
