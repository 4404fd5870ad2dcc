using System;

namespace ALBEZO.Common.FunctionalConfiguration
{
    /// <summary>
    /// Marks a module or part as switched on or off by the functional configuration; the main
    /// window leaves out a module whose attribute says it is not used.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public abstract class SystemFunctionalUsingAttribute : Attribute, IFunctionalUsing
    {
        public abstract bool IsUsing { get; }
    }
}
