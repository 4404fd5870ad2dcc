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
			_lblName.Dock = DockStyle.Left;
			_lblName.TextAlign = ContentAlignment.MiddleLeft;
			_lblAmount.AutoSize = true;
			_lblAmount.Dock = DockStyle.Right;
			_lblAmount.TextAlign = ContentAlignment.MiddleRight;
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

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_showLine)
				e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
		}
	}
}
