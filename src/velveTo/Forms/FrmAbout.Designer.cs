namespace velveTo.Forms
{
    partial class FrmAbout
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.lb_navinfo = new System.Windows.Forms.Label();
            this.lb_version = new System.Windows.Forms.Label();
            this.lb_desc = new System.Windows.Forms.Label();
            this.ll_homepage = new System.Windows.Forms.LinkLabel();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lb_navinfo
            // 
            this.lb_navinfo.AutoSize = true;
            this.lb_navinfo.Font = new System.Drawing.Font("NSimSun", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_navinfo.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lb_navinfo.Location = new System.Drawing.Point(20, 20);
            this.lb_navinfo.Name = "lb_navinfo";
            this.lb_navinfo.Size = new System.Drawing.Size(56, 16);
            this.lb_navinfo.TabIndex = 0;
            this.lb_navinfo.Text = "XXMark";
            // 
            // lb_version
            // 
            this.lb_version.AutoSize = true;
            this.lb_version.Location = new System.Drawing.Point(22, 50);
            this.lb_version.Name = "lb_version";
            this.lb_version.Size = new System.Drawing.Size(41, 12);
            this.lb_version.TabIndex = 1;
            this.lb_version.Text = "版本：";
            // 
            // lb_desc
            // 
            this.lb_desc.AutoSize = true;
            this.lb_desc.Location = new System.Drawing.Point(22, 72);
            this.lb_desc.Name = "lb_desc";
            this.lb_desc.Size = new System.Drawing.Size(233, 12);
            this.lb_desc.TabIndex = 2;
            this.lb_desc.Text = "书签、记事、RSS阅读与好友沟通的网络服务";
            // 
            // ll_homepage
            // 
            this.ll_homepage.AutoSize = true;
            this.ll_homepage.Location = new System.Drawing.Point(22, 94);
            this.ll_homepage.Name = "ll_homepage";
            this.ll_homepage.Size = new System.Drawing.Size(161, 12);
            this.ll_homepage.TabIndex = 3;
            this.ll_homepage.TabStop = true;
            this.ll_homepage.Text = "http://www.homepage.example";
            this.ll_homepage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_homepage_LinkClicked);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(205, 122);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // FrmAbout
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(294, 157);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.ll_homepage);
            this.Controls.Add(this.lb_desc);
            this.Controls.Add(this.lb_version);
            this.Controls.Add(this.lb_navinfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "关于XXMark";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lb_navinfo;
        private System.Windows.Forms.Label lb_version;
        private System.Windows.Forms.Label lb_desc;
        private System.Windows.Forms.LinkLabel ll_homepage;
        private System.Windows.Forms.Button btnOK;
    }
}
