using System.ComponentModel;
using System.Net;

namespace DownVideo
{
    public delegate void DownloadStringHandler(object sender, DownloadStringEventArgs e);

    /// <summary>
    /// The outcome of WebClientEx.DownloadStringAsync; GetResult() is the downloaded text.
    /// </summary>
    public class DownloadStringEventArgs : AsyncCompletedEventArgs
    {
        private string m_Result;

        /// <summary>
        /// Wraps the framework's event data and keeps its error, cancel flag and user state.
        /// </summary>
        internal DownloadStringEventArgs(DownloadStringCompletedEventArgs e)
            : base(e.Error, e.Cancelled, e.UserState)
        {
            // Result is copied only on success, because reading it after an error or cancel
            // throws.
            if (e.Error == null && !e.Cancelled)
                m_Result = e.Result;
        }

        public string GetResult()
        {
            // Throws the stored error, or reports the cancel, instead of returning null.
            RaiseExceptionIfNecessary();
            return m_Result;
        }
    }
}
