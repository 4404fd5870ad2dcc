/*
 * Event arguments carrying a new TextStyle, set once through the constructor only.
 */
using System;

namespace ALBEZO.Modules.Invoices.Controls
{
  public class TextStyleArgs : EventArgs
  {
    public TextStyleArgs(TextStyle newStyle)
    {
      NewStyle = newStyle;
    }

    public TextStyle NewStyle
    {
      get;
      private set;
    }
  }
}
