using System;

namespace ALBEZO.BusinessLogic.Operations
{
    /// <summary>
    /// An error of a task operation.
    /// </summary>
    public class TaskException : Exception
    {
    }
}
