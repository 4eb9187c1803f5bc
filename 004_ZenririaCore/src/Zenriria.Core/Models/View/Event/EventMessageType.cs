/*
 * Info, Warning and Error, each tagged with a BackgroundColor code and 255; Info uses the
 * PrimaryColor code and is 0, whereas InterActionMessageType makes Error 0.
 */
namespace Zenriria.Core.Models.View.Event {
    using UI.Style.Attributes;

    public enum EventMessageType {
        [BackgroundColor("179fe8", 255)]
        Info = 0,
        [BackgroundColor("f5a623", 255)]
        Warning = 1,
        [BackgroundColor("e64a4a", 255)]
        Error = 2
    }
}
