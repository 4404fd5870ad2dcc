/*
 * Exception type for navigation failures that carries only a message.
 */
using System;

namespace ALBEZO.Common
{
    public class NavigationException : Exception
    {
        public NavigationException(string message) : base(message)
        {
        }
    }
}
