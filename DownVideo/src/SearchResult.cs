/// <summary>
/// One video found by a search: its id, picture, title, level and time.
/// </summary>
sealed class SearchResult
{
    public float relevance;
    public int anw;
    public string id;
    public string picture;
    public string title;
    public string level;
    public string time;
}
