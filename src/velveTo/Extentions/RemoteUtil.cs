/*
 * Merges the current user's remote bookmark tree into an in-memory folder tree, and later pushes
 * that tree's pending changes back through the web service proxy. loadData fetches every remote
 * folder and bookmark in one call while holding Program.mutexCallRemote. doLoadData then walks the
 * remote and memory trees side by side, matching children by name. updateData walks the memory
 * tree top-down and acts on each node's Remote status slot, calling add, update or delete on the
 * proxy. Both passes share the static counters, which are zeroed at each public entry point and
 * shown on the main form as progress text.
 */
using System;
using velveTo.Entity;
using obbeRa;
using velveTo.Enum;

namespace velveTo.Extentions
{
    class RemoteUtil
    {
        /// <summary>
        /// Static so that every level of recursion adds to one running total; loadData and
        /// updateData reset both to zero before walking.
        /// </summary>
        private static int count_folder = 0;
        private static int count_bookmark = 0;

        /// <summary>
        /// Merges into the given root instead of replacing it, so local nodes with no remote match
        /// keep their existing statuses.
        /// </summary>
        public static void loadData(MemPriFolder memPriFolderRoot)
        {
            count_folder = 0;
            count_bookmark = 0;
            
            // The whole merge, including progress updates, runs while the mutex is held, because
            // doLoadData is called inside the try. The finally block frees the mutex even when the
            // proxy call or the merge throws.
            Program.mutexCallRemote.WaitOne();
            Helper.Logger.log("RemoteUtil locked the mutex");
            // A failure reaches the caller, which tells the user.
            try
            {
                doLoadData(Program.getProxy().getAllBookmarksOfCurrentUser(Program.key), memPriFolderRoot);
            }
            finally
            {
                Program.mutexCallRemote.ReleaseMutex();
                Helper.Logger.log("RemoteUtil released the mutex");
            }
            
        }

        /// <summary>
        /// Takes object because the start node may be a folder or a bookmark; doUpdateData picks
        /// the branch by exact runtime type.
        /// </summary>
        public static void updateData(object obj)
        {
            count_folder = 0;
            count_bookmark = 0;
            doUpdateData(obj);
        }

        /// <summary>
        /// Recurses on a remote folder and its matching memory folder together, so each remote
        /// subtree is merged into the matching memory subtree.
        /// </summary>
        private static void doLoadData(PrivateFolder currentFolder, MemPriFolder currentMemFolder)
        {
            // 1. load folders 
            foreach (PrivateFolder folder in currentFolder.subFolders)
            {
                MemPriFolder memPriFolder = null;
                // Matching is by exact, case-sensitive name, and the first match wins. If two
                // remote siblings share a name, both land on the same memory folder, and the later
                // one's id, pid and remark overwrite the earlier ones.
                foreach (MemPriFolder tmp in currentMemFolder.subFolders)
                {
                    if (tmp.data.name == folder.name)
                    {
                        memPriFolder = tmp;
                        // Only id, pid and remark are taken from the remote copy; the other
                        // stores' status slots are left as they were.
                        memPriFolder.data.id = folder.id;
                        memPriFolder.data.pid = folder.pid;
                        memPriFolder.data.remark = folder.remark;
                        memPriFolder.status[(int)Store_ID.Remote] = Syn_status.Synchronized;
                        break;
                    }
                }
                if (memPriFolder == null)
                {
                    // A remote folder with no local match becomes a new child that takes the
                    // remote object as its data.
                    memPriFolder = new MemPriFolder(currentMemFolder);
                    memPriFolder.data = folder;
                    currentMemFolder.subFolders.Add(memPriFolder);
                    //set status 
                    for (int i = 0; i < Public.ConstValue.STORE_COUNT; i++)
                    {
                        // Every store slot starts as Need_New and the Remote slot is then set back
                        // to Synchronized. With STORE_COUNT 4, that leaves three slots that will
                        // create the folder on their next write.
                        memPriFolder.status[i] = Syn_status.Need_New;
                    }
                    memPriFolder.status[(int)Store_ID.Remote] = Syn_status.Synchronized;
                }

                count_folder++;
                // The counter rises before the folder's subtree is walked, so progress counts
                // folders in pre-order.
                Program.frmMain.updateProcessInfo("加载远程收藏夹：" + Public.ConstValue.generateProcessInfo(count_folder, count_bookmark));

                // recursion
                doLoadData(folder, memPriFolder);
            }

            // 2.load bookmarks
            foreach (Bookmark bookmark in currentFolder.bookmarks)
            {
                MemBookmark memBookmark = null;
                foreach (MemBookmark tmp in currentMemFolder.bookmarks)
                {
                    // Bookmarks are matched by name in the same way; only id, remark and share
                    // come from the remote copy.
                    if (tmp._data.name == bookmark.name)
                    {
                        memBookmark = tmp;
                        memBookmark._data.id = bookmark.id;
                        memBookmark._data.remark = bookmark.remark;
                        memBookmark._data.share = bookmark.share;
                        memBookmark.status[(int)Store_ID.Remote] = Syn_status.Synchronized;
                        break;
                    }
                }
                if (memBookmark == null)
                {
                    // The constructor receives the parent, which later gives updateData the parent
                    // id for this bookmark.
                    memBookmark = new MemBookmark(bookmark, currentMemFolder);
                    currentMemFolder.bookmarks.Add(memBookmark);
                    //set status 
                    for (int i = 0; i < Public.ConstValue.STORE_COUNT; i++)
                    {
                        memBookmark.status[i] = Syn_status.Need_New;

                    }

                    // when load from local or when load from remote, this flag will be set "synchronized"
                    memBookmark.status[(int)Store_ID.Remote] = Syn_status.Synchronized;
                }

                count_bookmark++;
                Program.frmMain.updateProcessInfo("加载远程收藏夹：" + Public.ConstValue.generateProcessInfo(count_folder, count_bookmark));
            }
        }

