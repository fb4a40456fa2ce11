// Stand-in for the Android platform (Mono.Android): Android.Locations. The position comes from the host
// (AndroidHost.SetLocation), listeners are called on the UI thread.
using Android.App;
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }

    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras);
    }

    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }

        public string Provider { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public float Bearing { get; set; }
        public float Speed { get; set; }
        public long Time { get; set; }
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        internal LocationManager() { }

        /// <summary>
        /// Both providers count as enabled here whatever the settings, while Android reports what
        /// the user has switched on.
        /// </summary>
        public bool IsProviderEnabled(string provider) => provider == GpsProvider || provider == NetworkProvider;

        public Location GetLastKnownLocation(string provider) => AndroidHost.Location;

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            // The provider, minTime and minDistance are ignored here, while Android filters and
            // throttles updates by them.
            lock (AndroidHost.locationListeners) AndroidHost.locationListeners.Add(listener);
        }
    }
}
