using System.Windows.Forms;
using DownVideo;

/// <summary>
/// Shows the program's name and version; it starts hidden, until BannerHost.ShowBanner shows it.
/// </summary>
sealed partial class StatusBanner : UserControl {
	public StatusBanner() {
		InitializeComponent();
		this.labelVersion.Text = "DownVideo " + Utils.PROGRAM_VERSION;
	}
}
