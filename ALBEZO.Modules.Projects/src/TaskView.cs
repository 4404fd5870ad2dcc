/*
 * Edits the task that is selected in a parent tree navigation view. Activate builds the task, its
 * statuses and its categories from the selected node's Tag, fills the controls and picks a node
 * icon from the rate type. Edits enable the OK and Cancel buttons through UpdateButtonsState. Save
 * validates the fields, writes them back into the same task object, syncs the favorite cache,
 * persists the task and then reloads the view by calling Activate. The value-change handlers are
 * detached while Activate fills the controls, so loading alone never marks the view as changed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Rensatix.Windows.UI.Framework;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Localization;

using ALBEZO.Common;
using ALBEZO.Common.GUI;
using ALBEZO.Controls;
using ALBEZO.Common.Security;

namespace ALBEZO.Modules
{
	/// <summary>
	/// Summary description for TaskView.
	/// </summary>
	public class TaskView : SimpleView
	{
		#region Controls

		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label label1;
		private UltraComboEditor _cboCategory;
		private UltraComboEditor _cboTaskStatus;
		private System.Windows.Forms.TextBox _txtDescription;
		private System.Windows.Forms.TextBox _txtTaskName;
		private UltraNumericEditor _nudCompleted;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label _lblTaskStatus;
		private System.Windows.Forms.Label _lblCategory;
		private System.Windows.Forms.Label _lblCompleted;
		private System.Windows.Forms.Label _lblDescription;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.Label _lbDetails;
		private System.Windows.Forms.Label _lbTaskDetails;
		private System.Windows.Forms.DateTimePicker _dtpEndDate;
		private System.Windows.Forms.DateTimePicker _dtpStartDate;
		private System.Windows.Forms.Label _lbEstamatedHours;
		private System.Windows.Forms.Label _lbStartDate;
		private System.Windows.Forms.Label _lbEndDate;
		private System.Windows.Forms.GroupBox groupBox1;
		private UltraCurrencyEditor _txtAmount;
		private System.Windows.Forms.Label _lbAmount;
		private System.Windows.Forms.RadioButton _rbFixedCost;
		private System.Windows.Forms.RadioButton _rbTimeBased;
		private System.Windows.Forms.Label _lblRate;
		private UltraCurrencyEditor _txtRate;
		/// <summary>
		/// Kept hidden; estimated hours are edited through _nudEstimatedHours instead.
		/// </summary>
		private System.Windows.Forms.DateTimePicker _dtpEstimatedHours;
		private System.Windows.Forms.CheckBox _cbFavoriteTask;
		/// <summary>
		/// Last task loaded by Activate. It is not cleared when no task is found. The radio
		/// handlers read its Rate and Amount to restore values, and UpdateButtonsState checks its
		/// EPID.
		/// </summary>
		private Task _currentTask;
		private System.Windows.Forms.Label _lblTaskName;
		private System.Windows.Forms.NumericUpDown _nudEstimatedHours;
		private System.Windows.Forms.Label _lbUserRate;
		private System.Windows.Forms.RadioButton _rbUserRate;
		private System.Windows.Forms.CheckBox _cbTaskTaxable;
        /// <summary>
        /// Looks up a localized string, keyed by this view's type and the given name.
        /// </summary>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(TaskView), name);
        }
		#endregion

		#region Constructors, Destructors

		/// <summary>
		/// Only administrators see the rate-type group. For other users the rate fields are still
		/// loaded and saved, but they cannot be changed.
		/// </summary>
		public TaskView()
		{
			InitializeComponent();
			GlobalizatorRegisrty.Globalizator.Translate(this);
			StateBehavior = StateBehavior.Closing | StateBehavior.Hiding;
            this.btnCancel.Text = GetString("btnCancel");
            this.btnOK.Text = GetString("btnOK");
			this.groupBox1.Visible = NavigationHelper.CurrentUser.RoleId == Roles.Admininstrator;			
			// This view subscribes to a singleton event, so Dispose unsubscribes it again.
			TimerController.Instance.FavoriteTaskUpdated += new EventHandler<EventArgs>(Instance_FavoriteTaskUpdated);
		}

		/// <summary>
		/// When the favorite-task state changes elsewhere, a visible view reloads itself through
		/// Activate, so the favorite checkbox and isCurrentFavorite match the cache again.
		/// </summary>
		void Instance_FavoriteTaskUpdated(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				this.Activate();
			}			
		}

        /// <summary>
        /// In the multiline description box, an unmodified Return clicks OK instead of adding a new
        /// line. Return with a modifier, or Return in any other control, goes to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((keyData == Keys.Return) && (_txtDescription.Focused))
            {
                this.btnOK.PerformClick();
                return true;
            }                       
            return base.ProcessCmdKey(ref msg, keyData);
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing ) 
			{
				// Removing a newly created delegate works because delegates compare equal when
				// their target and method match. This detaches the handler that the constructor
				// added.
				TimerController.Instance.FavoriteTaskUpdated -= new EventHandler<EventArgs>(Instance_FavoriteTaskUpdated);
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Owns errorProvider1. Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

	
		/// <summary>
		/// Only Enter and CheckedChanged handlers are attached here, and they stay attached. The
		/// value-change handlers are attached and detached by SetHandlers and RemoveHandlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskView));
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this._lbDetails = new System.Windows.Forms.Label();
			this._lbTaskDetails = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this._cbFavoriteTask = new System.Windows.Forms.CheckBox();
			this._dtpEstimatedHours = new System.Windows.Forms.DateTimePicker();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._cbTaskTaxable = new System.Windows.Forms.CheckBox();
			this._lbUserRate = new System.Windows.Forms.Label();
			this._rbUserRate = new System.Windows.Forms.RadioButton();
			this._txtRate = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
			this._txtAmount = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
			this._lbAmount = new System.Windows.Forms.Label();
			this._rbFixedCost = new System.Windows.Forms.RadioButton();
			this._rbTimeBased = new System.Windows.Forms.RadioButton();
			this._lblRate = new System.Windows.Forms.Label();
			this._dtpEndDate = new System.Windows.Forms.DateTimePicker();
			this._dtpStartDate = new System.Windows.Forms.DateTimePicker();
			this._cboCategory = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this._cboTaskStatus = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this._txtDescription = new System.Windows.Forms.TextBox();
			this._txtTaskName = new System.Windows.Forms.TextBox();
			this._nudCompleted = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.panel1 = new System.Windows.Forms.Panel();
			this._lbEstamatedHours = new System.Windows.Forms.Label();
			this._lbStartDate = new System.Windows.Forms.Label();
			this._lbEndDate = new System.Windows.Forms.Label();
			this._lblTaskName = new System.Windows.Forms.Label();
			this._lblTaskStatus = new System.Windows.Forms.Label();
			this._lblCategory = new System.Windows.Forms.Label();
			this._lblDescription = new System.Windows.Forms.Label();
			this._lblCompleted = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this._nudEstimatedHours = new System.Windows.Forms.NumericUpDown();
			this.buttonPanel.SuspendLayout();
			this.ContentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._txtRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._txtAmount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cboCategory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cboTaskStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nudCompleted)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nudEstimatedHours)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.Location = new System.Drawing.Point(436, 6);
			this.btnCancel.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOK.Location = new System.Drawing.Point(348, 6);
			this.btnOK.TabIndex = 0;
			// 
			// buttonPanel
			// 
			this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonPanel.Location = new System.Drawing.Point(0, 0);
			this.buttonPanel.Size = new System.Drawing.Size(691, 459);
			// 
			// ContentPanel
			// 
			this.ContentPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this.ContentPanel.Controls.Add(this._nudEstimatedHours);
			this.ContentPanel.Controls.Add(this.pictureBox2);
			this.ContentPanel.Controls.Add(this._lbDetails);
			this.ContentPanel.Controls.Add(this._lbTaskDetails);
			this.ContentPanel.Controls.Add(this.label1);
			this.ContentPanel.Controls.Add(this._lblDescription);
			this.ContentPanel.Controls.Add(this._lblCompleted);
			this.ContentPanel.Controls.Add(this._cbFavoriteTask);
			this.ContentPanel.Controls.Add(this._dtpEstimatedHours);
			this.ContentPanel.Controls.Add(this.groupBox1);
			this.ContentPanel.Controls.Add(this._dtpEndDate);
			this.ContentPanel.Controls.Add(this._dtpStartDate);
			this.ContentPanel.Controls.Add(this._cboCategory);
			this.ContentPanel.Controls.Add(this._cboTaskStatus);
			this.ContentPanel.Controls.Add(this.panel1);
			this.ContentPanel.Controls.Add(this._txtTaskName);
			this.ContentPanel.Controls.Add(this._nudCompleted);
			this.ContentPanel.Controls.Add(this._txtDescription);
			this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.ContentPanel.Size = new System.Drawing.Size(691, 424);
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(16, 16);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(16, 16);
			this.pictureBox2.TabIndex = 12;
			this.pictureBox2.TabStop = false;
			// 
			// _lbDetails
			// 
			this._lbDetails.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this._lbDetails.Location = new System.Drawing.Point(40, 32);
			this._lbDetails.Name = "_lbDetails";
			this._lbDetails.Size = new System.Drawing.Size(648, 13);
			this._lbDetails.TabIndex = 2;
			this._lbDetails.Text = "Please specify task details";
			// 
			// _lbTaskDetails
			// 
			this._lbTaskDetails.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this._lbTaskDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lbTaskDetails.Location = new System.Drawing.Point(40, 16);
			this._lbTaskDetails.Name = "_lbTaskDetails";
			this._lbTaskDetails.Size = new System.Drawing.Size(328, 16);
			this._lbTaskDetails.TabIndex = 1;
			this._lbTaskDetails.Text = "Task Details";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(691, 56);
			this.label1.TabIndex = 0;
			// 
			// _cbFavoriteTask
			// 
			this._cbFavoriteTask.Location = new System.Drawing.Point(152, 293);
			this._cbFavoriteTask.Name = "_cbFavoriteTask";
			this._cbFavoriteTask.Size = new System.Drawing.Size(104, 24);
			this._cbFavoriteTask.TabIndex = 14;
			this._cbFavoriteTask.Text = "My favorite task";
			this._cbFavoriteTask.CheckedChanged += new System.EventHandler(this._cbFavoriteTask_CheckedChanged);
			// 
			// _dtpEstimatedHours
			// 
			this._dtpEstimatedHours.CustomFormat = "HH:mm";
			this._dtpEstimatedHours.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this._dtpEstimatedHours.Location = new System.Drawing.Point(224, 232);
			this._dtpEstimatedHours.Name = "_dtpEstimatedHours";
			this._dtpEstimatedHours.ShowUpDown = true;
			this._dtpEstimatedHours.Size = new System.Drawing.Size(64, 20);
			this._dtpEstimatedHours.TabIndex = 43;
			this._dtpEstimatedHours.Value = new System.DateTime(2007, 9, 11, 0, 0, 0, 0);
			this._dtpEstimatedHours.Visible = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._cbTaskTaxable);
			this.groupBox1.Controls.Add(this._lbUserRate);
			this.groupBox1.Controls.Add(this._rbUserRate);
			this.groupBox1.Controls.Add(this._txtRate);
			this.groupBox1.Controls.Add(this._txtAmount);
			this.groupBox1.Controls.Add(this._lbAmount);
			this.groupBox1.Controls.Add(this._rbFixedCost);
			this.groupBox1.Controls.Add(this._rbTimeBased);
			this.groupBox1.Controls.Add(this._lblRate);
			this.groupBox1.Location = new System.Drawing.Point(309, 99);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(202, 118);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Rate type";
			// 
			// _cbTaskTaxable
			// 
			this._cbTaskTaxable.AutoSize = true;
			this._cbTaskTaxable.Checked = true;
			this._cbTaskTaxable.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbTaskTaxable.Location = new System.Drawing.Point(8, 95);
			this._cbTaskTaxable.Name = "_cbTaskTaxable";
			this._cbTaskTaxable.Size = new System.Drawing.Size(64, 17);
			this._cbTaskTaxable.TabIndex = 13;
			this._cbTaskTaxable.Text = "Taxable";
			this._cbTaskTaxable.UseVisualStyleBackColor = true;
			this._cbTaskTaxable.CheckedChanged += new System.EventHandler(this._cbTaskTaxable_CheckedChanged);
			// 
			// _lbUserRate
			// 
			this._lbUserRate.AutoSize = true;
			this._lbUserRate.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lbUserRate.Location = new System.Drawing.Point(29, 68);
			this._lbUserRate.Name = "_lbUserRate";
			this._lbUserRate.Size = new System.Drawing.Size(52, 13);
			this._lbUserRate.TabIndex = 10;
			this._lbUserRate.Text = "User rate";
			// 
			// _rbUserRate
			// 
			this._rbUserRate.Location = new System.Drawing.Point(5, 65);
			this._rbUserRate.Name = "_rbUserRate";
			this._rbUserRate.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this._rbUserRate.Size = new System.Drawing.Size(16, 24);
			this._rbUserRate.TabIndex = 12;
			this._rbUserRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._rbUserRate.CheckedChanged += new System.EventHandler(this._rbUserRate_CheckedChanged);
			// 
			// _txtRate
			// 
			this._txtRate.Location = new System.Drawing.Point(109, 21);
			this._txtRate.MaskInput = "nnnnn.nn";
			this._txtRate.MaxValue = new decimal(new int[] {
																9999999,
																0,
																0,
																65536});
			this._txtRate.MinValue = new decimal(new int[] {
															   0,
															   0,
															   0,
															   0});
			this._txtRate.Name = "_txtRate";
			this._txtRate.PromptChar = ' ';
			this._txtRate.Size = new System.Drawing.Size(64, 21);
			this._txtRate.TabIndex = 9;
			this._txtRate.Enter += new System.EventHandler(this._txtRate_Enter);
			// 
			// _txtAmount
			// 
			this._txtAmount.Enabled = false;
			this._txtAmount.Location = new System.Drawing.Point(109, 45);
			this._txtAmount.MaskInput = "nnnnn.nn";
			this._txtAmount.MaxValue = new decimal(new int[] {
																 9999999,
																 0,
																 0,
																 65536});
			this._txtAmount.MinValue = new decimal(new int[] {
																 0,
																 0,
																 0,
																 0});
			this._txtAmount.Name = "_txtAmount";
			this._txtAmount.PromptChar = ' ';
			this._txtAmount.Size = new System.Drawing.Size(64, 21);
			this._txtAmount.TabIndex = 1;
			this._txtAmount.Enter += new System.EventHandler(this._txtAmount_Enter);
			// 
			// _lbAmount
			// 
			this._lbAmount.AutoSize = true;
			this._lbAmount.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lbAmount.Location = new System.Drawing.Point(29, 47);
			this._lbAmount.Name = "_lbAmount";
			this._lbAmount.Size = new System.Drawing.Size(60, 13);
			this._lbAmount.TabIndex = 6;
			this._lbAmount.Text = "Fixed cost:";
			// 
			// _rbFixedCost
			// 
			this._rbFixedCost.Location = new System.Drawing.Point(5, 43);
			this._rbFixedCost.Name = "_rbFixedCost";
			this._rbFixedCost.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this._rbFixedCost.Size = new System.Drawing.Size(16, 24);
			this._rbFixedCost.TabIndex = 10;
			this._rbFixedCost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._rbFixedCost.CheckedChanged += new System.EventHandler(this._rbFixedCost_CheckedChanged);
			// 
			// _rbTimeBased
			// 
			this._rbTimeBased.Checked = true;
			this._rbTimeBased.Location = new System.Drawing.Point(5, 21);
			this._rbTimeBased.Name = "_rbTimeBased";
			this._rbTimeBased.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this._rbTimeBased.Size = new System.Drawing.Size(16, 24);
			this._rbTimeBased.TabIndex = 8;
			this._rbTimeBased.TabStop = true;
			this._rbTimeBased.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._rbTimeBased.CheckedChanged += new System.EventHandler(this._rbTimeBased_CheckadChanged);
			// 
			// _lblRate
			// 
			this._lblRate.AutoSize = true;
			this._lblRate.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lblRate.Location = new System.Drawing.Point(29, 25);
			this._lblRate.Name = "_lblRate";
			this._lblRate.Size = new System.Drawing.Size(65, 13);
			this._lblRate.TabIndex = 3;
			this._lblRate.Text = "Hourly rate:";
			// 
			// _dtpEndDate
			// 
			this._dtpEndDate.CalendarFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._dtpEndDate.CustomFormat = "dd.MM.yyyy";
			this._dtpEndDate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._dtpEndDate.Location = new System.Drawing.Point(152, 200);
			this._dtpEndDate.Name = "_dtpEndDate";
			this._dtpEndDate.Size = new System.Drawing.Size(128, 21);
			this._dtpEndDate.TabIndex = 5;
			this._dtpEndDate.Value = new System.DateTime(2007, 9, 7, 15, 35, 52, 779);
			this._dtpEndDate.Enter += new System.EventHandler(this._dtpEndDate_Enter);
			// 
			// _dtpStartDate
			// 
			this._dtpStartDate.CalendarFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._dtpStartDate.CustomFormat = "dd.MM.yyyy";
			this._dtpStartDate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._dtpStartDate.Location = new System.Drawing.Point(152, 168);
			this._dtpStartDate.Name = "_dtpStartDate";
			this._dtpStartDate.Size = new System.Drawing.Size(128, 21);
			this._dtpStartDate.TabIndex = 4;
			this._dtpStartDate.Value = new System.DateTime(2007, 9, 7, 15, 35, 52, 779);
			this._dtpStartDate.Enter += new System.EventHandler(this._dtpStartDate_Enter);
			// 
			// _cboCategory
			// 
			this._cboCategory.AutoSize = true;
			this._cboCategory.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			this._cboCategory.Location = new System.Drawing.Point(152, 136);
			this._cboCategory.Name = "_cboCategory";
			this._cboCategory.Size = new System.Drawing.Size(128, 21);
			this._cboCategory.TabIndex = 3;
			this._cboCategory.Enter += new System.EventHandler(this._cboCategory_Enter);
			// 
			// _cboTaskStatus
			// 
			this._cboTaskStatus.AutoSize = true;
			this._cboTaskStatus.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			this._cboTaskStatus.Location = new System.Drawing.Point(152, 104);
			this._cboTaskStatus.Name = "_cboTaskStatus";
			this._cboTaskStatus.Size = new System.Drawing.Size(128, 21);
			this._cboTaskStatus.TabIndex = 2;
			this._cboTaskStatus.Enter += new System.EventHandler(this._cboTaskStatus_Enter);
			// 
			// _txtDescription
			// 
			this._txtDescription.Location = new System.Drawing.Point(152, 336);
			this._txtDescription.Multiline = true;
			this._txtDescription.Name = "_txtDescription";
			this._txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._txtDescription.Size = new System.Drawing.Size(359, 76);
			this._txtDescription.TabIndex = 15;
			this._txtDescription.Enter += new System.EventHandler(this._txtDescription_Enter);
			// 
			// _txtTaskName
			// 
			this._txtTaskName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._txtTaskName.Location = new System.Drawing.Point(152, 72);
			this._txtTaskName.MaxLength = 100;
			this._txtTaskName.Name = "_txtTaskName";
			this._txtTaskName.Size = new System.Drawing.Size(359, 21);
			this._txtTaskName.TabIndex = 1;
			this._txtTaskName.Enter += new System.EventHandler(this._txtTaskName_Enter);
			// 
			// _nudCompleted
			// 
			this._nudCompleted.Location = new System.Drawing.Point(152, 269);
			this._nudCompleted.MaskInput = "nnn";
			this._nudCompleted.MaxValue = ((object)(100));
			this._nudCompleted.MinValue = ((object)(0));
			this._nudCompleted.Name = "_nudCompleted";
			this._nudCompleted.NullText = "0";
			this._nudCompleted.PromptChar = ' ';
			this._nudCompleted.Size = new System.Drawing.Size(48, 21);
			this._nudCompleted.TabIndex = 13;
			this._nudCompleted.Enter += new System.EventHandler(this._nudCompleted_Enter);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._lbEstamatedHours);
			this.panel1.Controls.Add(this._lbStartDate);
			this.panel1.Controls.Add(this._lbEndDate);
			this.panel1.Controls.Add(this._lblTaskName);
			this.panel1.Controls.Add(this._lblTaskStatus);
			this.panel1.Controls.Add(this._lblCategory);
			this.panel1.Location = new System.Drawing.Point(24, 64);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(112, 192);
			this.panel1.TabIndex = 1;
			// 
			// _lbEstamatedHours
			// 
			this._lbEstamatedHours.AutoSize = true;
			this._lbEstamatedHours.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this._lbEstamatedHours.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lbEstamatedHours.Location = new System.Drawing.Point(16, 168);
			this._lbEstamatedHours.Name = "_lbEstamatedHours";
			this._lbEstamatedHours.Size = new System.Drawing.Size(94, 13);
			this._lbEstamatedHours.TabIndex = 37;
			this._lbEstamatedHours.Text = "Estimated hours : ";
			// 
			// _lbStartDate
			// 
			this._lbStartDate.AutoSize = true;
			this._lbStartDate.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this._lbStartDate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lbStartDate.Location = new System.Drawing.Point(16, 104);
			this._lbStartDate.Name = "_lbStartDate";
			this._lbStartDate.Size = new System.Drawing.Size(66, 13);
			this._lbStartDate.TabIndex = 35;
			this._lbStartDate.Text = "Start date : ";
			// 
			// _lbEndDate
			// 
			this._lbEndDate.AutoSize = true;
			this._lbEndDate.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this._lbEndDate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lbEndDate.Location = new System.Drawing.Point(16, 132);
			this._lbEndDate.Name = "_lbEndDate";
			this._lbEndDate.Size = new System.Drawing.Size(60, 13);
			this._lbEndDate.TabIndex = 36;
			this._lbEndDate.Text = "End date : ";
			// 
			// _lblTaskName
			// 
			this._lblTaskName.AutoSize = true;
			this._lblTaskName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this._lblTaskName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lblTaskName.Location = new System.Drawing.Point(16, 14);
			this._lblTaskName.Name = "_lblTaskName";
			this._lblTaskName.Size = new System.Drawing.Size(48, 13);
			this._lblTaskName.TabIndex = 0;
			this._lblTaskName.Text = "Name : ";
			// 
			// _lblTaskStatus
			// 
			this._lblTaskStatus.AutoSize = true;
			this._lblTaskStatus.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lblTaskStatus.Location = new System.Drawing.Point(16, 44);
			this._lblTaskStatus.Name = "_lblTaskStatus";
			this._lblTaskStatus.Size = new System.Drawing.Size(48, 13);
			this._lblTaskStatus.TabIndex = 1;
			this._lblTaskStatus.Text = "Status : ";
			// 
			// _lblCategory
			// 
			this._lblCategory.AutoSize = true;
			this._lblCategory.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lblCategory.Location = new System.Drawing.Point(16, 74);
			this._lblCategory.Name = "_lblCategory";
			this._lblCategory.Size = new System.Drawing.Size(62, 13);
			this._lblCategory.TabIndex = 2;
			this._lblCategory.Text = "Category : ";
			// 
			// _lblDescription
			// 
			this._lblDescription.AutoSize = true;
			this._lblDescription.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lblDescription.Location = new System.Drawing.Point(40, 333);
			this._lblDescription.Name = "_lblDescription";
			this._lblDescription.Size = new System.Drawing.Size(70, 13);
			this._lblDescription.TabIndex = 5;
			this._lblDescription.Text = "Description : ";
			// 
			// _lblCompleted
			// 
			this._lblCompleted.AutoSize = true;
			this._lblCompleted.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lblCompleted.Location = new System.Drawing.Point(40, 269);
			this._lblCompleted.Name = "_lblCompleted";
			this._lblCompleted.Size = new System.Drawing.Size(72, 13);
			this._lblCompleted.TabIndex = 4;
			this._lblCompleted.Text = "Completed %";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// _nudEstimatedHours
			// 
			this._nudEstimatedHours.Location = new System.Drawing.Point(152, 232);
			this._nudEstimatedHours.Maximum = new decimal(new int[] {
																		35000,
																		0,
																		0,
																		0});
			this._nudEstimatedHours.Name = "_nudEstimatedHours";
			this._nudEstimatedHours.Size = new System.Drawing.Size(64, 20);
			this._nudEstimatedHours.TabIndex = 6;
			this._nudEstimatedHours.Enter += new System.EventHandler(this._nudEstimatedHours_Enter);
			// 
			// TaskView
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(408, 424);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this.Name = "TaskView";
			this.Size = new System.Drawing.Size(691, 459);
			this.buttonPanel.ResumeLayout(false);
			this.ContentPanel.ResumeLayout(false);
			this.ContentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._txtRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._txtAmount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cboCategory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cboTaskStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nudCompleted)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nudEstimatedHours)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Helper methods
		
		/// <summary>
		/// Restores the header picture from resourcesGl and sets both the normal and the selected
		/// image of the tree's selected node to the same index.
		/// </summary>
		private void SetTreeNodeIcon( global::Rensatix.Windows.UI.Framework.TreeNavigationView view, int imgIndex)
		{
			pictureBox2.Image = resourcesGl.GetObject("pictureBox2.Image") as Image;
			view.SelectionNode.ImageIndex = imgIndex;
			view.SelectionNode.SelectedImageIndex = imgIndex; 
		}
		#endregion

		#region Methods from Base Class

		public override void Activate()
		{
			this.buttonPanel.BringToFront();

			// Clears any name error left from a previous task.
			errorProvider1.SetError( _txtTaskName, "" );
			// Detaches the value-change handlers so that filling the controls below does not
			// enable the buttons. The radio and checkbox handlers still fire, but the
			// UpdateButtonsState(false) call at the end disables the buttons again.
			RemoveHandlers();
			TreeNavigationView view = ParentView as TreeNavigationView;
			if (view != null)
			{
				TaskViewInfo info = LoadInfo(view.SelectionNode);
				if (info != null)
				{
					Task task = info.CurrentTask;
								
					// Icon index depends on the rate type and on whether EPID is zero. For
					// example, rate type 2 with EPID 0 gives 6, and with a nonzero EPID it gives
					// 7. Any other rate type leaves the icon unchanged.
					if (task.RateType == 1)
					{
						if (task.EPID == 0)
							SetTreeNodeIcon(view, 2);
						else
							SetTreeNodeIcon(view, 5);
					}
						
						
					if (task.RateType == 2)
					{
						if (task.EPID == 0)
							SetTreeNodeIcon(view, 6);
						else
							SetTreeNodeIcon(view, 7);
					}

					if (task.RateType == 3)
					{
						if (task.EPID == 0)
							SetTreeNodeIcon(view, 17);
						else
							SetTreeNodeIcon(view, 18);
					}
					

					// _currentTask must be set before the radio buttons are checked below, because
					// their CheckedChanged handlers reload the rate or amount from it.
					_currentTask = task;
					_txtTaskName.Text = task.Title;
					_txtDescription.Text = task.Description;
					// DateTime.MinValue marks an unset date and is shown as today.
					if (task.EstStartDate == DateTime.MinValue)
						_dtpStartDate.Value = DateTime.Today;
					else
						_dtpStartDate.Value = task.EstStartDate;

					if( task.EstEndTime == DateTime.MinValue )
						_dtpEndDate.Value = DateTime.Today;
					else
						_dtpEndDate.Value = task.EstEndTime;

					// The control's range is 0 to 35000.
					_nudEstimatedHours.Value = task.EstHours;

					// Rate type 1 loads Rate and type 2 loads Amount, with DBNull shown as 0. Type
					// 3 zeroes both, and any other value is treated as time-based. Checking a
					// radio also fires its handler, which enables its own editor, and the
					// unchecked radio zeroes its editor.
					if (task.RateType == 1)
					{
						if (task.Rate != System.DBNull.Value)
							_txtRate.Value = Convert.ToDecimal(task.Rate);
						else
							_txtRate.Value = 0;

						_rbTimeBased.Checked = true;					
					}
					else
					{
						if (task.RateType == 2)
						{				
							if (task.Amount != System.DBNull.Value)
								_txtAmount.Value = Convert.ToDecimal(task.Amount);
							else
								_txtAmount.Value = 0;
							_rbFixedCost.Checked = true;
						}
						else
						{
							if (task.RateType == 3)
							{
								_txtAmount.Value = 0;
								_txtRate.Value = 0;
								_rbUserRate.Checked = true;
							}
							else
							{
								_txtRate.Value = Convert.ToDecimal(task.Rate);
								_rbTimeBased.Checked = true;
							}
						}
					}

					_cbTaskTaxable.Checked = task.Taxable;

					_nudCompleted.Value = task.CompletedPercent;
					
					// Outside the pro version, the favorite checkbox is forced off and locked.
					if (SecurityManager.IsProVersion())
					   _cbFavoriteTask.Checked = CacheFavoriteTasks.Instance.IsTaskFavorite(task);
					else
					{
						_cbFavoriteTask.Checked = false;
						_cbFavoriteTask.Enabled = false;
					}

					// Snapshot of the favorite state at load time. Save compares the checkbox
					// against it to decide whether to add or delete the favorite record.
					isCurrentFavorite = _cbFavoriteTask.Checked;
		
					// Item values are status numbers, so assigning task.Status selects the
					// matching entry.
					_cboTaskStatus.Items.Clear();
					foreach (Status s in info.Statuses)
						_cboTaskStatus.Items.Add( s.Nubmer, s.StatusName );
					_cboTaskStatus.Value = task.Status;

					_cboCategory.Items.Clear();
					foreach (Category s in info.Categories)
						_cboCategory.Items.Add((int) s.ID, s.Name );
					_cboCategory.Value = task.CategoryID;

					// A non-null _editingTask means a task is open for editing. When it is null,
					// Validate passes trivially and both buttons stay disabled.
					_editingTask = task;
				}
				else
					_editingTask = null;
			}

			base.Activate();
			// Nothing has been edited yet, so both buttons start disabled. The handlers are
			// attached only after this.
			UpdateButtonsState( false );
			SetHandlers();

            this.btnCancel.Text = GetString("btnCancel");
            this.btnOK.Text = GetString("btnOK");
		}

		/// <summary>
		/// Also called from UpdateButtonsState on every edit, so error icons appear while the user
		/// types. It returns true when the view is hidden, deactivated or has no task, so those
		/// states never block the caller.
		/// </summary>
		public override bool Validate()
		{
			if (!this.Visible || isDeactivated || _editingTask == null) return true;
			if (base.Validate())
			{
				// The name must contain something besides leading or trailing whitespace. A
				// missing category shows an error icon and fails validation, so Save never
				// casts a null _cboCategory.Value.
				if( _txtTaskName.Text != string.Empty && (_txtTaskName.Text.TrimEnd(new char[]{}).TrimStart(new char[]{})).Length >0)
				{	
					// Calling TrimEnd or TrimStart with an empty char array trims white space.
					errorProvider1.SetError( this._txtTaskName, "" );
					if (_cboCategory.Value==null)
					{
						this.errorProvider1.SetError(_cboCategory, GetString("SelectCategory"));
						return false;
					}
					return true;
				}
				errorProvider1.SetError( this._txtTaskName, GetString("ValidTask"));
				return false;
			}
			return false;
		}

		/// <summary>
		/// Does nothing unless Validate passes and the tree has a selected node whose Tag is a
		/// Task.
		/// </summary>
		public override void Save()
		{
			if (Validate())
			{
				if (ParentView != null)
				{
					TreeNavigationView view = ParentView as TreeNavigationView;
					if (view != null && view.NavigationTree.SelectedNode != null)
					{
						// The Tag object itself is edited, so the assignments below change it
						// before UpdateTaskInfo is called.
						Task task = view.NavigationTree.SelectedNode.Tag as Task;
						if (task != null)
						{
							try
							{
								// The node label is rewritten only when the trimmed name differs
								// from it.
								if (view.NavigationTree.SelectedNode.Text != _txtTaskName.Text.TrimEnd(new char[]{}).TrimStart(new char[]{}))
								{
									view.NavigationTree.SelectedNode.Text = _txtTaskName.Text.TrimEnd(new char[]{}).TrimStart(new char[]{});
								}
								
								task.Title = _txtTaskName.Text.TrimEnd(new char[]{}).TrimStart(new char[]{});
								task.CategoryID = (int) _cboCategory.Value;
								task.EstStartDate = _dtpStartDate.Value;
								task.EstEndTime = _dtpEndDate.Value;
								task.EstHours = Convert.ToInt32(_nudEstimatedHours.Value);
								task.Description = _txtDescription.Text;

								// Only the value for the chosen rate type is kept. The other value
								// is set to DBNull, and with the user rate both are.
								if (_rbTimeBased.Checked)
								{
									task.RateType = 1;
									task.Amount = System.DBNull.Value;
									task.Rate = _txtRate.Value;							
								}
								else if (_rbFixedCost.Checked)
								{
									task.RateType = 2;
									task.Amount = _txtAmount.Value;
									task.Rate = System.DBNull.Value;
								}
								else if (_rbUserRate.Checked)
								{
									task.RateType = 3;
									task.Amount = System.DBNull.Value;
									task.Rate = System.DBNull.Value;
								}
								task.CompletedPercent = (int) _nudCompleted.Value;							
								task.Status = (int) _cboTaskStatus.Value;
								task.Taxable = _cbTaskTaxable.Checked;

								//Task becoming non-Faforite
								if (isCurrentFavorite && ! _cbFavoriteTask.Checked)
								{
									//get the FavoriteTask from cache
									FavoriteTask tmp = CacheFavoriteTasks.Instance.GetFavoriteTaskByTask(task);
									//delete it from DB
									FavoriteTaskService.DeleteFavoriteTask(tmp);
									//delete it from cache
									CacheFavoriteTasks.Instance.FavoriteTasksForUser.Remove(tmp);
								}

								//Task becoming Favorite
								if (!isCurrentFavorite && _cbFavoriteTask.Checked)
								{
									//Add it to DB
									FavoriteTask  favTask = FavoriteTaskService.AddFavoriteTask(NavigationHelper.CurrentUser.UserId , task.TaskID);
									//Put it in cache
									CacheFavoriteTasks.Instance.FavoriteTasksForUser.Add(favTask);
								}						

								// Follow-up work runs only if the update succeeds and the view is
								// still active. A status marked Disabled removes the task from the
								// caches and the tree. Otherwise the node's Tag is set to the task
								// again.
								if (TaskService.UpdateTaskInfo(task) && !isDeactivated)
								{

								    Status status = NewTasksStatusService.GetStatusByNumber(task.ProjectID, task.Status);

                                    if (status.Disabled)
								    {
									    TreeNodeBaseNative parentNode = view.NavigationTree.SelectedNode.Parent as TreeNodeBaseNative;
                                        DeleteTaskFromCacheAndTree(parentNode, view.NavigationTree.SelectedNode, task);
										
								    }
								    else
								    {
									    view.NavigationTree.SelectedNode.Tag = task;
								    }
                                    
								    // Reloads the controls from the saved task, which also
								    // disables the buttons again.
								    this.Activate();
								}
							}
							catch (Exception ex)
							{
								// Any failure during the write-back or the service calls is
								// reported in a message box with the exception text.
								MessageBox.Show(ex.Message);
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Removes the task from the per-project list in ObjectsTree.Tasks, from
        /// ObjectsTree.AllTasks by TaskID, and then removes its node from the parent.
        /// </summary>
        private void DeleteTaskFromCacheAndTree(TreeNodeBaseNative parentNode, TreeNode node, Task task)
        {
            ArrayList tasks = (ArrayList)ObjectsTree.Tasks[task.ProjectID];
            tasks.Remove(task);
            ObjectsTree.AllTasks.Remove(task.TaskID);
            parentNode.Nodes.Remove(node);
        }

		/// <summary>
		/// Reloads the controls from the stored task before base.Cancel, which discards unsaved
		/// edits.
		/// </summary>
		public override void Cancel()
		{
			this.Activate();
			base.Cancel();
		}

		/// <summary>
		/// Returns null when there is no node or its Tag is not a Task. Otherwise it bundles the
		/// task with its statuses and categories.
		/// </summary>
		private TaskViewInfo LoadInfo(TreeNode taskNode)
		{
			if (taskNode == null) return null;

			Task task = taskNode.Tag as Task;
			if (task == null) return null;

			TaskViewInfo info = new TaskViewInfo();

			info.CurrentTask = task;
			info.Statuses = TaskService.GetStausesForTask(task);
			info.Categories = TaskService.GetCategoriesForTask(task);
			return info;
		}

		/// <summary>
		/// When _currentTask has EPID greater than 0, the buttons are left untouched. OK needs a
		/// change, an open task, a passing Validate and an enabled SaveEntity command. Cancel needs
		/// only a change and an open task. Activate passes false, which disables both.
		/// </summary>
		private void UpdateButtonsState( bool enabled )
		{
			if (_currentTask != null && _currentTask.EPID > 0)
				return;
			btnOK.Enabled = enabled && _editingTask != null && Validate() && GUIHelper.Manager.Commands[Actions.SaveEntity.ToString()].Enabled;
			btnCancel.Enabled = enabled && _editingTask != null;
		}

		/// <summary>
		/// Each change handler from here down marks the view as edited by calling
		/// UpdateButtonsState(true).
		/// </summary>
		private void _txtTaskName_TextChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
		}

		private void _cboTaskStatus_ValueChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
		}

		private void _cboCategory_ValueChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
		}

		private void _txtRate_ValueChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
		}

		private void _nudCompleted_ValueChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
		}

		private void _txtDescription_TextChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
		}

		private void _dtpStartDate_ValueChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
		}

		private void _txtAmount_ValueChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
		}

		private void _dtpEndDate_ValueChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
		}

		private void _dtpEstimatedHours_ValueChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
		}

		private void _nudEstimatedHours_ValueChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
		}

		private void _cbFavoriteTask_CheckedChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
		}

		private void _cbTaskTaxable_CheckedChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
		}

		/// <summary>
		/// Detaching a handler that is not attached has no effect, so calling this twice is
		/// harmless. The radio and checkbox handlers are not affected.
		/// </summary>
		public void RemoveHandlers()
		{
			_isHandlersSet = false;
			_txtTaskName.TextChanged -= new EventHandler( _txtTaskName_TextChanged );
			_cboTaskStatus.ValueChanged -= new EventHandler( _cboTaskStatus_ValueChanged );
			_cboCategory.ValueChanged -= new EventHandler( _cboCategory_ValueChanged );
			_txtDescription.TextChanged -= new EventHandler( _txtDescription_TextChanged );
			_txtRate.ValueChanged -= new EventHandler( _txtRate_ValueChanged );
			_txtAmount.ValueChanged -= new EventHandler( _txtAmount_ValueChanged );
			_nudCompleted.ValueChanged -= new EventHandler( _nudCompleted_ValueChanged );
			_dtpStartDate.ValueChanged -= new EventHandler(_dtpStartDate_ValueChanged);
			_dtpEndDate.ValueChanged -= new EventHandler(_dtpEndDate_ValueChanged);
			_dtpEstimatedHours.ValueChanged -= new EventHandler(_dtpEstimatedHours_ValueChanged);
			_nudEstimatedHours.ValueChanged -= new EventHandler(_nudEstimatedHours_ValueChanged);
		}

		/// <summary>
		/// Each += adds another subscription, so a second call without RemoveHandlers would make
		/// each edit fire twice. The _isHandlersSet flag is what the Enter handlers check to
		/// prevent this.
		/// </summary>
		private void SetHandlers()
		{
			_isHandlersSet = true;
			_txtTaskName.TextChanged += new EventHandler( _txtTaskName_TextChanged );
			_cboTaskStatus.ValueChanged += new EventHandler( _cboTaskStatus_ValueChanged );
			_cboCategory.ValueChanged += new EventHandler( _cboCategory_ValueChanged );
			_txtDescription.TextChanged += new EventHandler( _txtDescription_TextChanged );
			_txtRate.ValueChanged += new EventHandler( _txtRate_ValueChanged );
			_txtAmount.ValueChanged += new EventHandler( _txtAmount_ValueChanged );
			_nudCompleted.ValueChanged += new EventHandler( _nudCompleted_ValueChanged );
			_dtpStartDate.ValueChanged += new EventHandler(_dtpStartDate_ValueChanged);
			_dtpEndDate.ValueChanged += new EventHandler(_dtpEndDate_ValueChanged);
			_dtpEstimatedHours.ValueChanged += new EventHandler(_dtpEstimatedHours_ValueChanged);
			_nudEstimatedHours.ValueChanged += new EventHandler(_nudEstimatedHours_ValueChanged);
		}

		/// <summary>
		/// Entering any field attaches the change handlers again if they were removed, for example
		/// by an outside call to the public RemoveHandlers.
		/// </summary>
		private void _txtTaskName_Enter(object sender, EventArgs e)
		{
			if (!_isHandlersSet)
				SetHandlers();
		}

		private void _cboTaskStatus_Enter(object sender, EventArgs e)
		{
			if (!_isHandlersSet)
				SetHandlers();
		}

		private void _cboCategory_Enter(object sender, EventArgs e)
		{
			if (!_isHandlersSet)
				SetHandlers();
		}

		private void _txtRate_Enter(object sender, EventArgs e)
		{
			if (!_isHandlersSet)
				SetHandlers();
		}

		private void _nudCompleted_Enter(object sender, EventArgs e)
		{
			if (!_isHandlersSet)
				SetHandlers();
		}

		private void _txtDescription_Enter(object sender, EventArgs e)
		{
			if (!_isHandlersSet)
				SetHandlers();
		}

		/// <summary>
		/// Fires both when the radio is checked and when it is unchecked. For example, switching to
		/// fixed cost zeroes the rate here, and _rbFixedCost_CheckedChanged loads Amount from
		/// _currentTask.
		/// </summary>
		private void _rbTimeBased_CheckadChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
			this._lblRate.Enabled = this._txtRate.Enabled = _rbTimeBased.Checked;
			if (!_rbTimeBased.Checked)
			{
				_txtRate.Value = 0;
			}
			else
			{
				if (_currentTask!=null)
				{
					if (_currentTask.Rate!=System.DBNull.Value)
					{
						_txtRate.Value = Convert.ToDecimal(_currentTask.Rate);
					}
					else
					{
						_txtRate.Value = 0;
					}
				}
			}
		}

		/// <summary>
		/// Mirrors the time-based handler for the amount editor and its label.
		/// </summary>
		private void _rbFixedCost_CheckedChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
			this._lbAmount.Enabled = this._txtAmount.Enabled = _rbFixedCost.Checked;
			if (!_rbFixedCost.Checked)
			{
				_txtAmount.Value = 0;
			}
			else
			{
				if (_currentTask!=null)
				{
					if (_currentTask.Amount != System.DBNull.Value)
					{
						_txtAmount.Value = Convert.ToDecimal(_currentTask.Amount);
					}
					else
					{
						_txtAmount.Value = 0;
					}
				}
			}
		}

		/// <summary>
		/// Only disables the editors. Zeroing is done by the uncheck handler of the radio that was
		/// previously selected.
		/// </summary>
		private void _rbUserRate_CheckedChanged(object sender, EventArgs e)
		{
			UpdateButtonsState( true );
			if (_rbUserRate.Checked)
			{
				this._txtRate.Enabled = this._txtAmount.Enabled = false;
			}
		}

        /// <summary>
        /// If base.Deactivate does not cancel, clearing _editingTask makes Validate pass and keeps
        /// the buttons disabled until the next Activate.
        /// </summary>
        public override void Deactivate(ref bool Cancel)
        {
            base.Deactivate(ref Cancel);
            if (!Cancel)
            {
                _editingTask = null;
            }
        }

		private void _dtpStartDate_Enter(object sender, EventArgs e)
		{
			if (!_isHandlersSet)
				SetHandlers();
		}

		private void _dtpEndDate_Enter(object sender, EventArgs e)
		{
			if (!_isHandlersSet)
				SetHandlers();
		}

		private void _nudEstimatedHours_Enter(object sender, EventArgs e)
		{
			if (!_isHandlersSet)
				SetHandlers();
		}

		private void _txtAmount_Enter(object sender, EventArgs e)
		{
			if (!_isHandlersSet)
				SetHandlers();
		}
		#endregion

		#region Private fields

		/// <summary>
		/// True while the value-change handlers are attached.
		/// </summary>
		private bool _isHandlersSet = false;
        /// <summary>
        /// Task open for editing, or null when none is.
        /// </summary>
        private Task _editingTask = null;
        /// <summary>
        /// Favorite state captured by Activate.
        /// </summary>
        private bool isCurrentFavorite = false;
        /// <summary>
        /// Source of the header picture that SetTreeNodeIcon restores.
        /// </summary>
        System.Resources.ResourceManager resourcesGl = new System.Resources.ResourceManager(typeof(TaskView));
		#endregion
	}
}
