using System;

namespace ALBEZO.Common
{
    /// <summary>
    /// Reports download progress.
    /// </summary>
    /// <param name="Message">Status message.</param>
    /// <param name="Status">Download status.</param>
    /// <param name="FullSize">Full size in bytes.</param>
    /// <param name="CurrentBytes">Bytes received so far.</param>
    /// <param name="EstimatedTimeLeft">Estimated time left.</param>
    public delegate void UpdateDelegate(string Message, DStatus Status, long FullSize, long CurrentBytes, TimeSpan EstimatedTimeLeft);
}
