/*
 * Checks how the billing and duration services round. A cost rounds its product once to two
 * places, with halves going away from zero: 2.345 × 1 gives 2.35 and -1.005 gives -1.01.
 * Quantities, rates, hours and minutes round their halves the same way.
 */
using ALBEZO.Math;
using Xunit;

namespace ALBEZO.Tests.Libraries
{
    public class MathTests
    {
        [Fact]
        public void CostIsRoundedOnceOnTheProductAwayFromZero()
        {
            var billing = new BillingService();
            Assert.Equal(2.35m, billing.CalculateCost(2.345m, 1m));
            Assert.Equal(-1.01m, billing.CalculateCost(-1.005m, 1m));
            Assert.Equal(1.01m, billing.RoundQuantity(1.005m));
            Assert.Equal(1.01m, billing.RoundRate(1.005m));
        }

        [Fact]
        public void DurationHalvesGoAwayFromZero()
        {
            var rounding = new DurationRoundService();
            Assert.Equal(0.13m, rounding.RoundMinutesInHours(0.125m));
            Assert.Equal(2.01m, rounding.RoundHours(2.005m));
        }
    }
}
