using Solvetix.Core.Interfaces;
using System.Data;

namespace Solvetix.Core.Data {
	/// <summary>
	/// Defines a set of criteria evaluated together
	/// </summary>
	public interface ICriteriaCollection {
		/// <summary>
		/// Implementations return true only if every contained criteria matches.
		/// </summary>
		bool IsSatisfiedBy(IDomainObject obj);
		bool IsSatisfiedBy(DataRow row);
	}
}
