/*
 * Edits the in-memory tree of MemPriFolder and MemBookmark nodes for UI actions, and records what
 * each store must do later by rewriting the per-store status arrays. Moves and edits first pass
 * every slot through ConstValue.newStatusAfterUIMove or newStatusAfterUIModify, so a status those
 * calls reject stops the action before the tree changes. They then change the tree and map each
 * slot to its next status. Deletes only mark statuses; delMemObjIfNeeded later drops nodes marked
 * Deleted in every store. updateAllStatus sets one store's slot across a subtree.
 */
using System;
using System.Collections.Generic;
using velveTo.Entity;
using velveTo.Public;
using velveTo.Enum;

namespace velveTo.Extentions
{
    /// <summary>
    /// 内存工具库
    /// 包括将内存中的对象移动、修改、添加及删除
    /// </summary>
    public class MemUtil
    {
        /// <summary>
        /// 删除内存中的废弃的临时对象
        /// 当系统初始化及同步时调用
        /// </summary>
        public static void delMemObjIfNeeded()
        {
            // Starts from the root folder held by the main form, so the whole tree is swept.
            delMemObjIfNeeded(Program.frmMain._memPriFoldersRoot);
        }

        /// <summary>
        /// 删除内存中的废弃的临时文件家及书签对象(递归)
        /// 若一个文件夹/书签在所有存储地都是删除标识的，则在内存中把该文件家彻底删除
        /// </summary>
        /// <param name="folder">当前操作的根文件夹</param>
        private static void delMemObjIfNeeded(MemPriFolder folder)
        {
            MemPriFolder temp = null;
            bool isNeedDelete;
            //删除文件夹
            for (int index=0; index < folder.subFolders.Count; index++)
            {
                temp = folder.subFolders[index];
                isNeedDelete = true;
                for (int i = 0; i < ConstValue.STORE_COUNT; i++)
                {
                    if (temp.status[i] != Syn_status.Deleted)
                    {
                        isNeedDelete = false;
                        break;
                    }
                }
                if (isNeedDelete)//如果所有副本都需要删除则删除之
                {
                    // Removing a folder drops its whole subtree without checking the descendants'
                    // statuses.
                    folder.subFolders.Remove(temp);
                    // Stepping the index back makes the loop revisit the slot that the next
                    // element shifted into. For example, with [P, Q, R] and Q removed at index 1,
                    // the next pass checks R at index 1.
                    index--;
                    continue;
                }
                // Only kept folders are recursed into.
                delMemObjIfNeeded(temp);
            }

            //删除书签
            for (int index = 0; index < folder.bookmarks.Count; index++)
            {
                MemBookmark bookmark = folder.bookmarks[index];
                isNeedDelete = true;
                for (int i = 0; i < ConstValue.STORE_COUNT; i++)
                {
                    if (bookmark.status[i] != Syn_status.Deleted)
                    {
                        isNeedDelete = false;
                        break;
                    }
                }
                if (isNeedDelete)//如果所有副本都需要删除则删除之
                {
                    folder.bookmarks.Remove(bookmark);
                    index--;
                }
            }
        }

        /// <summary>
        /// Checks run in this order: status, moving into itself, same parent, name clash, moving
        /// into its own subfolder. Any failure throws before anything is changed.
        /// </summary>
        public static void moveFolder(MemPriFolder folder,MemPriFolder newParentFolder)
        {
            
            try
            {
                testMove(folder.status);
            }
            catch (Exception e)
            {
                throw e;
            }
            if (folder == newParentFolder)
            {
                throw new Exception("不能将对象移动到自身");
            }
            if (folder.parent == newParentFolder)//与当前父文件家相同则不移动(严谨判断)
            {
                // A parent without its own parent is the root, which has no name to show, hence
                // the separate message.
                if (newParentFolder.parent == null)
                {
                    throw new Exception(folder.data.name + "已经在根结点下");
                }
                else
                {
                    throw new Exception(folder.data.name + "已经在" + newParentFolder.data.name + "下");
                }
            }
            foreach(MemPriFolder temp in newParentFolder.subFolders)
            {
                // The name check is exact and case-sensitive, and it looks only at direct
                // subfolders of the target.
                if (temp.data.name == folder.data.name)
                {
                    throw new Exception("目标文件夹下已经存在名称为：" + folder.data.name + "的文件夹");
                }  
            }
            // This catches moves into any descendant, not only a direct child.
            if (containsFolder(folder,newParentFolder))//如果移动的对象包含计划移动到的父对象
            {
                throw new Exception("不能将一个文件夹移动到它的下层文件夹中");
            }

            folder.parent.subFolders.Remove(folder);//将对象从原处移走
            newParentFolder.subFolders.Add(folder);//将对象添加至新的父文件夹中
            folder.parent = newParentFolder;//重设对象的父文件家的数据变量为新的父文件夹
            // The root's data is null, so a folder moved to the top level gets a null pid.
            if (newParentFolder.data != null)
            {
                folder.data.pid = newParentFolder.data.id;//重设pid为父对象的ID（只有在数据库中已经存在的父对象才会有ID）
            }
            else
            {
                folder.data.pid = null;
            }
            
            for (int i = 0; i < ConstValue.STORE_COUNT; i++)
            {
                folder.status[i] = ConstValue.newStatusAfterUIMove(folder.status[i]);//当需要修改时移动书签为修改状态
            }
        }

