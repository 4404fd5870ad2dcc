/*
 * Plain Exception subclass whose message constructor hands the text to Exception; it carries no
 * other state.
 */
using System;

namespace ALBEZO.DataFacade.Exceptions
{
    public class CannotDeleteObjWithApprovedDataException : Exception
    {
        public CannotDeleteObjWithApprovedDataException()
        { }

        public CannotDeleteObjWithApprovedDataException(string message) : base(message)
        { }
    }
}
