/*
 * Drives the event wizard end to end on a scripted Phone against a shared CoreServer. Each Do call
 * issues command strings ("run", "set", "back", "dialog") on the current view model, and its first
 * argument, when given, is the screen or server state those commands should lead to. Each test
 * then checks the stored PlannerEvent, the server outbox or local settings. Small helpers find the
 * store through the server app's properties, look up an organizer's event by address, count mails
 * by recipient and subject prefix, and turn a matching list row into the "#n" index that commands
 * use. Organizer tests first sign up and confirm an account so the Events list is reachable, while
 * the Home test runs without an account.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Shared.BL.Interfaces;
using Shared.Core.Interface;
using Shared.Models.AddressBook;
using Shared.Models.Event.Date;
using Shared.Models.Event.Detail;
using Xunit;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.ViewModels.Event;
using Zenriria.Core.ViewModels.Event.Detail;
using Zenriria.Core.ViewModels.Event.Manage;
using Zenriria.Core.ViewModels.Events;
using Zenriria.Core.ViewModels.Settings;
using Zenriria.Server;

namespace Zenriria.Core.Tests
{
    /// <summary>The event wizard of the v2 core: creating from Home or Events through its steps to a draft or a sent
    /// event, editing one section from the event's screen, deleting a draft, and what the steps refuse.</summary>
    public class WizardJobTests : IClassFixture<CoreServer>
    {
        /// <summary>
        /// Shared by every test in the class through IClassFixture, so events and mails from other
        /// tests sit in the same server. Lookups therefore filter by the address of this test's
        /// organizer.
        /// </summary>
        private readonly CoreServer _server;
        /// <summary>
        /// Built per test, since xUnit constructs the class anew for each test method.
        /// </summary>
        private readonly string _organizerEmail = Phone.NewEmailAddress("olga");
        /// <summary>
        /// Static, so it is computed once when the class is first used. Invariant culture keeps the
        /// yyyy-MM-dd text independent of the machine's culture, which is the form the date
        /// arguments of SelectAgendaButtonCommand and AddCommand carry. Being ten days ahead, the
        /// date always lies in the future.
        /// </summary>
        private static readonly string Day1 = DateTime.Today.AddDays(10).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        /// <summary>
        /// The day after Day1, so the date step gets two consecutive days and the copy dialog has a
        /// second day to copy a slot to.
        /// </summary>
        private static readonly string Day2 = DateTime.Today.AddDays(11).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        public WizardJobTests(CoreServer server)
        {
            _server = server;
        }

        /// <summary>
        /// The store is taken from the application builder's Properties under the type's name. The
        /// cast fails if anything else is stored under that key.
        /// </summary>
        private PlannerEventStore Store => (PlannerEventStore)((Microsoft.AspNetCore.Builder.IApplicationBuilder)_server.App).Properties[nameof(PlannerEventStore)];

        /// <summary>
        /// SingleOrDefault gives null while the organizer has no event, which lets callers wait for
        /// a draft to appear or confirm it is gone. It throws if the organizer has two events.
        /// </summary>
        private PlannerEvent Stored(string organizerEmail) => _server.Read(_ => Store.Events.SingleOrDefault(e => e.Organizer.Emailaddress == organizerEmail));

        /// <summary>
        /// Matching on the subject's start counts every mail beginning with, for example,
        /// "Invitation", whatever follows.
        /// </summary>
        private int Mails(string to, string subject) => _server.Read(s => s.Outbox.Count(m => m.To == to && m.Subject.StartsWith(subject)));

        /// <summary>
        /// Returns the index of the first row of type T that matches among the items the host lists
        /// for the current view model, or -1 if none does. Callers append it to "#" to address that
        /// row in a command.
        /// </summary>
        private static int Row<T>(Phone phone, Func<T, bool> match) => CoreHost.Host.Items(phone.Host.Current).ToList().FindIndex(r => r is T row && match(row));

        /// <summary>
        /// Compares exact types, so a subclass of T does not count. When no view model is current,
        /// the null type never equals typeof(T) and the result is false.
        /// </summary>
        private static bool On<T>(Phone phone) => phone.Host.Current?.GetType() == typeof(T);

        /// <summary>
        /// Signs up and confirms the organizer, then backs out to the Events list with its events
        /// loaded.
        /// </summary>
        private Phone SignedUpOnEvents()
        {
            var phone = new Phone().Start();
            // Registration sends a mail to the new address. Waiting for it ensures the link read
            // next is this account's.
            phone.Do(() => _server.Read(s => s.Outbox.Any(m => m.To == _organizerEmail)), "run SignUpCommand", "set Name Olga", "set Email " + _organizerEmail, "run RegisterCommand");
            // Opening the mailed link with a password query confirms the account and sets its
            // password.
            _server.Open(_server.LastMail(_organizerEmail) + "?password=secret");
            phone.Do(() => phone.Host.Current is SettingsViewModel, "back");
            // Two more backs from Settings reach the Events list. The condition also waits for
            // Events to be loaded, so the wizard is started from a ready list.
            phone.Do(() => phone.Host.Current is EventsViewModel e && e.Events != null, "back", "back");
            return phone;
        }

        // from the category step: a dinner with a title and two dates, saved as draft on the date step
        private void DraftWithTwoDates(Phone phone, string title)
        {
            // Waits for CategoryModels as well as the screen, because the dinner row can only be
            // located once the categories are loaded.
            phone.Do(() => On<ManageEventStepCategoryViewModel>(phone) && phone.Current<ManageEventStepCategoryViewModel>().CategoryModels != null, "run CreateEventCommand");
            phone.Do(() => On<ManageEventStepGeneralViewModel>(phone), "run CategorySelectedCommand #" + Row<EventCategoryModel>(phone, c => c.EventCategory.Name == "dinner"));
            // Roster is the event type the draft test later reads back from the store as an int.
            phone.Do(() => On<ManageEventStepDateViewModel>(phone), "set Title " + title, "run EventTypeSelectedCommand Roster", "run RightCommand");
            // DraftCommand saves from the date step without going through the later steps. The
            // condition waits for both the return to Events and the stored event.
            phone.Do(() => phone.Host.Current is EventsViewModel && Stored(_organizerEmail) != null, "run SelectAgendaButtonCommand " + Day1, "run SelectAgendaButtonCommand " + Day2, "run DraftCommand");
        }

        // reopens the app on the events list and opens the organizer's (only) event there
        private static void OpenFromList(Phone phone)
        {
            // Start restarts the app. Two backs reach the Events list, and waiting for Sections
            // means its rows exist before one is picked.
            phone.Start().Do(() => phone.Host.Current is EventsViewModel e && e.Sections != null, "back", "back");
            // The match accepts any row, so it opens the first event, which is the organizer's
            // only one. A draft opens into a wizard step and a sent event opens the organizer's
            // event screen, and the condition accepts either.
            phone.Do(() => phone.Host.Current is BaseManageEventStepViewModel || phone.Host.Current is OrganizerEventViewModel, "run #" + Row<EventListModel>(phone, e => true));
        }

        [Fact]
        public void VisitorCreatesFromHomeWithTwoDatesVenuesAndTwoParticipants()
        {
            // A temporary contacts file with one "name;address" line, handed to the app through
            // ZENRIRIA_CONTACTS, becomes the address book that Bob is picked from later. Both
            // variables are cleared in finally so other tests in the process do not see them.
            var contacts = Path.GetTempFileName();
            var bob = Phone.NewEmailAddress("bob");
            var carl = Phone.NewEmailAddress("carl");
            File.WriteAllText(contacts, "Bob Book;" + bob + "\n");
            Environment.SetEnvironmentVariable("ZENRIRIA_CONTACTS", contacts);
            Environment.SetEnvironmentVariable("ZENRIRIA_LOCATION", "51.92,4.47,NL");
            try
            {
                var phone = new Phone().Start();
                phone.Do(() => On<ManageEventStepCategoryViewModel>(phone) && phone.Current<ManageEventStepCategoryViewModel>().CategoryModels != null, "run CreateEventCommand");
                phone.Do(() => On<ManageEventStepGeneralViewModel>(phone) && phone.Current<ManageEventStepGeneralViewModel>().Tags != null,
                    "run CategorySelectedCommand #" + Row<EventCategoryModel>(phone, c => c.EventCategory.Name == "dinner"));
                // RightCommand without a title keeps the general step and reports the raw key
                // EventTitleRequiredEmpty, unlike the date step below, whose message is compared
                // in its localized form.
                phone.Do("run RightCommand");
                Assert.Equal("EventTitleRequiredEmpty", phone.Message.Message);
                phone.Do(() => On<ManageEventStepDateViewModel>(phone), "set Title Dinner at Vera's", "run RightCommand");
                phone.Do("run RightCommand");
                Assert.Equal("Select_one_or_more_dates".Localize(), phone.Message.Message);
                // Without a selected date, RightCommand leaves the wizard on the date step.
                Assert.True(On<ManageEventStepDateViewModel>(phone));
                phone.Do(() => On<ManageEventStepTimeViewModel>(phone), "run SelectAgendaButtonCommand " + Day1, "run SelectAgendaButtonCommand " + Day2, "run RightCommand");
                // a slot on the first day, copied to all days
                phone.Do(() => phone.Host.Dialogs.Pending != null, "run AddCommand " + Day1 + " 18:00-20:00", "run CalendarItemCommand " + Day1 + " 18:00-20:00");
                // Answering "copy" gives the other selected day the same slot, which is why both
                // stored dates later run from 18 to 20. RightCommand then moves on to the location
                // step.
                phone.Do(() => On<ManageEventStepLocationViewModel>(phone) && phone.Current<ManageEventStepLocationViewModel>().HasSuggestions, "dialog copy", "run RightCommand");
                // a searched venue, and a suggested one added from its details
                phone.Do(() => phone.Current<ManageEventStepLocationViewModel>().SearchItems?.Any() == true, "set SearchTerm moeders");
                phone.Do("run #" + Row<EventVenueModel>(phone, v => v.Name == "Restaurant Moeders") + ".AddCommand");
                // MoreInfoCommand on a suggested venue opens its details, and
                // AddOrRemoveLocationSelectedCommand there adds it and returns to the location
                // step.
                phone.Do(() => On<VenuesDetailViewModel>(phone), "run #" + Row<EventVenueModel>(phone, v => v.Name == "Cafe Noord") + ".MoreInfoCommand");
                phone.Do(() => On<ManageEventStepLocationViewModel>(phone), "run AddOrRemoveLocationSelectedCommand");
                // Once Cafe Noord is chosen, its suggestion row no longer offers to add it.
                Assert.False(phone.Current<ManageEventStepLocationViewModel>().SuggestedVenues.Single(v => v.Name == "Cafe Noord").AddEnabled);
                // Opening the same venue's details again now offers removal instead of adding.
                phone.Do(() => On<VenuesDetailViewModel>(phone) && phone.Current<VenuesDetailViewModel>().RemoveEnabled, "run #" + Row<EventVenueModel>(phone, v => v.Name == "Cafe Noord") + ".MoreInfoCommand");
                // Backing out of the details without removing keeps both venues. RightCommand then
                // reaches the organizer step.
                phone.Do(() => On<ManageEventStepOrganizerViewModel>(phone), "back", "run RightCommand");
                var vera = Phone.NewEmailAddress("vera");
                // An address with nothing after "@" is refused with the key EmailAddressInvalid,
                // and the wizard stays on the organizer step.
                phone.Do("set Name Vera", "set EmailAddress vera@", "run RightCommand");
                Assert.Equal("EmailAddressInvalid", phone.Message.Message);
                phone.Do(() => On<ManageEventStepPreviewViewModel>(phone) && phone.Current<ManageEventStepPreviewViewModel>().Covers != null, "set EmailAddress " + vera, "run RightCommand");
                // Choosing the kitchen cover and moving on leads to the participants step, where
                // the assertion below finds the event already stored as Unpublished.
                phone.Do(() => On<ManageEventStepParticipantsViewModel>(phone),
                    "run CoverSelectedCommand #" + Row<EventSelectCoverModel>(phone, c => c.Model.Key == "kitchen"), "run RightCommand");
                Assert.Equal(PlannerEventStore.Unpublished, Stored(vera).EventStatus);
                // one from the address book, one typed with a bad address first
                phone.Do(() => On<AddFromAddressBookViewModel>(phone), "run ShowSelectContactFromAddresBookView");
                // The Bob Book row comes from the contacts file written at the start.
                phone.Do(() => On<ManageEventStepParticipantsViewModel>(phone), "run ContactSelectionChanged #" + Row<Zenriria.Core.Models.View.AddressBook.GenericContactModel>(phone, c => c.Name == "Bob Book"), "run AddCommand");
                // The bad address for Carl is refused, and the message names the field "email".
                phone.Do("set EmailAddress carl@bad", "set Name Carl", "run RightCommand");
                Assert.Equal("email", phone.Message.Field);
                // With a valid address, RightCommand sends the event and lands on the organizer's
                // event screen.
                phone.Do(() => On<OrganizerEventViewModel>(phone), "set EmailAddress " + carl, "run RightCommand");
                // Waits until that screen's single cover shows the kitchen image, since it may
                // appear only after loading.
                phone.Do(() => CoreHost.Host.Items(phone.Host.Current).OfType<EventCoverModel>().SingleOrDefault()?.ImageUrl.EndsWith("/kitchen.jpg") == true);

                var stored = Stored(vera);
                Assert.Equal("Dinner at Vera's", stored.Title);
                // Both dates start at 18 and end at 20 because the Day1 slot was copied to Day2.
                Assert.Equal(new[] { 18, 18 }, stored.Dates.Select(d => d.StartDateTime.Hour));
                Assert.Equal(new int?[] { 20, 20 }, stored.Dates.Select(d => d.EndDateTime?.Hour));
                Assert.Equal(new[] { "Restaurant Moeders", "Cafe Noord" }, stored.Locations.Select(l => l.Name));
                Assert.Equal("kitchen", stored.ImageKey);
                // The organizer is stored among the participants, flagged as organizer.
                Assert.True(stored.Participants.Single(p => p.Emailaddress == vera).IsOrganizer);
                Assert.Equal(1, Mails(bob, "Invitation"));
                Assert.Equal(1, Mails(carl, "Invitation"));
                // Invitations go to the two participants, and none goes to the organizer.
                Assert.Equal(0, Mails(vera, "Invitation"));
                // For an event created without an account, the organizer key is kept in local
                // settings under AnonymousEvent.
                Assert.Equal(stored.Organizer.OrganizerKey, Mvx.IoCProvider.Resolve<ILocalSettingsService>().GetString(LocalSettingsKeys.AnonymousEvent));
            }
            finally
            {
                Environment.SetEnvironmentVariable("ZENRIRIA_CONTACTS", null);
                Environment.SetEnvironmentVariable("ZENRIRIA_LOCATION", null);
            }
        }

        [Fact]
        public void OvernightSlotCopiedToAllDaysEndsTheNextDay()
        {
            var phone = new Phone().Start();
            phone.Do(() => On<ManageEventStepCategoryViewModel>(phone) && phone.Current<ManageEventStepCategoryViewModel>().CategoryModels != null, "run CreateEventCommand");
            phone.Do(() => On<ManageEventStepGeneralViewModel>(phone) && phone.Current<ManageEventStepGeneralViewModel>().Tags != null,
                "run CategorySelectedCommand #" + Row<EventCategoryModel>(phone, c => c.EventCategory.Name == "dinner"));
            phone.Do(() => On<ManageEventStepDateViewModel>(phone), "set Title Night out", "run RightCommand");
            phone.Do(() => On<ManageEventStepTimeViewModel>(phone), "run SelectAgendaButtonCommand " + Day1, "run SelectAgendaButtonCommand " + Day2, "run RightCommand");
            // 22:00 to 02:00 the next day, copied to all days
            phone.Do(() => phone.Host.Dialogs.Pending != null, "run AddCommand " + Day1 + " 22:00-1.02:00", "run CalendarItemCommand " + Day1 + " 22:00-1.02:00");
            phone.Do("dialog copy");
            // Dates flagged Delete are still in the list, so they are filtered out before
            // counting.
            var dates = phone.Current<ManageEventStepTimeViewModel>().EventDetail.Dates.Where(d => !d.Delete).ToList();
            Assert.Equal(2, dates.Count);
            // Each copy keeps the four-hour length, so the Day2 copy also ends at 02:00 on the day
            // after.
            Assert.All(dates, d => Assert.Equal(d.StartDateTime.AddHours(4), d.EndDateTime));
        }

        [Fact]
        public void DraftFromEventsThenSentToAnAddressBookContact()
        {
            var phone = SignedUpOnEvents();
            var piet = Phone.NewEmailAddress("piet");
            var ann = Phone.NewEmailAddress("ann");
            var book = Mvx.IoCProvider.Resolve<IAddressBookBL>();
            // Piet is put in the organizer's address book through the business layer before the
            // wizard starts, so the contact picker lists him. Wait blocks until the save has
            // finished.
            Task.Run(() => book.EditContact(new AddressBookContact { Name = "Piet", EmailAddress = piet })).Wait();
            DraftWithTwoDates(phone, "Board dinner");
            Assert.Equal(PlannerEventStore.Draft, Stored(_organizerEmail).EventStatus);
            Assert.Equal((int)Shared.Models.Enums.EventType.Roster, Stored(_organizerEmail).EventType);

            OpenFromList(phone);
            // The reopened draft starts on the category step with its steps already filled. Six
            // RightCommands walk through them, and the seventh below reaches the participants
            // step.
            for (var step = 0; step < 6; step++)
                phone.Do("run RightCommand");
            phone.Do(() => On<ManageEventStepParticipantsViewModel>(phone), "run RightCommand");
            phone.Do(() => On<AddFromAddressBookViewModel>(phone), "run ShowSelectContactFromAddresBookView");
            phone.Do(() => On<ManageEventStepParticipantsViewModel>(phone), "run ContactSelectionChanged #" + Row<Zenriria.Core.Models.View.AddressBook.GenericContactModel>(phone, c => c.Name == "Piet"), "run AddCommand");
            // Sending with Piet and the typed Ann makes the event Pending and invites Piet. Ann is
            // also added to the organizer's address book on the server.
            phone.Do(() => On<OrganizerEventViewModel>(phone), "set EmailAddress " + ann, "set Name Ann", "run RightCommand");
            Assert.Equal(PlannerEventStore.Pending, Stored(_organizerEmail).EventStatus);
            Assert.Equal(1, Mails(piet, "Invitation"));
            Assert.Contains(ann, _server.Read(s => s.FindAccount(_organizerEmail).AddressBook.Contacts.Select(c => c.EmailAddress).ToList()));
        }

        [Fact]
        public void DraftDeleted()
        {
            var phone = SignedUpOnEvents();
            DraftWithTwoDates(phone, "Maybe lunch");
            OpenFromList(phone);
            // The reopened draft offers Delete in its menu, compared through the localized text.
            Assert.Contains(phone.Current<ManageEventStepCategoryViewModel>().MenuItems, m => m.TranslationKey == "Delete".Localize());
            // DeleteDraftCommand first asks for confirmation through an alert interaction.
            phone.Do(() => phone.Host.LastInteraction is InteractionAlertModel, "run DeleteDraftCommand");
            // "dialog 0" takes the alert's first choice. The draft then leaves the store, and the
            // app returns to Events.
            phone.Do(() => phone.Host.Current is EventsViewModel && Stored(_organizerEmail) == null, "dialog 0");
        }

        [Fact]
        public void TitleChangedThroughTheSeparateGeneralStepNotWhenEmpty()
        {
            var phone = SignedUpOnEvents();
            var day = DateTime.Today.AddDays(5);
            // The event is built and saved directly through IEventBL, so it is a sent event.
            // Opening it from the list therefore leads to the organizer's event screen, where
            // ChangeDescriptionCommand opens the separate general step.
            var detail = new EventDetail
            {
                Title = "Lunch",
                Organizer = new Organizer { Name = "Olga", Emailaddress = _organizerEmail },
                Dates = { new EventDate { StartDateTime = day.AddHours(12) } },
                Participants = { new EventParticipant { Name = "Olga", Emailaddress = _organizerEmail, IsOrganizer = true } },
            };
            var bl = Mvx.IoCProvider.Resolve<IEventBL>();
            Task.Run(() => bl.SaveEvent(detail, false, true)).Wait();
            OpenFromList(phone);
            phone.Do(() => On<SeperateManageEventStepGeneralViewModel>(phone), "run ChangeDescriptionCommand");
            // the step saves as it is; the server refuses an empty title
            string refused = null;
            // The handler keeps only the first message requested, because ??= assigns only while
            // refused is null.
            phone.Current<SeperateManageEventStepGeneralViewModel>().Interaction.Requested += (_, e) => refused ??= (e.Value as InteractionMessageModel)?.Message;
            // "set Title" without a value empties the title. The step saves it anyway, and the
            // server's refusal arrives as Title_required.
            phone.Do(() => refused == "Title_required", "set Title", "run RightCommand");
            Assert.True(On<SeperateManageEventStepGeneralViewModel>(phone));
            // After the refusal the wizard stays on the step, and the stored title is unchanged.
            Assert.Equal("Lunch", Stored(_organizerEmail).Title);
            // A non-empty title is saved and returns the wizard to the event screen.
            phone.Do(() => On<OrganizerEventViewModel>(phone) && Stored(_organizerEmail).Title == "Lunch at noon", "set Title Lunch at noon", "run RightCommand");
        }
    }
}
