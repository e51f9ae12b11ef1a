using System.Windows.Forms;

namespace velveTo.Helper
{
    /// <summary>
    /// 全局热键事件
    /// </summary>
    public delegate void HotkeyEventHandler(int hotKeyID);
}
