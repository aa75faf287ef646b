/*
 * Checks the library's pure helpers with fixed inputs: rescaling a price distance for the symbol's
 * digit count, a profit estimate, decoding a UTF-8 C string, and an addition.
 */
using System.Text;
using Xunit;

public unsafe class TradingMathTests
{
    [Theory]
    [InlineData(20, 1.0, 0, 20.0)]
    [InlineData(20, 0.01, 1, 2.0)]
    [InlineData(20, 0.001, 2, 2.0)]
    [InlineData(20, 0.00001, 5, 2.0)]
    [InlineData(20, 0.00001, -1, -1000000.0)]
    public void AdjustTPSLSizeForEachDigits(double points, double pointsize, int digits, double expected)
    {
        // Compared to 9 decimal places, which absorbs floating-point error. With 0 digits the 20
        // points stay 20, while digits 1, 2 and 5 each give 2.0; digits -1 gives -1000000.
        Assert.Equal(expected, Module1.AdjustTPSLSize(points, pointsize, digits), 9);
    }

    [Theory]
    [InlineData(2, 1.0, 0, 2.0)]
    [InlineData(2, 0.01, 1, 20.0)]
    [InlineData(0.2, 0.001, 2, 2.0)]
    [InlineData(0.002, 0.00001, 5, 0.02)]
    [InlineData(2, 0.00001, -1, -1000000.0)]
    public void AdjustPointSizeForEachDigits(double pips, double pointsize, int digits, double expected)
    {
        // The reverse direction: with digits 1, 2 pips and a point of 0.01 give 20, and digits -1
        // again gives -1000000.
        Assert.Equal(expected, Module1.AdjustPointSize(pips, pointsize, digits), 9);
    }

    [Fact]
    public void PossibleProfit()
    {
        Assert.Equal(20, Module1.CalculatePossibleProfit(200, 1, 0.1), 9);
        // 0.002 at 5 digits with a point of 0.00001 is 0.02 points
        Assert.Equal(10 * 2 * 0.02, Module1.CalculatePossibleProfit(5, 0.00001, 0.002, 10, 2), 9);
    }

    [Fact]
    public void UTF8toUTF16DecodesUTF8()
    {
        // The trailing \0 ends the C string that UTF8toUTF16 reads.
        byte[] utf8 = Encoding.UTF8.GetBytes("Zürich € 5\0");
        fixed (byte* text = utf8) {
            Assert.Equal("Zürich € 5", Module1.UTF8toUTF16((sbyte*)text));
        }
    }

    [Fact]
    public void SimpleTestAdds()
    {
        Assert.Equal(5, Module1.fxi_SimpleTest(2, 3));
    }
}
