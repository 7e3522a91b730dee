using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Domino;

namespace OstFileExporter
{
    public partial class MainForm
    {
        /// <summary>
        /// Opens the Notes database GlobalNSFFileName and lists its views and folders under a node
        /// for the file. Each view's node is keyed by the view's full name, which the export opens.
        /// </summary>
        void OPENFILE()
        {
            // Any failure while starting the session, opening the file or reading its views is
            // reported in a message box. The node list is built only after every view name has
            // been read, so a failure leaves the tree without a node for this file.
            try
            {
                // The session and the database are kept in m_session and dbLOTUS, so a second call
                // replaces both with handles for the new file.
                m_session = new NotesSession();
                m_session.Initialize("");
                // The false argument means a missing file is not created as a new database.
                dbLOTUS = m_session.GetDatabase("", GlobalNSFFileName, false);
                List<string> names = new List<string>();
                // Views comes back from COM as an object array, so each element is cast to
                // NotesView before its name is read.
                foreach (object view in (object[])dbLOTUS.Views)
                    names.Add(((NotesView)view).Name);
                // The nodes are added only after the loop, so the tree never shows part of a view
                // list.
                AddViewNodes(GlobalNSFFileName, names);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The database could not be opened: " + ex.Message);
            }
        }

        /// <summary>
        /// Has the same signature as AddViewNodes, so the method can queue itself on the UI thread.
        /// </summary>
        private delegate void _AddViewNodes(string fileName, List<string> views);

        private void AddViewNodes(string fileName, List<string> views)
        {
            // OPENFILE can run on a worker thread, and the tree and the label may only be changed
            // on the thread that created them. Invoke waits until the call has run there.
            if (tview.InvokeRequired)
            {
                this.Invoke(new _AddViewNodes(AddViewNodes), new object[] { fileName, views });
                // Without this return the nodes would be added a second time on the calling
                // thread.
                return;
            }
            lblFileName.Text = fileName;
            // Each call adds a new top-level node, so opening the same file twice gives two nodes
            // with the same text.
            TreeNode fileNode = tview.Nodes.Add(fileName);
            foreach (string name in views)
                fileNode.Nodes.Add(name, name, 0, 0);
            tview.ExpandAll();
        }

        /// <summary>
        /// A missing item gives an empty string instead of null, so callers can Trim, lower-case
        /// and compare the result directly.
        /// </summary>
        static string ItemText(NotesDocument doc, string name)
        {
            NotesItem item = doc.GetFirstItem(name);
            return item == null ? string.Empty : item.Text;
        }

