/*
 * Logs in a fresh user through the shared server fixture, stores one private note for now, and
 * opens the main window online as the program does. It then pumps messages until the note list,
 * the RSS tree and the online flag are all filled in by the window's own loads, checks the tab
 * count, the note, the no-tag entry and the two RSS roots, and closes the window through its exit
 * menu item.
 */
using System;
using System.Windows.Forms;
using obbeRa;
using velveTo.Forms;
using velveTo.Public;
using Xunit;

namespace velveTo.Tests
{
    [Collection("server")]
    public class MainWindowTests
    {
        public MainWindowTests(ServerFixture server) { }

        [Fact]
        public void MainWindowIsBuiltAndItsFirstLoadsRun()
        {
            ServerFixture.LoginNewUser("main_");
            PrivateNote note = new PrivateNote();
            note.text = "today's note";
            note.create_time = DateTime.Now;
            Program.getProxy().addPrivateNote(note, Program.key);

            // The false argument is the offline flag, so the window starts its online loads.
            FrmMain frm = new FrmMain(false);
            Program.frmMain = frm;
            frm.Show();
            try
            {
                // A timeout here is not asserted directly, so the checks below report which part
                // never arrived.
                ServerFixture.PumpUntil(() => ServerFixture.Field<ListView>(frm, "lv_noteList").Items.Count > 0 && ServerFixture.Field<TreeView>(frm, "tv_rss").Nodes.Count == 2 && frm.m_isUserOnline);
                Assert.Equal(4, ServerFixture.Field<TabControl>(frm, "tabControl_main").TabPages.Count);
                Assert.Equal("today's note", ServerFixture.Field<ListView>(frm, "lv_noteList").Items[0].Text);
                Assert.Equal(ConstValue.allNoteWithoutTag, ServerFixture.Field<ListView>(frm, "lv_noteTagList").Items[0].Text);
                Assert.Equal(2, ServerFixture.Field<TreeView>(frm, "tv_rss").Nodes.Count);
                Assert.True(frm.m_isUserOnline);
            }
            finally
            {
                // Exiting in finally closes the window even when a check fails, leaving nothing
                // open for the next test in the collection.
                ServerFixture.Field<ToolStripMenuItem>(frm, "mi_exit").PerformClick();
            }
            Assert.True(frm.IsDisposed || !frm.Visible);
        }
    }
}
