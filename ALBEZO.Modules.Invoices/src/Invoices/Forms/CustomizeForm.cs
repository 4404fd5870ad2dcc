/*
 * Lets the user edit an InvoiceCustomization and shows the result live in a mock invoice on the
 * right of the dialog. The constructor copies the customization's values into the editors and
 * paints the mock once; after that, StateChanged events from the three customize panes repaint it
 * through SetLogo and SetDynamicContentAppearance. Item captions are edited in a private
 * dictionary through the combo/text box pair. Apply writes every editor value back into the
 * instance passed to the constructor, and both Apply and Preview call it. Window position and size
 * are saved to settings whenever the form closes.
 */
using System;
using System.Windows.Forms;
using ALBEZO.Modules.Invoices.Controls;
using ALBEZO.Localization;
using ALBEZO.Common;
using System.Collections.Generic;
using System.Drawing;
using ALBEZO.Modules.Invoices.InvoiceDependent;
using ALBEZO.Modules.Invoices.TelerikPresentation;

namespace ALBEZO.Modules.Invoices.Forms
{
    public partial class CustomizeForm : Form
    {
        /// <summary>
        /// Instance read once at construction and written into by Apply; Preview also calls Apply,
        /// so a preview changes this instance even if the dialog is then cancelled.
        /// </summary>
        private InvoiceCustomization _customization;
        /// <summary>
        /// Working copy of the three item captions, keyed by entity type; edits stay here until
        /// Apply copies them into _customization, and the item reset replaces the whole dictionary.
        /// </summary>
        private Dictionary<EntityType, string> _entityCaptions;
        /// <summary>
        /// Designer size of the logo box (499x75), captured before any SetLogo call can resize
        /// _pbLogo; wider images are shrunk back to this size.
        /// </summary>
        private Size _maxSizeForLogo;

        public CustomizeForm(InvoiceCustomization customization)
        {
            // Must run first: every line below touches controls created here.
            InitializeComponent();

            GlobalizatorRegisrty.Globalizator.Translate(this);
            AutoSize = false;

            // Read before the StateChanged calls below, because SetLogo may change _pbLogo.Size.
            _maxSizeForLogo = _pbLogo.Size;
            _customization = customization;

            // The panes get their values before the handlers run, so the first paint of the mock
            // reflects the saved customization.
            _customizeCompanyInfo.InvoiceCompanyInfo = _customization.InvoiceDynamicCaption.TextCompanyInfo;
            _customizeTextAbove.Text = _customization.InvoiceDynamicCaption.TextAboveItems;
            _customizeTextUnder.Text = _customization.InvoiceDynamicCaption.TextUnderItems;

            // Handlers are called directly with a null sender to paint the mock once; they ignore
            // sender. Subscribing only afterwards keeps the setup assignments above from reaching
            // them.
            _customizeCompanyInfo_StateChanged(null, EventArgs.Empty);
            _customizeTextAbove_StateChanged(null, EventArgs.Empty);
            _customizeTextUnder_StateChanged(null, EventArgs.Empty);

            _customizeCompanyInfo.StateChanged += new CustomizePane.StateChangedEventHandler(_customizeCompanyInfo_StateChanged);
            _customizeTextAbove.StateChanged += new CustomizePane.StateChangedEventHandler(_customizeTextAbove_StateChanged);
            _customizeTextUnder.StateChanged += new CustomizePane.StateChangedEventHandler(_customizeTextUnder_StateChanged);

            // Init items combo box.
            _uceItems.Items.Add(EntityType.TimeLog, "Time log");
            _uceItems.Items.Add(EntityType.Expense, "Expenses");
            _uceItems.Items.Add(EntityType.Inventory, "Inventory");

            // Built before the first selection, because the selection and text-changed handlers
            // both index into this dictionary.
            _entityCaptions = GetEntityCaptionsList(_customization);

            // Selecting Time log loads its caption into _txtItemCaption; the TextChanged handler
            // then writes the same value back under the same key.
            _uceItems.SelectedIndex = 0;

            // CheckedChanged, which toggles the item column caption, fires only if this value
            // differs from the designer's unchecked default.
            _cbEnableItemColumn.Checked = _customization.ItemColumnVisible;
            _cbMarkItemWithT.Checked = _customization.MarkItemWithT;

            BindStaticCaptions(_customization.InvoiceStaticCaption);
            BindColumnCaptions(_customization.ItemsColumnCaption);
            BindBillingInfoCaptions(_customization.BillingInfoCaption);

            // Placement is restored only if a previous close stored it in
            // CustomizationWndSettings.
            if (Properties.Settings.Default.CustomizationWndSettings.WndLocation != null)
            {
                this.Location = (Point)Properties.Settings.Default.CustomizationWndSettings.WndLocation;
            }
            if (Properties.Settings.Default.CustomizationWndSettings.WndSize != null)
            {
                this.Size = (Size)Properties.Settings.Default.CustomizationWndSettings.WndSize;
            }

            _txtInvoiceCaption.AddRightEditButton();
        }

