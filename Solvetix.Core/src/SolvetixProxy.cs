/*
 * Puts objects of classes marked with SolvetixProxyAttribute behind a custom RealProxy, so every
 * construction and method call reaches Invoke. Invoke wraps the message in an ObjectCall and runs
 * it inside the proxy's own frozen Context through DoCallBack. Code run in those callbacks
 * therefore sees a context of its own per proxied object, and [ContextStatic] values read there,
 * such as Configuration's provider, are separate for each. Execute reads the called property
 * getter's attributes, and any attribute implementing IInterceptionSink runs before, after or
 * instead of the real call. The reply travels back in ObjectCall._returnMessage.
 */
using System;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using Solvetix.Core.Interception;
using System.Reflection;
using System.Security.Permissions;

namespace Solvetix.Core
{
    /// <summary>
    /// Класс-перехватчик, используемый библиотеокй для перехвата всех вызовов методов 
    /// прокси-класса объекта, помеченного как <code>[SolvetixProxy]</code>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SolvetixProxyAttribute : ProxyAttribute
    {
        /// <summary>
        /// Types registered as remote client types keep the default remoting proxy. Everything else
        /// is wrapped in a SolvetixProxy.
        /// </summary>
        public override MarshalByRefObject CreateInstance(Type serverType)
        {
            if (!(RemotingConfiguration.IsWellKnownClientType(serverType) == null
                && RemotingConfiguration.IsRemotelyActivatedClientType(serverType) == null))
                return base.CreateInstance(serverType);
            else
                // Create an instance of our custom RealProxy class and
                // return the proxy's transparent proxy.
                return (MarshalByRefObject)
                            (new SolvetixProxy(serverType)).GetTransparentProxy();
        }
    }
    /// <summary>
    /// Используется библиотекой для работы с объектами, 
    /// которые не унаследованы от <code>MarshalByRefObject</code>,
    /// но требуют использования механизма <code>Context</code>.
    /// SolvetixProxy отслеживает все вызовы методов и свойств,
    /// затем делегирует их выполнение объекту запущенному в своем <code>Context</code>
    /// 
    /// </summary>
    public class SolvetixProxy : RealProxy
    {
		private System.Runtime.Remoting.Contexts.Context       _innerContext;

		public System.Runtime.Remoting.Contexts.Context Context
		{
			get { return _innerContext; }
		}

        /// <summary>
        /// GetUnwrappedServer gives the object created by Initialize; before construction, or for a
        /// server that is not a PersistentObjectBase, this is null.
        /// </summary>
        public virtual PersistentObjectBase RepresentedObject 
        {
            get { return GetUnwrappedServer() as PersistentObjectBase; }
        }
		
		public SolvetixProxy( Type serverType ) : base(serverType)
		{
			//Create a new Context
			_innerContext = new System.Runtime.Remoting.Contexts.Context();
			
			// The inner Context is ready to go, so we freeze it so that
			// messages targeted for it can be dispatched.
			_innerContext.Freeze();
		}

        public override IMessage Invoke(IMessage msg)
        {
            // A fresh ObjectCall per message carries the call into the context callback and
            // carries the reply back out.
            ObjectCall objectCall= new ObjectCall(this, msg);            
            
            Trace.WriteLine("Begin: {0}", (string)msg.Properties["__MethodName"]);

            // Construction messages create the server object through InitializeServerObject; all
            // other messages go through Execute and its interception.
            if (msg is IConstructionCallMessage)
            {
                _innerContext.DoCallBack(
                    new CrossContextDelegate(objectCall.Initialize));
            }
            else
            {
                _innerContext.DoCallBack(
                    new CrossContextDelegate(objectCall.Execute));
            }

            Trace.WriteLine("End: {0}", (string)msg.Properties["__MethodName"]);
            return objectCall._returnMessage;
        }


        internal class ObjectCall
        {
            internal SolvetixProxy             _proxy;
            internal IMessage 	              _callMessage;
            internal IMessage 	              _returnMessage;

