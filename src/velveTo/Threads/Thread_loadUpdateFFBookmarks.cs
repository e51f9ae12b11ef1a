/*
 * Loads or refreshes only the FirefoxUtil source into the shared folder root. It uses the same
 * dialog, lock and view-refresh sequence as the all-sources loader. Unlike that loader, it checks
 * neither the use flag nor the installed flag, so whether the source applies is left to the
 * caller.
 */
using System;
using System.Windows.Forms;
using velveTo.Helper;
using velveTo.Entity;
using velveTo.Extentions;
using velveTo.Public;

namespace velveTo.Threads
{
    class Thread_loadUpdateFFBookmarks
    {
        public void load()
        {
            MethodInvoker invoker = new MethodInvoker(Program.frmMain.showProcessDlg);
            Program.frmMain.BeginInvoke(invoker);

            // Locking the same root object as the other loaders keeps them from modifying it at
            // the same time.
            lock (Program.frmMain._memPriFoldersRoot)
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

            Program.frmMain.updatePrivateFolderTree();
            Program.frmMain.updateShowAllBookmarksMenu();
            Program.frmMain.hideProcessDlg();
        }

        public void update()
        {
            MethodInvoker invoker = new MethodInvoker(Program.frmMain.showProcessDlg);
            Program.frmMain.BeginInvoke(invoker);

            lock (Program.frmMain._memPriFoldersRoot)
            {
                try
                {
                    FirefoxUtil.updateData(Program.frmMain._memPriFoldersRoot);
                }
                catch (Exception ex)
                {
                    // A "locked" failure gets the yes/no prompt, which stays suppressed once
                    // hideFFAlert is set; any other failure shows its message.
                    if (ex.Message == "locked")
                    {
                        if (!Configuration.hideFFAlert)
                        {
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

            // Reached whether or not the source failed, because the failure is caught inside the
            // lock.
            Program.frmMain.updatePrivateFolderTree();
            Program.frmMain.updateShowAllBookmarksMenu();
            Program.frmMain.hideProcessDlg();
        }
    }
}
