/*
 * Two alert kinds, Popup and Options, numbered 0 and 1 explicitly.
 */
namespace Zenriria.Core.Models.Message.Alert {
    public enum InteractionAlertType {
        Popup = 0,
        Options = 1,
    }
}
