/*
 * Runs SiteSearcher against a page from LocalWeb, and SearchManager's main search through SiteWeb.
 * Searches report through a callback, so RunSiteSearcher waits on a ManualResetEvent for up to 10
 * seconds and returns the reported list.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml.XPath;
using Xunit;

public class SearchTests
{
    /// <summary>
    /// The lazy .*? makes each li item match on its own; the detail pattern's named groups fill the
    /// result fields the first test compares.
    /// </summary>
    private const string ItemRegEx = "<li class=\"v\">(?<item>.*?)</li>";
    private const string DetailRegEx = "href=\"/v/(?<id>[^\"]+)\"><img src=\"(?<pic>[^\"]+)\">(?<title>[^<]+)</a><b>(?<level>[^<]*)</b><i>(?<time>[^<]*)</i>";

    private static List<SearchResult> RunSiteSearcher(string urlsearch, SearchManager manager)
    {
        // The last argument, 60f, comes back as each result's relevance.
        SiteSearcher searcher = new SiteSearcher(manager, urlsearch, ItemRegEx, DetailRegEx, 60f);
        List<SearchResult> found = null;
        ManualResetEvent done = new ManualResetEvent(false);
        searcher.AddSearchCompleted(delegate(List<SearchResult> results, SearchManager sender)
        {
            // The callback hands back the manager given to the searcher.
            Assert.Same(manager, sender);
            found = results;
            done.Set();
        });
        searcher.Search(new SearchRequest { siteName = "tudou", term = "cats" });
        Assert.True(done.WaitOne(10000));
        return found;
    }

    [Fact]
    public void SiteSearcherReportsTheItemsItsPatternsFind()
    {
        string page = "<ul><li class=\"v\"><a href=\"/v/abc\"><img src=\"p1.jpg\">Cats one</a><b>HD</b><i>01:02</i></li>"
            + "<li class=\"v\">an advert</li></ul>";
        List<string> asked = new List<string>();
        using (LocalWeb web = new LocalWeb(r => { asked.Add(r.Url.PathAndQuery); return LocalWeb.Response.Text(page); }))
        {
            SearchManager manager = new SearchManager();
            List<SearchResult> results = RunSiteSearcher(web.Prefix + "search?q={0}&page=1", manager);
            SearchResult only = Assert.Single(results);
            Assert.Equal(60f, only.relevance);
            // The test expects -1 here for a result found by SiteSearcher.
            Assert.Equal(-1, only.anw);
            Assert.Equal(new[] { "abc", "p1.jpg", "Cats one", "HD", "01:02" }, new[] { only.id, only.picture, only.title, only.level, only.time });

            // An address without {0} gets the term appended at its end, as the second entry of
            // asked shows.
            RunSiteSearcher(web.Prefix + "search?q=", manager);
            Assert.Equal(new[] { "/search?q=cats&page=1", "/search?q=cats" }, asked);
        }
    }

    [Fact]
    public void SiteSearcherReportsNothingFoundForAnAddressItCannotRequestOrAPageThatFails()
    {
        // An address that cannot be requested and a page answered 404 both end in an empty list
        // through the callback, not in an exception.
        Assert.Empty(RunSiteSearcher("not an address ", new SearchManager()));
        using (LocalWeb web = new LocalWeb(r => null))
            Assert.Empty(RunSiteSearcher(web.Prefix + "search?q=", new SearchManager()));
    }

    [Fact]
    public void TheMainSearchReportsNothingFoundWhenItsPageFails()
    {
        using (new SiteWeb())
        {
            SearchManager manager = new SearchManager();
            List<SearchResult> found = null;
            ManualResetEvent done = new ManualResetEvent(false);
            manager.AddMainSearchCompleted(delegate(List<SearchResult> results, SearchManager sender)
            {
                found = results;
                done.Set();
            });
            // There is no page for "dogs"; the four site searchers' ids are hidden texts and throw.
            Assert.Throws<XPathException>(() => manager.StartSearches(new SearchRequest { siteName = "tudou", term = "dogs" }));
            // The completion callback still runs although StartSearches threw.
            Assert.True(done.WaitOne(10000));
            // With no page for the term, the main search reports an empty list.
            Assert.Empty(found);
        }
    }
}
