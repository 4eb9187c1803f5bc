/*
 * Four color-named values, Blue to Orange, numbered 0 to 3 explicitly.
 */
namespace Zenriria.Core.Models.Sections.Rows {
    public enum MessageType {
        Blue = 0,
        Green = 1,
        Red = 2,
        Orange = 3
    }
}
