/*
 * Tests event creation and the Calendar tab end to end: each test signs up or seeds a user on the
 * shared server fixture, runs command scripts through DeviceScript, and checks both the printed
 * screens and the server's stored events and mails. The constructor writes a fresh content folder
 * holding one address-book contact and three calendar events, and points ContentResolver at it.
 * Dispose puts the previous folder back. Helpers build script steps: Touch turns a day and a pixel
 * offset into calendar coordinates, Row finds a list row by its title, and CreateInWizard scripts
 * a full wizard run for tests that only need an existing event.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using Zenriria.Core.Constants;
using Zenriria.DAL;
using Zenriria.Model;
using static Zenriria.Tests.DeviceScript;

namespace Zenriria.Tests
{
    /// <summary>
    /// Creating and editing an event (the step wizard and the single-page editor) and the Calendar tab
    /// (agenda, device calendar, instructions, add mode); each job typed on the device stand-in from the app's launcher.
    /// </summary>
    public class WizardCalendarJobTests : IClassFixture<ServerFixture>, IDisposable
    {
        private readonly ServerFixture server;
        /// <summary>
        /// Read while the instance is built, before the constructor replaces Folder, so Dispose can
        /// put back whatever the previous test left.
        /// </summary>
        private readonly string previousContent = Android.Content.ContentResolver.Folder;
        /// <summary>
        /// A new Guid per instance, and xUnit builds a new instance for each test, so no two tests
        /// share device files.
        /// </summary>
        private readonly string content = Path.Combine(Path.GetTempPath(), "zenriria-content-" + Guid.NewGuid().ToString("N"));

        // the calendar's grid on the stand-in's screen (density 2): 40dp of hours, 3 days, an hour is 60dp high,
        // scrolled to the hour of now
        private const int HourColumn = 80, DayWidth = 213, HourHeight = 120;
        /// <summary>
        /// Read once per test run, so expected dates and touched slots agree with the grid's scroll
        /// position even if the clock moves on during a test.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;
        private static readonly int Hour = DateTime.Now.Hour;

        public WizardCalendarJobTests(ServerFixture server)
        {
            this.server = server;
            DeviceScript.UseAppResources();
            // Every test starts at Kitkat; tests that need the single-page editor lower it only
            // around their own Run.
            Android.OS.Build.VERSION.SdkInt = Android.OS.BuildVersionCodes.Kitkat;

            // the device's address book and calendar
            Directory.CreateDirectory(Path.Combine(content, "com.android.contacts", "data"));
            Directory.CreateDirectory(Path.Combine(content, "com.android.calendar"));
            // The one address-book entry; picking contact 0 from the address book selects it and
            // no other.
            File.WriteAllText(Path.Combine(content, "com.android.contacts", "data", "emails.json"),
                "[{\"_id\":1,\"display_name\":\"Dora Device\",\"data1\":\"dora@mail.example\"}]");
            // DateTime.Today has local kind, so the offset and the epoch milliseconds follow the
            // local time zone.
            long Ms(DateTime t) => new DateTimeOffset(t).ToUnixTimeMilliseconds();
            // away from this hour, where the tests touch the calendar
            var free = Hour < 12 ? 14 : 2;
            // Dentist falls on tomorrow and Football on the day after, inside the first three-day
            // view; Holiday is a whole day four days ahead, only visible after moving forward.
            var events = new[] {
                new { _id = 1, title = "Dentist", dtstart = Ms(Today.AddDays(1).AddHours(free)), dtend = Ms(Today.AddDays(1).AddHours(free + 1)), allDay = 0 },
                new { _id = 2, title = "Football", dtstart = Ms(Today.AddDays(2).AddHours(free)), dtend = Ms(Today.AddDays(2).AddHours(free + 2)), allDay = 0 },
                new { _id = 3, title = "Holiday", dtstart = Ms(Today.AddDays(4)), dtend = Ms(Today.AddDays(5)), allDay = 1 } };
            File.WriteAllText(Path.Combine(content, "com.android.calendar", "events.json"), JsonSerializer.Serialize(events));
            // Set only after both files exist, so the contact load below reads the complete
            // folder.
            Android.Content.ContentResolver.Folder = content;
            // the app reads the device's address book once a process: read it again, as a new start would
            Zenriria.AL.LocalContactsHelper.LoadLocalContactsAsync(new Android.App.Activity(), true).Wait();
        }

        public void Dispose()
        {
            // Restored before the folder is deleted, so nothing keeps pointing ContentResolver at
            // a removed directory.
            Android.Content.ContentResolver.Folder = previousContent;
            Directory.Delete(content, true);
            // Also resets the SDK level when a test fails between lowering and restoring it.
            Android.OS.Build.VERSION.SdkInt = Android.OS.BuildVersionCodes.Kitkat;
        }

        // starts the app on the device, logged in as the stored user, and types the script; what the device printed
        private static string Run(params object[] steps)
        {
            // The 20 LoggedIn steps go first, so the script only begins once the app has reached
            // its logged-in screen or about 4 seconds have passed.
            return DeviceScript.Run(Enumerable.Repeat<object>(LoggedIn, 20).Concat(steps).ToArray());
        }

        // the stored login is checked with the server as the app starts: the device is looked at until it has gone on
        private static readonly Func<string, string> LoggedIn = output =>
        {
            // Sleeps 200 ms per check while the logged-in screen hasn't appeared; once it has, the
            // remaining checks return at once.
            if (!output.Contains("== LoggedInActivity"))
                Thread.Sleep(200);
            return "screen";
        };

        // signs up on the device and opens the confirmation mail's link: the device is logged in at its next start
        private string SignUp(string name)
        {
            var email = ServerFixture.NewEmailAddress(name.ToLower());
            // Clears the stored device data, so the app starts logged out and the signup form is
            // reachable.
            new DeviceDAL().Clear();
            DeviceScript.Run("wait\ntap login_emailbutton\ntype email_login_first_edittext " + name + "\ntype email_login_second_edittext " + email + "\ntap email_login_signup_button\nwait");
            // The link from the last mail is opened with a password query; the device only finds
            // the account confirmed at its next start, which is why later steps go through Run.
            server.Browser.GetAsync(server.LastMail(email).Body + "?password=secret").Result.EnsureSuccessStatusCode();
            return email;
        }

        private EventDetail ServerEvent(string title)
        {
            // Single throws when no event or more than one event has the title, so each test uses
            // titles unique within it.
            return server.Read(state => state.Events.Single(e => e.Detail.Title == title).Detail);
        }

        // a touch on the calendar at a day (0 = the first shown) and y pixels below the top of the shown hour
        private static string Touch(int day, int y)
        {
            // Aims 50 px into the day column. Example: day 1 gives 80 + 213 + 50 = 343; day 0
            // gives 130.
            return "touch CalendarScrollView " + (HourColumn + day * DayWidth + 50) + " " + y;
        }

        // picks the row of the list that shows the title
        private static Func<string, string> Row(string title)
        {
            return output =>
            {
                var screen = Last(output);
                // Counts the row markers printed before the first quoted title; the last of them
                // belongs to the row holding it. If the title is not shown, IndexOf gives -1 and
                // Substring throws, failing the test.
                var rows = Regex.Matches(screen.Substring(0, screen.IndexOf("\"" + title + "\"")), @"\n *\[(\d+)\]");
                // Example: markers [0] and [1] before "Quiz" give "pick ListView 1".
                return "pick ListView " + rows[rows.Count - 1].Groups[1].Value;
            };
        }

        // the wizard from the Event tab: a title, a half-hour date at this hour on the next day(s), a typed participant,
        // saved and sent (or kept as a concept); half an hour, so that a date at 23:00 ends before midnight
        private static object[] CreateInWizard(string title, bool concept, params int[] days)
        {
            // Each day is touched 10 px below the top of the shown hour, so every date starts at
            // the current hour; HideInstructions sits between steps because the instructions only
            // appear on a device's first calendar visit.
            return new object[] { "wait\nmenu 40\nwait\ntype eventEditGeneralTitleEditText " + title + "\nmenu 70\ntap AddDateImage\nwait", HideInstructions,
                "tap Duration30mTextView\n" + string.Concat(days.Select(day => Touch(day, 10) + "\n"))
                + "menu 70\nmenu 70\ntap participant_add\ntype ParticipantNameEditText Bob\ntype ParticipantEmailEditText bob@mail.example\n"
                + "tap ParticipantAddToList\nmenu 70\nmenu 70\nmenu 70\ndialog " + (concept ? "neutral" : "negative") + "\nwait" };
        }

        // the add-dates instructions of the calendar, shown the first time, are closed with Submit
        private static readonly Func<string, string> HideInstructions = output => Last(output).Contains("CalendarAddDatesInstructionView") ? "menu 70" : "screen";

        // --- creating and editing an event ---

        [Fact]
        public void WizardCreatesAnEventWithTwoDatesAndTwoParticipants()
        {
            SignUp("Ann");

            // The first step continues without a title to raise the title dialog; the two touches
            // add tomorrow and the day after at this hour; the address-book pick adds the seeded
            // contact.
            var screen = Run("wait\nmenu 40\nwait\nmenu 70", "dialog positive\ntype eventEditGeneralTitleEditText Team dinner\nmenu 70",
                "tap AddDateImage\nwait\nmenu 70", Touch(1, 10), Touch(2, 10), "menu 70\nmenu 70",
                "tap participant_add\ntype ParticipantNameEditText Bob\ntype ParticipantEmailEditText bob@mail.example\ntap ParticipantAddToList",
                "tap ParticipantsLocalContactsAddressBook\nwait\npick ContactsListView 0\nmenu 70\nmenu 70\nmenu 70\ndialog negative\nwait",
                "menu 70\nwait\nback\nwait");

            Assert.Contains("dialog: Zenriria | Please enter the title of the event", After(screen, "menu 70"));
            Assert.Contains("DATES (2)", After(screen, "menu 70", 4));
            Assert.Contains("ShareEventFragment", After(screen, "wait", 5));
            Assert.Contains("listViewEventCommonExtendedTitle TextView \"Team dinner\"", After(screen, "wait", 6));
            Assert.Contains("eventTitleTextView TextView \"Team dinner\"", Last(screen));
            var created = ServerEvent("Team dinner");
            // Both touches landed in the scrolled-to hour, so the stored starts are whole hours at
            // Hour on days 1 and 2.
            Assert.Equal(new[] { Today.AddDays(1).AddHours(Hour), Today.AddDays(2).AddHours(Hour) }, created.Dates.Select(d => d.StartDateTime).OrderBy(d => d));
            Assert.Contains(created.Participants, p => p.Emailaddress == "bob@mail.example");
            Assert.Contains(created.Participants, p => p.Emailaddress == "dora@mail.example");
            // The address-book contact is invited like the typed one, and sending mails each
            // participant.
            Assert.Equal("Invitation: Team dinner", server.LastMail("dora@mail.example").Subject);
        }

        [Fact]
        public void GeneralStepTogglesItsOptionsAndListsTheCategories()
        {
            SignUp("Ann");

            // The options link is tapped twice, once to show the options and once to hide them
            // again, before the category list is opened.
            var screen = Run("wait\nmenu 40\nwait\ntap eventEditGeneralShowOptionsTextView\ntap eventEditGeneralShowOptionsTextView\ntap eventEditGeneralTypeRelativeLayout\nwait");

            Assert.DoesNotContain("eventEditGeneralNotificationCheckBox", After(screen, "wait", 2));
            Assert.Contains("eventEditGeneralNotificationCheckBox CheckBox [x]", After(screen, "tap eventEditGeneralShowOptionsTextView"));
            Assert.DoesNotContain("eventEditGeneralNotificationCheckBox", After(screen, "tap eventEditGeneralShowOptionsTextView", 2));
            Assert.Contains("category_name TextView", Last(screen));
        }

        [Fact]
        public void SummaryEditsASentEventAndSendsAConcept()
        {
            SignUp("Ann");
            Run(CreateInWizard("Quiz", false, 1));
            Run(CreateInWizard("Picnic", true, 1, 2));

            // Row steps run against the screen printed so far, so each picks whichever row
            // currently shows its title.
            var screen = Run("wait", Row("Quiz"), "wait\nmenu 13\nwait\ntap step_address_edit_button\ntype eventEditGeneralTitleEditText Quiz night\nback",
                "menu 70\ndialog negative\nwait\nback\nwait", Row("Picnic"), "wait\nmenu 70\ndialog negative\nwait");

            Assert.Contains("step_address_title TextView \"Quiz night\"", After(screen, "back"));
            Assert.Contains("listViewEventCommonExtendedTitle TextView \"Quiz night\"", After(screen, "wait", 4));
            Assert.Contains("EventEditStepSummary", After(screen, "wait", 6));
            Assert.Contains("ShareEventFragment", Last(screen));
            Assert.Equal(EventStatus.InvitationsSent, ServerEvent("Quiz night").Status);
            // The concept only becomes sent after the send in the summary's dialog, not when it
            // was created.
            Assert.Equal(EventStatus.InvitationsSent, ServerEvent("Picnic").Status);
            // The last mail to the shared participant is the concept's invitation, sent after the
            // other event's.
            Assert.Equal("Invitation: Picnic", server.LastMail("bob@mail.example").Subject);
        }

        [Fact]
        public void SinglePageEditorCreatesAnEventBelowSdk11()
        {
            SignUp("Ann");
            var date = Today.AddDays(3);

            // Below SDK 11 the app opens the single-page editor instead of the wizard.
            Android.OS.Build.VERSION.SdkInt = Android.OS.BuildVersionCodes.Gingerbread;
            var screen = Run("wait\nmenu 40\nwait\ntype event_newevent_title Board games\ntap event_newevent_category\nwait\npick ListView 1",
                "tap listViewEditItemTitle#1\ntap eventeditadddate_startdaterl\ndate " + date.ToString("yyyy-MM-dd") + "\ntap eventeditadddate_starttimerl\ntime 19:30\nmenu 11\nback",
                "tap listViewEditItemTitle#2\ntype ParticipantNameEditText Eve\ntype ParticipantEmailEditText eve@mail.example\ntap ParticipantAddToList\nback",
                "pick event_edit_type 1\nmenu 31\nwait");
            Android.OS.Build.VERSION.SdkInt = Android.OS.BuildVersionCodes.Kitkat;

            Assert.Contains("EventEditFragmentNew", After(screen, "wait", 2));
            Assert.Contains("listViewCategoryName TextView \"Eat out\"", After(screen, "wait", 3));
            Assert.Contains("event_newevent_title EditText \"Board games\"", After(screen, "back", 2));
            Assert.Contains("toast: Invitations sent", Last(screen));
            var created = ServerEvent("Board games");
            // The time typed as 19:30 gives 19.5 hours after midnight of the picked date.
            Assert.Equal(date.AddHours(19.5), created.Dates.Single().StartDateTime);
            Assert.Equal(EventTypes.ROSTERPOLL, created.Type);
            // The list shows the name "Eat out" while the event stores the value "Eat".
            Assert.Equal("Eat", created.Category);
            Assert.Contains(created.Participants, p => p.Emailaddress == "eve@mail.example");
        }

        [Fact]
        public void WizardShowsWhatIsMissing()
        {
            SignUp("Ann");

            // An emptied organizer field triggers the name dialog; deleting the only date and the
            // participant then leaves dates missing, which blocks sending.
            var screen = Run("wait\nmenu 40\nwait\ntype eventEditGeneralTitleEditText Trivia\ntype eventEditGeneralOrganizerEditText\nmenu 70",
                "dialog positive\ntype eventEditGeneralOrganizerEditText Ann\nmenu 70\nmenu 70\ntap delete_button\nwait\ntap cell_delete\nmenu 70\nmenu 70\ndialog negative\nwait",
                "dialog positive");
            Android.OS.Build.VERSION.SdkInt = Android.OS.BuildVersionCodes.Gingerbread;
            // The same checks in the single-page editor: no title first, then a participant
            // removed through its long-tap menu.
            var single = Run("wait\nmenu 40\nwait\nmenu 31", "dialog positive\ntype event_newevent_title Trivia\ntap listViewEditItemTitle#1\nmenu 11\nback",
                "longtap listViewAddressBookContactName\nmenu Remove\nmenu 31\nwait");
            Android.OS.Build.VERSION.SdkInt = Android.OS.BuildVersionCodes.Kitkat;

            Assert.Contains("dialog: Zenriria | Name required", After(screen, "menu 70"));
            Assert.Contains("participant_header_textview TextView \"PARTICIPANTS (0)\"", After(screen, "tap cell_delete"));
            Assert.Contains("dialog: Zenriria | Please add at least one date to the event", After(screen, "wait", 4));
            Assert.Contains("dialog: Zenriria | Please enter the title of the event", After(single, "menu 31"));
            Assert.Contains("event_edit_label TextView \"Participants (0)\"", After(single, "menu Remove"));
            Assert.Contains("dialog: Zenriria | Please add at least one participant to the event", Last(single));
            // Every blocked save left the server without a Trivia event.
            Assert.DoesNotContain(server.Read(state => state.Events.ToList()), e => e.Detail.Title == "Trivia");
        }

        // --- the Calendar tab ---

        [Fact]
        public void CalendarTabShowsOccurrencesAndDeviceEventsAndMoves()
        {
            SignUp("Ann");
            Run(CreateInWizard("Barbecue", false, 1, 2));
            var jump = Today.AddDays(40);

            // The arrows move forward and back; the month title opens a date dialog, dismissed
            // once after a jump and once more to return.
            var screen = Run("wait\ntab 1\nwait\ntap RightArrowImageButton\nwait\ntap LeftArrowImageButton\nwait",
                "tap MainDateTextView\ndate " + jump.ToString("yyyy-MM-dd") + " negative\nwait\ntap MainDateTextView\ndialog neutral\nwait");

            var agenda = After(screen, "wait", 2);
            // Barbecue has two occurrences in the first view, one per date.
            Assert.Equal(2, Regex.Matches(agenda, "TextView \"Barbecue\"").Count);
            Assert.Contains("TextView \"Dentist\"", agenda);
            Assert.Contains("TextView \"Football\"", agenda);
            // Example: at 09:xx the view is scrolled by 9 × 120 = 1080 px; at hour 0 nothing is
            // scrolled, so no offset is printed.
            Assert.Contains("CalendarScrollView ScrollView" + (Hour > 0 ? " scrolled " + Hour * HourHeight : ""), agenda);
            var later = After(screen, "wait", 3);
            // After moving right, the view starts three days ahead: that day's number and the
            // Holiday four days ahead show, while tomorrow's Dentist does not.
            Assert.Contains("TextView \"" + Today.AddDays(3).Day + "\"", later);
            Assert.Contains("TextView \"Holiday\"", later);
            Assert.DoesNotContain("TextView \"Dentist\"", later);
            Assert.Contains("TextView \"Dentist\"", After(screen, "wait", 4));
            // The jump shows the target month in the title and its day number in the grid.
            Assert.Contains("MainDateTextView TextView \"" + jump.ToString("MMMM yyyy") + "\"", After(screen, "wait", 5));
            Assert.Contains("TextView \"" + jump.Day + "\"", After(screen, "wait", 5));
            Assert.Contains("TextView \"Dentist\"", Last(screen));
        }

        [Fact]
        public void CalendarTabShowsWholeDayDatesAndDatesWithoutAnEnd()
        {
            // The event is stored straight through the business layer, so dates without a
            // duration, which the wizard doesn't produce, can be tested.
            server.User("Ann", ServerFixture.NewEmailAddress("ann")).Wait();
            var trip = new EventDetail { Title = "Trip", Status = EventStatus.New, Type = EventTypes.Schedule };
            trip.Organizer.Name = "Ann";
            // A whole-day date tomorrow, next to one at 10:00 with no end.
            trip.Dates.Add(new EventDate { StartDateTime = Today.AddDays(1), StartDay = true });
            trip.Dates.Add(new EventDate { StartDateTime = Today.AddDays(2).AddHours(10) });
            trip.Participants.Add(new Participant { Name = "Bob", Emailaddress = "bob@mail.example" });
            new Zenriria.BL.EventBL().EditEvent(trip).Wait();

            // Each of the two dates draws its own entry in the first view.
            Assert.Equal(2, Regex.Matches(Last(Run("wait\ntab 1\nwait")), "TextView \"Trip\"").Count);
        }

        [Fact]
        public void OpeningAnOccurrenceShowsTheEventOrTheConceptSummary()
        {
            SignUp("Ann");
            Run(CreateInWizard("Lunch", false, 1));
            Run(CreateInWizard("Hike", true, 2));

            // A 30 px touch falls inside the half-hour dates the wizard created at this hour,
            // opening the occurrence instead of adding a date.
            var screen = Run("wait\ntab 1\nwait", Touch(1, 30), "wait\nback\nwait", Touch(2, 30), "wait");

            Assert.Contains("listViewEventCommonExtendedTitle TextView \"Lunch\"", After(screen, "wait", 3));
            Assert.Contains("EventFragment", After(screen, "wait", 3));
            // A concept opens its summary for further editing, while a sent event opens the event
            // screen.
            Assert.Contains("EventEditStepSummary", Last(screen));
            Assert.Contains("step_address_title TextView \"Hike\"", Last(screen));
        }

        [Fact]
        public void AddDatesInstructionsShowOnce()
        {
            SignUp("Ann");

            // The add-dates view is opened twice in one run; only the first visit shows the
            // instructions.
            var screen = Run("wait\nmenu 40\nwait\ntype eventEditGeneralTitleEditText Quiz\nmenu 70\ntap AddDateImage\nwait\nmenu 70\nmenu 70\ntap AddDateImage\nwait");
            // A new start and a visit to the Calendar tab first show that the seen flag outlives
            // the process.
            var again = Run("wait\ntab 1\nwait\ntab 0\nwait\nmenu 40\nwait\ntype eventEditGeneralTitleEditText Quiz\nmenu 70\ntap AddDateImage\nwait");

            Assert.Contains("CalendarAddDatesInstructionView", After(screen, "wait", 3));
            Assert.Contains("TextView \"Tap once to select a date\"", After(screen, "wait", 3));
            Assert.DoesNotContain("CalendarAddDatesInstructionView", After(screen, "menu 70", 2));
            Assert.DoesNotContain("CalendarAddDatesInstructionView", Last(screen));
            Assert.DoesNotContain("CalendarAddDatesInstructionView", After(again, "wait", 2));
            Assert.DoesNotContain("CalendarAddDatesInstructionView", Last(again));
            // The flag kept in the device store is what hides the instructions afterwards.
            Assert.True(new BL.AccountBL().GetDevice().HasSeenCalendarOnce);
        }

        [Fact]
        public void AddModeAddsMovesAndDeletesDates()
        {
            SignUp("Ann");

            // The drag moves tomorrow's date to the first day (today) from 20 to 50 px, still
            // within this hour; touching the day-2 date asks to delete it.
            var screen = Run("wait\nmenu 40\nwait\ntype eventEditGeneralTitleEditText Quiz\nmenu 70\ntap AddDateImage\nwait\nmenu 70\ntap Duration30mTextView",
                Touch(1, 10), Touch(2, 10), "drag CalendarScrollView " + (HourColumn + DayWidth + 50) + " 20 " + (HourColumn + 50) + " 50",
                Touch(2, 20), "dialog positive\nwait\nmenu 70");

            Assert.Contains("action bar: < Dates (2)", After(screen, Touch(2, 10)));
            Assert.Contains("dialog: Are you sure?", After(screen, Touch(2, 20)));
            var dates = Last(screen);
            Assert.Contains("DatesHeaderTextView TextView \"DATES (1)\"", dates);
            // The remaining date is the moved one: today at the current hour.
            Assert.Contains("DateLabelTextView TextView \"" + Today.AddHours(Hour).ToString("ddd dd MMM yyyy HH:mm"), dates);
        }

        [Fact]
        public void AddModeHoldOnAnEmptySlotOpensTheOtherDateForm()
        {
            SignUp("Ann");

            var screen = Run("wait\nmenu 40\nwait\ntype eventEditGeneralTitleEditText Quiz\nmenu 70\ntap AddDateImage\nwait\nmenu 70", Touch(1, 10) + " 800", "menu 11\nwait");

            // The touch with the extra argument adds no date by itself, so the count stays 0 until
            // the form's step adds one.
            Assert.Contains("action bar: < Dates (0)", After(screen, Touch(1, 10) + " 800"));
            Assert.Contains("toast: Date added", After(screen, "menu 11"));
        }
    }
}
