/*
 * Drives MainForm in process: each test opens the form, fills the address box and clicks a button
 * found by name, then pumps the message loop until the result list shows the expected rows.
 * SiteWeb is the web proxy, so page lookups and downloads read the local page files. Each test
 * instance uses a fresh temporary folder as the working directory; Dispose closes the form, resets
 * the setting, restores the proxy and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DownVideo;
using DownVideo.Properties;
using Microsoft.Win32;
using Xunit;

public class MainFormTests : IDisposable
{
    /// <summary>
    /// A field initializer runs before the constructor, so the proxy is in place before any form
    /// exists.
    /// </summary>
    private readonly SiteWeb web = new SiteWeb();
    /// <summary>
    /// The "N" format gives 32 hex digits without dashes, so each test instance has its own folder.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "downvideo-" + Guid.NewGuid().ToString("N"));
    private MainForm form;

    public MainFormTests()
    {
        // Set before any form is opened, so downloads land in the per-test folder.
        Settings.Default.WorkingDirectory = folder;
    }

    public void Dispose()
    {
        if (form != null)
            form.Dispose();
        Settings.Default.WorkingDirectory = string.Empty;
        web.Dispose();
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
    }

    private T Find<T>(string name) where T : Control
    {
        // Searches nested controls as well; Single fails the test if the name matches no control
        // or several.
        return (T)form.Controls.Find(name, true).Single();
    }

    private ListView Rows
    {
        get { return Find<ListView>("listResults"); }
    }

    private void Open(string startAddress)
    {
        form = new MainForm(startAddress);
        form.Show();
        // Handles the messages queued by showing the form before the test goes on.
        Application.DoEvents();
    }

    private void Click(string button, string address)
    {
        Find<TextBox>("textAddress").Text = address;
        // PerformClick raises the button's Click at once, on this thread.
        Find<Button>(button).PerformClick();
    }

    /// <summary>
    /// Polls for up to 10 seconds, pumping messages so that updates sent to the UI thread are
    /// applied; the final assert fails the test if the condition never held.
    /// </summary>
    private void WaitFor(Func<bool> condition)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < 10000)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        Assert.True(condition());
    }

    [Fact]
    public void TheMovierAddressIsDownloadedIntoTheWorkingDirectory()
    {
        // The arguments are given as a command line would pass them, with the custom-scheme
        // address; the test expects the page to be downloaded without any click.
        Open(Program.GetStartAddress(new[] { "-pi", "-w", "movier://www.tvazteca.com/videos/88" }));

        WaitFor(() => Rows.Items.Count == 1 && Rows.Items[0].SubItems[1].Text == "Finished");
        string media = SiteWeb.FileFor(new Uri("http://www.tvazteca.com/media/88.flv"));
        ListViewItem row = Rows.Items[0];
        // The first three columns: title, status text, and the saved file's size formatted the
        // same way as the list does.
        Assert.Equal(new[] { "Noticias de la noche", "Finished", Utils.SizeToString(new FileInfo(media).Length) }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(s => s.Text));
        Assert.Equal(0, row.ImageIndex);
        // The file is saved under the page's title with the media's extension and matches the
        // served bytes exactly.
        Assert.Equal(File.ReadAllBytes(media), File.ReadAllBytes(Path.Combine(folder, "Noticias de la noche.flv")));
    }

    [Fact]
    public void TheMovierCommandStartsTheProgramWithTheAddress()
    {
        try
        {
            // Writes the handler under the current user's classes; the finally block removes the
            // whole key, and false keeps that from throwing when the key is absent.
            Assert.True(Utils.AssignMlinksCurrentUser());
            Assert.True(Utils.MLinksAssignedCurrentUser());
            string command;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Classes\Movier\shell\open\command"))
                command = (string)key.GetValue(string.Empty);
            // Split as Windows splits a command line: quotes keep the spaces of a path.
            string[] args = Regex.Matches(command.Replace("%1", "movier://www.tvazteca.com/videos/88"), "\"([^\"]*)\"|\\S+").Cast<Match>()
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
            // The registered command names this test process's executable first.
            Assert.Equal(Application.ExecutablePath, args[0]);
            // With the custom-scheme address in place of %1, the remaining arguments give the same
            // page as an http address.
            Assert.Equal("http://www.tvazteca.com/videos/88", Program.GetStartAddress(args.Skip(1).ToArray()));
        }
        finally
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\Movier", false);
        }
    }

    [Fact]
    public void AFailedDownloadEndsStopped()
    {
        // The media answers 404 although its file exists, so the page lookup succeeds and only the
        // download fails.
        web.Gone.Add("http://fotos.libero.it/media/2525.flv");
        Open(null);
        Click("buttonDownload", "http://fotos.libero.it/video/2525");

        WaitFor(() => Rows.Items.Count == 1 && Rows.Items[0].SubItems[1].Text == "Stopped");
        // Nothing was received, so the size shows as SizeToString(0).
        Assert.Equal("0 KB", Rows.Items[0].SubItems[2].Text);
    }

    [Fact]
    public void AnAddressOfNoKnownSiteOrWithoutALinkIsReported()
    {
        Open(null);
        Click("buttonDownload", "http://blog.example.com/");
        // Compared with a fresh exception's message so the test does not depend on the message
        // text; an unknown host gives this message.
        Assert.Equal(new SiteLookupException().Message, Find<Label>("labelStatus").Text);

        // Cleared so that the next assertion cannot pass on the first message.
        Find<Label>("labelStatus").Text = string.Empty;
        Click("buttonDownload", "http://www.metacafe.com/watch/999/gone");
        Assert.Equal(new SiteLookupException().Message, Find<Label>("labelStatus").Text);
        // Neither failed lookup adds a row.
        Assert.Empty(Rows.Items);
    }

    [Fact]
    public void LinksGiveARowPerLink()
    {
        Open(null);
        Click("buttonLinks", "http://blog.example.com/");

        // The links button fills the list without waiting, one row per link, page links before
        // direct media links.
        Assert.Equal(new[] { "http://www.youtube.com/watch?v=Yt8vq2Lk3Mw", "http://www.dailymotion.com/video/x7tgad", "http://www.dailymotion.com/cdn/H264-320x240/video/x7tgad.mp4?auth=0" },
            Rows.Items.Cast<ListViewItem>().Select(i => i.Text));
    }

    [Fact]
    public void TheMainSearchGivesARowPerResult()
    {
        Open(null);
        Click("buttonSearch", "cats");

        WaitFor(() => Rows.Items.Count == 2);
        // Column 5 holds the duration shown beside each title.
        Assert.Equal(new[] { "Cats on a wall 01:02", "Cat and dog 03:40" }, Rows.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[5].Text));
    }
}
