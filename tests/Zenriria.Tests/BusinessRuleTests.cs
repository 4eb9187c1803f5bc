/*
 * Checks that the BL classes refuse bad input by throwing ZenririaException with a specific code;
 * no server fixture is involved. Most tests break one field at a time, so the expected codes also
 * show the order in which each BL method runs its checks. The others check model helpers: the id
 * lists EditContact and EditGroup derive from an address book, the device row read back through
 * new DeviceDAL and AccountBL instances, event values kept as described properties, and enum
 * members that share a value or a description.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Core.Constants;
using Zenriria.Core.Enumeration;
using Zenriria.DAL;
using Zenriria.Model;

namespace Zenriria.Tests
{
    /// <summary>
    /// The rules that stop a call before it leaves the device.
    /// </summary>
    public class BusinessRuleTests
    {
        public BusinessRuleTests()
        {
            TestEnvironment.Init();
        }

        /// <summary>
        /// Assert.ThrowsAsync accepts only the exact ZenririaException type, not a subtype, so a
        /// rule that threw another exception fails here before the code is compared.
        /// </summary>
        private static async Task AssertCode(ZenririaExceptionCode code, Func<Task> call)
        {
            var exception = await Assert.ThrowsAsync<ZenririaException>(call);
            Assert.Equal(code, exception.Code);
        }

        [Fact]
        public async Task AccountChecksNameAndEmailAddress()
        {
            var accountBL = new AccountBL();
            // The address is valid, so only the missing name can give this code; the next call
            // drops the address to get the missing-address code instead.
            await AssertCode(ZenririaExceptionCode.enemptyAccountName, () => accountBL.CreateDeviceUser(new RegisterDevice { EmailAddress = "ann@mail.example" }));
            await AssertCode(ZenririaExceptionCode.enmissingEmailAddress, () => accountBL.CreateDeviceUser(new RegisterDevice { Name = "Ann" }));
            // The first call gives a missing-address code and this one an invalid-address code, so
            // an empty address and a malformed one are told apart. Addresses like "ann@mail", with
            // no dot after the @, are refused too.
            await AssertCode(ZenririaExceptionCode.einvalidateEmailAddress, () => accountBL.CreateDeviceUser(new RegisterDevice { Name = "Ann", EmailAddress = "ann@mail" }));
            await AssertCode(ZenririaExceptionCode.einvalidateEmailAddress, () => accountBL.LoginUser(new LoginUser { EmailAddress = "ann at mail.example" }));
            await AssertCode(ZenririaExceptionCode.enmissingEmailAddress, () => accountBL.AddEmailAddress(""));
            await AssertCode(ZenririaExceptionCode.einvalidateEmailAddress, () => accountBL.EditEmailAddress(new AccountEmailAddress { EmailAddress = "ann@mail.example" }, "ann@"));
            // A name of a single space is treated as empty, the same as no name.
            await AssertCode(ZenririaExceptionCode.enemptyAccountName, () => accountBL.SetAccount(new Account { Name = " " }));
        }

        /// <summary>
        /// Builds an event that passes the title and organizer checks but has no dates,
        /// participants or locations. Each test then adds only the part it needs.
        /// </summary>
        private static EventDetail NewEvent()
        {
            var eventDetail = new EventDetail { Title = "Dinner", Status = EventStatus.New, Type = EventTypes.Schedule };
            eventDetail.Organizer.Name = "Ann";
            return eventDetail;
        }

        [Fact]
        public async Task EditEventChecksEachStep()
        {
            var eventBL = new EventBL();
            // Each step builds a fresh event and breaks one thing, so the codes show EditEvent's
            // order: title, then organizer name, then dates, then participants.
            var eventDetail = NewEvent();
            eventDetail.Title = "";
            await AssertCode(ZenririaExceptionCode.enemptyTitleEvent, () => eventBL.EditEvent(eventDetail));
            eventDetail = NewEvent();
            eventDetail.Organizer.Name = " ";
            await AssertCode(ZenririaExceptionCode.enemptyOrganizerNameEvent, () => eventBL.EditEvent(eventDetail));
            eventDetail = NewEvent();
            await AssertCode(ZenririaExceptionCode.enmissingDateEvent, () => eventBL.EditEvent(eventDetail));
            // With one date added, the next missing piece is a participant, so the date check is
            // passed.
            eventDetail.Dates.Add(new EventDate { StartDateTime = new DateTime(2027, 1, 8, 19, 0, 0) });
            await AssertCode(ZenririaExceptionCode.enmissingParticipantEvent, () => eventBL.EditEvent(eventDetail));
        }

        [Fact]
        public async Task SetEventNeedsOnePickedDateAndLocation()
        {
            var eventBL = new EventBL();
            var eventDetail = NewEvent();
            // Two picked dates break the single-pick rule. Unpicking the second leaves one, so the
            // next call moves on to the locations.
            eventDetail.Dates.Add(new EventDate { Id = 1, Picked = true });
            eventDetail.Dates.Add(new EventDate { Id = 2, Picked = true });
            await AssertCode(ZenririaExceptionCode.enpickScheduleDateEvent, () => eventBL.SetEvent(eventDetail, ""));
            eventDetail.Dates[1].Picked = false;
            eventDetail.Locations.Add(new EventLocation { Id = 1, Name = "Home" });
            // Two locations with none picked give the location code, because the date check now
            // passes.
            eventDetail.Locations.Add(new EventLocation { Id = 2, Name = "Cafe" });
            await AssertCode(ZenririaExceptionCode.enpickLocationEvent, () => eventBL.SetEvent(eventDetail, ""));
            // A comment body of only a space is refused as empty.
            await AssertCode(ZenririaExceptionCode.enemptyCommentdMessage, () => eventBL.EditMessage(eventDetail, new EventMessage { Body = " " }));
        }

        [Fact]
        public async Task AddressBookChecksContactsAndGroups()
        {
            var addressBookBL = new AddressBookBL();
            var addressBook = new AddressBook();
            // The address-book rules use the upper-case codes. EditContact wraps the contact
            // together with its address book, and each call breaks one field.
            await AssertCode(ZenririaExceptionCode.NAME, () => addressBookBL.EditContact(new EditContact(new Contact { EmailAddress = "bob@mail.example" }, addressBook)));
            await AssertCode(ZenririaExceptionCode.EMAILADDRESS, () => addressBookBL.EditContact(new EditContact(new Contact { Name = "Bob" }, addressBook)));
            await AssertCode(ZenririaExceptionCode.EMAILADDRESSINVALID, () => addressBookBL.EditContact(new EditContact(new Contact { Name = "Bob", EmailAddress = "bob" }, addressBook)));
            await AssertCode(ZenririaExceptionCode.GROUPNAMEEMPTY, () => addressBookBL.EditGroup(new EditGroup(new Group(), addressBook)));
        }

        [Fact]
        public void EditContactCarriesTheGroupsOfTheContact()
        {
            // The contact is put in the first group only. Its derived group list must therefore be
            // that group's id, and that group's derived contact list must be the contact's id.
            var bob = new Contact { Id = 7, Name = "Bob", EmailAddress = "bob@mail.example" };
            var addressBook = new AddressBook();
            addressBook.Groups.Add(new Group { Id = 1, Name = "Team", Contacts = new List<Contact> { bob } });
            addressBook.Groups.Add(new Group { Id = 2, Name = "Family" });

            Assert.Equal(new List<int> { 1 }, new EditContact(bob, addressBook).Groups);
            Assert.Equal(new List<int> { 7 }, new EditGroup(addressBook.Groups[0], addressBook).Contacts);
        }

        [Fact]
        public void DeviceIsKeptAcrossConnections()
        {
            var deviceDAL = new DeviceDAL();
            deviceDAL.Clear();
            // The row is then read through fresh DeviceDAL and AccountBL instances, so the values
            // come from storage and not from an object kept in memory.
            deviceDAL.Insert(new Device { ApplicationGuid = "guid-1", UserToken = "token-1", DeviceType = DeviceType.Android });

            var device = new DeviceDAL().Get();
            device.SortDateType = SortDateType.ReverseDate;
            // SetDevice writes the changed sort order, and the token already stored is still there
            // afterwards.
            new AccountBL().SetDevice(device);

            var stored = new DeviceDAL().Get();
            Assert.Equal("token-1", stored.UserToken);
            Assert.Equal(SortDateType.ReverseDate, stored.SortDateType);
            Assert.Equal("token-1", new AccountBL().UserToken);
            new DeviceDAL().Clear();
            // After the table is cleared, AccountBL has no token to return.
            Assert.Null(new AccountBL().UserToken);
        }

        [Fact]
        public void EventPropertiesAreKeptUnderTheirDescriptions()
        {
            // The event from NewEvent is of type Schedule, and setting MaxPerDate on it adds
            // nothing to Properties.
            var eventDetail = NewEvent();
            eventDetail.MaxPerDate = 3;
            Assert.Empty(eventDetail.Properties);

            // Once the type is ROOMPOLL, the values are kept as entries keyed by their
            // description. The first value set here gives the first key, and both getters read the
            // values back: 3 and 2.
            eventDetail.Type = EventTypes.ROOMPOLL;
            eventDetail.MaxPerDate = 3;
            eventDetail.MaxPerParticipant = 2;
            Assert.Equal("MaxPerDate", eventDetail.Properties[0].Key);
            Assert.Equal(3, eventDetail.MaxPerDate);
            Assert.Equal(2, eventDetail.MaxPerParticipant);
        }

        [Fact]
        public void ErrorCodesOfOneMeaningShareTheirTranslation()
        {
            // NAME and Name have the same enum value, so both give the same description, a
            // translation key.
            Assert.Equal(ZenririaExceptionCode.NAME, ZenririaExceptionCode.Name);
            Assert.Equal("contact_name_required", EnumHelper.GetEnumDescription(ZenririaExceptionCode.Name));
            Assert.Equal("please_enter_the_title_of_the_event", EnumHelper.GetEnumDescription(ZenririaExceptionCode.TITLE_MISSING));
            // FinalDateSet and Closed are one value as well, and Scores.Yes casts to 100.
            Assert.Equal(EventStatus.FinalDateSet, EventStatus.Closed);
            Assert.Equal(100, (int)Scores.Yes);
        }
    }
}
