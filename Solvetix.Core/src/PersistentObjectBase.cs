using System;
using System.Reflection;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;
using System.Collections;


namespace Solvetix.Core {
	public abstract class PersistentObjectBase : MarshalByRefObject
	{
		public MapperBase MyMapper {
			get {
				// Resolved on every access through the registry, so it throws
				// MapperNotFoundException if the concrete type has no registered mapper.
				return MapperRegistry.GetMapper(GetType());
			}
		}

		/// <summary>
		/// Utility method - invokes a member on a strongly typed reference to a mapper object
		/// </summary>
		/// <param name="mapper"></param>
		/// <param name="methodName"></param>
		/// <param name="pparams"></param>
		/// <returns></returns>
		public virtual object InvokeMapperMember(MapperBase mapper,string methodName,object[] pparams){
			MethodInfo mi=null;
			// The argument types collected here are not used in the lookup below; a null
			// element in pparams leaves its entry null.
			Type[] tParams=new Type[pparams.Length];
			int i=0;
			foreach(object o in pparams) {
				tParams[i]=o==null?null:o.GetType();
				i++;
			}
			// GetMethod by name alone throws AmbiguousMatchException when the mapper has overloads
			// with that name.
			mi=mapper.GetType().GetMethod(methodName);
			if(mi==null) throw new MemberAccessException("Cannot find this member: "+methodName);
			return  mi.Invoke(mapper,pparams);
		}
		/// <summary>
		/// Same as above, for unstrongly typed mappers
		/// </summary>
		/// <param name="methodName"></param>
		/// <param name="pparams"></param>
		/// <returns></returns>
		public virtual object InvokeMapperMember(string methodName,object[] pparams){
			return InvokeMapperMember(MyMapper,methodName,pparams);
		}
		/// <summary>
		/// Declares available 1-to-n references and stores their descriptions  
		/// </summary>
		protected void CreateReferenceList()
		{
			// Inherited reference attributes are included, so a subclass sees its base class's
			// references too.
			object[] ci = GetType().GetCustomAttributes(typeof(ReferenceDescription),true);
			foreach (ReferenceDescription item in ci)
			{
				// Each instance gets its own copy so that the foreign key delegate binds to this
				// object and not to the shared attribute instance.
				ReferenceDescription ci2 = item.Clone() as ReferenceDescription;
				ci2.GetForeignKey += new ReferenceDescription.GetForeignKeyValueDelegate(this.GetForeignKey);
				// Two attributes with the same Name make Hashtable.Add throw, which aborts
				// construction.
				this.ReferenceList.Add(item.Name, ci2);
			}
		}
		
		/// <summary>
		/// Resets the children cache for the references to the specified object's type
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public virtual bool FlushRefCache(PersistentObjectBase obj)
		{
			bool willflush = false;
			foreach (ReferenceDescription item in ReferenceList.Values)
			{
				// Only an exact type match flushes; references declared with a base type of obj
				// are left cached.
				if (item.ReferenceType == obj.GetType())
				{
					Cache.Remove(item.Name);
					willflush = true;
				}
			}
			return willflush;
		}

		protected virtual IDomainObjectList Load1toNReference(string refName)
		{
			try
			{
				PersistentObjectBase tmpThis = this;
				ReferenceDescription ci = ReferenceList[refName] as ReferenceDescription;
				// A missing reference name gives a null description and a null reference here,
				// which the general handler below wraps.
				ILoaderStrategy ls = Activator.CreateInstance(ci.LoaderType) as ILoaderStrategy;
				// A local copy is passed because the loader takes the object by ref and this
				// cannot be passed by ref.
				return ls.LoadReference(ref tmpThis, ci);
			}
			catch (InvalidCastException)
			{
				throw new SolvetixException("Cannot find specified reference description in the object's metadata");
			}
			catch (Exception Ex)
			{
				throw new SolvetixException("Error processing reference. See inner exception for details", Ex);
			}
		}

		protected object GetForeignKey(string propName)
		{
      // Throws NullReferenceException if the property does not exist on the runtime type.
      return this.GetType().GetProperty(propName).GetValue(this, null);
		}

		#region Fields
		public Hashtable Cache = new Hashtable();
		protected Hashtable ReferenceList = new Hashtable();
		#endregion

		public PersistentObjectBase() { 
			// Runs before derived constructors, so references come only from attributes, never
			// from derived state.
			CreateReferenceList();
		}
	}
}
