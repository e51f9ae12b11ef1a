/*
 * Keeps the user's Favorites folder and an in-memory tree of MemPriFolder and MemBookmark nodes in
 * step. loadData walks Favorites depth first and matches each subfolder and .url file by name
 * among the children of the current node. A match is marked synchronized for IE; anything
 * unmatched becomes a new node that every other store must still create. updateData walks the tree
 * and applies each node's IE status to disk by creating, moving or deleting, then marks it
 * Synchronized or Deleted. Both passes record disk paths in IE_fullName and share two progress
 * counters that each pass resets first.
 */
using System;
using System.Text;
using System.IO;
using velveTo.Public;
using Microsoft.Win32;

namespace velveTo.Extentions
{
    public class IEUtil
    {
        /// <summary>
        /// Running totals of folders and bookmarks visited in the current pass; loadData and
        /// updateData reset both to zero, and the recursive helpers report them to the main form
        /// after every item.
        /// </summary>
        static int count_folder;
        static int count_bookmark;

        /// <summary>
        /// 获取IE浏览器的可执行文件路径
        /// </summary>
        /// <returns></returns>
        public static string getExePath()
        {
            // Looks only in the Program Files folder of the current process. Returns the path when
            // iexplore.exe exists there and null otherwise; Configuration.init turns null into
            // ieInstalled and useIE being false.
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
            path = path + "\\Internet Explorer\\iexplore.exe";
            FileInfo fi = new FileInfo(path);
            if (fi.Exists == true)
            {
                return path;
            }

            return null;
        }

        /// <summary>
        /// 从IE收藏夹中加载数据
        /// </summary>
        public static void loadData(Entity.MemPriFolder memPriFolder)
        {
            // With IE sync switched off, the tree and the counters are left untouched.
            if (Configuration.useIE == false)
            {
                return;
            }

            count_folder = 0;
            count_bookmark = 0;

            // GetFolderPath gives an empty string when the folder is not defined on this system,
            // so that case stops the load with an exception before any node is changed.
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Favorites);
            if (String.IsNullOrEmpty(path))
            {
                throw new Exception("无法获取IE收藏夹位置");
            }
            DirectoryInfo di = new DirectoryInfo(path);
            doLoadData(di, memPriFolder);
        }

