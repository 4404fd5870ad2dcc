/*
 * Thrown by TransactionProxy when a Supported method finds no open transaction to join.
 */
using Solvetix.Core;

namespace Solvetix.Business
{
	public class TransactionNotAvailableException:SolvetixException
	{
		public const string transNotAvail="Required transaction level could not be acquired";

		public TransactionNotAvailableException():base(transNotAvail)
		{
		}
	}
}
