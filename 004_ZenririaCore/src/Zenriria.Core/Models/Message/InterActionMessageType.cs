/*
 * Error, Warning and Info, each tagged with a BackgroundColor code and 255. These are the colors
 * of EventMessageType, but the numbering is reversed, so integer casts between the two enums do
 * not match.
 */
namespace Zenriria.Core.Models.Message.Info {
    using UI.Style.Attributes;

    public enum InterActionMessageType {
        [BackgroundColor("e64a4a", 255)]
        Error = 0,
        [BackgroundColor("f5a623", 255)]
        Warning = 1,
        [BackgroundColor("179fe8", 255)]
        Info = 2
    }
}
