/*
 * View that holds several child panes in a ViewList and shows one active pane at a time.
 * SelectPane asks the current pane to close and deactivate before switching. Validation,
 * persisting and initialization run across all registered panes, while Cancel and Save go to the
 * active pane only.
 */
using System;
using System.Windows.Forms;

namespace Rensatix.Windows.UI.Framework
{
	public class MultipaneView : BaseView
	{
		#region Constructors
		public MultipaneView() : base()
		{
			InitializeComponent();
			panes = new ViewList();
		}
		#endregion

		#region Public Methods
		public override void Cancel()
		{
			base.Cancel();
			if (ActivePane != null)
				ActivePane.Cancel();
		}

		public override bool CanClose()
		{
			// base.CanClose already calls the overridden ValidateAll and PersistAll, so each
			// pane's Validate and Persist can run twice here.
			bool res = base.CanClose();
			if (!ValidateAll())
				return false;
			if (!PersistAll())
				res = false;			
			return res;
		}
		
		public override void Close(ref bool Cancel)
		{
			// The base Close calls CanClose again before unregistering and hiding the view.
			Cancel = !CanClose();

			if (!Cancel)
				base.Close(ref Cancel);
		}
		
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

		public override void InitializeAll()
		{
			foreach (BaseView pane in panes)
				pane.Initialize();
		}
		
		public override void OnHide()
		{
			base.OnHide();
			
			bool Cancel = false;
			if (activePane != null)
				activePane.Deactivate(ref Cancel);
		}
		
		public override bool PersistAll()
		{
			bool res = true;
			// Every pane's Persist runs even after one fails; the result is false if any of them
			// failed.
			foreach (BaseView pane in panes)
				if (!pane.Persist())
					res = false;
			return res;
		}
		
		public override void RegisterPane(BaseView pane)
		{
			this.panes.Add(pane);
			pane.ParentView = this;
			// The pane is detached here; SelectPane and derived views decide where it is shown.
			pane.Parent = null;
		}
		
		public override void Save()
		{
			base.Save();
			if (ActivePane != null)
				ActivePane.Save();
		}

		public virtual bool SelectPane(int paneIndex, bool hide)
		{
			if (activePane != null)
			{
				if (!activePane.CanClose())
					return false;
				bool Cancel = false;
				activePane.Deactivate(ref Cancel);
				if (Cancel)
					return false;
			}
			
			// An out-of-range index, such as -1, hides the current pane when hide is set and
			// leaves no active pane.
			if ((paneIndex >= 0) && (paneIndex < panes.Count))
			{
				activePaneIndex = paneIndex;
				// Reselecting the pane that is already active does not hide it.
				if (hide && (activePane != null) && (activePane != panes[paneIndex]))
					activePane.Hide();
				activePane = panes[paneIndex];
				activePane.Activate();
				activePane.Visible = true;
				return true;
			}
			else
			{
				if (hide && (activePane != null))
					activePane.Hide();
				activePaneIndex = -1;
				activePane = null;
				return false;
			}
		}

		public override void UnregisterPane(BaseView pane)
		{
			this.panes.Remove(pane);
		}
		
		public override bool ValidateAll()
		{
			foreach (BaseView pane in panes)
				if (!pane.Validate())
					return false;
			return true;
		}
		#endregion

		#region Private Methods
		private void InitializeComponent()
		{
			// 
			// MultipaneView
			// 
			components = new System.ComponentModel.Container();

		}
		#endregion

		#region Public Properties
		public BaseView ActivePane
		{
			set { activePane = value; }
			get { return activePane; }
		}
		
		public int ActivePaneIndex
		{
			set { activePaneIndex = value; }
			get { return activePaneIndex; }
		}
		
		public ViewList Panes { get { return panes; } }
		#endregion

		#region Fields
		private BaseView activePane = null;
		private int activePaneIndex = -1;
		private System.ComponentModel.Container components = null;
		private ViewList panes = null;
		#endregion
	}
}
