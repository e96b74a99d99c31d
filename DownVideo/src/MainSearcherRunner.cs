/// <summary>
/// Runs the main search, a VideoSearcher that reports to the manager.
/// </summary>
sealed class MainSearcherRunner
{
    private VideoSearcher searcher;

    public MainSearcherRunner(SearchManager manager)
    {
        searcher = new VideoSearcher();
        searcher.manager = manager;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddSearchCompleted(CompletionHandler value)
    {
        searcher.SearchCompleted += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveSearchCompleted(CompletionHandler value)
    {
        searcher.SearchCompleted -= value;
    }

    public void Search(SearchRequest request)
    {
        searcher.Search(request);
    }
}
