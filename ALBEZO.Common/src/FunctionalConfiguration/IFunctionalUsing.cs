namespace ALBEZO.Common.FunctionalConfiguration
{
    /// <summary>
    /// Provides way to check if the object is uses.
    /// </summary>
    public interface IFunctionalUsing
    {
        /// <summary>
        /// True is used.
        /// </summary>
        bool IsUsing { get; }
    }
}
