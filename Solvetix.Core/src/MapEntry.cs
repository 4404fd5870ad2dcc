using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;

namespace Solvetix.Core
{
	/// <summary>
	/// Although this object is public, it is of little use for the functional
	/// API. A MapEntry object has a direct one-to-one relationship with
	/// the users object space. One could say in fact that a ClassDescription
	/// resembles metadata about a domain object type, whereas a MapEntry
	/// represents an actual given domain object instance.
	/// </summary>
	public sealed class MapEntry
	{
		private IDomainObject _obj;
		private string _id;
        
		/// <summary>
		/// Returns the object contained in the entry
		/// </summary>
		public IDomainObject EntryObject
		{
			get{return _obj;}
			set{_obj = value;}
		}
        
		/// <summary>
		/// Returns the hash key assocociated with the object
		/// this is simply the BaseObject.GetHashCode() value as a string
		/// </summary>
		public string ID
		{
			get{return _id;}
			set{_id = value;}
		}

		/// <summary>
		/// Kept private so every entry is built with an object and a key.
		/// </summary>
		private MapEntry()
		{
		}
		/// <summary>
		/// Replicates an existing domain object
		/// </summary>
		/// <param name="objToStore"></param>
		/// <param name="objKey"></param>
		public MapEntry(ref IDomainObject objToStore,string objKey)
		{
			// Stores the given reference itself, not a copy; the ref parameter is only read.
			_obj = objToStore;
			_id = objKey;
		}

		/// <summary>
		/// Clones a map entry along with all contained information
		/// </summary>
		/// <returns></returns>
		public MapEntry Clone()
		{
            // The clone is a new instance made by the type's mapper and filled from this entry's
            // property values, so changes to it do not affect the source object.
            IDomainObject obj = MapperRegistry.GetMapper(this.EntryObject.GetType()).CreateObject();
            MapperHelper.AssignPropertyValuesFromInstance(this.EntryObject,ref obj);
			MapEntry source = this;
			// The key comes from the source entry's object hash code, not the new object's, so the
			// clone is found in the child map under the same key as the original, while the
			// reference-based Contains looks for the clone's own hash code.
			MapEntry entry = new MapEntry(ref obj,MapEntryCollection.GetKey(ref source));
			return entry;
		}
	}
}