            public ObjectCall(SolvetixProxy proxy, IMessage callMessage)
            {
                _proxy = proxy;
                _callMessage = callMessage;
            }

            public void Initialize()
            {
                _returnMessage = _proxy.InitializeServerObject((IConstructionCallMessage)_callMessage);
            }

            private IMessage DoExecute(IMethodCallMessage methodCall)
            {     
                return RemotingServices.ExecuteMessage(_proxy.GetTransparentProxy() as MarshalByRefObject, methodCall);
            }


            public void Execute()
            {
                IMethodCallMessage methodCall = (IMethodCallMessage)_callMessage;
                MethodInfo mi = (MethodInfo)((IMethodCallMessage)methodCall).MethodBase;
                Type t = mi.DeclaringType;    

                object[] attributes = new object[] { };
                MemberInfo mt = null;

                // Only property getters have their attributes read; for any other method
                // attributes stays empty, the loop does nothing, and the call runs through the
                // final fallback.
                if (!mi.IsSpecialName)
                    mt = mi;
                else
                {
                    if (mi.Name.IndexOf("get_") != -1)
                    {
                        string s = String.Empty;
                        // Example: "get_Title" has its first underscore at index 3, so i is 4 and
                        // s is the five characters "Title".
                        int i = mi.Name.IndexOf("_", 0) + 1;
                        s = mi.Name.Substring(i, mi.Name.Length - i);
                        Trace.WriteLine(s);
                        // GetProperty finds public properties only; a getter of a non-public
                        // property yields null here, and GetCustomAttributes then throws
                        // ArgumentNullException.
                        PropertyInfo pi = t.GetProperty(s);
                        attributes = Attribute.GetCustomAttributes(pi);

                        // если атрибутов нету, то сразу выполняем и выходим //
                        if (attributes.Length == 0)
                        {
                            _returnMessage = DoExecute(methodCall);
                            return;
                        }

                    }
                    else
                        mt = mi;
                }

                foreach (Attribute a in attributes)
                {
                    Type[] interfaces = a.GetType().GetInterfaces();
                    foreach (Type intClass in interfaces)
                    {
                        // Attributes that do not implement IInterceptionSink are ignored.
                        if (intClass == typeof(IInterceptionSink))
                        {
                            IInterceptionSink sink = a as IInterceptionSink;
                            object value;
                            object mySelf;

                            // With several sinks, each Before or After sink runs the real call
                            // again and each assignment replaces _returnMessage, so the last
                            // sink's reply is returned.
                            switch (sink.Mode)
                            {
                                // Before: the sink sees the object before the real call runs, and
                                // the value it outputs is not used.
                                case InterceptionMode.Before:
                                    mySelf = _proxy.RepresentedObject;
                                    sink.ProcessMethodCall(ref mySelf, methodCall, a, out value);
                                    _returnMessage = this.DoExecute(methodCall);
                                    break;
                                // After: the real call runs first and the sink sees the object
                                // afterwards.
                                case InterceptionMode.After:
                                    _returnMessage = this.DoExecute(methodCall);
                                    mySelf = _proxy.RepresentedObject;
                                    sink.ProcessMethodCall(ref mySelf, methodCall, a, out value);
                                    break;
                                // Instead: the real call never runs, and the sink builds the reply
                                // from the value it produced.
                                case InterceptionMode.Instead:
                                    mySelf = _proxy.RepresentedObject;
                                    sink.ProcessMethodCall(ref mySelf, methodCall, a, out value);
                                    _returnMessage = sink.CreateReturnMessage(ref mySelf, methodCall, value);
                                    break;
                            }
                        }
                    }
                }
                // Runs the real call when no sink produced a reply, such as for a getter whose
                // attributes include no sink.
                if(_returnMessage == null) _returnMessage = DoExecute(methodCall);
            }
        }
    }
}
