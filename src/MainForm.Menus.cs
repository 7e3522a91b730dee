/*
 * Handles the main window's menu and toolbar commands and prepares the export settings.
 * PrintRecursive and CallRecursive walk the folder tree view. They fill Program.arrAllFolders and
 * Program.arrSelectedFolders with NodeClass entries, and Save later matches those entries per
 * input file. Each format menu item calls LoadExportScreen, which sets Program.outFileType, resets
 * every export option and shows only the panels that format uses. btnConvert_Click checks the
 * inputs, copies the options into static Program fields, calls SaveSettings and starts Save on a
 * new thread. Closing the window is routed to btnExit_Click, which ends the whole process.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email;
using Aspose.Email.Mime;
using Aspose.Email.Storage;
using System.IO;
using System.Collections;
using System.Drawing.Imaging;
using NReco.PdfGenerator;
using System.Threading;
using System.Diagnostics;

namespace OstFileExporter
{
    public partial class MainForm : Form
    {





        /// <summary>
        /// Walks one node and its subtree. It splits the node's FullPath on "." plus the lowercased
        /// input type. For example, "C:\a\b.ost\Inbox" with type "OST" gives "C:\a\b" and "\Inbox",
        /// so crawlFileName becomes "C:\a\b.ost" and crawlFolder becomes "\Inbox". A node whose
        /// path lacks that text, such as the placeholder node, adds nothing, and its children are
        /// not visited.
        /// </summary>
        void PrintRecursive(TreeNode treeNode)
        {
            try
            {
                string val = treeNode.FullPath.Trim();

                // The split is ordinal and case-sensitive, so a path is split only where it holds
                // the extension in lowercase.
                string[] values = val.Split(new string[] { "." + Program.inputFileType.ToLower() }, StringSplitOptions.None);
                crawlFileName = values[0].Trim() + "." + Program.inputFileType.ToLower();
                if (values.Length > 1)
                {
                    crawlFolder = values[1].Trim();

                    NodeClass newItem = new NodeClass();
                    newItem.FileName = crawlFileName.Trim();
                    // The node's Name, not its displayed path, is stored. CrawlFolders compares it
                    // with FolderInfo.RetrieveFullPath(), so a folder is exported only when its
                    // node's Name holds exactly that path.
                    newItem.NodeFullPath = treeNode.Name.Trim();

                    if (treeNode.Checked)
                    {
                        // Every folder node goes into arrAllFolders, but only checked ones go into
                        // arrSelectedFolders. Neither list is cleared here, so a second walk
                        // appends the same entries again unless the caller empties the lists
                        // first.
                        Program.arrSelectedFolders.Add(newItem);
                    }

                    Program.arrAllFolders.Add(newItem);



                    // Each child is walked inside its own try, so a failure in one subtree does
                    // not stop its siblings from being collected.
                    foreach (TreeNode tn in treeNode.Nodes)
                    {
                        try
                        {
                            PrintRecursive(tn);
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Entry point for the walk: every top-level node of the tree is passed to PrintRecursive
        /// in turn.
        /// </summary>
        void CallRecursive(TreeView treeView)
        {
            try
            {
                TreeNodeCollection nodes = treeView.Nodes;
                foreach (TreeNode n in nodes)
                {
                    try
                    {
                        PrintRecursive(n);
                    }
                    catch { }
                }
            }
            catch { }
        }
         
         private void aboutUsToolStripMenuItem_Click(object sender, EventArgs e)
         {
             try
             {
                 About f = new About();
                 f.ShowDialog();
             }
             catch { }
         }
         /// <summary>
         /// Opens a purchase web page in the default browser, with the lowercased input type in its
         /// path. Any failure to start the browser is swallowed.
         /// </summary>
         private void buyNowToolStripMenuItem_Click(object sender, EventArgs e)
         {
             try
             {
                 System.Diagnostics.Process.Start("https://www.solvotix.com/orders/" + Program.inputFileType.ToLower() + "/");
             }
             catch { }
         }
         private void btnHelp_Click(object sender, EventArgs e)
         {
             try
             {
                 System.Diagnostics.Process.Start("https://www.solvotix.com/" + Program.inputFileType.ToLower() +"/");
             }
             catch { }
         }
         private void supportToolStripMenuItem_Click(object sender, EventArgs e)
         {
             try
             {
                 System.Diagnostics.Process.Start("https://www.solvotix.com/support/");
             }
             catch { }
         }
         /// <summary>
         /// The "Show Items" menu entry reuses the preview toolbar button's handler.
         /// </summary>
         private void exportToolStripMenuItem_Click(object sender, EventArgs e)
         {
             try
             {
                 btnSave_Click(sender, e);
             }
             catch { }
         }
         private void liveChatToolStripMenuItem_Click(object sender, EventArgs e)
         {
             try
             {
                 System.Diagnostics.Process.Start("https://www.solvotix.com/support/");
             }
             catch { }
         }
         private void helpToolStripMenuItem_Click(object sender, EventArgs e)
         {
             try
             {
                 System.Diagnostics.Process.Start("https://www.solvotix.com/" + Program.inputFileType.ToLower() + "/");
             }
             catch { }
         }
         /// <summary>
         /// Environment.Exit ends the process at once without raising FormClosing, so this does not
         /// loop back through MainForm_FormClosing.
         /// </summary>
         private void exitToolStripMenuItem_Click(object sender, EventArgs e)
         {
             try
             {
                 Environment.Exit(0);
             }
             catch { }
         }

         private void btnBuyNow_Click(object sender, EventArgs e)
         {
             try
             {
                 System.Diagnostics.Process.Start("https://www.solvotix.com/orders/" + Program.inputFileType.ToLower() + "/");
             }
             catch { }
         }
         private void btnSupport_Click(object sender, EventArgs e)
         {
             try
             {
                 System.Diagnostics.Process.Start("https://www.solvotix.com/support/");
             }
             catch { }
         }
         private void toolStripButton3_Click(object sender, EventArgs e)
         {
             try
             {
                 System.Diagnostics.Process.Start("https://www.solvotix.com/support/");
             }
             catch { }
         }
         /// <summary>
         /// In demo mode the purchase page is opened before the process ends; otherwise the process
         /// just ends. Both paths use Environment.Exit, so an export thread that is still running
         /// ends with the process.
         /// </summary>
         private void btnExit_Click(object sender, EventArgs e)
         {
             try
             {
                 if (Program.isDemo)
                 {
                     System.Diagnostics.Process.Start("https://www.solvotix.com/orders/" + Program.inputFileType.ToLower() + "/");
                     Environment.Exit(0);
                 }
                 else Environment.Exit(0);
             }
             catch { }
         }

        /// <summary>
        /// Cancelling the close and calling btnExit_Click means that closing the window always ends
        /// the whole process through Environment.Exit, including the demo-mode page.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            btnExit_Click(null, null);
        }


        delegate void _showFolder(PstFolder folder);
        /// <summary>
        /// Can be called from the export thread. When InvokeRequired is true, the method calls
        /// itself again through Invoke, which blocks until the UI thread has written the folder and
        /// file names into the two text boxes.
        /// </summary>
        void showFolder(PstFolder obj)
        {
            try
            {
                if (lblFolderName.InvokeRequired)
                {
                    _showFolder d = new _showFolder(showFolder);
                    this.Invoke(d, new object[] { obj });
                }
                else
                {
                    string fileName = obj.fileName;
                    string folderName = obj.folderName;

                    lblFolderName.Text = folderName;
                    lblFileName.Text = fileName;

                }
            }
            catch { }
        }

        /// <summary>
        /// Draws an icon in place of the header of the first two grid columns, unless the input is
        /// nsf; RowIndex -1 is the header row. With a 30-pixel column and a 16-pixel image, wid is
        /// 7, so the icon is drawn 7 pixels in and 1 pixel down from the cell's corner.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 1 && e.RowIndex == -1)
                {
                    if (Program.inputFileType != "nsf")
                    {
                        e.PaintBackground(e.ClipBounds, false);

                        Point p = e.CellBounds.Location;

                        int wid = (e.CellBounds.Width - this.imgListAtt.ImageSize.Width) / 2;
                        p.X += wid;
                        p.Y += 1;

                        this.imgListAtt.Draw(e.Graphics, p, 0);

                        // Marking the event handled stops the grid from painting its own, empty
                        // header over the icon.
                        e.Handled = true;
                    }

                }

                if (e.ColumnIndex == 0 && e.RowIndex == -1)
                {
                    if (Program.inputFileType != "nsf")
                    {
                        e.PaintBackground(e.ClipBounds, false);

                        Point p = e.CellBounds.Location;

                        int wid = (e.CellBounds.Width - this.imgListMsg.ImageSize.Width) / 2;
                        p.X += wid;
                        p.Y += 1;

                        this.imgListMsg.Draw(e.Graphics, p, 0);

                        e.Handled = true;
                    }

                }
            }
            catch { }
            
        }
         
        /// <summary>
        /// Prepares the export screen for one format string. Program.outFileType is set first
        /// because btnConvert_Click and Save branch on it. Every option is then reset to its
        /// default, and only the panels that format uses are shown and positioned.
        /// </summary>
        void LoadExportScreen(string exportType)
        {
            Program.outFileType = exportType;
            if (exportType == "IMAP") btnConvert.Text = "Upload Now";
            else
                btnConvert.Text = "Convert To " + exportType;

            panel2x.Visible = false;
            dataGridView1.Visible = false;
            System.Threading.Thread.Sleep(100);
            grpFolder.Visible = false;
            pnlWait1.Visible = false;
            // Collapsing Panel2 hides the message preview pane (header labels and body), so the
            // options panel fills the right side.
            splitContainer2.Panel2Collapsed = true;
            panel2x.Visible = true;

            panel2x.Size = new Size(752, 567);

            panel2x.Location = dataGridView1.Location;
            btnShowPreview.Visible = true;
            toolStripButton2.Visible = true;

            pnIIMAP.Visible = false;
            pnlOutputFormat.Visible = false;
            pnlOutputLocation.Visible = false;
            pnlMBox.Visible = false;
            pnlNSF.Visible = false;
            chkAttachment.Visible = false;
            
            // The filter groups go back to their base positions on every load, because the height
            // offset below is added to Top. Without this reset, repeated loads would push them
            // further down each time.
            grpDateFilter.Location = new Point(11, 4);
            grpSubjectFilter.Location = new Point(11, 57);

            //Reset Export Settings...
            chkDateFilter.Checked = false;
            grpDateFilter.Enabled = false;
            dpStartDate.Value = System.DateTime.Now;
            dpEndDate.Value = System.DateTime.Now;

            chkSubjectFilter.Checked = false;
            grpSubjectFilter.Enabled = false;
            // Index 0 is "Begins With"; btnConvert_Click reads SelectedItem, so a selection must
            // exist.
            drpSubjectFilter.SelectedIndex = 0;
            txtSubjectFilter.Text = string.Empty;

            //IMAP
            drpIMapHost.SelectedIndex = 0;
            txtHost.Text = string.Empty;
            txtPort.Text = "993";
            txtUName.Text = string.Empty;
            txtPWD.Text = string.Empty;
            drpFolders.Items.Clear();
            // The folder list comes from the login, so the login is asked for again with it.
            Program.isAuthenticated = false;
            chkManual.Checked = false;
            txtNewFolder.Text = string.Empty;
            txtFolder.Text = string.Empty;
            chkDefaultFolders.Checked = false;

             
            chkIgnoreEmpty.Checked = true;
            chkAttachment.Checked = true;


            txtOutput.Text = string.Empty;
            // These radios are reset for every format, and btnConvert_Click reads both of them
            // whichever format is chosen.
            rdMultiple.Checked = true;
            rdMails.Checked = true;
            
                
            // This needs drpFileFormat to hold at least one item by now, because ComboBox throws
            // for index 0 on an empty list, and there is no try here.
            drpFileFormat.SelectedIndex = 0;

            // The offset pushes both filter groups down, and the subject group gets 20 pixels
            // more. With MBOX's 10, the date group moves from Top 4 to 14 and the subject group
            // from 57 to 87. Their checkboxes then land at (16, 13) and (16, 86).
            int height = 0;
            // MBOX shows the output folder, the attachment option and the single/multiple mbox
            // choice, but no file-name format list.
            if (exportType == "MBOX")
            {

                pnlOutputLocation.Location = new Point(11, 301);
                pnlOutputLocation.Visible = true;
                pnlOutputFormat.Visible = false;
                chkAttachment.Visible = true;
                pnlMBox.Visible = true;
                 
                pnlMBox.Location = new Point(11, 165);
                 
                
                height = 10;
            }
            else
                if (exportType == "IMAP")
                {
                    pnIIMAP.Visible = true;
                    grpDateFilter.Location = new Point(11, 4);
                    grpSubjectFilter.Location = new Point(11, 57);
                    
                    pnIIMAP.Location = new Point(9, 113);
                    chkAttachment.Visible = false;

                  

                    // IMAP has no output folder, so its log goes to a temp file named with three
                    // characters from a new Guid. The file is created empty at once so the path
                    // shown in lblLogs exists; Save keeps this path for IMAP.
                    Program.LogPATH = Path.GetTempPath() + "imap_" + Guid.NewGuid().ToString().Substring(0, 3) + ".txt";

                    OutputLocationLogs = Program.LogPATH;
                    lblLogs.Text = OutputLocationLogs;

                    btnConvert.Text = "Upload Now";
                    File.AppendAllText(Program.LogPATH, string.Empty);
                    
                    pnIIMAP.Visible = true;

                }
                else
                    if (exportType == "TGZ" || exportType == "PST")
                    {
                        pnlOutputLocation.Location = new Point(11, 243);
                        pnlOutputFormat.Location = new Point(11, 171);
                        pnlOutputLocation.Visible = true;
                        pnlOutputFormat.Visible = false;
                        chkAttachment.Visible = false;
                        height = 30;
                    }
                    else if (exportType == "MHTML" || exportType=="EML" || exportType=="EMLX" || exportType=="MSG")
                    {
                        pnlOutputLocation.Location = new Point(11, 243);
                        pnlOutputFormat.Location = new Point(11, 171);
                        pnlOutputLocation.Visible = true;
                        pnlOutputFormat.Visible = true;
                        chkAttachment.Visible = false;
                        height = 20;
                    }
                    else if (exportType == "PDF" || exportType == "HTML")
                    {
                        pnlOutputLocation.Visible = true;
                        pnlOutputFormat.Visible = true;
                        chkAttachment.Visible = true;
                        pnlOutputLocation.Location = new Point(11, 243);
                        pnlOutputFormat.Location = new Point(11, 171);

                        
                        height = 15;
                    }
                    else
                        if (exportType == "NSF")
                        {
                            
                            pnlOutputLocation.Visible = true;
                            pnlOutputFormat.Visible = false;
                            pnlOutputLocation.Location = new Point(11, 304);
                            pnlNSF.Location = new Point(11, 132);
                            pnlNSF.Visible = true;
                         
                        }

            if (height > 0)
            {
                grpDateFilter.Top = grpDateFilter.Top + height;
                grpSubjectFilter.Top = grpSubjectFilter.Top + height + 20;
            }
             
            // Each checkbox is placed over the top-left edge of its group box, after the shift, so
            // it sits in the group's header line.
            chkDateFilter.Location = new Point(grpDateFilter.Left + 5, grpDateFilter.Top - 1);
            chkSubjectFilter.Location = new Point(grpSubjectFilter.Left + 5, grpSubjectFilter.Top - 1);

        }
        /// <summary>
        /// Each format item only passes its format string. The strings must match the ones
        /// LoadExportScreen and Save compare against, such as "MBOX", "PST", "TGZ" and "IMAP".
        /// </summary>
        private void convertToHTMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadExportScreen("HTML");
        }

        private void convertToPSTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadExportScreen("PST");
        }
        private void convertToEMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadExportScreen("EML");
        }
        private void convertToEMLxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadExportScreen("EMLX");
        }
        private void convertToMSGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadExportScreen("MSG");
        }
        private void convertToMBoxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadExportScreen("MBOX");
        }
        private void convertToTGZToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadExportScreen("TGZ");
        }
        private void convertToMHTMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadExportScreen("MHTML");
        }
        private void convertToPDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadExportScreen("PDF");
        }

        
        private void uploadToIMAPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadExportScreen("IMAP");
        }

        /// <summary>
        /// Validates the export screen, then copies its state into static Program fields that the
        /// worker thread reads. Fields set before an early return keep their new values.
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {

            txtFolder.Text = string.Empty;
            if (chkSubjectFilter.Checked)
            {
                if (txtSubjectFilter.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Please enter subject filter text or deselect subject filter.");
                    return;
                }
                Program.isSubjectFilter = true;

                Program.subjectFilterText = txtSubjectFilter.Text.Trim();
                // A selected item exists here because LoadExportScreen sets index 0 on every load.
                Program.subjectFilterType = drpSubjectFilter.SelectedItem.ToString();
            }
            else
            {
                Program.isSubjectFilter = false;
                Program.subjectFilterText = string.Empty;
                Program.subjectFilterType = string.Empty;
            }




            try
            {
                // The displayed format name is mapped to a value through Program.hashPST. If the
                // lookup yields nothing or throws, the exception is swallowed and outputFileFormat
                // keeps its earlier value.
                if (drpFileFormat.SelectedItem != null)
                {
                    outputFileFormat = Program.hashPST[Convert.ToString(drpFileFormat.SelectedItem)].ToString();

                }
            }
            catch { }
            // The dates are always copied; isDateFilterSelected decides whether they are applied.
            Program.startDateFilter = dpStartDate.Value;
            Program.endDateFilter = dpEndDate.Value;
            Program.isDateFilterSelected = chkDateFilter.Checked;

            // IMAP needs no output folder, since its log path was already set by LoadExportScreen.
            if (txtOutput.Text.Trim() == string.Empty && Program.outFileType != "IMAP")
            {
                MessageBox.Show("Please select output location.");
                return;
            }
            else
            {
                OutputLocation = txtOutput.Text.Trim();
                // Save builds the log file path from OutputLocationLogs for every format except
                // IMAP.
                OutputLocationLogs = OutputLocation;
                Program.isExportAttachment = chkAttachment.Checked;

                if (rdMultiple.Checked)
                    Program.mboxType = "multiple";
                else
                    Program.mboxType = "single";

                if (rdNames.Checked)
                    Program.NSFType = "names";
                else
                    Program.NSFType = "mails";

                Program.ignoreEmpty = chkIgnoreEmpty.Checked;


                if (Program.outFileType == "IMAP")
                {
                    if (!Program.isAuthenticated)
                    {
                        MessageBox.Show("Please authenticate your account.");
                        return;
                    }

                    
                    if (chkManual.Checked && txtNewFolder.Text.Trim() == string.Empty)
                    {
                        MessageBox.Show("Please enter new folder name");
                        return;
                    }

                    if (chkManual.Checked)
                    {
                        Program.strNewFolder = txtNewFolder.Text.Trim();
                        Program.isNewFolder = true;
                        Program.isOldFolder = false;
                    }
                    else
                    {
                        Program.isOldFolder = true;
                        Program.isNewFolder = false;
                        // Taken whenever manual entry is off. drpFolders is filled by the login,
                        // which every screen load asks for again after emptying the list.
                        Program.strNewFolder = drpFolders.SelectedItem.ToString();
                    }

                   
                    
                    Program.isDefaultFoldersIMAP = chkDefaultFolders.Checked;
                }

                // Settings are saved on the UI thread before the worker starts, so the worker
                // never reads controls that are still being changed.
                SaveSettings();
                // ExportThread is replaced without checking for a run that is still going, so a
                // second click starts a second Save over the same shared fields.
                incr = 0;
                ExportThread = new Thread(Save);
                ExportThread.Start();
            }
        }
 
 

    }
}
