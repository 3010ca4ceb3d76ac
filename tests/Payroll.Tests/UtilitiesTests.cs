using Payroll;
using Xunit;

namespace PayrollTests
{
    /// <summary>The number formatting that the payslip totals are shown and read back with.</summary>
    public class UtilitiesTests
    {
        private readonly Utilities u = new Utilities();

        [Fact]
        public void CommaGroupsThousandsAndGivesTwoDecimals()
        {
            Assert.Equal("1, 234, 567.00", u.Comma("1234567"));
            // Whole parts of 3, 6, 9... digits get no separator in front.
            Assert.Equal("123, 456.00", u.Comma("123456"));
            Assert.Equal("-123, 456.00", u.Comma("-123456"));
            Assert.Equal("1, 234.50", u.Comma("1234.5"));
            Assert.Equal("-1, 234.50", u.Comma("-1234.5"));
            // Three decimals are left as they are, neither padded nor cut to two.
            Assert.Equal("12.345", u.Comma("12.345"));
            Assert.Equal("", u.Comma(""));
        }

        [Fact]
        public void UncommaAndToDoubleReadBackWhatCommaWrote()
        {
            Assert.Equal("1234567.00", u.Uncomma(u.Comma("1234567")));
            Assert.Equal(123456.5, u.ToDouble(u.Comma("123456.5")));
            Assert.Equal(-123456.5, u.ToDouble(u.Comma("-123456.5")));
            // A plain comma with no space after it is dropped as well.
            Assert.Equal(1234.5, u.ToDouble("1,234.5"));
            // Text that does not parse, including empty and null, gives 0.0 instead of an
            // exception.
            Assert.Equal(0.0, u.ToDouble("abc"));
            Assert.Equal(0.0, u.ToDouble(""));
            Assert.Equal(0.0, u.ToDouble(null));
        }
    }
}
