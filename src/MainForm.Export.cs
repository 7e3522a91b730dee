using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using Domino;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using NReco.PdfGenerator;

namespace OstFileExporter
{
    public partial class MainForm
    {
        /// <summary>The IMAP session that AuthenticateIMAP opened; the upload goes through it.</summary>
        ImapClient imapClient = null;

        /// <summary>
        /// Exports the items of one ticked folder to Program.outFileType: the demo limit first,
        /// then the date and subject filters, then the writer of that format.
        /// </summary>
        void Read_All_Messages_From_Folder(FolderInfo folder, string fileName, PersonalStorage fromPst, PersonalStorage toPst)
        {
            string folderPath = folder.RetrieveFullPath();
            if (folderPath.StartsWith(TopFolder1)) folderPath = folderPath.Substring(TopFolder1.Length);
            List<string> segments = new List<string>();
            foreach (string segment in folderPath.Split('\\'))
                if (segment.Trim() != string.Empty) segments.Add(segment);
            string relative = string.Join("\\", segments.ConvertAll(GetSafeFilename).ToArray());
            string outputFolder = OutputLocation + "\\" + GetSafeFilename(Path.GetFileName(fileName)) + "\\" + relative;
            if (Program.outFileType == "TGZ") outputFolder = TGZ_Extract_Path + "\\" + relative;

            // The folder's output is made before its items, so that a folder that is not ignored
            // appears even when it is empty.
            MboxStorageWriter writerMultiple = null;
            NotesDatabase nsfDb = dbLOTUS;
            FolderInfo toFolder = null;
            if (Program.outFileType == "PST")
            {
                toFolder = toPst.RootFolder;
                for (int i = 0; i < segments.Count; i++)
                    toFolder = toFolder.GetSubFolder(segments[i]) ?? toFolder.AddSubFolder(segments[i], i == segments.Count - 1 ? folder.ContainerClass : "IPF.Note");
            }
            else if (Program.outFileType == "NSF" && nsfDb == null)
                nsfDb = m_session.GetDatabase("", OutputLocation + "\\" + GetSafeFilename(folder.DisplayName) + "_" + Guid.NewGuid().ToString().Substring(0, 3) + ".nsf", true);
            else if (Program.outFileType != "IMAP" && Program.outFileType != "NSF" && !(Program.outFileType == "MBOX" && Program.mboxType == Program.mboxTypeEnum.single.ToString()))
            {
                Directory.CreateDirectory(outputFolder);
                if (Program.outFileType == "MBOX")
                    writerMultiple = new MboxrdStorageWriter(outputFolder + "\\" + GetSafeFilename(folder.DisplayName) + "_" + Guid.NewGuid().ToString().Substring(0, 3) + ".mbox", false);
            }
            int count = 0;
            int done = 0;
            foreach (MessageInfo info in folder.GetContents(0, folder.ContentCount))
            {
                if (Program.isDemo && count >= 10) break;
                count++;
                try
                {
                    MapiMessage message = fromPst.ExtractMessage(info);
                    MailMessage mail = message.ToMailMessage(new MailConversionOptions());
                    if (!IsInDateFilter(message, mail) || !IsInSubjectFilter(info.Subject ?? mail.Subject)) continue;
                    if (!Program.isExportAttachment && (Program.outFileType == "MBOX" || Program.outFileType == "HTML" || Program.outFileType == "PDF"))
                        mail.Attachments.Clear();

                    if (Program.outFileType == "PST")
                        toFolder.AddMessage(message);
                    else if (Program.outFileType == "MBOX")
                        (writerMultiple ?? writerSingle).WriteMessage(mail);
                    else if (Program.outFileType == "NSF")
                        WriteNSFDocument(nsfDb, string.Join("\\", segments.ToArray()), message, mail);
                    else if (Program.outFileType == "IMAP")
                    {
                        string imapFolder = Program.isDefaultFoldersIMAP ? folder.DisplayName : Program.strNewFolder;
                        if ((Program.isDefaultFoldersIMAP || Program.isNewFolder) && !imapClient.ExistFolder(imapFolder))
                            imapClient.CreateFolder(imapFolder);
                        imapClient.AppendMessage(imapFolder, mail);
                    }
                    else
                    {
                        string extension = Program.outFileType == "TGZ" ? "eml" : Program.outFileType.ToLower();
                        string file = getFileNameSubject(mail, ++incr, outputFolder, extension);
                        string attFolder = outputFolder + "\\ATT";
                        switch (Program.outFileType)
                        {
                            case "EML":
                            case "TGZ":
                                message.Save(file, SaveOptions.DefaultEml);
                                break;
                            case "EMLX":
                                message.Save(file, SaveOptions.DefaultEmlx);
                                break;
                            case "MSG":
                                message.Save(file, SaveOptions.DefaultMsg);
                                break;
                            case "HTML":
                                Directory.CreateDirectory(attFolder);
                                SaveHTML(attFolder, mail, file);
                                break;
                            case "MHTML":
                                SaveMHTML(mail, file);
                                break;
                            case "PDF":
                                Directory.CreateDirectory(attFolder);
                                SavePDF(attFolder, mail, file);
                                break;
                        }
                    }
                    done++;
                    SetValue(done, folder.DisplayName);
                }
                catch (Exception ex)
                {
                    try
                    {
                        File.AppendAllText(Program.LogPATH, Environment.NewLine + folder.DisplayName + " : " + info.Subject + " : " + ex.Message);
                    }
                    catch { }
                }
            }
            if (writerMultiple != null)
                writerMultiple.Dispose();
        }

