using System.Collections.Generic;

namespace ALBEZO.Common.FunctionalConfiguration
{
    /// <summary>
    /// Provides way to modules dependency.
    /// </summary>
    public interface IModuleDependencyResolve
    {
        /// <summary>
        /// Resolve dependency.
        /// </summary>
        /// <param name="loadedModules"></param>
        /// <param name="skipedModules"></param>
        void Resolve(List<ConfiguredModule> loadedModules, List<ConfiguredModule> skipedModules);
    }
}
