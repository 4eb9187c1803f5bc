/*
 * Fixes the generic sections view model to EventSection items, adding nothing.
 */
using Zenriria.Core.Models.Sections;

namespace Zenriria.Core.ViewModels
{
    public class BaseEventSectionsViewModel : BaseSectionsViewModel<EventSection>
    {

    }
}
