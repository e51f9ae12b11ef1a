using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using obbeRa;

namespace velveTo.MemEntity
{
    /// <summary>
    /// The local copy of one RSS channel's items: rss/&lt;channel id&gt;.xml beside the program,
    /// a &lt;channel title="..."&gt; root whose children are the &lt;item&gt; elements (title, link,
    /// author, category, pubDate, description, locked, opened), newest first.
    /// </summary>
    public class MemRss
    {
        private static readonly object fileLock = new object();
        public int _rssId;
        public XmlDocument _xmldoc;

        public MemRss(int rssId)
        {
            _rssId = rssId;
            _xmldoc = newDocument();
        }

        private static string getLocalFile(int rssId)
        {
            return Path.Combine(Path.Combine(Application.StartupPath, "rss"), rssId.ToString() + ".xml");
        }

        private static XmlDocument newDocument()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            doc.AppendChild(doc.CreateElement("channel"));
            return doc;
        }

        /// <summary>
        /// Reads the saved copy; a missing or unreadable file gives an empty channel.
        /// </summary>
        public void loadFromLocal()
        {
            string file = getLocalFile(_rssId);
            lock (fileLock)
            {
                _xmldoc = newDocument();
                if (!File.Exists(file))
                {
                    return;
                }
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(file);
                    if (doc.DocumentElement != null)
                    {
                        _xmldoc = doc;
                    }
                }
                catch (XmlException ex)
                {
                    Console.WriteLine("读取本地频道文件出错：" + ex.Message);
                }
            }
        }

        public void saveToLocal()
        {
            string file = getLocalFile(_rssId);
            lock (fileLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                _xmldoc.Save(file);
            }
        }

        /// <summary>
        /// Removes the saved copy of a channel (when the channel is deleted).
        /// </summary>
        public static void delLocalFile(Rss rss)
        {
            string file = getLocalFile(rss.id);
            lock (fileLock)
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
        }
    }
}
