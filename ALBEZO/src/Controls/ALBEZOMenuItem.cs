/*
 * Extends the Windows Forms menu item with a settable object slot, kept in a private field beside
 * the text passed to the base constructor.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using ALBEZO.Localization;

namespace ALBEZO.Controls
{
	public class ALBEZOMenuItem : MenuItem
	{
		private object _tag;

		public ALBEZOMenuItem(string text) : base(text)
		{
		}

		public object Tag
		{
			get
			{
				return _tag;
			}
			set
			{
				_tag = value;
			}
		}
	}
}
