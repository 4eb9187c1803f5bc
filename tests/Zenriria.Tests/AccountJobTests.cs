using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using Zenriria.BL;
using Zenriria.Core.Constants;
using Zenriria.DAL;
using Zenriria.Model;
using Zenriria.Server;
using static Zenriria.Tests.DeviceScript;

namespace Zenriria.Tests
{
    /// <summary>
    /// Signing up and logging in, the Settings tab (account, log out, information, address book),
    /// push notifications, Drarofen and analytics; each job typed on the device stand-in from the app's launcher.
    /// </summary>
    public class AccountJobTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Shared across the class through IClassFixture, so accounts and devices from other tests
        /// remain on the server.
        /// </summary>
        private readonly ServerFixture server;

        public AccountJobTests(ServerFixture server)
        {
            this.server = server;
            // Runs before every test, since xUnit builds the class anew for each test method.
            DeviceScript.UseAppResources();
        }

        private Action Confirm(string email)
        {
            // Returns an action instead of confirming at once, so it can be placed between Run
            // chunks and take effect at that point in the script. EnsureSuccessStatusCode throws
            // if the link does not answer with success. The password "secret" set here is the one
            // the login test types.
            return () => server.Browser.GetAsync(server.LastMail(email).Body + "?password=secret").Result.EnsureSuccessStatusCode();
        }

        // signs up on the device and opens the confirmation mail's link (setting the password): the device is logged in at its next start
        private string SignUp(string name, string email = null)
        {
            // Without an explicit address, one is made from the lower-cased name.
            email = email ?? ServerFixture.NewEmailAddress(name.ToLower());
            // Clearing the stored device makes the launcher show the login screen instead of an
            // account left by an earlier test.
            new DeviceDAL().Clear();
            Run("wait\ntap login_emailbutton\ntype email_login_first_edittext " + name + "\ntype email_login_second_edittext " + email + "\ntap email_login_signup_button\nwait");
            Confirm(email)();
            return email;
        }

        /// <summary>
        /// Tab 2 is the Settings tab, with waits around the switch so the list has loaded before
        /// rows are picked.
        /// </summary>
        private const string SettingsTab = "wait\ntab 2\nwait";

        // --- sign up, log in, auto-login, the tabs ---

        [Fact]
        public void SignUpShowsTheConfirmationAndContinuesOnceConfirmed()
        {
            new DeviceDAL().Clear();
            var email = ServerFixture.NewEmailAddress("ann");
            // The first tap has no name and brings up the name dialog. Continuing before
            // confirming shows the not-confirmed notice. The Confirm action runs between chunks,
            // after which the second continue reaches LoggedInActivity.
            var screen = Run("wait\ntap login_emailbutton\ntype email_login_second_edittext " + email + "\ntap email_login_signup_button",
                "dialog positive\ntype email_login_first_edittext Ann\ntap email_login_signup_button#1\nwait",
                "tap loginconfirmation_continue_button\nwait\ndialog positive", Confirm(email), "tap loginconfirmation_continue_button#1\nwait");

            Assert.Contains("dialog: Zenriria | Please enter your name", After(screen, "tap email_login_signup_button"));
            var confirmation = After(screen, "wait", 2);
            Assert.Contains("NewLoginConfirmationFragment", confirmation);
            Assert.Contains("loginconfirmation_emailaddress TextView \"" + email + "\"", confirmation);
            Assert.Contains("Your registration has not been confirmed yet", After(screen, "wait", 3));
            Assert.StartsWith("wait\n== LoggedInActivity", Last(screen));
        }

        [Fact]
        public void EmailPanelOpenedAgainAfterUsingAnotherAddressCloses()
        {
            new DeviceDAL().Clear();
            // After signing up, the edit button returns to the login screen to use another
            // address. The email panel reopened there must still close.
            var screen = Run("wait\ntap login_emailbutton\ntype email_login_first_edittext Ann\ntype email_login_second_edittext " + ServerFixture.NewEmailAddress("ann")
                + "\ntap email_login_signup_button\nwait\ntap loginconfirmation_edit_button\nwait\ntap login_emailbutton\ntap email_login_close_page_imageview");
            Assert.Contains("login_emailfragment_framelayout FrameLayout (off screen)", Last(screen));
        }

