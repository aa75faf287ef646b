/*
 * Checks the library's indicator functions on four hand-made bars whose closes run 2, 3, 4, 6 from
 * oldest to newest. Each call takes the bars, their count and a shift counted back from the newest
 * bar. It ends with a price type and a flag: 1 gives the price and 0 its inverse. Each function
 * answers 0 when the bars don't reach back far enough.
 */
using Xunit;

public unsafe class IndicatorTests
{
    // Oldest first, as MT4 hands them over; the newest bar is the last.
    static RateInfo[] Bars()
    {
        RateInfo[] bars = new RateInfo[4];
        double[,] ohlc = { { 1, 4, 0.5, 2 }, { 2, 5, 1, 3 }, { 3, 6, 2, 4 }, { 3, 8, 2, 6 } };
        for (int i = 0; i < 4; i++) {
            bars[i].open = ohlc[i, 0]; bars[i].high = ohlc[i, 1]; bars[i].low = ohlc[i, 2]; bars[i].close = ohlc[i, 3];
        }
        return bars;
    }

    [Fact]
    public void TestIndicatorReadsTheBarAtTheShift()
    {
        fixed (RateInfo* rates = Bars()) {
            // Shift 0 reads the last array entry (close 6), and shift 1 the entry before it (close
            // 4).
            Assert.Equal(6, Module1.fxiTestIndicator(rates, 4, 0, 0, 1));
            Assert.Equal(4, Module1.fxiTestIndicator(rates, 4, 1, 0, 1));
        }
    }

    [Fact]
    public void SMAAveragesThePeriodsCloses()
    {
        fixed (RateInfo* rates = Bars()) {
            // Period 3 from shift 0 takes closes 6, 4 and 3; period 2 from shift 1 takes 4 and 3.
            Assert.Equal((6 + 4 + 3) / 3.0, Module1.fxiSMA(rates, 4, 0, 3, 0, 1), 12);
            Assert.Equal((4 + 3) / 2.0, Module1.fxiSMA(rates, 4, 1, 2, 0, 1), 12);
        }
    }

    [Fact]
    public void EMAWeighsTheBarAgainstTheLastValue()
    {
        fixed (RateInfo* rates = Bars()) {
            // weight 2 / (1 + 3) = 0.5
            Assert.Equal(0.5 * 6 + 0.5 * 5, Module1.fxiEMA(rates, 4, 0, 5, 3, 0, 1), 12);
        }
    }

    [Fact]
    public void MomentumIsThePercentOfThePriceAPeriodAgo()
    {
        fixed (RateInfo* rates = Bars()) {
            // Period 2 compares the newest close, 6, with the close two bars back, 3: 6 × 100 / 3
            // = 200.
            Assert.Equal(6 * 100 / 3.0, Module1.fxiMomentum(rates, 4, 0, 2, 0, 1), 12);
            // A price of 0 gives the neutral 100.
            Assert.Equal(100, Module1.fxiMomentum(rates, 4, 0, 2, 9, 1));
        }
    }

    [Fact]
    public void FIRFilterSumsTheWeightedPrices()
    {
        double* coeff = stackalloc double[2];
        coeff[0] = 0.5; coeff[1] = 0.25;
        fixed (RateInfo* rates = Bars()) {
            // Coefficient 0 weighs the newest close, 6, and coefficient 1 the close before it, 4:
            // 3 + 1 = 4.
            Assert.Equal(0.5 * 6 + 0.25 * 4, Module1.fxiFIRFilter(rates, 4, 0, coeff, 2, 0, 1), 12);
        }
    }

    [Fact]
    public void TooFewBarsGiveZero()
    {
        double* coeff = stackalloc double[4];
        fixed (RateInfo* rates = Bars()) {
            // In every case shift plus period reaches 4 or more on 4 bars, for example SMA at
            // shift 1 with period 3, and each answers 0.
            Assert.Equal(0, Module1.fxiTestIndicator(rates, 4, 4, 0, 1));
            Assert.Equal(0, Module1.fxiSMA(rates, 4, 1, 3, 0, 1));
            Assert.Equal(0, Module1.fxiEMA(rates, 4, 0, 5, 4, 0, 1));
            Assert.Equal(0, Module1.fxiMomentum(rates, 4, 2, 2, 0, 1));
            Assert.Equal(0, Module1.fxiFIRFilter(rates, 4, 0, coeff, 4, 0, 1));
        }
    }

    // The newest bar: open 3, high 8, low 2, close 6.
    [Theory]
    [InlineData(0, 6.0)]
    [InlineData(1, 3.0)]
    [InlineData(2, 8.0)]
    [InlineData(3, 2.0)]
    [InlineData(4, 5.0)]
    [InlineData(5, 16 / 3.0)]
    [InlineData(6, 5.5)]
    [InlineData(7, 4.5)]
    [InlineData(8, 4.75)]
    [InlineData(9, 0.0)]
    public void EachPriceTypeAndItsInverse(int pricetype, double price)
    {
        // Types 4 to 8 mix the bar's prices: (8 + 2) / 2 = 5, (8 + 2 + 6) / 3, (8 + 2 + 6 + 6) / 4
        // = 5.5, (3 + 6) / 2 = 4.5 and (3 + 8 + 2 + 6) / 4 = 4.75. Type 9 gives 0, and its inverse
        // stays 0. A FIR filter with the single weight 1 must give the bar's own value.
        double inverse = price == 0 ? 0 : 1 / price;
        double* one = stackalloc double[1];
        one[0] = 1;
        fixed (RateInfo* rates = Bars()) {
            Assert.Equal(price, Module1.fxiTestIndicator(rates, 4, 0, pricetype, 1), 12);
            Assert.Equal(inverse, Module1.fxiTestIndicator(rates, 4, 0, pricetype, 0), 12);
            Assert.Equal(price, Module1.fxiFIRFilter(rates, 4, 0, one, 1, pricetype, 1), 12);
            Assert.Equal(inverse, Module1.fxiFIRFilter(rates, 4, 0, one, 1, pricetype, 0), 12);
        }
    }

    [Fact]
    public void AZeroPriceIsNotInverted()
    {
        // A default bar has every price 0, so the inverse flag must give 0, not an infinity.
        RateInfo[] bars = new RateInfo[1];
        fixed (RateInfo* rates = bars) {
            Assert.Equal(0, Module1.fxiTestIndicator(rates, 1, 0, 0, 0));
        }
    }
}
