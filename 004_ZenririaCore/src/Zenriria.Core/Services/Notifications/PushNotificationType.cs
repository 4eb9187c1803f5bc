/*
 * Two values, Organizer and Participant, numbered 0 and 1 explicitly.
 */
namespace Zenriria.Core.Services.Notifications.Model {
    public enum PushNotificationType {
        Organizer = 0,
        Participant = 1
    }
}
