/*
 * Edits one invoice. The constructor lays out the controls, copies the invoice into them under the
 * _loading flag, then wires every editable control to OnInvoiceChanged. That method marks the pane
 * changed, copies the controls back into the invoice with ReadInvoice, and refreshes the totals
 * from the invoice's StaticBilling, so the invoice object keeps up with the screen. Each action
 * that hands the invoice elsewhere (print view, export, mail, payments, grouping, save) calls
 * ReadInvoice first. Saving creates or updates through InvoiceService, redisplays the returned
 * lines and raises InvoiceSaved, while Close only raises CloseForm for the host to act on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Controls;
using ALBEZO.Controls.Grid;
using ALBEZO.Modules.Forms;
using ALBEZO.Modules.Invoices.Properties;
using ALBEZO.Modules.Invoices.TelerikPresentation;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Invoices.Controls
{
	/// <summary>
	/// The invoice editor: header (number, date, terms, notes), the item lines, discount and
	/// taxes, the totals, and the invoice's actions (add a task, lines' grouping, payments,
	/// print view, export, mail, save, close).
	/// </summary>
	public class InvoicePane : UserControl
	{
		public delegate void InvoiceSavedEventHandler(object sender, InvoiceSavedByUIEventArgs e);

		public event InvoiceSavedEventHandler InvoiceSaved;
		public event EventHandler CloseForm;

		private readonly Invoice _invoice;
		private readonly BaseGrid _itemsGrid = new BaseGrid();
		private readonly ItemViewPresenter _itemsPresenter;

		private readonly Label _lblCustomer = new Label();
		private readonly TextBox _txtInvoiceNumber = new TextBox();
		private readonly DateTimePicker _dtpDate = new DateTimePicker();
		private readonly ComboBox _cbTerms = new ComboBox();
		private readonly TextBox _txtNotes = new TextBox();
		private readonly NumericUpDown _numDiscount = new NumericUpDown();
		private readonly TaxesPane _taxesPane = new TaxesPane();
		private readonly LineOnBillingInfo _lineSubTotal = new LineOnBillingInfo();
		private readonly LineOnBillingInfo _lineDiscount = new LineOnBillingInfo();
		private readonly LineOnBillingInfo _lineTaxes = new LineOnBillingInfo();
		private readonly LineOnBillingInfo _lineTotal = new LineOnBillingInfo();
		private readonly LineOnBillingInfo _linePaid = new LineOnBillingInfo();
		private readonly LineOnBillingInfo _lineBalanceDue = new LineOnBillingInfo();
		/// <summary>
		/// Set while the pane fills the controls itself; OnInvoiceChanged returns at once while it
		/// is true, so updates made in code are not taken as edits.
		/// </summary>
		private bool _loading;

		public InvoicePane(Invoice invoice, bool isDraft)
		{
			_invoice = invoice;
			IsDraft = isDraft;
			IsExpensesUsing = true;
			_itemsPresenter = new ItemViewPresenter(_itemsGrid);
			_itemsPresenter.LoadGridLayoutFromXml(MainSettings.Default.ItemViewPresenterGridSettings);
			InitializeLayout();

			_loading = true;
			ShowInvoice();
			_loading = false;
			// A new invoice (ID 0 or below) counts as changed from the start, so it is offered for
			// saving even if untouched.
			HasChanges = _invoice.InvoiceID <= 0;

			// The handlers are attached only after the first display, so filling the controls
			// above raises no change.
			_itemsPresenter.ItemViewListChanged += delegate { OnInvoiceChanged(); };
			_txtInvoiceNumber.TextChanged += delegate { OnInvoiceChanged(); };
			_dtpDate.ValueChanged += delegate { OnInvoiceChanged(); };
			_cbTerms.SelectedIndexChanged += delegate { OnInvoiceChanged(); };
			_txtNotes.TextChanged += delegate { OnInvoiceChanged(); };
			_numDiscount.ValueChanged += delegate { OnInvoiceChanged(); };
			// Only the taxes pane's direct child controls are hooked, each through its TextChanged
			// event.
			foreach (Control control in _taxesPane.Controls)
				control.TextChanged += delegate { OnInvoiceChanged(); };
		}

		private static string GetString(string name)
		{
			return Globalizator.GetString(typeof(InvoicePane), name);
		}

		public bool IsDraft { get; set; }

		public bool IsExpensesUsing { get; set; }

		/// <summary>
		/// True when the invoice was changed since it was opened or saved (a new one always).
		/// </summary>
		public bool HasChanges { get; private set; }

		#region Layout

		private void InitializeLayout()
		{
			BackColor = Color.FromArgb(242, 242, 242);

			TableLayoutPanel header = new TableLayoutPanel();
			header.Dock = DockStyle.Top;
			header.AutoSize = true;
			header.ColumnCount = 4;
			_lblCustomer.AutoSize = true;
			_dtpDate.Format = DateTimePickerFormat.Short;
			_cbTerms.DropDownStyle = ComboBoxStyle.DropDownList;
			_txtNotes.Width = 300;
			AddField(header, "BillTo", _lblCustomer);
			AddField(header, "InvoiceNumber", _txtInvoiceNumber);
			AddField(header, "Date", _dtpDate);
			AddField(header, "Terms", _cbTerms);
			AddField(header, "Notes", _txtNotes);

			FlowLayoutPanel itemsToolbar = new FlowLayoutPanel();
			itemsToolbar.Dock = DockStyle.Top;
			itemsToolbar.AutoSize = true;
			itemsToolbar.Controls.Add(CreateButton("AddTask", delegate { AddTask(); }));
			itemsToolbar.Controls.Add(CreateButton("Grouping", delegate { ChangeGrouping(); }));

			_itemsGrid.Dock = DockStyle.Fill;

			TableLayoutPanel billing = new TableLayoutPanel();
			billing.AutoSize = true;
			billing.ColumnCount = 1;
			LineOnBillingInfo[] lines = { _lineSubTotal, _lineDiscount, _lineTaxes, _lineTotal, _linePaid, _lineBalanceDue };
			string[] captions = { "SubTotal", "Discount", "Taxes", "Total", "AmountPaid", "BalanceDue" };
			for (int i = 0; i < lines.Length; i++)
			{
				lines[i].ItemName = GetString(captions[i]);
				lines[i].Width = 240;
				billing.Controls.Add(lines[i]);
			}
			_lineTotal.ShowLine = true;
			_lineTotal.LineFontStyle = FontStyle.Bold;
			_lineBalanceDue.LineFontStyle = FontStyle.Bold;

			FlowLayoutPanel discount = new FlowLayoutPanel();
			discount.AutoSize = true;
			Label lblDiscount = new Label();
			lblDiscount.Text = GetString("DiscountPercent");
			lblDiscount.AutoSize = true;
			lblDiscount.Margin = new Padding(3, 6, 3, 3);
			_numDiscount.DecimalPlaces = 2;
			_numDiscount.Maximum = 100;
			discount.Controls.Add(lblDiscount);
			discount.Controls.Add(_numDiscount);

			FlowLayoutPanel adjustments = new FlowLayoutPanel();
			adjustments.FlowDirection = FlowDirection.TopDown;
			adjustments.AutoSize = true;
			adjustments.Controls.Add(discount);
			adjustments.Controls.Add(_taxesPane);

			TableLayoutPanel bottom = new TableLayoutPanel();
			bottom.Dock = DockStyle.Bottom;
			bottom.AutoSize = true;
			bottom.ColumnCount = 2;
			// The adjustments column takes all spare width, which pushes the billing totals to the
			// right edge at their own size.
			bottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			bottom.ColumnStyles.Add(new ColumnStyle());
			bottom.Controls.Add(adjustments, 0, 0);
			bottom.Controls.Add(billing, 1, 0);

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.AutoSize = true;
			// Right-to-left flow puts the first button added, Close, at the far right, and the
			// others follow leftwards in the order they are added.
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Controls.Add(CreateButton("Close", delegate { if (CloseForm != null) CloseForm(this, EventArgs.Empty); }));
			buttons.Controls.Add(CreateButton("Save", delegate { SaveCurrentInvoice(); }));
			buttons.Controls.Add(CreateDocumentTypeButton("SendByMail", SendByMail));
			buttons.Controls.Add(CreateDocumentTypeButton("Export", Export));
			buttons.Controls.Add(CreateButton("PrintView", delegate { PrintView(); }));
			buttons.Controls.Add(CreateButton("Payments", delegate { EditPayments(); }));

			// Docked controls are laid out from the last added to the first. The buttons and the
			// bottom panel therefore claim the lower edge and the header and toolbar the top, and
			// the grid, added first, fills what remains.
			Controls.Add(_itemsGrid);
			Controls.Add(itemsToolbar);
			Controls.Add(header);
			Controls.Add(bottom);
			Controls.Add(buttons);
		}

		private static void AddField(TableLayoutPanel panel, string caption, Control control)
		{
			Label label = new Label();
			label.Text = GetString(caption);
			label.AutoSize = true;
			label.Margin = new Padding(3, 6, 3, 3);
			panel.Controls.Add(label);
			panel.Controls.Add(control);
		}

		private static Button CreateButton(string caption, EventHandler click)
		{
			Button button = new Button();
			button.Text = GetString(caption);
			button.AutoSize = true;
			button.Click += click;
			return button;
		}

		#endregion

		#region Invoice to and from the controls

		private void ShowInvoice()
		{
			InvoiceMetaData metaData = _invoice.MetaData;
			Customer customer = _invoice.Customer;
			// With no Customer object, only the name stored in the metadata is shown; otherwise
			// the company name and address appear on two lines.
			_lblCustomer.Text = customer == null ? metaData.CustomerName : string.Format("{0}\r\n{1}", customer.CompanyName, customer.AddressInfo);
			_txtInvoiceNumber.Text = metaData.InvoiceNumber;
			// The picker rejects a date at or below its minimum, such as an unset date, so in that
			// case it keeps its default value.
			if (metaData.Date > DateTimePicker.MinimumDateTime)
				_dtpDate.Value = metaData.Date;
			_cbTerms.Items.Clear();
			// Terms are matched by TermsID; if none matches, nothing is selected and ReadInvoice
			// later stores null terms.
			foreach (Terms terms in TermsService.GetAllTerms())
			{
				int index = _cbTerms.Items.Add(new TermsItem(terms));
				if (metaData.Terms == terms.TermsID)
					_cbTerms.SelectedIndex = index;
			}
			_txtNotes.Text = metaData.Notes;
			// The discount control allows 0 to 100 with two decimals, so a stored discount outside
			// that range would make this assignment throw.
			_numDiscount.Value = metaData.Discount;
			_taxesPane.Tax1 = metaData.Tax1;
			_taxesPane.Tax2 = metaData.Tax2;

			// The lines are generated (or loaded) once; from then on the pane's lines are the
			// invoice's.
			_invoice.ItemViews = _invoice.ItemViews;
			_itemsPresenter.ShowItems(_invoice.ItemViews);
			UpdateBilling();
		}

		/// <summary>
		/// Takes the header, discount, taxes and lines of the pane into the invoice.
		/// </summary>
		private void ReadInvoice()
		{
			InvoiceMetaData metaData = _invoice.MetaData;
			metaData.InvoiceNumber = _txtInvoiceNumber.Text;
			// Only the calendar date is kept; the picker's time of day is dropped.
			metaData.Date = _dtpDate.Value.Date;
			TermsItem terms = _cbTerms.SelectedItem as TermsItem;
			metaData.Terms = terms == null ? (int?)null : terms.Terms.TermsID;
			metaData.Notes = _txtNotes.Text;
			metaData.Discount = _numDiscount.Value;
			metaData.Tax1 = _taxesPane.Tax1;
			metaData.Tax2 = _taxesPane.Tax2;
			// Points the stored second tax at the first tax just stored, so both refer to the
			// invoice's own first tax.
			metaData.Tax2.Tax1 = metaData.Tax1;
			_invoice.ItemViews = _itemsPresenter.ItemViews;
		}

		private void UpdateBilling()
		{
			BillingInfo billing = _invoice.StaticBilling;
			_lineSubTotal.AmountValue = billing.GetSubTotal();
			// The discount is shown as a deduction: a discount of 15.00 appears as -15.00.
			_lineDiscount.AmountValue = -billing.GetDiscount();
			_lineTaxes.AmountValue = billing.GetTaxes();
			_lineTotal.AmountValue = billing.GetTotal();
			_linePaid.AmountValue = billing.GetPayments();
			_lineBalanceDue.AmountValue = billing.GetBalanceDue();
		}

		private void OnInvoiceChanged()
		{
			if (_loading)
				return;
			HasChanges = true;
			// Every edit copies the whole pane back into the invoice before the totals are
			// recalculated from it.
			ReadInvoice();
			UpdateBilling();
		}

		#endregion

		#region Actions

		public void SaveSettings()
		{
			// Stores the grid's column layout so that the next pane loads it in its constructor.
			MainSettings.Default.ItemViewPresenterGridSettings = _itemsPresenter.SaveGridLayoutToXml();
			Settings.Default.Save();
		}

		/// <summary>
		/// Saves the invoice (a new one is created) with its lines, source items and payments.
		/// </summary>
		public void SaveCurrentInvoice()
		{
			ReadInvoice();
			// New invoices start with the terms chosen last.
			Settings.Default.LastSelectedTerms = _invoice.MetaData.Terms ?? -1;
			// An ID of 0 or below means the invoice was never stored, so it is created; otherwise
			// it is updated. The returned invoice, not _invoice, supplies the lines shown
			// afterwards.
			Invoice saved = _invoice.InvoiceID <= 0 ? InvoiceService.CreateInvoice(_invoice) : InvoiceService.SaveInvoice(_invoice);
			HasChanges = false;
			// If redisplaying the saved lines raises the grid's change event, the flag keeps that
			// from marking the freshly saved invoice as changed again.
			_loading = true;
			_itemsPresenter.ShowItems(saved.ItemViews);
			_loading = false;
			UpdateBilling();
			if (InvoiceSaved != null)
				InvoiceSaved(this, new InvoiceSavedByUIEventArgs(saved));
		}

		/// <summary>
		/// Creates a task for the invoice's customer and puts it on the invoice as a line at its
		/// rate.
		/// </summary>
		private void AddTask()
		{
			AddTaskForm form = new AddTaskForm(ObjectsTree.Customers, ObjectsTree.Projects, ObjectsTree.Tasks, _invoice.MetaData.CustomerID, -1, -1);
			if (form.ShowDialog(this) != DialogResult.OK || form.CreatedTask == null)
				return;
			Task task = form.CreatedTask;
			List<ItemView> items = _itemsPresenter.ItemViews;
			// The new line goes after the existing ones, and a task without a rate gives a rate of
			// 0.
			items.Add(new ItemView(null, null, TypeAdded.Manual, _invoice.Customization.TimeLogCaption, task.Title, task.Rate == null ? 0 : Convert.ToDecimal(task.Rate), 1, 0, task.Taxable, items.Count));
			_itemsPresenter.ShowItems(items);
			// OnInvoiceChanged copies the extended lines into the invoice and updates the totals.
			OnInvoiceChanged();
		}

		/// <summary>
		/// Detailed or summary lines: the automatic lines are built again from the invoice's time
		/// logs and expenses, the lines added by hand stay.
		/// </summary>
		private void ChangeGrouping()
		{
			using (Form dialog = new Form())
			{
				ItemAppearancePane pane = new ItemAppearancePane();
				pane.ItemsAppearance = _invoice.ItemsAppearance;
				pane.Location = new Point(8, 8);
				Button ok = new Button();
				ok.Text = GetString("OK");
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(pane.Right - 75, pane.Bottom + 8, 75, 23);
				dialog.Text = GetString("Grouping");
				dialog.Controls.Add(pane);
				dialog.Controls.Add(ok);
				dialog.AcceptButton = ok;
				dialog.ClientSize = new Size(pane.Right + 8, ok.Bottom + 8);
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.StartPosition = FormStartPosition.CenterParent;
				// Validation runs after the dialog has closed, so an invalid grouping shows the
				// message and the choice is discarded.
				if (dialog.ShowDialog(this) != DialogResult.OK || !pane.ValidateGroupingSettings())
					return;
				// The current lines are taken into the invoice first, so the rebuild starts from
				// what the pane shows, including lines added by hand.
				ReadInvoice();
				_invoice.ItemsAppearance = pane.ItemsAppearance;
				_invoice.InvoiceItems = _invoice.InvoiceItems;
				_invoice.RebuildItemsViewGroup();
				_itemsPresenter.ShowItems(_invoice.ItemViews);
				OnInvoiceChanged();
			}
		}

		private void EditPayments()
		{
			// Reading first lets the payments dialog and the totals work on the current state.
			// Accepting marks the pane changed directly and refreshes the totals; cancelling
			// changes nothing.
			ReadInvoice();
			InvoicePaymentsForm form = new InvoicePaymentsForm(_invoice.InvoicePayments);
			if (form.ShowDialog(this) == DialogResult.OK)
			{
				_invoice.InvoicePayments = form.PaymentsFromGrid;
				HasChanges = true;
				UpdateBilling();
			}
		}

		private void PrintView()
		{
			// Print view, export and mail each read the pane first, so the document reflects
			// unsaved edits.
			ReadInvoice();
			InvoiceHelper.PrintFriendlyView(_invoice);
		}

		private void Export(ExportTypes type)
		{
			ReadInvoice();
			new TelerikInvoicePresenter(_invoice).ExportReport(type, ParentForm);
		}

		private void SendByMail(ExportTypes type)
		{
			ReadInvoice();
			InvoiceHelper.SendInvoiceByMail(_invoice, type, ParentForm);
		}

		/// <summary>
		/// A button whose menu gives the document types (PDF, TIFF, web archive) to the action.
		/// </summary>
		private static Button CreateDocumentTypeButton(string caption, Action<ExportTypes> action)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Items.Add(GetString("PdfDocument")).Click += delegate { action(ExportTypes.PDF); };
			menu.Items.Add(GetString("TiffImage")).Click += delegate { action(ExportTypes.TIFF); };
			menu.Items.Add(GetString("WebArchive")).Click += delegate { action(ExportTypes.WebArchive); };
			// The button is declared before it is created so the click handler can capture it and
			// open the menu just below its bottom-left corner.
			Button button = null;
			button = CreateButton(caption, delegate { menu.Show(button, new Point(0, button.Height)); });
			return button;
		}

		#endregion

		private class TermsItem
		{
			public TermsItem(Terms terms)
			{
				Terms = terms;
			}

			public Terms Terms { get; private set; }

			public override string ToString()
			{
				return Terms.Title;
			}
		}
	}
}
