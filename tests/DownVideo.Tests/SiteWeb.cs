using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using DownVideo.Properties;

/// <summary>
/// The program's web proxy for a test: answers any host from stubs/sites/&lt;host&gt;/&lt;path&gt;
/// (a query kept in the file name as %3F and the query, with the characters that some systems
/// forbid in file names percent-encoded; a folder answers with its index.html), so that the
/// sites' real page addresses are used.
/// </summary>
sealed class SiteWeb : IDisposable
{
    public static readonly string Root = FindRoot();

    public readonly List<LocalWeb.Request> Requests = new List<LocalWeb.Request>();

    /// <summary>
    /// Addresses answered 404 although their file is there.
    /// </summary>
    public readonly HashSet<string> Gone = new HashSet<string>();

    private readonly LocalWeb web;
    private readonly IWebProxy previous;

    static SiteWeb()
    {
        // Sites loads the site library (accesoweb.npm) from the working directory first; the
        // build copies it beside the tests.
        Settings.Default.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DownVideo.Sites).TypeHandle);
        Settings.Default.WorkingDirectory = string.Empty;
    }

    public SiteWeb()
    {
        web = new LocalWeb(Serve);
        previous = WebRequest.DefaultWebProxy;
        WebRequest.DefaultWebProxy = new WebProxy(web.Prefix);
    }

    public void Dispose()
    {
        WebRequest.DefaultWebProxy = previous;
        web.Dispose();
    }

    public static string FileFor(Uri url)
    {
        string name = url.AbsolutePath.TrimStart('/');
        if (url.Query.Length > 0)
            name += "%3F" + Regex.Replace(url.Query.Substring(1), "[/\\\\:*?\"<>|]", m => "%" + ((int)m.Value[0]).ToString("X2"));
        string path = Path.Combine(Root, url.Host, name);
        return Directory.Exists(path) ? Path.Combine(path, "index.html") : path;
    }

    private LocalWeb.Response Serve(LocalWeb.Request request)
    {
        lock (Requests)
            Requests.Add(request);
        string path = FileFor(request.Url);
        if (!File.Exists(path) || Gone.Contains(request.Url.ToString()))
            return null;
        return new LocalWeb.Response { Body = File.ReadAllBytes(path) };
    }

    private static string FindRoot()
    {
        DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "sites")))
            dir = dir.Parent;
        return Path.Combine(dir.FullName, "stubs", "sites");
    }
}
