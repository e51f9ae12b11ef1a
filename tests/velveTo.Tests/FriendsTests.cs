/*
 * Each test logs in several new users and keeps their keys; the last login is the program's user.
 * The other users act by sending messages and adding data with their own keys. Results of the
 * window's poll are waited for with ServerFixture.PumpUntil. Modal dialogs and message boxes
 * opened by a call are answered by an Answerer, whose WinForms timer keeps ticking inside the
 * dialog's own message loop. Private controls and handlers are reached by reflection, and each
 * test exits FrmMain and restores the Configuration values it changed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using obbeRa;
using velveTo.Enum;
using velveTo.Forms;
using velveTo.Public;
using Xunit;
using Message = obbeRa.Message;

namespace velveTo.Tests
{
    /// <summary>
    /// Friends and chat: the program's user runs FrmMain with its poll; the other
    /// users are driven through the proxy with their own keys, as another program would.
    /// </summary>
    [Collection("server")]
    public class FriendsTests
    {
        public FriendsTests(ServerFixture server) { }

        /// <summary>Answers the modal windows that appear while it lives; message boxes are closed and their texts kept.</summary>
        class Answerer : IDisposable
        {
            /// <summary>
            /// A WinForms timer ticks on the UI thread, also while a modal dialog is running, so it
            /// can answer dialogs that block the caller.
            /// </summary>
            Timer _t = new Timer { Interval = 100 };
            public List<string> Boxes = new List<string>();
            public Answerer(Action<Form> onForm)
            {
                _t.Tick += delegate
                {
                    // OpenForms is copied with ToList because setting a modal form's DialogResult
                    // closes it and changes the collection.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // A message box is recognised by its form class name; its text is read
                        // from a private field before it is answered with OK.
                        if (f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None)
                        {
                            Boxes.Add(ServerFixture.Field<string>(f, "msgbox_text"));
                            f.DialogResult = DialogResult.OK;
                        }
                        else if (f.Modal && f.DialogResult == DialogResult.None && onForm != null)
                        {
                            onForm(f);
                        }
                    }
                };
                _t.Start();
            }
            /// <summary>
            /// Disposing the timer stops the answering, so windows opened afterwards stay up.
            /// </summary>
            public void Dispose() { _t.Dispose(); }
        }

        static object call(object o, string method, params object[] args)
        {
            // Public and non-public instance methods are both found. Event handlers are called
            // with a null sender where the code passes none.
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// Auto-loading of the bookmark stores is switched off and queued messages are cleared, so
        /// neither a load nor a leftover message from an earlier test reaches this window.
        /// </summary>
        static FrmMain showMain()
        {
            Configuration.autoLoadIE = Configuration.autoLoadFF = Configuration.autoLoadChrome = Configuration.autoLoadRemote = false;
            Program._messageManager._msgs.Clear();
            FrmMain frm = new FrmMain(false);
            Program.frmMain = frm;
            frm.Show();
            // The user looks at the friends page.
            ServerFixture.Field<TabControl>(frm, "tabControl_main").SelectedTab = ServerFixture.Field<TabPage>(frm, "tabPage_friend");
            return frm;
        }

        static void exit(FrmMain frm)
        {
            // Open chat windows are closed first; the list is copied because closing forms changes
            // OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is FrmChat).ToList())
            {
                f.Close();
            }
            ServerFixture.Field<ToolStripMenuItem>(frm, "mi_exit").PerformClick();
        }

        static TreeView tree(FrmMain frm) { return ServerFixture.Field<TreeView>(frm, "tv_friends"); }
        static bool blinking(FrmMain frm) { return ServerFixture.Field<Timer>(frm, "timer_blink").Enabled; }
        /// <summary>
        /// Calls the tray handler directly with a left double click, which is how queued messages
        /// are opened.
        /// </summary>
        static void trayDoubleClick(FrmMain frm) { call(frm, "notifyIcon_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)); }
        static TreeNode friendNode(FrmMain frm, int uid)
        {
            // Looks one level below the group nodes, where every node's Tag is a FriendInfo, and
            // returns null while the friend is not listed yet.
            return tree(frm).Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).FirstOrDefault(n => ((FriendInfo)n.Tag).friend_id == uid);
        }
        static Message[] messagesOf(string key) { return Program.getProxy().getMessageOfCurrentUser(key); }
        static void send(string key, int target, int type, string content)
        {
            // In these tests type 1 is a friend request, 2 is its answer, 4 is a chat line and 0
            // is a system message.
            Program.getProxy().addMessage(new Message { target_id = target, type = type, content = content, create_time = DateTime.Now }, key);
        }

        [Fact]
        public void FriendRequestIsAcceptedAndTheAnswerGivesTheRequesterTheFriend()
        {
            DorbeVoServicesPortal p = Program.getProxy();
            User t = ServerFixture.LoginNewUser("frT_"); string kT = Program.key;
            User u = ServerFixture.LoginNewUser("frU_"); string kU = Program.key;
            User r = ServerFixture.LoginNewUser("frR_");
            int gT = p.addFriendGroup(new FriendGroup { name = "tg" }, kT);
            p.addFriendGroup(new FriendGroup { name = "first" }, Program.key);
            int g2 = p.addFriendGroup(new FriendGroup { name = "second" }, Program.key);
            // The request text itself holds a '|': only the last one parts off the group id.
            send(kT, r.id, 1, "hi|there|" + gT);

            FrmMain frm = showMain();
            try
            {
                // Waits until both groups are listed and the tray blinks for the incoming request.
                ServerFixture.PumpUntil(() => tree(frm).Nodes.Count == 2 && blinking(frm));
                Assert.True(blinking(frm));
                string shown = null;
                using (new Answerer(f =>
                {
                    FrmConfirmFriend c = f as FrmConfirmFriend;
                    // The dialog is answered only once both groups are listed. Index 1 is the
                    // group named "second", which the later checks expect.
                    if (c != null && c.cb_group.Items.Count == 2)
                    {
                        shown = ServerFixture.Field<TextBox>(c, "txt_request").Text;
                        c.cb_addFriend.Checked = true;
                        c.cb_group.SelectedIndex = 1;
                        c.DialogResult = DialogResult.OK;
                    }
                }))
                {
                    trayDoubleClick(frm);
                }
                Assert.Equal("hi|there", shown);
                ServerFixture.PumpUntil(() => friendNode(frm, t.id) != null && messagesOf(Program.key).Length == 0);
                // T lands under the second group node, the group chosen in the dialog.
                Assert.Same(tree(frm).Nodes[1], friendNode(frm, t.id).Parent);
                // The request is gone from the server; the answer reached T with the content unchanged.
                Assert.Empty(messagesOf(Program.key));
                Message answer = messagesOf(kT).Single();
                Assert.Equal(2, answer.type);
                // The answer carries the request text unchanged, so T's own group id travels back
                // with it.
                Assert.Equal("hi|there|" + gT, answer.content);
                Assert.False(blinking(frm));

                // The program's user asks U through FrmFindUser, for its second group.
                FrmFindUser find = new FrmFindUser();
                find.Show();
                ServerFixture.Field<TextBox>(find, "txt_name").Text = u.name;
                ServerFixture.Field<Button>(find, "btn_find").PerformClick();
                // Index 1 is again the group "second", whose id g2 the request has to carry.
                ServerFixture.Field<ComboBox>(find, "cb_group").SelectedIndex = 1;
                using (new Answerer(null))
                {
                    ServerFixture.Field<Button>(find, "btn_send").PerformClick();
                }
                ServerFixture.PumpUntil(() => messagesOf(kU).Length == 1);
                Message request = messagesOf(kU).Single();
                Assert.Equal(1, request.type);
                // The text is a fixed prefix followed by R's name, then "|" and the chosen group
                // id.
                Assert.Equal("我是" + r.name + "|" + g2, request.content);

                // U accepts: the answer brings the group id back and the friend goes into that group.
                send(kU, r.id, 2, request.content);
                ServerFixture.PumpUntil(() => Program._messageManager._msgs.Count == 1);
                Answerer boxes = new Answerer(null);
                using (boxes)
                {
                    trayDoubleClick(frm);
                }
                Assert.Contains(boxes.Boxes, b => b.Contains("同意了你的添加好友请求"));
                TreeNode un = friendNode(frm, u.id);
                // U goes into the group whose id came back at the end of the answer's content.
                Assert.Same(tree(frm).Nodes[1], un.Parent);

                // The new friend can be renamed at once, and the remark stays on the server.
                tree(frm).SelectedNode = un;
                using (new Answerer(f =>
                {
                    if (f is FrmInputData)
                    {
                        ServerFixture.Field<TextBox>(f, "txt_data").Text = "Uri";
                        ServerFixture.Field<Button>(f, "btnOK").PerformClick();
                    }
                }))
                {
                    call(frm, "renameRToolStripMenuItem_Click", null, EventArgs.Empty);
                }
                Assert.Equal("Uri", un.Text);
                Func<string> remark = () => p.getFriendGroups(Program.key).SelectMany(g => g.friends).Single(f => f.friend_id == u.id).remark;
                // The tree shows the new name at once, but the remark on the server is polled for
                // until it arrives.
                ServerFixture.PumpUntil(() => remark() == "Uri");
                Assert.Equal("Uri", remark());
            }
            finally
            {
                exit(frm);
            }
        }

        [Fact]
        public void FriendDetailsTopicsByMonthSharedBookmarksAndOnlineIcons()
        {
            DorbeVoServicesPortal p = Program.getProxy();
            // O is registered but never logged in. The poll shows O with icon 2, while F, who
            // logged in, is set back to icon 1.
            User o = new User { name = "frO_" + Guid.NewGuid().ToString("N").Substring(0, 8), passwd = "secret" };
            p.register(o);
            o = p.getUserByName(o.name);
            User f = ServerFixture.LoginNewUser("frF_"); string kF = Program.key;
            DateTime month = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            p.addTopic(new Topic { text = "first day", create_time = month }, kF);
            // The four topics fall at the start of this month, 9 hours before next month starts,
            // 10 days before this month, and 3 days into next month. Only the first two belong to
            // the current month's page.
            p.addTopic(new Topic { text = "last day", create_time = month.AddMonths(1).AddHours(-9) }, kF);
            p.addTopic(new Topic { text = "previous", create_time = month.AddDays(-10) }, kF);
            p.addTopic(new Topic { text = "next", create_time = month.AddMonths(1).AddDays(3) }, kF);
            // Only the WithAnybody bookmark is expected in the friend's shared list.
            p.addBookmark(new Bookmark { name = "shared", url = "http://example.com/shared", share = (int)ShareType.WithAnybody }, kF);
            p.addBookmark(new Bookmark { name = "mine", url = "http://example.com/mine", share = (int)ShareType.Only_Me }, kF);
            ServerFixture.LoginNewUser("frR_");
            int g = p.addFriendGroup(new FriendGroup { name = "g" }, Program.key);
            p.addFriend(new FriendInfo { friend_id = f.id, group_id = g, remark = "Fred" }, Program.key);
            p.addFriend(new FriendInfo { friend_id = o.id, group_id = g, remark = "Olga" }, Program.key);

            FrmMain frm = showMain();
            Browser_type browser = Configuration.myDefaultBrowser;
            string ffPath = Configuration.FFExePath;
            string dir = Path.Combine(Path.GetTempPath(), "friends_" + Guid.NewGuid().ToString("N"));
            try
            {
                ServerFixture.PumpUntil(() => friendNode(frm, o.id) != null);
                // A friend listed twice (added again before a refresh) must not stop the status poll.
                Program._bufferManager.friendInfos.Add((FriendInfo)friendNode(frm, f.id).Tag);
                // Waits a full poll interval plus 500 ms with the duplicate friend in the buffer.
                DateTime passed = DateTime.Now.AddMilliseconds(ConstValue.CommRemote_Interval + 500);
                ServerFixture.PumpUntil(() => DateTime.Now > passed);
                // The icon is set by hand to 2, and the wait for 1 shows that the poll is still
                // updating it.
                friendNode(frm, f.id).ImageIndex = 2;
                ServerFixture.PumpUntil(() => friendNode(frm, f.id).ImageIndex == 1);
                Assert.Equal(1, friendNode(frm, f.id).ImageIndex);
                Assert.Equal(2, friendNode(frm, o.id).ImageIndex);

                tree(frm).SelectedNode = friendNode(frm, f.id);
                Assert.Equal(f.name, ServerFixture.Field<TextBox>(frm, "txt_friendName").Text);
                Assert.Equal("Fred", ServerFixture.Field<TextBox>(frm, "txt_friendRemark").Text);
                ListView topics = ServerFixture.Field<ListView>(frm, "lv_friendTopics");
                ListView shared = ServerFixture.Field<ListView>(frm, "lv_friendSharedBookmark");
                Func<string> topicTexts = () => string.Join(",", topics.Items.Cast<ListViewItem>().Select(i => i.Text));
                ServerFixture.PumpUntil(() => topicTexts() == "first day,last day" && shared.Items.Count == 1);
                Assert.Equal("first day,last day", topicTexts());
                Assert.Equal("shared", shared.Items[0].Text);

                // Going to the previous month, then forward twice, then back to the current month
                // shows each month's topics in turn.
                call(frm, "ll_preMonth_LinkClicked", null, null);
                ServerFixture.PumpUntil(() => topicTexts() == "previous");
                Assert.Equal("previous", topicTexts());
                call(frm, "ll_nextMonth_LinkClicked", null, null);
                ServerFixture.PumpUntil(() => topicTexts() == "first day,last day");
                call(frm, "ll_nextMonth_LinkClicked", null, null);
                ServerFixture.PumpUntil(() => topicTexts() == "next");
                Assert.Equal("next", topicTexts());
                call(frm, "ll_currentMonth_LinkClicked", null, null);
                ServerFixture.PumpUntil(() => topicTexts() == "first day,last day");
                Assert.Equal("first day,last day", topicTexts());

                // The details menu item loads the selected friend again.
                ServerFixture.Field<TextBox>(frm, "txt_friendName").Text = "";
                call(frm, "friendDetailIToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(f.name, ServerFixture.Field<TextBox>(frm, "txt_friendName").Text);

                // A double click opens the shared bookmark in the chosen browser.
                Directory.CreateDirectory(dir);
                string browserExe = Path.Combine(dir, "browser.sh"), opened = Path.Combine(dir, "opened.txt");
                // The script writes its first argument, the url, into opened.txt.
                File.WriteAllText(browserExe, "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
                System.Diagnostics.Process.Start("chmod", "+x " + browserExe).WaitForExit();
                // Choosing Firefox with its path set to the script makes the double click start
                // the script with the bookmark's url.
                Configuration.myDefaultBrowser = Browser_type.Firefox;
                Configuration.FFExePath = browserExe;
                shared.Items[0].Selected = true;
                call(frm, "lv_friendSharedBookmark_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                ServerFixture.PumpUntil(() => File.Exists(opened) && File.ReadAllText(opened).Trim() != "");
                Assert.Equal("http://example.com/shared", File.ReadAllText(opened).Trim());
            }
            finally
            {
                Configuration.myDefaultBrowser = browser;
                Configuration.FFExePath = ffPath;
                exit(frm);
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ChatSendsWithTheChosenKeyAndIncomingMessagesReachOrPopTheWindow()
        {
            DorbeVoServicesPortal p = Program.getProxy();
            User t = ServerFixture.LoginNewUser("chT_"); string kT = Program.key;
            User r = ServerFixture.LoginNewUser("chR_");
            int g = p.addFriendGroup(new FriendGroup { name = "g" }, Program.key);
            p.addFriend(new FriendInfo { friend_id = t.id, group_id = g, remark = "Tom" }, Program.key);
            // A message whose id is already dealt with is never queued again.
            send(kT, r.id, 0, "old");
            Program._messageManager._dealed_msgIDs.Add(messagesOf(Program.key).Single().id);
            Msg_Send_Type sendType = Configuration.msgSendType;

            FrmMain frm = showMain();
            try
            {
                ServerFixture.PumpUntil(() => friendNode(frm, t.id) != null);
                tree(frm).SelectedNode = friendNode(frm, t.id);
                call(frm, "sendMessageSToolStripMenuItem_Click", null, EventArgs.Empty);
                FrmChat chat = frm.findChatForm(t.id);
                Assert.NotNull(chat);
                TextBox txt = ServerFixture.Field<TextBox>(chat, "txt_msg");
                Action<Keys> key = k => call(chat, "txt_msg_KeyDown", txt, new KeyEventArgs(k));

                Configuration.msgSendType = Msg_Send_Type.Enter;
                Answerer boxes = new Answerer(null);
                using (boxes)
                {
                    txt.Text = "  ";
                    key(Keys.Enter);
                }
                // Text made only of spaces is refused with a message box, and nothing is sent.
                Assert.Equal(new[] { "请输入信息内容" }, boxes.Boxes);
                txt.Text = "one";
                // Sending again right after the last send only writes a notice into the history
                // and keeps the text. Setting lastSendTime two seconds back lets the send go
                // through and clears the box.
                chat.lastSendTime = DateTime.Now;
                key(Keys.Enter);
                Assert.Contains("太快", chat.txt_history.Text);
                Assert.Equal("one", txt.Text);
                chat.lastSendTime = DateTime.Now.AddSeconds(-2);
                key(Keys.Enter);
                Assert.Equal("", txt.Text);
                ServerFixture.PumpUntil(() => messagesOf(kT).Length == 1);

                Configuration.msgSendType = Msg_Send_Type.Ctrl_Enter;
                txt.Text = "two";
                chat.lastSendTime = DateTime.Now.AddSeconds(-2);
                // In Ctrl_Enter mode a plain Enter does not send and the text stays; Control
                // together with Enter sends it.
                key(Keys.Enter);
                Assert.Equal("two", txt.Text);
                key(Keys.Control | Keys.Enter);
                ServerFixture.PumpUntil(() => messagesOf(kT).Length == 2);
                Configuration.msgSendType = Msg_Send_Type.Ctrl_S;
                txt.Text = "three";
                chat.lastSendTime = DateTime.Now.AddSeconds(-2);
                key(Keys.Control | Keys.S);
                ServerFixture.PumpUntil(() => messagesOf(kT).Length == 3);
                Assert.Equal(new[] { "one", "two", "three" }, messagesOf(kT).Select(m => m.content));
                Assert.All(messagesOf(kT), m => Assert.Equal(4, m.type));

                // A send the server doesn't get is reported; the text stays in the box, out of the history.
                string url = Configuration.serverUrl;
                // With the closed address the send fails, the error box is answered, and the real
                // address is put back before the checks.
                Configuration.serverUrl = ServerFixture.ClosedUrl();
                txt.Text = "four";
                chat.lastSendTime = DateTime.Now.AddSeconds(-2);
                boxes = new Answerer(null);
                using (boxes)
                {
                    key(Keys.Control | Keys.S);
                }
                Configuration.serverUrl = url;
                Assert.StartsWith("发送消息出错", boxes.Boxes.Single());
                Assert.Equal("four", txt.Text);
                Assert.DoesNotContain("four", chat.txt_history.Text);

                // An incoming message reaches the open window and leaves the server.
                send(kT, r.id, 4, "hello R");
                // The line appears in the open chat and is removed from the server, so only the
                // old message is left there.
                ServerFixture.PumpUntil(() => chat.txt_history.Text.Contains("hello R") && messagesOf(Program.key).Length == 1);
                Assert.Contains("hello R", chat.txt_history.Text);
                Assert.Equal("old", messagesOf(Program.key).Single().content);

                // With the window closed they wait (over two polls), queued once each, while the tray icon
                // blinks; a double click pops the window and they reach it oldest first.
                chat.Close();
                Assert.Null(frm.findChatForm(t.id));
                send(kT, r.id, 4, "are you there");
                ServerFixture.PumpUntil(() => Program._messageManager._msgs.Count == 1 && blinking(frm));
                send(kT, r.id, 4, "second one");
                send(kT, r.id, 4, "third one");
                // The UI thread sleeps through two poll intervals. The queue then still holds
                // exactly three entries, one per message, and the tray keeps blinking.
                System.Threading.Thread.Sleep(ConstValue.CommRemote_Interval * 2);
                Application.DoEvents();
                Assert.Equal(3, Program._messageManager._msgs.Count);
                Assert.True(blinking(frm));
                // The double click opens the chat window and hands over the queued lines in the
                // order they arrived, which stops the blinking.
                trayDoubleClick(frm);
                chat = frm.findChatForm(t.id);
                ServerFixture.PumpUntil(() => chat.txt_history.Text.Contains("third one") && !blinking(frm));
                string h = chat.txt_history.Text;
                int first = h.IndexOf("are you there"), second = h.IndexOf("second one");
                Assert.True(0 <= first && first < second && second < h.IndexOf("third one"), h);
                Assert.False(blinking(frm));

                // A system message is shown in a box.
                send(kT, r.id, 0, "maintenance tonight");
                ServerFixture.PumpUntil(() => Program._messageManager._msgs.Count == 1);
                boxes = new Answerer(null);
                using (boxes)
                {
                    trayDoubleClick(frm);
                }
                Assert.Equal(new[] { "maintenance tonight" }, boxes.Boxes);
            }
            finally
            {
                Configuration.msgSendType = sendType;
                exit(frm);
            }
        }
    }
}
