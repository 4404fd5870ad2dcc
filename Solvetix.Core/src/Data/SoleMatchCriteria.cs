using System;
using Solvetix.Core.Interfaces;
using System.Data;

namespace Solvetix.Core.Data {

	/// <summary>
	/// Defines a simple criteria when an object property must exactly match specified value
	/// </summary>
	public class SoleMatchCriteria : ICriteria {
		private string _propertyName="";
		private object _propValue;

		// Gets property name to assert against 
		public string PropertyName {
			get {
				return _propertyName;
			}
		}
		// Gets provided property matching value
		public object PropertyValue {
			get {
				return _propValue;
			}
		}

		// Creates new criteria based on the specified property and value
		public SoleMatchCriteria(string propertyName, object value) {
			_propertyName = propertyName; 
			_propValue= value;
		}
		bool ICriteria.IsSatisfiedBy(IDomainObject obj) {
			// Can be evaluated only by a query builder against the data source, not against
			// objects in memory.
			throw new NotImplementedException("Simple criteria does not support querying Identity Map");
		}

		bool ICriteria.IsSatisfiedBy(DataRow row) {
			// Always false, so any in-memory row filter containing this criteria rejects every
			// row.
			return false;
		}
	}
}
