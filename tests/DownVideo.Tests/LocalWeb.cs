/*
 * A loopback HTTP server that tests give a callback to. A background thread accepts connections
 * and hands each to the thread pool. Serve parses the request line, headers and body into a
 * Request, passes it to the callback, and writes the returned Response with Connection: close, so
 * each connection carries one exchange. A proxied request has an absolute address in its request
 * line; a plain one has its address rebuilt from the Host header, so the callback always sees a
 * full Url. Disposing stops the listener, which ends the accept loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// A small web server on 127.0.0.1 for the tests. It answers plain requests and proxy requests
/// (an absolute address in the request line), one request a connection.
/// </summary>
sealed class LocalWeb : IDisposable
{
    /// <summary>
    /// Filled by Serve before the callback runs; Body is the UTF-8 text of the Content-Length
    /// bytes, or empty when there is no body.
    /// </summary>
    public sealed class Request
    {
        public string Method;
        public Uri Url;
        /// <summary>
        /// Case-insensitive so that lookups such as "Host", "Content-Length" or "Cookie" match
        /// whatever case the client sent.
        /// </summary>
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string Body;
    }

    public sealed class Response
    {
        /// <summary>
        /// Serve writes "OK" in the status line for 200 and "Not Found" for any other value.
        /// </summary>
        public int Status = 200;
        public string ContentType = "text/html";
        public byte[] Body = new byte[0];
        /// <summary>
        /// Written as given, after Content-Type and Content-Length, for headers such as
        /// Content-Encoding.
        /// </summary>
        public Dictionary<string, string> Headers = new Dictionary<string, string>();

        public static Response Text(string text)
        {
            return new Response { Body = Encoding.UTF8.GetBytes(text) };
        }
    }

    private readonly TcpListener listener;
    private readonly Func<Request, Response> handler;

    public LocalWeb(Func<Request, Response> handler)
    {
        this.handler = handler;
        // Port 0 lets the system pick a free port, so several servers can run at once; Prefix
        // reads the chosen port back.
        listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // A background thread does not keep the test process alive if a server is never disposed.
        new Thread(AcceptLoop) { IsBackground = true }.Start();
    }

    public string Prefix
    {
        get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"; }
    }

    public void Dispose()
    {
        // Stopping the listener makes the blocked AcceptTcpClient throw, which AcceptLoop catches
        // to end its thread.
        listener.Stop();
    }

    private void AcceptLoop()
    {
        try
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                // client is declared inside the loop, so each queued delegate captures its own
                // connection, and connections are served concurrently.
                ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    private void Serve(TcpClient client)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            Request request = new Request();
            // A request line such as "GET /watch HTTP/1.1" splits into the method at index 0 and
            // the target at index 1.
            string[] first = ReadLine(stream).Split(' ');
            request.Method = first[0];
            string line;
            // Headers end at the first empty line; ReadLine has already dropped the CR.
            while ((line = ReadLine(stream)).Length > 0)
            {
                int colon = line.IndexOf(':');
                request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            request.Url = first[1].StartsWith("http") ? new Uri(first[1]) : new Uri("http://" + request.Headers["Host"] + first[1]);
            string length;
            byte[] body = new byte[request.Headers.TryGetValue("Content-Length", out length) ? int.Parse(length) : 0];
            // Read may return fewer bytes than asked, so the loop repeats until the whole
            // Content-Length has arrived.
            for (int read = 0; read < body.Length; )
                read += stream.Read(body, read, body.Length - read);
            request.Body = Encoding.UTF8.GetString(body);

            // A null answer from the callback becomes a 404 with an empty body.
            Response response = handler(request) ?? new Response { Status = 404 };
            StringBuilder head = new StringBuilder();
            head.Append("HTTP/1.1 " + response.Status + " " + (response.Status == 200 ? "OK" : "Not Found") + "\r\n");
            head.Append("Content-Type: " + response.ContentType + "\r\n");
            head.Append("Content-Length: " + response.Body.Length + "\r\n");
            foreach (KeyValuePair<string, string> header in response.Headers)
                head.Append(header.Key + ": " + header.Value + "\r\n");
            // Connection: close matches one request per connection; the using block closes the
            // socket after the body.
            head.Append("Connection: close\r\n\r\n");
            byte[] headBytes = Encoding.ASCII.GetBytes(head.ToString());
            stream.Write(headBytes, 0, headBytes.Length);
            // A HEAD reply carries the headers, including the body's Content-Length, but not the
            // body.
            if (request.Method != "HEAD")
                stream.Write(response.Body, 0, response.Body.Length);
        }
    }

    /// <summary>
    /// Reads byte by byte so that no bytes of the body are buffered away from the later
    /// stream.Read; stops at LF or end of stream, drops CR, and maps each byte to one char.
    /// </summary>
    private static string ReadLine(Stream stream)
    {
        StringBuilder line = new StringBuilder();
        int b;
        while ((b = stream.ReadByte()) >= 0 && b != '\n')
        {
            if (b != '\r')
                line.Append((char)b);
        }
        return line.ToString();
    }
}
