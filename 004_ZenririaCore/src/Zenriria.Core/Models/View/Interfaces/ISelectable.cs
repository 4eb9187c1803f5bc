/*
 * Two settable flags: whether an item may be selected and whether it is selected.
 */
namespace Zenriria.Core.Models.View.Interfaces {
    public interface ISelectable {
        bool Selectable { get; set; }
        bool Selected { get; set; }
    }
}
