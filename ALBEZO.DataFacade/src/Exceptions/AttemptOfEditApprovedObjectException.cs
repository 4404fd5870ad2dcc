/*
 * Exception with an empty constructor and one that passes its message to Exception; it adds no
 * data.
 */
using System;

namespace ALBEZO.DataFacade.Exceptions
{
    public class AttemptOfEditApprovedObjectException : Exception
    {
        public AttemptOfEditApprovedObjectException()
        { }

        public AttemptOfEditApprovedObjectException(string message) : base(message)
        { }
    }
}
