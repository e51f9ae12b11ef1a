/*
 * Shows a title, a prompt and a prefilled one-line value; OK copies the text to m_data and closes
 * with OK, while Cancel leaves m_data at the value passed in.
 */
using System;
using System.Windows.Forms;

namespace velveTo.Forms
{
    /// <summary>
    /// 输入一行文字的通用对话框，确定后文字放在 m_data 中
    /// </summary>
    public partial class FrmInputData : Form
    {
        public string m_data;

        public FrmInputData(string title, string prompt, string value)
        {
            InitializeComponent();
            this.Text = title;
            this.lb_prompt.Text = prompt;
            this.txt_data.Text = value;
            m_data = value;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_data = txt_data.Text;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
