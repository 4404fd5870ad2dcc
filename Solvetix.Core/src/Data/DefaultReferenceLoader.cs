/*
 * Loads the objects on the far side of a reference by querying the referenced table for rows whose
 * foreign key equals the descriptor's ForeignKeyValue, joined to the owner's table. The owner's
 * Cache is checked first and filled afterwards under the reference name, so a cached object's
 * reference is queried only once. Rows become objects through the referenced type's mapper.
 */
using System;
using System.Data;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;

namespace Solvetix.Core.Data
{
	/// <summary>
	/// Loads the referenced objects by joining the referenced table on the foreign key.
	/// </summary>
	public class DefaultReferenceLoader : ILoaderStrategy
	{
		public IDomainObjectList LoadReference (ref PersistentObjectBase thisObject, ReferenceDescription descriptor)
		{
			IDomainObject thisDomObj = thisObject as IDomainObject;
		
			IDomainObjectList list = thisObject.Cache[descriptor.Name] as IDomainObjectList;
			if (list != null)
				return list;
			
			//remotelist is not dirty and its cache is null => load it!
			PropertyMappingCollection col = MapperHelper.GetPropertyMapping (ref thisDomObj);
			// Example: referenced table Item, owner table Orders, owner column Id and foreign key
			// OrderRef give SELECT * FROM Item INNER JOIN Orders ON Orders.Id=Item.OrderRef WHERE
			// Item.OrderRef=? with ForeignKeyValue as the single positional parameter.
			string selText = "SELECT * FROM " + descriptor.TableName + " INNER JOIN " + thisObject.MyMapper.TableName + " ON " 
								+ thisObject.MyMapper.TableName + "." + col.GetEntryByPropertyName(descriptor.ThisPropertyName).FieldName
								+ "=" + descriptor.TableName + "."+ descriptor.ForeignKey
								+ " WHERE " + descriptor.TableName+"."+descriptor.ForeignKey + "=?";
			
			object [] paramNames = null;
			object [] paramValues = null;
			// Build the param name lookup list if necessary.
			paramNames = new Object [1];
			paramNames[0] = descriptor.ForeignKey;
			IDataProvider provider = Configuration.Provider;
			paramValues = new Object [1];
			paramValues[0] = descriptor.ForeignKeyValue;
			IDbCommand selCmd = provider.GetGenericCommand( selText, paramValues );
			DataSet ds = Configuration.Provider.ExecuteDataset (selCmd);

			MapperBase mapper = MapperRegistry.GetMapper ( descriptor.ReferenceType);
			list = mapper.CreateCollection() ;

			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				IDomainObject domain = mapper.CreateObject(dr) ;

				list.Add (domain) ;
			}

			thisObject.Cache.Add (descriptor.Name,list);
			return list;
		}
	}
}
