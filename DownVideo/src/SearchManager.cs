/*
 * Runs one main search and four site searches for a single request side by side, and keeps the
 * results of each in its own list. StartSearches stores the request, creates each searcher,
 * subscribes its private handler and calls Search. Each handler unsubscribes, releases its
 * searcher, appends the batch to its list and then passes that batch to the public subscribers for
 * its slot.
 */
using System.Collections.Generic;

sealed class SearchManager
{
    /// <summary>
    /// One result list per slot, created once and only ever appended to, so a second StartSearches
    /// adds to the earlier results.
    /// </summary>
    private List<SearchResult> firstResults;
    private List<SearchResult> secondResults;
    private List<SearchResult> thirdResults;
    private List<SearchResult> fourthResults;
    private List<SearchResult> fifthResults;
    private List<SearchResult> sixthResults;
    private List<SearchResult> seventhResults;
    /// <summary>
    /// Kept for GetSiteName; null until StartSearches runs.
    /// </summary>
    private SearchRequest request;
    /// <summary>
    /// Searchers are held only until they complete, so each handler can unsubscribe from the right
    /// instance.
    /// </summary>
    private MainSearcherRunner mainSearcher;
    private SiteSearcher thirdSearcher;
    private SiteSearcher fourthSearcher;
    private SiteSearcher sixthSearcher;
    private SiteSearcher seventhSearcher;
    /// <summary>
    /// Per-slot subscriber delegates, changed only through the synchronized Add/Remove methods.
    /// </summary>
    private CompletionHandler mainSearchCompleted;
    private CompletionHandler secondarySearchCompleted;
    private CompletionHandler thirdSearchCompleted;
    private CompletionHandler fourthSearchCompleted;
    private CompletionHandler fifthSearchCompleted;
    private CompletionHandler sixthSearchCompleted;
    private CompletionHandler seventhSearchCompleted;
    public DownVideo.Sites.SiteKind siteKind;

