/*
 * Takes the old password and the new one typed twice, then asks the server to change the current
 * user's password under the session key Program.key. Checks run in order (old non-empty, new
 * non-empty, confirmation equal), and the first failure shows a prompt, focuses that box and
 * stops. On success the new password is also written to Program.currentUser and the dialog closes
 * with OK; any server error keeps the dialog open.
 */
using System;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using velveTo.Helper;

namespace velveTo.Forms
{
    /// <summary>
    /// 修改当前用户的登录密码
    /// </summary>
    public partial class FrmChangePassword : Form
    {
        public FrmChangePassword()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string oldPasswd = txt_oldPasswd.Text;
            // Passwords are not trimmed, so leading or trailing spaces count as characters.
            if (oldPasswd == "")
            {
                MessageBox.Show("请输入原密码。", "提示");
                txt_oldPasswd.Focus();
                return;
            }
            string newPasswd = txt_newPasswd.Text;
            if (newPasswd == "")
            {
                MessageBox.Show("请输入新密码。", "提示");
                txt_newPasswd.Focus();
                return;
            }
            if (txt_newPasswd2.Text != newPasswd)
            {
                MessageBox.Show("两次输入的新密码不一致，请重试。", "提示");
                txt_newPasswd2.Focus();
                return;
            }

            try
            {
                Program.getProxy().altCurrentUserPasswd(oldPasswd, newPasswd, Program.key);
            }
            catch (SoapException se)
            {
                string msg;
                // Reading the message through SoapExceptionUtil can itself throw; falling back to
                // se.Message still gives the user a reason.
                try
                {
                    msg = new SoapExceptionUtil(se).ErrorMessage;
                }
                catch (Exception)
                {
                    msg = se.Message;
                }
                MessageBox.Show("修改密码失败：" + msg, "提示");
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show("链接服务器出现错误，请检查网络设置。\n" + ex.Message, "提示");
                return;
            }

            // relogin after a forced disconnect uses the stored password
            Program.currentUser.passwd = newPasswd;
            MessageBox.Show("密码修改成功。", "提示");
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
