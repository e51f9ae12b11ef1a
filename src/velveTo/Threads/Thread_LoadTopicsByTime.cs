using System;
using obbeRa;
namespace velveTo.Threads
{
    class Thread_loadTopicsByTime
    {
        private int _userID;
        private DateTime _begin;
        private DateTime _end;
        public Thread_loadTopicsByTime(int userID, DateTime begin, DateTime end)
        {
            this._userID = userID;
            this._begin = begin;
            this._end = end;
        }
        public void run()
        {
            Program.frmMain.setBackgroundBusy(true);//显示状态条
            Program.mutexCallRemote.WaitOne();
            velveTo.Helper.Logger.log("Thread_loadTopicsByTime locked the mutex");
            try
            {
                // The range bounds come from the caller, and the end is the last day of the month
                // at midnight; the server counts that whole day.
                Topic[] topics = Program.getProxy().getTopicsByTime(_userID, _begin, _end, Program.key);
                Program.frmMain.refreshFriendTopics(topics);
            }
            catch (System.Exception)
            {
            }
            Program.mutexCallRemote.ReleaseMutex();
            velveTo.Helper.Logger.log("Thread_loadTopicsByTime released the mutex");
            Program.frmMain.setBackgroundBusy(false);//隐藏状态条
        }
    }
}
