/*
 * Fetches one friend's shared bookmarks on a worker thread and hands them to the main form's list.
 * The busy indicator is set first and cleared last, and the remote call runs while holding
 * Program.mutexCallRemote, which the other loader threads also take, so their server calls run one
 * at a time.
 */
using System;
using obbeRa;
namespace velveTo.Threads
{
    class Thread_loadFriendSharedBookmarks
    {
        private int _friend_id;
        public Thread_loadFriendSharedBookmarks(int friend_id)
        {
            _friend_id = friend_id;      
        }
        public void run()
        {
            Program.frmMain.setBackgroundBusy(true);//显示状态条
            Program.mutexCallRemote.WaitOne();
            Helper.Logger.log("Thread_loadFriendSharedBookmarks locked the mutex");
            try
            {
                // Exceptions are only written to the console; the mutex is released and the busy
                // indicator cleared afterward.
                Bookmark[] bookmarks = Program.getProxy().getSharedBookmarksOfUser(_friend_id, Program.key);
                Program.frmMain.refreshFriendSharedBookmarks(bookmarks);
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.Message);
            }
            Program.mutexCallRemote.ReleaseMutex();
            velveTo.Helper.Logger.log("Thread_loadFriendSharedBookmarks released the mutex");
            Program.frmMain.setBackgroundBusy(false);//隐藏状态条
        }
    }
}
