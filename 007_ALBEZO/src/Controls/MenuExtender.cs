using System;
using System.Drawing;
using System.Windows.Forms;

namespace ALBEZO.Controls
{
	/// <summary>
	/// Draws the owner-drawn menu items it is enabled for: the item's text in the menu font,
	/// highlighted while the item is selected.
	/// </summary>
	public class MenuExtender
	{
		public void SetExtEnable(MenuItem item, bool enable)
		{
			item.MeasureItem -= MeasureItem;
			item.DrawItem -= DrawItem;
			if (enable)
			{
				item.MeasureItem += MeasureItem;
				item.DrawItem += DrawItem;
			}
		}

		private static void MeasureItem(object sender, MeasureItemEventArgs e)
		{
			Size size = TextRenderer.MeasureText(((MenuItem)sender).Text, SystemInformation.MenuFont);
			e.ItemWidth = size.Width + 24;
			e.ItemHeight = System.Math.Max(size.Height + 4, SystemInformation.MenuHeight);
		}

		private static void DrawItem(object sender, DrawItemEventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			bool selected = (e.State & DrawItemState.Selected) != 0;
			e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Menu, e.Bounds);
			Rectangle text = new Rectangle(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width - 20, e.Bounds.Height);
			TextRenderer.DrawText(e.Graphics, item.Text, SystemInformation.MenuFont, text,
				!item.Enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : SystemColors.MenuText,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
		}
	}
}
