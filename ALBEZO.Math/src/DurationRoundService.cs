/*
 * Rounds hour values to two decimals with midpoints going away from zero, so both methods give
 * identical results.
 */
using ALBEZO.Math.Interfaces;

namespace ALBEZO.Math {
    public class DurationRoundService : IDurationRoundService {
        /// <summary>
        /// ROUND(minHrs,2)
        /// </summary>
        public decimal RoundMinutesInHours(decimal minutesInHours) {
            // Midpoint example: 0.125 becomes 0.13, and -0.125 becomes -0.13.
            return System.Math.Round(minutesInHours, 2, System.MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// ROUND(hours,2)
        /// </summary>
        public decimal RoundHours(decimal hours) {
            return System.Math.Round(hours, 2, System.MidpointRounding.AwayFromZero);
        }
    }
}