        [Fact]
        public void LogInWithEmailAndPassword()
        {
            var email = SignUp("Ann");
            new DeviceDAL().Clear(); // logged out: the stored device is gone

            // "have account" switches the panel to logging in. An empty address is refused as
            // required, "ann" as invalid, and the real address with "secret" logs in.
            var screen = Run("wait\ntap login_emailbutton\ntap email_login_have_account_button\nwait\ntap email_login_signup_button",
                "dialog positive\ntype email_login_first_edittext ann\ntap email_login_signup_button#1\ndialog positive",
                "type email_login_first_edittext " + email + "\ntype email_login_second_edittext secret\ntap email_login_signup_button#1\nwait");

            Assert.Contains("dialog: Zenriria | Email address required", After(screen, "tap email_login_signup_button"));
            Assert.Contains("dialog: Zenriria | Email address invalid", After(screen, "tap email_login_signup_button#1"));
            Assert.StartsWith("wait\n== LoggedInActivity", Last(screen));
            // The locally stored device now carries the logged-in address.
            Assert.Equal(email, new AccountBL().GetDevice().EmailAddress);
        }

        [Fact]
        public async Task LogInWithGoogleThroughTheSocialLoginLink()
        {
            new DeviceDAL().Clear();
            var email = ServerFixture.NewEmailAddress("sam");
            // The Google button only sends a view intent to the server's login page. The bad
            // sociallogin link that follows leaves the app on the login screen.
            var screen = Run("wait\ntap login_googlebutton\nintent wcl://sociallogin/not-a-login-key\nwait");
            Assert.Contains("intent sent: android.intent.action.VIEW " + server.Url + "/account/social/login/google/android", After(screen, "tap login_googlebutton"));
            Assert.StartsWith("wait\n== NewLoginActivity", Last(screen));

            // Called with a name and address, the server's page answers with a redirect whose
            // Location is the app link, fed back to the device as an intent.
            var page = await server.Browser.GetAsync(server.Url + "/account/social/login/google/android?name=Sam&email=" + email);
            Assert.Equal(HttpStatusCode.Redirect, page.StatusCode);
            screen = Run("wait\nintent " + page.Headers.Location + "\nwait");
            Assert.StartsWith("wait\n== LoggedInActivity", Last(screen));
            Assert.Equal(email, new AccountBL().GetDevice().EmailAddress);
        }

        [Fact]
        public void StartingAgainWithAnActivatedDeviceLogsIn()
        {
            SignUp("Ann");
            // A bare start is enough once SignUp has confirmed the device. No login fragment
            // appears on the way in.
            var screen = Run("wait");
            Assert.DoesNotContain("LoginFragment", screen);
            Assert.StartsWith("wait\n== LoggedInActivity", Last(screen));
        }

        [Fact]
        public void TabsShowTheirFragmentsAndTheTalmetiaBannerFollowsItsSetting()
        {
            SignUp("Ann");
            var screen = Run("wait\ntab 1\nwait\ntab 2\nwait\ntab 0\nwait");
            // Each tab shows its own fragment with an empty back stack.
            foreach (var (tab, fragment) in new[] { ("tab 1", "EventCalendar (Calendar)"), ("tab 2", "SettingsFragment (Settings)"), ("tab 0", "EventListFragment (Event)") })
            {
                Assert.Contains("fragments: " + fragment + ", back stack 0\n  LinearLayout\n    contentarea_layout_contentfragmentlayout FrameLayout", After(screen, tab));
            }
            // Without the override, no banner view is present on any tab.
            Assert.DoesNotContain("contentarea_layout_messagebannerview", screen);

            // The variable is set only around this one Run and reset in finally. With it, the
            // banner appears, and tapping it sends a store intent.
            System.Environment.SetEnvironmentVariable("TALMETIA_OVERRIDE", "1");
            try
            {
                screen = Run("wait\ntap contentarea_layout_messagebannerview");
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("TALMETIA_OVERRIDE", null);
            }
            Assert.Contains("contentarea_layout_messagebannerview TextView \"Zenriria is now Talmetia\"", After(screen, "wait"));
            Assert.Contains("intent sent: android.intent.action.VIEW https://play.google.com/store/apps/details?id=com.Syretia.Talmetia", Last(screen));
        }

        // --- the Settings tab ---

