/*
 * Four Android placements numbered 0 to 3 explicitly; Default and None are distinct values.
 */
namespace Zenriria.Core.UI.Menu {
    public enum AndroidPosition {
        Default = 0,
        None = 1,
        FAB = 2,
        DropDown = 3,
    }
}
