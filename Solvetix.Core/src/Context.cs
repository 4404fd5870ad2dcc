using System;
using System.Collections;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;

namespace Solvetix.Core
{
	/// <summary>
	/// Represents a transactional context. A transactional context is a
	/// 'tag' that 'do or die' operation that can be used on a fine grained
	/// level. This means that for example lets say you have an aggregate hierarchy of
	/// objects. When you change a value in an object, and inside a transactional
	/// context, when you call Commit() afterwards, only this object is submitted,
	/// and not the entire hierarchy. Another scenario would be adding an object
	/// inside a transactional context to a reference list. When you would call
	/// Commit() this newly created object will only be submitted.
	/// </summary>
	public class Context
	{
		/// <summary>
		///  Allowed states of an object inside a transactional context.
		/// </summary>
		public enum ContextStateEnum {Ready, Commit, Rollback}
		/// <summary>
		/// Object state inside a transactional context
		/// </summary>
		public enum StateEnum {New, Changed, Removed}

		/// <summary>
		/// Class representation of an entry inside a context entry collection.
		/// </summary>
		protected class ContextEntry
		{
			/// <summary>
			/// <see cref="Entry"/>
			/// </summary>
			private IDomainObject _object;
			/// <summary>
			/// <see cref="ObjectState"/>
			/// </summary>
			private StateEnum _state;
			/// <summary>
			/// <see cref="IsProcessed"/>
			/// </summary>
			private bool _isProcessed;

			/// <summary>
			/// Indicates whether the entry has been processed
			/// </summary>
			public bool IsProcessed
			{
				get{return _isProcessed;}
				set{_isProcessed = value;}
			}

			/// <summary>
			/// Object state property
			/// </summary>
			public StateEnum ObjectState
			{
				get{return _state;}
			}
			
			/// <summary>
			/// Target Entry. <see cref="IDomainObject"/>
			/// </summary>
			public IDomainObject Entry
			{
				get{return _object;}
			}
			/// <summary>
			/// Represents a <see cref="IDomainObject"/> with an associated <see cref="StateEnum"/>
			/// </summary>
			public ContextEntry(ref IDomainObject domainObj,StateEnum objectState)
			{
				_state = objectState;
				_isProcessed = false;

				_object = domainObj;
			}
		}

		/// <summary>
		/// Represents a collection of <see cref="ContextEntry"/> objects
		/// </summary>
		protected class ContextEntryCollection:ArrayList
		{
			/// <summary>
			/// Removes a <see cref="ContextEntry"/> object containing the
			/// given <see cref="IDomainObject"/>
			/// </summary>
			/// <param name="obj"></param>
			public void Remove(ref IDomainObject obj)
			{
				// Only the first entry holding this object is removed; the loop stops right after,
				// so the list is never changed while it is still being enumerated.
				foreach(ContextEntry entry in this)
					if (entry.Entry == obj)
					{
						base.Remove(entry);
						break;
					}
			}
			
			/// <summary>
			/// Indicates wether a entry is contained in the collection or not
			/// </summary>
			/// <param name="item"></param>
			/// <param name="state"></param>
			/// <returns></returns>
			public bool Contains(ref IDomainObject item,StateEnum state)
			{
				// Matching is by reference and state together, so an object registered twice in
				// different states answers true only for the state asked about.
				foreach(ContextEntry entry in this)
					if (entry.Entry == item && entry.ObjectState == state)
					{
						return true;
					}
				return false;
			}

			/// <summary>
			/// Adds a context entry to the collection
			/// </summary>
			/// <param name="obj"></param>
			/// <param name="objectState"></param>
			/// <returns></returns>
			public int Add(ref IDomainObject obj,StateEnum objectState)
			{
				//prevent subject to be both new and removed
				if (objectState ==StateEnum.Removed)
					if (Contains(ref obj,StateEnum.Changed) || 
						Contains(ref obj,StateEnum.New))
						Remove(ref obj);
				// Apart from the removal case, duplicates are not filtered; registering the same
				// object twice as New adds two entries and Commit saves it twice.
				ContextEntry entry = new ContextEntry(ref obj,objectState);
				return base.Add(entry);
			}
		}

