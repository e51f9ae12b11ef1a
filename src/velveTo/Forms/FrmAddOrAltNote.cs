/*
 * Lets the user write a new note (when the note passed in is null) or edit an existing one, and
 * tick its tags. The constructor picks which tags start checked. Load fetches all of the current
 * user's tags from the proxy and adds each one to m_allTags and clb_tags in the same order. Saving
 * trims the text, gathers the ticked tags, and adds or updates the note through the proxy,
 * restoring the edited note's fields if that call throws. On success it starts a background
 * note-list refresh and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using velveTo.Threads;
using obbeRa;

namespace velveTo.Forms
{
    /// <summary>
    /// 新建记事（note 为 null）或修改记事；可以勾选记事的标签
    /// </summary>
    public partial class FrmAddOrAltNote : Form
    {
        private PrivateNote m_note;
        private PrivateNoteTag[] m_checkedTags;
        /// <summary>
        /// Holds the tags in the same order as clb_tags.Items, so a checked index in the list box
        /// indexes this list directly.
        /// </summary>
        private List<PrivateNoteTag> m_allTags = new List<PrivateNoteTag>();
        /// <summary>
        /// Stays false when the tag list could not be read; clb_tags is then empty and saving falls
        /// back to m_checkedTags.
        /// </summary>
        private bool m_tagsLoaded = false;

        public FrmAddOrAltNote(PrivateNote note, PrivateNoteTag[] tags)
        {
            InitializeComponent();
            m_note = note;
            if (m_note == null)
            {
                this.Text = "新建记事";
                m_checkedTags = tags;
            }
            else
            {
                this.Text = "修改记事";
                m_checkedTags = m_note.tags;
                string txt = m_note.text == null ? "" : m_note.text;
                // A multiline TextBox breaks lines only on \r\n, so a bare \n becomes \r\n, e.g.
                // "a\nb" becomes "a\r\nb"; text that already holds any \r\n is left unchanged.
                if (txt.Contains("\n") && txt.Contains("\r\n") == false)
                {
                    txt = txt.Replace("\n", "\r\n");
                }
                txt_note.Text = txt;
            }
        }

        private void FrmAddOrAltNote_Load(object sender, EventArgs e)
        {
            PrivateNoteTag[] allTags = null;
            try
            {
                allTags = Program.getProxy().getPrivateNoteTagsOfCurrentUser(Program.key);
            }
            catch (Exception ex)
            {
                MessageBox.Show("读取记事标签出错：" + ex.Message, "提示");
            }
            // A failed call leaves allTags null, so the list stays empty and m_tagsLoaded stays
            // false.
            if (allTags == null)
            {
                return;
            }
            m_tagsLoaded = true;
            foreach (PrivateNoteTag tag in allTags)
            {
                m_allTags.Add(tag);
                clb_tags.Items.Add(tag.name, isTagChecked(tag));
            }
        }

        /// <summary>
        /// Compares by id rather than by reference, so a separate object with the same id still
        /// counts as checked.
        /// </summary>
        private bool isTagChecked(PrivateNoteTag tag)
        {
            if (m_checkedTags == null)
            {
                return false;
            }
            foreach (PrivateNoteTag t in m_checkedTags)
            {
                // a system tag is passed as null
                if (t != null && t.id == tag.id)
                {
                    return true;
                }
            }
            return false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Whitespace-only text is rejected, and the trimmed text is what gets saved.
            string text = txt_note.Text.Trim();
            if (text == "")
            {
                MessageBox.Show("请输入记事内容", "提示");
                txt_note.Focus();
                return;
            }
            List<PrivateNoteTag> tags = new List<PrivateNoteTag>();
            foreach (int i in clb_tags.CheckedIndices)
            {
                tags.Add(m_allTags[i]);
            }
            // the tag list could not be read: keep the tags the window was opened with
            if (!m_tagsLoaded && m_checkedTags != null)
            {
                foreach (PrivateNoteTag t in m_checkedTags)
                {
                    if (t != null)
                    {
                        tags.Add(t);
                    }
                }
            }

            // The edited note is changed in place before the server call, so its old text and tags
            // are kept to undo that change if the call throws.
            string oldText = m_note == null ? null : m_note.text;
            PrivateNoteTag[] oldTags = m_note == null ? null : m_note.tags;
            try
            {
                if (m_note == null)
                {
                    PrivateNote note = new PrivateNote();
                    note.text = text;
                    note.create_time = DateTime.Now;
                    note.tags = tags.ToArray();
                    note.id = Program.getProxy().addPrivateNote(note, Program.key);
                }
                else
                {
                    m_note.text = text;
                    m_note.tags = tags.ToArray();
                    Program.getProxy().updatePrivateNote(m_note, Program.key);
                }
            }
            catch (Exception ex)
            {
                if (m_note != null)
                {
                    m_note.text = oldText;
                    m_note.tags = oldTags;
                }
                MessageBox.Show("保存记事出错：" + ex.Message, "提示");
                return;
            }

            // reload the tag list and today's notes in the main window
            if (Program.frmMain != null)
            {
                Thread_refreshNoteList thd = new Thread_refreshNoteList();
                // Runs off the UI thread so the dialog can close without waiting; as a background
                // thread it does not keep the process alive.
                new Thread(new ThreadStart(thd.run)) { IsBackground = true }.Start();
            }
            // Set only after a successful save, so ShowDialog returns OK only when the note was
            // stored.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
