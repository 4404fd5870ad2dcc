using System;
using System.Collections;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;

namespace Solvetix.Core
{
	/// <summary>
	/// Represents a map which contains a collection of MapEntry objects.
	/// </summary>
	public class MapEntryCollection : ArrayList  
	{
		/// <summary>
		/// Determines the map key for a MapEntry
		/// </summary>
		/// <param name="queryMapObj"></param>
		/// <returns></returns>
		public static string GetKey(ref MapEntry queryMapObj)
		{
			// The key is the object's hash code as text; two distinct objects with equal hash
			// codes get the same key.
			return queryMapObj.EntryObject.GetHashCode().ToString();
		}

		/// <summary>
		/// Determines the map key for a IDomainObject
		/// </summary>
		/// <param name="queryObject"></param>
		/// <returns></returns>
		public static string GetKey(ref IDomainObject queryObject)
		{
			return ((object)queryObject).GetHashCode().ToString();
		}

		/// <summary>
		/// Returns wether the map contains the objet
		/// </summary>
		/// <param name="queryObject"></param>
		/// <returns></returns>
		public virtual bool Contains(ref IDomainObject queryObject)
		{
			lock(SyncRoot)
			{
				// Matched by the object itself, since two objects can share a hash-code key.
				foreach(MapEntry entry in this)
					if (Object.ReferenceEquals(entry.EntryObject,queryObject))
						return true;
			}
			return false;
		}

		/// <summary>
		/// Returns wether the map contains the object
		/// </summary>
		/// <param name="id"></param>
		/// <param name="objectType"></param>
		/// <returns></returns>
		public virtual bool Contains(object id,Type objectType)
		{
			// A null or empty-string ID means the object was never stored, so it can never be in
			// the map.
			if (id==null)
				return false;
			else if (id.GetType() == typeof(string) &&
				(string)id == String.Empty)
				return false;

			lock(SyncRoot)
			{
				foreach(MapEntry entry in this)
					if (entry.EntryObject.GetType() == objectType && 
						MapperBase.CompareIDs(entry.EntryObject.ID,id))
						return true;
			}
			return false;
		}

		/// <summary>
		/// Removes entry from the map.
		/// </summary>
		/// <param name="objectToRemove"></param>
		public virtual void Remove(ref object objectToRemove)
		{
			IDomainObject queryObj = (IDomainObject)objectToRemove;
			// Looks up by hash-code key; in a context collection a miss here borrows from the
			// parent map.
			MapEntry queryMapObj = this[GetKey(ref queryObj)];
			this.Remove(queryMapObj);
		}

