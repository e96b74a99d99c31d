using System.Windows.Forms;

namespace DownVideo
{
    /// <summary>
    /// Asks which of the offered qualities of a YouTube video to download.
    /// </summary>
    public partial class YouTubeQualityDialog : Form
    {
        public YouTubeQualityDialog(bool HD, bool HQ, long sizeHD, long sizeHQ, long sizeNormal, string name)
        {
            InitializeComponent();
            this.labelName.Text = name;
            this.radioHD.Text = "HD (" + Utils.SizeToString(sizeHD) + ")";
            this.radioHQ.Text = "HQ (" + Utils.SizeToString(sizeHQ) + ")";
            this.radioNormal.Text = "Normal (" + Utils.SizeToString(sizeNormal) + ")";
            this.radioHD.Enabled = HD;
            this.radioHQ.Enabled = HQ;
        }

        /// <summary>
        /// "HD", "HQ", or "AUTO" for the normal quality.
        /// </summary>
        public string Selected
        {
            get
            {
                if (this.radioHD.Checked)
                    return "HD";
                if (this.radioHQ.Checked)
                    return "HQ";
                return "AUTO";
            }
        }
    }
}
