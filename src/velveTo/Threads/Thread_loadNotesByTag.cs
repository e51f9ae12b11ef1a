/*
 * Loads the notes for one tag list item on a worker thread, refreshes the note list and relabels
 * the item with the note count. It sets the busy indicator, then holds the shared remote-call
 * mutex around the server call, as the other loaders do.
 */
using System;
using System.Windows.Forms;
using System.Dynamic;
using obbeRa;
namespace velveTo.Threads
{
    class Thread_loadNotesByTag
    {
        private ListViewItem _tagItem;
        public Thread_loadNotesByTag(ListViewItem tagItem)
        {
            _tagItem = tagItem;
        }
        public void loading()
        {
            Program.frmMain.setBackgroundBusy(true);
            try
            {
                // The cast sits outside the inner try, so a wrong Tag type skips the mutex and
                // goes to the outer catch.
                PrivateNoteTag tag = (PrivateNoteTag)_tagItem.Tag;
                Program.mutexCallRemote.WaitOne();
                velveTo.Helper.Logger.log("Thread_loadNotesByTag locked the mutex");
                try
                {
                    PrivateNote[] notes = null;
                    // A null tag marks the untagged-notes item; the id -1 asks the server for
                    // notes with no tag.
                    if (tag != null)
                    {
                        notes = Program.getProxy().getPrivateNotesOfTag(tag.id, Program.key);
                    }
                    else//得到未拥有记事标签的记事
                    {
                        notes = Program.getProxy().getPrivateNotesOfTag(-1, Program.key);
                    }
                    Program.frmMain.refreshNoteList(notes);
                    if (tag != null)
                    {
                        // The label becomes the name plus the count, so three notes give name(3).
                        Program.frmMain.setListViewItemText(_tagItem, tag.name + "(" + notes.Length + ")");
                    }
                    else
                    {
                        Program.frmMain.setListViewItemText(_tagItem, velveTo.Public.ConstValue.allNoteWithoutTag + "(" + notes.Length + ")");
                    }
                }
                catch(Exception ex)
                {                    
                    // A failed call is logged and leaves the label unchanged; the mutex is
                    // released on either path.
                    velveTo.Helper.Logger.log("exception: " + ex.Message);
                }
                Program.mutexCallRemote.ReleaseMutex();
                velveTo.Helper.Logger.log("Thread_loadNotesByTag released the mutex");
            }
            catch(Exception e)
            {
                Console.WriteLine("抱歉，读取记事列表出错：" + e.Message);
            }
            Program.frmMain.setBackgroundBusy(false);
        }
    }
}
