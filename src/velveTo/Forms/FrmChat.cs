/*
 * A chat window for one other user: it shows that user's name, sends typed messages through the
 * server proxy and appends each sent message to a read-only history box. Sending passes three
 * gates in order: non-empty text, a minimum gap since the last send, then a blocking server call;
 * only after all three is the history updated and the input cleared. The chosen send shortcut
 * lives in the shared Configuration, which the context menu changes and saves and which the key
 * handlers read on every keystroke. KeyDown and KeyPress share one flag, so the key that triggers
 * a send is not also typed into the box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using velveTo.Public;
using velveTo.Helper;
using velveTo.Enum;
using obbeRa;

namespace velveTo.Forms
{
    public partial class FrmChat : Form
    {
        public User _chater;
        public string _friend_remark;
        /// <summary>
        /// Starts at construction time, so a send within the minimum interval of opening the window
        /// is also refused.
        /// </summary>
        public DateTime lastSendTime = DateTime.Now;
        /// <summary>
        /// Set by txt_msg_KeyDown when a key triggers a send, and cleared by the next
        /// txt_msg_KeyPress, which swallows that key's character.
        /// </summary>
        private bool skipkeypress = false;

        public FrmChat(User chater, string friend_remark)
        {
			this._chater = chater;
			this._friend_remark = friend_remark;
			// The fields are set before InitializeComponent, and the title is set after it, so the
			// designer's default title does not overwrite it.
			InitializeComponent();

			// Only null falls back to the user's name; an empty remark still gives a title built
			// from the empty string.
			if (this._friend_remark != null)
			{
			    this.Text = "同" + this._friend_remark + "聊天中";
			}
			else
			{
			    this.Text = "同" + this._chater.name + "聊天中";
			}
		}

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FrmChat_FormClosed(object sender, FormClosedEventArgs e)
        {
            // FormClosed fires on every close, not only the button, so the main form is told about
            // this window however it is closed.
            Program.frmMain.delChatForm(this);
        }

        private void FrmChat_Shown(object sender, EventArgs e)
        {
            string chater_name = this._chater.name + "(" + this._chater.nick + ")";
            // The label is filled at Shown rather than in the constructor, using
            // MiscUtil.getLeftSubString with a limit of 60 on the "name(nick)" text.
            this.ll_chater.Text = MiscUtil.getLeftSubString(chater_name, 60);

            this.updateSendTypeMenu();
        } 

        private void updateSendTypeMenu()
        {
            // All three items are cleared first so exactly one ends up checked; the default branch
            // covers Enter and any other stored value.
            this.mi_sendByCtrlEnter.Checked = false;
            this.mi_sendByEnter.Checked = false;
            this.mi_sendByCtrlS.Checked = false;

            switch (Configuration.msgSendType)
            {
                case Msg_Send_Type.Ctrl_Enter:
                    this.mi_sendByCtrlEnter.Checked = true;
                    break;
                case Msg_Send_Type.Ctrl_S:
                    this.mi_sendByCtrlS.Checked = true;
                    break;
                default:
                    this.mi_sendByEnter.Checked = true;
                    break;
            }
        }

        private void btn_sendMsg_Click(object sender, EventArgs e)
        {
            // A whitespace-only message is refused and also wiped from the box.
            if (this.txt_msg.Text.Trim() == "")
            {
                MessageBox.Show(LanguageUtil.translate("请输入信息内容"), LanguageUtil.translate("提示"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.txt_msg.Clear();
                this.txt_msg.Focus();
                return;
            }

            // For example, if the limit were 2 and the last send was 1.5 seconds ago, 1.5 < 2 and
            // only a red warning is appended.
            TimeSpan sinceLastSend = DateTime.Now - lastSendTime;
            if (sinceLastSend.TotalSeconds < ConstValue.min_msg_interval)
            {
                this.txt_history.SelectionStart = this.txt_history.TextLength;
                this.txt_history.SelectionColor = Color.Red;
                this.txt_history.SelectionIndent = 20;
                this.txt_history.AppendText("抱歉，您发消息的速度太快了。\r\n");
                return;
            }

            // The timer resets before the server call, so a send that fails still starts a new
            // waiting period.
            lastSendTime = DateTime.Now;

            obbeRa.Message msg = new obbeRa.Message();
            msg.sender_id = Program.currentUser.id;
            msg.target_id = _chater.id;
            msg.type = (int)Message_Type.User_message;
            msg.create_time = DateTime.Now;
            msg.content = this.txt_msg.Text.Trim();

            try
            {
                // The call waits for the server, so a message it refuses stays in the box and
                // out of the history.
                Program.getProxy().addMessage(msg, Program.key);
            }
            catch (Exception ex)
            {
                MessageBox.Show(LanguageUtil.translate("发送消息出错") + ": " + ex.Message, LanguageUtil.translate("提示"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Moving the caret to the end first makes the following Selection settings apply to
            // the text appended next.
            this.txt_history.SelectionStart = this.txt_history.TextLength;
            // This sets the control's Font, not the selection's, and does so on every successful
            // send.
            this.txt_history.Font = new System.Drawing.Font("NSimSun", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.txt_history.SelectionColor = Color.FromArgb(0, 128, 64);
            this.txt_history.SelectionIndent = 5;
            this.txt_history.AppendText("我 " + msg.create_time.ToShortDateString() + " " + msg.create_time.ToShortTimeString() + "\r\n");

            this.txt_history.SelectionStart = this.txt_history.TextLength;
            this.txt_history.SelectionColor = Color.Black;
            this.txt_history.SelectionIndent = 20;
            // The displayed text is trimmed again from the box, matching the trimmed content sent
            // to the server.
            this.txt_history.AppendText(this.txt_msg.Text.Trim() + "\r\n");

            this.txt_history.SelectionStart = this.txt_history.TextLength;
            this.txt_history.ScrollToCaret();

            this.txt_msg.Clear();
            this.txt_msg.Focus();
        }

        private void mi_sendByEnter_Click(object sender, EventArgs e)
	    {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item.Checked)
            {
                Configuration.msgSendType = Msg_Send_Type.Enter;
                Configuration.saveToCfgFile();
            }
            // A click on the checked item unchecks it; the menu shows the setting again.
            updateSendTypeMenu();
	    }

        private void mi_sendByCtrlEnter_Click(object sender, EventArgs e)
	    {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item.Checked)
            {
                Configuration.msgSendType = Msg_Send_Type.Ctrl_Enter;
                Configuration.saveToCfgFile();
            }
            // A click on the checked item unchecks it; the menu shows the setting again.
            updateSendTypeMenu();
	    }

        private void mi_sendByCtrlS_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item.Checked)
            {
                Configuration.msgSendType = Msg_Send_Type.Ctrl_S;
                Configuration.saveToCfgFile();
            }
            // A click on the checked item unchecks it; the menu shows the setting again.
            updateSendTypeMenu();
        }

        /// <summary>
        /// In Enter mode only Control is excluded, so Shift+Enter or Alt+Enter also sends.
        /// </summary>
        private void txt_msg_KeyDown(object sender, KeyEventArgs e)
        {
            if (Configuration.msgSendType == Msg_Send_Type.Ctrl_Enter)
            {
                if (e.Control && e.KeyCode == Keys.Enter)
                {
                    // Setting skipkeypress after the send stops the Enter or Ctrl+S character from
                    // reaching the box that the send just cleared.
                    this.btn_sendMsg.PerformClick();
                    skipkeypress = true;
                }
            }
            else if (Configuration.msgSendType == Msg_Send_Type.Ctrl_S)
            {
                if (e.Control && e.KeyCode == Keys.S)
                {
                    this.btn_sendMsg.PerformClick();
                    skipkeypress = true;
                }
            }
            else
            {
                if (!e.Control && e.KeyCode == Keys.Enter)
                {
                    this.btn_sendMsg.PerformClick();
                    skipkeypress = true;
                }
            }
        }

        private void txt_msg_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallows exactly one key character, then clears the flag so later typing works
            // normally.
            if (skipkeypress)
            {
                e.Handled = true;
                skipkeypress = false;
            }
        }
    }
}
