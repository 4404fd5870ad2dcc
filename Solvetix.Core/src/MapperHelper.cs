/*
 * Maps entity properties to table columns by reflection, then fills entities from DataRows, copies
 * values between entities and lists column definitions. GetPropertyMapping builds each type's
 * mapping once from its TableMapping and FieldMapping attributes and stores it in a static cache.
 * Every other helper here starts from that cached mapping.
 */
using System;
using System.Data;
using System.Text;
using System.Reflection;
using System.Collections;

using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace Solvetix.Core
{
	/// <summary>
	/// Utility class
	/// </summary>
	public class MapperHelper
	{
		static Hashtable mappingHash = Hashtable.Synchronized(new Hashtable ());
		public static PropertyMappingCollection GetPropertyMapping (ref IDomainObject persistentObject)
		{
			object obj = persistentObject as object;
			PropertyMappingCollection col = mappingHash[obj.GetType()] as PropertyMappingCollection;
			if (col == null)
			{
				// The type must carry TableMapping; only public properties with FieldMapping
				// become entries.
				TableMapping tm = Attribute.GetCustomAttribute(obj.GetType(), typeof(TableMapping)) as TableMapping;
				col = new PropertyMappingCollection (tm.TableName );
				PropertyInfo[] props = obj.GetType().GetProperties();
				FieldMapping fm;
				lock(typeof(MapperHelper))
				{
					foreach(PropertyInfo pi in props)
					{
						fm = Attribute.GetCustomAttribute(pi, typeof(FieldMapping)) as FieldMapping;
						if (fm != null)
						{
							col.Add(new PropertyMapping (pi.Name, fm.FieldName, pi, fm.IsPrimaryKey,fm.IsReadonly));
						}
					}
					// Two threads can both miss the cache; this keeps the first stored collection
					// so all callers share one instance per type.
					if (mappingHash.ContainsKey (obj.GetType()))
						col = (PropertyMappingCollection)mappingHash[obj.GetType()];
					else
						mappingHash.Add (obj.GetType(),col);
				}
			}
			return col;
		}
		
		
		/// <summary>
		/// creates an instance of the persisted type
		/// </summary>
		/// <param name="persistedType"></param>
		/// <returns></returns>
		public static object CreatePersistedObjectInstance ( string persistedType )
		{
			return AppDomain.CurrentDomain.CreateInstanceAndUnwrap(Configuration.EntityAssembly,persistedType);
		}

		public static void AssignPropertyValuesFromDR (DataRow dr,ref object perstObj)
		{
			IDomainObject domainObj = (IDomainObject)perstObj;
			PropertyMappingCollection col = GetPropertyMapping (ref domainObj);
			lock(typeof(MapperHelper))
			{
				foreach(PropertyMapping pm in col)
				{
					// DBNull columns are skipped, leaving the property's current value; a missing
					// column makes the indexer throw.
					if (dr[pm.FieldName].GetType() != typeof(System.DBNull))
					{
						if(pm.PropertyInfo.PropertyType.IsSubclassOf(typeof(Enum)))
						{
							MethodInfo info = pm.PropertyInfo.GetSetMethod();
							try
							{
								// Strings are parsed by member name; other values are unboxed as
								// int and parsed from their text, so 2 selects the member valued
								// 2, while a long value fails the cast.
								if (dr[pm.FieldName].GetType()  == typeof(System.String))
									info.Invoke(perstObj, BindingFlags.Default, null, new object[]{Enum.Parse(pm.PropertyInfo.PropertyType, (string)dr[pm.FieldName])}, null);
								else
									info.Invoke(perstObj, new object[]{Enum.Parse(pm.PropertyInfo.PropertyType, ((int)dr[pm.FieldName]).ToString(), false)});
							}
							catch (Exception e)
							{
								throw e;
							}
						}
						else
						{
							try
							{
								pm.PropertyInfo.SetValue(perstObj, dr[pm.FieldName], null);
							}
							catch (Exception e)
							{
								throw e;
							}
						}	
					}
				}
			}
		}

		public static void AssignPropertyValuesFromInstance(IDomainObject srcObj, ref IDomainObject destObj)
		{
			if (destObj == null)
				throw new NullReferenceException ("Destination object cannot be null");
			
			PropertyMappingCollection col = GetPropertyMapping (ref srcObj);
			PropertyMappingCollection destCol = GetPropertyMapping (ref destObj);
			
			lock(typeof(MapperHelper))
			{
				foreach(PropertyMapping pm in col)
				{
					// Keys and read-only properties are copied too; the destination must map every
					// source property name or the lookup returns null.
					destCol.GetEntryByPropertyName(pm.PropertyName).PropertyInfo.SetValue(destObj, pm.PropertyInfo.GetValue(srcObj, null), null);
				}
			}
		}

		public static string CreateEntityTableColumns(IDomainObject srcObj)
		{
			PropertyMappingCollection col = GetPropertyMapping (ref srcObj);
			StringBuilder res = new StringBuilder ();
			foreach(PropertyMapping pm in col)
			{
				string columnType = pm.PropertyInfo.PropertyType.Name;
				if(pm.PropertyInfo.PropertyType.IsGenericType && 
				(pm.PropertyInfo.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>)))
				{
					columnType = pm.PropertyInfo.PropertyType.GetGenericArguments()[0].Name;
				}
				res.Append(string.Format ("{0} {1}, ", pm.FieldName, columnType)); 
			}
			// Id int, Name string and Created DateTime? give "Id Int32, Name String, Created
			// DateTime"; no mappings give an empty string.
			return res.ToString().Trim().TrimEnd(new char[]{','});
		}
	}
}