		/// <summary>
		/// Entries registered within this context
		/// </summary>
		protected ContextEntryCollection _items;
		/// <summary>
		/// see <see cref="State"/>
		/// </summary>
		private ContextStateEnum _state;
		/// <summary>
		/// see <see cref="CurrentMap"/>
		/// </summary>
		private IdentityMap _idmap;

		/// <summary>
		/// Returns a reference to the underlying map
		/// </summary>
		public IdentityMap CurrentMap
		{
			get{return _idmap;}
		}

		/// <summary>
		/// Returns the name of the data slot where the 
		/// context information is stored.
		/// </summary>
		protected static string DataSlotName
		{
			get{return "CurrentContext";}
		}

		/// <summary>
		/// Gets/Sets the state of the Context. This
		/// indicates wether a context is in a commit,
		/// rollback or ready mode.
		/// </summary>
		public ContextStateEnum State
		{
			get{return _state;}
			set{_state = value;}
		}

		/// <summary>
		/// Indicates wether the context contains an object in a
		/// certain state
		/// </summary>
		/// <param name="objectState"></param>
		/// <param name="obj"></param>
		/// <returns></returns>
		public bool ContainsObjectInState(StateEnum objectState,ref IDomainObject obj)
		{
			return _items.Contains(ref obj,objectState);
		}

		/// <summary>
		/// Constructs a new context object and maps it 
		/// to a map on the thread level
		/// </summary>
		public Context(ContextMap map):base()
		{
			_items = new ContextEntryCollection();
			_state = ContextStateEnum.Ready;
			// The context always works on its own ContextMap; a null map argument makes that map
			// sit on the global map, otherwise on the given one.
			_idmap = new ContextMap((IdentityMap)map);
            
			//if the data slot is already defined use that, otherwise create one
			System.LocalDataStoreSlot slot;
			// AllocateNamedDataSlot throws when the name is already allocated, so the catch
			// fetches the existing slot instead; either way this context becomes the thread's
			// current one, replacing any earlier context on this thread.
			try
			{
                slot = System.Threading.Thread.AllocateNamedDataSlot(DataSlotName);
                System.Threading.Thread.SetData(slot,this);
			}
			catch
			{
                slot = System.Threading.Thread.GetNamedDataSlot(DataSlotName);
                System.Threading.Thread.SetData(slot,this);
			}
		}
		
		/// <summary>
		/// Constructs a new context object and maps it 
		/// to a map on the thread level
		/// </summary>
		public Context():this(null){}

		/// <summary>
		/// Returns the current context.
		/// </summary>
		public static Context Current
		{
			get
			{
				LocalDataStoreSlot slot;
                // GetData returns null when no context was created on this thread, so callers of
                // Current must allow for null.
                slot = System.Threading.Thread.GetNamedDataSlot(DataSlotName);
				return (Context)System.Threading.Thread.GetData(slot);
			}
		}

		/// <summary>
		/// Registers a domain object as new object
		/// </summary>
		/// <param name="domainObj"></param>
		public virtual void RegisterNew(ref IDomainObject domainObj)
		{
			_items.Add(ref domainObj,StateEnum.New);
		}

		/// <summary>
		/// Registers a domain object as changed object
		/// </summary>
		/// <param name="domainObj"></param>
		public virtual void RegisterDirty(ref IDomainObject domainObj)
		{
			//if new do not regarded as dirty
			if (!this.ContainsObjectInState(StateEnum.New,ref domainObj))
				_items.Add(ref domainObj,StateEnum.Changed);
		}

