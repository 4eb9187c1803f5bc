// The address-book, contact, account, agenda and home rows of the core (missing from the first commit).
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Platform.ICore.Services.Calendar;
using Shared.Core.Extensions;
using Shared.Core.Interface;
using Shared.Models.AddressBook;
using Shared.Models.Event.Date;
using Shared.Models.User;
using Zenriria.Core.Models.Sections;

namespace Zenriria.Core.Models.View.AddressBook
{
    /// <summary>
    /// Name, address and avatar are read live from the wrapped contact. Selected takes its starting
    /// value from the constructor.
    /// </summary>
    public class AddressBookContactModel : Row
    {
        public AddressBookContactModel(AddressBookContact contact, bool selected = false)
        {
            Contact = contact;
            Selected = selected;
        }

        public AddressBookContact Contact { get; }
        public string Name => Contact.Name;
        public string EmailAddress => Contact.EmailAddress;
        public string Avatar => Contact.Name.GetAvatarText();
    }

    /// <summary>
    /// Count reads Group.Contacts.Count on each access, so it follows later changes to the group.
    /// </summary>
    public class AddressBookGroupModel : Row
    {
        public AddressBookGroupModel(AddressBookGroup group, bool selected = false)
        {
            Group = group;
            Selected = selected;
        }

        public AddressBookGroup Group { get; }
        public string Name => Group.Name;
        public int Count => Group.Contacts.Count;
    }

    /// <summary>
    /// Works on the IContact interface, so any contact type that implements it can be shown.
    /// </summary>
    public class GenericContactModel : Row
    {
        public GenericContactModel(IContact contact, bool selected = false)
        {
            Contact = contact;
            Selected = selected;
        }

        public IContact Contact { get; }
        public string Name => Contact.Name;
        public string EmailAddress => Contact.EmailAddress;
    }

    /// <summary>
    /// Like GenericContactModel, but for an IGroup. Only the name is exposed.
    /// </summary>
    public class GenericGroupModel : Row
    {
        public GenericGroupModel(IGroup group, bool selected = false)
        {
            Group = group;
            Selected = selected;
        }

        public IGroup Group { get; }
        public string Name => Group.Name;
    }
}

namespace Zenriria.Core.Models.View.Event
{
    /// <summary>A participant suggestion: a found contact, or the typed name as a new one.</summary>
    public class AddGenericContactModel : Row
    {
        public enum GenericType
        {
            CONTACT,
            CUSTOM,
        }

        /// <summary>
        /// The constructor does not set Type, so it starts as CONTACT, the enum's first member with
        /// value 0, until it is assigned.
        /// </summary>
        public AddGenericContactModel(IContact contact, bool selected)
        {
            Contact = contact;
            Selected = selected;
        }

        public IContact Contact { get; }
        public GenericType Type { get; set; }
        public string CustomName { get; set; }
        /// <summary>
        /// With no Contact, the name falls back to CustomName and EmailAddress is null.
        /// </summary>
        public string Name => Contact?.Name ?? CustomName;
        public string EmailAddress => Contact?.EmailAddress;
        public bool AddEnabled { get; set; }
        public ICommand AddCommand { get; set; }
    }
}

namespace Zenriria.Core.Models.View.Account
{
    /// <summary>
    /// Holds the user whose picture is shown. The avatar text is derived from the user's name by
    /// GetAvatarText.
    /// </summary>
    public class AccountPictureModel : Row
    {
        public AccountPictureModel(User user)
        {
            User = user;
        }

        public User User { get; }
        public string Avatar => User.Name.GetAvatarText();
        public ICommand Command { get; set; }
    }

    /// <summary>
    /// Adds nothing to Row, so it is recognised by its type alone.
    /// </summary>
    public class AccountTypeDescriptionRow : Row
    {
    }
}

namespace Zenriria.Core.Models.View.Agenda
{
    /// <summary>
    /// One day of the agenda: the event dates and device events on it, plus its commands. It is not
    /// a Row.
    /// </summary>
    public class CalendarDay
    {
        public DateTime DateTime { get; set; }
        public List<EventDate> EventDates { get; set; }
        public IEnumerable<DeviceEvent> DeviceEvents { get; set; }
        public bool AllDay { get; set; }
        public int Revision { get; set; }
        public ICommand AddCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand AllDayCommand { get; set; }
        public ICommand CopyToAllDatesCommand { get; set; }
        public ICommand CalanderItemCommand { get; set; }
    }

    /// <summary>
    /// A row with a label, a button text and the command the button runs.
    /// </summary>
    public class PermissionNotGrantedView : Row
    {
        public string TextLabel { get; set; }
        public string TextButton { get; set; }
        public ICommand PressButtonCommand { get; set; }
    }

    /// <summary>
    /// Pairs a device event with the day it is shown on. The title is read from the event.
    /// </summary>
    public class EventOccurrenceView : Row
    {
        public EventOccurrenceView(DeviceEvent deviceEvent, DateTime day)
        {
            DeviceEvent = deviceEvent;
            Day = day;
        }

        public DeviceEvent DeviceEvent { get; }
        public DateTime Day { get; }
        public string Title => DeviceEvent.Title;
    }

    /// <summary>
    /// A row with only a label.
    /// </summary>
    public class NoEventOccurrencesView : Row
    {
        public string Label { get; set; }
    }
}

namespace Zenriria.Core.Models.Image
{
    /// <summary>
    /// Identifies an image by name only, fixed at construction.
    /// </summary>
    public class Image
    {
        public Image(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace Zenriria.Core.Models.Home
{
    /// <summary>
    /// One wizard step: a title, a description and an image.
    /// </summary>
    public class HomeWizardItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public Image.Image Image { get; set; }
    }
}