        /// <summary>
        /// Fills the grid from the view in NodeValue: mail in the mail layout, Person documents in
        /// the contact layout, Appointment documents in the calendar layout.
        /// </summary>
        void AfterSelect()
        {
            // Any exception ends the loop. Rows bound before it stay in the grid, and the panel is
            // still switched back at the end.
            try
            {
                // Panel 1 is shown while the view is read and panel 0 afterwards. The early return
                // for a missing view also switches back to 0.
                DisplayPanel(1);
                // Each selection starts a new session, independent of m_session.
                NotesSession session = new NotesSession();
                session.Initialize("");
                NotesView view = session.GetDatabase("", Program.nsfInputFileName, false).GetView(NodeValue);
                // GetView returns null when the database has no view with this name.
                if (view == null)
                {
                    DisplayPanel(0);
                    return;
                }
                NotesViewNavigator nav = view.CreateViewNav();
                string layout = null;
                // GetFirstDocument and GetNextDocument skip category rows, so only document
                // entries are visited.
                for (NotesViewEntry entry = nav.GetFirstDocument(); entry != null; entry = nav.GetNextDocument(entry))
                {
                    NotesDocument doc = entry.Document;
                    string form = ItemText(doc, "Form").Trim().ToLower();
                    // The first document fixes the layout. If its Form is "Person", every later
                    // document in the view is shown as a contact, whatever its own form. An empty
                    // view binds nothing.
                    if (layout == null)
                    {
                        layout = form == "person" || form == "appointment" ? form : "mail";
                        // Each layout is bound once with the value -11 before its first row is
                        // added.
                        if (layout == "person") BindGridContacts(new ContactsClass { Incr = -11 });
                        else if (layout == "appointment") BindGridCalendar(new CalendarClass { Incr = -11 });
                        else BindGridInbox(null, "-11");
                    }
                    if (layout == "person")
                    {
                        ContactsClass contact = new ContactsClass();
                        contact.FullName = ItemText(doc, "FullName");
                        if (contact.FullName == string.Empty)
                            contact.FullName = (ItemText(doc, "FirstName") + " " + ItemText(doc, "LastName")).Trim();
                        contact.Company = ItemText(doc, "CompanyName");
                        contact.Email = ItemText(doc, "MailAddress");
                        contact.JobTitle = ItemText(doc, "JobTitle");
                        contact.BusinessPhoneNo = ItemText(doc, "OfficePhoneNumber");
                        contact.MobilePhoneNo = ItemText(doc, "CellPhoneNumber");
                        contact.HomePhoneNo = ItemText(doc, "PhoneNumber");
                        contact.WorkAddress_Street = ItemText(doc, "OfficeStreetAddress");
                        contact.WorkAddress_City = ItemText(doc, "OfficeCity");
                        contact.WorkAddress_StateOrProvince = ItemText(doc, "OfficeState");
                        contact.WorkAddress_PostalCode = ItemText(doc, "OfficeZip");
                        contact.WorkAddress_Country = ItemText(doc, "OfficeCountry");
                        BindGridContacts(contact);
                    }
                    else if (layout == "appointment")
                    {
                        CalendarClass cal = new CalendarClass();
                        cal.Subject = ItemText(doc, "Subject");
                        cal.StartDate = ItemText(doc, "StartDateTime");
                        cal.EndDate = ItemText(doc, "EndDateTime");
                        cal.SenderName = ItemText(doc, "Chair");
                        cal.Location = ItemText(doc, "Location");
                        cal.Body = ItemText(doc, "Body");
                        BindGridCalendar(cal);
                    }
                    else
                    {
                        InBoxClass mail = new InBoxClass();
                        mail.From = ItemText(doc, "From");
                        mail.Subject = ItemText(doc, "Subject");
                        mail.To = ItemText(doc, "SendTo");
                        mail.SentDate = ItemText(doc, "PostedDate");
                        mail.DDate = ItemText(doc, "DeliveredDate");
                        // A mail with no delivery date shows its posted date in both columns.
                        if (mail.DDate == string.Empty) mail.DDate = mail.SentDate;
                        mail.Body = ItemText(doc, "Body");
                        mail.CC = ItemText(doc, "CopyTo");
                        mail.BCC = ItemText(doc, "BlindCopyTo");
                        // The size counts only the UTF-8 bytes of the body text, not the
                        // attachments. A body of 1,500 ASCII characters gives 1,500 bytes.
                        mail.Size = FileSizeFormatter.FormatSize(Encoding.UTF8.GetByteCount(mail.Body));
                        StringBuilder att = new StringBuilder();
                        // The names from every attachment item are joined, each followed by ";",
                        // so two files give "a.pdf;b.txt;".
                        foreach (object o in (object[])doc.Items)
                        {
                            NotesItem item = (NotesItem)o;
                            if (item.type == IT_TYPE.ATTACHMENT)
                                foreach (object name in (object[])item.Values)
                                    att.Append(name).Append(";");
                        }
                        mail.ATT = att.ToString();
                        BindGridInbox(mail, "Inbox");
                    }
                }
            }
            catch { }
            // Runs both after a normal finish and after a caught exception.
            DisplayPanel(0);
        }

        /// <summary>Whether the document's Body is a MIME item rather than rich text.</summary>
        bool checkMime(NotesViewEntry entry)
        {
            // A document without a Body item gives false and takes the non-MIME path.
            NotesItem body = entry.Document.GetFirstItem("Body");
            return body != null && body.type == IT_TYPE.MIME_PART;
        }

        /// <summary>The text between the first start marker and the next end marker after it.</summary>
        string getBetweenString(string text, string start, string end)
        {
            // In "cid:0abc\"" with start "cid:0" and end "\"", the result is "abc". If either
            // marker is missing, the result is an empty string and no exception is thrown.
            int from = text.IndexOf(start);
            if (from < 0) return string.Empty;
            from += start.Length;
            // The end marker is searched for only after the start marker, so an earlier end marker
            // is ignored.
            int to = text.IndexOf(end, from);
            return to < 0 ? string.Empty : text.Substring(from, to - from);
        }

