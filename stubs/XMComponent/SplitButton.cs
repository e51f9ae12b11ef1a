// Stands in for the maker's control library (XMComponent.Controls), which is not to be had: a
// small working replacement with the members the program uses.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XMComponent.Controls
{
    /// <summary>
    /// A button with a drop-down arrow at its right side: pressing the arrow shows
    /// SplitMenuStrip under the button, pressing the rest clicks the button (Click and
    /// ButtonClick).
    /// </summary>
    public class SplitButton : Button
    {
        private const int SplitWidth = 16;
        private ContextMenuStrip splitMenuStrip;
        private bool showSplit = true;
        private bool splitPressed;

        public event EventHandler ButtonClick;

        [DefaultValue(null)]
        public ContextMenuStrip SplitMenuStrip
        {
            get { return splitMenuStrip; }
            set { splitMenuStrip = value; Invalidate(); }
        }

        [DefaultValue(true)]
        public bool ShowSplit
        {
            get { return showSplit; }
            set { showSplit = value; Invalidate(); }
        }

        private bool hasSplit
        {
            get { return showSplit && splitMenuStrip != null; }
        }

        /// <summary>
        /// Clicks the button part, as a mouse click on it does.
        /// </summary>
        public void PerformButtonClick()
        {
            if (Enabled)
            {
                OnClick(EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ButtonClick != null)
            {
                ButtonClick(this, e);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (hasSplit && e.Button == MouseButtons.Left && e.X >= Width - SplitWidth)
            {
                splitPressed = true;
                splitMenuStrip.Show(this, new Point(0, Height));
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (splitPressed)
            {
                splitPressed = false;
                return;
            }
            base.OnMouseUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (hasSplit && e.KeyCode == Keys.Down)
            {
                splitMenuStrip.Show(this, new Point(0, Height));
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (!hasSplit)
            {
                return;
            }
            Graphics g = pevent.Graphics;
            int x = Width - SplitWidth;
            using (Pen pen = new Pen(SystemColors.ControlDark))
            {
                g.DrawLine(pen, x, 4, x, Height - 5);
            }
            int cx = x + SplitWidth / 2, cy = Height / 2;
            Point[] arrow = { new Point(cx - 3, cy - 1), new Point(cx + 4, cy - 1), new Point(cx, cy + 3) };
            using (Brush b = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                g.FillPolygon(b, arrow);
            }
        }
    }
}
