namespace velveTo.Forms
{
    partial class FrmSystemSetting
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
            this.gb_browser = new System.Windows.Forms.GroupBox();
            this.cb_useIE = new System.Windows.Forms.CheckBox();
            this.txt_IEPath = new System.Windows.Forms.TextBox();
            this.cb_useFirefox = new System.Windows.Forms.CheckBox();
            this.txt_FFPath = new System.Windows.Forms.TextBox();
            this.btn_browseFF = new System.Windows.Forms.Button();
            this.cb_useChrome = new System.Windows.Forms.CheckBox();
            this.txt_chromePath = new System.Windows.Forms.TextBox();
            this.btn_browseChrome = new System.Windows.Forms.Button();
            this.cb_useRemote = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmb_browser = new System.Windows.Forms.ComboBox();
            this.gb_startup = new System.Windows.Forms.GroupBox();
            this.cb_autoLoadIE = new System.Windows.Forms.CheckBox();
            this.cb_autoLoadFF = new System.Windows.Forms.CheckBox();
            this.cb_autoLoadRemote = new System.Windows.Forms.CheckBox();
            this.gb_other = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmb_msgSendType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_serverUrl = new System.Windows.Forms.TextBox();
            this.cb_useHotKey = new System.Windows.Forms.CheckBox();
            this.lb_tip = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gb_browser.SuspendLayout();
            this.gb_startup.SuspendLayout();
            this.gb_other.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_browser
            // 
            this.gb_browser.Controls.Add(this.cb_useIE);
            this.gb_browser.Controls.Add(this.txt_IEPath);
            this.gb_browser.Controls.Add(this.cb_useFirefox);
            this.gb_browser.Controls.Add(this.txt_FFPath);
            this.gb_browser.Controls.Add(this.btn_browseFF);
            this.gb_browser.Controls.Add(this.cb_useChrome);
            this.gb_browser.Controls.Add(this.txt_chromePath);
            this.gb_browser.Controls.Add(this.btn_browseChrome);
            this.gb_browser.Controls.Add(this.cb_useRemote);
            this.gb_browser.Controls.Add(this.label1);
            this.gb_browser.Controls.Add(this.cmb_browser);
            this.gb_browser.Location = new System.Drawing.Point(12, 12);
            this.gb_browser.Name = "gb_browser";
            this.gb_browser.Size = new System.Drawing.Size(446, 172);
            this.gb_browser.TabIndex = 0;
            this.gb_browser.TabStop = false;
            this.gb_browser.Text = "浏览器与书签存储";
            // 
            // cb_useIE
            // 
            this.cb_useIE.AutoSize = true;
            this.cb_useIE.Location = new System.Drawing.Point(16, 22);
            this.cb_useIE.Name = "cb_useIE";
            this.cb_useIE.Size = new System.Drawing.Size(96, 16);
            this.cb_useIE.TabIndex = 0;
            this.cb_useIE.Text = "使用IE收藏夹";
            this.cb_useIE.UseVisualStyleBackColor = true;
            // 
            // txt_IEPath
            // 
            this.txt_IEPath.Location = new System.Drawing.Point(130, 20);
            this.txt_IEPath.Name = "txt_IEPath";
            this.txt_IEPath.ReadOnly = true;
            this.txt_IEPath.Size = new System.Drawing.Size(300, 21);
            this.txt_IEPath.TabIndex = 1;
            // 
            // cb_useFirefox
            // 
            this.cb_useFirefox.AutoSize = true;
            this.cb_useFirefox.Location = new System.Drawing.Point(16, 52);
            this.cb_useFirefox.Name = "cb_useFirefox";
            this.cb_useFirefox.Size = new System.Drawing.Size(108, 16);
            this.cb_useFirefox.TabIndex = 2;
            this.cb_useFirefox.Text = "使用Firefox书签";
            this.cb_useFirefox.UseVisualStyleBackColor = true;
            // 
            // txt_FFPath
            // 
            this.txt_FFPath.Location = new System.Drawing.Point(130, 50);
            this.txt_FFPath.Name = "txt_FFPath";
            this.txt_FFPath.Size = new System.Drawing.Size(240, 21);
            this.txt_FFPath.TabIndex = 3;
            // 
            // btn_browseFF
            // 
            this.btn_browseFF.Location = new System.Drawing.Point(376, 49);
            this.btn_browseFF.Name = "btn_browseFF";
            this.btn_browseFF.Size = new System.Drawing.Size(54, 23);
            this.btn_browseFF.TabIndex = 4;
            this.btn_browseFF.Text = "浏览...";
            this.btn_browseFF.UseVisualStyleBackColor = true;
            this.btn_browseFF.Click += new System.EventHandler(this.btn_browseFF_Click);
            // 
            // cb_useChrome
            // 
            this.cb_useChrome.AutoSize = true;
            this.cb_useChrome.Location = new System.Drawing.Point(16, 82);
            this.cb_useChrome.Name = "cb_useChrome";
            this.cb_useChrome.Size = new System.Drawing.Size(102, 16);
            this.cb_useChrome.TabIndex = 5;
            this.cb_useChrome.Text = "使用Chrome书签";
            this.cb_useChrome.UseVisualStyleBackColor = true;
            // 
            // txt_chromePath
            // 
            this.txt_chromePath.Location = new System.Drawing.Point(130, 80);
            this.txt_chromePath.Name = "txt_chromePath";
            this.txt_chromePath.Size = new System.Drawing.Size(240, 21);
            this.txt_chromePath.TabIndex = 6;
            // 
            // btn_browseChrome
            // 
            this.btn_browseChrome.Location = new System.Drawing.Point(376, 79);
            this.btn_browseChrome.Name = "btn_browseChrome";
            this.btn_browseChrome.Size = new System.Drawing.Size(54, 23);
            this.btn_browseChrome.TabIndex = 7;
            this.btn_browseChrome.Text = "浏览...";
            this.btn_browseChrome.UseVisualStyleBackColor = true;
            this.btn_browseChrome.Click += new System.EventHandler(this.btn_browseChrome_Click);
            // 
            // cb_useRemote
            // 
            this.cb_useRemote.AutoSize = true;
            this.cb_useRemote.Location = new System.Drawing.Point(16, 112);
            this.cb_useRemote.Name = "cb_useRemote";
            this.cb_useRemote.Size = new System.Drawing.Size(96, 16);
            this.cb_useRemote.TabIndex = 8;
            this.cb_useRemote.Text = "使用网络书签";
            this.cb_useRemote.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 142);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = "默认浏览器";
            // 
            // cmb_browser
            // 
            this.cmb_browser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_browser.FormattingEnabled = true;
            this.cmb_browser.Items.AddRange(new object[] {
            "IE",
            "Firefox",
            "Chrome",
            "系统默认浏览器"});
            this.cmb_browser.Location = new System.Drawing.Point(130, 138);
            this.cmb_browser.Name = "cmb_browser";
            this.cmb_browser.Size = new System.Drawing.Size(150, 20);
            this.cmb_browser.TabIndex = 10;
            // 
            // gb_startup
            // 
            this.gb_startup.Controls.Add(this.cb_autoLoadIE);
            this.gb_startup.Controls.Add(this.cb_autoLoadFF);
            this.gb_startup.Controls.Add(this.cb_autoLoadRemote);
            this.gb_startup.Location = new System.Drawing.Point(12, 192);
            this.gb_startup.Name = "gb_startup";
            this.gb_startup.Size = new System.Drawing.Size(446, 50);
            this.gb_startup.TabIndex = 1;
            this.gb_startup.TabStop = false;
            this.gb_startup.Text = "启动时自动加载";
            // 
            // cb_autoLoadIE
            // 
            this.cb_autoLoadIE.AutoSize = true;
            this.cb_autoLoadIE.Location = new System.Drawing.Point(16, 22);
            this.cb_autoLoadIE.Name = "cb_autoLoadIE";
            this.cb_autoLoadIE.Size = new System.Drawing.Size(72, 16);
            this.cb_autoLoadIE.TabIndex = 0;
            this.cb_autoLoadIE.Text = "IE收藏夹";
            this.cb_autoLoadIE.UseVisualStyleBackColor = true;
            // 
            // cb_autoLoadFF
            // 
            this.cb_autoLoadFF.AutoSize = true;
            this.cb_autoLoadFF.Location = new System.Drawing.Point(130, 22);
            this.cb_autoLoadFF.Name = "cb_autoLoadFF";
            this.cb_autoLoadFF.Size = new System.Drawing.Size(84, 16);
            this.cb_autoLoadFF.TabIndex = 1;
            this.cb_autoLoadFF.Text = "Firefox书签";
            this.cb_autoLoadFF.UseVisualStyleBackColor = true;
            // 
            // cb_autoLoadRemote
            // 
            this.cb_autoLoadRemote.AutoSize = true;
            this.cb_autoLoadRemote.Location = new System.Drawing.Point(260, 22);
            this.cb_autoLoadRemote.Name = "cb_autoLoadRemote";
            this.cb_autoLoadRemote.Size = new System.Drawing.Size(72, 16);
            this.cb_autoLoadRemote.TabIndex = 2;
            this.cb_autoLoadRemote.Text = "网络书签";
            this.cb_autoLoadRemote.UseVisualStyleBackColor = true;
            // 
            // gb_other
            // 
            this.gb_other.Controls.Add(this.label2);
            this.gb_other.Controls.Add(this.cmb_msgSendType);
            this.gb_other.Controls.Add(this.label3);
            this.gb_other.Controls.Add(this.txt_serverUrl);
            this.gb_other.Controls.Add(this.cb_useHotKey);
            this.gb_other.Location = new System.Drawing.Point(12, 250);
            this.gb_other.Name = "gb_other";
            this.gb_other.Size = new System.Drawing.Size(446, 110);
            this.gb_other.TabIndex = 2;
            this.gb_other.TabStop = false;
            this.gb_other.Text = "其他";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "发送消息按键";
            // 
            // cmb_msgSendType
            // 
            this.cmb_msgSendType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_msgSendType.FormattingEnabled = true;
            this.cmb_msgSendType.Items.AddRange(new object[] {
            "Enter",
            "Ctrl+Enter",
            "Ctrl+S"});
            this.cmb_msgSendType.Location = new System.Drawing.Point(130, 20);
            this.cmb_msgSendType.Name = "cmb_msgSendType";
            this.cmb_msgSendType.Size = new System.Drawing.Size(150, 20);
            this.cmb_msgSendType.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "服务器地址";
            // 
            // txt_serverUrl
            // 
            this.txt_serverUrl.Location = new System.Drawing.Point(130, 50);
            this.txt_serverUrl.Name = "txt_serverUrl";
            this.txt_serverUrl.Size = new System.Drawing.Size(300, 21);
            this.txt_serverUrl.TabIndex = 3;
            // 
            // cb_useHotKey
            // 
            this.cb_useHotKey.AutoSize = true;
            this.cb_useHotKey.Location = new System.Drawing.Point(16, 82);
            this.cb_useHotKey.Name = "cb_useHotKey";
            this.cb_useHotKey.Size = new System.Drawing.Size(96, 16);
            this.cb_useHotKey.TabIndex = 4;
            this.cb_useHotKey.Text = "使用全局热键";
            this.cb_useHotKey.UseVisualStyleBackColor = true;
            // 
            // lb_tip
            // 
            this.lb_tip.AutoSize = true;
            this.lb_tip.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lb_tip.Location = new System.Drawing.Point(12, 373);
            this.lb_tip.Name = "lb_tip";
            this.lb_tip.Size = new System.Drawing.Size(185, 12);
            this.lb_tip.TabIndex = 3;
            this.lb_tip.Text = "部分设置在重新启动程序后生效。";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(302, 368);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(383, 368);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmSystemSetting
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(470, 403);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lb_tip);
            this.Controls.Add(this.gb_other);
            this.Controls.Add(this.gb_startup);
            this.Controls.Add(this.gb_browser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSystemSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "系统设置";
            this.Load += new System.EventHandler(this.FrmSystemSetting_Load);
            this.gb_browser.ResumeLayout(false);
            this.gb_browser.PerformLayout();
            this.gb_startup.ResumeLayout(false);
            this.gb_startup.PerformLayout();
            this.gb_other.ResumeLayout(false);
            this.gb_other.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gb_browser;
        private System.Windows.Forms.CheckBox cb_useIE;
        private System.Windows.Forms.TextBox txt_IEPath;
        private System.Windows.Forms.CheckBox cb_useFirefox;
        private System.Windows.Forms.TextBox txt_FFPath;
        private System.Windows.Forms.Button btn_browseFF;
        private System.Windows.Forms.CheckBox cb_useChrome;
        private System.Windows.Forms.TextBox txt_chromePath;
        private System.Windows.Forms.Button btn_browseChrome;
        private System.Windows.Forms.CheckBox cb_useRemote;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmb_browser;
        private System.Windows.Forms.GroupBox gb_startup;
        private System.Windows.Forms.CheckBox cb_autoLoadIE;
        private System.Windows.Forms.CheckBox cb_autoLoadFF;
        private System.Windows.Forms.CheckBox cb_autoLoadRemote;
        private System.Windows.Forms.GroupBox gb_other;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmb_msgSendType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_serverUrl;
        private System.Windows.Forms.CheckBox cb_useHotKey;
        private System.Windows.Forms.Label lb_tip;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
