/*
 * Event arguments that hand an exception object to handlers of a failure event.
 */
using System;

namespace RenmeVio.ALBEZO.Timer.DataProvider
{
    public class OperationFailedEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }

    }
}
