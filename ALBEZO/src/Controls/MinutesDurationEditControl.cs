/*
 * Edits a duration with a time picker in HH:mm up-down mode. CreateControl builds the picker, and
 * it must run before GetDuration or SetDuration use it. GetDuration passes the picker's hours and
 * minutes as a TimeSpan to DateUtilities.TimeSpanToDateTime.
 */
using System;
using System.Windows.Forms;
using ALBEZO.Common;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Edits a duration as hours and minutes.
    /// </summary>
    public class MinutesDurationEditControl : IDurationEditControl
    {
        private DateTimePicker _picker;

        public Control CreateControl()
        {
            _picker = new DateTimePicker();
            _picker.Format = DateTimePickerFormat.Custom;
            _picker.CustomFormat = "HH:mm";
            _picker.ShowUpDown = true;
            _picker.Location = new System.Drawing.Point(276, 19);
            _picker.Size = new System.Drawing.Size(74, 20);
            // Today at midnight, so a new picker starts at 00:00.
            _picker.Value = DateTime.Today;
            return _picker;
        }

        public DateTime GetDuration()
        {
            // The picker's date and seconds are dropped.
            return DateUtilities.TimeSpanToDateTime(new TimeSpan(_picker.Value.Hour, _picker.Value.Minute, 0));
        }

        public void SetDuration(DateTime duration)
        {
            _picker.Value = duration;
        }
    }
}