        /// <summary>
        /// 遍历指定目录中包含的文件夹和文件，加载到集合中
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="parentMemFolder"></param>
        private static void doLoadData(DirectoryInfo folder, Entity.MemPriFolder parentMemFolder)
        {
            // Subfolders are handled first, each one fully recursed before the next, and only then
            // the files of this folder.
            DirectoryInfo[] subFolders = folder.GetDirectories();
            Entity.MemPriFolder memPriSubFolder;
            obbeRa.PrivateFolder priSubFolder;
            int i;
            foreach (DirectoryInfo subFolder in subFolders)
            {
                memPriSubFolder = null;
                // Names are compared exactly and case-sensitively, and the first child with the
                // same name wins. A matched node only gets its IE status set; the other stores'
                // statuses stay as they were.
                foreach (Entity.MemPriFolder tmpSubFolder in parentMemFolder.subFolders)
                {
                    if (tmpSubFolder.data.name == subFolder.Name)
                    {
                        memPriSubFolder = tmpSubFolder;
                        memPriSubFolder.status[(int)Enum.Store_ID.IE] = Enum.Syn_status.Synchronized;
                        break;
                    }
                }
                if (memPriSubFolder == null)
                {
                    priSubFolder = new obbeRa.PrivateFolder();
                    // uid is 0 when no user is logged in.
                    priSubFolder.uid = Program.currentUser == null ? 0 : Program.currentUser.id;
                    priSubFolder.name = subFolder.Name;
                    memPriSubFolder = new Entity.MemPriFolder(parentMemFolder);
                    memPriSubFolder.data = priSubFolder;
                    // A folder found only in IE is new to every other store, so all slots start as
                    // Need_New and the IE slot is then set back to Synchronized.
                    for (i = 0; i < ConstValue.STORE_COUNT; i++)
                    {
                        memPriSubFolder.status[i] = Enum.Syn_status.Need_New;
                    }
                    memPriSubFolder.status[(int)Enum.Store_ID.IE] = Enum.Syn_status.Synchronized;
                    parentMemFolder.subFolders.Add(memPriSubFolder);
                }
                count_folder++;
                Program.frmMain.updateProcessInfo("加载IE收藏夹：" + ConstValue.generateProcessInfo(count_folder, count_bookmark));

                // Set for matched and new nodes alike; updateData uses it as the current disk
                // location when it later moves or deletes the folder.
                memPriSubFolder.IE_fullName = subFolder.FullName;
                doLoadData(subFolder, memPriSubFolder);
            }

            string bookmarkName;
            FileInfo[] files = folder.GetFiles();
            Entity.MemBookmark memBookmark;
            obbeRa.Bookmark bookmark;
            StringBuilder tmpurl;
            int k;
            foreach (FileInfo file in files)
            {
                // The extension is lowercased, so "News.URL" counts as a bookmark too; files of
                // any other type are skipped and not counted.
                if (file.Extension.ToLower() == ".url")
                {
                    // Drops the last four characters, the extension: "News.url" gives the name
                    // "News".
                    bookmarkName = file.Name.Substring(0, file.Name.Length - 4);
                    memBookmark = null;
                    foreach (Entity.MemBookmark tmpBk in parentMemFolder.bookmarks)
                    {
                        if (tmpBk._data.name == bookmarkName)
                        {
                            memBookmark = tmpBk;
                            memBookmark.status[(int)Enum.Store_ID.IE] = Enum.Syn_status.Synchronized;
                            break;
                        }
                    }
                    if (memBookmark == null)
                    {
                        bookmark = new obbeRa.Bookmark();
                        bookmark.uid = Program.currentUser == null ? 0 : Program.currentUser.id;
                        bookmark.name = bookmarkName;
                        tmpurl = new StringBuilder(ConstValue.MAX_URL_LENGTH);
                        // The .url file is read as an INI file, taking the URL key of the
                        // InternetShortcut section; if the key is missing, the given default text
                        // becomes the URL. Only new bookmarks read it, so a matched bookmark keeps
                        // its in-memory URL.
                        Helper.APIWrapper.GetPrivateProfileString("InternetShortcut", "URL", "无法读取对应数值", tmpurl, ConstValue.MAX_URL_LENGTH, file.FullName);
                        bookmark.url = tmpurl.ToString();
                        bookmark.remark = "";

                        memBookmark = new Entity.MemBookmark(bookmark, parentMemFolder);

                        for (k = 0; k < ConstValue.STORE_COUNT; k++)
                        {
                            memBookmark.status[k] = Enum.Syn_status.Need_New;
                        }
                        memBookmark.status[(int)Enum.Store_ID.IE] = Enum.Syn_status.Synchronized;
                        parentMemFolder.bookmarks.Add(memBookmark);
                    }

                    memBookmark.IE_fullName = file.FullName;
                    count_bookmark++;
                    Program.frmMain.updateProcessInfo("加载IE收藏夹：" + ConstValue.generateProcessInfo(count_folder, count_bookmark));
                }
            }
        }

        /// <summary>
        /// 将集合中的数据更新到IE
        /// </summary>
        public static void updateData(Entity.MemPriFolder memPriFolder)
        {
            // Gated on IE being installed rather than on useIE, unlike loadData.
            if (Configuration.ieInstalled == false)
            {
                return;
            }

            count_folder = 0;
            count_bookmark = 0;

            doUpdateData(memPriFolder);
        }

