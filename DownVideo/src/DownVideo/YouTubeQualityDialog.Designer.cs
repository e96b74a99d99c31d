namespace DownVideo
{
    partial class YouTubeQualityDialog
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
            this.labelName = new System.Windows.Forms.Label();
            this.radioHD = new System.Windows.Forms.RadioButton();
            this.radioHQ = new System.Windows.Forms.RadioButton();
            this.radioNormal = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoEllipsis = true;
            this.labelName.Location = new System.Drawing.Point(12, 9);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(260, 23);
            this.labelName.TabIndex = 0;
            // 
            // radioHD
            // 
            this.radioHD.Location = new System.Drawing.Point(12, 35);
            this.radioHD.Name = "radioHD";
            this.radioHD.Size = new System.Drawing.Size(260, 24);
            this.radioHD.TabIndex = 1;
            // 
            // radioHQ
            // 
            this.radioHQ.Location = new System.Drawing.Point(12, 65);
            this.radioHQ.Name = "radioHQ";
            this.radioHQ.Size = new System.Drawing.Size(260, 24);
            this.radioHQ.TabIndex = 2;
            // 
            // radioNormal
            // 
            this.radioNormal.Checked = true;
            this.radioNormal.Location = new System.Drawing.Point(12, 95);
            this.radioNormal.Name = "radioNormal";
            this.radioNormal.Size = new System.Drawing.Size(260, 24);
            this.radioNormal.TabIndex = 3;
            this.radioNormal.TabStop = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(197, 130);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            // 
            // YouTubeQualityDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 165);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.radioHD);
            this.Controls.Add(this.radioHQ);
            this.Controls.Add(this.radioNormal);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "YouTubeQualityDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "YouTube quality";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.RadioButton radioHD;
        private System.Windows.Forms.RadioButton radioHQ;
        private System.Windows.Forms.RadioButton radioNormal;
        private System.Windows.Forms.Button buttonOK;
    }
}
