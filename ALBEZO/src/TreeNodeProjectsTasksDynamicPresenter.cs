/*
 * Switches the shared panel to the page registered for the entity's exact runtime type, then lets
 * that type's presenter, if one was registered, view the entity. Lookups use GetType(), so
 * base-type registrations are not matched.
 */
using System;
using System.Windows.Forms;
using System.Collections;

using ALBEZO.Controls;
using Solvetix.Core.Interfaces;
namespace ALBEZO.GUI
{
    public class TreeNodeProjectsTasksDynamicPresenter : TreeNodeDynamicPresenter
    {

        //constructor
        public TreeNodeProjectsTasksDynamicPresenter(Panel panel)
        {
            _presenters = new Hashtable();
            _viewers = new Hashtable();
            _panel = panel;
        }

        public override void ShowPage(IDomainObject entity)
        {
            _panel.SuspendLayout();

            IPage page = (IPage)_viewers[entity.GetType()];
            IPresenter presenter = (IPresenter)_presenters[entity.GetType()];

            Control pageControl = (Control)page;


            // A page already showing skips hiding and resizing, so reselecting it only calls View
            // again.
            bool alreadyVisible = false;
            if(_panel.Controls.Contains(pageControl) && pageControl.Visible)
                alreadyVisible =true;

            if (!alreadyVisible)
            {


                foreach (Control control in this._panel.Controls)
                    control.Hide();

                page.SetSize();
                page.Show();
            }

            // Types registered with the page-only overload just get their page shown.
            if (presenter != null)
                presenter.View(entity);

            _panel.ResumeLayout();
        }
    }
}
