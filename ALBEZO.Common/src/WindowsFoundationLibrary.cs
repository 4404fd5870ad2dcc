namespace ALBEZO.Common
{
    /// <summary>
    /// Windows Foundation Library.
    /// </summary>
    public enum WindowsFoundationLibrary
    {
        /// <summary>
        /// Windows Communication Foundation.
        /// </summary>
        WCF = 0,
        /// <summary>
        /// Windows Presentation Foundation.
        /// </summary>
        WPF = 1,
        /// <summary>
        /// Windows Workflow Foundation.
        /// </summary>
        WF = 2,
        /// <summary>
        /// Windows CardSpace.
        /// </summary>
        CardSpace = 3
    }
}
