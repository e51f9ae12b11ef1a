/*
 * Runs the main window's friend, chat and private-note features, and its menu commands. Incoming
 * server messages are handled one at a time from the shared list Program._messageManager._msgs.
 * Each one is acted on by its type, deleted on the server, dropped from the list and its id
 * recorded. Worker thread objects load notes, counts and friend topics and hand results to
 * refreshNoteList, refreshNoteCount and refreshFriendTopics, which re-enter themselves on the UI
 * thread through Invoke. Callbacks from Begin… proxy calls update controls through
 * m_synchronizationContext.Send. Open chat windows live in m_frmChats, at most one per friend id,
 * so findChatForm is checked before newChatForm.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using velveTo.Entities;
using velveTo.Enum;
using velveTo.Helper;
using velveTo.MemEntity;
using velveTo.Public;
using velveTo.Threads;
using obbeRa;
using Message = obbeRa.Message;

namespace velveTo.Forms {
    public partial class FrmMain : Form {

        /// <summary>
        /// Handles only the oldest entry (the first) in the shared message list and removes it at the end once
        /// the server delete call has not thrown, so each call consumes at most one message.
        /// </summary>
        private void processOldestMessage() {
            // An empty list returns at once, so neither the server, the cache nor the blinking
            // icon is touched.
            if (Program._messageManager._msgs.Count == 0) {
                return;
            }
            else {
                // The list is not empty here, so 0 is a valid index. The poll appends, oldest first.
                LocalMessage oldestMsg = Program._messageManager._msgs[0];
                // The sender arrives inside the message itself, so its latest copy is written into
                // the user cache before any branch runs.
                User sender = oldestMsg._msg.sender;
                // 缓冲发送人的信息
                if (Program._bufferManager._user_buffer.ContainsKey(sender.id)) {
                    // Overwriting an existing entry keeps the cache current with the newest copy
                    // the server sent for that id.
                    Program._bufferManager._user_buffer[sender.id] = sender;
                } else {
                    Program._bufferManager._user_buffer.Add(sender.id, sender);
                }

                // 请求类＿添加好友请求
                if (oldestMsg._msg.type == (int)Message_Type.Apply_add_friend) {
                    // Request content has the form text|groupId. Example: "hi there|3" gives pos 8
                    // and content_part1 "hi there", the text shown in the confirm dialog. The
                    // content must contain "|" or Substring fails.
                    int pos = oldestMsg._msg.content.LastIndexOf("|");
                    string content_part1 = oldestMsg._msg.content.Substring(0, pos);

                    FrmConfirmFriend frm = new FrmConfirmFriend(sender, content_part1);
                    // The dialog is modal. OK accepts and No refuses. Any other result sends no
                    // reply, but the message is still deleted further down.
                    DialogResult confirmResult = frm.ShowDialog(this);
                    // 先处理接受按钮
                    if (confirmResult == DialogResult.OK) {
                        // 向客户端发送应答
                        Message sendMsg = new Message();
                        sendMsg.sender_id = Program.currentUser.id;
                        sendMsg.target_id = oldestMsg._msg.sender_id;
                        sendMsg.type = (int)Message_Type.Agree_add_friend;
                        sendMsg.create_time = DateTime.Now;
                        // The reply echoes the original "text|groupId" content, so the requester
                        // gets back its own group id, which the Agree_add_friend branch parses.
                        sendMsg.content = oldestMsg._msg.content;
                        try {
                            Program.getProxy().addMessageAsync(sendMsg, Program.key);
                            // When the box is checked, this side also adds the requester to its
                            // own list, in the group chosen in the dialog's combo box.
                            if (frm.cb_addFriend.Checked) {
                                FriendInfo friendInfo = new FriendInfo();
                                friendInfo.friend_id = sender.id;
                                FriendGroupWrapper group = (FriendGroupWrapper)frm.cb_group.SelectedItem;
                                friendInfo.group_id = group.id;
                                friendInfo.friend = sender;
                                friendInfo.remark = sender.name;
                                // The FriendInfo goes in as the async state so that
                                // OnaddFriendComplete gets the same object back, fills in its id
                                // and caches it.
                                Program.getProxy().BeginaddFriend(friendInfo, Program.key, new AsyncCallback(OnaddFriendComplete), friendInfo);
                            }
                        } catch (Exception) {
                        }
                    }
                    // 拒绝按钮
                    else if (confirmResult == DialogResult.No) {
                        // 向客户端发送拒绝
                        Message sendMsg = new Message();
                        sendMsg.sender_id = Program.currentUser.id;
                        sendMsg.target_id = oldestMsg._msg.sender_id;
                        sendMsg.type = (int)Message_Type.Refuse_add_friend;
                        sendMsg.create_time = DateTime.Now;
                        sendMsg.content = oldestMsg._msg.content;
                        try {
                            // A refusal only sends the reply; no local friend data changes.
                            Program.getProxy().addMessageAsync(sendMsg, Program.key);
                        } catch (Exception) {
                        }
                    }
                }
                // 应答类＿对方同意添加
                else if (oldestMsg._msg.type == (int)Message_Type.Agree_add_friend) {
                    // This answers an earlier request of ours. The content again carries the group
                    // id the request was sent with.
                    MessageBox.Show(sender.name + " " + LanguageUtil.translate("同意了你的添加好友请求"), LanguageUtil.translate("提示"));

                    int pos = oldestMsg._msg.content.LastIndexOf("|");
                    // Takes everything after the last "|". Example: "hi there|3" has pos 8 and
                    // length 10, so Substring(9, 1) gives "3", parsed as group 3. The tail must be
                    // an integer.
                    string idstr = oldestMsg._msg.content.Substring(pos + 1, oldestMsg._msg.content.Length - pos - 1);
                    int group_id = int.Parse(idstr);
                    // 如果传递过来的group_id不在group列表里，则将其变为默认的组
                    bool containGroupId = false;
                    // Top-level tree nodes are groups and carry a FriendGroup in Tag. The loop
                    // only checks that the id is still among them.
                    foreach (TreeNode node in tv_friends.Nodes) {
                        FriendGroup g = (FriendGroup)node.Tag;
                        if (g.id == group_id) {
                            containGroupId = true;
                            break;
                        }
                    }
                    // 如果不含有指定的组，则使用列表中第一个组
                    if (containGroupId == false) {
                        // With no group at all it returns before the delete step, so the message
                        // stays first in the list and comes up again on the next call.
                        if (tv_friends.Nodes.Count == 0) {
                            MessageBox.Show("添加好友失败。请至少新建一个好友分组", "提示");
                            return;
                        } else {
                            // The fallback is the first group node in the tree.
                            group_id = ((FriendGroup)tv_friends.Nodes[0].Tag).id;
                        }
                    }

                    FriendInfo newFriendInfo = new FriendInfo();
                    newFriendInfo.friend_id = oldestMsg._msg.sender_id;
                    newFriendInfo.group_id = group_id;
                    newFriendInfo.remark = sender.name;
                    newFriendInfo.friend = sender;

                    // 向服务端添加新的关系
                    try {
                        // The call waits for the server-assigned id, so the cached newFriendInfo
                        // can be renamed at once, as OnaddFriendComplete does.
                        newFriendInfo.id = Program.getProxy().addFriend(newFriendInfo, Program.key);
                        // 添加到缓冲
                        Program._bufferManager.friendInfos.Add(newFriendInfo);
                        // 添加后请刷新树
                        foreach (TreeNode node in tv_friends.Nodes) {
                            // Finds the group node by id and appends the new friend under it, then
                            // stops at the first match.
                            int theGroupID = ((FriendGroup)node.Tag).id;
                            if (theGroupID == group_id) {
                                string theRemark = newFriendInfo.remark;
                                // The status is shown in brackets after the remark when it is not
                                // blank. Example: remark "Tom" with status " busy " gives
                                // "Tom(busy)".
                                if (newFriendInfo.friend.status.Trim() != "") {
                                    theRemark = theRemark + "(" + newFriendInfo.friend.status.Trim() + ")";
                                }
                                TreeNode newNode = new TreeNode(theRemark);
                                newNode.Tag = newFriendInfo;
                                newNode.ImageIndex = 2;
                                newNode.SelectedImageIndex = 2;
                                node.Nodes.Add(newNode);
                                break;
                            } else {
                                continue;
                            }
                        }
                    } catch (Exception) {
                    }
                }
                // 应答类＿对方拒绝添加
                else if (oldestMsg._msg.type == (int)Message_Type.Refuse_add_friend) {
                    MessageBox.Show(sender.name + LanguageUtil.translate("拒绝了您的添加好友请求"), LanguageUtil.translate("提示"));
                }
                // 聊天＿聊天
                else if (oldestMsg._msg.type == (int)Message_Type.User_message) {
                    // 收到消息将聊天框弹出
                    FrmChat frmChat = findChatForm(oldestMsg._msg.sender_id);
                    // newChatForm throws when the sender is not in the user cache. The sender was
                    // cached above, so this path depends on getUserByID reading that cache.
                    if (frmChat == null) {
                        frmChat = newChatForm(oldestMsg._msg.sender_id, null);
                    }
                    frmChat.Show();
                    // needAlarm true makes showMsgInChatForm play the message sound for an
                    // incoming chat line.
                    showMsgInChatForm(frmChat, oldestMsg._msg, true);
                    frmChat.Activate();
                } else if (oldestMsg._msg.type == (int)Message_Type.System_message) {
                    // System messages are shown as they arrive, with no parsing.
                    MessageBox.Show(oldestMsg._msg.content, "系统消息");
                }
                else {
                    // Unknown types are still consumed: after this notice the message is deleted
                    // like any other.
                    MessageBox.Show(LanguageUtil.translate("未知的消息类型") + ": " + oldestMsg._msg.type + ". " + LanguageUtil.translate("请更新你的XXMark版本"), LanguageUtil.translate("提示"));
                }

                try {
                    // 执行删除消息的操作,  删除服务端的缓冲数据
                    Console.WriteLine("Deleting message with id = " + oldestMsg._msg.id + "...");
                    // Deletion on the server comes before the local removal. If the call throws,
                    // the catch below leaves the local entry in place.
                    Program.getProxy().delMessageAsync(oldestMsg._msg.id, Program.key);
                    Console.WriteLine("done");
                    // 删除成功则先删除本地数据，再记录消息id
                    lock (Program._messageManager._msgs) {
                        // The lock is taken on the list object itself, so this removal and the id
                        // record form one step for any code that locks the same list.
                        Program._messageManager._msgs.Remove(oldestMsg);
                        // The contains check keeps each id only once in _dealed_msgIDs, even if
                        // the same message was handled more than once.
                        if (Program._messageManager._dealed_msgIDs.Contains(oldestMsg._msg.id) == false) {
                            Program._messageManager._dealed_msgIDs.Add(oldestMsg._msg.id);
                        }
                    }
                } catch (Exception) {
                    // 删除失败，则不删除，而且，消息id也不被添加到dealed_msgIDs列表中，取消息时还是会请求到同一个消息
                    // 但如果网络一直不好，可能会导致消息重复接收
                    Console.WriteLine("删除消息失败，可能会导致消息重复接收");
                }

                // The count is read after removal, so the icon stops only once the last pending
                // message has been handled.
                if (Program._messageManager._msgs.Count == 0) {
                    setBlinkIcon(false, true);
                }
            }
        }

        /// <summary>
        /// Runs as the callback of BeginaddFriend. It ends the call, caches the friend, then adds
        /// the tree node on the UI thread.
        /// </summary>
        private void OnaddFriendComplete(IAsyncResult result) {
            FriendInfo friendInfo = (FriendInfo)result.AsyncState;
            // EndaddFriend returns the server-assigned id, so the cached FriendInfo has a real id.
            friendInfo.id = Program.getProxy().EndaddFriend(result);
            // 添加到缓冲
            Program._bufferManager.friendInfos.Add(friendInfo);
            // 添加后请刷新树
            // 用了这个方法了就不用再以同步的方式更新好友树了
            SendOrPostCallback cb = delegate(object state) {
                // 添加后请刷新树
                foreach (TreeNode node in tv_friends.Nodes) {
                    // Like the synchronous branch in processOldestMessage, it looks for the group
                    // node by the id in friendInfo. If no group matches, the friend is cached but
                    // gets no node.
                    int theGroupID = ((FriendGroup)node.Tag).id;
                    if (theGroupID == friendInfo.group_id) {
                        string theRemark = friendInfo.remark;
                        if (friendInfo.friend.status.Trim() != "") {
                            theRemark = theRemark + "(" + friendInfo.friend.status.Trim() + ")";
                        }
                        TreeNode newNode = new TreeNode(theRemark);
                        newNode.Tag = friendInfo;
                        newNode.ImageIndex = 2;
                        newNode.SelectedImageIndex = 2;
                        node.Nodes.Add(newNode);
                        break;
                    } else {
                        continue;
                    }
                }
            };
            // Send waits until the delegate has run on the UI thread, so the tree is updated
            // before this callback returns.
            m_synchronizationContext.Send(cb, null);
        }

        private void sendMessageSToolStripMenuItem_Click(object sender, EventArgs e) {
            TreeNode selectedNode = tv_friends.SelectedNode;
            // Only child nodes are friends. A selected group node has no Parent and does nothing.
            if (selectedNode != null && selectedNode.Parent != null) {
                FriendInfo fi = (FriendInfo)selectedNode.Tag;
                FrmChat frmChat = findChatForm(fi.friend_id);
                if (frmChat == null) {
                    frmChat = newChatForm(fi.friend_id, fi.remark);
                }
                frmChat.Show();
                frmChat.Activate();
            }
        }

        // 选定好友时的处理, 显示选定的好友记事
        // 当不是选的好友时，则清空好友记事
        private void tv_friends_AfterSelect(object sender, TreeViewEventArgs e) {
            // 如果选择的是好友分组，应将右侧的控件清空（非常重要，之前的好友的信息还留在右侧）
            txt_friendXMID.Text = "";
            txt_friendName.Text = "";
            txt_friendNick.Text = "";
            txt_friendRemark.Text = "";
            txt_friendSelfRemark.Text = "";
            lv_friendTopics.Items.Clear();                // 好友表单也应一并清空
            lv_friendSharedBookmark.Items.Clear();

            // Group nodes carry FriendGroup, so only friend nodes fill the details and start the
            // loaders. A group selection leaves the fields cleared above.
            if (e.Node.Tag.GetType() == typeof(FriendInfo)) {
                FriendInfo fi = (FriendInfo)e.Node.Tag;
                // 显示好友详细信息
                txt_friendXMID.Text = ConstValue.getXMIDByID(fi.friend_id).ToString();
                txt_friendName.Text = fi.friend.name;
                txt_friendNick.Text = fi.friend.nick;
                txt_friendRemark.Text = fi.remark;
                txt_friendSelfRemark.Text = fi.friend.remark;

                // 加载好友举办的主题
                topicTime = DateTime.Now;
                lb_TopicTime.Text = topicTime.Year.ToString() + "年" + topicTime.Month + "月";
                DateTime beginTime = new DateTime(topicTime.Year, topicTime.Month, 1);
                // The range spans the whole month. For month 3, begin is day 1 of month 3 and end
                // is day 1 of month 4 minus one day, the last day of month 3.
                DateTime endTime = beginTime.AddMonths(1).AddDays(-1);
                Thread_loadTopicsByTime thdFriendTopics = new Thread_loadTopicsByTime(fi.friend_id, beginTime, endTime);
                // The loader runs through MiscUtil.startThread, with the thread kept in the
                // m_thdSub_loadFriendTopics field passed by ref. Its results come back through
                // refreshFriendTopics.
                MiscUtil.startThread(ref m_thdSub_loadFriendTopics, thdFriendTopics.run);

                // 加载共享书签
                Thread_loadFriendSharedBookmarks loadFriendSharedBKs = new Thread_loadFriendSharedBookmarks(fi.friend_id);
                // Shared bookmarks load on their own thread, in a separate field from the topics,
                // so both loads run side by side.
                MiscUtil.startThread(ref m_thdSub_loadFriendSharedBKs, loadFriendSharedBKs.run);
            }
        }

        // 双击好友打开聊天窗口
        private void tv_friends_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
            if (e.Node.Parent != null) {
                FriendInfo fi = (FriendInfo)e.Node.Tag;
                FrmChat frmChat = findChatForm(fi.friend_id);
                if (frmChat == null) {
                    frmChat = newChatForm(fi.friend_id, fi.remark);
                }
                frmChat.Show();
                frmChat.Activate();
            }
        }

        private void btn_newNoteTag_Click(object sender, EventArgs e) {
            // As with notes, no tags are made in offline use (there is no user to own them).
            if (m_isOffLineUse) {
                return;
            }
            FrmInputData frmGetTagName = new FrmInputData(LanguageUtil.translate("新建标签"), LanguageUtil.translate("标签名称"), null);
            if (frmGetTagName.ShowDialog(this) == DialogResult.OK) {
                // The typed name is trimmed before both the blank check and storage, so a name of
                // only spaces is refused.
                if (frmGetTagName.m_data.Trim() == "") {
                    MessageBox.Show("请输入标签名称", "提示");
                    return;
                }

                PrivateNoteTag noteTag = new PrivateNoteTag();
                noteTag.name = frmGetTagName.m_data.Trim();
                noteTag.uid = Program.currentUser.id;

                // The tag travels as the async state, so OnaddPrivateNoteTagComplete sets the
                // server id on this same object.
                Program.getProxy().BeginaddPrivateNoteTag(noteTag, Program.key, new AsyncCallback(OnaddPrivateNoteTagComplete), noteTag);
            }
        }

        private void OnaddPrivateNoteTagComplete(IAsyncResult result) {
            PrivateNoteTag tag = (PrivateNoteTag)result.AsyncState;
            // The server-assigned id is stored on the tag before it is attached to the list item,
            // so later edits and deletes can use it.
            tag.id = Program.getProxy().EndaddPrivateNoteTag(result);
            // Closes the wait handle of the finished async result once the result has been read.
            result.AsyncWaitHandle.Close();
            SendOrPostCallback cb = delegate(object state) {
                ListViewItem item = lv_noteTagList.Items.Add(tag.name);
                item.ImageIndex = 6;        // 它的类型文件夹的图标
                item.Tag = tag;
            };
            // Send runs the list update on the UI thread and waits for it to finish.
            m_synchronizationContext.Send(cb, null);
        }

        private void btn_altNoteTag_Click(object sender, EventArgs e) {
            if (lv_noteTagList.SelectedItems.Count == 0) {
                MessageBox.Show(LanguageUtil.translate("请选择一个标签"), LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Only the first selected item is edited. An item whose Tag is null is a system tag
            // and is refused.
            PrivateNoteTag tag = (PrivateNoteTag)lv_noteTagList.SelectedItems[0].Tag;
            if (tag == null) {
                MessageBox.Show("系统标签不能修改", "提示");
                return;
            }
            FrmInputData frmGetTagName = new FrmInputData(LanguageUtil.translate("修改标签"), LanguageUtil.translate("标签名称"), tag.name);
            if (frmGetTagName.ShowDialog(this) == DialogResult.OK) {
                // As for a new tag, a blank name is refused and the stored name is trimmed.
                if (frmGetTagName.m_data.Trim() == "") {
                    MessageBox.Show("请输入标签名称", "提示");
                    return;
                }
                tag.name = frmGetTagName.m_data.Trim();

                try {
                    // The server update is fire-and-forget with errors swallowed. The list text
                    // changes below even if the call failed.
                    Program.getProxy().updatePrivateNoteTagAsync(tag, Program.key);
                } catch (Exception) {
                }
                lv_noteTagList.SelectedItems[0].Text = tag.name;
            }
        }

        private void btn_delNoteTag_Click(object sender, EventArgs e) {
            if (lv_noteTagList.SelectedItems.Count == 0) {
                MessageBox.Show("请首先选择要删除的标签", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            DialogResult dr = MessageBox.Show("确实要删除选中的标签？这不会删除标签下的记事。", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
            if (dr == DialogResult.OK) {
                // Each selected tag is handled on its own. System items (null Tag) are reported
                // and skipped, and the others are deleted on the server and removed from the list.
                foreach (ListViewItem item in lv_noteTagList.SelectedItems) {
                    PrivateNoteTag tag = (PrivateNoteTag)item.Tag;
                    if (tag == null) {
                        MessageBox.Show("系统标签不能删除", "提示");
                        continue;
                    }
                    try {
                        Program.getProxy().deletePrivateNoteTagAsync(tag.id, Program.key);
                    } catch (Exception) {
                    }
                    // The item is removed even when the server call threw, so the list can show
                    // fewer tags than the server holds.
                    item.Remove();
                }
            }
        }

        private void btn_newNote_Click(object sender, EventArgs e) {
            openNewNoteWnd();
        }

        private void openNewNoteWnd() {
            // No new note window opens in offline use.
            if (m_isOffLineUse) {
                return;
            }
            PrivateNoteTag[] tags = null;
            // 如果新建记事时是用的标签视图，则需要选择添加上的标签
            if (tabControl_note.SelectedIndex == 1 && lv_noteTagList.SelectedItems.Count > 0) {
                tags = new PrivateNoteTag[lv_noteTagList.SelectedItems.Count];
                for (int i = 0; i < lv_noteTagList.SelectedItems.Count; i++) {
                    tags[i] = (PrivateNoteTag)lv_noteTagList.SelectedItems[i].Tag;
                }
            }

            // A null note puts FrmAddOrAltNote in create mode; passing a note, as
            // btn_altNote_Click does, edits it.
            FrmAddOrAltNote frmAdd = new FrmAddOrAltNote(null, tags);
            frmAdd.Show();
            frmAdd.Activate();
        }

        private void lv_noteTagList_SelectedIndexChanged(object sender, EventArgs e) {
            // Deselecting an item also fires this event with no selection. That case returns, so
            // the note list keeps its last contents.
            if (lv_noteTagList.SelectedItems.Count == 0) {
                return;
            }

            //执行载入指定标签文件的操作
            refreshNotesByTag(lv_noteTagList.SelectedItems[0]);
        }

        public void refreshNotesByTag(ListViewItem tagItem) {
            Thread_loadNotesByTag  loadNotesByTag= new Thread_loadNotesByTag(tagItem);
            // Loading runs through MiscUtil.startThread, which gets the m_thdSub_loadNotesByTag
            // field by ref. Only the first selected tag is loaded.
            MiscUtil.startThread(ref m_thdSub_loadNotesByTag, loadNotesByTag.loading);
        }

        private void btn_altNote_Click(object sender, EventArgs e) {
            if (lv_noteList.SelectedItems.Count == 0) {
                return;
            }
            // Only the first selected note is edited, in a window that is not modal.
            PrivateNote pn = (PrivateNote)lv_noteList.SelectedItems[0].Tag;
            FrmAddOrAltNote frmAlt = new FrmAddOrAltNote(pn, null);
            frmAlt.Show();
        }

        private void lv_noteList_SelectedIndexChanged(object sender, EventArgs e) {
            if (lv_noteList.SelectedItems.Count > 0) {
                string txt = ((PrivateNote)lv_noteList.SelectedItems[0].Tag).text;
                // 将回车换行都处理一下
                if (txt.Contains("\n") && txt.Contains("\r\n") == false) {
                    txt = txt.Replace("\n", "\r\n");
                }
                txt_noteDetail.Text = txt;
            }
        }

        private void btn_delNote_Click(object sender, EventArgs e) {
            if (lv_noteList.SelectedItems.Count > 0) {
                DialogResult dr = MessageBox.Show("确实要删除选中的记事？本操作不可恢复。", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                if (dr == DialogResult.OK) {
                    foreach (ListViewItem item in lv_noteList.SelectedItems) {
                        PrivateNote pn = (PrivateNote)item.Tag;
                        try {
                            // Each selected note is deleted on the server, with failures
                            // swallowed, and its item removed either way.
                            Program.getProxy().deletePrivateNoteAsync(pn.id, Program.key);
                        } catch (Exception) {
                        }
                        item.Remove();
                    }
                    // 进行删除后应该将内容置空，否则可能会对错误的记事进行编辑
                    txt_noteDetail.Text = "";
                }
            }
        }

        private void lv_noteList_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (lv_noteList.SelectedItems.Count > 0) {
                // Double-clicking with a note selected edits it. Otherwise it starts a new note
                // through the same button handlers.
                btn_altNote.PerformClick();
            } else {
                btn_newNote.PerformClick();
            }
        }

        //刷新按月份归档的记事数量列表
        public delegate void refreshNoteCountHandler(int year, int month, long[] noteCount);
        // The year and month the count list shows; its items are read back against them.
        private int m_noteCountYear, m_noteCountMonth;
        /// <summary>
        /// Worker threads call this. The Invoke re-enters it on the UI thread with the same
        /// arguments and the worker waits until it has run.
        /// </summary>
        public void refreshNoteCount(int year, int month, long[] noteCount) {
            if (Program.frmMain.InvokeRequired) {
                Program.frmMain.Invoke(new refreshNoteCountHandler(refreshNoteCount), new object[] { year, month, noteCount });
                return;
            }
            lv_noteCount.Items.Clear();     // 自动清除SelectedItem
            // The year and month are stored because lv_noteCount_SelectedIndexChanged rebuilds
            // dates from them rather than from the calendar.
            m_noteCountYear = year;
            m_noteCountMonth = month;

            // Twelve entries mean a per-month count for the year. Any other length is a per-day
            // count for the month. A month has 28 to 31 days, so the two lengths never clash.
            if (noteCount.Length == 12) {
                for (int i = 0; i < noteCount.Length; i++) {
                    ListViewItem item = new ListViewItem(year.ToString() + "年" + (i + 1).ToString() + "月");
                    item.SubItems.Add(noteCount[i].ToString());
                    item.ImageIndex = 7;
                    lv_noteCount.Items.Add(item);
                }
            } else {
                for (int i = 0; i < noteCount.Length; i++) {
                    // A per-day item label is built from year, month and the 1-based day.
                    ListViewItem item = new ListViewItem(year.ToString() + "年" + month.ToString() + "月" + (i + 1).ToString() + "日");
                    item.SubItems.Add(noteCount[i].ToString());
                    item.ImageIndex = 7;
                    lv_noteCount.Items.Add(item);
                }
            }
        }

        //把记事归档到月
        private void ll_statByMonth_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Only the year of the calendar selection is used. The count request runs on a
            // background thread that does not keep the process alive.
            lv_noteCount.Columns[0].Text = "月份";
            DateTime selectDate = this.calendar_note.SelectionStart;
            int year = selectDate.Year;

            Thread_getNotesCountByTime thd = new Thread_getNotesCountByTime(year);
            new Thread(new ThreadStart(thd.run)) {
                IsBackground = true
            }.Start(); ;
        }

        // 归档到日
        private void ll_statByDay_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // 根据选择的日期进行统计
            lv_noteCount.Columns[0].Text = "日期";
            DateTime selectDate = this.calendar_note.SelectionStart;
            int year = selectDate.Year;
            // The year and month of the calendar selection go into the count request. The list
            // column header is set to show days.
            int month = this.calendar_note.SelectionStart.Month;

            Thread_getNotesCountByTime thd = new Thread_getNotesCountByTime(year, month);
            new Thread(new ThreadStart(thd.run)) {
                IsBackground = true
            }.Start(); ;
        }

        private void lv_noteCount_SelectedIndexChanged(object sender, EventArgs e) {
            // Clearing the list in refreshNoteCount also raises this event with nothing selected,
            // and that case returns.
            if (this.lv_noteCount.SelectedItems.Count == 0) {
                return;
            }
            // 按月
            if (lv_noteCount.Items.Count == 12) {
                // The item index maps back to a month, so index 0 is month 1, of the counted year.
                int year = m_noteCountYear;
                // Example: index 2 gives month 3. The range runs from day 1 of month 3 up to day 1
                // of month 4.
                int month = this.lv_noteCount.SelectedItems[0].Index + 1;
                DateTime startDate = new DateTime(year, month, 1);
                DateTime endDate = startDate.AddMonths(1);

                Thread_loadNotesByTime loadNoteByTime = new Thread_loadNotesByTime(startDate, endDate);
                MiscUtil.startThread(ref m_thdSub_loadNotesByTime, loadNoteByTime.loading);
            }  // 按日
            else if (lv_noteCount.Items.Count > 12) {
                // Index 0 is day 1 of the counted month, whatever the calendar shows now.
                int year = m_noteCountYear;
                int month = m_noteCountMonth;
                // Example: index 14 gives day 15. The range runs from day 15 to day 16 of the
                // stored month.
                int day = this.lv_noteCount.SelectedItems[0].Index + 1;
                DateTime startDate = new DateTime(year, month, day);
                DateTime endDate = startDate.AddDays(1);

                Thread_loadNotesByTime loadNoteByTime = new Thread_loadNotesByTime(startDate, endDate);
                MiscUtil.startThread(ref m_thdSub_loadNotesByTime, loadNoteByTime.loading);
            }
        }

        //刷新某月的记事
        public delegate void refreshNoteListHandler(PrivateNote[] notes);
        public void refreshNoteList(PrivateNote[] notes) {
            if (Program.frmMain.InvokeRequired) {
                // The same Invoke pattern as refreshNoteCount puts the list rebuild on the UI
                // thread.
                Program.frmMain.Invoke(new refreshNoteListHandler(refreshNoteList), new object[] { notes });
                return;
            }
            lv_noteList.Items.Clear();     // 自动清除SelectedItem
            foreach (PrivateNote n in notes) {
                // The item label is the note's text cut by MiscUtil.getLeftSubString to
                // ConstValue.NoteItemTextMaxLength. The full text is shown from Tag on selection.
                ListViewItem item = new ListViewItem(MiscUtil.getLeftSubString(n.text, ConstValue.NoteItemTextMaxLength));
                item.SubItems.Add(n.create_time.ToString());
                item.Tag = n;
                item.ImageIndex = 8;            // 它的类型文件的图标
                lv_noteList.Items.Add(item);
            }
        }

        public delegate void refreshFriendTopicsHandler(Topic[] topics);
        // 刷新好友举办的主题
        public void refreshFriendTopics(Topic[] topics) {
            if (Program.frmMain.InvokeRequired) {
                // Runs on the UI thread through Invoke like the other refresh methods. The full
                // topic text also goes in the tooltip, since the column can cut it short.
                Program.frmMain.Invoke(new refreshFriendTopicsHandler(refreshFriendTopics), new object[] { topics });
                return;
            }
            lv_friendTopics.Items.Clear();     // 自动清除SelectedItem
            foreach (Topic topic in topics) {
                ListViewItem item = new ListViewItem(topic.text);
                item.SubItems.Add(topic.create_time.ToString());
                item.Tag = topic;
                item.ToolTipText = topic.text;
                item.ImageIndex = 8;            // 它的类型文件的图标
                lv_friendTopics.Items.Add(item);
            }
        }

        private void closeWindowToolStripMenuItem_Click(object sender, EventArgs e) {
            // The close menu item only minimizes the window; the program keeps running.
            this.WindowState = FormWindowState.Minimized;
        }

        private void exitProgramToolStripMenuItem_Click(object sender, EventArgs e) {
            // Exit and clear-memory reuse the handlers of the mi_exit and mi_clearMem items
            // through PerformClick.
            this.mi_exit.PerformClick();
        }

        private void systemSettingToolStripMenuItem_Click(object sender, EventArgs e) {
            FrmSystemSetting frm = new FrmSystemSetting();
            frm.ShowDialog(this);
        }

        private void personalSettingToolStripMenuItem_Click(object sender, EventArgs e) {
            FrmPersonalSetting frm = new FrmPersonalSetting();
            frm.ShowDialog(this);
        }

        private void clearMemoryToolStripMenuItem_Click(object sender, EventArgs e) {
            this.mi_clearMem.PerformClick();
        }

        private void fAQToolStripMenuItem_Click(object sender, EventArgs e) {
            // The FAQ file is looked up next to the executable. When it is missing, a notice is
            // shown instead of starting a process.
            string faqFile = System.Windows.Forms.Application.StartupPath + "\\" + ConstValue.FAQ_FILE;
            FileInfo fi = new FileInfo(faqFile);
            if (!fi.Exists) {
                MessageBox.Show("未能找到常见问题说明文件，您可以到xxmark的主页上找到最新的文档", "提示");
                return;
            }

            // Process.Start opens the file with the program the shell associates with its type.
            System.Diagnostics.Process.Start(fi.FullName);
        }

        private void aboutDorbeVoToolStripMenuItem_Click(object sender, EventArgs e) {
            FrmAbout frmAbout = new FrmAbout();
            frmAbout.ShowDialog(this);
        }

        private void goToHomePageToolStripMenuItem_Click(object sender, EventArgs e) {
            // Opens the home page through the shell, which uses the default browser.
            System.Diagnostics.Process.Start("http://www.homepage.example");
        }

        private void loadBookmarkToolStripMenuItem_Click(object sender, EventArgs e) {
            // Both menu items trigger the split buttons' own button-click handlers.
            this.btnLoadAll.PerformButtonClick();
        }

        private void updateBookmarkToolStripMenuItem_Click(object sender, EventArgs e) {
            this.btnUpdateAll.PerformButtonClick();
        }

        private void newNoteToolStripMenuItem1_Click(object sender, EventArgs e) {
            openNewNoteWnd();
        }

        private void localization() {
        }

        private void languageMenuItem_CheckedChanged(object sender, EventArgs e) {
            ToolStripMenuItem mi = (ToolStripMenuItem)sender;
            // CheckedChanged fires on unchecking too. Only the item that became checked is
            // applied, and the unchecks made by applyNewLanguage are ignored here.
            if (mi.Checked) {
                applyNewLanguage(mi);
            }
        }

        private void seMenuItem_CheckedChanged(object sender, EventArgs e) {
            ToolStripMenuItem mi = (ToolStripMenuItem)sender;
            if (mi.Checked) {
                applyNewSearchEngine(mi);
            }
        }

        private void applyNewSearchEngine(ToolStripMenuItem selected_menuItem) {
            // The items act like radio buttons: exactly the selected one stays checked.
            foreach (ToolStripMenuItem mi in this.btn_search.DropDownItems) {
                if (mi != selected_menuItem) {
                    mi.Checked = false;
                } else {
                    mi.Checked = true;
                }
            }
            // 保存配置
            Configuration.searchEngine = selected_menuItem.Text;
            Configuration.saveToCfgFile();
            // 变更搜索引擎
            currentSearchEngine = (SearchEngine)selected_menuItem.Tag;
            btn_search.Image = selected_menuItem.Image;
            txt_wordToSearch.Text = currentSearchEngine._name;
        }

        private void applyNewLanguage(ToolStripMenuItem selected_menuItem) {
            foreach (ToolStripMenuItem mi in selectLanguageToolStripMenuItem.DropDownItems) {
                if (mi != selected_menuItem) {
                    mi.Checked = false;
                } else {
                    mi.Checked = true;
                }
            }
            // 保存配置
            Configuration.language = selected_menuItem.Text;
            // 变化语言
            this.localization();
            Configuration.saveToCfgFile();
        }

        // 寻找指定好友的聊天窗口
        public FrmChat findChatForm(int friend_id) {
            // A linear scan that matches the id of each window's chat partner. It returns null
            // when no window is open for that friend.
            foreach (FrmChat frm in m_frmChats) {
                if (frm._chater.id == friend_id) {
                    return frm;
                }
            }
            return null;
        }

        // 开启一个新的窗口。
        public FrmChat newChatForm(int friend_id, string friend_remark) {
            // This guard keeps one window per friend. Callers check findChatForm first, so they
            // should not hit this null.
            if (findChatForm(friend_id) != null) {
                MessageBox.Show(LanguageUtil.translate("重复聊天窗口"), LanguageUtil.translate("错误"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            // The user must already be in the buffer. Otherwise the exception below reaches the
            // caller, since none of the calling handlers catch it.
            User friendUser = Program._bufferManager.getUserByID(friend_id);
            if (friendUser != null) {
                FrmChat frm = new FrmChat(friendUser, friend_remark);
                m_frmChats.Add(frm);
                return frm;
            }
            throw new Exception("未能找到对应的用户");
        }

        public void delChatForm(FrmChat frmChat) {
            // Removing a window lets a later newChatForm open a fresh one for that friend.
            m_frmChats.Remove(frmChat);
        }

        public delegate void showMsgInChatFormHandler(FrmChat frmChat, Message msg, bool needAlarm);
        public void showMsgInChatForm(FrmChat frmChat, Message msg, bool needAlarm) {
            if (Program.frmMain.InvokeRequired) {
                // Like the refresh methods, it is re-invoked on the UI thread when called from
                // elsewhere.
                Program.frmMain.Invoke(new showMsgInChatFormHandler(showMsgInChatForm), new object[] { frmChat, msg, needAlarm });
                return;
            }
            if (frmChat == null) {
                MessageBox.Show(LanguageUtil.translate("没有找到聊天窗口"), LanguageUtil.translate("错误"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Moving the caret to the end makes the Selection* settings apply to the text appended
            // next. Header and body get different colours and indents this way.
            frmChat.txt_history.SelectionStart = frmChat.txt_history.TextLength;
            // This sets the Font property of the whole history box, not just the appended range.
            frmChat.txt_history.Font = new Font("NSimSun", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            frmChat.txt_history.SelectionColor = Color.OrangeRed;
            frmChat.txt_history.SelectionIndent = 5;
            // The header line is the partner's name, then the message's short date and short time.
            frmChat.txt_history.AppendText(frmChat._chater.name + " " + msg.create_time.ToShortDateString() + " " + msg.create_time.ToShortTimeString() + "\r\n");

            frmChat.txt_history.SelectionStart = frmChat.txt_history.TextLength;
            frmChat.txt_history.SelectionColor = Color.Black;
            frmChat.txt_history.SelectionIndent = 20;
            // The message body is indented further than its header line.
            frmChat.txt_history.AppendText(msg.content + "\r\n");

            // After appending, the caret is moved to the end again so that ScrollToCaret shows the
            // newest line.
            frmChat.txt_history.SelectionStart = frmChat.txt_history.TextLength;
            frmChat.txt_history.ScrollToCaret();

            if (needAlarm) {
                MiscUtil.playSound("msg.wav");
            }

            frmChat.Activate();
        }

        private void calendar_note_DateSelected(object sender, System.Windows.Forms.DateRangeEventArgs e) {
            // In offline use, picking a date loads nothing.
            if (this.m_isOffLineUse == false) {
                refreshNoteByDay(e.Start);
            }
        }

        // 调用刷新记事（按某天）
        public void refreshNoteByDay(DateTime day) {
            // The range starts at the given time and ends one day later. The calendar's Start is a
            // date with no time part, so that covers the whole selected day.
            Thread_loadNotesByTime loadNoteByTime = new Thread_loadNotesByTime(day, day.AddDays(1));
            MiscUtil.startThread(ref m_thdSub_loadNotesByTime, loadNoteByTime.loading);
        }
    }
}
