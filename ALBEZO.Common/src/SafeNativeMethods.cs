/*
 * Imports the user32 GetSystemMetrics function, returning the integer metric for a SystemMetric
 * index.
 */
using System.Runtime.InteropServices;

namespace ALBEZO.Common
{
    internal static class SafeNativeMethods
    {
        [DllImport("user32.dll", EntryPoint = "GetSystemMetrics", SetLastError = true)]
        internal static extern int GetSystemMetrics(SystemMetric smIndex);
    }
}
