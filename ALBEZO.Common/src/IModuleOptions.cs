using System;
using System.Collections.Generic;

namespace ALBEZO.Common
{
    /// <summary>
    /// Provides access for module extensibiliy by means of option pages
    /// </summary>
    public interface IModuleOptions
    {
        /// <summary>
        /// List of option page types
        /// </summary>
        List<Type> ModuleOptionsPage { get; }
    }
}
