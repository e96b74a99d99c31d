partial class StatusBanner {
	private System.ComponentModel.IContainer components = null;

	protected override void Dispose(bool disposing) {
		if (disposing) {
			if (this.components != null) {
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region Component Designer generated code

	private void InitializeComponent() {
		this.labelVersion = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// labelVersion
		// 
		this.labelVersion.Dock = System.Windows.Forms.DockStyle.Fill;
		this.labelVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.labelVersion.Name = "labelVersion";
		this.labelVersion.TabIndex = 0;
		this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// StatusBanner
		// 
		this.Controls.Add(this.labelVersion);
		this.Name = "StatusBanner";
		this.Size = new System.Drawing.Size(300, 40);
		this.Visible = false;
		this.ResumeLayout(false);

	}

	#endregion

	private System.Windows.Forms.Label labelVersion;
}
