using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Zenriria.Core.Tests
{
    public class TranslationTests
    {
        // Nederlands turns every screen Dutch: each English text has its Dutch one, with the placeholders that the code fills in
        [Fact]
        public void EveryTextHasItsDutchWithTheSamePlaceholders()
        {
            var manager = Localization.Strings.ResourceManager;
            // Parents are not tried, so a key missing in Dutch is not filled in from English.
            var dutch = manager.GetResourceSet(new CultureInfo("nl"), true, false);
            // Distinct, sorted placeholders, e.g. "{1} of {0}, {0}" gives "{0} {1}"; order and
            // repeats may differ between the two languages.
            static string Holes(string text) => string.Join(" ", Regex.Matches(text, @"\{\d+\}").Select(m => m.Value).Distinct().OrderBy(h => h));
            // The invariant culture gives the English texts.
            foreach (DictionaryEntry english in manager.GetResourceSet(CultureInfo.InvariantCulture, true, false))
            {
                var nl = dutch.GetString((string)english.Key);
                Assert.False(string.IsNullOrEmpty(nl), "no Dutch for " + english.Key);
                Assert.Equal(Holes((string)english.Value), Holes(nl));
            }
        }
    }
}
