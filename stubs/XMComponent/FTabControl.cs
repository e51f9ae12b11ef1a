// Stands in for the maker's control library (XMComponent.Controls), which is not to be had: a
// small working replacement with the members the program uses.
using System.Windows.Forms;

namespace XMComponent.Controls
{
    /// <summary>
    /// A tab control whose tab headings have a fixed size, so that setting ItemSize to a tiny
    /// size hides them and the pages are switched from code (SelectedIndex).
    /// </summary>
    public class FTabControl : TabControl
    {
        public FTabControl()
        {
            this.SizeMode = TabSizeMode.Fixed;
        }
    }
}
