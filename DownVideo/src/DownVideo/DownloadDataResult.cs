using System.ComponentModel;
using System.Net;

namespace DownVideo
{
    public delegate void DownloadDataHandler(object sender, DownloadDataResult e);

    /// <summary>
    /// The outcome of WebClientEx.DownloadDataAsync.
    /// </summary>
    public class DownloadDataResult : AsyncCompletedEventArgs
    {
        private byte[] m_Result;

        internal DownloadDataResult(DownloadDataCompletedEventArgs e)
            : base(e.Error, e.Cancelled, e.UserState)
        {
            // Result is copied only on success, because reading it after an error or cancel
            // throws.
            if (e.Error == null && !e.Cancelled)
                m_Result = e.Result;
        }

        public byte[] GetResult()
        {
            // Throws the stored error, or reports the cancel, instead of returning null.
            RaiseExceptionIfNecessary();
            return m_Result;
        }
    }
}
