/*
 * Keeps views by navigation item path and adds or removes them in their module instance's Views
 * list. It also forwards KeyDown from a whole control tree to Shell.SKeyDown.
 */
using System.Windows.Forms;
using System.Collections;

namespace Rensatix.Windows.UI.Framework
{
	public enum CacheOptions { Cache, NoCache,
		// the names the modules' descriptions give
		Static = Cache, Very = Cache, None = NoCache, Dynamic = NoCache, Never = NoCache, Factory = NoCache, AlwaysLoad = NoCache }

	public class ViewManager
	{
		/// <summary>
		/// Holds each control's handler so that UnSubscribeEvents can detach the same delegate.
		/// </summary>
		private Hashtable events;
		private Control landSite;
		private Hashtable views;
		public ViewManager(Control landingSite)
		{
			this.landSite = landingSite;
			this.views = new Hashtable();
			this.events = new Hashtable();
		}

		#region Public Methods

        /// <summary>
        /// Recurses through child controls that exist at call time; controls added later are not
        /// subscribed. Hashtable.Add throws if a control is already subscribed, which stops the
        /// walk partway.
        /// </summary>
        public void SubscribeEvents(Control ctrl)
        {
            KeyEventHandler h = new KeyEventHandler(ctrl_KeyDown);
            this.events.Add(ctrl, h);
            ctrl.KeyDown += h;
            foreach (Control control in ctrl.Controls)
            {
                this.SubscribeEvents(control);
            }
        }

        public void UnSubscribeEvents(Control ctrl)
        {
            // A control with no entry stops the descent, so its children are left subscribed.
            if (this.events.ContainsKey(ctrl))
            {
                KeyEventHandler h = (KeyEventHandler)this.events[ctrl];
                ctrl.KeyDown -= h;
                this.events.Remove(ctrl);
                foreach (Control control in ctrl.Controls)
                {
                    this.UnSubscribeEvents(control);
                }
            }
        }

        private void ctrl_KeyDown(object sender, KeyEventArgs e)
        {
			Shell.SKeyDown(sender, e);
        }

		public BaseView FindView(string name)
		{
			// Returns null both for an unknown path and for one cleared by UnregisterView.
			return (views[name] as BaseView);
		}

		private BaseView lastView=null;
		public BaseView LastView
		{
			get { return lastView; }
			set { lastView = value; }
		}


		public void RegisterView(NavigationItem navItem,BaseView view)
		{
			view.NavigationItem=navItem;
			// A second view with the same path replaces the first in this table, but the first
			// stays in the module's Views list.
			views[navItem.ItemPath] = view;
			if (navItem.Module.ModuleInstance!=null)
				navItem.Module.ModuleInstance.Views.Add(view);
		}
		public void UnregisterView(BaseView view)
		{
			if (view.NavigationItem!=null)
			{
				// The key is kept with a null value instead of being removed.
				views[view.NavigationItem.ItemPath] = null;
				if (view.NavigationItem.Module.ModuleInstance!=null)
					view.NavigationItem.Module.ModuleInstance.Views.Remove(view);
			}
		}


		#endregion Public Methods

		#region Accessor
		public Control LandingSite
		{
			get { return landSite; }
		}	

		#endregion Accessor
	}
}
