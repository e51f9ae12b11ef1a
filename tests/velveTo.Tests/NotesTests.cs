/*
 * Drives the main window's private note and tag handlers against the server replacement, one fresh
 * user per test. Each test seeds data through Program.getProxy() with Program.key, opens the
 * window with open, calls handlers by reflection through handler, and waits with pumpUntil for the
 * asynchronous list refreshes. Modal windows a handler opens are answered by answering's timer,
 * which counts them in _inputBoxes and _messageBoxes. close must end every test: it closes all
 * windows while Program.mutexCallRemote is held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using obbeRa;
using velveTo.Forms;
using velveTo.Public;
using Xunit;

namespace velveTo.Tests
{
    /// <summary>Notes: each test works the main window's handlers against the server replacement.</summary>
    [Collection("server")]
    public class NotesTests
    {
        /// <summary>
        /// Window under test, set by open and read by ctl, handler and the list properties.
        /// </summary>
        FrmMain _frm;
        /// <summary>
        /// Counters are only incremented, so within one test their checks are cumulative: 1 after
        /// the blank tag name, then 3 after two refused renames.
        /// </summary>
        int _messageBoxes, _inputBoxes;

        public NotesTests(ServerFixture server) { }

        static void pumpUntil(Func<bool> done)
        {
            // ServerFixture.PumpUntil can return without done being true, so done is checked once
            // more to fail the test instead of running on.
            ServerFixture.PumpUntil(done);
            Assert.True(done(), "timed out");
        }

        /// <summary>
        /// Reads a private field of the window by name, so a renamed control fails here rather than
        /// in the check.
        /// </summary>
        T ctl<T>(string name) { return ServerFixture.Field<T>(_frm, name); }
        ListView notes { get { return ctl<ListView>("lv_noteList"); } }
        ListView tags { get { return ctl<ListView>("lv_noteTagList"); } }
        ListView counts { get { return ctl<ListView>("lv_noteCount"); } }
        // the window's worker threads (loads and refreshes) have all finished
        bool idle { get { return ServerFixture.Field<int>(_frm, "m_busyCount") == 0; } }

        void handler(string name, params object[] args)
        {
            // Handlers are non-public instance methods called with (sender, e); tests pass null or
            // the control as sender, as the handler needs.
            typeof(FrmMain).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_frm, args);
        }

        static int addNote(string text, DateTime time, params PrivateNoteTag[] noteTags)
        {
            // Returns whatever the proxy's addPrivateNote returns; the note may carry tag objects
            // taken from the list or the server.
            return Program.getProxy().addPrivateNote(new PrivateNote { text = text, create_time = time, tags = noteTags }, Program.key);
        }

        static string[] serverNotes(DateTime from, DateTime to)
        {
            // Texts are sorted so comparisons do not depend on the order the server returns.
            return Program.getProxy().getPrivateNotesByTime(from, to, Program.key).Select(n => n.text).OrderBy(t => t).ToArray();
        }

        static string[] texts(ListView lv) { return lv.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t).ToArray(); }

        /// <summary>Opens the main window the way Program does and waits for today's notes and the tag list.</summary>
        void open(bool offline, int todaysNotes)
        {
            _frm = new FrmMain(offline);
            Program.frmMain = _frm;
            _frm.Show();
            // Switches the main tab control to its second page before any waiting.
            ctl<TabControl>("tabControl_main").SelectedIndex = 1;
            if (!offline)
            {
                // With todaysNotes 0 the note count holds from the start, so the tag list and idle
                // decide the wait; offline there are no loads to wait for.
                pumpUntil(() => tags.Items.Count > 0 && notes.Items.Count == todaysNotes && idle);
            }
        }

        /// <summary>
        /// Closes the windows while holding the program's remote-call mutex, so that closing aborts
        /// no worker in the middle of a request (under Mono an aborted request keeps its connection).
        /// </summary>
        void close()
        {
            // held tells the test thread the mutex is taken; done tells the holder to release it.
            System.Threading.ManualResetEvent held = new System.Threading.ManualResetEvent(false), done = new System.Threading.ManualResetEvent(false);
            System.Threading.Thread holder = new System.Threading.Thread(() => { Program.mutexCallRemote.WaitOne(); held.Set(); done.WaitOne(); Program.mutexCallRemote.ReleaseMutex(); });
            holder.Start();
            // The UI thread keeps pumping while the holder takes the mutex, so a worker holding it
            // can finish and post its results.
            pumpUntil(() => held.WaitOne(0));
            // The array is copied first because closing forms changes Application.OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != _frm).ToArray())
            {
                f.Close();
            }
            // Exit runs only after the other forms are closed and while the mutex is still held;
            // releasing and joining afterwards leaves the mutex free for the next test.
            ctl<ToolStripMenuItem>("mi_exit").PerformClick();
            done.Set();
            holder.Join();
        }

        /// <summary>
        /// Runs act while answering the modal windows it opens: an input box gets input and OK,
        /// a message box is counted and answered OK.
        /// </summary>
        void answering(string input, Action act)
        {
            // A Windows Forms timer ticks on the UI thread, so a modal window's own message loop
            // dispatches these ticks while act is blocked.
            Timer t = new Timer { Interval = 50 };
            Dictionary<Form, int> ticks = new Dictionary<Form, int>();
            t.Tick += delegate
            {
                // a window is answered once, a tick after it is first seen, when its modal loop runs
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
                {
                    int n;
                    // First sighting stores 0, the next tick stores 1 and answers, later ticks
                    // give 2 and more and are skipped; the main window is counted too but matches
                    // neither kind.
                    ticks[f] = n = ticks.TryGetValue(f, out n) ? n + 1 : 0;
                    if (n != 1)
                    {
                        continue;
                    }
                    if (f is FrmInputData)
                    {
                        _inputBoxes++;
                        // With a null input no input box is expected, only message boxes.
                        ServerFixture.Field<TextBox>(f, "txt_data").Text = input;
                        ServerFixture.Field<Button>(f, "btnOK").PerformClick();
                    }
                    else if (f.GetType().Name == "MessageBoxForm")
                    {
                        _messageBoxes++;
                        f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    }
                }
            };
            t.Start();
            // The timer is stopped and disposed even if act throws, so it cannot answer windows in
            // a later step.
            try { act(); } finally { t.Stop(); t.Dispose(); }
        }

        void select(ListView lv, params int[] indexes)
        {
            // Clearing first makes the selection exactly the given indexes.
            lv.SelectedItems.Clear();
            foreach (int i in indexes)
            {
                lv.Items[i].Selected = true;
            }
            // Pending messages run before the count is checked, so the window's selection handling
            // sees the change.
            Application.DoEvents();
            Assert.Equal(indexes.Length, lv.SelectedItems.Count);
        }

        [Fact]
        public void StartShowsTodaysNotesAndTagsAndACalendarDayShowsItsNotes()
        {
            ServerFixture.LoginNewUser("notes_");
            DateTime today = DateTime.Today;
            // The note one minute before midnight must not appear, so only the 9:00 note counts as
            // today.
            addNote("today", today.AddHours(9));
            addNote("yesterday late", today.AddMinutes(-1));
            addNote("day 15", new DateTime(2020, 3, 15, 0, 0, 0));
            addNote("day 16", new DateTime(2020, 3, 16, 0, 0, 0));
            Program.getProxy().addPrivateNoteTag(new PrivateNoteTag { name = "work" }, Program.key);
            open(false, 1);
            try
            {
                Assert.Equal(new[] { "today" }, texts(notes));
                Assert.Equal(new[] { ConstValue.allNoteWithoutTag, "work" }, tags.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                // The no-tag entry comes first and carries no tag object.
                Assert.Null(tags.Items[0].Tag);

                // MonthCalendar draws no days under Mono: pick one through its handler
                handler("calendar_note_DateSelected", ctl<MonthCalendar>("calendar_note"), new DateRangeEventArgs(new DateTime(2020, 3, 15), new DateTime(2020, 3, 15)));
                // Waits until the list no longer shows today's note, then expects only the March
                // 15 note.
                pumpUntil(() => notes.Items.Count > 0 && notes.Items[0].Text != "today");
                Assert.Equal(new[] { "day 15" }, texts(notes));
            }
            finally { close(); }
        }

        [Fact]
        public void CountsByMonthAndByDayLeadToTheNotesBehindThem()
        {
            ServerFixture.LoginNewUser("notes_");
            addNote("a", new DateTime(2020, 3, 15, 8, 0, 0));
            addNote("b", new DateTime(2020, 3, 15, 23, 59, 0));
            addNote("c", new DateTime(2020, 3, 31, 12, 0, 0));
            addNote("d", new DateTime(2020, 4, 1, 0, 0, 0));
            open(false, 0);
            try
            {
                MonthCalendar cal = ctl<MonthCalendar>("calendar_note");
                // The chosen date sets the year and month that the counts cover.
                cal.SetDate(new DateTime(2020, 3, 10));
                handler("ll_statByMonth_LinkClicked", null, null);
                pumpUntil(() => counts.Items.Count == 12);
                // Items are months from index 0: March at index 2 holds a, b and c, April at index
                // 3 holds d.
                Assert.Equal("3", counts.Items[2].SubItems[1].Text);
                Assert.Equal("1", counts.Items[3].SubItems[1].Text);
                select(counts, 2);
                pumpUntil(() => notes.Items.Count == 3);
                Assert.Equal(new[] { "a", "b", "c" }, texts(notes));

                handler("ll_statByDay_LinkClicked", null, null);
                pumpUntil(() => counts.Items.Count == 31);
                Assert.Equal("日期", counts.Columns[0].Text);
                // Day view lists March's 31 days; index 14 is March 15, which holds a at 8:00 and
                // b at 23:59.
                Assert.Equal("2", counts.Items[14].SubItems[1].Text);
                // the user picks a day of a shorter month meanwhile: March 31 still means March 31
                cal.SetDate(new DateTime(2020, 2, 5));
                select(counts, 30);
                pumpUntil(() => notes.Items.Count == 1);
                Assert.Equal("c", notes.Items[0].Text);
            }
            finally { close(); }
        }

        [Fact]
        public void TagsAreMadeRenamedAndDeletedAndShowTheirNotes()
        {
            ServerFixture.LoginNewUser("notes_");
            open(false, 0);
            try
            {
                // The second page of the note tab control is the tag view.
                ctl<TabControl>("tabControl_note").SelectedIndex = 1;
                // A name of spaces only is refused with one message box and adds no tag.
                answering("   ", () => handler("btn_newNoteTag_Click", null, EventArgs.Empty));
                Assert.Equal(1, _messageBoxes);
                foreach (string name in new[] { "work", "home", "misc" })
                {
                    // Each tag is added by an asynchronous call: wait for it before the next, so the server keeps their order.
                    int count = tags.Items.Count;
                    answering(name, () => handler("btn_newNoteTag_Click", null, EventArgs.Empty));
                    pumpUntil(() => tags.Items.Count == count + 1);
                }
                // Index 0 is the no-tag entry, so the first made tag sits at index 1.
                PrivateNoteTag work = (PrivateNoteTag)tags.Items[1].Tag;
                Assert.Equal(new[] { "work", "home", "misc" }, Program.getProxy().getPrivateNoteTagsOfCurrentUser(Program.key).Select(t => t.name).ToArray());

                // rename: a blank name and the system item are refused, a name is stored trimmed
                select(tags, 2);
                // A blank rename and a rename of the no-tag entry each raise a message box,
                // bringing the count to 3.
                answering("  ", () => handler("btn_altNoteTag_Click", null, EventArgs.Empty));
                select(tags, 0);
                answering("x", () => handler("btn_altNoteTag_Click", null, EventArgs.Empty));
                Assert.Equal(3, _messageBoxes);
                select(tags, 2);
                answering(" family ", () => handler("btn_altNoteTag_Click", null, EventArgs.Empty));
                Assert.Equal("family", tags.Items[2].Text);
                // The server list has no no-tag entry, so the renamed tag at list index 2 is
                // server index 1.
                pumpUntil(() => Program.getProxy().getPrivateNoteTagsOfCurrentUser(Program.key)[1].name == "family");

                // the notes of a tag and of no tag, the count in the item
                addNote("w1", DateTime.Now, work);
                addNote("w2", DateTime.Now, work);
                addNote("none", DateTime.Now);
                select(tags, 1);
                // Selecting a tag appends its note count to its text; the no-tag entry gets the
                // same suffix.
                pumpUntil(() => tags.Items[1].Text == "work(2)");
                Assert.Equal(new[] { "w1", "w2" }, texts(notes));
                select(tags, 0);
                pumpUntil(() => tags.Items[0].Text == ConstValue.allNoteWithoutTag + "(1)");
                Assert.Equal(new[] { "none" }, texts(notes));

                // delete several at once: the system item is refused, the others go, their notes stay
                select(tags, 0, 1, 2, 3);
                // Every message box the delete raises is answered OK.
                answering(null, () => handler("btn_delNoteTag_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { ConstValue.allNoteWithoutTag + "(1)" }, tags.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                pumpUntil(() => Program.getProxy().getPrivateNoteTagsOfCurrentUser(Program.key).Length == 0);
                // All three notes survive the tag deletion on the server.
                Assert.Equal(3, Program.getProxy().getPrivateNotesOfTag(-1, Program.key).Length);
            }
            finally { close(); }
        }

        FrmAddOrAltNote noteWindow()
        {
            FrmAddOrAltNote w = null;
            // The tag list loads after the window appears, so waiting for it keeps checked-tag
            // checks from seeing an empty list.
            pumpUntil(() => (w = Application.OpenForms.OfType<FrmAddOrAltNote>().FirstOrDefault()) != null && ServerFixture.Field<CheckedListBox>(w, "clb_tags").Items.Count > 0);
            return w;
        }

        /// <summary>Saves the note window and waits for the list refresh it starts.</summary>
        void saveAndWait(FrmAddOrAltNote w, string text)
        {
            ServerFixture.Field<TextBox>(w, "txt_note").Text = text;
            ServerFixture.Field<Button>(w, "btnOK").PerformClick();
            // Waiting for idle too makes sure the refresh has ended before the next step selects
            // items.
            pumpUntil(() => texts(notes).Contains(text) && idle);
        }

        [Fact]
        public void NotesAreMadeEditedAndDeletedFromTheListButNotOffline()
        {
            ServerFixture.LoginNewUser("notes_");
            PrivateNoteTag work = new PrivateNoteTag { name = "work" };
            // The returned value becomes the tag's id so the saved note's tag can be compared with
            // it.
            work.id = Program.getProxy().addPrivateNoteTag(work, Program.key);
            Program.getProxy().addPrivateNoteTag(new PrivateNoteTag { name = "home" }, Program.key);
            open(false, 0);
            try
            {
                // new note from the tag view: the selected tag comes checked
                ctl<TabControl>("tabControl_note").SelectedIndex = 1;
                select(tags, 1);
                // Insert on the note list opens a new-note window with the tag selected in the tag
                // view checked.
                handler("lv_noteList_KeyDown", notes, new KeyEventArgs(Keys.Insert));
                FrmAddOrAltNote w = noteWindow();
                Assert.Equal(new[] { "work" }, ServerFixture.Field<CheckedListBox>(w, "clb_tags").CheckedItems.Cast<string>().ToArray());
                saveAndWait(w, "first");
                // The saved note carries exactly one tag, the selected one.
                Assert.Equal(work.id, Program.getProxy().getPrivateNotesOfTag(work.id, Program.key).Single().tags.Single().id);

                // double click on nothing makes a new note; Enter edits the selected one, its tags checked
                notes.SelectedItems.Clear();
                handler("lv_noteList_MouseDoubleClick", notes, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                saveAndWait(noteWindow(), "second");
                // The item is found by text because the list's order is not fixed.
                select(notes, notes.Items.Cast<ListViewItem>().First(i => i.Text == "first").Index);
                handler("lv_noteList_KeyDown", notes, new KeyEventArgs(Keys.Enter));
                w = noteWindow();
                Assert.Equal(new[] { "work" }, ServerFixture.Field<CheckedListBox>(w, "clb_tags").CheckedItems.Cast<string>().ToArray());
                saveAndWait(w, "first, edited");

                // Delete asks first and removes every selected note, on the server too
                select(notes, 0, 1);
                answering(null, () => handler("lv_noteList_KeyDown", notes, new KeyEventArgs(Keys.Delete)));
                Assert.Empty(notes.Items);
                // Both notes were made today, so an empty server range for today shows the delete
                // reached the server.
                pumpUntil(() => serverNotes(DateTime.Today, DateTime.Today.AddDays(1)).Length == 0);
            }
            finally { close(); }

            // offline: neither notes nor tags can be made
            open(true, 0);
            try
            {
                // Offline the handlers must open neither a note window nor an input box;
                // _inputBoxes stays 0 because no input box was answered earlier in this test.
                handler("btn_newNote_Click", null, EventArgs.Empty);
                answering("t", () => handler("btn_newNoteTag_Click", null, EventArgs.Empty));
                // Pending messages run first so a window the handlers might open would already be
                // listed.
                Application.DoEvents();
                Assert.Empty(Application.OpenForms.OfType<FrmAddOrAltNote>());
                Assert.Equal(0, _inputBoxes);
            }
            finally { close(); }
        }
    }
}
