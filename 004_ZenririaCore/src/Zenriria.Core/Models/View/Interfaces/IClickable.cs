/*
 * A flag that says whether clicking applies, plus the ICommand to run on click.
 */
namespace Zenriria.Core.Models.View.Interfaces {
    using System.Windows.Input;

    public interface IClickable {
        bool Clickable { get; }
        ICommand ClickCommand { get; }
    }
}
