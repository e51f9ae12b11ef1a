/*
 * Looks up a user by account name through the server proxy and sends that user an add-friend
 * request. On load the form fills the request text with the current user's name and fills the
 * group list with the user's friend groups from the server. The find button stores the hit in
 * m_foundUser and enables sending only when a user was found. The send button builds the request
 * from that user, the chosen group and the request text, then closes with OK. Pressing Enter in
 * the name box runs the same search.
 */
using System;
using System.Windows.Forms;
using velveTo.Entities;
using velveTo.Enum;
using obbeRa;
using Message = obbeRa.Message;

namespace velveTo.Forms
{
    /// <summary>
    /// 按账号查找用户，并向其发送添加好友请求（消息类型 1，内容为 "验证信息|分组id"）
    /// </summary>
    public partial class FrmFindUser : Form
    {
        /// <summary>
        /// Set by a successful search and cleared at the start of each new one; btn_send reads it,
        /// so the request goes to the user from the last successful search.
        /// </summary>
        private User m_foundUser = null;

        public FrmFindUser()
        {
            InitializeComponent();
        }

        private void FrmFindUser_Load(object sender, EventArgs e)
        {
            if (Program.currentUser != null)
            {
                txt_request.Text = "我是" + Program.currentUser.name;
            }
            try
            {
                // Uses the session key stored at login. A failure only shows a message and leaves
                // the combo empty, which later makes sending stop at the null group check.
                FriendGroup[] groups = Program.getProxy().getFriendGroups(Program.key);
                if (groups != null)
                {
                    foreach (FriendGroup g in groups)
                    {
                        cb_group.Items.Add(new FriendGroupWrapper(g));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("读取好友分组出错：" + ex.Message, "提示");
            }
            // Preselecting the first group lets a request be sent without the user picking one;
            // with no groups SelectedItem stays null.
            if (cb_group.Items.Count > 0)
            {
                cb_group.SelectedIndex = 0;
            }
        }

        private void btn_find_Click(object sender, EventArgs e)
        {
            string name = txt_name.Text.Trim();
            if (name == "")
            {
                MessageBox.Show("请输入要查找的账号。", "提示");
                txt_name.Focus();
                return;
            }
            // Clearing the hit and disabling send before the call keeps a previous result from
            // being sent if this search fails or finds nobody.
            m_foundUser = null;
            btn_send.Enabled = false;
            lb_result.Text = "";
            try
            {
                m_foundUser = Program.getProxy().getUserByName(name);
            }
            catch (Exception ex)
            {
                MessageBox.Show("链接服务器出现错误，请检查网络设置。\n" + ex.Message, "提示");
                return;
            }
            if (m_foundUser == null)
            {
                lb_result.Text = "没有找到账号为 " + name + " 的用户。";
                return;
            }
            lb_result.Text = "找到用户：" + m_foundUser.name + "(" + m_foundUser.nick + ")";
            btn_send.Enabled = true;
        }

        private void btn_send_Click(object sender, EventArgs e)
        {
            if (m_foundUser == null)
            {
                MessageBox.Show("请先查找要添加的用户。", "提示");
                return;
            }
            // Compared by id, so a search for one's own account succeeds but cannot be sent.
            if (m_foundUser.id == Program.currentUser.id)
            {
                MessageBox.Show("不能添加自己为好友。", "提示");
                return;
            }
            FriendGroupWrapper group = (FriendGroupWrapper)cb_group.SelectedItem;
            if (group == null)
            {
                MessageBox.Show("请至少新建一个好友分组", "提示");
                return;
            }

            Message msg = new Message();
            msg.sender_id = Program.currentUser.id;
            msg.target_id = m_foundUser.id;
            msg.type = (int)Message_Type.Apply_add_friend;
            msg.create_time = DateTime.Now;
            // Joins the trimmed request text and the group id with "|"; for example, text "hi" and
            // group id 5 give "hi|5".
            msg.content = txt_request.Text.Trim() + "|" + group.id;
            try
            {
                Program.getProxy().addMessageAsync(msg, Program.key);
            }
            catch (Exception ex)
            {
                MessageBox.Show("发送请求出错：" + ex.Message, "提示");
                return;
            }
            MessageBox.Show("已向 " + m_foundUser.name + " 发送添加好友请求，请等待对方确认。", "提示");
            // The OK result tells the caller that a request was handed to the server.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void txt_name_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Reuses the find button's handler; suppressing the key press keeps the text box
                // from processing the Enter key itself.
                btn_find.PerformClick();
                e.SuppressKeyPress = true;
            }
        }
    }
}
