/*
 * Declares a handler for an intercepted method call message: it processes the call using an
 * attribute descriptor, builds the return message and reports its InterceptionMode.
 */
using System;
using System.Runtime.Remoting.Messaging;

namespace Solvetix.Core.Interception {
	public interface IInterceptionSink {
		void ProcessMethodCall(ref object thisObject, IMethodCallMessage methodCall, Attribute descriptor,out object result);
		
		IMessage CreateReturnMessage(ref object thisObject, IMethodCallMessage MethodCall, object result);
		InterceptionMode Mode {
			get;
		}
	} 
	
	public enum InterceptionMode {
		Before = 0,
		After = 1,
		Instead = 2
	}
}
