/*
 * Shared static settings and helpers: display strings, length limits, timer intervals, file names,
 * the store count, and helpers that turn a Syn_status into a color, a text or the next state after
 * a UI edit or move. getObjColor combines an object's per-store statuses with the stores that are
 * enabled in Configuration, and leaves out the remote store while the main form is offline. The
 * fields are public, static and not readonly, so any code can change them at runtime.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using velveTo.Enum;
using velveTo.Entity;
using System.Windows.Forms;

namespace velveTo.Public
{
    class ConstValue
    {
        /// <summary>
        /// 所有无标签记事的显示名称
        /// </summary>
        public static string allNoteWithoutTag = "所有无标签的记事";

        /// <summary>
        /// process information update interval
        /// </summary>
        public static int min_msg_interval = 1;            // 1ms


        /// <summary>
        /// the prefix of hotkey's name
        /// </summary>
        public static string Hotkey_prefix = "DorbeVoHotKey_";


        /// <summary>
        /// the minumum length of user name
        /// </summary>
        public static int UserNameMinLength = 3;


        /// <summary>
        /// add value between xmid and userid
        /// </summary>
        static int XMID_addValue = 13579;
        /// <summary>
        /// get xmid by user id
        /// </summary>
        /// <param name="userID">12345</param>
        /// <returns>25924</returns>
        public static int getXMIDByID(int userID)
        {
            // The value is shifted by a fixed offset, for example 12345 + 13579 = 25924;
            // getIDByXMID subtracts the same offset to go back.
            return userID + XMID_addValue;
        }

        /// <summary>
        /// get user id by xmid
        /// </summary>
        /// <param name="XMID">25924</param>
        /// <returns>12345</returns>
        public static int getIDByXMID(int XMID)
        {
            return XMID - XMID_addValue;
        }


        /// <summary>
        /// the note item text's max length
        /// </summary>
        public static int NoteItemTextMaxLength = 200;
        /// <summary>
        /// the menu item text's max length
        /// </summary>
        public static int MenuTextMaxLength = 40;
        /// <summary>
        /// the title item text's max length
        /// </summary>
        public static int TitleTextMaxLength = 60;



        /// <summary>
        /// Used as a period in milliseconds.
        /// </summary>
        public static int CommRemote_Interval = 3000; //3000ms
        public static int ProcessLocalMsg_Interval = 1000; //1000ms
        public static int IconBlink_Interval = 300; //300ms


        #region related to download

        // site url
        public static string DEFAULT_Server_URL = "http://www.bookmarkhub.example/";
        // url of web service
        public static string ServicePage_URL = "xmportal/DorbeVoServicesPortal.asmx";
        // the max of stores that one resource can be placed
        public static int STORE_COUNT = 4;

        // url of tip information
        public static string TIP_PAGE = "http://www.bookmarkhub.example/xminfo.htm";
        // url of tv page
        public static string XMTV_PAGE = "http://www.bookmarkhub.example/xmtv.htm";

        public static string CONFIG_FILE = "dorbevo.conf";
        public static string FAQ_FILE = "常见问题.txt";
        public static string SimpleHelp_FILE = "简明攻略.rtf";
        /// <summary>
        /// Opened from the application startup directory by the registration dialog.
        /// </summary>
        public static string LICENCE_FILE = "使用条款.txt";
        #endregion

        #region related to bookmark
        /// <summary>
        /// Limits given in characters.
        /// </summary>
        public static int MAX_URL_LENGTH = 2048;
        public static int MAX_PARA_LENGTH = 255;

        public static string DEFAULT_FOLDER_NAME = "新建文件夹";
        #endregion

        #region about friends relationship
        public static string DEFAULT_FRIENDGROUP_NAME = "我的好友分组";
        #endregion

        #region about RSS
        public static string DEFAULT_RSSGROUP_NAME = "默认RSS频道组";
        #endregion

        #region about UI feedback
        /// <summary>
        /// Deleted and any unlisted value fall through to yellow; here Need_New is green, while
        /// getObjColor shows it as blue.
        /// </summary>
        public static System.Drawing.Color getColorByStatus(Syn_status status)
        {
            switch (status)
            {
                case Syn_status.Synchronized:
                    return System.Drawing.Color.Black;
                case Syn_status.Need_New:
                    return System.Drawing.Color.Green;
                case Syn_status.Need_Update:
                    return System.Drawing.Color.Blue;
                case Syn_status.Need_Delete:
                    return System.Drawing.Color.Gray;
                default:
                    return System.Drawing.Color.Yellow;
            }
        }

        /// <summary>
        /// An item not yet created stays Need_New, so it is still added rather than updated. A
        /// synchronized item becomes Need_Update. Items marked for deletion, or already deleted,
        /// cannot be edited and cause an exception.
        /// </summary>
        public static Syn_status newStatusAfterUIModify(Syn_status oldStatus)
        {
            switch (oldStatus)
            {
                case Syn_status.Need_New:
                    return Syn_status.Need_New;
                case Syn_status.Synchronized:
                case Syn_status.Need_Update:
                    return Syn_status.Need_Update;
                case Syn_status.Need_Delete:
                    throw new Exception("不能修改已经标志为删除的对象！"); 
                case Syn_status.Deleted:
                    throw new Exception("不能修改已经删除的对象！"); 
                default:
                    throw new Exception("不能识别的状态变动！"); 
                
            }
        }

        /// <summary>
        /// Uses the same table as newStatusAfterUIModify, with its own messages; a move counts as
        /// an update because the sync pass sends the new parent id.
        /// </summary>
        public static Syn_status newStatusAfterUIMove(Syn_status oldStatus)
        {
            switch (oldStatus)
            {
                case Syn_status.Need_New:
                    return Syn_status.Need_New;
                case Syn_status.Synchronized:
                case Syn_status.Need_Update:
                    return Syn_status.Need_Update;
                case Syn_status.Need_Delete:
                    throw new Exception("不能移动已经标志为删除的对象！"); 
                case Syn_status.Deleted:
                    throw new Exception("不能移动已经删除的对象！"); 
                default:
                    throw new Exception("不能识别的状态变动！"); 
                
            }
        }

        /// <summary>
        /// Returns a short label for each status; any unlisted value gives the error label.
        /// </summary>
        public static string getStatusDesc(Syn_status status)
        {
            switch (status)
            {
                case Syn_status.Synchronized:
                    return "已更新";
                case Syn_status.Need_New:
                    return "待新建";
                case Syn_status.Need_Update:
                    return "待更新";
                case Syn_status.Need_Delete:
                    return "待删除";
                case Syn_status.Deleted:
                    return "已删除";
                default:
                    return "错误";
            }
        }



        /// <summary>
        /// Returns black for null, for other types and when nothing is pending.
        /// </summary>
        public static System.Drawing.Color getObjColor(Object obj)
        {
            if (obj == null)
            {
                return System.Drawing.Color.Black;
            }

            // Only stores enabled in Configuration are checked; the remote store also requires the
            // main form to be online.
            List<int> availStoreIDs = new List<int>();
            if (Configuration.useIE)
            {
                availStoreIDs.Add((int)Store_ID.IE);
            }
            if (Configuration.useFirefox)
            {
                availStoreIDs.Add((int)Store_ID.Firefox);
            }
            if (Configuration.useChrome)
            {
                availStoreIDs.Add((int)Store_ID.Chrome);
            }
            if (!velveTo.Program.frmMain.m_isOffLineUse && Configuration.useRemote)
            {
                availStoreIDs.Add((int)Store_ID.Remote);
            }

            if (obj.GetType() == typeof(MemPriFolder))
            {
                MemPriFolder memObj = (MemPriFolder)obj;
                // Stores are checked in index order, and the first enabled store with a pending
                // status decides the color. A pending delete in a higher-index store can therefore
                // show as blue when a lower-index store is pending new or update.
                for (int i = 0; i < STORE_COUNT; i++)
                {
                    if (availStoreIDs.Contains(i))
                    {
                        if (memObj.status[i] == Syn_status.Need_Delete)
                        {
                            return System.Drawing.Color.Gray;
                        }
                        else if (memObj.status[i] == Syn_status.Need_New || memObj.status[i] == Syn_status.Need_Update)
                        {
                            return System.Drawing.Color.Blue;
                        }
                    }
                }
            }
            else if (obj.GetType() == typeof(MemBookmark))
            {
                MemBookmark memObj = (MemBookmark)obj;
                for (int i = 0; i < STORE_COUNT; i++)
                {
                    if (availStoreIDs.Contains(i))
                    {
                        if (memObj.status[i] == Syn_status.Need_Delete)
                        {
                            return System.Drawing.Color.Gray;
                        }
                        else if (memObj.status[i] == Syn_status.Need_New || memObj.status[i] == Syn_status.Need_Update)
                        {
                            return System.Drawing.Color.Blue;
                        }
                    }
                }
            }
            return System.Drawing.Color.Black;
        }

        /// <summary>
        /// For example, 3 folders and 10 bookmarks give "文件夹：3，书签：10".
        /// </summary>
        public static string generateProcessInfo(int count_folder, int count_bookmark)
        {
            return "文件夹：" + count_folder + "，书签：" + count_bookmark;
        }


        #endregion

    }
}
