using System.Linq;
using Xunit;
using Zenriria.DAL;
using static Zenriria.Tests.DeviceScript;

namespace Zenriria.Tests
{
    /// <summary>
    /// The v1 Android app, started at its launcher on the device stand-in against the server stand-in.
    /// </summary>
    public class AndroidAppTests : IClassFixture<ServerFixture>
    {
        public AndroidAppTests(ServerFixture server)
        {
            DeviceScript.UseAppResources();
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
