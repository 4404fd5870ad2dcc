/*
 * Abstract base for business operations; being context-bound and marked Transactional, its
 * instances are created behind TransactionProxy so method calls run in transactions.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

using Solvetix.Core;
using Solvetix.Business.Interception;


namespace Solvetix.Business
{
	[Transactional]
	public abstract class Operation : ContextBoundObject
	{
		private string _Name;

		public virtual string Name
		{
			get { return _Name; }
		}

		public Operation(string operName)
		{
			_Name = operName;
		}


	}
}
