/*
 * Application exception that BaseView throws from RegisterPane and UnregisterPane when a derived
 * class does not override them.
 */
using System;

namespace Rensatix.Windows.UI.Framework
{
	public class ImplementationException : ApplicationException
	{
		public ImplementationException() : base() {}
        public ImplementationException(string message) : base(message) {}
		public ImplementationException(string message, Exception inner) : base(message, inner) {}
	}
}
