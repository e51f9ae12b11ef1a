/*
 * Wraps one server bookmark with in-memory sync data: its parent folder, its location in each
 * browser and one status per store. The constructor marks all browser locations unknown, using
 * null, or -1 for the Firefox ID.
 */
using System;
using System.Collections.Generic;
using velveTo.Enum;
using velveTo.Public;
using obbeRa;
namespace velveTo.Entity
{
    //这是个内存书签，包装从服务器传过来的书签，
    // 另外记录父节点、各浏览器中的位置和同步状态等内存属性
    public class MemBookmark
    {
        public Bookmark _data;
        public MemPriFolder parent { get; set; }//父节点
        public String IE_fullName { get; set; }
        public int Firefox_innerID { get; set; }
        public List<String> Chrome_traceRoute { get; set; }
        public String siteThumbnail_path { get; set; }
        /// <summary>
        /// Holds one entry per store; each starts at the enum's default value until sync code sets
        /// it.
        /// </summary>
        public Syn_status[] status = new Syn_status[ConstValue.STORE_COUNT];
        //与ConstValue.STORE_COUNT长度要一致
        public MemBookmark(Bookmark data, MemPriFolder initParent)
        {
            this._data = data;
            IE_fullName = null;
            Firefox_innerID = -1;
            Chrome_traceRoute = null;
            siteThumbnail_path = null;
            this.parent = initParent;//初始化内存属性
        }     
    }
}
