/*
 * Login dialog that either signs in to the server or chooses offline use. The constructor prefills
 * the last user name, and Shown then moves focus to the password box. The login button checks both
 * fields and calls the server with the client and server versions and a new key. On success it
 * stores the key and user in Program, saves the last user and closes with OK. The offline button
 * also closes with OK but sets m_isOffLineUse, so the caller tells the two outcomes apart by that
 * flag.
 */
using System;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using velveTo.Public;
using velveTo.Helper;
using obbeRa;

namespace velveTo.Forms
{
    /// <summary>
    /// 登录窗口：在线登录、注册新用户、离线使用
    /// </summary>
    public partial class FrmLogin : Form
    {
        /// <summary>
        /// 选择了离线使用
        /// </summary>
        public bool m_isOffLineUse = false;

        public FrmLogin()
        {
            InitializeComponent();
            if (Configuration.lastUser != null)
            {
                txtUserName.Text = Configuration.lastUser;
            }
        }

        private void FrmLogin_Shown(object sender, EventArgs e)
        {
            if (txtUserName.Text != "")
            {
                txtPassword.Focus();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = txtUserName.Text.Trim();
            if (name == "")
            {
                MessageBox.Show("请输入用户名。", "提示");
                txtUserName.Focus();
                return;
            }
            string passwd = txtPassword.Text;
            if (passwd == "")
            {
                MessageBox.Show("请输入登录密码。", "提示");
                txtPassword.Focus();
                return;
            }

            // The key is the current time in file-time units, written as a decimal string; it is
            // stored in Program.key only after the server accepts the login.
            string key = DateTime.Now.ToFileTime().ToString();
            User user = null;
            string msg = null;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                user = Program.getProxy().login(name, passwd, Configuration.getClientVersion(), Configuration.getServerVersion(), key);
            }
            catch (SoapException se)
            {
                // A SOAP fault carries the server's error text, which SoapExceptionUtil pulls out;
                // if that parsing throws, the plain exception message is used instead.
                try
                {
                    msg = new SoapExceptionUtil(se).ErrorMessage;
                }
                catch (Exception)
                {
                    msg = se.Message;
                }
            }
            catch (Exception ex)
            {
                msg = "链接服务器出现错误，请检查网络设置。\n" + ex.Message;
            }
            // The cursor is reset on every path, because both catch blocks only record a message.
            this.Cursor = Cursors.Default;

            // A null user with no message means the call returned normally without a user, and
            // this is reported as a wrong name or password.
            if (user == null)
            {
                MessageBox.Show("登录失败：" + (msg == null ? "用户名或密码错误。" : msg), "提示");
                txtPassword.Focus();
                txtPassword.SelectAll();
                return;
            }

            // Key and user are set before saveLastUser runs and before the dialog closes, so the
            // main window finds them filled.
            Program.key = key;
            Program.currentUser = user;
            Configuration.saveLastUser();
            m_isOffLineUse = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            // FrmRegister fills in this window and clicks btnOK after a successful registration
            FrmRegister frm = new FrmRegister();
            frm.ShowDialog(this);
        }

        private void btnOffLine_Click(object sender, EventArgs e)
        {
            m_isOffLineUse = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
