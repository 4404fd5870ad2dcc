/*
 * Shows the page registered for the entity's exact runtime type in the shared panel, hiding every
 * page first only if it is not already visible, then passes the entity to that type's presenter
 * when one exists.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using ALBEZO.Controls;
using Solvetix.Core.Interfaces;

namespace ALBEZO.GUI
{
    public class TreeNodeTimeSheetDynamicPresenter : TreeNodeDynamicPresenter
    {

        //constructor
        public TreeNodeTimeSheetDynamicPresenter(Panel panel)
        {
            _presenters = new Hashtable();
            _viewers = new Hashtable();
            _panel = panel;
        }

        public override void ShowPage(IDomainObject entity)
        {
            _panel.SuspendLayout();

            IPage page = (IPage)_viewers[entity.GetType()];
            Control pageControl = (Control)page;


            bool alreadyVisible = false;
            if (_panel.Controls.Contains(pageControl) && pageControl.Visible)
                alreadyVisible = true;

            if (!alreadyVisible)
            {
                foreach (Control control in this._panel.Controls)
                    control.Hide();
            }

            IPresenter presenter = (IPresenter)_presenters[entity.GetType()];

            // Show runs whether or not the page was visible, and no SetSize call is made here.
            page.Show();
            _panel.ResumeLayout();

            // View runs after layout resumes.
            if (presenter != null)
                presenter.View(entity);
        }
    }
}
