/*
 * Two values, MaxDate and MaxParticipant, numbered 0 and 1 explicitly.
 */
namespace Zenriria.Core.Models.View.Event.EditAvailability {
    public enum TypeOfMessage {
        MaxDate = 0,
        MaxParticipant = 1,
    }
}
