/*
 * Xunit tests that drive the settings window, the language and search-engine menus and the tray
 * menu through the real forms, checking that choices reach the config file and come back on the
 * next Configuration.init. The constructor snapshots every public static Configuration field, the
 * hotkey array, the logged-in user and key and the config file's bytes, then deletes the file and
 * reruns init against the shared server fixture; Dispose puts all of it back. Private controls and
 * handlers are reached by reflection through F, clicks go through PerformClick, and background
 * work is awaited by pumping messages until a condition holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using obbeRa;
using velveTo.Entity;
using velveTo.Enum;
using velveTo.Extentions;
using velveTo.Forms;
using velveTo.Helper;
using velveTo.Public;
using Xunit;

namespace velveTo.Tests
{
    /// <summary>
    /// dorbevo.conf, the system settings window, the language and search engine menus, the tray
    /// menu. The config file and the dictionaries live beside the test host (Application.StartupPath);
    /// both and every Configuration field are put back afterwards.
    /// </summary>
    [Collection("server")]
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Read by reflection so Dispose can restore every static setting without naming each one;
        /// constant and readonly fields are included here and skipped on restore.
        /// </summary>
        readonly FieldInfo[] cfgFields = typeof(Configuration).GetFields(BindingFlags.Public | BindingFlags.Static);
        readonly object[] cfgValues;
        /// <summary>
        /// A shallow copy, so later writes into Configuration.hotkeys elements leave the saved
        /// values intact; Dispose copies them back element by element into whatever array the field
        /// then holds.
        /// </summary>
        readonly object[] hotkeys = (object[])Configuration.hotkeys.Clone();
        /// <summary>
        /// Field initialisers run before the constructor body, so the user and key are captured
        /// before any test logs in.
        /// </summary>
        readonly User savedUser = Program.currentUser;
        readonly string savedKey = Program.key;
        readonly string cfgPath, langDir, tmp, fixtureUrl;
        readonly byte[] cfgBackup;
        readonly bool langDirMade;

        public SettingsTests(ServerFixture server)
        {
            fixtureUrl = server.Url;
            // Same order as cfgFields, so Dispose pairs each value with its field by index.
            cfgValues = cfgFields.Select(f => f.GetValue(null)).ToArray();
            // getConfigFile is non-public; calling it gives exactly the path Configuration itself
            // reads and writes.
            cfgPath = ((FileInfo)typeof(Configuration).GetMethod("getConfigFile", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null)).FullName;
            // A null backup means no file existed, and Dispose then leaves none behind.
            cfgBackup = File.Exists(cfgPath) ? File.ReadAllBytes(cfgPath) : null;
            // Deleting the file makes the following init and every test start from defaults.
            File.Delete(cfgPath);
            Configuration.init();   // as the program's start does, here without a config file
            // Init without a file sets the built-in server address, so it is replaced for calls to
            // reach the fixture.
            Configuration.serverUrl = fixtureUrl;
            langDir = Path.Combine(Application.StartupPath, "Languages");
            // Remembered so Dispose removes the directory only if this constructor created it.
            langDirMade = !Directory.Exists(langDir);
            Directory.CreateDirectory(langDir);
            // When StartupPath and BaseDirectory are the same folder the file already exists, and
            // the copy is skipped; File.Copy would otherwise throw on an existing target.
            if (!File.Exists(Path.Combine(langDir, "English.txt")))
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages", "English.txt"), Path.Combine(langDir, "English.txt"));
            }
            // The "N" format is 32 hex digits without dashes, giving each test instance its own
            // scratch folder.
            tmp = Path.Combine(Path.GetTempPath(), "settings_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tmp);
        }

        public void Dispose()
        {
            for (int i = 0; i < cfgFields.Length; i++)
            {
                // Setting a constant or readonly static throws, and those cannot have changed
                // anyway.
                if (!cfgFields[i].IsLiteral && !cfgFields[i].IsInitOnly) cfgFields[i].SetValue(null, cfgValues[i]);
            }
            Array.Copy(hotkeys, Configuration.hotkeys, hotkeys.Length);
            Program.currentUser = savedUser;
            Program.key = savedKey;
            // The file the tests wrote is removed first, then the original bytes, if any, are
            // written back.
            File.Delete(cfgPath);
            if (cfgBackup != null) File.WriteAllBytes(cfgPath, cfgBackup);
            if (langDirMade) Directory.Delete(langDir, true);
            Directory.Delete(tmp, true);
        }

        static T F<T>(object o, string name) { return ServerFixture.Field<T>(o, name); }

        // A stand-in browser: a script that writes the command line it was given to a file.
        string fakeBrowser(string outFile)
        {
            // The script appends its arguments plus a newline on each run, so callers wait for a
            // newline to know it has finished.
            string exe = Path.Combine(tmp, "browser");
            File.WriteAllText(exe, "#!/bin/sh\necho \"$@\" >> " + outFile + "\n");
            // Waiting for chmod ensures the script is executable before anything starts it; this
            // needs sh and chmod on the host.
            System.Diagnostics.Process.Start("chmod", "+x " + exe).WaitForExit();
            return exe;
        }

        // Local stores off, so nothing reads the real HOME's browser profiles.
        static void noLocalStores()
        {
            Configuration.useIE = Configuration.useFirefox = Configuration.useChrome = false;
            Configuration.autoLoadIE = Configuration.autoLoadFF = Configuration.autoLoadChrome = false;
        }

        static FrmMain openMain(bool offline)
        {
            FrmMain frm = new FrmMain(offline);
            Program.frmMain = frm;
            frm.Show();
            // Offline it returns at once; online it pumps messages until the sign-in has set
            // m_isUserOnline.
            ServerFixture.PumpUntil(() => offline || frm.m_isUserOnline);
            return frm;
        }

        static void exit(FrmMain frm)
        {
            F<ToolStripMenuItem>(frm, "mi_exit").PerformClick();
        }

        // Clicks a menu item that opens a modal window, closes that window once it is up and
        // returns the window's type name.
        static string clickModal(ToolStripItem item, string typeName)
        {
            string shown = null;
            // A Windows Forms timer ticks on the UI thread, so it still fires inside the modal
            // loop that the click enters.
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                // ToList copies the open forms because closing one changes Application.OpenForms
                // while it is being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name == typeName && f.Visible)
                    {
                        shown = typeName;
                        t.Stop();
                        // Closing the window ends its modal loop, which lets PerformClick return;
                        // if no such window appears, the click returns normally and null comes
                        // back.
                        f.Close();
                    }
                }
            };
            t.Start();
            item.PerformClick();
            t.Stop();
            t.Dispose();
            return shown;
        }

        // The bookmark worker has left the tree's lock (its window may not be shown yet when the
        // server already holds a change) and hidden its progress window again.
        static bool idle(FrmMain frm)
        {
            // TryEnter fails while another thread holds the root; on success the lock is released
            // straight away.
            if (!System.Threading.Monitor.TryEnter(frm._memPriFoldersRoot))
            {
                return false;
            }
            System.Threading.Monitor.Exit(frm._memPriFoldersRoot);
            return F<Form>(frm, "m_processDlg") == null;
        }

        static TreeNode folderNode(FrmMain frm, string name)
        {
            TreeView tv = F<TreeView>(frm, "tv_bookmark");
            // Folders sit under the first root node and only that level is searched; an empty tree
            // gives null.
            return tv.Nodes.Count == 0 ? null : tv.Nodes[0].Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == name);
        }

        [Fact]
        public void SystemSettingsAndLanguageAreSavedAndTheNextStartUsesThem()
        {
            // Creates a fresh user on the fixture server, so the folder added next is that user's
            // only one.
            ServerFixture.LoginNewUser("cfg_");
            PrivateFolder pf = new PrivateFolder();
            pf.name = "FromServer";
            Program.getProxy().addPrivateFolder(pf, Program.key);
            string ff = fakeBrowser(Path.Combine(tmp, "out.txt"));
            noLocalStores();

            // The language menu: translated texts change at once and the choice is saved.
            FrmMain frm = openMain(true);
            ToolStripMenuItem langMenu = F<ToolStripMenuItem>(frm, "selectLanguageToolStripMenuItem");
            langMenu.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "English").PerformClick();
            // After choosing English, this key translates to its English text.
            Assert.Equal("Notice", LanguageUtil.translate("提示"));
            exit(frm);

            // Show rather than ShowDialog lets the test fill in controls and click OK without
            // blocking.
            FrmSystemSetting dlg = new FrmSystemSetting();
            dlg.Show();
            F<TextBox>(dlg, "txt_FFPath").Text = ff;
            F<CheckBox>(dlg, "cb_useFirefox").Checked = true;
            F<CheckBox>(dlg, "cb_useRemote").Checked = true;
            // The index cast assumes the combo lists browsers in enum order.
            F<ComboBox>(dlg, "cmb_browser").SelectedIndex = (int)Browser_type.Firefox;
            F<CheckBox>(dlg, "cb_autoLoadIE").Checked = false;
            F<CheckBox>(dlg, "cb_autoLoadFF").Checked = true;
            F<CheckBox>(dlg, "cb_autoLoadRemote").Checked = true;
            F<ComboBox>(dlg, "cmb_msgSendType").SelectedIndex = (int)Msg_Send_Type.Ctrl_Enter;
            // This address is only saved and read back; serverUrl is reset to the fixture right
            // after the check.
            F<TextBox>(dlg, "txt_serverUrl").Text = "http://127.0.0.1:9/";
            F<CheckBox>(dlg, "cb_useHotKey").Checked = false;
            F<Button>(dlg, "btnOK").PerformClick();
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            // Writes the current user's name, which the check on lastUser expects after the next
            // init.
            Configuration.saveLastUser();

            // Next start: everything read back from the file.
            Configuration.myDefaultBrowser = Browser_type.IE;
            Configuration.msgSendType = Msg_Send_Type.Enter;
            Configuration.FFExePath = Configuration.serverUrl = Configuration.language = Configuration.lastUser = null;
            Configuration.useFirefox = Configuration.firefoxInstalled = Configuration.useHotKey = Configuration.autoLoadFF = Configuration.autoLoadRemote = false;
            Configuration.autoLoadIE = true;
            Configuration.init();
            Assert.Equal(ff, Configuration.FFExePath);
            // firefoxInstalled comes back true because FFExePath names an existing file; the last
            // test shows a missing path clears it.
            Assert.True(Configuration.firefoxInstalled && Configuration.useFirefox && Configuration.useRemote);
            Assert.Equal(Browser_type.Firefox, Configuration.myDefaultBrowser);
            Assert.Equal(new[] { false, true, true }, new[] { Configuration.autoLoadIE, Configuration.autoLoadFF, Configuration.autoLoadRemote });
            Assert.Equal(Msg_Send_Type.Ctrl_Enter, Configuration.msgSendType);
            Assert.Equal("http://127.0.0.1:9/", Configuration.serverUrl);
            Configuration.serverUrl = fixtureUrl;
            Assert.False(Configuration.useHotKey);
            Assert.Equal("English", Configuration.language);
            Assert.Equal(Program.currentUser.name, Configuration.lastUser);

            // ... and the start-up load set in the window happens (remote; the Firefox one is not
            // run, its program being a stand-in).
            Configuration.autoLoadFF = false;
            frm = openMain(false);
            try
            {
                // Waits both for the folder from the server and for the worker to release the tree
                // and hide its progress window.
                ServerFixture.PumpUntil(() => folderNode(frm, "FromServer") != null && idle(frm));
                Assert.NotNull(folderNode(frm, "FromServer"));
                // The root's text is English because the language read from the file is English.
                Assert.Equal("My bookmarks", F<TreeView>(frm, "tv_bookmark").Nodes[0].Text);
                // The first entry is taken to be the Chinese one; after choosing it, translate
                // returns the key unchanged.
                ToolStripMenuItem chinese = (ToolStripMenuItem)F<ToolStripMenuItem>(frm, "selectLanguageToolStripMenuItem").DropDownItems[0];
                chinese.PerformClick();
                Assert.Equal("提示", LanguageUtil.translate("提示"));
            }
            finally
            {
                exit(frm);
            }
            // setLanguage writes where the start reads.
            Configuration.setLanguage("English");
            Configuration.language = null;
            Configuration.loadFromCfgFile();
            Assert.Equal("English", Configuration.language);
        }

        [Fact]
        public void SearchBoxOpensTheChosenEnginesPageInTheChosenBrowser()
        {
            string outFile = Path.Combine(tmp, "out.txt");
            // Firefox is made the default browser and points at the script, so the opened URL
            // lands in outFile.
            Configuration.FFExePath = fakeBrowser(outFile);
            Configuration.firefoxInstalled = true;
            Configuration.myDefaultBrowser = Browser_type.Firefox;
            noLocalStores();
            FrmMain frm = openMain(true);
            try
            {
                ToolStripDropDownButton engines = F<ToolStripDropDownButton>(frm, "btn_search");
                TextBox box = F<TextBox>(frm, "txt_wordToSearch");
                // Choosing an engine shows its name as a hint in the box and leaves exactly one
                // engine item checked.
                engines.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Google").PerformClick();
                Assert.Equal("Google", box.Text);
                Assert.Equal(1, engines.DropDownItems.Cast<ToolStripMenuItem>().Count(i => i.Checked));

                // Private handlers are invoked directly because no real mouse or focus events
                // reach the box here.
                MethodInfo handler(string n) => typeof(FrmMain).GetMethod(n, BindingFlags.Instance | BindingFlags.NonPublic);
                // A left click clears the hint; leaving the empty box puts the hint back.
                handler("txt_wordToSearch_MouseDown").Invoke(frm, new object[] { box, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                Assert.Equal("", box.Text);
                handler("txt_wordToSearch_Leave").Invoke(frm, new object[] { box, EventArgs.Empty });
                Assert.Equal("Google", box.Text);
                box.Text = "mono forms";
                // Return runs the search: the engine's URL with the words appended as typed,
                // unencoded.
                handler("txt_wordToSearch_KeyDown").Invoke(frm, new object[] { box, new KeyEventArgs(Keys.Return) });
                // The newline from echo marks that the script has run to the end.
                ServerFixture.PumpUntil(() => File.Exists(outFile) && File.ReadAllText(outFile).Contains("\n"));
                Assert.Equal("http://www.google.com/search?q=mono forms\n", File.ReadAllText(outFile));
            }
            finally
            {
                exit(frm);
            }
            // The engine is kept: the next start shows it as the hint.
            Configuration.searchEngine = null;
            Configuration.init();
            noLocalStores();
            frm = openMain(true);
            try
            {
                Assert.Equal("Google", F<TextBox>(frm, "txt_wordToSearch").Text);
            }
            finally
            {
                exit(frm);
            }
        }

        [Fact]
        public void TrayMenuItemsDoTheirWork()
        {
            ServerFixture.LoginNewUser("tray_");
            PrivateFolder pf = new PrivateFolder();
            pf.name = "TrayFolder";
            Program.getProxy().addPrivateFolder(pf, Program.key);
            noLocalStores();
            // Remote use on but its start-up load off, so the tree fills only when the tray's load
            // item is clicked.
            Configuration.useRemote = true;
            Configuration.autoLoadRemote = false;
            FrmMain frm = openMain(false);
            try
            {
                // Closing the window keeps the program in the tray; the tray's open item brings it
                // back. (Xvfb has no window manager to show the close item's minimising.)
                frm.Close();
                Assert.False(frm.Visible);
                F<ToolStripMenuItem>(frm, "closeWindowToolStripMenuItem").PerformClick();
                F<ToolStripMenuItem>(frm, "openToolStripMenuItem").PerformClick();
                Assert.True(frm.Visible && frm.WindowState == FormWindowState.Normal);

                F<ToolStripMenuItem>(frm, "loadBookmarkToolStripMenuItem").PerformClick();
                ServerFixture.PumpUntil(() => folderNode(frm, "TrayFolder") != null && idle(frm));
                MemPriFolder folder = (MemPriFolder)folderNode(frm, "TrayFolder").Tag;
                // The rename is made in memory only; the update item pushes it, and the wait ends
                // once the server lists it.
                MemUtil.modifyFolder(folder, "Renamed", null);
                F<ToolStripMenuItem>(frm, "updateBookmarkToolStripMenuItem").PerformClick();
                ServerFixture.PumpUntil(() => idle(frm) && Program.getProxy().getAllBookmarksOfCurrentUser(Program.key).subFolders.Any(f => f.name == "Renamed"));
                // Single also proves the rename replaced the folder rather than adding a second
                // one.
                Assert.Equal("Renamed", Program.getProxy().getAllBookmarksOfCurrentUser(Program.key).subFolders.Single().name);

                // A folder with every sync status slot set to Deleted; it is added under the
                // root's lock, which the worker threads also take.
                MemPriFolder gone = new MemPriFolder(frm._memPriFoldersRoot) { data = new PrivateFolder { name = "Gone" } };
                for (int i = 0; i < gone.status.Length; i++) gone.status[i] = Syn_status.Deleted;
                lock (frm._memPriFoldersRoot) frm._memPriFoldersRoot.subFolders.Add(gone);
                // Clearing memory drops the deleted folder but keeps the live one.
                F<ToolStripMenuItem>(frm, "clearMemoryToolStripMenuItem").PerformClick();
                Assert.DoesNotContain(gone, frm._memPriFoldersRoot.subFolders);
                Assert.Contains(folder, frm._memPriFoldersRoot.subFolders);

                F<ToolStripMenuItem>(frm, "newNoteToolStripMenuItem1").PerformClick();
                // The note window opens without blocking, so it is already among the open forms
                // after the click.
                Form note = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is FrmAddOrAltNote);
                Assert.NotNull(note);
                note.Close();

                Assert.Equal("FrmSystemSetting", clickModal(F<ToolStripMenuItem>(frm, "systemSettingToolStripMenuItem"), "FrmSystemSetting"));
                Assert.Equal("FrmPersonalSetting", clickModal(F<ToolStripMenuItem>(frm, "mi_personSetting"), "FrmPersonalSetting"));
                Assert.Equal("FrmAbout", clickModal(F<ToolStripMenuItem>(frm, "aboutDorbeVoToolStripMenuItem"), "FrmAbout"));
                // No FAQ file beside the program: a message says so.
                Assert.Equal("MessageBoxForm", clickModal(F<ToolStripMenuItem>(frm, "fAQToolStripMenuItem"), "MessageBoxForm"));
            }
            finally
            {
                // Unlike closing the window, this item ends the program, which must also hide the
                // tray icon.
                F<ToolStripMenuItem>(frm, "exitProgramToolStripMenuItem").PerformClick();
            }
            Assert.True(frm.IsDisposed || !frm.Visible);
            Assert.False(F<NotifyIcon>(frm, "notifyIcon").Visible);
        }

        [Fact]
        public void ConfigFileRulesDefaultsCaseAndMissingFile()
        {
            // First start, no file: the defaults, among them the built-in server and the system browser.
            Configuration.serverUrl = null;
            Configuration.myDefaultBrowser = Browser_type.IE;
            Configuration.msgSendType = Msg_Send_Type.Ctrl_S;
            Configuration.useRemote = Configuration.useHotKey = false;
            Configuration.init();
            Assert.Equal(ConstValue.DEFAULT_Server_URL, Configuration.serverUrl);
            Assert.Equal(Browser_type.SysDefault, Configuration.myDefaultBrowser);
            Assert.Equal(Msg_Send_Type.Enter, Configuration.msgSendType);
            Assert.True(Configuration.useRemote && Configuration.useHotKey);
            // With no file the last user is the empty string, not null.
            Assert.Equal("", Configuration.lastUser);
            // Init only reads; with no file it does not create one.
            Assert.False(File.Exists(cfgPath));

            // Sections and keys in any case, values trimmed, blank and missing values take defaults,
            // a key in another section is not seen, the older "ctrl+s" form still reads.
            string ff = fakeBrowser(Path.Combine(tmp, "out.txt"));
            // Here "maybe" is not a boolean, so useHotKey keeps its default true; autoLoadRemote
            // sits under a section where it is not read and stays false; autoLoadIE is absent and
            // stays true.
            File.WriteAllText(cfgPath, "[GENERAL]\r\nActiveBrowser=firefox\r\nuseremote=FALSE\r\n[browser]\r\nFFEXEPATH=  " + ff
                + "  \r\nUseFirefox=True\r\n[message]\r\nMSGSENDTYPE=Ctrl+S\r\n[Advanced]\r\nserverUrl=   \r\nuseHotkey=maybe\r\n[Interface]\r\nautoLoadRemote=True\r\n");
            Configuration.init();
            Assert.Equal(Browser_type.Firefox, Configuration.myDefaultBrowser);
            Assert.False(Configuration.useRemote);
            Assert.Equal(ff, Configuration.FFExePath);
            Assert.True(Configuration.useFirefox);
            Assert.Equal(Msg_Send_Type.Ctrl_S, Configuration.msgSendType);
            Assert.Equal(ConstValue.DEFAULT_Server_URL, Configuration.serverUrl);
            Assert.True(Configuration.useHotKey);
            Assert.True(Configuration.autoLoadIE);
            Assert.False(Configuration.autoLoadRemote);

            // A saved path that no longer exists: Firefox counts as not installed and the saved
            // default browser falls back to the system one
            // (A Firefox found on the system stands in for it.)
            File.Delete(ff);
            // With the saved path gone, init looks Firefox up again, so the assertions accept
            // either outcome of that lookup.
            Configuration.init();
            string found = FirefoxUtil.getExePathFromRegister();
            Assert.Equal(found, Configuration.FFExePath);
            Assert.Equal(found != null, Configuration.firefoxInstalled);
            Assert.Equal(found != null ? Browser_type.Firefox : Browser_type.SysDefault, Configuration.myDefaultBrowser);
        }
    }
}