        /// <summary>
        /// 遍历指定节点包含的子节点，更新到相应的存储中
        /// </summary>
        /// <param name="parentMemFolder"></param>
        private static void doUpdateData(Entity.MemPriFolder parentMemFolder)
        {
            DirectoryInfo folder, oldFolder;
            bool doSub;

            foreach (Entity.MemPriFolder memPriSubFolder in parentMemFolder.subFolders)
            {
                folder = null;
                oldFolder = null;
                doSub = true;

                // Only the IE slot of the status array is read and changed in this pass.
                switch (memPriSubFolder.status[(int)Enum.Store_ID.IE])
                {
                    case Enum.Syn_status.Need_New:
                        // The directory is created only if missing, so a folder that already
                        // exists on disk is taken over as it is.
                        folder = new DirectoryInfo(getDiskFullName(memPriSubFolder));
                        if (folder.Exists == false)
                        {
                            folder.Create();
                        }
                        memPriSubFolder.IE_fullName = folder.FullName;
                        memPriSubFolder.status[(int)Enum.Store_ID.IE] = Enum.Syn_status.Synchronized;
                        break;
                    case Enum.Syn_status.Need_Update:
                        // A folder never written to IE has no old path and is made at the new one.
                        oldFolder = new DirectoryInfo(memPriSubFolder.IE_fullName ?? getDiskFullName(memPriSubFolder));
                        // Target path from the node's current name and ancestors; it differs from
                        // the old path when the folder was renamed or moved in memory.
                        folder = new DirectoryInfo(getDiskFullName(memPriSubFolder));
                        // If the old directory has gone, the folder is created at the new path
                        // instead of being moved.
                        if (oldFolder.Exists == false)
                        {
                            folder.Create();
                        }
                        else
                        {
                            if (folder.FullName != oldFolder.FullName)
                            {
                                // MoveTo relocates the directory with all its contents, so every
                                // descendant recorded under the old path is rebased before the
                                // recursion below visits it. The trailing separator keeps
                                // "Fav\Work" from also matching "Fav\Workshop".
                                oldFolder.MoveTo(folder.FullName);
                                rebaseFullNames(memPriSubFolder, memPriSubFolder.IE_fullName + Path.DirectorySeparatorChar, folder.FullName + Path.DirectorySeparatorChar);
                            }
                        }
                        memPriSubFolder.IE_fullName = folder.FullName;
                        memPriSubFolder.status[(int)Enum.Store_ID.IE] = Enum.Syn_status.Synchronized;
                        break;
                    case Enum.Syn_status.Need_Delete:
                        // Delete(true) removes the directory and everything under it; a node never
                        // written to IE has no path and only gets its status changed.
                        if (memPriSubFolder.IE_fullName != null)
                        {
                            oldFolder = new DirectoryInfo(memPriSubFolder.IE_fullName);
                            if (oldFolder.Exists == true)
                            {
                                oldFolder.Delete(true);
                            }
                            memPriSubFolder.IE_fullName = null;
                        }
                        memPriSubFolder.status[(int)Enum.Store_ID.IE] = Enum.Syn_status.Deleted;
                        // Children are not visited after a delete, so their own statuses and paths
                        // stay as they were.
                        doSub = false;

                        break;
                    case Enum.Syn_status.Synchronized:
                        break;
                    case Enum.Syn_status.Deleted:
                        doSub = false;
                        break;
                    default:
                        // An unknown status aborts the pass; nodes handled before it keep their
                        // new statuses and disk changes.
                        throw new Exception("未知的IE文件夹状态类型！");
                }

                count_folder++;
                Program.frmMain.updateProcessInfo("更新IE收藏夹：" + ConstValue.generateProcessInfo(count_folder, count_bookmark));
                

                if (doSub)
                {
                    // Recursion runs after this folder's own update, so the children's target
                    // paths resolve under its new location.
                    doUpdateData(memPriSubFolder);
                }
            }

            FileInfo file, oldFile;
            foreach (Entity.MemBookmark memBookmark in parentMemFolder.bookmarks)
            {
                file = null;
                oldFile = null;
                switch (memBookmark.status[(int)Enum.Store_ID.IE])
                {
                    case Enum.Syn_status.Need_New:
                        // The file is created empty if missing, then WritePrivateProfileString
                        // writes the InternetShortcut section with the URL key into it.
                        file = new FileInfo(getDiskFullName(memBookmark));
                        if (file.Exists == false)
                        {
                            FileStream fs=file.Create();
                            fs.Close();
                        }
                        Helper.APIWrapper.WritePrivateProfileString("InternetShortcut", "URL", memBookmark._data.url, file.FullName);
                        memBookmark.IE_fullName = file.FullName;
                        memBookmark.status[(int)Enum.Store_ID.IE] = Enum.Syn_status.Synchronized;
                        break;
                    // The URL is rewritten whether or not the file moved, so a changed address
                    // also reaches disk.
                    case Enum.Syn_status.Need_Update:
                        // A bookmark never written to IE has no old path and is made at the new one.
                        oldFile = new FileInfo(memBookmark.IE_fullName ?? getDiskFullName(memBookmark));
                        file = new FileInfo(getDiskFullName(memBookmark));
                        if (oldFile.Exists == false)
                        {
                            FileStream fs = file.Create();
                            fs.Close();
                        }
                        else
                        {
                            if (oldFile.FullName != file.FullName)
                            {
                                // Moves the file when its name or parent folder changed; a
                                // bookmark has no descendants, so no rebase is needed.
                                oldFile.MoveTo(file.FullName);
                            }
                        }
                        Helper.APIWrapper.WritePrivateProfileString("InternetShortcut", "URL", memBookmark._data.url, file.FullName);
                        memBookmark.IE_fullName = file.FullName;
                        memBookmark.status[(int)Enum.Store_ID.IE] = Enum.Syn_status.Synchronized;
                        break;
                    case Enum.Syn_status.Need_Delete:
                        // IE_fullName is cleared even when it was already null, and the status
                        // becomes Deleted either way.
                        if (memBookmark.IE_fullName != null)
                        {
                            oldFile = new FileInfo(memBookmark.IE_fullName);
                            if (oldFile.Exists == true)
                            {
                                oldFile.Delete();
                            }
                        }
                        memBookmark.IE_fullName = null;
                        memBookmark.status[(int)Enum.Store_ID.IE] = Enum.Syn_status.Deleted;

                        break;
                    case Enum.Syn_status.Synchronized:
                        break;
                    case Enum.Syn_status.Deleted:
                        break;
                    default:
                        throw new Exception("未知的IE书签状态类型！");

                }

                count_bookmark++;
                Program.frmMain.updateProcessInfo("更新IE收藏夹：" + ConstValue.generateProcessInfo(count_folder, count_bookmark));
            }
        }