        /// <summary>The item's date lies between the two filter dates, both days included.</summary>
        bool IsInDateFilter(MapiMessage message, MailMessage mail)
        {
            if (!Program.isDateFilterSelected) return true;
            DateTime date = mail.Date;
            IMapiMessageItem item = message.ToMapiMessageItem();
            if (item is MapiCalendar) date = ((MapiCalendar)item).StartDate;
            else if (item is MapiTask) date = ((MapiTask)item).StartDate;
            else if (item is MapiNote) date = ((MapiNote)item).CreationDate;
            else if (item is MapiJournal) date = ((MapiJournal)item).StartTime;
            return date.Date >= Program.startDateFilter.Date && date.Date <= Program.endDateFilter.Date;
        }

        /// <summary>The subject passes the chosen kind of subject filter; case is ignored.</summary>
        bool IsInSubjectFilter(string subject)
        {
            if (!Program.isSubjectFilter) return true;
            string s = (subject ?? string.Empty).Trim().ToLower();
            string text = Program.subjectFilterText.Trim().ToLower();
            switch (Program.subjectFilterType)
            {
                case "Begins With": return s.StartsWith(text);
                case "Ends With": return s.EndsWith(text);
                case "Contains": return s.Contains(text);
                case "Not Contains": return !s.Contains(text);
                case "Equals": return s == text;
                case "Not Equals": return s != text;
            }
            return true;
        }

        /// <summary>The name with the characters a Windows file name cannot hold replaced by "_".</summary>
        string GetSafeFilename(string name)
        {
            StringBuilder safe = new StringBuilder();
            foreach (char c in name ?? string.Empty)
                safe.Append(c < 32 || "\\/:*?\"<>|".IndexOf(c) >= 0 ? '_' : c);
            return safe.ToString().Trim();
        }

        /// <summary>
        /// The path of the next output file in folder, named by the scheme chosen in drpFileFormat
        /// (outputFileFormat); an existing file is never overwritten.
        /// </summary>
        string getFileNameSubject(MailMessage mail, int number, string folder, string extension)
        {
            string subject = GetSafeFilename(mail.Subject);
            if (subject == string.Empty) subject = "No Subject";
            if (subject.Length > 60) subject = subject.Substring(0, 60).Trim();
            string date1 = mail.Date.ToString("dd-MM-yyyy");
            string date2 = mail.Date.ToString("MM-dd-yyyy");
            string from = mail.From == null ? string.Empty : GetSafeFilename(mail.From.Address);
            string name;
            switch (outputFileFormat)
            {
                case "Subject_Date1": name = subject + "_" + date1; break;
                case "Subject_Date2": name = subject + "_" + date2; break;
                case "Subject_Date1_Auto": name = subject + "_" + date1 + "_" + number; break;
                case "Subject_Date2_Auto": name = subject + "_" + date2 + "_" + number; break;
                case "From_Subject_Date1": name = from + "_" + subject + "_" + date1; break;
                case "From_Subject_Date2": name = from + "_" + subject + "_" + date2; break;
                case "Subject_Auto": name = subject + "_" + number; break;
                default: name = subject + "_" + Guid.NewGuid().ToString().Substring(0, 8); break;
            }
            return UniquePath(folder, name, "." + extension);
        }

