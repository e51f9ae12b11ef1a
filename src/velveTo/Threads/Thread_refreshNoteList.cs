/*
 * Background job that, under the shared remote-call mutex, reloads the current user's note tags
 * and today's notes into the main form, marking the form busy meanwhile.
 */
using System;
using obbeRa;
using velveTo.Helper;

namespace velveTo.Threads
{
    class Thread_refreshNoteList
    {
        public void run()
        {
            Program.frmMain.setBackgroundBusy(true);

            Program.mutexCallRemote.WaitOne();
            Logger.log("Thread_refreshNoteList locked the mutex");
            // If the tag fetch fails, the note fetch is skipped and the exception is only written
            // to the console.
            try
            {
                //1. fetch notes
                PrivateNoteTag[] tags = Program.getProxy().getPrivateNoteTagsOfCurrentUser(Program.key);
                Program.frmMain.refreshNoteTagList(tags);

                // The range runs from midnight today to midnight tomorrow. For example, at 15:30
                // on day 5 it covers day 5 00:00 up to day 6 00:00.
                DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                DateTime theendoftoday = today.AddDays(1);
                PrivateNote[] notes = Program.getProxy().getPrivateNotesByTime(today, theendoftoday, Program.key);
                Program.frmMain.refreshNoteList(notes);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            Program.mutexCallRemote.ReleaseMutex();
            Logger.log("Thread_refreshNoteList released the mutex");

            Program.frmMain.setBackgroundBusy(false);
        }
    }
}
