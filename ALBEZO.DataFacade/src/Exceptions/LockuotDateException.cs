/*
 * DACTimeEntries throws this when a lockout validator rejects an entry's date.
 */
using System;

namespace ALBEZO.DataFacade.Exceptions
{
    public class LockuotDateException : Exception
    {
        public LockuotDateException()
        { }

        public LockuotDateException(string message) : base(message)
        { }
    }
}
