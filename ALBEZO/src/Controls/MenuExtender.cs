/*
 * Owner-draws the menu items it is switched on for. SetExtEnable hooks MeasureItem and DrawItem to
 * an item, and SetImageIndex records which ImageList picture goes beside it. MeasureItem sizes the
 * item from its text in the system menu font. DrawItem paints the background, then the picture in
 * a 20-pixel left margin, then the text after it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ALBEZO.Controls
{
	/// <summary>
	/// Draws the owner-drawn menu items it is enabled for: the item's text in the menu font,
	/// highlighted while the item is selected, after the item's image of ImageList if it has one.
	/// </summary>
	public class MenuExtender
	{
		/// <summary>
		/// Maps a MenuItem to its image index; an item with no entry is drawn without a picture.
		/// </summary>
		private readonly Hashtable _imageIndexes = new Hashtable();

		public ImageList ImageList { get; set; }

		public void SetImageIndex(MenuItem item, int index)
		{
			_imageIndexes[item] = index;
		}

		public void SetExtEnable(MenuItem item, bool enable)
		{
			// Removing before adding keeps a repeated call from hooking the handlers twice.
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
			// The extra 24 pixels cover the 20-pixel image margin. E.g. text 60 by 13 gives width
			// 84, and with a menu height of 19 the height is 19.
			e.ItemWidth = size.Width + 24;
			e.ItemHeight = System.Math.Max(size.Height + 4, SystemInformation.MenuHeight);
		}

		private void DrawItem(object sender, DrawItemEventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			bool selected = (e.State & DrawItemState.Selected) != 0;
			e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Menu, e.Bounds);
			// An index past the end of ImageList is skipped rather than drawn.
			if (ImageList != null && _imageIndexes.Contains(item) && (int)_imageIndexes[item] < ImageList.Images.Count)
				ImageList.Draw(e.Graphics, e.Bounds.X + 2, e.Bounds.Y + (e.Bounds.Height - ImageList.ImageSize.Height) / 2, (int)_imageIndexes[item]);
			Rectangle text = new Rectangle(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width - 20, e.Bounds.Height);
			TextRenderer.DrawText(e.Graphics, item.Text, SystemInformation.MenuFont, text,
				!item.Enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : SystemColors.MenuText,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
		}
	}
}
