/*
 * Checks that settings are read through the AppContext singleton and that Localizer falls back to
 * the key itself.
 */
using System;
using DownVideo;
using DownVideo.Properties;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void DefaultsAreReadThroughAppContext()
    {
        Assert.Equal("AUTO", Utils.GetYouTubeConfigQuality());
        Assert.False(Utils.GetDailymotionHQEnabled());
        Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.MyVideos), DownVideo.AppContext.GetInstance().Config.GetWorkingDirectory());
    }

    [Fact]
    public void AWorkingDirectorySettingReplacesTheVideosFolder()
    {
        // Settings.Default is shared by all tests, so the finally block restores the empty value,
        // which the first test shows means the Videos folder.
        Settings.Default.WorkingDirectory = "/srv/videos";
        try
        {
            Assert.Equal("/srv/videos", DownVideo.AppContext.GetInstance().Config.GetWorkingDirectory());
        }
        finally
        {
            Settings.Default.WorkingDirectory = string.Empty;
        }
    }

    [Fact]
    public void TranslateAnswersTheEntryOrTheTextItself()
    {
        Assert.Equal("Stopped", Localizer.GetInstance().Translate("StatusStopped"));
        // A key with no entry comes back unchanged.
        Assert.Equal("no such entry", Localizer.GetInstance().Translate("no such entry"));
    }
}
