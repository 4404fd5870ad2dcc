using ALBEZO.Common;
using ALBEZO.Controls.SourceGrid;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Holds the duration measure in use (hours and minutes, or fractions of an hour) and the
    /// editors and grid cells that go with it. It follows the DurationMeasure setting.
    /// </summary>
    public class DurationMeasureManager
    {
        private static readonly DurationMeasureManager _instance = new DurationMeasureManager();

        private DurationMeasure _durationMeasureEnum;
        private IDurationMeasure _durationMeasure;

        private DurationMeasureManager()
        {
            DurationMeasureEnum = MainSettings.Default.DurationMeasure;
            MainSettings.Default.DurationMeausereChanged += delegate(object sender, ALBEZO.Common.Properties.DurationMeasureEventArgs e)
            {
                DurationMeasureEnum = e.DurationMeasure;
            };
        }

        public static DurationMeasureManager Instance
        {
            get { return _instance; }
        }

        public DurationMeasure DurationMeasureEnum
        {
            get { return _durationMeasureEnum; }
            set
            {
                _durationMeasureEnum = value;
                if (value == ALBEZO.Common.DurationMeasure.FractionsOfHour)
                    _durationMeasure = new FractionsOfHourDurationMeasure();
                else
                    _durationMeasure = new MinutesDurationMeasure();
            }
        }

        public IDurationMeasure DurationMeasure
        {
            get { return _durationMeasure; }
        }
    }
}
