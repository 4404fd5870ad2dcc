namespace ALBEZO.Modules.Invoices.Forms
{
    partial class CustomizeForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeForm));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            InvoiceCompanyInfo invoiceCompanyInfo1 = new InvoiceCompanyInfo();
            TextStyle textStyle1 = new TextStyle();
            TextStyle textStyle2 = new TextStyle();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._cbMarkItemWithT = new System.Windows.Forms.CheckBox();
            this._cbEnableItemColumn = new System.Windows.Forms.CheckBox();
            this._lbNoteItem = new System.Windows.Forms.Label();
            this._uceItems = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._lbNoteTo = new System.Windows.Forms.Label();
            this._pbLogo = new System.Windows.Forms.PictureBox();
            this._flPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._logoPanel = new System.Windows.Forms.Panel();
            this._fakePanel2 = new System.Windows.Forms.Panel();
            this._lbBillFromName = new System.Windows.Forms.Label();
            this._lbBillFrom = new System.Windows.Forms.Label();
            this._txtInvoiceCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._panel1 = new System.Windows.Forms.Panel();
            this._txtTermsCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._txtAmountDueCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._txtDateCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._txtInvoieNumberCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._txtBillToCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this._txtFake1 = new System.Windows.Forms.TextBox();
            this._lbNoteBillFrom = new System.Windows.Forms.Label();
            this._emptyPanel1 = new System.Windows.Forms.Panel();
            this._lbTextAboveItems = new System.Windows.Forms.Label();
            this._panelColumnHeader = new System.Windows.Forms.FlowLayoutPanel();
            this._txtItemColumnCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._txtDescriptionColumnCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._txtUnitCostColumnCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._txtQtyColumnCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._txtPriceColumnCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._billInfoPanel = new System.Windows.Forms.Panel();
            this._txtBalanceDueCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._txtAmountPaidCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._txtTotalCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._txtDiscountCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._txtSubTotalCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._lbLine2 = new System.Windows.Forms.Label();
            this._lbLine1 = new System.Windows.Forms.Label();
            this._lbTextUnderItems = new System.Windows.Forms.Label();
            this._currentPagePanel = new System.Windows.Forms.Panel();
            this._txtOfCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._txtPageCaption = new ALBEZO.Modules.Invoices.Controls.TextStyleEditor();
            this._lb3 = new System.Windows.Forms.Label();
            this._lb1 = new System.Windows.Forms.Label();
            this._txtItemCaption = new System.Windows.Forms.TextBox();
            this._ugb1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this._btnResetStaticText = new System.Windows.Forms.Button();
            this._btnPreview = new System.Windows.Forms.Button();
            this._gbLayout = new Infragistics.Win.Misc.UltraGroupBox();
            this._customizeTextAbove = new ALBEZO.Modules.Invoices.Controls.CustomizeText();
            this._customizeTextUnder = new ALBEZO.Modules.Invoices.Controls.CustomizeText();
            this._lbNoteLayout = new System.Windows.Forms.Label();
            this._gbCustomItems = new Infragistics.Win.Misc.UltraGroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this._lbResetNote1 = new System.Windows.Forms.Label();
            this._btnResentDynamic = new System.Windows.Forms.Button();
            this._gbInvoiceOutputOptions = new Infragistics.Win.Misc.UltraGroupBox();
            this._lbCustOptions = new System.Windows.Forms.Label();
            this._layoutPreview = new System.Windows.Forms.Label();
            this._lbPreviewNote = new System.Windows.Forms.Label();
            this._gbCompanyInfo = new Infragistics.Win.Misc.UltraGroupBox();
            this._customizeCompanyInfo = new ALBEZO.Modules.Invoices.Controls.CustomizeCompanyInfo();
            this._buttonPanel = new System.Windows.Forms.Panel();
            this._contentPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this._uceItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbLogo)).BeginInit();
            this._flPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtInvoiceCaption)).BeginInit();
            this._panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtTermsCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtAmountDueCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtDateCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtInvoieNumberCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtBillToCaption)).BeginInit();
            this._panelColumnHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtItemColumnCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtDescriptionColumnCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtUnitCostColumnCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtQtyColumnCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPriceColumnCaption)).BeginInit();
            this._billInfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtBalanceDueCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtAmountPaidCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTotalCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtDiscountCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSubTotalCaption)).BeginInit();
            this._currentPagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtOfCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPageCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ugb1)).BeginInit();
            this._ugb1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gbLayout)).BeginInit();
            this._gbLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gbCustomItems)).BeginInit();
            this._gbCustomItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gbInvoiceOutputOptions)).BeginInit();
            this._gbInvoiceOutputOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gbCompanyInfo)).BeginInit();
            this._gbCompanyInfo.SuspendLayout();
            this._buttonPanel.SuspendLayout();
            this._contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(859, 5);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 22;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(778, 5);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 21;
            this._btnOK.Text = "Apply";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _cbMarkItemWithT
            // 
            this._cbMarkItemWithT.AutoSize = true;
            this._cbMarkItemWithT.Location = new System.Drawing.Point(5, 19);
            this._cbMarkItemWithT.Name = "_cbMarkItemWithT";
            this._cbMarkItemWithT.Size = new System.Drawing.Size(218, 17);
            this._cbMarkItemWithT.TabIndex = 3;
            this._cbMarkItemWithT.Text = "Mark taxable entries on invoice with a 'T'";
            this._cbMarkItemWithT.UseVisualStyleBackColor = true;
            // 
            // _cbEnableItemColumn
            // 
            this._cbEnableItemColumn.AutoSize = true;
            this._cbEnableItemColumn.Location = new System.Drawing.Point(5, 42);
            this._cbEnableItemColumn.Name = "_cbEnableItemColumn";
            this._cbEnableItemColumn.Size = new System.Drawing.Size(122, 17);
            this._cbEnableItemColumn.TabIndex = 4;
            this._cbEnableItemColumn.Text = "Enable 'item' column";
            this._cbEnableItemColumn.UseVisualStyleBackColor = true;
            this._cbEnableItemColumn.CheckedChanged += new System.EventHandler(this._cbEnableItemColumn_CheckedChanged);
            // 
            // _lbNoteItem
            // 
            this._lbNoteItem.AutoSize = true;
            this._lbNoteItem.Location = new System.Drawing.Point(5, 48);
            this._lbNoteItem.Name = "_lbNoteItem";
            this._lbNoteItem.Size = new System.Drawing.Size(69, 13);
            this._lbNoteItem.TabIndex = 0;
            this._lbNoteItem.Text = "Rename item";
            // 
            // _uceItems
            // 
            this._uceItems.AutoSize = true;
            this._uceItems.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this._uceItems.Location = new System.Drawing.Point(88, 45);
            this._uceItems.Name = "_uceItems";
            this._uceItems.Nullable = false;
            this._uceItems.NullText = "[Please select]";
            this._uceItems.Size = new System.Drawing.Size(117, 21);
            this._uceItems.TabIndex = 5;
            this._uceItems.SelectionChanged += new System.EventHandler(this._uceItems_SelectionChanged);
            // 
            // _lbNoteTo
            // 
            this._lbNoteTo.AutoSize = true;
            this._lbNoteTo.Location = new System.Drawing.Point(211, 48);
            this._lbNoteTo.Name = "_lbNoteTo";
            this._lbNoteTo.Size = new System.Drawing.Size(16, 13);
            this._lbNoteTo.TabIndex = 0;
            this._lbNoteTo.Text = "to";
            // 
            // _pbLogo
            // 
            this._pbLogo.ErrorImage = ((System.Drawing.Image)(resources.GetObject("_pbLogo.ErrorImage")));
            this._pbLogo.Location = new System.Drawing.Point(3, 7);
            this._pbLogo.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this._pbLogo.Name = "_pbLogo";
            this._pbLogo.Size = new System.Drawing.Size(499, 75);
            this._pbLogo.TabIndex = 0;
            this._pbLogo.TabStop = false;
            // 
            // _flPanel
            // 
            this._flPanel.AutoScroll = true;
            this._flPanel.BackColor = System.Drawing.Color.White;
            this._flPanel.Controls.Add(this._logoPanel);
            this._flPanel.Controls.Add(this._pbLogo);
            this._flPanel.Controls.Add(this._fakePanel2);
            this._flPanel.Controls.Add(this._lbBillFromName);
            this._flPanel.Controls.Add(this._lbBillFrom);
            this._flPanel.Controls.Add(this._txtInvoiceCaption);
            this._flPanel.Controls.Add(this._panel1);
            this._flPanel.Controls.Add(this._emptyPanel1);
            this._flPanel.Controls.Add(this._lbTextAboveItems);
            this._flPanel.Controls.Add(this._panelColumnHeader);
            this._flPanel.Controls.Add(this._billInfoPanel);
            this._flPanel.Controls.Add(this._lbTextUnderItems);
            this._flPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._flPanel.Location = new System.Drawing.Point(5, 5);
            this._flPanel.Name = "_flPanel";
            this._flPanel.Size = new System.Drawing.Size(507, 502);
            this._flPanel.TabIndex = 0;
            this._flPanel.WrapContents = false;
            // 
            // _logoPanel
            // 
            this._logoPanel.AutoSize = true;
            this._logoPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._logoPanel.Location = new System.Drawing.Point(3, 3);
            this._logoPanel.Name = "_logoPanel";
            this._logoPanel.Size = new System.Drawing.Size(0, 0);
            this._logoPanel.TabIndex = 21;
            // 
            // _fakePanel2
            // 
            this._fakePanel2.Location = new System.Drawing.Point(3, 86);
            this._fakePanel2.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this._fakePanel2.Name = "_fakePanel2";
            this._fakePanel2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this._fakePanel2.Size = new System.Drawing.Size(499, 3);
            this._fakePanel2.TabIndex = 0;
            // 
            // _lbBillFromName
            // 
            this._lbBillFromName.AutoEllipsis = true;
            this._lbBillFromName.AutoSize = true;
            this._lbBillFromName.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbBillFromName.Location = new System.Drawing.Point(3, 92);
            this._lbBillFromName.Name = "_lbBillFromName";
            this._lbBillFromName.Size = new System.Drawing.Size(499, 17);
            this._lbBillFromName.TabIndex = 22;
            this._lbBillFromName.Text = "label1";
            this._lbBillFromName.UseCompatibleTextRendering = true;
            // 
            // _lbBillFrom
            // 
            this._lbBillFrom.AutoEllipsis = true;
            this._lbBillFrom.AutoSize = true;
            this._lbBillFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbBillFrom.Location = new System.Drawing.Point(3, 109);
            this._lbBillFrom.Name = "_lbBillFrom";
            this._lbBillFrom.Size = new System.Drawing.Size(499, 17);
            this._lbBillFrom.TabIndex = 0;
            this._lbBillFrom.Text = "label1";
            this._lbBillFrom.UseCompatibleTextRendering = true;
            // 
            // _txtInvoiceCaption
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            appearance1.TextHAlign = Infragistics.Win.HAlign.Center;
            this._txtInvoiceCaption.Appearance = appearance1;
            this._txtInvoiceCaption.AutoSize = true;
            this._txtInvoiceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtInvoiceCaption.Location = new System.Drawing.Point(3, 129);
            this._txtInvoiceCaption.Name = "_txtInvoiceCaption";
            this._txtInvoiceCaption.Size = new System.Drawing.Size(499, 28);
            this._txtInvoiceCaption.TabIndex = 1;
            this._txtInvoiceCaption.Text = "Invoice";
            // 
            // _panel1
            // 
            this._panel1.Controls.Add(this._txtTermsCaption);
            this._panel1.Controls.Add(this._txtAmountDueCaption);
            this._panel1.Controls.Add(this._txtDateCaption);
            this._panel1.Controls.Add(this._txtInvoieNumberCaption);
            this._panel1.Controls.Add(this._txtBillToCaption);
            this._panel1.Controls.Add(this.textBox3);
            this._panel1.Controls.Add(this.textBox2);
            this._panel1.Controls.Add(this.textBox1);
            this._panel1.Controls.Add(this._txtFake1);
            this._panel1.Controls.Add(this._lbNoteBillFrom);
            this._panel1.Location = new System.Drawing.Point(3, 161);
            this._panel1.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this._panel1.Name = "_panel1";
            this._panel1.Size = new System.Drawing.Size(499, 83);
            this._panel1.TabIndex = 0;
            // 
            // _txtTermsCaption
            // 
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtTermsCaption.Appearance = appearance2;
            this._txtTermsCaption.AutoSize = true;
            this._txtTermsCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtTermsCaption.Location = new System.Drawing.Point(267, 57);
            this._txtTermsCaption.Name = "_txtTermsCaption";
            this._txtTermsCaption.Size = new System.Drawing.Size(117, 21);
            this._txtTermsCaption.TabIndex = 6;
            this._txtTermsCaption.Text = "Terms of payment:";
            // 
            // _txtAmountDueCaption
            // 
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtAmountDueCaption.Appearance = appearance3;
            this._txtAmountDueCaption.AutoSize = true;
            this._txtAmountDueCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtAmountDueCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtAmountDueCaption.Location = new System.Drawing.Point(267, 39);
            this._txtAmountDueCaption.Name = "_txtAmountDueCaption";
            this._txtAmountDueCaption.Size = new System.Drawing.Size(117, 21);
            this._txtAmountDueCaption.TabIndex = 5;
            this._txtAmountDueCaption.Text = "Amount due:";
            // 
            // _txtDateCaption
            // 
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtDateCaption.Appearance = appearance4;
            this._txtDateCaption.AutoSize = true;
            this._txtDateCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtDateCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtDateCaption.Location = new System.Drawing.Point(267, 21);
            this._txtDateCaption.Name = "_txtDateCaption";
            this._txtDateCaption.Size = new System.Drawing.Size(117, 21);
            this._txtDateCaption.TabIndex = 4;
            this._txtDateCaption.Text = "Date:";
            // 
            // _txtInvoieNumberCaption
            // 
            appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtInvoieNumberCaption.Appearance = appearance5;
            this._txtInvoieNumberCaption.AutoSize = true;
            this._txtInvoieNumberCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtInvoieNumberCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtInvoieNumberCaption.Location = new System.Drawing.Point(267, 1);
            this._txtInvoieNumberCaption.Name = "_txtInvoieNumberCaption";
            this._txtInvoieNumberCaption.Size = new System.Drawing.Size(117, 21);
            this._txtInvoieNumberCaption.TabIndex = 3;
            this._txtInvoieNumberCaption.Text = "Invoice #:";
            // 
            // _txtBillToCaption
            // 
            this._txtBillToCaption.AcceptsReturn = true;
            appearance6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtBillToCaption.Appearance = appearance6;
            this._txtBillToCaption.AutoSize = true;
            this._txtBillToCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtBillToCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtBillToCaption.Location = new System.Drawing.Point(0, 0);
            this._txtBillToCaption.Name = "_txtBillToCaption";
            this._txtBillToCaption.Size = new System.Drawing.Size(84, 21);
            this._txtBillToCaption.TabIndex = 2;
            this._txtBillToCaption.Text = "Bill to:";
            // 
            // textBox3
            // 
            this.textBox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox3.Location = new System.Drawing.Point(381, 57);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(100, 20);
            this.textBox3.TabIndex = 0;
            this.textBox3.TabStop = false;
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox2.Location = new System.Drawing.Point(381, 39);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(100, 20);
            this.textBox2.TabIndex = 0;
            this.textBox2.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Location = new System.Drawing.Point(381, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            // 
            // _txtFake1
            // 
            this._txtFake1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._txtFake1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._txtFake1.Location = new System.Drawing.Point(381, 1);
            this._txtFake1.Name = "_txtFake1";
            this._txtFake1.ReadOnly = true;
            this._txtFake1.Size = new System.Drawing.Size(100, 20);
            this._txtFake1.TabIndex = 0;
            this._txtFake1.TabStop = false;
            // 
            // _lbNoteBillFrom
            // 
            this._lbNoteBillFrom.Location = new System.Drawing.Point(0, 23);
            this._lbNoteBillFrom.Name = "_lbNoteBillFrom";
            this._lbNoteBillFrom.Size = new System.Drawing.Size(215, 45);
            this._lbNoteBillFrom.TabIndex = 0;
            this._lbNoteBillFrom.Text = "Bill to info";
            // 
            // _emptyPanel1
            // 
            this._emptyPanel1.Location = new System.Drawing.Point(3, 248);
            this._emptyPanel1.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this._emptyPanel1.Name = "_emptyPanel1";
            this._emptyPanel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this._emptyPanel1.Size = new System.Drawing.Size(499, 5);
            this._emptyPanel1.TabIndex = 7;
            // 
            // _lbTextAboveItems
            // 
            this._lbTextAboveItems.AutoEllipsis = true;
            this._lbTextAboveItems.Location = new System.Drawing.Point(3, 256);
            this._lbTextAboveItems.Name = "_lbTextAboveItems";
            this._lbTextAboveItems.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lbTextAboveItems.Size = new System.Drawing.Size(499, 27);
            this._lbTextAboveItems.TabIndex = 0;
            this._lbTextAboveItems.Text = "Please pay this invoice at your earliest conferience ";
            this._lbTextAboveItems.UseCompatibleTextRendering = true;
            // 
            // _panelColumnHeader
            // 
            this._panelColumnHeader.Controls.Add(this._txtItemColumnCaption);
            this._panelColumnHeader.Controls.Add(this._txtDescriptionColumnCaption);
            this._panelColumnHeader.Controls.Add(this._txtUnitCostColumnCaption);
            this._panelColumnHeader.Controls.Add(this._txtQtyColumnCaption);
            this._panelColumnHeader.Controls.Add(this._txtPriceColumnCaption);
            this._panelColumnHeader.Location = new System.Drawing.Point(3, 286);
            this._panelColumnHeader.Name = "_panelColumnHeader";
            this._panelColumnHeader.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._panelColumnHeader.Size = new System.Drawing.Size(498, 26);
            this._panelColumnHeader.TabIndex = 0;
            // 
            // _txtItemColumnCaption
            // 
            appearance7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtItemColumnCaption.Appearance = appearance7;
            this._txtItemColumnCaption.AutoSize = true;
            this._txtItemColumnCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtItemColumnCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtItemColumnCaption.Location = new System.Drawing.Point(0, 0);
            this._txtItemColumnCaption.Margin = new System.Windows.Forms.Padding(0);
            this._txtItemColumnCaption.Name = "_txtItemColumnCaption";
            this._txtItemColumnCaption.Size = new System.Drawing.Size(57, 21);
            this._txtItemColumnCaption.TabIndex = 7;
            this._txtItemColumnCaption.Text = "Item";
            // 
            // _txtDescriptionColumnCaption
            // 
            appearance8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtDescriptionColumnCaption.Appearance = appearance8;
            this._txtDescriptionColumnCaption.AutoSize = true;
            this._txtDescriptionColumnCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtDescriptionColumnCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtDescriptionColumnCaption.Location = new System.Drawing.Point(57, 0);
            this._txtDescriptionColumnCaption.Margin = new System.Windows.Forms.Padding(0);
            this._txtDescriptionColumnCaption.Name = "_txtDescriptionColumnCaption";
            this._txtDescriptionColumnCaption.Size = new System.Drawing.Size(236, 21);
            this._txtDescriptionColumnCaption.TabIndex = 8;
            this._txtDescriptionColumnCaption.Text = "Description";
            // 
            // _txtUnitCostColumnCaption
            // 
            appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtUnitCostColumnCaption.Appearance = appearance9;
            this._txtUnitCostColumnCaption.AutoSize = true;
            this._txtUnitCostColumnCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtUnitCostColumnCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtUnitCostColumnCaption.Location = new System.Drawing.Point(293, 0);
            this._txtUnitCostColumnCaption.Margin = new System.Windows.Forms.Padding(0);
            this._txtUnitCostColumnCaption.Name = "_txtUnitCostColumnCaption";
            this._txtUnitCostColumnCaption.Size = new System.Drawing.Size(66, 21);
            this._txtUnitCostColumnCaption.SupportThemes = false;
            this._txtUnitCostColumnCaption.TabIndex = 9;
            this._txtUnitCostColumnCaption.Text = "Unit cost";
            // 
            // _txtQtyColumnCaption
            // 
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtQtyColumnCaption.Appearance = appearance10;
            this._txtQtyColumnCaption.AutoSize = true;
            this._txtQtyColumnCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtQtyColumnCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtQtyColumnCaption.Location = new System.Drawing.Point(359, 0);
            this._txtQtyColumnCaption.Margin = new System.Windows.Forms.Padding(0);
            this._txtQtyColumnCaption.Name = "_txtQtyColumnCaption";
            this._txtQtyColumnCaption.Size = new System.Drawing.Size(66, 21);
            this._txtQtyColumnCaption.SupportThemes = false;
            this._txtQtyColumnCaption.TabIndex = 10;
            this._txtQtyColumnCaption.Text = "Qty";
            // 
            // _txtPriceColumnCaption
            // 
            appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtPriceColumnCaption.Appearance = appearance11;
            this._txtPriceColumnCaption.AutoSize = true;
            this._txtPriceColumnCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtPriceColumnCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtPriceColumnCaption.Location = new System.Drawing.Point(425, 0);
            this._txtPriceColumnCaption.Margin = new System.Windows.Forms.Padding(0);
            this._txtPriceColumnCaption.Name = "_txtPriceColumnCaption";
            this._txtPriceColumnCaption.Size = new System.Drawing.Size(66, 21);
            this._txtPriceColumnCaption.SupportThemes = false;
            this._txtPriceColumnCaption.TabIndex = 11;
            this._txtPriceColumnCaption.Text = "Price";
            // 
            // _billInfoPanel
            // 
            this._billInfoPanel.Controls.Add(this._txtBalanceDueCaption);
            this._billInfoPanel.Controls.Add(this._txtAmountPaidCaption);
            this._billInfoPanel.Controls.Add(this._txtTotalCaption);
            this._billInfoPanel.Controls.Add(this._txtDiscountCaption);
            this._billInfoPanel.Controls.Add(this._txtSubTotalCaption);
            this._billInfoPanel.Controls.Add(this._lbLine2);
            this._billInfoPanel.Controls.Add(this._lbLine1);
            this._billInfoPanel.Location = new System.Drawing.Point(3, 316);
            this._billInfoPanel.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this._billInfoPanel.Name = "_billInfoPanel";
            this._billInfoPanel.Size = new System.Drawing.Size(498, 131);
            this._billInfoPanel.TabIndex = 0;
            // 
            // _txtBalanceDueCaption
            // 
            appearance12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtBalanceDueCaption.Appearance = appearance12;
            this._txtBalanceDueCaption.AutoSize = true;
            this._txtBalanceDueCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtBalanceDueCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtBalanceDueCaption.Location = new System.Drawing.Point(357, 108);
            this._txtBalanceDueCaption.Margin = new System.Windows.Forms.Padding(0);
            this._txtBalanceDueCaption.Name = "_txtBalanceDueCaption";
            this._txtBalanceDueCaption.Size = new System.Drawing.Size(134, 21);
            this._txtBalanceDueCaption.SupportThemes = false;
            this._txtBalanceDueCaption.TabIndex = 16;
            this._txtBalanceDueCaption.Text = "Balance due:";
            // 
            // _txtAmountPaidCaption
            // 
            appearance13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtAmountPaidCaption.Appearance = appearance13;
            this._txtAmountPaidCaption.AutoSize = true;
            this._txtAmountPaidCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtAmountPaidCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtAmountPaidCaption.Location = new System.Drawing.Point(357, 82);
            this._txtAmountPaidCaption.Margin = new System.Windows.Forms.Padding(0);
            this._txtAmountPaidCaption.Name = "_txtAmountPaidCaption";
            this._txtAmountPaidCaption.Size = new System.Drawing.Size(134, 21);
            this._txtAmountPaidCaption.SupportThemes = false;
            this._txtAmountPaidCaption.TabIndex = 15;
            this._txtAmountPaidCaption.Text = "Amount paid:";
            // 
            // _txtTotalCaption
            // 
            appearance14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtTotalCaption.Appearance = appearance14;
            this._txtTotalCaption.AutoSize = true;
            this._txtTotalCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtTotalCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtTotalCaption.Location = new System.Drawing.Point(357, 61);
            this._txtTotalCaption.Margin = new System.Windows.Forms.Padding(0);
            this._txtTotalCaption.Name = "_txtTotalCaption";
            this._txtTotalCaption.Size = new System.Drawing.Size(134, 21);
            this._txtTotalCaption.SupportThemes = false;
            this._txtTotalCaption.TabIndex = 14;
            this._txtTotalCaption.Text = "Total:";
            // 
            // _txtDiscountCaption
            // 
            appearance15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtDiscountCaption.Appearance = appearance15;
            this._txtDiscountCaption.AutoSize = true;
            this._txtDiscountCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtDiscountCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtDiscountCaption.Location = new System.Drawing.Point(357, 29);
            this._txtDiscountCaption.Margin = new System.Windows.Forms.Padding(0);
            this._txtDiscountCaption.Name = "_txtDiscountCaption";
            this._txtDiscountCaption.Size = new System.Drawing.Size(134, 21);
            this._txtDiscountCaption.SupportThemes = false;
            this._txtDiscountCaption.TabIndex = 13;
            this._txtDiscountCaption.Text = "Discount:";
            // 
            // _txtSubTotalCaption
            // 
            appearance16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtSubTotalCaption.Appearance = appearance16;
            this._txtSubTotalCaption.AutoSize = true;
            this._txtSubTotalCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtSubTotalCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtSubTotalCaption.Location = new System.Drawing.Point(357, 3);
            this._txtSubTotalCaption.Margin = new System.Windows.Forms.Padding(0);
            this._txtSubTotalCaption.Name = "_txtSubTotalCaption";
            this._txtSubTotalCaption.Size = new System.Drawing.Size(134, 21);
            this._txtSubTotalCaption.SupportThemes = false;
            this._txtSubTotalCaption.TabIndex = 12;
            this._txtSubTotalCaption.Text = "Sub total:";
            // 
            // _lbLine2
            // 
            this._lbLine2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lbLine2.Location = new System.Drawing.Point(348, 105);
            this._lbLine2.Name = "_lbLine2";
            this._lbLine2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lbLine2.Size = new System.Drawing.Size(147, 1);
            this._lbLine2.TabIndex = 0;
            // 
            // _lbLine1
            // 
            this._lbLine1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lbLine1.Location = new System.Drawing.Point(348, 53);
            this._lbLine1.Name = "_lbLine1";
            this._lbLine1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lbLine1.Size = new System.Drawing.Size(147, 1);
            this._lbLine1.TabIndex = 0;
            // 
            // _lbTextUnderItems
            // 
            this._lbTextUnderItems.AutoEllipsis = true;
            this._lbTextUnderItems.Location = new System.Drawing.Point(3, 451);
            this._lbTextUnderItems.Margin = new System.Windows.Forms.Padding(3, 1, 3, 0);
            this._lbTextUnderItems.Name = "_lbTextUnderItems";
            this._lbTextUnderItems.Size = new System.Drawing.Size(499, 27);
            this._lbTextUnderItems.TabIndex = 0;
            this._lbTextUnderItems.Text = "Thank you for your business !";
            this._lbTextUnderItems.UseCompatibleTextRendering = true;
            // 
            // _currentPagePanel
            // 
            this._currentPagePanel.BackColor = System.Drawing.Color.White;
            this._currentPagePanel.Controls.Add(this._txtOfCaption);
            this._currentPagePanel.Controls.Add(this._txtPageCaption);
            this._currentPagePanel.Controls.Add(this._lb3);
            this._currentPagePanel.Controls.Add(this._lb1);
            this._currentPagePanel.Location = new System.Drawing.Point(5, 511);
            this._currentPagePanel.Name = "_currentPagePanel";
            this._currentPagePanel.Size = new System.Drawing.Size(507, 26);
            this._currentPagePanel.TabIndex = 0;
            // 
            // _txtOfCaption
            // 
            appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtOfCaption.Appearance = appearance17;
            this._txtOfCaption.AutoSize = true;
            this._txtOfCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtOfCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtOfCaption.Location = new System.Drawing.Point(233, 3);
            this._txtOfCaption.Margin = new System.Windows.Forms.Padding(0);
            this._txtOfCaption.Name = "_txtOfCaption";
            this._txtOfCaption.Size = new System.Drawing.Size(66, 21);
            this._txtOfCaption.TabIndex = 18;
            this._txtOfCaption.Text = "of";
            // 
            // _txtPageCaption
            // 
            appearance18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._txtPageCaption.Appearance = appearance18;
            this._txtPageCaption.AutoSize = true;
            this._txtPageCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtPageCaption.ImeMode = System.Windows.Forms.ImeMode.On;
            this._txtPageCaption.Location = new System.Drawing.Point(147, 3);
            this._txtPageCaption.Margin = new System.Windows.Forms.Padding(0);
            this._txtPageCaption.Name = "_txtPageCaption";
            this._txtPageCaption.Size = new System.Drawing.Size(67, 21);
            this._txtPageCaption.TabIndex = 17;
            this._txtPageCaption.Text = "Page";
            // 
            // _lb3
            // 
            this._lb3.AutoSize = true;
            this._lb3.Location = new System.Drawing.Point(302, 6);
            this._lb3.Name = "_lb3";
            this._lb3.Size = new System.Drawing.Size(13, 13);
            this._lb3.TabIndex = 10;
            this._lb3.Text = "3";
            // 
            // _lb1
            // 
            this._lb1.AutoSize = true;
            this._lb1.Location = new System.Drawing.Point(217, 6);
            this._lb1.Name = "_lb1";
            this._lb1.Size = new System.Drawing.Size(13, 13);
            this._lb1.TabIndex = 8;
            this._lb1.Text = "1";
            // 
            // _txtItemCaption
            // 
            this._txtItemCaption.Location = new System.Drawing.Point(233, 45);
            this._txtItemCaption.MaxLength = 18;
            this._txtItemCaption.Name = "_txtItemCaption";
            this._txtItemCaption.Size = new System.Drawing.Size(166, 20);
            this._txtItemCaption.TabIndex = 6;
            this._txtItemCaption.TextChanged += new System.EventHandler(this._txtItemCaption_TextChanged);
            // 
            // _ugb1
            // 
            this._ugb1.BorderStyle = ((Infragistics.Win.Misc.GroupBoxBorderStyle)(12));
            this._ugb1.Controls.Add(this.label3);
            this._ugb1.Controls.Add(this._btnResetStaticText);
            this._ugb1.Controls.Add(this._flPanel);
            this._ugb1.Controls.Add(this._currentPagePanel);
            this._ugb1.Location = new System.Drawing.Point(416, 60);
            this._ugb1.Name = "_ugb1";
            this._ugb1.Size = new System.Drawing.Size(520, 575);
            this._ugb1.SupportThemes = false;
            this._ugb1.TabIndex = 0;
            this._ugb1.Tag = "";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(86, 546);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(178, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Use this to restore the default labels.";
            // 
            // _btnResetStaticText
            // 
            this._btnResetStaticText.Location = new System.Drawing.Point(5, 541);
            this._btnResetStaticText.Name = "_btnResetStaticText";
            this._btnResetStaticText.Size = new System.Drawing.Size(75, 23);
            this._btnResetStaticText.TabIndex = 19;
            this._btnResetStaticText.Text = "Reset";
            this._btnResetStaticText.UseVisualStyleBackColor = true;
            this._btnResetStaticText.Click += new System.EventHandler(this._btnResetStaticText_Click);
            // 
            // _btnPreview
            // 
            this._btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnPreview.Location = new System.Drawing.Point(697, 5);
            this._btnPreview.Name = "_btnPreview";
            this._btnPreview.Size = new System.Drawing.Size(75, 23);
            this._btnPreview.TabIndex = 20;
            this._btnPreview.Text = "Preview";
            this._btnPreview.UseVisualStyleBackColor = true;
            this._btnPreview.Click += new System.EventHandler(this._btnPreview_Click);
            // 
            // _gbLayout
            // 
            this._gbLayout.BorderStyle = ((Infragistics.Win.Misc.GroupBoxBorderStyle)(12));
            this._gbLayout.Controls.Add(this._customizeTextAbove);
            this._gbLayout.Controls.Add(this._customizeTextUnder);
            this._gbLayout.Location = new System.Drawing.Point(6, 202);
            this._gbLayout.Name = "_gbLayout";
            this._gbLayout.Size = new System.Drawing.Size(404, 201);
            this._gbLayout.SupportThemes = false;
            this._gbLayout.TabIndex = 0;
            this._gbLayout.Text = "Notes";
            // 
            // _customizeTextAbove
            // 
            this._customizeTextAbove.AllowAlign = true;
            this._customizeTextAbove.AllowAlignCenter = true;
            this._customizeTextAbove.AllowAlignLeft = true;
            this._customizeTextAbove.AllowAlignRight = true;
            this._customizeTextAbove.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._customizeTextAbove.CheckBoxChecked = true;
            this._customizeTextAbove.CheckBoxText = "Notes (top)";
            this._customizeTextAbove.CheckedSize = new System.Drawing.Size(344, 70);
            this._customizeTextAbove.Location = new System.Drawing.Point(8, 23);
            this._customizeTextAbove.Name = "_customizeTextAbove";
            this._customizeTextAbove.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._customizeTextAbove.Size = new System.Drawing.Size(389, 75);
            this._customizeTextAbove.TabIndex = 1;
            this._customizeTextAbove.UncheckedSize = new System.Drawing.Size(344, 20);
            // 
            // _customizeTextUnder
            // 
            this._customizeTextUnder.AllowAlign = true;
            this._customizeTextUnder.AllowAlignCenter = true;
            this._customizeTextUnder.AllowAlignLeft = true;
            this._customizeTextUnder.AllowAlignRight = true;
            this._customizeTextUnder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._customizeTextUnder.CheckBoxChecked = true;
            this._customizeTextUnder.CheckBoxText = "Notes (bottom)";
            this._customizeTextUnder.CheckedSize = new System.Drawing.Size(344, 70);
            this._customizeTextUnder.Location = new System.Drawing.Point(8, 104);
            this._customizeTextUnder.Name = "_customizeTextUnder";
            this._customizeTextUnder.Size = new System.Drawing.Size(389, 75);
            this._customizeTextUnder.TabIndex = 2;
            this._customizeTextUnder.UncheckedSize = new System.Drawing.Size(344, 20);
            // 
            // _lbNoteLayout
            // 
            this._lbNoteLayout.AutoEllipsis = true;
            this._lbNoteLayout.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbNoteLayout.Location = new System.Drawing.Point(5, 28);
            this._lbNoteLayout.Name = "_lbNoteLayout";
            this._lbNoteLayout.Size = new System.Drawing.Size(394, 30);
            this._lbNoteLayout.TabIndex = 0;
            this._lbNoteLayout.Text = "The preview pane on the right shows the way various elements will be placed on it as you make changes to the layout. ";
            // 
            // _gbCustomItems
            // 
            this._gbCustomItems.BorderStyle = ((Infragistics.Win.Misc.GroupBoxBorderStyle)(12));
            this._gbCustomItems.Controls.Add(this.label2);
            this._gbCustomItems.Controls.Add(this._lbResetNote1);
            this._gbCustomItems.Controls.Add(this._lbNoteItem);
            this._gbCustomItems.Controls.Add(this._uceItems);
            this._gbCustomItems.Controls.Add(this._btnResentDynamic);
            this._gbCustomItems.Controls.Add(this._lbNoteTo);
            this._gbCustomItems.Controls.Add(this._txtItemCaption);
            this._gbCustomItems.Location = new System.Drawing.Point(7, 501);
            this._gbCustomItems.Name = "_gbCustomItems";
            this._gbCustomItems.Size = new System.Drawing.Size(404, 134);
            this._gbCustomItems.SupportThemes = false;
            this._gbCustomItems.TabIndex = 0;
            this._gbCustomItems.Text = "Custom items";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(232, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "You can rename Items into ones of your choice.";
            // 
            // _lbResetNote1
            // 
            this._lbResetNote1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lbResetNote1.AutoSize = true;
            this._lbResetNote1.Location = new System.Drawing.Point(85, 105);
            this._lbResetNote1.Name = "_lbResetNote1";
            this._lbResetNote1.Size = new System.Drawing.Size(221, 13);
            this._lbResetNote1.TabIndex = 0;
            this._lbResetNote1.Text = "Use this to restore the default names of items.";
            // 
            // _btnResentDynamic
            // 
            this._btnResentDynamic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnResentDynamic.Location = new System.Drawing.Point(8, 100);
            this._btnResentDynamic.Name = "_btnResentDynamic";
            this._btnResentDynamic.Size = new System.Drawing.Size(75, 23);
            this._btnResentDynamic.TabIndex = 7;
            this._btnResentDynamic.Text = "Reset";
            this._btnResentDynamic.UseVisualStyleBackColor = true;
            this._btnResentDynamic.Click += new System.EventHandler(this._btnResentDynamic_Click);
            // 
            // _gbInvoiceOutputOptions
            // 
            this._gbInvoiceOutputOptions.BorderStyle = ((Infragistics.Win.Misc.GroupBoxBorderStyle)(12));
            this._gbInvoiceOutputOptions.Controls.Add(this._cbMarkItemWithT);
            this._gbInvoiceOutputOptions.Controls.Add(this._cbEnableItemColumn);
            this._gbInvoiceOutputOptions.Location = new System.Drawing.Point(6, 422);
            this._gbInvoiceOutputOptions.Name = "_gbInvoiceOutputOptions";
            this._gbInvoiceOutputOptions.Size = new System.Drawing.Size(404, 67);
            this._gbInvoiceOutputOptions.SupportThemes = false;
            this._gbInvoiceOutputOptions.TabIndex = 0;
            this._gbInvoiceOutputOptions.Text = "Other options";
            // 
            // _lbCustOptions
            // 
            this._lbCustOptions.AutoSize = true;
            this._lbCustOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbCustOptions.Location = new System.Drawing.Point(3, 15);
            this._lbCustOptions.Name = "_lbCustOptions";
            this._lbCustOptions.Size = new System.Drawing.Size(132, 13);
            this._lbCustOptions.TabIndex = 0;
            this._lbCustOptions.Text = "Customization Options";
            // 
            // _layoutPreview
            // 
            this._layoutPreview.AutoSize = true;
            this._layoutPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._layoutPreview.Location = new System.Drawing.Point(413, 15);
            this._layoutPreview.Name = "_layoutPreview";
            this._layoutPreview.Size = new System.Drawing.Size(94, 13);
            this._layoutPreview.TabIndex = 24;
            this._layoutPreview.Text = "Layout Preview";
            // 
            // _lbPreviewNote
            // 
            this._lbPreviewNote.AutoSize = true;
            this._lbPreviewNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbPreviewNote.Location = new System.Drawing.Point(416, 28);
            this._lbPreviewNote.Name = "_lbPreviewNote";
            this._lbPreviewNote.Size = new System.Drawing.Size(333, 12);
            this._lbPreviewNote.TabIndex = 25;
            this._lbPreviewNote.Text = "You can change labels or translate them into another language - simply type over.";
            // 
            // _gbCompanyInfo
            // 
            this._gbCompanyInfo.BorderStyle = ((Infragistics.Win.Misc.GroupBoxBorderStyle)(12));
            this._gbCompanyInfo.Controls.Add(this._customizeCompanyInfo);
            this._gbCompanyInfo.Location = new System.Drawing.Point(6, 54);
            this._gbCompanyInfo.Name = "_gbCompanyInfo";
            this._gbCompanyInfo.Size = new System.Drawing.Size(404, 142);
            this._gbCompanyInfo.SupportThemes = false;
            this._gbCompanyInfo.TabIndex = 0;
            this._gbCompanyInfo.Text = "Company info";
            // 
            // _customizeCompanyInfo
            // 
            this._customizeCompanyInfo.AllowAlign = true;
            this._customizeCompanyInfo.AllowAlignCenter = true;
            this._customizeCompanyInfo.AllowAlignLeft = true;
            this._customizeCompanyInfo.AllowAlignRight = true;
            this._customizeCompanyInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._customizeCompanyInfo.CheckBoxChecked = false;
            this._customizeCompanyInfo.CheckBoxText = "Bill from info";
            this._customizeCompanyInfo.CheckedSize = new System.Drawing.Size(344, 70);
            textStyle1.FontMaxSize = 14;
            textStyle1.FontMinSize = 8;
            invoiceCompanyInfo1.CompanyDetailsTextStyle = textStyle1;
            textStyle2.FontMaxSize = 14;
            textStyle2.FontMinSize = 8;
            invoiceCompanyInfo1.CompanyNameTextStyle = textStyle2;
            invoiceCompanyInfo1.LogoAlign = System.Windows.Forms.HorizontalAlignment.Right;
            invoiceCompanyInfo1.PrintCompanyInfo = false;
            invoiceCompanyInfo1.PrintLogo = false;
            invoiceCompanyInfo1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this._customizeCompanyInfo.InvoiceCompanyInfo = invoiceCompanyInfo1;
            this._customizeCompanyInfo.Location = new System.Drawing.Point(14, 21);
            this._customizeCompanyInfo.Name = "_customizeCompanyInfo";
            this._customizeCompanyInfo.Size = new System.Drawing.Size(385, 116);
            this._customizeCompanyInfo.TabIndex = 0;
            this._customizeCompanyInfo.UncheckedSize = new System.Drawing.Size(344, 20);
            // 
            // _buttonPanel
            // 
            this._buttonPanel.Controls.Add(this._btnCancel);
            this._buttonPanel.Controls.Add(this._btnPreview);
            this._buttonPanel.Controls.Add(this._btnOK);
            this._buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._buttonPanel.Location = new System.Drawing.Point(0, 642);
            this._buttonPanel.Name = "_buttonPanel";
            this._buttonPanel.Size = new System.Drawing.Size(948, 35);
            this._buttonPanel.TabIndex = 26;
            // 
            // _contentPanel
            // 
            this._contentPanel.AutoScroll = true;
            this._contentPanel.Controls.Add(this._lbCustOptions);
            this._contentPanel.Controls.Add(this._ugb1);
            this._contentPanel.Controls.Add(this._gbCompanyInfo);
            this._contentPanel.Controls.Add(this._layoutPreview);
            this._contentPanel.Controls.Add(this._gbCustomItems);
            this._contentPanel.Controls.Add(this._gbInvoiceOutputOptions);
            this._contentPanel.Controls.Add(this._lbNoteLayout);
            this._contentPanel.Controls.Add(this._lbPreviewNote);
            this._contentPanel.Controls.Add(this._gbLayout);
            this._contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._contentPanel.Location = new System.Drawing.Point(0, 0);
            this._contentPanel.Name = "_contentPanel";
            this._contentPanel.Size = new System.Drawing.Size(948, 642);
            this._contentPanel.TabIndex = 27;
            // 
            // CustomizeForm
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(948, 677);
            this.Controls.Add(this._contentPanel);
            this.Controls.Add(this._buttonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomizeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "";
            this.Text = "Invoice customization";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.CustomizeForm_Closing);
            ((System.ComponentModel.ISupportInitialize)(this._uceItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbLogo)).EndInit();
            this._flPanel.ResumeLayout(false);
            this._flPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtInvoiceCaption)).EndInit();
            this._panel1.ResumeLayout(false);
            this._panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtTermsCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtAmountDueCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtDateCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtInvoieNumberCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtBillToCaption)).EndInit();
            this._panelColumnHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._txtItemColumnCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtDescriptionColumnCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtUnitCostColumnCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtQtyColumnCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPriceColumnCaption)).EndInit();
            this._billInfoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._txtBalanceDueCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtAmountPaidCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTotalCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtDiscountCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSubTotalCaption)).EndInit();
            this._currentPagePanel.ResumeLayout(false);
            this._currentPagePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtOfCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPageCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ugb1)).EndInit();
            this._ugb1.ResumeLayout(false);
            this._ugb1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gbLayout)).EndInit();
            this._gbLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._gbCustomItems)).EndInit();
            this._gbCustomItems.ResumeLayout(false);
            this._gbCustomItems.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gbInvoiceOutputOptions)).EndInit();
            this._gbInvoiceOutputOptions.ResumeLayout(false);
            this._gbInvoiceOutputOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gbCompanyInfo)).EndInit();
            this._gbCompanyInfo.ResumeLayout(false);
            this._buttonPanel.ResumeLayout(false);
            this._contentPanel.ResumeLayout(false);
            this._contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private ALBEZO.Modules.Invoices.Controls.CustomizeText _customizeTextAbove;
        private ALBEZO.Modules.Invoices.Controls.CustomizeText _customizeTextUnder;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.CheckBox _cbMarkItemWithT;
        private System.Windows.Forms.CheckBox _cbEnableItemColumn;
        private System.Windows.Forms.Label _lbNoteItem;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _uceItems;
        private System.Windows.Forms.Label _lbNoteTo;
        private System.Windows.Forms.PictureBox _pbLogo;
        private System.Windows.Forms.FlowLayoutPanel _flPanel;
        private System.Windows.Forms.Label _lbNoteBillFrom;
        private System.Windows.Forms.Panel _panel1;
        private System.Windows.Forms.TextBox _txtFake1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label _lbTextAboveItems;
        private System.Windows.Forms.Panel _billInfoPanel;
        private System.Windows.Forms.Label _lbLine1;
        private System.Windows.Forms.Label _lbLine2;
        private System.Windows.Forms.Label _lbTextUnderItems;
        private System.Windows.Forms.Panel _currentPagePanel;
        private System.Windows.Forms.Label _lb3;
        private System.Windows.Forms.Label _lb1;
        private System.Windows.Forms.TextBox _txtItemCaption;
        private Infragistics.Win.Misc.UltraGroupBox _ugb1;
        private System.Windows.Forms.Panel _logoPanel;
        private System.Windows.Forms.Label _lbBillFrom;
        private System.Windows.Forms.Panel _emptyPanel1;
        private System.Windows.Forms.Panel _fakePanel2;
        private System.Windows.Forms.Button _btnResetStaticText;
        private System.Windows.Forms.Button _btnResentDynamic;
        private System.Windows.Forms.FlowLayoutPanel _panelColumnHeader;
        private Infragistics.Win.Misc.UltraGroupBox _gbLayout;
        private Infragistics.Win.Misc.UltraGroupBox _gbCustomItems;
        private Infragistics.Win.Misc.UltraGroupBox _gbInvoiceOutputOptions;
        private System.Windows.Forms.Label _lbResetNote1;
        private System.Windows.Forms.Label _lbCustOptions;
        private System.Windows.Forms.Label _layoutPreview;
        private System.Windows.Forms.Label _lbPreviewNote;
        private System.Windows.Forms.Label _lbNoteLayout;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox3;
        private ALBEZO.Modules.Invoices.Controls.CustomizeCompanyInfo _customizeCompanyInfo;
        private Infragistics.Win.Misc.UltraGroupBox _gbCompanyInfo;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtInvoiceCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtBillToCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtDateCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtInvoieNumberCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtAmountDueCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtTermsCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtItemColumnCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtDescriptionColumnCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtUnitCostColumnCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtQtyColumnCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtPriceColumnCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtSubTotalCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtTotalCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtDiscountCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtBalanceDueCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtAmountPaidCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtOfCaption;
        private ALBEZO.Modules.Invoices.Controls.TextStyleEditor _txtPageCaption;
        private System.Windows.Forms.Button _btnPreview;
        private System.Windows.Forms.Label _lbBillFromName;
        private System.Windows.Forms.Panel _buttonPanel;
        private System.Windows.Forms.Panel _contentPanel;
    }
}
