using System.Collections.Generic;

namespace ALBEZO.Common.FunctionalConfiguration
{
    /// <summary>
    /// The functional-configuration mark of a module: which configured module it is and which
    /// modules it depends on; the main window lists it as loaded or skipped for the modules'
    /// IModuleDependencyResolve.
    /// </summary>
    public abstract class ModuleFunctionalUsingAttribute : SystemFunctionalUsingAttribute
    {
        public abstract ConfiguredModule ConfiguredModule { get; }

        public abstract List<ConfiguredModule> DependentOnModules { get; }
    }
}
