/*
 * Wraps one server folder as a node of an in-memory tree. data, subFolders and bookmarks come from
 * the server, while parent, browser locations and per-store status are kept up to date by sync
 * code.
 */
using System;
using System.Collections.Generic;
using velveTo.Enum;
using velveTo.Public;
using obbeRa;
namespace velveTo.Entity
{
    //是个内存文件夹，包装从服务器传过来的文件夹，
    // 另外记录父节点、子文件夹、书签以及各浏览器中的位置和同步状态等内存属性
    public class MemPriFolder
    {
        public PrivateFolder data { get; set; }
        public List<MemPriFolder> subFolders { get; set; }
        public List<MemBookmark> bookmarks { get; set; }
        //**上面是从服务器返回的，下面是需要周期维护的
        public MemPriFolder parent { get; set; }//父节点       
        public String IE_fullName { get; set; }
        public int Firefox_innerID { get; set; }
        public List<String> Chrome_traceRoute { get; set; }
        public Syn_status[] status = new Syn_status[ConstValue.STORE_COUNT];
        /// <summary>
        /// Starts both child lists empty so callers can add to them at once, and marks browser
        /// locations unknown with null and -1. data is left unset for the caller to fill.
        /// </summary>
        public MemPriFolder(MemPriFolder initParent)
        {//初始化空的文件夹
            this.subFolders = new List<MemPriFolder>();
            this.bookmarks = new List<MemBookmark>();
            this.IE_fullName = null;
            this.Firefox_innerID = -1;
            this.Chrome_traceRoute = null;
            this.parent = initParent;
        }
    }
}
