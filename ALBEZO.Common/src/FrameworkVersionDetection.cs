using System;
using System.Reflection;

namespace ALBEZO.Common
{
    /// <summary>
    /// Tells whether a version of the .NET Framework is there to run on: whether the runtime loads
    /// the assembly that version brought (3.0: System.ServiceModel 3.0.0.0, 3.5: System.Core
    /// 3.5.0.0); a later runtime answers with its own version of it.
    /// </summary>
    public static class FrameworkVersionDetection
    {
        public static bool IsInstalled(FrameworkVersion version)
        {
            string assemblyName;
            switch (version)
            {
                case FrameworkVersion.Fx30:
                    assemblyName = "System.ServiceModel, Version=3.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
                    break;
                case FrameworkVersion.Fx35:
                    assemblyName = "System.Core, Version=3.5.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
                    break;
                default:
                    assemblyName = "mscorlib";
                    break;
            }
            try
            {
                return Assembly.Load(assemblyName) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
