  using System;
using velveTo.Public;
using System.Xml;
using velveTo.Entity;
using velveTo.Extentions;
using System.Windows.Forms;
using velveTo.Helper;
using obbeRa;
using velveTo.MemEntity;
using System.IO;

namespace velveTo.Threads {
    /// <summary>
    /// Fetches one feed and merges new items into its saved local copy, keeping the list within
    /// Configuration.Max_RssItemsToSave.
    /// </summary>
    class Thread_loadRssData {
        private TreeNode _rssNode;
        public Thread_loadRssData(TreeNode rssNode) {
            _rssNode = rssNode;
        }

        public void run() {
            // A null node means there is no feed to load, so the busy indicator is never set.
            if (_rssNode == null) {
                return;
            }

            Program.frmMain.setBackgroundBusy(true);

            try {
                DateTime lastUpdateTime = DateTime.MinValue;

                Rss rss = (Rss)_rssNode.Tag;

                MemRss mRss = new MemRss(rss.id);
                mRss.loadFromLocal();

                XmlElement e = mRss._xmldoc.DocumentElement;

                // The saved copy is shown first so the list is filled before the network fetch
                // finishes.
                Program.frmMain.refreshRssList(_rssNode, mRss);

                bool hasUpdated = false;

                XmlDocument doc1 = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                // Ignoring the DTD lets feeds that declare one load without DTD processing.
                settings.DtdProcessing = DtdProcessing.Ignore;
                using (XmlReader reader = XmlReader.Create(rss.url, settings)) {
                    doc1.Load(reader);
                }

                XmlNamespaceManager nsm = new XmlNamespaceManager(doc1.NameTable);
                // For this host the fs prefix is registered so its source link can be read in
                // place of the plain link.
                if (rss.url.ToLower().Contains("feed.feedsky.com")) {
                    nsm.AddNamespace("fs", "http://www.feedsky.com/namespace/feed");
                }

                XmlElement d = doc1.DocumentElement;

                XmlNode channelNode = doc1.SelectSingleNode("rss").SelectSingleNode("channel");
                string channelTitle = XmlUtil.getNodeValue(channelNode, "title");
                e.SetAttribute("title", channelTitle);

                XmlNodeList l = d.SelectNodes("/rss/channel/item");

                // Walks items from last to first; because each new item is inserted as the first
                // child, the saved list ends up in the same order as the feed.
                for (int i = l.Count - 1; i >= 0; i--) {
                    XmlNode d1 = l[i];

                    DateTime pubDate = XmlUtil.getNodeValueAsDateTime(d1, "pubDate");
                    // lastUpdateTime stays at DateTime.MinValue, so every item passes this check;
                    // duplicates are caught by the title comparison below.
                    if (pubDate.CompareTo(lastUpdateTime) > 0) {
                        XmlNodeList l1 = e.ChildNodes;

                        bool exist = false;
                        foreach (XmlNode d2 in l1) {
                            string value1 = XmlUtil.getNodeValue(d1, "title");
                            string value2 = XmlUtil.getNodeValue(d2, "title");
                            // Items are matched on title alone, so a new item with the same title
                            // as a saved one is skipped.
                            if (value1 == value2) {
                                exist = true;
                                break;
                            }
                        }

                        if (!exist) {
                            XmlNode e1 = mRss._xmldoc.CreateElement("item");
                            e.InsertAfter(e1, null);

                            XmlElement e2 = XmlUtil.createXmlElement(mRss._xmldoc, "title", XmlUtil.getNodeValue(d1, "title"));
                            e1.AppendChild(e2);

                            string link = null;
                            if (rss.url.ToLower().Contains("feed.feedsky.com")) {
                                link = XmlUtil.getNodeValue(d1, "fs:srclink", nsm);
                            }
                            if (link == null) {
                                link = XmlUtil.getNodeValue(d1, "link");
                            }
                            // An item without a link keeps none.
                            if (link != null && !link.ToLower().StartsWith("http")) {
                                link = "http://" + link;
                            }

                            XmlElement e3 = XmlUtil.createXmlElement(mRss._xmldoc, "link", link);
                            e1.AppendChild(e3);

                            XmlElement e4 = XmlUtil.createXmlElement(mRss._xmldoc, "author", XmlUtil.getNodeValue(d1, "author"));
                            e1.AppendChild(e4);

                            XmlElement e5 = XmlUtil.createXmlElement(mRss._xmldoc, "category", XmlUtil.getNodeValue(d1, "category"));
                            e1.AppendChild(e5);

                            XmlElement e6 = XmlUtil.createXmlElement(mRss._xmldoc, "pubDate", XmlUtil.getNodeValue(d1, "pubDate"));
                            e1.AppendChild(e6);

                            XmlElement e7 = XmlUtil.createXmlElement(mRss._xmldoc, "description", XmlUtil.getNodeValue(d1, "description"));
                            e1.AppendChild(e7);

                            // New items start unlocked and unopened.
                            XmlElement e8 = XmlUtil.createXmlElement(mRss._xmldoc, "locked", "False");
                            e1.AppendChild(e8);

                            XmlElement e9 = XmlUtil.createXmlElement(mRss._xmldoc, "opened", "False");
                            e1.AppendChild(e9);

                            if (!hasUpdated) {
                                hasUpdated = true;
                            }
                        }
                    }
                }

                {
                    // Example: with 120 saved items and a limit of 100, the 20 items nearest the
                    // end that are not locked are removed.
                    int overflowNumber = e.ChildNodes.Count - Configuration.Max_RssItemsToSave;

                    for (int i = e.ChildNodes.Count - 1; i >= 0 && overflowNumber > 0; i--) {
                        if (!XmlUtil.getNodeValueAsBoolean(e.ChildNodes[i], "locked")) {
                            e.RemoveChild(e.ChildNodes[i]);
                            overflowNumber--;

                            if (!hasUpdated) {
                                hasUpdated = true;
                            }
                        }
                    }


                    // Every remaining item is locked, so the list cannot be trimmed; this path
                    // returns without saving and clears the busy flag itself.
                    if (overflowNumber > 0) {
                        MessageBox.Show("当前Rss源的条目已经达到最大量，且所有条目都被锁定，无法读入新条目。请取消一些条目的锁定后重试");
                        Program.frmMain.setBackgroundBusy(false);
                        return;
                    }

                    if (hasUpdated) {
                        //有新条目时才更新
                        Program.frmMain.refreshRssList(_rssNode, mRss);

                        // The local copy is written only when items were added or removed.
                        mRss.saveToLocal();
                    }
                }
            }
            catch (Exception e) {
                Console.WriteLine(e.Message);
            }

            // Reached after errors too, because the catch above only logs.
            Program.frmMain.setBackgroundBusy(false);
        }
    }
}
