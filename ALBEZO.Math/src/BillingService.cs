/*
 * Rounds billing quantities, rates and their product to two decimals, with midpoints going away
 * from zero.
 */
using ALBEZO.Math.Interfaces;

namespace ALBEZO.Math {
    public class BillingService : IBillingService {
        public decimal CalculateCost(decimal qty, decimal rate) {
            // Rounds only the exact product, so 2.5 × 0.21 = 0.525 becomes 0.53.
            return System.Math.Round(qty * rate, 2, System.MidpointRounding.AwayFromZero);
        }

        public decimal RoundQuantity(decimal qty) {
            return System.Math.Round(qty, 2, System.MidpointRounding.AwayFromZero);
        }

        public decimal RoundRate(decimal rate) {
            return System.Math.Round(rate, 2, System.MidpointRounding.AwayFromZero);
        }
    }
}
