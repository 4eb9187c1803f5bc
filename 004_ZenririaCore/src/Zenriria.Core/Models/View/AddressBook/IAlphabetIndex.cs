/*
 * Read-only Index string; the explicit public modifier matches the interface default.
 */
namespace Zenriria.Core.Models.View.AddressBook {
    public interface IAlphabetIndex {
        public string Index { get; }
    }
}
