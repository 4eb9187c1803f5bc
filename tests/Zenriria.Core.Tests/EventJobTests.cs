/*
 * Plays whole event flows with two signed-up accounts, an organizer and a participant, each on its
 * own Phone, and switches between them by restarting whichever phone acts next. Events are not
 * built through the wizard screens: Create saves them straight through the IEventBL resolved from
 * the IoC provider, after restarting the organizer's phone. Rows on screen are addressed by the
 * indexes that Row computes. Results are checked in the server's PlannerEventStore and outbox.
 * xUnit builds a new instance of the class for each test, so every test signs up its own pair of
 * addresses.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Shared.BL.Interfaces;
using Shared.Models.Enums;
using Shared.Models.Event.Date;
using Shared.Models.Event.Detail;
using Shared.Models.Event.Location;
using Xunit;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.ViewModels.Event.Actions;
using Zenriria.Core.ViewModels.Event.Actions.Availability;
using Zenriria.Core.ViewModels.Event.Actions.CancelEvent;
using Zenriria.Core.ViewModels.Event.Actions.Finalize;
using Zenriria.Core.ViewModels.Event.Actions.SendEmailToParticipants;
using Zenriria.Core.ViewModels.Event.Actions.Subscribe;
using Zenriria.Core.ViewModels.Event.Detail;
using Zenriria.Core.ViewModels.Events;
using Zenriria.Core.ViewModels.Settings;
using Zenriria.Server;

namespace Zenriria.Core.Tests
{
    /// <summary>The event jobs of the v2 core (list, detail, availability, finalizing, messages, cancelling, calendar, links)
    /// with two accounts taking turns on the console host: an organizer and an invited participant.</summary>
    public class EventJobTests : IClassFixture<CoreServer>
    {
        private readonly CoreServer _server;
        /// <summary>
        /// Created anew for every test together with the class instance, so no two tests share an
        /// organizer.
        /// </summary>
        private readonly string _organizerEmail = Phone.NewEmailAddress("olga");
        private readonly string _participantEmail = Phone.NewEmailAddress("piet");

        public EventJobTests(CoreServer server)
        {
            _server = server;
        }

        /// <summary>
        /// The event store is kept in the application builder's Properties, like the planner state.
        /// </summary>
        private PlannerEventStore Store => (PlannerEventStore)((Microsoft.AspNetCore.Builder.IApplicationBuilder)_server.App).Properties[nameof(PlannerEventStore)];

        /// <summary>
        /// Matching on this test's organizer keeps events of the same title from other tests out;
        /// Single throws if none or several match.
        /// </summary>
        private PlannerEvent Stored(string title) => _server.Read(_ => Store.Events.Single(e => e.Title == title && e.Organizer.Emailaddress == _organizerEmail));

        /// <summary>
        /// Matches the subject by its start, so one prefix covers every subject that begins with
        /// it.
        /// </summary>
        private int Mails(string to, string subject) => _server.Read(s => s.Outbox.Count(m => m.To == to && m.Subject.StartsWith(subject)));

        private Phone SignedUp(string name, string email)
        {
            var phone = new Phone().Start();
            // Waits for any mail to the address, the confirmation mail on a fresh account.
            phone.Do(() => _server.Read(s => s.Outbox.Any(m => m.To == email)), "run SignUpCommand", "set Name " + name, "set Email " + email, "run RegisterCommand");
            _server.Open(_server.LastMail(email) + "?password=secret");
            phone.Do(() => phone.Host.Current is SettingsViewModel, "back");
            return phone;
        }

        // the event as the wizard saves it: two dates, two locations, the organizer taking part and one invitee
        private EventDetail Create(Phone organizer, string title, EventType type = EventType.Appointment)
        {
            // The restart runs first, so that IEventBL is resolved after this phone's host has
            // started.
            organizer.Start();
            // Ten days ahead: the first date runs 18:00–20:00, and the second is 18:00 the next
            // day with no end time.
            var day = DateTime.Today.AddDays(10);
            var detail = new EventDetail
            {
                Title = title,
                EventType = type,
                Organizer = new Organizer { Name = "Olga", Emailaddress = _organizerEmail },
                Dates = { new EventDate { StartDateTime = day.AddHours(18), EndDateTime = day.AddHours(20) }, new EventDate { StartDateTime = day.AddDays(1).AddHours(18) } },
                Locations = { new EventLocation { Name = "Cafe Noord", Address = "Noordweg 1" }, new EventLocation { Name = "Zuiderpark", Address = "Parkweg 2" } },
                Participants = { new EventParticipant { Name = "Olga", Emailaddress = _organizerEmail, IsOrganizer = true }, new EventParticipant { Name = "Piet", Emailaddress = _participantEmail } },
            };
            var bl = Mvx.IoCProvider.Resolve<IEventBL>();
            // The save runs on a pool thread and is waited on with Result, and the saved detail it
            // returns is handed back.
            return Task.Run(() => bl.SaveEvent(detail, false, true)).Result;
        }

        /// <summary>
        /// The event has a single invitee, so the only non-organizer participant is Piet.
        /// </summary>
        private string ParticipantKey(string title) => _server.Read(_ => Stored(title).Participants.Single(p => !p.IsOrganizer).Key);

        /// <summary>
        /// Piet's phone is started last, but each flow restarts the phone it needs anyway.
        /// </summary>
        private (Phone Organizer, Phone Participant) TwoAccounts() => (SignedUp("Olga", _organizerEmail), SignedUp("Piet", _participantEmail));

        // the participant answers from his list: yes with a remark on the first date, no on the second, likes a location
        private void Answer(Phone participant, string title, Action onFirstDate = null)
        {
            Open(participant, title);
            Assert.False(participant.Current<ParticipantEventViewModel>().HasResponded);
            // RightButtonCommand leads from the event to the availability screen of the first
            // date.
            participant.Do(() => participant.Host.Current is SetDateAvailabilityViewModel, "run RightButtonCommand");
            // The hook runs while the first date's screen is current, before any answer is given.
            onFirstDate?.Invoke();
            // No wait here: after the answer and remark, Right moves on to the second date.
            participant.Do("run YesCommand", "set Remark after eight", "run RightCommand");
            participant.Do(() => participant.Host.Current is SetLocationAvailabilityViewModel, "set Remark not on Fridays", "run NoCommand", "run RightCommand");
            // A "#n.ActionCommand" line runs the command of the row at index n; here that row is
            // Zuiderpark, which gets liked.
            participant.Do(() => participant.Host.Current is ParticipantEventViewModel, "run #" + Row<EventLocationModel>(participant, l => l.Name == "Zuiderpark") + ".ActionCommand", "run RightCommand");
        }

        // the index of a row on screen, as the host's commands count them
        private static int Row<T>(Phone phone, Func<T, bool> match) => CoreHost.Host.Items(phone.Host.Current).ToList().FindIndex(r => r is T row && match(row));

        // restarts the app on this phone and opens the event from the list
        private static void Open(Phone phone, string title)
        {
            phone.Start();
            // Two "back"s go from Settings past AddressBook to the Events tab; the wait lasts
            // until its sections have loaded.
            phone.Do(() => phone.Host.Current is EventsViewModel events && events.Sections != null, "back", "back");
            // The row index of the event with that title opens it.
            phone.Do(() => phone.Host.Current is EventViewModel && ((EventViewModel)phone.Host.Current).Sections != null, "run #" + Row<EventListModel>(phone, r => r.Title == title));
        }

        [Fact]
        public void ParticipantAnswersThenTheOrganizerSeesIt()
        {
            var (organizer, participant) = TwoAccounts();
            Create(organizer, "Dinner");
            var calendar = System.IO.Path.GetTempFileName();
            // One calendar line in the form "start;end;title", 17:00–19:00 on the day of the first
            // date, so it overlaps the 18:00 start.
            System.IO.File.WriteAllText(calendar, DateTime.Today.AddDays(10).ToString("yyyy-MM-dd") + " 17:00;" + DateTime.Today.AddDays(10).ToString("yyyy-MM-dd") + " 19:00;Dentist\n");
            Environment.SetEnvironmentVariable("ZENRIRIA_CALENDAR", calendar);
            try
            {
                // the device calendar's events beside the date
                Answer(participant, "Dinner", () => Assert.Equal("Dentist", participant.Current<SetDateAvailabilityViewModel>().LocalEvents.Single().Title));
            }
            finally
            {
                Environment.SetEnvironmentVariable("ZENRIRIA_CALENDAR", null);
            }
            var stored = Stored("Dinner");
            var piet = stored.Participants.Single(p => p.Name == "Piet");
            Assert.True(piet.HasResponded);
            // Scores follow the answers given in Answer: 1 for the yes on the first date and 3 for
            // the no on the second.
            Assert.Equal(new[] { 1, 3 }, stored.Dates.Select(d => d.Responses.Single(r => r.ParticipantId == piet.Id).ScoreEnum));
            // a remark typed after the answer and one typed before it
            Assert.Equal(new[] { "after eight", "not on Fridays" }, stored.Dates.Select(d => d.Responses.Single(r => r.ParticipantId == piet.Id).Remark));
            // Only Zuiderpark, the second location, has a response, namely Piet's like.
            Assert.Equal(new[] { 0, 1 }, stored.Locations.Select(l => l.Responses.Count));
            Assert.True(participant.Current<ParticipantEventViewModel>().HasResponded);
        }

        [Fact]
        public void EventsListSortKeptAndArchivedOnDemand()
        {
            var (organizer, participant) = TwoAccounts();
            Create(organizer, "Alpha");
            Create(organizer, "Beta");
            EventsViewModel List() => participant.Host.Current as EventsViewModel;
            participant.Start().Do(() => List()?.Events != null, "back", "back");
            // Before any sort is chosen, Beta comes before Alpha.
            Assert.Equal(new[] { "Beta", "Alpha" }, List().Events.Invitations.Select(e => e.Title));
            participant.Do("run SortTitleCommand");
            // The title sort survives the restart because it is stored in this phone's
            // preferences.
            participant.Start().Do(() => List()?.Events != null, "back", "back");
            Assert.Equal(new[] { "Alpha", "Beta" }, List().Events.Invitations.Select(e => e.Title));

            Open(participant, "Beta");
            // Archiving shows a message, which is what the wait looks for.
            participant.Do(() => participant.Message != null, "run ArchiveCommand");
            participant.Start().Do(() => List()?.Events != null, "back", "back");
            Assert.Equal("Beta", List().Events.ArchivedInvitations.Single().Title);
            // Archived events drop out of the list rows until ShowArchivedEventsCommand shows
            // them.
            Assert.DoesNotContain(List().Sections.SelectMany(r => r.Rows), r => r is EventListModel e && e.Title == "Beta");
            participant.Do("run ShowArchivedEventsCommand");
            Assert.Contains(List().Sections.SelectMany(r => r.Rows), r => r is EventListModel e && e.Title == "Beta");

            organizer.Start().Do(() => organizer.Host.Current is EventsViewModel events && events.Events != null, "back", "back");
            // The organizer sees both of his events among his own events.
            Assert.Equal(2, organizer.Current<EventsViewModel>().Events.OrganizerEvents.Count);
        }

        [Fact]
        public void PublicVisitorAnswersThenSaysWhoHeIs()
        {
            var (organizer, _) = TwoAccounts();
            var link = Create(organizer, "Picnic").OpenRegistrationLink;
            // The visitor's phone has no login; only the public registration link leads it to the
            // event.
            var visitor = new Phone().Start();
            visitor.Do(() => visitor.Host.Current is PublicEventViewModel e && e.Sections != null, "open " + link);
            visitor.Do(() => visitor.Host.Current is SetDateAvailabilityPublicEventViewModel, "run RightButtonCommand");
            // Yes on the first date, Maybe on the second, then on to the locations.
            visitor.Do(() => visitor.Host.Current is SetLocationAvailabilityPublicEventViewModel, "run YesCommand", "run RightCommand", "run MaybeCommand", "run RightCommand");
            visitor.Do(() => visitor.Host.Current is WhoAreYouSetAvailabilityPublicEventViewModel, "run #" + Row<EventLocationModel>(visitor, l => l.Name == "Cafe Noord") + ".ActionCommand", "run RightCommand");
            var email = Phone.NewEmailAddress("vera");
            // The exact type check makes sure a subclass of ParticipantEventViewModel does not
            // satisfy the wait.
            visitor.Do(() => visitor.Host.Current?.GetType() == typeof(ParticipantEventViewModel), "set Name Vera", "set EmailAddress " + email, "run SaveCommand");
            var picnic = Stored("Picnic");
            var vera = picnic.Participants.Single(p => p.Emailaddress == email);
            // Yes gives 1 and Maybe gives 2, matching the answers typed above.
            Assert.Equal(new[] { 1, 2 }, picnic.Dates.Select(d => d.Responses.Single(r => r.ParticipantId == vera.Id).ScoreEnum));
            // Cafe Noord, the first location, carries Vera's like and only hers.
            Assert.Equal(vera.Id, picnic.Locations[0].Responses.Single().ParticipantId);
            // Saving the visitor's name and address sends one "Subscribed" mail to that address.
            Assert.Equal(1, Mails(email, "Subscribed"));
        }

        [Fact]
        public void OrganizerSetsAParticipantsAnswers()
        {
            var (organizer, _) = TwoAccounts();
            Create(organizer, "Meeting");
            Open(organizer, "Meeting");
            organizer.Do(() => organizer.Host.Current is SetAvailabilityOrganizerViewModel, "run SetAvailabilityCommand");
            // ClickCommand on Piet's row opens the form for his answers.
            organizer.Do(() => organizer.Host.Current is SetAvailabilityForParticipantViewModel, "run #" + Row<EventParticipantModel>(organizer, p => p.Name == "Piet") + ".ClickCommand");
            var rows = CoreHost.Host.Items(organizer.Host.Current).ToList();
            // The first editable answer row belongs to the first date, and the row after it to the
            // second.
            var first = rows.FindIndex(r => r is Zenriria.Core.Models.View.Event.EditAvailability.DefaultEditAvailabilityForParticipantModel);
            organizer.Do(() => organizer.Host.Current is OrganizerEventViewModel, "set #" + first + ".Score No", "set #" + (first + 1) + ".Score Maybe", "run SaveCommand");
            Assert.Equal(1, Mails(_participantEmail, "Availability"));
            var piet = Stored("Meeting").Participants.Single(p => p.Name == "Piet");
            // No is stored as 3 and Maybe as 2.
            Assert.Equal(new[] { 3, 2 }, Stored("Meeting").Dates.Select(d => d.Responses.Single(r => r.ParticipantId == piet.Id).ScoreEnum));
            Assert.True(piet.HasResponded);
        }

        [Fact]
        public void RemindMeTomorrow()
        {
            var (organizer, participant) = TwoAccounts();
            Create(organizer, "Party");
            Open(participant, "Party");
            participant.Do(() => participant.Host.Current is EventsViewModel, "run LeftButtonCommand", "dialog 2");
            // Option 2 of the dialog sets the reminder to 9:00 tomorrow, counted from today's
            // date.
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(9), Stored("Party").Participants.Single(p => p.Name == "Piet").RemindAt);
        }

        [Fact]
        public void FinalDateWithAMessage()
        {
            var (organizer, _) = TwoAccounts();
            Create(organizer, "Dinner");
            Open(organizer, "Dinner");
            organizer.Do(() => organizer.Host.Current is FinalizeEventViewModel, "run SetFinalDateCommand");
            // Only the first date starts at 18:00 and also has an end time, so that is the date
            // picked, together with Zuiderpark.
            organizer.Do("run #" + Row<EventDateModel>(organizer, d => d.EventDate.StartDateTime.Hour == 18 && d.EventDate.EndDateTime != null) + ".ActionCommand",
                "run #" + Row<EventLocationModel>(organizer, l => l.Name == "Zuiderpark") + ".ActionCommand");
            organizer.Do(() => organizer.Host.Current is FinalizeEventSendMessageViewModel, "run RightCommand");
            organizer.Do(() => organizer.Host.Current is OrganizerEventViewModel, "set Message See you there", "run RightCommand");
            var dinner = Stored("Dinner");
            // Finalizing marks the event completed and stores the picks shown on screen.
            Assert.Equal(PlannerEventStore.Completed, dinner.EventStatus);
            Assert.Equal(new[] { true, false }, dinner.Dates.Select(d => d.Picked));
            Assert.Equal(new[] { false, true }, dinner.Locations.Select(l => l.Picked));
            // The participant's mail ends with the picked location followed by the typed message.
            Assert.EndsWith("Zuiderpark See you there", _server.LastMail(_participantEmail));
            // Only waits: the completed row appears once the screen has reloaded.
            organizer.Do(() => organizer.Current<OrganizerEventViewModel>().Sections.Any(s => s.Rows.Any(r => r is Zenriria.Core.Models.View.Event.Completed.EventCompletedModel)));
        }

        [Fact]
        public void RosterAfterTheAnswersAndClosedRegistrationDates()
        {
            var (organizer, participant) = TwoAccounts();
            Create(organizer, "Shifts", EventType.Rosterpoll);
            // Answer leaves Piet's yes on the first date and his no on the second.
            Answer(participant, "Shifts");
            Open(organizer, "Shifts");
            organizer.Do(() => organizer.Host.Current is FinalizeRosterEventViewModel, "run RosterCommand");
            // Ticking Piet's box and pressing Right moves on to the next finalize step.
            organizer.Do(() => organizer.Host.Current is NextFinalizeRosterEventViewModel, "run SelectedCommand #" + Row<Zenriria.Core.Models.View.Roster.FinalizeRosterCheckboxModel>(organizer, p => p.Name == "Piet"), "run RightCommand");
            organizer.Do(() => organizer.Host.Current is OrganizerEventViewModel, "run RightCommand");
            var shifts = Stored("Shifts");
            Assert.Equal(PlannerEventStore.Completed, shifts.EventStatus);
            // Piet lands on the first date, the only one he said yes to, and the second date stays
            // empty.
            Assert.Equal(shifts.Participants.Single(p => p.Name == "Piet").Id, shifts.Dates[0].Availabilities.Single().ParticipantId);
            Assert.Empty(shifts.Dates[1].Availabilities);

            Create(organizer, "Course", EventType.Subscription);
            Open(organizer, "Course");
            organizer.Do(() => organizer.Host.Current is FinalizeRegistrationEventViewModel, "run CloseAndOpenDatesCommand");
            // The date row without an end time is the second date, so only that one is picked.
            organizer.Do(() => organizer.Host.Current is OrganizerEventViewModel, "run #" + Row<EventDateModel>(organizer, d => d.EventDate.EndDateTime == null) + ".ActionCommand", "run RightCommand");
            Assert.Equal(new[] { false, true }, Stored("Course").Dates.Select(d => d.Picked));
        }

        [Fact]
        public void ReminderGoesToWhoHasNotAnsweredAndAMessageToAll()
        {
            var (organizer, participant) = TwoAccounts();
            Create(organizer, "Quiz");
            // Each send runs the chosen command, confirms with SendCommand and waits to be back on
            // the organizer's event.
            void Send(string command) => organizer.Do(() => organizer.Host.Current is OrganizerEventViewModel, command, "run SendCommand");
            Open(organizer, "Quiz");
            Send("run SendReminderCommand");
            // Piet hasn't answered yet, so the reminder reaches him.
            Assert.Equal(1, Mails(_participantEmail, "Message"));
            Answer(participant, "Quiz");
            Open(organizer, "Quiz");
            Send("run SendReminderCommand");
            // After his answer the reminder skips him, and his count stays at 1.
            Assert.Equal(1, Mails(_participantEmail, "Message"));
            Send("run SendMessageCommand");
            Assert.Equal(2, Mails(_participantEmail, "Message"));
            // A message to everyone reaches Piet but not the organizer himself.
            Assert.Equal(0, Mails(_organizerEmail, "Message"));
        }

        [Fact]
        public void ChatNewEditAndDelete()
        {
            var (organizer, participant) = TwoAccounts();
            Create(organizer, "Chat");
            Answer(participant, "Chat");
            // The index of the first chat row, or -1 while none is shown yet.
            int Chat() => Row<EventChatModel>(participant, c => true);
            participant.Do(() => Chat() >= 0, "run AddNewChatMessageCommand Hello all");
            // Option 1 opens an edit field; the new text is saved with option 0, and the stored
            // message becomes modified.
            participant.Do(() => Stored("Chat").Messages.Single().Modified, "run ChatOptionsCommand #" + Chat(), "dialog 1", "set field Hello everyone", "dialog 0");
            Assert.Equal("Hello everyone", Stored("Chat").Messages.Single().Body);
            // Option 0 twice deletes the message; it stays stored with its Deleted flag set.
            participant.Do(() => Stored("Chat").Messages.Single().Deleted, "run ChatOptionsCommand #" + Chat(), "dialog 0", "dialog 0");
        }

        [Fact]
        public void CancelWithAMessageToEveryone()
        {
            var (organizer, _) = TwoAccounts();
            Create(organizer, "Trip");
            Open(organizer, "Trip");
            organizer.Do(() => organizer.Host.Current is EventDetailCancelViewModel, "run CancelEventCommand");
            // Confirming with option 0 cancels the event, and the cancel message ends the mail
            // sent to the participant.
            organizer.Do(() => Stored("Trip").EventStatus == PlannerEventStore.Cancelled, "set Message It will rain", "run ConfirmCancelCommand", "dialog 0");
            Assert.EndsWith("It will rain", _server.LastMail(_participantEmail));
        }

        [Fact]
        public void FinalDateIntoTheCalendarAndRouteToTheLocation()
        {
            // An empty temp file serves as the device calendar, and the date gets written to it.
            var calendar = System.IO.Path.GetTempFileName();
            Environment.SetEnvironmentVariable("ZENRIRIA_CALENDAR", calendar);
            try
            {
                var (organizer, participant) = TwoAccounts();
                var detail = Create(organizer, "Concert");
                // Picks the second date and the first location, then finalizes straight through
                // IEventBL without the screens.
                detail.Dates[1].Picked = detail.Locations[0].Picked = true;
                var bl = Mvx.IoCProvider.Resolve<IEventBL>();
                Task.Run(() => bl.FinalizeSingleEvent(detail, null, false)).Wait();
                Open(participant, "Concert");
                participant.Do(() => participant.Host.Current is AddToAgendaViewModel, "run AddToAgendaCommand");
                // Adds the finalized date to the calendar and asks for a route to the picked
                // location.
                participant.Do("run AddDateToAgendaCommand #" + Row<EventDateModel>(participant, d => true), "run NavigateToLocationCommand #" + Row<EventLocationModel>(participant, l => true));
                // The written line uses the same semicolon-separated layout as the calendar file
                // in the first test.
                Assert.EndsWith(";Concert", System.IO.File.ReadAllLines(calendar).Single());
            }
            finally
            {
                Environment.SetEnvironmentVariable("ZENRIRIA_CALENDAR", null);
            }
        }

        [Fact]
        public void LinksAndPushOpenTheRightScreen()
        {
            var (organizer, _) = TwoAccounts();
            var detail = Create(organizer, "Links");
            // A push with the organizer key opens the organizer's view of the event, and one with
            // a participant key the participant's view.
            organizer.Do(() => organizer.Host.Current is OrganizerEventViewModel e && e.Sections != null, "push organizer " + detail.Organizer.OrganizerKey);
            organizer.Do(() => organizer.Host.Current is ParticipantEventViewModel e && e.Sections != null, "push participant " + ParticipantKey("Links"));
            organizer.Do(() => organizer.Host.Current is PublicEventViewModel e && e.Sections != null, "open " + detail.OpenRegistrationLink);
            // The public link is turned into a participant link: "/public/" becomes
            // "/participant/", and its last segment is swapped for Piet's key.
            organizer.Do(() => organizer.Host.Current is ParticipantEventViewModel e && e.Sections != null, "open " + detail.OpenRegistrationLink.Replace("/public/", "/participant/").Replace(detail.OpenRegistrationLink.Split('/').Last(), ParticipantKey("Links")));
        }

        [Fact]
        public void ParticipantLikesShareContactSortAndEndsParticipation()
        {
            var (organizer, participant) = TwoAccounts();
            Create(organizer, "Walk");
            Answer(participant, "Walk");
            // Liking Cafe Noord gives the first location its first response.
            participant.Do(() => Stored("Walk").Locations[0].Responses.Count == 1, "run LikeLocationCommand #" + Row<EventLocationModel>(participant, l => l.Name == "Cafe Noord"));
            participant.Do("run ShareCommand");
            // The shared URL has as many slash-separated segments as a registration link taken
            // from a second event.
            Assert.Equal(Create(organizer, "Other").OpenRegistrationLink.Split('/').Length, ((Zenriria.Core.Models.Message.Share.InteractionShareModel)participant.Host.LastInteraction).Model.Url.Split('/').Length);
            participant.Do("run ContactOrganizerCommand");
            Assert.Equal(_organizerEmail, ((Zenriria.Core.Models.Message.InteractionSendEmailModel)participant.Host.LastInteraction).OrganizerEmail);
            participant.Do("run SortByAvailabilityCommand");
            // The chosen date sort is kept in the local settings.
            Assert.Equal(Shared.Models.Enums.Sort.EventDatesSort.Availability, Mvx.IoCProvider.Resolve<ILocalSettingsBL>().GetEventDatesSort());
            // Ending participation with option 0 removes Piet from the event and sends the
            // organizer a "Retreated" mail.
            participant.Do(() => !Stored("Walk").Participants.Any(p => p.Name == "Piet"), "run EndParticipationCommand", "dialog 0");
            Assert.Equal(1, Mails(_organizerEmail, "Retreated"));
        }

        [Fact]
        public void OrganizerDeletesAnEvent()
        {
            var (organizer, _) = TwoAccounts();
            Create(organizer, "Gone");
            Open(organizer, "Gone");
            // Deleting with option 0 returns to the list and removes the event from the store.
            organizer.Do(() => organizer.Host.Current is EventsViewModel, "run DeleteEventCommand", "dialog 0");
            Assert.DoesNotContain(_server.Read(_ => Store.Events.ToList()), e => e.Title == "Gone");
        }

        [Fact]
        public void AnonymousOrganizerOpensHisEventFromHome()
        {
            var phone = new Phone().Start();
            // Create restarts this unsigned phone, so the event is saved without a logged-in
            // account.
            var detail = Create(phone, "Anonymous");
            // The organizer key is stored as the anonymous event in this phone's preferences,
            // which is where Home's ShowAnonymousEvent looks for it.
            new Zenriria.Core.Services.LocalSettings.LocalSettingsService().SetString(Shared.Core.Interface.LocalSettingsKeys.AnonymousEvent, detail.Organizer.OrganizerKey);
            phone.Do(() => phone.Host.Current is OrganizerEventViewModel e && e.Sections != null, "run ShowAnonymousEvent");
            // The pending dialog mentions the organizer's address.
            Assert.Contains(_organizerEmail, phone.Host.Dialogs.Pending?.Text);
            phone.Do(() => phone.Host.Current is Zenriria.Core.ViewModels.Home.HomeViewModel, "dialog no", "back");
        }

        [Fact]
        public void OnlyTheOrganizerKeyManagesAndAYesMustFitTheMaximum()
        {
            var (organizer, _) = TwoAccounts();
            var detail = Create(organizer, "Guarded");
            var bl = Mvx.IoCProvider.Resolve<IEventBL>();
            // Loaded by participant key, the event comes without the organizer key.
            var asParticipant = Task.Run(() => bl.GetParticipantEvent(ParticipantKey("Guarded"))).Result;
            Assert.Null(asParticipant.Organizer.OrganizerKey);
            // Wait wraps the failure, and GetBaseException unwraps it down to the DTPException.
            var refused = Assert.ThrowsAny<Exception>(() => Task.Run(() => bl.CancelEvent(asParticipant, "no")).Wait()).GetBaseException();
            Assert.Equal("Access_denied", Assert.IsAssignableFrom<Shared.Core.Exceptions.DTPException>(refused).TranslationKey);

            // one yes per participant: the organizer's second yes is refused, and his answers stay as they were
            detail.MaxPerParticipant = 1;
            // Saved with the limit of one, and the test carries on with the detail that SaveEvent
            // returns.
            detail = Task.Run(() => bl.SaveEvent(detail, false, false)).Result;
            // A yes on both dates asks for two, one more than the limit allows.
            detail.Dates.ForEach(d => d.UpdateResponse(detail, detail.Participant, EventScore.Yes));
            refused = Assert.ThrowsAny<Exception>(() => Task.Run(() => bl.SetAvailability(detail)).Wait()).GetBaseException();
            Assert.Equal("MaxParticipantSubscriptionsExceeded", ((Shared.Core.Exceptions.DTPException)refused).TranslationKey);
            Assert.All(Stored("Guarded").Dates, d => Assert.Empty(d.Responses));
        }
    }
}
