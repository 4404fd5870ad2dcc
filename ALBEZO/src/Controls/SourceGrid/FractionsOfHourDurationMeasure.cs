/*
 * Makes grid cells that keep a DateTime duration but let the user see and type it as a decimal
 * number of hours. The conversion happens in the editor's two events through
 * Hepler.DurationMeasureConvert. DurationInputControl gives forms the matching editing control.
 */
using System;
using System.Data;
using SourceGrid3.Cells;
using ALBEZO.Common;

namespace ALBEZO.Controls.SourceGrid
{
    /// <summary>
    /// Durations shown and edited as hours with two decimals; the cell still holds the duration
    /// as a DateTime.
    /// </summary>
    public class FractionsOfHourDurationMeasure : IDurationMeasure
    {
        public IDurationEditControl DurationInputControl
        {
            get { return new FractionsOfHourDurationEditControl(); }
        }

        public ICellVirtual CreateDurationCell(DataColumn dataColumn)
        {
            ICellVirtual cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            // The editor's value type is DateTime, so typed text must pass through
            // ConvertingObjectToValue first.
            cell.Editor = new SourceGrid3.Cells.Editors.TextBox(typeof(DateTime));
            cell.Editor.ConvertingObjectToValue += delegate(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
            {
                string text = e.Value as string;
                // Blank text is left unconverted. Other text is parsed as a decimal in the current
                // culture, so text that is not a number throws FormatException.
                if (text != null && text.Trim().Length > 0)
                    e.Value = Hepler.DurationMeasureConvert.ToMinutes(decimal.Parse(text));
            };
            cell.Editor.ConvertingValueToDisplayString += delegate(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
            {
                if (e.Value is DateTime)
                    e.Value = Hepler.DurationMeasureConvert.ToFractionsOfHour(Hepler.DurationMeasureConvert.ToFractionsOfHour((DateTime)e.Value));
            };
            return cell;
        }
    }
}
