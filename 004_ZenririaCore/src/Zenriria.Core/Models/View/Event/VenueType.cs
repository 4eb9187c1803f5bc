/*
 * Three values with no explicit numbers, so they get 0, 1 and 2 by declaration order.
 */
namespace Zenriria.Core.Models.View.Event {
    public enum VenueType {
        DEFAULT,
        MAP,
        CUSTOMSEARCH
    }
}
