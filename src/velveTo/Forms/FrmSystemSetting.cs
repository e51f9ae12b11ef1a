using System;
using System.IO;
using System.Windows.Forms;
using velveTo.Public;
using velveTo.Enum;

namespace velveTo.Forms
{
    /// <summary>
    /// 系统设置：浏览器、启动加载、消息发送方式、服务器地址、热键，保存到配置文件
    /// </summary>
    public partial class FrmSystemSetting : Form
    {
        public FrmSystemSetting()
        {
            InitializeComponent();
        }

        private void FrmSystemSetting_Load(object sender, EventArgs e)
        {
            cb_useIE.Enabled = Configuration.ieInstalled;
            cb_useIE.Checked = Configuration.useIE && Configuration.ieInstalled;
            txt_IEPath.Text = Configuration.IEExePath;
            cb_useFirefox.Checked = Configuration.useFirefox;
            txt_FFPath.Text = Configuration.FFExePath;
            cb_useChrome.Checked = Configuration.useChrome;
            txt_chromePath.Text = Configuration.chromeExePath;
            cb_useRemote.Checked = Configuration.useRemote;
            cmb_browser.SelectedIndex = (int)Configuration.myDefaultBrowser;

            cb_autoLoadIE.Checked = Configuration.autoLoadIE;
            cb_autoLoadFF.Checked = Configuration.autoLoadFF;
            cb_autoLoadRemote.Checked = Configuration.autoLoadRemote;

            cmb_msgSendType.SelectedIndex = (int)Configuration.msgSendType;
            txt_serverUrl.Text = Configuration.serverUrl;
            cb_useHotKey.Checked = Configuration.useHotKey;
        }

        private void btn_browseFF_Click(object sender, EventArgs e)
        {
            browseExe(txt_FFPath);
        }

        private void btn_browseChrome_Click(object sender, EventArgs e)
        {
            browseExe(txt_chromePath);
        }

        private void browseExe(TextBox txt)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "程序文件 (*.exe)|*.exe|所有文件 (*.*)|*.*";
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                txt.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// an empty path gives null; a path to no file is refused
        /// </summary>
        private bool checkExePath(TextBox txt, string browser, out string path)
        {
            path = txt.Text.Trim();
            if (path == "")
            {
                path = null;
                return true;
            }
            if (!File.Exists(path))
            {
                MessageBox.Show("找不到" + browser + "的程序文件：" + path, "提示");
                txt.Focus();
                return false;
            }
            return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string ffPath, chromePath;
            if (!checkExePath(txt_FFPath, "Firefox", out ffPath) || !checkExePath(txt_chromePath, "Chrome", out chromePath))
            {
                return;
            }

            Configuration.FFExePath = ffPath;
            Configuration.firefoxInstalled = ffPath != null;
            Configuration.chromeExePath = chromePath;
            Configuration.chromeInstalled = chromePath != null;

            Configuration.useIE = cb_useIE.Checked && Configuration.ieInstalled;
            Configuration.useFirefox = cb_useFirefox.Checked && Configuration.firefoxInstalled;
            Configuration.useChrome = cb_useChrome.Checked && Configuration.chromeInstalled;
            Configuration.useRemote = cb_useRemote.Checked;

            Browser_type browser = (Browser_type)cmb_browser.SelectedIndex;
            if ((browser == Browser_type.IE && !Configuration.ieInstalled)
                || (browser == Browser_type.Firefox && !Configuration.firefoxInstalled)
                || (browser == Browser_type.Chrome && !Configuration.chromeInstalled))
            {
                browser = Browser_type.SysDefault;
            }
            Configuration.myDefaultBrowser = browser;

            Configuration.autoLoadIE = cb_autoLoadIE.Checked;
            Configuration.autoLoadFF = cb_autoLoadFF.Checked;
            Configuration.autoLoadRemote = cb_autoLoadRemote.Checked;

            Configuration.msgSendType = (Msg_Send_Type)cmb_msgSendType.SelectedIndex;
            if (txt_serverUrl.Text.Trim() == "")
            {
                Configuration.serverUrl = ConstValue.DEFAULT_Server_URL;
            }
            else
            {
                Configuration.serverUrl = txt_serverUrl.Text.Trim();
            }
            Configuration.useHotKey = cb_useHotKey.Checked;

            try
            {
                Configuration.saveToCfgFile();
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存设置出错：" + ex.Message, "提示");
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
