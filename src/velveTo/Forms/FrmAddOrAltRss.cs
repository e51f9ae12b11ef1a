/*
 * Dialog for entering or showing an RSS channel's name and address; the caller reads the public
 * txt_name and txt_url once it returns OK. In read-only mode both boxes are locked and OK closes
 * at once; otherwise both fields must be non-blank.
 */
using System;
using System.Windows.Forms;

namespace velveTo.Forms
{
    /// <summary>
    /// 新建或查看/修改一个RSS频道（名称和地址）；只读时不能修改
    /// </summary>
    public partial class FrmAddOrAltRss : Form
    {
        private bool m_readOnly;

        public FrmAddOrAltRss(string title, bool readOnly)
        {
            InitializeComponent();
            this.Text = title;
            m_readOnly = readOnly;
            txt_name.ReadOnly = readOnly;
            txt_url.ReadOnly = readOnly;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!m_readOnly)
            {
                // Only the check is trimmed: a name of just spaces counts as empty, but the caller
                // still gets the text exactly as typed.
                if (txt_name.Text.Trim() == "")
                {
                    MessageBox.Show("请输入频道名称", "提示");
                    txt_name.Focus();
                    return;
                }
                if (txt_url.Text.Trim() == "")
                {
                    MessageBox.Show("请输入频道地址", "提示");
                    txt_url.Focus();
                    return;
                }
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
