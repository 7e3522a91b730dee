using System;
using Aspose.Email.Storage.Pst;

namespace OstFileExporter
{
    public partial class MainForm
    {
        /// <summary>The worker that ReadTreeViewItem starts: reads the folder into the grid.</summary>
        void ThreadBindGrid(FolderInfo folderInfo)
        {
            CorePartForReadFile(folderInfo);
        }

        private void chkDateFilter_CheckedChanged(object sender, EventArgs e)
        {
            grpDateFilter.Enabled = chkDateFilter.Checked;
        }

        private void chkSubjectFilter_CheckedChanged(object sender, EventArgs e)
        {
            grpSubjectFilter.Enabled = chkSubjectFilter.Checked;
        }

        private void drpSubjectFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen kind is read when Convert is clicked.
        }

        private void convertToNSFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadExportScreen("NSF");
        }
    }
}
