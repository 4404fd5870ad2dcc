using Solvetix.Core.Interfaces;
using System.Data;

namespace Solvetix.Core.Data {
	/// <summary>
	/// Abstract unclassified interface for criteria objects on different levels
	/// Metodata design pattern
	/// </summary>
	public interface ICriteria {
		/// <summary>
		/// Criteria may be applied to loaded objects or to raw rows, and either form may be
		/// unsupported.
		/// </summary>
		bool IsSatisfiedBy(IDomainObject obj);
		bool IsSatisfiedBy(DataRow row);
	}
}
