partial class MainForm
{
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.bannerHost = new BannerHost();
        this.SuspendLayout();
        // 
        // bannerHost
        // 
        this.bannerHost.Dock = System.Windows.Forms.DockStyle.Top;
        this.bannerHost.Location = new System.Drawing.Point(0, 0);
        this.bannerHost.Name = "bannerHost";
        this.bannerHost.Size = new System.Drawing.Size(640, 67);
        this.bannerHost.TabIndex = 0;
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(640, 400);
        this.Controls.Add(this.bannerHost);
        this.Name = "MainForm";
        this.Text = "DownVideo";
        this.Load += new System.EventHandler(this.MainForm_Load);
        this.ResumeLayout(false);

    }

    #endregion

    private BannerHost bannerHost;
}
