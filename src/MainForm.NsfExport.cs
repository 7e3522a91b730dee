/*
 * Exports the notes of the selected views in one NSF database to a PST, an MBOX or one file per
 * message (EML, EMLX, MSG, HTML, MHTML or PDF), reading with Domino and writing with Aspose.Email.
 * Export_NSF_TO_PST_EML_MBOX opens the output first and then walks each selected folder. It reads
 * every document through two sessions opened on the same database and turns the document into a
 * contact, a calendar item or a mail message according to its Form. Each item is written at once
 * and counted in incrTotal, and progress is reported through SetValue with -1 at the start and -2
 * at the end. Members declared outside this method, such as arrDUP, BODY and isSMTP, are read or
 * updated as documents pass. GetAttachmentTempPath supplies the temporary paths that attachments
 * and embedded objects are extracted to.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Mime;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Mbox;
using Domino;

namespace OstFileExporter
{
    public partial class MainForm : Form
    {
        #region methods
        /// <summary>
        /// Runs the whole export in a single call, driven by Program.outFileType, Program.mboxType,
        /// Program.nsfInputFileName, Program.arrSelectedFolders, Program.isDemo and OutputLocation.
        /// Errors are contained at three levels: single fields or steps, whole documents and whole
        /// folders. A failing document is skipped, and a failing folder is logged while the next
        /// one still runs. Only a failed move to the next entry ends a folder early, and only an
        /// error outside all these handlers ends the export, in the outer catch.
        /// </summary>
        private void Export_NSF_TO_PST_EML_MBOX()
        {

            // Output directory for the current folder. It is set for each folder for EML, EMLX,
            // MSG, HTML, MHTML and PDF, and for MBOX in 'multiple' mode. For PST and single-file
            // MBOX it stays empty, and those paths never read it.
            string path_globalvar = string.Empty;
            // The one PST for the whole run. It is created before the folder loop, shared by all
            // folders, and disposed after the loop or in the outer catch. It stays null if
            // creation throws.
            PersonalStorage pst_gvar = null;
            // Current MBOX writer. In 'single' mode one writer serves every folder. In 'multiple'
            // mode it is replaced for each folder, with the previous writer disposed first. For
            // any other mboxType value it stays null.
            MboxStorageWriter mbox_gvar = null;


            try
            {
                //output file logic
                if (Program.outFileType == "PST")
                {
                    // Only the creation of the PST is guarded here. A failure is logged, and the
                    // method still goes on to open the sessions and walk the folders.
                    try
                    {
                        ShowMessage(0, string.Empty);

                        // The name is the input file's name without its extension, passed through
                        // GetSafeFilename, then an underscore and the first two characters of a
                        // new GUID. An input 'mail.nsf' gives something like
                        // '<output>\mail_3f.pst'. Two hex characters allow 256 suffixes, so
                        // repeated runs into the same folder usually, but not always, get distinct
                        // names.
                        string pst_outfilename = this.OutputLocation + "\\" + GetSafeFilename(Path.GetFileNameWithoutExtension(Program.nsfInputFileName).Trim()) + "_" + Guid.NewGuid().ToString().Substring(0, 2).Trim() + ".pst";
                        pst_gvar = PersonalStorage.Create(pst_outfilename, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
                        // Adds the standard Contacts folder to the new PST. Contacts read from a
                        // view are still added to the folder built from that view's path, not to
                        // this one.
                        pst_gvar.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);


                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            // Writing the log can itself fail, for example when the log path
                            // cannot be written. That second failure is ignored so the export is
                            // not stopped by logging.
                            File.AppendAllText(Program.LogPATH, ex.ToString());
                        }
                        catch { }

                    }

                }
                else if (Program.outFileType == "MBOX")
                {

                    // Uses the same naming rule as the PST file, with an .mbox extension. This
                    // name is used only in 'single' mode; 'multiple' mode names one file per
                    // folder inside the folder loop.
                    string mbox_outfilename = this.OutputLocation + "\\" + GetSafeFilename(Path.GetFileNameWithoutExtension(Program.nsfInputFileName).Trim()) + "_" + Guid.NewGuid().ToString().Substring(0, 2).Trim() + ".mbox";
                    if (Program.mboxType == "single")
                        mbox_gvar = new MboxrdStorageWriter(mbox_outfilename, false);


                }

                // Target PST folder for the current view. It is resolved again from the root for
                // each folder, and the contact, appointment and mail writers below all add to it.
                Aspose.Email.Storage.Pst.FolderInfo pst_mainFolder = null;
                // SetValue receives -1 before anything is counted, then the running incrTotal and
                // the current view name after each written item, and -2 once all folders are done.
                SetValue(-1, string.Empty);
                Domino.NotesSession s, s1;
                // Session s supplies the documents whose forms, items, MIME entities and
                // attachments are converted. It also creates the DXL exporter and the stream used
                // for MIME bodies.
                s = new Domino.NotesSession();
                s.Initialize("");

                try
                {
                    // With MIME conversion off, a MIME body stays MIME, so doc.GetMIMEEntity can
                    // return its parts instead of a converted rich-text item. If the property
                    // cannot be set, the error is ignored and the session keeps its default.
                    s.ConvertMime = false;
                }
                catch { }

                //For the second Session we want to use all defaults for MIME conversion
                s1 = new Domino.NotesSession();
                // s1 is read only through doc1, to take the Body text as strBody. That text feeds
                // the SMTP body branch, the plain-text fallback for non-rich-text bodies and the
                // replacement applied when isMimeReplace is set.
                s1.Initialize("");

                Domino.NotesDatabase db, db1;
                // db and db1 open the same NSF file, one through each session, so every document
                // can be read twice: once with MIME left as MIME and once with default conversion.
                db = s.GetDatabase("", Program.nsfInputFileName, false);
                db1 = s1.GetDatabase("", Program.nsfInputFileName, false);
                Domino.NotesViewNavigator vn, vn1;
                // Declared outside all loops, but a new calendar object is assigned for each
                // appointment document before any field is set.
                Aspose.Email.Mapi.MapiCalendar cal = null;
                string sub = string.Empty;

                // Each selected node supplies a view path. Any exception inside one folder is
                // logged by the catch at the end of this loop body, and the loop then moves to the
                // next selected node.
                foreach (NodeClass selectedFolder in Program.arrSelectedFolders)
                {
                    try
                    {
                        string fileName = selectedFolder.NodeFullPath;

                        // Only one trailing backslash is removed, so 'Folders\Work\' becomes
                        // 'Folders\Work' before it is used as a view name and as a directory path.
                        if (fileName.EndsWith("\\")) fileName = fileName.Substring(0, fileName.Length - 1);

                        // Blank or whitespace-only paths are skipped before any view lookup or
                        // directory creation.
                        if (fileName.Trim() == string.Empty)
                        {
                            continue;
                        }
                        if (Program.outFileType == "EML" || Program.outFileType == "EMLX" || Program.outFileType == "MSG" || Program.outFileType == "HTML" || Program.outFileType == "MHTML" || Program.outFileType == "PDF")
                        {
                            //Folder Logic
                            path_globalvar = OutputLocation + "\\" + fileName;
                            // For per-message formats the view path is mirrored under
                            // OutputLocation: 'Folders\Work' is written to
                            // '<output>\Folders\Work'. CreateDirectory builds any missing parent
                            // directories too.
                            if (!System.IO.Directory.Exists(path_globalvar))
                            {
                                System.IO.Directory.CreateDirectory(path_globalvar);
                            }
                        }

                        // The view is looked up by its full path. A path that names no view skips
                        // the folder without logging anything.
                        Domino.NotesView view = db.GetView(fileName);
                        if (view == null)
                        {
                            continue;
                        }
                        vn = view.CreateViewNav(0);
                        // ve walks the view as opened through s and ve1 walks the same view
                        // through s1. Both start at the first document and are moved together at
                        // the end of each pass. ve1.Document is therefore taken to be the same
                        // note as ve.Document, which holds as long as both navigators list the
                        // documents in the same order.
                        Domino.NotesViewEntry ve = vn.GetFirstDocument();


                        Domino.NotesView view1 = db1.GetView(fileName);
                        vn1 = view1.CreateViewNav(0);
                        Domino.NotesViewEntry ve1 = vn1.GetFirstDocument();

                        string viewName = view.Name;
                        try
                        {
                            // Only the last segment of a nested view name is kept for progress
                            // display and MBOX file names: 'Projects\Active' gives 'Active'. If
                            // splitting throws, the full view name is used.
                            if (viewName.Contains("\\"))
                            {
                                string[] fileNameAfterSplit = viewName.Split('\\');
                                int cntr = fileNameAfterSplit.Length - 1;
                                viewName = fileNameAfterSplit[cntr].Trim();
                            }
                        }
                        catch
                        {
                            viewName = view.Name;
                        }
                        bool isPerson = false;
                        bool isAppointment = false;

                        if (Program.outFileType == "PST")
                        {
                            // Parenthesised system names are stripped for the PST path: '($Inbox)'
                            // loses '($' and ')' and becomes 'Inbox'.
                            fileName = fileName.Replace("($", string.Empty).Replace(")", string.Empty);
                            string[] strtsplt = fileName.Split('\\');
                            pst_mainFolder = pst_gvar.RootFolder;

                            // Each path segment is found or created under the previous one,
                            // starting from the root. 'Folders\Work' reaches 'Folders' first and
                            // then 'Work' inside it. Existing folders are reused, so two views
                            // that map to the same cleaned name share one PST folder.
                            foreach (string strTmp in strtsplt)
                            {
                                // Any '(', ')' or '$' left in a segment is removed as well, so
                                // '(Drafts)' gives 'Drafts'.
                                string strMainTmp = strTmp.Replace("(", string.Empty).Replace(")", string.Empty).Replace("$", string.Empty);

                                Aspose.Email.Storage.Pst.FolderInfo currentFolder = pst_mainFolder.GetSubFolder(strMainTmp);

                                if (currentFolder == null)
                                    pst_mainFolder = pst_mainFolder.AddSubFolder(strMainTmp);
                                else
                                    pst_mainFolder = pst_mainFolder.GetSubFolder(strMainTmp);

                            }

                        }
                        //output file logic

                        if (Program.outFileType == "MBOX")
                        {
                            // In 'multiple' mode each folder gets its own file inside a directory
                            // that mirrors the view path, named from the last view segment plus
                            // three GUID characters, for example
                            // '<output>\Folders\Work\Work_a1b.mbox'. The previous folder's writer
                            // is disposed before the reference is replaced, so it is closed rather
                            // than dropped.
                            if (Program.mboxType == "multiple")
                            {
                                path_globalvar = OutputLocation + "\\" + fileName;
                                //Folder Logic
                                if (!System.IO.Directory.Exists(path_globalvar))
                                {
                                    System.IO.Directory.CreateDirectory(path_globalvar);
                                }
                                if (mbox_gvar != null)
                                    mbox_gvar.Dispose();
                                mbox_gvar = new MboxrdStorageWriter(path_globalvar + "\\" + viewName + "_" + Guid.NewGuid().ToString().Substring(0, 3).Trim() + ".mbox", false);
                            }
                        }

                        // itemNumber counts the items of this folder only, and only in demo mode.
                        int itemNumber = 0;

                        // Runs until the navigator returns null after the last document, a move to
                        // the next entry throws, or the demo limit is reached.
                        while (ve != null)
                        {
                            // Per-document handler. Any exception while reading, building or
                            // writing this document abandons the rest of it without logging, and
                            // control falls through to the navigation step below, so the next
                            // document is still read.
                            try
                            {
                                // The demo limit is counted per folder, because itemNumber is reset to
                                // 0 for every selected folder.
                                if (Program.isDemo)
                                {
                                    if (itemNumber >= 10) break;
                                }

                                Domino.NotesDocument doc1 = ve1.Document;

                                string strBody = string.Empty;

                                try
                                {
                                    // strBody holds the Body text as the default-conversion
                                    // session sees it. When the item is missing, reading Text on
                                    // the null item throws and strBody stays empty.
                                    strBody = doc1.GetFirstItem("Body").Text;
                                }
                                catch
                                {

                                }


                                bool isMime = false;

                                // When isMime is false, the rich-text branch builds the body. When
                                // it is true, the isSMTP member chooses between the SMTP text
                                // branch and the MIME-entity branch.
                                isMime = checkMime(ve);

                                Domino.NotesDocument doc = ve.Document;

                                // The Form item decides what kind of item is built. A document
                                // with no Form leaves docForm null, reading its Text below throws,
                                // and the per-document handler skips the whole document while the
                                // navigators still move on.
                                Domino.NotesItem docForm = doc.GetFirstItem("Form");

                                bool isMeetingAccepted = false;

                                object[] docItems = (object[])doc.Items;
                                // An item whose name contains 'Transcript' and whose text is
                                // exactly '1' sets isMeetingAccepted, which switches the message
                                // date to the StartDateTime rule under Report Time. Items that
                                // fail to read are ignored.
                                foreach (object itemObject in docItems)
                                {
                                    try
                                    {
                                        Domino.NotesItem item = (Domino.NotesItem)itemObject;

                                        if (item.Name.Contains("Transcript"))
                                            if (item.Text == "1")
                                                isMeetingAccepted = true;

                                    }
                                    catch { }
                                }



                                isAppointment = false;
                                isPerson = false;
                                // The form is compared without regard to case or surrounding
                                // spaces, so 'Appointment ' matches. Any value other than
                                // 'appointment' or 'person' is handled as mail.
                                if (docForm.Text.ToLower().Trim() == "appointment") isAppointment = true;
                                if (docForm.Text.ToLower().Trim() == "person") isPerson = true;

                                // A contact and a mail message are created for every document.
                                // Only the one that matches the form is filled and written, and
                                // the other is discarded.
                                Aspose.Email.Mapi.MapiContact contact = new MapiContact();
                                MailMessage mailMessage = new MailMessage();

                                // A second snapshot of the item list. The attachment loop under
                                // Create Body walks it to find rich-text objects and file
                                // attachments.
                                object[] arrItems = (object[])doc.Items;

                                #region Create Contact item
                                // Person documents become contacts only when the output is a PST.
                                // For every other output type they are neither written nor
                                // counted.
                                if (isPerson)
                                {
                                    if (Program.outFileType == "PST")
                                    {
                                        #region create contact

                                        try
                                        {
                                            // Set when FullName has text. It keeps the name
                                            // assembled from the separate name parts below from
                                            // overwriting the display name.
                                            bool onlyfullname = false;
                                            #region main items

                                            try
                                            {
                                                Domino.NotesItem docfullName = doc.GetFirstItem("FullName");
                                                if (docfullName != null)
                                                    if (docfullName.Text != string.Empty)
                                                    {
                                                        contact.NameInfo.DisplayName = docfullName.Text;
                                                        onlyfullname = true;
                                                    }
                                            }
                                            catch { }
                                            // Built from FirstName, MiddleInitial and LastName in
                                            // that order, each trimmed, with a space after the
                                            // first two. 'First', 'M' and 'Last' give 'First M
                                            // Last'. A missing part is skipped, so FirstName and
                                            // LastName alone give 'First Last'.
                                            string dispname = string.Empty;

                                            try
                                            {
                                                Domino.NotesItem docfirstname = doc.GetFirstItem("FirstName");
                                                if (docfirstname != null)
                                                    if (docfirstname.Text != string.Empty)
                                                    {
                                                        contact.NameInfo.GivenName = docfirstname.Text;
                                                        dispname = dispname + docfirstname.Text.Trim() + " ";
                                                    }
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem doccat = doc.GetFirstItem("Categories");
                                                if (doccat != null)
                                                    if (doccat.ValueLength > 0)
                                                    {
                                                        // The item's whole Text goes in as a single category
                                                        // string, whatever number of values the item holds.
                                                        string[] cat = { doccat.Text };
                                                        contact.Categories = cat;
                                                    }
                                            }
                                            catch { }

                                            try
                                            {
                                                Domino.NotesItem docmiddleinitial = doc.GetFirstItem("MiddleInitial");
                                                if (docmiddleinitial != null)
                                                    if (docmiddleinitial.Text != string.Empty)
                                                    {
                                                        contact.NameInfo.MiddleName = docmiddleinitial.Text;
                                                        dispname = dispname + docmiddleinitial.Text.Trim() + " ";
                                                    }
                                            }
                                            catch { }

                                            try
                                            {
                                                Domino.NotesItem doclastname = doc.GetFirstItem("LastName");
                                                if (doclastname != null)
                                                    if (doclastname.Text != string.Empty)
                                                    {
                                                        contact.NameInfo.Surname = doclastname.Text;
                                                        dispname = dispname + doclastname.Text.Trim();
                                                    }
                                            }
                                            catch { }
                                            try
                                            {
                                                // Runs only when FullName was empty. If no name part
                                                // was found either, the display name becomes an
                                                // empty string.
                                                if (!onlyfullname) contact.NameInfo.DisplayName = dispname.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                // JobTitle sets the title first. The Title item read
                                                // further down overwrites it whenever Title has
                                                // text, so Title wins when both are present.
                                                Domino.NotesItem docjobtitle = doc.GetFirstItem("JobTitle");
                                                if (docjobtitle != null)
                                                    if (docjobtitle.Text != string.Empty) contact.ProfessionalInfo.Title = docjobtitle.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem doccellphone = doc.GetFirstItem("CellPhoneNumber");
                                                if (doccellphone != null)
                                                    if (doccellphone.Text != string.Empty) contact.Telephones.MobileTelephoneNumber = doccellphone.Text;
                                            }
                                            catch { }
                                            try
                                            {
                                                // Items with an Office prefix, together with
                                                // CompanyName and Department, fill the business
                                                // fields and the work address. The unprefixed City,
                                                // Country, Zip, State and StreetAddress items fill
                                                // the home address further down.
                                                Domino.NotesItem doccity = doc.GetFirstItem("OfficeCity");
                                                if (doccity != null)
                                                    if (doccity.Text != string.Empty) contact.PhysicalAddresses.WorkAddress.City = doccity.Text;
                                            }
                                            catch { }
                                            try
                                            {
                                                // The mail address is stored exactly as read. Most
                                                // other fields below are trimmed before they are
                                                // stored.
                                                Domino.NotesItem docemail = doc.GetFirstItem("MailAddress");
                                                if (docemail != null)
                                                    if (docemail.Text != string.Empty) contact.ElectronicAddresses.Email1 = docemail.Text;
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem doctitle = doc.GetFirstItem("Title");
                                                if (doctitle != null)
                                                    if (doctitle.Text != string.Empty) contact.ProfessionalInfo.Title = doctitle.Text;
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem docofccompname = doc.GetFirstItem("CompanyName");
                                                if (docofccompname != null)
                                                    if (docofccompname.Text != string.Empty) contact.ProfessionalInfo.CompanyName = docofccompname.Text;
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem docofccountry = doc.GetFirstItem("OfficeCountry");
                                                if (docofccountry != null)
                                                    if (docofccountry.Text != string.Empty) contact.PhysicalAddresses.WorkAddress.Country = docofccountry.Text;
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem docofczip = doc.GetFirstItem("OfficeZip");
                                                if (docofczip != null)
                                                    if (docofczip.Text != string.Empty) contact.PhysicalAddresses.WorkAddress.PostalCode = docofczip.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem docofcstate = doc.GetFirstItem("OfficeState");
                                                if (docofcstate != null)
                                                    if (docofcstate.Text != string.Empty) contact.PhysicalAddresses.WorkAddress.StateOrProvince = docofcstate.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem docofcstrtadd = doc.GetFirstItem("OfficeStreetAddress");
                                                if (docofcstrtadd != null)
                                                    if (docofcstrtadd.Text != string.Empty) contact.PhysicalAddresses.WorkAddress.Street = docofcstrtadd.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem docofcfax = doc.GetFirstItem("OfficeFaxPhoneNumber");
                                                // Both the business fax and the home fax are written
                                                // through the FaxNumber property of their
                                                // electronic-address entry.
                                                if (docofcfax != null)
                                                    if (docofcfax.Text != string.Empty) contact.ElectronicAddresses.BusinessFax.FaxNumber = docofcfax.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem docofcphone = doc.GetFirstItem("OfficePhoneNumber");
                                                if (docofcphone != null)
                                                    if (docofcphone.Text != string.Empty) contact.Telephones.BusinessTelephoneNumber = docofcphone.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem docdepartment = doc.GetFirstItem("Department");
                                                if (docdepartment != null)
                                                    if (docdepartment.Text != string.Empty) contact.ProfessionalInfo.DepartmentName = docdepartment.Text.Trim();
                                            }
                                            catch { }

                                            #endregion main items

                                            #region home info
                                            try
                                            {
                                                Domino.NotesItem homecity = doc.GetFirstItem("City");
                                                if (homecity != null)
                                                    if (homecity.Text != string.Empty) contact.PhysicalAddresses.HomeAddress.City = homecity.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem homecountry = doc.GetFirstItem("Country");
                                                if (homecountry != null)
                                                    if (homecountry.Text != string.Empty) contact.PhysicalAddresses.HomeAddress.Country = homecountry.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem homezip = doc.GetFirstItem("Zip");
                                                if (homezip != null)
                                                    if (homezip.Text != string.Empty) contact.PhysicalAddresses.HomeAddress.PostalCode = homezip.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem homestate = doc.GetFirstItem("State");
                                                if (homestate != null)
                                                    if (homestate.Text != string.Empty) contact.PhysicalAddresses.HomeAddress.StateOrProvince = homestate.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem homestrtadd = doc.GetFirstItem("StreetAddress");
                                                if (homestrtadd != null)
                                                    if (homestrtadd.Text != string.Empty) contact.PhysicalAddresses.HomeAddress.Street = homestrtadd.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem homefax = doc.GetFirstItem("HomeFAXPhoneNumber");
                                                if (homefax != null)
                                                    if (homefax.Text != string.Empty) contact.ElectronicAddresses.HomeFax.FaxNumber = homefax.Text.Trim();
                                            }
                                            catch { }

                                            #endregion home info

                                            #region other info
                                            try
                                            {
                                                Domino.NotesItem homephone = doc.GetFirstItem("PhoneNumber");
                                                if (homephone != null)
                                                    if (homephone.Text != string.Empty) contact.Telephones.HomeTelephoneNumber = homephone.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                // The WebSite item is stored as the business home
                                                // page in the contact's personal information.
                                                Domino.NotesItem docofcwebsite = doc.GetFirstItem("WebSite");
                                                if (docofcwebsite != null)
                                                    if (docofcwebsite.Text != string.Empty) contact.PersonalInfo.BusinessHomePage = docofcwebsite.Text.Trim();
                                            }
                                            catch { }

                                            #endregion other info
                                        }
                                        catch (Exception ex)
                                        {
                                            try
                                            {
                                                File.AppendAllText(Program.LogPATH, ex.ToString());
                                            }

                                            catch { }
                                        }
                                        #endregion create contact
                                    }
                                }
                                #endregion Create Contact item

                                #region create appointment item

                                else if (isAppointment)
                                {
                                    if (Program.outFileType == "PST")
                                    {
                                        try
                                        {
                                            // A fresh calendar object is made for each appointment
                                            // document. For a list of start times the same object
                                            // is updated and added again for each new instance.
                                            cal = new Aspose.Email.Mapi.MapiCalendar();

                                            string strStartDtme = string.Empty;
                                            string strEndDte = string.Empty;
                                            string strSub = string.Empty;
                                            string strBd = string.Empty;

                                            try
                                            {
                                                // Start, end, subject and body are read as trimmed
                                                // text. A missing or empty item leaves an empty
                                                // string, which the assignments below check before
                                                // setting a date or the subject.
                                                Domino.NotesItem docStartDateTime = doc.GetFirstItem("StartDateTime");
                                                if (docStartDateTime != null)
                                                    if (docStartDateTime.Text != string.Empty) strStartDtme = docStartDateTime.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem docEndDateTime = doc.GetFirstItem("EndDateTime");
                                                if (docEndDateTime != null)
                                                    if (docEndDateTime.Text != string.Empty) strEndDte = docEndDateTime.Text.Trim();
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem docSubject = doc.GetFirstItem("Subject");
                                                if (docSubject != null)
                                                    if (docSubject.Text != string.Empty)
                                                    {
                                                        strSub = docSubject.Text.Trim();
                                                        sub = strSub;
                                                    }
                                            }
                                            catch { }
                                            try
                                            {
                                                Domino.NotesItem docBody = doc.GetFirstItem("Body");
                                                if (docBody != null)
                                                    if (docBody.Text != string.Empty) strBd = docBody.Text.Trim();
                                            }
                                            catch { }

                                            bool issemicolon = false;

                                            // A ';' anywhere in the start text means it is treated
                                            // as a list of start times, and each one becomes its
                                            // own calendar entry in the second block. Without a
                                            // ';' a single entry is made.
                                            if (strStartDtme.Trim().Contains(";")) issemicolon = true;

                                            if (!issemicolon)
                                            {
                                                // The key joins start, end and subject with '_', for
                                                // example 'S_E_Weekly review'. Its GetMD5Hash result
                                                // is stored in arrDUP, which this method never
                                                // clears. An appointment with the same three values,
                                                // in this folder or in any later one, is therefore
                                                // added only once.
                                                string duplicateKey = strStartDtme.Trim() + "_" + strEndDte.Trim() + "_" + strSub.Trim();
                                                string duplicateHash = GetMD5Hash(duplicateKey.Trim());
                                                if (!arrDUP.Contains(duplicateHash))
                                                {
                                                    arrDUP.Add(duplicateHash);
                                                    try
                                                    {
                                                        if (strStartDtme != string.Empty)
                                                        {
                                                            // Convert.ToDateTime parses with the current
                                                            // culture. A value it cannot parse is skipped, the
                                                            // calendar keeps its default date, and the item is
                                                            // still added.
                                                            cal.StartDate = Convert.ToDateTime(strStartDtme);
                                                        }
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        if (strEndDte != string.Empty)
                                                        {
                                                            cal.EndDate = Convert.ToDateTime(strEndDte);
                                                        }
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        if (strSub != string.Empty)
                                                        {
                                                            cal.Subject = strSub;
                                                            sub = cal.Subject;
                                                        }
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        // The body is assigned even when it is empty, so the
                                                        // calendar body always reflects this document.
                                                        cal.Body = strBd;
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        // The total and the progress display advance only
                                                        // when the add succeeds, because both follow the add
                                                        // inside the same try.
                                                        pst_mainFolder.AddMapiMessageItem(cal);
                                                        incrTotal++;
                                                        SetValue(incrTotal, viewName);
                                                    }
                                                    catch { }
                                                }

                                            }

                                            if (issemicolon)
                                            {
                                                // Start and end lists are matched by index. If the
                                                // end list has fewer entries than the start list,
                                                // strEndArr[occurrence] throws. The surrounding catch
                                                // then ends the loop, and the remaining instances are
                                                // not added.
                                                string[] strStartArr = strStartDtme.Split(';');
                                                string[] strEndArr = strEndDte.Split(';');

                                                // The start list drives the loop. Start 'a;b;c' with
                                                // end 'x;y;z' gives three entries pairing a-x, b-y
                                                // and c-z, and each pair is checked against arrDUP
                                                // under its own key.
                                                for (int occurrence = 0; occurrence < strStartArr.Length; occurrence++)
                                                {
                                                    strStartDtme = strStartArr[occurrence].Trim();
                                                    strEndDte = strEndArr[occurrence].Trim();
                                                    string duplicateKey = strStartDtme.Trim() + "_" + strEndDte.Trim() + "_" + strSub.Trim();
                                                    string duplicateHash = GetMD5Hash(duplicateKey.Trim());
                                                    if (!arrDUP.Contains(duplicateHash))
                                                    {
                                                        arrDUP.Add(duplicateHash);
                                                        try
                                                        {
                                                            if (strStartDtme != string.Empty)
                                                            {
                                                                cal.StartDate = Convert.ToDateTime(strStartDtme);
                                                            }
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            if (strEndDte != string.Empty)
                                                            {
                                                                cal.EndDate = Convert.ToDateTime(strEndDte);
                                                            }
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            if (strSub != string.Empty)
                                                            {
                                                                cal.Subject = strSub;
                                                                sub = cal.Subject;
                                                            }
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            cal.Body = strBd;
                                                        }
                                                        catch { }

                                                        try
                                                        {
                                                            pst_mainFolder.AddMapiMessageItem(cal);
                                                            incrTotal++;
                                                            SetValue(incrTotal, viewName);
                                                        }
                                                        catch { }
                                                    }
                                                }

                                            }

                                        }
                                        catch
                                        {
                                        }
                                    }
                                }

                                #endregion create appointment item
                                else
                                {
                                    #region Save Mails

                                    // Covers the whole mail build. An exception that escapes the
                                    // inner handlers leaves the message partly filled, and it is
                                    // still converted and written below.
                                    try
                                    {
                                        try
                                        {
                                            mailMessage.IsDraft = false;
                                        }
                                        catch { }

                                        #region Create To

                                        try
                                        {
                                            // strSendTo starts empty, so the SendTo branch always
                                            // runs first. Notes name parts are flattened: 'CN=User
                                            // One/OU=Unit/O=Org' becomes 'User One/Unit/Org'. '.;'
                                            // becomes ';' and double quotes are dropped.
                                            // InetSendTo is read only when this leaves nothing.
                                            string strSendTo = string.Empty;
                                            try
                                            {
                                                if (strSendTo == string.Empty)
                                                {
                                                    Domino.NotesItem docSendTo = doc.GetFirstItem("SendTo");
                                                    if (docSendTo != null)
                                                        if (docSendTo.Text != string.Empty) strSendTo = docSendTo.Text.Trim();
                                                    strSendTo = strSendTo.Replace("CN=", string.Empty).Replace("OU=", string.Empty).Replace("O=", string.Empty);
                                                    strSendTo = strSendTo.Replace(".;", ";").Replace("\"", string.Empty).Trim();
                                                }
                                            }
                                            catch { }

                                            // The fallback applies the same removals. Quotes are
                                            // stripped once more below, so both sources end up
                                            // without them.
                                            if (strSendTo == string.Empty)
                                            {
                                                try
                                                {
                                                    Domino.NotesItem docInetSendTo = doc.GetFirstItem("InetSendTo");
                                                    if (docInetSendTo != null)
                                                        if (docInetSendTo.Text != string.Empty) strSendTo = docInetSendTo.Text.Trim();
                                                }
                                                catch { }
                                                strSendTo = strSendTo.Replace("CN=", string.Empty).Replace("OU=", string.Empty).Replace("O=", string.Empty);
                                                strSendTo = strSendTo.Replace(".;", ";");
                                            }

                                            strSendTo = strSendTo.Replace("\"", string.Empty).Trim();
                                            // If assigning the string throws, the catch leaves To
                                            // unset, and the rest of the message is still built.
                                            mailMessage.To = strSendTo;
                                        }
                                        catch { }

                                        #endregion Create To

                                        #region Create Cc

                                        try
                                        {
                                            // Cc follows the same order as To: CopyTo first, then
                                            // InetCopyTo only when CopyTo yields nothing.
                                            string strSendCc = string.Empty;

                                            try
                                            {
                                                if (strSendCc == string.Empty)
                                                {
                                                    Domino.NotesItem docCopTo = doc.GetFirstItem("CopyTo");
                                                    if (docCopTo != null)
                                                        if (docCopTo.Text != string.Empty) strSendCc = docCopTo.Text.Trim();
                                                    strSendCc = strSendCc.Replace("CN=", string.Empty).Replace("OU=", string.Empty).Replace("O=", string.Empty);
                                                    strSendCc = strSendCc.Replace(".;", ";").Replace("\"", string.Empty).Trim();
                                                }
                                            }
                                            catch { }

                                            if (strSendCc == string.Empty)
                                            {
                                                try
                                                {
                                                    Domino.NotesItem docInetCopTo = doc.GetFirstItem("InetCopyTo");
                                                    // For Cc, the Internet-address item is used only
                                                    // when its trimmed text is longer than 3 characters.
                                                    // Shorter values are treated as empty, so
                                                    // mailMessage.CC ends up as an empty string.
                                                    if (docInetCopTo != null)
                                                        if (docInetCopTo.Text != string.Empty && docInetCopTo.Text.Trim().Length > 3) strSendCc = docInetCopTo.Text.Trim();
                                                }
                                                catch { }
                                                strSendCc = strSendCc.Replace("CN=", string.Empty).Replace("OU=", string.Empty).Replace("O=", string.Empty);
                                                strSendCc = strSendCc.Replace(".;", ";");
                                            }

                                            strSendCc = strSendCc.Replace("\"", string.Empty).Trim();
                                            mailMessage.CC = strSendCc;

                                        }
                                        catch { }

                                        #endregion Create Cc

                                        #region Create Bcc

                                        try
                                        {
                                            // Bcc follows the same rule as Cc. BlindCopyTo is read
                                            // first, and InetBlindCopyTo is used only when its
                                            // trimmed text is longer than 3 characters: 'a@b' has
                                            // 3 and is ignored, while 'a@bc' is used.
                                            string strSendBCc = string.Empty;

                                            try
                                            {
                                                if (strSendBCc == string.Empty)
                                                {
                                                    Domino.NotesItem docBCopTo = doc.GetFirstItem("BlindCopyTo");
                                                    if (docBCopTo != null)
                                                        if (docBCopTo.Text != string.Empty) strSendBCc = docBCopTo.Text.Trim();
                                                    strSendBCc = strSendBCc.Replace("CN=", string.Empty).Replace("OU=", string.Empty).Replace("O=", string.Empty);
                                                    strSendBCc = strSendBCc.Replace(".;", ";").Replace("\"", string.Empty).Trim();
                                                }
                                            }
                                            catch { }

                                            if (strSendBCc == string.Empty)
                                            {
                                                try
                                                {
                                                    Domino.NotesItem docInetBCopTo = doc.GetFirstItem("InetBlindCopyTo");
                                                    if (docInetBCopTo != null)
                                                        if (docInetBCopTo.Text != string.Empty && docInetBCopTo.Text.Trim().Length > 3) strSendBCc = docInetBCopTo.Text.Trim();
                                                }
                                                catch { }
                                                strSendBCc = strSendBCc.Replace("CN=", string.Empty).Replace("OU=", string.Empty).Replace("O=", string.Empty);
                                                strSendBCc = strSendBCc.Replace(".;", ";");
                                            }

                                            strSendBCc = strSendBCc.Replace("\"", string.Empty).Trim();
                                            mailMessage.Bcc = strSendBCc;
                                        }
                                        catch { }

                                        #endregion Create Bcc

                                        #region Create Subject

                                        try
                                        {
                                            // The subject is copied untrimmed. A missing or empty
                                            // Subject item leaves the message subject unset.
                                            Domino.NotesItem docSubject = doc.GetFirstItem("Subject");
                                            if (docSubject != null)
                                                if (docSubject.Text != string.Empty)
                                                {
                                                    mailMessage.Subject = docSubject.Text;
                                                    sub = docSubject.Text;
                                                }
                                        }
                                        catch { }

                                        #endregion Create Subject

                                        #region Create From and Sender

                                        // isMsg and isLotus become true only when assigning the
                                        // Notes From text to mailMessage.From throws.
                                        // isMailSenderType starts false for every document.
                                        bool isLotus = false;
                                        bool isMailSenderType = false;
                                        bool isMsg = false;

                                        try
                                        {
                                            Domino.NotesItem docFrom = doc.GetFirstItem("From");
                                            try
                                            {
                                                // A From item that is missing or empty leaves From
                                                // unset. No fallback runs in that case, because the
                                                // flags stay false.
                                                if (docFrom != null)
                                                    if (docFrom.Text != string.Empty)
                                                        mailMessage.From = docFrom.Text.Replace("\"", string.Empty).Trim();
                                            }
                                            catch { isMsg = true; isLotus = true; }

                                            try
                                            {
                                                if (!isMailSenderType)
                                                {
                                                    // After a failed assignment, the Notes From text is
                                                    // added as a raw From header without quotes.
                                                    // isMailSenderType records that it had text.
                                                    if (isLotus)
                                                    {
                                                        if (docFrom.Text.Trim() != string.Empty) isMailSenderType = true;
                                                        string fromText = docFrom.Text.Trim();

                                                        mailMessage.Headers.Add("From", fromText.Replace("\"", string.Empty).Trim());
                                                    }
                                                }
                                            }
                                            catch { }

                                            // INetFrom is tried only on that failure path. When it
                                            // sets From, isMailSenderType is reset to false, so
                                            // the block below also writes INetFrom as a From
                                            // header. If INetFrom is missing, reading its Text
                                            // there throws and no header is added.
                                            if (isMsg)
                                            {
                                                try
                                                {
                                                    docFrom = doc.GetFirstItem("INetFrom");

                                                    if (docFrom != null)
                                                        if (docFrom.Text != string.Empty)
                                                        {
                                                            mailMessage.From = docFrom.Text.Replace("\"", string.Empty).Trim();

                                                            isMailSenderType = false;
                                                        }
                                                }

                                                catch { }

                                                if (!isMailSenderType)
                                                {
                                                    try
                                                    {
                                                        docFrom = doc.GetFirstItem("INetFrom");

                                                        string fromText = docFrom.Text.Trim();

                                                        if (fromText != string.Empty) isMailSenderType = true;

                                                        mailMessage.Headers.Add("From", fromText.Replace("\"", string.Empty).Trim());


                                                    }
                                                    catch { }
                                                }

                                            }

                                        }
                                        catch { }

                                        #region Sender

                                        try
                                        {
                                            Domino.NotesItem docMailSender = doc.GetFirstItem("Sender");
                                            // Sender comes from the Sender item with quotes
                                            // removed. Otherwise, or when that read throws, Sender
                                            // is copied from whatever From holds at this point,
                                            // which may still be unset.
                                            if (docMailSender != null && docMailSender.Text != string.Empty) mailMessage.Sender = docMailSender.Text.Replace("\"", string.Empty).Trim(); else mailMessage.Sender = mailMessage.From;
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                mailMessage.Sender = mailMessage.From;
                                            }
                                            catch { }
                                        }

                                        #endregion Sender

                                        #endregion Create From and Sender

                                        #region Report Time

                                        // Accepted meeting notices take their date from
                                        // StartDateTime. EndDateTime is tried only when that parse
                                        // throws, not when the item is missing or empty. In those
                                        // cases mailMessage.Date keeps its default value.
                                        if (isMeetingAccepted)
                                        {
                                            try
                                            {
                                                Domino.NotesItem docStartDateTime = doc.GetFirstItem("StartDateTime");
                                                if (docStartDateTime != null)
                                                    if (docStartDateTime.Text != string.Empty)
                                                    {
                                                        DateTime time = Convert.ToDateTime(docStartDateTime.Text);
                                                        mailMessage.Date = time;
                                                    }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    Domino.NotesItem docEndDateTime = doc.GetFirstItem("EndDateTime");
                                                    if (docEndDateTime != null)
                                                        if (docEndDateTime.Text != string.Empty)
                                                        {
                                                            DateTime time = Convert.ToDateTime(docEndDateTime.Text);
                                                            mailMessage.Date = time;
                                                        }
                                                }
                                                catch { }
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                try
                                                {
                                                    // Other mail takes its date from PostedDate.
                                                    // DeliveredDate is used when PostedDate is missing,
                                                    // empty or cannot be parsed.
                                                    Domino.NotesItem docPostedDate = doc.GetFirstItem("PostedDate");
                                                    if (docPostedDate != null && docPostedDate.Text != string.Empty)
                                                        {
                                                            DateTime time = Convert.ToDateTime(docPostedDate.Text);
                                                            mailMessage.Date = time;
                                                        }
                                                    else
                                                        throw new FormatException("No PostedDate.");

                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        Domino.NotesItem docReportTime = doc.GetFirstItem("DeliveredDate");
                                                        if (docReportTime != null)
                                                            if (docReportTime.Text != string.Empty) mailMessage.Date = Convert.ToDateTime(docReportTime.Text);
                                                    }
                                                    catch { }
                                                }
                                            }
                                            catch { }
                                        }

                                        #endregion Report Time

                                        #region Create Body

                                        // strBBody collects the HTML body from whichever branch
                                        // runs below. If it is still empty or whitespace
                                        // afterwards, the DXL conversion rebuilds it.
                                        string strBBody = string.Empty;
                                        // Images taken out of the DXL body; they are linked to the
                                        // final body view below.
                                        ArrayList arrDxlImages = new ArrayList();

                                        if (!isMime)
                                        {
                                            try
                                            {
                                                // For rich text the item is only stored in the
                                                // shared BODY member and strBBody stays empty, so
                                                // the DXL conversion below always builds the body in
                                                // this case. If Body is not a rich-text item, the
                                                // cast throws. The converted text from the second
                                                // session is then used instead, with CRLF and
                                                // '<break />' turned into '<br />'.
                                                BODY = (Domino.NotesRichTextItem)doc.GetFirstItem("Body");
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    strBBody = strBody.Trim().Replace("\r\n", "<br />").Replace("<break />", "<br />");
                                                    mailMessage.IsBodyHtml = true;
                                                    mailMessage.HtmlBody = strBBody;
                                                }
                                                catch { }
                                            }
                                        }
                                        else if (isSMTP)
                                        {
                                            try
                                            {
                                                string strBody1 = strBody.Trim().Replace("\r\n", "<br />");
                                                strBBody = Program.getString(strBody1);
                                                strBBody = strBBody.Replace("<br /><br />\u00A0<br /><br />", "<br /><br />");

                                                // The message body encoding is set to code page
                                                // 1252, while this HTML view declares UTF-8 as its
                                                // charset. This view is added in addition to the
                                                // final view that is added at the end of Create
                                                // Body.
                                                mailMessage.BodyEncoding = Encoding.GetEncoding(1252);
                                                mailMessage.IsBodyHtml = true;
                                                AlternateView av2 = AlternateView.CreateAlternateViewFromString(strBBody, new Aspose.Email.Mime.ContentType("text/html"));
                                                av2.ContentType.CharSet = Encoding.UTF8.WebName;
                                                mailMessage.AlternateViews.Add(av2);
                                            }
                                            catch
                                            {
                                                // On failure the body is cleared, which sends the
                                                // document through the DXL conversion below.
                                                strBBody = string.Empty;
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {

                                                // Conversion is switched off again just before
                                                // reading MIME entities, so the Body item is read as
                                                // MIME rather than converted.
                                                s.ConvertMime = false;

                                                Domino.NotesStream newStream;

                                                newStream = s.CreateStream();

                                                Domino.NotesMIMEEntity bodyEntity;
                                                bodyEntity = doc.GetMIMEEntity("Body");

                                                if (bodyEntity != null)
                                                {
                                                    // A multipart body is walked depth first. Each step
                                                    // goes to the first child, else to the next sibling,
                                                    // else to the parent's next sibling. The walk climbs
                                                    // only one level, so it ends when the parent has no
                                                    // next sibling.
                                                    if (bodyEntity.ContentType == "multipart")
                                                    {
                                                        Domino.NotesMIMEEntity nextEntity;
                                                        for (Domino.NotesMIMEEntity entity = bodyEntity.GetFirstChildEntity(); entity != null; entity = nextEntity)
                                                        {
                                                            // Only the major type is compared, so plain and HTML
                                                            // text parts both match. Each later text part
                                                            // overwrites the earlier one, so in a
                                                            // plain-then-HTML alternative the HTML part is kept.
                                                            if (entity.ContentType == "text")
                                                            {
                                                                strBBody = entity.ContentAsText;
                                                            }

                                                            nextEntity = entity.GetFirstChildEntity();
                                                            if (nextEntity == null)
                                                            {
                                                                nextEntity = entity.GetNextSibling();
                                                                if (nextEntity == null)
                                                                {
                                                                    nextEntity = entity.GetParentEntity();
                                                                    if (nextEntity != null)
                                                                    {
                                                                        nextEntity = nextEntity.GetNextSibling();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        try
                                                        {
                                                            // Content is decoded first so that ContentAsText
                                                            // returns text instead of transfer-encoded data. A
                                                            // body without '<html' in any case is treated as
                                                            // plain text, and its CRLFs become '<br />'. If
                                                            // decoding throws, the raw ContentAsText is
                                                            // converted the same way.
                                                            bodyEntity.DecodeContent();

                                                            bodyEntity.GetContentAsText(newStream, true);
                                                            strBBody = bodyEntity.ContentAsText;
                                                            if (!strBBody.ToLower().Contains("<html"))
                                                                strBBody = strBBody.Replace("\r\n", "<br />");
                                                        }
                                                        catch
                                                        {
                                                            try
                                                            {
                                                                strBBody = bodyEntity.ContentAsText.Replace("\r\n", "<br />");
                                                            }
                                                            catch { }

                                                        }
                                                    }
                                                }
                                                // HtmlBody is set even when no text part was found.
                                                // In that case strBBody stays empty, and the DXL
                                                // conversion below replaces it.
                                                mailMessage.HtmlBody = strBBody;
                                                mailMessage.IsBodyHtml = true;

                                            }
                                            catch
                                            {
                                            }
                                        }

                                        bool isMimeReplace = false;
                                        // Empty or whitespace bodies left by the branches above,
                                        // including every rich-text document, are rebuilt from the
                                        // document's DXL.
                                        if ((strBBody == null) || (strBBody.Trim() == string.Empty))
                                        {
                                            try
                                            {
                                                Domino.NotesDXLExporter exporter = s.CreateDXLExporter();
                                                // Notes bitmaps are exported as GIF, so they arrive
                                                // as base64 <gif> elements that the GIF step below
                                                // can decode.
                                                exporter.ConvertNotesbitmapsToGIF = true;
                                                string dxlText = exporter.Export(doc);
                                                // The DOCTYPE is removed, including any internal
                                                // subset in brackets, and the default namespace
                                                // attribute is dropped. Without that, unprefixed
                                                // XPath such as //document/item would match nothing.
                                                // XmlResolver is null, so loading fetches no
                                                // external resource.
                                                Regex regEx1 = new Regex(@"<!DOCTYPE[^>[]*(\[[^]]*\])?>");
                                                dxlText = regEx1.Replace(dxlText, string.Empty).Trim();
                                                dxlText = dxlText.Replace("xmlns='http://www.lotus.com/dxl'", string.Empty).Trim();
                                                XmlDocument dxlDocument = new XmlDocument();
                                                dxlDocument.XmlResolver = null;
                                                dxlDocument.LoadXml(dxlText);
                                                XmlNodeList itemNodes = dxlDocument.SelectNodes("//document/item");

                                                XmlNode nameNode = null;

                                                foreach (XmlNode itemNode in itemNodes)
                                                {
                                                    // Items are matched by their name attribute, and the
                                                    // first 'Body' item supplies its inner XML, the rich
                                                    // text, as strBBody. An item without a name
                                                    // attribute throws here, which ends the DXL
                                                    // conversion and falls back to the plain Body text.
                                                    nameNode = itemNode.Attributes["name"].FirstChild;

                                                    string itemName = nameNode.Value;

                                                    if (itemName == "Body")
                                                    {
                                                        itemNode.Normalize();
                                                        strBBody = itemNode.InnerXml;
                                                        break;
                                                    }

                                                }

                                                try
                                                {
                                                    XmlDocument bodyDocument = new XmlDocument();
                                                    bodyDocument.XmlResolver = null;
                                                    // Parsing needs the Body inner XML to have a single
                                                    // root element. If it does not, every image, run and
                                                    // tag step in this block is skipped, and only the
                                                    // string steps after the block apply.
                                                    bodyDocument.LoadXml(strBBody);

                                                    try
                                                    {
                                                        // getBetweenStringToLast extracts the rawitemdata
                                                        // content, and the element is then removed from a
                                                        // copy. If nothing else remains, the body held only
                                                        // raw item data and isMimeReplace is set. If
                                                        // extraction throws, the flag stays false.
                                                        string rawItemData = getBetweenStringToLast(strBBody, "<rawitemdata", "</rawitemdata>");
                                                        rawItemData = "<rawitemdata" + rawItemData + "</rawitemdata>";
                                                        string bodyWithoutRawItemData = strBBody.Replace(rawItemData, string.Empty);
                                                        if (bodyWithoutRawItemData == string.Empty) isMimeReplace = true;
                                                    }
                                                    catch { isMimeReplace = false; }

                                                    XmlNodeList nodes = bodyDocument.SelectNodes("//richtext");

                                                    #region GIF

                                                    try
                                                    {
                                                        //Decode the base64 formatted string
                                                        XmlNodeList images;
                                                        // Because the XPath starts with '//', selection
                                                        // covers the whole body document, not only the first
                                                        // richtext element. A body with no richtext element
                                                        // makes Item(0) null, the call throws, and this
                                                        // image type is skipped.
                                                        images = nodes.Item(0).SelectNodes("//gif");

                                                        foreach (XmlNode xmlNode in images)
                                                        {
                                                            try
                                                            {
                                                                // The base64 text is decoded into a linked resource
                                                                // with a fresh GUID as its content ID. The element's
                                                                // text in strBBody is then replaced by an <img> tag
                                                                // pointing at 'cid:<guid>'. This is a plain string
                                                                // match on OuterXml, so it replaces only text
                                                                // written exactly as the parser serialises the
                                                                // element.
                                                                byte[] imageBytes = System.Convert.FromBase64String(xmlNode.InnerText.Trim());
                                                                string contentId = System.Guid.NewGuid().ToString();
                                                                LinkedResource img = new LinkedResource(new MemoryStream(imageBytes), "image/jpeg");
                                                                img.ContentId = contentId;
                                                                img.TransferEncoding = TransferEncoding.Base64;

                                                                string imgTag = "<img src=\"cid:" + contentId + "\"/>";
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, imgTag);

                                                                // The image is kept for the final body view. Every
                                                                // image type is labelled image/jpeg, whatever its
                                                                // actual format.
                                                                arrDxlImages.Add(img);
                                                            }
                                                            catch { }


                                                        }
                                                    }
                                                    catch { }

                                                    #endregion GIF

                                                    #region JPEG

                                                    try
                                                    {
                                                        //Decode the base64 formatted string
                                                        XmlNodeList images;
                                                        images = nodes.Item(0).SelectNodes("//jpeg");

                                                        foreach (XmlNode xmlNode in images)
                                                        {
                                                            try
                                                            {
                                                                byte[] imageBytes = System.Convert.FromBase64String(xmlNode.InnerText.Trim());
                                                                string contentId = System.Guid.NewGuid().ToString();
                                                                LinkedResource img = new LinkedResource(new MemoryStream(imageBytes), "image/jpeg");
                                                                img.ContentId = contentId;
                                                                img.TransferEncoding = TransferEncoding.Base64;

                                                                // JPEG and PNG images are wrapped in a <div>, so
                                                                // each one sits on its own line, while GIF images
                                                                // stay inline.
                                                                string imgTag = "<div><img src=\"cid:" + contentId + "\"/></div>";
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, imgTag);

                                                                arrDxlImages.Add(img);
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    catch { }
                                                    #endregion JPEG

                                                    #region png

                                                    try
                                                    {
                                                        //Decode the base64 formatted string
                                                        XmlNodeList images;
                                                        images = nodes.Item(0).SelectNodes("//png");

                                                        foreach (XmlNode xmlNode in images)
                                                        {
                                                            try
                                                            {
                                                                byte[] imageBytes = System.Convert.FromBase64String(xmlNode.InnerText.Trim());
                                                                string contentId = System.Guid.NewGuid().ToString();
                                                                // Labelled image/jpeg, like the GIF and JPEG images,
                                                                // whatever its actual format.
                                                                LinkedResource img = new LinkedResource(new MemoryStream(imageBytes), "image/jpeg");
                                                                img.ContentId = contentId;
                                                                img.TransferEncoding = TransferEncoding.Base64;

                                                                string imgTag = "<div><img src=\"cid:" + contentId + "\"/></div>";
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, imgTag);

                                                                arrDxlImages.Add(img);
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    catch { }
                                                    #endregion png

                                                    try
                                                    {
                                                        XmlNodeList runs;
                                                        // Each run becomes a span whose attributes come from
                                                        // GetStyle, with the run's own child markup kept
                                                        // inside. Runs are replaced in the text while
                                                        // bodyDocument still holds the original tree, which
                                                        // is why the text is parsed again next.
                                                        runs = nodes.Item(0).SelectNodes("//run");

                                                        foreach (XmlNode xmlNode in runs)
                                                        {
                                                            try
                                                            {

                                                                string styles = GetStyle(xmlNode);
                                                                string span = "<span " + styles + ">" + xmlNode.InnerXml + "</span>";
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, span);
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    catch { }

                                                    XmlDocument bodyXml; XmlNode bodyRoot;
                                                    bodyXml = new XmlDocument();
                                                    bodyXml.XmlResolver = null;
                                                    // strBBody is parsed again so that the paragraph,
                                                    // link, formula and font lookups see the img tags
                                                    // and spans already written into the text. If the
                                                    // rewritten text is no longer well-formed, those
                                                    // steps are skipped.
                                                    bodyXml.LoadXml(strBBody);
                                                    bodyRoot = bodyXml.DocumentElement;

                                                    #region paragraphs

                                                    try
                                                    {
                                                        XmlNodeList pars;
                                                        pars = bodyRoot.SelectNodes("//par");

                                                        foreach (XmlNode xmlNode in pars)
                                                        {
                                                            try
                                                            {
                                                                // Each paragraph becomes a div with an 8px bottom
                                                                // margin. Child markup stays inside, and later steps
                                                                // in this block still convert it.
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, "<div style='margin-bottom:8px;'>" + xmlNode.InnerXml + "</div>");
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    catch { }
                                                    #endregion paragraphs

                                                    try
                                                    {
                                                        XmlNodeList pars;
                                                        pars = bodyRoot.SelectNodes("//pardef");

                                                        foreach (XmlNode xmlNode in pars)
                                                        {

                                                            try
                                                            {
                                                                // Paragraph definitions are rewritten in the same
                                                                // way as paragraphs. An empty definition becomes an
                                                                // empty div, which the cleanup after this block
                                                                // removes when a break follows it.
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, "<div style='margin-bottom:8px;'>" + xmlNode.InnerXml + "</div>");
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        XmlNodeList pars;
                                                        pars = bodyRoot.SelectNodes("//urllink");

                                                        foreach (XmlNode xmlNode in pars)
                                                        {
                                                            try
                                                            {
                                                                // URL links become anchors using their href
                                                                // attribute and their text, both HTML-escaped. A link without href
                                                                // throws and is left unchanged.
                                                                strBBody = strBBody.Replace
                                                                    (xmlNode.OuterXml, "<a href=\"" + System.Net.WebUtility.HtmlEncode(xmlNode.Attributes["href"].Value) + "\">" + System.Net.WebUtility.HtmlEncode(xmlNode.InnerText) + "</a>");
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        XmlNodeList pars;
                                                        // Formula elements are removed together with their
                                                        // content, so any text inside them is dropped from
                                                        // the body. Font elements get the same treatment
                                                        // next.
                                                        pars = bodyRoot.SelectNodes("//formula");

                                                        foreach (XmlNode xmlNode in pars)
                                                        {
                                                            try
                                                            {
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, string.Empty);
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        XmlNodeList pars;
                                                        pars = bodyRoot.SelectNodes("//font");

                                                        foreach (XmlNode xmlNode in pars)
                                                        {
                                                            try
                                                            {
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, string.Empty);
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    catch { }

                                                }
                                                catch { }

                                                // Removes empty divs that are followed by a break,
                                                // such as those left by empty paragraph definitions.
                                                strBBody = strBBody.Replace("<div></div><br />", "");

                                                #region remove specials

                                                // When the rich text held only raw item data and the
                                                // body still contains the run 'AAAAAAA', the
                                                // converted text from the second session replaces
                                                // it.
                                                if (isMimeReplace)
                                                {
                                                    if (strBBody.Contains("AAAAAAA"))
                                                    {
                                                        strBBody = strBody;
                                                    }
                                                }

                                                #endregion remove specials

                                                // Line breaks and '<break />' elements become '<br
                                                // />' before Program.getString. Each table step
                                                // below parses the result again. If the result is
                                                // not well-formed XML, those steps are skipped and
                                                // only the tag renaming further down applies.
                                                string strBody1 = strBBody.Trim().Replace("\r\n", "<br />").Replace("<break />", "<br />");
                                                strBBody = Program.getString(strBody1);

                                                #region remove extra cols

                                                try
                                                {
                                                    XmlDocument bodyXml; XmlNode bodyRoot;
                                                    bodyXml = new XmlDocument();
                                                    bodyXml.XmlResolver = null;
                                                    bodyXml.LoadXml(strBBody);
                                                    bodyRoot = bodyXml.DocumentElement;

                                                    XmlNodeList colList = bodyRoot.SelectNodes("//tablecell");
                                                    foreach (XmlNode xmlNode in colList)
                                                    {
                                                        try
                                                        {
                                                            // Cells without text are removed. Other cells become
                                                            // <td> and keep their width attribute when they have
                                                            // one, so a width of '2in' gives <td width='2in'>.
                                                            if (xmlNode.InnerText.Trim() == string.Empty)
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, string.Empty);
                                                            else
                                                            {
                                                                string width = string.Empty;
                                                                try
                                                                {
                                                                    width = xmlNode.Attributes["width"].Value;
                                                                }
                                                                catch { }
                                                                if (width != string.Empty)
                                                                    strBBody = strBBody.Replace(xmlNode.OuterXml, "<td width='" + width + "'>" + xmlNode.InnerXml.Trim() + "</td>");
                                                                else
                                                                    strBBody = strBBody.Replace(xmlNode.OuterXml, "<td>" + xmlNode.InnerXml.Trim() + "</td>");
                                                            }
                                                        }
                                                        catch { }
                                                    }

                                                }
                                                catch { }
                                                #endregion remove extra cols

                                                #region remove extra rows

                                                try
                                                {
                                                    XmlDocument bodyXml; XmlNode bodyRoot;
                                                    bodyXml = new XmlDocument();
                                                    bodyXml.XmlResolver = null;
                                                    bodyXml.LoadXml(strBBody);
                                                    bodyRoot = bodyXml.DocumentElement;

                                                    XmlNodeList rowList = bodyRoot.SelectNodes("//tablerow");
                                                    foreach (XmlNode xmlNode in rowList)
                                                    {
                                                        try
                                                        {
                                                            // Rows without text are removed, and the others
                                                            // become <tr> with their attributes dropped. This
                                                            // runs on the text as already changed by the cell
                                                            // step.
                                                            if (xmlNode.InnerText.Trim() == string.Empty)
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, string.Empty);
                                                            else
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, "<tr>" + xmlNode.InnerXml.Trim() + "</tr>");
                                                        }
                                                        catch { }
                                                    }

                                                }
                                                catch { }
                                                #endregion remove extra rows

                                                #region remove extra columns

                                                try
                                                {
                                                    XmlDocument bodyXml; XmlNode bodyRoot;
                                                    bodyXml = new XmlDocument();
                                                    bodyXml.XmlResolver = null;
                                                    bodyXml.LoadXml(strBBody);
                                                    bodyRoot = bodyXml.DocumentElement;

                                                    XmlNodeList colList = bodyRoot.SelectNodes("//tablecolumn");
                                                    foreach (XmlNode xmlNode in colList)
                                                    {
                                                        try
                                                        {
                                                            // Column definitions that hold text become <th>
                                                            // header cells. Those without text are removed.
                                                            if (xmlNode.InnerText.Trim() == string.Empty)
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, string.Empty);
                                                            else
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, "<th>" + xmlNode.InnerXml.Trim() + "</th>");
                                                        }
                                                        catch { }
                                                    }

                                                }
                                                catch { }
                                                #endregion remove extra columns

                                                #region remove extra tables

                                                try
                                                {
                                                    XmlDocument bodyXml; XmlNode bodyRoot;
                                                    bodyXml = new XmlDocument();
                                                    bodyXml.XmlResolver = null;
                                                    bodyXml.LoadXml(strBBody);
                                                    bodyRoot = bodyXml.DocumentElement;

                                                    XmlNodeList colList = bodyRoot.SelectNodes("//table");
                                                    foreach (XmlNode xmlNode in colList)
                                                    {
                                                        try
                                                        {
                                                            // Tables with text are rewritten as '<table >',
                                                            // dropping their attributes. The trailing space lets
                                                            // the width and border rule below match them, and
                                                            // tables without text are removed.
                                                            if (xmlNode.InnerText.Trim() == string.Empty)
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, string.Empty);
                                                            else
                                                                strBBody = strBBody.Replace(xmlNode.OuterXml, "<table >" + xmlNode.InnerXml + "</table>");
                                                        }
                                                        catch { }
                                                    }

                                                }
                                                catch { }
                                                #endregion remove extra tables

                                                try
                                                {
                                                    // Any tablecell, tablerow or tablecolumn names still
                                                    // present, for example after a parse failure above,
                                                    // are renamed by plain text replacement. Every
                                                    // '<table ' start tag then gets a width of 100% and
                                                    // a border of 1.
                                                    strBBody = strBBody.Replace("tablecell", "td");
                                                    strBBody = strBBody.Replace("tablerow", "tr");
                                                    strBBody = strBBody.Replace("tablecolumn", "th");

                                                    strBBody = strBBody.Replace("<table ", "<table width='100%' border='1' ");
                                                }
                                                catch { }

                                                try
                                                {
                                                    mailMessage.HtmlBody = strBBody;
                                                    mailMessage.IsBodyHtml = true;
                                                }
                                                catch { }

                                            }
                                            catch
                                            {

                                                try
                                                {

                                                    // If the DXL export or any step not guarded inside
                                                    // it throws, the Body item's plain text is used and
                                                    // the message is marked as not HTML. If the item
                                                    // cannot be read, the body is left as it was.
                                                    Domino.NotesItem bodyItem = doc.GetFirstItem("BODY");

                                                    strBBody = bodyItem.Text;

                                                    try
                                                    {
                                                        mailMessage.Body = strBBody;

                                                        mailMessage.IsBodyHtml = false;
                                                    }
                                                    catch { }
                                                }
                                                catch { }
                                            }


                                        }

                                        if (sub == string.Empty)
                                        {
                                            sub = "Subject Missing";
                                        }

                                        // This view holds the final body. The DXL images and the
                                        // inline rich-text objects are linked to it, and it is
                                        // added to the message last.
                                        AlternateView av1 = AlternateView.CreateAlternateViewFromString(strBBody, null, "text/html");
                                        foreach (LinkedResource dxlImage in arrDxlImages)
                                            av1.LinkedResources.Add(dxlImage);

                                        // Temp paths already linked or attached for this document,
                                        // so a file named by several items is handled once. The
                                        // count of arrImgsGvs also numbers the content-ID lookups.
                                        ArrayList arrImgsGvs = new ArrayList();
                                        ArrayList arrImgsTmp = new ArrayList();

                                        foreach (object itemObject in arrItems)
                                        {
                                            try
                                            {
                                                Domino.NotesItem item = (Domino.NotesItem)itemObject;
                                                if (Domino.IT_TYPE.RICHTEXT == item.type)
                                                {
                                                    try
                                                    {
                                                        foreach (dynamic embeddedObject in item.EmbeddedObjects)
                                                        {
                                                            try
                                                            {
                                                                // All extracted files share one folder under the
                                                                // system temp path. It is created on first use and
                                                                // is not removed in this method.
                                                                string path = System.IO.Path.GetTempPath() + "tempAttachments_to_be_deleted\\";
                                                                if (!System.IO.Directory.Exists(path))
                                                                    System.IO.Directory.CreateDirectory(path);

                                                                if (embeddedObject != null)
                                                                {
                                                                    try
                                                                    {
                                                                        // The embedded object is fetched as an attachment by
                                                                        // its name. If GetAttachmentTempPath rejects that
                                                                        // name, the throw skips this object.
                                                                        Domino.NotesEmbeddedObject attachment = doc.GetAttachment(embeddedObject.Name);

                                                                        path = GetAttachmentTempPath(path, (string)embeddedObject.Name);
                                                                        if (!arrImgsGvs.Contains(path))
                                                                        {
                                                                            // A file that already exists at that path is linked
                                                                            // without being extracted again.
                                                                            if (!System.IO.File.Exists(path))
                                                                            {
                                                                                try
                                                                                {
                                                                                    attachment.ExtractFile(path);
                                                                                    string strT = "cid:";
                                                                                    int nc = arrImgsGvs.Count;
                                                                                    // The content ID is looked up in the body text after
                                                                                    // 'cid:' plus the number of objects linked so far:
                                                                                    // 'cid:0' for the first, 'cid:1' for the second.
                                                                                    // getBetweenString then takes the text up to the
                                                                                    // next double quote.
                                                                                    string cidPrefix = strT + nc.ToString();

                                                                                    string contentId = getBetweenString(strBBody, cidPrefix, "\"");
                                                                                    arrImgsGvs.Add(path);
                                                                                    LinkedResource img = new LinkedResource(path, "image/jpeg");
                                                                                    img.ContentId = contentId;
                                                                                    av1.LinkedResources.Add(img);
                                                                                }
                                                                                catch { }
                                                                            }
                                                                            else
                                                                            {
                                                                                try
                                                                                {
                                                                                    string strT = "cid:";
                                                                                    int nc = arrImgsGvs.Count;
                                                                                    string cidPrefix = strT + nc.ToString();

                                                                                    string contentId = getBetweenString(strBBody, cidPrefix, "\"");
                                                                                    arrImgsGvs.Add(path);
                                                                                    LinkedResource img = new LinkedResource(path, "image/jpeg");
                                                                                    img.ContentId = contentId;
                                                                                    av1.LinkedResources.Add(img);
                                                                                }
                                                                                catch { }
                                                                            }
                                                                        }

                                                                        try
                                                                        {
                                                                            // The temp file is deleted right after it is
                                                                            // handled, whether or not linking succeeded, and
                                                                            // errors from deleting are ignored.
                                                                            System.IO.File.Delete(path);
                                                                        }
                                                                        catch { }
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                else if (Domino.IT_TYPE.ATTACHMENT == item.type)
                                                {
                                                    try
                                                    {
                                                        string path = System.IO.Path.GetTempPath() + "tempAttachments_to_be_deleted\\";
                                                        if (!System.IO.Directory.Exists(path))
                                                            System.IO.Directory.CreateDirectory(path);

                                                        // The attachment's file name is the item's first
                                                        // value. GetAttachmentTempPath keeps only its
                                                        // file-name part, so 'dir\report.pdf' is extracted
                                                        // as report.pdf in the temp folder, while the lookup
                                                        // still uses the full name.
                                                        string strOldFileName = ((object[])item.Values)[0].ToString();
                                                        path = GetAttachmentTempPath(path, strOldFileName);

                                                        if (!arrImgsTmp.Contains(path))
                                                        {
                                                            try
                                                            {
                                                                // The path is recorded before extraction, so a
                                                                // failed extraction is not tried again for a later
                                                                // item with the same name in this document.
                                                                arrImgsTmp.Add(path);

                                                                if (!System.IO.File.Exists(path))
                                                                {
                                                                    try
                                                                    {
                                                                        doc.GetAttachment(strOldFileName).ExtractFile(path);
                                                                        mailMessage.Attachments.Add(new Attachment(path));
                                                                    }
                                                                    catch { }
                                                                }
                                                                else
                                                                    mailMessage.Attachments.Add(new Attachment(path));

                                                            }
                                                            catch { }
                                                        }

                                                        try
                                                        {
                                                            System.IO.File.Delete(path);
                                                        }
                                                        catch { }
                                                    }
                                                    catch { }
                                                }
                                            }
                                            catch { }

                                        }

                                        // The final body view goes in last, after all DXL images
                                        // and embedded objects have been linked to it.
                                        mailMessage.AlternateViews.Add(av1);

                                        #endregion Create Body
                                    }
                                    catch { }

                                    #endregion Save Mails
                                }

                                // Writing is kept apart from building. Contacts go to the PST
                                // folder here. Appointments were already added while they were
                                // built, so they are skipped. Everything else is written as mail.
                                if (isPerson)
                                {
                                    if (Program.outFileType == "PST")
                                    {
                                        try
                                        {
                                            pst_mainFolder.AddMapiMessageItem(contact);
                                            incrTotal++;
                                            SetValue(incrTotal, viewName);
                                        }
                                        catch { }
                                    }
                                }
                                else if (!isAppointment)
                                {

                                    // The mail is converted to a Unicode MAPI message that keeps
                                    // the original addresses, dates, signature and embedded
                                    // message format, without body compression. Both the PST add
                                    // and the file savers start from this message.
                                    MapiConversionOptions options = new MapiConversionOptions();
                                    options.Format = OutlookMessageFormat.Unicode;
                                    options.PreserveEmbeddedMessageFormat = true;
                                    options.PreserveOriginalAddresses = true;
                                    options.PreserveOriginalDates = true;
                                    options.PreserveSignature = true;
                                    options.UseBodyCompression = false;
                                    Aspose.Email.Mapi.MapiMessage message =
                                        MapiMessage.FromMailMessage(mailMessage, options);

                                    if (Program.outFileType == "MBOX")
                                    {
                                        // The MBOX writer and the savers below take a MailMessage,
                                        // so the MAPI message is converted back with default
                                        // conversion options.
                                        mbox_gvar.WriteMessage(message.ToMailMessage(new MailConversionOptions()));
                                    }
                                    else if (Program.outFileType == "PST")
                                    {
                                        try
                                        {
                                            pst_mainFolder.AddMessage(message);

                                            try
                                            {
                                                // Once the message is in the PST, the mail message's
                                                // attachment objects are disposed, which releases
                                                // what they hold before the next document.
                                                mailMessage.Attachments.Dispose();

                                            }
                                            catch { }
                                        }
                                        catch { }
                                    }
                                    else
                                    {


                                        // incrTotal + 1 is the number this message will carry once
                                        // counted, so the sixth written item gets 6.
                                        // getFileNameSubject builds the target path inside
                                        // path_globalvar from this number, the message and the
                                        // lower-case format name.
                                        string strFileName = getFileNameSubject(message.ToMailMessage(new MailConversionOptions()), incrTotal + 1, path_globalvar, Program.outFileType.ToLower());

                                        switch (Program.outFileType)
                                        {
                                            case "EML":
                                                message.Save(strFileName, Aspose.Email.SaveOptions.DefaultEml);
                                                break;
                                            case "EMLX":
                                                message.Save(strFileName, Aspose.Email.SaveOptions.DefaultEmlx);
                                                break;
                                            case "MSG":
                                                message.Save(strFileName, Aspose.Email.SaveOptions.DefaultMsg);
                                                break;
                                            case "HTML":
                                                {
                                                    string strfiles;
                                                    // HTML and PDF outputs get an 'ATT' subfolder in the
                                                    // folder's output directory. It is created if
                                                    // missing and passed to the saver.
                                                    strfiles = path_globalvar + "\\" + "ATT";
                                                    if (!System.IO.Directory.Exists(strfiles))
                                                        System.IO.Directory.CreateDirectory(strfiles);

                                                    SaveHTML(strfiles, message.ToMailMessage(new MailConversionOptions()), strFileName);
                                                }
                                                break;
                                            case "MHTML":
                                                SaveMHTML(message.ToMailMessage(new MailConversionOptions()), strFileName);
                                                break;
                                            case "PDF":
                                                {
                                                    string strfiles;
                                                    strfiles = path_globalvar + "\\" + "ATT";
                                                    if (!System.IO.Directory.Exists(strfiles))
                                                        System.IO.Directory.CreateDirectory(strfiles);
                                                    SavePDF(strfiles, message.ToMailMessage(new MailConversionOptions()), strFileName);
                                                }
                                                break;
                                        }
                                    }

                                    // Mail is counted after writing in every output branch. If a
                                    // saver throws, the per-document handler skips both the count
                                    // and the progress update.
                                    incrTotal++;
                                    SetValue(incrTotal, viewName);
                                }

                            }
                            catch { }

                            try
                            {
                                // Both navigators advance together to keep ve1 on the same note as
                                // ve. If either move throws, the loop for this folder ends.
                                ve = vn.GetNextDocument(ve);
                                ve1 = vn1.GetNextDocument(ve1);
                            }
                            catch { break; }

                            // The demo counter goes up only after an entry has been handled and
                            // the navigators have moved on. With the check at the loop top (itemNumber
                            // >= 10), at most ten entries per folder are processed: itemNumber values
                            // 0 to 9.
                            if (Program.isDemo)
                                itemNumber++;
                        }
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

                if (Program.outFileType == "PST")
                {
                    // The PST is disposed only here, after all folders are done, or in the outer
                    // catch after an error.
                    pst_gvar.Dispose();
                }

                if (Program.outFileType == "MBOX")
                {
                    // Disposing the remaining writer closes either the single file or the last
                    // folder's file in 'multiple' mode.
                    if (mbox_gvar != null)
                        mbox_gvar.Dispose();
                }

                try
                {
                    s = null;
                }
                catch
                {
                }

                // -2 tells SetValue that the run has finished, and a closing line is then appended
                // to the log after a line break.
                SetValue(-2, string.Empty);
                File.AppendAllText(Program.LogPATH, System.Environment.NewLine + "Ends Logs");
            }

            catch (Exception ex)
            {
                // Any error outside the per-folder and per-item handlers is logged, and the export
                // stops. No -2 progress call is made; the outputs made so far are closed.
                try
                {
                    File.AppendAllText(Program.LogPATH, ex.ToString());
                }
                catch { }
                try
                {
                    if (pst_gvar != null) pst_gvar.Dispose();
                    if (mbox_gvar != null) mbox_gvar.Dispose();
                }
                catch { }
            }
        }

        /// <summary>
        /// Builds the full path for an extracted file inside folder from the file-name part of name
        /// only. Path.GetFileName drops any directories. The resolved path must be longer than the
        /// folder path and start with it, ignoring case, or ArgumentException is thrown.
        /// 'dir\a.png' gives '&lt;folder&gt;\a.png'. '..' resolves to the parent folder and an
        /// empty name resolves to the folder itself, so both throw.
        /// </summary>
        private static string GetAttachmentTempPath(string folder, string name)
        {
            // Both paths are resolved with GetFullPath, so relative parts and mixed separators in
            // either one do not affect the comparison.
            string baseFull = Path.GetFullPath(folder);
            string full = Path.GetFullPath(Path.Combine(folder, Path.GetFileName(name)));
            if (full.Length <= baseFull.Length || !full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid attachment file name.", "name");
            return full;
        }

        #endregion
    }
}
