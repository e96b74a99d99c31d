/*
 * Finds video links in HTML and builds media sources from addresses. ExtractLinks returns a
 * two-slot array. Slot 0 holds embed links made by each site's embed substitution. Slot 1 holds
 * direct-download links from the direct substitution, followed by links found by the generic media
 * patterns. DownloadAndExtractLinks fetches the page first. A malformed address or a failed
 * download shows a message box and returns null.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DownVideo;

sealed class VideoLinkParser
{
    /// <summary>
    /// Returns an HttpMediaSource only when Sites knows the host. A malformed address shows an
    /// error dialog and returns null, while an unknown host returns null with no message.
    /// </summary>
    public static MediaSource TryCreateMediaSource(string address)
    {
        Uri uri;
        try
        {
            uri = new Uri(address);
        }
        catch
        {
            MessageBox.Show(Localizer.GetInstance().Translate(StringLookup.Get(1943598413)), StringLookup.Get(1943598422), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return null;
        }

        if (DownVideo.Sites.Instance.GetSite(uri.Host) != string.Empty)
            return new HttpMediaSource(address);

        return null;
    }

    public static List<string>[] ExtractLinks(string readHTML, string url)
    {
        // Slot 0 holds embed links and slot 1 holds direct-download links; both start empty, so a
        // page with no matches yields two empty lists.
        List<string>[] result = new List<string>[2];
        result[0] = new List<string>();
        result[1] = new List<string>();
        List<string> sitesList = DownVideo.Sites.Instance.GetSitesList();

        foreach (string actSite in sitesList)
        {
            List<string> actEmbedRegExList = DownVideo.Sites.Instance.GetEmbedRegEx(actSite);
            if (actEmbedRegExList == null)
                continue;

            foreach (string actEmbedRegEx in actEmbedRegExList)
            {
                Regex re = new Regex(actEmbedRegEx, RegexOptions.Singleline | RegexOptions.IgnoreCase);
                for (Match m = re.Match(readHTML); m.Success; m = m.NextMatch())
                {
                    string embedSubstitution = DownVideo.Sites.Instance.GetEmbedSubstitution(actSite);
                    if (embedSubstitution != null && embedSubstitution.Length > 0)
                    {
                        // m.Result expands group references in the substitution template, and the
                        // result is then percent-decoded; Contains keeps each list free of
                        // duplicates.
                        string embedLink = Uri.UnescapeDataString(m.Result(embedSubstitution));
                        if (!result[0].Contains(embedLink))
                            result[0].Add(embedLink);
                    }

                    string directSubstitution = DownVideo.Sites.Instance.GetEmbedSubstDirectDl(actSite);
                    if (directSubstitution != null && directSubstitution.Length > 0)
                    {
                        string directLink = Uri.UnescapeDataString(m.Result(directSubstitution));
                        if (!result[1].Contains(directLink))
                            result[1].Add(directLink);
                    }
                }
            }
        }

        // Generic media links are appended to slot 1 after the site-specific ones, and the same
        // duplicate check applies.
        CollectMediaLinks(result[1], readHTML, url);

        return result;
    }

    public static List<string>[] DownloadAndExtractLinks(string url)
    {
        string html = string.Empty;

        WebClientEx client = new WebClientEx();
        client.Headers.Add(StringLookup.Get(1943585303), StringLookup.Get(1943599676));
        try
        {
            html = client.DownloadString(url);
        }
        catch (Exception e)
        {
            // Callers must check for null. The finally block disposes the client on both the
            // success and the error path.
            MessageBox.Show(e.Message, Localizer.GetInstance().Translate(StringLookup.Get(1943586178)), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return null;
        }
        finally
        {
            client.Dispose();
        }

        return ExtractLinks(html, url);
    }

    /// <summary>
    /// All five patterns add to the same list, so their order decides the order of the links.
    /// </summary>
    public static void CollectMediaLinks(List<string> links, string html, string url)
    {
        CollectLinksByPattern(links, html, url, StringLookup.Get(1943586296));
        CollectLinksByPattern(links, html, url, StringLookup.Get(1943586267));
        CollectLinksByPattern(links, html, url, StringLookup.Get(1943586254));
        CollectLinksByPattern(links, html, url, StringLookup.Get(1943586084));
        CollectLinksByPattern(links, html, url, StringLookup.Get(1943598250));
    }

    public static void CollectLinksByPattern(List<string> links, string html, string url, string pattern)
    {
        // The first pass adds each match as it stands, without resolving it.
        Regex re = new Regex(StringLookup.Get(1943598240) + pattern + StringLookup.Get(1943598311), RegexOptions.Singleline | RegexOptions.IgnoreCase);
        for (Match m = re.Match(html); m.Success; m = m.NextMatch())
        {
            string link = m.Result(StringLookup.Get(1943598325));
            if (!links.Contains(link))
                links.Add(link);
        }

        // Any exception here, such as a malformed page url, ends the relative pass silently but
        // keeps the links already added.
        try
        {
            Uri uri = new Uri(url);

            Regex relativeRe = new Regex(StringLookup.Get(1943598278) + pattern + StringLookup.Get(1943598311), RegexOptions.Singleline | RegexOptions.IgnoreCase);
            for (Match m = relativeRe.Match(html); m.Success; m = m.NextMatch())
            {
                string relativeStr = m.Result(StringLookup.Get(1943598325));
                // A relative match is resolved against the page url; for example, ".../a/page"
                // with "b/c" becomes ".../a/b/c".
                Uri uriDirect = new Uri(uri, relativeStr);

                if (!links.Contains(uriDirect.AbsoluteUri))
                    links.Add(uriDirect.AbsoluteUri);
            }
        }
        catch { }
    }
}
