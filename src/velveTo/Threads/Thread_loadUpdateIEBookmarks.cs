  /*
   * Loads or refreshes the private bookmark folders from Internet Explorer's favorites. Both
   * methods follow the same sequence. They queue the progress dialog on the UI thread and hold the
   * lock on the shared folder root while IEUtil fills or updates it. They report any error in a
   * message box, then rebuild the folder tree and bookmarks menu and hide the dialog.
   */
  using System;
using velveTo.Public;
using System.Windows.Forms;
using velveTo.Entity;
using velveTo.Extentions;
using velveTo.Helper;

namespace velveTo.Threads {
    /// <summary>
    /// load: 载入IE收藏夹
    /// update: 从IE收藏夹更新数据
    /// </summary>
    class Thread_loadUpdateIEBookmarks {
        public void load() {
            MethodInvoker invoker = new MethodInvoker(Program.frmMain.showProcessDlg);
            // BeginInvoke only queues the dialog and returns, so the work below starts without
            // waiting for the dialog to appear.
            Program.frmMain.BeginInvoke(invoker);

            // Other code that locks the same root object waits until the read finishes.
            lock (Program.frmMain._memPriFoldersRoot) {
                try {
                    IEUtil.loadData(Program.frmMain._memPriFoldersRoot);
                }
                catch (Exception e) {
                    MessageBox.Show(LanguageUtil.translate("读取IE收藏夹出错") + ": " + e.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            // Runs after the lock is released, and also after a failed read, so the tree shows
            // whatever the root holds at that point.
            Program.frmMain.updatePrivateFolderTree();

            Program.frmMain.updateShowAllBookmarksMenu();

            Program.frmMain.hideProcessDlg();
        }

        public void update() {
            MethodInvoker invoker = new MethodInvoker(Program.frmMain.showProcessDlg);
            Program.frmMain.BeginInvoke(invoker);

            lock (Program.frmMain._memPriFoldersRoot) {
                try {
                    // Takes the same steps as load, except that the existing data are updated
                    // rather than loaded.
                    IEUtil.updateData(Program.frmMain._memPriFoldersRoot);
                }
                catch (Exception e) {
                    MessageBox.Show(LanguageUtil.translate("更新IE收藏夹出错") + ": " + e.Message, LanguageUtil.translate("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            Program.frmMain.updatePrivateFolderTree();

            Program.frmMain.updateShowAllBookmarksMenu();

            Program.frmMain.hideProcessDlg();
        }
    }
}