        /// <summary>folder\name.ext, or name(1).ext, name(2).ext, ... when that file exists.</summary>
        static string UniquePath(string folder, string name, string extension)
        {
            string path = folder + "\\" + name + extension;
            for (int i = 1; File.Exists(path); i++)
                path = folder + "\\" + name + "(" + i + ")" + extension;
            return path;
        }

        /// <summary>One HTML page: a header block and the body; attachments written into attFolder and linked.</summary>
        string MakeHTMLPage(string attFolder, MailMessage mail)
        {
            StringBuilder page = new StringBuilder();
            page.Append("<html><head><meta charset=\"utf-8\"><title>").Append(WebUtility.HtmlEncode(mail.Subject)).Append("</title></head><body>");
            page.Append("<table style=\"font-family:arial;font-size:small;\">");
            string[,] header = { { "From", Convert.ToString(mail.From) }, { "To", mail.To.ToString() }, { "CC", mail.CC.ToString() },
                { "Date", mail.Date == DateTime.MinValue ? string.Empty : mail.Date.ToString("dd-MM-yyyy HH:mm") }, { "Subject", mail.Subject } };
            for (int i = 0; i < header.GetLength(0); i++)
                page.Append("<tr><td><b>").Append(header[i, 0]).Append(":</b></td><td>").Append(WebUtility.HtmlEncode(header[i, 1])).Append("</td></tr>");
            if (attFolder != null && mail.Attachments.Count > 0)
            {
                page.Append("<tr><td><b>Attachments:</b></td><td>");
                foreach (Attachment attachment in mail.Attachments)
                {
                    string safe = GetSafeFilename(attachment.Name);
                    string path = UniquePath(attFolder, Path.GetFileNameWithoutExtension(safe), Path.GetExtension(safe));
                    string name = Path.GetFileName(path);
                    File.WriteAllBytes(path, attachment.Data);
                    page.Append("<a href=\"ATT/").Append(Uri.EscapeDataString(name)).Append("\">").Append(WebUtility.HtmlEncode(name)).Append("</a> ");
                }
                page.Append("</td></tr>");
            }
            page.Append("</table><hr />");
            if (!string.IsNullOrEmpty(mail.HtmlBody) && mail.HtmlBody.Trim() != string.Empty)
                page.Append(mail.HtmlBody);
            else
                page.Append("<pre style=\"white-space:pre-wrap;\">").Append(WebUtility.HtmlEncode(mail.Body)).Append("</pre>");
            page.Append("</body></html>");
            return page.ToString();
        }

        void SaveHTML(string attFolder, MailMessage mail, string file)
        {
            File.WriteAllText(file, MakeHTMLPage(attFolder, mail), Encoding.UTF8);
        }

        /// <summary>The same page as one MHTML file: MIME multipart/related, inline images kept.</summary>
        void SaveMHTML(MailMessage mail, string file)
        {
            MailMessage page = new MailMessage();
            page.From = mail.From;
            page.To = mail.To;
            page.Subject = mail.Subject;
            page.Date = mail.Date;
            page.HtmlBody = MakeHTMLPage(null, mail);
            page.AlternateViews.AddRange(mail.AlternateViews);
            page.Save(file);
        }

        void SavePDF(string attFolder, MailMessage mail, string file)
        {
            File.WriteAllBytes(file, new HtmlToPdfConverter().GeneratePdf(MakeHTMLPage(attFolder, mail)));
        }

