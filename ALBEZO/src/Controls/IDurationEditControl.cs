/*
 * Contract for a duration editor: CreateControl builds the WinForms control, and the duration goes
 * in and out as a DateTime.
 */
using System;
using System.Windows.Forms;
using SourceGrid3;
using SourceGrid3.Cells;
using SourceGrid3.Cells.Editors;
using SourceGrid3.Cells.Views;
using ALBEZO.Common;
using ALBEZO.Controls.SourceGrid;

namespace ALBEZO.Controls
{
  public interface IDurationEditControl
  {
    Control CreateControl();
    DateTime GetDuration();
    void SetDuration(DateTime duration);
  }
}
