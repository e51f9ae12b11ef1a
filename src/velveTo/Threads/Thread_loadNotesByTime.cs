/*
 * loading flags the main form busy. It then holds the shared remote-call mutex around both the
 * server query and the note list refresh. Any exception is only logged, after which the mutex is
 * released and the busy flag cleared.
 */
using System;
using obbeRa;
using velveTo.Helper;

namespace velveTo.Threads
{
    /// <summary>
    /// Loads the notes created in [begin, end) and shows them in the note list.
    /// </summary>
    class Thread_loadNotesByTime
    {
        private DateTime _begin;
        private DateTime _end;

        public Thread_loadNotesByTime(DateTime begin, DateTime end)
        {
            _begin = begin;
            _end = end;
        }

        public void loading()
        {
            Program.frmMain.setBackgroundBusy(true);
            // Blocks while another worker holds the mutex; an abort requested through
            // RemoteCallMutex.abort while this thread holds it is put off until ReleaseMutex.
            Program.mutexCallRemote.WaitOne();
            Logger.log("Thread_loadNotesByTime locked the mutex");
            try
            {
                PrivateNote[] notes = Program.getProxy().getPrivateNotesByTime(_begin, _end, Program.key);
                Program.frmMain.refreshNoteList(notes);
            }
            catch (Exception ex)
            {
                Logger.log("exception: " + ex.Message);
            }
            Program.mutexCallRemote.ReleaseMutex();
            Logger.log("Thread_loadNotesByTime released the mutex");
            Program.frmMain.setBackgroundBusy(false);
        }
    }
}
