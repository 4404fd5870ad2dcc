/*
 * View that hosts at most one child pane. ValidateAll and PersistAll combine the base results,
 * which are always true, with the pane's own Validate and Persist, and InitializeAll reinitializes
 * the pane.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rensatix.Windows.UI.Framework
{
	public class SinglepaneView : BaseView
	{
		public SinglepaneView()
		{
			InitializeComponent();
		}
		
		public override bool CanClose()
		{
			return base.CanClose();
		}
		
		public override void Close(ref bool Cancel)
		{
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
			base.InitializeAll();
			if (pane != null)
				pane.Initialize();
		}

		private void InitializeComponent()
		{
			// 
			// SinglepaneView
			// 
			this.Name = "SinglepaneView";
			this.Size = new Size(328, 328);
		}
		
		public override bool PersistAll()
		{
			bool res = base.PersistAll();
			// A null pane counts as success.
			if ((pane != null) && (!pane.Persist()))
				res = false;
			return res;
		}
		
		public override void RegisterPane(BaseView pane)
		{
			// Registering replaces any earlier pane and detaches the new one from its parent;
			// placing it is left to derived views such as EmptyView.
			this.pane = pane;
			pane.Parent = null;
		}
		
		public override void UnregisterPane(BaseView pane)
		{
			base.UnregisterPane (pane);
			if (this.pane == pane) 
				this.pane = null;
		}
		
		public override bool ValidateAll()
		{
			bool res = base.ValidateAll();
			if ((pane != null) && (!pane.Validate()))
				res = false;
			return res;
		}

		#region Public Properties
		public BaseView Pane { get { return pane; } }
		#endregion
		
		#region Fields
		protected BaseView pane;
		private System.ComponentModel.Container components = null;
		#endregion
	}
}