        /// <summary>
        /// Unlike moveFolder, a move to the current parent returns silently instead of throwing.
        /// Only the tree links and status slots change; the bookmark's data is left as it is.
        /// </summary>
        public static void moveBookmark(MemBookmark bookmark, MemPriFolder newParentFolder)
        {
            try
            {
                testMove(bookmark.status);
            }
            catch (Exception e)
            {
                throw e;
            }
            if (bookmark.parent == newParentFolder)//与当前父文件夹相同则不移动（严谨性判断）
            {
                return;
            }
            foreach(MemBookmark temp in newParentFolder.bookmarks)
            {
                if (temp._data.name == bookmark._data.name)
                {
                    throw new Exception("目标文件夹下已经存在名称为：" + bookmark._data.name + "的书签");
                }
            }
            bookmark.parent.bookmarks.Remove(bookmark);//将对象从原处移走
            newParentFolder.bookmarks.Add(bookmark);//将对象添加至新的父文件夹中
            bookmark.parent = newParentFolder;//重设对象的父文件家的数据变量为新的父文件夹

            for (int i = 0; i < ConstValue.STORE_COUNT; i++)
            {
                bookmark.status[i] = ConstValue.newStatusAfterUIMove(bookmark.status[i]);//当需要修改时移动书签为修改状态
            }
        }

        /// <summary>
        /// 测试是否folder1是否包含folder2
        /// 递归查找folder2的父对象链，看该链中是否包含folder1
        /// 查找过程当链中的对象父对象为空时该循环结束
        /// </summary>
        /// <param name="folder1"></param>
        /// <param name="folder2"></param>
        /// <returns></returns>
        public static bool containsFolder(MemPriFolder folder1, MemPriFolder folder2)
        {
            if (folder2.parent == null)//查找过程当链中的对象父对象为空时该循环结束
            {
                return false;
            }
            if (folder2.parent.Equals(folder1))
            {
                return true;
            }
            return containsFolder(folder1, folder2.parent);
        }

