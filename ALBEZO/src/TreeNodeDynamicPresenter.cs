/*
 * Maps domain object types to presenters and pages, keeping every registered page inside one
 * shared panel, hidden until a subclass's ShowPage shows one. Subclasses create both tables and
 * the panel.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using ALBEZO.Controls;
using Solvetix.Core.Interfaces;
namespace ALBEZO.GUI
{
    public abstract class TreeNodeDynamicPresenter
    {
        protected Hashtable _presenters;
        protected Hashtable _viewers;
        protected Panel _panel;
        
        public abstract void ShowPage(IDomainObject entity);

        /// <summary>
        /// Layout is suspended so the panel lays out once after adding, sizing and hiding; the page
        /// must also be a Control or the cast throws.
        /// </summary>
        public void InitPanel(IPage page)
        {
            _panel.SuspendLayout();
            Control control = (Control)page;
            _panel.Controls.Add(control);
            page.SetSize();
            page.Hide();
            _panel.ResumeLayout();
        }

        public virtual Control CurrentPage()
        {
            foreach (Control control in _panel.Controls)
                if (control.Visible)
                    return control;

            return null;
        }

        public virtual void RegisterPresenter(Type entity, IPresenter presenter, IPage page)
        {
            _presenters[entity] = presenter;
            _viewers[entity] = page;
            InitPanel(page);
        }

        public virtual void RegisterPresenter(Type entity, IPage page)
        {
            _viewers[entity] = page;
            InitPanel(page);
        }

    }
}
