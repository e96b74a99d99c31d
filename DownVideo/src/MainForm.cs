using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml.XPath;
using DownVideo;

/// <summary>
/// The program's main window, with the banner along its top: downloads the video of a page
/// address, lists the links of a page and searches, one row a download, link or result.
/// </summary>
sealed partial class MainForm : Form
{
    private IconCache iconCache;
    private string startAddress;

    /// <summary>
    /// A start address (from -w) is downloaded when the window opens.
    /// </summary>
    public MainForm(string address)
    {
        InitializeComponent();
        // Index 0 is the blank placeholder that IconCache answers before an icon arrives.
        imageIcons.Images.Add(new Bitmap(16, 16));
        iconCache = new IconCache(imageIcons);
        iconCache.AddIconLoaded(new IconLoadedHandler(OnIconLoaded));
        startAddress = address;
    }

    private void MainForm_Load(object sender, EventArgs e)
    {
        bannerHost.AddBanner();
        bannerHost.ShowBanner();
    }

    private void MainForm_Shown(object sender, EventArgs e)
    {
        if (startAddress != null)
        {
            textAddress.Text = startAddress;
            StartDownload(startAddress);
        }
    }

    private void buttonDownload_Click(object sender, EventArgs e)
    {
        StartDownload(textAddress.Text);
    }

    /// <summary>
    /// Resolves the page here, on the window's thread, since the YouTube quality dialog opens from
    /// inside it; the file is then saved in the background.
    /// </summary>
    private void StartDownload(string address)
    {
        labelStatus.Text = string.Empty;
        MediaSource source;
        try
        {
            source = VideoLinkParser.TryCreateMediaSource(address);
        }
        catch (SiteLookupException ex)
        {
            labelStatus.Text = ex.Message;
            return;
        }
        if (source == null)
        {
            // An invalid address has had its own box; a valid one is of no known site.
            Uri uri;
            if (Uri.TryCreate(address, UriKind.Absolute, out uri))
                labelStatus.Text = new SiteLookupException().Message;
            return;
        }

        VideoRecord record = new VideoRecord(source);
        ListViewItem item = listResults.Items.Add(record.name);
        item.SubItems.Add(Utils.StatusToString(DownloadState.Pending));
        item.SubItems.Add(Utils.SizeToString((long)record.size));
        item.SubItems.Add(string.Empty);
        item.SubItems.Add(string.Empty);
        item.Tag = new Uri(address).Host;
        int icon = 0;
        try
        {
            icon = iconCache.GetIconIndex((string)item.Tag);
        }
        catch (UriFormatException)
        {
            // The icon address is made of hidden texts (StringLookup, in stubs/): the placeholder stays.
        }
        item.ImageIndex = icon;

        string folder = DownVideo.AppContext.GetInstance().Config.GetWorkingDirectory();
        Directory.CreateDirectory(folder);
        string file = Path.Combine(folder, Utils.GetValidFileName(record.name) + Path.GetExtension(new Uri(record.url).AbsolutePath));
        DateTime started = DateTime.Now;
        WebClientEx client = new WebClientEx();
        client.DownloadProgressChanged += delegate(object sender, DownloadProgressChangedEventArgs e)
        {
            OnWindowThread(delegate
            {
                item.SubItems[3].Text = Utils.SizePartialTotalToString(e.BytesReceived, e.TotalBytesToReceive);
                item.SubItems[4].Text = Utils.SpeedToString(e.BytesReceived / (DateTime.Now - started).TotalSeconds);
            });
        };
        client.DownloadFileCompleted += delegate(object sender, AsyncCompletedEventArgs e)
        {
            OnWindowThread(delegate
            {
                item.SubItems[1].Text = Utils.StatusToString(e.Error == null && !e.Cancelled ? DownloadState.Finished : DownloadState.Stopped);
            });
        };
        item.SubItems[1].Text = Utils.StatusToString(DownloadState.Downloading);
        client.DownloadFileAsync(new Uri(record.url), file);
    }

    private void buttonLinks_Click(object sender, EventArgs e)
    {
        // Null comes after its own error box.
        List<string>[] links = VideoLinkParser.DownloadAndExtractLinks(textAddress.Text);
        if (links == null)
            return;
        foreach (string link in links[0])
            listResults.Items.Add(link);
        foreach (string link in links[1])
            listResults.Items.Add(link);
    }

    private void buttonSearch_Click(object sender, EventArgs e)
    {
        SearchManager manager = new SearchManager();
        manager.AddMainSearchCompleted(new CompletionHandler(OnSearchCompleted));
        manager.AddThirdSearchCompleted(new CompletionHandler(OnSearchCompleted));
        manager.AddFourthSearchCompleted(new CompletionHandler(OnSearchCompleted));
        manager.AddSixthSearchCompleted(new CompletionHandler(OnSearchCompleted));
        manager.AddSeventhSearchCompleted(new CompletionHandler(OnSearchCompleted));
        try
        {
            manager.StartSearches(new SearchRequest { siteName = "tudou", term = textAddress.Text });
        }
        catch (XPathException)
        {
            // The four site searchers' site ids are hidden texts (StringLookup, in stubs/): they can't
            // start, and the main search goes on.
        }
    }

    private void OnSearchCompleted(List<SearchResult> results, SearchManager sender)
    {
        OnWindowThread(delegate
        {
            foreach (SearchResult result in results)
                listResults.Items.Add(new ListViewItem(new string[] { result.title, string.Empty, string.Empty, string.Empty, string.Empty, result.time }));
        });
    }

    private void OnIconLoaded(string siteName, int index)
    {
        OnWindowThread(delegate
        {
            foreach (ListViewItem item in listResults.Items)
            {
                if (siteName.Equals(item.Tag))
                    item.ImageIndex = index;
            }
        });
    }

    /// <summary>
    /// Downloads and searches report from other threads; the rows are changed on the window's.
    /// </summary>
    private void OnWindowThread(MethodInvoker action)
    {
        if (InvokeRequired)
            BeginInvoke(action);
        else
            action();
    }
}
