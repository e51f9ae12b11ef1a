/*
 * loading runs on a worker thread. It first gathers its share of the bookmark items on the UI
 * thread, then reuses or renders each page away from that thread. Each new thumbnail is saved as a
 * PNG under a name hashed from its URL, and the bitmap goes back through Invoke to be added to
 * imageList_large and set as the item's image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using velveTo.Entity;
using velveTo.Helper;
using velveTo.Public;

namespace velveTo.Threads
{
    /// <summary>
    /// Makes the thumbnails of the bookmark list for the large-icon and tile views. Each of the
    /// Configuration.maxSnapThreads threads takes the items whose index modulo that count is its
    /// own index. A page is drawn at browser size, scaled to the thumbnail size and kept in
    /// snap/ beside the program; reuseOldSnap takes a kept thumbnail instead of drawing again.
    /// </summary>
    class Thread_getWebThumbnail
    {
        /// <summary>
        /// The remainder this thread takes; items whose Index modulo the thread count equals it are
        /// this thread's share.
        /// </summary>
        private int _index;
        private bool _reuseOldSnap;
        private int _snapWidth, _snapHeight, _browserWidth, _browserHeight;

        public Thread_getWebThumbnail(int index, bool reuseOldSnap, int snapWidth, int snapHeight, int browserWidth, int browserHeight)
        {
            _index = index;
            _reuseOldSnap = reuseOldSnap;
            _snapWidth = snapWidth;
            _snapHeight = snapHeight;
            _browserWidth = browserWidth;
            _browserHeight = browserHeight;
        }

        public void loading()
        {
            List<ListViewItem> items = new List<ListViewItem>();
            // Max keeps a zero or negative setting from causing a division by zero in the modulo
            // below. Example: with 3 threads, index 1 takes items 1, 4, 7 and so on.
            int threads = Math.Max(1, Configuration.maxSnapThreads);
            // The ListView may be read only on the UI thread. Invoke waits until the list is
            // built, so items is complete before the loop starts.
            Program.frmMain.Invoke((MethodInvoker)delegate
            {
                foreach (ListViewItem item in Program.frmMain.lv_bookmark.Items)
                {
                    if (item.Index % threads == _index && item.Tag is MemBookmark)
                    {
                        items.Add(item);
                    }
                }
            });

            foreach (ListViewItem item in items)
            {
                MemBookmark bm = (MemBookmark)item.Tag;
                Bitmap snap = null;
                try
                {
                    // A saved thumbnail is reused only when reuse is requested, a path is recorded
                    // and the file still exists; otherwise the page is rendered again.
                    if (_reuseOldSnap && bm.siteThumbnail_path != null && File.Exists(bm.siteThumbnail_path))
                    {
                        using (Bitmap saved = new Bitmap(bm.siteThumbnail_path))
                        {
                            // The copy is taken so that disposing saved releases the file, which
                            // GDI+ keeps locked for a Bitmap loaded from it.
                            snap = new Bitmap(saved);
                        }
                    }
                    else
                    {
                        using (Bitmap page = WebPageRenderer.render(bm._data.url, _browserWidth, _browserHeight, Configuration.LoadSiteMaxTime))
                        {
                            //空白页面不做缩略图，保留默认图标
                            if (page == null || MiscUtil.IsImageBlank(page))
                            {
                                // Leaving through continue still disposes page; nothing is saved
                                // and the item keeps its current image.
                                continue;
                            }
                            // This constructor scales the whole page down (or up) to exactly the
                            // thumbnail size.
                            snap = new Bitmap(page, _snapWidth, _snapHeight);
                        }
                        // The same URL always maps to the same file, so rendering it again
                        // overwrites the older thumbnail.
                        string file = getSnapFile(bm._data.url);
                        Directory.CreateDirectory(Path.GetDirectoryName(file));
                        snap.Save(file, ImageFormat.Png);
                        bm.siteThumbnail_path = file;
                    }
                }
                catch (Exception ex)
                {
                    Logger.log("Thread_getWebThumbnail: " + bm._data.url + ": " + ex.Message);
                    // A failing item is logged and skipped, and the remaining items still go on.
                    continue;
                }

                Program.frmMain.Invoke((MethodInvoker)delegate
                {
                    // The list may have been refilled meanwhile.
                    if (item.ListView == null)
                    {
                        return;
                    }
                    ImageList images = Program.frmMain.imageList_large;
                    images.Images.Add(snap);
                    // Each thumbnail is appended, so its index is the last one; earlier images
                    // stay in the list.
                    item.ImageIndex = images.Images.Count - 1;
                });
            }
        }

        private static string getSnapFile(string url)
        {
            StringBuilder name = new StringBuilder();
            using (MD5 md5 = MD5.Create())
            {
                // A null URL is hashed as the empty string; each of the 16 hash bytes becomes two
                // lowercase hex digits, giving a 32-character name.
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(url ?? "")))
                {
                    name.Append(b.ToString("x2"));
                }
            }
            return Path.Combine(Path.Combine(Application.StartupPath, "snap"), name.ToString() + ".png");
        }
    }
}
