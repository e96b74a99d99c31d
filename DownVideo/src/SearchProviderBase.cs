using System.Collections.Generic;

/// <summary>
/// A search source: the request it runs, the results it collects and the manager it reports to.
/// </summary>
internal abstract class SearchProviderBase
{
    public SearchRequest request;
    public List<SearchResult> results = new List<SearchResult>();
    public SearchManager manager;

    public abstract event CompletionHandler SearchCompleted;

    public abstract void Search(SearchRequest request);
}