        /// <summary>
        /// Used for the current customization in the constructor and for a default-constructed one
        /// in the item reset, so both paths produce the same three keys.
        /// </summary>
        private Dictionary<EntityType, string> GetEntityCaptionsList(InvoiceCustomization customization)
        {
            return new Dictionary<EntityType, string>()
            {
              { EntityType.TimeLog, customization.TimeLogCaption  },
              { EntityType.Expense, customization.ExpensesCaption },
              { EntityType.Inventory,  customization.InventoryCaption }
            };
        }

        /// <summary>
        /// Each caption is bound as a text/style pair; Apply copies the same pairs back. The reset
        /// button also calls this with default-constructed captions.
        /// </summary>
        private void BindBillingInfoCaptions(BillingInfoCaptiton billingInfoCaption)
        {
            _txtSubTotalCaption.Text = billingInfoCaption.SubTotalCaption;
            _txtSubTotalCaption.TextStyle = billingInfoCaption.SubTotalCaptionTextStyle;

            _txtDiscountCaption.Text = billingInfoCaption.DiscountCaption;
            _txtDiscountCaption.TextStyle = billingInfoCaption.DiscountCaptionTextStyle;

            _txtTotalCaption.Text = billingInfoCaption.TotalCaption;
            _txtTotalCaption.TextStyle = billingInfoCaption.TotalCaptionTextStyle;

            _txtAmountPaidCaption.Text = billingInfoCaption.AmountPaidCapiton;
            _txtAmountPaidCaption.TextStyle = billingInfoCaption.AmountPaidCapitonTextStyle;

            _txtBalanceDueCaption.Text = billingInfoCaption.BalanceDueCaption;
            _txtBalanceDueCaption.TextStyle = billingInfoCaption.BalanceDueCaptionTextStyle;
        }

        /// <summary>
        /// Same text/style pairing as the billing captions; the price caption is read from the
        /// property named Price.
        /// </summary>
        private void BindColumnCaptions(ItemsColumnCaption itemsColumnCaption)
        {
            _txtItemColumnCaption.Text = itemsColumnCaption.ItemCaption;
            _txtItemColumnCaption.TextStyle = itemsColumnCaption.ItemCaptionTextStyle;

            _txtDescriptionColumnCaption.Text = itemsColumnCaption.DescriptionCaption;
            _txtDescriptionColumnCaption.TextStyle = itemsColumnCaption.DescriptionCaptionTextStyle;

            _txtQtyColumnCaption.Text = itemsColumnCaption.QtyCaption;
            _txtQtyColumnCaption.TextStyle = itemsColumnCaption.QtyCaptionTextStyle;

            _txtUnitCostColumnCaption.Text = itemsColumnCaption.UnitCostCaption;
            _txtUnitCostColumnCaption.TextStyle = itemsColumnCaption.UnitCostCaptionTextStyle;

            _txtPriceColumnCaption.Text = itemsColumnCaption.Price;
            _txtPriceColumnCaption.TextStyle = itemsColumnCaption.PriceCaptionTextStyle;
        }