        /// <summary>
        /// 文件夹移动后，其下记录于oldPrefix之内的文件夹及书签的位置随之改变
        /// </summary>
        private static void rebaseFullNames(Entity.MemPriFolder folder, string oldPrefix, string newPrefix)
        {
            // Walks the whole subtree below the moved folder: each subfolder's path is rewritten
            // before its own children, then the bookmarks directly in this folder.
            foreach (Entity.MemPriFolder sub in folder.subFolders)
            {
                sub.IE_fullName = rebaseFullName(sub.IE_fullName, oldPrefix, newPrefix);
                rebaseFullNames(sub, oldPrefix, newPrefix);
            }
            foreach (Entity.MemBookmark memBookmark in folder.bookmarks)
            {
                memBookmark.IE_fullName = rebaseFullName(memBookmark.IE_fullName, oldPrefix, newPrefix);
            }
        }

        /// <summary>
        /// Replaces oldPrefix at the start of fullName with newPrefix, using an ordinal,
        /// case-sensitive match.
        /// </summary>
        private static string rebaseFullName(string fullName, string oldPrefix, string newPrefix)
        {
            // A child moved here in memory but not yet on disk still records its old place.
            if (fullName == null || !fullName.StartsWith(oldPrefix, StringComparison.Ordinal))
            {
                return fullName;
            }
            // Example: "C:\Fav\Old\a.url" with oldPrefix "C:\Fav\Old\" and newPrefix "C:\Fav\New\"
            // keeps "a.url" and gives "C:\Fav\New\a.url".
            return newPrefix + fullName.Substring(oldPrefix.Length);
        }

