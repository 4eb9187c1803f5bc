/*
 * Turns an incoming intent's string extras into an Android status-bar notification. The public
 * Show reads the "type" extra and matches it against the type constants. On a match it builds one
 * Notification model subclass from the key, name and title extras and passes it to the private
 * Show. That overload builds a LoggedInActivity intent carrying the keys, wraps it in a back-stack
 * pending intent, and posts the notification. An unknown or missing type posts nothing.
 */
using System;
using Android.Content;
using Android.Support.V4.App;
using Android.Graphics;
using Android.App;
using Android.Media;
using Zenriria.Model;

namespace Zenriria.AL
{
	public class NotificationHelper
	{
		
		/// <summary>
		/// These values are matched exactly against the "type" extra; they must stay const because
		/// C# switch case labels require compile-time constants.
		/// </summary>
		const string _TypeEventInvite = "_0025_0040_has_invited_you_to_the_event__0027_0025_0040_0027";
		const string _TypeEventChanged = "_0025_0040_has_changed_the_event__0027_0025_0040_0027";
		const string _TypeEventSetAppointment = "_0025_0040_has_set_a_final_date_for_the_event__0027_0025_0040_0027";
		const string _TypeEventSetRoster = "_0025_0040_has_scheduled_you_for_the_event__0025_0040";
		const string _TypeEventCancelled = "The_event__0027_0025_0040_0027_has_been_cancelled";
		const string _TypeEventAllResponded = "Everyone_has_responded_to_the_event__0027_0025_0040_0027";
		const string _TypeEventParticipantAvailabilityChanged = "NOTIFICATION_EVENT_AVAILABILITY_PARTICIPANT_CHANGED";


		public NotificationHelper ()
		{
		}

		public void Show(Context context, Intent intent)
		{
			string type = intent.GetStringExtra ("type");
			string organizerKey = intent.GetStringExtra ("organizerKey");
			string participantKey = intent.GetStringExtra ("participantKey");
			string organizerName = intent.GetStringExtra ("organizerName");
			string participantName = intent.GetStringExtra ("participantName");
			string title = intent.GetStringExtra ("title");
			Zenriria.Model.Notification notification = null;
			// A null or unrecognised type matches no case and there is no default, so notification
			// stays null and nothing is shown.
			switch (type) {
			case _TypeEventInvite:
				notification = new InviteNotification (participantKey, title, organizerName);
				break;
			case _TypeEventChanged:
				notification = new EventChangedNotification (participantKey, title, organizerName);
				break;
			case _TypeEventSetAppointment:
				notification = new SetAppointmentNotification (participantKey, title, organizerName);
				break;
			case _TypeEventSetRoster:
				notification = new SetRosterNotification (participantKey, title, organizerName);
				break;
			case _TypeEventCancelled:
				notification = new CancelledNotification (participantKey, title);
				break;
			case _TypeEventAllResponded:
				notification = new AllRespondedNotification (organizerKey, participantKey, title);
				break;
			case _TypeEventParticipantAvailabilityChanged:
				notification = new AvaialibilityParticipantChangedNotification (organizerKey, participantKey, title, participantName);
				break;
			}

			if (notification != null) {
				Show (context, intent, notification);
			}
		}

		void Show(Context context, Intent intent, Zenriria.Model.Notification notification)
		{
			var resultIntent = new Intent(context, typeof(LoggedInActivity));
			// Organizer notifications forward both keys and participant notifications forward only
			// participantKey, so LoggedInActivity can tell from its extras which view to open.
			if (notification is OrganizerNotification) {
				var orgNotification = notification as OrganizerNotification;
				resultIntent.PutExtra ("organizerKey", orgNotification.OrganizerKey);
				resultIntent.PutExtra ("participantKey", orgNotification.ParticipantKey);
			}
			if (notification is ParticipantNotification) {
				var partNotification = notification as ParticipantNotification;
				resultIntent.PutExtra ("participantKey", partNotification.ParticipantKey);
			}

			var stackBuilder = Android.Support.V4.App.TaskStackBuilder.Create(context);
			// Adding the declared parent stack makes Back from the opened activity return through
			// its parents instead of leaving the app.
			stackBuilder.AddParentStack(Java.Lang.Class.FromType(typeof(LoggedInActivity)));  
			stackBuilder.AddNextIntent(resultIntent);
			// A fresh random request code keeps each notification's pending intent distinct, so an
			// earlier notification's extras are not overwritten by a later one.
			var resultPendingIntent = stackBuilder.GetPendingIntent(GenerateId (), (int)PendingIntentFlags.CancelCurrent);


			var notif = new NotificationCompat.Builder(context)
				.SetAutoCancel(true)
					.SetContentIntent(resultPendingIntent)
					.SetContentTitle(notification.GetTitle())
					.SetSmallIcon(notification.GetIcon())
					.SetLargeIcon(BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.icon))
					.SetContentText(notification.GetMessage(context))
					.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
					.Build();

			var notificationManager = (NotificationManager)context.GetSystemService (Context.NotificationService);
			// A second GenerateId call gives each notification its own id, so new notifications
			// appear alongside earlier ones instead of replacing them.
			notificationManager.Notify(GenerateId (), notif);
		}

		/// <summary>
		/// Takes the first four bytes of a new GUID as an Int32, so the result can be negative or
		/// zero; on a little-endian device, bytes 01 00 00 00 give 1.
		/// </summary>
		int GenerateId()
		{
			return BitConverter.ToInt32 (System.Guid.NewGuid ().ToByteArray (), 0);
		}
	}
}
