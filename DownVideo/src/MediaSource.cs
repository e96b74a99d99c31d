/// <summary>
/// A video that can be downloaded, with the details that a VideoRecord keeps.
/// </summary>
abstract class MediaSource
{
    public abstract string GetName();

    public abstract string GetUrl();

    public abstract long GetSize();

    public abstract string GetCategory();

    public abstract string GetAuthor();

    public abstract string GetDescription();
}
