/*
 * Hosts a DailyTimeLogger control that fills the view and passes the view's life cycle on to it.
 * The constructor creates the control and then loads its settings. Activation first ends any grid
 * edit and then refreshes the control. Whether the view can close depends on the control's
 * time-log validation. A deactivation that is not cancelled saves the control's settings before
 * the base view's. The delete-time-entry action goes to the control, and every other action goes
 * to the base view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rensatix.Windows.UI.Framework;
using ALBEZO.Common;
using ALBEZO.Controls;
using ALBEZO.BusinessObjects;
using ALBEZO.Common.Properties;
using ALBEZO.Common.GUI;
using ALBEZO.Controls.ItemsOperations;
using ALBEZO.Modules.Timesheet.Properties;

namespace ALBEZO.Modules.Timesheet
{
    public class DailyLoggerView : SinglepaneView, IUpdateViewActions
    {
        private DailyTimeLogger _dailyTimeLogger;

        #region GUI Management
        /// <summary>
        /// Makes the delete-time-entry command visible but disabled. The command is looked up by
        /// the name of its Actions value.
        /// </summary>
        private class DailyLoggerViewUpdateActions : IUpdateActions
        {
            #region IUpdateActions Members

            public void UpdateActions()
            {
                GUIHelper.Manager.Commands[Actions.DeleteTimeEntry.ToString()].Visible = true;
                GUIHelper.Manager.Commands[Actions.DeleteTimeEntry.ToString()].Enabled = false;
            }

            #endregion
        }
        #endregion

        public DailyLoggerView()
        {
            InitializeComponent();
            // The view reports this helper through UpdateViewActions.
            UpdateViewActions = new DailyLoggerViewUpdateActions();

            // This call must come after InitializeComponent, which creates _dailyTimeLogger;
            // otherwise the field is still null here.
            _dailyTimeLogger.LoadSettings();

            MainSettings.Default.DurationMeausereChanged += new EventHandler<DurationMeasureEventArgs>(MainSettings_DurationMeausereChanged);
        }

        void MainSettings_DurationMeausereChanged(object sender, DurationMeasureEventArgs e)
        {
            if (!isDeactivated)
            {

            }
        }
        public override void Activate()
        {
            // check if datarow in edit mode for updating edited row. 
            _dailyTimeLogger.EndEditGridRows(); 
            // Refreshing after the pending edit is committed means the refresh includes the edited
            // row.
            _dailyTimeLogger.UpdateControl();

            base.Activate();
        }
        
        /// <summary>
        /// Returning false keeps the view open while the logged times fail validation.
        /// </summary>
        public override bool CanClose()
        {
            return _dailyTimeLogger.ValidateTimeLogs();
        }

        public void AddGroupOperations(List<IGroupOperation> operations)
        {
            _dailyTimeLogger.AddGroupOperationsToGrid(operations);
        }

        public override void Deactivate(ref bool Cancel)
        {
            // The base call may set Cancel, so the check below runs after it.
            base.Deactivate(ref Cancel);

            if (!Cancel)
            {
                SaveSettings();
            }
        }
        public override void SaveSettings()
        {
            _dailyTimeLogger.SaveSettings();
            // The control's settings are saved first, then the base view's.
            base.SaveSettings();
        }

        public override void PerformAction(object action)
        {
            // Unboxing throws InvalidCastException if action holds anything other than an Actions
            // value or its underlying type.
            Actions viewAction = (Actions)action;

            switch (viewAction)
            {
                case Actions.DeleteTimeEntry:
                        _dailyTimeLogger.DeleteSelectedTimeLog();
                    break;
                default:
                    base.PerformAction(action);
                    break;
            }
        }

        /// <summary>
        /// This is assigned once in the constructor, and the private setter keeps outside code from
        /// replacing it.
        /// </summary>
        public IUpdateActions UpdateViewActions { get; private set; }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components are disposed only on an explicit Dispose, not on a finalizer pass.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._dailyTimeLogger = new DailyTimeLogger();
            this.SuspendLayout();
            // 
            // _dailyTimeLogger
            // 
            this._dailyTimeLogger.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dailyTimeLogger.Location = new System.Drawing.Point(0, 0);
            this._dailyTimeLogger.Name = "_dailyTimeLogger";
            this._dailyTimeLogger.Size = new System.Drawing.Size(624, 331);
            this._dailyTimeLogger.TabIndex = 0;
            // 
            // DailyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Controls.Add(this._dailyTimeLogger);
            this.Name = "DailyView";
            this.Size = new System.Drawing.Size(624, 331);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