        /// <summary>
        /// Also used by the static-text reset with a new InvoiceStaticCaption, which supplies the
        /// default labels.
        /// </summary>
        private void BindStaticCaptions(InvoiceStaticCaption staticCaptions)
        {
            _txtInvoiceCaption.Text = staticCaptions.InvoiceCaption;
            _txtInvoiceCaption.TextStyle = staticCaptions.InvoiceCaptionTextStyle;

            _txtBillToCaption.Text = staticCaptions.BillToCaption;
            _txtBillToCaption.TextStyle = staticCaptions.BillToCaptionTextStyle;

            _txtInvoieNumberCaption.Text = staticCaptions.InvoiceNumberCaption;
            _txtInvoieNumberCaption.TextStyle = staticCaptions.InvoiceNumberCaptionTextStyle;

            _txtDateCaption.Text = staticCaptions.DateCaption;
            _txtDateCaption.TextStyle = staticCaptions.DateCaptionTextStyle;

            _txtAmountDueCaption.Text = staticCaptions.AmountDueCaption;
            _txtAmountDueCaption.TextStyle = staticCaptions.AmountDueCaptionTextStyle;

            _txtTermsCaption.Text = staticCaptions.TermsCaption;
            _txtTermsCaption.TextStyle = staticCaptions.TermsCaptionTextStyle;

            _txtPageCaption.Text = staticCaptions.PageCaption;
            _txtPageCaption.TextStyle = staticCaptions.PageCaptionTextStyle;

            _txtOfCaption.Text = staticCaptions.OfPageCaption;
            _txtOfCaption.TextStyle = staticCaptions.OfPageCaptionTextStyle;
        }

        /// <summary>
        /// Closing the dialog comes from the button's DialogResult of OK, not from this handler.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            Apply();
        }

