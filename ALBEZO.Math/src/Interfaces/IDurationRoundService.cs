namespace ALBEZO.Math.Interfaces {
    /// <summary>
    /// Encapsula las reglas de redondeo de horas.
    /// </summary>
    public interface IDurationRoundService {
        /// <summary>minHrs = ROUND(minutesInHours, 2)</summary>
        decimal RoundMinutesInHours(decimal minutesInHours);

        /// <summary>hrs = ROUND(hrs, 2)</summary>
        decimal RoundHours(decimal hours);
    }
}
