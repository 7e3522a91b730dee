/*
 * Fills the main form's record grid and renders the selected record into the browser control
 * lblTextBody. Each Bind method checks InvokeRequired and, when called off the UI thread,
 * re-invokes itself through Invoke so that grid work runs on the UI thread. A sentinel value (-11
 * for contacts, inbox and calendar, -1 for journal, tasks and notes) resets the grid: it clears
 * the rows, drops every column after the first two and calls the matching Make...Datatable method.
 * Any other value appends one row. SetMapiProperties reads the cells of a row and writes HTML for
 * one of three layouts, chosen by column count or by the FolderType of row 0. timer1 and timer2
 * chain a one-time browse dialog into OpenPSTFile, and almost every step swallows its exceptions
 * in empty catch blocks.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;
using System.Net;



namespace OstFileExporter
{
    public partial class MainForm : Form
    {

        #region PST
        /// <summary>
        /// Picks the grid's right-click menu by record type. Only the exact, case-sensitive string
        /// "calendar" gets contextMenuStrip2, and any other value, including null, gets
        /// contextMenuStrip1.
        /// </summary>
        private void BindContextMenu(string type)
        {

            try
            {
                // A worker thread may not touch the grid directly, so the call is wrapped in a
                // delegate and re-run on the UI thread. Invoke blocks the caller until that
                // UI-thread call has finished, and the else branch then does the work there.
                if (dataGridView1.InvokeRequired)
                {
                    _BindContextMenu bind = new _BindContextMenu(BindContextMenu);
                    this.Invoke(bind, new object[] { type });
                }
                else
                {
                    if (type == "calendar")
                        this.dataGridView1.ContextMenuStrip = this.contextMenuStrip2;
                    else
                        this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;

                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Renders one grid row into the preview. A grid with exactly 8 columns gets a
        /// subject-plus-body view. Otherwise, if row 0 (not RowIndex) has FolderType "Contacts",
        /// the row is shown as a contact card, and everything else gets the mail view with header
        /// labels and attachment icons. The row-0 test works because every reset clears all rows,
        /// so one load holds a single folder type. A missing FolderType column or a bad RowIndex
        /// throws into the outer catch, which leaves the preview as it was.
        /// </summary>
        private void SetMapiProperties(int RowIndex)
        {
            try
            {

                DataGridViewRow dr = dataGridView1.Rows[RowIndex];

                // The attachment icon and label start hidden. Only the mail branch turns them on
                // again, so switching to a contact or 8-column row hides any attachment header
                // left over from a mail row.
                picAttachment.Visible = false;
                lblAttachment.Visible = false;

                string Body;
                if (dataGridView1.Columns.Count == 8)
                {
                    // Body starts empty, so a missing or null Body cell writes a blank page
                    // instead of keeping the old one.
                    Body = string.Empty;

                    string subj = string.Empty;
                    try
                    {
                        // A null cell Value makes ToString throw. The catch then leaves subj
                        // empty, and no subject line is added below.
                        subj = this.dataGridView1.Rows[RowIndex].Cells["Subject"].Value.ToString();
                    }
                    catch
                    {
                    }



                    try
                    {
                        Body = this.dataGridView1.Rows[RowIndex].Cells["Body"].Value.ToString();
                        // Only the subject is HTML-encoded, while Body is written as raw markup.
                        // For example, subject "A & B" gives "Subject:- A &amp; B<br /><br />"
                        // followed by the body HTML.
                        if (subj.Trim() != string.Empty)
                            Body = "Subject:- " + WebUtility.HtmlEncode(subj) + "<br /><br />" + Body;
                    }
                    catch
                    {
                    }
                    // Navigating to about:blank gives the control a document, and OpenNew then
                    // starts a fresh one, so Write replaces the previous preview instead of adding
                    // to it. The same four-step sequence is used for every render in this file.
                    lblTextBody.Navigate("about:blank");
                    lblTextBody.Document.OpenNew(false);
                    lblTextBody.Document.Write(Body);
                    lblTextBody.Refresh();
                }
                else if (dataGridView1.Rows[0].Cells["FolderType"].Value.ToString() == "Contacts")
                {
                    // Contact layout. The date and To labels are cleared, and the From and Subject
                    // labels are reused for the display name and the address. Convert.ToString
                    // turns a null cell into "", so these lines cannot throw on empty contacts.
                    lblDate.Text = string.Empty;
                    lblAttachment.Visible = false;
                    picAttachment.Visible = false;
                    lblTo.Text = string.Empty;
                    lblFrom.Text = "Display Name:- " + Convert.ToString(dr.Cells["FullName"].Value);
                    lblSubject.Text = "Email Address:- <" + Convert.ToString(dr.Cells["Email"].Value) + ">";

                    StringBuilder sb_body = new StringBuilder();
                    // For nsf input the contact's Body cell text is shown as it is, trimmed. A
                    // null Body value throws here, and the outer catch then skips the render.
                    if (Program.inputFileType == "nsf")
                    {
                        sb_body.AppendLine(dr.Cells["Body"].Value.ToString().Trim());
                    }
                    else
                    {
                        // Otherwise the contact becomes a one-column HTML table with one row per
                        // non-empty field, each value HTML-encoded. For example, Company "A&B"
                        // becomes a row reading "Company:- A&amp;B".
                        sb_body.Append("<body style=\"background-color:#FFFFFF; font-size:small;\"><table border=1 cellpadding=5 cellspacing=5 width=\"100%\" style=\"font-family:arial;\" >");

                        // Convert.ToString maps null to "", so both null and empty cells skip
                        // their table row.
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells["FullName"].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("FullName:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells["FullName"].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells["Company"].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Company:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells["Company"].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells["Email"].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Email:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells["Email"].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells["JobTitle"].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Job Title:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells["JobTitle"].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells["WebPageAddress"].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Web Page Address:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells["WebPageAddress"].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }

                        // From here on, cells are read by position rather than by name. The labels
                        // therefore depend on the column order the contact grid is built with:
                        // inserting or moving a column shifts every label from index 6 down to
                        // index 24.
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[6].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Business Address:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[6].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[7].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Business Phone No:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[7].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[8].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("HomePhoneNo:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[8].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[9].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("BusinessFaxNo:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[9].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[10].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("MobilePhoneNo:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[10].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[11].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("HomeAddress:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[11].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[12].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Work Address City:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[12].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[13].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Work Address:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[13].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[14].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Work Address Country:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[14].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[15].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Work Address Postal Code:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[15].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[16].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Work Address State:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[16].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[17].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Work Address Street:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[17].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[18].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Department:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[18].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[19].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Home Address City:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[19].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[20].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Home Address Country:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[20].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[21].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Home Address Postal Code:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[21].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[22].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Home Address State:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[22].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[23].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Home Address Street:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[23].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(dr.Cells[24].Value)))
                        {
                            sb_body.Append("<tr>");
                            sb_body.Append("<td>");
                            sb_body.Append("Home Fax:- " + WebUtility.HtmlEncode(Convert.ToString(dr.Cells[24].Value)));
                            sb_body.Append("</td>");
                            sb_body.Append("</tr>");
                        }

                        // The table and body are closed only after all optional rows, so an empty
                        // contact still produces a valid empty table.
                        sb_body.Append("</table></body>");
                    }
                    lblTextBody.Navigate("about:blank");
                    lblTextBody.Document.OpenNew(false);
                    lblTextBody.Document.Write(sb_body.ToString());
                    lblTextBody.Refresh();

                }
                else
                {
                    // Mail layout. All header labels and the attachment area are made visible
                    // again, because the contact branch and the initial hiding above may have
                    // changed them.
                    lblDate.Visible = true;
                    lblFrom.Visible = true;
                    lblTo.Visible = true;
                    lblCC.Visible = true;
                    lblBCC.Visible = true;
                    lblSubject.Visible = true;
                    picAttachment.Visible = true;
                    lblAttachment.Visible = true;

                    // Each cell is read in its own try block, so one missing column or null value
                    // blanks only that field. The column names here (SubjectC, ReceivedC, ToC,
                    // FromC, CCM, BCCM, ATTM) match the ones BindGridInbox fills.
                    Body = string.Empty;
                    try
                    {
                        Body = this.dataGridView1.Rows[RowIndex].Cells["Body"].Value.ToString();
                    }
                    catch
                    {
                    }

                    string subj = string.Empty;
                    try
                    {
                        subj = this.dataGridView1.Rows[RowIndex].Cells["SubjectC"].Value.ToString();
                    }
                    catch
                    {
                    }

                    string dispatchTime = string.Empty;
                    try
                    {
                        dispatchTime = this.dataGridView1.Rows[RowIndex].Cells["ReceivedC"].Value.ToString();
                    }
                    catch
                    {
                    }

                    string to = string.Empty;
                    try
                    {
                        to = this.dataGridView1.Rows[RowIndex].Cells["ToC"].Value.ToString();
                    }
                    catch
                    {
                    }

                    string sender = string.Empty;
                    try
                    {
                        sender = this.dataGridView1.Rows[RowIndex].Cells["FromC"].Value.ToString();
                    }
                    catch
                    {
                    }

                    string cc = string.Empty;
                    try
                    {
                        cc = this.dataGridView1.Rows[RowIndex].Cells["CCM"].Value.ToString();
                    }
                    catch
                    {
                    }

                    string bcc = string.Empty;
                    try
                    {
                        bcc = this.dataGridView1.Rows[RowIndex].Cells["BCCM"].Value.ToString();
                    }
                    catch
                    {
                    }

                    string attachmentText = string.Empty;
                    try
                    {
                        attachmentText = this.dataGridView1.Rows[RowIndex].Cells["ATTM"].Value.ToString();
                    }
                    catch
                    {
                    }
                    // The raw body is also kept in MPreview, the same field btnWebPreview_Click
                    // sets, before it is rendered.
                    MPreview = Body;
                    lblTextBody.Navigate("about:blank");
                    lblTextBody.Document.OpenNew(false);
                    lblTextBody.Document.Write(Body);
                    lblTextBody.Refresh();

                    try
                    {
                        lblDate.Text = "Received Date:- " + dispatchTime;
                    }
                    catch
                    {
                    }

                    try
                    {
                        lblTo.Text = "To:-" + to;
                    }
                    catch
                    {
                    }
                    try
                    {
                        // The From label is replaced only when sender is non-empty. An empty
                        // sender leaves whatever lblFrom showed before, for example the "Display
                        // Name:-" text from a previously previewed contact.
                        if (!string.IsNullOrEmpty(Convert.ToString(sender)))
                            lblFrom.Text = Convert.ToString(sender);
                    }
                    catch
                    {
                    }
                    try
                    {
                        lblSubject.Text = "Sub:- " + subj;
                    }
                    catch
                    {
                    }
                    try
                    {
                        lblCC.Text = "CC:- " + cc;
                    }
                    catch
                    {
                    }

                    try
                    {
                        lblBCC.Text = "BCC:- " + bcc;
                    }
                    catch
                    {
                    }
                    try
                    {
                        // The label only carries the heading. The attachment names themselves
                        // become dynamic controls inside pnlAtt.
                        lblAttachment.Text = "Attachments:- " + Environment.NewLine;

                        // Removes the labels and icons of the previously previewed row before new
                        // ones are added.
                        this.pnlAtt.Controls.Clear();
                        // ATTM holds names separated by semicolons, and blank entries are skipped.
                        // For example, "a.pdf;;b.zip;" yields two rows, at y = 10 and y = 34.
                        string[] attachmentNames = attachmentText.Split(';');
                        int ylocation = 10;
                        foreach (string attachmentName in attachmentNames)
                        {
                            if (attachmentName.Trim() != string.Empty)
                            {
                                // Each attachment gets a 16x16 icon at x = 71 and a 200x20 name
                                // label at x = 92, on a row pitch of 24 pixels.
                                PictureBox picEdit = new PictureBox();
                                picEdit.Name = "pictureBox";
                                picEdit.Size = new Size(16, 16);
                                picEdit.Location = new Point(71, ylocation);

                                Label lbl = new Label();
                                lbl.Size = new Size(200, 20);
                                lbl.Location = new Point(92, ylocation);
                                lbl.Text = attachmentName;

                                this.pnlAtt.Controls.Add(lbl);

                                ylocation += 24;
                                // The extension is lowercased, so "REPORT.PDF" still matches
                                // ".pdf". Any exception in this loop jumps to the catch below, and
                                // the remaining attachments are then not listed.
                                string extn = System.IO.Path.GetExtension(attachmentName).ToLower().Trim();
                                // Known extensions map to type icons, and anything else falls back
                                // to the generic attR icon, the same image the grid's attachment
                                // column uses.
                                if (extn == ".pdf")
                                    picEdit.Image = OstFileExporter.Properties.Resources.pdf;
                                else if (extn == ".rar" || extn == ".zip")
                                    picEdit.Image = OstFileExporter.Properties.Resources.zip;
                                else if (extn == ".doc" || extn == ".docx")
                                    picEdit.Image = OstFileExporter.Properties.Resources.doc;
                                else if (extn == ".xls" || extn == ".xlsx")
                                    picEdit.Image = OstFileExporter.Properties.Resources.xls;
                                else if (extn == ".eml" || extn == ".msg")
                                    picEdit.Image = OstFileExporter.Properties.Resources.eml;
                                else if (extn == ".png" || extn == ".jpg" || extn == ".jpe" || extn == ".bmp" || extn == ".gif" || extn == ".tif")
                                    picEdit.Image = OstFileExporter.Properties.Resources.png;
                                else if (extn == ".txt")
                                    picEdit.Image = OstFileExporter.Properties.Resources.txt;
                                else if (extn == ".ppt" || extn == ".pptx")
                                    picEdit.Image = OstFileExporter.Properties.Resources.ppt;
                                else
                                    picEdit.Image = OstFileExporter.Properties.Resources.attR;
                                // The icon is added after its label. Both controls sit in pnlAtt
                                // until the next Controls.Clear.
                                this.pnlAtt.Controls.Add(picEdit);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Start-up step that runs once. The show flag blocks repeat dialogs, and timer1 is turned
        /// off and timer2 on before the modal browse dialog opens. ShowDialog runs its own message
        /// loop, so timer2 can tick while the dialog is still open.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!show)
            {
                // GPSTName is cleared so that a name from an earlier selection does not carry into
                // this one.
                GPSTName = string.Empty;
                this.timer1.Enabled = false;
                this.timer2.Enabled = true;
                show = true;
                // nsf input gets BrowseFormNSF, and every other input type gets BrowseForm.
                if (Program.inputFileType == "nsf")
                {
                    BrowseFormNSF brform = new BrowseFormNSF();
                    brform.ShowDialog();
                }
                else
                {
                    BrowseForm brform = new BrowseForm();
                    brform.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Polls Program.isToShow, which is set outside this file. On the first tick that sees it
        /// true, the flag is reset and timer2 stops, so OpenPSTFile runs once per signal. timer6 is
        /// started before the file is opened.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            if (Program.isToShow)
            {
                Program.isToShow = false;
                this.timer2.Enabled = false;
                this.timer6.Enabled = true;
                OpenPSTFile();
                // The label is set only after OpenPSTFile returns, and it shows
                // Program.nsfInputFileName whatever the input type.
                lblInputFileName.Text = Program.nsfInputFileName;
            }
        }
        /// <summary>
        /// Marks the given toolbar button as checked. The button's other properties are not
        /// changed.
        /// </summary>
        private void SetButtonStyle(ref ToolStripButton btn)
        {
            btn.Checked = true;
        }
        private void btnMails_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        /// <summary>
        /// Clears the grid rows and lstMail, then aborts MainThread. If any earlier step throws,
        /// the catch skips the rest, so a failed clear also means no abort.
        /// </summary>
        private void uncheckAll()
        {
            try
            {
                ClearGrid();
                lstMail.Clear();
                MainThread.Abort();
            }
            catch
            {
            }
        }

        /// <summary>
        /// After a sort, column 1 of each row is rewritten with its new 1-based display position as
        /// a string. The top row becomes "1" whatever number it had before sorting.
        /// </summary>
        private void dataGridView1_Sorted(object sender, EventArgs e)
        {

            int row = 1;
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                r.Cells[1].Value = row.ToString();
                row++;
            }
        }


        /// <summary>
        /// Shows the Header cell of the first selected row as raw HTML and keeps it in MHeader.
        /// With no selection, SelectedRows[0] throws and the preview stays unchanged.
        /// </summary>
        private void btnHeaders_Click(object sender, EventArgs e)
        {
            try
            {
                MHeader = dataGridView1.SelectedRows[0].Cells["Header"].Value.ToString();
                lblTextBody.Navigate("about:blank");
                lblTextBody.Document.OpenNew(false);
                lblTextBody.Document.Write(MHeader);
                lblTextBody.Refresh();
            }
            catch
            {
            }

        }

        /// <summary>
        /// Re-renders the first selected row's Body, for example after the header view, and stores
        /// it in MPreview. With no selection the catch leaves the preview unchanged.
        /// </summary>
        private void btnWebPreview_Click(object sender, EventArgs e)
        {
            try
            {
                MPreview = dataGridView1.SelectedRows[0].Cells["Body"].Value.ToString();
                lblTextBody.Navigate("about:blank");
                lblTextBody.Document.OpenNew(false);
                lblTextBody.Document.Write(MPreview);
                lblTextBody.Refresh();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unlike the two handlers above, this one opens the blank document before reading the
        /// Additional cell. A missing selection or null cell therefore leaves an empty preview, not
        /// the previous one.
        /// </summary>
        private void btnAdditionalInformation_Click(object sender, EventArgs e)
        {
            try
            {
                lblTextBody.Navigate("about:blank");
                lblTextBody.Document.OpenNew(false);
                LBL_Additional_Information = dataGridView1.SelectedRows[0].Cells["Additional"].Value.ToString();
                lblTextBody.Document.Write(LBL_Additional_Information);
                lblTextBody.Refresh();
            }
            catch
            {
            }
        }

        /// <summary>
        /// A contact whose Incr is -11 resets the grid for contacts, and any other contact appends
        /// one row. Appended rows collapse splitContainer3.Panel1, while the reset leaves that
        /// panel as it was.
        /// </summary>
        private void BindGridContacts(ContactsClass obj)
        {
            try
            {

                if (dataGridView1.InvokeRequired)
                {
                    _BindGridContacts bindTGrid = new _BindGridContacts(BindGridContacts);
                    this.Invoke(bindTGrid, new object[] { obj });
                }
                else
                {
                    if (obj.Incr == -11)
                    {
                        dataGridView1.Rows.Clear();
                        try
                        {
                            // Drops every column after the first two. Removing at index 2
                            // repeatedly works because the remaining columns shift left each time.
                            // With 10 columns this makes 8 removals, leaving columns 0 and 1. With
                            // fewer than 3 columns the loop does not run.
                            int colCount = dataGridView1.Columns.Count - 2;
                            for (int i = 0; i < colCount; i++)
                            {
                                dataGridView1.Columns.RemoveAt(2);
                            }
                        }
                        catch
                        {

                        }
                        // Appending below writes to named cells such as FullName and HomeFax. A
                        // name that does not exist by then throws, and the catch drops that row's
                        // remaining fields.
                        MakeContactDatatable();
                    }
                    else
                    {
                        if (obj != null)
                        {
                            // The appended row is taken to be the last one, at index Count - 1,
                            // and every cell write below addresses it that way.
                            dataGridView1.Rows.Add();
                            int r = dataGridView1.Rows.Count;
                            // The literal "Contacts" written here is the value SetMapiProperties
                            // tests in row 0 to choose the contact layout.
                            dataGridView1.Rows[r - 1].Cells["FolderType"].Value = "Contacts";
                            dataGridView1.Rows[r - 1].Cells["FullName"].Value = obj.FullName;
                            dataGridView1.Rows[r - 1].Cells["Company"].Value = obj.Company;
                            dataGridView1.Rows[r - 1].Cells["Email"].Value = obj.Email;
                            dataGridView1.Rows[r - 1].Cells["JobTitle"].Value = obj.JobTitle;
                            dataGridView1.Rows[r - 1].Cells["WebPageAddress"].Value = obj.WebPageAddress;
                            dataGridView1.Rows[r - 1].Cells["BusinessAddress"].Value = obj.BusinessAddress;
                            dataGridView1.Rows[r - 1].Cells["BusinessPhoneNo"].Value = obj.BusinessPhoneNo;
                            dataGridView1.Rows[r - 1].Cells["HomePhoneNo"].Value = obj.HomePhoneNo;
                            dataGridView1.Rows[r - 1].Cells["BusinessFaxNo"].Value = obj.BusinessFaxNo;
                            dataGridView1.Rows[r - 1].Cells["MobilePhoneNo"].Value = obj.MobilePhoneNo;
                            dataGridView1.Rows[r - 1].Cells["HomeAddress"].Value = obj.HomeAddress;
                            dataGridView1.Rows[r - 1].Cells["WorkAddress_City"].Value = obj.WorkAddress_City;
                            dataGridView1.Rows[r - 1].Cells["WorkAddress_Address"].Value = obj.WorkAddress_Address;
                            dataGridView1.Rows[r - 1].Cells["WorkAddress_Country"].Value = obj.WorkAddress_Country;
                            dataGridView1.Rows[r - 1].Cells["WorkAddress_PostalCode"].Value = obj.WorkAddress_PostalCode;
                            dataGridView1.Rows[r - 1].Cells["WorkAddress_StateOrProvince"].Value = obj.WorkAddress_StateOrProvince;
                            dataGridView1.Rows[r - 1].Cells["WorkAddress_Street"].Value = obj.WorkAddress_Street;
                            dataGridView1.Rows[r - 1].Cells["DepartmentName"].Value = obj.DepartmentName;
                            dataGridView1.Rows[r - 1].Cells["HomeAddress_City"].Value = obj.HomeAddress_City;
                            dataGridView1.Rows[r - 1].Cells["HomeAddress_Country"].Value = obj.HomeAddress_Country;
                            dataGridView1.Rows[r - 1].Cells["HomeAddress_PostalCode"].Value = obj.HomeAddress_PostalCode;
                            dataGridView1.Rows[r - 1].Cells["HomeAddress_StateOrProvince"].Value = obj.HomeAddress_StateOrProvince;
                            dataGridView1.Rows[r - 1].Cells["HomeAddress_Street"].Value = obj.HomeAddress_Street;
                            dataGridView1.Rows[r - 1].Cells["HomeFax"].Value = obj.HomeFax;
                            // The MessageC cell gets the contacts image so that the row shows a
                            // type icon.
                            dataGridView1.Rows[r - 1].Cells["MessageC"].Value = OstFileExporter.Properties.Resources.contacts;
                            splitContainer3.Panel1Collapsed = true;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Here the reset is signalled by the string type "-11" instead of a field on obj. Any
        /// other type is stored as the row's FolderType, so the caller's folder label is the value
        /// SetMapiProperties compares with "Contacts".
        /// </summary>
        private void BindGridInbox(InBoxClass obj, string type)
        {
            try
            {
                if (dataGridView1.InvokeRequired)
                {
                    _BindGridInbox bindTGrid = new _BindGridInbox(BindGridInbox);
                    this.Invoke(bindTGrid, new object[] { obj, type });
                }
                else
                {
                    if (type == "-11")
                    {
                        dataGridView1.Rows.Clear();

                        try
                        {
                            int colCount = dataGridView1.Columns.Count - 2;
                            for (int i = 0; i < colCount; i++)
                            {
                                dataGridView1.Columns.RemoveAt(2);
                            }
                        }
                        catch
                        {

                        }
                        // The reset expands Panel1 again, undoing the collapse that contact,
                        // journal, task and note rows apply.
                        splitContainer3.Panel1Collapsed = false;
                        MakeInboxDatatable();
                    }
                    else
                    {
                        if (obj != null)
                        {
                            dataGridView1.Rows.Add();
                            int r = dataGridView1.Rows.Count;
                            dataGridView1.Rows[r - 1].Cells["FolderType"].Value = type;
                            dataGridView1.Rows[r - 1].Cells["ToC"].Value = obj.To;
                            dataGridView1.Rows[r - 1].Cells["SubjectC"].Value = obj.Subject;
                            dataGridView1.Rows[r - 1].Cells["FromC"].Value = obj.From;
                            dataGridView1.Rows[r - 1].Cells["Body"].Value = obj.Body;
                            dataGridView1.Rows[r - 1].Cells["ReceivedC"].Value = obj.DDate;
                            dataGridView1.Rows[r - 1].Cells["SentC"].Value = obj.SentDate;
                            dataGridView1.Rows[r - 1].Cells["SizeC"].Value = obj.Size;
                            dataGridView1.Rows[r - 1].Cells["CCM"].Value = obj.CC;
                            dataGridView1.Rows[r - 1].Cells["BCCM"].Value = obj.BCC;
                            dataGridView1.Rows[r - 1].Cells["ATTM"].Value = obj.ATT;
                            // Chooses the attachment column image. Only an ATT exactly equal to ""
                            // gets the blank image, so a null ATT also gets the attachment icon.
                            if (obj.ATT != string.Empty)
                                dataGridView1.Rows[r - 1].Cells["AttachmentC"].Value = OstFileExporter.Properties.Resources.attR;
                            else
                                dataGridView1.Rows[r - 1].Cells["AttachmentC"].Value = OstFileExporter.Properties.Resources.blank;


                        }
                    }
                }

            }
            catch
            {
            }
        }
        /// <summary>
        /// Resets when obj.Incr is -11 and otherwise appends one calendar row. Unlike the other
        /// record types, calendar rows write no FolderType cell.
        /// </summary>
        private void BindGridCalendar(CalendarClass obj)
        {
            try
            {
                if (dataGridView1.InvokeRequired)
                {
                    _BindGridCalendar bindTGrid = new _BindGridCalendar(BindGridCalendar);
                    this.Invoke(bindTGrid, new object[] { obj });
                }
                else
                {
                    // The reset reads obj.Incr before any null check, so a null obj throws into
                    // the outer catch instead of reaching the null test below.
                    if (obj.Incr == -11)
                    {
                        dataGridView1.Rows.Clear();
                        try
                        {
                            int colCount = dataGridView1.Columns.Count - 2;
                            for (int i = 0; i < colCount; i++)
                            {
                                dataGridView1.Columns.RemoveAt(2);
                            }
                        }
                        catch
                        {

                        }
                        splitContainer3.Panel1Collapsed = false;
                        MakecalendarDatatable();
                    }
                    else
                    {
                        if (obj != null)
                        {
                            dataGridView1.Rows.Add();
                            int r = dataGridView1.Rows.Count;
                            dataGridView1.Rows[r - 1].Cells["SenderName"].Value = obj.SenderName;
                            dataGridView1.Rows[r - 1].Cells["Subject"].Value = obj.Subject;
                            dataGridView1.Rows[r - 1].Cells["Body"].Value = obj.Body;
                            dataGridView1.Rows[r - 1].Cells["StartDate"].Value = obj.StartDate;
                            dataGridView1.Rows[r - 1].Cells["EndDate"].Value = obj.EndDate;
                            dataGridView1.Rows[r - 1].Cells["Location"].Value = obj.Location;
                            dataGridView1.Rows[r - 1].Cells["MessageC"].Value = OstFileExporter.Properties.Resources.calendars;

                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Journal, tasks and notes use -1 as the reset value, passed as a separate incr argument,
        /// where contacts, inbox and calendar use -11.
        /// </summary>
        private void BindGridJournal(JournalClass obj, int incr)
        {
            try
            {
                if (dataGridView1.InvokeRequired)
                {
                    _BindGridJournal bindTGrid = new _BindGridJournal(BindGridJournal);
                    this.Invoke(bindTGrid, new object[] { obj, incr });
                }
                else
                {
                    if (incr == -1)
                    {
                        dataGridView1.Rows.Clear();

                        try
                        {
                            int colCount = dataGridView1.Columns.Count - 2;
                            for (int i = 0; i < colCount; i++)
                            {
                                dataGridView1.Columns.RemoveAt(2);
                            }
                        }
                        catch
                        {

                        }
                        splitContainer3.Panel1Collapsed = false;
                        MakeJournalDatatable();
                    }
                    else
                    {
                        if (obj != null)
                        {
                            dataGridView1.Rows.Add();
                            int r = dataGridView1.Rows.Count;
                            dataGridView1.Rows[r - 1].Cells["Subject"].Value = obj.SubjectJ;
                            dataGridView1.Rows[r - 1].Cells["StartDate"].Value = obj.StartTimeJ;
                            dataGridView1.Rows[r - 1].Cells["EndDate"].Value = obj.EndTimeJ;
                            dataGridView1.Rows[r - 1].Cells["Company"].Value = obj.CompaniesJ;
                            dataGridView1.Rows[r - 1].Cells["Description"].Value = obj.DescriptionJ;
                            dataGridView1.Rows[r - 1].Cells["Duration"].Value = obj.DurationJ;
                            dataGridView1.Rows[r - 1].Cells["Body"].Value = obj.BodyJ;
                            // The FolderType "Journal" never equals "Contacts", so unless the grid
                            // has exactly 8 columns these rows preview through the mail branch.
                            dataGridView1.Rows[r - 1].Cells["FolderType"].Value = "Journal";
                            splitContainer3.Panel1Collapsed = true;
                        }
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Tasks follow the journal pattern: incr -1 resets the grid and expands Panel1, and any
        /// other value appends one row and collapses Panel1.
        /// </summary>
        private void BindGridTasks(TasksClass obj, int incr)
        {
            try
            {
                if (dataGridView1.InvokeRequired)
                {
                    _BindGridTasks bindTGrid = new _BindGridTasks(BindGridTasks);
                    this.Invoke(bindTGrid, new object[] { obj, incr });
                }
                else
                {
                    if (incr == -1)
                    {
                        dataGridView1.Rows.Clear();

                        try
                        {
                            int colCount = dataGridView1.Columns.Count - 2;
                            for (int i = 0; i < colCount; i++)
                            {
                                dataGridView1.Columns.RemoveAt(2);
                            }
                        }
                        catch
                        {

                        }
                        splitContainer3.Panel1Collapsed = false;
                        MakeTasksDatatable();
                    }
                    else
                    {
                        if (obj != null)
                        {
                            dataGridView1.Rows.Add();
                            int r = dataGridView1.Rows.Count;
                            dataGridView1.Rows[r - 1].Cells["Subject"].Value = obj.Subject;
                            dataGridView1.Rows[r - 1].Cells["StartDate"].Value = obj.StartDate;
                            dataGridView1.Rows[r - 1].Cells["DueDate"].Value = obj.DueDate;
                            dataGridView1.Rows[r - 1].Cells["Status"].Value = obj.Status;
                            dataGridView1.Rows[r - 1].Cells["Body"].Value = obj.Body;
                            dataGridView1.Rows[r - 1].Cells["FolderType"].Value = "Tasks";
                            splitContainer3.Panel1Collapsed = true;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Notes follow the same pattern, with FolderType "Note" and a CreationDate cell.
        /// </summary>
        private void BindGridNotes(NotesClass obj, int incr)
        {
            try
            {
                if (dataGridView1.InvokeRequired)
                {
                    _BindGridNotes bindTGrid = new _BindGridNotes(BindGridNotes);
                    this.Invoke(bindTGrid, new object[] { obj, incr });
                }
                else
                {
                    if (incr == -1)
                    {
                        dataGridView1.Rows.Clear();

                        try
                        {
                            int colCount = dataGridView1.Columns.Count - 2;
                            for (int i = 0; i < colCount; i++)
                            {
                                dataGridView1.Columns.RemoveAt(2);
                            }
                        }
                        catch
                        {

                        }
                        splitContainer3.Panel1Collapsed = false;
                        MakeNotesDatatable();
                    }
                    else
                    {
                        if (obj != null)
                        {
                            dataGridView1.Rows.Add();
                            int r = dataGridView1.Rows.Count;
                            dataGridView1.Rows[r - 1].Cells["Subject"].Value = obj.Subject;
                            dataGridView1.Rows[r - 1].Cells["CreationDate"].Value = obj.CreationDate;
                            dataGridView1.Rows[r - 1].Cells["Body"].Value = obj.Body;
                            dataGridView1.Rows[r - 1].Cells["FolderType"].Value = "Note";
                            splitContainer3.Panel1Collapsed = true;
                        }
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Removes only the rows. Columns stay, so a later append still finds the column set of the
        /// current record type.
        /// </summary>
        private void ClearGrid()
        {
            try
            {
                if (dataGridView1.InvokeRequired)
                {
                    _ClearGrid bind = new _ClearGrid(ClearGrid);
                    this.Invoke(bind);
                }
                else
                {
                    dataGridView1.Rows.Clear();
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Aborts the worker thread, disposes the current store and nulls the reference. The first
        /// failure skips the remaining steps of that try block: if MainThread is null, for example,
        /// Mypst is not disposed. The two steps after the block run regardless, outside any catch.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                MainThread.Abort();
                Mypst.Dispose();
                Mypst = null;
            }
            catch
            {
            }
            // The selected-folder list is emptied before CallRecursive walks tview, so it starts
            // empty on each save.
            Program.arrSelectedFolders.Clear();

            CallRecursive(this.tview);

        }
        /// <summary>
        /// Only switches the layout to grid view: the grid and splitContainer2.Panel2 are shown,
        /// and panel2x and the two preview buttons are hidden.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            dataGridView1.Visible = true;
            splitContainer2.Panel2Collapsed = false;
            panel2x.Visible = false;
            btnShowPreview.Visible = false;
            toolStripButton2.Visible = false;
        }

        /// <summary>
        /// Sets Checked to isChecked on every descendant of node, depth first, but not on node
        /// itself. Each child has its own try block, so a failure on one child skips only that
        /// child's subtree. The recursion depth equals the depth of the tree below node.
        /// </summary>
        private void CheckTreeViewNode(TreeNode node, Boolean isChecked)
        {
            try
            {
                foreach (TreeNode item in node.Nodes)
                {
                    try
                    {
                        item.Checked = isChecked;

                        if (item.Nodes.Count > 0)
                        {
                            this.CheckTreeViewNode(item, isChecked);
                        }
                    }
                    catch
                    {

                    }
                }
            }
            catch
            {

            }
        }

        #endregion
    }
}
