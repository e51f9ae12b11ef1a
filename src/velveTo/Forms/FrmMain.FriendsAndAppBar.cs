/*
 * Handles the friends, RSS, notes and browser-overwrite parts of the main window, and registers it
 * as a shell app bar. Worker threads fetch data and pass results to methods such as
 * refreshFriendSharedBookmarks, which re-invoke themselves on the UI thread through the delegate
 * types declared here. Selecting a friend, or paging its topic month, starts those threads;
 * topicTime holds the month shown. Links from shared bookmarks and RSS items open in the
 * configured browser, or through the shell for web addresses only. WndProc tracks full-screen
 * programs from app-bar notifications.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using velveTo.Entity;
using velveTo.Extentions;
using velveTo.Helper;
using velveTo.Properties;
using obbeRa;
using velveTo.Public;
using velveTo.Entities;
using velveTo.Enum;
using velveTo.Threads;
namespace velveTo.Forms
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Delegate types matching UI-update methods, so a worker thread can pass the method to
        /// Invoke and have it run on the form's thread.
        /// </summary>
        private delegate void setBackgroundBusyHandler(Boolean busy);
        private delegate void forcedDisconnectHandler(DisconnectReason reason);
        private delegate void showProcessDlgHandler();
        private delegate void hideProcessDlgHandler();
        private delegate void updateProcessInfoHandler(String info);
        private delegate void updateFriendIconHandler(Dictionary<int, Display_Status> friend_statuses);
        private delegate void updateShowAllBookmarksMenuHandler();
        private delegate void displayHtmlInBrowserHandler(WebBrowser browser, String html);
        private delegate void initPrivateBookmarkTabHandler();
        private delegate void refreshFriendListHandler(FriendGroup[] friendGroups);
        private delegate void refreshFriendSharedBookmarksHandler(Bookmark[] bookmarks);
        private delegate void updatePrivateFolderTreeHandler();
        private delegate void refreshNoteTagListHandler(PrivateNoteTag[] tags);
        private delegate void refreshRssNavTreeHandler(RssGroup[] myRssGroups, RssGroup[] pubRssGroups);
        private delegate void refreshRssListHandler(TreeNode rssNode, MemEntity.MemRss memRss);
        private delegate void setTreeNodeTextHandler(TreeNode node, String text);
        private delegate void setListViewItemTextHandler(ListViewItem item, String text);
        private delegate void setBlinkIconHandler(Boolean enable, Boolean online);
        public void refreshFriendSharedBookmarks(Bookmark[] bookmarks)
        {
            // When called from a worker thread, Invoke blocks until this same method runs again on
            // the UI thread, and the return keeps this call from touching controls off that
            // thread.
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new refreshFriendSharedBookmarksHandler(refreshFriendSharedBookmarks), new object[] { bookmarks });
                return;
            }
            // Rebuilds the list from scratch; each Tag keeps its Bookmark so the double-click
            // handler can read the URL.
            lv_friendSharedBookmark.Items.Clear();
            foreach (Bookmark bm in bookmarks)
            {
                ListViewItem item = new ListViewItem(bm.name);
                item.SubItems.Add(bm.url);
                item.SubItems.Add(bm.remark);
                item.ToolTipText = bm.name + bm.url;
                item.Tag = bm;
                item.ImageIndex = 1;
                lv_friendSharedBookmark.Items.Add(item);
            }
        }
        //把地址作为单个命令行参数传给浏览器
        private static String quoteUrlArg(String url)
        {
            // Wraps the URL in double quotes after turning each embedded quote into %22, so it
            // stays one argument: a"b becomes "a%22b". Null or empty input comes back unchanged.
            if (String.IsNullOrEmpty(url))
            {
                return url;
            }
            return "\"" + url.Replace("\"", "%22") + "\"";
        }
        //只有网页地址才交给系统外壳打开
        private static Boolean isWebUrl(String url)
        {
            // Accepts only absolute addresses with an http, https or ftp scheme; relative text,
            // local paths and other schemes return false.
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeFtp);
        }
        private void lv_friendSharedBookmark_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Acts only on a left double-click with exactly one row selected.
            if (e.Button != MouseButtons.Left || lv_friendSharedBookmark.SelectedItems.Count != 1)
            {
                return;
            }
            ListViewItem item = lv_friendSharedBookmark.SelectedItems[0];
            Bookmark bm = (Bookmark)item.Tag;
            // A named browser is started with the quoted URL after its executable path. The
            // default case hands the URL to the shell and shows an error when the URL isn't a web
            // address or Process.Start throws.
            switch (Configuration.myDefaultBrowser)
            {
                case Browser_type.IE:
                    APIWrapper.WinExec(Configuration.IEExePath + " " + quoteUrlArg(bm.url), 5);
                    break;
                case Browser_type.Firefox:
                    APIWrapper.WinExec(Configuration.FFExePath + " " + quoteUrlArg(bm.url), 5);
                    break;
                case Browser_type.Chrome:
                    APIWrapper.WinExec(Configuration.chromeExePath + " " + quoteUrlArg(bm.url), 5);
                    break;
                default://Default
                    Boolean bmOpened = false;
                    if (isWebUrl(bm.url))
                    {
                        try
                        {
                            System.Diagnostics.Process.Start(bm.url);
                            bmOpened = true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (!bmOpened)
                    {
                        System.Windows.Forms.MessageBox.Show(LanguageUtil.translate("打开书签失败，请检查数据"), LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
            }
        }

        private void ll_currentMonth_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Paging needs a friend node selected; nodes whose Tag is another type are ignored.
            TreeNode node = tv_friends.SelectedNode;
            if (node == null || node.Tag.GetType() != typeof(FriendInfo))
            {
                return;
            }
            FriendInfo friendInfo = (FriendInfo)node.Tag;
            topicTime = DateTime.Now;
            lb_TopicTime.Text = topicTime.Year.ToString() + "年" + topicTime.Month + "月";
            // The range covers the whole month of topicTime: begin is day 1, and end is day 1 of
            // the next month minus one day, so for month 2 of a leap year end is day 29.
            DateTime beginTime = new DateTime(topicTime.Year, topicTime.Month, 1);
            DateTime endTime = beginTime.AddMonths(1).AddDays(-1);
            Thread_loadTopicsByTime loadFriendTopics = new Thread_loadTopicsByTime(friendInfo.friend_id, beginTime, endTime);
            MiscUtil.startThread(ref m_thdSub_loadFriendTopics, loadFriendTopics.run);
        }

        private void ll_preMonth_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TreeNode node = tv_friends.SelectedNode;
            if (node == null || node.Tag.GetType() != typeof(FriendInfo))
            {
                return;
            }
            FriendInfo friendInfo = (FriendInfo)node.Tag;
            // AddMonths clamps the day to the target month's last day when needed; only year and
            // month are used below, so the clamping doesn't move the range.
            topicTime = topicTime.AddMonths(-1);
            lb_TopicTime.Text = topicTime.Year.ToString() + "年" + topicTime.Month + "月";
            DateTime beginTime = new DateTime(topicTime.Year, topicTime.Month, 1);
            DateTime endTime = beginTime.AddMonths(1).AddDays(-1);
            Thread_loadTopicsByTime loadFriendTopics = new Thread_loadTopicsByTime(friendInfo.friend_id, beginTime, endTime);
            MiscUtil.startThread(ref m_thdSub_loadFriendTopics, loadFriendTopics.run);
        }

        private void ll_nextMonth_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TreeNode node = tv_friends.SelectedNode;
            if (node == null || node.Tag.GetType() != typeof(FriendInfo))
            {
                return;
            }
            FriendInfo friendInfo = (FriendInfo)node.Tag;
            // Steps one month forward; begin and end are rebuilt from day 1 as in the other paging
            // handlers.
            topicTime = topicTime.AddMonths(1);
            lb_TopicTime.Text = topicTime.Year.ToString() + "年" + topicTime.Month + "月";
            DateTime beginTime = new DateTime(topicTime.Year, topicTime.Month, 1);
            DateTime endTime = beginTime.AddMonths(1).AddDays(-1);
            Thread_loadTopicsByTime loadFriendTopics = new Thread_loadTopicsByTime(friendInfo.friend_id, beginTime, endTime);
            MiscUtil.startThread(ref m_thdSub_loadFriendTopics, loadFriendTopics.run);
        }

        private void txt_status_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys other than Enter, and Enter with an unchanged trimmed status, go to the base
            // key handling; only a real change is sent to the server.
            if (e.KeyCode != Keys.Enter || Program.currentUser.status == txt_status.Text.Trim())
            {
                base.OnKeyDown(e);
                return;
            }
            Program.currentUser.status = txt_status.Text.Trim();
            // The server update is asynchronous, while the local user object and window title
            // change at once.
            Program.getProxy().updateUserAsync(Program.currentUser, Program.key);
            txt_status.SelectAll();
            updateWndTitle();
        }
        private void friendInfo_Click(object sender, EventArgs e)
        {
            TreeNode node = tv_friends.SelectedNode;
            if (node == null || node.Tag.GetType() != typeof(FriendInfo))
            {
                return;
            }
            FriendInfo friendInfo = (FriendInfo)node.Tag;
            // Fetches fresh friend details on the UI thread before filling the fields, then resets
            // topicTime to the current month and starts the topic and shared-bookmark loads on
            // worker threads.
            friendInfo.friend = Program.getProxy().getUserByID(friendInfo.friend_id, Program.key);
            txt_friendXMID.Text = ConstValue.getXMIDByID(friendInfo.friend_id) .ToString();
            txt_friendName.Text = friendInfo.friend.name;
            txt_friendNick.Text =  friendInfo.friend.nick;
            txt_friendRemark.Text =  friendInfo.remark;
            txt_friendSelfRemark.Text =  friendInfo.friend.remark;
            topicTime = DateTime.Now;
            lb_TopicTime.Text = topicTime.Year.ToString() + "年" + topicTime.Month + "月";
            DateTime beginTime = new DateTime(topicTime.Year, topicTime.Month, 1);
            DateTime endTime = beginTime.AddMonths(1).AddDays(-1);
            Thread_loadTopicsByTime loadFriendTopics = new Thread_loadTopicsByTime(friendInfo.friend_id, beginTime, endTime);
            MiscUtil.startThread(ref m_thdSub_loadFriendTopics, loadFriendTopics.run);
            Thread_loadFriendSharedBookmarks loadFriendSharedBKs = new Thread_loadFriendSharedBookmarks(friendInfo.friend_id);
            MiscUtil.startThread(ref m_thdSub_loadFriendSharedBKs,loadFriendSharedBKs.run);
        }

        private void newFriendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mi_newFriend.PerformClick();
        }

        private void lv_rss_MouseDoubleClick(object sender, MouseEventArgs e)
        {          
            if (e.Button != MouseButtons.Left || lv_rss.SelectedItems.Count != 1)
            {
                return;
            }
            ListViewItem item = lv_rss.SelectedItems[0];
            XmlNode xmlNode = (XmlNode)item.Tag;
            String link = XmlUtil.getNodeValue(xmlNode, "link");
            switch (Configuration.myDefaultBrowser)
            {
                case Browser_type.IE:
                    APIWrapper.WinExec(Configuration.IEExePath + " " + quoteUrlArg(link), 5);
                    break;
                case Browser_type.Firefox:
                    APIWrapper.WinExec(Configuration.FFExePath + " " + quoteUrlArg(link), 5);
                    break;
                case Browser_type.Chrome:
                    APIWrapper.WinExec(Configuration.chromeExePath + " " + quoteUrlArg(link), 5);
                    break;
                default:
                    Boolean linkOpened = false;
                    if (isWebUrl(link))
                    {
                        try
                        {
                            System.Diagnostics.Process.Start(link);
                            linkOpened = true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (!linkOpened)
                    {
                        System.Windows.Forms.MessageBox.Show(LanguageUtil.translate("不能打开地址") + ": " + link, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
            }
        }

        private void newNoteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openNewNoteWnd();
        }
        private void fixComponentSize()
        {
            // Picks splitter positions by OS major version: 6 and above get one pair of distances,
            // older versions another.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                splitContainer_noteTime.SplitterDistance = 180;
                splitContainer_note.SplitterDistance = 240;
            }
            else
            {
                splitContainer_noteTime.SplitterDistance = 148;
                splitContainer_note.SplitterDistance = 278;
            }
        }

        private void btn_overwriteIE_Click(object sender, EventArgs e)
        {
            // After confirmation the browser's bookmarks are cleared, every in-memory item is
            // marked Need_New for that store, and the update button is clicked so a sync writes
            // the whole tree again. A failed clear returns before any status change.
            if (System.Windows.Forms.MessageBox.Show("确定要覆盖本地IE收藏夹？", "提示信息", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }
            try
            {
                IEUtil.clearAllBookmarks();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(LanguageUtil.translate("覆盖IE收藏夹出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            MemUtil.updateAllStatus(_memPriFoldersRoot, Store_ID.IE, Syn_status.Need_New);
            btnUpdateIE.PerformClick();
        }
        private void btn_overwriteFF_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("确定要覆盖本地Firefox收藏夹？", "提示信息", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }
            try
            {
                FirefoxUtil.clearAllBookmarks();
            }
            catch (Exception ex)
            {
                // An exception message of "locked" means Firefox is running. This catch has no
                // return, so status marking and the update click run after either message.
                if (ex.Message == "locked")
                {
                    System.Windows.Forms.MessageBox.Show(LanguageUtil.translate("系统检测到Firefox正在运行。Firefox收藏夹只有在其关闭的情况下才能覆盖。"), LanguageUtil.translate("请关闭Firefox"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(LanguageUtil.translate("覆盖Firefox收藏夹出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            MemUtil.updateAllStatus(_memPriFoldersRoot, Store_ID.Firefox, Syn_status.Need_New);
            btnUpdateFF.PerformClick();
        }

        private void btn_overwriteChrome_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("确定要覆盖本地Chrome收藏夹？", "提示信息", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }
            try
            {
                ChromeUtil.clearAllBookmarks();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(LanguageUtil.translate("覆盖Chrome收藏夹出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            MemUtil.updateAllStatus(_memPriFoldersRoot, Store_ID.Chrome, Syn_status.Need_New);
            btnUpdateChrome.PerformClick();
        }

        private void newNoteTagToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btn_newNoteTag.PerformClick();
        }

        private void moveOrCopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = tv_rss.SelectedNode;
            if (selectedNode == null)
            {
                return;
            }
            // Root 0 holds the user's own channel groups and root 1 the public ones; channels are
            // level-2 nodes under a group node.
            TreeNode privateNode = tv_rss.Nodes[0];
            TreeNode publicNode = tv_rss.Nodes[1];
            if (privateNode.Nodes.Count == 0)
            {
                MessageBox.Show("您还没有定义自己的RSS频道组，请通过右键菜单新建", "提示");
                return;
            }
            // Only the user's own groups are offered as destinations.
            List<RssGroupWrapper> rssGroups = new List<RssGroupWrapper>();
            foreach (TreeNode node in privateNode.Nodes)
            {
                RssGroup rg = (RssGroup)node.Tag;
                rssGroups.Add(new RssGroupWrapper(rg));
            }
            Rss selected_rss = (Rss)selectedNode.Tag;
            // A channel in one of the user's own groups is moved: its group id changes on the
            // server and the existing node moves. A public channel is copied instead, as a new
            // server record.
            if (selectedNode.Level == 2 && selectedNode.Parent.Parent == privateNode)//如果是移动
            {
                FrmSelectRssGroups frm = new FrmSelectRssGroups(rssGroups);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    RssGroup selectRg = frm.selectedGroup;
                    TreeNode destGroupNode = null;
                    // The destination node is found by reference equality with the group the
                    // dialog returns.
                    foreach (TreeNode n in privateNode.Nodes)
                    {
                        RssGroup rg = (RssGroup)n.Tag;
                        if (rg == selectRg)
                        {
                            destGroupNode = n;
                            break;
                        }
                    }
                    // If the destination group already has a channel with the same URL, the action
                    // stops with a message.
                    foreach (TreeNode node in destGroupNode.Nodes)
                    {
                        Rss destRs = (Rss)node.Tag;
                        if (destRs.url == selected_rss.url)
                        {
                            MessageBox.Show("目标频道组中已经有同样地址的频道，名称为：" + destRs.name, "提示");
                            return;
                        }
                    }
                    selected_rss.gid = selectRg.id;//改变了所属频道组
                    // The server update comes before the tree change, so if it throws the tree
                    // stays as it was.
                    Program.getProxy().updateRss(selected_rss, Program.key);//首先在数据库中更新该频道所属组
                    selectedNode.Remove();//然后从左边导航树中删除该节点
                    destGroupNode.Nodes.Add(selectedNode);//最后把该节点添加到目标频道组中
                    destGroupNode.Expand();
                }
            }
            else if (selectedNode.Level == 2 && selectedNode.Parent.Parent == publicNode)//如果是复制
            {
                FrmSelectRssGroups frm = new FrmSelectRssGroups(rssGroups);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    RssGroup selectRg = frm.selectedGroup;
                    TreeNode destGroupNode = null;
                    foreach (TreeNode n in privateNode.Nodes)
                    {
                        RssGroup rg = (RssGroup)n.Tag;
                        if (rg == selectRg)
                        {
                            destGroupNode = n;
                            break;
                        }
                    }
                    foreach (TreeNode node in destGroupNode.Nodes)
                    {
                        Rss destRs = (Rss)node.Tag;
                        if (destRs.url == selected_rss.url)
                        {
                            MessageBox.Show("目标频道组中已经有同样地址的频道，名称为：" + destRs.name, "提示");
                            return;
                        }
                    }
                    Rss newDest = new Rss();
                    newDest.name = selected_rss.name;
                    newDest.url = selected_rss.url;
                    newDest.gid = selectRg.id;
                    // addRss returns the new record's id, stored so later updates act on this copy
                    // and not on the public channel.
                    newDest.id = Program.getProxy().addRss(newDest, Program.key);
                    TreeNode newNode = new TreeNode(newDest.name);
                    newNode.ImageIndex = 10;
                    newNode.SelectedImageIndex = 10;
                    newNode.Tag = newDest;
                    destGroupNode.Nodes.Add(newNode);//最后把该节点添加到目标频道组中
                    destGroupNode.Expand();
                }
            }
        }

        private void lv_noteList_KeyDown(object sender, KeyEventArgs e)
        {
            // Insert, Delete and Enter act as clicks on btn_newNote, btn_delNote and btn_altNote;
            // other keys go to the base handler.
            if (e.KeyCode == Keys.Insert)
            {
                btn_newNote.PerformClick();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                btn_delNote.PerformClick();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                btn_altNote.PerformClick();
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        private void friendInfo_DoubleClick(object sender, EventArgs e)
        {
            TreeNode node = tv_friends.SelectedNode;
            if (node == null || node.Tag.GetType() != typeof(FriendInfo))
            {
                return;
            }
            FriendInfo friendInfo = (FriendInfo)node.Tag;
            // Reuses the chat window findChatForm returns for this friend, creating one only when
            // it returns null.
            FrmChat frmChat = findChatForm(friendInfo.friend_id);
            if (frmChat == null)
            {
                frmChat = newChatForm(friendInfo.friend_id, friendInfo.remark);
            }
            frmChat.Show();
            frmChat.Activate();
        }
        private void tabControl_main_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The status-bar bookmark count and current-item labels appear only on the bookmark
            // tab.
            if (tabControl_main.SelectedTab == tabPage_bookmark)
            {
                bookmark_count.Visible = true;
                status_seperator.Visible = true;
                current_bkobj.Visible = true;
            }
            else
            {
                bookmark_count.Visible = false;
                status_seperator.Visible = false;
                current_bkobj.Visible = false;
            }
        }
        private void friendDetailIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu's "friend details" reloads the selected friend as a click on the details does.
            friendInfo_Click(sender, e);
        }
        private void RegisterAppBar(bool register)
        {
            // cbSize must hold the struct's marshalled size for the shell call. Registering gets a
            // window message id by name and stores it in uCallBackMsg, which WndProc compares
            // against; unregistering sends ABM_REMOVE for the same window handle.
            APIWrapper.APPBARDATA abd = new APIWrapper.APPBARDATA();
            abd.cbSize = Marshal.SizeOf(abd);
            abd.hWnd = this.Handle;
            if (register)
            {
                uCallBackMsg = APIWrapper.RegisterWindowMessage("APPBARMSG_CSDN_HELPER");
                abd.uCallbackMessage = uCallBackMsg;
                APIWrapper.SHAppBarMessage(
                   (int)APIWrapper.ABMsg.ABM_NEW,
                   ref abd
                );
            }
            else
            {
                APIWrapper.SHAppBarMessage(
                   (int)APIWrapper.ABMsg.ABM_REMOVE,
                   ref abd
                );
            }
        }
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {//监听系统消息，记录是否有其他窗口在全屏显示
            // Only the app-bar callback message is examined, and base.WndProc runs for every
            // message.
            if (m.Msg == uCallBackMsg)
            {             
                int lNotifyCode = m.WParam.ToInt32();  //状态码
                if (lNotifyCode == (int)APIWrapper.ABNotify.ABN_FULLSCREENAPP)
                {
                    // LParam 1 means a full-screen program opened, any other value that it closed.
                    // The flag changes only on a transition, and dontBotherMe follows it only when
                    // hot keys are enabled.
                    if (m.LParam.ToInt32() == 1)
                    {
                        if (runningFullScreenApp == false)
                        {
                            runningFullScreenApp = true;
                            if (Configuration.useHotKey)
                            {
                                dontBotherMe = true;
                            }
                        }
                    }
                    else
                    {
                        if (runningFullScreenApp == true)
                        {
                            runningFullScreenApp = false;
                            if (Configuration.useHotKey)
                            {
                                dontBotherMe = false;
                            }
                        }
                    }
                }
            }
            base.WndProc(ref m);
        }

    }
}