		/// <summary>
		/// Registers a domain object as removed object
		/// </summary>
		/// <param name="domainObj"></param>
		public virtual void RegisterRemoved(ref IDomainObject domainObj)
		{
			//if new or dirty remove from collection
			bool isNew = this.ContainsObjectInState(StateEnum.New,ref domainObj);
			if (isNew || 
				this.ContainsObjectInState(StateEnum.Changed,ref domainObj))
				_items.Remove(ref domainObj);

			//objects that may already be stored are registered for deletion
			if (!isNew && !this.ContainsObjectInState(StateEnum.Removed,ref domainObj))
				_items.Add(ref domainObj,StateEnum.Removed);

			// The cast throws if SupportedChildrenTypes is not an ArrayList.
			ArrayList objTypes = (ArrayList)domainObj.SupportedChildrenTypes;

			foreach(Type objChildType in objTypes)
			{
				// Children are found only among objects already in this context's map; children
				// not loaded into the map are not registered as removed.
				IList objectList = _idmap.GetObjectListByParent(objChildType,domainObj);
				
				foreach(IDomainObject queryObj in objectList)
				{
					IDomainObject childObj = queryObj;
					//just remove it, will cascade automatically to the referenced objects
					RegisterRemoved(ref childObj);
				}
			}
		}

		/// <summary>
		/// Checks wether a removed object needs to be removed
		/// from the its holder collection
		/// </summary>
		/// <param name="domainObj"></param>
		private void ConditionalNotifyHolderList(ref IDomainObject domainObj)
		{
			//if it has belonged to a reference list remove object
			if (domainObj.GetHolder()!=null)
				domainObj.GetHolder().OnObjectRemoved(ref domainObj);
		}
		
		/// <summary>
		/// Submits all object changes that are
		/// associated with this context. <br/>
		/// If there are any errors during the commit,
		/// the object changes need to be rolled back: 
		/// <code>
		/// try
		/// {
		///		ctx.Commit();
		///		...additional code
		/// }
		/// catch
		/// {
		///		ctx.Rollback();
		/// }
		/// </code>
		/// </summary>
		public virtual void Commit()
		{
			// State stays Commit after the loop; nothing here sets it back to Ready.
			State = ContextStateEnum.Commit;

			// Entries are processed in registration order, so a child registered before its parent
			// is saved or deleted first.
			foreach(ContextEntry entry in _items)
			{
				IDomainObject item = entry.Entry;

				switch(entry.ObjectState)
				{
					case StateEnum.New:
					case StateEnum.Changed:
						// New and Changed both go through Save; the mapper decides between insert
						// and update.
						MapperRegistry.GetMapper(item.GetType()).Save(ref item);
						break;
					case StateEnum.Removed:
						MapperRegistry.GetMapper(item.GetType()).Delete(ref item);
						// The holder list is told only after the delete call returns, so a failed
						// delete leaves the object in its holder.
						ConditionalNotifyHolderList(ref item);
						break;
				}
			}

			// Clearing happens only after every entry succeeds; if a mapper throws, all entries
			// remain, including ones already saved, and Rollback works through them all.
			_items.Clear();
		}

		/// <summary>
		/// Undoes all user changes that are made within this context
		/// scope. Objects that were already committed are re-read from the
		/// store, all other objects are deleted.
		/// </summary>
		public virtual void Rollback()
		{
			State = ContextStateEnum.Rollback;

			foreach(ContextEntry entry in _items)
			{
				IDomainObject item = entry.Entry;

				// An object with no ID was never stored, so it cannot be reread and is discarded
				// through Delete instead; removed objects that already have an ID are reread as
				// well.
				if (item.ID != null)// was the object already commited to persistence store?
					MapperRegistry.GetMapper(item.GetType()).Reread(ref item);
				else
				{
					MapperRegistry.GetMapper(item.GetType()).Delete(ref item);
					ConditionalNotifyHolderList(ref item);
				}
			}
			_items.Clear();
		}

	}
}
