namespace Solvetix.Core.Interfaces
{
	/// <summary>
	/// Marks a mapper; services hold the registry's mapper through it before casting to their own
	/// mapper class.
	/// </summary>
	public interface IMapper
	{
	}
}
