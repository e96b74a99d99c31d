using System.Windows.Forms;

public sealed partial class BannerHost : UserControl {
	/// <summary>
	/// The banner is created only here; AddBanner still has to place it.
	/// </summary>
	public BannerHost() {
		InitializeComponent();
		this.banner = new StatusBanner();
	}
}
