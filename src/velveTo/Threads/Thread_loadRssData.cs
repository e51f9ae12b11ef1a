  /*
   * Refreshes one RSS subscription held in a tree node. It loads the locally saved copy and shows
   * it, then downloads the feed from its URL. It merges unseen items into the saved document,
   * trims old unlocked items down to the configured limit, and redraws and saves only when
   * something changed. The node's Tag must hold the Rss entity, and the MemRss instance owns the
   * XML document that is both shown and saved. Once the background-busy indicator is set, each
   * exit clears it, including the early return and the path after a caught exception.
   */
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
    class Thread_loadRssData {
        private TreeNode _rssNode;
        public Thread_loadRssData(TreeNode rssNode) {
            _rssNode = rssNode;
        }

        public void run() {
            // A null node returns before the busy indicator is set, so there is nothing to clear.
            if (_rssNode == null) {
                return;
            }

            Program.frmMain.setBackgroundBusy(true);

            try {
                DateTime lastUpdateTime = DateTime.MinValue;

                Rss rss = (Rss)_rssNode.Tag;

                MemRss mRss = new MemRss(rss.id);
                mRss.loadFromLocal();

                XmlElement savedChannel = mRss._xmldoc.DocumentElement;

                // Shows the saved items before the network fetch, so the list is filled even if
                // the download below fails.
                Program.frmMain.refreshRssList(_rssNode, mRss);

                bool hasUpdated = false;

                XmlDocument feedDoc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Ignore;
                // XmlReader.Create fetches the URL itself, and with DtdProcessing.Ignore a DOCTYPE
                // in the feed is skipped instead of raising an exception.
                using (XmlReader reader = XmlReader.Create(rss.url, settings)) {
                    feedDoc.Load(reader);
                }

                XmlNamespaceManager nsm = new XmlNamespaceManager(feedDoc.NameTable);
                // The fs prefix is registered only for this one host, which matches the fs:srclink
                // lookup further down that is made only for the same host.
                if (rss.url.ToLower().Contains("feed.feedsky.com")) {
                    nsm.AddNamespace("fs", "http://www.feedsky.com/namespace/feed");
                }

                XmlElement feedRoot = feedDoc.DocumentElement;

                // If the root is not rss, SelectSingleNode returns null and this line throws; the
                // catch below only logs it, and nothing is saved.
                XmlNode channelNode = feedDoc.SelectSingleNode("rss").SelectSingleNode("channel");
                string channelTitle = XmlUtil.getNodeValue(channelNode, "title");
                savedChannel.SetAttribute("title", channelTitle);

                XmlNodeList feedItems = feedRoot.SelectNodes("/rss/channel/item");

                // Walks the feed backwards and inserts each new item at the front, so feed order
                // is kept ahead of the saved items: feed A, B, C inserts C, then B before it, then
                // A, giving A, B, C, then the old items.
                for (int i = feedItems.Count - 1; i >= 0; i--) {
                    XmlNode feedItem = feedItems[i];

                    DateTime pubDate = XmlUtil.getNodeValueAsDateTime(feedItem, "pubDate");
                    // lastUpdateTime stays at DateTime.MinValue, so this passes for any pubDate
                    // parsed as later than that.
                    if (pubDate.CompareTo(lastUpdateTime) > 0) {
                        XmlNodeList savedItems = savedChannel.ChildNodes;

                        bool exist = false;
                        // An item counts as already saved when some saved item has an identical
                        // title; links and dates are not compared.
                        foreach (XmlNode savedItem in savedItems) {
                            string feedTitle = XmlUtil.getNodeValue(feedItem, "title");
                            string savedTitle = XmlUtil.getNodeValue(savedItem, "title");
                            if (feedTitle == savedTitle) {
                                exist = true;
                                break;
                            }
                        }

                        if (!exist) {
                            XmlNode newItem = mRss._xmldoc.CreateElement("item");
                            // InsertAfter with a null reference node puts the new item first among
                            // the channel's children.
                            savedChannel.InsertAfter(newItem, null);

                            newItem.AppendChild(XmlUtil.createXmlElement(mRss._xmldoc, "title", XmlUtil.getNodeValue(feedItem, "title")));

                            string link = null;
                            if (rss.url.ToLower().Contains("feed.feedsky.com")) {
                                link = XmlUtil.getNodeValue(feedItem, "fs:srclink", nsm);
                            }
                            if (link == null) {
                                link = XmlUtil.getNodeValue(feedItem, "link");
                            }
                            // An item without a link keeps none.
                            if (link != null && !link.ToLower().StartsWith("http")) {
                                link = "http://" + link;
                            }

                            newItem.AppendChild(XmlUtil.createXmlElement(mRss._xmldoc, "link", link));

                            newItem.AppendChild(XmlUtil.createXmlElement(mRss._xmldoc, "author", XmlUtil.getNodeValue(feedItem, "author")));

                            newItem.AppendChild(XmlUtil.createXmlElement(mRss._xmldoc, "category", XmlUtil.getNodeValue(feedItem, "category")));

                            newItem.AppendChild(XmlUtil.createXmlElement(mRss._xmldoc, "pubDate", XmlUtil.getNodeValue(feedItem, "pubDate")));

                            newItem.AppendChild(XmlUtil.createXmlElement(mRss._xmldoc, "description", XmlUtil.getNodeValue(feedItem, "description")));

                            // New items start unlocked and unopened, and the trimming below
                            // removes only items whose locked value is not true.
                            newItem.AppendChild(XmlUtil.createXmlElement(mRss._xmldoc, "locked", "False"));

                            newItem.AppendChild(XmlUtil.createXmlElement(mRss._xmldoc, "opened", "False"));

                            if (!hasUpdated) {
                                hasUpdated = true;
                            }
                        }
                    }
                }

                {
                    // For example, 105 saved items and a limit of 100 give 5 to remove; zero or
                    // less removes nothing.
                    int overflowNumber = savedChannel.ChildNodes.Count - Configuration.Max_RssItemsToSave;

                    // Removes from the end, where the oldest items sit, and counting down keeps
                    // the lower indexes valid after each RemoveChild.
                    for (int i = savedChannel.ChildNodes.Count - 1; i >= 0 && overflowNumber > 0; i--) {
                        if (!XmlUtil.getNodeValueAsBoolean(savedChannel.ChildNodes[i], "locked")) {
                            savedChannel.RemoveChild(savedChannel.ChildNodes[i]);
                            overflowNumber--;

                            if (!hasUpdated) {
                                hasUpdated = true;
                            }
                        }
                    }


                    // Some surplus is left only when too few items are unlocked; the merge is then
                    // dropped without being shown or saved.
                    if (overflowNumber > 0) {
                        MessageBox.Show("当前Rss源的条目已经达到最大量，且所有条目都被锁定，无法读入新条目。请取消一些条目的锁定后重试");
                        Program.frmMain.setBackgroundBusy(false);
                        return;
                    }

                    if (hasUpdated) {
                        //有新条目时才更新
                        Program.frmMain.refreshRssList(_rssNode, mRss);

                        mRss.saveToLocal();
                    }
                }
            }
            catch (Exception e) {
                // Any failure, whether network or parse, ends up here and is only written to the
                // console.
                Console.WriteLine(e.Message);
            }

            Program.frmMain.setBackgroundBusy(false);
        }
    }
}
