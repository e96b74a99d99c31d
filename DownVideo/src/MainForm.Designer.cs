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
        this.components = new System.ComponentModel.Container();
        this.bannerHost = new BannerHost();
        this.panelAddress = new System.Windows.Forms.Panel();
        this.textAddress = new System.Windows.Forms.TextBox();
        this.buttonDownload = new System.Windows.Forms.Button();
        this.buttonLinks = new System.Windows.Forms.Button();
        this.buttonSearch = new System.Windows.Forms.Button();
        this.listResults = new System.Windows.Forms.ListView();
        this.columnName = new System.Windows.Forms.ColumnHeader();
        this.columnStatus = new System.Windows.Forms.ColumnHeader();
        this.columnSize = new System.Windows.Forms.ColumnHeader();
        this.columnProgress = new System.Windows.Forms.ColumnHeader();
        this.columnSpeed = new System.Windows.Forms.ColumnHeader();
        this.columnTime = new System.Windows.Forms.ColumnHeader();
        this.imageIcons = new System.Windows.Forms.ImageList(this.components);
        this.labelStatus = new System.Windows.Forms.Label();
        this.panelAddress.SuspendLayout();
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
        // panelAddress
        // 
        this.panelAddress.Controls.Add(this.textAddress);
        this.panelAddress.Controls.Add(this.buttonDownload);
        this.panelAddress.Controls.Add(this.buttonLinks);
        this.panelAddress.Controls.Add(this.buttonSearch);
        this.panelAddress.Dock = System.Windows.Forms.DockStyle.Top;
        this.panelAddress.Location = new System.Drawing.Point(0, 67);
        this.panelAddress.Name = "panelAddress";
        this.panelAddress.Size = new System.Drawing.Size(640, 32);
        this.panelAddress.TabIndex = 1;
        // 
        // textAddress
        // 
        this.textAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.textAddress.Location = new System.Drawing.Point(6, 6);
        this.textAddress.Name = "textAddress";
        this.textAddress.Size = new System.Drawing.Size(385, 20);
        this.textAddress.TabIndex = 0;
        // 
        // buttonDownload
        // 
        this.buttonDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonDownload.Location = new System.Drawing.Point(397, 4);
        this.buttonDownload.Name = "buttonDownload";
        this.buttonDownload.Size = new System.Drawing.Size(75, 23);
        this.buttonDownload.TabIndex = 1;
        this.buttonDownload.Text = "Download";
        this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
        // 
        // buttonLinks
        // 
        this.buttonLinks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonLinks.Location = new System.Drawing.Point(478, 4);
        this.buttonLinks.Name = "buttonLinks";
        this.buttonLinks.Size = new System.Drawing.Size(75, 23);
        this.buttonLinks.TabIndex = 2;
        this.buttonLinks.Text = "Links";
        this.buttonLinks.Click += new System.EventHandler(this.buttonLinks_Click);
        // 
        // buttonSearch
        // 
        this.buttonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonSearch.Location = new System.Drawing.Point(559, 4);
        this.buttonSearch.Name = "buttonSearch";
        this.buttonSearch.Size = new System.Drawing.Size(75, 23);
        this.buttonSearch.TabIndex = 3;
        this.buttonSearch.Text = "Search";
        this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
        // 
        // listResults
        // 
        this.listResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnStatus,
            this.columnSize,
            this.columnProgress,
            this.columnSpeed,
            this.columnTime});
        this.listResults.Dock = System.Windows.Forms.DockStyle.Fill;
        this.listResults.Location = new System.Drawing.Point(0, 99);
        this.listResults.Name = "listResults";
        this.listResults.Size = new System.Drawing.Size(640, 278);
        this.listResults.SmallImageList = this.imageIcons;
        this.listResults.TabIndex = 2;
        this.listResults.View = System.Windows.Forms.View.Details;
        // 
        // columnName
        // 
        this.columnName.Text = "Name";
        this.columnName.Width = 240;
        // 
        // columnStatus
        // 
        this.columnStatus.Text = "Status";
        this.columnStatus.Width = 80;
        // 
        // columnSize
        // 
        this.columnSize.Text = "Size";
        this.columnSize.Width = 70;
        // 
        // columnProgress
        // 
        this.columnProgress.Text = "Progress";
        this.columnProgress.Width = 90;
        // 
        // columnSpeed
        // 
        this.columnSpeed.Text = "Speed";
        this.columnSpeed.Width = 80;
        // 
        // columnTime
        // 
        this.columnTime.Text = "Time";
        this.columnTime.Width = 60;
        // 
        // imageIcons
        // 
        this.imageIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.imageIcons.ImageSize = new System.Drawing.Size(16, 16);
        // 
        // labelStatus
        // 
        this.labelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.labelStatus.Location = new System.Drawing.Point(0, 377);
        this.labelStatus.Name = "labelStatus";
        this.labelStatus.Size = new System.Drawing.Size(640, 23);
        this.labelStatus.TabIndex = 3;
        this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // MainForm
        // 
        this.AcceptButton = this.buttonDownload;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(640, 400);
        this.Controls.Add(this.listResults);
        this.Controls.Add(this.labelStatus);
        this.Controls.Add(this.panelAddress);
        this.Controls.Add(this.bannerHost);
        this.Name = "MainForm";
        this.Text = "DownVideo";
        this.Load += new System.EventHandler(this.MainForm_Load);
        this.Shown += new System.EventHandler(this.MainForm_Shown);
        this.panelAddress.ResumeLayout(false);
        this.panelAddress.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion

    private BannerHost bannerHost;
    private System.Windows.Forms.Panel panelAddress;
    private System.Windows.Forms.TextBox textAddress;
    private System.Windows.Forms.Button buttonDownload;
    private System.Windows.Forms.Button buttonLinks;
    private System.Windows.Forms.Button buttonSearch;
    private System.Windows.Forms.ListView listResults;
    private System.Windows.Forms.ColumnHeader columnName;
    private System.Windows.Forms.ColumnHeader columnStatus;
    private System.Windows.Forms.ColumnHeader columnSize;
    private System.Windows.Forms.ColumnHeader columnProgress;
    private System.Windows.Forms.ColumnHeader columnSpeed;
    private System.Windows.Forms.ColumnHeader columnTime;
    private System.Windows.Forms.ImageList imageIcons;
    private System.Windows.Forms.Label labelStatus;
}
