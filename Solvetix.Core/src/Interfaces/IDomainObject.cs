using System;
using System.Collections;

namespace Solvetix.Core.Interfaces {

	/// <summary>
	/// Defines base interface for all domain objects persisted via Solvetix
	/// </summary>
	public interface IDomainObject {
		object ID {
			get;
			set;
		}
		IDomainObject Parent{
			get;
			set;
		}
		InnerObjectStatusEnum ObjectStatus {
			get;
			set;
		}
		bool HasChildrenOfType(Type objectType);
		/// <summary>
		/// Used with HasChildrenOfType to check which child types this object may own.
		/// </summary>
		IList SupportedChildrenTypes {
			get;
		}
		// specifies the type of this object's immediate parent
		Type ParentType {
			get;
		}
		IDomainObjectList GetHolder();
		// The interface supplies UniqueObjectKey, a consistent identifier of the object that
		// remains the same on different machines, in different processes. The identifer then can
		// is and can be used for reconstituting distributed objects
		Guid UniqueObjectKey {
			get;
		}
	}

	/// <summary>
	/// Defines simple list of domain objects
	/// </summary>
	public interface IDomainObjectList : IList {
		/// <summary>
		/// Passed by ref, so the list may replace the reference the caller holds.
		/// </summary>
		void OnObjectRemoved(ref IDomainObject objectToRemove);
	}

	/// <summary>
	/// Facilitates loading object references in a generic way.
	/// You need to return a list of domain objects built using the passed reference description.
	/// </summary>
	public interface ILoaderStrategy {
		/// <summary>
		/// thisObject is by ref, so a strategy may replace the owner reference during loading.
		/// </summary>
		IDomainObjectList LoadReference(ref PersistentObjectBase thisObject,Mapping.ReferenceDescription descriptor);
	}

	public enum InnerObjectStatusEnum {
		/// <summary>
		/// New is the default value, so an uninitialised status reads as New.
		/// </summary>
		New = 0,
		Loading,
		Loaded,
		Saving
	}

	// IFileHelper interface is used in case when persistent objects
	// have attributes specifying they must be persisted/retrieved from flat file
	// containing one record/object.
	// In this case a persistent object needs to reply to IFileHelper.GetFilePath
	public interface IFileHelper {
		string GetFilePath(string fileName);
	}
}
