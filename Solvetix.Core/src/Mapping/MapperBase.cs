#region Using directives
using System;
using System.Transactions;
using System.Reflection;
using System.Data;

using Solvetix.Core.Interfaces;
using Solvetix.Core;
using Solvetix.Core.Data;
#endregion

namespace Solvetix.Core.Mapping
{
	/// <summary>
	/// Defines the base mapper. Inherit from it to define your own mappers
	/// </summary>
	public abstract class MapperBase : IMapper
	{
		/// <summary>
		/// Placeholders are table, key column and value. Reread passes "?" as the value.
		/// </summary>
		protected const string ctextSelectSingleObject = "SELECT * FROM {0} WHERE {1}={2}";

		public enum SaveResultEnum
		{
			Insert,
			Update,
			Failure
		}

		private	Type				_domainObjectType;
		private	Type				_parentObjectType;
		private IDataProvider		_provider;

		/// <summary>
		/// The name of the table referenced by the mapper
		/// </summary>
		public abstract string TableName{
			get;
		}

		/// <summary>
		/// Full qualified name of the entity class
		/// </summary>
		public abstract string PersistentType{
			get;
		}

		/// <summary>
		/// Full qualified name of the entity collection class
		/// </summary>
		public abstract string PersistentCollectionType{
			get;
		}

		/// <summary>
		/// Tells the name of primary key column in the associated table
		/// </summary>
		public abstract string PKName{
			get;
		}

		/// <summary>
		/// Creates an empty collection based on the mapper type
		/// </summary>
		/// <returns>An entity collection</returns>
		public virtual IDomainObjectList CreateCollection()
		{
			object obj = MapperHelper.CreatePersistedObjectInstance ( PersistentCollectionType);
			return (IDomainObjectList) obj;
		}

		private void DumpIdentityMap ()
		{
		}

		/// <summary>
		/// Creates an entity based on the mapper type given the data read
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		public virtual IDomainObject CreateObject ( DataRow dr )
		{
			// The object is marked Loading while properties are assigned and Loaded afterwards. If
			// assignment throws, it stays Loading.
			IDomainObject domainObj = CreateObject ();
			object obj2 = domainObj;
			domainObj.ObjectStatus = InnerObjectStatusEnum.Loading;
			try
			{
				MapperHelper.AssignPropertyValuesFromDR ( dr, ref obj2 );
			}
			catch ( Exception exception1 )
			{
				throw exception1;
			}
			domainObj.ObjectStatus = InnerObjectStatusEnum.Loaded;
			return domainObj;
		}

		/// <summary>
		/// Creates an empty entity based on the mapper type
		/// </summary>
		/// <returns>An empty entity</returns>
		public virtual IDomainObject CreateObject ()
		{
			IDomainObject obj2 = (IDomainObject) MapperHelper.CreatePersistedObjectInstance ( PersistentType );
			return obj2;
		}

		/// <summary>
		/// Creates and entity that doesn't belong to the data context (won't be persisted)
		/// </summary>
		/// <returns>The entity "detached"</returns>
		public IDomainObject CreateDetachedObject ()
		{
			IDomainObject obj2 = (IDomainObject) MapperHelper.CreatePersistedObjectInstance ( PersistentType );
			return obj2;
		}

		/// <summary>
		/// The .NET type of the entity referenced by the mapper
		/// </summary>
		public virtual Type DomainObjectType
		{
			get
			{
				// The first loaded assembly that defines PersistentType wins. Only a found type is
				// cached, so a failed lookup repeats on every access.
				if ( _domainObjectType != null )
					return _domainObjectType;
			
				foreach ( Assembly assembly in AppDomain.CurrentDomain.GetAssemblies() )
				{
					Type t = assembly.GetType ( PersistentType );
					if ( t != null )
					{
						_domainObjectType = t;
						return _domainObjectType;
					}
				}

				return null;

			}
		}

		/// <summary>
		/// The .NET type of the "parent" of the entity (isn't null when we are dealing with compoite keys, e.g. an order item)
		/// </summary>
		public Type ParentObjectType
		{
			get
			{
				if ( _parentObjectType != null )
					return _parentObjectType;
				// A throwaway instance is created to read ParentType. A null result is not cached.
				IDomainObject obj = CreateDetachedObject ();
				_parentObjectType = obj.ParentType;
				return _parentObjectType;
			}
		}

		/// <summary>
		/// The data provider used by the mapper (to interface with database)
		/// </summary>
		protected IDataProvider Provider
		{
			get
			{
				return _provider;
			}
			set
			{
				_provider = value;
			}
		}

