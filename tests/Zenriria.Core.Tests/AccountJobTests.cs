/*
 * Drives the account, settings and address-book screens the way a user would, by typing command
 * lines into the console host through Phone.Do, and then checks the current screen, the last
 * interaction message and the server's accounts and outbox. xUnit's IClassFixture gives every test
 * in the class one shared CoreServer, so accounts and mails left by earlier tests stay on the
 * server. Phone.NewEmailAddress keeps the tests apart by giving each one its own addresses. A
 * confirmation mail has to be in the outbox before its link can be opened through the server's
 * browser client, so each flow first waits on a mail count and only then calls LastMail.
 */
using System.Linq;
using Shared.Core.Interface;
using Xunit;
using Zenriria.Core.BrandSettings;
using Zenriria.Core.Services.LocalSettings;
using Zenriria.Core.ViewModels.Account;
using Zenriria.Core.ViewModels.AddressBook;
using Zenriria.Core.ViewModels.Events;
using Zenriria.Core.ViewModels.Home;
using Zenriria.Core.ViewModels.Main;
using Zenriria.Core.ViewModels.Settings;
using Zenriria.Core.ViewModels.Settings.EmailAddresses;

namespace Zenriria.Core.Tests
{
    /// <summary>The account, settings and address-book jobs of the v2 core, from App's start against the server stand-in.</summary>
    public class AccountJobTests : IClassFixture<CoreServer>
    {
        /// <summary>
        /// One instance is shared by every test of this class, so the server state built up by one
        /// test is still there in the next.
        /// </summary>
        private readonly CoreServer _server;

        public AccountJobTests(CoreServer server)
        {
            _server = server;
        }

        /// <summary>
        /// Counts the outbox mails addressed to the given address, reading under the server's lock.
        /// It serves as a wait condition because a mail can arrive only after the typed commands
        /// have run.
        /// </summary>
        private int Mails(string to) => _server.Read(s => s.Outbox.Count(m => m.To == to));

        // signs up from Home, follows the confirmation link (setting the password "secret"), and lands on Main's tabs
        private Phone SignedUp(string name, string email)
        {
            var phone = new Phone().Start();
            phone.Current<HomeViewModel>();
            // The address is new, so the one mail that appears must be the confirmation mail.
            phone.Do(() => Mails(email) == 1, "run SignUpCommand", "set Name " + name, "set Email " + email, "run RegisterCommand");
            // The mail body is the confirmation link itself, so the query is appended straight to
            // it. Opening it confirms the account and sets its password.
            _server.Open(_server.LastMail(email) + "?password=secret");
            // After confirmation, "back" is pressed until Settings, the top of Main's stack of
            // tabs, is current.
            phone.Do(() => phone.Host.Current is SettingsViewModel, "back");
            return phone;
        }

        [Fact]
        public void SignUpThenStartLoggedInAndAfterLogoutLoggedOut()
        {
            var email = Phone.NewEmailAddress("anna");
            var phone = new Phone().Start();
            // Registering without a name has to produce a validation message, and the next line
            // checks that it points at the Name field.
            phone.Do(() => phone.Message != null, "run SignUpCommand", "set Email " + email, "run RegisterCommand");
            Assert.Equal("Name", phone.Message.Field);
            // With the name filled in, registering sends exactly one confirmation mail.
            phone.Do(() => Mails(email) == 1, "set Name Anna", "run RegisterCommand");

            // not confirmed yet: Home brings the pending registration back to Register
            phone.Do(() => phone.Message?.Message == "DeviceNotActivated", "back");
            phone.Current<RegisterViewModel>();
            // Opening the link without a password query still confirms the account.
            _server.Open(_server.LastMail(email));
            phone.Do(() => phone.Host.Current is SettingsViewModel, "back");

            // Restarting on the same Phone reuses its preferences folder, so the login stored at
            // sign-up is read back.
            phone.Start();
            // Main sits at the bottom of the stack, with its three tabs on top of it and Settings
            // last.
            Assert.Equal(new[] { typeof(MainViewModel), typeof(EventsViewModel), typeof(AddressBookViewModel), typeof(SettingsViewModel) },
                phone.Host.Navigation.Stack.Select(vm => vm.GetType()));
            phone.Do(() => phone.Host.Current is HomeViewModel, "run LogoutCommand");
            // A new LocalSettingsService reads the same folder, because ZENRIRIA_PREFERENCES still
            // points at this phone's preferences.
            Assert.Null(new LocalSettingsService().GetString(LocalSettingsKeys.UserIdentifier));
            // With no identifier stored, the next start falls back to Home.
            phone.Start().Current<HomeViewModel>();

            // the address is taken now
            phone.Do(() => phone.Message != null, "run SignUpCommand", "set Name Anna", "set Email " + email, "run RegisterCommand");
            Assert.Equal("EmailAddressInUse", phone.Message.Message);
        }

