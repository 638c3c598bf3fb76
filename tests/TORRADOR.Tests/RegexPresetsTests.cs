/*
 * Checks the two numeric RegexPresets patterns against sample inputs, with each row giving an
 * input and whether it should match.
 */
using System.Text.RegularExpressions;
using TORRADOR.ApplicationTemplate.Common.Resources.Constants;
using Xunit;

namespace TORRADOR.Tests
{
    public class RegexPresetsTests
    {
        /// <summary>
        /// Accepted inputs run from 0 to 999 without a sign. "1000", "-1" and the empty string all
        /// fail.
        /// </summary>
        [Theory]
        [InlineData("0", true)]
        [InlineData("7", true)]
        [InlineData("999", true)]
        [InlineData("1000", false)]
        [InlineData("-1", false)]
        [InlineData("", false)]
        public void PositiveWholeUpToThreeDigitsNumbers(string input, bool valid)
        {
            Assert.Equal(valid, Regex.IsMatch(input, RegexPresets.PositiveWholeUpToThreeDigitsNumbers));
        }

        /// <summary>
        /// A leading minus is allowed, but "+5", leading zeros such as "01" and "-04", and "-0" are
        /// all rejected.
        /// </summary>
        [Theory]
        [InlineData("0", true)]
        [InlineData("7", true)]
        [InlineData("-123", true)]
        [InlineData("00", false)]
        [InlineData("01", false)]
        [InlineData("-04", false)]
        [InlineData("+5", false)]
        [InlineData("-0", false)]
        public void WholeUpToMaxDigitsNumbers(string input, bool valid)
        {
            Assert.Equal(valid, Regex.IsMatch(input, RegexPresets.WholeUpToMaxDigitsNumbers));
        }
    }
}
