using System.Runtime.Serialization.Json;
using Android.Content.PM;
using Android.Graphics;
using FileSystem;
namespace LorlaLix
{
    public class DeviceService
    {

        public DeviceService()
        {
        }
    }
}
