/*
 * Builds the title, text and icon for a notification shown to the user. The message entry point
 * tests the runtime type against seven notification classes in turn and hands off to a typed
 * overload. That overload fetches a translated format string for the notification's type and fills
 * it with a name and the event title. The title and icon are the same for every notification, and
 * an unrecognised type yields an empty message.
 */
using Zenriria.Model;
using Android.Content;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Core.WS;

namespace Zenriria.AL
{
	public static class NotificationExtensions
	{
		public static string GetTitle(this Notification notification)
		{
			return "Zenriria";
		}

		public static string GetMessage(this Notification notification, Context context)
		{
			// Checks run top to bottom and the first match wins, so if one of these classes
			// derives from another, the base class must come later.
			if(notification is InviteNotification)
			{
				// The cast makes the call bind to the typed overload; without it, this method
				// would call itself forever.
				return GetMessage((InviteNotification)notification, context);
			}
			else if(notification is EventChangedNotification)
			{
				return GetMessage((EventChangedNotification)notification, context);
			}
			else if(notification is CancelledNotification)
			{
				return GetMessage((CancelledNotification)notification, context);
			}
			else if(notification is AvaialibilityParticipantChangedNotification)
			{
				return GetMessage((AvaialibilityParticipantChangedNotification)notification, context);
			}
			else if(notification is SetAppointmentNotification)
			{
				return GetMessage((SetAppointmentNotification)notification, context);
			}
			else if(notification is AllRespondedNotification)
			{
				return GetMessage((AllRespondedNotification)notification, context);
			}
			else if(notification is SetRosterNotification)
			{
				return GetMessage((SetRosterNotification)notification, context);
			}
			else
			{
				return "";
			}
		}

		public static string GetMessage(this InviteNotification notification, Context context)
		{
			// The translation for invites fills {0} with the organizer name and {1} with the
			// title; a placeholder beyond the supplied arguments makes string.Format throw a
			// FormatException.
			return  string.Format(LanguageHelper.GetTranslation(context, notification.GetNotificationType()), notification.OrganizerName, notification.Title);
		}

		public static string GetMessage(this EventChangedNotification notification, Context context)
		{
			return string.Format(LanguageHelper.GetTranslation(context, notification.GetNotificationType()), notification.OrganizerName, notification.Title);
		}

		public static string GetMessage(this CancelledNotification notification, Context context)
		{
			// Only the title is supplied, so this type's translation may use {0} alone.
			return string.Format(LanguageHelper.GetTranslation(context, notification.GetNotificationType()), notification.Title);
		}

		public static string GetMessage(this AvaialibilityParticipantChangedNotification notification, Context context)
		{
			// Here {0} is the participant whose availability changed, not the organizer.
			return string.Format(LanguageHelper.GetTranslation(context, notification.GetNotificationType()), notification.ParticipantName, notification.Title);
		}

		public static string GetMessage(this SetAppointmentNotification notification, Context context)
		{
			return string.Format(LanguageHelper.GetTranslation(context, notification.GetNotificationType()), notification.OrganizerName, notification.Title);
		}

		public static string GetMessage(this AllRespondedNotification notification, Context context)
		{
			return string.Format(LanguageHelper.GetTranslation(context, notification.GetNotificationType()), notification.Title);
		}

		public static string GetMessage(this SetRosterNotification notification, Context context)
		{
			return string.Format(LanguageHelper.GetTranslation(context, notification.GetNotificationType()), notification.OrganizerName, notification.Title);
		}

		public static int GetIcon(this Notification notification)
		{
			return Resource.Drawable.white_icon;
		}
	}
}
