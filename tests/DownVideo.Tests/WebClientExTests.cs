/*
 * Checks WebClientEx against LocalWeb: cookies it sends, answers it unpacks, the last response it
 * keeps, and async downloads reported through its own event types.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using DownVideo;
using Xunit;

public class WebClientExTests
{
    /// <summary>
    /// Compresses the text with GZip and marks the response with Content-Encoding: gzip.
    /// </summary>
    private static LocalWeb.Response Gzipped(string text)
    {
        MemoryStream packed = new MemoryStream();
        using (GZipStream gzip = new GZipStream(packed, CompressionMode.Compress))
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            gzip.Write(bytes, 0, bytes.Length);
        }
        // ToArray runs after the GZipStream is disposed, so the gzip trailer is included;
        // MemoryStream.ToArray still works on a closed stream.
        LocalWeb.Response response = new LocalWeb.Response { Body = packed.ToArray() };
        response.Headers["Content-Encoding"] = "gzip";
        return response;
    }

    [Fact]
    public void SendsItsCookiesAndDecompressesTheAnswer()
    {
        using (LocalWeb web = new LocalWeb(r => Gzipped("cookie " + (r.Headers.ContainsKey("Cookie") ? r.Headers["Cookie"] : "none"))))
        {
            WebClientEx client = new WebClientEx();
            // The cookie's value keeps its own "=", as the expected "PREF=f1=50000000" shows.
            client.AddCookie("127.0.0.1", "PREF", "f1=50000000");
            client.Headers.Add("Accept-Encoding", "gzip, deflate");
            // The answer comes back as plain text although it was sent gzip-compressed.
            Assert.Equal("cookie PREF=f1=50000000", client.DownloadString(web.Prefix + "watch"));

            // A new container drops the cookie, so the next request sends none.
            client.Cookies = new CookieContainer();
            Assert.Equal("cookie none", client.DownloadString(web.Prefix + "watch"));

            // Webs.GetFlv_maxim reads the last response through this field.
            FieldInfo field = typeof(WebClientEx).GetField("_httpWebResponse", BindingFlags.NonPublic | BindingFlags.Instance);
            // The field holds the last response, whose ResponseUri is the requested address.
            Assert.Equal(web.Prefix + "watch", ((HttpWebResponse)field.GetValue(client)).ResponseUri.ToString());
        }
    }

    [Fact]
    public void ReportsAsyncDownloadsThroughItsOwnEvents()
    {
        // "/missing" gets a null answer, so LocalWeb replies 404.
        using (LocalWeb web = new LocalWeb(r => r.Url.AbsolutePath == "/missing" ? null : LocalWeb.Response.Text("icon")))
        {
            WebClientEx client = new WebClientEx();
            ManualResetEvent done = new ManualResetEvent(false);
            DownloadDataResult data = null;
            client.DownloadDataCompleted += delegate(object sender, DownloadDataResult e) { data = e; done.Set(); };
            client.DownloadDataAsync(new Uri(web.Prefix + "icon"), "state");
            Assert.True(done.WaitOne(10000));
            // The user state given to DownloadDataAsync comes back in the result.
            Assert.Equal("state", data.UserState);
            Assert.Equal("icon", Encoding.UTF8.GetString(data.GetResult()));

            // Reset so the second wait blocks until the string download finishes.
            done.Reset();
            DownloadStringEventArgs text = null;
            client.DownloadStringCompleted += delegate(object sender, DownloadStringEventArgs e) { text = e; done.Set(); };
            client.DownloadStringAsync(new Uri(web.Prefix + "missing"));
            Assert.True(done.WaitOne(10000));
            Assert.IsType<WebException>(text.Error);
            // For the 404, Error holds a WebException and GetResult throws
            // TargetInvocationException.
            Assert.Throws<TargetInvocationException>(() => text.GetResult());
        }
    }
}
