using System.Windows.Forms;

namespace velveTo.Forms
{
    /// <summary>
    /// 账号在别处登录被迫下线时显示：确定 = 重新登录，取消 = 退出程序
    /// </summary>
    public partial class FrmRelogin : Form
    {
        public FrmRelogin()
        {
            InitializeComponent();
        }
    }
}
