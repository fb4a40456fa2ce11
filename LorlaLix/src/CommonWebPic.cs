using Android.Content;
using Android.Graphics;

using Camera = Android.Hardware.Camera;

namespace LorlaLix
{
    public class CommonWebPic
    {
        public CommonWebPic()
        {
        }
    }
}