        /// <summary>
        /// 测试文件夹及书签的状态数组是否允许迁移
        /// 如当前为删除状态不能迁移
        /// </summary>
        /// <param name="status"></param>
        public static void testMove(Syn_status[] status)
        {
            try
            {
                for (int i = 0; i < ConstValue.STORE_COUNT; i++)
                {
                    ConstValue.newStatusAfterUIMove(status[i]);//测试是否允许移动
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 测试文件夹及书签的状态数组是否允许修改
        /// 如当前为删除状态不能修改
        /// </summary>
        /// <param name="status"></param>
        public static void testModify(Syn_status[] status)
        {
            try
            {
                for (int i = 0; i < ConstValue.STORE_COUNT; i++)
                {
                    ConstValue.newStatusAfterUIModify(status[i]);//测试是否允许修改
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 修改文件夹（修改名称或备注）
        /// </summary>
        /// <param name="folder">要修改的内存文件夹</param>
        /// <param name="new_title">新文件夹名称，不能为空</param>
        /// <param name="new_remark">新文件夹备注，可以为空</param>
        public static void modifyFolder(MemPriFolder folder,string new_title,string new_remark)
        {
            if (new_title == "")
            {
                throw new Exception("请输入新的文件夹名称");
            }
            testModify(folder.status);
            foreach (MemPriFolder temp in folder.parent.subFolders)
            {
                if (temp != folder && temp.data.name == new_title.Trim())
                {
                    throw new Exception("同级文件夹中已经存在名称为" + new_title + "的文件夹");
                }
            }
            folder.data.name = new_title;
            if (new_remark != null)
            {
                folder.data.remark = new_remark;
            }
            for (int i = 0; i < ConstValue.STORE_COUNT; i++)
            {
                folder.status[i] = ConstValue.newStatusAfterUIModify(folder.status[i]);//当需要修改时移动书签为修改状态
            }
        }

        /// <summary>
        /// Changes only the Remote store's slot; the other stores' statuses are left alone. The
        /// share value is assigned before that slot is mapped.
        /// </summary>
        public static void shareBookmark(MemBookmark bookmark, int share_status)
        {
            if (bookmark._data.share == share_status)
            {
                return;//没有变化直接返回
            }
            bookmark._data.share = share_status;
            bookmark.status[(int)Store_ID.Remote] = ConstValue.newStatusAfterUIModify(bookmark.status[(int)Store_ID.Remote]);
            return;
        }

        /// <summary>
        /// 修改书签
        /// </summary>
        /// <param name="bookmark">需要修改的书签</param>
        /// <param name="new_title">新的名称</param>
        /// <param name="new_url">新的地址</param>
        /// <param name="new_remark">新的备注</param>
        public static void modifyBookmark(MemBookmark bookmark, string new_title, string new_url, string new_remark)
        {
            if (new_title == "")
            {
                throw new Exception("请输入新的文件夹名称");
            }
            if (new_url == "")
            {
                throw new Exception("请输入新的URL地址");
            }
            testModify(bookmark.status);
            foreach (MemBookmark temp in bookmark.parent.bookmarks)
            {
                if (temp != bookmark && temp._data.name == new_title.Trim())
                {
                    throw new Exception("同级文件夹中已经存在名称为" + new_title.Trim() + "的文件夹");
                }
            }

            bookmark._data.name = new_title;
            bookmark._data.url = new_url;
            bookmark._data.remark = new_remark;
            for (int i = 0; i < ConstValue.STORE_COUNT; i++)
            {
                bookmark.status[i] = ConstValue.newStatusAfterUIModify(bookmark.status[i]);//当需要修改时移动书签为修改状态
            }
        }

        /// <summary>
        /// 删除文件夹操作
        /// </summary>
        /// <param name="folder"></param>
        public static void delFolder(MemPriFolder folder)
        {
            //所有存储地点的状态都转为需要删除状态，
            //除非状态为需要新建（未同步至SQLServer）在内存中转为已删除状态
            for (int i = 0; i < ConstValue.STORE_COUNT; i++)
            {
                folder.status[i] = (folder.status[i] == Syn_status.Need_New) ? Syn_status.Deleted : Syn_status.Need_Delete;
            }
        }

        /// <summary>
        /// 删除书签操作
        /// 在数据模型中描述为改变其状态数组中对应的值
        /// 除非状态为需要新建（未同步至SQLServer）在内存中转为已删除状态
        /// </summary>
        /// <param name="bookmark"></param>
        public static void delBookmark(MemBookmark bookmark)
        {
            for (int i = 0; i < ConstValue.STORE_COUNT; i++)
            {
                bookmark.status[i] = (bookmark.status[i] == Syn_status.Need_New) ? Syn_status.Deleted : Syn_status.Need_Delete;
            }
        }

        /// <summary>
        /// Children are updated before their parent. The status of one store is set for the whole
        /// subtree; what is deleted or marked for deletion counts as deleted there.
        /// </summary>
        public static void updateAllStatus(MemPriFolder memPriFolder, Store_ID store_id, Syn_status syn_status)
        {
            foreach (MemPriFolder temp in memPriFolder.subFolders)
            {
                updateAllStatus(temp, store_id, syn_status);
            }
            // Whatever syn_status is passed, a slot that is Need_Delete or Deleted ends as
            // Deleted. For example, marking a subtree Synchronized after a sync turns Need_New
            // nodes into Synchronized and Need_Delete nodes into Deleted.
            memPriFolder.status[(int)store_id] = isDeleting(memPriFolder.status[(int)store_id]) ? Syn_status.Deleted : syn_status;
            foreach (MemBookmark temp in memPriFolder.bookmarks)
            {
                temp.status[(int)store_id] = isDeleting(temp.status[(int)store_id]) ? Syn_status.Deleted : syn_status;
            }
        }

        /// <summary>
        /// True for both the pending and the finished delete states.
        /// </summary>
        private static bool isDeleting(Syn_status status)
        {
            return status == Syn_status.Need_Delete || status == Syn_status.Deleted;
        }
    }
}
