// The menu item, picker item and radio item that the view models hand to their views (missing from the first commit).
using System.Windows.Input;
using MvvmCross.Commands;

namespace Zenriria.Core.UI.Menu
{
    /// <summary>
    /// Holds an iOS position and an Android position side by side; Enabled starts true, so an item
    /// is active unless a caller clears it.
    /// </summary>
    public class MenuItem
    {
        public IOSPosition IOSPosition { get; set; }
        public AndroidPosition AndroidPosition { get; set; }
        public ICommand Command { get; set; }
        public int Order { get; set; }
        public bool Enabled { get; set; } = true;
        public MenuItemIcon Icon { get; set; }
        public string TranslationKey { get; set; }
    }
}

namespace Zenriria.Core.UI.Components.PickerView
{
    public class PickerListItem
    {
        /// <summary>
        /// Id and Value are fixed here and have no setters, so an item cannot change after it is
        /// built.
        /// </summary>
        public PickerListItem(int id, string value)
        {
            Id = id;
            Value = value;
        }

        public int Id { get; }
        public string Value { get; }
    }
}

namespace Zenriria.Core.UI.Components.Radio
{
    /// <summary>
    /// The properties are plain and settable, with no change notification. SelectViewCommand
    /// receives the item itself, and MetaData holds any caller object, which must be cast back on
    /// use.
    /// </summary>
    public class RadioItem
    {
        public string Id { get; set; }
        public bool Selected { get; set; }
        public string TitleLabel { get; set; }
        public string DescriptionLabel { get; set; }
        public object MetaData { get; set; }
        public IMvxCommand<RadioItem> SelectViewCommand { get; set; }
    }
}