    public SearchManager()
    {
        siteKind = default(DownVideo.Sites.SiteKind);

        firstResults = new List<SearchResult>();
        secondResults = new List<SearchResult>();
        thirdResults = new List<SearchResult>();
        fourthResults = new List<SearchResult>();
        fifthResults = new List<SearchResult>();
        sixthResults = new List<SearchResult>();
        seventhResults = new List<SearchResult>();
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers see later additions and any change they make
    /// alters the stored results.
    /// </summary>
    public List<SearchResult> GetFirstResults()
    {
        return firstResults;
    }

    public List<SearchResult> GetSecondResults()
    {
        return secondResults;
    }

    public List<SearchResult> GetThirdResults()
    {
        return thirdResults;
    }

    public List<SearchResult> GetFourthResults()
    {
        return fourthResults;
    }

    public List<SearchResult> GetFifthResults()
    {
        return fifthResults;
    }

    public List<SearchResult> GetSixthResults()
    {
        return sixthResults;
    }

    public List<SearchResult> GetSeventhResults()
    {
        return seventhResults;
    }

    /// <summary>
    /// Requires StartSearches first; before that request is null and this throws
    /// NullReferenceException.
    /// </summary>
    public string GetSiteName()
    {
        return request.siteName;
    }

    /// <summary>
    /// Synchronized locks on this, so concurrent subscribe and unsubscribe calls cannot drop a
    /// handler.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddMainSearchCompleted(CompletionHandler value)
    {
        mainSearchCompleted += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveMainSearchCompleted(CompletionHandler value)
    {
        mainSearchCompleted -= value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddSecondarySearchCompleted(CompletionHandler value)
    {
        secondarySearchCompleted += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveSecondarySearchCompleted(CompletionHandler value)
    {
        secondarySearchCompleted -= value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddThirdSearchCompleted(CompletionHandler value)
    {
        thirdSearchCompleted += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveThirdSearchCompleted(CompletionHandler value)
    {
        thirdSearchCompleted -= value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddFourthSearchCompleted(CompletionHandler value)
    {
        fourthSearchCompleted += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveFourthSearchCompleted(CompletionHandler value)
    {
        fourthSearchCompleted -= value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddFifthSearchCompleted(CompletionHandler value)
    {
        fifthSearchCompleted += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveFifthSearchCompleted(CompletionHandler value)
    {
        fifthSearchCompleted -= value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddSixthSearchCompleted(CompletionHandler value)
    {
        sixthSearchCompleted += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveSixthSearchCompleted(CompletionHandler value)
    {
        sixthSearchCompleted -= value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddSeventhSearchCompleted(CompletionHandler value)
    {
        seventhSearchCompleted += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveSeventhSearchCompleted(CompletionHandler value)
    {
        seventhSearchCompleted -= value;
    }

    public void StartSearches(SearchRequest value)
    {
        request = value;
        mainSearcher = new MainSearcherRunner(this);
        // The handler is attached before Search is called, so a completion that fires during
        // Search is not missed.
        mainSearcher.AddSearchCompleted(new CompletionHandler(OnMainSearchCompleted));
        mainSearcher.Search(request);
        // Each site searcher is built from the Sites configuration for one site key: a search URL
        // and the regexes for items and for details. Only the key and the final float differ
        // between them; this one gets 0, the rest 60.
        thirdSearcher = new SiteSearcher(this, DownVideo.Sites.Instance.GetSearcherUrl(StringLookup.Get(1943594411)), DownVideo.Sites.Instance.GetSearcherItemRegEx(StringLookup.Get(1943594411)), DownVideo.Sites.Instance.GetSearcherDetailRegEx(StringLookup.Get(1943594411)), 0f);
        thirdSearcher.AddSearchCompleted(new CompletionHandler(OnThirdSearchCompleted));
        thirdSearcher.Search(request);
        fourthSearcher = new SiteSearcher(this, DownVideo.Sites.Instance.GetSearcherUrl(StringLookup.Get(1943593747)), DownVideo.Sites.Instance.GetSearcherItemRegEx(StringLookup.Get(1943593747)), DownVideo.Sites.Instance.GetSearcherDetailRegEx(StringLookup.Get(1943593747)), 60f);
        fourthSearcher.AddSearchCompleted(new CompletionHandler(OnFourthSearchCompleted));
        fourthSearcher.Search(request);
        sixthSearcher = new SiteSearcher(this, DownVideo.Sites.Instance.GetSearcherUrl(StringLookup.Get(1943594142)), DownVideo.Sites.Instance.GetSearcherItemRegEx(StringLookup.Get(1943594142)), DownVideo.Sites.Instance.GetSearcherDetailRegEx(StringLookup.Get(1943594142)), 60f);
        sixthSearcher.AddSearchCompleted(new CompletionHandler(OnSixthSearchCompleted));
        sixthSearcher.Search(request);
        seventhSearcher = new SiteSearcher(this, DownVideo.Sites.Instance.GetSearcherUrl(StringLookup.Get(1943598102)), DownVideo.Sites.Instance.GetSearcherItemRegEx(StringLookup.Get(1943598102)), DownVideo.Sites.Instance.GetSearcherDetailRegEx(StringLookup.Get(1943598102)), 60f);
        seventhSearcher.AddSearchCompleted(new CompletionHandler(OnSeventhSearchCompleted));
        seventhSearcher.Search(request);
    }

    /// <summary>
    /// The sender argument is ignored; subscribers receive this manager and only the new batch, not
    /// the accumulated list.
    /// </summary>
    private void OnThirdSearchCompleted(List<SearchResult> results, SearchManager sender)
    {
        thirdSearcher.RemoveSearchCompleted(new CompletionHandler(OnThirdSearchCompleted));
        // Nulling the field lets the finished searcher be collected; a later StartSearches creates
        // a fresh one.
        thirdSearcher = null;
        thirdResults.AddRange(results);
        if (thirdSearchCompleted != null)
            thirdSearchCompleted(results, this);
    }

    private void OnFourthSearchCompleted(List<SearchResult> results, SearchManager sender)
    {
        fourthSearcher.RemoveSearchCompleted(new CompletionHandler(OnFourthSearchCompleted));
        fourthSearcher = null;
        fourthResults.AddRange(results);
        if (fourthSearchCompleted != null)
            fourthSearchCompleted(results, this);
    }

    private void OnSixthSearchCompleted(List<SearchResult> results, SearchManager sender)
    {
        sixthSearcher.RemoveSearchCompleted(new CompletionHandler(OnSixthSearchCompleted));
        sixthSearcher = null;

        // Every result from this source gets relevance -1 before it is stored. These are the same
        // objects passed to subscribers, so they also see -1.
        foreach (SearchResult video in results)
        {
            video.relevance = -1;
        }

        sixthResults.AddRange(results);
        if (sixthSearchCompleted != null)
            sixthSearchCompleted(results, this);
    }

    private void OnSeventhSearchCompleted(List<SearchResult> results, SearchManager sender)
    {
        seventhSearcher.RemoveSearchCompleted(new CompletionHandler(OnSeventhSearchCompleted));
        seventhSearcher = null;

        // Same relevance reset as the sixth source, applied to the seventh source's results.
        foreach (SearchResult video in results)
        {
            video.relevance = -1;
        }

        seventhResults.AddRange(results);
        if (seventhSearchCompleted != null)
            seventhSearchCompleted(results, this);
    }

    private void OnMainSearchCompleted(List<SearchResult> results, SearchManager sender)
    {
        // The main searcher's handler follows the same unsubscribe, release, store and notify
        // pattern as the site searchers.
        mainSearcher.RemoveSearchCompleted(new CompletionHandler(OnMainSearchCompleted));
        mainSearcher = null;

        firstResults.AddRange(results);

        if (mainSearchCompleted != null)
            mainSearchCompleted(results, this);
    }
}
