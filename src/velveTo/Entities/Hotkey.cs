using System.Windows.Forms;

namespace velveTo.Entities
{
    /// <summary>
    /// Only the action is set by the constructor; _key stays 0 until it is assigned.
    /// </summary>
    class Hotkey
    {
        public int _key;
        public string _action;
        /// <summary>
        /// 自定义的Hotkey类, Key是快捷按键, action 就是要执行的任务
        /// </summary>
        /// <param name="action"></param>
        public Hotkey(string action)
        {
            _action = action;
        }
    }
}
