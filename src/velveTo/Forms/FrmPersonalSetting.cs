/*
 * Dialog that shows and edits the profile held in Program.currentUser. A tree on the left picks
 * which page of the tab control is shown, because the tab headers are shrunk away on load. Load
 * copies the user's fields into the text boxes. OK copies them back, starts the remote update with
 * Program.key, closes the dialog, and refreshes the main window's title and status box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XMComponent.Controls;

namespace velveTo.Forms
{
    public class FrmPersonalSetting : Form
    {
        private IContainer components;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private TreeView treeView1;
        private Label lb_navinfo;
        private PictureBox pictureBox1;
        /// <summary>
        /// Holds the status page at index 0 and the account page at index 1, in the order
        /// InitializeComponent adds them. The tree handler relies on that order.
        /// </summary>
        private FTabControl fTabControl;
        private TabPage tb_account;
        private Button btnCancel;
        private Button btnOK;
        private TextBox txt_mobile;
        private Label label6;
        private TextBox txt_email;
        private Label label7;
        private TextBox txt_realname;
        private Label label8;
        private TextBox txt_nick;
        private Label label2;
        private TextBox txt_name;
        private Label label1;
        private TabPage tb_status;
        private TextBox txt_status;
        private Label label3;
        private TextBox txt_remark;
        private Label label4;
        private LinkLabel ll_changePasswd;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            TreeNode node = new TreeNode("当前状态");
            TreeNode node2 = new TreeNode("账号维护");
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmPersonalSetting));
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.treeView1 = new TreeView();
            this.lb_navinfo = new Label();
            this.pictureBox1 = new PictureBox();
            this.fTabControl = new FTabControl();
            this.tb_status = new TabPage();
            this.txt_status = new TextBox();
            this.label3 = new Label();
            this.tb_account = new TabPage();
            this.txt_remark = new TextBox();
            this.label4 = new Label();
            this.ll_changePasswd = new LinkLabel();
            this.txt_nick = new TextBox();
            this.label2 = new Label();
            this.txt_name = new TextBox();
            this.label1 = new Label();
            this.txt_mobile = new TextBox();
            this.label6 = new Label();
            this.txt_email = new TextBox();
            this.label7 = new Label();
            this.txt_realname = new TextBox();
            this.label8 = new Label();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.fTabControl.SuspendLayout();
            this.tb_status.SuspendLayout();
            this.tb_account.SuspendLayout();
            this.SuspendLayout();
            this.splitContainer1.BackColor = Color.Transparent;
            this.splitContainer1.BorderStyle = BorderStyle.Fixed3D;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Margin = new Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.btnCancel);
            this.splitContainer1.Panel2.Controls.Add(this.btnOK);
            this.splitContainer1.Size = new Size(0x21a, 360);
            this.splitContainer1.SplitterDistance = 0x138;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer2.BorderStyle = BorderStyle.Fixed3D;
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.FixedPanel = FixedPanel.Panel1;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.treeView1);
            this.splitContainer2.Panel2.Controls.Add(this.lb_navinfo);
            this.splitContainer2.Panel2.Controls.Add(this.pictureBox1);
            this.splitContainer2.Panel2.Controls.Add(this.fTabControl);
            this.splitContainer2.Size = new Size(0x21a, 0x138);
            this.splitContainer2.SplitterDistance = 120;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 0;
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.Location = new Point(0, 0);
            this.treeView1.Margin = new Padding(0);
            this.treeView1.Name = "treeView1";
            node.Name = "NodeStatus";
            node.Text = "当前状态";
            node2.Name = "NodeAccount";
            node2.Text = "账号维护";
            TreeNode[] nodes = new TreeNode[] { node, node2 };
            this.treeView1.Nodes.AddRange(nodes);
            this.treeView1.Size = new Size(0x74, 0x134);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            this.lb_navinfo.AutoSize = true;
            this.lb_navinfo.Font = new Font("NSimSun", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.lb_navinfo.ForeColor = SystemColors.HotTrack;
            this.lb_navinfo.Location = new Point(0x2a, 11);
            this.lb_navinfo.Name = "lb_navinfo";
            this.lb_navinfo.Size = new Size(0x4c, 0x10);
            this.lb_navinfo.TabIndex = 2;
            this.lb_navinfo.Text = "个人设置";
            this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new Point(4, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x20, 0x20);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.fTabControl.Appearance = TabAppearance.FlatButtons;
            this.fTabControl.Controls.Add(this.tb_status);
            this.fTabControl.Controls.Add(this.tb_account);
            this.fTabControl.Dock = DockStyle.Bottom;
            this.fTabControl.Location = new Point(0, 0x20);
            this.fTabControl.Margin = new Padding(4, 1, 4, 1);
            this.fTabControl.Name = "fTabControl";
            this.fTabControl.Padding = new Point(1, 1);
            this.fTabControl.SelectedIndex = 0;
            this.fTabControl.Size = new Size(0x19d, 0x114);
            this.fTabControl.TabIndex = 0;
            this.tb_status.BackColor = Color.White;
            this.tb_status.Controls.Add(this.txt_status);
            this.tb_status.Controls.Add(this.label3);
            this.tb_status.Location = new Point(4, 0x1a);
            this.tb_status.Name = "tb_status";
            this.tb_status.Padding = new Padding(3);
            this.tb_status.Size = new Size(0x195, 0xf6);
            this.tb_status.TabIndex = 1;
            this.tb_status.Text = "当前状态";
            this.txt_status.AcceptsReturn = true;
            this.txt_status.AcceptsTab = true;
            this.txt_status.BackColor = Color.White;
            this.txt_status.ImeMode = ImeMode.KatakanaHalf;
            this.txt_status.Location = new Point(8, 0x2f);
            this.txt_status.MaxLength = 200;
            this.txt_status.Multiline = true;
            this.txt_status.Name = "txt_status";
            this.txt_status.ScrollBars = ScrollBars.Vertical;
            this.txt_status.Size = new Size(390, 0xc1);
            this.txt_status.TabIndex = 1;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 0x16);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x35, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "我的状态";
            this.tb_account.BackColor = Color.White;
            this.tb_account.Controls.Add(this.txt_remark);
            this.tb_account.Controls.Add(this.label4);
            this.tb_account.Controls.Add(this.ll_changePasswd);
            this.tb_account.Controls.Add(this.txt_nick);
            this.tb_account.Controls.Add(this.label2);
            this.tb_account.Controls.Add(this.txt_name);
            this.tb_account.Controls.Add(this.label1);
            this.tb_account.Controls.Add(this.txt_mobile);
            this.tb_account.Controls.Add(this.label6);
            this.tb_account.Controls.Add(this.txt_email);
            this.tb_account.Controls.Add(this.label7);
            this.tb_account.Controls.Add(this.txt_realname);
            this.tb_account.Controls.Add(this.label8);
            this.tb_account.Location = new Point(4, 0x1a);
            this.tb_account.Name = "tb_account";
            this.tb_account.Size = new Size(0x195, 0xf6);
            this.tb_account.TabIndex = 0;
            this.tb_account.Text = "账号维护";
            this.tb_account.UseVisualStyleBackColor = true;
            this.txt_remark.AcceptsReturn = true;
            this.txt_remark.AcceptsTab = true;
            this.txt_remark.ImeMode = ImeMode.KatakanaHalf;
            this.txt_remark.Location = new Point(80, 0x9c);
            this.txt_remark.MaxLength = 200;
            this.txt_remark.Multiline = true;
            this.txt_remark.Name = "txt_remark";
            this.txt_remark.ScrollBars = ScrollBars.Vertical;
            this.txt_remark.Size = new Size(0x13e, 0x57);
            this.txt_remark.TabIndex = 6;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(20, 0xbb);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x35, 12);
            this.label4.TabIndex = 0x10;
            this.label4.Text = "个人说明";
            this.ll_changePasswd.AutoSize = true;
            this.ll_changePasswd.Location = new Point(0x141, 0x11);
            this.ll_changePasswd.Name = "ll_changePasswd";
            this.ll_changePasswd.Size = new Size(0x35, 12);
            this.ll_changePasswd.TabIndex = 1;
            this.ll_changePasswd.TabStop = true;
            this.ll_changePasswd.Text = "修改密码";
            this.ll_changePasswd.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ll_changePasswd_LinkClicked);
            this.txt_nick.ImeMode = ImeMode.KatakanaHalf;
            this.txt_nick.Location = new Point(80, 0x29);
            this.txt_nick.MaxLength = 20;
            this.txt_nick.Name = "txt_nick";
            this.txt_nick.Size = new Size(0xd4, 0x15);
            this.txt_nick.TabIndex = 2;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x20, 0x2d);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x29, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "昵\x3000称";
            this.txt_name.Location = new Point(80, 13);
            this.txt_name.Name = "txt_name";
            this.txt_name.ReadOnly = true;
            this.txt_name.Size = new Size(0xd4, 0x15);
            this.txt_name.TabIndex = 0;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x20, 0x11);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x29, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "用户名";
            this.txt_mobile.ImeMode = ImeMode.KatakanaHalf;
            this.txt_mobile.Location = new Point(80, 0x7d);
            this.txt_mobile.MaxLength = 20;
            this.txt_mobile.Name = "txt_mobile";
            this.txt_mobile.Size = new Size(0xd4, 0x15);
            this.txt_mobile.TabIndex = 5;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(0x15, 0x81);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x35, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "手机号码";
            this.txt_email.ImeMode = ImeMode.KatakanaHalf;
            this.txt_email.Location = new Point(80, 0x61);
            this.txt_email.MaxLength = 50;
            this.txt_email.Name = "txt_email";
            this.txt_email.Size = new Size(0xd4, 0x15);
            this.txt_email.TabIndex = 4;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(0x15, 0x65);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x35, 12);
            this.label7.TabIndex = 9;
            this.label7.Text = "电子邮箱";
            this.txt_realname.ImeMode = ImeMode.KatakanaHalf;
            this.txt_realname.Location = new Point(80, 0x45);
            this.txt_realname.MaxLength = 20;
            this.txt_realname.Name = "txt_realname";
            this.txt_realname.Size = new Size(0xd4, 0x15);
            this.txt_realname.TabIndex = 3;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(0x15, 0x49);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x35, 12);
            this.label8.TabIndex = 6;
            this.label8.Text = "真实姓名";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0x1c0, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnOK.Location = new Point(0x16f, 7);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x4b, 0x17);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            base.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(0x21a, 360);
            base.Controls.Add(this.splitContainer1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            base.MaximizeBox = false;
            base.Name = "FrmPersonalSetting";
            this.Text = "个人设定";
            base.Load += new EventHandler(this.FrmPersonalSetting_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.fTabControl.ResumeLayout(false);
            this.tb_status.ResumeLayout(false);
            this.tb_status.PerformLayout();
            this.tb_account.ResumeLayout(false);
            this.tb_account.PerformLayout();
            this.ResumeLayout(false);
        }

        public FrmPersonalSetting()
        {
            this.InitializeComponent();
        }

        private void ll_changePasswd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FrmChangePassword frm = new FrmChangePassword();
            // Shown modally with this form as owner, so the settings dialog stays blocked until
            // the password dialog closes.
            frm.ShowDialog(this);
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Node names set in InitializeComponent drive this choice. NodeStatus selects tab 0,
            // NodeAccount falls through to tab 1, and any other name leaves the page and heading
            // unchanged.
            string name = e.Node.Name;
            if (name != null)
            {
                if (!(name == "NodeStatus"))
                {
                    if (name != "NodeAccount")
                    {
                        return;
                    }
                }
                else
                {
                    this.fTabControl.SelectedIndex = 0;
                    this.lb_navinfo.Text = "个人设置 - 当前状态";
                    return;
                }
                this.fTabControl.SelectedIndex = 1;
                this.lb_navinfo.Text = "个人设置 - 账号维护";
            }
        }

        private void hideTabHeading(FTabControl tabControl)
        {
            // Shrinking each flat-button tab header to 1x1 pixel leaves the tree as the visible
            // way to switch pages.
            tabControl.ItemSize = new Size(1, 1);
        }

        // The placeholder texts shown for a null remark or status; OK compares against them.
        private const string RemarkPlaceholder = "nothing here";
        private const string StatusPlaceholder = "noting here too";

        /// <summary>
        /// A null remark or status shows placeholder text; if it is left unchanged, OK keeps the
        /// value null.
        /// </summary>
        private void FrmPersonalSetting_Load(object sender, EventArgs e)
        {
            this.hideTabHeading(this.fTabControl);
            this.txt_name.Text = Program.currentUser.name;
            this.txt_nick.Text = Program.currentUser.nick;
            this.txt_realname.Text = Program.currentUser.realName;
            this.txt_email.Text = Program.currentUser.email;
            this.txt_mobile.Text = Program.currentUser.phone;
            if (Program.currentUser.remark == null)
            {
                this.txt_remark.Text = RemarkPlaceholder;
            }
            else
            {
                this.txt_remark.Text = Program.currentUser.remark;
            }
            if (Program.currentUser.status == null)
            {
                this.txt_status.Text = StatusPlaceholder;
            }
            else
            {
                this.txt_status.Text = Program.currentUser.status;
            }
        }

        /// <summary>
        /// Every field except the nickname is trimmed before saving; a placeholder left as it
        /// was is not saved.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Program.currentUser.nick = this.txt_nick.Text;
            Program.currentUser.realName = this.txt_realname.Text.Trim();
            Program.currentUser.email = this.txt_email.Text.Trim();
            Program.currentUser.phone = this.txt_mobile.Text.Trim();
            // Example: the stored remark is null and the box still reads the placeholder, so the
            // remark stays null. If the user clears the box instead, the condition holds and an
            // empty string is saved.
            if (Program.currentUser.remark != null || this.txt_remark.Text != RemarkPlaceholder)
            {
                Program.currentUser.remark = this.txt_remark.Text.Trim();
            }
            if (Program.currentUser.status != null || this.txt_status.Text != StatusPlaceholder)
            {
                Program.currentUser.status = this.txt_status.Text.Trim();
            }
            try
            {
                // The call is not awaited. The main window below is refreshed from the local
                // currentUser values, not from a server reply.
                Program.getProxy().updateUserAsync(Program.currentUser, Program.key);

                base.DialogResult = DialogResult.OK;
                base.Close();
                Program.frmMain.updateWndTitle();
                Program.frmMain.txt_status.Text = Program.currentUser.status;
            }
            catch (Exception exception)
            {
                MessageBox.Show("更新出错：" + exception.Message, "提示");
                // Setting Retry lets a caller of ShowDialog tell a failed save apart from OK and
                // Cancel.
                base.DialogResult = DialogResult.Retry;
            }
        }
    }
}