        [Fact]
        public void SettingsListTheAccountAndTheOtherRows()
        {
            var email = SignUp("Ann");
            var rows = Last(Run(SettingsTab));
            // The Settings list shows the account's name and address and the fixed rows.
            foreach (var row in new[] { "TextView \"Ann\"", "TextView \"" + email + "\"", "\"Log out\"", "\"Address book\"", "\"Information\"", "\"Support\"" })
            {
                Assert.Contains(row, rows);
            }
        }

        [Fact]
        public void AccountNameAndEmailAddressesAreEdited()
        {
            var email = SignUp("Ann");
            // Row 1 edits the name: an empty name is refused, then "Ann Smith" is saved. Row 4
            // handles addresses: "bad" is refused and ann2 is added, a second edit changes it to
            // ann3, and menu 9 removes ann3. The final screen still shows the original address.
            var screen = Run(SettingsTab, "pick ListView 1\nwait\npick ListView 1\ntype NameEditText\nmenu 11\ndialog positive\ntype NameEditText Ann Smith\nmenu 11\nwait",
                "pick ListView 4\ntype EmailAddressEditText bad\nmenu 11\ndialog positive\ntype EmailAddressEditText ann2@mail.example\nmenu 11\nwait",
                "pick ListView 4\ntype EmailAddressEditText ann3@mail.example\nmenu 11\nwait",
                "pick ListView 4\nmenu 9\ndialog positive\nwait\nmenu 10\nwait");

            Assert.Contains("dialog: Zenriria | Please enter your name", After(screen, "menu 11"));
            Assert.Contains("listViewKeyValueValueTextView TextView \"Ann Smith\"", After(screen, "wait", 4));
            Assert.Contains("dialog: Zenriria | Email address invalid", After(screen, "menu 11", 3));
            Assert.Contains("toast: ann2@mail.example added", After(screen, "wait", 5));
            Assert.Contains("toast: Email address changed to ann3@mail.example", After(screen, "wait", 6));
            Assert.Contains("toast: ann3@mail.example removed", After(screen, "wait", 7));
            var account = Last(screen);
            Assert.Contains("\"Ann Smith\"", account);
            Assert.Contains("\"" + email + "\"", account);
            Assert.DoesNotContain("ann3@mail.example", account);
        }

        [Fact]
        public void LogOutGoesBackToTheLoginIntro()
        {
            SignUp("Ann");
            var guid = new AccountBL().GetDevice().ApplicationGuid;
            // Row 3 is Log out, which asks for confirmation before anything is removed.
            var screen = Run(SettingsTab, "pick ListView 3\ndialog positive\nwait");
            Assert.Contains("dialog: Log out | Are you sure you want to log out?", After(screen, "pick ListView 3"));
            Assert.StartsWith("wait\n== NewLoginActivity", Last(screen));
            Assert.Null(new AccountBL().GetDevice());
            // The device is removed both locally and on the server, matched by its
            // ApplicationGuid.
            Assert.False(server.Read(s => s.Devices.Any(d => d.ApplicationGuid == guid)));

            // The next start shows the login intro with the Google option.
            Assert.Contains("login_googletext TextView \"Log in with Google\"", Last(Run("wait")));
        }

        [Fact]
        public void AfterLogOutTheNextUserSeesTheirOwnAddressBook()
        {
            SignUp("Ann");
            // Ann adds Cat through row 5, the address book, and then logs out in the second chunk.
            Run(SettingsTab, "pick ListView 5\nwait\npick MainListView 1\ntype cellEditTextEditText#1 Cat\ntype cellEditTextEditText#2 cat@mail.example\nmenu 11\nwait",
                "back\nwait\npick ListView 3\ndialog positive\nwait");
            SignUp("Bob");
            var book = Last(Run(SettingsTab, "pick ListView 5\nwait"));
            Assert.Contains("listViewEditItemTitle TextView \"Add contact\"", book);
            Assert.DoesNotContain("Cat", book);
        }

