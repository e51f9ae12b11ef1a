/*
 * Reloads the RSS channel groups for the navigation tree on a worker thread, holding the shared
 * remote-call mutex while it calls the server.
 */
using System;
using obbeRa;
namespace velveTo.Threads
{
    class Thread_refreshRssNavTree
    {
        public void run()
        {
            Program.frmMain.setBackgroundBusy(true);//显示状态条
            Program.mutexCallRemote.WaitOne();
            Helper.Logger.log("Thread_refreshRssNavTree locked the mutex");
            try 
            {
                // Online, both the user's and the public groups are loaded; offline use loads only
                // public groups and passes null for the user's.
                if (!Program.frmMain.m_isOffLineUse)
                {
                    //载入登录用户的频道分组
                    RssGroup[] local_myRssGroups = Program.getProxy().getRssGroupsOfCurrentUser(Program.key);
                    //载入公共频道分组
                    RssGroup[] local_pubRssGroups = Program.getProxy().getPublicRssGroups(Program.key);
                    Program.frmMain.refreshRssNavTree(local_myRssGroups, local_pubRssGroups);
                }
                else
                {
                    RssGroup[] local_pubRssGroups = Program.getProxy().getPublicRssGroups(Program.key);
                    Program.frmMain.refreshRssNavTree(null, local_pubRssGroups);
                }
            }
            catch(Exception){}
            // Any exception is swallowed and the tree is left as it was; the mutex and busy
            // indicator are released either way.
            Program.mutexCallRemote.ReleaseMutex();
            Helper.Logger.log("Thread_refreshRssNavTree released the mutex");
            Program.frmMain.setBackgroundBusy(false);//隐藏状态条
        }
    }
}
