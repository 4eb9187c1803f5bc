/*
 * Seven banner sizes numbered 0 to 6 explicitly, from BannerSmall through LargeBannerBiggest.
 */
namespace Zenriria.Core.Models.View.Ads {
    public enum SizeBanner {
        BannerSmall = 0,
        BannerNormal = 1,
        BannerBig = 2,
        LargeBannerSmall = 3,
        LargeBannerNormal = 4,
        LargeBannerBig = 5,
        LargeBannerBiggest = 6
    }
}
