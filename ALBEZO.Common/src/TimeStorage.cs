using System;

namespace ALBEZO.Common
{
    /// <summary>
    /// This class is used for storages time value, which can be later used for counting time. 
    /// Amount stored in this class can be larger than the traditional time format, for example 25:46 (that's 25 hours 46 minutes).<br />
    /// </summary>
    public class TimeStorage
    {
        /// <summary>
        /// Hours and minutes are stored without normalizing; minutes may exceed 59 until a property
        /// read folds them into hours.
        /// </summary>
        private int _hours;
        private int _minutes;

        /// <summary>
        /// Constructs new instance of the class with taken parameters as initial value.
        /// </summary>
        /// <param name="hours">Hours.</param>
        /// <param name="minutes">Minutes.</param>
        public TimeStorage(int hours, int minutes)
        {
            _hours = hours;
            _minutes = minutes;
        }

        /// <summary>
        /// Constructs new instance using the taken time as initial value.
        /// </summary>
        public TimeStorage(DateTime time)
        {
            // Only the time of day is taken; the date part and the seconds are dropped.
            _hours = time.Hour;
            _minutes = time.Minute;
        }

        /// <summary>
        /// Constructs new instance with zero initial value.
        /// </summary>
        public TimeStorage()
        {
            _hours = 0;
            _minutes = 0;
        }

        /// <summary>
        /// Hours place. Reads always the normalized value such that the 
        /// value for minutes is in the range between 0 and 59.
        /// </summary>
        public int Hours { get { ToNormalHourFormat(); return _hours; } }
        /// <summary>
        /// Minute place.  Reads always the normalized value such that the 
        /// value for minutes is in the range between 0 and 59.
        /// </summary>
        public int Minutes { get { ToNormalHourFormat(); return _minutes; } }

