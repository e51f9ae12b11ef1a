using System;
using System.Threading;
using System.Windows.Forms;
using obbeRa;
using velveTo.Enum;
using velveTo.Forms;
using velveTo.Helper;
using velveTo.MemData;
using velveTo.Public;

namespace velveTo
{
    static class Program
    {
        public static FrmMain frmMain;
        //当前登录的用户，以及本次登录的会话标识
        public static User currentUser;
        public static string key;
        // Serialises the worker threads' remote calls; a Mutex may be taken again by its owner
        // thread (keeplogin runs inside the poll thread's lock).
        public static RemoteCallMutex mutexCallRemote = new RemoteCallMutex();
        public static MessageManager _messageManager = new MessageManager();
        public static BufferManager _bufferManager = new BufferManager();

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Configuration.init();

            FrmLogin frm = new FrmLogin();
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            frmMain = new FrmMain(frm.m_isOffLineUse);
            Application.Run(frmMain);
        }

        /// <summary>
        /// A new proxy for each call: one proxy refuses a second XxxAsync call while another with
        /// the same state (the callers pass none) is outstanding. EndXxx may run on another proxy.
        /// </summary>
        public static DorbeVoServicesPortal getProxy()
        {
            return new DorbeVoServicesPortal();
        }

        /// <summary>
        /// Called after a failed remote call: asks the server about this session. A login from
        /// another place disconnects; an expired session logs in again with the same account.
        /// </summary>
        public static void keeplogin()
        {
            if (currentUser == null || frmMain == null || !frmMain.m_isUserOnline)
            {
                return;
            }
            try
            {
                OnlineCheck_Result onlineStatus = getProxy().currentUserStatus(key);
                Logger.log("keeplogin: " + onlineStatus);
                if (onlineStatus == OnlineCheck_Result.OnLineButOtherSite)
                {
                    frmMain.forcedDisconnect(DisconnectReason.OtherSiteLogin);
                }
                else if (onlineStatus == OnlineCheck_Result.OffLine)
                {
                    string newKey = DateTime.Now.ToFileTime().ToString();
                    User user = getProxy().login(currentUser.name, currentUser.passwd, Configuration.getClientVersion(), Configuration.getServerVersion(), newKey);
                    if (user != null)
                    {
                        key = newKey;
                        currentUser = user;
                    }
                }
            }
            catch (Exception ex)
            {
                //网络不通时什么也不做，下次轮询再检查
                Logger.log("keeplogin failed: " + ex.Message);
            }
        }
    }

    /// <summary>
    /// The Mutex behind mutexCallRemote. It knows its owner, so MiscUtil.abortThread can leave a
    /// thread in the middle of its remote calls (an abort there leaves the connection taken) until
    /// it lets go; a WaitOne after an owner died anyway owns it instead of throwing.
    /// </summary>
    class RemoteCallMutex
    {
        private Mutex _mutex = new Mutex();
        private Thread _owner;
        private int _count;
        private bool _abortOwner;

        public bool WaitOne()
        {
            try
            {
                _mutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
            }
            lock (this)
            {
                if (_owner != Thread.CurrentThread)
                {
                    _owner = Thread.CurrentThread;
                    _count = 0;
                    _abortOwner = false;
                }
                _count++;
            }
            return true;
        }

        public void ReleaseMutex()
        {
            bool abort;
            lock (this)
            {
                abort = --_count == 0 && _abortOwner;
                if (_count == 0)
                {
                    _owner = null;
                }
            }
            _mutex.ReleaseMutex();
            if (abort)
            {
                Thread.CurrentThread.Abort();
            }
        }

        /// <summary>Aborts the thread now, or when it releases the mutex if it holds it.</summary>
        public void abort(Thread thd)
        {
            lock (this)
            {
                if (_owner == thd)
                {
                    _abortOwner = true;
                }
                else
                {
                    thd.Abort();
                }
            }
        }
    }
}
