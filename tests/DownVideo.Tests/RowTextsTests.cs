/*
 * Checks Utils' conversions between download states, sizes, speeds and file names and the texts
 * the result list and saved state use.
 */
using DownVideo;
using Xunit;

public class RowTextsTests
{
    [Fact]
    public void StatusTextsComeFromTheProgramsStrings()
    {
        Assert.Equal("Pending", Utils.StatusToString(DownloadState.Pending));
        Assert.Equal("Downloading", Utils.StatusToString(DownloadState.Downloading));
        Assert.Equal("Decoding", Utils.StatusToString(DownloadState.Decoding));
        Assert.Equal("Extracting", Utils.StatusToString(DownloadState.Extracting));
        Assert.Equal("Muxing", Utils.StatusToString(DownloadState.Muxing));
        Assert.Equal("Finished", Utils.StatusToString(DownloadState.Finished));
        Assert.Equal("Stopped", Utils.StatusToString(DownloadState.Stopped));
    }

    [Fact]
    public void SizesAndSpeedsPickTheirUnit()
    {
        Assert.Equal("0 KB", Utils.SizeToString(0));
        Assert.Equal("512 B", Utils.SizeToString(512));
        Assert.Equal("2 KB", Utils.SizeToString(2048));
        // "#0.#" formats with the current culture's decimal separator, so the expected text is
        // built the same way: 1572864 / 1048576 = 1.5.
        Assert.Equal(1.5.ToString("#0.#") + " MB", Utils.SizeToString(1572864));
        // 3L keeps the product long; 3 * 1024^3 = 3221225472 is above int.MaxValue.
        Assert.Equal("3 GB", Utils.SizeToString(3L * 1024 * 1024 * 1024));
        Assert.Equal("-", Utils.SpeedToString(0));
        Assert.Equal("100 B/s", Utils.SpeedToString(100));
        // Speeds use "kB/s" while sizes use "KB": 20480 / 1024 = 20.
        Assert.Equal("20 kB/s", Utils.SpeedToString(20480));
        // 1048576 and 3145728 bytes are 1 and 3 MB, shown over one unit.
        Assert.Equal("1 / 3 MB", Utils.SizePartialTotalToString(1048576, 3145728));
    }

    [Fact]
    public void FileNamesLoseForbiddenCharactersAndDeviceNames()
    {
        Assert.Equal("abcd", Utils.GetValidFileName("a/b?c:*\"<>|\\d"));
        Assert.Equal("_CON", Utils.GetValidFileName("CON"));
        // "COM5:" loses its colon and then matches a device name, so it is prefixed; "CONSOLE"
        // only starts with one and stays as it is.
        Assert.Equal("_COM5", Utils.GetValidFileName("COM5:"));
        Assert.Equal("CONSOLE", Utils.GetValidFileName("CONSOLE"));
    }

    [Fact]
    public void SavedStateNamesGoBothWays()
    {
        foreach (DownloadState state in System.Enum.GetValues(typeof(DownloadState)))
            Assert.Equal(state, Utils.StringToState(Utils.StateTostring(state)));
        Assert.Equal("finished", Utils.StateTostring(DownloadState.Finished));
        Assert.Equal(DownloadState.Pending, Utils.StringToState("unknown"));
    }
}