        /// <summary>
        /// Determines whether the specified object is the same instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        /// <summary>
        /// Serves as a hash function for the instance.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Retrieves the duration formatted according to the duration measure setting.
        /// </summary>
        public override string ToString()
        {
            // The output format follows the user setting; a value outside the two handled modes
            // throws.
            var durationMeasureMode = Properties.MainSettings.Default.DurationMeasure;

            var result = string.Empty;

            switch (durationMeasureMode)
            {
                case DurationMeasure.FractionsOfHour:
                    // The properties are read here, not the fields, so the values passed on are
                    // already normalized.
                    result = Hepler.DurationMeasureConvert.ToFractionsOfHourString(this.Hours, this.Minutes);
                    break;
                case DurationMeasure.Minutes:
                    result = Hepler.DurationMeasureConvert.ToMinutes(this.Hours, this.Minutes);
                    break;
                default:
                    throw new NotImplementedException();
            }
            
            return result;
        }
        /// <summary>
        /// Retrieves the duration formatted in the given duration measure.
        /// </summary>
        public string ConvertToString(DurationMeasure durationMeasure)
        {
            switch (durationMeasure)
            {
                case DurationMeasure.FractionsOfHour:
                    return Hepler.DurationMeasureConvert.ToFractionsOfHourString(this.Hours, this.Minutes);
                case DurationMeasure.Minutes:
                    return Hepler.DurationMeasureConvert.ToMinutes(this.Hours, this.Minutes);
                default:
                    throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Adds the hours to the current storage.
        /// </summary>
        public virtual void AddHours(int hour)
        {
            // No normalization happens on add; hours and minutes simply accumulate, and negative
            // input is not rejected.
            _hours += hour;
        }
        /// <summary>
        /// Adds the minutes to the current storage.
        /// </summary>
        public virtual void AddMinutes(int minute)
        {
            _minutes += minute;
        }
        /// <summary>
        /// Clear Storage
        /// </summary>
        public void Clear()
        {
            _hours = 0;
            _minutes = 0;
        }
        /// <summary>
        /// Addition operator takes two TimeStorage instances and returns a TimeStorage instance.
        /// </summary>
        /// <param name="a">The first value to add.</param>
        /// <param name="b">The second value to add.</param>
        /// <returns>The sum of the hours and minutes from the two arguments.</returns>
        public static TimeStorage operator +(TimeStorage a, TimeStorage b)
        {
            // Both operands are normalized by the property reads, so each minute sum is at most
            // 118, e.g. 1:50 + 0:40 gives 1:90, read back as 2:30.
            return new TimeStorage(a.Hours + b.Hours, a.Minutes + b.Minutes);
        }
        /// <summary>
        /// Addition operator takes first argument as <see cref="DateTime"/> 
        /// and second as a TimeStorage instance.
        /// </summary>
        /// <param name="a">The first value to add.</param>
        /// <param name="b">The second value to add.</param>
        /// <returns>The sum of the hours and minutes from the argument.</returns>
        /// <remarks>Seconds and Millisecond are dropped</remarks>
        public static TimeStorage operator +(DateTime a, TimeStorage b)
        {
            // Only the hour and minute of the DateTime are used, e.g. 09:30 plus a storage of
            // 25:46 gives 34:76, read as 35:16.
            return new TimeStorage(a.Hour + b.Hours, a.Minute + b.Minutes);
        }
        /// <summary>
        /// Addition operator takes first argument as TimeStorage instance 
        /// and second as <see cref="DateTime"/>.
        /// </summary>
        /// <param name="a">The first value to add.</param>
        /// <param name="b">The second value to add.</param>
        /// <returns>The sum of the hours and minutes from the argument.</returns>
        /// <remarks>Seconds and Millisecond are dropped</remarks>
        public static TimeStorage operator +(TimeStorage a, DateTime b)
        {
            // Delegates to the DateTime-first overload, so both operand orders give the same
            // result.
            return b + a;
        }

        /// <summary>
        /// Implicit type conversion operator.
        /// </summary>
        /// <param name="time">
        /// DataTime type. Value is used to extract 'Hour' and 'Minute'.
        /// </param>
        /// <returns>TimeStorage type.</returns>
        public static implicit operator TimeStorage(DateTime time)
        {
            return new TimeStorage(time.Hour, time.Minute);
        }
        /// <summary>
        /// Explicit type conversion operator.
        /// </summary>
        /// <param name="a">
        /// TimeStorage type. Value is used to extract 'Hours' and 'Minutes'.
        /// </param>
        /// <returns>int type.</returns>
        public static explicit operator int(TimeStorage a)
        {
            // Returns hours plus minutes as plain numbers, e.g. 2:30 gives 32, not a total in
            // minutes.
            return a.Hours + a.Minutes;
        }

        /// <summary>
        /// Checked equality operator.
        /// </summary>
        /// <param name="a">
        /// TimeStorage type.
        /// </param>
        /// <param name="b">
        /// int type.
        /// </param>
        /// <returns>bool.</returns>
        public static bool operator ==(TimeStorage a, int b)
        {
            // Compares the same hours-plus-minutes sum, so 1:05 and 0:06 both equal 6.
            return a.Hours + a.Minutes == b;
        }

        /// <summary>
        /// Checked Inequality operator.
        /// </summary>
        /// <param name="a">
        /// TimeStorage type.
        /// </param>
        /// <param name="b">
        /// int type.
        /// </param>
        /// <returns>bool.</returns>
        public static bool operator !=(TimeStorage a, int b)
        {
            return !(a == b);
        }
        /// <summary>
        /// Converts amount to the normalized form such that value for minutes is in range between 0 and 59. 
        /// For example 01:78 converts to 02:18. This function is called whenever hours or minutes are read.
        /// </summary>
        protected virtual void ToNormalHourFormat()
        {
            // Only an excess above 59 is folded; negative minutes are left as they are, e.g. 1:78
            // becomes 2:18 while 1:-10 stays.
            while (_minutes > 59)
            {
                _hours++;
                _minutes -= 60;
            }
        } 
    }
}
