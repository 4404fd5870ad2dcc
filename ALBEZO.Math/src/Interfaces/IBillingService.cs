namespace ALBEZO.Math.Interfaces {
    /// <summary>
    /// Encapsula las operaciones de redondeo y costo de facturación.
    /// </summary>
    public interface IBillingService {
        /// <summary>Costo = ROUND(qty * rate, 2)</summary>
        decimal CalculateCost(decimal qty, decimal rate);

        /// <summary>Qty final = ROUND(qty, 2)</summary>
        decimal RoundQuantity(decimal qty);

        /// <summary>Rate = ROUND(rate, 2)</summary>
        decimal RoundRate(decimal rate);
    }
}
