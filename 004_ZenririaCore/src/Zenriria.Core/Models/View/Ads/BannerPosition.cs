/*
 * Four banner positions numbered 0 to 3 explicitly, from Top to Bottom.
 */
namespace Zenriria.Core.Models.View.Ads {
    public enum BannerPosition {
        Top = 0,
        TopAvailability = 1,
        Mid = 2,
        Bottom = 3
    }
}