		/// <summary>
		/// Finds an entity base on its type and its id
		/// </summary>
		/// <param name="id">value of the entity primary key</param>
		/// <param name="objectType">.NET type of the entity</param>
		/// <returns>an entity object</returns>
		/// <exception cref="ObjectNotFoundException">if there are no entities with given id and type</exception>
		public virtual IDomainObject Find ( object id, Type objectType )
		{
			IDbCommand selCmd = Provider.GetSelectCommand(id,TableName,PKName);
			
			DataSet output;
			output = Provider.ExecuteDataset ( selCmd);

			// Exactly one row is required. Zero rows or several rows both raise
			// ObjectNotFoundException.
			if ( output.Tables[0].Rows.Count == 1 )
			{
				IDomainObject target = CreateObject (output.Tables[0].Rows[0] );
				return target;
			}
			else
			{
				throw new ObjectNotFoundException( objectType, id );
			}
		}


		/// <summary>Finds an object based on its type and its id</summary>
		/// <param name="id">value of the object primary key</param>
		/// <returns>an object</returns>
		/// <exception cref="ObjectNotFoundException">if there are no objects with given id and type</exception>
		public virtual IDomainObject Find ( object id )
		{
			return Find ( id, DomainObjectType );
		}

		
		/// <summary>
		/// Insert an entity into its persistence store (DB)
		/// </summary>
		/// <param name="domainObj">The entity reference, whose primary key value will be update after the INSERT</param>
		/// <exception cref="SolvetixException">if the Mapper is explored from the unmanaged world (without contracts)</exception>
		public virtual bool Insert ( ref IDomainObject domainObj )
		{
			IDbCommand insCmd = Provider.GetInsertCommand(domainObj);
			domainObj.ObjectStatus = InnerObjectStatusEnum.Saving;
			object target = domainObj;
			// With complex queries the insert command itself must return the new identity as a
			// boxed decimal, which is narrowed to int. Otherwise the identity is read separately.
			if (Provider.SupportsComplexQueries)
			{
				decimal result = (decimal) Provider.ExecuteScalar(insCmd);
				domainObj.ID = (int) result; 
			}
			else
			{
				//note: if complex queries are not supported we assume that no contracts are set on the db backend as well
				
				using (TransactionScope scope = new TransactionScope())
				{
					Provider.ExecuteNonQuery(insCmd);
					domainObj.ID = Provider.GetLastIdentityValue(this);
					scope.Complete();
				}
			}
			// If the insert throws, the status stays Saving and the reference cache is not
			// flushed.
			domainObj.ObjectStatus = InnerObjectStatusEnum.Loaded;
			if (domainObj is PersistentObjectBase) MapperRegistry.FlushRefCache(domainObj as PersistentObjectBase);
			return (domainObj.ID != null);
		}

		/// <summary>
		/// Update an entity in its persistence store (DB)
		/// </summary>
		/// <param name="domainObj">The entity reference</param>
		/// <exception cref="SolvetixException">if the Mapper is explored from the unmanaged world (without contracts)</exception>
		public virtual bool Update ( ref IDomainObject domainObj)
		{
			IDbCommand insCmd = Provider.GetUpdateCommand(domainObj);
			bool result;
			IDomainObject target = domainObj;
			
			domainObj.ObjectStatus = InnerObjectStatusEnum.Saving;
			result = Provider.ExecuteNonQuery ( insCmd );
			domainObj.ObjectStatus = InnerObjectStatusEnum.Loaded;
			if (domainObj is PersistentObjectBase) MapperRegistry.FlushRefCache(domainObj as PersistentObjectBase);
			return result;
		}

		/// <summary>
		/// Delete an entity in its persistence store (DB)
		/// </summary>
		/// <param name="domainObj">The entity reference</param>
		/// <exception cref="SolvetixException">if the Mapper is explored from the unmanaged world (without contracts)</exception>
		public virtual bool Delete(ref IDomainObject domainObj)
		{
			object target = domainObj;

			// An object without ID was never stored, so nothing is deleted and success is
			// reported.
			if (domainObj.ID != null)
			{
				IDbCommand delCmd = Provider.GetDeleteCommand(domainObj);
				bool result = Provider.ExecuteNonQuery(delCmd);
				// IsSubclassOf is false for an object whose type is exactly PersistentObjectBase.
				if (domainObj.GetType().IsSubclassOf(typeof(PersistentObjectBase))) MapperRegistry.FlushRefCache(domainObj as PersistentObjectBase);
				return result;
			}
			return true;
		}

