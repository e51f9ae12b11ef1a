namespace velveTo.Forms
{
    partial class FrmConfirmFriend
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
            this.lb_info = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_request = new System.Windows.Forms.TextBox();
            this.cb_addFriend = new System.Windows.Forms.CheckBox();
            this.cb_group = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnRefuse = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lb_info
            // 
            this.lb_info.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lb_info.Location = new System.Drawing.Point(12, 14);
            this.lb_info.Name = "lb_info";
            this.lb_info.Size = new System.Drawing.Size(300, 16);
            this.lb_info.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "验证信息";
            // 
            // txt_request
            // 
            this.txt_request.Location = new System.Drawing.Point(14, 58);
            this.txt_request.Multiline = true;
            this.txt_request.Name = "txt_request";
            this.txt_request.ReadOnly = true;
            this.txt_request.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_request.Size = new System.Drawing.Size(298, 48);
            this.txt_request.TabIndex = 2;
            // 
            // cb_addFriend
            // 
            this.cb_addFriend.AutoSize = true;
            this.cb_addFriend.Checked = true;
            this.cb_addFriend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_addFriend.Location = new System.Drawing.Point(14, 118);
            this.cb_addFriend.Name = "cb_addFriend";
            this.cb_addFriend.Size = new System.Drawing.Size(132, 16);
            this.cb_addFriend.TabIndex = 3;
            this.cb_addFriend.Text = "同时添加对方为好友";
            this.cb_addFriend.UseVisualStyleBackColor = true;
            this.cb_addFriend.CheckedChanged += new System.EventHandler(this.cb_addFriend_CheckedChanged);
            // 
            // cb_group
            // 
            this.cb_group.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_group.FormattingEnabled = true;
            this.cb_group.Location = new System.Drawing.Point(162, 116);
            this.cb_group.Name = "cb_group";
            this.cb_group.Size = new System.Drawing.Size(150, 20);
            this.cb_group.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(156, 152);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "接受";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnRefuse
            // 
            this.btnRefuse.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnRefuse.Location = new System.Drawing.Point(237, 152);
            this.btnRefuse.Name = "btnRefuse";
            this.btnRefuse.Size = new System.Drawing.Size(75, 23);
            this.btnRefuse.TabIndex = 6;
            this.btnRefuse.Text = "拒绝";
            this.btnRefuse.UseVisualStyleBackColor = true;
            // 
            // FrmConfirmFriend
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(326, 187);
            this.Controls.Add(this.btnRefuse);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cb_group);
            this.Controls.Add(this.cb_addFriend);
            this.Controls.Add(this.txt_request);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lb_info);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConfirmFriend";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "添加好友请求";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmConfirmFriend_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lb_info;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txt_request;
        public System.Windows.Forms.CheckBox cb_addFriend;
        public System.Windows.Forms.ComboBox cb_group;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnRefuse;
    }
}
