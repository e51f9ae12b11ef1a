/*
 * Checks the bookmark store handling end to end against a temporary Firefox profile (a
 * places.sqlite database found through profiles.ini) and a Chrome Bookmarks JSON file, which the
 * constructor builds for every test. The tests drive FrmMain and the load and update threads, then
 * read the window's tree, list and menus, both browser files and the server's copy. The helpers
 * run workers while the UI message loop keeps pumping, reach private controls and handlers by
 * reflection, and flatten folder trees into sorted path lines for comparison. Configuration
 * statics and Program.currentUser are shared state: the constructor sets them and Dispose puts
 * them back, and the "server" collection keeps these tests from running alongside the other server
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using obbeRa;
using velveTo.Entity;
using velveTo.Enum;
using velveTo.Extentions;
using velveTo.Forms;
using velveTo.Public;
using velveTo.Threads;
using Xunit;

namespace velveTo.Tests
{
    // Firefox/Chrome profiles live in a temp folder that XDG_CONFIG_HOME / XDG_DATA_HOME
    // (Mono's ApplicationData / LocalApplicationData) point at.
    [Collection("server")]
    public class BookmarkTests : IDisposable
    {
        /// <summary>
        /// Positions in the four-entry status arrays. R is the one dump reads as the server's, FF
        /// the one a Firefox-side edit marks, and CR the one that updateAllStatus with
        /// Store_ID.Chrome sets; position 1 is not named here.
        /// </summary>
        const int R = 0, FF = 2, CR = 3;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own unique folder of
        /// profiles, and Dispose deletes it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "bk_" + Guid.NewGuid().ToString("N"));
        readonly string places, chromeFile, opened;
        /// <summary>
        /// Kept so that Dispose can restore the user that the tests replace by logging in or by
        /// setting it to null.
        /// </summary>
        readonly User user = Program.currentUser;
        FrmMain frm;

        /// <summary>
        /// Runs once, before the first test: it copies SQLite's native interop library from the
        /// base directory to sit beside the managed SQLite assembly the host loaded, and skips the
        /// copy when the file is already there, so File.Copy does not fail on it.
        /// </summary>
        static BookmarkTests()
        {
            // The test host runs shadow copies; SQLite's native part must sit beside them.
            string to = Path.Combine(Path.GetDirectoryName(typeof(SQLiteConnection).Assembly.Location), "SQLite.Interop.dll");
            if (!File.Exists(to))
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SQLite.Interop.dll"), to);
            }
        }

        /// <summary>
        /// The fixture parameter only ties the class to the shared server fixture. The body writes
        /// both browser stores, points the environment at them, and sets the browser switches that
        /// every test starts from.
        /// </summary>
        public BookmarkTests(ServerFixture server)
        {
            string ff = Path.Combine(dir, "cfg/Mozilla/Firefox");
            Directory.CreateDirectory(Path.Combine(ff, "p.default"));
            // Lists one relative profile, p.default, marked as the default; the places database is
            // then created inside it.
            File.WriteAllText(Path.Combine(ff, "profiles.ini"), "[Profile0]\nName=default\nIsRelative=1\nPath=p.default\nDefault=1\n");
            places = Path.Combine(ff, "p.default/places.sqlite");
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + places))
            {
                c.Open();
                // The tables keep only the columns the tests use. Rows 1, 2, 3 and 5 are the root
                // and the menu, toolbar and unfiled folders, known by their guids. The bookmark
                // rows link to places through fk: FFWork (7) and Mozilla (8) sit in the menu, News
                // (9) sits in FFWork, and Docs (10) sits on the toolbar.
                new SQLiteCommand(@"CREATE TABLE moz_places (id INTEGER PRIMARY KEY, url LONGVARCHAR, title LONGVARCHAR);
CREATE TABLE moz_bookmarks (id INTEGER PRIMARY KEY, type INTEGER, fk INTEGER, parent INTEGER, position INTEGER, title LONGVARCHAR, dateAdded INTEGER, lastModified INTEGER, guid TEXT);
INSERT INTO moz_bookmarks (id,type,parent,position,title,guid) VALUES (1,2,0,0,'','root________'),(2,2,1,0,'menu','menu________'),(3,2,1,1,'toolbar','toolbar_____'),(5,2,1,2,'unfiled','unfiled_____');
INSERT INTO moz_places (id,url) VALUES (1,'https://mozilla.example/'),(2,'https://news.example/'),(3,'https://docs.example/');
INSERT INTO moz_bookmarks (id,type,fk,parent,position,title) VALUES (7,2,NULL,2,0,'FFWork'),(8,1,1,2,1,'Mozilla'),(9,1,2,7,0,'News'),(10,1,3,3,0,'Docs');", c).ExecuteNonQuery();
            }
            string cr = Path.Combine(dir, "data/Google/Chrome/User Data/Default");
            Directory.CreateDirectory(cr);
            chromeFile = Path.Combine(cr, "Bookmarks");
            // The bookmark bar holds the folder CRTools, which contains Chromium, and the url
            // Search; the "other" root is empty.
            File.WriteAllText(chromeFile, @"{""checksum"":""x"",""version"":1,""roots"":{""bookmark_bar"":{""id"":""1"",""name"":""Bar"",""type"":""folder"",""date_added"":""13300000000000000"",""children"":[
{""id"":""3"",""name"":""CRTools"",""type"":""folder"",""children"":[{""id"":""4"",""name"":""Chromium"",""type"":""url"",""url"":""https://chromium.example/""}]},
{""id"":""5"",""name"":""Search"",""type"":""url"",""url"":""https://search.example/""}]},""other"":{""id"":""2"",""name"":""Other"",""type"":""folder"",""children"":[]}}}");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(dir, "cfg"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(dir, "data"));
            // Stand-ins for Chrome and a handler: they write down what they open.
            opened = Path.Combine(dir, "opened.txt");
            Configuration.chromeExePath = Path.Combine(dir, "chrome.exe");
            foreach (string exe in new[] { Configuration.chromeExePath, Path.Combine(dir, "handler") })
            {
                // Each script appends one line to opened.txt, its own file name followed by its
                // arguments, so a test can read which program was started with which url.
                File.WriteAllText(exe, "#!/bin/sh\necho " + Path.GetFileName(exe) + " \"$@\" >> '" + opened + "'\n");
                // WaitForExit makes sure the execute bit is set before any test starts one of the
                // scripts.
                Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            }
            Configuration.FFExePath = Path.Combine(dir, "firefox");
            // Firefox, Chrome and the remote store are switched on, while IE and every autoLoad
            // flag are off, so each test starts its own loads.
            Configuration.firefoxInstalled = Configuration.useFirefox = Configuration.chromeInstalled = Configuration.useChrome = Configuration.useRemote = true;
            Configuration.useIE = Configuration.ieInstalled = Configuration.autoLoadIE = Configuration.autoLoadFF = Configuration.autoLoadChrome = Configuration.autoLoadRemote = false;
        }

        /// <summary>
        /// The window is closed while a separate thread holds Program.mutexCallRemote. A Mutex must
        /// be released by the thread that took it, which is why one thread does the WaitOne and the
        /// ReleaseMutex and the test thread signals it through the two events and then joins it.
        /// </summary>
        public void Dispose()
        {
            if (frm != null)
            {
                // No worker is aborted mid-request (Mono would keep its connection).
                ManualResetEvent held = new ManualResetEvent(false), done = new ManualResetEvent(false);
                Thread holder = new Thread(() => { Program.mutexCallRemote.WaitOne(); held.Set(); done.WaitOne(); Program.mutexCallRemote.ReleaseMutex(); });
                holder.Start();
                // While waiting for the holder to get the mutex, this keeps the UI message queue
                // running, for at most 20 seconds; after that the loop goes on to the exit whether
                // or not the mutex was taken.
                for (DateTime end = DateTime.Now.AddSeconds(20); !held.WaitOne(0) && DateTime.Now < end; Thread.Sleep(20))
                {
                    Application.DoEvents();
                }
                ServerFixture.Field<ToolStripMenuItem>(frm, "mi_exit").PerformClick();
                done.Set();
                holder.Join();
            }
            // These reset the shared statics, such as the default browser that FriendsTests also
            // sets, so the next test starts from the same values.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            Configuration.useFirefox = Configuration.useChrome = Configuration.firefoxInstalled = Configuration.chromeInstalled = false;
            Configuration.FFExePath = Configuration.chromeExePath = null;
            Configuration.myDefaultBrowser = Browser_type.SysDefault;
            Program.currentUser = user;
            // The delete ignores every error, for example a file that is still open.
            try { Directory.Delete(dir, true); } catch (Exception) { }
        }

        /// <summary>
        /// Program.frmMain is set as well, so that code reaching the main window through Program
        /// finds this window.
        /// </summary>
        void openWindow(bool offline)
        {
            (Program.frmMain = frm = new FrmMain(offline)).Show();
        }

        /// <summary>
        /// Runs the work on a background thread and pumps window messages every 20 ms, so a worker
        /// that needs the UI thread can finish. The test fails if the worker is still alive after
        /// 30 seconds; the background flag means a hung worker does not keep the process alive. The
        /// last DoEvents handles what the worker posted just before it ended.
        /// </summary>
        static void run(ThreadStart work)
        {
            Thread t = new Thread(work) { IsBackground = true };
            t.Start();
            for (DateTime end = DateTime.Now.AddSeconds(30); t.IsAlive && DateTime.Now < end; Thread.Sleep(20))
            {
                Application.DoEvents();
            }
            Assert.False(t.IsAlive);
            Application.DoEvents();
        }

        T field<T>(string name) { return ServerFixture.Field<T>(frm, name); }

        void call(string method, params object[] args)
        {
            // A throwing handler reaches the caller wrapped in a TargetInvocationException, as
            // MethodInfo.Invoke does.
            typeof(FrmMain).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, args);
        }

        /// <summary>
        /// Single throws when no child, or more than one, has the name, so every lookup also checks
        /// that names are unique within a folder.
        /// </summary>
        MemPriFolder folder(MemPriFolder parent, string name) { return parent.subFolders.Single(f => f.data.name == name); }
        MemBookmark bookmark(MemPriFolder parent, string name) { return parent.bookmarks.Single(b => b._data.name == name); }

        /// <summary>
        /// Items are matched by reference to their Tag. The existing selection is cleared first, so
        /// only the one item ends up selected, and the pump lets the window react to the selection
        /// before the test reads its boxes.
        /// </summary>
        void select(object tag)
        {
            ListView lv = field<ListView>("lv_bookmark");
            lv.SelectedItems.Clear();
            lv.Items.Cast<ListViewItem>().Single(i => i.Tag == tag).Selected = true;
            Application.DoEvents();
        }

        // "folder/…/name url" of what the server side still holds.
        static List<string> dump(MemPriFolder f, string path = "")
        {
            List<string> lines = new List<string>();
            foreach (MemPriFolder s in f.subFolders.Where(s => s.status[R] != Syn_status.Deleted))
            {
                lines.Add(path + s.data.name + "/");
                lines.AddRange(dump(s, path + s.data.name + "/"));
            }
            lines.AddRange(f.bookmarks.Where(b => b.status[R] != Syn_status.Deleted).Select(b => path + b._data.name + " " + b._data.url));
            lines.Sort(StringComparer.Ordinal);
            return lines;
        }

        [Fact]
        public void LoadAllFillsTheTreeFromEveryStore()
        {
            // The server side gets one folder, RemoteF, holding Srv, so that all three stores take
            // part in the load.
            ServerFixture.LoginNewUser("bk_");
            int rf = Program.getProxy().addPrivateFolder(new PrivateFolder { name = "RemoteF", remark = "" }, Program.key);
            Program.getProxy().addBookmark(new Bookmark { name = "Srv", url = "https://srv.example/", remark = "from server", privatefid = rf }, Program.key);
            openWindow(false);

            run(new Thread_loadUpdateAllBookmarks().load);
            MemPriFolder root = frm._memPriFoldersRoot;
            TreeView tv = field<TreeView>("tv_bookmark");
            // The top level holds CRTools from Chrome, FFWork from Firefox, RemoteF from the
            // server, and the Firefox toolbar under its fixed name. The names are sorted because
            // the order of the nodes is not checked.
            Assert.Equal(new[] { "CRTools", "FFWork", "RemoteF", FirefoxUtil.TOOLBAR_NAME }, tv.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(s => s, StringComparer.Ordinal));
            // The count is 4 folders (CRTools, FFWork, RemoteF and the toolbar) and 6 bookmarks
            // (Mozilla, News, Docs, Chromium, Search and Srv); the menu folder's Mozilla lands at
            // the root.
            Assert.Equal(ConstValue.generateProcessInfo(4, 6), field<ToolStripStatusLabel>("bookmark_count").Text);
            MemBookmark search = bookmark(root, "Search");
            // Search came only from Chrome: every other store still has to get it, while its CR
            // entry is already Synchronized.
            Assert.Equal(new[] { Syn_status.Need_New, Syn_status.Need_New, Syn_status.Need_New, Syn_status.Synchronized }, search.status);
            Assert.Equal("from server", bookmark(folder(root, "RemoteF"), "Srv")._data.remark);
            Assert.Equal(Color.Blue, tv.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "CRTools").ForeColor);

            // Merged by name: no duplicates.
            run(new Thread_loadUpdateAllBookmarks().load);
            // Loading the same stores again leaves the count at 4 and 6.
            Assert.Equal(ConstValue.generateProcessInfo(4, 6), field<ToolStripStatusLabel>("bookmark_count").Text);

            // The "show all bookmarks" menu and opening a bookmark in the chosen browser.
            ToolStripMenuItem all = field<ToolStripMenuItem>("mi_showAllBookmarks");
            // The menu item is found by reference through its Tag, which holds the MemBookmark
            // itself.
            ToolStripMenuItem item = all.DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Tag == search);
            // A wrong branch would run the handler (the url), not show a message box.
            Configuration.myDefaultBrowser = Browser_type.Chrome;
            // The url becomes the path of the handler script, so a click that ran the url directly
            // would write "handler ..." into opened.txt, while going through Chrome writes
            // "chrome.exe" followed by the path.
            search._data.url = Path.Combine(dir, "handler");
            item.PerformClick();
            // This waits up to 10 seconds for the first write. The extra 200 ms lets a second,
            // unwanted start also write its line, which would then break the check on the whole
            // text.
            for (DateTime end = DateTime.Now.AddSeconds(10); !File.Exists(opened) && DateTime.Now < end; Thread.Sleep(50)) { }
            Thread.Sleep(200);
            Assert.Equal("chrome.exe " + search._data.url, File.ReadAllText(opened).Trim());

            // Offline (no current user).
            Program.currentUser = null;
            MemPriFolder offline = new MemPriFolder(null);
            ChromeUtil.loadData(offline);
            Assert.Equal(0, bookmark(offline, "Search")._data.uid);
        }

        [Fact]
        public void EditingInTheWindowMarksWhatChanged()
        {
            // The window is offline with Chrome switched off, so only the Firefox bookmarks are
            // loaded.
            Program.currentUser = null;
            Configuration.useChrome = false;
            openWindow(true);
            run(new Thread_loadUpdateFFBookmarks().load);
            MemPriFolder root = frm._memPriFoldersRoot;
            ToolStripMenuItem newFolder = field<ToolStripMenuItem>("mi_newFolder");
            // Two clicks give two folders with the default name; the second gets "(2)" added, so
            // the names stay unique.
            newFolder.PerformClick();
            newFolder.PerformClick();
            MemPriFolder work = folder(root, ConstValue.DEFAULT_FOLDER_NAME);
            MemPriFolder second = folder(root, ConstValue.DEFAULT_FOLDER_NAME + "(2)");
            // A new folder has not been written anywhere, so every store is marked Need_New.
            Assert.All(work.status, s => Assert.Equal(Syn_status.Need_New, s));

            // Enter in the remark box saves.
            select(work);
            field<TextBox>("txt_objTitle").Text = "Work";
            field<TextBox>("txt_objRemark").Text = "mine";
            // The KeyDown handler is called directly with Return, which saves both the title and
            // the remark.
            call("txt_objRemark_KeyDown", field<TextBox>("txt_objRemark"), new KeyEventArgs(Keys.Return));
            Assert.Equal("Work", work.data.name);
            Assert.Equal("mine", work.data.remark);

            MemBookmark moz = bookmark(root, "Mozilla");
            ListView lv = field<ListView>("lv_bookmark");
            // The entry is drawn black right after the load. Once the url is changed its FF status
            // becomes Need_Update and the item turns blue.
            Assert.Equal(Color.Black, lv.Items.Cast<ListViewItem>().Single(i => i.Tag == moz).ForeColor);
            select(moz);
            field<TextBox>("txt_objUrl").Text = "https://mozilla.example/de/";
            field<Button>("btnUpdate").PerformClick();
            Assert.Equal("https://mozilla.example/de/", moz._data.url);
            Assert.Equal(Syn_status.Need_Update, moz.status[FF]);
            Assert.Equal(Color.Blue, lv.Items.Cast<ListViewItem>().Single(i => i.Tag == moz).ForeColor);

            select(moz);
            // Each click on the share item switches the share, from Only_Me to WithAnybody and
            // back again.
            field<ToolStripMenuItem>("mi_shareBookmark").PerformClick();
            Assert.Equal((int)ShareType.WithAnybody, moz._data.share);
            select(moz);
            field<ToolStripMenuItem>("mi_shareBookmark").PerformClick();
            Assert.Equal((int)ShareType.Only_Me, moz._data.share);

            TreeView tv = field<TreeView>("tv_bookmark");
            TreeNode target = tv.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Tag == work);
            // DragEventArgs carries screen coordinates, so a point just inside the target node's
            // bounds is converted with PointToScreen. The dragged items travel as a List<object>.
            Point p = tv.PointToScreen(new Point(target.Bounds.X + 2, target.Bounds.Y + 2));
            call("tv_bookmark_DragDrop", tv, new DragEventArgs(new DataObject(new List<object> { moz }), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move));
            Assert.Same(work, moz.parent);

            // The second folder was never written to any store. After delFolder, the clear-memory
            // item removes it from both the folder tree and the tree view.
            MemUtil.delFolder(second);
            field<ToolStripMenuItem>("mi_clearMem").PerformClick();
            Assert.DoesNotContain(second, root.subFolders);
            Assert.DoesNotContain(tv.Nodes[0].Nodes.Cast<TreeNode>(), n => n.Tag == second);
        }

        [Fact]
        public void UpdateAllWritesEveryStoreAndASecondLoadShowsTheSame()
        {
            ServerFixture.LoginNewUser("bk_");
            openWindow(false);
            run(new Thread_loadUpdateAllBookmarks().load);
            MemPriFolder root = frm._memPriFoldersRoot;
            MemBookmark search = bookmark(root, "Search");
            // Four kinds of edit are made: Search is renamed to Finder with a new url and remark,
            // Mozilla is moved into CRTools, News is deleted, and FFWork, which is now empty, is
            // moved into CRTools.
            MemUtil.modifyBookmark(search, "Finder", "https://find.example/", "r");
            MemUtil.moveBookmark(bookmark(root, "Mozilla"), folder(root, "CRTools"));
            MemBookmark news = bookmark(folder(root, "FFWork"), "News");
            MemUtil.delBookmark(news);
            MemUtil.moveFolder(folder(root, "FFWork"), folder(root, "CRTools"));
            run(new Thread_loadUpdateAllBookmarks().update);
            // After the update the deleted bookmark is gone from its parent's list, not just
            // marked.
            Assert.DoesNotContain(news, news.parent.bookmarks);
            List<string> before = dump(root);
            Assert.Equal(new[] { "CRTools/", "CRTools/Chromium https://chromium.example/", "CRTools/FFWork/", "CRTools/Mozilla https://mozilla.example/",
                "Finder https://find.example/", FirefoxUtil.TOOLBAR_NAME + "/", FirefoxUtil.TOOLBAR_NAME + "/Docs https://docs.example/" }, before);

            // The JSONPath filters pick children by name; ".." searches every level, so the null
            // check covers the whole bookmark bar.
            JObject bar = (JObject)JObject.Parse(File.ReadAllText(chromeFile))["roots"]["bookmark_bar"];
            Assert.Equal("https://find.example/", (string)bar.SelectToken("children[?(@.name=='Finder')].url"));
            Assert.Equal(new[] { "Chromium", "FFWork", "Mozilla" }, bar.SelectToken("children[?(@.name=='CRTools')].children").Select(c => (string)c["name"]).OrderBy(s => s));
            Assert.Null(bar.SelectToken("..children[?(@.name=='News')]"));
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + places))
            {
                c.Open();
                // FFWork's parent row is now named CRTools, a folder that only the update could
                // have created in places.sqlite.
                Assert.Equal("CRTools", new SQLiteCommand("SELECT p.title FROM moz_bookmarks b JOIN moz_bookmarks p ON p.id = b.parent WHERE b.title = 'FFWork'", c).ExecuteScalar());
                Assert.Equal("https://find.example/", new SQLiteCommand("SELECT url FROM moz_places JOIN moz_bookmarks b ON b.fk = moz_places.id WHERE b.title = 'Finder'", c).ExecuteScalar());
                // SQLite returns COUNT(*) as a 64-bit integer, hence 0L.
                Assert.Equal(0L, new SQLiteCommand("SELECT COUNT(*) FROM moz_bookmarks WHERE title = 'News'", c).ExecuteScalar());
            }
            PrivateFolder server = Program.getProxy().getAllBookmarksOfCurrentUser(Program.key);
            Assert.Equal(new[] { "Mozilla", "Chromium" }.OrderBy(s => s), server.subFolders.Single(f => f.name == "CRTools").bookmarks.Select(b => b.name).OrderBy(s => s));
            Assert.Equal("r", server.bookmarks.Single(b => b.name == "Finder").remark);

            // Reloading every store into a new, empty root must give the same dump, which shows
            // that what was written reads back unchanged.
            frm._memPriFoldersRoot = new MemPriFolder(null);
            run(new Thread_loadUpdateAllBookmarks().load);
            Assert.Equal(before, dump(frm._memPriFoldersRoot));

            // Overwrite Chrome: what is marked for deletion is not written.
            MemUtil.delBookmark(bookmark(frm._memPriFoldersRoot, "Finder"));
            ChromeUtil.clearAllBookmarks();
            // Every entry is marked as new for Chrome only, so the write after clearing the file
            // rebuilds it in full, except Finder, which is marked for deletion.
            MemUtil.updateAllStatus(frm._memPriFoldersRoot, Store_ID.Chrome, Syn_status.Need_New);
            ChromeUtil.updateData(frm._memPriFoldersRoot);
            string json = File.ReadAllText(chromeFile);
            Assert.Contains("Chromium", json);
            Assert.DoesNotContain("Finder", json);

            // Firefox refuses while it holds its profile.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(places), "lock"), "");
            // With a lock file in the profile folder, the write throws a plain Exception whose
            // message is "locked"; Assert.Throws requires that exact type.
            Assert.Equal("locked", Assert.Throws<Exception>(() => FirefoxUtil.updateData(frm._memPriFoldersRoot)).Message);
        }

        [Fact]
        public void UpdateChromeAfterAFolderRenameFindsTheEditedBookmarkInside()
        {
            Program.currentUser = null;
            Configuration.useFirefox = false;
            openWindow(true);
            // loadUpdateChrome(true) loads Chrome into memory and loadUpdateChrome(false) writes
            // it back; run keeps the window responsive while each call runs.
            run(() => call("loadUpdateChrome", true));
            MemPriFolder tools = folder(frm._memPriFoldersRoot, "CRTools");
            MemUtil.modifyFolder(tools, "CRT", null);
            MemUtil.modifyBookmark(bookmark(tools, "Chromium"), "ChromiumOrg", "https://chromium.example/org/", "");
            run(() => call("loadUpdateChrome", false));
            JToken crt = JObject.Parse(File.ReadAllText(chromeFile)).SelectToken("roots.bookmark_bar.children[?(@.name=='CRT')]");
            Assert.Equal(new[] { "ChromiumOrg https://chromium.example/org/" }, crt["children"].Select(c => c["name"] + " " + c["url"]));
        }

        [Fact]
        public void UpdateChromeWhereANameRepeatsAnAncestorsName()
        {
            Program.currentUser = null;
            Configuration.useFirefox = false;
            // The tree is A/B, where B holds a url named A and a folder named A containing x, plus
            // an empty folder C. The same name therefore appears on a path at several depths.
            File.WriteAllText(chromeFile, @"{""roots"":{""bookmark_bar"":{""id"":""1"",""name"":""Bar"",""type"":""folder"",""children"":[
{""id"":""3"",""name"":""A"",""type"":""folder"",""children"":[{""id"":""4"",""name"":""B"",""type"":""folder"",""children"":[{""id"":""5"",""name"":""A"",""type"":""url"",""url"":""https://a.example/""},
{""id"":""6"",""name"":""A"",""type"":""folder"",""children"":[{""id"":""7"",""name"":""x"",""type"":""url"",""url"":""https://x.example/""}]}]}]},
{""id"":""8"",""name"":""C"",""type"":""folder"",""children"":[]}]},""other"":{""id"":""2"",""name"":""Other"",""type"":""folder"",""children"":[]}}}");
            openWindow(true);
            run(() => call("loadUpdateChrome", true));
            MemPriFolder b = folder(folder(frm._memPriFoldersRoot, "A"), "B");
            // Only the url of the bookmark A changes, and the folder A moves to C. After the
            // write, B keeps only the bookmark with the new url, and C holds the folder A with x.
            MemUtil.modifyBookmark(bookmark(b, "A"), "A", "https://a2.example/", "");
            MemUtil.moveFolder(folder(b, "A"), folder(frm._memPriFoldersRoot, "C"));
            run(() => call("loadUpdateChrome", false));
            JToken bar = JObject.Parse(File.ReadAllText(chromeFile)).SelectToken("roots.bookmark_bar");
            Assert.Equal(new[] { "A", "C" }, bar["children"].Select(c => (string)c["name"]));
            Assert.Equal(new[] { "A https://a2.example/" }, bar.SelectToken("children[0].children[0].children").Select(c => c["name"] + " " + c["url"]));
            Assert.Equal(new[] { "A/x" }, bar.SelectToken("children[1].children").Select(c => c["name"] + "/" + c["children"][0]["name"]));
        }

        [Fact]
        public void RemoteLoadOrUpdateThatFailsIsReportedAndKeepsItsMarks()
        {
            ServerFixture.LoginNewUser("bk_");
            // With the closed address every remote call below fails, as the NotNull checks show.
            string url = Configuration.serverUrl, closed = ServerFixture.ClosedUrl();
            openWindow(true);
            MemPriFolder root = new MemPriFolder(null);
            MemPriFolder f = mk(root, "F", Syn_status.Need_New), g = mk(root, "G", Syn_status.Need_New);
            MemBookmark b = bm(f, "b", Syn_status.Need_New);
            // On a worker, as the program runs it; what it throws reaches the caller, which tells the user.
            Func<Action, Exception> remote = a => { Exception error = null; run(() => { try { a(); } catch (Exception ex) { error = ex; } }); return error; };
            try
            {
                Configuration.serverUrl = closed;
                Assert.NotNull(remote(() => RemoteUtil.loadData(root)));
                Assert.NotNull(remote(() => RemoteUtil.updateData(root)));
                // A failed load and a failed update leave F marked Need_New, so the next update
                // tries again.
                Assert.Equal(Syn_status.Need_New, f.status[R]);
                Configuration.serverUrl = url;
                Assert.Null(remote(() => RemoteUtil.updateData(root)));
                Assert.Equal(new[] { Syn_status.Synchronized, Syn_status.Synchronized }, new[] { f.status[R], b.status[R] });

                // The next update sends what is left.
                MemUtil.modifyBookmark(b, "b2", "https://b2.example/", "");
                MemUtil.delFolder(g);
                Configuration.serverUrl = closed;
                Assert.NotNull(remote(() => RemoteUtil.updateData(root)));
                // The failed update keeps b at Need_Update and g, which had already been written,
                // at Need_Delete.
                Assert.Equal(new[] { Syn_status.Need_Update, Syn_status.Need_Delete }, new[] { b.status[R], g.status[R] });
                Configuration.serverUrl = url;
                Assert.Null(remote(() => RemoteUtil.updateData(root)));
                PrivateFolder server = Program.getProxy().getAllBookmarksOfCurrentUser(Program.key);
                Assert.Equal(new[] { "F" }, server.subFolders.Select(s => s.name));
                // The successful retry leaves only F on the server, holding b under its new name
                // and url.
                Assert.Equal(new[] { "b2 https://b2.example/" }, server.subFolders[0].bookmarks.Select(x => x.name + " " + x.url));
            }
            finally
            {
                // The real address is restored even when a check fails, so the later tests can
                // reach the server.
                Configuration.serverUrl = url;
            }
        }

        /// <summary>
        /// Builds a folder with every status set to s and adds it to the parent's subFolders; with
        /// a null parent it is not attached anywhere.
        /// </summary>
        static MemPriFolder mk(MemPriFolder parent, string name, Syn_status s = Syn_status.Synchronized)
        {
            MemPriFolder f = new MemPriFolder(parent);
            f.data = new PrivateFolder { name = name };
            for (int i = 0; i < f.status.Length; i++) f.status[i] = s;
            if (parent != null) parent.subFolders.Add(f);
            return f;
        }

        /// <summary>
        /// The bookmark gets the fixed url "u"; every status is set to s before it is added to the
        /// parent.
        /// </summary>
        static MemBookmark bm(MemPriFolder parent, string name, Syn_status s = Syn_status.Synchronized)
        {
            MemBookmark b = new MemBookmark(new Bookmark { name = name, url = "u" }, parent);
            for (int i = 0; i < b.status.Length; i++) b.status[i] = s;
            parent.bookmarks.Add(b);
            return b;
        }

        [Fact]
        public void MemoryRulesRefuseBadMovesAndTrackStatus()
        {
            MemPriFolder root = new MemPriFolder(null);
            MemPriFolder a = mk(root, "a"), b = mk(a, "b"), c = mk(root, "c"), cb = mk(c, "b");
            MemPriFolder gone = mk(root, "gone", Syn_status.Need_Delete);
            // Each refused move throws and changes nothing. The refused moves are: a into itself;
            // a into root, where it already sits; a into its own child b; b into c, which already
            // has a child named b; and the folder gone, which is marked for deletion.
            Assert.Throws<Exception>(() => MemUtil.moveFolder(a, a));
            Assert.Contains("根结点", Assert.Throws<Exception>(() => MemUtil.moveFolder(a, root)).Message);
            Assert.Throws<Exception>(() => MemUtil.moveFolder(a, b));
            Assert.Throws<Exception>(() => MemUtil.moveFolder(b, c));
            Assert.Throws<Exception>(() => MemUtil.moveFolder(gone, c));
            Assert.Equal(new[] { b }, a.subFolders);

            // A folder moved up to the root gets a null pid and Need_Update in every store.
            MemUtil.moveFolder(b, root);
            Assert.Same(root, b.parent);
            Assert.Null(b.data.pid);
            Assert.All(b.status, s => Assert.Equal(Syn_status.Need_Update, s));
            MemBookmark x = bm(a, "x"), x2 = bm(c, "x");
            // Moving a bookmark into the folder it is already in is allowed and leaves it
            // Synchronized. Moving x into c fails because c already holds a bookmark named x.
            MemUtil.moveBookmark(x, a);
            Assert.Equal(Syn_status.Synchronized, x.status[R]);
            Assert.Throws<Exception>(() => MemUtil.moveBookmark(x, c));

            MemPriFolder fresh = mk(root, "fresh", Syn_status.Need_New);
            // Renaming a folder that has never been written keeps it at Need_New everywhere. A
            // rename to "c", a name the root already uses, is refused, and so is any rename of a
            // folder marked for deletion.
            MemUtil.modifyFolder(fresh, "fresh2", null);
            Assert.All(fresh.status, s => Assert.Equal(Syn_status.Need_New, s));
            Assert.Throws<Exception>(() => MemUtil.modifyFolder(fresh, "c", null));
            Assert.Throws<Exception>(() => MemUtil.modifyFolder(gone, "g", null));
            MemUtil.shareBookmark(x2, (int)ShareType.WithAnybody);
            // Sharing marks only the R entry, since the share is kept on the server.
            Assert.Equal(new[] { Syn_status.Need_Update, Syn_status.Synchronized, Syn_status.Synchronized, Syn_status.Synchronized }, x2.status);

            // Never written: deleted at once; the purge drops only what every store deleted.
            MemBookmark n1 = bm(c, "n1", Syn_status.Need_New), n2 = bm(c, "n2", Syn_status.Need_New);
            x2.status[FF] = Syn_status.Need_New;
            MemUtil.delBookmark(n1);
            MemUtil.delBookmark(n2);
            MemUtil.delBookmark(x2);
            // Before the delete, x2 was Need_Update, Synchronized, Need_New and Synchronized. A
            // store that never got it (FF, which was Need_New) goes straight to Deleted, and the
            // others become Need_Delete.
            Assert.Equal(new[] { Syn_status.Need_Delete, Syn_status.Need_Delete, Syn_status.Deleted, Syn_status.Need_Delete }, x2.status);
            MemUtil.delFolder(fresh);
            // The private purge drops fresh, n1 and n2, which are Deleted in every store, and
            // keeps x2, which three stores still have to delete.
            typeof(MemUtil).GetMethod("delMemObjIfNeeded", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { root });
            Assert.DoesNotContain(fresh, root.subFolders);
            Assert.Equal(new[] { x2 }, c.bookmarks);

            // Marking everything new for Chrome turns an entry that is marked for deletion into
            // Deleted rather than Need_New. For example, gone and x2 go from Need_Delete to
            // Deleted, while cb goes from Synchronized to Need_New.
            MemUtil.updateAllStatus(root, Store_ID.Chrome, Syn_status.Need_New);
            Assert.Equal(Syn_status.Deleted, gone.status[CR]);
            Assert.Equal(Syn_status.Deleted, x2.status[CR]);
            Assert.Equal(Syn_status.Need_New, cb.status[CR]);
        }
    }
}
