/*
 * Maps constant-style names onto Android string resource ids, grouped into three static classes.
 * Each field only holds a generated Resource.String id, and the text itself is resolved elsewhere.
 */
namespace Zenriria
{
	// The string resources that the wizard screens ask LanguageHelper for by these names.
	public static class TranslationConstants
	{
		/// <summary>
		/// Several names differ from their resources; for example,
		/// DO_YOU_WANT_TO_REMOVE_THIS_EVENT_QUESTION reads event_remove_title and
		/// YOU_WANT_TO_CANCEL_NOT_BE_ABLE_TO_SAVE_EVENT reads CancelWithoutSaving, so change the
		/// text by resource name.
		/// </summary>
		public static readonly int ADDRESS = Resource.String.Address, CANCEL = Resource.String.Cancel, DATES = Resource.String.Dates,
			DELETE = Resource.String.Delete, DO_YOU_WANT_TO_REMOVE_THIS_EVENT_QUESTION = Resource.String.event_remove_title,
			INFORMATION_CANCEL_EVENT_CREATION_WITHOUT_SAVE = Resource.String.DiscardEventConfirmationMessage, LOCATION = Resource.String.Location,
			LOCATIONS = Resource.String.Locations, NO = Resource.String.No, PARTICIPANTS = Resource.String.Participants,
			REMOVE_EVENT_MESSAGE = Resource.String.event_remove_warning, SAVE_CHANGES_CONFIRMATION = Resource.String.SaveChangesConfirmation,
			SUMMARY = Resource.String.Summary, YES = Resource.String.Yes, YES_AND_SAVE_THE_CONCEPT = Resource.String.YesAndSaveTheConcept,
			YOU_NEED_TO_INVITE = Resource.String.YouNeedToInvite, YOU_WANT_TO_CANCEL_NOT_BE_ABLE_TO_SAVE_EVENT = Resource.String.CancelWithoutSaving;
	}

	public static class TranslationNames
	{
		/// <summary>
		/// Create maps to create_event, not to a resource named Create.
		/// </summary>
		public static readonly int AllowReactionsAfterEndDate = Resource.String.AllowReactionsAfterEndDate, Create = Resource.String.create_event,
			Event = Resource.String.Event, HideMoreOptions = Resource.String.HideMoreOptions,
			HideParticipantsFromOtherParticipants = Resource.String.HideParticipantsFromOtherParticipants,
			NotifyMeForEachReaction = Resource.String.NotifyMeForEachReaction,
			ParticipantsMayChangeTheirAvailability = Resource.String.ParticipantsMayChangeTheirAvailability, ShowMoreOptions = Resource.String.ShowMoreOptions;
	}

	/// <summary>
	/// The fields are static readonly rather than const, so the ids are read from Resource.String
	/// when each class initializes.
	/// </summary>
	public static class LanguageKeys
	{
		/// <summary>
		/// Each of these names matches its resource one to one.
		/// </summary>
		public static readonly int DateStepTypeParticipantText = Resource.String.DateStepTypeParticipantText,
			DateStepTypePerDateMax = Resource.String.DateStepTypePerDateMax, DateStepTypePerParticipantMax = Resource.String.DateStepTypePerParticipantMax,
			DateStepTypeSubscriptionText = Resource.String.DateStepTypeSubscriptionText, DateText = Resource.String.DateText,
			EventEditStepType = Resource.String.EventEditStepType, EventEditSubscriptionCountHeader = Resource.String.EventEditSubscriptionCountHeader;
	}
}
