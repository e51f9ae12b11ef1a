using System;
using System.Collections.Generic;
using System.Windows.Forms;
using velveTo.Entities;
using obbeRa;

namespace velveTo.Forms
{
    /// <summary>
    /// 选择一个目标频道组（移动或复制频道时使用），确定后选中的组在 selectedGroup 中
    /// </summary>
    public partial class FrmSelectRssGroups : Form
    {
        public RssGroup selectedGroup = null;

        public FrmSelectRssGroups(List<RssGroupWrapper> groups)
        {
            InitializeComponent();
            foreach (RssGroupWrapper g in groups)
            {
                lb_groups.Items.Add(g);
            }
            // Preselect the first group; with an empty list nothing is selected and OK only warns.
            if (lb_groups.Items.Count > 0)
            {
                lb_groups.SelectedIndex = 0;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lb_groups.SelectedItem == null)
            {
                MessageBox.Show("请选择一个频道组", "提示");
                return;
            }
            // The constructor only adds RssGroupWrapper items, so this cast holds.
            selectedGroup = ((RssGroupWrapper)lb_groups.SelectedItem)._group;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void lb_groups_DoubleClick(object sender, EventArgs e)
        {
            // Reuses the OK path so the empty-selection check applies.
            btnOK.PerformClick();
        }
    }
}
