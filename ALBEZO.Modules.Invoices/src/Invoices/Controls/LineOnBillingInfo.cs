using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ALBEZO.Modules.Invoices.Controls
{
	/// <summary>
	/// One line of a billing summary: a caption on the left, an amount on the right, and
	/// optionally a rule above it.
	/// </summary>
	public class LineOnBillingInfo : UserControl
	{
		private readonly Label _lblName = new Label();
		private readonly Label _lblAmount = new Label();
		private decimal _amountValue;
		private bool _showLine;
		private FontStyle _lineFontStyle = FontStyle.Regular;

		public LineOnBillingInfo()
		{
			_lblName.AutoSize = true;
			_lblAmount.AutoSize = true;
			Controls.Add(_lblName);
			Controls.Add(_lblAmount);
			Size = new Size(185, 18);
			AmountValue = 0;
		}

		public string ItemName
		{
			get { return _lblName.Text; }
			set { _lblName.Text = value; }
		}

		public decimal AmountValue
		{
			get { return _amountValue; }
			set
			{
				_amountValue = value;
				_lblAmount.Text = BillingInfo.RoundAmount(value).ToString("N2");
				PerformLayout();
			}
		}

		[DefaultValue(false)]
		public bool ShowLine
		{
			get { return _showLine; }
			set { _showLine = value; Invalidate(); }
		}

		public FontStyle LineFontStyle
		{
			get { return _lineFontStyle; }
			set
			{
				_lineFontStyle = value;
				_lblName.Font = _lblAmount.Font = new Font(Font, value);
			}
		}

		/// <summary>
		/// Wide enough for the caption and the amount with a gap (at least 180), one line high.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			return new Size(System.Math.Max(180, _lblName.PreferredWidth + _lblAmount.PreferredWidth + 20), 19);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			_lblName.Location = new Point(0, 3);
			_lblAmount.Location = new Point(Width - _lblAmount.PreferredWidth, 3);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_showLine)
				e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
		}
	}
}
