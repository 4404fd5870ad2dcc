using System;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using Solvetix.Core;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Attributes;

namespace ALBEZO.BusinessLogic.Entities
{
    public abstract class Entity : PersistentObjectBase, IDomainObject, ICloneable
    {
        #region InnerObjectStatus
        private InnerObjectStatusEnum _objStatus;
        #endregion

        /// <summary>
        /// Shared by all entity types and filled lazily; a type's mapped property list is computed
        /// once and reused.
        /// </summary>
        private static Dictionary<Type, List<PropertyInfo>> DataPropertyCache =
            new Dictionary<Type, List<PropertyInfo>>();

        #region ID Definition
        /// <summary>
        /// Gets/Sets Unique ID
        /// </summary>
        public abstract object ID{get;set;}
        #endregion

        public Entity()
        {
        }

        #region IDomainObject Members
        /// <summary>
        /// Method, which returning object holder this object belongs to.
        /// </summary>
        /// <returns>Holder <seealso cref="Solvetix.Core.Interfaces.IDomainObjectList">object</seealso> or <b>null</b> if no holder for this object.</returns>
        /// <remarks>This method should be overrided in child classes.
        /// Default implementation doesn't work with holders.</remarks>
        public virtual IDomainObjectList GetHolder()
        {return null;}

        #region HasChildrenOfType
        /// <summary>
        /// Determines if this object has any children of givent type.
        /// </summary>
        /// <param name="objType">Type to compare with.</param>
        /// <returns>True, if this object has children of given type.</returns>
        /// <remarks>This method should be overriden in child classes.
        /// Default implementation always returns false.
        /// </remarks>
        public virtual bool HasChildrenOfType(Type objType)
        {
            return false;
        }
        #endregion

        public virtual InnerObjectStatusEnum ObjectStatus
        {
            get{return _objStatus;}
            set{_objStatus=value;}
        }

        public virtual IDomainObject Parent
        {
            get{return null;}
            set{}
        }
            
        public virtual Type ParentType
        {
            get{return null;}
        }

        /// <summary>
        /// Returns a fresh empty read-only list each call, so callers cannot add supported types.
        /// </summary>
        public virtual System.Collections.IList SupportedChildrenTypes
        {
            get
            {
                ArrayList lstSupported = new ArrayList();
                return ArrayList.ReadOnly(lstSupported);
            }

            }
            
        public Guid UniqueObjectKey
        {get{throw new NotImplementedException();}}
        #endregion  
   
        /// <summary>
        /// Function for comparing 2 entity data fields
        /// properies are compared only if they are of the same type
        /// and property names are the same
        /// Feature can be naturaly extended
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool CompareDataFields(Entity entity)
        {
            bool isEqual = true;
            // Both entities must be of the exact same runtime type; a subclass or base type throws
            // ArgumentException, and a null argument throws on GetType.
            if (this.GetType().Equals(entity.GetType()))
            {
                // Both lists come from the same cache entry since the types match, so every
                // property finds its partner by name.
                List<PropertyInfo> xPropertiesToCompare = GetDataProperties(this.GetType());
                List<PropertyInfo> yPropertiesToCompare = GetDataProperties(entity.GetType());

                foreach (PropertyInfo pr in xPropertiesToCompare)
                {
                    PropertyInfo propToCompare = yPropertiesToCompare.Find(
                        delegate(PropertyInfo tmpPr)
                        {
                            return (pr.Name == tmpPr.Name);
                        }
                    );

                    if (propToCompare != null)
                    {
                        // Stops at the first differing mapped value; unmapped properties never
                        // affect the result.
                        if (!CompareValue(propToCompare.GetValue(entity, null), pr.GetValue(this, null)))
                            return false;
                    }
                }
                return isEqual;
            }
            else
                throw new ArgumentException();
        }

        private static bool CompareValue(object x, object y)
        {
            // Two nulls count as equal; a null against a value does not.
            if (x == null) return (x == y);
            return x.Equals(y);
        }

        /// <summary>
        /// Needs a public parameterless constructor on the runtime type, and copies only properties
        /// marked with a FieldMapping attribute. Values are assigned directly, so reference-typed
        /// values end up shared between the original and the copy.
        /// </summary>
        public object Clone()
        {
            object newObject = this.GetType().
                GetConstructor(Type.EmptyTypes).Invoke(null);

            foreach (PropertyInfo pr in GetDataProperties(this.GetType()))
            {
                // Every mapped property must have a public setter; a get-only mapped property
                // makes this throw.
                newObject.GetType().GetProperty(pr.Name).
                    SetValue (newObject, pr.GetValue(this, null), null);
            }
            return newObject;
        }

        private static List<PropertyInfo> GetDataProperties(Type type)
        {
            List<PropertyInfo> properties = new List<PropertyInfo>();

            // The check and the add are not synchronized, so two first calls for the same type at
            // once can make Add throw on the duplicate key.
            if (DataPropertyCache.ContainsKey(type))
            {
                properties = DataPropertyCache[type];
            }
            else
            {
                List<PropertyInfo> allProperties = 
                    new List<PropertyInfo>(type.GetProperties());

                properties = allProperties.FindAll(
                delegate(PropertyInfo prInfo)
                {
                    // Attributes derived from FieldMapping also count, for example the simple and
                    // primary key mappings.
                    return prInfo.GetCustomAttributes(typeof(FieldMapping), true).Length > 0;
                }
                );

                DataPropertyCache.Add(type, properties);
            }

            return properties;
        }
    }
}
