/*
 * Shared base for the service entities: key templates, static state every entity reads, and
 * reflection-based filling of properties from a DataRow. PropertyCache keeps, per type, the
 * properties tagged with EasyProjectsFieldName. Reflection over a type therefore runs once until
 * Clear is called.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Reflection;
using System.Collections.Generic;
using ALBEZO.Common;


namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
    class BaseEntity
    {
        #region Attributes
        /// <summary>
        /// e.g. "Customer_Name"; the same shape as the row column names.
        /// </summary>
        protected static readonly string STR_TEMPLATE = "{0}_{1}";
        /// <summary>
        /// e.g. "b_ProjectMember_UserID_Equal" for a filter on ProjectMember.UserID.
        /// </summary>
        protected static readonly string STR_FILTER_TEMPLATE = "b_{0}_{1}_{2}";

        /// <summary>
        /// Static, so one value is shared by every entity instance and type.
        /// </summary>
        protected static DatePeriod _syncPeriod;
        protected static User _epUser;
        static string _logingUserName;


        #endregion

        #region Properies

        public static DatePeriod Period
        {
            get { return BaseEntity._syncPeriod; }
            set { BaseEntity._syncPeriod = value; }
        }


        public static User EpUser
        {
            get { return _epUser; }
            set { _epUser = value; }
        }

        public static string LogingUserName
        {
            get { return _logingUserName; }
            set { _logingUserName = value; }
        }


        #endregion

        #region Methods
        protected static string StripTags(string text)
        {
           // Removes every span from '<' to the next '>'; null text throws ArgumentNullException.
           return Regex.Replace(text, @"<[^>]*>", "");
        }


        protected static void AssignPropertyValuesFromDR(DataRow dr, IEPEntity entity)
        {
            // Only attributed properties come back, so attr below is never null.
            System.Reflection.PropertyInfo[] props = PropertyCache.GetPropertyInfo(entity.GetType());
            foreach (System.Reflection.PropertyInfo prop in props)
            {
                // get attributes of the property
                EasyProjectsFieldName attr = (EasyProjectsFieldName)Attribute.GetCustomAttribute(prop, typeof(EasyProjectsFieldName));
                // The column is "<Entrity>_<field>"; a missing column makes the DataRow indexer
                // throw.
                object val = dr[GetFormattingFieldName(entity.Entrity, attr.epFieldName)];
                if (val == DBNull.Value)
                    val = null;

                // No conversion is done: the column value's type must suit the property's type.
                prop.SetValue(entity, val, null);
            }
        }

        private static string GetFormattingFieldName(string entity, string name)
        {
            // Matches STR_TEMPLATE, keeping column names and parameter keys alike.
            return string.Format("{0}_{1}", entity, name);
        }
        #endregion
    }

    static class PropertyCache
    {
        static System.Collections.Generic.Dictionary<int, System.Reflection.PropertyInfo[]> CachedProperties = new System.Collections.Generic.Dictionary<int, System.Reflection.PropertyInfo[]>();
        public static System.Reflection.PropertyInfo[] GetPropertyInfo(Type T)
        {
            // Keyed by the type's hash code, not by the Type itself.
            int entityType = T.GetHashCode();

            List<System.Reflection.PropertyInfo> retVal = new List<System.Reflection.PropertyInfo>();

            if (CachedProperties.ContainsKey(entityType))
                retVal.AddRange(CachedProperties[entityType]);
            else
            {
                retVal.AddRange(T.GetProperties());

                //remove all props without EasyProjectsFieldName custom attribute
                var propsToRemove = retVal.FindAll((propertyInfo) => !propertyInfo.IsDefined(typeof(EasyProjectsFieldName), true));

                if (propsToRemove != null)
                {
                    foreach (System.Reflection.PropertyInfo prop in propsToRemove)
                    {
                        retVal.Remove(prop);
                    }
                    propsToRemove.Clear();
                }

                // The first lookup of a type stores its filtered list.
                CachedProperties.Add(entityType, retVal.ToArray());
            }

            // A new array on each call, so callers cannot change the cached one.
            System.Reflection.PropertyInfo[] result = retVal.ToArray();

            return result;
        }

        public static void Clear()
        {
            // Forces the next lookup of each type to reflect again.
            CachedProperties.Clear();
        }
    }
}
