/*
 * xUnit tests that build WinForms controls and inspect their child controls to check the main
 * window's version banner, the banner host's show step, and the quality dialog's enabled choices
 * and selection.
 */
using System.Linq;
using System.Windows.Forms;
using DownVideo;
using Xunit;

public class WindowTests
{
    [Fact]
    public void TheMainWindowShowsTheBannerWithNameAndVersion()
    {
        using (MainForm form = new MainForm(null))
        {
            form.Show();
            // Lets pending window messages run so the banner's state has settled before it is
            // read.
            Application.DoEvents();
            // Single fails the test unless there is exactly one host and exactly one banner inside
            // it.
            StatusBanner banner = form.Controls.OfType<BannerHost>().Single().Controls.OfType<StatusBanner>().Single();
            Assert.True(banner.Visible);
            Assert.Equal("DownVideo " + Utils.PROGRAM_VERSION, banner.Controls[0].Text);
        }
    }

    [Fact]
    public void TheBannerStaysHiddenUntilShown()
    {
        BannerHost host = new BannerHost();
        host.AddBanner();
        Assert.False(host.Controls[0].Visible);
        host.ShowBanner();
        Assert.True(host.Controls[0].Visible);
    }

    [Fact]
    public void TheQualityDialogOffersOnlyWhatTheVideoHas()
    {
        using (YouTubeQualityDialog dialog = new YouTubeQualityDialog(false, true, 0, 2048, 1024, "A video"))
        {
            RadioButton[] choices = dialog.Controls.OfType<RadioButton>().ToArray();
            Assert.Equal(new[] { false, true, true }, choices.Select(c => c.Enabled).ToArray());
            // Expects the HQ label to show the 2048 argument as 2 KB.
            Assert.Equal("HQ (2 KB)", choices[1].Text);
            Assert.Equal("AUTO", dialog.Selected);
            choices[1].Checked = true;
            Assert.Equal("HQ", dialog.Selected);
        }
    }
}
