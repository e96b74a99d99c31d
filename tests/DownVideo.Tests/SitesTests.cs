/*
 * Resolves page addresses to media links through Sites and VideoLinkParser, with SiteWeb as proxy
 * so every request reads a local page file. Each test has its own SiteWeb; Dispose restores the
 * previous proxy. Resolve finds the site key for the address's host, then calls DownloadVideo,
 * which returns the media address and fills the title through its ref argument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.XPath;
using DownVideo;
using DownVideo.Properties;
using Xunit;

public class SitesTests : IDisposable
{
    private readonly SiteWeb web = new SiteWeb();

    public void Dispose()
    {
        web.Dispose();
    }

    private static string Resolve(string address, out string title)
    {
        // The title is passed by ref, so it needs a value before the call.
        title = string.Empty;
        return Sites.Instance.DownloadVideo(new WebClientEx(), Sites.Instance.GetSite(new Uri(address).Host), address, ref title);
    }

    [Fact]
    public void APageAddressResolvesToAMediaSource()
    {
        MediaSource source = VideoLinkParser.TryCreateMediaSource("http://www.metacafe.com/watch/4512/funny_cat");

        Assert.Equal("Funny cat", source.GetName());
        Assert.Equal("http://www.metacafe.com/get/4512.flv?key=703936:cid:5:http://www.metacafe.com/get/4512.flv?key=:cid:1::tax:69:landingPageID_d=705291:cid:2:CID:9", source.GetUrl());
        // The size matches the byte length of the file the proxy serves for the media address.
        Assert.Equal(new FileInfo(SiteWeb.FileFor(new Uri(source.GetUrl()))).Length, source.GetSize());
        // The category is the site table's key for the host.
        Assert.Equal("metacafe.com", source.GetCategory());
    }

    [Fact]
    public void APageThatGivesNoLinkIsALookupFailure()
    {
        // A known site whose page gives no link throws, while a host in no table entry gives null.
        Assert.Throws<SiteLookupException>(() => VideoLinkParser.TryCreateMediaSource("http://www.metacafe.com/watch/999/gone"));
        Assert.Null(VideoLinkParser.TryCreateMediaSource("http://blog.example.com/"));
    }

    [Fact]
    public void GetSiteMatchesTheHostsOfTheTable()
    {
        Assert.Equal("metacafe.com", Sites.Instance.GetSite("metacafe.com"));
        Assert.Equal("metacafe.com", Sites.Instance.GetSite("WWW.Metacafe.com"));
        Assert.Equal("fotos.libero.it", Sites.Instance.GetSite("fotos.libero.it"));
        Assert.Equal("googlevideo.com", Sites.Instance.GetSite("video.google.com"));
        Assert.Equal("tudou.com", Sites.Instance.GetSite("www.tudou.com"));
        Assert.Equal(string.Empty, Sites.Instance.GetSite("blog.example.com"));
    }

    [Fact]
    public void LinksOfAPageAreItsPlayersWatchPagesAndDirectLinks()
    {
        // Element 0 holds page links, element 1 direct media links, each in page order.
        List<string>[] links = VideoLinkParser.DownloadAndExtractLinks("http://blog.example.com/");

        Assert.Equal(new[] { "http://www.youtube.com/watch?v=Yt8vq2Lk3Mw", "http://www.dailymotion.com/video/x7tgad" }, links[0]);
        Assert.Equal(new[] { "http://www.dailymotion.com/cdn/H264-320x240/video/x7tgad.mp4?auth=0" }, links[1]);
    }

    [Fact]
    public void TheMainSearchFillsTheFirstList()
    {
        SearchManager manager = new SearchManager();
        ManualResetEvent done = new ManualResetEvent(false);
        manager.AddMainSearchCompleted(delegate { done.Set(); });

        // The four site searchers' site ids are hidden texts (StringLookup, in stubs/), so they fail
        // after the main search has started.
        Assert.Throws<XPathException>(() => manager.StartSearches(new SearchRequest { siteName = "tudou", term = "cats" }));

        // The main search completes although StartSearches threw.
        Assert.True(done.WaitOne(10000));
        // The first list holds the main search's results in page order.
        List<SearchResult> results = manager.GetFirstResults();
        Assert.Equal(new[] { "Cw3ezVAsQ7A", "Qm8pLk2xYt0" }, results.Select(r => r.id));
        Assert.Equal(new[] { "Cats on a wall", "HD", "01:02", "http://i1.tdimg.com/001/234/567/p.jpg" }, new[] { results[0].title, results[0].level, results[0].time, results[0].picture });
    }

    /// <summary>
    /// Each row gives a page address, the media address it must resolve to, and its title.
    /// </summary>
    [Theory]
    [InlineData("http://video.google.com/videoplay?docid=3141", "http://vp.video.google.com/videodownload?docid=3141", "Lecture on rivers")]
    [InlineData("http://blip.tv/file/4711", "http://blip.tv/file/get/Show-Episode4711.flv", "Episode 4711")]
    [InlineData("http://www.tvazteca.com/videos/88", "http://www.tvazteca.com/media/88.flv", "Noticias de la noche")]
    [InlineData("http://www.clicrbs.com.br/rbstv/video/5150", "http://www.clicrbs.com.br/evp/media/5150.mp4", "Jornal do Almoço")]
    [InlineData("http://fotos.libero.it/video/2525", "http://fotos.libero.it/media/2525.flv", "Vacanze al mare")]
    [InlineData("http://www.porntube.com/videos/77", "http://www.porntube.com/media/77.flv", "Clip 77")]
    [InlineData("http://www.tudou.com/programs/view/Cw3ezVAsQ7A/", "http://f.tudou.com/1234567.flv", "Cats on a wall")]
    [InlineData("http://www.dailymotion.com/video/x7tgad", "http://www.dailymotion.com/cdn/H264-320x240/video/x7tgad.mp4?auth=0", "Surfing at dawn")]
    [InlineData("http://vimeo.com/12345", "http://player.vimeo.com/play_redirect?clip_id=12345&sig=8f3a2b&time=1290000000&quality=sd", "Sunset timelapse")]
    public void EachGrabStyleFindsTheMediaLinkAndTitle(string address, string media, string expectedTitle)
    {
        string title;
        Assert.Equal(media, Resolve(address, out title));
        Assert.Equal(expectedTitle, title);
        // The expected media address must also be one the proxy has a file for.
        Assert.True(File.Exists(SiteWeb.FileFor(new Uri(media))));
    }

    [Fact]
    public void PostingSitesSendTheirData()
    {
        string title;
        Resolve("http://fotos.libero.it/video/2525", out title);
        Resolve("http://www.porntube.com/videos/77", out title);
        Resolve("http://www.clicrbs.com.br/rbstv/video/5150", out title);

        // SiteWeb records each request in order; these are the POSTs as address and body, the
        // third posting to the page address itself with an address as its body.
        Assert.Equal(new[] { "http://fotos.libero.it/ws/video.php id=2525&type=video", "http://www.porntube.com/ajax/age_verify verified=1", "http://www.clicrbs.com.br/rbstv/video/5150 http://www.clicrbs.com.br/adm/_vti_bin/Evp/GetTrueUrl.aspx" },
            web.Requests.Where(r => r.Method == "POST").Select(r => r.Url + " " + r.Body));
    }

    [Fact]
    public void DailymotionHQAsksForTheLargerFile()
    {
        // The setting is shared, so the finally block turns it off again.
        Settings.Default.DailymotionHQ = true;
        try
        {
            string title;
            // With the setting on, the expected link is the one with the larger frame size in its
            // path.
            Assert.Equal("http://www.dailymotion.com/cdn/H264-848x480/video/x7tgad.mp4?auth=0", Resolve("http://www.dailymotion.com/video/x7tgad", out title));
        }
        finally
        {
            Settings.Default.DailymotionHQ = false;
        }
    }
}
