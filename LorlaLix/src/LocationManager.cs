/*
 * Collects device positions from the GPS and network providers into the shared
 * Common.ListLocation, keeping at most the newest 100 entries. StartLocationUpdates registers this
 * object as the listener, and Android then calls OnLocationChanged, which converts each fix to a
 * LocationEntity.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using CommonTool;

namespace LorlaLix
{
    /// <summary>
    /// 位置情報を取得して Common.ListLocation に追加する
    /// </summary>
    public class LocationManager : Java.Lang.Object, Android.Locations.ILocationListener
    {
        // 保持する位置情報の最大件数
        private const int MAX_LOCATION_COUNT = 100;

        private Android.Locations.LocationManager LocManager { get; set; }

        public LocationManager(BaseController controller)
        {
            LocManager = (Android.Locations.LocationManager)controller.GetSystemService(Context.LocationService);
        }

        // 位置情報の更新を開始する（GPSとネットワーク）
        public void StartLocationUpdates()
        {
            // Disabled providers are skipped, so with both turned off no updates are ever
            // requested.
            foreach (string provider in new string[] { Android.Locations.LocationManager.GpsProvider, Android.Locations.LocationManager.NetworkProvider })
            {
                if (!LocManager.IsProviderEnabled(provider))
                {
                    continue;
                }
                // Updates arrive at most every 5000 ms and only after moving at least 10 m.
                LocManager.RequestLocationUpdates(provider, 5000, 10, this);
                // The last known fix is used only to seed an empty list. Once the GPS provider
                // supplies one, the network provider's last fix is not added.
                if (Common.ListLocation == null || Common.ListLocation.Count == 0)
                {
                    Android.Locations.Location last = LocManager.GetLastKnownLocation(provider);
                    if (last != null)
                    {
                        OnLocationChanged(last);
                    }
                }
            }
        }

        public void OnLocationChanged(Android.Locations.Location location)
        {
            LocationEntity entity = new LocationEntity();
            entity.latitude = location.Latitude;
            entity.longitude = location.Longitude;
            entity.altitude = location.Altitude;
            entity.course = location.Bearing;
            entity.speed = location.Speed;
            // Location.Time is UTC milliseconds since the epoch; it is stored as device local
            // time.
            entity.datetime = DateTimeOffset.FromUnixTimeMilliseconds(location.Time).LocalDateTime.ToString("yyyy/MM/dd HH:mm:ss");

            // A new list is built and then assigned, so code holding the previous list never sees
            // it change. Adding the 101st entry drops the oldest one.
            List<LocationEntity> list = new List<LocationEntity>(Common.ListLocation ?? new List<LocationEntity>());
            list.Add(entity);
            if (list.Count > MAX_LOCATION_COUNT)
            {
                list.RemoveAt(0);
            }
            Common.ListLocation = list;
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Android.Locations.Availability status, Bundle extras)
        {
        }
    }
}
