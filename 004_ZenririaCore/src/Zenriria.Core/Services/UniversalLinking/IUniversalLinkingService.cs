/*
 * Takes a URL string to open and returns nothing.
 */
namespace Zenriria.Core.Services.UniversalLinking {
    public interface IUniversalLinkingService {
        void OpenUrl(string url);
    }
}
