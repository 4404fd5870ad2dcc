/*
 * Wraps method calls on Operation instances in a database transaction chosen by each method's
 * TransactionModeAttribute. Invoke reuses or creates a connection held in a context data slot,
 * picks a transaction and stores it in a second slot. It then runs the call in the provider's
 * context, and either rolls back on failure or commits when it owns the transaction.
 */
using System;
using System.Data;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Reflection;
using System.Diagnostics;
using Solvetix.Core;
using Solvetix.Business.Attributes;

namespace Solvetix.Business.Interception
{
using System.Runtime.Remoting.Contexts;
	class TransactionProxy:SolvetixProxy
	{
		const string connSlotName = "_connection";
		const string transSlotName = "_transaction";

		public new Operation RepresentedObject
		{
			get
			{
				return GetUnwrappedServer() as Operation;
			}
		}

		IMessage _result = null;
		IMessage _executeMessage = null;
		public TransactionProxy(Type serverType) : base(serverType)
		{
		}

		private void InvokeInternal()
		{
			if (_executeMessage !=null)
				_result = base.Invoke(_executeMessage);
		}

		public override IMessage Invoke(IMessage msg)
		{
			IDbConnection dbCon = null;
			IDbTransaction dbTr = null;
			IMessage ret=null;
			// Construction messages skip transaction handling and go straight to the base proxy.
			if (msg is IMethodCallMessage && !(msg is IConstructionCallMessage))
			{
				IMethodCallMessage methodCall=msg as IMethodCallMessage;
				TransactionModeAttribute trMode=
					Attribute.GetCustomAttribute(methodCall.MethodBase,typeof(TransactionModeAttribute)) 
					as TransactionModeAttribute;

				LocalDataStoreSlot conStore = Context.GetNamedDataSlot(connSlotName);
				LocalDataStoreSlot trStore = Context.GetNamedDataSlot(transSlotName);

				if (conStore != null)
					dbCon = Context.GetData(conStore) as IDbConnection;

				// The new connection is stored so later calls in this context reuse it.
				if (dbCon == null)
				{
					dbCon = Configuration.Provider.CreateConnection();
					Context.SetData(conStore,dbCon);
				}

				IDbTransaction outerTr=Configuration.Provider.Transaction;
				// Without the attribute a method gets a new transaction, as with RequiresNew.
				if (trMode==null)
				{
					dbTr=Configuration.Provider.CreateTransaction(dbCon);
				}
				else
				{
					switch (trMode.Mode)
					{
						case TransactionOption.RequiresNew:
							dbTr=Configuration.Provider.CreateTransaction(dbCon);
							break;
						case TransactionOption.Required:
							dbTr=Configuration.Provider.Transaction;
							if (dbTr==null) 
								dbTr=Configuration.Provider.CreateTransaction(dbCon);
							break;
						case TransactionOption.Supported:
							dbTr=Configuration.Provider.Transaction;
							if (dbTr==null)
								throw new TransactionNotAvailableException();
							break;
					}
				}

				Context.SetData(trStore,dbTr);

				try 
				{
				    Trace.WriteLine("ctxid "+System.Threading.Thread.CurrentContext.ContextID.ToString(),"TransProxy");
					_executeMessage=msg;
					// CrossContextDelegate takes no arguments, so the message and its reply pass
					// through the _executeMessage and _result fields.
					Configuration.Provider.CurrentContext.DoCallBack(new CrossContextDelegate(this.InvokeInternal));
					ret=_result;
					ReturnMessage retMsg=ret as ReturnMessage;
					if (retMsg.Exception!=null)
						throw retMsg.Exception;
				}
				catch
				{
					Configuration.Provider.Transaction.Rollback();
					throw;
				}
				// Only a call whose transaction differs from the one open before it commits and
				// closes; a Required call inside an outer one reuses that transaction and leaves
				// the commit to the outer call.
				if (dbTr != outerTr)
				{
					Configuration.Provider.Transaction.Commit();
					Configuration.Provider.Transaction.Dispose();
					if (dbCon.State == ConnectionState.Open)
						dbCon.Close();
				}
			}
			else
			{
				ret=base.Invoke(msg);
			}
			
			return ret;
		}
	}
}
