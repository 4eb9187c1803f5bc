/*
 * Shows short toasts confirming finished actions on accounts, e-mail addresses, events, dates,
 * contacts and groups. Each public method picks a string resource and the values to fill into it.
 * The private Show translates the resource through LanguageHelper and formats it with those
 * values. Date toasts first turn the EventDate into text through DateHelper.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Zenriria.Core;
using Zenriria.Model;
using AppString = Zenriria.Resource.String;

namespace Zenriria.AL
{
	/// <summary>
	/// The short confirmations that the screens show after a job is done.
	/// </summary>
	public static class ToastHelper
	{
		static void Show(Context context, int text, params object[] args)
		{
			// The translated text is a format string whose placeholders such as {0} take args in
			// order; a resource with more placeholders than args given makes string.Format throw.
			Toast.MakeText(context, string.Format(LanguageHelper.GetTranslation(context, text), args), ToastLength.Short).Show();
		}

		static string Date(EventDate date)
		{
			// All four date fields go to DateHelper, which produces the text used by every date
			// toast.
			return DateHelper.ParseDate(date.StartDateTime, date.EndDateTime, date.StartDay, date.EndDay);
		}

		public static void ShowAccountRefreshed(Activity activity) { Show(activity, AppString.AccountRefreshed); }
		/// <summary>
		/// The address fills the resource's placeholder, and the next two methods do the same.
		/// </summary>
		public static void ShowEmailAddressAddedConfirm(Activity activity, string emailAddress) { Show(activity, AppString.EmailAddressAdded, emailAddress); }
		public static void ShowEmailAddressEditConfirm(Activity activity, string emailAddress) { Show(activity, AppString.EmailAddressChanged, emailAddress); }
		public static void ShowEmailAddressRemoved(Activity activity, string emailAddress) { Show(activity, AppString.EmailAddressRemoved, emailAddress); }
		public static void ShowEventlistRefreshed(Activity activity) { Show(activity, AppString.EventListRefreshed); }
		public static void ShowEventArchived(Activity activity) { Show(activity, AppString.EventArchived); }
		public static void ShowEventRefreshed(Activity activity) { Show(activity, AppString.EventRefreshed); }
		/// <summary>
		/// Takes a Context rather than an Activity, so it can be called where only a context is at
		/// hand.
		/// </summary>
		public static void ShowEventRemoved(Context context, EventDetail eventDetail) { Show(context, AppString.EventRemoved, eventDetail.Title); }
		public static void ShowScheduleDate(Activity activity, EventDetail eventDetail, EventDate date) { Show(activity, AppString.DateScheduled, Date(date)); }
		public static void ShowCloseDate(Activity activity, EventDetail eventDetail, EventDate date) { Show(activity, AppString.DateClosed, Date(date)); }
		public static void ShowOpenDate(Activity activity, EventDetail eventDetail, EventDate date) { Show(activity, AppString.DateOpened, Date(date)); }

		public static void ShowSetFinalDate(Activity activity, EventDetail eventDetail, EventDate date, EventLocation location)
		{
			// Two values: the title as {0}, and the date as {1} with ", " and the location's name
			// appended when a location is given.
			Show(activity, AppString.FinalDateSetToast, eventDetail.Title, Date(date) + (location == null ? "" : ", " + location.Name));
		}

		/// <summary>
		/// The title fills the placeholder in the cancel and extra-message texts.
		/// </summary>
		public static void ShowEventCancelled(Activity activity, EventDetail eventDetail) { Show(activity, AppString.EventCancelledToast, eventDetail.Title); }
		public static void ShowEventExtraMessage(Activity activity, EventDetail eventDetail) { Show(activity, AppString.ExtraMessageSent, eventDetail.Title); }
		public static void EventDateAlreadyAdded(Activity activity) { Show(activity, AppString.the_selected_date_has_already_been_added); }
		public static void EventDateAdded(Activity activity) { Show(activity, AppString.EventDateAdded); }
		public static void EventInvitationsSend(Activity activity) { Show(activity, AppString.invitations_sent); }
		public static void EventSaved(Activity activity) { Show(activity, AppString.EventSaved); }
		public static void EventUpdated(Activity activity) { Show(activity, AppString.EventUpdated); }
		public static void ContactAdded(Activity activity) { Show(activity, AppString.ContactAdded); }
		public static void ContactChanged(Activity activity) { Show(activity, AppString.ContactChanged); }
		public static void ContactRemoved(Activity activity) { Show(activity, AppString.ContactRemoved); }
		public static void GroupAdded(Activity activity) { Show(activity, AppString.GroupAdded); }
		public static void GroupChanged(Activity activity) { Show(activity, AppString.GroupChanged); }
		public static void GroupRemoved(Activity activity) { Show(activity, AppString.GroupRemoved); }
	}
}