        /// <summary>Packs the staging folder, with its subfolders, as tar + gzip, then removes it so
        /// that the next input file's archive starts empty.</summary>
        void CreateTGZ(string sourceFolder, string tgzPath)
        {
            try
            {
                using (FileStream file = File.Create(tgzPath))
                using (GZipOutputStream gzip = new GZipOutputStream(file))
                using (TarOutputStream tar = new TarOutputStream(gzip, Encoding.UTF8))
                    AddToTar(tar, new DirectoryInfo(sourceFolder), string.Empty);
                if (Directory.Exists(sourceFolder)) Directory.Delete(sourceFolder, true);
            }
            catch (Exception ex)
            {
                try
                {
                    File.AppendAllText(Program.LogPATH, ex.ToString());
                }
                catch { }
            }
        }

        void AddToTar(TarOutputStream tar, DirectoryInfo folder, string prefix)
        {
            if (!folder.Exists) return;
            foreach (FileInfo file in folder.GetFiles())
            {
                TarEntry entry = TarEntry.CreateTarEntry(prefix + file.Name);
                entry.Size = file.Length;
                tar.PutNextEntry(entry);
                byte[] data = File.ReadAllBytes(file.FullName);
                tar.Write(data, 0, data.Length);
                tar.CloseEntry();
            }
            foreach (DirectoryInfo sub in folder.GetDirectories())
                AddToTar(tar, sub, prefix + sub.Name + "/");
        }

        private delegate void _ShowMessage(int Index, string text);

        /// <summary>0 starts the progress display, -2 ends it and says where the output went.</summary>
        private void ShowMessage(int Index, string text)
        {
            if (lblMess.InvokeRequired)
            {
                this.Invoke(new _ShowMessage(ShowMessage), new object[] { Index, text });
                return;
            }
            if (Index == -2)
            {
                pbMarquee.Style = ProgressBarStyle.Blocks;
                pbMarquee.Value = pbMarquee.Maximum;
                lblMess.Text = "Export completed.";
                lblBottom.Text = Program.outFileType == "IMAP" ? "Uploaded to the IMAP server." : "Output saved in " + OutputLocation;
                btnConvert.Enabled = true;
            }
            else
            {
                panelBottom.Visible = true;
                pbMarquee.Style = ProgressBarStyle.Marquee;
                lblMess.Text = "Exporting, please wait...";
                lblBottom.Text = text;
                btnConvert.Enabled = false;
            }
        }

        /// <summary>-1 starts the progress, n counts the items done in a folder, -2 ends it.</summary>
        private void SetValue(int count, string folderName)
        {
            if (count == -1) ShowMessage(0, string.Empty);
            else if (count == -2) ShowMessage(-2, string.Empty);
            else
            {
                if (lblMess.InvokeRequired)
                {
                    this.Invoke(new _ShowMessage(SetValue), new object[] { count, folderName });
                    return;
                }
                lblMess.Text = Program.currentFileName + " : " + folderName;
                lblBottom.Text = count + " item(s) exported";
                pbBlocks.Value = Math.Min(count, pbBlocks.Maximum);
            }
        }

        private void btnBrowseOutput_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                txtOutput.Text = folderBrowserDialog1.SelectedPath;
        }

        private void lblLogs_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Program.LogPATH);
            }
            catch { }
        }

        /// <summary>Logs in to the IMAP server chosen on the IMAP screen and lists its folders.</summary>
        private void AuthenticateIMAP_Click(object sender, EventArgs e)
        {
            string host = txtHost.Text.Trim();
            switch (Convert.ToString(drpIMapHost.SelectedItem))
            {
                case "GMAIL": host = "imap.gmail.com"; break;
                case "YAHOO": host = "imap.mail.yahoo.com"; break;
                case "AOL MAIL": host = "imap.aol.com"; break;
                case "ICLOUD": host = "imap.mail.me.com"; break;
            }
            Program.isAuthenticated = false;
            try
            {
                if (imapClient != null) imapClient.Dispose();
                imapClient = null;
                int port = int.Parse(txtPort.Text.Trim());
                imapClient = new ImapClient(host, port, txtUName.Text.Trim(), txtPWD.Text, port == 993 ? SecurityOptions.SSLImplicit : SecurityOptions.Auto);
                drpFolders.Items.Clear();
                foreach (ImapFolderInfo folder in imapClient.ListFolders())
                    drpFolders.Items.Add(folder.Name);
                if (drpFolders.Items.Count > 0) drpFolders.SelectedIndex = 0;
                Program.isAuthenticated = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Login failed: " + ex.Message);
            }
        }
    }
}