        [Fact]
        public void UpdatePromptWhenANewerVersionIsOut()
        {
            // Sets the latest version the start compares against. Tests run one after another, and
            // the finally block clears the variable so later starts are unaffected.
            System.Environment.SetEnvironmentVariable("ZENRIRIA_LATEST_VERSION", "99.0");
            try
            {
                var phone = new Phone().Start();
                Assert.NotNull(phone.Host.Dialogs.Pending);
                // Answering "no" dismisses the update dialog, and the app carries on to Home.
                phone.Do("dialog no");
                Assert.Null(phone.Host.Dialogs.Pending);
                phone.Current<HomeViewModel>();
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("ZENRIRIA_LATEST_VERSION", null);
            }
        }

        [Fact]
        public void LogInWithAWrongThenTheRightPassword()
        {
            var email = Phone.NewEmailAddress("bert");
            var phone = SignedUp("Bert", email);
            // Logging out first makes the login-by-email flow reachable from Home.
            phone.Do(() => phone.Host.Current is HomeViewModel, "run LogoutCommand");

            phone.Do(() => phone.Message?.Message == "Your_credentials_are_invalid", "run LoginByEmailCommand", "set Email " + email, "set Password wrong", "run LoginCommand");
            // A failed login leaves the user on the login screen, so the retry only needs to
            // retype the password.
            phone.Current<LoginViewModel>();
            phone.Do(() => phone.Host.Current is SettingsViewModel, "set Password secret", "run LoginCommand");
        }

        [Fact]
        public void SocialLoginComesBackThroughTheDeepLink()
        {
            var email = Phone.NewEmailAddress("carla");
            // Browser does not follow redirects, so the response keeps the Location header that
            // the phone then opens as a deep link.
            var page = _server.Browser.GetAsync(new BaseSettings().GoogleLoginUrl + "?name=Carla&email=" + email).Result;
            var phone = new Phone().Start();
            phone.Do(() => phone.Host.Current is SettingsViewModel, "open " + page.Headers.Location);
            // The name passed in the login URL's query becomes the account name.
            Assert.Equal("Carla", phone.Current<SettingsViewModel>().User.Name);
        }

        [Fact]
        public void RenameRefusesAnEmptyName()
        {
            var phone = SignedUp("Dirk", Phone.NewEmailAddress("dirk"));
            // "set Name" with no value empties the field, and saving through option 1 of the
            // dialog is then refused on the Name field.
            phone.Do(() => phone.Message != null, "run EditNameCommand", "set Name", "dialog 1");
            Assert.Equal("Name", phone.Message.Field);
            phone.Do(() => phone.Current<SettingsViewModel>().User.Name == "Dirk de Vries", "run EditNameCommand", "set Name Dirk de Vries", "dialog 1");
            // The rename reaches the server's accounts as well as the screen.
            Assert.Contains(_server.State.Accounts, a => a.Name == "Dirk de Vries");
        }

        [Fact]
        public void EmailAddressesAddEditMakePrimaryAndRemove()
        {
            var email = Phone.NewEmailAddress("eva");
            var phone = SignedUp("Eva", email);
            var work = Phone.NewEmailAddress("eva.work");
            var office = Phone.NewEmailAddress("eva.office");
            // Returns null while another screen is current, so the ?. checks in the wait
            // conditions keep waiting instead of throwing.
            EmailAddressesViewModel List() => phone.Host.Current as EmailAddressesViewModel;

            // Two entries means the primary address plus the newly added work address.
            phone.Do(() => List()?.User.EmailAddresses.Count == 2, "run OpenEmailAddressesCommand", "run NewEmailCommand", "set #2 " + work, "run SaveCommand");
            // Adding the account's own address again is refused on the EmailAddress field.
            phone.Do(() => phone.Message?.Field == "EmailAddress", "run NewEmailCommand", "set #2 " + email, "run SaveCommand");
            // Row #2 (the work address) is reopened through option 3 of its dialog and changed to
            // the office address.
            phone.Do(() => List()?.User.EmailAddresses[1].EmailAddress == office, "back", "run EmailSelectedCommand #2", "dialog 3", "set #2 " + office, "run SaveCommand");

            // an address becomes primary once confirmed; the primary one can't be unlinked
            _server.Open(_server.LastMail(office));
            // Once its link is confirmed, option 1 on row #2 makes the office address the main
            // one.
            phone.Do(() => List().User.MainEmailAddress == office, "run EmailSelectedCommand #2", "dialog 1");
            // The old primary address is now row #1; options 2 then 1 remove it, leaving only the
            // office address.
            phone.Do(() => List().User.EmailAddresses.Count == 1, "run EmailSelectedCommand #1", "dialog 2", "dialog 1");
            Assert.Equal(office, List().User.EmailAddresses.Single().EmailAddress);
            phone.Do(() => phone.Host.Current is SettingsViewModel s && s.User.MainEmailAddress == office, "back");
        }

