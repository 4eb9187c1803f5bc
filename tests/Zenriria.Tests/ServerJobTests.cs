/*
 * Exercises the account, event, event-list, address-book, location and registration BL classes end
 * to end against the fixture's in-process server. Users are made current through
 * ServerFixture.User, and the BL objects created afterwards act as that user. Results are checked
 * in three ways: the values returned, the ErrorMessage or Code of a thrown ZenririaException, and
 * the server's state read under lock, including the outbox of mails. Every test makes fresh
 * addresses with NewEmailAddress, because one fixture and its accumulated state is shared by all
 * tests in the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Core.Constants;
using Zenriria.Core.Enumeration;
using Zenriria.DAL;
using Zenriria.Drarofen;
using Zenriria.Model;
using Zenriria.Server;

namespace Zenriria.Tests
{
    /// <summary>
    /// Each job of the BLs, against the back-end stand-in.
    /// </summary>
    public class ServerJobTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server;

        public ServerJobTests(ServerFixture server)
        {
            this.server = server;
        }

        private static async Task<string> ErrorOf(Func<Task> call)
        {
            // ThrowsAsync requires exactly ZenririaException, so a derived type or any other
            // exception fails the test instead of yielding a message.
            return (await Assert.ThrowsAsync<ZenririaException>(call)).ErrorMessage;
        }

        // a new event of the current user with two dates and two locations, sent to these participants (or kept as a concept)
        private static async Task<EventDetail> NewEvent(bool saveAsConcept, params string[] participants)
        {
            var eventDetail = new EventDetail { Title = "Dinner", Status = EventStatus.New, Type = EventTypes.Schedule };
            eventDetail.Organizer.Name = "Ann";
            eventDetail.Dates.Add(new EventDate { StartDateTime = new DateTime(2027, 1, 15, 19, 0, 0) });
            eventDetail.Dates.Add(new EventDate { StartDateTime = new DateTime(2027, 1, 16, 19, 0, 0) });
            eventDetail.Locations.Add(new EventLocation { Name = "Dam Square", Address = "Dam, Amsterdam" });
            eventDetail.Locations.Add(new EventLocation { Name = "Utrecht", Address = "Utrecht" });
            foreach (var participant in participants)
            {
                eventDetail.Participants.Add(new Participant { Name = participant.Split('.')[0], Emailaddress = participant });
            }
            // With saveAsConcept true nothing is sent: EventFromConceptToFinalDate checks the
            // status is ConceptWithDates and that no mail reached the invitee.
            return await new EventBL().EditEvent(eventDetail, saveAsConcept);
        }

        private static async Task<EventDetail> ParticipantView(EventDetail organizerView, string emailAddress)
        {
            // Only the organizer's view carries every participant's key; a participant view hides
            // the others. Single throws if the address is absent or listed twice.
            var key = organizerView.Participants.Single(p => p.Emailaddress == emailAddress).Key;
            return await new EventBL().GetEvent(new EventKeys { ParticipantKey = key });
        }

        private static Task<EventDetail> Respond(EventDetail view, int score, int locationVote = 1)
        {
            // Every date gets the same score, and only the first location gets a vote. Its score
            // defaults to 1, and 0 is passed as a non-vote.
            var responses = view.Dates.Select(date => new AvailabilityEditResponse(date, new Response { Score = score })).ToList();
            var locationResponses = new List<AvailabilityEditLocationResponse> { new AvailabilityEditLocationResponse(view.Locations[0], new EventLocationResponse { Score = locationVote }) };
            return new EventBL().SetAvailability(view, responses, locationResponses);
        }

        [Fact]
        public async Task RegisterConfirmValidateAndSyncDevice()
        {
            var email = ServerFixture.NewEmailAddress("ann");
            var registerDevice = new RegisterDevice { Name = "Ann", EmailAddress = email, DeviceType = DeviceType.Android };
            // Until the confirmation link is opened, the new device has no user token and
            // validating it is refused.
            Assert.Null((await new AccountBL().CreateDeviceUser(registerDevice)).UserToken);
            Assert.Equal("DeviceNotActivated", await ErrorOf(() => new AccountBL().ValidateDevice()));

            (await server.Browser.GetAsync(server.LastMail(email).Body)).EnsureSuccessStatusCode();
            var validated = await new AccountBL().ValidateDevice();
            var accountBL = new AccountBL();
            // A fresh AccountBL sees the validated token, so ValidateDevice must have stored the
            // device where GetDevice reads it.
            var device = accountBL.GetDevice();
            Assert.False(string.IsNullOrEmpty(validated.UserToken));
            Assert.Equal(validated.UserToken, device.UserToken);

            device.DeviceToken = "gcm-registration-id";
            await accountBL.SyncApplicationGuidAndDevice(device);
            Assert.Equal("gcm-registration-id", server.Read(s => s.Devices.Single(d => d.ApplicationGuid == device.ApplicationGuid).DeviceToken));
            // The address is now taken, so registering it again is refused.
            Assert.Equal("EmailAddressAlreadyExists", await ErrorOf(() => new AccountBL().CreateDeviceUser(registerDevice)));
        }

        [Fact]
        public async Task LoginAndLogout()
        {
            var email = ServerFixture.NewEmailAddress("ann");
            Assert.Equal("There is no existing account for this email address",
                await ErrorOf(() => new AccountBL().LoginUser(new LoginUser { EmailAddress = email, Password = "secret" })));
            await server.Register("Ann", email);
            Assert.Equal("InvalidPassword", await ErrorOf(() => new AccountBL().LoginUser(new LoginUser { EmailAddress = email, Password = "wrong" })));

            var device = await new AccountBL().LoginUser(new LoginUser { EmailAddress = email, Password = "secret" });
            Assert.Equal(device.UserToken, new AccountBL().GetDevice().UserToken);
            Assert.Equal("Ann", (await new AccountBL().GetAccount()).Name);

            Assert.True(new AccountBL().Logout());
            Assert.Null(new AccountBL().GetDevice());
            // Polls at most 50 times, 100 ms apart (about 5 seconds), and stops early once the
            // server no longer lists the device; the assertion below catches a timeout.
            for (var i = 0; i < 50 && server.Read(s => s.Devices.Any(d => d.ApplicationGuid == device.ApplicationGuid)); i++)
            {
                await Task.Delay(100); // the app doesn't await the logout call
            }
            Assert.False(server.Read(s => s.Devices.Any(d => d.ApplicationGuid == device.ApplicationGuid)));
        }

        [Fact]
        public async Task SocialLoginPageHandsBackADeviceThatValidates()
        {
            var email = ServerFixture.NewEmailAddress("sam");
            // The query supplies the name and address the login page uses. Because Browser does
            // not follow redirects, the redirect response comes back as is.
            var response = await server.Browser.GetAsync(BaseBL.Environment.GetGoogleLoginUrl() + "?name=Sam&email=" + email);
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            var location = response.Headers.Location.ToString();
            Assert.StartsWith("wcl://sociallogin/", location);

            var device = await new AccountBL().ValidateDeviceSocialLogin(location.Substring("wcl://sociallogin/".Length));
            Assert.Equal(email, device.EmailAddress);
            Assert.Equal("Sam", (await new AccountBL().GetAccount()).Name);
        }

        [Fact]
        public async Task AccountNameAndCalendarFeed()
        {
            await server.User("Ann", ServerFixture.NewEmailAddress("ann"));
            // An event sent to a participant is needed so the calendar feed has an entry to
            // render.
            await NewEvent(false, ServerFixture.NewEmailAddress("bob"));
            Assert.Equal("Ann Smith", (await new AccountBL().SetAccount(new Account { Name = "Ann Smith" })).Name);
            Assert.Equal("Ann Smith", (await new AccountBL().GetAccount()).Name);

            var feed = (await new AccountBL().ActivateCalendarFeed()).CalendarFeedURL;
            Assert.StartsWith("webcal://", feed);
            var calendar = await server.Browser.GetStringAsync("http://" + feed.Substring("webcal://".Length));
            // Expects the first date, 15 January 2027 at 19:00, rendered as an iCalendar DTSTART
            // right after SUMMARY, separated by CRLF.
            Assert.Contains("SUMMARY:Dinner\r\nDTSTART:20270115T190000", calendar);
        }

        [Fact]
        public async Task EmailAddressesAddEditRemove()
        {
            var other = ServerFixture.NewEmailAddress("bob");
            // Bob is registered only so that his address is already in use when Ann tries to add
            // it.
            await server.Register("Bob", other);
            var email = ServerFixture.NewEmailAddress("ann");
            await server.User("Ann", email);
            var accountBL = new AccountBL();

            var work = ServerFixture.NewEmailAddress("ann.work");
            await accountBL.AddEmailAddress(work);
            Assert.Equal("EmailAddressAlreadyExists", await ErrorOf(() => accountBL.AddEmailAddress(other)));
            var account = await accountBL.GetAccount();
            Assert.Contains(account.EmailAddresses, e => e.EmailAddress == work && !e.IsPrimary);

            var home = ServerFixture.NewEmailAddress("ann.home");
            // Editing replaces the secondary address in place: the list below keeps the primary
            // first and the new address second.
            await accountBL.EditEmailAddress(account.EmailAddresses.Single(e => e.EmailAddress == work), home);
            account = await accountBL.GetAccount();
            Assert.Equal(new[] { email, home }, account.EmailAddresses.Select(e => e.EmailAddress));

            // Index 1 is the edited secondary address; index 0 is the primary, which cannot be
            // removed.
            await accountBL.RemoveEmailAddress(account.EmailAddresses[1]);
            Assert.Equal("PrimaryEmailAddressCannotBeRemoved", await ErrorOf(() => accountBL.RemoveEmailAddress(account.EmailAddresses[0])));
            Assert.Equal(email, (await accountBL.GetAccount()).EmailAddresses.Single().EmailAddress);
        }

        [Fact]
        public async Task EventFromConceptToFinalDate()
        {
            await server.User("Ann", ServerFixture.NewEmailAddress("ann"));
            var eventBL = new EventBL();
            // The small category size is expected to be reflected in the image path.
            Assert.Contains((await eventBL.GetEventCategories(CategorySize.Small)).Categories, c => c.Name == "Eat" && c.Image.Contains("/small/"));

            var bob = ServerFixture.NewEmailAddress("bob");
            var eve = ServerFixture.NewEmailAddress("eve");
            var concept = await NewEvent(true, bob, eve);
            Assert.Equal(EventStatus.ConceptWithDates, concept.Status);
            Assert.False(server.Read(s => s.Outbox.Any(mail => mail.To == bob)));
            // Saving the concept again without the concept flag sends the invitations.
            var organizerView = await eventBL.EditEvent(concept);
            Assert.Equal(EventStatus.InvitationsSent, organizerView.Status);

            var bobView = await ParticipantView(organizerView, bob);
            Assert.Contains(bobView.Participant.Key, server.LastMail(bob).Body);
            Assert.False(bobView.IsOrganizer);
            Assert.All(bobView.Participants.Where(p => p.Id != bobView.Participant.Id), p => Assert.Null(p.Key));
            // A score of 30 is refused with InvalidScore, while 100 and 50 are accepted below.
            Assert.Equal("InvalidScore", await ErrorOf(() => Respond(bobView, 30)));
            bobView = await Respond(bobView, 100);
            Assert.Equal("Responded", bobView.Participant.Status);
            // With Eve still unanswered, the event stays at InvitationsSent; her answer next moves
            // it to EveryoneHasResponded.
            Assert.Equal(EventStatus.InvitationsSent, bobView.Status);
            Assert.Equal(EventStatus.EveryoneHasResponded, (await Respond(await ParticipantView(organizerView, eve), 50, 0)).Status);

            var organizer = await eventBL.RefreshEvent(organizerView);
            // Bob scored 100 and Eve 50 on every date, so each date is at (100 + 50) / 2 = 75. Bob
            // voted 1 and Eve 0 on the first location, giving it 1 vote.
            Assert.Equal(75, organizer.Dates[0].ScorePercentage);
            Assert.Equal(1, organizer.Locations[0].Votes);
            // Setting the event before any date is picked is refused with this code.
            Assert.Equal(ZenririaExceptionCode.enpickScheduleDateEvent, (await Assert.ThrowsAsync<ZenririaException>(() => eventBL.SetEvent(organizer, ""))).Code);
            organizer.Dates[0].Picked = true;
            organizer.Locations[0].Picked = true;
            var final = await eventBL.SetEvent(organizer, "See you there");
            Assert.Equal(EventStatus.FinalDateSet, final.Status);
            // Only the first date was picked, so the final event keeps exactly that one as picked.
            Assert.Equal(new[] { true, false }, final.Dates.Select(d => d.Picked));
            Assert.Contains("See you there", server.LastMail(eve).Body);
        }

        [Fact]
        public async Task CancelEvent()
        {
            await server.User("Ann", ServerFixture.NewEmailAddress("ann"));
            var bob = ServerFixture.NewEmailAddress("bob");
            var eventDetail = await NewEvent(false, bob);
            Assert.Equal(EventStatus.Cancelled, (await new EventBL().CancelEvent(eventDetail, "Sorry, no dinner")).Status);
            // The cancellation mail's body is exactly the message passed to CancelEvent.
            Assert.Equal("Sorry, no dinner", server.LastMail(bob).Body);
            // The lambda is async because the participant view must be fetched before Respond can
            // run on it.
            Assert.Equal("The event has been cancelled", await ErrorOf(async () => await Respond(await ParticipantView(eventDetail, bob), 100)));
        }

        [Fact]
        public async Task DeleteEvent()
        {
            await server.User("Ann", ServerFixture.NewEmailAddress("ann"));
            var bob = ServerFixture.NewEmailAddress("bob");
            var eventDetail = await NewEvent(false, bob);
            await new EventBL().DeleteEvent(eventDetail);
            Assert.Equal("Event not found", await ErrorOf(() => new EventBL().RefreshEvent(eventDetail)));
            // After deletion, the participant's key no longer resolves either.
            Assert.Equal(ServerState.ParticipantNotFound, await ErrorOf(() => ParticipantView(eventDetail, bob)));
        }

        [Fact]
        public async Task EventListOccurrencesAndArchive()
        {
            await server.User("Ann", ServerFixture.NewEmailAddress("ann"));
            var bob = ServerFixture.NewEmailAddress("bob");
            var eventDetail = await NewEvent(false, bob);
            // Ann is a brand-new user, so her list holds exactly this one organized event.
            var organizerItem = Assert.Single((await new EventListBL().GetEventList()).OrganizerEvents);
            Assert.Equal(eventDetail.Organizer.OrganizerKey, organizerItem.OrganizerKey);
            Assert.Equal("InvitationsSent", organizerItem.StatusString);
            Assert.Equal("Schedule", organizerItem.TypeString);
            var occurrences = (await new EventListBL().GetOccurrences()).Items;
            Assert.Equal(new[] { new DateTime(2027, 1, 15, 19, 0, 0), new DateTime(2027, 1, 16, 19, 0, 0) }, occurrences.Select(o => o.StartDateTime));

            // Logging in as Bob makes later BL objects act as him, and the invitation sent to his
            // address appears in his list.
            await server.User("Bob", bob);
            var invitation = Assert.Single((await new EventListBL().GetEventList()).Invitations);
            // An invitation in the invitee's list carries no organizer key.
            Assert.Null(invitation.OrganizerKey);
            await new EventBL().ArchiveEvent(await new EventBL().GetEvent(invitation));
            var eventList = await new EventListBL().GetEventList();
            Assert.Empty(eventList.Invitations);
            // Archiving moves the invitation from Invitations to HiddenInvitations rather than
            // dropping it.
            Assert.Equal("Dinner", Assert.Single(eventList.HiddenInvitations).Title);
        }

        [Fact]
        public async Task MessagesAddEditRemove()
        {
            await server.User("Ann", ServerFixture.NewEmailAddress("ann"));
            var bob = ServerFixture.NewEmailAddress("bob");
            var eventDetail = await NewEvent(false, bob);
            var eventBL = new EventBL();

            // Bob posts through his participant view, so the message is attributed to the
            // participant named "bob".
            var bobView = await eventBL.EditMessage(await ParticipantView(eventDetail, bob), new EventMessage { Body = "Can I bring wine?" });
            var message = Assert.Single(bobView.Messages);
            Assert.Equal("bob", message.Participant.Name);
            message.Body = "Can I bring red wine?";
            Assert.Equal("Can I bring red wine?", Assert.Single((await eventBL.EditMessage(bobView, message)).Messages).Body);

            var organizer = await eventBL.RefreshEvent(eventDetail);
            // The organizer cannot edit Bob's message, but can remove it. Removal leaves the
            // message in the list, marked Deleted.
            Assert.Equal("MessageNotFound", await ErrorOf(() => eventBL.EditMessage(organizer, organizer.Messages[0])));
            organizer = await eventBL.RemoveMessage(organizer, organizer.Messages[0]);
            Assert.True(Assert.Single(organizer.Messages).Deleted);
        }

        [Fact]
        public async Task ExtraMessageGoesToTheListedParticipants()
        {
            await server.User("Ann", ServerFixture.NewEmailAddress("ann"));
            var bob = ServerFixture.NewEmailAddress("bob");
            var eve = ServerFixture.NewEmailAddress("eve");
            var eventDetail = await NewEvent(false, bob, eve);
            await Respond(await ParticipantView(eventDetail, bob), 100);

            var organizer = await new EventBL().RefreshEvent(eventDetail);
            // Only Eve has not responded. Her latest mail becomes the reminder, while Bob's latest
            // mail stays as his earlier one.
            await new EventBL().ExtraMessage(organizer, new ExtraMessage { Type = ExtraMessageType.notResponded, Message = "Please respond" });
            Assert.Equal("Please respond", server.LastMail(eve).Body);
            Assert.NotEqual("Please respond", server.LastMail(bob).Body);
        }

        [Fact]
        public async Task OpenRegistrationLinkAddsParticipants()
        {
            await server.User("Ann", ServerFixture.NewEmailAddress("ann"));
            var eventDetail = await new EventBL().SetOpenRegistration(await NewEvent(false, ServerFixture.NewEmailAddress("bob")));
            // The open registration link is built on the server's own URL.
            Assert.StartsWith(server.Url + "/event/register/", eventDetail.OpenRegistrationLink);

            var eve = ServerFixture.NewEmailAddress("eve");
            // Opening the link with a name and address registers that person; the page's response
            // mentions a participant key.
            Assert.Contains("participant key", await server.Browser.GetStringAsync(eventDetail.OpenRegistrationLink + "?name=Eve&email=" + eve));
            Assert.Contains((await new EventBL().RefreshEvent(eventDetail)).Participants, p => p.Emailaddress == eve && p.Status == "NotResponded");
        }

        [Fact]
        public async Task AddressBookContactRoundTrip()
        {
            await server.User("Ann", ServerFixture.NewEmailAddress("ann"));
            var addressBookBL = new AddressBookBL();
            var addressBook = await addressBookBL.EditContact(new EditContact(new Contact { Name = "Bob", EmailAddress = "Bob@Mail.example" }, new AddressBook()));
            var contact = Assert.Single(addressBook.Contacts);
            // The stored address is lower-cased, so the duplicate check below matches despite a
            // different name and casing.
            Assert.Equal("bob@mail.example", contact.EmailAddress);
            Assert.Equal("This contact has already been added",
                await ErrorOf(() => addressBookBL.EditContact(new EditContact(new Contact { Name = "Rob", EmailAddress = "bob@mail.example" }, addressBook))));

            contact.Name = "Robert";
            // Passing back the stored contact, with its changed name, updates it instead of adding
            // a second contact.
            addressBook = await addressBookBL.EditContact(new EditContact(contact, addressBook));
            Assert.Equal("Robert", Assert.Single(addressBook.Contacts).Name);
            Assert.Empty((await addressBookBL.RemoveContact(new EditContact(contact, addressBook))).Contacts);
        }

        [Fact]
        public async Task AddressBookGroupRoundTrip()
        {
            await server.User("Ann", ServerFixture.NewEmailAddress("ann"));
            var addressBookBL = new AddressBookBL();
            var addressBook = await addressBookBL.EditContact(new EditContact(new Contact { Name = "Bob", EmailAddress = "bob@mail.example" }, new AddressBook()));
            var group = new Group { Name = "Friends" };
            group.Contacts.Add(addressBook.Contacts[0]);
            addressBook = await addressBookBL.EditGroup(new EditGroup(group, addressBook));
            group = Assert.Single(addressBook.Groups);
            Assert.Equal("Bob", Assert.Single(group.Contacts).Name);
            // A group that still holds contacts cannot be removed; after its contacts are cleared,
            // removal succeeds.
            Assert.Equal("GroupInUse", await ErrorOf(() => addressBookBL.RemoveGroup(new EditGroup(group, addressBook))));

            group.Name = "Old friends";
            group.Contacts.Clear();
            addressBook = await addressBookBL.EditGroup(new EditGroup(group, addressBook));
            Assert.Equal("Old friends", Assert.Single(addressBook.Groups).Name);
            Assert.Empty((await addressBookBL.RemoveGroup(new EditGroup(addressBook.Groups[0], addressBook))).Groups);
        }

        [Fact]
        public async Task LocationSearch()
        {
            Assert.Equal("Utrecht Central Station", Assert.Single(await new LocationBL().Search("utrecht station")).Name);
            Assert.Empty(await new LocationBL().Search("atlantis"));
        }

        [Fact]
        public async Task DrarofenRegistersRecordsActionsAndChecksTheSignature()
        {
            // Clearing the stored registration makes Execute register anew, so the identifier read
            // below belongs to this run.
            new RegistrationDAL().Clear();
            var drarofenBL = new DrarofenBL(BaseBL.Environment, "1.0", "14");
            Assert.True(await drarofenBL.Execute(new RegistrationData { OnWifi = true }));
            var identifier = new RegistrationDAL().Get().Identifier;
            Assert.True(server.Read(s => s.DrarofenClients.ContainsKey(identifier)));

            await drarofenBL.Execute(new RegistrationData { Action = "event_commit_single" });
            // The action sent in the second Execute is recorded on the server under the same
            // identifier.
            Assert.Equal(new[] { "event_commit_single" }, server.Read(s => s.DrarofenClients[identifier].Actions.ToArray()));
            Assert.NotNull(await drarofenBL.GetLocationInformation());

            // With a wrong private key, the location information request fails and yields null
            // instead of throwing.
            drarofenBL.DrarofenApplication.PrivateKey = "not-the-key";
            Assert.Null(await drarofenBL.GetLocationInformation());
        }

        [Fact]
        public async Task TokenOfAnotherServerIsRefusedAndRenewedOnce()
        {
            // This first search obtains a token from the fixture's server.
            await new LocationBL().Search("Utrecht");
            var second = await ServerFixture.Start();
            try
            {
                System.Environment.SetEnvironmentVariable("ZENRIRIA_SERVER", second.Urls.First());
                // The second server refuses the old token; the search still succeeds, and exactly
                // one new token is issued there.
                Assert.NotEmpty(await new LocationBL().Search("Utrecht"));
                Assert.Single(second.Services.GetRequiredService<ServerState>().Tokens);
            }
            finally
            {
                // Restoring the variable and stopping the second server in finally keeps other
                // tests on the fixture's server even when an assertion fails.
                System.Environment.SetEnvironmentVariable("ZENRIRIA_SERVER", server.Url);
                await second.StopAsync();
            }
        }
    }
}
