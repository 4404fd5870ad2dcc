namespace ALBEZO.Common
{
    /// <summary>
    /// Download status.
    /// </summary>
    public enum DStatus
    {
        /// <summary>
        /// Default status: None
        /// </summary>
        none,
        /// <summary>
        /// DownLoad started
        /// </summary>
        started,
        /// <summary>
        /// Error occurred, operation failed
        /// </summary>
        failed,
        /// <summary>
        /// Operation successed
        /// </summary>
        success,
        /// <summary>
        /// Operation complete
        /// </summary>
        complete,
        /// <summary>
        /// File downloading
        /// </summary>
        downloading,
        /// <summary>
        /// Operation abortted
        /// </summary>
        aborted,
        /// <summary>
        /// Connecting made
        /// </summary>
        connecting,
        /// <summary>
        /// Connection completed
        /// </summary>
        connected,
        /// <summary>
        /// Time expired
        /// </summary>
        timeout,
        /// <summary>
        /// The file to download is not there
        /// </summary>
        NoFile,
        Error = failed,
        Successful = success
    }
}
