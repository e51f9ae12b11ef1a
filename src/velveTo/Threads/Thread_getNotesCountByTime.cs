/*
 * Background job that fetches note counts through the remote proxy and hands them to the main
 * form. It holds the shared remote-call mutex meanwhile, and it clears the busy flag even when the
 * fetch fails.
 */
using System;
using velveTo.Helper;

namespace velveTo.Threads
{
    class Thread_getNotesCountByTime
    {
        int _year;
        /// <summary>
        /// A value of -1 marks year mode, in which run fetches per-month counts for _year. The
        /// two-argument constructor sets a month, which switches run to per-day counts.
        /// </summary>
        int _month = -1;

        public Thread_getNotesCountByTime(int year)
        {
            _year = year;
        }

        public Thread_getNotesCountByTime(int year, int month)
        {
            _year = year;
            _month = month;
        }

        public void run()
        {
            Program.frmMain.setBackgroundBusy(true);

            //1. fetch notes
            bool locked = false;
            try
            {
                Program.mutexCallRemote.WaitOne();
                // This flag is set only after WaitOne returns, so finally releases the mutex only
                // when this thread holds it.
                locked = true;
                Logger.log("Thread_getNotesCountByTime locked the mutex");
                long[] counts;
                if (_month == -1)
                {
                    counts = Program.getProxy().getPrivateNotesCountOfMonth(_year, Program.key);
                }
                else
                {
                    counts = Program.getProxy().getPrivateNotesCountOfDay(_year, _month, Program.key);
                }
                Program.frmMain.refreshNoteCount(_year, _month, counts);
            }
            catch (Exception ex)
            {
                Console.WriteLine("抱歉，统计记事数目出错：" + ex.Message);
            }
            finally
            {
                if (locked)
                {
                    Program.mutexCallRemote.ReleaseMutex();
                    Logger.log("Thread_getNotesCountByTime released the mutex");
                }
            }


            Program.frmMain.setBackgroundBusy(false);
        }
    }
}
