/*
 * Assigns each local agenda section state a Height attribute. Large carries 0, below Hidden's 50.
 */
using Zenriria.Core.UI.Style.Attributes;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public enum LocalAgendaSectionState
    {
        [Height(50)]
        Hidden,
        [Height(131)]
        Small,
        [Height(0)]
        Large
    }
}
