using System.Drawing;
using System.IO;

namespace velveTo.Properties
{
    /// <summary>
    /// The main window's art (tray icons, window icon, the pictures of its image lists). The art is
    /// missing: each is a blank placeholder, a flat square of its own colour (icon_blank is
    /// transparent, the dark phase of the blinking tray icon).
    /// </summary>
    internal class Resources
    {
        private static Icon _online, _offline, _message, _blank, _app;
        // One colour for each picture of the image lists, by index (see FrmMain.Designer).
        private static readonly int[] _pictureColors = { 0xE6BE50, 0x46A046, 0x3C6EBE, 0xB4B4B4, 0x8C8C8C, 0x646464,
            0x9B6EC8, 0x32A0A0, 0xD2C88C, 0xE68C1E, 0xC8503C, 0xDC283C, 0xC8C8DC };

        internal static Icon icon_online { get { return _online ?? (_online = makeIcon(Color.FromArgb(255, 70, 160, 70))); } }
        internal static Icon icon_offline { get { return _offline ?? (_offline = makeIcon(Color.FromArgb(255, 150, 150, 150))); } }
        internal static Icon icon_message { get { return _message ?? (_message = makeIcon(Color.FromArgb(255, 230, 140, 30))); } }
        internal static Icon icon_blank { get { return _blank ?? (_blank = makeIcon(Color.Transparent)); } }
        internal static Icon icon_app { get { return _app ?? (_app = makeIcon(Color.FromArgb(255, 60, 110, 190))); } }

        /// <summary>
        /// Picture <paramref name="index"/> of the main window's image lists, <paramref name="size"/> pixels square.
        /// </summary>
        internal static Image picture(int index, int size)
        {
            Bitmap b = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.FromArgb(255, Color.FromArgb(_pictureColors[index])));
            }
            return b;
        }

        /// <summary>
        /// Builds a one-image .ico (16x16, 32 bits per pixel) in memory and loads it.
        /// </summary>
        private static Icon makeIcon(Color c)
        {
            const int size = 16;
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            int dataSize = 40 + size * size * 4 + size * 4;
            w.Write((short)0); w.Write((short)1); w.Write((short)1);            // ICONDIR
            w.Write((byte)size); w.Write((byte)size); w.Write((byte)0); w.Write((byte)0);
            w.Write((short)1); w.Write((short)32); w.Write(dataSize); w.Write(22);   // ICONDIRENTRY
            w.Write(40); w.Write(size); w.Write(size * 2); w.Write((short)1); w.Write((short)32);
            w.Write(0); w.Write(size * size * 4 + size * 4); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
            for (int i = 0; i < size * size; i++)
            {
                w.Write(c.B); w.Write(c.G); w.Write(c.R); w.Write(c.A);
            }
            byte mask = c.A == 0 ? (byte)0xFF : (byte)0;
            for (int i = 0; i < size * 4; i++)
            {
                w.Write(mask);
            }
            w.Flush();
            ms.Position = 0;
            return new Icon(ms);
        }
    }
}
