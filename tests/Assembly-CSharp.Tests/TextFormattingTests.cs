/*
 * Checks two text helpers by their results: which plural form index PluralCalculator picks for a
 * language and a count, and how GuiStringUtil groups a number or shortens it with a suffix.
 */
using Assets.Scripts.Common;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class TextFormattingTests
    {
        [Fact]
        public void PluralFormIsChosenForTwoAndThreeFormLanguages()
        {
            Assert.Equal(1, PluralCalculator.CalcPluralForm("English", 1));
            Assert.Equal(0, PluralCalculator.CalcPluralForm("English", 5));
            Assert.Equal(0, PluralCalculator.CalcPluralForm("Russian", 21));
            Assert.Equal(1, PluralCalculator.CalcPluralForm("Russian", 3));
            Assert.Equal(2, PluralCalculator.CalcPluralForm("Russian", 12));
            // A language the calculator has no rule for still gets form 0.
            Assert.Equal(0, PluralCalculator.CalcPluralForm("Klingon", 2));
            Assert.Equal(1, PluralCalculator.CalcPluralForm("Russian", 2.5));
        }

        [Fact]
        public void NumbersAreGroupedOrShortened()
        {
            Assert.Equal("54,321", GuiStringUtil.PrepareNumberValue(54321));
            Assert.Equal("0", GuiStringUtil.PrepareNumberValue(0));
            Assert.Equal("54K", GuiStringUtil.PrepareNumberValue(54321, GuiStringUtil.ShortNumberFormat.Thousands));
            // With no format given, 1999999 becomes "1M", so the value is cut down rather than
            // rounded up to 2M.
            Assert.Equal("1M", GuiStringUtil.PrepareNumberValue(1999999));
        }
    }
}
