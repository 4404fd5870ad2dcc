/*
 * Declares the per-method transaction modes that TransactionProxy reads: start a new transaction,
 * join or start one, or only join an existing one.
 */
using System;

namespace Solvetix.Business.Attributes
{
	public enum TransactionOption
	{
		Required,
		RequiresNew,
		Supported
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class TransactionModeAttribute:Attribute
	{
		TransactionOption _Mode;

		public TransactionOption Mode 
		{
			get { return _Mode; }
		}

		public TransactionModeAttribute(TransactionOption mode)
		{
			_Mode = mode;
		}
	}
}
