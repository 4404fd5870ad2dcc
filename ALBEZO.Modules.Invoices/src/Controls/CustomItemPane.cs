/*
 * Edits one custom item through a name box, a multiline description, cost and quantity spinners
 * and a taxable check box. Setting CustomItem copies an item into the controls and keeps it.
 * Reading CustomItem writes the controls back into that same instance, or into a new one when none
 * was set.
 */
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Controls
{
	/// <summary>
	/// The fields of one custom item: name, description, cost, quantity and taxable. CustomItem
	/// gives the item edited (or a new one) with the fields' values.
	/// </summary>
	public class CustomItemPane : UserControl
	{
		private readonly TextBox _txtName = new TextBox();
		private readonly TextBox _txtDescription = new TextBox();
		private readonly NumericUpDown _numCost = new NumericUpDown();
		private readonly NumericUpDown _numQty = new NumericUpDown();
		private readonly CheckBox _chkTaxable = new CheckBox();
		private CustomItem _customItem;

		public CustomItemPane()
		{
			AddRow("ItemName", _txtName, 0);
			AddRow("Description", _txtDescription, 1);
			// Row 2 is skipped because the description box is 46 pixels high: at row 1 it spans y
			// 31 to 77, and row 3 starts at y 87.
			AddRow("Cost", _numCost, 3);
			AddRow("Qty", _numQty, 4);
			_txtDescription.Multiline = true;
			_txtDescription.Height = 46;
			_numCost.DecimalPlaces = _numQty.DecimalPlaces = 2;
			// Cost may go negative, down to minus one billion; quantity keeps the spinner's
			// default minimum of zero.
			_numCost.Maximum = _numQty.Maximum = 1000000000;
			_numCost.Minimum = -1000000000;
			_numQty.Value = 1;
			_chkTaxable.Text = GetString("Taxable");
			_chkTaxable.SetBounds(100, 5 * 28 + 3, 200, 20);
			Controls.Add(_chkTaxable);
			Size = new Size(324, 176);
		}

		private void AddRow(string caption, Control editor, int row)
		{
			Label label = new Label();
			label.Text = GetString(caption);
			label.SetBounds(3, row * 28 + 6, 95, 20);
			editor.SetBounds(100, row * 28 + 3, 215, 20);
			Controls.Add(label);
			Controls.Add(editor);
		}

		private static string GetString(string name)
		{
			return Globalizator.GetString(typeof(CustomItemPane), name);
		}

		public CustomItem CustomItem
		{
			get
			{
				// The getter changes the item given to the setter in place, so the caller's
				// instance receives the edited values.
				CustomItem item = _customItem ?? new CustomItem();
				item.ItemName = _txtName.Text;
				item.Description = _txtDescription.Text;
				item.Cost = _numCost.Value;
				item.Qty = _numQty.Value;
				item.Taxable = _chkTaxable.Checked;
				return item;
			}
			set
			{
				_customItem = value;
				// A null value only forgets the kept item; the controls keep their text, and the
				// next get builds a new item from them.
				if (value != null)
				{
					_txtName.Text = value.ItemName;
					_txtDescription.Text = value.Description;
					_numCost.Value = value.Cost;
					_numQty.Value = value.Qty;
					_chkTaxable.Checked = value.Taxable;
				}
			}
		}

		/// <summary>
		/// The item needs a name.
		/// </summary>
		public bool ValidateRequiredFields()
		{
			return _txtName.Text.Trim().Length > 0;
		}
	}
}
