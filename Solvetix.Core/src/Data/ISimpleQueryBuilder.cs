using System;
using Solvetix.Core.Interfaces;
using System.Data;


namespace Solvetix.Core.Data {
	/// <summary>
	/// Interface describes query capabilities of SimpleQueryBuilder associated with the data provider
	/// when it doesn't support complex query mode there's no support for functions like Left(),Right(),Len()
	/// in the criteria objects. Functions with the single parameter - the field name are holdovers and should
	/// be restructured according to criteria rules
	/// </summary>
	public interface ISimpleQueryBuilder {
		System.Type ReturnObjectType {
			get;
			set;
		}		
		IDataProvider Provider {
			get;
			set;
		} 
		/// <summary>
		/// Criteria added here are combined with AND through CriteriaCollection.
		/// </summary>
		void AddCriteria(ICriteria criteria);
		
		DataSet ExecuteDatasetQuery();
		/// <summary>
		/// The returned list holds objects of ReturnObjectType, which must be set first.
		/// </summary>
		IDomainObjectList ExecuteDomainQuery();
		ICriteriaCollection CriteriaList {
			get;
		}
	}
}
