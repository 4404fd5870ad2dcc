/*
 * Hosts timesheet panes as tabs and forwards view lifecycle calls (close checks, validation,
 * actions, settings, activation) to the currently active pane. The constructor localizes the view
 * and hooks the tab control, so a tab switch is vetoed whenever the active pane refuses to close.
 * SelectPane deactivates the current pane first and abandons the switch if that pane sets the
 * cancel flag. After any successful change, SelectedIndexChanged copies the new tab index into
 * ActivePaneIndex, which keeps ActivePane in step with the visible tab.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using ALBEZO.Localization;
using ALBEZO.BusinessLogic;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessLogic.Entities;
using Rensatix.Windows.UI.Framework;
using ALBEZO.Controls;
using ALBEZO.Common;

namespace ALBEZO.Modules
{
    public class TimesheetView : TabSetView
    {
        private ImageList _imgMain;
        /// <summary>
        /// Looks up a localized string by name, scoped to the TimesheetView type.
        /// </summary>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(TimesheetView), name);
        }

        private System.ComponentModel.IContainer components = null;
        public TimesheetView() : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The button texts are assigned after Translate, so these values are the ones the
            // buttons end up showing.
            GlobalizatorRegisrty.Globalizator.Translate(this);
            
            this.btnCancel.Text = GetString("btnCancel");
            this.btnOK.Text = GetString("btnOK");
            base.TabSetControl.Selecting += new TabControlCancelEventHandler(TabSetControl_Selecting);
            base.TabSetControl.SelectedIndexChanged += new EventHandler(TabSetControl_SelectedIndexChanged);
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled,String.Format("TimesheetView .ctor called"));

        }

        private void  TabSetControl_Selecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e)
        {
            // Cancelling here keeps the current tab selected when the active pane reports it
            // cannot close.
            e.Cancel = !this.CanClose();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimesheetView));
            this._imgMain = new System.Windows.Forms.ImageList(this.components);
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabSetControl
            // 
            this.innerTabControl.ImageList = this._imgMain;
            // 
            // _imgMain
            // 
            this._imgMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgMain.ImageStream")));
            this._imgMain.TransparentColor = System.Drawing.Color.Transparent;
            this._imgMain.Images.SetKeyName(0, "");
            this._imgMain.Images.SetKeyName(1, "");
            this._imgMain.Images.SetKeyName(2, "");
            this._imgMain.Images.SetKeyName(3, "");
            // 
            // TimesheetView
            // 
            this.Name = "TimesheetView";
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        public override bool CanClose()
        {
            // Closing and validation depend entirely on the active pane; the view adds no checks
            // of its own.
            return this.ActivePane.CanClose();
        }
        public override bool Validate()
        {
            return this.ActivePane.Validate();
        }

        public override void ShowAt(int defaultTab)
        {
            // A default tab of -1 is treated as the first tab, so a call with -1 also logs 0.
            if (defaultTab == -1)
                defaultTab = 0;
            if (this.Panes.Count > 0)
            {
                // When there are at least two panes and the requested tab is not index 1, the pane
                // at index 1 is activated before the requested tab is selected.
                if (defaultTab != 1 && this.Panes.Count > 1)
                    (this.Panes[1]).Activate();
                this.SelectPane(defaultTab, false);
                // Sets the index directly as well, so ActivePaneIndex matches defaultTab whether
                // or not SelectPane changed the selection.
                this.ActivePaneIndex = defaultTab;
            }
            Show();
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled,String.Format("TimesheetView, ShowAt(int defaultTab) called, TabIndex: {0}",defaultTab));
        }
        public override void PerformAction(object action)
        {
            // With no active pane, the action falls back to the base view's handling.
            if (this.ActivePane != null)
                this.ActivePane.PerformAction(action);
            else
                base.PerformAction(action);
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled,String.Format("TimesheetView, PerformAction(object action) called, object: {0}", action.ToString()));
        }
        public override void SaveSettings()
        {
            if (this.ActivePane != null)
                this.ActivePane.SaveSettings();
        }

        public override void Activate()
        {
            if (this.ActivePane != null)
                 this.ActivePane.Activate();
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled,String.Format("TimesheetView, Activate() called, ActivePane: {0}", this.ActivePane));
        }

        public override void Deactivate(ref bool Cancel)
        {
            // Cancel is passed by reference, so the pane can veto the deactivation and the caller
            // sees its decision.
            if (this.ActivePane != null)
                 this.ActivePane.Deactivate(ref Cancel);
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled,String.Format("TimesheetView, Deactivate called, ActivePane: {0}", this.ActivePane));
            
        }

        public override bool SelectPane(int index, bool hide)
        {
            bool cancel =false;
            if (this.ActivePane != null)
            {
                // Reselecting the current tab does not deactivate its pane.
                if (this.TabSetControl.SelectedIndex != index)
                    this.ActivePane.Deactivate(ref cancel);
            }
            // The cancel flag can only be set when there is an active pane, so ActivePane is
            // non-null in this branch.
            if (cancel)
            {
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled,String.Format("TimesheetView, SelectPane called, ActivePane: {0}, index/hide {1}/{2}",this.ActivePane.ToString(),index,hide));
                return false;
            }
            return base.SelectPane (index, hide);
        }
        private void TabSetControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedTab is null when no tab is selected, which keeps ActivePaneIndex from taking
            // that index.
            if (this.TabSetControl.SelectedTab != null)
            {
                this.ActivePaneIndex = TabSetControl.SelectedIndex;
            }
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled,String.Format("TimesheetView, TabSetControl_SelectedIndexChanged called, ActivePaneIndex {0}",ActivePaneIndex));
        }

    }
}
