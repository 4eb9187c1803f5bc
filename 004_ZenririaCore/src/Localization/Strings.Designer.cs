// The resx designer class of the core's translations (Strings.resx, English; Strings.nl.resx, Dutch),
// missing from the first commit.
namespace Localization
{
    using System.Resources;

    public class Strings
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager =>
            _resourceManager ??= new ResourceManager("Localization.Strings", typeof(Strings).Assembly);

        public static string ArchiveEventOK => ResourceManager.GetString("ArchiveEventOK");
    }
}