        [Fact]
        public void InformationLinksAndSupportMailOpenTheirApps()
        {
            SignUp("Ann");
            // Row 7 opens Information, where each tile sends its own intent. Row 8, reached after
            // back, starts a support mail.
            var screen = Run(SettingsTab, "pick ListView 7\ntap FacebookRelativeLayout\ntap TwitterRelativeLayout\ntap MailUsRelativeLayout\ntap RateUsRelativeLayout\ntap WebsiteRelativeLayout\nback\npick ListView 8");
            Assert.Contains("intent sent: android.intent.action.VIEW https://m.facebook.com/zenriria", After(screen, "tap FacebookRelativeLayout"));
            Assert.Contains("intent sent: android.intent.action.VIEW https://twitter.com/zenriria", After(screen, "tap TwitterRelativeLayout"));
            Assert.Contains("android.intent.action.SEND message/rfc822 android.intent.extra.EMAIL=info@scheduler.example", After(screen, "tap MailUsRelativeLayout"));
            Assert.Contains("intent sent: android.intent.action.VIEW market://details?id=zenriria", After(screen, "tap RateUsRelativeLayout"));
            Assert.Contains("intent sent: android.intent.action.VIEW " + server.Url, After(screen, "tap WebsiteRelativeLayout"));
            Assert.Contains("android.intent.extra.SUBJECT=Support (android app)", After(screen, "pick ListView 8"));
        }

        [Fact]
        public void AddressBookContactsAndAGroupOfThem()
        {
            var email = SignUp("Ann");
            var screen = Run(SettingsTab, "pick ListView 5\nwait\npick MainListView 1\ntype cellEditTextEditText#1 Bob\ntype cellEditTextEditText#2 bob\nmenu 11\ndialog positive",
                "type cellEditTextEditText#2 bob@mail.example\nmenu 11\nwait\npick MainListView 1\ntype cellEditTextEditText#1 Cat\ntype cellEditTextEditText#2 cat@mail.example\nmenu 11\nwait",
                "menu 0\nwait\npick MainListView 1\ntype cellEditTextEditText Team\ntap CellContact#1\ntap CellContact#2\nmenu 11\nwait",
                "pick MainListView 2\nmenu 0\ntype cellEditTextEditText Friends\nmenu 11\nwait\nback\nback\nwait\npick MainListView 3\nmenu 9\ndialog positive\nwait");

            Assert.Contains("dialog: Zenriria | Contact email address invalid", After(screen, "menu 11"));
            Assert.Matches("text1 TextView \"Bob\"\\s+detail1 TextView \"bob@mail.example\"", After(screen, "pick MainListView 1", 3));
            Assert.Contains("text1 TextView \"Team\"", After(screen, "wait", 7));
            Assert.Contains("[negative: Cancel]  [positive: Remove]", After(screen, "menu 9"));
            Assert.Contains("toast: Contact removed", Last(screen));
            // On the server only Cat remains, and the single remaining group is Friends with Cat
            // alone, so removing Bob also took him out of the group.
            var book = server.Read(s => s.Accounts.Single(a => a.MainEmailAddress == email).AddressBook);
            Assert.Equal(new[] { "cat@mail.example" }, book.Contacts.Select(c => c.EmailAddress));
            Assert.Equal("Friends", book.Groups.Single().Name);
            Assert.Equal(new[] { "cat@mail.example" }, book.Groups.Single().Contacts.Select(c => c.EmailAddress));
        }

        // --- push, Drarofen, analytics ---

        [Fact]
        public async Task InvitePushPostsANotificationThatOpensTheEvent()
        {
            var participant = ServerFixture.NewEmailAddress("pete");
            // The organizer account exists on the server before the event is saved through
            // EventBL. The participant key comes from the saved event's participants.
            await server.User("Olga", ServerFixture.NewEmailAddress("olga"));
            var eventDetail = new EventDetail { Title = "Dinner", Status = EventStatus.New, Type = EventTypes.Schedule };
            eventDetail.Organizer.Name = "Olga";
            eventDetail.Dates.Add(new EventDate { StartDateTime = new DateTime(2027, 1, 15, 19, 0, 0) });
            eventDetail.Participants.Add(new Participant { Name = "Pete", Emailaddress = participant });
            var key = (await new EventBL().EditEvent(eventDetail, false)).Participants.Single(p => p.Emailaddress == participant).Key;
            // Pete signs up with the invited address, so his device is the one the push is
            // delivered to.
            SignUp("Pete", participant);

            // The function reads the transcript printed so far and builds a command that opens the
            // last posted notification mentioning Dinner. The final wait then shows the event it
            // opened.
            var screen = Run("wait\npush type=_0025_0040_has_invited_you_to_the_event__0027_0025_0040_0027 participantKey=" + key + " title=Dinner organizerName=Olga",
                (Func<string, string>)(printed => "notification " + Regex.Matches(printed, @"notification (\d+): .*Dinner").Last().Groups[1].Value), "wait");

            var guid = new AccountBL().GetDevice().ApplicationGuid;
            // Registering for push stored a device token starting with "gcm-" on the server.
            Assert.StartsWith("gcm-", server.Read(s => s.Devices.Single(d => d.ApplicationGuid == guid).DeviceToken));
            Assert.Matches(@"notification \d+: .*\| .*Olga.*Dinner", After(screen, "push type=_0025_0040_has_invited_you_to_the_event__0027_0025_0040_0027 participantKey=" + key + " title=Dinner organizerName=Olga"));
            Assert.Contains("EventFragment", Last(screen));
            Assert.Contains("\"Dinner\"", Last(screen));
        }

