/*
 * Loads or refreshes the shared in-memory folder root from each source enabled in Configuration,
 * then refreshes the main form's folder tree and bookmark menu. Both entry points follow the same
 * sequence. They queue the progress dialog onto the UI thread and lock
 * Program.frmMain._memPriFoldersRoot while IEUtil, FirefoxUtil, ChromeUtil and then RemoteUtil run
 * in that order. Only after releasing the lock do they update the views and hide the dialog. Each
 * source has its own try/catch, so a failing source is reported and the rest still run, and the
 * other loader classes lock the same root.
 */
using System;
using System.Windows.Forms;
using velveTo.Helper;
using velveTo.Entity;
using velveTo.Extentions;
using velveTo.Public;

namespace velveTo.Threads
{
    class Thread_loadUpdateAllBookmarks
    {
        /// <summary>
        /// Reads each applicable source into the shared root through its loadData method.
        /// </summary>
        public void load()
        {
            // BeginInvoke only queues showProcessDlg on the form's thread and returns, so the work
            // below starts without waiting for the dialog to appear.
            MethodInvoker invoker = new MethodInvoker(Program.frmMain.showProcessDlg);
            Program.frmMain.BeginInvoke(invoker);

            // The lock is held for the whole sequence, including while an error message box waits
            // for the user, so other threads locking this root wait that long too.
            lock (Program.frmMain._memPriFoldersRoot)
            {
                // A browser source runs only when both its use flag and its installed flag are
                // set.
                if (Configuration.useIE && Configuration.ieInstalled)
                {
                    try
                    {
                        IEUtil.loadData(Program.frmMain._memPriFoldersRoot);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(LanguageUtil.translate("读取IE收藏夹出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                if (Configuration.useFirefox && Configuration.firefoxInstalled)
                {
                    try
                    {
                        FirefoxUtil.loadData(Program.frmMain._memPriFoldersRoot);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(LanguageUtil.translate("读取Firefox收藏夹出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                if (Configuration.useChrome && Configuration.chromeInstalled)
                {
                    try
                    {
                        ChromeUtil.loadData(Program.frmMain._memPriFoldersRoot);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(LanguageUtil.translate("读取Chrome收藏夹出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                // The remote source is skipped in offline mode, whatever useRemote says.
                if (!Program.frmMain.m_isOffLineUse&&Configuration.useRemote)
                {
                    try
                    {
                        RemoteUtil.loadData(Program.frmMain._memPriFoldersRoot);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(LanguageUtil.translate("读取远程收藏夹出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }

            // Called directly on this thread after the lock is released, not through BeginInvoke.
            Program.frmMain.updatePrivateFolderTree();
            Program.frmMain.updateShowAllBookmarksMenu();
            Program.frmMain.hideProcessDlg();
        }

        /// <summary>
        /// Same sequence and conditions as load, but it calls each source's updateData instead of
        /// loadData.
        /// </summary>
        public void update()
        {
            MethodInvoker invoker = new MethodInvoker(Program.frmMain.showProcessDlg);
            Program.frmMain.BeginInvoke(invoker);

            lock (Program.frmMain._memPriFoldersRoot)
            {
                if (Configuration.useIE && Configuration.ieInstalled)
                {
                    try
                    {
                        IEUtil.updateData(Program.frmMain._memPriFoldersRoot);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(LanguageUtil.translate("更新IE收藏夹出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                if (Configuration.useFirefox && Configuration.firefoxInstalled)
                {
                    try
                    {
                        FirefoxUtil.updateData(Program.frmMain._memPriFoldersRoot);
                    }
                    catch (Exception ex)
                    {
                        // Only an exception whose message is exactly "locked" gets the
                        // running-browser prompt; every other failure shows the generic error
                        // text.
                        if (ex.Message == "locked")
                        {
                            if (!Configuration.hideFFAlert)
                            {
                                // Answering No sets hideFFAlert and saves the configuration at
                                // once, so later "locked" failures pass without any message; Yes
                                // changes nothing.
                                if (MessageBox.Show(LanguageUtil.translate("系统检测到Firefox正在运行。Firefox收藏夹只有在其关闭的情况下才能更新。\n下次是否提示本信息？"), LanguageUtil.translate("请关闭Firefox"), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                                {
                                    Configuration.hideFFAlert = true;
                                    Configuration.saveToCfgFile();
                                }
                            }
                        }
                        else
                            MessageBox.Show(LanguageUtil.translate("更新Firefox收藏夹出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                if (Configuration.useChrome && Configuration.chromeInstalled)
                {
                    try
                    {
                        ChromeUtil.updateData(Program.frmMain._memPriFoldersRoot);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(LanguageUtil.translate("更新Chrome收藏夹出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                if (!Program.frmMain.m_isOffLineUse && Configuration.useRemote)
                {
                    try
                    {
                        RemoteUtil.updateData(Program.frmMain._memPriFoldersRoot);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(LanguageUtil.translate("更新远程收藏夹出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }

            Program.frmMain.updatePrivateFolderTree();
            Program.frmMain.updateShowAllBookmarksMenu();
            Program.frmMain.hideProcessDlg();
        }
    }
}
