// The push notification that IPushNotificationService opens (missing from the first commit).
namespace Zenriria.Core.Services.Notifications.Model
{
    public class PushNotification
    {
        public PushNotificationType Type { get; set; }

        /// <summary>The organizer or participant key of the event.</summary>
        public string Key { get; set; }
    }
}
