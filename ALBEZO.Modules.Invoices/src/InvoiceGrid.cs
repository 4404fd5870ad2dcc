/*
 * Shows a list of invoices in a grid, with action buttons for the selected row: edit, delete,
 * payments, print preview and sending by email. Each refresh turns the in-memory invoice list into
 * a fresh DataTable with one row per invoice, rebuilds the display columns and binds the table
 * while keeping the current row filter. A row is tied back to its invoice through the LocalId Guid
 * column, and every action button works on that invoice. Edits, deletes and payment changes go
 * through InvoiceService or the edit forms, then the grid is rebuilt and InvoiceGridChanged is
 * raised so the host can react.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Common.FunctionalConfiguration;
using ALBEZO.Common.Security;
using ALBEZO.Controls;
using ALBEZO.Controls.Grid;
using ALBEZO.Localization;
using ALBEZO.Modules.Forms;
using ALBEZO.Modules.Invoices;
using ALBEZO.Modules.Invoices.Forms;
using ALBEZO.Modules.Invoices.InvoiceDependent;
using ALBEZO.Modules.Invoices.Properties;
using ALBEZO.Reports.Common;
using Infragistics.Win.UltraWinToolbars;
using SourceGrid3.Cells;
using SourceGrid3.Cells.Controllers;
using SourceGrid3.Cells.DataGrid;
using SourceGrid3.Cells.Views;
using Infragistics.Win.Misc;
using Infragistics.Win;

#endregion

namespace ALBEZO.Modules
{
    /// <summary>
    /// User control that owns the invoice list (InvoiceSource) and its grid view. Callers fill it
    /// through UpdateGrid(list) and read back the selection or the filtered view.
    /// </summary>
    public class InvoiceGrid : UserControl
    {
        #region Properties

        /// <summary>
        /// Constant that will be used as a tag to the date column value.
        /// </summary>
        private const string DateColumnTag = "Date";


        #region Column Tags

        /// <summary>
        /// Constant that will be used as a tag to the customer column value.
        /// </summary>
        private const string CustomerColumnTag = "Customer";

        /// <summary>
        /// Constant that will be used as a tag to the invoice number column value.
        /// </summary>
        private const string InvoiceNumberColumnTag = "InvoiceNumber";
        
        /// <summary>
        /// Constant that will be used as a tag to the notes column value.
        /// </summary>
        private const string NotesColumnTag = "Notes";
        
        /// <summary>
        /// Constant that will be used as a tag to the paid column value.
        /// </summary>
        private const string PaidColumnTag = "Paid";

        /// <summary>
        /// Constant that will be used as a tag to the total column value.
        /// </summary>
        private const string TotalColumnTag = "Total";
        
        /// <summary>
        /// Constant that will be used as a tag to the balance column value.
        /// </summary>
        private const string BalanceDueColumnTag = "BalanceDue";
        
        #endregion

        /// <summary>
        /// Identify the Invoice Grid Changed event; that passes to EventArgs for its
        /// delegate.
        /// </summary>
        public event EventHandler<EventArgs> InvoiceGridChanged
        {
            // Synchronized locks the control instance, so concurrent add and remove calls on the
            // handler list run one at a time.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.Events.AddHandler("InvoiceGridChanged", value); }
            // The same string key "InvoiceGridChanged" is used here, in add and in
            // OnInvoiceGridChanged, so all three reach the same EventHandlerList entry. Changing
            // one literal alone would disconnect the event.
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.Events.RemoveHandler("InvoiceGridChanged", value); }
        }
        
        /// <summary>
        /// Flag that indicates if user will use the expenses module.
        /// </summary>
        private bool mUseExpenses = false;

        #region Columns Names

        /// <summary>
        /// Identify the invoice id column.
        /// </summary>
        private readonly string Column_InvoiceId = "InvoiceID";

        /// <summary>
        /// Identify the date column.
        /// </summary>
        private readonly string Column_Date = "Date";

        /// <summary>
        /// Identify the customer name column.
        /// </summary>
        private readonly string Column_CustomerName = "CustomerName";

        /// <summary>
        /// Identify the invoice number column.
        /// </summary>
        private readonly string Column_InvoiceNumber = "InvoiceNumber";

        /// <summary>
        /// Identify the tax column.
        /// </summary>
        private readonly string Column_Tax = "Tax";

        /// <summary>
        /// Identify the total column.
        /// </summary>
        private readonly string Column_Total = "Total";

        /// <summary>
        /// Identify the balance column.
        /// </summary>
        private readonly string Column_BalanceDue = "BalanceDue";

        /// <summary>
        /// Identify the note column.
        /// </summary>
        private readonly string Column_Note = "Note";

        /// <summary>
        /// Identify the paid column.
        /// </summary>
        private readonly string Column_Paid = "Paid";

        /// <summary>
        /// Identify the customer id column.
        /// </summary>
        private readonly string Column_CustomerID = "CustomerID";

        /// <summary>
        /// Identify the total invoiced column.
        /// </summary>
        private readonly string Column_TotalInvoiced = "TotalInvoiced";

        /// <summary>
        /// Identify the LocalId (Guid) column.
        /// </summary>
        private readonly string Column_LocalId = "LocalId";

        #endregion

        #region Controls

        /// <summary>
        /// Grid bound to the DataView built by ConvertToGridDataTable; its selection drives every
        /// action on this control.
        /// </summary>
        private BaseGrid _dgInvoies;

        // this panel holds the action buttons (e.g. Edit, Delete, PrintFriendlyView, etc.)
        private System.Windows.Forms.Panel _actionButtonsPanel;

        // UI buttons
        private System.Windows.Forms.Button _btnEditPayments;
        /// <summary>
        /// Edit, Delete, Email and Print sit in _actionButtonsPanel, so SetEnabledActionButtons
        /// enables or disables them together.
        /// </summary>
        private System.Windows.Forms.Button _btnEditInvoice;
        /// <summary>
        /// Drop-down whose popup is the "PopupMenu" tool of ultraToolbarsManager1; picking an entry
        /// raises ultraToolbarsManager1_ToolClick.
        /// </summary>
        private Infragistics.Win.Misc.UltraDropDownButton _ddbSendMail;
        private System.Windows.Forms.Button _btnViewPrintFrendly;
        private System.Windows.Forms.Button _btnDeleteInvoice;
        #endregion

        /// <summary>
        /// Holds the popup menu and the Send_PDF, Send_TIFF and Send_Web button tools used by the
        /// email drop-down.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        /// <summary>
        /// Dock areas for the toolbars manager, placed inside the action panel; each has zero width
        /// or height.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SinglepaneView_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SinglepaneView_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SinglepaneView_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SinglepaneView_Toolbars_Dock_Area_Right;
        /// <summary>
        /// Dock areas for the toolbars manager placed on the control itself, also zero-sized.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _InvoiceGrid_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _InvoiceGrid_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _InvoiceGrid_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _InvoiceGrid_Toolbars_Dock_Area_Bottom;
        /// <summary>
        /// Tooltip texts are set in the constructor, and only at run time.
        /// </summary>
        private System.Windows.Forms.ToolTip _toolTip;
        /// <summary>
        /// Container that owns the toolbars manager and tooltip so Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Backing list for InvoiceSource; null until UpdateGrid or CreateNewInvoice assigns it.
        /// </summary>
        private List<Invoice> mInvoices;

        #region Constructors

        /// <summary>
        /// Default constructor, initialize all control values.
        /// </summary>
        public InvoiceGrid()
        {
            // Must run first, since every statement below uses controls it creates.
            InitializeComponent();

            // Expenses stay on by default; only DisableExpensesModuleDependency turns the flag
            // off. The flag is passed to ChooseDataSourceForm and InvoiceForm.
            IsExpensesUsing = true;
            // Skipped in the designer, where LicenseManager reports design-time usage and the
            // localization registry may not be set up.
            if (IsRunTime())
            {
                GlobalizatorRegisrty.Globalizator.Translate(this);
                _toolTip.SetToolTip(this._btnDeleteInvoice, GetString("DeleteInvoiceTooltip"));
                _toolTip.SetToolTip(this._btnEditInvoice, GetString("EditInvoiceTooltip"));
                _toolTip.SetToolTip(this._ddbSendMail, GetString("EmailInvoiceTooltip"));
                _toolTip.SetToolTip(this._btnEditPayments, GetString("PaymentsTooltip"));
                _toolTip.SetToolTip(this._btnViewPrintFrendly, GetString("PrintTooltip"));
            }

            // Double-click or edit gestures on the grid reach EditSelectedInvoice through this
            // controller's PerformEdit event.
            GridController gridController = new GridController();
            gridController.PerformEdit += gridController_PerformEdit;

            // Default column settings are matched to grid columns by the tags set in
            // CreateColumns, such as "Date" or "Customer".
            _dgInvoies.DefaultColumnSettings = DefaultSettings;
            // The Delete key is turned off, so rows can only be removed through
            // DeleteSelectedInvoice, which asks for confirmation and deletes through the service.
            _dgInvoies.DeleteRowsWithDeleteKey = false;
            _dgInvoies.Controller.AddController(gridController);
            // Whole-row selection makes SelectedDataRows[0] the row that GetSelectedDataRow and
            // GetSelectedInvoice use.
            _dgInvoies.Selection.SelectionMode = SourceGrid3.GridSelectionMode.Row;
            _dgInvoies.Selection.Changed += Selection_Changed;
        }

        /// <summary>
        /// Return a localized string that identify the name indicated.
        /// </summary>
        private static string GetString(string name)
        {
            // Looks up the localized text with InvoiceGrid as the resource owner, so keys like
            // "DeleteConfirmation" must exist for this type.
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(InvoiceGrid), name);
        }

        /// <summary>
        /// Determinate if we are in runtime.
        /// </summary>
        private static bool IsRunTime()
        {
            // True outside the designer; used to skip localization while the control is being
            // designed.
            return LicenseManager.UsageMode == LicenseUsageMode.Runtime;
        }

        #endregion

        /// <summary>
        /// Indicate the state of the use of expenses.
        /// </summary>
        private bool IsExpensesUsing
        {
            // Read by CreateNewInvoice and ShowInvoiceByEditForm when opening their forms.
            get { return mUseExpenses; }
            set { mUseExpenses = value; }
        }

        /// <summary>
        /// Disable the expenses module dependency.
        /// </summary>
        public void DisableExpensesModuleDependency()
        {
            // Affects forms opened after the call only; forms already open keep the value they
            // were given.
            IsExpensesUsing = false;
        }

        /// <summary>
        /// Loads the grid settings of the template.
        /// </summary>
        public void LoadGridSettings(string xml)
        {
            // Restores a layout from the string returned by SaveGridSetting.
            _dgInvoies.LoadGridLayoutFromXml(xml);
        }

        /// <summary>
        /// Saves the grid settings.
        /// </summary>
        public string SaveGridSetting()
        {
            // The returned string can be passed back to LoadGridSettings later.
            return _dgInvoies.SaveGridLayoutToXml();
        }

        /// <summary>
        /// Creates a new invoice and displays the information form. The form will be available
        /// to edit admin data of the invoice. Save the changes if it success.
        /// </summary>
        public void CreateNewInvoice()
        {
            // New invoices are always DependentInvoice instances.
            Invoice invoice = new DependentInvoice();
            // Proposes the number that follows the invoice with the highest InvoiceID in the
            // current list, or "0000001" when the list is null or empty.
            invoice.MetaData.InvoiceNumber = GetNewInvoiceNumber(InvoiceSource);
            // Preset range offered to the data-source form; the user can change it there.
            invoice.MetaData.DateRange = ReportDateRange.ThisMonth;

            // The data-source form edits copies exposed through its MetaData and ItemsAppearance
            // properties; these are copied back only when it returns OK.
            ChooseDataSourceForm frm = new ChooseDataSourceForm(invoice.MetaData, invoice.ItemsAppearance, IsExpensesUsing, FunctionalUsingManager.IsApproveUsing);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                invoice.MetaData = frm.MetaData;
                invoice.ItemsAppearance = frm.ItemsAppearance;

                // The edit form's dialog result is ignored; the InvoiceID check below decides
                // whether the invoice is kept.
                ShowInvoiceByEditForm(ref invoice);

                // Only an invoice whose InvoiceID is neither 0 nor -1 after the edit form closes
                // is added to the list and shown.
                if (invoice.InvoiceID != 0 && invoice.InvoiceID != -1)
                {
                    // Creates the list lazily when no list was assigned yet, so the first invoice
                    // can be added.
                    if (InvoiceSource == null)
                        InvoiceSource = new List<Invoice>();
                    InvoiceSource.Add(invoice);
                    // Rebuilds the whole table so the new row appears and InvoiceGridChanged
                    // fires.
                    UpdateGrid(InvoiceSource);
                }

            }
        }

        /// <summary>
        /// Edit the invoice selected in the grid and update the grid.
        /// </summary>
        private void EditSelectedInvoice()
        {
            // Returns null when no row is selected, so nothing happens then.
            Invoice invoice = GetSelectedInvoice();
            if (invoice != null)
            {
                ShowInvoiceByEditForm(ref invoice);
                // The grid is rebuilt even if the form was cancelled, so totals always reflect the
                // invoice object's current state.
                UpdateGrid(InvoiceSource);
            }
        }

        /// <summary>
        /// Edit the selected invoice payments and update the grid.
        /// </summary>
        public void EditInvoicePayments()
        {
            Invoice invoice = GetSelectedInvoice();
            if (invoice != null)
            {
                // The dialog starts from the invoice's current payments; they are replaced only on
                // OK.
                InvoicePaymentsForm paymentsDialog = new InvoicePaymentsForm(invoice.InvoicePayments);
                if (paymentsDialog.ShowDialog() == DialogResult.OK)
                {
                    // Payments are assigned before saving, so a failed save leaves the new
                    // payments on the in-memory invoice.
                    invoice.InvoicePayments = paymentsDialog.PaymentsFromGrid;
					try
					{
                        // The finally block hides the splash even if SaveInvoice or UpdateGrid
                        // throws.
                        BusySplash.Show("Working… Please wait.");
					    // Saves first, then rebuilds the grid so Paid and BalanceDue show the new
					    // payments.
					    InvoiceService.SaveInvoice(invoice); UpdateGrid(InvoiceSource);
					}
					finally
					{
                        BusySplash.Hide();
					}
                }
            }
        }

        /// <summary>
        /// Delete the selected invoice and update the grid.
        /// If this is a saved invoice will be deleted from the persistence layer.
        /// </summary>
        public void DeleteSelectedInvoice()
        {
            // The question is asked before checking the selection, so answering Yes with no row
            // selected does nothing.
            if (MessageBox.Show(GetString("DeleteConfirmation"), ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Invoice invoice = GetSelectedInvoice();

                if (invoice != null)
                {
                    try
                    {
                        // An invoice whose InvoiceID is -1 is removed from the grid and list
                        // without calling the service.
                        if (invoice.InvoiceID != -1)
                        {
                            InvoiceService.DeleteInvoice(invoice);
                        }
		    
                        // Delete followed by AcceptChanges removes the row from the table at once,
                        // instead of leaving it in the Deleted state.
                        DataRow row = GetSelectedDataRow();
                        row.Delete();
                        row.AcceptChanges();

                        // Keeps InvoiceSource in step with the table, so the next UpdateGrid does
                        // not bring the row back.
                        InvoiceSource.Remove(invoice);
                        OnInvoiceGridChanged(EventArgs.Empty);
                    }
                    catch (Exception ex)
                    {
                        // If the service throws, the lines above are skipped, so the row and the
                        // list entry stay in place and only the message is shown.
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// View the selected invoice in print friendly view.
        /// </summary>
        public void ViewPrintFriendlySelectedInvoice()
        {
            // Does nothing when no row is selected or the row matches no invoice.
            Invoice invoice = GetSelectedInvoice();
            if (invoice != null)
            {
                InvoiceHelper.PrintFriendlyView(invoice);
            }
        }

        /// <summary>
        /// Return the selected invoice of the grid.
        /// </summary>
        public Invoice GetSelectedInvoice()
        {
            // Uses only the first selected row, even when several are selected.
            DataRow dr = GetSelectedDataRow();
            if (dr != null)
            {
                // LocalId is the Guid column filled from Invoice.LocalId, so the cast matches its
                // declared type. The lookup returns null when no invoice in InvoiceSource has that
                // Guid.
                return FindInvoiceByLocalID((Guid)dr[Column_LocalId], InvoiceSource);
            }
            return null;
        }

        /// <summary>
        /// Update the contenint of the grid.
        /// </summary>
        public void UpdateGrid()
        {
            // Rebuilds from the current list; useful after invoices were changed from outside.
            UpdateGrid(InvoiceSource);
        }

        /// <summary>
        /// Update the contenint of the grid withe the list of invoices indicated.
        /// </summary>
        public void UpdateGrid(List<Invoice> invoices)
        {
            // Stores the caller's list itself, not a copy, so later changes to it through this
            // control are seen by the caller.
            InvoiceSource = invoices;
            // Reads the selection before the table is rebound, so the buttons reflect the row that
            // was selected before the rebuild.
            SetEnabledActionButtons(_dgInvoies.SelectedDataRows.Length > 0);
            // Rebuild order: new table, then its grid columns, then binding, then the change
            // event. CreateColumns needs the table's DataColumns, so the table has to exist first.
            DataTable table = ConvertToGridDataTable(InvoiceSource);
            CreateColumns(table.Columns);
            BindDataTableToGrid(table);
            OnInvoiceGridChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Assign or get the invice source.
        /// </summary>
        public List<Invoice> InvoiceSource
        {
            // No notification is raised when the list is assigned; call UpdateGrid to show it.
            get { return mInvoices; }
            set { mInvoices = value; }
        }

        /// <summary>
        /// Return the list of the invoices of the grid.
        /// </summary>
        public List<Invoice> InvoiceSourceView
        {
            get
            {
                // Builds a new list in the order of the view's rows.
                List<Invoice> invoicesView = new List<Invoice>();
                // DefaultView is the same DataView the grid is bound to, so rows hidden by its
                // RowFilter are left out.
                foreach (DataRowView drView in _dgInvoies.DataSource.Table.DefaultView)
                {
                    // Matches by InvoiceID rather than LocalId; when no invoice has that ID, Find
                    // returns null and null is added.
                    invoicesView.Add(InvoiceSource.Find(ii => ii.InvoiceID == (int)drView.Row[Column_InvoiceId]));
                }
                return invoicesView;
            }
        }


        /// <summary>
        /// Triggered when the grid selection change.
        /// Enable or disabled the action buttons panel.
        /// </summary>
        void Selection_Changed(object sender, EventArgs e)
        {
            // Fires on every selection change, keeping the buttons in line with whether a row is
            // selected.
            SetEnabledActionButtons(_dgInvoies.SelectedDataRows.Length > 0);
        }

        /// <summary>
        /// Triggered when a perform edit was executed at grid.
        /// </summary>
        void gridController_PerformEdit(object sender, EventArgs e)
        {
            EditSelectedInvoice();
        }

        /// <summary>
        /// Return the selected row of the grid.
        /// </summary>
        public DataRow GetSelectedDataRow()
        {
            // Null when nothing is selected; callers check for null before using the row.
            if (this._dgInvoies.SelectedDataRows.Length > 0)
                return this._dgInvoies.SelectedDataRows[0].Row;
            else
                return null;
        }

        /// <summary>
        /// Return the invoice that match for the indentifier specified.
        /// </summary>
        /// <param name="localId">
        /// The identifier of the invoice the user want to find in the list of invoices.
        /// </param>
        /// <param name="invoices">
        /// Represent the list of invoices to search in.
        /// </param>
        private Invoice FindInvoiceByLocalID(Guid localId, List<Invoice> invoices)
        {
            // Returns the first invoice whose LocalId equals localId, or null when none does.
            return invoices.Find(tmpInvoice => tmpInvoice.LocalId == localId);
        }

        /// <summary>
        /// Show the invoice information in a edit form.
        /// </summary>
        /// <param name="invoice">
        /// Represent the invoice you want to edit in a invoice form.
        /// Represent the invoice you want to create.
        /// </param>
        private DialogResult ShowInvoiceByEditForm(ref Invoice invoice)
        {
            // The splash covers only the construction of the form, which may load data; it is
            // hidden before the modal dialog opens.
            BusySplash.Show("Working… Please wait.");
            InvoiceForm frmEditInvoice = new InvoiceForm(invoice, false, this.IsExpensesUsing);
            BusySplash.Hide();
            // The dialog is owned by this control. The result is returned, but the callers in this
            // class do not use it.
            return frmEditInvoice.ShowDialog(this);
        }

        /// <summary>
        /// Enabled the action buttons panel depending on the value.
        /// Controls if you can edit the invoice payments information.
        /// </summary>
        /// <param name="value">If True the pannel is enabled.</param>
        private void SetEnabledActionButtons(bool value)
        {
            // The whole panel follows the value, so every action button is enabled or disabled
            // together.
            _actionButtonsPanel.Enabled = value;
            // The payments button is further limited to an invoice whose InvoiceID is not -1. When
            // no invoice is found, it keeps its previous state.
            Invoice invoice = GetSelectedInvoice();
            if (invoice != null)
                _btnEditPayments.Enabled = (invoice.InvoiceID != -1);
        }

        /// <summary>
        /// Trigger all the delegate indentify in the Invoice Grid Changed event.
        /// </summary>
        private void OnInvoiceGridChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler;
            // Fetches the combined delegate for the key; it is null when nobody has subscribed.
            handler = (EventHandler<EventArgs>)Events["InvoiceGridChanged"];
            if (handler != null)
            {
                //  Invokes the delegates.
                handler(this, e);
            }
        }

        #region Private Methods

        #region Grid methods

        /// <summary>
        /// Show the dataTable passed in the grid.
        /// </summary>
        private void BindDataTableToGrid(DataTable timeLogs)
        {
            // Saves the current filter before the data source is replaced, so an ApplyFilter
            // result survives each rebuild. On the first bind there is no source yet, so the
            // filter is empty.
            string currentFilter = _dgInvoies.DataSource == null ? string.Empty : _dgInvoies.DataSource.RowFilter;
            _dgInvoies.DataSource = timeLogs.DefaultView;
            // Putting the saved filter back on the new view keeps the same rows hidden as before.
            _dgInvoies.DataSource.RowFilter = currentFilter;
            // Stops the grid from offering a new-row line; invoices are only added through
            // CreateNewInvoice.
            _dgInvoies.DataSource.AllowNew = false;
            // Marks all freshly added rows as unchanged, so the table holds no pending changes.
            _dgInvoies.DataSource.Table.AcceptChanges();
            // Hides the grid's check column for this list.
            _dgInvoies.VisibleCheckColumn = false;
        }

        /// <summary>
        /// Build the sentences that will generate a data table, specifing the numbers of columns and 
        /// the type of each column.
        /// </summary>
        private string BuildDataTableColumns()
        {
            // Produces a "Name Type" list for DBColumnHelper.CreateColumns, for example "InvoiceID
            // Int32, Date DateTime, ..." using the .NET type names.
            StringBuilder columns = new StringBuilder();
            columns.Append(string.Format("{0} {1}, ", Column_InvoiceId, typeof(Int32).Name));
            columns.Append(string.Format("{0} {1}, ", Column_Date, typeof(DateTime).Name));
            columns.Append(string.Format("{0} {1}, ", Column_CustomerName, typeof(String).Name));
            columns.Append(string.Format("{0} {1}, ", Column_InvoiceNumber, typeof(String).Name));
            columns.Append(string.Format("{0} {1}, ", Column_Tax, typeof(Decimal).Name));
            columns.Append(string.Format("{0} {1}, ", Column_Total, typeof(Decimal).Name));
            columns.Append(string.Format("{0} {1}, ", Column_BalanceDue, typeof(Decimal).Name));
            columns.Append(string.Format("{0} {1}, ", Column_Note, typeof(String).Name));
            columns.Append(string.Format("{0} {1}, ", Column_Paid, typeof(Decimal).Name));
            columns.Append(string.Format("{0} {1}, ", Column_CustomerID, typeof(Int32).Name));
            columns.Append(string.Format("{0} {1}, ", Column_TotalInvoiced, typeof(Decimal).Name));
            columns.Append(string.Format("{0} {1}, ", Column_LocalId, typeof(Guid).Name));
            // Each entry ends with ", ". Trim removes the final space, then TrimEnd removes the
            // final comma, so the string ends with "LocalId Guid".
            return columns.ToString().Trim().TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Assign the date of the invoice to a new row.
        /// Parameters.
        /// owner: The owner of the new row.
        /// invoice: The invoice to convert.
        /// </summary>
        private DataRow ConvertInvoiceToRow(DataTable owner, Invoice invoice)
        {
            // NewRow only creates the row with the table's schema; the caller adds it to the
            // table.
            DataRow dr = owner.NewRow();
            dr[Column_InvoiceId] = invoice.InvoiceID;
            dr[Column_Date] = invoice.MetaData.Date;
            // Reads Customer.CompanyName, so every invoice must have a Customer set when the grid
            // is rebuilt.
            dr[Column_CustomerName] = invoice.Customer.CompanyName;
            dr[Column_InvoiceNumber] = invoice.MetaData.InvoiceNumber;
            // The money columns come from StaticBilling: Tax, Total, BalanceDue, Paid and
            // TotalInvoiced from the subtotal.
            dr[Column_Tax] = invoice.StaticBilling.GetTaxes();
            dr[Column_Total] = invoice.StaticBilling.GetTotal();
            dr[Column_BalanceDue] = invoice.StaticBilling.GetBalanceDue();
            dr[Column_Note] = invoice.MetaData.Notes;
            dr[Column_Paid] = invoice.StaticBilling.GetPayments();
            // CustomerID is filled here so the filter's CustomerID field has a column to test.
            dr[Column_CustomerID] = invoice.MetaData.CustomerID;
            dr[Column_TotalInvoiced] = invoice.StaticBilling.GetSubTotal();
            // LocalId is the key GetSelectedInvoice uses to find the row's invoice.
            dr[Column_LocalId] = invoice.LocalId;
            return dr;
        }
        
        /// <summary>
        /// Create a new DataTable and fill the data from the collection of Invoice.
        /// </summary>
        /// <param name="invoices">
        /// The enumerable collection of Invoice used to fill the new data table.
        /// </param>
        private DataTable ConvertToGridDataTable(List<Invoice> invoices)
        {
            // A new table is built on every refresh; no rows carry over from the previous table.
            DataTable dt = new DataTable("InvoiceTable");
            // All twelve typed columns come from the string built by BuildDataTableColumns.
            dt.Columns.AddRange(DBColumnHelper.CreateColumns(BuildDataTableColumns()));

            // An empty list yields a table with columns and no rows. The list must not be null, or
            // the foreach throws.
            foreach (Invoice invoice in invoices)
            {
                dt.Rows.Add(ConvertInvoiceToRow(dt, invoice));
            }
            return dt;
        }

        /// <summary>
        /// Create all the columns in the grid, specifing the position of the column and their
        /// appearance, like column name, caption name, backcolor, etc. 
        /// </summary>
        /// <param name="dataColumns">The data columns that by default comes from the database query.</param>
        private void CreateColumns(DataColumnCollection dataColumns)
        {
            // Columns are added between StartColumnsAdding and EndColumnsAdding;
            // RefreshColumnSettings runs inside that span.
            _dgInvoies.StartColumnsAdding();

            // Light gray (242, 242, 242) passed as the alternate row color for every displayed
            // column.
            Color alternateColor = Color.FromArgb(242, 242, 242);

            // "{0:d}" shows the short date of the current culture.
            CreateAndInsertColumn(DateColumnTag, GetString(DateColumnTag), dataColumns, alternateColor, "{0:d}", DateColumnTag);
            // The data column is "CustomerName", but the tag is "Customer" so it matches the
            // ColumnSettings entry in DefaultSettings.
            CreateAndInsertColumn("CustomerName", GetString(CustomerColumnTag), dataColumns, alternateColor, null, CustomerColumnTag);
            CreateAndInsertColumn(InvoiceNumberColumnTag, GetString(InvoiceNumberColumnTag), dataColumns, alternateColor, null, InvoiceNumberColumnTag);
            // Same pattern: the data column is "Note", the tag is "Notes".
            CreateAndInsertColumn("Note", GetString(NotesColumnTag), dataColumns, alternateColor, null, NotesColumnTag);
            // "{0:F02}" shows two decimals, for example 12.5 becomes "12.50".
            CreateAndInsertColumn(PaidColumnTag, GetString(PaidColumnTag), dataColumns, alternateColor, "{0:F02}", PaidColumnTag);
            CreateAndInsertColumn(TotalColumnTag, GetString(TotalColumnTag), dataColumns, alternateColor, "{0:F02}", TotalColumnTag);
            CreateAndInsertColumn(BalanceDueColumnTag, GetString(BalanceDueColumnTag), dataColumns, alternateColor, "{0:F02}", BalanceDueColumnTag);
            
            // Applies DefaultSettings and any loaded layout to the columns just added. Only these
            // seven get grid columns; InvoiceID, Tax, CustomerID, TotalInvoiced and LocalId stay
            // in the table but are not displayed.
            _dgInvoies.RefreshColumnSettings();
            _dgInvoies.EndColumnsAdding();
        }

        /// <summary>
        /// Create a new DataGridColumnAlternate column and insert it in the grid.
        /// </summary>
        /// <param name="dataColumnName">Represent the original DataColumn name.</param>
        /// <param name="columnCaption">Represent the caption of the column.</param>
        /// <param name="dataColumns">Represent the DataColumnCollection that by default comes from the db.</param>
        /// <param name="alternateColor">Represent the alternate color of the DataGridColumnAlternate.</param>
        /// <param name="dataFormat">Represent the data format of the cells in the column.</param>
        /// <param name="columnTag">Represent the tag of the column</param>
        private void CreateAndInsertColumn(string dataColumnName, string columnCaption, DataColumnCollection dataColumns, Color alternateColor, string dataFormat, string columnTag)
        {
            // The name must exist in the table; the seven names used by CreateColumns all appear
            // in BuildDataTableColumns.
            DataColumn dataTimeLogColumn = dataColumns[dataColumnName];
            ICellVirtual dataBinding = new SourceGrid3.Cells.DataGrid.Cell(dataTimeLogColumn);
            // A null or empty format leaves the cell's default formatting.
            if (!string.IsNullOrEmpty(dataFormat)) dataBinding.Format = dataFormat;
            DataGridColumnAlternate column = new DataGridColumnAlternate(_dgInvoies, dataTimeLogColumn, columnCaption, dataBinding, alternateColor);
            // The tag links the column to its ColumnSettings entry by name.
            column.Tag = columnTag;
            // Inserting at Count appends, so columns appear in the order CreateColumns calls this.
            _dgInvoies.Columns.Insert(_dgInvoies.Columns.Count, column);
        }

        #endregion

        /// <summary>
        /// Return the next value to the last invoice of the list passed.
        /// </summary>
        public static string GetNewInvoiceNumber(List<Invoice> invoices)
        {
            // The "last" invoice is the one with the highest InvoiceID, not the last one in list
            // order.
            Invoice lastInvoice = GetLastInvoice(invoices);
            return GetNextInvoiceNumber(lastInvoice);
        }

        /// <summary>
        ///  Return the next value to the indicated invoice.
        /// </summary>
        public static string GetNextInvoiceNumber(Invoice invoice)
        {
            // A null invoice or an empty invoice number falls back to the starting value.
            if ((invoice != null)&&(!string.IsNullOrEmpty(invoice.MetaData.InvoiceNumber)))
            {
                InvoiceNumberGenerator generator = new InvoiceNumberGenerator();
                // The next number is left entirely to InvoiceNumberGenerator.Next, given the
                // previous number.
                return generator.Next(invoice.MetaData.InvoiceNumber);
            }
            // Starting number when there is nothing to continue from.
            return "0000001";
        }

        /// <summary>
        /// Return the last invoice in the list passed.
        /// </summary>
        private static Invoice GetLastInvoice(List<Invoice> invoices)
        {
            // Returns null for a null or empty list, which leads to "0000001" in
            // GetNextInvoiceNumber.
            if ((invoices != null) && (invoices.Count > 0))
            {
                // Sorts a copy so the caller's list order is left as it was.
                List<Invoice> invoicesOrdered = new List<Invoice>(invoices);
                invoicesOrdered.Sort(delegate(Invoice x, Invoice y)
                {
                    // Sorts by InvoiceID descending; a null entry compares equal to everything.
                    // For IDs 3, 7, 5 the order becomes 7, 5, 3, so the invoice with ID 7 is
                    // returned.
                    if ((x == null) || (y == null))
                        return 0;
                    else if (x.InvoiceID > y.InvoiceID)
                        return -1;
                    else if (x.InvoiceID < y.InvoiceID)
                        return 1;
                    else
                        return 0;
                });
                return invoicesOrdered[0];
            }
            return null;
        }

        /// <summary>
        /// Called for the Send_PDF, Send_TIFF and Send_Web tools of the email drop-down's popup
        /// menu.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Nothing is sent when no row is selected.
            Invoice selectedInvoice = GetSelectedInvoice();
            if (selectedInvoice != null)
            {
                // PDF is the fallback for any tool key not listed below.
                ExportTypes documentType = ExportTypes.PDF;
                // These keys must match the ButtonTool keys created in InitializeComponent.
                switch (e.Tool.Key)
                {
                    case "Send_PDF":
                        documentType = ExportTypes.PDF;
                        break;
                    case "Send_TIFF":
                        documentType = ExportTypes.TIFF;
                        break;
                    case "Send_Web":
                        documentType = ExportTypes.WebArchive;
                        break;
                }

                // The parent form is passed along for the send operation.
                InvoiceHelper.SendInvoiceByMail(selectedInvoice, documentType, this.ParentForm);
            }
        }

        #region Buttons Events

        /// <summary>
        /// Button handlers forward to the public actions, which do their own selection checks.
        /// </summary>
        private void _btnViewPrintFrendly_Click(object sender, EventArgs e)
        {
            ViewPrintFriendlySelectedInvoice();
        }

        private void _btnDeleteInvoice_Click(object sender, EventArgs e)
        {
            DeleteSelectedInvoice();
        }

        private void _btnEditInvoice_Click(object sender, EventArgs e)
        {
            EditSelectedInvoice();
        }

        private void _btnEditPayments_Click(object sender, EventArgs e)
        {
            EditInvoicePayments();
        }
        #endregion

        /// <summary>
        /// Returns the default column settings for this grid
        /// </summary>
        private List<ColumnSettings> DefaultSettings
        {
            // Builds a new list on each read. The constructor reads it once to set the grid's
            // defaults.
            get
            {
                // Set up column properties defaults
                List<ColumnSettings> columnSettings = new List<ColumnSettings>();

                // Each entry is keyed by a column tag from CreateColumns, with Admin as the role,
                // Professional and ProPlus as the versions, and the last value as the column
                // width.
                columnSettings.Add(new ColumnSettings(DateColumnTag,                true, true, new Roles[] { Roles.Admin, }, new Versions[] { Versions.Professional, Versions.ProPlus}, 100));
                columnSettings.Add(new ColumnSettings(CustomerColumnTag,            true, true, new Roles[] { Roles.Admin, }, new Versions[] { Versions.Professional, Versions.ProPlus}, 120));
                columnSettings.Add(new ColumnSettings(InvoiceNumberColumnTag,       true, true, new Roles[] { Roles.Admin, }, new Versions[] { Versions.Professional, Versions.ProPlus}, 120));
                // Notes gets 400, the widest default width; the money columns and Date get 100.
                columnSettings.Add(new ColumnSettings(NotesColumnTag,               true, true, new Roles[] { Roles.Admin, }, new Versions[] { Versions.Professional, Versions.ProPlus}, 400));
                columnSettings.Add(new ColumnSettings(PaidColumnTag,                true, true, new Roles[] { Roles.Admin, }, new Versions[] { Versions.Professional, Versions.ProPlus}, 100));
                columnSettings.Add(new ColumnSettings(TotalColumnTag,               true, true, new Roles[] { Roles.Admin, }, new Versions[] { Versions.Professional, Versions.ProPlus}, 100));
                columnSettings.Add(new ColumnSettings(BalanceDueColumnTag,          true, true, new Roles[] { Roles.Admin, }, new Versions[] { Versions.Professional, Versions.ProPlus}, 100));
                
                return columnSettings;
            }
        }

        /// <summary>
        /// Apply filter to grid
        /// </summary>
        /// <param name="filter">InvoiceGridFilter object</param>
        public void ApplyFilter(InvoiceGridFilter filter)
        {
            // Filtering is done by the grid, which reads the fields "Date" and "CustomerID" named
            // on the filter's properties. The change event lets listeners such as summaries
            // update.
            _dgInvoies.ApplyFilter(filter);
            OnInvoiceGridChanged(EventArgs.Empty);
        }

        #region InvoiceGridFilter class
        
        /// <summary>
        /// Represents a filter for the grid that takes values and creates a filter string based on defined properties
        /// </summary>
        public class InvoiceGridFilter : BaseGridFilter
        {
            /// <summary>
            /// A date range is used for filtering...
            /// </summary>
            [DatePeriodFilterValue(DataSourceFieldName = "Date")]
            public DatePeriod Period { get; set; }

            /// <summary>
            /// A customer id is used for filtering...
            /// </summary>
            [NumberFilterValueAttribute(DataSourceFieldName = "CustomerID")]
            public int? CustomerId { get; set; }
        }

        #endregion

        #endregion

        #region Control Generation Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // Only managed components in the container are released, and only when disposing is
            // true.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // The base class disposes the child controls added in InitializeComponent.
            base.Dispose( disposing );
        }
        
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send_PDF");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send_TIFF");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send_Web");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send_PDF");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send_TIFF");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send_Web");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceGrid));
            this._dgInvoies = new ALBEZO.Controls.Grid.BaseGrid();
            this._actionButtonsPanel = new System.Windows.Forms.Panel();
            this._SinglepaneView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._SinglepaneView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SinglepaneView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SinglepaneView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._btnEditPayments = new System.Windows.Forms.Button();
            this._btnEditInvoice = new System.Windows.Forms.Button();
            this._ddbSendMail = new Infragistics.Win.Misc.UltraDropDownButton();
            this._btnViewPrintFrendly = new System.Windows.Forms.Button();
            this._btnDeleteInvoice = new System.Windows.Forms.Button();
            this._InvoiceGrid_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._InvoiceGrid_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._InvoiceGrid_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._InvoiceGrid_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._actionButtonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // _dgInvoies
            // 
            this._dgInvoies.BackColor = System.Drawing.SystemColors.Control;
            this._dgInvoies.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._dgInvoies.DeleteQuestionMessage = "Are you sure to delete all the selected rows?";
            this._dgInvoies.DispayEditingState = false;
            this._dgInvoies.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgInvoies.FixedRows = 1;
            this._dgInvoies.GridToolTipActive = true;
            this._dgInvoies.Location = new System.Drawing.Point(0, 32);
            this._dgInvoies.Name = "_dgInvoies";
            this._dgInvoies.ShowGridColumnMenuOnRightClick = false;
            this._dgInvoies.Size = new System.Drawing.Size(524, 118);
            this._dgInvoies.SpecialKeys = ((SourceGrid3.GridSpecialKeys)(((((((SourceGrid3.GridSpecialKeys.Arrows | SourceGrid3.GridSpecialKeys.Tab) 
            | SourceGrid3.GridSpecialKeys.PageDownUp) 
            | SourceGrid3.GridSpecialKeys.Enter) 
            | SourceGrid3.GridSpecialKeys.Escape) 
            | SourceGrid3.GridSpecialKeys.Control) 
            | SourceGrid3.GridSpecialKeys.Shift)));
            this._dgInvoies.StyleGrid = null;
            this._dgInvoies.TabIndex = 2;
            this._dgInvoies.VisibleSelectionColumn = true;
            // 
            // _actionButtonsPanel
            // 
            this._actionButtonsPanel.Controls.Add(this._SinglepaneView_Toolbars_Dock_Area_Top);
            this._actionButtonsPanel.Controls.Add(this._SinglepaneView_Toolbars_Dock_Area_Bottom);
            this._actionButtonsPanel.Controls.Add(this._SinglepaneView_Toolbars_Dock_Area_Left);
            this._actionButtonsPanel.Controls.Add(this._SinglepaneView_Toolbars_Dock_Area_Right);
            this._actionButtonsPanel.Controls.Add(this._btnEditPayments);
            this._actionButtonsPanel.Controls.Add(this._btnEditInvoice);
            this._actionButtonsPanel.Controls.Add(this._ddbSendMail);
            this._actionButtonsPanel.Controls.Add(this._btnViewPrintFrendly);
            this._actionButtonsPanel.Controls.Add(this._btnDeleteInvoice);
            this._actionButtonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._actionButtonsPanel.Location = new System.Drawing.Point(0, 0);
            this._actionButtonsPanel.Name = "_actionButtonsPanel";
            this._actionButtonsPanel.Size = new System.Drawing.Size(524, 32);
            this._actionButtonsPanel.TabIndex = 1;
            // 
            // _SinglepaneView_Toolbars_Dock_Area_Top
            // 
            this._SinglepaneView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SinglepaneView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._SinglepaneView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._SinglepaneView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SinglepaneView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._SinglepaneView_Toolbars_Dock_Area_Top.Name = "_SinglepaneView_Toolbars_Dock_Area_Top";
            this._SinglepaneView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(524, 0);
            this._SinglepaneView_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            popupMenuTool1.SharedProps.Caption = "PopupMenu";
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6});
            buttonTool1.SharedProps.Caption = "PDF Document";
            buttonTool2.SharedProps.Caption = "TIFF Image";
            buttonTool3.SharedProps.Caption = "Webpage Archive";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            buttonTool1,
            buttonTool2,
            buttonTool3});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // _SinglepaneView_Toolbars_Dock_Area_Bottom
            // 
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 32);
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.Name = "_SinglepaneView_Toolbars_Dock_Area_Bottom";
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(524, 0);
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _SinglepaneView_Toolbars_Dock_Area_Left
            // 
            this._SinglepaneView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SinglepaneView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._SinglepaneView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._SinglepaneView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SinglepaneView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._SinglepaneView_Toolbars_Dock_Area_Left.Name = "_SinglepaneView_Toolbars_Dock_Area_Left";
            this._SinglepaneView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 32);
            this._SinglepaneView_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _SinglepaneView_Toolbars_Dock_Area_Right
            // 
            this._SinglepaneView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SinglepaneView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._SinglepaneView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._SinglepaneView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SinglepaneView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(524, 0);
            this._SinglepaneView_Toolbars_Dock_Area_Right.Name = "_SinglepaneView_Toolbars_Dock_Area_Right";
            this._SinglepaneView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 32);
            this._SinglepaneView_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _btnEditPayments
            // 
            this._btnEditPayments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnEditPayments.Image = global::ALBEZO.Modules.Invoices.Properties.Resources.Payment_16_16;
            this._btnEditPayments.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnEditPayments.Location = new System.Drawing.Point(169, 4);
            this._btnEditPayments.Name = "_btnEditPayments";
            this._btnEditPayments.Size = new System.Drawing.Size(97, 23);
            this._btnEditPayments.TabIndex = 3;
            this._btnEditPayments.Text = "Payments";
            this._btnEditPayments.UseVisualStyleBackColor = true;
            this._btnEditPayments.Click += new System.EventHandler(this._btnEditPayments_Click);
            // 
            // _btnEditInvoice
            // 
            this._btnEditInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnEditInvoice.Image = global::ALBEZO.Modules.Invoices.Properties.Resources.edit;
            this._btnEditInvoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnEditInvoice.Location = new System.Drawing.Point(13, 4);
            this._btnEditInvoice.Name = "_btnEditInvoice";
            this._btnEditInvoice.Size = new System.Drawing.Size(76, 23);
            this._btnEditInvoice.TabIndex = 1;
            this._btnEditInvoice.Text = "Edit";
            this._btnEditInvoice.UseVisualStyleBackColor = true;
            this._btnEditInvoice.Click += new System.EventHandler(this._btnEditInvoice_Click);
            // 
            // _ddbSendMail
            // 
            this._ddbSendMail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
            this._ddbSendMail.Appearance = appearance1;
            this._ddbSendMail.ImageSize = new System.Drawing.Size(16, 11);
            this._ddbSendMail.Location = new System.Drawing.Point(418, 4);
            this._ddbSendMail.Name = "_ddbSendMail";
            this._ddbSendMail.PopupItemKey = "PopupMenu";
            this._ddbSendMail.PopupItemProvider = this.ultraToolbarsManager1;
            this._ddbSendMail.Size = new System.Drawing.Size(99, 23);
            this._ddbSendMail.TabIndex = 5;
            this._ddbSendMail.Text = "Email";
            // 
            // _btnViewPrintFrendly
            // 
            this._btnViewPrintFrendly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnViewPrintFrendly.Image = global::ALBEZO.Modules.Invoices.Properties.Resources.print;
            this._btnViewPrintFrendly.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnViewPrintFrendly.Location = new System.Drawing.Point(272, 4);
            this._btnViewPrintFrendly.Name = "_btnViewPrintFrendly";
            this._btnViewPrintFrendly.Size = new System.Drawing.Size(140, 23);
            this._btnViewPrintFrendly.TabIndex = 4;
            this._btnViewPrintFrendly.Text = "Preview and Print";
            this._btnViewPrintFrendly.UseVisualStyleBackColor = true;
            this._btnViewPrintFrendly.Click += new System.EventHandler(this._btnViewPrintFrendly_Click);
            // 
            // _btnDeleteInvoice
            // 
            this._btnDeleteInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnDeleteInvoice.Image = global::ALBEZO.Modules.Invoices.Properties.Resources.delete;
            this._btnDeleteInvoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnDeleteInvoice.Location = new System.Drawing.Point(95, 4);
            this._btnDeleteInvoice.Name = "_btnDeleteInvoice";
            this._btnDeleteInvoice.Size = new System.Drawing.Size(68, 23);
            this._btnDeleteInvoice.TabIndex = 2;
            this._btnDeleteInvoice.Text = "Delete";
            this._btnDeleteInvoice.UseVisualStyleBackColor = true;
            this._btnDeleteInvoice.Click += new System.EventHandler(this._btnDeleteInvoice_Click);
            // 
            // _InvoiceGrid_Toolbars_Dock_Area_Left
            // 
            this._InvoiceGrid_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._InvoiceGrid_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._InvoiceGrid_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._InvoiceGrid_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._InvoiceGrid_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._InvoiceGrid_Toolbars_Dock_Area_Left.Name = "_InvoiceGrid_Toolbars_Dock_Area_Left";
            this._InvoiceGrid_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 150);
            this._InvoiceGrid_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _InvoiceGrid_Toolbars_Dock_Area_Right
            // 
            this._InvoiceGrid_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._InvoiceGrid_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._InvoiceGrid_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._InvoiceGrid_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._InvoiceGrid_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(524, 0);
            this._InvoiceGrid_Toolbars_Dock_Area_Right.Name = "_InvoiceGrid_Toolbars_Dock_Area_Right";
            this._InvoiceGrid_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 150);
            this._InvoiceGrid_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _InvoiceGrid_Toolbars_Dock_Area_Top
            // 
            this._InvoiceGrid_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._InvoiceGrid_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._InvoiceGrid_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._InvoiceGrid_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._InvoiceGrid_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._InvoiceGrid_Toolbars_Dock_Area_Top.Name = "_InvoiceGrid_Toolbars_Dock_Area_Top";
            this._InvoiceGrid_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(524, 0);
            this._InvoiceGrid_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _InvoiceGrid_Toolbars_Dock_Area_Bottom
            // 
            this._InvoiceGrid_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._InvoiceGrid_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._InvoiceGrid_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._InvoiceGrid_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._InvoiceGrid_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 150);
            this._InvoiceGrid_Toolbars_Dock_Area_Bottom.Name = "_InvoiceGrid_Toolbars_Dock_Area_Bottom";
            this._InvoiceGrid_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(524, 0);
            this._InvoiceGrid_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // InvoiceGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._dgInvoies);
            this.Controls.Add(this._actionButtonsPanel);
            this.Controls.Add(this._InvoiceGrid_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._InvoiceGrid_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._InvoiceGrid_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._InvoiceGrid_Toolbars_Dock_Area_Bottom);
            this.Name = "InvoiceGrid";
            this.Size = new System.Drawing.Size(524, 150);
            this._actionButtonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
