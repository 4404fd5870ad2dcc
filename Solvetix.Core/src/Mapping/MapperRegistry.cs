using System;
using System.Collections;

namespace Solvetix.Core.Mapping {
	/// <summary>
	/// There's no reason to instantiate this class
	/// </summary>
	public sealed class MapperRegistry {

		//
		// PUBLIC INTERFACE
		//
		/// <summary>
		/// Provides static acess to a hashtable that stores all mappers
		/// </summary>
		public static Hashtable Registry {
			get {
				// The registry is created on first access with no locking, so concurrent first
				// calls from several threads may each build a new table.
				if(_registry==null) {
					_registry = new Hashtable();
				}
				return _registry;
			}
		}

		/// <summary>
		/// Registers the specified mapper instance in the central registry.
		/// </summary>
		public static void RegisterMapper(MapperBase mapper){
			Type key = mapper.DomainObjectType;
			// A second mapper for an already registered type is silently ignored; the first one
			// registered stays in effect.
			if(!Registry.ContainsKey(key))
				Registry.Add(mapper.DomainObjectType,mapper);
		}

		/// <summary>
		/// Returns an instance of the mapper specified by the type of the persistent object
		/// </summary>
		/// <param name="objectType"></param>
		/// <returns></returns>
		public static MapperBase GetMapper(Type objectType){
			// Lookup is by exact runtime type, so a mapper registered for a base class is not
			// found for a subclass.
			if(!Registry.ContainsKey(objectType))
				throw new MapperNotFoundException(objectType);
			else
				return (MapperBase)Registry[objectType];
		}

		/// <summary>
		/// Removes the specified mapper from the Registry
		/// </summary>
		/// <param name="mapper"></param>
		public static void UnregisterMapper(MapperBase mapper){
			// Removal is keyed by the mapper's domain type, so any mapper for that type is
			// removed, not necessarily this instance.
			if(!Registry.ContainsKey(mapper.DomainObjectType))
				throw new MapperNotFoundException(mapper.DomainObjectType);
			else
				Registry.Remove(mapper.DomainObjectType);
		}

		public static bool FlushRefCache(Solvetix.Core.PersistentObjectBase obj)
		{
			// Always returns false and does not touch any cache.
			bool result = false;
			return result;
		}

		/// <summary>
		/// Exception thrown when a requested data mapper is not registered
		/// </summary>
		public class MapperNotFoundException : Exception {
			public MapperNotFoundException(Type persistentType) : base(string.Format("Data mapper for type {0} is not registered",persistentType.FullName)){}
		}

		#region Private Members

		static Hashtable _registry=null;

		#endregion
	}
}
