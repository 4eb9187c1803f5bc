// Stand-in for Xamarin.Essentials (not served here): the device facts come from settings (environment
// variables), preferences are kept in one JSON file per shared name, geolocation and geocoding answer from
// the ZENRIRIA_LOCATION setting ("lat,lng[,countrycode]").
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;
        private DevicePlatform(string name) { _name = name; }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => string.Equals(_name, other._name, StringComparison.OrdinalIgnoreCase);
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => (_name ?? "").ToLowerInvariant().GetHashCode();
        public override string ToString() => _name;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);

        internal static DevicePlatform Create(string name) => new DevicePlatform(name);
    }

    public static class DeviceInfo
    {
        /// <summary>ZENRIRIA_PLATFORM (Android or iOS), Android when unset.</summary>
        public static DevicePlatform Platform =>
            DevicePlatform.Create(Environment.GetEnvironmentVariable("ZENRIRIA_PLATFORM") ?? "Android");
    }

    public static class AppInfo
    {
        public static string Name => Environment.GetEnvironmentVariable("ZENRIRIA_APP_NAME") ?? "Zenriria";
    }

    public static class VersionTracking
    {
        public static string CurrentVersion => Environment.GetEnvironmentVariable("ZENRIRIA_APP_VERSION") ?? "1.0";
        public static string CurrentBuild => Environment.GetEnvironmentVariable("ZENRIRIA_APP_BUILD") ?? "1";
    }

    public static class MainThread
    {
        // the hosts run the core on one thread: the action runs at once
        public static void BeginInvokeOnMainThread(Action action) => action();
    }

    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Disabled,
        Granted,
        Restricted,
    }

    public static class Preferences
    {
        private static readonly object Lock = new object();

        /// <summary>ZENRIRIA_PREFERENCES: the folder of the preference files.</summary>
        private static string Folder => Environment.GetEnvironmentVariable("ZENRIRIA_PREFERENCES")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zenriria", "preferences");

        private static string FileOf(string sharedName) => Path.Combine(Folder, (sharedName ?? "default") + ".json");

        private static Dictionary<string, string> Load(string sharedName)
        {
            var file = FileOf(sharedName);
            return File.Exists(file)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                : new Dictionary<string, string>();
        }

        private static void Store(string sharedName, Dictionary<string, string> values)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FileOf(sharedName), JsonSerializer.Serialize(values));
        }

        public static string Get(string key, string defaultValue, string sharedName = null)
        {
            lock (Lock)
                return Load(sharedName).TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void Set(string key, string value, string sharedName = null)
        {
            lock (Lock)
            {
                var values = Load(sharedName);
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
                Store(sharedName, values);
            }
        }

        public static void Remove(string key, string sharedName = null) => Set(key, null, sharedName);
    }

    public static class ColorConverters
    {
        public static Color FromHex(string hex)
        {
            hex = hex.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            var argb = uint.Parse(hex, NumberStyles.HexNumber);
            return hex.Length == 8 ? Color.FromArgb((int)argb) : Color.FromArgb(255, Color.FromArgb((int)argb));
        }
    }

    public static class ColorExtensions
    {
        public static Color WithAlpha(this Color color, int alpha) => Color.FromArgb(alpha, color);
    }

    public enum GeolocationAccuracy
    {
        Default,
        Lowest,
        Low,
        Medium,
        High,
        Best,
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; }
        public TimeSpan Timeout { get; }
    }

    public class Location
    {
        /// <summary>
        /// Only the coordinates are kept, while the Xamarin.Essentials location also carries
        /// altitude, accuracy and a timestamp.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class Placemark
    {
        public Location Location { get; set; }
        public string CountryCode { get; set; }
    }

    public static class Geolocation
    {
        internal static string[] Setting => Environment.GetEnvironmentVariable("ZENRIRIA_LOCATION")?.Split(',');

        /// <summary>The ZENRIRIA_LOCATION setting, or null when the device has no position.</summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request) => GetLastKnownLocationAsync();

        /// <summary>
        /// Both this method and GetLocationAsync read the setting anew on every call, and
        /// GetLocationAsync ignores its request's accuracy and timeout; neither asks for permission
        /// or queries the device as Xamarin.Essentials does, and a first or second part that is not
        /// an invariant-culture number throws FormatException.
        /// </summary>
        public static Task<Location> GetLastKnownLocationAsync()
        {
            var setting = Setting;
            if (setting == null || setting.Length < 2)
                return Task.FromResult<Location>(null);
            return Task.FromResult(new Location
            {
                Latitude = double.Parse(setting[0], CultureInfo.InvariantCulture),
                Longitude = double.Parse(setting[1], CultureInfo.InvariantCulture),
            });
        }
    }

    public static class Geocoding
    {
        public static Task<IEnumerable<Placemark>> GetPlacemarksAsync(Location location)
        {
            if (location == null)
                throw new ArgumentNullException(nameof(location));
            var setting = Geolocation.Setting;
            // The country code is the trimmed third part of the setting, or null when there is
            // none; Xamarin.Essentials reverse-geocodes the position and fills the address fields,
            // but this single placemark carries only the given location and that code.
            var countryCode = setting != null && setting.Length > 2 ? setting[2].Trim() : null;
            return Task.FromResult<IEnumerable<Placemark>>(new[] { new Placemark { Location = location, CountryCode = countryCode } });
        }
    }
}
