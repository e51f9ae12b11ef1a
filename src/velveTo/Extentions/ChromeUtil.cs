/*
 * Loads Chrome's Bookmarks JSON file into the in-memory folder tree and writes tree changes back
 * into that file. loadData and updateData both read the file into ChromeBookmark, Roots and
 * FolderOrUrl objects and then walk only the bookmark bar recursively. Loading matches Chrome
 * children to memory nodes by name and marks the Chrome slot of each status array Synchronized.
 * Updating acts on that slot's status (create, move, delete), then serializes the whole object
 * back through saveBookmark. Nodes are found by trace routes: lists of names from just below the
 * bookmark bar down to the node, which each memory node keeps in Chrome_traceRoute. The two static
 * counters are progress state shared by the walks and reported to the main form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using obbeRa;
using velveTo.Entity;
using velveTo.Public;
using Microsoft.Win32;
using velveTo.Enum;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace velveTo.Extentions
{
    /// <summary>
    /// Chrome工具库
    /// 包括加载Chrome收藏夹到内存,更新Chrome收藏夹
    /// 及操作Chrome
    /// </summary>
    public class ChromeUtil
    {
        /// <summary>
        /// Progress counters; loadData and updateData reset them.
        /// </summary>
        private static int count_folder;
        /// <summary>
        /// Incremented once per bookmark visited. Like count_folder, it only feeds the progress
        /// text and is never read for any other purpose.
        /// </summary>
        private static int count_bookmark;
        //重要信息记载路径
        //C:\Users\Administrator\AppData\Local\Google\Chrome\
        //User Data\Default\Bookmarks
        public static string getExePathForSystem()
        {
            // Only the per-user install under the local application data folder is checked. Null
            // means no executable exists there, so callers must handle a null result.
            string exePath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Google\Chrome\Application\chrome.exe";
            FileInfo file = new FileInfo(exePath);
            if (!file.Exists)
            {
                return null;
            }
            return exePath;
        }
        /// <summary>
        /// When Configuration.chromeInstalled is false, filePath stays null and is returned without
        /// any file check. An exe path ending in chrome.exe (any case) maps to the default profile
        /// under local application data, wherever the exe itself lives. Any other exe name is
        /// treated as a self-contained layout beside the exe. For example, D:\Tools\Browser.exe
        /// gives D:\Tools\Data\profile\Default\Bookmarks. A path is returned only if that file
        /// exists.
        /// </summary>
        private static string getBookmarkFilePath()
        {
            string filePath = null;
            if (Configuration.chromeInstalled)
            {
                if (Configuration.chromeExePath.EndsWith("chrome.exe", StringComparison.OrdinalIgnoreCase))
                {
                    string appDataPath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    filePath = appDataPath + @"\Google\Chrome\User Data\Default\Bookmarks";
                }
                else
                {
                    int index = Configuration.chromeExePath.LastIndexOf(@"\");
                    filePath = Configuration.chromeExePath.Substring(0, index) + @"\Data\profile\Default\Bookmarks";
                }
                FileInfo file = new FileInfo(filePath);
                if (!file.Exists)
                {
                    return null;
                }
            }
            return filePath;
        }

        /// <summary>
        /// 初始化时加载数据至内存
        /// </summary>
        public static void loadData(MemPriFolder memPriFolder)
        {
            // A null path covers both a missing file and Chrome not being installed, so either
            // case throws here. The path is then resolved a second time to open the file.
            if (getBookmarkFilePath() == null)
            {
                throw new Exception("未找到Chrome的收藏夹文件");
            }

            count_folder = 0;
            count_bookmark = 0;
            TextReader tr = System.IO.File.OpenText(getBookmarkFilePath());

            ChromeBookmark chromeBookmark = null;

            string json = tr.ReadToEnd();
            tr.Close();
            // Json.NET skips keys in the file that these classes do not declare. Only checksum,
            // roots (bookmark_bar and other), version and the seven node fields survive the round
            // trip.
            chromeBookmark = JsonConvert.DeserializeObject<ChromeBookmark>(json);

            // Only the bookmark bar is merged. The "other" root is read but never walked.
            doLoadData(chromeBookmark.roots.bookmark_bar, memPriFolder);
        }
        /// <summary>
        /// Merges one Chrome folder's children into parentMemFolder. Existing memory nodes are
        /// reused by name. Missing ones are created as new in every store except Chrome, which is
        /// already Synchronized because the data came from Chrome.
        /// </summary>
        private static void doLoadData(FolderOrUrl folder,MemPriFolder parentMemFolder)
        {
            List<FolderOrUrl> children = folder.children;
            //遍历文件夹或URL数据
            foreach (FolderOrUrl child in children)
            {
                // Children whose type is neither "folder" nor "url" are skipped and are not
                // counted.
                if (child.type.Equals("folder", StringComparison.OrdinalIgnoreCase))//如果是文件夹
                {
                    MemPriFolder childFolder = null;//在父文件夹中查找指定名称的文件夹
                    foreach (MemPriFolder temp in parentMemFolder.subFolders)
                    {
                        // The name comparison is exact and case-sensitive, and the first match
                        // wins. Two Chrome folders with the same name under one parent therefore
                        // merge into one memory folder.
                        if (temp.data.name == child.name)
                        {
                            childFolder = temp;
                            childFolder.status[(int)Store_ID.Chrome] = Syn_status.Synchronized;
                            break;
                        }
                    }
                    if (childFolder == null)//内存模型中无此名文件夹,加载处理
                    {
                        PrivateFolder childData = new PrivateFolder();
                        // When no user is logged in, the uid falls back to 0.
                        childData.uid = Program.currentUser == null ? 0 : Program.currentUser.id;
                        childData.name = child.name;
                        childFolder = new MemPriFolder(parentMemFolder);
                        childFolder.data = childData;
                        // Every store starts as Need_New, so later syncs create the folder there.
                        // Chrome's slot is overwritten straight after because the folder came from
                        // Chrome.
                        for (int i = 0; i < ConstValue.STORE_COUNT; i++)
                        {
                            childFolder.status[i] = Syn_status.Need_New;
                        }
                        childFolder.status[(int)Store_ID.Chrome] = Syn_status.Synchronized;
                        parentMemFolder.subFolders.Add(childFolder);
                    }
                    // The folder is counted before its contents are walked, so the progress text
                    // shows parents first.
                    count_folder++;
                    Program.frmMain.updateProcessInfo("加载Chrome收藏夹：" + ConstValue.generateProcessInfo(count_folder, count_bookmark));
                    // The route is rebuilt from memory parents rather than from the Chrome path.
                    // That is equivalent here because the node was just matched or added under the
                    // folder being walked.
                    childFolder.Chrome_traceRoute = getTraceRouteOfFolder(childFolder);
                    doLoadData(child, childFolder);
                }
                else if (child.type.Equals("url", StringComparison.OrdinalIgnoreCase))//如果是URL
                {
                    string title = child.name;
                    MemBookmark childBookmark = null;//在父文件夹中查找指定名称的书签
                    foreach (MemBookmark temp in parentMemFolder.bookmarks)
                    {
                        // Only the name is compared. A matched bookmark keeps its own url even if
                        // Chrome's url differs.
                        if (temp._data.name == title)
                        {
                            childBookmark = temp;
                            childBookmark.status[(int)Store_ID.Chrome] = Syn_status.Synchronized;
                            break;
                        }
                    }
                    if (childBookmark == null)//内存模型中无此名书签,加载处理
                    {
                        Bookmark bookmark = new Bookmark();
                        bookmark.uid = Program.currentUser == null ? 0 : Program.currentUser.id;
                        bookmark.name = title;
                        bookmark.url = child.url;
                        bookmark.remark = "";
                        childBookmark = new MemBookmark(bookmark, parentMemFolder);
                        for (int i = 0; i < ConstValue.STORE_COUNT; i++)
                        {
                            childBookmark.status[i] = Syn_status.Need_New;
                        }
                        childBookmark.status[(int)Store_ID.Chrome] = Syn_status.Synchronized;
                        parentMemFolder.bookmarks.Add(childBookmark);
                    }
                    // A bookmark's route ends with its own name. For example, a bookmark x in
                    // folder A gives [A, x].
                    childBookmark.Chrome_traceRoute = getTraceRouteOfBookmark(childBookmark);
                    count_bookmark++;
                    Program.frmMain.updateProcessInfo("加载Chrome收藏夹：" + ConstValue.generateProcessInfo(count_folder, count_bookmark));
                }

            }
        }
        /// <summary>
        /// 更新Chrome书签文件
        /// </summary>
        public static void updateData(MemPriFolder memPriFolder)
        {
            // Unlike loadData, a missing Chrome installation returns silently here, while a
            // missing file still throws.
            if (!Configuration.chromeInstalled) return;
            count_folder = 0;
            count_bookmark = 0;
            if (getBookmarkFilePath() == null)
            {
                throw new Exception("未找到Chrome的收藏夹文件");
            }

            TextReader tr = System.IO.File.OpenText(getBookmarkFilePath());

            ChromeBookmark chromeBookmark = null;
            string json = tr.ReadToEnd();
            tr.Close();
            // The file is re-read rather than reusing data from loadData, so changes made in
            // Chrome since loading are kept unless the memory tree alters them.
            chromeBookmark = JsonConvert.DeserializeObject<ChromeBookmark>(json);

            doUpdateData(memPriFolder, chromeBookmark.roots.bookmark_bar);

            // The whole file is rewritten, including parts the walk did not touch.
            saveBookmark(chromeBookmark);
        }

        /// <summary>
        /// 递归根据不同标识移动CHROME中的数据
        /// </summary>
        /// <param name="parentMemFolder"></param>
        /// <param name="bookmark_bar"></param>
        private static void doUpdateData(MemPriFolder parentMemFolder, FolderOrUrl bookmark_bar)
        {
            FolderOrUrl targetFolder;
            List<string> targetFolderPath;
            bool isUpdateRecursion;
            string lastSegment;
            FolderOrUrl parentFolder;
            FolderOrUrl targetBookmark;
            foreach (MemPriFolder memFolder in parentMemFolder.subFolders)
            {
                targetFolder = null;
                targetFolderPath = null;
                isUpdateRecursion = true;
                switch (memFolder.status[(int)Store_ID.Chrome])
                {
                    case Syn_status.Need_New://创建文件夹
                        // createFolderIfNotExist also makes missing ancestors. For example, route
                        // [A, B] with A absent creates A and then B inside it.
                        targetFolderPath = getTraceRouteOfFolder(memFolder);//查找需要创建的文件夹的索引
                        createFolderIfNotExist(targetFolderPath, bookmark_bar);//如果缺乏某些文件夹则创建之
                        memFolder.Chrome_traceRoute = getTraceRouteOfFolder(memFolder);
                        memFolder.status[(int)Store_ID.Chrome] = Syn_status.Synchronized;//更新此节点为已经同步状态
                        break;
                    case Syn_status.Need_Update://移动再创建
                        // The old route is where Chrome had the folder at the last sync. The new
                        // route comes from the folder's current place in memory.
                        targetFolder = getFolderFromTraceRoute(memFolder.Chrome_traceRoute,bookmark_bar);//在chrome中获取现在文件夹对象
                        targetFolderPath = getTraceRouteOfFolder(memFolder);//查找需要移动至的文件夹路径
                        // If the old folder is gone, the target is created first. moveFolder then
                        // finds no old folder either, and its own create call finds the folder
                        // just made, so nothing is duplicated.
                        if (targetFolder == null)//移动源路径不存在创建之
                        {
                            createFolderIfNotExist(targetFolderPath, bookmark_bar);//如果缺乏某些文件夹则创建之
                        }
                        moveFolder(memFolder.Chrome_traceRoute,targetFolderPath,bookmark_bar);
                        // This must run before Chrome_traceRoute is replaced, because it needs the
                        // old prefix. For example, old [A, B] and new [C, B] turn a descendant's
                        // [A, B, x] into [C, B, x], so the recursive call below finds that
                        // descendant in its moved place.
                        rebaseTraceRoutes(memFolder, memFolder.Chrome_traceRoute, targetFolderPath);//其下对象记录的路径随之改变
                        memFolder.Chrome_traceRoute = targetFolderPath;
                        memFolder.status[(int)Store_ID.Chrome] = Syn_status.Synchronized;//更新此节点为已经同步状态
                        break;
                    case Syn_status.Need_Delete://移除文件夹
                        // With no recorded route, nothing is removed from Chrome and only the
                        // status changes.
                        if (memFolder.Chrome_traceRoute != null)
                        {
                            targetFolder = getFolderFromTraceRoute(memFolder.Chrome_traceRoute,bookmark_bar);//在chrome中获取现在文件夹对象
                            if (targetFolder != null)
                            {
                                // The last path segment is the folder's own name. It is
                                // removed so that the parent can be looked up, then
                                // appended again so that the stored path is restored.
                                lastSegment = memFolder.Chrome_traceRoute[memFolder.Chrome_traceRoute.Count - 1];
                                memFolder.Chrome_traceRoute.RemoveAt(memFolder.Chrome_traceRoute.Count - 1);
                                // For a one-segment route the list is briefly empty, and
                                // getFolderFromTraceRoute then returns bookmark_bar itself as the
                                // parent.
                                parentFolder = getFolderFromTraceRoute(memFolder.Chrome_traceRoute,bookmark_bar);//获取现在父文件夹对象
                                memFolder.Chrome_traceRoute.Add(lastSegment);

                                // Removal is by reference, so only the matched node leaves the
                                // parent, together with all of its Chrome children.
                                parentFolder.children.Remove(targetFolder);//删除该文件夹
                                
                            }
                            memFolder.Chrome_traceRoute = null;//删除文件夹对应的索引
                        }
                        memFolder.status[(int)Store_ID.Chrome]=Syn_status.Deleted;//更新此节点为已经删除状态
                        // The folder's children are not visited. Their Chrome nodes go with the
                        // folder, and their memory statuses stay as they were.
                        isUpdateRecursion = false;
                        break;
                    case Syn_status.Deleted://此节点已经删除状态略过之
                        isUpdateRecursion = false;
                        break;
                    // Synchronized folders are still recursed into, because their descendants may
                    // have pending changes.
                    case Syn_status.Synchronized://此节点已经同步状态略过之
                        break;
                    // Any status other than the five handled above stops the whole update with an
                    // exception, and the file is not saved.
                    default:
                        throw new Exception("未知的Chrome文件夹状态类型！");
                }
                // Every folder visited is counted, including deleted and skipped ones.
                count_folder++;
                Program.frmMain.updateProcessInfo("更新Chrome收藏夹：" + ConstValue.generateProcessInfo(count_folder, count_bookmark));
                if (isUpdateRecursion)
                {
                    doUpdateData(memFolder, bookmark_bar);//递归调用该函数
                }
            }
            foreach (MemBookmark memBookmark in parentMemFolder.bookmarks)
            {
                targetBookmark = null;
                targetFolderPath = null;
                switch (memBookmark.status[(int)Store_ID.Chrome])
                {
                    case Syn_status.Need_New:
                        // The route is the parent folder names followed by the bookmark name, for
                        // example [A, B, x].
                        targetFolderPath = getTraceRouteOfBookmark(memBookmark);
                        // If a url with the same name already sits in that folder, it is reused
                        // and its url is left as it was.
                        createBookmarkIfNotExist(targetFolderPath, memBookmark._data, bookmark_bar);
                        // The same list object is passed to createBookmarkIfNotExist and stored,
                        // and that call restores it to its full length before returning.
                        memBookmark.Chrome_traceRoute = targetFolderPath;
                        memBookmark.status[(int)Store_ID.Chrome] = Syn_status.Synchronized;//更新此节点为已经同步状态
                        break;
                    case Syn_status.Need_Update:
                        // The lookup uses the route recorded at the last sync. The new route
                        // reflects the current memory position and name.
                        targetBookmark = getBookmarkFromTraceRoute(memBookmark.Chrome_traceRoute,bookmark_bar);

                        targetFolderPath = getTraceRouteOfBookmark(memBookmark);
                        if (targetBookmark == null)//移动源路径不存在创建之
                        {
                            createBookmarkIfNotExist(targetFolderPath, memBookmark._data, bookmark_bar);
                        }
                        else
                        {
                            // Moving also renames the Chrome node to the route's last segment and
                            // copies the current url, so a pure rename or url edit goes through
                            // this same path.
                            moveBookmark(memBookmark.Chrome_traceRoute, targetFolderPath,memBookmark._data, bookmark_bar);
                        }

                        memBookmark.Chrome_traceRoute = targetFolderPath;
                        memBookmark.status[(int)Store_ID.Chrome] = Syn_status.Synchronized;//更新此节点为已经同步状态
                        break;
                    case Syn_status.Need_Delete:
                        // A null route means the bookmark never reached Chrome. Its status still
                        // becomes Deleted below.
                        if (memBookmark.Chrome_traceRoute != null)
                        {
                            targetBookmark = getBookmarkFromTraceRoute(memBookmark.Chrome_traceRoute,bookmark_bar);
                            if (targetBookmark != null)
                            {
                                lastSegment = memBookmark.Chrome_traceRoute[memBookmark.Chrome_traceRoute.Count - 1];
                                memBookmark.Chrome_traceRoute.RemoveAt(memBookmark.Chrome_traceRoute.Count - 1);
                                // As with folders, dropping the last segment of a one-segment
                                // route leaves an empty list, which resolves to bookmark_bar.
                                parentFolder = getFolderFromTraceRoute(memBookmark.Chrome_traceRoute,bookmark_bar);
                                memBookmark.Chrome_traceRoute.Add(lastSegment);

                                parentFolder.children.Remove(targetBookmark);//删除该书签
                            }
                        }
                        memBookmark.Chrome_traceRoute = null;
                        memBookmark.status[(int)Store_ID.Chrome] = Syn_status.Deleted;//更新此节点为已经删除状态
                        break;
                    case Syn_status.Synchronized://此节点已经同步状态略过之
                        break;
                    case Syn_status.Deleted://此节点已经删除状态略过之
                        break;
                    default:
                        throw new Exception("未知的Chrome书签状态类型！");
                }
                count_bookmark++;
                Program.frmMain.updateProcessInfo("更新Chrome收藏夹：" + ConstValue.generateProcessInfo(count_folder, count_bookmark));
            }
        }

        /// <summary>
        /// Moves the Chrome folder object itself, with its id and all children, from the old route
        /// to the new one. Both route lists are shortened only briefly and are restored before
        /// returning, so the caller's lists come back unchanged. If the old folder cannot be found,
        /// the new route is created instead.
        /// </summary>
        private static void moveFolder(List<string> oldTraceRoute, List<string> newTraceRoute, FolderOrUrl bookmark_bar)
        {
            FolderOrUrl oldFolder = null;
            oldFolder = getFolderFromTraceRoute(oldTraceRoute, bookmark_bar);
            if (oldFolder == null)
            {
                createFolderIfNotExist(newTraceRoute, bookmark_bar);
                return;
            }

            string oldName = oldTraceRoute[oldTraceRoute.Count - 1];
            oldTraceRoute.RemoveAt(oldTraceRoute.Count - 1);
            FolderOrUrl oldParentFolder = getFolderFromTraceRoute(oldTraceRoute,bookmark_bar);
            oldTraceRoute.Add(oldName);
            
            // The node is removed from its old parent by reference before it is attached to the
            // new parent.
            oldParentFolder.children.Remove(oldFolder);

            string newName = newTraceRoute[newTraceRoute.Count - 1];
            newTraceRoute.RemoveAt(newTraceRoute.Count - 1);
            FolderOrUrl newParentFolder = getFolderFromTraceRoute(newTraceRoute, bookmark_bar);
            newTraceRoute.Add(newName);
            
            //targetBookmark中的name与fid/pid均不需要改变
            newParentFolder.children.Add(oldFolder);
            // For example, old [A, B] and new [C, D] take B out of A, append it to C and rename it
            // D.
            oldFolder.name = newTraceRoute[newTraceRoute.Count - 1];//新旧路径的最后一项是原书签的名称(书签名称可能已经改变),因此需要进行更新
        }

        /// <summary>
        /// Works like moveFolder, but for a url node. When the old bookmark is missing, a new one
        /// is created from the memory data at the new route. Otherwise the existing node is moved,
        /// keeping its id.
        /// </summary>
        private static void moveBookmark(List<string> oldTraceRoute, List<string> newTraceRoute, Bookmark bookmark, FolderOrUrl bookmark_bar)
        {
            FolderOrUrl oldBookmark = null;
            oldBookmark = getBookmarkFromTraceRoute(oldTraceRoute, bookmark_bar);
            if (oldBookmark == null)
            {
                createBookmarkIfNotExist(newTraceRoute, bookmark, bookmark_bar);
                return;
            }
            string oldName = oldTraceRoute[oldTraceRoute.Count - 1];
            oldTraceRoute.RemoveAt(oldTraceRoute.Count - 1);
            FolderOrUrl oldParentFolder = getFolderFromTraceRoute(oldTraceRoute, bookmark_bar);
            oldTraceRoute.Add(oldName);

            oldParentFolder.children.Remove(oldBookmark);

            string newName = newTraceRoute[newTraceRoute.Count - 1];
            newTraceRoute.RemoveAt(newTraceRoute.Count - 1);
            FolderOrUrl newParentFolder = getFolderFromTraceRoute(newTraceRoute, bookmark_bar);
            newTraceRoute.Add(newName);
            
            //targetBookmark中的fid/pid均不需要改变，Url可能已经改变
            newParentFolder.children.Add(oldBookmark);
            // The url always comes from the memory data, so a url edit is carried over even when
            // the position is unchanged.
            oldBookmark.url = bookmark.url;
            // The bookmark keeps its id, takes the current url and its name from the new path. For example,
            // old [A, x] and new [B, y] move x from A to B and rename it y.
            oldBookmark.name = newTraceRoute[newTraceRoute.Count - 1];//新旧路径的最后一项是原书签的名称(书签名称可能已经改变),因此需要进行更新
        }


        /// <summary>
        /// 文件夹在Chrome中的路径由oldRoute变为newRoute后，其下记录于oldRoute之内的文件夹及书签的路径随之改变
        /// </summary>
        private static void rebaseTraceRoutes(MemPriFolder folder, List<string> oldRoute, List<string> newRoute)
        {
            foreach (MemPriFolder sub in folder.subFolders)
            {
                rebaseTraceRoute(sub.Chrome_traceRoute, oldRoute, newRoute);
                rebaseTraceRoutes(sub, oldRoute, newRoute);
            }
            foreach (MemBookmark bookmark in folder.bookmarks)
            {
                rebaseTraceRoute(bookmark.Chrome_traceRoute, oldRoute, newRoute);
            }
        }

        /// <summary>
        /// Only routes strictly longer than oldRoute are touched, so the moved folder's own route
        /// is excluded. Null routes, and routes that do not start with oldRoute, stay as they are.
        /// </summary>
        private static void rebaseTraceRoute(List<string> route, List<string> oldRoute, List<string> newRoute)
        {
            // A child moved here in memory but not yet in Chrome still records its old place.
            if (route != null && route.Count > oldRoute.Count && route.GetRange(0, oldRoute.Count).SequenceEqual(oldRoute))
            {
                // The list is edited in place, so the node's stored route object changes. For
                // example, [A, B, x] with old [A, B] and new [C] becomes [C, x].
                route.RemoveRange(0, oldRoute.Count);
                route.InsertRange(0, newRoute);
            }
        }

        /// <summary>
        /// 从内存MemPriFolder对象中获取Path链
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        private static List<string> getTraceRouteOfFolder(MemPriFolder folder)
        {
            List<string> traceRoute = new List<string>();
            MemPriFolder temp = folder;
            while (temp.data != null)//当数据对象为空代表已经到了根文件夹
            {
                traceRoute.Add(temp.data.name);
                temp = temp.parent;
            }
            traceRoute.Reverse();
            return traceRoute;
        }

        /// <summary>
        /// 从内存MemBookmark对象中获取Path链
        /// </summary>
        /// <param name="bookmark"></param>
        /// <returns></returns>
        private static List<string> getTraceRouteOfBookmark(MemBookmark bookmark)
        {
            List<string> traceRoute = new List<string>();
            traceRoute.Add(bookmark._data.name);
            MemPriFolder temp = bookmark.parent;
            while (temp.data != null)//当数据对象为空代表已经到了根文件夹
            {
                traceRoute.Add(temp.data.name);
                temp = temp.parent;
            }
            traceRoute.Reverse();
            return traceRoute;
        }

        /// <summary>
        /// 根据Path链依次查找目标文件夹直至查找到路径链中的最后一个
        /// 如果找到所有对象则返回该对象元素
        /// 如果找不到则返回null
        /// </summary>
        /// <param name="traceRoute"></param>
        /// <returns></returns>
        private static FolderOrUrl getFolderFromTraceRoute(List<string> traceRoute,FolderOrUrl bookmark_bar)
        {
            FolderOrUrl parentFolder = bookmark_bar, targetFolder=bookmark_bar;//根结点
            for (int i = 0; i < traceRoute.Count; i++)
            {
                targetFolder = null;
                foreach (FolderOrUrl temp in parentFolder.children)
                {
                    if (temp.type.ToLower() == "folder" &&
                        temp.name == traceRoute[i])
                    {
                        targetFolder = temp;
                        break;
                    }
                }
                if (targetFolder != null)
                {
                    parentFolder = targetFolder;
                }
                else
                {
                    return null;//如果该文件夹不存在则返回NULL
                }
            }
            return targetFolder;
        }
        /// <summary>
        /// 根据Path链依次查找目标文件夹及书签
        /// 如果找到所有对象则返回该对象元素
        /// 如果找不到则返回NULL
        /// </summary>
        /// <param name="traceRoute"></param>
        /// <returns></returns>
        private static FolderOrUrl getBookmarkFromTraceRoute(List<string> traceRoute, FolderOrUrl bookmark_bar)
        {
            FolderOrUrl ownerFolder = null, targetBookmark = null;
            if (traceRoute.Count == 1)//如果其链内只有选中的书签
            {
                ownerFolder = bookmark_bar;
            }
            else
            {
                string bookmarkName = traceRoute[traceRoute.Count - 1];
                // The last segment is taken off, even where an ancestor folder has the same name.
                traceRoute.RemoveAt(traceRoute.Count - 1);
                ownerFolder = getFolderFromTraceRoute(traceRoute,bookmark_bar);
                traceRoute.Add(bookmarkName);
            }
            if (ownerFolder == null)
            {
                return null;//如果该文件夹不存在则返回NULL
            }
            else if (ownerFolder != null)
            {
                foreach (FolderOrUrl temp in ownerFolder.children)
                {
                    if (temp.type.ToLower() == "url" &&//如果是URL类型且名称相同
                        temp.name == traceRoute[traceRoute.Count - 1])
                    {
                        targetBookmark = temp;
                        break;
                    }
                }
            }
            return targetBookmark;
        }

        /// <summary>
        /// 根据Path链依次查找目标文件夹并生成缺失文件夹直至查找到路径链中的最后一个
        /// 返回最后的文件夹(为新建或原来就有)
        /// Path链的编写要求：第一个数为父对象，向后依次递增，父子关系由Path链前后项决定
        /// 且不包括本身，如E:\Program Files\Google\Chrome链中对象Program Files不应添加进Path链
        /// 添加进去的对象有，E:\\，Google，Chrome
        /// </summary>
        /// <param name="traceRoute"></param>
        /// <returns></returns>
        private static FolderOrUrl createFolderIfNotExist(List<string> traceRoute, FolderOrUrl bookmark_bar)
        {
            FolderOrUrl targetFolder = null;
            FolderOrUrl parentFolder = bookmark_bar;//根结点
            for (int i = 0; i < traceRoute.Count; i++)
            {
                targetFolder = null;
                foreach (FolderOrUrl temp in parentFolder.children)
                {
                    if (temp.type.ToLower() == "folder" &&
                        temp.name == traceRoute[i])
                    {
                        targetFolder = temp;
                        break;
                    }
                }
                if (targetFolder == null)//如果名称无匹配对象（文件或文件夹）则在当前对象中新建
                {
                    targetFolder = new FolderOrUrl();
                    targetFolder.name = traceRoute[i];
                    targetFolder.type = "folder";
                    // ToFileTime gives a Windows file-time count of 100-nanosecond intervals as a
                    // long, which is stored directly in the numeric date fields.
                    targetFolder.date_added = DateTime.Now.ToFileTime();
                    targetFolder.date_modified = DateTime.Now.ToFileTime();
                    // Giving new folders an empty children list lets later walks iterate them and
                    // add to them at once.
                    targetFolder.children = new List<FolderOrUrl>();
                    parentFolder.children.Add(targetFolder);
                }
                parentFolder = targetFolder;
            }
            return targetFolder;
        }

        /// <summary>
        /// 根据Path链依次查找目标文件夹并生成缺失文件夹，再在最后的文件夹中查找或生成书签
        /// 返回该书签(为新建或原来就有)
        /// Path链的编写要求：第一个数为父对象，向后依次递增，父子关系由Path链前后项决定
        /// 最后一项为书签名称
        /// </summary>
        /// <param name="traceRoute"></param>
        /// <returns></returns>
        private static FolderOrUrl createBookmarkIfNotExist(List<string> traceRoute, Bookmark bookmark, FolderOrUrl bookmark_bar)
        {
            FolderOrUrl ownerFolder = null;
            FolderOrUrl targetBookmark = null;
            if (traceRoute.Count == 1)//如果其链内只有选中的书签
            {
                ownerFolder = bookmark_bar;
            }
            else
            {
                string bookmarkName = traceRoute[traceRoute.Count - 1];
                traceRoute.RemoveAt(traceRoute.Count - 1);
                ownerFolder = createFolderIfNotExist(traceRoute,bookmark_bar);
                traceRoute.Add(bookmarkName);
            }

            foreach (FolderOrUrl temp in ownerFolder.children)
            {
                if (temp.type.ToLower() == "url" &&//如果是URL类型且名称相同
                    temp.name == bookmark.name)
                {
                    targetBookmark = temp;
                    break;
                }
            }
            if (targetBookmark == null)
            {
                targetBookmark = new FolderOrUrl();
                targetBookmark.name = bookmark.name;
                targetBookmark.type = "url";
                targetBookmark.url = bookmark.url;
                targetBookmark.date_added = DateTime.Now.ToFileTime();
                targetBookmark.date_modified = DateTime.Now.ToFileTime();
                ownerFolder.children.Add(targetBookmark);
            }
            return targetBookmark;
        }

        /// <summary>
        /// 设置系统默认浏览器为Chrome
        /// </summary>
        public static void setSysDefaultBrowser()
        {
            if (!Configuration.ieInstalled)
                return;
            RegistryKey commandKey = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", true);
            RegistryKey ddeApplicationKey = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\ddeexec\Application", true);
            commandKey.SetValue(null, "\"" + Configuration.chromeExePath + "\" -- \"%1\"");
            ddeApplicationKey.SetValue(null, "Chrome");
            commandKey.Close();
            ddeApplicationKey.Close();
        }

        /// <summary>
        /// 清空Chrome收藏夹下所有书签及子文件夹
        /// </summary>
        public static void clearAllBookmarks()
        {
            if (getBookmarkFilePath() == null)
            {
                throw new Exception("未找到Chrome的收藏夹文件");
            }
            TextReader tr = System.IO.File.OpenText(getBookmarkFilePath());

            ChromeBookmark chromeBookmark = null;
            string json = tr.ReadToEnd();
            tr.Close();
            chromeBookmark = JsonConvert.DeserializeObject<ChromeBookmark>(json);

            // Removal runs from the last index down, so the remaining indexes stay valid as the
            // list shrinks.
            for (int i = chromeBookmark.roots.bookmark_bar.children.Count - 1; i >= 0; i--)
            {
                FolderOrUrl child = chromeBookmark.roots.bookmark_bar.children[i];
                chromeBookmark.roots.bookmark_bar.children.Remove(child);//删除对象
            }
            saveBookmark(chromeBookmark);
        }

        /// <summary>
        /// 将一个ChromeBookmark文件保存至Chrome的收藏夹文件中
        /// </summary>
        /// <param name="chromeBookmark"></param>
        public static void saveBookmark(ChromeBookmark chromeBookmark)
        {

            JsonSerializer serializer = new JsonSerializer();
            serializer.Converters.Add(new JavaScriptDateTimeConverter());
            // Null members are omitted from the output, so folders carry no url key and url nodes
            // carry no children key.
            serializer.NullValueHandling = NullValueHandling.Ignore;

            using (StreamWriter sw = new StreamWriter(getBookmarkFilePath()))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                serializer.Serialize(writer, chromeBookmark);
                sw.Close();
            }
        }
    }
    /// <summary>
    /// Because serialization is opt-in, only members marked with JsonProperty are read or written;
    /// all three here are marked.
    /// </summary>
    [Newtonsoft.Json.JsonObjectAttribute(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ChromeBookmark
    {
        [Newtonsoft.Json.JsonPropertyAttribute()]public string checksum { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute()]public Roots roots { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute()]public int version { get; set; }
    }
    /// <summary>
    /// Holds the two root nodes that this code maps. Only bookmark_bar is walked by the load,
    /// update and clear methods.
    /// </summary>
    public class Roots
    {
        [Newtonsoft.Json.JsonPropertyAttribute()]public FolderOrUrl bookmark_bar { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute()]public FolderOrUrl other { get; set; }
    }
    /// <summary>
    /// One class is used for both kinds of node, told apart by type: "folder" nodes use children,
    /// and "url" nodes use url.
    /// </summary>
    public class FolderOrUrl
    {
        [Newtonsoft.Json.JsonPropertyAttribute()]public long date_added { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute()]public long date_modified { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute()]public int id { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute()]public string name { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute()]public string type { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute()]public string url { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute()]public List<FolderOrUrl> children { get; set; }
    }
}
