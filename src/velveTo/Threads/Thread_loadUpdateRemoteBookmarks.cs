/*
 * Loads or refreshes only the RemoteUtil source into the shared folder root, under the same lock
 * and with the same progress dialog and view refresh as the other loaders. Unlike the all-sources
 * loader, it checks neither the offline flag nor useRemote.
 */
using System;
using System.Windows.Forms;
using velveTo.Helper;
using velveTo.Entity;
using velveTo.Extentions;
using velveTo.Public;

namespace velveTo.Threads
{
    class Thread_loadUpdateRemoteBookmarks
    {
        public void load()
        {
            MethodInvoker invoker = new MethodInvoker(Program.frmMain.showProcessDlg);
            Program.frmMain.BeginInvoke(invoker);

            lock (Program.frmMain._memPriFoldersRoot)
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

            // Runs whether or not the remote call failed, because the failure is caught inside the
            // lock.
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
                    RemoteUtil.updateData(Program.frmMain._memPriFoldersRoot);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(LanguageUtil.translate("更新远程收藏夹出错") + ": " + ex.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            Program.frmMain.updatePrivateFolderTree();
            Program.frmMain.updateShowAllBookmarksMenu();
            Program.frmMain.hideProcessDlg();
        }
    }
}
