/*
 * Creates instances of marked classes behind a TransactionProxy, returning its transparent proxy
 * in place of the object.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Contexts;
using Solvetix.Core;
using Solvetix.Business.Attributes;

namespace Solvetix.Business.Interception
{
	[AttributeUsage(AttributeTargets.Class, Inherited=true)]
	class TransactionalAttribute : SolvetixProxyAttribute
	{
		public override MarshalByRefObject CreateInstance(Type serverType)
		{
			// Types configured as remoting client types keep the base attribute's creation.
			if (
				RemotingConfiguration.IsWellKnownClientType(serverType) != null ||
				RemotingConfiguration.IsRemotelyActivatedClientType(serverType) != null
				)
				return base.CreateInstance(serverType);

			return (MarshalByRefObject) (new TransactionProxy(serverType)).GetTransparentProxy();
		}
	}
}
