using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using Xunit;

namespace QUAVORIX.Tests
{
    public class CurrencyTests
    {
        [Fact]
        public void ForeignAmountIsConvertedByTheRateAndRoundedToTheCurrencyFactor()
        {
            // 3 local units buy 2 of the foreign currency, cash rounded to 0.05.
            var currency = new DbCurrency { Code = "CHF", Decimals = 2, RoundFactor = 0.05m, LocalValue = 3m, Change = 2m };

            Assert.Equal(1.5m, currency.ChangeRatio);
            Assert.Equal(15.05m, Util.Round(10.03m * currency.ChangeRatio, currency.RoundFactor));
            Assert.Equal(10.03m, Util.Round(15.05m / currency.ChangeRatio, currency.Decimals));
            Assert.Equal("1,234.50", 1234.5m.ToString(currency.StringFormat, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
