/*
 * Makes grid cells that show and edit a DateTime duration as HH:mm. DurationInputControl hands out
 * a MinutesDurationEditControl for forms, a new one on each read.
 */
using System.Data;
using SourceGrid3.Cells;

namespace ALBEZO.Controls.SourceGrid
{
    /// <summary>
    /// Durations shown and edited as hours and minutes (HH:mm).
    /// </summary>
    public class MinutesDurationMeasure : IDurationMeasure
    {
        private const string Format = "HH:mm";

        public IDurationEditControl DurationInputControl
        {
            get { return new MinutesDurationEditControl(); }
        }

        public ICellVirtual CreateDurationCell(DataColumn dataColumn)
        {
            ICellVirtual cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            // The same pattern drives both the cell's display and the TimePicker editor; e.g. a
            // value with time 01:30 shows as 01:30 whatever its date.
            cell.Format = "{0:" + Format + "}";
            cell.Editor = new SourceGrid3.Cells.Editors.TimePicker(Format, new string[] { Format }, Format);
            return cell;
        }
    }
}
