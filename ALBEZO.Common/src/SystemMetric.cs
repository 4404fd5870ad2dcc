namespace ALBEZO.Common
{
    /// <summary>
    /// The index SafeNativeMethods.GetSystemMetrics takes; no caller names a metric.
    /// </summary>
    internal enum SystemMetric
    {
    }
}
