using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DownVideo;

/// <summary>
/// Searches one site the way VideoSearcher searches "tudou", from the search address and patterns
/// it is given, and gives each result the same relevance.
/// </summary>
sealed class SiteSearcher
{
    private SearchManager manager;
    private string urlSearch;
    private string itemRegEx;
    private string detailRegEx;
    private float relevance;
    private List<SearchResult> results = new List<SearchResult>();
    private CompletionHandler searchCompleted;

    public SiteSearcher(SearchManager manager, string urlsearch, string itemre, string detailre, float relevance)
    {
        this.manager = manager;
        this.urlSearch = urlsearch;
        this.itemRegEx = itemre;
        this.detailRegEx = detailre;
        this.relevance = relevance;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddSearchCompleted(CompletionHandler value)
    {
        searchCompleted += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveSearchCompleted(CompletionHandler value)
    {
        searchCompleted -= value;
    }

    /// <summary>
    /// A cancelled or failed download reports the empty list, as in VideoSearcher; an address that
    /// can't be requested reports it at once.
    /// </summary>
    public void Search(SearchRequest request)
    {
        string url = urlSearch;
        if (url.Contains("{0}"))
            url = url.Replace("{0}", Uri.EscapeDataString(request.term));
        else
            url = url + Uri.EscapeDataString(request.term);

        WebClientEx client = new WebClientEx();
        client.DownloadStringCompleted += new DownloadStringHandler(OnDownloadStringCompleted);
        try
        {
            client.DownloadStringAsync(new Uri(url));
        }
        catch
        {
            if (searchCompleted != null)
                searchCompleted(results, manager);
        }
    }

    private void OnDownloadStringCompleted(object sender, DownloadStringEventArgs e)
    {
        if (e.Cancelled || e.Error != null)
        {
            if (searchCompleted != null)
                searchCompleted(results, manager);
            return;
        }

        Regex itemRe = new Regex(itemRegEx, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        Regex detailRe = new Regex(detailRegEx, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        for (Match item = itemRe.Match(e.GetResult()); item.Success; item = item.NextMatch())
        {
            Match detail = detailRe.Match(item.Result("${item}"));
            if (detail.Success)
            {
                SearchResult result = new SearchResult();
                result.relevance = relevance;
                result.anw = -1;
                result.id = detail.Result("${id}");
                result.picture = detail.Result("${pic}");
                result.title = detail.Result("${title}");
                result.level = detail.Result("${level}");
                result.time = detail.Result("${time}");
                results.Add(result);
            }
        }
        if (searchCompleted != null)
            searchCompleted(results, manager);
    }
}
