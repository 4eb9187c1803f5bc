/*
 * Starts the app from its launcher through DeviceScript.Run and checks the printed screens. With
 * no stored device, the app opens on the login intro at its first page and logs a screen-view hit
 * for the login activity. An intent with a key it does not know leaves it on that screen. A
 * horizontal drag on the intro pager moves it one page each way.
 */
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
            // Runs for each test instance, so the app's resource folder is set before any script
            // runs.
            DeviceScript.UseAppResources();
        }

        [Fact]
        public void NewUserSeesLoginIntroAndStartedActivityIsScreenHit()
        {
            // Clearing the device table removes any stored token, so the app starts as a user who
            // has not logged in.
            new DeviceDAL().Clear();

            var screen = Run("wait\nintent wcl://sociallogin/not-a-login-key\nwait\n");

            // Everything printed before the first echoed "> wait" is the screen the app showed at
            // start, before any command.
            var intro = screen.Substring(0, screen.IndexOf("> wait"));
            Assert.Contains("== NewLoginActivity", intro);
            Assert.Contains("LoginFragment", intro);
            Assert.Contains("LoginPageElementView_Title_Textview TextView \"Schedule a tournament\"", intro);
            Assert.Contains("login_googletext TextView \"Log in with Google\"", intro);
            Assert.Contains("login_emailfragment_framelayout FrameLayout (off screen)", intro);
            Assert.Contains(GoogleAnalytics.HitLog.All, hit => hit["&t"] == "appview" && hit["&cd"] == typeof(LoginActivity).FullName);
            // The last wait must still show the login activity, so the unknown key in the intent
            // does not move the app elsewhere.
            Assert.StartsWith("> wait\n== NewLoginActivity", screen.Substring(screen.LastIndexOf("> wait")).Replace("\r", ""));
        }

        [Fact]
        public void IntroPagesTurnWithASwipe()
        {
            new DeviceDAL().Clear();

            var screen = Run("wait\ndrag ViewPager 600 150 40 150\ndrag ViewPager 40 150 600 150\n");

            // After picks the screen echoed after the first use of the command; a right-to-left
            // drag shows the second page with its bullet selected, and the reverse drag brings the
            // first bullet back.
            var next = After(screen, "drag ViewPager 600 150 40 150");
            Assert.Contains("LoginPageElementView_Title_Textview TextView \"1. Create a poll\"", next);
            Assert.Contains("Login_Bullet2 ImageButton (selected)", next);
            Assert.Contains("Login_Bullet1 ImageButton (selected)", After(screen, "drag ViewPager 40 150 600 150"));
        }
    }
}
