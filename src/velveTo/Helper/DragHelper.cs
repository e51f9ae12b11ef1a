/*
 * Calls InitCommonControls once, before DragHelper is first used.
 */
using System.Windows.Forms;

namespace velveTo.Helper
{
    class DragHelper
    {
        static DragHelper()
        {
            APIWrapper.InitCommonControls();
        }
    }
}