        /// <summary>
        /// Copies every editor back into _customization. Company info is not copied here; the pane
        /// was given InvoiceDynamicCaption.TextCompanyInfo in the constructor.
        /// </summary>
        private void Apply()
        {
            _customization.InvoiceDynamicCaption.TextAboveItems = _customizeTextAbove.Text;
            _customization.InvoiceDynamicCaption.TextUnderItems = _customizeTextUnder.Text;

            _customization.MarkItemWithT = _cbMarkItemWithT.Checked;
            _customization.ItemColumnVisible = _cbEnableItemColumn.Checked;

            // Read from the dictionary, not from _txtItemCaption, because each caption's edits
            // were already stored there by TextChanged.
            _customization.TimeLogCaption = _entityCaptions[EntityType.TimeLog];
            _customization.ExpensesCaption = _entityCaptions[EntityType.Expense];
            _customization.InventoryCaption = _entityCaptions[EntityType.Inventory];

            _customization.InvoiceStaticCaption.InvoiceCaption = _txtInvoiceCaption.Text;
            _customization.InvoiceStaticCaption.InvoiceCaptionTextStyle = _txtInvoiceCaption.TextStyle;

            _customization.InvoiceStaticCaption.BillToCaption = _txtBillToCaption.Text;
            _customization.InvoiceStaticCaption.BillToCaptionTextStyle = _txtBillToCaption.TextStyle;

            _customization.InvoiceStaticCaption.InvoiceNumberCaption = _txtInvoieNumberCaption.Text;
            _customization.InvoiceStaticCaption.InvoiceNumberCaptionTextStyle = _txtInvoieNumberCaption.TextStyle;

            _customization.InvoiceStaticCaption.DateCaption = _txtDateCaption.Text;
            _customization.InvoiceStaticCaption.DateCaptionTextStyle = _txtDateCaption.TextStyle;

            _customization.InvoiceStaticCaption.AmountDueCaption = _txtAmountDueCaption.Text;
            _customization.InvoiceStaticCaption.AmountDueCaptionTextStyle = _txtAmountDueCaption.TextStyle;

            _customization.InvoiceStaticCaption.TermsCaption = _txtTermsCaption.Text;
            _customization.InvoiceStaticCaption.TermsCaptionTextStyle = _txtTermsCaption.TextStyle;

            _customization.InvoiceStaticCaption.PageCaption = _txtPageCaption.Text;
            _customization.InvoiceStaticCaption.PageCaptionTextStyle = _txtPageCaption.TextStyle;

            _customization.InvoiceStaticCaption.OfPageCaption = _txtOfCaption.Text;
            _customization.InvoiceStaticCaption.OfPageCaptionTextStyle = _txtOfCaption.TextStyle;

            _customization.ItemsColumnCaption.ItemCaption = _txtItemColumnCaption.Text;
            _customization.ItemsColumnCaption.ItemCaptionTextStyle = _txtItemColumnCaption.TextStyle;

            _customization.ItemsColumnCaption.DescriptionCaption = _txtDescriptionColumnCaption.Text;
            _customization.ItemsColumnCaption.DescriptionCaptionTextStyle = _txtDescriptionColumnCaption.TextStyle;

            _customization.ItemsColumnCaption.UnitCostCaption = _txtUnitCostColumnCaption.Text;
            _customization.ItemsColumnCaption.UnitCostCaptionTextStyle = _txtUnitCostColumnCaption.TextStyle;

            _customization.ItemsColumnCaption.QtyCaption = _txtQtyColumnCaption.Text;
            _customization.ItemsColumnCaption.QtyCaptionTextStyle = _txtQtyColumnCaption.TextStyle;

            _customization.ItemsColumnCaption.Price = _txtPriceColumnCaption.Text;
            _customization.ItemsColumnCaption.PriceCaptionTextStyle = _txtPriceColumnCaption.TextStyle;

            _customization.BillingInfoCaption.SubTotalCaption = _txtSubTotalCaption.Text;
            _customization.BillingInfoCaption.SubTotalCaptionTextStyle = _txtSubTotalCaption.TextStyle;

            _customization.BillingInfoCaption.DiscountCaption = _txtDiscountCaption.Text;
            _customization.BillingInfoCaption.DiscountCaptionTextStyle = _txtDiscountCaption.TextStyle;

            _customization.BillingInfoCaption.TotalCaption = _txtTotalCaption.Text;
            _customization.BillingInfoCaption.TotalCaptionTextStyle = _txtTotalCaption.TextStyle;

            _customization.BillingInfoCaption.AmountPaidCapiton = _txtAmountPaidCaption.Text;
            _customization.BillingInfoCaption.AmountPaidCapitonTextStyle = _txtAmountPaidCaption.TextStyle;

            _customization.BillingInfoCaption.BalanceDueCaption = _txtBalanceDueCaption.Text;
            _customization.BillingInfoCaption.BalanceDueCaptionTextStyle = _txtBalanceDueCaption.TextStyle;
        }

        private void _uceItems_SelectionChanged(object sender, EventArgs e)
        {
            // Guards against having no selection, so an empty combo leaves the text box unchanged.
            if (_uceItems.SelectedItem != null)
            {
                _txtItemCaption.Text = _entityCaptions[(EntityType)_uceItems.SelectedItem.DataValue];
            }
        }

        private void _txtItemCaption_TextChanged(object sender, EventArgs e)
        {
            if (_uceItems.SelectedItem != null)
            {
                // Runs on every keystroke and stores the text under whichever entity is selected
                // at that moment; the designer's MaxLength of 18 limits its length.
                _entityCaptions[(EntityType)_uceItems.SelectedItem.DataValue] = ((TextBox)sender).Text;
            }
        }

