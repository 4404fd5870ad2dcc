/*
 * Comparison operators for CriteriaEntry; unrecognised XML type names map to NotSpecified.
 */
namespace Solvetix.Core.Data.QueryBuilder
{
	public enum CriteriaEnum
	{
		NotSpecified,
		Equal,
		NotEqual,
		GreaterThan,
		GreaterThanEqual,
		LessThan,
		LessThanEqual,
		In
	}
}
