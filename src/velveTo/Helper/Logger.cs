/*
 * Calls from all threads are serialised by one lock. Each call appends one line holding the
 * timestamp, the managed thread id and the message. The path is worked out, and the size checked,
 * only on the first call in the process; any failure is swallowed, so logging never throws to the
 * caller.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace velveTo.Helper
{
    /// <summary>
    /// Appends lines to velveTo.log beside the program; a log over 1 MB is moved to
    /// velveTo.log.old when the program first writes.
    /// </summary>
    public class Logger
    {
        private static readonly object logLock = new object();
        private static string logFile;

        public static void log(string msg)
        {
            lock (logLock)
            {
                try
                {
                    if (logFile == null)
                    {
                        // logFile is set before the size check, so if the delete or move throws,
                        // the rotation is not tried again in this run.
                        logFile = Path.Combine(Application.StartupPath, "velveTo.log");
                        FileInfo fi = new FileInfo(logFile);
                        if (fi.Exists && fi.Length > 1024 * 1024)
                        {
                            File.Delete(logFile + ".old");
                            fi.MoveTo(logFile + ".old");
                        }
                    }
                    // UTF8Encoding(false) writes no byte-order mark, so a new file gets none; a
                    // line looks like "2024-01-02 03:04:05.678 [7] msg".
                    File.AppendAllText(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + Thread.CurrentThread.ManagedThreadId + "] " + msg + Environment.NewLine, new UTF8Encoding(false));
                }
                catch (Exception)
                {
                    //写日志失败不影响程序运行
                }
            }
        }
    }
}
