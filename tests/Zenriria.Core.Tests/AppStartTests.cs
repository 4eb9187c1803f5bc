/*
 * Checks that the app opens only the Home screen when no login is stored. StartApp points
 * ZENRIRIA_PREFERENCES at a new temp folder and can store a user identifier there first. It then
 * starts the console Host, asserts that exactly one screen was pushed, and returns that screen.
 * The variable is cleared and the folder deleted even when an assertion fails.
 */
using System;
using System.IO;
using CoreHost;
using MvvmCross.ViewModels;
using Shared.Core.Interface;
using Xunit;
using Zenriria.Core.Services.LocalSettings;
using Zenriria.Core.ViewModels.Home;

namespace Zenriria.Core.Tests
{
    public class AppStartTests
    {
        // starts the core through App on the console host, with its own empty preferences
        private static IMvxViewModel StartApp(string storedIdentifier)
        {
            var preferences = Path.Combine(Path.GetTempPath(), "zenriria-core-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("ZENRIRIA_PREFERENCES", preferences);
            try
            {
                // null leaves the preferences empty, as on a first install.
                if (storedIdentifier != null)
                    new LocalSettingsService().SetString(LocalSettingsKeys.UserIdentifier, storedIdentifier);
                var host = new Host();
                host.Start();
                Assert.Single(host.Navigation.Stack);
                return host.Current;
            }
            finally
            {
                Environment.SetEnvironmentVariable("ZENRIRIA_PREFERENCES", null);
                if (Directory.Exists(preferences))
                    Directory.Delete(preferences, true);
            }
        }

        [Fact]
        public void StartedWithNoStoredLoginLandsOnHome()
        {
            var home = Assert.IsType<HomeViewModel>(StartApp(null));
            Assert.NotNull(home.SignUpCommand);
        }
    }
}
