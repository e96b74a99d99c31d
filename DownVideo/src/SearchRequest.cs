/// <summary>
/// What to search for: the term and the site of the main search.
/// </summary>
sealed class SearchRequest
{
    public string siteName;
    public string term;
}
