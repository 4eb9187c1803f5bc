/*
 * Opens one PushNotification; the contract returns nothing.
 */
namespace Zenriria.Core.Services.Notifications {
    using Zenriria.Core.Services.Notifications.Model;

    public interface IPushNotificationService {
        void Open(PushNotification notification);
    }
}
