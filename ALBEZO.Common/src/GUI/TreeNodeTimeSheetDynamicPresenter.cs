/*
 * Shows the page registered for an entity's runtime type inside a panel, and passes customer,
 * project and task add and delete commands on to the current main page. ShowPage looks up both the
 * page and the presenter by entity.GetType() in the Hashtables inherited from
 * TreeNodeDynamicPresenter. The constructor starts both tables empty, and a type with no page
 * registered yields a null page, which then throws on first use.
 */
using System;
using Solvetix.Core.Interfaces;
using System.Windows.Forms;
using System.Collections;

namespace ALBEZO.Common.GUI
{
    public class TreeNodeTimeSheetDynamicPresenter : TreeNodeDynamicPresenter
    {
        #region Constructor

        public TreeNodeTimeSheetDynamicPresenter(Panel panel)
        {
            _presenters = new Hashtable();
            _viewers = new Hashtable();
            _panel = panel;
        }

        #endregion

        #region Overrides

        public override void ShowPage(IDomainObject entity)
        {
            IPage page = (IPage)_viewers[entity.GetType()];

            IPresenter presenter;
            // If the page for this type is already the panel's first control, it is reused without
            // clearing the panel, and only the entity shown changes.
            if (_panel.Controls.Count > 0 && page.Equals(_panel.Controls[0]))
            {
                presenter = (IPresenter)_presenters[entity.GetType()];
                if (presenter != null)
                    presenter.View(entity);
                else
                {
                    // With no presenter for the type, the page is shown with a null entity.
                    page.View(null);
                }
            }
            else
            {
                // Only this branch sets NavigationHelper.CurrentPresenter; the reuse branch above
                // leaves it unchanged.
                _panel.Controls.Clear();

                // The control is added to form
                page.Dock = DockStyle.Fill;
                // Setting Parent adds the page to the panel's Controls, so on the next call it is
                // Controls[0] for the reuse check.
                page.Parent = _panel;
                page.Visible = true;

                presenter = (IPresenter)_presenters[entity.GetType()];
                if (presenter != null)
                {
                    presenter.View(entity);
                    NavigationHelper.CurrentPresenter = presenter;
                }
                else
                {
                    page.View(null);
                }
            }
        }

        /// <summary>
        /// Each of these commands is forwarded only when a main page is set; otherwise it does
        /// nothing.
        /// </summary>
        public override void AddCustomer()
        {
            if(NavigationHelper.CurrentMainPage != null)
                NavigationHelper.CurrentMainPage.AddCustomer();
        }

        public override void DeleteCustomer()
        {
            if(NavigationHelper.CurrentMainPage != null)
                NavigationHelper.CurrentMainPage.DeleteCustomer();
        }

        public override void AddProject()
        {
            if(NavigationHelper.CurrentMainPage != null)
                NavigationHelper.CurrentMainPage.AddProject();
        }

        public override void DeleteProject()
        {
            if(NavigationHelper.CurrentMainPage != null)
                NavigationHelper.CurrentMainPage.DeleteProject();
        }

        public override void AddTask()
        {
            if(NavigationHelper.CurrentMainPage != null)
                NavigationHelper.CurrentMainPage.AddTask();
        }

        public override void DeleteTask()
        {
            if(NavigationHelper.CurrentMainPage != null)
                NavigationHelper.CurrentMainPage.DeleteTask();
        }
        #endregion
    }
}
