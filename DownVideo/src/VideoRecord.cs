/*
 * A plain record of one video, filled from a MediaSource, or blank with empty strings and size 0.
 */
using System;

sealed class VideoRecord
{
    public string name;
    public string url;
    public ulong size;
    public string category;
    public DateTime addedAt;
    public string author;
    public string description;

    public VideoRecord(MediaSource source)
    {
        name = source.GetName();
        url = source.GetUrl();
        size = (ulong)source.GetSize();
        category = source.GetCategory();
        // addedAt is the local time the record was created, not a value taken from the source.
        addedAt = DateTime.Now;
        author = source.GetAuthor();
        description = source.GetDescription();
    }

    public VideoRecord()
    {
        name = string.Empty;
        url = string.Empty;
        category = string.Empty;
        size = 0;
        // The blank record also takes the current local time rather than a default date.
        addedAt = DateTime.Now;
        author = string.Empty;
        description = string.Empty;
    }
}
