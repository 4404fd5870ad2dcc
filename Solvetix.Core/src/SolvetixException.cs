/*
 * Defines the library's base exception and two derived exceptions that build their own messages,
 * one naming the type and id of an object that could not be retrieved, the other a table and the
 * row limit exceeded.
 */
using System;

namespace Solvetix.Core {
	// all solvetix exceptions derive from this exception type
	public class SolvetixException : Exception {

		public SolvetixException() : base() {
		}
		public SolvetixException(string msg) : base(msg) {
		}
		public SolvetixException(string msg,Exception inner) : base(msg,inner) {

		}
	}

	public class ObjectNotFoundException : SolvetixException {
		public ObjectNotFoundException(Type objectType,object objectID) : base(string.Format("Object {0}, id {1} cannot be retrieved from the data source",objectType.FullName, objectID)){

		}
	}

	public class InvalidRowCountPolicyException : SolvetixException {
		public InvalidRowCountPolicyException(string tableName,int maxRowCount) : base("Current Solvetix policy does not allow to return more than " + maxRowCount.ToString() + " rows from " + tableName + " database table") {
		}
	}
}
