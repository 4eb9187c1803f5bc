/*
 * Runs event scenarios end to end against the server fixture. Each test first creates the
 * organizer's event through the BL, then logs in through AccountBL as the user who acts. It then
 * types a script into the app with DeviceScript.Run, which keeps the stored login, and checks the
 * printed screens and the mails the fixture recorded. Tests that switch from invitee to organizer
 * log in again between Runs. Every Run starts the app afresh, so each script first opens the event
 * again from the list.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using Zenriria.BL;
using Zenriria.Core.Constants;
using Zenriria.Model;
using static Zenriria.Tests.DeviceScript;

namespace Zenriria.Tests
{
    /// <summary>
    /// The event jobs of the v1 app, on the device stand-in from the launcher, against the server stand-in.
    /// The organizer's events are made through the BL; the device is logged in as the user who acts.
    /// </summary>
    public class EventJobTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Used to create users, read recorded mails and outbox state, and build the expected share
        /// link from the fixture's URL.
        /// </summary>
        private readonly ServerFixture server;
        /// <summary>
        /// xUnit builds a new class instance for each test, so these three addresses are created
        /// again for every test.
        /// </summary>
        private readonly string olga = ServerFixture.NewEmailAddress("olga"), piet = ServerFixture.NewEmailAddress("piet"), eve = ServerFixture.NewEmailAddress("eve");

        public EventJobTests(ServerFixture server)
        {
            this.server = server;
            DeviceScript.UseAppResources();
        }

        // the screens printed after the typed commands
        private static string Run(string commands)
        {
            // A leading wait lets the app finish starting before the commands. The cut keeps the
            // output from the first echoed command, dropping the start screen and the newline
            // before it.
            var screen = DeviceScript.Run("wait\n" + commands);
            return screen.Substring(screen.IndexOf("\n> ") + 1);
        }

        private static Task LogIn(string emailAddress)
        {
            // Logging in through the BL, not the app's screens, decides whose events the next Run
            // shows.
            return new AccountBL().LoginUser(new LoginUser { EmailAddress = emailAddress, Password = "secret", DeviceType = Core.Enumeration.DeviceType.Android });
        }

        // Olga's event with two dates and two locations, sent to Piet and Eve; Eve answers all dates with this score
        private async Task<EventDetail> NewEvent(EventTypes type = EventTypes.Schedule, int? eveScore = null)
        {
            // The organizer is created before the event is edited, and both invitees are created
            // only afterwards.
            await server.User("Olga", olga);
            var eventDetail = new EventDetail { Title = "Dinner", Description = "At my place", Category = "dinner", Status = EventStatus.New, Type = type };
            eventDetail.Organizer.Name = "Olga";
            eventDetail.Dates.Add(new EventDate { StartDateTime = new DateTime(2027, 1, 15, 19, 0, 0) });
            eventDetail.Dates.Add(new EventDate { StartDateTime = new DateTime(2027, 1, 16, 19, 0, 0) });
            eventDetail.Locations.Add(new EventLocation { Name = "Dam Square", Address = "Dam, Amsterdam" });
            eventDetail.Locations.Add(new EventLocation { Name = "Utrecht", Address = "Utrecht" });
            eventDetail.Participants.Add(new Participant { Name = "Piet", Emailaddress = piet });
            eventDetail.Participants.Add(new Participant { Name = "Eve", Emailaddress = eve });
            // EditEvent returns the stored event. Its participants carry the keys that the answer
            // step below and the notification test use.
            var created = await new EventBL().EditEvent(eventDetail);
            await server.User("Piet", piet);
            await server.User("Eve", eve);
            if (eveScore != null)
            {
                // The second invitee's participant key opens the event as that participant, so the
                // answers below are saved in that participant's name.
                var view = await new EventBL().GetEvent(new EventKeys { ParticipantKey = created.Participants.Single(p => p.Emailaddress == eve).Key });
                var vote = new EventLocationResponse { Score = 1 };
                // Every date gets the same given score and every location a vote with score 1. For
                // example, eveScore 100 gives a yes to both dates and a vote to both locations.
                await new EventBL().SetAvailability(view, view.Dates.Select(d => new AvailabilityEditResponse(d, new Response { Score = eveScore.Value })).ToList(),
                    view.Locations.Select(l => new AvailabilityEditLocationResponse(l, vote)).ToList());
            }
            return created;
        }

        [Fact]
        public async Task EventListShowsTheInvitationAndOpensIt()
        {
            await NewEvent();
            await LogIn(piet);

            // The invitation shows under its header with the organizer's name and status, and the
            // list load also shows a toast.
            var list = Run("menu 10\nwait\n");
            Assert.Contains("listHeaderText TextView \"INVITATIONS\"", list);
            Assert.Contains("eventStatusTextView TextView \"Olga - Invitations sent\"", list);
            Assert.Contains("toast: ", list);

            // This second Run starts the app anew, so opening the invitation depends only on the
            // stored login.
            var detail = Run("pick ListView 3\nwait\n");
            Assert.Contains("fragments: EventFragment", detail);
            Assert.Contains("listViewEventCommonExtendedDescription TextView \"At my place\"", detail);
        }

        [Fact]
        public async Task OrganizerSortsDatesByAvailabilityAndTheDeviceKeepsIt()
        {
            // The second invitee first answers both dates with 0. Only the second date is then
            // raised to 100, so it ends with the better availability.
            await NewEvent(eveScore: 0);
            var eveView = await new EventBL().GetEvent((await new EventListBL().GetEventList()).Invitations.Single());
            // Passing only one date response and no location responses changes just that date.
            await new EventBL().SetAvailability(eveView, new[] { new AvailabilityEditResponse(eveView.Dates[1], new Response { Score = 100 }) }.ToList(), null);
            await LogIn(olga);

            // After the header tap, the later date is printed before the earlier one because it
            // has the higher score.
            var sorted = Last(Run("pick ListView 1\nwait\ntap listHeaderEditText#1\n"));
            Assert.Contains("\"Sort by dates\"", sorted);
            Assert.True(sorted.IndexOf("Sat 16 Jan 2027") < sorted.IndexOf("Fri 15 Jan 2027"));

            // A fresh Run keeps the same label and order, so the sort choice outlives the app
            // restart.
            var again = Last(Run("pick ListView 1\nwait\n"));
            Assert.Contains("\"Sort by dates\"", again);
            Assert.True(again.IndexOf("Sat 16 Jan 2027") < again.IndexOf("Fri 15 Jan 2027"));
        }

        [Fact]
        public async Task ParticipantAnswersTwoDatesDifferentlyAndOrganizerSeesIt()
        {
            await NewEvent();
            await LogIn(piet);
            // The invitee answers no to the second date and gives it the remark busy; the save
            // then shows the edit screen's title.
            var saved = Run("pick ListView 3\nwait\ntap Button\ntap listViewEventAvailabilityEventNo#2\ntap listViewEventAvailabilityEventRemark#2\n"
                + "type listViewEventAvailabilityEventRemarkEditText busy\nmenu 11\nwait\n");
            Assert.Contains("listViewEditItemTitle TextView \"Edit availability\"", saved);

            await LogIn(olga);
            // Logged in as the organizer, opening that date shows the invitee's name, the remark
            // and the no drawable.
            var dateDetail = Run("pick ListView 1\nwait\npick ListView 3\n");
            Assert.Contains("fragments: EventDateFragment", dateDetail);
            Assert.Contains("listViewEventDateAvailabilityRemarkName TextView \"Piet\"", dateDetail);
            Assert.Contains("listViewEventDateAvailabilityRemarkRemark TextView \"busy\"", dateDetail);
            Assert.Contains("<drawable/availability_no>", dateDetail);
        }

        [Fact]
        public async Task ParticipantStaysOnTheAnswersWhenTheServerRefusesThem()
        {
            var created = await NewEvent();
            await LogIn(piet);

            // the organizer cancels while Piet answers
            var screen = DeviceScript.Run("wait\npick ListView 3\nwait\ntap Button", () => Task.Run(() => new EventBL().CancelEvent(created, "Sorry")).Wait(), "menu 11\nwait");
            // When the save is refused, the last screen is still the availability activity with an
            // error dialog over it.
            Assert.StartsWith("wait\n== SetAvailabilityActivity", Last(screen));
            Assert.Contains("dialog: Zenriria | An unknown error has occurred", Last(screen));
        }

        [Fact]
        public async Task ParticipantVotesALocationFromItsDetail()
        {
            await NewEvent();
            await LogIn(piet);

            // Voting the second location from its detail screen shows one vote and the yes
            // drawable.
            var location = Run("pick ListView 3\nwait\npick ListView 9\ntap listViewEditItemTitle\ntap listViewEventLocationAvailabilityButtonsVote#2\nmenu 11\nwait\n");
            Assert.Contains("fragments: LocationDetailFragment", location);
            Assert.Contains("listViewEventLocationItemLocationVotes TextView \"1 vote\"", location);
            Assert.Contains("<drawable/vote_yes>", location);
        }

        [Fact]
        public async Task DateAndLocationDetailListTheAnswers()
        {
            // With score 50 for both dates, the second invitee is listed as responded and the
            // first as not responded.
            await NewEvent(eveScore: 50);
            await LogIn(olga);

            var date = Run("pick ListView 1\nwait\npick ListView 2\n");
            Assert.Contains("\"RESPONDED\"", date);
            Assert.Contains("listViewEventDateAvailabilityName TextView \"Eve\"", date);
            Assert.Contains("\"NOT RESPONDED\"", date);

            var location = Run("pick ListView 1\nwait\npick ListView 5\n");
            Assert.Contains("\"PARTICIPANTS\"", location);
            Assert.Contains("listViewEventDateAvailabilityName TextView \"Eve\"", location);
        }

        [Fact]
        public async Task ParticipantAddsAndEditsACommentThatTheOrganizerRemoves()
        {
            var created = await NewEvent();
            await LogIn(piet);

            // Saving the comment screen with no text shows the Comment required dialog.
            var empty = Run("pick ListView 3\nwait\ntap listViewEditItemTitle#3\nmenu 11\nwait\n");
            Assert.Contains("dialog: Zenriria | Comment required", empty);

            // The comment is added, then tapped and saved again with a longer body, so the list
            // must show only the edited text.
            var added = Run("pick ListView 3\nwait\ntap listViewEditItemTitle#3\ntype BodyEditText See you\nmenu 11\nwait\n"
                + "tap listViewEventMessageBody\ntype BodyEditText See you soon\nmenu 11\nwait\n");
            Assert.Contains("listViewEventMessageBody TextView \"See you soon\"", added);

            // RefreshEvent reloads the organizer's copy so that Messages holds the invitee's
            // comment, the only one there.
            var organizer = await new EventBL().RefreshEvent(created);
            await new EventBL().RemoveMessage(organizer, organizer.Messages.Single());
            var removed = Run("pick ListView 3\nwait\n");
            // The removed comment stays in the invitee's list, shown with a replacement text.
            Assert.Contains("listViewEventMessageBody TextView \"This comment was removed by the organizer\"", Last(removed));
        }

        [Fact]
        public async Task NotificationOpensTheEventFromItsKeys()
        {
            var created = await NewEvent();
            var key = created.Participants.Single(p => p.Emailaddress == piet).Key;
            await LogIn(piet);

            // The pushed notification carries the participant key, and the type value is passed as
            // it stands. Opening the notification must reach the event detail without going
            // through the list.
            var screen = Run("push type=_0025_0040_has_invited_you_to_the_event__0027_0025_0040_0027 participantKey=" + key + " title=Dinner organizerName=Olga\n"
                + "notification 1\nwait\n");
            Assert.Contains("fragments: EventFragment", screen);
            Assert.Contains("listViewEventCommonExtendedTitle TextView \"Dinner\"", screen);
        }

        [Fact]
        public async Task OrganizerSetsTheFinalDateAndLocation()
        {
            await NewEvent(eveScore: 100);
            await LogIn(olga);

            // Confirming with no date picked shows the Select a date dialog.
            var unpicked = Run("pick ListView 1\nwait\nmenu 12\nmenu 40\nwait\n");
            Assert.Contains("dialog: Zenriria | Select a date", unpicked);

            // Picks the second date and the first location and confirms. The toast names both, and
            // the navigation intent uses the location's address, not its name.
            var final = Run("pick ListView 1\nwait\nmenu 12\ntap listViewSetFinalDateButton#2\ntap listViewEventLocationSetPickButton#1\nmenu 40\nwait\n"
                + "tap listViewSingleRowTextView\nwait\ntap listViewEventCommonExtendedNavigation\n");
            Assert.Contains("toast: Final date of Dinner set to Sat 16 Jan 2027 19:00, Dam Square", final);
            Assert.Contains("intent sent: android.intent.action.VIEW geo:0,0?q=Dam, Amsterdam", final);
            // The second invitee is mailed about the final date.
            Assert.Equal("Final date: Dinner", server.LastMail(eve).Subject);
            // An empty script only starts the app, and the list then shows the new status.
            Assert.Contains("eventStatusTextView TextView \"Final date set\"", Run(""));
        }

        [Fact]
        public async Task ParticipantEditsAvailabilityAfterTheFinalDateWhileAnswersStayOpen()
        {
            var created = await NewEvent();
            // OptionAlwaysAllowResponses is saved with EditEvent before the first date and
            // location are picked and the event is set.
            created.OptionAlwaysAllowResponses = true;
            var organizer = await new EventBL().EditEvent(created);
            organizer.Dates[0].Picked = organizer.Locations[0].Picked = true;
            await new EventBL().SetEvent(organizer, "");
            await LogIn(piet);

            // After the final date, the invitee can still open the availability screen, which
            // lists both locations under a single header.
            var screen = Last(Run("pick ListView 3\nwait\npick ListView 3\n"));
            Assert.Contains("== SetAvailabilityActivity", screen);
            Assert.Single(Regex.Matches(screen, "\"LOCATIONS\""));
            Assert.Contains("listViewEventLocationAvailabilityName TextView \"Dam Square\"", screen);
            Assert.Contains("listViewEventLocationAvailabilityName TextView \"Utrecht\"", screen);
        }

        [Fact]
        public async Task ClosingASubscriptionDateListsItsParticipants()
        {
            // A subscription event where the second invitee has said yes to both dates.
            await NewEvent(EventTypes.Subscription, eveScore: 100);
            await LogIn(olga);

            var screen = Run("pick ListView 1\nwait\nmenu 12\npick ListView 2\n");
            Assert.Contains("fragments: EventSetFragment", screen);
            Assert.Contains("listViewEventDateAvailabilityName TextView \"Eve\"", screen);

            // Closing the first date shows a toast naming it. Afterwards the first invitee can
            // answer only the second date, and subscribing to it mails the organizer.
            var closed = Run("pick ListView 1\nwait\nmenu 12\npick ListView 2\nmenu 40\nwait\n");
            Assert.Contains("toast: Fri 15 Jan 2027 19:00 closed", closed);

            await LogIn(piet);
            var open = Run("pick ListView 3\nwait\ntap Button\n");
            Assert.Contains("listViewEventAvailabilitySubscriptionDate TextView \"Sat 16 Jan", open);
            Assert.DoesNotContain("Fri 15 Jan", Last(open));
            Run("pick ListView 3\nwait\ntap Button\ntap listViewEventAvailabilitySubscriptionYes\nmenu 11\nwait\n");
            Assert.Equal("Response: Dinner", server.LastMail(olga).Subject);
        }

        [Fact]
        public async Task SchedulingARegistrationDateKeepsTheEventOpen()
        {
            await NewEvent(EventTypes.Registration);
            await LogIn(olga);

            // Scheduling participants on a registration date sends no final-date mail to the
            // second invitee. The first invitee can still respond afterwards, which mails the
            // organizer.
            var scheduled = Run("pick ListView 1\nwait\nmenu 12\npick ListView 2\ntap listViewEventSetDateRegistrationButtonsYes#2\nmenu 40\nwait\n");
            Assert.Contains("toast: Participants scheduled on Fri 15 Jan 2027 19:00", scheduled);
            Assert.False(server.Read(state => state.Outbox.Any(mail => mail.To == eve && mail.Subject.StartsWith("Final date"))));

            await LogIn(piet);
            Run("pick ListView 3\nwait\ntap Button\nmenu 11\nwait\n");
            Assert.Equal("Response: Dinner", server.LastMail(olga).Subject);
        }

        [Fact]
        public async Task OrganizerCancelsWithAReason()
        {
            await NewEvent();
            await LogIn(olga);

            // The typed reason, sent after the dialog is confirmed, becomes the body of the mail
            // to the invitee.
            var screen = Run("pick ListView 1\nwait\nmenu 14\ntype event_cancel_remark_reason Sorry, no dinner\nmenu 11\ndialog positive\nwait\n");
            Assert.Contains("toast: Dinner has been cancelled", screen);
            Assert.Equal("Sorry, no dinner", server.LastMail(piet).Body);
        }

        [Fact]
        public async Task OrganizerDeletesAndParticipantHidesAfterConfirming()
        {
            await NewEvent();
            await LogIn(piet);
            // The invitee hides the event and goes back. The event is then found again through the
            // entry for hidden invitations.
            var hidden = Run("pick ListView 3\nwait\nmenu 70\nback\nwait\npick ListView 4\npick ListView 5\nwait\n");
            Assert.Contains("toast: Event hidden", hidden);
            Assert.Contains("listViewEditItemTitle TextView \"Show hidden invitations\"", hidden);
            Assert.Contains("fragments: EventFragment", Last(hidden));

            await LogIn(olga);
            // Deleting needs the dialog confirmed, and after that the last screen has no event
            // title rows.
            var deleted = Run("pick ListView 1\nwait\nmenu 15\ndialog positive\nwait\n");
            Assert.Contains("toast: Dinner removed", deleted);
            Assert.DoesNotContain("eventTitleTextView", Last(deleted));
        }

        [Fact]
        public async Task OrganizerSharesTheRegistrationLink()
        {
            await NewEvent();
            await LogIn(olga);
            // The installed-apps variable makes the device report that package, so its share
            // option can be tapped. It is reset in finally so that later tests see no such app.
            System.Environment.SetEnvironmentVariable("ANDROID_INSTALLED_APPS", "com.whatsapp.App");
            try
            {
                var screen = Run("pick ListView 1\nwait\nmenu 60\nwait\ntap WhatsappRelativeLayout\ntap OpenRegistrationCopyButton\n");
                // The copied link starts with the fixture's URL and the registration path, and the
                // send intent targets the package.
                Assert.Contains("clipboard: " + server.Url + "/event/register/", screen);
                Assert.Contains("intent sent: android.intent.action.SEND text/plain com.whatsapp", screen);
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("ANDROID_INSTALLED_APPS", null);
            }
        }

        [Fact]
        public async Task ReminderReachesOnlyWhoHasNotResponded()
        {
            // The second invitee has already answered both dates, so only the first invitee should
            // get the message sent through the option picked in the spinner.
            await NewEvent(eveScore: 100);
            await LogIn(olga);

            var screen = Run("pick ListView 1\nwait\nmenu 16\npick TypeSpinner 1\ntype BodyEditText Please answer\nmenu 11\nwait\n");
            Assert.Contains("toast: Message sent to the participants of Dinner", screen);
            Assert.Equal("Please answer", server.LastMail(piet).Body);
            // The second invitee's last mail must be some other mail, not this message.
            Assert.NotEqual("Please answer", server.LastMail(eve).Body);
        }
    }
}
