using System;
using DownVideo;

/// <summary>
/// A video on a page of a known site: the page is resolved through the site's handler when the
/// source is made.
/// </summary>
sealed class HttpMediaSource : MediaSource
{
    private string name;
    private string url;
    private long size;
    private string category;

    /// <summary>
    /// Throws SiteLookupException when the site's handler gives no media link for the page.
    /// </summary>
    public HttpMediaSource(string address)
    {
        category = Sites.Instance.GetSite(new Uri(address).Host);
        name = string.Empty;
        url = Sites.Instance.DownloadVideo(new WebClientEx(), category, address, ref name);
        if (string.IsNullOrEmpty(url))
            throw new SiteLookupException();

        // The size is 0 when neither a HEAD nor a GET request tells it.
        if (!Utils.UrlExistsHead(url, out size))
            Utils.UrlExists(url, out size);
        if (size < 0)
            size = 0;
    }

    public override string GetName()
    {
        return name;
    }

    public override string GetUrl()
    {
        return url;
    }

    public override long GetSize()
    {
        return size;
    }

    public override string GetCategory()
    {
        return category;
    }

    public override string GetAuthor()
    {
        return string.Empty;
    }

    public override string GetDescription()
    {
        return string.Empty;
    }
}
