/*
 * Combines the criteria stored as this Hashtable's values with AND logic, so a domain object or
 * data row passes only if every criterion accepts it; an empty collection accepts anything.
 */
using System.Collections;
using Solvetix.Core.Interfaces;
using System.Data;

namespace Solvetix.Core.Data {
	/// <summary>
	/// Provides set of combined criteria based on AND logic.
	/// </summary>
	public class CriteriaCollection : System.Collections.Hashtable, ICriteriaCollection {
		public bool IsSatisfiedBy( IDomainObject obj) {

		foreach(ICriteria cr in this.Values)
			if(!cr.IsSatisfiedBy(obj))
				return false;
			return true;
		}

		/// <summary>
		/// Explicit implementation, so this overload is reachable only through an
		/// ICriteriaCollection reference.
		/// </summary>
		bool  ICriteriaCollection.IsSatisfiedBy(DataRow row) {	
		foreach(ICriteria cr in this.Values)
			if(!cr.IsSatisfiedBy(row))
				return false;
			return true;
		}
	}



}
