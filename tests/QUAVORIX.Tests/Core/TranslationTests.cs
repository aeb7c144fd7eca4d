using QUAVORIX.Translation;
using Xunit;

namespace QUAVORIX.Tests
{
    public class TranslationTests
    {
        private const string Xml =
            "<DICTIONARY><LANGUAGE code=\"it\">Italiano</LANGUAGE><LANGUAGE code=\"de\">Deutsch</LANGUAGE>" +
            "<ROW><NATIVE>Total</NATIVE><TR code=\"it\">Totale</TR></ROW>" +
            "<ROW><NATIVE>Cash</NATIVE><TR code=\"it\">Contanti</TR><TR code=\"de\">Bar</TR></ROW></DICTIONARY>";

        [Fact]
        public void LookupTranslatesAndFallsBackToTheNativeText()
        {
            Trl.LoadDictionaryFromXml(Xml);

            Assert.Equal("Totale", Trl.TL("Total", "it"));
            Assert.Equal("Bar", Trl.TL("Cash", "de"));
            // No German text for this row, and a text no row holds: both stay as written.
            Assert.Equal("Total", Trl.TL("Total", "de"));
            Assert.Equal("Change", Trl.TL("Change", "it"));
        }
    }
}
