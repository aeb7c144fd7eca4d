using System.Globalization;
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

        [Fact]
        public void CurrencyFormatWithOptionalDecimalsKeepsTheSymbolInFront()
        {
            try
            {
                // en-US puts the symbol directly in front of the amount (pattern 0).
                Trl.SetLocalFormat(new CultureInfo("en-US"), 1);
                Assert.Equal("$1,234.50", 1234.5m.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
            }
            finally
            {
                Trl.SetLocalFormat(CultureInfo.CurrentCulture, 0);
            }
        }
    }
}
