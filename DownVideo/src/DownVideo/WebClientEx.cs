using System;
using System.Net;

namespace DownVideo
{
    /// <summary>
    /// A WebClient that sends its cookies with each request, decompresses gzip and deflate
    /// responses, keeps the last response and reports its completions through its own events.
    /// </summary>
    public class WebClientEx : WebClient
    {
        private CookieContainer m_Cookies = new CookieContainer();

        // Read by name through reflection (Webs.GetFlv_maxim).
        private HttpWebResponse _httpWebResponse;

        public new event DownloadDataHandler DownloadDataCompleted;

        public new event DownloadStringHandler DownloadStringCompleted;

        public CookieContainer Cookies
        {
            get { return m_Cookies; }
            set { m_Cookies = value; }
        }

        public void AddCookie(string domain, string name, string value)
        {
            m_Cookies.Add(new Cookie(name, value, "/", domain));
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            HttpWebRequest httpRequest = request as HttpWebRequest;
            if (httpRequest != null)
            {
                httpRequest.CookieContainer = m_Cookies;
                httpRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            }
            return request;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse response = base.GetWebResponse(request);
            _httpWebResponse = response as HttpWebResponse;
            return response;
        }

        protected override WebResponse GetWebResponse(WebRequest request, IAsyncResult result)
        {
            WebResponse response = base.GetWebResponse(request, result);
            _httpWebResponse = response as HttpWebResponse;
            return response;
        }

        protected override void OnDownloadDataCompleted(DownloadDataCompletedEventArgs e)
        {
            base.OnDownloadDataCompleted(e);
            if (DownloadDataCompleted != null)
                DownloadDataCompleted(this, new DownloadDataResult(e));
        }

        protected override void OnDownloadStringCompleted(DownloadStringCompletedEventArgs e)
        {
            base.OnDownloadStringCompleted(e);
            if (DownloadStringCompleted != null)
                DownloadStringCompleted(this, new DownloadStringEventArgs(e));
        }
    }
}
