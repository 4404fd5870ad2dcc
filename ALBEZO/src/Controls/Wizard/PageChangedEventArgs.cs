/*
 * Immutable event data that carries a wizard page index, set by the constructor and read through
 * TabIndex.
 */
using System;

namespace ALBEZO.Controls.Wizard
{
  public class PageChangedEventArgs : EventArgs
  {
    private int tabIndex;

    public PageChangedEventArgs(int TabIndex)
    {
		tabIndex = TabIndex;
    }

    public int TabIndex
    {
      get
      {
        return tabIndex;
      }
    }
  }
}
