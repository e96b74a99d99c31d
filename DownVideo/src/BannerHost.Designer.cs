using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Linq;
using System.Windows.Forms;

public sealed partial class BannerHost : UserControl {
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// 清理所有正在使用的资源。
	/// </summary>
	/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
	protected override void Dispose(bool disposing) {
		if (disposing) {
			if (this.components != null) {
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region 组件设计器生成的代码

	/// <summary>
	/// 设计器支持所需的方法 - 不要
	/// 使用代码编辑器修改此方法的内容。
	/// </summary>
	private void InitializeComponent() {
		this.SuspendLayout();
		// 
		// UpdateNotice
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.BackColor = System.Drawing.Color.Transparent;
		this.Name = "UpdateNotice";
		this.Size = new System.Drawing.Size(495, 67);
		this.Resize += new System.EventHandler(this.BannerHost_Resize);
		this.ResumeLayout(false);

	}

	#endregion

	private void BannerHost_Resize(object sender, EventArgs e) {
		if (this.banner == null) {
			return;
		}
		if (this.Controls.Contains(this.banner)) {
			this.banner.Location = new System.Drawing.Point(this.Width / 2 - this.banner.Width / 2, 0);
		}
	}
	public void ShowBanner() {
		if (this.banner == null) {
			return;
		}
		this.banner.Show();
	}
	private StatusBanner banner;
	public void AddBanner() {
		if (this.banner == null) {
			return;
		}
		this.Controls.Add(this.banner);
		this.banner.Location = new System.Drawing.Point(this.Width / 2 - this.banner.Width / 2, 0);
	}
}
