/*
 * Tests login, registration, personal settings, the background poll and the forced relogin against
 * the stub server. The constructor snapshots every public static Configuration field, the hotkeys
 * array and the config file, deletes the file so each test starts without one, and installs a
 * Windows Forms synchronization context; Dispose puts all of these back. A 50 ms UI timer, driver,
 * records and closes each message box and runs the action that a test registers in dialogs once
 * per window of that type. Tests click buttons or call private handlers by reflection, then
 * compare the recorded box texts and the server's state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using obbeRa;
using velveTo.Forms;
using velveTo.Public;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace velveTo.Tests
{
    /// <summary>
    /// Login, register, personal settings and password, the background poll, keeplogin and the
    /// forced disconnect with its relogin window. dorbevo.conf and the Configuration fields are
    /// put back afterwards.
    /// </summary>
    [Collection("server")]
    public class SessionTests : IDisposable
    {
        /// <summary>
        /// Public static fields, read once here; Dispose writes back all of them except const and
        /// readonly ones.
        /// </summary>
        readonly FieldInfo[] cfgFields = typeof(Configuration).GetFields(BindingFlags.Public | BindingFlags.Static);
        readonly object[] cfgValues;
        /// <summary>
        /// An array Clone copies the slots, so later writes into Configuration.hotkeys do not reach
        /// this backup.
        /// </summary>
        readonly object[] hotkeys = (object[])Configuration.hotkeys.Clone();
        readonly string cfgPath;
        readonly byte[] cfgBackup;
        /// <summary>
        /// Captured before the constructor replaces the current context, so Dispose can put it
        /// back.
        /// </summary>
        readonly SynchronizationContext savedContext = SynchronizationContext.Current;
        // Text of each message box shown, in order; they are closed as soon as they are up.
        readonly List<string> boxes = new List<string>();
        // What to do with a modal window of a type when it comes up (run once per window).
        readonly Dictionary<Type, Action<Form>> dialogs = new Dictionary<Type, Action<Form>>();
        readonly Timer driver = new Timer { Interval = 50 };

        public SessionTests(ServerFixture server)
        {
            cfgValues = cfgFields.Select(f => f.GetValue(null)).ToArray();
            // getConfigFile is private and static, so it is called by reflection; its FileInfo
            // gives the path of the config file.
            cfgPath = ((FileInfo)typeof(Configuration).GetMethod("getConfigFile", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null)).FullName;
            // null means no file existed, and Dispose then leaves none behind.
            cfgBackup = File.Exists(cfgPath) ? File.ReadAllBytes(cfgPath) : null;
            File.Delete(cfgPath);
            // Local stores off, so nothing reads the real HOME's browser profiles.
            Configuration.useIE = Configuration.useFirefox = Configuration.useChrome = false;
            Configuration.autoLoadIE = Configuration.autoLoadFF = Configuration.autoLoadChrome = false;
            // A Windows Forms context, so work posted through SynchronizationContext.Current runs
            // on this thread when PumpUntil pumps messages.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // Remembers windows already given their action; the timer ticks every 50 ms while a
            // dialog is still open, and an action must not start twice.
            HashSet<Form> handled = new HashSet<Form>();
            driver.Tick += delegate
            {
                // Copied to a list, since closing forms changes OpenForms during the walk.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Visible || f.IsDisposed) continue;
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        boxes.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                        // Closing a box ends its modal loop, so the code that showed it carries
                        // on.
                        f.Close();
                    }
                    else if (dialogs.ContainsKey(f.GetType()) && handled.Add(f))
                    {
                        // posted, so the dialog's own message boxes and windows are answered too
                        f.BeginInvoke(dialogs[f.GetType()], f);
                    }
                }
            };
            driver.Start();
        }

        public void Dispose()
        {
            driver.Stop();
            driver.Dispose();
            for (int i = 0; i < cfgFields.Length; i++)
            {
                // Const and readonly fields are skipped; the rest get their snapshot values back.
                if (!cfgFields[i].IsLiteral && !cfgFields[i].IsInitOnly) cfgFields[i].SetValue(null, cfgValues[i]);
            }
            // Copied into the existing array, not replaced, so any code holding
            // Configuration.hotkeys sees the restored values.
            Array.Copy(hotkeys, Configuration.hotkeys, hotkeys.Length);
            File.Delete(cfgPath);
            // Brings back the original bytes when a file existed before the test.
            if (cfgBackup != null) File.WriteAllBytes(cfgPath, cfgBackup);
            SynchronizationContext.SetSynchronizationContext(savedContext);
        }

        static T F<T>(object o, string name) { return ServerFixture.Field<T>(o, name); }

        static void call(object o, string handler)
        {
            // Invokes a private event handler with the form as sender and null event args.
            o.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, null });
        }

        static User newUser(string prefix, string passwd)
        {
            User u = new User();
            u.name = prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
            u.passwd = passwd;
            Program.getProxy().register(u);
            return u;
        }

        static bool canLogin(string name, string passwd)
        {
            try
            {
                // Each attempt uses its own fresh key, and any exception from the proxy counts as
                // a refused login.
                return Program.getProxy().login(name, passwd, Configuration.getClientVersion(), Configuration.getServerVersion(), "t" + Guid.NewGuid().ToString("N")) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static FrmMain openMain()
        {
            FrmMain frm = new FrmMain(false);
            Program.frmMain = frm;
            frm.Show();
            // Returns only once the window reports the user online, or after PumpUntil's timeout.
            ServerFixture.PumpUntil(() => frm.m_isUserOnline);
            return frm;
        }

        [Fact]
        public void LoginRefusesAWrongPasswordThenLogsInAndTheUserIsRemembered()
        {
            User u = newUser("login_", "right");
            // Cleared so that the check after the failed attempt shows the wrong password set no
            // user.
            Program.currentUser = null;
            FrmLogin login = new FrmLogin();
            login.Show();
            login.txtUserName.Text = u.name;
            login.txtPassword.Text = "wrong";
            login.btnOK.PerformClick();
            // The driver records the failure box and closes it; the login window stays without an
            // OK result.
            ServerFixture.PumpUntil(() => boxes.Count == 1);
            Assert.Equal("登录失败：用户名或密码错误", boxes.Single());
            Assert.NotEqual(DialogResult.OK, login.DialogResult);
            Assert.Null(Program.currentUser);

            login.txtPassword.Text = "right";
            login.btnOK.PerformClick();
            // No pumping here: the successful login finishes inside PerformClick and sets the
            // result.
            Assert.Equal(DialogResult.OK, login.DialogResult);
            Assert.False(login.m_isOffLineUse);
            Assert.Equal(u.name, Program.currentUser.name);
            Assert.Equal(OnlineCheck_Result.OnLine, Program.getProxy().currentUserStatus(Program.key));

            // next start: the login window offers the last user
            Configuration.lastUser = null;
            Configuration.init();
            Assert.Equal(u.name, new FrmLogin().txtUserName.Text);
        }

        [Fact]
        public void RegisterChecksTheFormAndTheNameThenLogsTheNewAccountIn()
        {
            User taken = newUser("taken_", "x");
            string name = "reg_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // One pass through every check. It tries an empty name, a two-letter name, the taken
            // name in upper case, the padded free name with the server closed and then reachable,
            // and then OK with no password, mismatched passwords, no licence and finally valid
            // input. Each step leaves one box, so nine boxes appear in that order.
            dialogs[typeof(FrmRegister)] = delegate(Form reg)
            {
                Button ok = F<Button>(reg, "btnOK");
                ok.PerformClick();
                F<TextBox>(reg, "txt_name").Text = "ab";
                ok.PerformClick();
                F<TextBox>(reg, "txt_name").Text = taken.name.ToUpper();
                call(reg, "ll_chkname_LinkClicked");
                F<TextBox>(reg, "txt_name").Text = " " + name + " ";
                string url = Configuration.serverUrl;
                Configuration.serverUrl = ServerFixture.ClosedUrl();
                call(reg, "ll_chkname_LinkClicked");
                Configuration.serverUrl = url;
                call(reg, "ll_chkname_LinkClicked");
                ok.PerformClick();
                F<TextBox>(reg, "txt_passwd").Text = "pw";
                F<TextBox>(reg, "txt_passwd2").Text = "px";
                ok.PerformClick();
                F<TextBox>(reg, "txt_passwd2").Text = "pw";
                ok.PerformClick();
                F<CheckBox>(reg, "cb_agreeLicence").Checked = true;
                ok.PerformClick();
            };
            Program.currentUser = null;
            FrmLogin login = new FrmLogin();
            login.Show();
            // Register opens FrmRegister modally; the driver runs the action above inside that
            // modal loop, and a successful registration closes the login with OK.
            F<Button>(login, "btnRegister").PerformClick();
            ServerFixture.PumpUntil(() => login.DialogResult == DialogResult.OK);

            // The lookup that can't reach the server says so, and does not call the name free.
            Assert.StartsWith("链接服务器出现错误", boxes[3]);
            boxes.RemoveAt(3);
            Assert.Equal(new[] {
                "请输入你想要注册的账号。",
                "账号长度过短，至少需要3个字符",
                "抱歉，账号:" + taken.name.ToUpper() + "不可用，请重试。",
                "恭喜你，账号:" + name + "可以注册。",
                "请设定登录密码。",
                "两次密码不一致，请重试。",
                "请先阅读并同意注册条款。",
                "恭喜，账号:" + name + "注册成功，点击确定登录系统。" }, boxes);
            Assert.Equal(DialogResult.OK, login.DialogResult);
            Assert.Equal(name, Program.currentUser.name);
            Assert.Equal(OnlineCheck_Result.OnLine, Program.getProxy().currentUserStatus(Program.key));
        }

        [Fact]
        public void PersonalSettingsAreSavedAndShownAndThePasswordIsChanged()
        {
            // LoginNewUser sets the password "secret", which the password dialog uses below.
            User u = ServerFixture.LoginNewUser("pers_");
            dialogs[typeof(FrmPersonalSetting)] = delegate(Form p)
            {
                F<TextBox>(p, "txt_nick").Text = "Nick Name";
                F<TextBox>(p, "txt_email").Text = " n@x.y ";
                F<TextBox>(p, "txt_status").Text = " at lunch ";
                // Opens FrmChangePassword from inside this dialog; because the actions are posted,
                // that nested modal window gets its own action too.
                call(p, "ll_changePasswd_LinkClicked");
                F<Button>(p, "btnOK").PerformClick();
            };
            dialogs[typeof(FrmChangePassword)] = delegate(Form c)
            {
                F<TextBox>(c, "txt_oldPasswd").Text = "wrong";
                F<TextBox>(c, "txt_newPasswd").Text = "newpw";
                F<TextBox>(c, "txt_newPasswd2").Text = "newpw";
                // The first attempt uses a wrong old password and is refused; the second uses the
                // real one.
                F<Button>(c, "btnOK").PerformClick();
                F<TextBox>(c, "txt_oldPasswd").Text = "secret";
                F<Button>(c, "btnOK").PerformClick();
            };
            FrmMain frm = openMain();
            try
            {
                F<ToolStripMenuItem>(frm, "personalSettingToolStripMenuItem").PerformClick();
                // Only the two password boxes appear; saving the settings shows none.
                Assert.Equal(new[] { "修改密码失败：原密码错误", "密码修改成功。" }, boxes);
                // The title shows the nick with the trimmed status in parentheses.
                Assert.Equal("XXMark - Nick Name(at lunch)", frm.Text);
                Assert.Equal("at lunch", frm.txt_status.Text);
                // The server's copy is awaited, then checked with email and status trimmed.
                ServerFixture.PumpUntil(() => Program.getProxy().getUserByName(u.name).nick == "Nick Name");
                User saved = Program.getProxy().getUserByName(u.name);
                Assert.Equal(new[] { "Nick Name", "n@x.y", "at lunch" }, new[] { saved.nick, saved.email, saved.status });
            }
            finally
            {
                F<ToolStripMenuItem>(frm, "mi_exit").PerformClick();
            }
            // After the window exits, the old password is refused and the new one works.
            Assert.False(canLogin(u.name, "secret"));
            Assert.True(canLogin(u.name, "newpw"));
        }

        [Fact]
        public void ThePollDeliversKeepsLoginAndALoginElsewhereForcesTheReloginWindow()
        {
            User u = ServerFixture.LoginNewUser("sess_");
            User other = newUser("sender_", "pw");
            // register does not fill in the id, so it is fetched to compare with the received
            // message's sender_id.
            other.id = Program.getProxy().getUserByName(other.name).id;
            int relogins = 0;
            dialogs[typeof(FrmRelogin)] = delegate(Form r)
            {
                relogins++;
                F<Button>(r, "btnOK").PerformClick();
            };
            FrmMain frm = openMain();
            try
            {
                // The poll thread that the window keeps in a private field; a forced relogin
                // should replace it.
                Thread poll = F<Thread>(frm, "m_thdSub_commWithRemote");
                Assert.True(poll.IsAlive);

                // 1. a message for the user reaches the local queue
                string otherKey = "o" + Guid.NewGuid().ToString("N");
                // The sender logs in with its own key so addMessage runs as that user.
                Program.getProxy().login(other.name, "pw", Configuration.getClientVersion(), Configuration.getServerVersion(), otherKey);
                obbeRa.Message m = new obbeRa.Message();
                m.target_id = u.id;
                m.type = 4;
                m.content = "hello";
                Program.getProxy().addMessage(m, otherKey);
                // The poll moves the server's message into the shared local queue; exactly one
                // copy is expected.
                ServerFixture.PumpUntil(() => Program._messageManager._msgs.Any(l => l._msg.content == "hello" && l._msg.sender_id == other.id));
                Assert.Single(Program._messageManager._msgs, l => l._msg.content == "hello" && l._msg.sender_id == other.id);

                // 2. a session the server no longer knows: keeplogin logs in again
                Program.key = "expired";
                ServerFixture.PumpUntil(() => Program.key != "expired");
                Assert.Equal(OnlineCheck_Result.OnLine, Program.getProxy().currentUserStatus(Program.key));

                // 3. the same user logs in elsewhere: relogin window, back online with one poll
                string key = Program.key;
                // A login elsewhere ends this session. The relogin window appears, the driver
                // clicks OK, and a new poll thread replaces the old one, which must end.
                Program.getProxy().login(u.name, "secret", Configuration.getClientVersion(), Configuration.getServerVersion(), "elsewhere" + Guid.NewGuid().ToString("N"));
                ServerFixture.PumpUntil(() => relogins == 1 && frm.m_isUserOnline);
                Assert.Equal(1, relogins);
                Assert.True(frm.m_isUserOnline);
                Assert.NotEqual(key, Program.key);
                Assert.Equal(OnlineCheck_Result.OnLine, Program.getProxy().currentUserStatus(Program.key));
                Thread poll2 = F<Thread>(frm, "m_thdSub_commWithRemote");
                ServerFixture.PumpUntil(() => !poll.IsAlive, 5);
                Assert.False(poll.IsAlive);
                Assert.True(poll2.IsAlive);

                // 4. the password was changed elsewhere too: the relogin fails and the window closes
                Program.getProxy().altCurrentUserPasswd("secret", "changed", Program.key);
                Program.getProxy().login(u.name, "changed", Configuration.getClientVersion(), Configuration.getServerVersion(), "elsewhere" + Guid.NewGuid().ToString("N"));
                ServerFixture.PumpUntil(() => frm.IsDisposed);
                Assert.Equal(2, relogins);
                Assert.Equal("登录失败，可能您的密码已经被修改，请同管理员联系", boxes.Last());
                Assert.True(frm.IsDisposed);
                Assert.Null(Program.currentUser);
                ServerFixture.PumpUntil(() => !poll2.IsAlive, 5);
                Assert.False(poll2.IsAlive);
            }
            finally
            {
                // The window may already be disposed by step 4.
                if (!frm.IsDisposed) F<ToolStripMenuItem>(frm, "mi_exit").PerformClick();
                // Removes this test's messages from the shared queue while holding the list's
                // lock, so other tests do not see them.
                lock (Program._messageManager._msgs)
                {
                    Program._messageManager._msgs.RemoveAll(l => l._msg.sender_id == other.id);
                }
            }
        }

        [Fact]
        public void APollStoppedInTheMiddleOfItsRoundEndsAndLeavesTheRemoteCallLockUsable()
        {
            ServerFixture.LoginNewUser("stop_");
            PrivateNote note = new PrivateNote();
            note.text = "after the stop";
            note.create_time = DateTime.Now;
            FrmMain frm = openMain();
            try
            {
                Thread poll = F<Thread>(frm, "m_thdSub_commWithRemote");
                // Pumps for 1.5 s so the window's startup and the first poll rounds finish.
                DateTime settle = DateTime.Now.AddSeconds(1.5);
                ServerFixture.PumpUntil(() => DateTime.Now > settle);
                // Not pumping: the poll's next round holds mutexCallRemote while it waits for the
                // window (updateFriendIcon) when the threads are stopped.
                Thread.Sleep(ConstValue.CommRemote_Interval + 1000);
                // Stops the threads while the poll is blocked on the window; the poll must still
                // end within five seconds.
                frm.stopAllThread();
                ServerFixture.PumpUntil(() => !poll.IsAlive, 5);
                Assert.False(poll.IsAlive);
                // Both calls after the stop go through the remote-call lock; the note showing up
                // proves that the stopped poll did not leave it held.
                Program.getProxy().addPrivateNote(note, Program.key);
                new velveTo.Threads.Thread_refreshNoteList().run();
                Assert.Equal("after the stop", F<ListView>(frm, "lv_noteList").Items.Cast<ListViewItem>().Single().Text);
            }
            finally
            {
                F<ToolStripMenuItem>(frm, "mi_exit").PerformClick();
            }
        }
    }
}