        /// <summary>
        /// 将IE设置为默认浏览器
        /// </summary>
        public static void setSysDefaultBrowser()
        {
            // Points the open command of the HTTP protocol in HKEY_CLASSES_ROOT at IEExePath,
            // quoted and followed by -nohome, and sets its DDE application name. IEExePath must
            // already have been filled by Configuration.init.
            if (Configuration.ieInstalled == false)
            {
                return;
            }

            RegistryKey commandKey = Registry.ClassesRoot.OpenSubKey("HTTP\\shell\\open\\command", true);
            RegistryKey ddeApplicationKey = Registry.ClassesRoot.OpenSubKey("HTTP\\shell\\open\\ddeexec\\Application", true);

            commandKey.SetValue(null, "\"" + Configuration.IEExePath + "\" -nohome");
            ddeApplicationKey.SetValue(null, "IExplore");

            commandKey.Close();
            ddeApplicationKey.Close();
        }

        /// <summary>
        /// 清除IE中的全部书签
        /// </summary>
        public static void clearAllBookmarks()
        {
            // Deletes every subfolder with its contents and every file directly inside Favorites,
            // not just .url files; the in-memory tree is left alone.
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Favorites);
            if (String.IsNullOrEmpty(path))
            {
                throw new Exception("无法获取IE收藏夹位置");
            }
            DirectoryInfo rootFolder = new DirectoryInfo(path);

            DirectoryInfo[] subFolders = rootFolder.GetDirectories();
            foreach (DirectoryInfo subFolder in subFolders)
            {
                // Each delete is tried on its own; a failure is written to the console and the
                // loop goes on with the next item.
                try
                {
                    subFolder.Delete(true);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("删除文件夹出错：" + ex.Message);
                }
            }


            FileInfo[] subFiles = rootFolder.GetFiles();
            foreach (FileInfo subFile in subFiles)
            {
                try
                {
                    subFile.Delete();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("删除文件出错：" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Builds the target path by prefixing ancestor names up to the root node, whose data is
        /// null and which is itself left out. Example: bookmark "News" in folder "Work" directly
        /// under the root gives Favorites\Work\News.url. The type check is exact, so any other
        /// type, subclasses included, gives null.
        /// </summary>
        private static string getDiskFullName(object obj)
        {
            if (obj.GetType() == typeof(Entity.MemPriFolder))
            {
                Entity.MemPriFolder m = (Entity.MemPriFolder)obj;
                string s = m.data.name;
                Entity.MemPriFolder parent = m.parent;
                while (parent.data != null)//不显示最顶层文件夹
                {
                    s = parent.data.name + "\\" + s;
                    parent = parent.parent;
                }
                s = Environment.GetFolderPath(Environment.SpecialFolder.Favorites) + "\\" + s;
                return ensureInFavorites(s);
            }
            else if (obj.GetType() == typeof(Entity.MemBookmark))
            {
                Entity.MemBookmark m = (Entity.MemBookmark)obj;
                string s = m._data.name + ".url";
                Entity.MemPriFolder parent = m.parent;
                while (parent.data != null)//不显示最顶层文件夹
                {
                    s = parent.data.name + "\\" + s;
                    parent = parent.parent;
                }
                s = Environment.GetFolderPath(Environment.SpecialFolder.Favorites) + "\\" + s;
                return ensureInFavorites(s);
            }

            return null;
        }

        private static string ensureInFavorites(string s)
        {
            // Both paths are normalized with GetFullPath, so segments such as ".." are resolved
            // before the case-insensitive prefix test. A name like "..\x" resolves outside
            // Favorites and throws, and the length test rejects the Favorites folder itself. The
            // unnormalized path is what gets returned.
            string root = Path.GetFullPath(Environment.GetFolderPath(Environment.SpecialFolder.Favorites) + "\\");
            string full = Path.GetFullPath(s);
            if (full.Length <= root.Length || !full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("路径不在IE收藏夹位置之内：" + s);
            }
            return s;
        }
    }
}
