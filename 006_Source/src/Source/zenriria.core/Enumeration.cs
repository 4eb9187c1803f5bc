/*
 * Enums shared by the core: error codes whose Description names the string resource that explains
 * each error, device types, size and screen classes, and sort orders. Several enums give a second
 * name to an existing value, and these aliases carry no Description. EnumHelper.GetEnumDescription
 * searches every field with the same value and returns the first Description it finds, so an alias
 * still maps to its original's resource.
 */
using System.ComponentModel;

namespace Zenriria.Core.Enumeration
{
    /// <summary>
    /// Error codes; the description is the name of the string resource that explains the error.
    /// </summary>
    public enum ZenririaExceptionCode
    {
        /// <summary>
        /// As the first member, generic has value 0, so it is also the default of an unset code.
        /// </summary>
        [Description("an_unknown_error_has_occurred")] generic,
        [Description("please_enter_your_name")] enemptyAccountName,
        [Description("email_address_required")] enmissingEmailAddress,
        [Description("email_address_invalid")] einvalidateEmailAddress,
        [Description("comment_required")] enemptyCommentdMessage,
        [Description("please_enter_the_title_of_the_event")] enemptyTitleEvent,
        [Description("name_required")] enemptyOrganizerNameEvent,
        [Description("please_add_at_least_one_date_to_the_event")] enmissingDateEvent,
        [Description("please_add_at_least_one_participant_to_the_event")] enmissingParticipantEvent,
        [Description("select_a_date")] enpickScheduleDateEvent,
        [Description("select_a_location")] enpickLocationEvent,
        [Description("contact_name_required")] NAME,
        [Description("contact_email_address_required")] EMAILADDRESS,
        [Description("contact_email_address_invalid")] EMAILADDRESSINVALID,
        [Description("group_name_required")] GROUPNAMEEMPTY,
        [Description("please_enter_the_name_of_the_participant")] ParticipantEmptyName,
        [Description("please_enter_the_email_address_of_the_participant")] ParticipantEmptyEmailaddress,
        [Description("email_address_invalid")] ParticipantNotValidEmailaddress,
        [Description("the_participant_has_been_added")] ParticipantAlreadyInList,
        [Description("the_selected_date_has_already_been_added")] DateWithSameDateTimeExists,
        [Description("please_select_an_end_date_that_occures_after_the_start_date")] NotLaterDate,
        [Description("application_is_unreachable_please_check_your_internet_connection_or_try_again_later")] NoInternetConnection,

        // names that other screens use for the same errors
        Name = NAME,
        /// <summary>
        /// Enum.ToString on a shared value may return any of its names, so compare codes by value,
        /// not by their name text.
        /// </summary>
        InvalidContactName = NAME,
        Email = EMAILADDRESS,
        InvalidContactEmail = EMAILADDRESSINVALID,
        TITLE_MISSING = enemptyTitleEvent,
        ORGANIZER_NAME_NOT_FILLED_IN = enemptyOrganizerNameEvent,
        NO_DATE_SUGGESTIONS = enmissingDateEvent,
        NO_PARTICIPANTS = enmissingParticipantEvent,
        EventEndDateIsSmaller = NotLaterDate,
        EventDateIsDuplicate = DateWithSameDateTimeExists,
    }

    public enum DeviceType
    {
        Unknown = 0,
        /// <summary>
        /// The values are explicit; Unknown, at 0, is the default when no type has been set.
        /// </summary>
        iOS = 1700,
        Android = 1701,
    }

    public enum CategorySize
    {
        Small,
        Medium,
        Large,
        XLarge,
        XXLarge,
        Android5,
    }

    public enum EventDuration
    {
        Hour,
    }

    public enum SortDateType
    {
        /// <summary>
        /// Date and DATE are the same value, 0, so either name gives the same order; Device keeps
        /// this value as its date sort setting.
        /// </summary>
        Date = 0,
        DATE = 0,
        ReverseDate = 1,
    }

    public enum SortLocationType
    {
        /// <summary>
        /// Location and NAME share 0 in the same way.
        /// </summary>
        Location = 0,
        NAME = 0,
        ReverseLocation = 1,
    }

    public enum ScreenType
    {
        Unknown,
        LDPI,
        MDPI,
        HDPI,
        XHDPI,
        XXHDPI,
        Small,
        Medium,
        High,
        XHigh,
        XXHigh,
        Android5,
    }

    public enum EventEditParticipantsType
    {
    }
}
