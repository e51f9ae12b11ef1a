/*
 * Shows the about dialog, filling the version label from Configuration and opening the homepage
 * link's own text through the shell when it is clicked.
 */
using System;
using System.Windows.Forms;
using velveTo.Public;

namespace velveTo.Forms
{
    /// <summary>
    /// 关于窗口：显示客户端版本
    /// </summary>
    public partial class FrmAbout : Form
    {
        public FrmAbout()
        {
            InitializeComponent();
            this.lb_version.Text = "版本：" + Configuration.getClientVersionString();
        }

        private void ll_homepage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Any error from starting the link is ignored, so the click then does nothing.
                System.Diagnostics.Process.Start(ll_homepage.Text);
            }
            catch (Exception)
            {
            }
        }
    }
}
