/*
 * Drives the main window's RSS tab against the stub server. Each test logs in a fresh user,
 * creates a channel group and channels through the proxy, opens FrmMain, and waits with PumpUntil
 * for the tree to fill. It then acts on the window through reflection, using private handlers and
 * fields, and checks the list view, the menu states, the locally saved channel XML and the
 * server's records. writeFeed writes feed files to disk so channels can load without a network,
 * and answerDialogs clicks through the modal windows that menu commands open. The last test runs
 * the loader thread's run() directly to check how items are merged and trimmed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using obbeRa;
using velveTo.Forms;
using velveTo.Helper;
using velveTo.MemEntity;
using velveTo.Public;
using velveTo.Threads;
using Xunit;

namespace velveTo.Tests
{
    /// <summary>
    /// Membership in the "server" collection makes xunit start one ServerFixture, which points
    /// Configuration.serverUrl at the stub, before these tests run; tests in one collection do not
    /// run in parallel.
    /// </summary>
    [Collection("server")]
    public class RssTests
    {
        /// <summary>
        /// The fixture is taken only so xunit creates it first; tests reach the server through
        /// Program.getProxy(), not through this instance.
        /// </summary>
        public RssTests(ServerFixture server) { }

        /// <summary>Writes an RSS 2.0 file with the given item titles (first = newest) and returns its file:// url.</summary>
        static string writeFeed(string path, params string[] titles)
        {
            // Items are written in the order given, and the first title gets the latest day: with
            // three titles, item 0 is dated 03 Jan and item 2 is dated 01 Jan. The day is "0" plus
            // a count, so it is a two-digit day only for up to nine titles.
            string items = "";
            for (int i = 0; i < titles.Length; i++)
            {
                items += "<item><title>" + titles[i] + "</title><link>example.org/" + i + "</link><author>a&amp;b</author>"
                    + "<pubDate>Mon, 0" + (titles.Length - i) + " Jan 2024 10:00:00 +0000</pubDate><description>&lt;p&gt;body " + i + "&lt;/p&gt;</description></item>";
            }
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><rss version=\"2.0\"><channel><title>Test feed</title>" + items + "</channel></rss>");
            return new Uri(path).AbsoluteUri;
        }

        /// <summary>
        /// Calls the private tree handler with a sender of null and a right-button click at (0,0)
        /// on the node, so the context-menu items are enabled as for a real right click.
        /// </summary>
        static void rightClick(FrmMain frm, TreeNode node)
        {
            typeof(FrmMain).GetMethod("tv_rss_NodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(frm, new object[] { null, new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 0, 0) });
        }

        static bool[] menuStates(FrmMain frm)
        {
            // The order here (add group, add channel, move or copy, delete, properties) is the
            // order of every bool array that the second test asserts.
            return new[] { "mi_addRSSGroup", "mi_addRSS", "mi_moveOrCopyRss", "mi_deleteRssOrGroup", "mi_rssProperty" }
                .Select(n => ServerFixture.Field<ToolStripMenuItem>(frm, n).Enabled).ToArray();
        }

        /// <summary>Answers every dialog the window opens: clicks its OK button.</summary>
        static Timer answerDialogs(FrmMain frm)
        {
            // A Windows Forms timer ticks on the UI thread whenever messages are pumped, including
            // inside a dialog's own modal loop. This lets it answer dialogs that a PerformClick
            // opens and waits on.
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += (s, e) =>
            {
                // The forms are copied to a list first, because clicking OK or closing a form
                // changes Application.OpenForms while it is being walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f == frm || !f.Visible) continue;
                    // A button counts as OK by name, by text or by its DialogResult. A dialog
                    // without one is closed instead.
                    Button ok = allControls(f).OfType<Button>().FirstOrDefault(b => b.Name == "btnOK" || b.Text == "OK" || b.DialogResult == DialogResult.OK);
                    if (ok != null) ok.PerformClick(); else f.Close();
                }
            };
            t.Start();
            return t;
        }

        static Control[] allControls(Control c)
        {
            // Depth first and recursive, so buttons inside panels or group boxes are found as
            // well; each parent comes before its children.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(allControls(x))).ToArray();
        }

        [Fact]
        public void SelectingAChannelLoadsTheFeedAndReadingAnItemMarksItOpened()
        {
            ServerFixture.LoginNewUser("rss_");
            // A unique name per run keeps parallel runs and leftovers from sharing a feed file.
            string feed = Path.Combine(Path.GetTempPath(), "rss_" + Guid.NewGuid().ToString("N") + ".xml");
            RssGroup g = new RssGroup();
            g.name = "mine";
            g.id = Program.getProxy().addRssGroup(g, Program.key);
            Rss r = new Rss();
            r.gid = g.id;
            r.name = "local";
            // Given newest first, the feed's order is third, second, first, and the list view is
            // expected to show the same order.
            r.url = writeFeed(feed, "third", "second", "first");
            r.id = Program.getProxy().addRss(r, Program.key);
            // Drops any saved copy under this channel id, so the items shown come only from the
            // feed.
            MemRss.delLocalFile(r);

            FrmMain frm = new FrmMain(false);
            Program.frmMain = frm;
            frm.Show();
            try
            {
                TreeView tv = ServerFixture.Field<TreeView>(frm, "tv_rss");
                ListView lv = ServerFixture.Field<ListView>(frm, "lv_rss");
                // Waits for both roots: the own root with the single group "mine", and the public
                // root with its groups. Then the path own root → "mine" → "local" is used.
                ServerFixture.PumpUntil(() => tv.Nodes.Count == 2 && tv.Nodes[0].Nodes.Count == 1 && tv.Nodes[1].Nodes.Count > 0);
                TreeNode node = tv.Nodes[0].Nodes[0].Nodes[0];
                Assert.Equal("local", node.Text);

                // Shows the RSS tab and pumps once before selecting, so the node is selected with
                // that tab in view.
                ServerFixture.Field<TabControl>(frm, "tabControl_main").SelectedTab = ServerFixture.Field<TabPage>(frm, "tabPage_rss");
                Application.DoEvents();
                tv.SelectedNode = node;
                // Loading appends the unread count to the node text; with three new items, "local"
                // becomes "local(3)".
                ServerFixture.PumpUntil(() => lv.Items.Count == 3 && node.Text == "local(3)");
                Assert.Equal(new[] { "third", "second", "first" }, lv.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                Assert.Equal("local(3)", node.Text);

                // Selecting the second item reads it; once its icon changes to index 12, the saved
                // file, not the view, is checked for the read flag.
                lv.Items[1].Selected = true;
                ServerFixture.PumpUntil(() => lv.Items[1].ImageIndex == 12);
                MemRss saved = new MemRss(r.id);
                saved.loadFromLocal();
                XmlNodeList items = saved._xmldoc.DocumentElement.SelectNodes("item");
                // Only the middle item carries opened=True; the other two stay unread.
                Assert.Equal(new[] { false, true, false }, items.Cast<XmlNode>().Select(i => XmlUtil.getNodeValueAsBoolean(i, "opened")).ToArray());
                Assert.Equal("http://example.org/1", XmlUtil.getNodeValue(items[1], "link"));

                // The HTML links the item's title to its link, keeps the author escaped, and shows
                // the description's markup as escaped text.
                string html = MiscUtil.generateHtmlBodyByChannelItem(items[1]);
                Assert.Contains("href='http://example.org/1'>second</a>", html);
                Assert.Contains("a&amp;b", html);
                // The description is the feed's text, shown as text: its markup does not become the page's.
                Assert.Contains("&lt;p&gt;body 1&lt;/p&gt;", html);
            }
            finally
            {
                // Exiting through the menu in finally closes the window even when an assertion
                // failed.
                ServerFixture.Field<ToolStripMenuItem>(frm, "mi_exit").PerformClick();
                File.Delete(feed);
            }
        }

        [Fact]
        public void ChannelMenusCopyOnlyOnceAndDeleteTakesTheLocalCopy()
        {
            ServerFixture.LoginNewUser("rss_");
            RssGroup g = new RssGroup();
            g.name = "mine";
            g.id = Program.getProxy().addRssGroup(g, Program.key);
            Rss r = new Rss();
            r.gid = g.id;
            r.name = "own";
            // Nothing listens on port 1, and this channel is never fetched; its url is only
            // compared with the server's list later.
            r.url = "http://127.0.0.1:1/own.xml";
            r.id = Program.getProxy().addRss(r, Program.key);
            MemRss local = new MemRss(r.id);
            // Saving writes rss/<id>.xml under the startup path, so the delete below can be seen
            // to remove it.
            local.saveToLocal();
            string localFile = Path.Combine(Application.StartupPath, "rss", r.id + ".xml");
            Assert.True(File.Exists(localFile));

            FrmMain frm = new FrmMain(false);
            Program.frmMain = frm;
            frm.Show();
            // Started before any menu click, so confirmations and choice dialogs from the
            // move/copy and delete commands are answered.
            Timer answer = answerDialogs(frm);
            try
            {
                TreeView tv = ServerFixture.Field<TreeView>(frm, "tv_rss");
                ServerFixture.PumpUntil(() => tv.Nodes.Count == 2 && tv.Nodes[0].Nodes.Count == 1 && tv.Nodes[1].Nodes.Count > 0);
                // own is the group node "mine"; pub is the first channel of the first public
                // group, whose Tag holds its Rss.
                TreeNode own = tv.Nodes[0].Nodes[0];
                TreeNode pub = tv.Nodes[1].Nodes[0].Nodes[0];

                // The root allows only a new group. The group allows a new channel, delete and
                // properties. An own channel allows move/copy, delete and properties. A public
                // channel allows only move/copy.
                rightClick(frm, tv.Nodes[0]);
                Assert.Equal(new[] { true, false, false, false, false }, menuStates(frm));
                rightClick(frm, own);
                Assert.Equal(new[] { false, true, false, true, true }, menuStates(frm));
                rightClick(frm, own.Nodes[0]);
                Assert.Equal(new[] { false, false, true, true, true }, menuStates(frm));
                rightClick(frm, pub);
                Assert.Equal(new[] { false, false, true, false, false }, menuStates(frm));

                // a public channel is copied into the own group once; a second copy is refused
                ToolStripMenuItem moveOrCopy = ServerFixture.Field<ToolStripMenuItem>(frm, "mi_moveOrCopyRss");
                // Both clicks act on pub, the node last right-clicked. The first click copies it
                // into "mine"; the second is refused, so "mine" holds the original and one copy.
                moveOrCopy.PerformClick();
                moveOrCopy.PerformClick();
                Assert.Equal(2, own.Nodes.Count);
                Rss[] channels = Program.getProxy().getRssGroupsOfCurrentUser(Program.key)[0].channels;
                // The server lists the own channel first and the copied public channel after it.
                Assert.Equal(new[] { r.url, ((Rss)pub.Tag).url }, channels.Select(c => c.url).ToArray());

                // deleting the own channel removes its local copy and the server's record
                rightClick(frm, own.Nodes[0]);
                // The menu acts on own.Nodes[0], the original channel, because that node was
                // right-clicked last.
                ServerFixture.Field<ToolStripMenuItem>(frm, "mi_deleteRssOrGroup").PerformClick();
                Assert.False(File.Exists(localFile));
                Assert.Single(own.Nodes);
                // The tree node and local file are checked at once, but the server's removal is
                // awaited. One channel, the copy, must remain.
                ServerFixture.PumpUntil(() => Program.getProxy().getRssGroupsOfCurrentUser(Program.key)[0].channels.Length == 1);
                Assert.Equal(((Rss)pub.Tag).url, Program.getProxy().getRssGroupsOfCurrentUser(Program.key)[0].channels[0].url);
            }
            finally
            {
                answer.Stop();
                ServerFixture.Field<ToolStripMenuItem>(frm, "mi_exit").PerformClick();
            }
        }

        [Fact]
        public void AGroupOrChannelTheServerDoesNotTakeIsNotShown()
        {
            ServerFixture.LoginNewUser("rss_");
            string url = Configuration.serverUrl;
            FrmMain frm = new FrmMain(false);
            Program.frmMain = frm;
            frm.Show();
            List<string> boxes = new List<string>();
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // Only visible forms without a result are handled, so a form already answered is
                // not answered again on the next tick.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.DialogResult == DialogResult.None).ToList())
                {
                    // A message box's text is recorded, and setting its DialogResult closes it.
                    // The input dialog gets the group name "g", and the channel dialog gets a name
                    // and an unreachable url.
                    if (f.GetType().Name == "MessageBoxForm") { boxes.Add(ServerFixture.Field<string>(f, "msgbox_text")); f.DialogResult = DialogResult.OK; }
                    else if (f is FrmInputData) { ServerFixture.Field<TextBox>(f, "txt_data").Text = "g"; ServerFixture.Field<Button>(f, "btnOK").PerformClick(); }
                    else if (f is FrmAddOrAltRss a) { a.txt_name.Text = "c"; a.txt_url.Text = "http://127.0.0.1:1/c.xml"; ServerFixture.Field<Button>(f, "btnOK").PerformClick(); }
                }
            };
            t.Start();
            try
            {
                TreeView tv = ServerFixture.Field<TreeView>(frm, "tv_rss");
                ServerFixture.PumpUntil(() => tv.Nodes.Count == 2 && tv.Nodes[1].Nodes.Count > 0);
                Action<string> click = n => ServerFixture.Field<ToolStripMenuItem>(frm, n).PerformClick();
                // a new group, and the default group of a first channel, while the server can't be reached
                Configuration.serverUrl = ServerFixture.ClosedUrl();
                click("mi_addRSSGroup");
                click("mi_addRSS");
                Configuration.serverUrl = url;
                // Neither failed group is added to the own root.
                Assert.Empty(tv.Nodes[0].Nodes);
                Assert.Equal(2, boxes.Count(b => b.StartsWith("新建频道组出错：")));

                // With the server back, the group is created; then the channel fails against the
                // closed url, and the group stays empty.
                click("mi_addRSSGroup");
                Assert.Single(tv.Nodes[0].Nodes);
                Configuration.serverUrl = ServerFixture.ClosedUrl();
                click("mi_addRSS");
                Configuration.serverUrl = url;
                Assert.Empty(tv.Nodes[0].Nodes[0].Nodes);
                Assert.StartsWith("添加频道出错：", boxes.Last());
            }
            finally
            {
                t.Stop();
                // Restored in finally too, so later tests sharing the fixture still reach the
                // server.
                Configuration.serverUrl = url;
                ServerFixture.Field<ToolStripMenuItem>(frm, "mi_exit").PerformClick();
            }
        }

        [Fact]
        public void LoadingMergesNewItemsOnTopKeepsReadStateAndTrimsOldestUnlocked()
        {
            string feed = Path.Combine(Path.GetTempPath(), "rss_" + Guid.NewGuid().ToString("N") + ".xml");
            Rss r = new Rss();
            // The id falls in 900000–999998 so its local file is unlikely to clash with a real
            // channel's; no server record is needed because the loader is run directly.
            r.id = 900000 + new Random().Next(99999);
            r.name = "merge";
            TreeNode node = new TreeNode(r.name);
            node.Tag = r;
            MemRss.delLocalFile(r);
            // The window is set as Program.frmMain but never shown, and it is disposed in finally.
            FrmMain frm = new FrmMain(true);
            Program.frmMain = frm;
            int max = Configuration.Max_RssItemsToSave;
            try
            {
                r.url = writeFeed(feed, "b", "a");
                // run() runs on the test thread, so the local file is written when it returns and
                // no pumping is needed.
                new Thread_loadRssData(node).run();
                MemRss saved = new MemRss(r.id);
                saved.loadFromLocal();
                // The channel title is saved as an attribute of the root element.
                Assert.Equal("Test feed", saved._xmldoc.DocumentElement.GetAttribute("title"));
                XmlNodeList items = saved._xmldoc.DocumentElement.SelectNodes("item");
                // Marks "b" read and "a" locked by editing the saved XML, which the next load
                // merges with.
                items[0].SelectSingleNode("opened").InnerText = "True";   // "b" read
                items[1].SelectSingleNode("locked").InnerText = "True";   // "a" locked
                saved.saveToLocal();

                // a new item goes on top; "b" is matched by title and keeps its read state
                Configuration.Max_RssItemsToSave = 3;
                writeFeed(feed, "c", "b");
                new Thread_loadRssData(node).run();
                saved.loadFromLocal();
                items = saved._xmldoc.DocumentElement.SelectNodes("item");
                Assert.Equal(new[] { "c", "b", "a" }, items.Cast<XmlNode>().Select(i => XmlUtil.getNodeValue(i, "title")).ToArray());
                Assert.True(XmlUtil.getNodeValueAsBoolean(items[1], "opened"));
                // Unread are "c" (new) and "a"; "b" kept its read state, so the count is 2.
                Assert.Equal("merge(2)", node.Text);

                // over the limit the oldest item that is not locked goes
                writeFeed(feed, "d", "c");
                new Thread_loadRssData(node).run();
                saved.loadFromLocal();
                items = saved._xmldoc.DocumentElement.SelectNodes("item");
                Assert.Equal(new[] { "d", "c", "a" }, items.Cast<XmlNode>().Select(i => XmlUtil.getNodeValue(i, "title")).ToArray());

                // an item without a link is merged too
                File.WriteAllText(feed, "<rss version=\"2.0\"><channel><title>Test feed</title><item><title>e</title></item></channel></rss>");
                new Thread_loadRssData(node).run();
                saved.loadFromLocal();
                Assert.Equal("e", XmlUtil.getNodeValue(saved._xmldoc.DocumentElement.SelectSingleNode("item"), "title"));
            }
            finally
            {
                // Restores the shared limit and removes the temp files and the window whatever the
                // outcome.
                Configuration.Max_RssItemsToSave = max;
                MemRss.delLocalFile(r);
                File.Delete(feed);
                frm.Dispose();
            }
        }
    }
}
