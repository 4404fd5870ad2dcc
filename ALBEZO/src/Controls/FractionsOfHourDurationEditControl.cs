/*
 * Edits a duration as decimal hours in a NumericUpDown that steps by a quarter hour, converting
 * through Hepler.DurationMeasureConvert; CreateControl must run before GetDuration or SetDuration,
 * which use the control it makes.
 */
using System;
using System.Windows.Forms;
using ALBEZO.Common;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Edits a duration as hours with two decimals, e.g. 1.75 for 1 hour 45 minutes.
    /// </summary>
    public class FractionsOfHourDurationEditControl : IDurationEditControl
    {
        private NumericUpDown _hours;

        public Control CreateControl()
        {
            _hours = new NumericUpDown();
            _hours.DecimalPlaces = 2;
            _hours.Increment = 0.25m;
            _hours.Maximum = 23.99m;
            _hours.Location = new System.Drawing.Point(276, 19);
            _hours.Size = new System.Drawing.Size(74, 20);
            return _hours;
        }

        public DateTime GetDuration()
        {
            return Hepler.DurationMeasureConvert.ToMinutes(_hours.Value);
        }

        public void SetDuration(DateTime duration)
        {
            // Longer durations are cut to 23.99, since a NumericUpDown throws when Value exceeds
            // Maximum.
            _hours.Value = System.Math.Min(_hours.Maximum, Hepler.DurationMeasureConvert.ToFractionsOfHour(duration));
        }
    }
}
