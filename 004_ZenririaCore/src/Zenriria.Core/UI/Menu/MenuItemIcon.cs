/*
 * None, Add and Save, numbered 0 to 2, so an unset value reads as None.
 */
namespace Zenriria.Core.UI.Menu {
    public enum MenuItemIcon {
        None = 0,
        Add = 1,
        Save = 2,
    }
}