        private void SetLogo(String path, bool print, HorizontalAlignment align)
        {
            // Hidden unless printing is on and a path exists; when print is false nothing else is
            // changed, and the old image stays in the hidden box.
            _pbLogo.Visible = print && (!String.IsNullOrEmpty(path));
            if (print)
            {
                // Fallback if loading fails; an empty or unreadable path with print on reaches the
                // catch and shows this image.
                Image img = _pbLogo.ErrorImage;
                try
                {
                    img = Image.FromFile(path);
                }
                catch { }
                // For example, an 800-pixel-wide image resets the box to 499x75 with Zoom, while a
                // 200-pixel one uses AutoSize and the box takes the image's own size.
                if (img.Width > _maxSizeForLogo.Width)
                {
                    _pbLogo.Size = _maxSizeForLogo;
                    _pbLogo.SizeMode = PictureBoxSizeMode.Zoom;
                }
                else
                    _pbLogo.SizeMode = PictureBoxSizeMode.AutoSize;
                _pbLogo.Image = img;
                // Must come after the image is assigned, since the margin is computed from the
                // box's current width.
                _pbLogo.Margin = GetControlPaddingAtFlowPanel(_pbLogo, _flPanel, align);
            }
        }

        /// <summary>
        /// The name and details labels share the PrintCompanyInfo flag and TextAlign, and differ
        /// only in text and style.
        /// </summary>
        private void _customizeCompanyInfo_StateChanged(object sender, EventArgs e)
        {
            SetLogo(_customizeCompanyInfo.InvoiceCompanyInfo.LogoPath,
                _customizeCompanyInfo.InvoiceCompanyInfo.PrintLogo,
                _customizeCompanyInfo.InvoiceCompanyInfo.LogoAlign);

            SetDynamicContentAppearance(_lbBillFrom,
                _customizeCompanyInfo.InvoiceCompanyInfo.PrintCompanyInfo,
                _customizeCompanyInfo.InvoiceCompanyInfo.CompanyDetailsText,
                _customizeCompanyInfo.InvoiceCompanyInfo.TextAlign,
                _customizeCompanyInfo.InvoiceCompanyInfo.CompanyDetailsTextStyle);

            SetDynamicContentAppearance(_lbBillFromName,
                _customizeCompanyInfo.InvoiceCompanyInfo.PrintCompanyInfo,
                _customizeCompanyInfo.InvoiceCompanyInfo.CompanyInfo.CompanyName,
                _customizeCompanyInfo.InvoiceCompanyInfo.TextAlign,
                _customizeCompanyInfo.InvoiceCompanyInfo.CompanyNameTextStyle);
        }

        private void _customizeTextAbove_StateChanged(object sender, EventArgs e)
        {
            // The pane's Text is a composite value holding the print flag, text, alignment and
            // style.
            SetDynamicContentAppearance(_lbTextAboveItems, _customizeTextAbove.Text.Print, _customizeTextAbove.Text.Text,
                _customizeTextAbove.Text.TextAlign,
                _customizeTextAbove.Text.Style);
        }

        private void _customizeTextUnder_StateChanged(object sender, EventArgs e)
        {
            SetDynamicContentAppearance(_lbTextUnderItems, _customizeTextUnder.Text.Print, _customizeTextUnder.Text.Text,
                 _customizeTextUnder.Text.TextAlign,
                 _customizeTextUnder.Text.Style);
        }

        private void _cbEnableItemColumn_CheckedChanged(object sender, EventArgs e)
        {
            _txtItemColumnCaption.Visible = _cbEnableItemColumn.Checked;
        }

        private void SetDynamicContentAppearance(Label content, bool print, String text, HorizontalAlignment alignment, TextStyle textStyle)
        {
            // A label hides when printing is off or its text is null or empty, but the other
            // properties are still updated, so it shows current values once it is made visible
            // again.
            content.Visible = print && (!String.IsNullOrEmpty(text));
            content.Text = text;
            content.TextAlign = HorizontalAlignmentToContentAlignment(alignment);
            content.Font = textStyle.TextFont.ToFont();
            content.ForeColor = textStyle.TextColor.ToColor();
        }

