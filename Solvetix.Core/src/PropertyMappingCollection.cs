using System.Collections;

namespace Solvetix.Core
{
	/// <summary>
	/// Collection of the property mappings of one table.
	/// </summary>
	public class PropertyMappingCollection:ArrayList
	{
		/// <summary>
		/// Set only by the constructor; there is no setter.
		/// </summary>
		string _tblName;
		
		/// <summary>
		/// Associated table name (where db names come from)
		/// </summary>
		public string TableName
		{
			get {return _tblName;}
		}

		/// <summary>
		/// Given a .NET property name, retrieves its mapping object (PropertyMapping instance)
		/// </summary>
		/// <param name="propName">.NET property</param>
		/// <returns>the PropertyMapping that has the given .NET property name; null otherwise</returns>
		public PropertyMapping GetEntryByPropertyName (string propName)
		{
			// Linear search under SyncRoot. If names repeat, the first match wins. Returns null
			// when no mapping has that property name.
			lock(this.SyncRoot)
			{
				foreach(PropertyMapping pm in this)
				{
					if(pm.PropertyName==propName)
						return pm;
				}
			}
			return null;
		}

		/// <summary>
		/// Create a collection for properties associated with given table name
		/// </summary>
		/// <param name="tblName">Table Name</param>
		public PropertyMappingCollection(string tblName) : base()
		{
			_tblName = tblName;
		}
	}
}
