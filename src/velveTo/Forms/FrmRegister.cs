/*
 * Registration dialog that talks to the web service proxy in two ways. The name check is a
 * blocking call on the UI thread. The register button checks the fields, then starts an
 * asynchronous call; its completion callback runs off the UI thread and uses the
 * SynchronizationContext captured at construction to hide the progress strip and report. On
 * success it closes the dialog and fills in and submits the owning login form, so the owner must
 * be a FrmLogin.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace velveTo.Forms
{
    public partial class FrmRegister : Form
    {
        /// <summary>
        /// Captured after InitializeComponent, because WinForms installs its UI context once the
        /// first control exists; OnRegisterComplete uses it to return to this thread.
        /// </summary>
        SynchronizationContext m_synchronizationContext;

        public FrmRegister()
        {
            InitializeComponent();
             
            // intialize a synchronizater
            m_synchronizationContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// A null user from the service means the name is free.
        /// </summary>
        private void ll_chkname_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string name = txt_name.Text.Trim();
                if (name == "")
                {
                    MessageBox.Show("请输入想要注册的账号。", "提示");
                    return;
                }
                // A failed lookup is reported below, not taken for a free name.
                obbeRa.User user = Program.getProxy().getUserByName(name);
                if (user != null)
                {
                    MessageBox.Show("抱歉，账号:" + name + "不可用，请重试。", "提示");
                    return;
                }
                else
                {
                    MessageBox.Show("恭喜你，账号:" + name + "可以注册。", "提示");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("链接服务器出现错误，请检查网络设置。\n" + ex.Message, "提示");
            }



        }


        private void btnOK_Click(object sender, EventArgs e)
        {
            //1. check the name
            string name = txt_name.Text.Trim();
            // Each check shows a message and returns before any remote call is made; the name is
            // trimmed, but the password is taken as typed.
            if (name == "")
            {
                MessageBox.Show("请输入你想要注册的账号。", "提示");
                txt_name.Focus();
                return;
            }
            // With the minimum of 3, "ab" is rejected and "abc" passes; Length counts UTF-16
            // characters.
            if (name.Length < Public.ConstValue.UserNameMinLength)
            {
                MessageBox.Show("账号长度过短，至少需要" + Public.ConstValue.UserNameMinLength + "个字符");
                txt_name.Focus();
                return;
            }

            //2. check the password
            string passwd = txt_passwd.Text;
            if (passwd == "")
            {
                MessageBox.Show("请设定登录密码。", "提示");
                txt_passwd.Focus();
                return;
            }
            string passwd2 = txt_passwd2.Text;
            if (passwd2 != passwd)
            {
                MessageBox.Show("两次密码不一致，请重试。", "提示");
                txt_passwd2.Focus();
                return;
            }

            //3. check the licence
            if (!cb_agreeLicence.Checked)
            {
                MessageBox.Show("请先阅读并同意注册条款。", "提示");
                return;
            }


            //4. call web service to register
            obbeRa.User user = new obbeRa.User();
            user.name = name;
            user.nick = name;
            user.passwd = passwd;
            user.realName = "";
            user.email = "";
            user.phone = "";

            // The call returns at once; the user object is passed as async state so that the
            // callback can read the name and password back.
            Program.getProxy().Beginregister(user, OnRegisterComplete, user);

            pb_loginprocess.Visible = true;
        }


        // new thread from web service called this method:
        private void OnRegisterComplete(IAsyncResult result)
        {
            // The text "success" serves as the outcome flag that the UI delegate compares against;
            // any other text is an error message.
            string msg;
            obbeRa.User user = (obbeRa.User)result.AsyncState; ;
            try
            {
                Program.getProxy().Endregister(result);
                msg = "success";
            }
            catch (System.Web.Services.Protocols.SoapException se)
            {
                // SOAP faults go through the helper for a readable message; other exceptions give
                // their raw Message.
                velveTo.Helper.SoapExceptionUtil seUtil = new Helper.SoapExceptionUtil(se);
                msg = seUtil.ErrorMessage;
            }
            catch (Exception re)
            {
                msg = re.Message;
            }


            result.AsyncWaitHandle.Close();

            // new thread let outer thread execute
            SendOrPostCallback myCallBack = delegate(object e)
            {
                this.pb_loginprocess.Visible = false;

                if (msg == "success")
                {
                    MessageBox.Show("恭喜，账号:" + user.name + "注册成功，点击确定登录系统。", "提示");
                    // The Owner reference stays usable after Close. The login form's fields are
                    // filled in and its OK button is clicked, so the new account is logged in at
                    // once.
                    this.Close();
                    FrmLogin frm = (FrmLogin)this.Owner;
                    frm.txtUserName.Text = user.name;
                    frm.txtPassword.Text = user.passwd;
                    frm.btnOK.PerformClick();
                }
                else
                {
                    MessageBox.Show("抱歉，账号:" + user.name + "注册失败，错误信息：" + msg, "提示");
                }
            };
            // Send blocks this worker thread until the UI delegate has finished.
            m_synchronizationContext.Send(myCallBack, null);
        }

        private void ll_regLicence_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The terms file is looked up next to the executable and opened with the default
            // handler for its type; if it is absent, nothing happens.
            string path = Application.StartupPath + "\\" + velveTo.Public.ConstValue.LICENCE_FILE;
            System.IO.FileInfo file = new System.IO.FileInfo(path);
            if (file.Exists)
            {
                System.Diagnostics.Process.Start(path);
            }
        }
    }
}