        [Fact]
        public void PasswordSetAndForgotten()
        {
            var email = Phone.NewEmailAddress("frank");
            var phone = SignedUp("Frank", email);
            // A wrong current password is refused on CurrentPassword, and the form stays open, so
            // the next step only corrects field #2.
            phone.Do(() => phone.Message?.Field == "CurrentPassword", "run ChangePasswordCommand", "set #2 wrong", "set #3 new-one", "set #4 new-one", "run SaveCommand");
            phone.Do(() => phone.Host.Current is SettingsViewModel, "set #2 secret", "run SaveCommand");
            Assert.Equal("new-one", _server.Read(s => s.FindAccount(email).Password));

            // The second mail is the reset link, following the confirmation mail sent at sign-up.
            phone.Do(() => Mails(email) == 2, "run ChangePasswordCommand", "run RequestResetLinkCommand");
            // The text appended to the link becomes the new password, as the next assertion shows
            // with "reset".
            _server.Open(_server.LastMail(email) + "reset");
            Assert.Equal("reset", _server.Read(s => s.FindAccount(email).Password));
        }

        [Fact]
        public void LanguageChosenComesAfterARestart()
        {
            var phone = SignedUp("Gert", Phone.NewEmailAddress("gert"));
            phone.Do("run OpenLanguagesCommand", "run LanguageSelectedCommand en");
            // The chosen language survives a restart, because it is stored in this phone's
            // preferences.
            Assert.Equal("Settings", phone.Start().Current<SettingsViewModel>().ViewTitle);
            phone.Do("run OpenLanguagesCommand", "run LanguageSelectedCommand nl");
            Assert.Equal("Instellingen", phone.Start().Current<SettingsViewModel>().ViewTitle);
        }

        [Fact]
        public void HelpdeskMessageReachesTheServer()
        {
            var phone = SignedUp("Hanna", Phone.NewEmailAddress("hanna"));
            // Sending returns the user to Information, which is what the wait condition looks for.
            phone.Do(() => phone.Host.Current is InformationViewModel, "run OpenInformationCommand", "run MailUsCommand", "set Message Where is my event?", "run SendCommand");
            // The helpdesk request carries the sender's name and ends with the typed message.
            Assert.Contains(_server.Planner.HelpdeskRequests, r => r.Contains("Hanna") && r.EndsWith("Where is my event?"));
        }

        [Fact]
        public void AddressBookContactsAndAGroup()
        {
            var phone = SignedUp("Ivo", Phone.NewEmailAddress("ivo"));
            AddressBookViewModel Book() => phone.Host.Current as AddressBookViewModel;
            // Going back from Settings lands on the AddressBook tab just below it.
            phone.Do(() => Book()?.AddressBook != null, "back");
            phone.Do(() => Book()?.Contacts.Count() == 1, "run AddCommand", "set #2 Jan", "set #3 jan@mail.example", "run SaveCommand");
            // A second contact with Jan's address is refused on EmailAddress.
            phone.Do(() => phone.Message?.Field == "EmailAddress", "run AddCommand", "set #2 Kees", "set #3 jan@mail.example", "run SaveCommand");
            // The form stays open, so only the address is corrected before saving again.
            phone.Do(() => Book()?.Contacts.Count() == 2, "set #3 kees@mail.example", "run SaveCommand");

            // Saving a group without a name gives Name_required.
            phone.Do(() => phone.Message?.Message == "Name_required", "set ViewMode Groups", "run AddCommand", "run SaveCommand");
            // Rows #3 and #4 are the two contacts listed on the group form.
            phone.Do(() => Book()?.Groups.Count() == 1, "set #2 Friends", "run ContactSelectedCommand #3", "run ContactSelectedCommand #4", "run SaveCommand");
            Assert.Equal(2, Book().AddressBook.Groups.Single().Contacts.Count);
            // Removing Jan deletes him from the group too, which leaves Kees as the group's only
            // contact.
            phone.Do(() => Book().Contacts.Count() == 1, "run RemoveContactConfirmedCommand #0");
            Assert.Equal("Kees", Book().AddressBook.Groups.Single().Contacts.Single().Name);
        }
    }
}