        private static void doUpdateData(object obj)
        {
            // The check is on the exact type, so an object of any other type, including a
            // subclass, is skipped without being counted.
            if (obj.GetType() == typeof(MemPriFolder))
            {
                MemPriFolder memPriFolder = (MemPriFolder)obj;
                // A folder without data is never sent or counted; only its children are visited,
                // and each of them gets a null parent id.
                if (memPriFolder.data == null)
                {
                    foreach (MemPriFolder folder in memPriFolder.subFolders)
                    {
                        doUpdateData(folder);
                    }
                    foreach (MemBookmark bookmark in memPriFolder.bookmarks)
                    {
                        doUpdateData(bookmark);
                    }
                }
                else
                {
                    // Cleared for deleted branches so nothing below a removed folder is sent.
                    bool dealChildren = true;
                    switch (memPriFolder.status[(int)Store_ID.Remote])
                    {
                        // Parents are handled before their children in this pass, so a parent
                        // created just before already carries its new id here. For example, a
                        // parent that got id 57 gives this folder pid 57.
                        case Syn_status.Need_New:
                            // 1. update this folder's pid
                            if (memPriFolder.parent.data != null)
                            {
                                memPriFolder.data.pid = memPriFolder.parent.data.id;
                            }
                            else
                            {
                                memPriFolder.data.pid = null;
                            }
                            // The throw is not caught in this method, so it ends the whole pass;
                            // nodes not yet visited keep their pending statuses.
                            if (memPriFolder.data.pid != null && memPriFolder.data.pid == 0)
                            {
                                throw new Exception("父文件夹的id不能为0");
                            }

                            // 2. call remote web service to save data
                            Program.mutexCallRemote.WaitOne();
                            Helper.Logger.log("RemoteUtil locked the mutex");
                                // A failure ends the pass with the folder still Need_New.
                                try
                                {
                                    // The id returned by the service is stored so that children
                                    // handled next can use it as their parent id.
                                    memPriFolder.data.id = Program.getProxy().addPrivateFolder(memPriFolder.data, Program.key);
                                }
                                finally
                                {
                                    Program.mutexCallRemote.ReleaseMutex();
                                    Helper.Logger.log("RemoteUtil released the mutex");
                                }

                            memPriFolder.status[(int)Store_ID.Remote] = Syn_status.Synchronized;
                            break;
                        // The parent id is read again so that a folder moved in the UI is sent
                        // with its new parent.
                        case Syn_status.Need_Update:
                            // 1. update this folder's pid
                            if (memPriFolder.parent.data != null)
                            {
                                memPriFolder.data.pid = memPriFolder.parent.data.id;
                            }
                            else
                            {
                                memPriFolder.data.pid = null;
                            }

                            // 2. call remote web service to update data; a failure ends the pass
                            Program.getProxy().updatePrivateFolder(memPriFolder.data, Program.key);

                            memPriFolder.status[(int)Store_ID.Remote] = Syn_status.Synchronized;
                            break;
                        // Only this folder's id is sent; its subfolders and bookmarks are not
                        // visited.
                        case Syn_status.Need_Delete:
                            // call remote web service to delete data; a failure ends the pass
                            Program.getProxy().delPrivateFolder(memPriFolder.data.id, Program.key);

                            memPriFolder.status[(int)Store_ID.Remote] = Syn_status.Deleted;
                            dealChildren = false;
                            break;
                        // A branch that was already removed is left alone, children included.
                        case Syn_status.Deleted:
                            dealChildren = false;
                            break;
                        case Syn_status.Synchronized:
                            // do nothing
                            break;
                    }

                    // Every folder with data is counted, whatever its status, so the total matches
                    // the number of nodes visited.
                    count_folder++;
                    Program.frmMain.updateProcessInfo("更新远程收藏夹：" + Public.ConstValue.generateProcessInfo(count_folder, count_bookmark));

                    // for delete flag ,it means hole branch nodes are deleted
                    if (dealChildren)
                    {
                        // recursion
                        foreach (MemPriFolder folder in memPriFolder.subFolders)
                        {
                            doUpdateData(folder);
                        }
                        foreach (MemBookmark bookmark in memPriFolder.bookmarks)
                        {
                            doUpdateData(bookmark);
                        }
                    }
                }
            }
            else if (obj.GetType() == typeof(MemBookmark))
            {
                // Bookmarks follow the same status table as folders, but have no children.
                MemBookmark memBookmark = (MemBookmark)obj;

                switch (memBookmark.status[(int)Store_ID.Remote])
                {
                    case Syn_status.Need_New:
                        // 1. update this bookmark's fatherfolderid
                        if (memBookmark.parent.data != null)
                        {
                            // The parent folder was processed earlier in this pass, so its id may
                            // have been set by addPrivateFolder just before.
                            memBookmark._data.privatefid = memBookmark.parent.data.id;
                        }
                        else
                        {
                            memBookmark._data.privatefid = null;
                        }
                        // As with folders, this throw ends the pass.
                        if (memBookmark._data.privatefid != null && memBookmark._data.privatefid == 0)
                        {
                            throw new Exception("父文件夹的id不能为0");
                        }


                        // 2. call remote web service to save data
                        Program.mutexCallRemote.WaitOne();
                        Helper.Logger.log("RemoteUtil locked the mutex");
                        // A failure ends the pass with the bookmark still Need_New.
                        try
                        {
                            // The returned id is kept so that later updates and deletes can
                            // address this bookmark.
                            memBookmark._data.id = Program.getProxy().addBookmark(memBookmark._data, Program.key);
                        }
                        finally
                        {
                            Program.mutexCallRemote.ReleaseMutex();
                            Helper.Logger.log("RemoteUtil released the mutex");
                        }

                        memBookmark.status[(int)Store_ID.Remote] = Syn_status.Synchronized;
                        break;
                    // The folder id is refreshed so that a move is sent together with the other
                    // field changes.
                    case Syn_status.Need_Update:
                        // 1. update this bookmark's fid
                        if (memBookmark.parent.data != null)
                        {
                            memBookmark._data.privatefid = memBookmark.parent.data.id;
                        }
                        else
                        {
                            memBookmark._data.privatefid = null;
                        }

                        // 2. call remote web service to update data; a failure ends the pass
                        Program.getProxy().updateBookmark(memBookmark._data, Program.key);

                        memBookmark.status[(int)Store_ID.Remote] = Syn_status.Synchronized;
                        break;
                    // Bookmarks under a folder deleted in this pass never reach this point,
                    // because their parent's children are skipped.
                    case Syn_status.Need_Delete:
                        // call remote web service to delete data; a failure ends the pass
                        Program.getProxy().delBookmark(memBookmark._data.id, Program.key);

                        memBookmark.status[(int)Store_ID.Remote] = Syn_status.Deleted;
                        break;
                    case Syn_status.Synchronized:
                        // do nothing
                        break;
                    case Syn_status.Deleted:
                        // ignore
                        break;
                }

                // Every visited bookmark is counted, including those that were already
                // synchronized or deleted.
                count_bookmark++;
                Program.frmMain.updateProcessInfo("更新远程收藏夹：" + Public.ConstValue.generateProcessInfo(count_folder, count_bookmark));
            }
        }

    }
}