		/// <summary>
		/// Saves the entity reference: due to the key auto generated, this method also performs and INSEET is needed.
		/// </summary>
		/// <param name="domainObj">The entity reference</param>
		/// <returns>Returns MapperBase.SaveResultEnum.Insert if the entity was inserted, MapperBase.SaveResultEnum.Update if the entity was updated or MapperBase.SaveResultEnum.Failure if an unexpected error occured.</returns>
		public SaveResultEnum Save(ref IDomainObject domainObj)
		{
			// An int ID of 0 or a string ID of "" means new and leads to Insert; other values lead
			// to Update. IDs of any other type give Failure, and a null ID throws.
			if (domainObj.ID.GetType() == typeof(int))
			{
				if ((int) domainObj.ID == 0)
					return ((Insert(ref domainObj)) ? SaveResultEnum.Insert : SaveResultEnum.Failure);
				else
					return ((Update(ref domainObj)) ? SaveResultEnum.Update : SaveResultEnum.Failure);
			}
			
				if (domainObj.ID.GetType() == typeof(string))
				{
					if ((string) domainObj.ID == string.Empty)
						return ((Insert(ref domainObj)) ? SaveResultEnum.Insert : SaveResultEnum.Failure);
					else
						return ((Update(ref domainObj)) ? SaveResultEnum.Update : SaveResultEnum.Failure);
			}
			return SaveResultEnum.Failure;
		}

		/// <summary>
		/// Reload an entity from its persistence store (DB)
		/// </summary>
		/// <param name="domainObj">The entity reference</param>
		public virtual void Reread ( ref IDomainObject domainObj )
		{
			/* SELECT * FROM table WHERE ID = ? */
			DataSet output;
			// Example: table Orders with key ID gives "SELECT * FROM Orders WHERE ID=?". Unless
			// exactly one row comes back, the object is left unchanged.
			string selectText = string.Format ( ctextSelectSingleObject, TableName, PKName, "?");
			IDbCommand selCmd = Provider.GetGenericCommand ( selectText, new object[] { domainObj.ID }) ;
			output = Provider.ExecuteDataset ( selCmd);

			if ( output.Tables[0].Rows.Count == 1 )
			{
				object target = domainObj;
				domainObj.ObjectStatus = InnerObjectStatusEnum.Loading;
				MapperHelper.AssignPropertyValuesFromDR ( output.Tables[0].Rows[0], ref target );
				domainObj.ObjectStatus = InnerObjectStatusEnum.Loaded;

			}
		}
		
		private IDataProvider	GetProvider ()
		{
			// Uses the assembly registered for the current storage mode and returns the first
			// exported type implementing IDataProvider. That type needs a public parameterless
			// constructor. Returns null when none is found.
			Assembly assembly = (Assembly) Configuration.DataProviders[Configuration.StorageMode.ToString()];
			
			foreach ( Type type in assembly.GetExportedTypes() )
			  	foreach ( Type interfaze in type.GetInterfaces() )
			  		if ( interfaze.Equals (typeof(IDataProvider)))
			  		{
			  			ConstructorInfo cinfo = type.GetConstructor ( new Type[] {} );
			  			IDataProvider iprov = (IDataProvider)cinfo.Invoke ( null);
			  			return iprov;
			  		}
			return null;
		}

		/// <summary>
		/// Compares two ids (for sorting purposes)
		/// </summary>
		/// <param name="id1">first id</param>
		/// <param name="id2">second id</param>
		/// <returns>true if they are equal</returns>
		public static bool CompareIDs ( object id1, object id2 )
		{
			// Null IDs never compare equal, not even two nulls, and IDs of different types are
			// unequal. Only int and string are supported; other matching types throw.
			if ( id1 == null || id2 == null)
				return false;

			if ( id1.GetType () == id2.GetType () )
			{
				if ( id1.GetType () == typeof(System.Int32)) 
					return (((int)id1)==((int)id2));
				else 
					if ( id1.GetType () == typeof(System.String )) 
						return (((string)id1)==((string)id2));
					else
						throw new NotImplementedException ( "Comparing IDs of types other than int or string is not implemented" );
			}
			return false;
		}

		/// <summary>
		/// Creates a mapper with a given provider and adds it to the mapper registry
		/// </summary>
		/// <param name="provider">The data provider</param>
		public MapperBase(IDataProvider provider) : base ()
		{
			_provider = provider;
			// A null provider falls back to the one chosen by configuration. The mapper registers
			// itself before any derived constructor body has run.
			if (_provider == null ) _provider = GetProvider ();
			MapperRegistry.RegisterMapper ( this );
		}

		/// <summary>
		/// Creates a default mapper (data provider is determined after configuration) and adds it to the mapper registry
		/// </summary>
		public MapperBase () : this ( null )
		{
		}
	}
}
