/*
 * run marks the form busy and takes the remote-call mutex for the server query and all the updates
 * that follow. The buffer is rebuilt under its own lock before the tree is refreshed, so the poll
 * never reads a half-filled list. Exceptions are only logged.
 */
using System;
using obbeRa;
using velveTo.Helper;

namespace velveTo.Threads
{
    /// <summary>
    /// Loads the friend groups with their friends, refills the friend buffer (the friends'
    /// users and the friend infos the status poll reads) and rebuilds the friend tree.
    /// </summary>
    class Thread_refreshFriendList
    {
        public void run()
        {
            Program.frmMain.setBackgroundBusy(true);
            Program.mutexCallRemote.WaitOne();
            Logger.log("Thread_refreshFriendList locked the mutex");
            try
            {
                FriendGroup[] groups = Program.getProxy().getFriendGroups(Program.key);
                // A null result counts as no groups, so the buffer is still cleared and the tree
                // emptied.
                if (groups == null)
                {
                    groups = new FriendGroup[0];
                }
                // The lock is on the friendInfos list itself, so readers that lock the same list
                // wait until it is cleared and refilled.
                lock (Program._bufferManager.friendInfos)
                {
                    Program._bufferManager.friendInfos.Clear();
                    foreach (FriendGroup g in groups)
                    {
                        // A group without a friends array adds nothing, but it still reaches the
                        // tree.
                        if (g.friends == null)
                        {
                            continue;
                        }
                        foreach (FriendInfo fi in g.friends)
                        {
                            Program._bufferManager.friendInfos.Add(fi);
                            // An entry whose user is null is kept in friendInfos but adds no user
                            // to the buffer.
                            if (fi.friend != null)
                            {
                                Program._bufferManager.bufferUser(fi.friend);
                            }
                        }
                    }
                }
                // Runs after the buffer lock is released but while the remote-call mutex is still
                // held.
                Program.frmMain.refreshFriendList(groups);
            }
            catch (Exception ex)
            {
                Logger.log("exception: " + ex.Message);
            }
            Program.mutexCallRemote.ReleaseMutex();
            Logger.log("Thread_refreshFriendList released the mutex");
            Program.frmMain.setBackgroundBusy(false);
        }
    }
}
