// The general rows of the settings and form screens (missing from the first commit).
using Zenriria.Core.Models.Sections;
using Zenriria.Core.UI.Keyboard;
using Zenriria.Core.UI.Style.Button;

namespace Zenriria.Core.Models.View.General
{
    /// <summary>
    /// A row with only a title. Apart from TextFieldRow, the rows here raise no change
    /// notification, so a value changed after binding is not pushed to the view.
    /// </summary>
    public class DefaultRow : Row
    {
        public string Title { get; set; }
    }

    public class ValueRow : Row
    {
        public string Title { get; set; }
        public string Value { get; set; }
    }

    public class LinkRow : Row
    {
        public string Title { get; set; }
        public LinkRowType Type { get; set; }
    }

    public class ButtonRow : Row
    {
        public string Text { get; set; }
        public System.Windows.Input.ICommand Command { get; set; }
        public ButtonType ButtonType { get; set; }
        /// <summary>
        /// Despite its name this is a bool flag, not a radius value.
        /// </summary>
        public bool CornerRadius { get; set; }
    }

    /// <summary>
    /// Adds no members; it differs from ButtonRow only by its type, which a type check can tell
    /// apart.
    /// </summary>
    public class CenteredButtonRow : ButtonRow
    {
    }

    public class TextAreaRow : Row
    {
        public string Text { get; set; }
    }
}

namespace Zenriria.Core.Models.Sections.Rows
{
    public class TextFieldRow : Row
    {
        private string _text;

        public int Index { get; set; }
        public string Placeholder { get; set; }
        public KeyboardType KeyboardType { get; set; }

        /// <summary>
        /// Each set calls OnPropertyChanged from Row, even when the new text equals the old one.
        /// </summary>
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                OnPropertyChanged(nameof(Text));
            }
        }
    }
}