        /// <summary>
        /// Maps only to the top row of ContentAlignment; any other HorizontalAlignment value throws
        /// NotImplementedException from inside the calling handler.
        /// </summary>
        private ContentAlignment HorizontalAlignmentToContentAlignment(HorizontalAlignment alignment)
        {
            switch (alignment)
            {
                case HorizontalAlignment.Center: return ContentAlignment.TopCenter;
                case HorizontalAlignment.Left: return ContentAlignment.TopLeft;
                case HorizontalAlignment.Right: return ContentAlignment.TopRight;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Places a control horizontally in a top-down flow panel by changing its left margin. For
        /// Left it takes the panel's own Margin rather than the control's.
        /// </summary>
        private Padding GetControlPaddingAtFlowPanel(Control control, FlowLayoutPanel fPanel, HorizontalAlignment alignment)
        {
            Padding newPadding;
            switch (alignment)
            {
                case HorizontalAlignment.Left:
                    newPadding = fPanel.Margin;
                    break;
                case HorizontalAlignment.Right:
                    newPadding = control.Margin;
                    // Pushes the control to the right edge: panel width 507 minus a 200-wide
                    // control gives a left margin of 307.
                    newPadding.Left = fPanel.Size.Width - control.Size.Width;
                    break;
                case HorizontalAlignment.Center:
                    newPadding = control.Margin;
                    // Integer division: 507/2 - 200/2 = 253 - 100 = 153.
                    newPadding.Left = (fPanel.Size.Width / 2) - (control.Size.Width / 2);
                    break;
                default:
                    throw new NotImplementedException();
            }
            return newPadding;
        }

        /// <summary>
        /// Restores the default item captions from a new InvoiceCustomization; _customization
        /// itself changes only on Apply.
        /// </summary>
        private void _btnResentDynamic_Click(object sender, EventArgs e)
        {
            InvoiceCustomization newCustomization = new InvoiceCustomization();
            _entityCaptions = GetEntityCaptionsList(newCustomization);
            // Refreshes the text box for the current selection; its TextChanged then stores the
            // value back into the new dictionary.
            _txtItemCaption.Text = _entityCaptions[(EntityType)_uceItems.SelectedItem.DataValue];
        }

        /// <summary>
        /// Only the editors change here; the defaults reach _customization only if the user
        /// applies.
        /// </summary>
        private void _btnResetStaticText_Click(object sender, EventArgs e)
        {
            InvoiceStaticCaption staticCaptions = new InvoiceStaticCaption();
            ItemsColumnCaption columCaptions = new ItemsColumnCaption();
            BillingInfoCaptiton billingInfoCaptions = new BillingInfoCaptiton();

            this.BindStaticCaptions(staticCaptions);
            this.BindColumnCaptions(columCaptions);
            this.BindBillingInfoCaptions(billingInfoCaptions);
        }

        /// <summary>
        /// Placement is saved on every close, whether the dialog was applied or cancelled.
        /// </summary>
        private void CustomizeForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Properties.Settings.Default.CustomizationWndSettings.WndLocation = this.Location;
            Properties.Settings.Default.CustomizationWndSettings.WndSize = this.Size;
            Properties.Settings.Default.Save();
        }

        private void _btnPreview_Click(object sender, EventArgs e)
        {
            // Applies first so the edits are written before the preview is built.
            this.Apply();

            Invoice inv = new SampleDependentInvoice();
            // The sample invoice takes its customization from
            // Properties.Settings.Default.Customization, not from _customization directly.
            inv.Customization = Properties.Settings.Default.Customization;

            TelerikInvoicePresenter tip = new TelerikInvoicePresenter(inv);
            // Shown modelessly, so the dialog stays usable while the preview is open.
            tip.Show();
        }
    }
}
