using System;
using QUAVORIX.Utilities;
using Xunit;

namespace QUAVORIX.Tests
{
    public class SafeConvertTests
    {
        [Fact]
        public void BadInputGivesTheDefault()
        {
            Assert.Equal(0, SafeConvert.ToInt32(null));
            Assert.Equal(7, SafeConvert.ToInt32(DBNull.Value, 7));
            Assert.Equal(0, SafeConvert.ToInt32("abc"));
            Assert.Equal(42, SafeConvert.ToInt32(" 42 "));
            Assert.Null(SafeConvert.ToNullableInt32(""));
            Assert.Equal(0m, SafeConvert.ToDecimal("zz"));
            Assert.True(SafeConvert.ToBoolean("garbage", true));
            Assert.True(SafeConvert.ToBoolean("1"));
            Assert.Equal(DateTime.MinValue, SafeConvert.ToDate(DBNull.Value));
            Assert.Equal(string.Empty, SafeConvert.ToString(null));
        }

        [Fact]
        public void RoundFollowsTheRoundingMethod()
        {
            Assert.Equal(1.25m, Util.Round(1.23m, 0.05m));
            Assert.Equal(-3m, Util.Round(-2.5m, 1m));
            Assert.Equal(33.34m, Util.Round(100m / 3, 0.01m, Util.RoundingMethod.Up));
            Assert.Equal(33.33m, Util.Round(100m / 3, 0.01m, Util.RoundingMethod.Down));
            Assert.Equal(2m, Util.Round(2.5m, 1m, Util.RoundingMethod.RoundToEven));
        }

        [Fact]
        public void HashIsVerifiedOnlyForTheSamePasswordAndSalt()
        {
            string hash = Encryption.ComputeHash("1234", 5, Algorithm.SHA512);

            // The stored hash names its own algorithm, whatever the caller expects.
            Assert.True(Encryption.VerifyHash("1234", hash, 5, Algorithm.SHA256));
            Assert.False(Encryption.VerifyHash("1235", hash, 5));
            Assert.False(Encryption.VerifyHash("1234", hash, 6));
            Assert.False(Encryption.VerifyHash("1234", "*", 5));
        }
    }
}
