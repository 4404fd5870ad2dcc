/*
 * Declares the contract a presenter keeps: show a domain object, save against a tree node, clear,
 * track a dirty flag and expose its page, plus three events that each pass the raising presenter.
 */
using System;
using Solvetix.Core.Interfaces;
using ALBEZO.Controls;

namespace ALBEZO.GUI
{
    public delegate void AfterSetDirtyEventHandler(IPresenter sender);
    public delegate void AfterEntitySavedEventHandler(IPresenter sender);
	public delegate void AfterEntityCanceledEventHandler(IPresenter sender);

    public interface IPresenter
    {
		event AfterSetDirtyEventHandler AfterSetDirty;
		event AfterEntitySavedEventHandler AfterEntitySaved;
		event AfterEntityCanceledEventHandler AfterEntityCanceled;

        void View(IDomainObject objectToView);
        Boolean Save(Object treeNode);
        void Clear();
        Boolean IsDirty { get; set; }
        IPage Viewer { get;}
    }
}
