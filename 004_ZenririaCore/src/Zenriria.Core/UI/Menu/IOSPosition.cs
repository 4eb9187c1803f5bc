/*
 * Undefined, Left and Right, numbered 0 to 2, so an unset value reads as Undefined.
 */
namespace Zenriria.Core.UI.Menu {
    public enum IOSPosition {
        Undefined = 0,
        Left = 1,
        Right = 2,
    }
}
