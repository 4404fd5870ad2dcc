/*
 * Base user control for views shown in the shell's landing site. Show docks the view into
 * Shell.ViewManager.LandingSite and calls OnShow, while Close asks CanClose, which validates and
 * then persists, before unregistering and hiding the view. Most members are virtual hooks that
 * return success or do nothing, and RegisterPane and UnregisterPane throw ImplementationException
 * unless a derived class overrides them. isDeactivated starts true and is toggled by Activate and
 * Deactivate.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rensatix.Windows.UI.Framework
{
	public class BaseView : UserControl
	{
		#region Constructors
		public BaseView()
		{
			components = null;
			isDeactivated = true;
			navigationItem = null;
			InitializeComponent();			
			caption = "";
			// Initialize is virtual and called from the constructor, so a derived override runs
			// before the derived constructor body.
			Initialize();
			Parent = null;
		}
		public BaseView(string caption) 
		{
			components = null;
			isDeactivated = true;
			navigationItem = null;
			InitializeComponent();			
			this.caption = caption;
			Initialize();
			Parent = null;
		}
		#endregion

		#region Public Methods
		
		public virtual void Activate()
		{
			isDeactivated = false;
		}
		
		public virtual void Cancel()
		{
		}
		
		public virtual bool CanClose()
		{
			// Short-circuit: PersistAll runs only when ValidateAll succeeds, so invalid data is
			// not persisted.
			return ValidateAll() && PersistAll();
		}
		
		public virtual void Close(ref bool Cancel)
		{
			// When CanClose fails, Cancel keeps whatever value the caller passed in.
			if (CanClose())
			{
				Shell.ViewManager.UnregisterView(this);
				Cancel = false;
				this.Hide();
			}
		}
		
		public virtual void Deactivate(ref bool Cancel)
		{
			Cancel = false;
			isDeactivated = true;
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
		
		public void Hide()
		{
			OnHide();
			if ((this.Parent != null) && (Shell.ViewManager != null))
			{
				if (this.Parent != null)
				{
					// Clears every control of the parent, not only this view, and only when the
					// shell's ViewManager exists.
					this.Parent.Controls.Clear();
				}
				this.Parent = null;
			}
			this.Visible = false;
		}
		
		public virtual bool Initialize()
		{
			return true;
		}

		public virtual void InitializeAll()
		{
		}
		
		public virtual void OnHide()
		{
		}
		
		public virtual void OnShow()
		{
		}
		
		public virtual void PerformAction(object action)
		{
		}
		
		public virtual bool Persist()
		{
			return true;
		}
		
		public virtual bool PersistAll()
		{
			return true;
		}
		
		public virtual void RegisterPane(BaseView pane)
		{
			throw new ImplementationException("RegisterPane() method of BaseView must be implemented in the derived class!");
		}
	
		public virtual void RestoreSettings()
		{
		}
		
		public virtual void Save()
		{
		}
		
		public virtual void SaveSettings()
		{
		}
		
		public void Show()
		{
			this.Visible = true;
			Shell.ViewManager.LandingSite.Controls.Add(this);
			this.Dock = DockStyle.Fill;
			this.BringToFront();
			// OnShow runs after the view is already visible, docked and on top.
			OnShow();
		}
		
		public virtual void UnregisterPane(BaseView pane)
		{
			throw new ImplementationException("UnregisterPane() method of BaseView must be implemented in the derived class!");
		}
		
		public virtual bool Validate()
		{
			return true;
		}
		
		public virtual bool ValidateAll()
		{
			return true;
		}
		#endregion
		
		#region Private Methods
		#endregion

		private void InitializeComponent()
		{
			// 
			// BaseView
			// 
			this.Name = "BaseView";
			this.Size = new Size(344, 304);

		}

		#region Public Properties
		public string Caption
		{
			get { return caption; }
			set { caption = value; }
		}
		
		public NavigationItem NavigationItem
		{
			set { navigationItem = value; }
			get { return navigationItem; }
		}
		
		public BaseView ParentView
		{
			get { return parentView; }
			set { parentView = value; }
		}
		#endregion

		#region Fields
		private string caption;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Views start deactivated; Activate clears this and Deactivate sets it again.
		/// </summary>
		protected bool isDeactivated;
		private NavigationItem navigationItem;
		private BaseView parentView = null;
		#endregion
	}
}
