using System.Collections.Generic;

/// <summary>
/// A search source: bmg is the request it runs, bmh the results it collects and bmj the manager
/// it reports to.
/// </summary>
internal abstract class SearchProviderBase
{
    public SearchRequest bmg;
    public List<SearchResult> bmh = new List<SearchResult>();
    public SearchManager bmj;

    public abstract event CompletionHandler SearchCompleted;

    public abstract void Search(SearchRequest request);
}
