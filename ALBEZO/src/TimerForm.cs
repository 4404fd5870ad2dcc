/*
 * Runs a single work timer and turns it into time entries. The owner calls Start, Pause, Resume
 * and Stop, and each of these opens this form modally when a choice or confirmation is needed.
 * Start collects a customer, project and task through three cascading combo boxes filled from
 * ObjectsTree, then creates and starts a TimerObject kept in _timer. Pause and Stop pass the
 * timer's description and task, the From, To and Duration pickers and the Billable checkbox to
 * TimeEntryService through CreateNewTimeEntity. TimerForm_Load sets up the same controls for the
 * start, paused or stopped state, and the TimerStoped and TimerResume events tell the owner when a
 * session ends or continues.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.Common;
using static Rensatix.Windows.UI.Framework.Shell;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common.Security;

using ALBEZO.Localization;
using System.Globalization;
using Infragistics.Win.UltraWinEditors;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Controls;

namespace ALBEZO.GUI
{
	public class TimerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbCustomers;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lbProjects;
		private System.Windows.Forms.Label lbTasks;
		private System.Windows.Forms.CheckBox cbBillable;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox tbDescription;
		private System.Windows.Forms.Label lbBillable;
		private System.Windows.Forms.Button btnAddCustomer;
		private System.Windows.Forms.Button btnAddProject;
		private System.Windows.Forms.Label lblDuration;
		private System.Windows.Forms.DateTimePicker _dtpDuration;
		private System.Windows.Forms.Label lbShowTimerWindow;
		private System.Windows.Forms.CheckBox cbShowTimerWindow;
		private System.Windows.Forms.Label lbTo;
		private System.Windows.Forms.DateTimePicker _dtpTo;
		private System.Windows.Forms.DateTimePicker _dtpFrom;
		private System.Windows.Forms.Label lbFrom;
		private UltraComboEditor cbCustomers;
		private UltraComboEditor comboBox1;
		private UltraComboEditor comboBox2;
		private System.Windows.Forms.Label _lbTimerState;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnAddTask;
		/// <summary>
		/// Null while no session exists; Start creates it and Stop clears it, and every public
		/// command checks it before acting on the timer.
		/// </summary>
		private TimerObject _timer;
		private System.Windows.Forms.Label _lbInfo;
		private HelpLabel helpLabel1;
		/// <summary>
		/// These three hold the combo selections as plain objects and are cast to Customer, Project
		/// and Task when a timer or entry is built. They stay null until chosen.
		/// </summary>
		private object selectedCustomer = null;
		private object selectedProject = null;
		private object selectedTask = null;
        private bool getDurationFromTimer = true;
        private TimeEntryPane _addTimeEntryView;

		/// <summary>
		/// ShowTimerWindowChanged is raised when the checkbox changes; TimerResume after Resume
		/// restarts the timer; TimerStoped after _timer has been discarded by Stop.
		/// </summary>
		public event EventHandler ShowTimerWindowChanged;
		public event EventHandler TimerResume;
		public event EventHandler TimerStoped;

		#region Initialize
		public TimerForm()
		{
            this.InitializeForm(false, null, null, null);
		}
		
		public TimerForm(Customer selectedCustomerInTree)
		{
            this.InitializeForm(false, selectedCustomerInTree, null, null);
		}
		
		public TimerForm(Customer selectedCustomerInTree, Project selectedProjectInTree)
		{
            this.InitializeForm(false, selectedCustomerInTree, selectedProjectInTree, null);
		}

        public TimerForm(bool isFavoriteStart, Customer selectedCustomerInTree, Project selectedProjectInTree, Task selectedTaskInTree)
		{
            this.InitializeForm(isFavoriteStart, selectedCustomerInTree, selectedProjectInTree, selectedTaskInTree);
		}

        /// <summary>
        /// The nodes passed in from the tree are used as given for a favorite start or when the
        /// current view is TaskTimeEntryView. Otherwise they are replaced by the last worked
        /// customer, project and task, but only when all three of those are set, so a partial
        /// history never mixes with the tree selection.
        /// </summary>
        private void InitializeForm(bool isFavoriteStart, Customer selectedCustomerInTree, Project selectedProjectInTree, Task selectedTaskInTree)
        {
            InitializeComponent();
            // The pickers show hours and minutes in the user's short time pattern, while the
            // duration picker keeps the designer's fixed HH:mm format.
            _dtpFrom.CustomFormat = DateTimeFormatInfo.GetInstance(System.Globalization.CultureInfo.CurrentCulture).ShortTimePattern;
            _dtpTo.CustomFormat = DateTimeFormatInfo.GetInstance(System.Globalization.CultureInfo.CurrentCulture).ShortTimePattern;

            if (!isFavoriteStart && NavigationHelper.CurrentView != "TaskTimeEntryView")
            {
                if (TimerHelper.Instance.LastWorkingCustomer != null &&
                    TimerHelper.Instance.LastWorkingProject != null &&
                    TimerHelper.Instance.LastWorkingTask != null)
                {
                    selectedCustomerInTree = TimerHelper.Instance.LastWorkingCustomer;
                    selectedProjectInTree = TimerHelper.Instance.LastWorkingProject;
                    selectedTaskInTree = TimerHelper.Instance.LastWorkingTask;
                }
            }

            GlobalizatorRegisrty.Globalizator.Translate(this);

            // Setting Checked here raises cbShowTimerWindow_CheckedChanged, but no outside handler
            // can be attached yet, so the stored setting is not written back.
            cbShowTimerWindow.Checked = Config.Instance.MainSettings.IsShowTimerBgrWindow;
            cbBillable.Checked = Config.Instance.MainSettings.IsBillable;

            // Only administrators see the Add buttons; other roles can choose only from existing
            // customers, projects and tasks.
            btnAddCustomer.Visible = btnAddProject.Visible = btnAddTask.Visible = (NavigationHelper.CurrentUser.RoleId == Roles.Administrator);

            selectedCustomer = selectedCustomerInTree;
            selectedProject = selectedProjectInTree;
            selectedTask = selectedTaskInTree;

            // TimerForm_Load enables all three Add buttons again in the ready-to-start state, so
            // this setting lasts only until the form is first loaded without a timer.
            btnAddProject.Enabled = (NavigationHelper.CustomersCount > 0);

        }
		#endregion

		#region dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbCustomers = new System.Windows.Forms.Label();
			this.cbCustomers = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.comboBox1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lbProjects = new System.Windows.Forms.Label();
			this.lbTasks = new System.Windows.Forms.Label();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.btnStart = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.cbBillable = new System.Windows.Forms.CheckBox();
			this.lbDescription = new System.Windows.Forms.Label();
			this.lbBillable = new System.Windows.Forms.Label();
			this.btnAddCustomer = new System.Windows.Forms.Button();
			this.btnAddProject = new System.Windows.Forms.Button();
			this.btnAddTask = new System.Windows.Forms.Button();
			this._dtpDuration = new System.Windows.Forms.DateTimePicker();
			this.lblDuration = new System.Windows.Forms.Label();
			this.lbShowTimerWindow = new System.Windows.Forms.Label();
			this.cbShowTimerWindow = new System.Windows.Forms.CheckBox();
			this.lbTo = new System.Windows.Forms.Label();
			this._dtpTo = new System.Windows.Forms.DateTimePicker();
			this._dtpFrom = new System.Windows.Forms.DateTimePicker();
			this.lbFrom = new System.Windows.Forms.Label();
			this.comboBox2 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this._lbTimerState = new System.Windows.Forms.Label();
			this._lbInfo = new System.Windows.Forms.Label();
			this.helpLabel1 = new ALBEZO.Controls.HelpLabel();
			this._addTimeEntryView = new ALBEZO.Controls.TimeEntryPane();
			((System.ComponentModel.ISupportInitialize)(this.cbCustomers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// lbCustomers
			// 
			this.lbCustomers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbCustomers.Location = new System.Drawing.Point(16, 32);
			this.lbCustomers.Name = "lbCustomers";
			this.lbCustomers.Size = new System.Drawing.Size(100, 23);
			this.lbCustomers.TabIndex = 0;
			this.lbCustomers.Text = "label1";
			// 
			// cbCustomers
			// 
			this.cbCustomers.AutoSize = true;
			this.cbCustomers.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cbCustomers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbCustomers.Location = new System.Drawing.Point(136, 32);
			this.cbCustomers.Name = "cbCustomers";
			this.cbCustomers.NullText = "[Please select]";
			this.cbCustomers.Size = new System.Drawing.Size(232, 21);
			this.cbCustomers.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
			this.cbCustomers.TabIndex = 1;
			this.cbCustomers.ValueChanged += new System.EventHandler(this.cbCustomers_SelectedIndexChanged);
			// 
			// comboBox1
			// 
			this.comboBox1.AutoSize = true;
			this.comboBox1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.comboBox1.Location = new System.Drawing.Point(136, 64);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.NullText = "[Please select]";
			this.comboBox1.Size = new System.Drawing.Size(232, 21);
			this.comboBox1.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
			this.comboBox1.TabIndex = 3;
			this.comboBox1.ValueChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// lbProjects
			// 
			this.lbProjects.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbProjects.Location = new System.Drawing.Point(16, 64);
			this.lbProjects.Name = "lbProjects";
			this.lbProjects.Size = new System.Drawing.Size(100, 23);
			this.lbProjects.TabIndex = 2;
			this.lbProjects.Text = "lbProjects";
			// 
			// lbTasks
			// 
			this.lbTasks.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbTasks.Location = new System.Drawing.Point(16, 96);
			this.lbTasks.Name = "lbTasks";
			this.lbTasks.Size = new System.Drawing.Size(100, 23);
			this.lbTasks.TabIndex = 4;
			this.lbTasks.Text = "label1";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(136, 128);
			this.tbDescription.MaxLength = 250;
			this.tbDescription.Multiline = true;
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(232, 112);
			this.tbDescription.TabIndex = 6;
			this.tbDescription.TextChanged += new System.EventHandler(this.tbDescription_TextChanged);
			// 
			// btnStart
			// 
			this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnStart.Location = new System.Drawing.Point(256, 440);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(75, 23);
			this.btnStart.TabIndex = 7;
			this.btnStart.Text = "button1";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(341, 440);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// cbBillable
			// 
			this.cbBillable.Location = new System.Drawing.Point(136, 240);
			this.cbBillable.Name = "cbBillable";
			this.cbBillable.Size = new System.Drawing.Size(16, 24);
			this.cbBillable.TabIndex = 10;
			// 
			// lbDescription
			// 
			this.lbDescription.Location = new System.Drawing.Point(16, 128);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(100, 23);
			this.lbDescription.TabIndex = 11;
			this.lbDescription.Text = "label1";
			// 
			// lbBillable
			// 
			this.lbBillable.Location = new System.Drawing.Point(16, 240);
			this.lbBillable.Name = "lbBillable";
			this.lbBillable.Size = new System.Drawing.Size(120, 23);
			this.lbBillable.TabIndex = 12;
			this.lbBillable.Text = "label1";
			this.lbBillable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnAddCustomer
			// 
			this.btnAddCustomer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAddCustomer.Location = new System.Drawing.Point(376, 32);
			this.btnAddCustomer.Name = "btnAddCustomer";
			this.btnAddCustomer.Size = new System.Drawing.Size(40, 23);
			this.btnAddCustomer.TabIndex = 13;
			this.btnAddCustomer.Text = "Add";
			this.btnAddCustomer.Click += new System.EventHandler(this.btnAddCustomer_Click);
			// 
			// btnAddProject
			// 
			this.btnAddProject.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAddProject.Location = new System.Drawing.Point(376, 64);
			this.btnAddProject.Name = "btnAddProject";
			this.btnAddProject.Size = new System.Drawing.Size(40, 23);
			this.btnAddProject.TabIndex = 14;
			this.btnAddProject.Text = "Add";
			this.btnAddProject.Click += new System.EventHandler(this.btnAddProject_Click);
			// 
			// btnAddTask
			// 
			this.btnAddTask.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAddTask.Location = new System.Drawing.Point(376, 96);
			this.btnAddTask.Name = "btnAddTask";
			this.btnAddTask.Size = new System.Drawing.Size(40, 23);
			this.btnAddTask.TabIndex = 15;
			this.btnAddTask.Text = "Add";
			this.btnAddTask.Click += new System.EventHandler(this.btnAddTask_Click);
			// 
			// _dtpDuration
			// 
			this._dtpDuration.CustomFormat = "HH:mm";
			this._dtpDuration.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this._dtpDuration.Location = new System.Drawing.Point(304, 312);
			this._dtpDuration.Name = "_dtpDuration";
			this._dtpDuration.ShowUpDown = true;
			this._dtpDuration.Size = new System.Drawing.Size(64, 20);
			this._dtpDuration.TabIndex = 16;
			// 
			// lblDuration
			// 
			this.lblDuration.Location = new System.Drawing.Point(304, 296);
			this.lblDuration.Name = "lblDuration";
			this.lblDuration.Size = new System.Drawing.Size(56, 16);
			this.lblDuration.TabIndex = 17;
			this.lblDuration.Text = "Duration";
			// 
			// lbShowTimerWindow
			// 
			this.lbShowTimerWindow.Location = new System.Drawing.Point(16, 272);
			this.lbShowTimerWindow.Name = "lbShowTimerWindow";
			this.lbShowTimerWindow.Size = new System.Drawing.Size(120, 23);
			this.lbShowTimerWindow.TabIndex = 18;
			this.lbShowTimerWindow.Text = "label1";
			// 
			// cbShowTimerWindow
			// 
			this.cbShowTimerWindow.Location = new System.Drawing.Point(136, 264);
			this.cbShowTimerWindow.Name = "cbShowTimerWindow";
			this.cbShowTimerWindow.Size = new System.Drawing.Size(16, 24);
			this.cbShowTimerWindow.TabIndex = 19;
			this.cbShowTimerWindow.CheckedChanged += new System.EventHandler(this.cbShowTimerWindow_CheckedChanged);
			// 
			// lbTo
			// 
			this.lbTo.Location = new System.Drawing.Point(220, 296);
			this.lbTo.Name = "lbTo";
			this.lbTo.Size = new System.Drawing.Size(56, 16);
			this.lbTo.TabIndex = 20;
			this.lbTo.Text = "To";
			// 
			// _dtpTo
			// 
			this._dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this._dtpTo.Location = new System.Drawing.Point(220, 312);
			this._dtpTo.Name = "_dtpTo";
			this._dtpTo.ShowUpDown = true;
			this._dtpTo.Size = new System.Drawing.Size(72, 20);
			this._dtpTo.TabIndex = 21;
			this._dtpTo.Validating += new System.ComponentModel.CancelEventHandler(this.FromTo_Validating);
			// 
			// _dtpFrom
			// 
			this._dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this._dtpFrom.Location = new System.Drawing.Point(136, 312);
			this._dtpFrom.Name = "_dtpFrom";
			this._dtpFrom.ShowUpDown = true;
			this._dtpFrom.Size = new System.Drawing.Size(74, 20);
			this._dtpFrom.TabIndex = 22;
			this._dtpFrom.Validating += new System.ComponentModel.CancelEventHandler(this.FromTo_Validating);
			// 
			// lbFrom
			// 
			this.lbFrom.Location = new System.Drawing.Point(133, 296);
			this.lbFrom.Name = "lbFrom";
			this.lbFrom.Size = new System.Drawing.Size(56, 16);
			this.lbFrom.TabIndex = 23;
			this.lbFrom.Text = "From";
			// 
			// comboBox2
			// 
			this.comboBox2.AutoSize = true;
			this.comboBox2.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.comboBox2.Location = new System.Drawing.Point(136, 96);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.NullText = "[Please select]";
			this.comboBox2.Size = new System.Drawing.Size(232, 21);
			this.comboBox2.TabIndex = 24;
			this.comboBox2.ValueChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
			// 
			// _lbTimerState
			// 
			this._lbTimerState.Location = new System.Drawing.Point(16, 8);
			this._lbTimerState.Name = "_lbTimerState";
			this._lbTimerState.Size = new System.Drawing.Size(352, 16);
			this._lbTimerState.TabIndex = 25;
			// 
			// _lbInfo
			// 
			this._lbInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
			this._lbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lbInfo.Location = new System.Drawing.Point(48, 352);
			this._lbInfo.Name = "_lbInfo";
			this._lbInfo.Size = new System.Drawing.Size(360, 72);
			this._lbInfo.TabIndex = 26;
			this._lbInfo.Text = "label1";
			// 
			// helpLabel1
			// 
			this.helpLabel1.Location = new System.Drawing.Point(16, 344);
			this.helpLabel1.Name = "helpLabel1";
			this.helpLabel1.Size = new System.Drawing.Size(400, 88);
			this.helpLabel1.TabIndex = 27;
			// 
			// _addTimeEntryView
			// 
			this._addTimeEntryView.EntryMode = ALBEZO.Common.EntryMode.Duration;
			this._addTimeEntryView.EntryType = ALBEZO.Common.EntryTypes.CurrentEntry;
			this._addTimeEntryView.Location = new System.Drawing.Point(431, 25);
			this._addTimeEntryView.Name = "_addTimeEntryView";
			this._addTimeEntryView.EntityPane.SelectedCustomer = null;
			this._addTimeEntryView.EntityPane.SelectedProject = null;
			this._addTimeEntryView.EntityPane.SelectedTask = null;
			this._addTimeEntryView.Size = new System.Drawing.Size(398, 359);
			this._addTimeEntryView.TabIndex = 28;
			// 
			// TimerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
			this.ClientSize = new System.Drawing.Size(864, 472);
			this.ControlBox = false;
			this.Controls.Add(this._addTimeEntryView);
			this.Controls.Add(this._lbInfo);
			this.Controls.Add(this.helpLabel1);
			this.Controls.Add(this._lbTimerState);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.lbFrom);
			this.Controls.Add(this._dtpFrom);
			this.Controls.Add(this._dtpTo);
			this.Controls.Add(this.lbTo);
			this.Controls.Add(this.cbShowTimerWindow);
			this.Controls.Add(this.lbShowTimerWindow);
			this.Controls.Add(this.lblDuration);
			this.Controls.Add(this._dtpDuration);
			this.Controls.Add(this.btnAddTask);
			this.Controls.Add(this.btnAddProject);
			this.Controls.Add(this.btnAddCustomer);
			this.Controls.Add(this.lbBillable);
			this.Controls.Add(this.lbDescription);
			this.Controls.Add(this.cbBillable);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.lbTasks);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.lbProjects);
			this.Controls.Add(this.cbCustomers);
			this.Controls.Add(this.lbCustomers);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TimerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TimerForm";
			this.Load += new System.EventHandler(this.TimerForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.cbCustomers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBox2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Ignored while the form is already on screen, so a second Start cannot open a nested
		/// dialog.
		/// </summary>
		public void Start()
		{
            if (this.Visible) return;

			if (SecurityManager.IsProVersion())
			{
				// In the pro edition, a licence that is not OK and whose InstallationDate is
				// before today blocks starting; the date is shown in the TimeLimit message.
				if ( !SecurityHelper.Licence._isOK && SecurityHelper.Licence.InstallationDate.CompareTo(DateTime.Today) < 0 )
				{
					string message = GetString("TimeLimit");
					MessageBox.Show( string.Format(message, SecurityHelper.Licence.InstallationDate.ToString()),
						ApplicationInfo.ALBEZO,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					return;
				}
			}

			// The dialog is skipped only when a timer already exists and all three selections are
			// set. Cancel aborts with no change.
			if (selectedTask == null || selectedProject == null || selectedCustomer == null || _timer == null)
			{
				if (ShowDialog() == DialogResult.Cancel) return;
			}

			if (null != selectedTask || null != selectedProject || null != selectedCustomer)
			{
				// A new session records the selection as the last worked triple, so the next
				// constructor call can preselect it, and copies the description typed in the
				// dialog into the timer.
				if (null == _timer)
				{
					TimerHelper.Instance.LastWorkingCustomer = (Customer)selectedCustomer;
					TimerHelper.Instance.LastWorkingProject = (Project)selectedProject;
					TimerHelper.Instance.LastWorkingTask = (Task)selectedTask;

					_timer = new TimerObject((Task)selectedTask, (Project)selectedProject, (Customer)selectedCustomer);
					_timer.Start();
					_timer.TimeEntryDescription = tbDescription.Text;
				}
				else
				{
					// A paused timer in From/To mode has already been written out as an entry by
					// Pause, so a fresh TimerObject with the same description starts a new
					// interval. In duration mode the existing timer just resumes. A running timer
					// is left alone.
					if (_timer.IsPaused)
					{
						string description = _timer.TimeEntryDescription;
						if ( Config.Instance.MainSettings.IsFromTo )
						{
							_timer = new TimerObject((Task)selectedTask, (Project)selectedProject, (Customer)selectedCustomer);
							_timer.TimeEntryDescription = description;
							_timer.Start();
						}
						else
						{
							Resume();
						}
					}
				}
			}
		}

		/// <summary>
		/// The first branch covers a running timer, or a paused one in duration mode. It pauses and
		/// marks the timer stopped so TimerForm_Load shows the stop layout. OK writes the entry and
		/// resets the form, while Cancel resumes timing.
		/// </summary>
		public void Stop()
		{
		    if (this.Visible) return;

            if (_timer != null && (!_timer.IsPaused || !Config.Instance.MainSettings.IsFromTo))
			{
				_timer.Pause();
				_timer.IsStoped = true;
				if (ShowDialog() == DialogResult.OK)
				{
					_timer.Stop();
					CreateNewTimeEntity();
					_timer = null;
					tbDescription.Text = string.Empty;
					cbBillable.Checked = Config.Instance.MainSettings.IsBillable;
					onTimerStoped();
				}
				else
				{
					Resume();
				}
			}
			else
			{
				// This branch is reached for a timer paused in From/To mode, whose entry Pause
				// already created, so the timer is dropped without another entry or dialog.
				if (_timer != null)
				{
					_timer = null;
					tbDescription.Text = string.Empty;
					onTimerStoped();
				}
			}
		}

		private void onTimerStoped()
		{
			if (null != TimerStoped)
			{
				TimerStoped(this, null);
			}
		}

		public void Resume()
		{
			if (_timer != null)
			{
				_timer.Resume();
				TimerResume(this, null);
			}
		}

		/// <summary>
		/// In From/To mode a pause closes the current interval as its own entry. The dialog appears
		/// only when the timer has no description, and Cancel resumes. With a description, the
		/// pickers are filled from the timer because CreateNewTimeEntity reads the times from the
		/// pickers, not from the timer. In duration mode the timer is only paused.
		/// </summary>
		public void Pause()
		{
		    if (this.Visible) return;

			if (_timer != null)
			{
                _timer.Pause();
				
				if( Config.Instance.MainSettings.IsFromTo )
				{
					if ( _timer.TimeEntryDescription.Length == 0 )
					{
						if (ShowDialog() == DialogResult.Cancel)
						{
							Resume();
							return;
						}
					}
					else
					{
						_dtpDuration.Value = _timer.Duration;
						_dtpFrom.Value = _timer.DateFrom;
						_dtpTo.Value = _timer.DateTo;
					}
                    
                    CreateNewTimeEntity();
				}
			}
		}

		 #region Form's events

		#region FormLoad
		/// <summary>
		/// Picks one of three layouts. With no timer it shows start mode, with editable selections
		/// and hidden time pickers. A paused timer gets locked selections, with pickers shown only
		/// in From/To mode. A stopped timer gets locked selections and visible pickers.
		/// </summary>
		private void TimerForm_Load(object sender, System.EventArgs e)
		{
			this.Text = ApplicationInfo.ALBEZO + " " + ApplicationInfo.MinVersion;

			if (_timer != null)
			{
				if( _timer.IsPaused )
				{
					btnStart.Text			= GetString("Ok");
					btnCancel.Text			= GetString("Cancel");
					_lbTimerState.Text		= GetString("TimerIsPaused");
					_lbInfo.Text			= GetString("InPositionPause");
					tbDescription.Text		= _timer.TimeEntryDescription;
					_dtpFrom.Visible		= lbFrom.Visible = _dtpTo.Visible = lbTo.Visible = _dtpDuration.Visible 
						= lblDuration.Visible = false;
					cbCustomers.Enabled = comboBox1.Enabled= comboBox2.Enabled = cbBillable.Enabled 
						= btnAddTask.Enabled = btnAddProject.Enabled = btnAddCustomer.Enabled = false;
					if ( Config.Instance.MainSettings.IsFromTo )
					{
						_dtpFrom.Visible = lbFrom.Visible = _dtpTo.Visible = lbTo.Visible
							= _dtpDuration.Visible = lblDuration.Visible = true;
						this._dtpFrom.Enabled = _dtpTo.Enabled = Config.Instance.MainSettings.IsFromTo;
						_dtpDuration.Enabled = !Config.Instance.MainSettings.IsFromTo;
                        _dtpDuration.Value = _timer.Duration;
						_dtpFrom.Value = _timer.DateFrom;
						_dtpTo.Value = _timer.DateTo;
					}
				}

				// Stop sets IsStoped after pausing, so a timer can be both paused and stopped.
				// This block then runs after the paused one and overrides its settings. From/To
				// mode makes the time range editable, and duration mode makes the duration
				// editable.
				if (_timer.IsStoped)
				{
					TimeSpan ts = DateTime.Now - _timer.DateFrom;
					_lbTimerState.Text			= GetString("StopButtonUsed");
					_lbInfo.Text				= GetString("InPositionToStop");
					btnStart.Text				= GetString("Ok");
					btnCancel.Text				= GetString("Cancel");
					tbDescription.Text			= _timer.TimeEntryDescription;
					cbCustomers.Enabled = comboBox1.Enabled= comboBox2.Enabled = cbBillable.Enabled 
						= btnAddTask.Enabled = btnAddProject.Enabled = btnAddCustomer.Enabled = false;
					_dtpFrom.Visible = lbFrom.Visible = _dtpTo.Visible = lbTo.Visible = _dtpDuration.Visible
						= lblDuration.Visible = true;
					this._dtpFrom.Enabled = _dtpTo.Enabled = Config.Instance.MainSettings.IsFromTo;
					_dtpDuration.Enabled = !Config.Instance.MainSettings.IsFromTo;
                    _dtpDuration.Value = _timer.Duration;
					_dtpFrom.Value = _timer.DateFrom;
					_dtpTo.Value = _timer.DateTo;
				}
			}
			else
			{
				btnStart.Text				= GetString("Start");
				btnCancel.Text				= GetString("Cancel");
				_lbTimerState.Text			= GetString("ReadyToStart");
				_lbInfo.Text				= GetString("InPositionToStart");
				btnAddTask.Enabled = btnAddProject.Enabled = btnAddCustomer.Enabled 
					= cbCustomers.Enabled = comboBox1.Enabled= comboBox2.Enabled = cbBillable.Enabled = true;
				_dtpFrom.Visible = lbFrom.Visible = _dtpTo.Visible = lbTo.Visible = _dtpDuration.Visible
					= lblDuration.Visible = false;
				_dtpDuration.Enabled =_dtpTo.Enabled = _dtpFrom.Enabled = false;
				cbBillable.Checked = Config.Instance.MainSettings.IsBillable;
			}

			// Combos are refilled on every load, which restores the current selection fields into
			// them.
			fillData();
		}
		#endregion

		#endregion

		private static string GetString( string name )
		{
			return GlobalizatorRegisrty.Globalizator.GetString( typeof( TimerForm ), name );
		}

		private void btnStart_Click(object sender, System.EventArgs e)
		{
			if (_timer == null)
			{
				// The check applies only before a session exists; once a timer runs, OK is
				// accepted without re-checking the combos. Setting DialogResult ends the caller's
				// ShowDialog.
				if (!(_timer != null || (cbCustomers.SelectedItem != null && comboBox1.SelectedItem != null && comboBox2.SelectedItem != null)))
				{
					MessageBox.Show(GetString("Required"), ApplicationInfo.ALBEZO,
											 MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
			}

			DialogResult = DialogResult.OK;
			this.Hide();
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Hide();
		}

		/// <summary>
		/// Lets the owner read or attach the TimerObject directly, bypassing Start.
		/// </summary>
		internal TimerObject Timer
		{
			get
			{
				return _timer;
			}
			set
			{
				_timer = value;
			}
		}

		/// <summary>
		/// Customers are inserted at index 0, which reverses ObjectsTree order; the combo's
		/// ascending sort sets the order shown. When IsCompletedShown is off, disabled customers
		/// are skipped.
		/// </summary>
		private void fillData()
		{
			cbCustomers.Items.Clear();
			comboBox1.Items.Clear();
			comboBox2.Items.Clear();

			foreach (int key in ObjectsTree.Customers.Keys)
			{
				if ( !Config.Instance.MainSettings.IsCompletedShown )
				{
					if ( !((Customer)ObjectsTree.Customers[key]).IsEnabled )
					{
						continue;
					}
				}
				cbCustomers.Items.Insert(0, (Customer)ObjectsTree.Customers[key],
							((Customer)ObjectsTree.Customers[key]).CompanyName);
			}

			// Project and task are copied first because setting cbCustomers.Value runs
			// cbCustomers_SelectedIndexChanged, which resets selectedProject and selectedTask to
			// null.
			object prj = selectedProject;
			object task = selectedTask;
			cbCustomers.Value = selectedCustomer;

			System.Threading.Thread.Sleep(100);
			// Each handler is also called directly after its value is set, so the next list is
			// filled before its value is assigned.
			cbCustomers_SelectedIndexChanged(this, EventArgs.Empty);

			comboBox1.Value = prj;

			System.Threading.Thread.Sleep(100);
			comboBox1_SelectedIndexChanged(this, EventArgs.Empty);
			
			comboBox2.Value = task;

			comboBox2_SelectedIndexChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Each customer change clears both dependent lists and selections, then loads that
		/// customer's projects from ObjectsTree.Projects, keyed by CustomerID.
		/// </summary>
		private void cbCustomers_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbCustomers.SelectedItem != null)
			{
				selectedCustomer = cbCustomers.SelectedItem.DataValue;
				// Project and task lists are always cleared; they are refilled only when the new
				// customer has projects.
				comboBox1.Items.Clear();
				selectedProject = null;
				comboBox2.Items.Clear();
				selectedTask = null;
				if (selectedCustomer != null && ObjectsTree.Projects.ContainsKey(((Customer)selectedCustomer).CustomerID))
				{
					ArrayList projects = (ArrayList)ObjectsTree.Projects[((Customer)selectedCustomer).CustomerID];
					foreach (object item in projects)
					{
						comboBox1.Items.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Task list and selection are replaced only when ObjectsTree.Tasks has an entry for the
		/// ProjectID; otherwise they are left as they were.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBox1.SelectedItem != null)
			{
				selectedProject = comboBox1.SelectedItem.DataValue;
				if (selectedProject != null && ObjectsTree.Tasks.ContainsKey(((Project)selectedProject).ProjectID))
				{
					comboBox2.Items.Clear();
					selectedTask = null;

					ArrayList tasks = (ArrayList)ObjectsTree.Tasks[((Project)selectedProject).ProjectID];
					foreach (object item in tasks)
					{
						comboBox2.Items.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Seconds and milliseconds are dropped from both pickers, so 09:14:37.250 becomes
		/// 09:14:00. In From/To mode, a range that crosses midnight is split into one entry per
		/// calendar day. In duration mode, one entry with the picker's duration is dated today with
		/// no range. The view that was active last is then deactivated and reactivated.
		/// </summary>
		private void CreateNewTimeEntity()
		{
			if( null == _timer )
			{
				return;
			}

			try
			{
				string description		= _timer.TimeEntryDescription;
				Task task				= _timer.JobTask;
				DateTime dateFrom		= _dtpFrom.Value.AddSeconds(-_dtpFrom.Value.Second)
										.AddMilliseconds(-_dtpFrom.Value.Millisecond);
				DateTime dateTo			= _dtpTo.Value.AddSeconds(-_dtpTo.Value.Second)
										.AddMilliseconds(-_dtpTo.Value.Millisecond);
				DateTime duration		= _dtpDuration.Value;

				if ( Config.Instance.MainSettings.IsFromTo )
				{
					// Each pass writes From up to the next midnight and moves From there, so the
					// loop reaches To's day only when From is not after To, as FromTo_Validating
					// checks. Example: 23:40 Monday to 00:20 Tuesday gives Monday 23:40 to 00:00
					// (0:20), then the final entry Tuesday 00:00 to 00:20 (0:20).
					while(dateFrom.Year != dateTo.Year || dateFrom.Day != dateTo.Day || dateFrom.Month != dateTo.Month)
					{
						DateTime dateToDay	= new DateTime(dateFrom.Year, dateFrom.Month, dateFrom.Day);
						DateTime dFrom		= dateToDay.AddDays(1);
						DateTime dTo		= new DateTime( dateFrom.Year, dateFrom.Month, dateFrom.Day );
						duration			= DateUtilities.TimeSpanToDateTime(dFrom - dateFrom);

						TimeEntryService.AddNewTimeEntry( 0, NavigationHelper.CurrentUser.UserId, task.ProjectID,
														task.CategoryID, task.TaskID, description, duration, dTo,
														dateFrom, dFrom, cbBillable.Checked, false);
						dateFrom			= dFrom;
					}

					duration			= DateUtilities.TimeSpanToDateTime(dateTo - dateFrom);
					DateTime date		= new DateTime( dateFrom.Year, dateFrom.Month, dateFrom.Day );
					TimeEntryService.AddNewTimeEntry( 0, NavigationHelper.CurrentUser.UserId, task.ProjectID,
													task.CategoryID, task.TaskID, description, duration, date,
													dateFrom, dateTo, cbBillable.Checked, false);
				}
				else
				{
					TimeEntryService.AddNewTimeEntry( 0, NavigationHelper.CurrentUser.UserId, task.ProjectID,
						task.CategoryID, task.TaskID, description, duration, DateTime.Today, null, null,
						cbBillable.Checked, false);
				}

				if (ViewManager.LastView != null)
				{
					bool isActivated = false;
					ViewManager.LastView.Deactivate(ref isActivated);
					ViewManager.LastView.Activate();
				}
			}
			finally
			{
			}
		}

		private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
		{	
			if (comboBox2.SelectedItem != null)
			{
				selectedTask = comboBox2.SelectedItem.DataValue;
			}
		}

		private void btnAddCustomer_Click(object sender, EventArgs e)
		{
			AddCustomerForm acForm = new AddCustomerForm();
			if (acForm.ShowDialog(this) == DialogResult.OK)
			{
				cbCustomers.Items.Insert(cbCustomers.Items.Count, acForm.CreatedCustomer,
													acForm.CreatedCustomer.CompanyName);
				cbCustomers.Value = acForm.CreatedCustomer;
			}
		}

		private void btnAddProject_Click(object sender, EventArgs e)
		{
			// With no customer chosen, -1 is passed to AddProjectForm. A created project is
			// appended and selected, which runs comboBox1_SelectedIndexChanged through
			// ValueChanged.
			int customerID = -1;
			if (cbCustomers.Value != null)
			{
				customerID = (int)((Customer)cbCustomers.Value).ID;	
			}
			AddProjectForm apForm = new AddProjectForm(ObjectsTree.Customers, customerID);
			if (apForm.ShowDialog() == DialogResult.OK)
			{		
				comboBox1.Items.Insert(comboBox1.Items.Count, apForm.CreatedProject,
											apForm.CreatedProject.Name);
				comboBox1.Value = apForm.CreatedProject;
			}
		}

		private void btnAddTask_Click(object sender, EventArgs e)
		{
			// The same -1 default is used for a missing customer or project. The trailing -1
			// argument is passed as is.
			int customerID = -1;
			int projectID = -1;
			if (cbCustomers.Value != null)
			{
				customerID = (int)((Customer)cbCustomers.Value).ID;
			}		
			if (comboBox1.Value != null)
			{
				projectID = (int)((Project)comboBox1.Value).ID;
			}		
			AddTaskForm atForm = new AddTaskForm(ObjectsTree.Customers, ObjectsTree.Projects, ObjectsTree.Tasks, customerID, projectID, -1);
			if (atForm.ShowDialog() == DialogResult.OK)
			{		
				comboBox2.Items.Insert(comboBox2.Items.Count, atForm.CreatedTask,
											atForm.CreatedTask.Title);
				comboBox2.Value = atForm.CreatedTask;
			}
		}

		private void cbShowTimerWindow_CheckedChanged(object sender, EventArgs e)
		{
			// The setting is stored only when a handler is attached, after that handler has run.
			if (ShowTimerWindowChanged != null)
			{
				ShowTimerWindowChanged(this, EventArgs.Empty); 
				Config.Instance.MainSettings.IsShowTimerBgrWindow = cbShowTimerWindow.Checked;
			}
		}

		private void FromTo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling keeps focus on the picker until From is no later than To.
			if (_dtpFrom.Value > _dtpTo.Value)
			{
				MessageBox.Show(GetString("FromGreater"));
				e.Cancel = true; 
			}
			else
			{
				e.Cancel = false;
			}
		}

		private void tbDescription_TextChanged(object sender, EventArgs e)
		{
			if (_timer != null)
			{
				_timer.TimeEntryDescription = tbDescription.Text;
			}
		}
	}
}
