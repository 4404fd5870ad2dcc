namespace ALBEZO.Common.FunctionalConfiguration
{
    /// <summary>
    /// Provides way to check if the grid column of control is uses.
    /// </summary>
    public interface IGridColumnUsing : IFunctionalUsing
    {
        /// <summary>
        /// Grid column tag.
        /// </summary>
        string GridColumnTag { get; set; }
    }
}
