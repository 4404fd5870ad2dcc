/*
 * Single-pane view whose only content is a fill-docked panel. A registered pane is stored by
 * SinglepaneView and then docked to fill that panel.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rensatix.Windows.UI.Framework
{
	public class EmptyView : SinglepaneView
	{
		public EmptyView()
		{
			InitializeComponent();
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
		
		private void InitializeComponent()
		{
			this.mainPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// mainPanel
			// 
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Location = new System.Drawing.Point(0, 0);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(304, 280);
			this.mainPanel.TabIndex = 0;
			this.Controls.Add(this.mainPanel);
			// 
			// EmptyView
			// 
			this.Name = "EmptyView";
			this.Size = new System.Drawing.Size(304, 280);
			this.ResumeLayout(false);
		}
		
		public override void RegisterPane(BaseView pane)
		{
			// The base stores the pane and clears its Parent before it is moved into mainPanel.
			base.RegisterPane (pane);
			this.Pane.Parent = mainPanel;
			this.Pane.Dock = DockStyle.Fill;
		}

		#region Fields		
		protected System.Windows.Forms.Panel mainPanel;
		private System.ComponentModel.Container components = null;
		#endregion
	}
}
