// Stand-in for the Android platform (Mono.Android): Android.Hardware (Camera is only named by an alias).
namespace Android.Hardware
{
    public class Camera : Java.Lang.Object { Camera() { } }
}
