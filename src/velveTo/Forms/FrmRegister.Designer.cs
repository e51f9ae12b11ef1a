namespace velveTo.Forms
{
    partial class FrmRegister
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRegister));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ll_chkname = new System.Windows.Forms.LinkLabel();
            this.txt_passwd2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_passwd = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_name = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lb_navinfo = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cb_agreeLicence = new System.Windows.Forms.CheckBox();
            this.ll_regLicence = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pb_loginprocess = new System.Windows.Forms.PictureBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_loginprocess)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ll_chkname);
            this.groupBox1.Controls.Add(this.txt_passwd2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txt_passwd);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txt_name);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(36, 59);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(274, 109);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "登录信息";
            // 
            // ll_chkname
            // 
            this.ll_chkname.AutoSize = true;
            this.ll_chkname.Location = new System.Drawing.Point(208, 20);
            this.ll_chkname.Name = "ll_chkname";
            this.ll_chkname.Size = new System.Drawing.Size(65, 12);
            this.ll_chkname.TabIndex = 3;
            this.ll_chkname.TabStop = true;
            this.ll_chkname.Text = "是否可用？";
            this.ll_chkname.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_chkname_LinkClicked);
            // 
            // txt_passwd2
            // 
            this.txt_passwd2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txt_passwd2.Location = new System.Drawing.Point(79, 72);
            this.txt_passwd2.MaxLength = 20;
            this.txt_passwd2.Name = "txt_passwd2";
            this.txt_passwd2.PasswordChar = '*';
            this.txt_passwd2.Size = new System.Drawing.Size(121, 21);
            this.txt_passwd2.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "确认密码";
            // 
            // txt_passwd
            // 
            this.txt_passwd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txt_passwd.Location = new System.Drawing.Point(80, 44);
            this.txt_passwd.MaxLength = 20;
            this.txt_passwd.Name = "txt_passwd";
            this.txt_passwd.PasswordChar = '*';
            this.txt_passwd.Size = new System.Drawing.Size(121, 21);
            this.txt_passwd.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "登录密码";
            // 
            // txt_name
            // 
            this.txt_name.ImeMode = System.Windows.Forms.ImeMode.KatakanaHalf;
            this.txt_name.Location = new System.Drawing.Point(80, 16);
            this.txt_name.MaxLength = 20;
            this.txt_name.Name = "txt_name";
            this.txt_name.Size = new System.Drawing.Size(121, 21);
            this.txt_name.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "用户名";
            // 
            // lb_navinfo
            // 
            this.lb_navinfo.AutoSize = true;
            this.lb_navinfo.Font = new System.Drawing.Font("NSimSun", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_navinfo.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lb_navinfo.Location = new System.Drawing.Point(55, 20);
            this.lb_navinfo.Name = "lb_navinfo";
            this.lb_navinfo.Size = new System.Drawing.Size(232, 16);
            this.lb_navinfo.TabIndex = 9;
            this.lb_navinfo.Text = "欢迎注册使用XXMark网络服务";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(135, 216);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "我要注册！";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(231, 216);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(76, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "算了吧";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // cb_agreeLicence
            // 
            this.cb_agreeLicence.AutoSize = true;
            this.cb_agreeLicence.Location = new System.Drawing.Point(32, 185);
            this.cb_agreeLicence.Name = "cb_agreeLicence";
            this.cb_agreeLicence.Size = new System.Drawing.Size(228, 16);
            this.cb_agreeLicence.TabIndex = 12;
            this.cb_agreeLicence.Text = "我已经阅读并同意XXMark的使用条款。";
            this.cb_agreeLicence.UseVisualStyleBackColor = true;
            // 
            // ll_regLicence
            // 
            this.ll_regLicence.AutoSize = true;
            this.ll_regLicence.Location = new System.Drawing.Point(257, 187);
            this.ll_regLicence.Name = "ll_regLicence";
            this.ll_regLicence.Size = new System.Drawing.Size(53, 12);
            this.ll_regLicence.TabIndex = 13;
            this.ll_regLicence.TabStop = true;
            this.ll_regLicence.Text = "条款内容";
            this.ll_regLicence.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_regLicence_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // pb_loginprocess
            // 
            this.pb_loginprocess.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_loginprocess.Image = ((System.Drawing.Image)(resources.GetObject("pb_loginprocess.Image")));
            this.pb_loginprocess.Location = new System.Drawing.Point(36, 163);
            this.pb_loginprocess.Name = "pb_loginprocess";
            this.pb_loginprocess.Size = new System.Drawing.Size(272, 5);
            this.pb_loginprocess.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb_loginprocess.TabIndex = 14;
            this.pb_loginprocess.TabStop = false;
            this.pb_loginprocess.Visible = false;
            // 
            // FrmRegister
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(337, 257);
            this.Controls.Add(this.pb_loginprocess);
            this.Controls.Add(this.ll_regLicence);
            this.Controls.Add(this.cb_agreeLicence);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lb_navinfo);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmRegister";
            this.Text = "注册新用户";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_loginprocess)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txt_name;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel ll_chkname;
        private System.Windows.Forms.TextBox txt_passwd2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_passwd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lb_navinfo;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox cb_agreeLicence;
        private System.Windows.Forms.LinkLabel ll_regLicence;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.PictureBox pb_loginprocess;

    }
}
