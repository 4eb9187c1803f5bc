// Stand-ins for Plugin.Multilingual, Plugin.LatestVersion and Microsoft.AppCenter.Crashes (not served here).
// The latest version is ZENRIRIA_LATEST_VERSION when set, else the running version; the store is "opened"
// by printing; tracked errors are written to standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Plugin.Multilingual
{
    public interface IMultilingual
    {
        CultureInfo CurrentCultureInfo { get; set; }
    }

    public class Multilingual : IMultilingual
    {
        private CultureInfo _current;

        public CultureInfo CurrentCultureInfo
        {
            get => _current ?? CultureInfo.CurrentUICulture;
            set
            {
                _current = value;
                CultureInfo.CurrentUICulture = value;
            }
        }
    }

    public static class CrossMultilingual
    {
        public static IMultilingual Current { get; } = new Multilingual();
    }
}

namespace Plugin.LatestVersion
{
    public interface ILatestVersion
    {
        Task<bool> IsUsingLatestVersion();
        Task OpenAppInStore();
    }

    public class LatestVersion : ILatestVersion
    {
        private static string Latest => Environment.GetEnvironmentVariable("ZENRIRIA_LATEST_VERSION") ?? VersionTracking.CurrentVersion;

        public Task<bool> IsUsingLatestVersion() =>
            Task.FromResult(Version.TryParse(Latest, out var latest) && Version.TryParse(VersionTracking.CurrentVersion, out var current)
                ? current >= latest
                : Latest == VersionTracking.CurrentVersion);

        public Task OpenAppInStore()
        {
            Console.WriteLine("[store] open the store page of {0} (latest version {1})", AppInfo.Name, Latest);
            return Task.CompletedTask;
        }
    }

    public static class CrossLatestVersion
    {
        public static ILatestVersion Current { get; } = new LatestVersion();
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        /// <summary>
        /// The properties are ignored and only the exception's type name and message are printed,
        /// while App Center attaches the properties to the error report it sends.
        /// </summary>
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            Console.Error.WriteLine("[crashes] {0}: {1}", exception.GetType().Name, exception.Message);
        }
    }
}
