namespace ALBEZO.Common
{
    /// <summary>
    /// Proxy options.
    /// </summary>
    public enum UseProxy
    {
        /// <summary>
        /// Not use proxy.
        /// </summary>
        NotUseProxy = 0,
        /// <summary>
        /// Use default proxy.
        /// </summary>
        UseDefaultProxy = 1,
        /// <summary>
        /// Use current proxy.
        /// </summary>
        UseProxy = 2
    }
}
