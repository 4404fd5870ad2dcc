using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ALBEZO.Modules.Invoices.Controls
{
	/// <summary>
	/// A caption's text box that shows the caption in its TextStyle; with the right edit button
	/// (or a double click) the style's font and colour are chosen.
	/// </summary>
	public class TextStyleEditor : TextBox, ISupportInitialize
	{
		public event EventHandler<TextStyleArgs> TextStyleChanged;

		private TextStyle _textStyle = new TextStyle();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TextStyle TextStyle
		{
			get { return _textStyle; }
			set
			{
				_textStyle = value ?? new TextStyle();
				Font = _textStyle.TextFont.ToFont();
				ForeColor = _textStyle.TextColor.ToColor();
			}
		}

		public Infragistics.Win.Appearance Appearance { get; set; }

		public bool SupportThemes { get; set; }

		/// <summary>
		/// Puts a "..." button at the right of the box that edits the style.
		/// </summary>
		public void AddRightEditButton()
		{
			Button button = new Button();
			button.Text = "...";
			button.Width = 24;
			button.Dock = DockStyle.Right;
			button.Cursor = Cursors.Default;
			button.Click += delegate { EditTextStyle(); };
			Controls.Add(button);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			EditTextStyle();
		}

		private void EditTextStyle()
		{
			if (EditStyle(_textStyle, this))
			{
				TextStyle = _textStyle;
				if (TextStyleChanged != null)
					TextStyleChanged(this, new TextStyleArgs(_textStyle));
			}
		}

		/// <summary>
		/// Asks for the style's font (within its size range) and colour; true when chosen.
		/// </summary>
		public static bool EditStyle(TextStyle style, IWin32Window owner)
		{
			using (FontDialog dialog = new FontDialog())
			{
				dialog.ShowColor = true;
				dialog.Font = style.TextFont.ToFont();
				dialog.Color = style.TextColor.ToColor();
				dialog.MinSize = style.FontMinSize;
				dialog.MaxSize = style.FontMaxSize;
				if (dialog.ShowDialog(owner) != DialogResult.OK)
					return false;
				style.TextFont = new XmlFont(dialog.Font);
				Color color = dialog.Color.IsNamedColor ? dialog.Color : Color.Black;
				style.TextColor = new XmlColor(color);
				return true;
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
