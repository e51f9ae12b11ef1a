/*
 * Shows an incoming friend request with the requester's name, nickname and message. On load it
 * asks the server for the current user's friend groups and fills cb_group with wrapped entries.
 * The caller reads the public cb_addFriend and cb_group after the dialog closes.
 */
using System;
using System.Windows.Forms;
using velveTo.Entities;
using obbeRa;

namespace velveTo.Forms
{
    /// <summary>
    /// 收到添加好友请求：接受 = OK，拒绝 = No；
    /// 接受时可同时把对方加为自己的好友（cb_addFriend），放入 cb_group 选中的分组
    /// </summary>
    public partial class FrmConfirmFriend : Form
    {
        public FrmConfirmFriend(User user, string text)
        {
            InitializeComponent();
            lb_info.Text = "用户 " + user.name + "(" + user.nick + ") 请求添加您为好友。";
            txt_request.Text = text;
        }

        private void FrmConfirmFriend_Load(object sender, EventArgs e)
        {
            // Any failure while fetching groups is swallowed, leaving the list empty, which then
            // disables adding the requester back.
            try
            {
                FriendGroup[] groups = Program.getProxy().getFriendGroups(Program.key);
                if (groups != null)
                {
                    foreach (FriendGroup g in groups)
                    {
                        cb_group.Items.Add(new FriendGroupWrapper(g));
                    }
                }
            }
            catch (Exception)
            {
            }
            if (cb_group.Items.Count > 0)
            {
                cb_group.SelectedIndex = 0;
            }
            else
            {
                // nowhere to put the friend
                cb_addFriend.Checked = false;
                cb_addFriend.Enabled = false;
            }
            // cb_group is enabled only while cb_addFriend is checked; the CheckedChanged handler
            // keeps that rule after load.
            cb_group.Enabled = cb_addFriend.Checked;
        }

        private void cb_addFriend_CheckedChanged(object sender, EventArgs e)
        {
            cb_group.Enabled = cb_addFriend.Checked;
        }
    }
}
