using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.Common;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Invoices.Controls
{
	/// <summary>
	/// The two taxes of an invoice: names and rates (percent), and whether the second is charged
	/// on the amount alone or on the amount with the first tax (cumulative).
	/// </summary>
	public class TaxesPane : UserControl
	{
		private readonly TextBox _txtTax1Name = new TextBox();
		private readonly NumericUpDown _numTax1 = new NumericUpDown();
		private readonly TextBox _txtTax2Name = new TextBox();
		private readonly NumericUpDown _numTax2 = new NumericUpDown();
		private readonly CheckBox _chkCumulative = new CheckBox();

		public TaxesPane()
		{
			AddRow(GetString("Tax1"), _txtTax1Name, _numTax1, 0);
			AddRow(GetString("Tax2"), _txtTax2Name, _numTax2, 1);
			_numTax1.DecimalPlaces = _numTax2.DecimalPlaces = 3;
			_numTax1.Maximum = _numTax2.Maximum = 100;
			_chkCumulative.Text = GetString("Cumulative");
			_chkCumulative.SetBounds(70, 58, 280, 20);
			Controls.Add(_chkCumulative);
			Size = new Size(360, 82);
		}

		private void AddRow(string caption, TextBox name, NumericUpDown rate, int row)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(3, row * 28 + 6, 64, 20);
			name.SetBounds(70, row * 28 + 3, 150, 20);
			rate.SetBounds(226, row * 28 + 3, 70, 20);
			Label percent = new Label();
			percent.Text = "%";
			percent.SetBounds(300, row * 28 + 6, 20, 20);
			Controls.AddRange(new Control[] { label, name, rate, percent });
		}

		private static string GetString(string name)
		{
			return Globalizator.GetString(typeof(TaxesPane), name);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Tax Tax1
		{
			get { return new Tax(_txtTax1Name.Text, _numTax1.Value); }
			set
			{
				_txtTax1Name.Text = value.TaxName;
				_numTax1.Value = value.Value;
			}
		}

		/// <summary>
		/// The second tax, which refers to the first as it stands in the pane.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Tax2 Tax2
		{
			get { return new Tax2(_txtTax2Name.Text, _numTax2.Value, Tax1, _chkCumulative.Checked ? TaxType.Cumulative : TaxType.NotCumulative); }
			set
			{
				_txtTax2Name.Text = value.TaxName;
				_numTax2.Value = value.Value;
				_chkCumulative.Checked = value.TaxType == TaxType.Cumulative;
			}
		}
	}
}
