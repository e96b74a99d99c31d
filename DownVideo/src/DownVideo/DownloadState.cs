namespace DownVideo
{
    /// <summary>
    /// Words for these states come from StatusToString and StateTostring; a new state needs both.
    /// </summary>
    internal enum DownloadState
    {
        Pending,
        Downloading,
        Decoding,
        Extracting,
        Muxing,
        Finished,
        Stopped
    }
}
