using System.Collections.Generic;

/// <summary>
/// Reports the results of one search to the SearchManager that started it.
/// </summary>
delegate void CompletionHandler(List<SearchResult> results, SearchManager sender);