        [Fact]
        public async Task TwoEventsInADayMakeOneDrarofenHeartbeatAndTwoActions()
        {
            SignUp("Ann");
            // The registration is cleared so the Drarofen client checked below is a fresh one. The
            // hit count is taken as a baseline.
            new RegistrationDAL().Clear();
            var hits = GoogleAnalytics.HitLog.All.Count();
            // Replace inserts the title typing before the only "\ntap" in the script, so each run
            // types its own title and then saves.
            const string create = "wait\nmenu 40\nwait\ntap listViewEditItemTitle#1\nwait\nmenu 11\nback\nwait\nmenu 31\nwait";
            var sdk = Android.OS.Build.VERSION.SdkInt;
            // The SDK level is restored in finally so later tests see the real version.
            Android.OS.Build.VERSION.SdkInt = Android.OS.BuildVersionCodes.Gingerbread; // below 11 the single-page editor reports the actions
            try
            {
                Run(create.Replace("\ntap", "\ntype event_newevent_title Lunch\ntap"), create.Replace("\ntap", "\ntype event_newevent_title Tea\ntap"));
            }
            finally
            {
                Android.OS.Build.VERSION.SdkInt = sdk;
            }

            DrarofenClient client = null;
            // Polls up to 50 times at 100 ms intervals, about five seconds, until the client
            // exists and has two actions. The registration may still be missing on early rounds.
            for (var i = 0; i < 50 && (client == null || client.Actions.Count < 2); i++)
            {
                await Task.Delay(100); // the app reports them in the background
                var registration = new RegistrationDAL().Get();
                client = registration == null ? null : server.Read(s => s.DrarofenClients.GetValueOrDefault(registration.Identifier));
            }
            // Two events on the same day give one heartbeat and two actions.
            Assert.Equal(1, client.Heartbeats);
            Assert.Equal(new[] { "event_commit_single", "event_commit_single" }, client.Actions);
            // Only hits after the baseline are counted. TryGetValue skips hits without an action
            // field.
            Assert.Equal(2, GoogleAnalytics.HitLog.All.Skip(hits).Count(hit => hit.TryGetValue("&ea", out var action) && action == "Save and send"));
        }

        [Fact]
        public async Task AnalyticsHitsOfLoginAndLogout()
        {
            new DeviceDAL().Clear();
            var before = GoogleAnalytics.HitLog.All.Count();
            // The Facebook login page returns a redirect for a new address. Its Location is used
            // after a malformed link, so one invalid and one valid login are recorded.
            var page = await server.Browser.GetAsync(server.Url + "/account/social/login/facebook/android?name=Sam&email=" + ServerFixture.NewEmailAddress("sam"));
            var screen = Run("wait\nintent wcl://sociallogin/wrong\nwait\nintent " + page.Headers.Location + "\nwait", SettingsTab, "pick ListView 3\ndialog positive\nwait");

            // Event hits after the baseline are joined as category/action/label. The logout hit
            // has an empty label and so ends in "/".
            var events = GoogleAnalytics.HitLog.All.Skip(before).Where(hit => hit["&t"] == "event").Select(hit => hit["&ec"] + "/" + hit["&ea"] + "/" + hit["&el"]);
            Assert.Equal(new[] { "login/facebook/invalid", "login/facebook/valid", "Account/Logout/" }, events);
            // The transcript also prints each hit, with its fields in key order.
            Assert.Contains("analytics: &cd=Zenriria.LoginActivity &ea=facebook &ec=login &el=valid &t=event", screen);
            Assert.Contains("analytics: &cd=Settings &t=appview", screen);
        }
    }
}