        /// <summary>The text between the first start marker and the last end marker.</summary>
        string getBetweenStringToLast(string text, string start, string end)
        {
            int from = text.IndexOf(start);
            if (from < 0) return string.Empty;
            from += start.Length;
            // "<a>1</a><a>2</a>" with "<a>" and "</a>" gives "1</a><a>2". The result is empty when
            // the last end marker lies before, or right at, the end of the start marker.
            int to = text.LastIndexOf(end);
            return to < from ? string.Empty : text.Substring(from, to - from);
        }

        /// <summary>A style attribute made from a DXL run's font: size, colour, bold, italic.</summary>
        string GetStyle(XmlNode run)
        {
            // A run with no font child gives an empty string, and the caller then writes "<span
            // >".
            XmlNode font = run.SelectSingleNode("font");
            if (font == null || font.Attributes == null) return string.Empty;
            StringBuilder css = new StringBuilder();
            // Values go into the CSS unchanged, so size "10pt" and color "red" give
            // style="font-size:10pt;color:red;". A style value that holds both "bold" and "italic"
            // adds both rules.
            XmlAttribute size = font.Attributes["size"], color = font.Attributes["color"], style = font.Attributes["style"];
            if (size != null) css.Append("font-size:").Append(size.Value).Append(";");
            if (color != null) css.Append("color:").Append(color.Value).Append(";");
            if (style != null && style.Value.Contains("bold")) css.Append("font-weight:bold;");
            if (style != null && style.Value.Contains("italic")) css.Append("font-style:italic;");
            return css.Length == 0 ? string.Empty : "style=\"" + css + "\"";
        }

        /// <summary>The MD5 of the text, as lower-case hex.</summary>
        string GetMD5Hash(string text)
        {
            // The hash serves as a fixed-length duplicate key for appointments. Its 16 bytes
            // become 32 hex characters.
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }

        /// <summary>
        /// Writes the ticked folders of one input file into Notes databases: one for the file
        /// ("names"), or one for each folder ("mails"). The items go through the same export loop
        /// as the other formats.
        /// </summary>
        void START_NSF(List<NodeClass> results, string fileName, PersonalStorage pst)
        {
            // Each input file gets a new session, which replaces m_session.
            m_session = new NotesSession();
            m_session.Initialize("");
            // With ConvertMime off, the MIME bodies written later stay MIME and are not turned
            // into rich text.
            m_session.ConvertMime = false;
            // In "mails" mode dbLOTUS stays null here, so no file-wide database exists.
            dbLOTUS = null;
            if (Program.NSFType == "names")
                dbLOTUS = m_session.GetDatabase("", OutputLocation + "\\" + GetSafeFilename(Path.GetFileNameWithoutExtension(fileName)) + "_" + Guid.NewGuid().ToString().Substring(0, 3) + ".nsf", true);
            // Passes the "NSF" export type and a null target store. Only the folders ticked in
            // results are read.
            CrawlFolders(pst.RootFolder.GetSubFolders(), results, fileName, pst, "NSF", null);
        }

