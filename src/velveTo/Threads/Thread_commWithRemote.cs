/*
 * Polls the remote service forever, holding Program.mutexCallRemote only while it calls the proxy.
 * Each round queues the current user's messages whose ids are neither in the handled set nor
 * already in the local queue. It then asks for the display status of every friend and hands the
 * results to the main form, keyed by friend id. Any failure in a round goes to Program.keeplogin,
 * after which the mutex is released and the loop sleeps as usual.
 */
using System;
using System.Collections.Generic;
using velveTo.Public;
using velveTo.MemEntity;
using obbeRa;
using velveTo.Enum;
using velveTo.Helper;
using System.Threading;
namespace velveTo.Threads
{
    /// <summary>
    /// Background poll loop. It holds mutexCallRemote while it makes remote calls, then sleeps for
    /// CommRemote_Interval.
    /// </summary>
    class Thread_commWithRemote
    {

        public void run()
        {
            while (true)
            {
                // Blocks until no other holder has the mutex; the release sits after the catch, so
                // a round that fails still lets other callers in.
                Program.mutexCallRemote.WaitOne();
                Logger.log("Thread_commWithRemote locked the mutex");
                try
                {
                    //1、处理收到的消息
                    obbeRa.Message[] msgs = Program.getProxy().getMessageOfCurrentUser(Program.key);
                    if (msgs != null)
                    {
                        bool isNew,alreadyInQueue;
                        foreach (obbeRa.Message msg in msgs)
                        {
                            isNew = false;
                            // The handled-id set and the queue are locked separately, each only
                            // for its own check.
                            lock (Program._messageManager._dealed_msgIDs)
                            {
                                isNew = (Program._messageManager._dealed_msgIDs.Contains(msg.id) == false);
                            }
                            if (isNew == true)//只考虑还没有被处理过的消息
                            {
                                /*检查本地队列中是否已有该消息，排除重复的消息*/
                                alreadyInQueue = false;
                                lock (Program._messageManager._msgs)
                                {
                                    foreach (LocalMessage queued in Program._messageManager._msgs)
                                    {
                                        if (msg.id == queued._msg.id)
                                        {
                                            alreadyInQueue = true;
                                            break;
                                        }
                                    }
                                    if (alreadyInQueue == false)
                                    {
                                        // Added under the same lock as the duplicate check.
                                        Program._messageManager._msgs.Add(new LocalMessage(msg));
                                    }
                                }
                            }
                        }
                    }

                    //2、更新远程好友显示状态
                    int[] friends = new int[Program._bufferManager.friendInfos.Count];
                    for (int i = 0; i < friends.Length; i++)
                    {
                        friends[i] = Program._bufferManager.friendInfos[i].friend_id;
                    }
                    Display_Status[] dss = Program.getProxy().getUserDisplayStatusBatch(friends,Program.key);

                      

                    Dictionary<int,Display_Status> dict=new Dictionary<int,Display_Status>();
                      
                    for(int i=0;i<friends.Length;i++)
                    {
                        // A friend id may appear twice (a friend added again before the list is
                        // refreshed); it keeps one entry instead of failing the whole poll.
                        dict[friends[i]] = dss[i];
                    }

                    Program.frmMain.updateFriendIcon(dict);
                }
                catch (Exception)
                {
                    // Any failure, in either step, triggers keeplogin. Messages queued before the
                    // failure stay queued, and the next attempt comes only after the sleep.
                    Program.keeplogin();
                }
                Program.mutexCallRemote.ReleaseMutex();
                Logger.log("Thread_commWithRemote released the mutex");
                // The sleep happens after the release, so other code can call the remote service
                // between polls.
                Thread.Sleep(Public.ConstValue.CommRemote_Interval);
            }
        }
    }
}
