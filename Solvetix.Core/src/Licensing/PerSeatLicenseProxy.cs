/*
 * Enforces a licensed row limit by intercepting remoting calls on objects of attributed classes.
 * The constructor reads the limit and the limited table name from Solvetix.1.config. Invoke
 * forwards every call. For a method whose name contains executedataset, it takes the IDbCommand
 * argument and finds the first table after FROM. After the call completes, it throws if that table
 * is the licensed one and the first result table has too many rows.
 */
using System;
using System.Transactions;
using System.Data;
using System.Configuration;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.Diagnostics;

namespace Solvetix.Core.Licensing
{
	public class PerSeatLicenseProxy:SolvetixProxy
	{
		LicenseFile licFile = null;
		int maxRowCount = 0;
		string tableName = String.Empty;

		public PerSeatLicenseProxy(Type serverType) : base(serverType)
		{
			string path = Configuration.FileHelper.GetFilePath ("Solvetix.1.config");
			//load license file
			licFile = new LicenseFile();
			licFile.LicenseLocation = path;
			//check license
			try
			{
                // The boolean result is not read: after a failed check GetProperty yields an empty
                // string, Convert.ToInt32 throws FormatException, and the catch turns that into a
                // SolvetixException.
                licFile.Check();
                maxRowCount = Convert.ToInt32(licFile.GetProperty("rowcount"));
				tableName = licFile.GetProperty("table");
			}
			catch (Exception)
			{
				throw new SolvetixException("Error loading one of the Solvetix configuration files");
			}
		}

		/// <summary>
		/// Returns the first argument implementing IDbCommand, or null when none does.
		/// </summary>
		IDbCommand GetCommand (IMethodCallMessage msg)
		{
			object tempArg;
			object[] args = msg.InArgs; 
			for (int i = 0; i < args.Length; i++) 
			{
				tempArg = args[i];
				if (tempArg as IDbCommand != null)
				{
					return tempArg as IDbCommand;
				}
			}
			return null;
		}

		string GetTable (IDbCommand selCmd)
		{
			//get the top table
			string text = selCmd.CommandText;
			string tableName = string.Empty;
			int startTable = text.IndexOf ("FROM");
			int endTable=text.Length;
			
			if (startTable != -1)
			{
				// Scanning starts five characters after FROM, past the keyword and one separator,
				// and stops at the next space. SELECT * FROM Orders WHERE Id=? yields Orders; with
				// no later space, the rest of the text is taken.
				for (int index = startTable + 5; index < text.Length; index++)
				{
					if (text[index]==' ')
					{
						endTable = index;
						break;
					}
				}
			
				return text.Substring(startTable + 5,endTable-startTable-5).Trim();
			}
			else
			{
				return string.Empty;
			}
		}
	
		public override IMessage Invoke(IMessage msg) 
		{
			// Cast the IMessage to IMethodCallMessage.  
			// Forward the message unchecked if this is not a method call.
			IMethodCallMessage msgcall = msg as IMethodCallMessage; 
			if (msgcall == null)
				return base.Invoke(msg);

			Trace.WriteLine(msgcall.MethodName);
	
			//only dataset executions are checked
			if (msgcall.MethodName.ToLower().IndexOf("executedataset") == -1)
				return base.Invoke(msgcall);

			//check that read maximum tuple in table xxx
            IDbCommand selCmd = GetCommand (msgcall);
			// Matched against the licensed table by exact, case-sensitive string equality.
			string textTable = GetTable (selCmd);

			//forward call
			IMethodReturnMessage retMsg = base.Invoke(msg) as IMethodReturnMessage;
			if (retMsg == null)
				return msg;

			//check if the license is breached
			if (textTable == tableName)
			{
				DataSet ds = (DataSet) retMsg.ReturnValue;
				DataTable dataTable = ds.Tables[0];
				// The test is strict, so exactly maxRowCount rows pass; the query has already run
				// when this throws.
				if (dataTable.Rows.Count > maxRowCount)
					throw new InvalidRowCountPolicyException (tableName,maxRowCount);
				return msg;
			}
			else
				return msg;
		}
	}


	/// <summary>
	/// Proxy attribute that wraps objects with the per-seat license proxy.
	/// </summary>
	[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.Infrastructure)]
	[AttributeUsage(AttributeTargets.Class)]
	public class PerSeatLicenseProxyAttribute : ProxyAttribute
	{
		public PerSeatLicenseProxyAttribute(){}

		public override MarshalByRefObject CreateInstance(Type serverType)
		{		
			object o = base.CreateInstance(serverType);
			return (MarshalByRefObject)new PerSeatLicenseProxy(serverType).GetTransparentProxy();
		}

		public override RealProxy CreateProxy(System.Runtime.Remoting.ObjRef objRef, Type serverType, 
			Object serverObject, System.Runtime.Remoting.Contexts.Context serverContext)
		{
			PerSeatLicenseProxy proxy = new PerSeatLicenseProxy(serverType);
			if (serverContext != null)
			{
				RealProxy.SetStubData (proxy, serverContext);
			}
			if (!serverType.IsMarshalByRef && serverContext == null)
			{
				throw new System.Runtime.Remoting.RemotingException("Bad Type for CreateProxy");
			}

			return proxy;
		}
	}
}