		/// <summary>
		/// Removes entry from the map.
		/// </summary>
		/// <param name="objectType"></param>
		/// <param name="id"></param>
		public virtual void Remove(Type objectType,object id)
		{
			// A missing entry is ignored silently, since any exception from the lookup or removal
			// is swallowed.
			try
			{
				MapEntry queryObj = this[id,objectType];
				this.Remove(queryObj);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Indexer for map entry
		/// </summary>
		public virtual MapEntry this[string key]
		{
			get
			{
				lock(SyncRoot)
				{
					foreach(MapEntry entry in this)
						if (entry.ID == key)
							return entry;
				}
				return null;
			}
		}

		/// <summary>
		/// Indexer, looks up an item in the map collection based upon ObjectType + ObjectID
		/// The objectID can be a string or a long value.
		/// </summary>
		public virtual MapEntry this[object objectID,Type objectType]
		{
			get
			{
				lock(SyncRoot)
				{
					foreach(MapEntry entry in this)
						if (entry.EntryObject.GetType() == objectType && 
							MapperBase.CompareIDs(entry.EntryObject.ID,objectID))
							return entry;
				}
				return null;
			}
		}

        /// <summary>
        /// Adds a map entry to the map
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
		public int Add(ref MapEntry Value)
		{
			// This call binds to Contains(object id, Type objectType) with a null type rather than
			// to the reference overload.
			if (!this.Contains(Value.EntryObject))
			{
				int index = base.Add(Value);
				this[this.Count-1] = Value;
				return index;
			}
			// A duplicate returns 0, which cannot be told apart from a real insert at index 0.
			return 0;
		}

		/// <summary>
		/// Adds a domain object to the map
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override int Add(object obj)
		{
			IDomainObject queryObj = obj as IDomainObject;
			if (queryObj!=null)
			{
				MapEntry entry = new MapEntry(ref queryObj,GetKey(ref queryObj));
				return this.Add(ref entry);
			}
			return 0;
		}

		/// <summary>
		/// Constructs an empty map entry collection
		/// </summary>
		public MapEntryCollection()
		{
		}
	}

	/// <summary>
	/// Represents a read-only map that can be assigned as a
	/// parent object to a writable map.
	/// </summary>
	public class ContextMapEntryCollection : MapEntryCollection
	{
		/// <summary>
		/// The parent map is only read from; entries found there are cloned before being added
		/// here.
		/// </summary>
		private IdentityMap _parentMap;
		/// <summary>
		/// Contextual map entry collection
		/// </summary>
		/// <param name="map"></param>
		public ContextMapEntryCollection(IdentityMap map)
		{
			_parentMap = map;
		}

		/// <summary>
		/// Returns wether the map contains an object. It determines this
        /// by first checking its own map. When it does not contain it, it 
		/// checks the parent map assigned to this parent.
		/// </summary>
		/// <param name="queryObject"></param>
		/// <returns></returns>
		public override bool Contains(ref IDomainObject queryObject)
		{
			if (!base.Contains(ref queryObject))
				return _parentMap.Items.Contains(ref queryObject);
			return true;
		}

		/// <summary>
		/// Returns wether the map contains an object. It determines this
        /// by first checking its own map. When it does not contain it, it 
		/// checks the parent map assigned to this parent.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="objectType"></param>
		/// <returns></returns>
		public override bool Contains(object id,Type objectType)
		{
			if (!base.Contains(id,objectType))
				return _parentMap.Items.Contains(id,objectType);
			return true;
		}

		/// <summary>
		/// Indexer. The objects looked up are first matched against their own map.
		/// If no match was found, the object is found in the parent map and cloned
		/// into the context map. (This happens frequently when a context requests
		/// objects that are managed by the global map.)
		/// </summary>
		public override MapEntry this[string key]
		{
			get
			{
				MapEntry entry = base[key];
				if (entry!=null)
					return entry;
				else
				{
					// Returns null if the parent map lacks the key too.
					entry = _parentMap.Items[key];
					if (entry==null)
						return null;
					entry = entry.Clone();
					// The clone is cached here, so later lookups return the same copy and changes
					// to it never reach the parent's object.
					Add(ref entry);
					return entry;
				}
			}
		}
        
		/// <summary>
		/// Indexer. The objects looked up are first matched against their own map.
		/// If no match was found, the object is found in the parent map and cloned
		/// into the context map.
		/// </summary>
		public override MapEntry this[object objectID,Type objectType]
		{
			get
			{
				MapEntry entry = base[objectID,objectType];
				if (entry!=null)
					return entry;
				else
				{
					// Same as the key indexer: a miss in the parent map returns null.
					entry = _parentMap.Items[objectID,objectType];
					if (entry==null)
						return null;
					entry = entry.Clone();
					Add(ref entry);
					return entry;
				}
			}
		}
	}


	/// <summary>
	/// A identity map represents an database-in-memory.
	/// It will be operated on by a single-thread.
	/// All objects will be stored in a collection and will be
	/// resolved with queries that are performed against this collection.
	/// </summary>
	public class IdentityMap
	{
		private static IdentityMap _map;
		
		/// <summary>
		/// Reference to the global map. All top level contexts
		/// are mapped to the same global map. Child contexts
		/// are mapped into their own map space.
		/// </summary>
		public static IdentityMap GlobalMap
		{
			get
			{
				// Lazy creation without a lock; two threads first touching GlobalMap at once can
				// each build a map.
				if (_map == null) _map = new IdentityMap();
				return _map;
			}
		}
		
		/// <summary>
		/// The internal storage of entries on which the identity map instance
		/// operates.
		/// </summary>
		protected MapEntryCollection _mcol;

		/// <summary>
		/// Instanciates an identitymap and creates the underlying storage
		/// </summary>
		public IdentityMap()
		{
			_mcol = new MapEntryCollection();
		}
		
		/// <summary>
		/// The entries stored in the map
		/// </summary>
		public MapEntryCollection Items
		{
			get{return _mcol;}
		}

		/// <summary>
		/// Adds a domain object to the map.
		/// </summary>
		/// <param name="domainObj"></param>
		/// <returns></returns>
		public int Add(ref IDomainObject domainObj)
		{
			if (!Items.Contains(ref domainObj))
			{
				MapEntry entry = new MapEntry(ref domainObj,MapEntryCollection.GetKey(ref domainObj));
				return Items.Add(ref entry);
			}
			return 0;
		}

		/// <summary>
		/// This method returns the list of domain objects
		/// of a certain type
		/// </summary>
		/// <param name="objectType"></param>
		/// <returns></returns>
		public IDomainObjectList GetObjectList(Type objectType)
		{
			MapperBase mapper = MapperRegistry.GetMapper(objectType);

			IList objList = mapper.CreateCollection();
			if (objList == null)
				throw new Exception("Must provide a IDomainObject list implementation class for type "+objectType.FullName);

			lock(Items.SyncRoot)
			{
				foreach(MapEntry entry in Items)
					if (entry.EntryObject.GetType() == objectType)
						objList.Add(entry.EntryObject);
			}
			return (IDomainObjectList)objList;
		}

		/// <summary>
		/// This method returns the list of domain objects
		/// of a certain type which have a specific parent object assiociated
		/// </summary>
		/// <param name="objectType"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		public virtual IDomainObjectList GetObjectListByParent(Type objectType, IDomainObject parent)
		{
			IList objList = this.GetObjectList(objectType);
			MapperBase mapper = MapperRegistry.GetMapper(objectType);

			IList coll = mapper.CreateCollection();
			foreach(IDomainObject obj in objList)
				if (Object.ReferenceEquals(obj.Parent,parent))
					coll.Add(obj);

			return (IDomainObjectList)coll;
		}

	}

	/// <summary>
	/// Represents a contextual map on top of a parent map.
	/// </summary>
	public class ContextMap:IdentityMap
	{
		/// <summary>
		/// Underlying parent map
		/// </summary>
		protected IdentityMap _parentMap;
		
		/// <summary>
		/// Constructs a new map with its parent map
		/// </summary>
		/// <param name="parentMap"></param>
		public ContextMap(IdentityMap parentMap):base()
		{
			if (parentMap!=null)
				_parentMap = parentMap;
			else
				_parentMap = IdentityMap.GlobalMap;

			// Replaces the plain collection made by the base constructor, so lookups that miss
			// here fall through to the parent map.
			_mcol = new ContextMapEntryCollection(_parentMap);
		}
		
		/// <summary>
		/// Constructs a new map on top of the global map
		/// </summary>
		public ContextMap():this(null){}

	}

}
