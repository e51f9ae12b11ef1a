namespace velveTo.Forms
{
    partial class FrmChat
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox txt_msg;
        private System.Windows.Forms.Button btn_close;
        private System.Windows.Forms.LinkLabel ll_chater;
        public System.Windows.Forms.RichTextBox txt_history;
        private XMComponent.Controls.SplitButton btn_sendMsg;
        private System.Windows.Forms.ContextMenuStrip cm_msgSendType;
        private System.Windows.Forms.ToolStripMenuItem mi_sendByEnter;
        private System.Windows.Forms.ToolStripMenuItem mi_sendByCtrlEnter;
        private System.Windows.Forms.ToolStripMenuItem mi_sendByCtrlS;

        /// <summary>
        /// 释放所有正在使用的资源。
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmChat));
            this.txt_msg = new System.Windows.Forms.TextBox();
            this.btn_close = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ll_chater = new System.Windows.Forms.LinkLabel();
            this.txt_history = new System.Windows.Forms.RichTextBox();
            this.cm_msgSendType = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_sendByEnter = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_sendByCtrlEnter = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_sendByCtrlS = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_sendMsg = new XMComponent.Controls.SplitButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.cm_msgSendType.SuspendLayout();
            this.SuspendLayout();
            // 
            // txt_msg
            // 
            this.txt_msg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_msg.ImeMode = System.Windows.Forms.ImeMode.KatakanaHalf;
            this.txt_msg.Location = new System.Drawing.Point(12, 311);
            this.txt_msg.MaxLength = 1000;
            this.txt_msg.Multiline = true;
            this.txt_msg.Name = "txt_msg";
            this.txt_msg.Size = new System.Drawing.Size(392, 84);
            this.txt_msg.TabIndex = 3;
            this.txt_msg.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_msg_KeyDown);
            this.txt_msg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_msg_KeyPress);
            // 
            // btn_close
            // 
            this.btn_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_close.Location = new System.Drawing.Point(248, 401);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 37);
            this.btn_close.TabIndex = 5;
            this.btn_close.Text = "关　闭";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // ll_chater
            // 
            this.ll_chater.AutoSize = true;
            this.ll_chater.Location = new System.Drawing.Point(34, 14);
            this.ll_chater.Name = "ll_chater";
            this.ll_chater.Size = new System.Drawing.Size(65, 12);
            this.ll_chater.TabIndex = 7;
            this.ll_chater.TabStop = true;
            this.ll_chater.Text = "linkLabel1";
            // 
            // txt_history
            // 
            this.txt_history.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_history.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txt_history.Location = new System.Drawing.Point(12, 39);
            this.txt_history.MaxLength = 1000000;
            this.txt_history.Name = "txt_history";
            this.txt_history.ReadOnly = true;
            this.txt_history.Size = new System.Drawing.Size(392, 236);
            this.txt_history.TabIndex = 9;
            this.txt_history.Text = "";
            // 
            // cm_msgSendType
            // 
            this.cm_msgSendType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_sendByEnter,
            this.mi_sendByCtrlEnter,
            this.mi_sendByCtrlS});
            this.cm_msgSendType.Name = "cm_msgSendType";
            this.cm_msgSendType.Size = new System.Drawing.Size(179, 70);
            // 
            // mi_sendByEnter
            // 
            this.mi_sendByEnter.CheckOnClick = true;
            this.mi_sendByEnter.Name = "mi_sendByEnter";
            this.mi_sendByEnter.Size = new System.Drawing.Size(178, 22);
            this.mi_sendByEnter.Text = "Enter键发送消息";
            this.mi_sendByEnter.Click += new System.EventHandler(this.mi_sendByEnter_Click);
            // 
            // mi_sendByCtrlEnter
            // 
            this.mi_sendByCtrlEnter.CheckOnClick = true;
            this.mi_sendByCtrlEnter.Name = "mi_sendByCtrlEnter";
            this.mi_sendByCtrlEnter.Size = new System.Drawing.Size(178, 22);
            this.mi_sendByCtrlEnter.Text = "Ctrl+Enter发送消息";
            this.mi_sendByCtrlEnter.Click += new System.EventHandler(this.mi_sendByCtrlEnter_Click);
            // 
            // mi_sendByCtrlS
            // 
            this.mi_sendByCtrlS.CheckOnClick = true;
            this.mi_sendByCtrlS.Name = "mi_sendByCtrlS";
            this.mi_sendByCtrlS.Size = new System.Drawing.Size(178, 22);
            this.mi_sendByCtrlS.Text = "Ctrl+S发送消息";
            this.mi_sendByCtrlS.Click += new System.EventHandler(this.mi_sendByCtrlS_Click);
            // 
            // btn_sendMsg
            // 
            this.btn_sendMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_sendMsg.AutoSize = true;
            this.btn_sendMsg.ContextMenuStrip = this.cm_msgSendType;
            this.btn_sendMsg.Location = new System.Drawing.Point(329, 401);
            this.btn_sendMsg.Name = "btn_sendMsg";
            this.btn_sendMsg.Size = new System.Drawing.Size(75, 37);
            this.btn_sendMsg.SplitMenuStrip = this.cm_msgSendType;
            this.btn_sendMsg.TabIndex = 10;
            this.btn_sendMsg.Text = "发　送";
            this.btn_sendMsg.UseVisualStyleBackColor = true;
            this.btn_sendMsg.Click += new System.EventHandler(this.btn_sendMsg_Click);
            // 
            // FrmChat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 450);
            this.Controls.Add(this.txt_history);
            this.Controls.Add(this.txt_msg);
            this.Controls.Add(this.ll_chater);
            this.Controls.Add(this.btn_sendMsg);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btn_close);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmChat";
            this.Text = "聊天窗口";
            this.Shown += new System.EventHandler(this.FrmChat_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmChat_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.cm_msgSendType.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
