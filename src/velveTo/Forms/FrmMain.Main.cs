/*
 * Main window: holds the merged in-memory bookmark tree, starts the worker threads at load, hides
 * to the tray on close, and offers the screen updates the threads call. Public update methods
 * check Program.frmMain.InvokeRequired and re-run themselves on the UI thread through Invoke, or
 * BeginInvoke for the progress box. Store loads and updates lock _memPriFoldersRoot while they
 * change it, and the tree refresh prunes deleted objects only when it can take that lock without
 * waiting. Every bookmark and folder keeps one sync status per store, in the order remote, IE,
 * Firefox, Chrome. Edits on the bookmark page go through MemUtil and are followed by
 * updatePrivateFolderTree and updateShowAllBookmarksMenu.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using velveTo.Entities;
using velveTo.Entity;
using velveTo.Enum;
using velveTo.Extentions;
using velveTo.Helper;
using velveTo.MemEntity;
using velveTo.Properties;
using velveTo.Public;
using velveTo.Threads;
using obbeRa;

namespace velveTo.Forms
{
    /// <summary>
    /// 主窗口：字段、启动、关闭到托盘，以及线程回调的界面方法
    /// </summary>
    public partial class FrmMain : Form
    {
        /// <summary>
        /// 内存中所有存储地的书签合并后的根文件夹（data为空）
        /// </summary>
        public MemPriFolder _memPriFoldersRoot = new MemPriFolder(null);
        /// <summary>
        /// When true there is no logged-in user; the remote store then counts as unused, and the
        /// remote and personal-settings controls are disabled.
        /// </summary>
        public bool m_isOffLineUse;
        public bool m_isUserOnline = false;
        /// <summary>
        /// Set only by mi_exit_Click; until then, closing the window only hides it to the tray.
        /// </summary>
        private bool m_closeWnd = false;
        /// <summary>
        /// Taken in the constructor; if the constructor runs without a current context, a new
        /// WinForms context is created.
        /// </summary>
        private SynchronizationContext m_synchronizationContext;
        private List<FrmChat> m_frmChats = new List<FrmChat>();
        private Icon m_IconOnline = Resources.icon_online;
        private Icon m_IconOffline = Resources.icon_offline;
        private Font regularFont, boldFont;
        private SearchEngine currentSearchEngine;
        private DateTime topicTime = DateTime.Now;
        private int uCallBackMsg;
        private bool runningFullScreenApp = false;
        private bool dontBotherMe = false;
        private Thread m_thdSub_commWithRemote, m_thdSub_processLocalMsg, m_thdSub_loadFriendTopics, m_thdSub_loadFriendSharedBKs;
        private Thread m_thdSub_loadNotesByTag, m_thdSub_loadNotesByTime, m_thdSub_loadRssData;
        /// <summary>
        /// Sized from Configuration.maxSnapThreads in the constructor; stopAllThread aborts each
        /// slot.
        /// </summary>
        private Thread[] m_thdSub_getWebThumbnails;
        /// <summary>
        /// Number of background tasks currently reported busy; the busy indicator shows while it is
        /// above zero.
        /// </summary>
        private int m_busyCount = 0;
        /// <summary>
        /// Non-null only while the progress box is open; showProcessDlg uses it to keep a single
        /// box.
        /// </summary>
        private Form m_processDlg;
        private Label lb_processInfo;
        /// <summary>
        /// Time of the last progress text forwarded from a worker thread, used to drop updates that
        /// come too close together.
        /// </summary>
        private DateTime m_lastInfoTime = DateTime.MinValue;
        // 详细信息栏中正在编辑的书签或文件夹
        private object m_currentObj;
        /// <summary>
        /// Index order matches each object's status array and usedStores, so storeNames[i] names
        /// store i.
        /// </summary>
        private static readonly string[] storeNames = { "远程", "IE", "Firefox", "Chrome" };

        public FrmMain(bool isOffLineUse)
        {
            InitializeComponent();
            m_isOffLineUse = isOffLineUse;
            m_synchronizationContext = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
            m_thdSub_getWebThumbnails = new Thread[Configuration.maxSnapThreads];
            // Copies of the list font: lv_rss shows read items with the regular copy and unread
            // items with the bold copy.
            regularFont = new Font(lv_rss.Font, FontStyle.Regular);
            boldFont = new Font(lv_rss.Font, FontStyle.Bold);
            this.Icon = Resources.icon_app;
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // 设计时的分隔位置在Mono下随窗口缩放丢失，这里再设一次
            splitContainer_bookmark.SplitterDistance = splitContainer_rss.SplitterDistance = splitContainer_friend.SplitterDistance = 220;
            splitContainer_rssItem.SplitterDistance = 200;
            // Layout and menus are built before any thread starts, so the callbacks find the
            // controls ready.
            fixComponentSize();
            initSearchEngineMenu();
            initLanguageMenu();
            notifyIcon.Icon = m_IconOffline;
            notifyIcon.Visible = true;
            updateWndTitle();
            tv_bookmark.Sorted = tv_friends.Sorted = Configuration.sortItem;
            lv_bookmark.Sorting = Configuration.sortItem ? SortOrder.Ascending : SortOrder.None;
            // 离线使用时没有当前用户：远程存储和个人设置不可用
            btnLoadRemote.Enabled = btnUpdateRemote.Enabled = personalSettingToolStripMenuItem.Enabled = !m_isOffLineUse;
            // Creates the root tree node that updatePrivateFolderTree reads as Nodes[0]; it must
            // run before any store thread refreshes the tree.
            initPrivateBookmarkTab();
            RegisterAppBar(true);

            // The RSS tree is refreshed in both modes, but notes and friends need the logged-in
            // user and run only online.
            runBackground(new Thread_refreshRssNavTree().run);
            if (!m_isOffLineUse)
            {
                txt_status.Text = Program.currentUser.status;
                runBackground(new Thread_refreshNoteList().run);
                runBackground(new Thread_refreshFriendList().run);
                setOnline();
            }
            else
            {
                txt_status.Enabled = false;
            }
            // All auto-loads share one background thread, so the stores load one after another and
            // not in parallel.
            runBackground(autoLoadStores);
        }

        // 启动时载入设置为自动载入的收藏夹，依次进行
        private void autoLoadStores()
        {
            if (Configuration.autoLoadIE && Configuration.useIE)
            {
                // A store is auto-loaded only when it is both enabled and set to auto-load; the
                // remote store also needs an online session.
                new Thread_loadUpdateIEBookmarks().load();
            }
            if (Configuration.autoLoadFF && Configuration.useFirefox)
            {
                new Thread_loadUpdateFFBookmarks().load();
            }
            if (Configuration.autoLoadChrome && Configuration.useChrome)
            {
                loadUpdateChrome(true);
            }
            if (Configuration.autoLoadRemote && Configuration.useRemote && !m_isOffLineUse)
            {
                new Thread_loadUpdateRemoteBookmarks().load();
            }
        }

        private void runBackground(ThreadStart work)
        {
            // Background threads do not keep the process running after the main window has closed.
            new Thread(work) { IsBackground = true }.Start();
        }

        // Chrome没有单独的线程类，与其它收藏夹的线程做同样的步骤
        private void loadUpdateChrome(bool load)
        {
            // Runs on a worker thread. BeginInvoke queues the progress box without waiting, and
            // the lock keeps other store threads off the tree while the Chrome data is read or
            // written.
            BeginInvoke(new MethodInvoker(showProcessDlg));
            lock (_memPriFoldersRoot)
            {
                try
                {
                    if (load)
                    {
                        ChromeUtil.loadData(_memPriFoldersRoot);
                    }
                    else
                    {
                        ChromeUtil.updateData(_memPriFoldersRoot);
                    }
                }
                catch (Exception ex)
                {
                    // An error is reported from the worker thread and the step is skipped, but the
                    // tree is still refreshed and the box closed below.
                    MessageBox.Show(LanguageUtil.translate(load ? "读取Chrome收藏夹出错" : "更新Chrome收藏夹出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            // Called after the lock is released, so the refresh's TryEnter can succeed and prune
            // deleted objects.
            updatePrivateFolderTree();
            updateShowAllBookmarksMenu();
            hideProcessDlg();
        }

        private void initSearchEngineMenu()
        {
            // Each engine pairs a display name with the URL prefix a search word is appended to.
            SearchEngine[] engines = { new SearchEngine("百度", "http://www.baidu.com/s?wd="),
                new SearchEngine("Google", "http://www.google.com/search?q="), new SearchEngine("Bing", "http://www.bing.com/search?q=") };
            List<string> names = new List<string>();
            foreach (SearchEngine se in engines)
            {
                names.Add(se._name);
            }
            // The saved setting is matched against the display names; the chosen menu item's Tag
            // holds its engine, which is read back below.
            ToolStripMenuItem selected = fillCheckMenu(btn_search, names, engines, Configuration.searchEngine, seMenuItem_CheckedChanged);
            currentSearchEngine = (SearchEngine)selected.Tag;
            txt_wordToSearch.Text = currentSearchEngine._name;
        }

        // 简体中文，以及程序目录下Languages中有词典的语言
        private void initLanguageMenu()
        {
            List<string> names = new List<string>();
            names.Add("简体中文");
            // Each .txt file in the Languages folder adds one menu entry named after the file, so
            // English.txt adds "English".
            DirectoryInfo di = new DirectoryInfo(Path.Combine(Application.StartupPath, "Languages"));
            if (di.Exists)
            {
                foreach (FileInfo fi in di.GetFiles("*.txt"))
                {
                    names.Add(Path.GetFileNameWithoutExtension(fi.Name));
                }
            }
            fillCheckMenu(selectLanguageToolStripMenuItem, names, null, Configuration.language, languageMenuItem_CheckedChanged);
        }

        /// <summary>
        /// Adds one checkable item per name and checks the one named like the saved setting (else
        /// the first); the handler is attached afterwards, so nothing is saved at start.
        /// </summary>
        private ToolStripMenuItem fillCheckMenu(ToolStripDropDownItem parent, List<string> names, object[] tags, string saved, EventHandler handler)
        {
            // names must not be empty, because selected is used after the loop. The first item is
            // taken as a default and then replaced by each item whose name equals saved. For names
            // A, B, C with saved "B", B is checked; with saved "X", A stays checked; if a name
            // appears twice, the last match wins.
            ToolStripMenuItem selected = null;
            for (int i = 0; i < names.Count; i++)
            {
                ToolStripMenuItem mi = new ToolStripMenuItem(names[i]);
                // tags, when given, must line up index by index with names.
                mi.Tag = tags == null ? null : tags[i];
                mi.CheckOnClick = true;
                parent.DropDownItems.Add(mi);
                if (selected == null || names[i] == saved)
                {
                    selected = mi;
                }
            }
            selected.Checked = true;
            foreach (ToolStripMenuItem mi in parent.DropDownItems)
            {
                mi.CheckedChanged += handler;
            }
            return selected;
        }

        #region 关闭与退出
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 关闭窗口只是隐藏到托盘，退出菜单才真正结束程序
            if (!m_closeWnd)
            {
                // Cancelling the close keeps the form and its threads alive while the window is
                // hidden.
                e.Cancel = true;
                this.Hide();
                return;
            }
            // Real shutdown: marks the user offline, stops the threads, then removes the app bar
            // and the tray icon.
            m_isUserOnline = false;
            stopAllThread();
            RegisterAppBar(false);
            notifyIcon.Visible = false;
        }

        private void mi_exit_Click(object sender, EventArgs e)
        {
            m_closeWnd = true;
            this.Close();
        }

        /// <summary>
        /// Covers the seven named worker-thread fields and every thumbnail slot; threads started
        /// through runBackground are not stored and are not aborted here.
        /// </summary>
        public void stopAllThread()
        {
            MiscUtil.abortThread(m_thdSub_commWithRemote);
            MiscUtil.abortThread(m_thdSub_processLocalMsg);
            MiscUtil.abortThread(m_thdSub_loadFriendTopics);
            MiscUtil.abortThread(m_thdSub_loadFriendSharedBKs);
            MiscUtil.abortThread(m_thdSub_loadNotesByTag);
            MiscUtil.abortThread(m_thdSub_loadNotesByTime);
            MiscUtil.abortThread(m_thdSub_loadRssData);
            foreach (Thread t in m_thdSub_getWebThumbnails)
            {
                MiscUtil.abortThread(t);
            }
        }

        private void mi_clearMem_Click(object sender, EventArgs e)
        {
            MemUtil.delMemObjIfNeeded();
            // Rebuilds the tree and menu before forcing a collection, so the nodes and items tied
            // to dropped objects can be collected too.
            updatePrivateFolderTree();
            updateShowAllBookmarksMenu();
            GC.Collect();
        }
        #endregion

        #region 托盘图标
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // 有待处理的消息时先处理消息（图标在闪烁）
            if (Program._messageManager._msgs.Count > 0)
            {
                processOldestMessage();
            }
            else
            {
                showMainWnd();
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showMainWnd();
        }

        private void showMainWnd()
        {
            // Show undoes the tray hiding, the state change restores a minimized window, and
            // Activate brings it to the front.
            this.Show();
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
        }

        public void setBlinkIcon(Boolean enable, Boolean online)
        {
            // Uses Invoke, so the calling thread waits until the icon has changed.
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new setBlinkIconHandler(setBlinkIcon), new object[] { enable, online });
                return;
            }
            // While enabled, timer_blink swaps the icon on each tick; disabling stops it and sets
            // the online or offline icon, assigning it only when it differs.
            timer_blink.Enabled = enable;
            if (!enable)
            {
                Icon icon = online ? m_IconOnline : m_IconOffline;
                if (notifyIcon.Icon != icon)
                {
                    notifyIcon.Icon = icon;
                }
            }
        }

        private void timer_blink_Tick(object sender, EventArgs e)
        {
            // Each tick alternates between the message icon and the blank icon, which makes the
            // tray icon blink.
            notifyIcon.Icon = (notifyIcon.Icon == Resources.icon_message) ? Resources.icon_blank : Resources.icon_message;
        }

        public void updateWndTitle()
        {
            string title = "XXMark";
            if (m_isOffLineUse || Program.currentUser == null)
            {
                title += " - " + LanguageUtil.translate("离线使用");
            }
            else
            {
                User u = Program.currentUser;
                // The nick is preferred, with the name used when the nick is empty, and a
                // non-blank status follows in brackets: for example, nick "Ann" with status "busy"
                // gives "XXMark - Ann(busy)".
                title += " - " + (String.IsNullOrEmpty(u.nick) ? u.name : u.nick);
                if (u.status != null && u.status.Trim() != "")
                {
                    title += "(" + u.status.Trim() + ")";
                }
            }
            this.Text = title;
            // NotifyIcon.Text throws for text longer than 63 characters, so longer titles are cut
            // to their first 63.
            notifyIcon.Text = title.Length > 63 ? title.Substring(0, 63) : title;
        }
        #endregion

        #region 后台状态与处理进度
        public void setBackgroundBusy(Boolean busy)
        {
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new setBackgroundBusyHandler(setBackgroundBusy), new object[] { busy });
                return;
            }
            // For example, two tasks start (count 2), one ends (1, still shown) and the other ends
            // (0, hidden); an extra false stays at 0.
            m_busyCount = Math.Max(0, m_busyCount + (busy ? 1 : -1));
            pb_busy.Visible = m_busyCount > 0;
        }

        /// <summary>
        /// A box shown while a store thread works on the bookmarks, the main window disabled meanwhile;
        /// the threads open it with BeginInvoke and close it with hideProcessDlg. It is not modal and
        /// sits low, so the message boxes the threads show stay reachable.
        /// </summary>
        public void showProcessDlg()
        {
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.BeginInvoke(new showProcessDlgHandler(showProcessDlg));
                return;
            }
            // A second request while a box is open does nothing, so overlapping store threads
            // share one box.
            if (m_processDlg != null)
            {
                return;
            }
            Form dlg = new Form();
            dlg.Text = LanguageUtil.translate("请稍候");
            dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
            dlg.ControlBox = false;
            dlg.ShowInTaskbar = false;
            dlg.StartPosition = FormStartPosition.Manual;
            dlg.ClientSize = new Size(360, 64);
            // Centred on the main window and placed 40 pixels above its bottom edge: with Left
            // 100, Width 800 and a dialog 360 wide, x = 100 + 220 = 320.
            dlg.Location = new Point(Left + (Width - dlg.Width) / 2, Bottom - dlg.Height - 40);
            lb_processInfo = new Label();
            lb_processInfo.Dock = DockStyle.Fill;
            lb_processInfo.TextAlign = ContentAlignment.MiddleCenter;
            lb_processInfo.Text = LanguageUtil.translate("正在处理收藏夹...");
            ProgressBar pb = new ProgressBar();
            pb.Dock = DockStyle.Bottom;
            pb.Style = ProgressBarStyle.Marquee;
            dlg.Controls.Add(lb_processInfo);
            dlg.Controls.Add(pb);
            m_processDlg = dlg;
            // Disabling the main window blocks edits to the tree while a thread works on it;
            // Show(this) makes the box owned by the main window.
            this.Enabled = false;
            dlg.Show(this);
        }

        public void hideProcessDlg()
        {
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new hideProcessDlgHandler(hideProcessDlg));
                return;
            }
            if (m_processDlg != null)
            {
                // The fields are cleared before Close, so later progress updates find no label and
                // a later showProcessDlg opens a new box.
                Form dlg = m_processDlg;
                m_processDlg = null;
                lb_processInfo = null;
                dlg.Close();
                this.Enabled = true;
            }
        }

        public void updateProcessInfo(String info)
        {
            if (Program.frmMain.InvokeRequired)
            {
                // 间隔太短的进度信息不再显示
                if ((DateTime.Now - m_lastInfoTime).TotalMilliseconds < ConstValue.min_msg_interval)
                {
                    return;
                }
                m_lastInfoTime = DateTime.Now;
                Program.frmMain.Invoke(new updateProcessInfoHandler(updateProcessInfo), new object[] { info });
                return;
            }
            // When no box is open the text is ignored.
            if (lb_processInfo != null)
            {
                lb_processInfo.Text = info;
            }
        }
        #endregion

        #region 收藏夹页
        public void initPrivateBookmarkTab()
        {
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new initPrivateBookmarkTabHandler(initPrivateBookmarkTab));
                return;
            }
            tv_bookmark.Nodes.Clear();
            TreeNode root = new TreeNode(LanguageUtil.translate("我的收藏夹"));
            // The root node stands for the merged root, whose data is null, so it cannot be
            // edited, deleted or dragged.
            root.Tag = _memPriFoldersRoot;
            tv_bookmark.Nodes.Add(root);
            updatePrivateFolderTree();
            updateShowAllBookmarksMenu();
        }

        /// <summary>
        /// Rebuilds the folder tree from _memPriFoldersRoot, keeps the selected folder, shows its
        /// content and the counts in the status bar.
        /// </summary>
        public void updatePrivateFolderTree()
        {
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new updatePrivateFolderTreeHandler(updatePrivateFolderTree));
                return;
            }
            // What every store has deleted leaves memory here, at start and after each load or update
            // (not while a store thread holds the tree).
            if (Monitor.TryEnter(_memPriFoldersRoot))
            {
                try
                {
                    MemUtil.delMemObjIfNeeded();
                }
                finally
                {
                    Monitor.Exit(_memPriFoldersRoot);
                }
            }
            TreeNode root = tv_bookmark.Nodes[0];
            // The selection is remembered by object reference because every node is rebuilt; if
            // that folder is no longer in the tree, the root is selected.
            object selected = tv_bookmark.SelectedNode == null ? _memPriFoldersRoot : tv_bookmark.SelectedNode.Tag;
            // counts[0] counts shown folders and counts[1] shown bookmarks, both leaving out
            // objects removed from every store in use.
            int[] counts = new int[2];
            tv_bookmark.BeginUpdate();
            root.Nodes.Clear();
            fillFolderNode(root, _memPriFoldersRoot, counts);
            root.Expand();
            tv_bookmark.EndUpdate();
            bookmark_count.Text = ConstValue.generateProcessInfo(counts[0], counts[1]);
            TreeNode selNode = findFolderNode(tv_bookmark.Nodes, selected) ?? root;
            // Setting a different node raises AfterSelect, which shows its content; when the node
            // is unchanged no event fires, so the content is shown here.
            if (tv_bookmark.SelectedNode != selNode)
            {
                tv_bookmark.SelectedNode = selNode;
            }
            else
            {
                showFolderContent((MemPriFolder)selNode.Tag);
            }
        }

        private void fillFolderNode(TreeNode node, MemPriFolder folder, int[] counts)
        {
            foreach (MemPriFolder f in folder.subFolders)
            {
                // A folder removed from every used store is skipped with its whole subtree, so
                // nothing inside it is counted or shown.
                if (isRemovedFromAllStores(f.status))
                {
                    continue;
                }
                counts[0]++;
                TreeNode n = new TreeNode(f.data.name);
                n.Tag = f;
                n.ForeColor = ConstValue.getObjColor(f);
                node.Nodes.Add(n);
                fillFolderNode(n, f, counts);
            }
            foreach (MemBookmark bm in folder.bookmarks)
            {
                if (!isRemovedFromAllStores(bm.status))
                {
                    counts[1]++;
                }
            }
        }

        private TreeNode findFolderNode(TreeNodeCollection nodes, object folder)
        {
            // Depth-first search comparing Tag by reference; returns null when no node carries
            // that object.
            foreach (TreeNode n in nodes)
            {
                if (n.Tag == folder)
                {
                    return n;
                }
                TreeNode found = findFolderNode(n.Nodes, folder);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // 使用中的存储地：远程、IE、Firefox、Chrome（与ConstValue.getObjColor相同）
        private bool[] usedStores()
        {
            // Remote counts only in online use; the order matches storeNames and the status
            // arrays.
            return new bool[] { !m_isOffLineUse && Configuration.useRemote, Configuration.useIE, Configuration.useFirefox, Configuration.useChrome };
        }

        // 在所有使用中的存储地都已删除的对象不再显示
        private bool isRemovedFromAllStores(Syn_status[] status)
        {
            // Returns true only when at least one store is in use and each used store reports
            // Deleted. With IE and Firefox in use and statuses Deleted and something else, the
            // Firefox check returns false; with no store in use, any stays false and the object is
            // still shown.
            bool[] used = usedStores();
            bool any = false;
            for (int i = 0; i < used.Length; i++)
            {
                if (used[i])
                {
                    any = true;
                    if (status[i] != Syn_status.Deleted)
                    {
                        return false;
                    }
                }
            }
            return any;
        }

        private void showFolderContent(MemPriFolder folder)
        {
            lv_bookmark.BeginUpdate();
            lv_bookmark.Items.Clear();
            foreach (MemPriFolder f in folder.subFolders)
            {
                if (!isRemovedFromAllStores(f.status))
                {
                    // Folders use image 0, while bookmarks use image 1 when shared only with the
                    // user and image 2 otherwise.
                    addBookmarkListItem(f.data.name, "", f.data.remark, 0, f);
                }
            }
            foreach (MemBookmark bm in folder.bookmarks)
            {
                if (!isRemovedFromAllStores(bm.status))
                {
                    addBookmarkListItem(bm._data.name, bm._data.url, bm._data.remark, bm._data.share == (int)ShareType.Only_Me ? 1 : 2, bm);
                }
            }
            lv_bookmark.EndUpdate();
            // Showing a folder resets the detail panel to that folder until a list item is
            // selected.
            setCurrentObj(folder);
            startRefreshSnap(true);
        }

        private void addBookmarkListItem(string name, string url, string remark, int imageIndex, object tag)
        {
            ListViewItem item = new ListViewItem(name, imageIndex);
            item.SubItems.Add(url);
            item.SubItems.Add(remark);
            item.Tag = tag;
            item.ForeColor = ConstValue.getObjColor(tag);
            item.ToolTipText = name + "\n" + url;
            lv_bookmark.Items.Add(item);
        }

        // 在详细信息栏和状态栏中显示对象（根文件夹不能修改）
        private void setCurrentObj(object obj)
        {
            m_currentObj = obj;
            MemBookmark bm = obj as MemBookmark;
            MemPriFolder f = obj as MemPriFolder;
            // The merged root has no data, so only real folders and bookmarks can be edited.
            bool editable = bm != null || (f != null && f.data != null);
            txt_objTitle.Text = bm != null ? bm._data.name : (editable ? f.data.name : "");
            txt_objUrl.Text = bm != null ? bm._data.url : "";
            txt_objRemark.Text = bm != null ? bm._data.remark : (editable ? f.data.remark : "");
            txt_objUrl.Enabled = bm != null;
            txt_objTitle.Enabled = txt_objRemark.Enabled = btnUpdate.Enabled = editable;
            string text = editable ? txt_objTitle.Text : "";
            if (editable)
            {
                Syn_status[] status = bm != null ? bm.status : f.status;
                bool[] used = usedStores();
                for (int i = 0; i < used.Length; i++)
                {
                    if (used[i])
                    {
                        // Appends two spaces, the store name, a colon and the status text for each
                        // used store; with IE and Chrome in use this adds two such parts after the
                        // title.
                        text += "  " + storeNames[i] + ":" + ConstValue.getStatusDesc(status[i]);
                    }
                }
            }
            current_bkobj.Text = text;
        }

        private void selectListItem(object obj)
        {
            // Selects every item whose Tag is this object by reference, without clearing items
            // already selected.
            foreach (ListViewItem item in lv_bookmark.Items)
            {
                if (item.Tag == obj)
                {
                    item.Selected = true;
                    item.EnsureVisible();
                }
            }
        }

        private void tv_bookmark_AfterSelect(object sender, TreeViewEventArgs e)
        {
            showFolderContent((MemPriFolder)e.Node.Tag);
        }

        private void tv_bookmark_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                tv_bookmark.SelectedNode = e.Node;
            }
        }

        private void lv_bookmark_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lv_bookmark.SelectedItems.Count > 0)
            {
                // A selected list item takes precedence; otherwise the panel falls back to the
                // selected tree folder.
                setCurrentObj(lv_bookmark.SelectedItems[0].Tag);
            }
            else if (tv_bookmark.SelectedNode != null)
            {
                setCurrentObj(tv_bookmark.SelectedNode.Tag);
            }
        }

        // 双击文件夹进入该文件夹，双击书签用选定的浏览器打开
        private void lv_bookmark_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lv_bookmark.SelectedItems.Count != 1)
            {
                return;
            }
            object obj = lv_bookmark.SelectedItems[0].Tag;
            if (obj is MemPriFolder)
            {
                // Selecting the folder's node raises AfterSelect, which fills the list with that
                // folder's content.
                tv_bookmark.SelectedNode = findFolderNode(tv_bookmark.Nodes, obj);
            }
            else
            {
                // Reuses the bookmark menu handler by passing it a new menu item whose Tag is the
                // bookmark.
                bookmarkMenu_Click(new ToolStripMenuItem() { Tag = obj }, e);
            }
        }

        private void lv_bookmark_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                deleteBookmarkObjs(false);
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // The double-click handler reads only the selection, so the event arguments made
                // up here only fill the parameter.
                lv_bookmark_MouseDoubleClick(sender, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Applies the panel's text to the object last shown there; the root folder and other
            // objects return without changes.
            object obj = m_currentObj;
            try
            {
                if (obj is MemBookmark)
                {
                    MemUtil.modifyBookmark((MemBookmark)obj, txt_objTitle.Text.Trim(), txt_objUrl.Text.Trim(), txt_objRemark.Text.Trim());
                }
                else if (obj is MemPriFolder && ((MemPriFolder)obj).data != null)
                {
                    MemUtil.modifyFolder((MemPriFolder)obj, txt_objTitle.Text.Trim(), txt_objRemark.Text.Trim());
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // On an error nothing is refreshed, and the panel keeps the text the user typed.
                MessageBox.Show(ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            updatePrivateFolderTree();
            updateShowAllBookmarksMenu();
            // After the rebuild the edited item is selected again, and its list item is found by
            // reference.
            selectListItem(obj);
        }

        private void mi_newFolder_Click(object sender, EventArgs e)
        {
            MemPriFolder parent = tv_bookmark.SelectedNode == null ? _memPriFoldersRoot : (MemPriFolder)tv_bookmark.SelectedNode.Tag;
            string name = ConstValue.DEFAULT_FOLDER_NAME;
            // Tries the default name, then "(2)", "(3)" and so on among the siblings: if the
            // default name and its "(2)" form are taken, the folder gets the "(3)" form. Siblings
            // marked deleted still take part in the check.
            for (int i = 2; parent.subFolders.Exists(f => f.data.name == name); i++)
            {
                name = ConstValue.DEFAULT_FOLDER_NAME + "(" + i + ")";
            }
            PrivateFolder data = new PrivateFolder();
            // In offline use there is no current user, so the uid is 0.
            data.uid = Program.currentUser == null ? 0 : Program.currentUser.id;
            data.name = name;
            data.remark = "";
            // A folder created directly under the merged root gets no parent id.
            data.pid = parent.data == null ? (int?)null : parent.data.id;
            MemPriFolder folder = new MemPriFolder(parent);
            folder.data = data;
            for (int i = 0; i < ConstValue.STORE_COUNT; i++)
            {
                // The folder is marked as new in every store slot, so each store's update creates
                // it.
                folder.status[i] = Syn_status.Need_New;
            }
            parent.subFolders.Add(folder);
            updatePrivateFolderTree();
            updateShowAllBookmarksMenu();
            // The new folder is selected and its title focused, so the user can rename it and
            // apply the change with btnUpdate.
            selectListItem(folder);
            txt_objTitle.Focus();
            txt_objTitle.SelectAll();
        }

        private void mi_deleteBookmark_Click(object sender, EventArgs e)
        {
            // When the context menu was opened on the tree, the selected folder is deleted;
            // otherwise the selected list items are.
            deleteBookmarkObjs(cm_bookmark.SourceControl == tv_bookmark);
        }

        // 删除选中的文件夹（树）或列表中选中的对象：只标记删除，更新收藏夹时写回
        private void deleteBookmarkObjs(bool fromTree)
        {
            List<object> objs = new List<object>();
            if (fromTree)
            {
                // The root node has no parent and cannot be deleted.
                if (tv_bookmark.SelectedNode != null && tv_bookmark.SelectedNode.Parent != null)
                {
                    objs.Add(tv_bookmark.SelectedNode.Tag);
                }
            }
            else
            {
                foreach (ListViewItem item in lv_bookmark.SelectedItems)
                {
                    objs.Add(item.Tag);
                }
            }
            // With nothing selected, the confirmation is skipped because of short-circuit
            // evaluation.
            if (objs.Count == 0 || MessageBox.Show(LanguageUtil.translate("确实要删除选中的对象？"), LanguageUtil.translate("确认"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }
            foreach (object obj in objs)
            {
                if (obj is MemPriFolder)
                {
                    MemUtil.delFolder((MemPriFolder)obj);
                }
                else
                {
                    MemUtil.delBookmark((MemBookmark)obj);
                }
            }
            updatePrivateFolderTree();
            updateShowAllBookmarksMenu();
        }

        private void tv_bookmark_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = (TreeNode)e.Item;
            // The root cannot be dragged.
            if (node.Parent != null)
            {
                // Uses the same List<object> payload as a list drag, so both sources share one
                // DragOver and DragDrop path.
                DoDragDrop(new List<object>() { node.Tag }, DragDropEffects.Move);
            }
        }

        private void lv_bookmark_ItemDrag(object sender, ItemDragEventArgs e)
        {
            List<object> objs = new List<object>();
            foreach (ListViewItem item in lv_bookmark.SelectedItems)
            {
                objs.Add(item.Tag);
            }
            DoDragDrop(objs, DragDropEffects.Move);
        }

        private void tv_bookmark_DragOver(object sender, DragEventArgs e)
        {
            TreeNode node = tv_bookmark.GetNodeAt(tv_bookmark.PointToClient(new Point(e.X, e.Y)));
            // Move is allowed only over a tree node and only for a List<object> payload; anything
            // else is refused.
            e.Effect = (node != null && e.Data.GetDataPresent(typeof(List<object>))) ? DragDropEffects.Move : DragDropEffects.None;
        }

        // 拖到文件夹上：移动文件夹或书签
        private void tv_bookmark_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode node = tv_bookmark.GetNodeAt(tv_bookmark.PointToClient(new Point(e.X, e.Y)));
            if (node == null)
            {
                return;
            }
            // Every tree node, including the root, is tagged with a MemPriFolder, so any node can
            // be a target.
            MemPriFolder target = (MemPriFolder)node.Tag;
            foreach (object obj in (List<object>)e.Data.GetData(typeof(List<object>)))
            {
                // Each object is moved on its own, so a failure is reported and the remaining
                // objects are still moved.
                try
                {
                    if (obj is MemPriFolder)
                    {
                        MemUtil.moveFolder((MemPriFolder)obj, target);
                    }
                    else
                    {
                        MemUtil.moveBookmark((MemBookmark)obj, target);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            updatePrivateFolderTree();
            updateShowAllBookmarksMenu();
        }

        private void btnLoadAll_ButtonClick(object sender, EventArgs e)
        {
            // Each load or update button starts its own background thread; the Chrome buttons wrap
            // loadUpdateChrome in an anonymous delegate.
            runBackground(new Thread_loadUpdateAllBookmarks().load);
        }

        private void btnUpdateAll_ButtonClick(object sender, EventArgs e)
        {
            runBackground(new Thread_loadUpdateAllBookmarks().update);
        }

        private void btnLoadIE_Click(object sender, EventArgs e)
        {
            runBackground(new Thread_loadUpdateIEBookmarks().load);
        }

        private void btnUpdateIE_Click(object sender, EventArgs e)
        {
            runBackground(new Thread_loadUpdateIEBookmarks().update);
        }

        private void btnLoadFF_Click(object sender, EventArgs e)
        {
            runBackground(new Thread_loadUpdateFFBookmarks().load);
        }

        private void btnUpdateFF_Click(object sender, EventArgs e)
        {
            runBackground(new Thread_loadUpdateFFBookmarks().update);
        }

        private void btnLoadChrome_Click(object sender, EventArgs e)
        {
            runBackground(delegate { loadUpdateChrome(true); });
        }

        private void btnUpdateChrome_Click(object sender, EventArgs e)
        {
            runBackground(delegate { loadUpdateChrome(false); });
        }

        private void btnLoadRemote_Click(object sender, EventArgs e)
        {
            runBackground(new Thread_loadUpdateRemoteBookmarks().load);
        }

        private void btnUpdateRemote_Click(object sender, EventArgs e)
        {
            runBackground(new Thread_loadUpdateRemoteBookmarks().update);
        }
        #endregion

        #region 记事、RSS与好友页的刷新
        public void refreshNoteTagList(PrivateNoteTag[] tags)
        {
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new refreshNoteTagListHandler(refreshNoteTagList), new object[] { tags });
                return;
            }
            lv_noteTagList.Items.Clear();
            // Tag为空的是系统标签：所有无标签的记事
            lv_noteTagList.Items.Add(ConstValue.allNoteWithoutTag, 6);
            // tags must not be null; an empty array leaves only the system entry, which has no
            // Tag.
            foreach (PrivateNoteTag tag in tags)
            {
                ListViewItem item = lv_noteTagList.Items.Add(tag.name, 6);
                item.Tag = tag;
            }
        }

        /// <summary>
        /// Node 0 holds the user's own groups, node 1 the public ones; the roots carry their
        /// name as Tag, groups their RssGroup and channels their Rss.
        /// </summary>
        public void refreshRssNavTree(RssGroup[] myRssGroups, RssGroup[] pubRssGroups)
        {
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new refreshRssNavTreeHandler(refreshRssNavTree), new object[] { myRssGroups, pubRssGroups });
                return;
            }
            string[] rootNames = { "我的频道", "公共频道" };
            RssGroup[][] groups = { myRssGroups, pubRssGroups };
            tv_rss.BeginUpdate();
            tv_rss.Nodes.Clear();
            for (int i = 0; i < rootNames.Length; i++)
            {
                TreeNode root = tv_rss.Nodes.Add(LanguageUtil.translate(rootNames[i]));
                // The root's Tag keeps the untranslated name, while its text shows the translated
                // one.
                root.Tag = rootNames[i];
                root.ImageIndex = root.SelectedImageIndex = 9;
                // A null group array or channel array is treated as empty, which gives a root or
                // group with no children.
                foreach (RssGroup g in groups[i] ?? new RssGroup[0])
                {
                    TreeNode gNode = root.Nodes.Add(g.name);
                    gNode.Tag = g;
                    gNode.ImageIndex = gNode.SelectedImageIndex = 9;
                    foreach (Rss r in g.channels ?? new Rss[0])
                    {
                        TreeNode rNode = gNode.Nodes.Add(r.name);
                        rNode.Tag = r;
                        rNode.ImageIndex = rNode.SelectedImageIndex = 10;
                    }
                }
                root.Expand();
            }
            tv_rss.EndUpdate();
        }

        /// <summary>
        /// Shows the unread count in the channel's node; fills the item list only while that
        /// channel is still the selected one. Unread items are bold.
        /// </summary>
        public void refreshRssList(TreeNode rssNode, MemRss memRss)
        {
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new refreshRssListHandler(refreshRssList), new object[] { rssNode, memRss });
                return;
            }
            XmlNodeList items = memRss._xmldoc.DocumentElement.SelectNodes("item");
            int unread = 0;
            foreach (XmlNode item in items)
            {
                // Items without a true "opened" value count as unread: 5 items with 2 opened give
                // the text "name(3)", and 0 unread shows the bare name.
                if (!XmlUtil.getNodeValueAsBoolean(item, "opened"))
                {
                    unread++;
                }
            }
            rssNode.Text = ((Rss)rssNode.Tag).name + (unread > 0 ? "(" + unread + ")" : "");
            // A load that finishes for a channel that is no longer selected only updates that
            // channel's count.
            if (rssNode != tv_rss.SelectedNode)
            {
                return;
            }
            // Records which channel's data the list is showing.
            txt_channelName.Tag = memRss;
            lv_rss.BeginUpdate();
            lv_rss.Items.Clear();
            foreach (XmlNode item in items)
            {
                bool opened = XmlUtil.getNodeValueAsBoolean(item, "opened");
                // Image 12 and the regular font mark read items, image 11 and the bold font unread
                // ones; each row's Tag is its XML item.
                ListViewItem li = new ListViewItem(XmlUtil.getNodeValue(item, "title"), opened ? 12 : 11);
                li.SubItems.Add(XmlUtil.getNodeValueAsDateTime(item, "pubDate").ToString());
                li.Font = opened ? regularFont : boldFont;
                li.Tag = item;
                lv_rss.Items.Add(li);
            }
            lv_rss.EndUpdate();
        }

        public void setTreeNodeText(TreeNode node, String text)
        {
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new setTreeNodeTextHandler(setTreeNodeText), new object[] { node, text });
                return;
            }
            node.Text = text;
        }

        /// <summary>
        /// Groups are the top nodes (Tag FriendGroup), friends below them (Tag FriendInfo).
        /// </summary>
        public void refreshFriendList(FriendGroup[] friendGroups)
        {
            if (Program.frmMain.InvokeRequired)
            {
                Program.frmMain.Invoke(new refreshFriendListHandler(refreshFriendList), new object[] { friendGroups });
                return;
            }
            tv_friends.BeginUpdate();
            tv_friends.Nodes.Clear();
            // friendGroups must not be null. A friend's text is the remark, followed by the
            // trimmed status in brackets when it is not blank.
            foreach (FriendGroup g in friendGroups)
            {
                TreeNode gNode = tv_friends.Nodes.Add(g.name);
                gNode.Tag = g;
                gNode.ImageIndex = gNode.SelectedImageIndex = 0;
                foreach (FriendInfo fi in g.friends ?? new FriendInfo[0])
                {
                    string text = fi.remark;
                    if (fi.friend != null && fi.friend.status != null && fi.friend.status.Trim() != "")
                    {
                        text += "(" + fi.friend.status.Trim() + ")";
                    }
                    TreeNode node = gNode.Nodes.Add(text);
                    node.Tag = fi;
                    node.ImageIndex = node.SelectedImageIndex = 2;
                }
                gNode.Expand();
            }
            tv_friends.EndUpdate();
        }

        private void addFriendGroup()
        {
            FrmInputData frm = new FrmInputData(LanguageUtil.translate("新建好友分组"), LanguageUtil.translate("分组名称"), ConstValue.DEFAULT_FRIENDGROUP_NAME);
            if (frm.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // Blank or whitespace-only names are rejected, and a valid name is stored trimmed.
            if (frm.m_data.Trim() == "")
            {
                MessageBox.Show(LanguageUtil.translate("分组名称不能为空，请重试"), LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            FriendGroup g = new FriendGroup();
            g.name = frm.m_data.Trim();
            try
            {
                // The server returns the new group's id; the node is added only after that call
                // succeeds, without reloading the friend list.
                g.id = Program.getProxy().addFriendGroup(g, Program.key);
            }
            catch (Exception ex)
            {
                MessageBox.Show(LanguageUtil.translate("新建好友分组出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            TreeNode gNode = tv_friends.Nodes.Add(g.name);
            gNode.Tag = g;
            gNode.ImageIndex = gNode.SelectedImageIndex = 0;
        }
        #endregion
    }
}
