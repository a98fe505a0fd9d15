// Stand-in for the phone's device APIs (Xamarin.Essentials): only the members SmartLMS calls,
// doing the real work on this machine. Settings (environment variables):
//   SMARTLMS_DEVICE_DIR  folder for Preferences and SecureStorage (default: ~/.smartlms-device)
//   SMARTLMS_NETWORK     "none" forces no network; otherwise the machine's own state
//   SMARTLMS_GPS         the phone's position "lat,lng"; unset means no fix
//   SMARTLMS_PLACES      places file for reverse geocoding (default: places.csv beside this assembly)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Imitates the Xamarin.Essentials members SmartLMS uses, backed by this machine. Preferences
    /// and SecureStorage both go through DeviceStore, which rereads and rewrites the whole JSON
    /// file of its store under one lock on every call. Connectivity, Geolocation and Geocoding
    /// answer from environment variables, the machine's network interfaces and a CSV places file.
    /// </summary>
    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public enum DistanceUnits { Kilometers }

    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }

    public class FeatureNotSupportedException : NotSupportedException { public FeatureNotSupportedException(string message = null) : base(message) { } }
    public class FeatureNotEnabledException : InvalidOperationException { public FeatureNotEnabledException(string message = null) : base(message) { } }
    public class PermissionException : UnauthorizedAccessException { public PermissionException(string message = null) : base(message) { } }

    public static class Connectivity
    {
        /// <summary>
        /// Any interface that is up, loopback included, gives Internet and anything else gives
        /// None. This stub never reports Local or ConstrainedInternet, which Essentials
        /// distinguishes.
        /// </summary>
        public static NetworkAccess NetworkAccess
        {
            get
            {
                if (string.Equals(Environment.GetEnvironmentVariable("SMARTLMS_NETWORK"), "none", StringComparison.OrdinalIgnoreCase))
                    return NetworkAccess.None;
                // Loopback counts: the LMS server of this machine is reached through it.
                return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up)
                    ? NetworkAccess.Internet : NetworkAccess.None;
            }
        }
    }

    /// <summary>A key/value file store in the device folder, one JSON file per store.</summary>
    internal static class DeviceStore
    {
        static readonly object gate = new object();

        static string PathOf(string store)
        {
            string dir = Environment.GetEnvironmentVariable("SMARTLMS_DEVICE_DIR");
            if (string.IsNullOrEmpty(dir))
                dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".smartlms-device");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, store + ".json");
        }

        public static Dictionary<string, string> Read(string store)
        {
            lock (gate)
            {
                string path = PathOf(store);
                return File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                    : new Dictionary<string, string>();
            }
        }

        public static void Change(string store, Action<Dictionary<string, string>> change)
        {
            lock (gate)
            {
                var values = Read(store);
                change(values);
                File.WriteAllText(PathOf(store), JsonConvert.SerializeObject(values));
            }
        }
    }

    public static class Preferences
    {
        const string Store = "preferences";

        public static bool ContainsKey(string key) => DeviceStore.Read(Store).ContainsKey(key);
        public static void Remove(string key) => DeviceStore.Change(Store, v => v.Remove(key));
        public static void Clear() => DeviceStore.Change(Store, v => v.Clear());

        public static string Get(string key, string defaultValue) => DeviceStore.Read(Store).TryGetValue(key, out var s) ? s : defaultValue;
        public static bool Get(string key, bool defaultValue) => DeviceStore.Read(Store).TryGetValue(key, out var s) ? bool.Parse(s) : defaultValue;
        public static int Get(string key, int defaultValue) => DeviceStore.Read(Store).TryGetValue(key, out var s) ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;

        public static void Set(string key, string value) => DeviceStore.Change(Store, v => { if (value == null) v.Remove(key); else v[key] = value; });
        public static void Set(string key, bool value) => DeviceStore.Change(Store, v => v[key] = value.ToString());
        public static void Set(string key, int value) => DeviceStore.Change(Store, v => v[key] = value.ToString(CultureInfo.InvariantCulture));
    }

    public static class SecureStorage
    {
        const string Store = "securestorage";

        public static Task<string> GetAsync(string key) => Task.FromResult(DeviceStore.Read(Store).TryGetValue(key, out var s) ? s : null);
        public static Task SetAsync(string key, string value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            DeviceStore.Change(Store, v => v[key] = value);
            return Task.CompletedTask;
        }
        public static bool Remove(string key)
        {
            bool removed = false;
            DeviceStore.Change(Store, v => removed = v.Remove(key));
            return removed;
        }
        public static void RemoveAll() => DeviceStore.Change(Store, v => v.Clear());
    }

    public class Location
    {
        public Location(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; Timestamp = DateTimeOffset.UtcNow; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTimeOffset Timestamp { get; set; }
        public double? Accuracy { get; set; }

        /// <summary>Great-circle distance in kilometres.</summary>
        public static double CalculateDistance(Location a, Location b, DistanceUnits units)
        {
            // The units argument is ignored and the result is always in kilometres, whereas the
            // Essentials method also accepts Miles.
            double rad(double d) => d * Math.PI / 180;
            double dLat = rad(b.Latitude - a.Latitude), dLng = rad(b.Longitude - a.Longitude);
            double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(rad(a.Latitude)) * Math.Cos(rad(b.Latitude)) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return 6371.0 * 2 * Math.Atan2(Math.Sqrt(h), Math.Sqrt(1 - h));
        }
    }

    public class GeolocationRequest
    {
        public GeolocationRequest() { }
        public GeolocationRequest(GeolocationAccuracy accuracy) { DesiredAccuracy = accuracy; }
        public GeolocationAccuracy DesiredAccuracy { get; set; }
        public TimeSpan Timeout { get; set; }
    }

    public static class Geolocation
    {
        /// <summary>
        /// Returns a fresh reading rather than a cached last fix as in Essentials, so it behaves
        /// exactly like GetLocationAsync.
        /// </summary>
        public static Task<Location> GetLastKnownLocationAsync() => GetLocationAsync();
        public static Task<Location> GetLocationAsync() => GetLocationAsync(new GeolocationRequest());
        public static Task<Location> GetLocationAsync(GeolocationRequest request) => GetLocationAsync(request, CancellationToken.None);
        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            // The requested accuracy, timeout and cancellation token are all ignored, and every
            // fix reports a fixed 10 m accuracy. Essentials honours the token and reports the
            // fix's measured accuracy.
            string gps = Environment.GetEnvironmentVariable("SMARTLMS_GPS");
            if (string.IsNullOrWhiteSpace(gps))
                return Task.FromResult<Location>(null);
            string[] parts = gps.Split(',');
            return Task.FromResult(new Location(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture)) { Accuracy = 10 });
        }
    }

    public class Placemark
    {
        public Location Location { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string FeatureName { get; set; }
        public string PostalCode { get; set; }
        public string SubLocality { get; set; }
        public string Thoroughfare { get; set; }
        public string SubThoroughfare { get; set; }
        public string Locality { get; set; }
        public string AdminArea { get; set; }
        public string SubAdminArea { get; set; }
    }

    public static class Geocoding
    {
        /// <summary>Places within 5 km of the position, nearest first, from the places file.</summary>
        public static Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude)
        {
            string file = Environment.GetEnvironmentVariable("SMARTLMS_PLACES");
            if (string.IsNullOrEmpty(file))
                file = Path.Combine(Path.GetDirectoryName(typeof(Geocoding).Assembly.Location), "places.csv");
            var here = new Location(latitude, longitude);
            var places = File.ReadAllLines(file).Skip(1).Where(l => l.Trim().Length > 0).Select(l =>
            {
                // latitude,longitude,feature,thoroughfare,sublocality,locality,postalcode,subadminarea,adminarea,countrycode,countryname
                string[] f = l.Split(',');
                return new Placemark
                {
                    Location = new Location(double.Parse(f[0], CultureInfo.InvariantCulture), double.Parse(f[1], CultureInfo.InvariantCulture)),
                    FeatureName = f[2], Thoroughfare = f[3], SubLocality = f[4], Locality = f[5], PostalCode = f[6],
                    SubAdminArea = f[7], AdminArea = f[8], CountryCode = f[9], CountryName = f[10]
                };
            });
            IEnumerable<Placemark> near = places.Select(p => (p, km: Location.CalculateDistance(here, p.Location, DistanceUnits.Kilometers)))
                .Where(x => x.km <= 5).OrderBy(x => x.km).Select(x => x.p).ToList();
            return Task.FromResult(near);
        }
    }
}
