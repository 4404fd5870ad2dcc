using System;
using System.Data;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;
using System.Diagnostics;

namespace Solvetix.Core.Data
{
	/// <summary>
	/// Loads the referenced objects through the data command named by the reference description.
	/// </summary>
	public class DataCommandLoader : ILoaderStrategy
	{
		/// <summary>
		/// Returns the list cached under the reference name if present; otherwise runs the named
		/// data command, maps its first result table and caches the new list under that name.
		/// </summary>
		public IDomainObjectList LoadReference (ref PersistentObjectBase thisObject, ReferenceDescription descriptor)
		{
			IDomainObject thisDomObj = thisObject as IDomainObject;

			// A cache entry that is not an IDomainObjectList is treated as a miss and gets
			// reloaded.
			IDomainObjectList list = thisObject.Cache[descriptor.Name] as IDomainObjectList;
			Trace.WriteLine ( "Loading " + descriptor.Name + " for object " + thisObject.GetType().FullName);
			if (list != null)
				return list;
		
			//remotelist is not dirty and its cache is null => load it!

			//retrieve the DataCommand
			Type t = Type.GetType (descriptor.DataCommandName, true, true);
			// The type name is matched case-insensitively and must resolve, since Type.GetType is
			// called with throwOnError set to true.
			SQLDataCommand cmd = Activator.CreateInstance ( t ) as SQLDataCommand;

			cmd.Params = (Object[]) descriptor.GetGetParametersMethod (thisObject).Invoke (thisObject, new Object [] {});
			
			cmd.Execute();
			
			DataSet ds = cmd.Output as DataSet;

			MapperBase mapper = MapperRegistry.GetMapper ( descriptor.ReferenceType);
			list = mapper.CreateCollection() ;

			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				IDomainObject domain = mapper.CreateObject(dr) ;

				// Each loaded object gets the owner as its Parent.
				domain.Parent = thisObject as IDomainObject;
				list.Add (domain) ;
			}

			thisObject.Cache.Add (descriptor.Name,list);
			return list;
		}

	}
}
