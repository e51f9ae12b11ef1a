// Stands in for the Windows page renderer (the IE engine loading a page in a hidden browser
// and drawing it through IHTMLElementRender), which Mono does not have: it draws a plain page
// picture with the site's host name instead.
using System;
using System.Drawing;

namespace velveTo.Threads
{
    static class WebPageRenderer
    {
        /// <summary>
        /// A width x height picture of the page at url; maxSeconds is the load time limit of the
        /// real renderer.
        /// </summary>
        public static Bitmap render(string url, int width, int height, int maxSeconds)
        {
            Uri uri;
            string host = (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.Host != "") ? uri.Host : (url ?? "");
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(8, width / 16), FontStyle.Bold, GraphicsUnit.Pixel))
            using (StringFormat sf = new StringFormat())
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.SteelBlue, 0, 0, width, height / 5);
                g.DrawRectangle(Pens.SteelBlue, 0, 0, width - 1, height - 1);
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                g.DrawString(host, font, Brushes.Black, new RectangleF(0, height / 5, width, height * 4 / 5), sf);
            }
            return bmp;
        }
    }
}
