/*
 * Pairs a duration input control with a factory that builds a SourceGrid cell for a given
 * DataColumn of duration values.
 */
using System.Windows.Forms;
using SourceGrid3;
using SourceGrid3.Cells;
using SourceGrid3.Cells.Editors;
using SourceGrid3.Cells.Views;
using ALBEZO.Common;
using ALBEZO.Controls.SourceGrid;

namespace ALBEZO.Controls
{
  public interface IDurationMeasure
  {
    IDurationEditControl DurationInputControl { get; }
    ICellVirtual CreateDurationCell( System.Data.DataColumn dataColumn );
  }
}
