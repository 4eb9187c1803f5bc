/*
 * A read-only integer Percentage; the contract itself sets no range.
 */
namespace Zenriria.Core.Models.View.Event {
    public interface IPercentage {
        int Percentage { get; }
    }
}
