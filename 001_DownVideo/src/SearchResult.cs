/// <summary>
/// One video found by a search: its id (anr), picture (anp), title (anu), level (ant) and
/// time (anq).
/// </summary>
sealed class SearchResult
{
    public float relevance;
    public int anw;
    public string anr;
    public string anp;
    public string anu;
    public string ant;
    public string anq;
}
