/*
 * Provides panes for the parts of an invoice layout that can be printed or not. The base pane
 * holds the print check box, three alignment buttons and a style button. It shows them and takes
 * CheckedSize only while the box is checked, and on each change it calls ReadValues and then
 * raises StateChanged. Subclasses load their settings object through SetValues, which keeps
 * StateChanged quiet while the controls are set and raises it once afterwards. ReadValues writes
 * the controls back into that object, and EditedStyle names the style the button edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Invoices.Controls
{
	/// <summary>
	/// A part of the invoice layout that is printed or not (the check box), with its alignment
	/// and text style; the pane takes CheckedSize while checked and UncheckedSize otherwise.
	/// StateChanged tells of every change.
	/// </summary>
	public class CustomizePane : UserControl
	{
		public delegate void StateChangedEventHandler(object sender, EventArgs e);

		public event StateChangedEventHandler StateChanged;

		private readonly CheckBox _checkBox = new CheckBox();
		private readonly RadioButton _rbLeft = new RadioButton();
		private readonly RadioButton _rbCenter = new RadioButton();
		private readonly RadioButton _rbRight = new RadioButton();
		private readonly Button _btnStyle = new Button();
		private bool _allowAlign = true;
		private Size _checkedSize = new Size(344, 70);
		private Size _uncheckedSize = new Size(344, 20);
		private bool _settingValues;

		public CustomizePane()
		{
			_checkBox.AutoSize = true;
			_checkBox.Location = new Point(0, 0);
			_rbLeft.Text = GetString("Left");
			_rbCenter.Text = GetString("Center");
			_rbRight.Text = GetString("Right");
			_rbLeft.SetBounds(0, 46, 70, 20);
			_rbCenter.SetBounds(72, 46, 70, 20);
			_rbRight.SetBounds(144, 46, 70, 20);
			_btnStyle.Text = GetString("TextStyle");
			_btnStyle.SetBounds(220, 44, 90, 23);
			Controls.AddRange(new Control[] { _checkBox, _rbLeft, _rbCenter, _rbRight, _btnStyle });
			_checkBox.CheckedChanged += delegate { UpdateSize(); OnStateChanged(); };
			// Each button in the group reports both being checked and being unchecked, so one
			// click raises StateChanged for each of the two.
			_rbLeft.CheckedChanged += delegate { OnStateChanged(); };
			_rbCenter.CheckedChanged += delegate { OnStateChanged(); };
			_rbRight.CheckedChanged += delegate { OnStateChanged(); };
			_btnStyle.Click += delegate { EditStyle(); };
		}

		protected static string GetString(string name)
		{
			return Globalizator.GetString(typeof(CustomizePane), name);
		}

		public string CheckBoxText
		{
			get { return _checkBox.Text; }
			set { _checkBox.Text = value; }
		}

		public bool CheckBoxChecked
		{
			get { return _checkBox.Checked; }
			// UpdateSize is called here too because assigning the value the box already has raises
			// no CheckedChanged.
			set { _checkBox.Checked = value; UpdateSize(); }
		}

		public bool AllowAlign
		{
			get { return _allowAlign; }
			// Hides only the alignment buttons; the style button stays.
			set { _allowAlign = value; UpdateSize(); }
		}

		public bool AllowAlignLeft
		{
			get { return _rbLeft.Enabled; }
			set { _rbLeft.Enabled = value; }
		}

		public bool AllowAlignCenter
		{
			get { return _rbCenter.Enabled; }
			set { _rbCenter.Enabled = value; }
		}

		public bool AllowAlignRight
		{
			get { return _rbRight.Enabled; }
			set { _rbRight.Enabled = value; }
		}

		public Size CheckedSize
		{
			get { return _checkedSize; }
			set { _checkedSize = value; UpdateSize(); }
		}

		public Size UncheckedSize
		{
			get { return _uncheckedSize; }
			set { _uncheckedSize = value; UpdateSize(); }
		}

		protected HorizontalAlignment Alignment
		{
			get
			{
				// Center wins over Right, and with no button checked the result is Left.
				if (_rbCenter.Checked)
					return HorizontalAlignment.Center;
				if (_rbRight.Checked)
					return HorizontalAlignment.Right;
				return HorizontalAlignment.Left;
			}
			set
			{
				_rbLeft.Checked = value == HorizontalAlignment.Left;
				_rbCenter.Checked = value == HorizontalAlignment.Center;
				_rbRight.Checked = value == HorizontalAlignment.Right;
			}
		}

		/// <summary>
		/// The style the style button edits.
		/// </summary>
		protected virtual TextStyle EditedStyle
		{
			// The base pane has no style, so its style button does nothing.
			get { return null; }
		}

		/// <summary>
		/// Sets the pane's controls from its values without raising StateChanged.
		/// </summary>
		protected void SetValues(Action setValues)
		{
			// Assigning controls inside setValues fires their change events; the flag makes
			// OnStateChanged skip them. The one call at the end then reads all values back and
			// notifies once.
			_settingValues = true;
			setValues();
			_settingValues = false;
			UpdateSize();
			OnStateChanged();
		}

		protected virtual void ReadValues()
		{
		}

		private void UpdateSize()
		{
			bool expanded = _checkBox.Checked;
			// Every child but the check box follows it, including controls a subclass adds.
			foreach (Control control in Controls)
			{
				if (control != _checkBox)
					control.Visible = expanded;
			}
			_rbLeft.Visible = _rbCenter.Visible = _rbRight.Visible = expanded && _allowAlign;
			Size = expanded ? _checkedSize : _uncheckedSize;
		}

		private void EditStyle()
		{
			TextStyle style = EditedStyle;
			// StateChanged is raised only when the editor returns true.
			if (style != null && TextStyleEditor.EditStyle(style, this))
				OnStateChanged();
		}

		protected void OnStateChanged()
		{
			if (_settingValues)
				return;
			// ReadValues runs first, so handlers see the settings object already updated.
			ReadValues();
			if (StateChanged != null)
				StateChanged(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A text printed above or under the invoice items.
	/// </summary>
	public class CustomizeText : CustomizePane
	{
		private readonly TextBox _txtText = new TextBox();
		private InvoiceText _text = InvoiceText.Default;

		public CustomizeText()
		{
			_txtText.Multiline = true;
			_txtText.SetBounds(0, 20, 330, 24);
			Controls.Add(_txtText);
			_txtText.TextChanged += delegate { OnStateChanged(); };
		}

		/// <summary>
		/// Hidden from designer serialization; it replaces Control.Text with the invoice text
		/// settings.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new InvoiceText Text
		{
			get { return _text; }
			set
			{
				// Stored before SetValues so that the closing ReadValues writes into the new
				// object.
				_text = value;
				SetValues(delegate
				{
					CheckBoxChecked = value.Print;
					_txtText.Text = value.Text;
					Alignment = value.TextAlign;
				});
			}
		}

		protected override TextStyle EditedStyle
		{
			// The style is edited in place on the current text settings.
			get { return _text.Style; }
		}

		protected override void ReadValues()
		{
			_text.Print = CheckBoxChecked;
			_text.Text = _txtText.Text;
			_text.TextAlign = Alignment;
		}
	}

	/// <summary>
	/// The company's details and logo printed on the invoice.
	/// </summary>
	public class CustomizeCompanyInfo : CustomizePane
	{
		private readonly CheckBox _chkLogo = new CheckBox();
		private InvoiceCompanyInfo _companyInfo = new InvoiceCompanyInfo();

		public CustomizeCompanyInfo()
		{
			_chkLogo.Text = GetString("PrintLogo");
			// The logo check box is also hidden while the pane's print box is unchecked.
			_chkLogo.SetBounds(0, 22, 200, 20);
			Controls.Add(_chkLogo);
			_chkLogo.CheckedChanged += delegate { OnStateChanged(); };
		}

		public InvoiceCompanyInfo InvoiceCompanyInfo
		{
			get { return _companyInfo; }
			set
			{
				_companyInfo = value;
				SetValues(delegate
				{
					CheckBoxChecked = value.PrintCompanyInfo;
					_chkLogo.Checked = value.PrintLogo;
					Alignment = value.TextAlign;
				});
			}
		}

		protected override TextStyle EditedStyle
		{
			get { return _companyInfo.CompanyDetailsTextStyle; }
		}

		protected override void ReadValues()
		{
			_companyInfo.PrintCompanyInfo = CheckBoxChecked;
			_companyInfo.PrintLogo = _chkLogo.Checked;
			_companyInfo.TextAlign = Alignment;
		}
	}
}
