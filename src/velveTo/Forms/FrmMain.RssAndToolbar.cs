/*
 * Runs the main window's RSS reader tab, friend renaming, recovery after a forced logout, and the
 * bookmark and search toolbar. The RSS tree has two roots. Nodes[0] holds the user's own channel
 * groups and Nodes[1] holds the public ones, and each group or channel node keeps its RssGroup or
 * Rss object in Tag. Add, edit and delete are allowed only under Nodes[0], which
 * isRssNodeBelongToPrivate checks by walking up the parents. Changes go to the server through
 * Program.getProxy() with Program.key before or alongside the tree update. The public methods that
 * touch controls first re-enter themselves on the UI thread through Program.frmMain.Invoke,
 * because worker threads can call them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Data.SQLite;
using velveTo.Helper;
using velveTo.Threads;
using velveTo.MemData;
using velveTo.MemEntity;
using velveTo.Enum;
using velveTo.Entity;
using velveTo.Public;
using velveTo.Extentions;
using obbeRa;

namespace velveTo.Forms
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public partial class FrmMain : Form
    {
        #region 处理右侧“RSS阅读器”页中的事件
        /// <summary>
        /// “新建频道组”菜单响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mi_addRSSGroup_Click(object sender, EventArgs e)
        {
            // The dialog starts with empty text; after OK, m_data carries what the user typed.
            FrmInputData frm = new FrmInputData("新建频道组", "请输入频道组名称", "");
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                // A blank or whitespace-only name is rejected before any server call, and the
                // dialog is not reopened, so the user must start again from the menu.
                if (frm.m_data.Trim() == "")
                {
                    MessageBox.Show("分组名称不能为空，请重试", "提示",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The returned node is not needed here, because addPrivateRssGroup reports its own
                // failure to the user.
                addPrivateRssGroup(frm.m_data);
            }
        }
        /// <summary>
        /// 在“我的频道”下新建名为name的频道组；服务器不接受时提示出错并返回null
        /// </summary>
        private TreeNode addPrivateRssGroup(string name)
        {
            // The group is built locally with the current user's id; its own id is filled in only
            // from the server's reply.
            RssGroup rssGroup = new RssGroup();
            rssGroup.name = name;
            rssGroup.uid = Program.currentUser.id;
            try
            {
                // If the server call throws, the message is shown and null is returned with
                // nothing added to the tree; mi_addRSS_Click relies on that null.
                rssGroup.id = Program.getProxy().addRssGroup(rssGroup, Program.key);
            }
            catch (Exception ex)
            {
                MessageBox.Show("新建频道组出错：" + ex.Message, "提示");
                return null;
            }

            // Nodes[0] is the private root, and the new group is appended after any existing
            // groups.
            TreeNode privateNode = tv_rss.Nodes[0];
            TreeNode newNode = new TreeNode(rssGroup.name);
            newNode.ImageIndex = 9;
            newNode.SelectedImageIndex = 9;
            // Tag holds the RssGroup so later handlers can cast it back to read id and name.
            newNode.Tag = rssGroup;
            privateNode.Nodes.Add(newNode);
            return newNode;
        }
        /// <summary>
        /// 判断node节点是否属于私有节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool isRssNodeBelongToPrivate(TreeNode node)
        {
            // Walks from the given node up through Parent until past the root and returns true if
            // the private root is met on the way, including the node itself. Example: a channel
            // three levels down under Nodes[0] matches on its third step, a node under Nodes[1]
            // never matches, and a null node returns false without looping.
            TreeNode privateNode = tv_rss.Nodes[0];
            for (TreeNode n = node; n != null; n = n.Parent)
            {
                if (n == privateNode)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// “添加频道”菜单响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mi_addRSS_Click(object sender, EventArgs e)
        {
            // Picks the target group first and shows the dialog only afterwards, so a failure to
            // create a default group ends the handler before any dialog opens.
            TreeNode privateNode = tv_rss.Nodes[0];            
            TreeNode publicNode = tv_rss.Nodes[1];
            TreeNode currentGroupNode;
            int currentGroup;
            // With no private group yet, a default-named group is created on the server first, and
            // a null result from addPrivateRssGroup abandons the add.
            if (privateNode.Nodes.Count == 0)   // 私有域还没有节点
            {
                currentGroupNode = addPrivateRssGroup(ConstValue.DEFAULT_RSSGROUP_NAME);
                if (currentGroupNode == null)
                {
                    return;
                }
                currentGroup = ((RssGroup)currentGroupNode.Tag).id;
            }
            else if (tv_rss.SelectedNode == null
                || tv_rss.SelectedNode == privateNode
                || !isRssNodeBelongToPrivate(tv_rss.SelectedNode))
            {
                // When nothing is selected, the private root itself is selected, or the selection
                // lies in the public tree, the channel goes into the first private group.
                currentGroupNode = privateNode.Nodes[0];
                currentGroup = ((RssGroup)currentGroupNode.Tag).id;
            }
            else if (tv_rss.SelectedNode.Tag.GetType() == typeof(Rss))
            {
                // A selected private channel means its parent group is the target.
                currentGroupNode = tv_rss.SelectedNode.Parent;
                currentGroup = ((RssGroup)currentGroupNode.Tag).id;
            }
            else
            {
                // The remaining case is a selected private group node, whose Tag is cast straight
                // to RssGroup.
                currentGroupNode = tv_rss.SelectedNode;
                currentGroup = ((RssGroup)currentGroupNode.Tag).id;
            }

            // The false argument opens the dialog editable; propertyToolStripMenuItem_Click passes
            // true for public channels.
            FrmAddOrAltRss frm = new FrmAddOrAltRss("新建频道",false);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                Rss rss = new Rss();
                // gid ties the new channel to the group id chosen above.
                rss.gid = currentGroup;
                rss.name = frm.txt_name.Text.Trim();
                rss.url = frm.txt_url.Text.Trim();
                try
                {
                    // The server returns the new channel's id; on an exception nothing is added to
                    // the tree.
                    rss.id = Program.getProxy().addRss(rss, Program.key);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("添加频道出错：" + ex.Message, "提示");
                    return;
                }

                TreeNode newNode = new TreeNode(rss.name);
                newNode.ImageIndex = 10;
                newNode.SelectedImageIndex = 10;
                newNode.Tag = rss;
                currentGroupNode.Nodes.Add(newNode);
                // The group's parent is the private root, so expanding both makes the new channel
                // visible even if either was collapsed.
                currentGroupNode.Parent.Expand();
                currentGroupNode.Expand();
            }
        }
        /// <summary>
        /// 删除频道或频道组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A null selection, the private root itself and any node in the public tree are
            // ignored without a message.
            TreeNode n = tv_rss.SelectedNode;
            TreeNode privateNode = tv_rss.Nodes[0];
            if (n == null)
            {
                return;
            }
            if (!isRssNodeBelongToPrivate(tv_rss.SelectedNode) || n == privateNode)
            {
                return;
            }
            // The Tag's exact type picks channel or group deletion; any other Tag type does
            // nothing.
            if (n.Tag.GetType() == typeof(Rss))
            {
                if (MessageBox.Show("确实要删除选中的频道？","确认",MessageBoxButtons.OKCancel,MessageBoxIcon.Question)==DialogResult.OK)
                {
                    Rss rss = (Rss)n.Tag;
                    try
                    {
                        // The local cached file and the server deletion share one try block, so an
                        // exception from either is only written to the console, and the node is
                        // removed from the tree in every case once the user confirms.
                        MemRss.delLocalFile(rss);
                        Program.getProxy().delRssAsync(rss.id, Program.key);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    n.Remove();
                }
            }
            else if (n.Tag.GetType() == typeof(RssGroup))
            {
                if (MessageBox.Show("确实要删除选中的频道组？", "确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    RssGroup group = (RssGroup)n.Tag;
                    try
                    {
                        // Each child channel's local file is removed one by one, while the server
                        // call receives only the group id.
                        foreach (TreeNode channelNode in n.Nodes)
                        {
                            Rss rss = (Rss)channelNode.Tag;
                            MemRss.delLocalFile(rss);
                        }
                        Program.getProxy().delRssGroupAsync(group.id, Program.key);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    // As with a single channel, the tree node is removed whether or not the calls
                    // above threw.
                    n.Remove();
                }
            }
        }
        /// <summary>
        /// 查看/修改频道或频道组信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void propertyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Channels can be viewed from either tree, but only private ones are editable; public
            // groups get no dialog at all.
            TreeNode n = tv_rss.SelectedNode;
            if (n == null)
            {
                return;
            }
            if (n.Tag.GetType() == typeof(Rss))
            {
                Rss rss = (Rss)n.Tag;
                // A channel outside the private root opens read-only.
                bool isReadOnly = !isRssNodeBelongToPrivate(n);
                FrmAddOrAltRss frm = new FrmAddOrAltRss("查看/修改频道信息", isReadOnly);
                frm.txt_name.Text = rss.name;
                frm.txt_url.Text = rss.url;
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // Values are compared after trimming, so only a real change in name or url is
                    // sent. Example: adding trailing spaces to the name leaves everything
                    // untouched.
                    if (frm.txt_name.Text.Trim() != rss.name ||
                        frm.txt_url.Text.Trim() != rss.url)
                    {
                        rss.name = frm.txt_name.Text.Trim();
                        rss.url = frm.txt_url.Text.Trim();
                        try
                        {
                            // The Rss object in Tag is changed before the call and any exception
                            // is ignored, so the tree and the in-memory object show the new values
                            // even if the server was not reached.
                            Program.getProxy().updateRssAsync(rss, Program.key);
                        }
                        catch { }

                        n.Text = rss.name;
                    }
                }
            }
            else if (n.Tag.GetType() == typeof(RssGroup))
            {
                // Public groups return here without showing anything.
                if (!isRssNodeBelongToPrivate(n))
                {
                    return;
                }
                RssGroup g = (RssGroup)n.Tag;
                FrmInputData frm = new FrmInputData("查看/修改频道组信息", "频道组名称", g.name);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // Same rule as channels: only a trimmed, changed name updates the RssGroup in
                    // Tag, the server and the node text.
                    if (frm.m_data.Trim() != g.name)
                    {
                        g.name = frm.m_data.Trim();
                        try
                        {
                            Program.getProxy().updateRssGroupAsync(g, Program.key);
                        }
                        catch { }

                        n.Text = g.name;
                    }
                }
            }
        }
        /// <summary>
        /// 频道导航树 选中 响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tv_rss_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode n = tv_rss.SelectedNode;
            if (n == null)
            {
                return;
            }
            // The article list is cleared on every selection, including group and root nodes.
            lv_rss.Items.Clear();
            if (n.Tag.GetType() == typeof(Rss))
            {
                Rss rss = (Rss)n.Tag;
                // The "(...)" suffix marks the channel as loading while Thread_loadRssData, given
                // this node, fetches its items.
                setTreeNodeText(n,rss.name + "(...)");
                txt_channelName.Text = rss.name;
                Thread_loadRssData loadRssData = new Thread_loadRssData(n);
                // The loader thread is kept in m_thdSub_loadRssData, passed by reference.
                MiscUtil.startThread(ref m_thdSub_loadRssData, loadRssData.run);
            }
            else
            {
                // For group and root nodes the label just copies the node text and no load starts.
                txt_channelName.Text = n.Text;
            }
        }
        /// <summary>
        /// 更新所有好友图标
        /// </summary>
        /// <param name="friend_statuses"></param>
        public void updateFriendIcon(Dictionary<int, Display_Status> friend_statuses)
        {
            // Worker threads may call this, so the call is repeated on the UI thread through
            // Invoke, which waits for it to finish.
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new updateFriendIconHandler(updateFriendIcon), new object[] { friend_statuses });
            }
            else
            {
                // Top-level nodes of tv_friends are groups; their children are friends whose Tag
                // is a FriendInfo.
                foreach (TreeNode groupNode in tv_friends.Nodes)
                {
                    foreach (TreeNode n in groupNode.Nodes)
                    {
                        FriendInfo data = (FriendInfo)n.Tag;
                        // The dictionary is keyed by friend_id; a friend with no entry keeps its
                        // current icon and only gets a console line.
                        if (friend_statuses.ContainsKey(data.friend_id))
                        {
                            // Online maps to image 1 and any other status to image 2; the
                            // comparison skips reassigning an icon that is already right.
                            if (friend_statuses[data.friend_id] == Display_Status.online)
                            {
                                if (n.ImageIndex != 1)
                                {
                                    n.ImageIndex = 1;
                                    n.SelectedImageIndex = 1;
                                }
                            }
                            else
                            {
                                if (n.ImageIndex != 2)
                                {
                                    n.ImageIndex = 2;
                                    n.SelectedImageIndex = 2;
                                }
                            }
                        }
                        else
                        {
                            Console.WriteLine("未找到好友" + data.remark + "的状态信息");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 设置listView条目文本
        /// </summary>
        /// <param name="item"></param>
        /// <param name="text"></param>
        public void setListViewItemText(ListViewItem item, string text)
        {
            // Marshals to the UI thread like updateFriendIcon; a null item is ignored instead of
            // throwing.
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new setListViewItemTextHandler(setListViewItemText),
                    new object[] { item, text });
            }
            else
            {
                if (item != null)
                {
                    item.Text = text;
                }
            }
        }
        /// <summary>
        /// 文章列表 选中 响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lv_rss_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lv_rss.SelectedItems.Count == 0)
            {
                return;
            }

            // Only the first selected item is shown; its Tag is the article's XmlNode from the
            // channel data.
            ListViewItem li = lv_rss.SelectedItems[0];
            XmlNode item = (XmlNode)li.Tag;
            // The article's "opened" child is set to "True" inside the channel XML itself.
            XmlNode xn_opened = item.SelectSingleNode("opened");
            xn_opened.InnerText = "True";
            // txt_channelName.Tag holds the MemRss of the current channel; saving it to local
            // storage keeps the read mark for the next load.
            MemRss mr = (MemRss)txt_channelName.Tag;
            mr.saveToLocal();

            // The regular font and image 12 switch the row to its read look right away, without
            // reloading the list.
            li.Font = regularFont;
            li.ImageIndex = 12;

            // The article body is turned into HTML and written into the built-in browser.
            string html = MiscUtil.generateHtmlBodyByChannelItem(item);
            displayHtmlInBrowser(wb_rss, html);            
        }
        /// <summary>
        /// 在浏览器中显示html文本
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="html"></param>
        private void displayHtmlInBrowser(WebBrowser browser, string html)
        {
            // Marshals to the UI thread, since worker threads can call this too.
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new displayHtmlInBrowserHandler(displayHtmlInBrowser), new object[] { browser, html });                
            }
            else
            {
                // When a document already exists, OpenNew(true) replaces it in place and the HTML
                // is written into it; before the first load there is no Document, so DocumentText
                // sets the initial content.
                if (browser.Document!=null)
                {
                    browser.Document.OpenNew(true);
                    browser.Document.Write(html);
                }
                else
                {
                    browser.DocumentText = html;
                }   
            }
        }
        /// <summary>
        /// 跳转到指定的URL命令响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_webgo_Click(object sender, EventArgs e)
        {
            // The typed address is trimmed and passed to the browser as it stands.
            wb_rss.Navigate(txt_weburl.Text.Trim());
        }
        /// <summary>
        /// url地址栏文字输入响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_weburl_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData matches only a bare Return, so Return with Shift or Ctrl held does not
            // navigate.
            if (e.KeyData==Keys.Return)
            {
                btn_webgo.PerformClick();
            }
        }
        /// <summary>
        /// 在wb_rss中浏览完毕后在地址栏上显示网址
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wb_rss_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Runs after each navigation, including links, back and forward, so the address bar
            // follows the page.
            txt_weburl.Text = wb_rss.Url.ToString();
        }
        /// <summary>
        /// 回到浏览界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backToolStripButton_Click(object sender, EventArgs e)
        {
            // GoBack and GoForward do nothing when there is no history in that direction.
            wb_rss.GoBack();
        }
        /// <summary>
        /// 前进到浏览界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void forwardToolStripButton_Click(object sender, EventArgs e)
        {
            wb_rss.GoForward();
        }
        /// <summary>
        /// 返回到主页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void homeToolStripButton_Click(object sender, EventArgs e)
        {
            // Goes to a fixed home address in the code rather than the browser's own home page.
            wb_rss.Navigate("http://www.bookmarkhome.example");
        }
        /// <summary>
        /// 终止浏览动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void stopToolStripButton_Click(object sender, EventArgs e)
        {
            wb_rss.Stop();
        }
        /// <summary>
        /// 刷新浏览窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void refreshToolStripButton_Click(object sender, EventArgs e)
        {
            wb_rss.Refresh();
        }
        /// <summary>
        /// 打开搜索页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void searchToolStripButton_Click(object sender, EventArgs e)
        {
            // GoSearch opens the browser's default search page.
            wb_rss.GoSearch();
        }
        /// <summary>
        /// 打印当前窗口内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void printToolStripButton_Click(object sender, EventArgs e)
        {
            // Mono's engine-less WebBrowser has no print dialog; unhandled, it would end the window
            try { wb_rss.ShowPrintDialog(); }
            catch (NotImplementedException) { }
        }
        #endregion

        #region 处理右侧“好友信息”页中的事件
        /// <summary>
        /// rename
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void renameRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Renames a friend group or edits a friend's remark, depending on the selected node's
            // depth.
            TreeNode n = tv_friends.SelectedNode;
            if (n == null)
            {
                return;
            }            
            // Nodes without a parent are groups tagged with FriendGroup; the others are friends
            // tagged with FriendInfo.
            if (n.Parent==null)
            {
                FriendGroup fg = (FriendGroup)n.Tag;
                FrmInputData frm = new FrmInputData("修改好友分组", "分组名称", fg.name);
                if (frm.ShowDialog(this)==DialogResult.OK)
                {
                    // Only a changed, trimmed name is stored; the FriendGroup is updated first and
                    // server errors are ignored, so the node text changes anyway.
                    if (fg.name != frm.m_data.Trim())
                    {
                        fg.name = frm.m_data.Trim();
                        try
                        {
                            Program.getProxy().updateFriendGroupAsync(fg, Program.key);
                        }
                        catch { }

                        n.Text = fg.name;
                    }
                }
            }
            else
            {
                // A friend's node text is its remark, so the new remark becomes the label.
                FriendInfo fi = (FriendInfo)n.Tag;
                FrmInputData frm = new FrmInputData("修改好友备注", "备注信息", fi.remark);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    if (fi.remark != frm.m_data.Trim())
                    {
                        fi.remark = frm.m_data.Trim();
                        try
                        {
                            Program.getProxy().updateFriendAsync(fi, Program.key);
                        }
                        catch { }

                        n.Text = fi.remark;
                    }
                }
            }
        }
        #endregion

        #region 处理连接断开
        /// <summary>
        /// 处理连接断开
        /// </summary>
        private void needReconnect()
        {
            // The user is marked offline and the worker threads are stopped before the relogin
            // dialog; setOnline restarts them only after a successful login.
            m_isUserOnline = false;
            stopAllThread();
            FrmRelogin frm = new FrmRelogin();
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                // A fresh key string is made from the current file time for the new session and
                // used in the login and in later proxy calls.
                Program.key = DateTime.Now.ToFileTime().ToString();
                try {
                    // The stored name and password are reused; any exception is treated like a
                    // failed login by setting currentUser to null.
                    Program.currentUser = Program.getProxy().login(Program.currentUser.name, Program.currentUser.passwd, Configuration.getClientVersion(), Configuration.getServerVersion(), Program.key);
                }
                catch { Program.currentUser = null; }
                if (Program.currentUser != null)
                {
                    setOnline();
                }
                else
                {
                    // On failure, m_closeWnd is set before Close, as it is before Application.Exit
                    // on the cancel path below.
                    MessageBox.Show("登录失败，可能您的密码已经被修改，请同管理员联系", LanguageUtil.translate("提示"));
                    m_closeWnd = true;
                    Close();
                }
            }
            else
            {
                // Cancelling the relogin dialog exits the whole application.
                m_closeWnd = true;
                Application.Exit();
            }
        }
        /// <summary>
        /// 设置在线标志
        /// </summary>
        private void setOnline()
        {
            // Marks the user online, switches the tray icon, and starts the remote-communication
            // and local-message threads through their fields.
            m_isUserOnline = true;
            notifyIcon.Icon = m_IconOnline;

            Thread_commWithRemote commWithRemote = new Thread_commWithRemote();
            MiscUtil.startThread(ref m_thdSub_commWithRemote, commWithRemote.run);
            Thread_processLocalMsg processLocalMsg = new Thread_processLocalMsg();
            MiscUtil.startThread(ref m_thdSub_processLocalMsg, processLocalMsg.run);
        }
        /// <summary>
        /// 被动断开连接
        /// </summary>
        /// <param name="reason"></param>
        public void forcedDisconnect(DisconnectReason reason)
        {
            // Marshals to the UI thread; only DisconnectReason.OtherSiteLogin leads to the relogin
            // flow, and other reasons are ignored here.
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new forcedDisconnectHandler(forcedDisconnect), new object[] { reason });
            }
            else
            {
                if (reason == DisconnectReason.OtherSiteLogin)
                {
                    this.needReconnect();
                }
            }
        }
        #endregion

        #region 处理右侧“在线沟通”页中的事件
        /// <summary>
        /// 输入回车后立刻保存更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_objRemark_KeyDown(object sender, KeyEventArgs e)
        {
            // Return triggers btnUpdate and stops there; any other key is passed on to the form's
            // OnKeyDown.
            if (e.KeyCode == Keys.Return)
            {
                btnUpdate.PerformClick();
                return;
            }
            base.OnKeyDown(e);
        }
        #endregion

        #region 处理右侧“RSS阅读器”页中的事件
        /// <summary>
        /// 频道导航树节点上点击鼠标右键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tv_rss_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right-click first selects the clicked node, so the context-menu handlers act on
            // that node and not on the previous selection.
            if (e.Button == MouseButtons.Right)
            {
                tv_rss.SelectedNode = e.Node;
                TreeNode privateNode = tv_rss.Nodes[0];
                TreeNode publicNode = tv_rss.Nodes[1];
                // Level 0 is a root, level 1 a channel group and level 2 a channel. The private
                // root allows only a new group. A private group allows add, delete and properties.
                // A private channel allows move, delete and properties. A public channel allows
                // only copy, and the public root and groups allow nothing.
                if (tv_rss.SelectedNode.Level == 0) // root节点
                {
                    if (tv_rss.SelectedNode == privateNode)
                    {
                        mi_addRSS.Enabled = false;
                        mi_addRSSGroup.Enabled = true;
                        mi_moveOrCopyRss.Enabled = false;
                        mi_deleteRssOrGroup.Enabled = false;
                        mi_rssProperty.Enabled = false;
                        return;
                    }
                    if (tv_rss.SelectedNode == publicNode)
                    {
                        mi_addRSS.Enabled = false;
                        mi_addRSSGroup.Enabled = false;
                        mi_moveOrCopyRss.Enabled = false;
                        mi_deleteRssOrGroup.Enabled = false;
                        mi_rssProperty.Enabled = false;
                        return;
                    }                    
                }
                else if (tv_rss.SelectedNode.Level == 1)    // 频道组节点
                {
                    if (tv_rss.SelectedNode.Parent == privateNode)
                    {
                        mi_addRSS.Enabled = true;
                        mi_addRSSGroup.Enabled = false;
                        mi_moveOrCopyRss.Enabled = false;
                        mi_deleteRssOrGroup.Enabled = true;
                        mi_rssProperty.Enabled = true;
                        return;
                    }
                    if (tv_rss.SelectedNode.Parent == publicNode)
                    {
                        mi_addRSS.Enabled = false;
                        mi_addRSSGroup.Enabled = false;
                        mi_moveOrCopyRss.Enabled = false;
                        mi_deleteRssOrGroup.Enabled = false;
                        mi_rssProperty.Enabled = false;
                        return;
                    }            
                }
                else if (tv_rss.SelectedNode.Level == 2)    // 频道节点
                {
                    if (tv_rss.SelectedNode.Parent.Parent == privateNode)
                    {
                        mi_addRSS.Enabled = false;
                        mi_addRSSGroup.Enabled = false;
                        mi_moveOrCopyRss.Enabled = true;
                        // The same menu item reads as move for private channels and as copy into
                        // the user's groups for public ones.
                        mi_moveOrCopyRss.Text = "移动到频道组(&M)";
                        mi_deleteRssOrGroup.Enabled = true;
                        mi_rssProperty.Enabled = true;
                        return;
                    }
                    if (tv_rss.SelectedNode.Parent.Parent == publicNode)
                    {
                        mi_addRSS.Enabled = false;
                        mi_addRSSGroup.Enabled = false;
                        mi_moveOrCopyRss.Enabled = true;
                        mi_moveOrCopyRss.Text = "复制到我的频道组(&M)";
                        mi_deleteRssOrGroup.Enabled = false;
                        mi_rssProperty.Enabled = false;
                        return;
                    }
                }
                else
                {
                    // Nodes deeper than level 2 get every RSS menu item disabled.
                    mi_addRSS.Enabled = false;
                    mi_addRSSGroup.Enabled = false;
                    mi_moveOrCopyRss.Enabled = false;
                    mi_deleteRssOrGroup.Enabled = false;
                    mi_rssProperty.Enabled = false;
                }
            }
        }
        #endregion

        #region 更新工具栏中的控件
        /// <summary>
        /// 更新“显示所有书签”菜单
        /// </summary>
        public void updateShowAllBookmarksMenu()
        {
            // Marshals to the UI thread, then rebuilds the whole bookmark menu from the in-memory
            // folder tree.
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new updateShowAllBookmarksMenuHandler(updateShowAllBookmarksMenu));
            }
            else
            {
                // Clearing first prevents duplicate entries when the menu is rebuilt more than
                // once.
                mi_showAllBookmarks.DropDownItems.Clear();
                this.setBookmarkMenu(mi_showAllBookmarks, _memPriFoldersRoot);
            }
        }
        /// <summary>
        /// 创建父级目录书签菜单，即子级目录书签菜单
        /// </summary>
        /// <param name="parentMenu"></param>
        /// <param name="parentFolder"></param>
        private void setBookmarkMenu(ToolStripMenuItem parentMenu, MemPriFolder parentFolder)
        {
            // Recursive: subfolders become submenus first, then the folder's bookmarks follow.
            // Labels are cut to MenuTextMaxLength and the full name is kept in the tooltip.
            foreach (MemPriFolder f in parentFolder.subFolders)
            {
                ToolStripMenuItem _folder = new ToolStripMenuItem(MiscUtil.getLeftSubString(f.data.name,ConstValue.MenuTextMaxLength));
                _folder.Image = imageList.Images[0];
                _folder.ToolTipText = f.data.name;
                parentMenu.DropDownItems.Add(_folder);
                this.setBookmarkMenu(_folder, f);
            }
            // A folder without bookmarks gets a single "空" entry, even when it has subfolders.
            // Example: a folder with two subfolders and no bookmarks shows the two submenus
            // followed by "空".
            if (parentFolder.bookmarks.Count == 0)
            {
                ToolStripMenuItem _bm0 = new ToolStripMenuItem("空");
                parentMenu.DropDownItems.Add(_bm0);
                return;
            }
            foreach (MemBookmark bm in parentFolder.bookmarks)
            {
                ToolStripMenuItem _bm = new ToolStripMenuItem(MiscUtil.getLeftSubString(bm._data.name,ConstValue.MenuTextMaxLength));
                _bm.Image = imageList.Images[2];
                _bm.ToolTipText = bm._data.name;
                _bm.Tag = bm;
                parentMenu.DropDownItems.Add(_bm);
                // Each bookmark item carries its MemBookmark in Tag, which bookmarkMenu_Click
                // reads back.
                _bm.Click+=new EventHandler(this.bookmarkMenu_Click);
            }
        }
        /// <summary>
        /// 书签菜单响应click事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bookmarkMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem m = (ToolStripMenuItem)sender;
            MemBookmark bm = (MemBookmark)m.Tag;
            // The configured browser's executable is launched with the bookmark url; any other
            // setting opens the url through the shell, and only that path catches errors and shows
            // a message.
            switch (Configuration.myDefaultBrowser)
            {
                case Browser_type.IE:
                    APIWrapper.WinExec(Configuration.IEExePath + " " + quoteUrlArg(bm._data.url), 5);
                    break;
                case Browser_type.Firefox:
                    APIWrapper.WinExec(Configuration.FFExePath + " " + quoteUrlArg(bm._data.url), 5);
                    break;
                case Browser_type.Chrome:
                    APIWrapper.WinExec(Configuration.chromeExePath + " " + quoteUrlArg(bm._data.url), 5);
                    break;
                default:
                    try
                    {
                        Process.Start(bm._data.url);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(LanguageUtil.translate("打开书签失败，请检查书签地址格式"), LanguageUtil.translate("提示"),MessageBoxButtons.OK,MessageBoxIcon.Error);
                    }
                    break;
            }
        }
        #endregion

        private void mi_personSetting_Click(object sender, EventArgs e)
        {
            // Forwards to the personal settings menu item so both entries share one handler.
            this.personalSettingToolStripMenuItem.PerformClick();
        }

        private void ll_refreshRssNav_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The tree is refreshed on a background thread so the UI stays responsive and the
            // thread does not keep the process alive on exit.
            Thread_refreshRssNavTree task = new Thread_refreshRssNavTree();
            new Thread(new ThreadStart(task.run)) { IsBackground = true }.Start();
        }

        private void mi_detail_Click(object sender, EventArgs e)
        {
            lv_bookmark.View = View.Details;
            mi_detail.Checked = true;
            mi_large.Checked = false;
            mi_tile.Checked = false;

            // The first three images are kept and every later image is removed, working from the
            // end so the remaining indexes stay valid. Example: with 10 images, indexes 9 down to
            // 3 are removed and 0 to 2 stay.
            for (int j = imageList_large.Images.Count - 1; j >= 3; j--)
            {
                imageList_large.Images.RemoveAt(j);
            }
            foreach (ListViewItem item in lv_bookmark.Items)
            {
                if (item.Tag.GetType() == typeof(MemBookmark))
                {
                    MemBookmark mb = (MemBookmark)item.Tag;
                    // In details view no thumbnails are used: private bookmarks take image 1 and
                    // any other share setting takes image 2.
                    if (mb._data.share == (int)ShareType.Only_Me)
                    {
                        item.ImageIndex = 1;
                    }
                    else
                    {
                        item.ImageIndex = 2;
                    }
                }
            }
        }

        private void mi_large_Click(object sender, EventArgs e)
        {
            lv_bookmark.View = View.LargeIcon;
            mi_large.Checked = true;
            mi_detail.Checked = false;
            mi_tile.Checked = false;

            // true lets the thumbnail workers reuse earlier snapshots; the refresh button passes
            // false.
            this.startRefreshSnap(true);
        }

        private void mi_tile_Click(object sender, EventArgs e)
        {
            lv_bookmark.View = View.Tile;
            mi_tile.Checked = true;
            mi_large.Checked = false;
            mi_detail.Checked = false;

            this.startRefreshSnap(true);
        }

        private void btn_viewSnap_Click(object sender, EventArgs e)
        {
            // The view buttons go through the matching menu items, so the view and check marks are
            // set in one place, and then set the dropdown's label.
            mi_large.PerformClick();
            btn_listviewStyle.Text = "缩略图";
        }

        private void btn_viewTile_Click(object sender, EventArgs e)
        {
            mi_tile.PerformClick();
            btn_listviewStyle.Text = "平铺";
        }

        private void btn_viewDetail_Click(object sender, EventArgs e)
        {
            mi_detail.PerformClick();
            btn_listviewStyle.Text = "详细信息";
        }

        private void btn_refreshSnap_Click(object sender, EventArgs e)
        {
            // Details view has no thumbnails, so a refresh there does nothing.
            if (lv_bookmark.View == View.Details)
            {
                return;
            }
            this.startRefreshSnap(false);            
        }
        private void startRefreshSnap(bool reuseOldSnap)
        {
            if (lv_bookmark.View == View.Details)
            {
                return;
            }
            // Trims the image list back to the first three entries and resets every bookmark item
            // to image 1 until new thumbnails arrive.
            for (int i = imageList_large.Images.Count - 1; i >= 3; i--)
            {
                imageList_large.Images.RemoveAt(i);
            }
            foreach (ListViewItem item in lv_bookmark.Items)
            {
                if (item.Tag.GetType() == typeof(MemBookmark))
                {
                    item.ImageIndex = 1;
                }
            }
            // Running thumbnail threads are aborted before new ones are put in the same slots.
            foreach (Thread t in m_thdSub_getWebThumbnails)
            {
                if (t != null && t.IsAlive)
                {
                    t.Abort();
                }
            }

            // One background worker is started per array slot, each given its slot index and the
            // reuse flag.
            for (int i = 0; i < m_thdSub_getWebThumbnails.Length; i++)
            {
                Thread_getWebThumbnail getWebThumbnail = new Thread_getWebThumbnail(i, reuseOldSnap, 120, 120, 640, 640);
                m_thdSub_getWebThumbnails[i] = new Thread(new ThreadStart(getWebThumbnail.loading));
                m_thdSub_getWebThumbnails[i].IsBackground = true;
                m_thdSub_getWebThumbnails[i].Start();
            }
        }

        private void txt_wordToSearch_MouseDown(object sender, MouseEventArgs e)
        {
            // When the box shows the engine name as a placeholder, a click clears it; otherwise
            // the current text is focused and selected.
            if (txt_wordToSearch.Text==currentSearchEngine._name)
            {
                txt_wordToSearch.Text = "";
            }
            else
            {
                txt_wordToSearch.Focus();
                txt_wordToSearch.SelectAll();
            }            
        }

        private void txt_wordToSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // The trimmed query is appended directly to the engine's _preurl and opened like a
            // bookmark. The shell path here has no error handling. Keys other than a non-empty
            // Return go to the form's OnKeyDown.
            if (currentSearchEngine != null && txt_wordToSearch.Text.Trim() != "" && e.KeyCode == Keys.Return)
            {
                string url = currentSearchEngine._preurl + txt_wordToSearch.Text.Trim();
                switch (Configuration.myDefaultBrowser)
                {
                    case Browser_type.IE:
                        APIWrapper.WinExec(Configuration.IEExePath + " " + quoteUrlArg(url), 5);
                        break;
                    case Browser_type.Firefox:
                        APIWrapper.WinExec(Configuration.FFExePath + " " + quoteUrlArg(url), 5);
                        break;
                    case Browser_type.Chrome:
                        APIWrapper.WinExec(Configuration.chromeExePath+ " " + quoteUrlArg(url), 5);
                        break;
                    default:
                        Process.Start(url);
                        break;
                }
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        private void txt_wordToSearch_Leave(object sender, EventArgs e)
        {
            // Leaving an empty box puts the engine name back as the placeholder.
            if (txt_wordToSearch.Text=="")
            {
                txt_wordToSearch.Text = currentSearchEngine._name;
            }
        }

        private void mi_newFriend_Click(object sender, EventArgs e)
        {
            FrmFindUser frm = new FrmFindUser();
            frm.ShowDialog(this);
        }

        private void mi_newFriendGroup_Click(object sender, EventArgs e)
        {
            // Both new-group menu entries end up in addFriendGroup through mi_newFriendGroup.
            this.addFriendGroup();
        }

        private void newFriendGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.mi_newFriendGroup.PerformClick();
        }

        private void ll_refreshFriend_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The friend list is reloaded on a background thread, like the RSS tree refresh.
            Thread_refreshFriendList task = new Thread_refreshFriendList();
            new Thread(new ThreadStart(task.run)) { IsBackground = true }.Start();
        }

        private void mi_shareBookmark_Click(object sender, EventArgs e)
        {
            // The first selected item must be a bookmark; otherwise the user is asked to select
            // one and nothing changes.
            if (lv_bookmark.SelectedItems.Count == 0 || !(lv_bookmark.SelectedItems[0].Tag is MemBookmark))
            {
                MessageBox.Show("请至少选择一个书签","提示");
                return;
            }
            MemBookmark firstBm = (MemBookmark)lv_bookmark.SelectedItems[0].Tag;
            // The first bookmark's share state decides the direction for the whole selection, and
            // selected items that are not bookmarks are skipped. Example: if the first is Only_Me
            // and the second is already WithAnybody, both end up WithAnybody with image 2.
            if (firstBm._data.share == (int)ShareType.Only_Me)
            {
                foreach (ListViewItem item in lv_bookmark.SelectedItems)
                {
                    if (item.Tag.GetType() == typeof(MemBookmark))
                    {
                        MemBookmark bm = (MemBookmark)item.Tag;
                        MemUtil.shareBookmark(bm, (int)ShareType.WithAnybody);
                        item.ImageIndex = 2;
                        item.ForeColor = ConstValue.getObjColor(bm);
                    }
                }
            }
            else if (firstBm._data.share == (int)ShareType.WithAnybody)
            {
                foreach (ListViewItem item in lv_bookmark.SelectedItems)
                {
                    if (item.Tag.GetType() == typeof(MemBookmark))
                    {
                        MemBookmark bm = (MemBookmark)item.Tag;
                        // The reverse direction makes every selected bookmark private again, with
                        // image 1 and the color for its new state.
                        MemUtil.shareBookmark(bm, (int)ShareType.Only_Me);
                        item.ImageIndex = 1;
                        item.ForeColor = ConstValue.getObjColor(bm);
                    }
                }
            }
        }


    }
}