        /// <summary>One item as a Notes document: Memo, Person or Appointment, filed in the view.</summary>
        void WriteNSFDocument(NotesDatabase db, string viewName, MapiMessage message, MailMessage mail)
        {
            NotesDocument doc = db.CreateDocument();
            // The MAPI item type decides the Notes form: a contact, a calendar item, or anything
            // else as mail.
            IMapiMessageItem item = message.ToMapiMessageItem();
            if (item is MapiContact)
            {
                MapiContact c = (MapiContact)item;
                // These Form values are the ones AfterSelect lower-cases and compares, so an
                // exported database shows contacts and appointments in their own grid layouts.
                doc.ReplaceItemValue("Form", "Person");
                doc.ReplaceItemValue("FullName", c.NameInfo.DisplayName);
                doc.ReplaceItemValue("FirstName", c.NameInfo.GivenName);
                doc.ReplaceItemValue("LastName", c.NameInfo.Surname);
                doc.ReplaceItemValue("MailAddress", c.ElectronicAddresses.Email1.EmailAddress);
                doc.ReplaceItemValue("CompanyName", c.ProfessionalInfo.CompanyName);
                doc.ReplaceItemValue("JobTitle", c.ProfessionalInfo.Title);
                doc.ReplaceItemValue("OfficePhoneNumber", c.Telephones.BusinessTelephoneNumber);
                doc.ReplaceItemValue("CellPhoneNumber", c.Telephones.MobileTelephoneNumber);
                doc.ReplaceItemValue("PhoneNumber", c.Telephones.HomeTelephoneNumber);
                doc.ReplaceItemValue("OfficeStreetAddress", c.PhysicalAddresses.WorkAddress.Street);
                doc.ReplaceItemValue("OfficeCity", c.PhysicalAddresses.WorkAddress.City);
                doc.ReplaceItemValue("OfficeState", c.PhysicalAddresses.WorkAddress.StateOrProvince);
                doc.ReplaceItemValue("OfficeZip", c.PhysicalAddresses.WorkAddress.PostalCode);
                doc.ReplaceItemValue("OfficeCountry", c.PhysicalAddresses.WorkAddress.Country);
                doc.ReplaceItemValue("StreetAddress", c.PhysicalAddresses.HomeAddress.Street);
                doc.ReplaceItemValue("City", c.PhysicalAddresses.HomeAddress.City);
                doc.ReplaceItemValue("Country", c.PhysicalAddresses.HomeAddress.Country);
            }
            else if (item is MapiCalendar)
            {
                MapiCalendar cal = (MapiCalendar)item;
                doc.ReplaceItemValue("Form", "Appointment");
                doc.ReplaceItemValue("Subject", cal.Subject);
                doc.ReplaceItemValue("StartDateTime", cal.StartDate);
                doc.ReplaceItemValue("EndDateTime", cal.EndDate);
                doc.ReplaceItemValue("Location", cal.Location);
                doc.ReplaceItemValue("Body", cal.Body);
            }
            else
            {
                doc.ReplaceItemValue("Form", "Memo");
                doc.ReplaceItemValue("Subject", mail.Subject);
                doc.ReplaceItemValue("From", Convert.ToString(mail.From));
                // Each address list is stored as an array, which gives a multi-value item. An
                // empty list gives an empty array.
                doc.ReplaceItemValue("SendTo", mail.To.ConvertAll(a => a.Address).ToArray());
                doc.ReplaceItemValue("CopyTo", mail.CC.ConvertAll(a => a.Address).ToArray());
                doc.ReplaceItemValue("BlindCopyTo", mail.Bcc.ConvertAll(a => a.Address).ToArray());
                // An unset date leaves PostedDate out.
                if (mail.Date != DateTime.MinValue) doc.ReplaceItemValue("PostedDate", mail.Date);
                NotesStream stream = m_session.CreateStream();
                // A whitespace-only HTML body counts as absent, and the plain body is used
                // instead.
                bool html = !string.IsNullOrEmpty(mail.HtmlBody) && mail.HtmlBody.Trim() != string.Empty;
                stream.WriteText(html ? mail.HtmlBody : mail.Body);
                doc.CreateMIMEEntity("Body").SetContentFromText(stream, html ? "text/html;charset=UTF-8" : "text/plain;charset=UTF-8", MIME_ENCODING.ENC_NONE);
                if (mail.Attachments.Count > 0)
                {
                    NotesRichTextItem files = doc.CreateRichTextItem("Attachments");
                    foreach (Attachment attachment in mail.Attachments)
                    {
                        // The GUID prefix keeps two attachments with the same name apart in the
                        // temp folder.
                        string path = Path.GetTempPath() + "\\nsf_" + Guid.NewGuid().ToString().Substring(0, 8) + "_" + GetSafeFilename(attachment.Name);
                        File.WriteAllBytes(path, attachment.Data);
                        files.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", path, attachment.Name);
                        File.Delete(path);
                    }
                }
            }
            // Save(true, false) forces the save and does not make the document a response. The
            // document is saved before it is filed.
            doc.Save(true, false);
            // The true argument creates the folder when it does not exist yet, so the first item
            // of a view creates its folder.
            doc.PutInFolder(viewName, true);
        }
    }
}
