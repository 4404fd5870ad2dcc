namespace ALBEZO.Common
{
    /// <summary>
    /// Framework version.
    /// </summary>
    public enum FrameworkVersion
    {
        /// <summary>
        /// Framework version 1.0.
        /// </summary>
        Fx10 = 0,

        /// <summary>
        /// Framework version 1.1
        /// </summary>
        Fx11 = 1,

        /// <summary>
        /// Framework version 2.0.
        /// </summary>
        Fx20 = 2,

        /// <summary>
        /// Framework version 3.0.
        /// </summary>
        Fx30 = 3,

        /// <summary>
        /// Framework version 3.5.
        /// </summary>
        Fx35 = 4,

        // the names the EP synchronization plug-in (ALBEZO.Plugins.EPSynchronizer) reads
        Version30 = Fx30, Version35 = Fx35,
    }
}
