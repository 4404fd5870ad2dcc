/*
 * Presenter contract: views a domain object, tracks a dirty flag, saves or clears, exposes its
 * IPage, and raises dirty, saved and canceled events.
 */
namespace ALBEZO.Common.GUI
{
	using Solvetix.Core.Interfaces;

	//----------------------------------------
	public interface IPresenter
	//----------------------------------------
	{
		event AfterSetDirtyEventHandler AfterSetDirty;
		event AfterEntitySavedEventHandler AfterEntitySaved;
		event AfterEntityCanceledEventHandler AfterEntityCanceled;

		void View(IDomainObject objectToView);

		bool Save(object treeNode);

		bool DoSave();

		void Clear();

		bool IsDirty
		{
			get;
			set;
		}

		IPage Viewer
		{
			get;
		}

		void DeteteTimeEntry();

		void AddTimeEntry();
	}
}
