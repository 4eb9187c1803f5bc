using System;
using System.IO;
using System.Linq;
using Xunit;
using Zenriria.DAL;

namespace Zenriria.Tests
{
    /// <summary>
    /// The v1 Android app, started at its launcher on the device stand-in against the server stand-in.
    /// </summary>
    public class AndroidAppTests : IClassFixture<ServerFixture>
    {
        public AndroidAppTests(ServerFixture server)
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "001_Zenriria", "Resources")))
                folder = folder.Parent;
            Android.Content.Res.Resources.Directory = Path.Combine(folder.FullName, "001_Zenriria", "Resources");
        }

        // the commands typed on the device, and what it printed
        private static string Run(string commands)
        {
            var output = new StringWriter();
            Android.StandIn.Device.Run(typeof(NewLoginActivity).Assembly, new StringReader(commands), output);
            return output.ToString();
        }

        [Fact]
        public void NewUserSeesLoginIntroAndStartedActivityIsScreenHit()
        {
            new DeviceDAL().Clear();

            var screen = Run("wait\nintent wcl://sociallogin/not-a-login-key\nwait\n");

            var intro = screen.Substring(0, screen.IndexOf("> wait"));
            Assert.Contains("== NewLoginActivity", intro);
            Assert.Contains("LoginFragment", intro);
            Assert.Contains("LoginPageElementView_Title_Textview TextView \"Schedule a tournament\"", intro);
            Assert.Contains("login_googletext TextView \"Log in with Google\"", intro);
            Assert.Contains("login_emailfragment_framelayout FrameLayout (off screen)", intro);
            Assert.Contains(GoogleAnalytics.HitLog.All, hit => hit["&t"] == "appview" && hit["&cd"] == typeof(LoginActivity).FullName);
            Assert.StartsWith("> wait\n== NewLoginActivity", screen.Substring(screen.LastIndexOf("> wait")).Replace("\r", ""));
        }
    }
}
