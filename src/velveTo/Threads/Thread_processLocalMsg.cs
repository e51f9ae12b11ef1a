  /*
   * Polls the local message queue until the user goes offline, delivering chat messages and
   * signalling the rest. Each pass handles user messages whose sender has an open chat window: it
   * shows them in that window, asks the server to delete them, drops them from the shared queue
   * and records their ids as handled. Other messages stay queued. The pass then blinks the icon
   * while anything is queued, plays a sound for a message not yet alarmed, and sleeps for
   * ProcessLocalMsg_Interval. The queue and the handled-id list are locked around each change made
   * here.
   */
  using System;
using System.Collections.Generic;
using velveTo.MemEntity;
using velveTo.Helper;
using velveTo.Forms;
using velveTo.Public;
using velveTo.Enum;

namespace velveTo.Threads
{
    class Thread_processLocalMsg
    {
        public void run()
        {
            while (true)
            {
                // The online flag is checked once per pass, so going offline stops the loop within
                // about one interval.
                if (!Program.frmMain.m_isUserOnline)
                {
                    return;
                }

                if (Program._messageManager._msgs.Count > 0)
                {
                    try
                    {
                        // Iterates over a copy, oldest first (the poll appends), so that removing
                        // the current message does not disturb the loop.
                        LocalMessage[] queued;
                        lock (Program._messageManager._msgs)
                        {
                            queued = Program._messageManager._msgs.ToArray();
                        }
                        foreach (LocalMessage lm in queued)
                        {
                            if (lm._msg.type == (int)Message_Type.User_message)
                            {
                                // Messages from senders without an open chat window stay in the
                                // queue and keep the icon blinking below.
                                FrmChat chatForm = Program.frmMain.findChatForm(lm._msg.sender_id);

                                if (chatForm != null)
                                {
                                    Program.frmMain.showMsgInChatForm(chatForm, lm._msg, false);

                                    // A failed delete request is only logged; the message is still
                                    // removed locally, and the server may deliver it again.
                                    try
                                    {
                                        Program.getProxy().delMessageAsync(lm._msg.id, Program.key);
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine("删除服务器消息失败，可能会导致消息重复接收");
                                    }

                                    lock (Program._messageManager._msgs)
                                    {
                                        Program._messageManager._msgs.Remove(lm);
                                    }

                                    lock (Program._messageManager._dealed_msgIDs)
                                    {
                                        // The Contains check keeps each id in the handled list
                                        // only once.
                                        if (!Program._messageManager._dealed_msgIDs.Contains(lm._msg.id))
                                        {
                                            Program._messageManager._dealed_msgIDs.Add(lm._msg.id);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }

                try
                {         
                    // The count is read without the lock, so a message added or removed at the
                    // same moment may only take effect on the next pass.
                    if (Program._messageManager._msgs.Count > 0)
                    {
                        Program.frmMain.setBlinkIcon(true, true);

                        bool need_ding_flag = false;

                        lock (Program._messageManager._msgs)
                        {
                            foreach (LocalMessage lm in Program._messageManager._msgs)
                            {
                                // Only the first unalarmed message is marked per pass, so the
                                // sound plays at most once a pass; three new messages give a sound
                                // on three consecutive passes.
                                if (!lm._alarmed)
                                {
                                    need_ding_flag = true;
                                    lm._alarmed = true;
                                    break;
                                }
                            }
                        }

                        if (need_ding_flag)
                        {
                            MiscUtil.playSound("msg.wav");
                        }
                    }
                    else
                    {
                        // An empty queue stops the blinking.
                        Program.frmMain.setBlinkIcon(false, true);
                    }
                }
                catch (Exception ex)
                {
                }
                //Sleep一段时间，让出processor
                System.Threading.Thread.Sleep(ConstValue.ProcessLocalMsg_Interval);
            }
        }
    }
}
