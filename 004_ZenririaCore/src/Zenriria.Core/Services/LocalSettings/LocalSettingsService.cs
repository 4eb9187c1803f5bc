// The core's local settings (missing from the first commit): the ILocalSettingsService keys kept in Preferences.
using Shared.Core.Interface;
using Xamarin.Essentials;

namespace Zenriria.Core.Services.LocalSettings
{
    public class LocalSettingsService : ILocalSettingsService
    {
        private const string SharedName = "LocalSettings";

        public string GetString(LocalSettingsKeys key) => Preferences.Get(key.ToString(), null, SharedName);

        public void SetString(LocalSettingsKeys key, string value) => Preferences.Set(key.ToString(), value, SharedName);
    }
}
