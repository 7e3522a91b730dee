/*
 * Exports the mail, contacts and appointments of a Notes database into the format held in
 * Program.outFileType. The targets are one PST file, MBOX files, or one file per message in a
 * folder for each view (EML, EMLX, MSG, HTML, MHTML, PDF). Export_NSF_TO_PST_EML_MBOX first opens
 * the container that lasts for the whole run, then walks each selected folder through its Notes
 * view, and sorts each document it reads by its Form item into contact, appointment or mail. In
 * PST output, contacts and appointments become MAPI items written straight into the matching PST
 * folder. Mail is built up as a MailMessage, checked against the date and subject filters,
 * converted to a MapiMessage and written to the chosen target, while the shared counter incrTotal
 * drives SetValue and errors are appended to Program.LogPATH. GetAttachmentTempPath gives the
 * temporary paths where attachments and embedded images are extracted before they are attached.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Domino;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Mime;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Mbox;


namespace OstFileExporter
{
   public partial class MainFormNSF : Form
   {
      /// <summary>
      /// Builds the path at which a file named by a Notes item is extracted inside folder.
      /// Path.GetFileName drops any directory part of the name, so sub\report.pdf becomes folder +
      /// report.pdf. Folder is joined by plain concatenation, so both callers pass it with a
      /// trailing backslash. The resolved path must then lie under folder. A name such as ..
      /// resolves to the parent of folder and throws an IOException, which the callers catch, so
      /// that one file is skipped.
      /// </summary>
      private static string GetAttachmentTempPath(string folder, string attachmentName)
      {
          string fileName = Path.GetFileName(attachmentName);
          string filePath = folder + fileName;
          // The base is made a full path that ends in a separator before the prefix test. Without
          // the separator a base of C:\t\att would also accept C:\t\attic\x, because the text
          // C:\t\att starts both paths.
          string baseFull = Path.GetFullPath(folder);
          if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
              baseFull += Path.DirectorySeparatorChar;
          // The full path of the candidate is compared without regard to case, matching how
          // Windows file names compare. A candidate outside the base leaves the method through the
          // exception, and no path is returned.
          if (!Path.GetFullPath(filePath).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
              throw new IOException("Attachment name does not resolve to a file inside " + folder);
          return filePath;
      }

      /// <summary>
      /// Runs the whole export in one pass and reports its outcome through the log and SetValue,
      /// not a return value. It reads its settings from Program's static fields (outFileType,
      /// mboxType, nsfInputFileName, the date and subject filters, isDemo) and from OutputLocation,
      /// so these must be set before the call. The PST and the MBOX writer are the two outputs that
      /// stay open across folders. They are disposed after the last folder, or in the outer catch
      /// when an exception escapes.
      /// </summary>
      void Export_NSF_TO_PST_EML_MBOX()
      {
       
          // Target folder for the per-message formats and for multiple-file MBOX. It is recomputed
          // for each view as OutputLocation followed by the view's path.
          string output = string.Empty;
          // The PST being written. It stays null for every format other than PST, and the PST
          // branches further down read it through deFolder.
          PersonalStorage storageType = null;
          // The MBOX writer. It is created once below in single mode, or made anew for each folder
          // in multiple mode, where the previous one is disposed first.
          MboxStorageWriter mboxStorage = null;

          try
          {
              //Output Format PST
              if (Program.outFileType == "PST")
              {
                  try
                  {
                      // ShowMessage is called with 0 and an empty text once, before the PST file
                      // is created.
                      ShowMessage(0, String.Empty);
                      // The PST name is the input database name without its extension, passed
                      // through GetSafeFilename, then an underscore and the first two characters
                      // of a new GUID. For example, mail.nsf gives a name such as mail_3f.pst in
                      // OutputLocation, so runs on the same database seldom produce the same name.
                      string mailfile = OutputLocation + "\\" + GetSafeFilename(Path.GetFileNameWithoutExtension(Program.nsfInputFileName).Trim())+"_"+Guid.NewGuid().ToString().Substring(0,2).Trim()+".pst";

                      // Creates the PST in Unicode format. A Contacts folder is then made as a
                      // predefined folder of the contacts type, ahead of any folder that comes
                      // from the views.
                      storageType = PersonalStorage.Create(mailfile, FileFormatVersion.Unicode);
                      var contacts = storageType.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                  }
                  catch (Exception ex)
                  {
                      // A failure to create the PST is written to the log and the run goes on with
                      // storageType left null. The logging itself is wrapped again so that a log
                      // that cannot be written does not stop the export.
                      try
                      {
                          File.AppendAllText(Program.LogPATH, ex.ToString());
                      }
                      catch
                      {
                      }
                  }
              }

              //Output Format MBOX-Mailbox_02.mbox
              else if (Program.outFileType == "MBOX")
              {
                  // The single MBOX file is named like the PST: database name, underscore, two
                  // GUID characters, then .mbox, placed directly in OutputLocation.
                  string mailfile = OutputLocation + "\\" + GetSafeFilename(Path.GetFileNameWithoutExtension(Program.nsfInputFileName).Trim()) + "_" + Guid.NewGuid().ToString().Substring(0, 2).Trim() + ".mbox";
                  // In single mode every selected folder is written into this one writer. In
                  // multiple mode no writer exists until the first folder is reached, and each
                  // folder then gets its own file.
                  if(Program.mboxType=="single") 
                    mboxStorage = new MboxrdStorageWriter(mailfile, false);

              }

              

              // Current PST folder for the view being exported. It is set for each view when the
              // output is PST and is the target for contacts, appointments and messages alike.
              Aspose.Email.Storage.Pst.FolderInfo deFolder = null;

              // SetValue gets -1 and an empty text before any folder is read. It gets -2 after the
              // last folder when the run ends without an escaping exception, and the running
              // counts in between.
              SetValue(-1, String.Empty);
              NotesSession sessionToPST = new NotesSession();
              sessionToPST.Initialize("");
              try
              {
                  // With ConvertMime off, MIME bodies are not turned into rich text when read, so
                  // GetMIMEEntity can return them in the MIME body branch. The setting is applied
                  // again just before each MIME body is read, and a failure to set it here is
                  // ignored.
                  sessionToPST.ConvertMime = false;
              }
              catch
              {
              }
              // A second session opens the same database file again. Its view navigator is stepped
              // together with the first one, and its documents supply only the body text in sHTML,
              // while every other item is read from the first session's document.
              NotesSession sessionWhichShouldBeUse4Document = new NotesSession();
              sessionWhichShouldBeUse4Document.Initialize("");
              // Both databases are opened on the local machine, given by the empty server name,
              // from the same file path. The false argument asks Notes not to create a database
              // when the path cannot be opened.
              NotesDatabase dominoDatabasePST = sessionToPST.GetDatabase("", Program.nsfInputFileName, false);
              NotesDatabase dominoDatabaseDOC = sessionWhichShouldBeUse4Document.GetDatabase("", Program.nsfInputFileName, false);

              
              // Holds the calendar item of the current appointment. It is replaced for each
              // appointment document and reused for each of that document's dates.
              Aspose.Email.Mapi.MapiCalendar calendarPST = null;
              // Subject of the current document, written by the appointment and mail branches and
              // read by the subject filter further down.
              string subjectText = String.Empty;

              // Folders are handled in the order of Program.arrSelectedFolders. An exception
              // inside one folder is logged by the catch at the end of this loop body, and the
              // loop moves on to the next folder.
              foreach (NodeClass nd in Program.arrSelectedFolders)
              {
                  try
                  {
                      // Both flags start true, so with no filter switched on every mail document
                      // reaches the write step.
                      bool isDateFilterTrue4Folder = true; // For Date Fiter for each folder
                      bool isSubjectFilterTrue4Subject = true; // For Subject filter for each folder
                      // NodeFullPath is the view name handed to GetView, with one trailing
                      // backslash removed. For example, Projects\Alpha\ becomes Projects\Alpha,
                      // and a path that is blank after trimming is skipped.
                      string folderName = nd.NodeFullPath;
                      if (folderName.EndsWith("\\"))
                          folderName = folderName.Substring(0, folderName.Length - 1);
                      if (folderName.Trim() == String.Empty)
                          continue;
                      // Each per-message format gets a directory that mirrors the view path under
                      // OutputLocation, so Projects\Alpha becomes OutputLocation\Projects\Alpha.
                      // CreateDirectory also creates any missing parent directories.
                      if (Program.outFileType == "EML" || Program.outFileType == "EMLX" || Program.outFileType == "MSG" || Program.outFileType == "HTML" || Program.outFileType == "MHTML" || Program.outFileType == "PDF")
                      {
                          output = OutputLocation + "\\" + folderName;
                          if (!Directory.Exists(output))
                          {
                              Directory.CreateDirectory(output);
                          }
                      }


                      //for  Outlook there is needed to export from a view but in Notes
                      NotesView nsfView1 = dominoDatabasePST.GetView(folderName);
                      // GetView returns null when no view of that name exists, and such a folder
                      // is skipped without a log entry.
                      if (nsfView1 == null)
                          continue;
                      // The navigator is asked for documents, so category rows of the view are not
                      // returned as entries.
                      NotesViewNavigator navigator1 = nsfView1.CreateViewNav();
                      NotesViewEntry entry1 = navigator1.GetFirstDocument(); //We have to create objects like that otherwise it will reinitialize every time and get only the last record

                      // The same view is opened through the second session. Its entries are read
                      // by position alongside entry1, so the n-th entry of each navigator is taken
                      // to be the same document.
                      NotesView nsfView2 = dominoDatabaseDOC.GetView(folderName);
                      NotesViewNavigator navigator2 = nsfView2.CreateViewNav();
                      NotesViewEntry entry2 = navigator2.GetFirstDocument();

                      // Only the last segment of the view name is kept, for progress messages and
                      // the names of per-folder MBOX files. For example, Projects\Alpha gives
                      // Alpha, and a name without a backslash is used as it is.
                      string selectedFolder = nsfView1.Name;
                      try
                      {
                          if (selectedFolder.Contains("\\"))
                          {
                              String[] parts = selectedFolder.Split('\\');
                              int len = parts.Length - 1;
                              selectedFolder = parts[len].Trim();
                          }
                      }
                      catch
                      {
                          // If splitting fails, the full view name is used instead.
                          selectedFolder = nsfView1.Name;
                      }

                      // Outlook PST Create Folder and Sub-folder if it is not exist
                      if (Program.outFileType == "PST")
                      {
                          // A name in the form ($Inbox) loses ($ and ) here and becomes Inbox. The
                          // loop below also strips any remaining (, ) and $ from each segment.
                          folderName = folderName.Replace("($", String.Empty).Replace(")", String.Empty);
                          // Each backslash-separated segment becomes one PST folder level below
                          // the root, so Archive\Old is created as Archive with Old inside it. A
                          // folder that already exists under that name is reused, so two views
                          // that map to the same path write into the same PST folder.
                          string[] subfolders = folderName.Split('\\');
                          deFolder = storageType.RootFolder;
                          foreach (string folder in subfolders)
                          {
                              string rawF = folder;
                              rawF = rawF.Replace("(", string.Empty).Replace(")", string.Empty).Replace("$", string.Empty);
                              // GetSubFolder is asked by the cleaned segment name. A null result
                              // means the level is missing, and AddSubFolder creates it and
                              // returns it as the new current folder.
                              Aspose.Email.Storage.Pst.FolderInfo rInfo = deFolder.GetSubFolder(rawF);

                              if (rInfo == null)
                                  deFolder = deFolder.AddSubFolder(rawF);
                              else deFolder = deFolder.GetSubFolder(rawF);
                          }

                      }

                      //  Create single mbox file for all the selected folder
                      if (Program.outFileType == "MBOX")
                      {
                          // In multiple mode each folder gets its own MBOX file inside
                          // OutputLocation\view path. The file is named after the last path
                          // segment, an underscore and three GUID characters, for example
                          // Alpha_9c1.mbox.
                          if (Program.mboxType == "multiple")
                          {
                              string mailfile = OutputLocation + "\\" + GetSafeFilename(Path.GetFileNameWithoutExtension(Program.nsfInputFileName).Trim()) + "_" + Guid.NewGuid().ToString().Substring(0, 2).Trim() + ".mbox";
                              
                              output = OutputLocation + "\\" + folderName;
                              if (!Directory.Exists(output))
                              {
                                  Directory.CreateDirectory(output);
                              }
                              // The previous folder's writer is disposed before it is replaced,
                              // which closes that file. The writer of the last folder is closed
                              // after the folder loop.
                              if (mboxStorage != null)
                                  mboxStorage.Dispose();
                              mboxStorage = new MboxrdStorageWriter(output + "\\" + selectedFolder + "_" + Guid.NewGuid().ToString().Substring(0, 3).Trim() + ".mbox", false);
                          }
                          
                      }

                      // Counts the documents read in this folder in demo mode. It is reset for
                      // each folder, so the demo limit applies to each folder separately.
                      int LoopCOunt = 0;
                      // For each view Navigate each records forward
                      while (entry1 != null)
                      {
                          // Any exception that escapes the handling of one document is swallowed
                          // by the catch at the end of this try. The code then still steps both
                          // navigators to the next document.
                          try
                          {
                              // In demo mode the loop stops once ten documents of this folder have
                              // been read. The count is raised after each entry, so entries
                              // numbered 0 to 9 are handled, matching Program.demoMsg.
                              if (Program.isDemo && LoopCOunt >= 10)
                                  break;

                              // The document behind entry2 is used only for the Body text. Both
                              // navigators started at the first document of views of the same name
                              // and move together, so entry2 is taken to stand for the same
                              // document as entry1.
                              NotesDocument doc = (NotesDocument)entry2.Document; // OPen ith as document

                              String sHTML = String.Empty;
                              // Each document starts without a subject of its own.
                              subjectText = String.Empty;

                              // For Body text
                              try
                              {
                                  // The Text of the Body item is its plain-text rendering. It is
                                  // the fallback body when rich text cannot be read and the source
                                  // for the isSMTP branch. A missing Body item makes the call
                                  // throw, and sHTML stays empty.
                                  sHTML = doc.GetFirstItem("Body").Text;
                              }
                              catch
                              {
                              }
                              // Input is MIME or not
                              bool isMIME = false;
                              // isMIME, together with isSMTP, picks which of the three body
                              // branches further down builds the message body.
                              isMIME = checkMime(entry1);


                              NotesDocument tempDoc = entry1.Document;
                              // The Form item decides the kind of document below: appointment,
                              // person (treated as a contact), or anything else, which is handled
                              // as mail.
                              NotesItem formItem = tempDoc.GetFirstItem("Form");
                              bool isInvite = false; //Flase means Appointment and True means Meeting
                              // isInvite becomes true when any item whose name contains Transcript
                              // has the text 1. It only changes which date items the mail branch
                              // reads, and an item that fails to read is skipped.
                              foreach (object item in (object[])tempDoc.Items)
                              {
                                  try
                                  {
                                      NotesItem item2 = (NotesItem)item;
                                      if (item2.Name.Contains("Transcript") && item2.Text == "1")
                                          isInvite = true;
                                  }
                                  catch
                                  {
                                  }
                              }

                              bool isAppointment = false;
                              bool isContact = false;
                              try
                              {
                                  // The Form text is lower-cased and trimmed before the
                                  // comparison, so Appointment or Person match as well. A missing
                                  // Form item throws here, both flags stay false, and the document
                                  // is treated as mail.
                                  if (formItem.Text.ToLower().Trim() == "appointment")
                                      isAppointment = true;
                                  if (formItem.Text.ToLower().Trim() == "person")
                                      isContact = true;
                              }
                              catch
                              {
                              }

                              // For PST SetZero Message
                              MapiContact contact = new MapiContact();
                              // A contact and a message are made for every document, and only the
                              // one matching the document's kind is written.
                              MailMessage message = new MailMessage();
                              // For each Document get all items and store it into items
                              object[] items;
                              // The item list is read once here. It is reused after the body is
                              // built, to find attachments and embedded images.
                              items = (object[])tempDoc.Items;
                              // Total receives the new value of incrTotal at each write and is
                              // passed to SetValue along with the folder name.
                              int Total;
                              if (isContact)
                              {
                                  // Contacts are built only for PST output. For any other format a
                                  // person document produces no file and is not counted, because
                                  // the write further down also requires PST.
                                  if (Program.outFileType == "PST") // Outlook PST
                                  {
                                      try
                                      {
                                          // FullName wins as the display name when it is present
                                          // and not empty. Otherwise the name is put together from
                                          // the name parts read below.
                                          bool isDisplayNameExists = false;
                                          try
                                          {
                                              // Each field below follows the same pattern: read
                                              // one item, and set the contact property only when
                                              // the item exists and has text. A failure on one
                                              // field leaves that property unset and does not stop
                                              // the others.
                                              NotesItem dpName = tempDoc.GetFirstItem("FullName");
                                              if (dpName != null && dpName.Text != String.Empty)
                                              {
                                                  contact.NameInfo.DisplayName = dpName.Text;
                                                  isDisplayNameExists = true;
                                              }
                                          }
                                          catch { }

                                          // displayName collects FirstName, MiddleInitial and
                                          // LastName, each trimmed and followed by a space. For
                                          // example, Ann, B and Cole give Ann B Cole after the
                                          // final trim, and a missing part is left out.
                                          string displayName = String.Empty;
                                          try
                                          {
                                              NotesItem givenname = tempDoc.GetFirstItem("FirstName");
                                              if (givenname != null && givenname.Text != String.Empty)
                                              {
                                                  contact.NameInfo.GivenName = givenname.Text;
                                                  displayName = displayName + givenname.Text.Trim() + " ";
                                              }
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              // The whole Categories text becomes one category. A
                                              // multi-value item therefore arrives as one joined
                                              // string rather than as separate categories.
                                              NotesItem categories = tempDoc.GetFirstItem("Categories");
                                              if (categories != null && categories.ValueLength > 0)
                                              {
                                                  string[] cat = new string[1] { categories.Text };
                                                  contact.Categories = cat;

                                              }
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem middleName = tempDoc.GetFirstItem("MiddleInitial");
                                              if (middleName != null && middleName.Text != String.Empty)
                                              {
                                                  contact.NameInfo.MiddleName = middleName.Text;
                                                  displayName = displayName + middleName.Text.Trim() + " ";
                                              }
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem surName = tempDoc.GetFirstItem("LastName");
                                              if (surName != null && surName.Text != String.Empty)
                                              {
                                                  contact.NameInfo.Surname = surName.Text;
                                                  displayName = displayName + surName.Text.Trim();
                                              }
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              // The built name is used only when FullName did not
                                              // set the display name. An empty build result still
                                              // sets an empty display name.
                                              if (!isDisplayNameExists)
                                                  contact.NameInfo.DisplayName = displayName.Trim();
                                          }
                                          catch
                                          {
                                          }


                                          try
                                          {
                                              // JobTitle is written to the title first. The Title
                                              // item below writes the same property, so it
                                              // replaces JobTitle when both exist.
                                              NotesItem pTitle = tempDoc.GetFirstItem("JobTitle");
                                              if (pTitle != null && pTitle.Text != String.Empty)
                                                  contact.ProfessionalInfo.Title = pTitle.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem cellPh = tempDoc.GetFirstItem("CellPhoneNumber");
                                              if (cellPh != null && cellPh.Text != String.Empty)
                                                  contact.Telephones.MobileTelephoneNumber = cellPh.Text;
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              // Items prefixed Office fill the work address. The
                                              // unprefixed City, Country, Zip, State and
                                              // StreetAddress items further down fill the home
                                              // address.
                                              NotesItem wCity = tempDoc.GetFirstItem("OfficeCity");
                                              if (wCity != null && wCity.Text != String.Empty)
                                                  contact.PhysicalAddresses.WorkAddress.City = wCity.Text;
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              // MailAddress becomes the first e-mail address of
                                              // the contact, taken untrimmed.
                                              NotesItem hMail = tempDoc.GetFirstItem("MailAddress");
                                              if (hMail != null && hMail.Text != String.Empty)
                                                  contact.ElectronicAddresses.Email1 = hMail.Text;
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem title = tempDoc.GetFirstItem("Title");
                                              if (title != null && title.Text != String.Empty)
                                                  contact.ProfessionalInfo.Title = title.Text;
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem cName = tempDoc.GetFirstItem("CompanyName");
                                              if (cName != null && cName.Text != String.Empty)
                                                  contact.ProfessionalInfo.CompanyName = cName.Text;
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem workC = tempDoc.GetFirstItem("OfficeCountry");
                                              if (workC != null && workC.Text != String.Empty)
                                                  contact.PhysicalAddresses.WorkAddress.Country = workC.Text;
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem wPC = tempDoc.GetFirstItem("OfficeZip");
                                              if (wPC != null && wPC.Text != String.Empty)
                                                  contact.PhysicalAddresses.WorkAddress.PostalCode = wPC.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem wState = tempDoc.GetFirstItem("OfficeState");
                                              if (wState != null && wState.Text != String.Empty)
                                                  contact.PhysicalAddresses.WorkAddress.StateOrProvince = wState.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem wStr = tempDoc.GetFirstItem("OfficeStreetAddress");
                                              if (wStr != null && wStr.Text != String.Empty)
                                                  contact.PhysicalAddresses.WorkAddress.Street = wStr.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              // The office and home fax numbers are stored in the
                                              // electronic addresses of the contact, not among its
                                              // telephone numbers.
                                              NotesItem wFax = tempDoc.GetFirstItem("OfficeFaxPhoneNumber");
                                              if (wFax != null && wFax.Text != String.Empty)
                                                  contact.ElectronicAddresses.BusinessFax.FaxNumber = wFax.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem wTel = tempDoc.GetFirstItem("OfficePhoneNumber");
                                              if (wTel != null && wTel.Text != String.Empty)
                                                  contact.Telephones.BusinessTelephoneNumber = wTel.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem dept = tempDoc.GetFirstItem("Department");
                                              if (dept != null && dept.Text != String.Empty)
                                                  contact.ProfessionalInfo.DepartmentName = dept.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem hCity = tempDoc.GetFirstItem("City");
                                              if (hCity != null && hCity.Text != String.Empty)
                                                  contact.PhysicalAddresses.HomeAddress.City = hCity.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem hCountry = tempDoc.GetFirstItem("Country");
                                              if (hCountry != null && hCountry.Text != String.Empty)
                                                  contact.PhysicalAddresses.HomeAddress.Country = hCountry.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem hpc = tempDoc.GetFirstItem("Zip");
                                              if (hpc != null && hpc.Text != String.Empty)
                                                  contact.PhysicalAddresses.HomeAddress.PostalCode = hpc.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem hState = tempDoc.GetFirstItem("State");
                                              if (hState != null && hState.Text != String.Empty)
                                                  contact.PhysicalAddresses.HomeAddress.StateOrProvince = hState.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem hStr = tempDoc.GetFirstItem("StreetAddress");
                                              if (hStr != null && hStr.Text != String.Empty)
                                                  contact.PhysicalAddresses.HomeAddress.Street = hStr.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem hFax = tempDoc.GetFirstItem("HomeFAXPhoneNumber");
                                              if (hFax != null && hFax.Text != String.Empty)
                                                  contact.ElectronicAddresses.HomeFax.FaxNumber = hFax.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              // PhoneNumber becomes the home telephone number,
                                              // while OfficePhoneNumber above fills the business
                                              // number.
                                              NotesItem hTel = tempDoc.GetFirstItem("PhoneNumber");
                                              if (hTel != null && hTel.Text != String.Empty)
                                                  contact.Telephones.HomeTelephoneNumber = hTel.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              // WebSite becomes the business home page of the
                                              // contact.
                                              NotesItem hp = tempDoc.GetFirstItem("WebSite");
                                              if (hp != null && hp.Text != String.Empty)
                                                  contact.PersonalInfo.BusinessHomePage = hp.Text.Trim();
                                          }
                                          catch
                                          {
                                          }

                                      }
                                      catch (Exception ex)
                                      {
                                          // An error outside the per-field try blocks is logged.
                                          // The contact, possibly only partly filled, is still
                                          // written further down.
                                          try
                                          {
                                              File.AppendAllText(Program.LogPATH, ex.ToString());
                                          }
                                          catch
                                          {
                                          }
                                      }
                                  }
                              }
                              else if (isAppointment)
                              {
                                  // Appointments are written only for PST output, and they are
                                  // written here inside this branch rather than at the common
                                  // write step further down.
                                  if (Program.outFileType == "PST") // Outlook PST
                                  {
                                      try
                                      {
                                          // A new calendar object is made for each appointment
                                          // document. Its dates, subject and body are copied from
                                          // the items read next.
                                          calendarPST = new Aspose.Email.Mapi.MapiCalendar();
                                          StringBuilder recpInfo = new StringBuilder();
                                          string sDateT = String.Empty;
                                          string eDateT = String.Empty;
                                          string Sub = String.Empty;
                                          string Body = String.Empty;
                                          try
                                          {
                                              // The item Text is kept rather than a typed date
                                              // value, and it is parsed later with
                                              // Convert.ToDateTime using the current culture.
                                              NotesItem StartDateTime = tempDoc.GetFirstItem("StartDateTime");
                                              if (StartDateTime != null && StartDateTime.Text != String.Empty)
                                                  sDateT = StartDateTime.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem EndDateTime = tempDoc.GetFirstItem("EndDateTime");
                                              if (EndDateTime != null && EndDateTime.Text != String.Empty)
                                                  eDateT = EndDateTime.Text.Trim();
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              NotesItem subject = tempDoc.GetFirstItem("Subject");
                                              if (subject != null && subject.Text != String.Empty)
                                              {
                                                  Sub = subject.Text.Trim();
                                                  // subjectText is reset for each document. It is used
                                                  // by the subject filter and the file naming of mail
                                                  // items.
                                                  subjectText = Sub;
                                              }
                                          }
                                          catch
                                          {
                                          }
                                          try
                                          {
                                              // Body is taken as trimmed plain text and becomes
                                              // the calendar body as it is, without HTML
                                              // conversion.
                                              NotesItem body = tempDoc.GetFirstItem("Body");
                                              if (body != null && body.Text != String.Empty)
                                                  Body = Convert.ToString(body.Text.Trim());
                                          }
                                          catch
                                          {
                                          }
                                          // A start text containing ; holds several occurrences.
                                          // For example, start text S1;S2 with end text E1;E2
                                          // yields two calendar items, S1 to E1 and S2 to E2.
                                          bool isMultipleDate = false;
                                          if (sDateT.Trim().Contains(";"))
                                              isMultipleDate = true;

                                          // For single Date appointment
                                          if (!isMultipleDate)
                                          {
                                              // The duplicate key joins start text, end text and
                                              // subject with underscores, for example S_E_Weekly.
                                              // Its MD5 hash is stored in arrDUP, and an
                                              // appointment whose hash is already there is not
                                              // written again.
                                              string strCheck = sDateT.Trim() + "_" + eDateT.Trim() + "_" + Sub.Trim();
                                              string MD = GetMD5Hash(strCheck.Trim());
                                              if (!arrDUP.Contains(MD))
                                              {
                                                  arrDUP.Add(MD);
                                                  try
                                                  {
                                                      // A start or end text that Convert.ToDateTime cannot
                                                      // parse leaves that date unset. The item is still
                                                      // written with the fields that did succeed.
                                                      if (sDateT != String.Empty)
                                                      {
                                                          calendarPST.StartDate = Convert.ToDateTime(sDateT);

                                                      }
                                                  }
                                                  catch
                                                  {
                                                  }
                                                  try
                                                  {
                                                      if (eDateT != String.Empty)
                                                      {
                                                          calendarPST.EndDate = Convert.ToDateTime(eDateT);
                                                      }
                                                  }
                                                  catch
                                                  {
                                                  }
                                                  try
                                                  {
                                                      if (Sub != String.Empty)
                                                      {
                                                          calendarPST.Subject = Convert.ToString(Sub);
                                                          // subjectText takes the calendar's subject, so the
                                                          // appointment's subject is what the shared subject
                                                          // variable holds for this document.
                                                          subjectText = calendarPST.Subject;
                                                      }
                                                  }
                                                  catch
                                                  {
                                                  }
                                                  try
                                                  {
                                                      calendarPST.Body = Convert.ToString(Body);
                                                  }
                                                  catch
                                                  {
                                                  }
                                                  try
                                                  {
                                                      // A failed write is swallowed. The count and the
                                                      // progress are then not raised for that appointment.
                                                      deFolder.AddMapiMessageItem(calendarPST);
                                                      // Both incrTotal and Total take the new count, so
                                                      // incrTotal carries on across folders while SetValue
                                                      // gets the same figure.
                                                      incrTotal = Total = incrTotal + 1;
                                                      SetValue(Total, selectedFolder);
                                                  }
                                                  catch
                                                  {
                                                  }
                                              }
                                          }
                                          // For more multiple Date appointment
                                          if (isMultipleDate)
                                          {
                                              // Both lists are split on ; and paired by index, and
                                              // sDateT and eDateT are overwritten with the current
                                              // pair.
                                              string[] collDateTime = sDateT.Split(';');
                                              string[] colleDateTime = eDateT.Split(';');
                                              // The same calendarPST is reused for each
                                              // occurrence. Before each write only its dates
                                              // change, so the subject and body are the same on
                                              // every item written from this document.
                                              for (int i = 0; i < collDateTime.Length; i++)
                                              {
                                                  sDateT = collDateTime[i].Trim();
                                                  eDateT = colleDateTime[i].Trim();
                                                  string strCheck = sDateT.Trim() + "_" + eDateT.Trim() + "_" + Sub.Trim();
                                                  string MD = GetMD5Hash(strCheck.Trim());
                                                  // The duplicate check runs for each occurrence on
                                                  // its own, so one repeated occurrence is skipped
                                                  // while the other occurrences of the same document
                                                  // are still written.
                                                  if (!arrDUP.Contains(MD))
                                                  {
                                                      arrDUP.Add(MD);
                                                      try
                                                      {
                                                          if (sDateT != String.Empty)
                                                          {
                                                              calendarPST.StartDate = Convert.ToDateTime(sDateT);

                                                          }
                                                      }
                                                      catch
                                                      {
                                                      }
                                                      try
                                                      {
                                                          if (eDateT != String.Empty)
                                                          {
                                                              calendarPST.EndDate = Convert.ToDateTime(eDateT);
                                                          }
                                                      }
                                                      catch
                                                      {
                                                      }
                                                      try
                                                      {
                                                          if (Sub != String.Empty)
                                                          {
                                                              calendarPST.Subject = Convert.ToString(Sub);
                                                              subjectText = calendarPST.Subject;
                                                          }
                                                      }
                                                      catch
                                                      {
                                                      }
                                                      try
                                                      {
                                                          calendarPST.Body = Convert.ToString(Body);
                                                      }
                                                      catch
                                                      {
                                                      }
                                                      try
                                                      {
                                                          deFolder.AddMapiMessageItem(calendarPST);
                                                          // Each occurrence written counts as one item in the
                                                          // progress figure.
                                                          incrTotal = Total = incrTotal + 1;
                                                          SetValue(Total, selectedFolder);
                                                      }
                                                      catch
                                                      {
                                                      }
                                                  }
                                              }
                                          }
                                      }
                                      catch
                                      {
                                      }
                                  }
                              }
                              else
                              {
                                  try
                                  {
                                      // SetZero Message
                                      try
                                      {
                                          // IsDraft is cleared so the exported message is not
                                          // marked as a draft.
                                          message.IsDraft = false;
                                      }
                                      catch
                                      {
                                      }

                                      // For To Contact
                                      try
                                      {
                                          // Recipients come from the Notes name item first. The
                                          // Internet address item is used only when the name item
                                          // gives nothing after cleaning.
                                          string sendTo = string.Empty;
                                          try
                                          {
                                              if (sendTo == string.Empty)
                                              {
                                                  NotesItem item = tempDoc.GetFirstItem("SendTo");
                                                  if (item != null && item.Text != String.Empty)
                                                      sendTo = item.Text.Trim();
                                                  // Hierarchical name labels are stripped. For
                                                  // example, CN=Ann Lee/OU=Sales/O=Org becomes Ann
                                                  // Lee/Sales/Org, and .; becomes ; between names.
                                                  sendTo = sendTo.Replace("CN=", string.Empty).Replace("OU=", string.Empty).Replace("O=", string.Empty);
                                                  sendTo = sendTo.Replace(".;", ";").Replace("\"", string.Empty).Trim();
                                              }
                                          }
                                          catch
                                          {
                                          }
                                          // InetSendTo is read only when SendTo was missing, empty
                                          // or emptied by the cleaning, and it gets the same label
                                          // stripping.
                                          if (sendTo == string.Empty)
                                          {
                                              try
                                              {
                                                  NotesItem item = tempDoc.GetFirstItem("InetSendTo");
                                                  if (item != null && item.Text != String.Empty)
                                                      sendTo = item.Text.Trim();
                                              }
                                              catch
                                              {
                                              }
                                              sendTo = sendTo.Replace("CN=", string.Empty).Replace("OU=", string.Empty).Replace("O=", string.Empty);
                                              sendTo = sendTo.Replace(".;", ";");
                                          }
                                          // Double quotes are removed before the string is
                                          // assigned, and MailMessage parses it into addresses.
                                          // Any exception, from reading or assigning, leaves To
                                          // unset.
                                          sendTo = sendTo.Replace("\"", string.Empty).Trim();
                                          message.To = sendTo;
                                      }
                                      catch
                                      {
                                      }

                                      // For Contact CC
                                      try
                                      {
                                          // CC follows the same order as To: CopyTo first, then
                                          // InetCopyTo, with the same label and quote stripping.
                                          string CopyTo = string.Empty;
                                          try
                                          {
                                              if (CopyTo == string.Empty)
                                              {
                                                  NotesItem item = tempDoc.GetFirstItem("CopyTo");
                                                  if (item != null && item.Text != String.Empty)
                                                      CopyTo = item.Text.Trim();
                                                  CopyTo = CopyTo.Replace("CN=", string.Empty).Replace("OU=", string.Empty).Replace("O=", string.Empty);
                                                  CopyTo = CopyTo.Replace(".;", ";").Replace("\"", string.Empty).Trim();
                                              }
                                          }
                                          catch
                                          {
                                          }
                                          if (CopyTo == string.Empty)
                                          {
                                              try
                                              {
                                                  NotesItem item = tempDoc.GetFirstItem("InetCopyTo");
                                                  // The Internet copy fallback is taken only when its
                                                  // trimmed text has more than three characters. A
                                                  // text such as a.b is ignored and CC stays empty.
                                                  if (item != null && item.Text != String.Empty && item.Text.Trim().Length > 3)
                                                      CopyTo = item.Text.Trim();
                                              }
                                              catch
                                              {
                                              }
                                              CopyTo = CopyTo.Replace("CN=", string.Empty).Replace("OU=", string.Empty).Replace("O=", string.Empty);
                                              CopyTo = CopyTo.Replace(".;", ";");
                                          }
                                          CopyTo = CopyTo.Replace("\"", string.Empty).Trim();
                                          message.CC = CopyTo;
                                      }
                                      catch
                                      {
                                      }
                                      // For contact Bcc
                                      try
                                      {
                                          // BCC follows the same order: BlindCopyTo first, then
                                          // InetBlindCopyTo.
                                          string BCopyTo = string.Empty;
                                          try
                                          {
                                              if (BCopyTo == string.Empty)
                                              {
                                                  NotesItem item = tempDoc.GetFirstItem("BlindCopyTo");
                                                  if (item != null && item.Text != String.Empty)
                                                      BCopyTo = item.Text.Trim();
                                                  BCopyTo = BCopyTo.Replace("CN=", string.Empty).Replace("OU=", string.Empty).Replace("O=", string.Empty);
                                                  BCopyTo = BCopyTo.Replace(".;", ";").Replace("\"", string.Empty).Trim();
                                              }
                                          }
                                          catch
                                          {
                                          }
                                          if (BCopyTo == string.Empty)
                                          {
                                              try
                                              {
                                                  NotesItem item = tempDoc.GetFirstItem("InetBlindCopyTo");
                                                  // As for CC, the Internet blind-copy fallback is
                                                  // taken only when its trimmed text has more than
                                                  // three characters.
                                                  if (item != null && item.Text != String.Empty && item.Text.Trim().Length > 3)
                                                      BCopyTo = item.Text.Trim();
                                              }
                                              catch
                                              {
                                              }
                                              BCopyTo = BCopyTo.Replace("CN=", string.Empty).Replace("OU=", string.Empty).Replace("O=", string.Empty);
                                              BCopyTo = BCopyTo.Replace(".;", ";");
                                          }
                                          BCopyTo = BCopyTo.Replace("\"", string.Empty).Trim();
                                          message.Bcc = BCopyTo;
                                      }
                                      catch
                                      {
                                      }

                                      // For Subject
                                      try
                                      {
                                          // subjectText takes the subject untrimmed, so the
                                          // Contains filter further down sees any surrounding
                                          // spaces.
                                          NotesItem subject = tempDoc.GetFirstItem("Subject");
                                          if (subject != null && subject.Text != String.Empty)
                                          {
                                              message.Subject = subject.Text;
                                              subjectText = subject.Text;
                                          }
                                      }
                                      catch
                                      {
                                      }

                                      // For sender e-mal
                                      bool isInetFromExists = false;
                                      bool isFromExists = false;
                                      bool isSmtpSender = false;
                                      try
                                      {

                                          // The From item is assigned to message.From without
                                          // quotes. If the setter or the read throws,
                                          // isInetFromExists and isSmtpSender are raised, which
                                          // leads to the header and INetFrom steps below.
                                          NotesItem from = tempDoc.GetFirstItem("From");
                                          try
                                          {
                                              if (from != null && from.Text != String.Empty)
                                                  message.From = from.Text.Replace("\"", string.Empty).Trim();
                                          }
                                          catch
                                          {
                                              isInetFromExists = true;
                                              isSmtpSender = true;
                                          }
                                          try
                                          {
                                              // After a failed From assignment, the raw From text
                                              // is added as a From header instead. isFromExists
                                              // records that this text was not empty.
                                              if (!isFromExists && isSmtpSender)
                                              {
                                                  if (from.Text.Trim() != String.Empty)
                                                      isFromExists = true;

                                                  string fromText = from.Text.Trim();
                                                  if (!fromText.Contains("@"))
                                                  {
                                                      string sender = from.Text.Trim();
                                                      fromText = sender;
                                                  }
                                                  message.Headers.Add("From", fromText.Replace("\"", string.Empty).Trim());
                                              }

                                          }
                                          catch
                                          {
                                          }
                                          // INetFrom is tried only when the From step failed. When
                                          // it gives text that message.From accepts, isFromExists
                                          // is cleared, so the block below also adds that text as
                                          // a From header.
                                          if (isInetFromExists)
                                          {
                                              try
                                              {
                                                  from = tempDoc.GetFirstItem("INetFrom");
                                                  if (from != null && from.Text != String.Empty)
                                                  {
                                                      message.From = from.Text.Replace("\"", string.Empty).Trim();
                                                      isFromExists = false;
                                                  }

                                              }
                                              catch
                                              {
                                              }
                                              if (!isFromExists)
                                              {
                                                  try
                                                  {
                                                      from = tempDoc.GetFirstItem("INetFrom");
                                                      string fromText = from.Text.Trim();
                                                      if (!fromText.Contains("@"))
                                                      {
                                                          string sender = from.Text.Trim();
                                                          fromText = sender;
                                                      }
                                                      if (fromText != String.Empty)
                                                          isFromExists = true;
                                                      message.Headers.Add("From", fromText.Replace("\"", string.Empty).Trim());
                                                  }
                                                  catch
                                                  {
                                                  }
                                              }
                                          }

                                      }
                                      catch
                                      {
                                      }
                                      // For From Sender
                                      try
                                      {
                                          // The Sender item sets message.Sender. When it is
                                          // missing or empty, or reading it throws, the sender
                                          // copies message.From.
                                          NotesItem sender = tempDoc.GetFirstItem("Sender");
                                          if (sender != null && sender.Text != String.Empty)
                                              message.Sender = sender.Text.Replace("\"", string.Empty).Trim();
                                          else message.Sender = message.From;
                                      }
                                      catch
                                      {
                                          try
                                          {
                                              message.Sender = message.From;
                                          }
                                          catch
                                          {
                                          }
                                      }
                                      // For Datetime of each message
                                      // For meeting
                                      if (isInvite)
                                      {
                                          // Meeting documents take their date from StartDateTime.
                                          // EndDateTime is read only when reading or parsing
                                          // StartDateTime throws, not when the start item is
                                          // simply absent.
                                          try
                                          {
                                              NotesItem datetime = tempDoc.GetFirstItem("StartDateTime");
                                              if (datetime != null && datetime.Text != String.Empty)
                                              {
                                                  DateTime sDate = Convert.ToDateTime(datetime.Text);
                                                  message.Date = sDate;
                                              }
                                          }
                                          catch
                                          {
                                              try
                                              {
                                                  NotesItem datetime = tempDoc.GetFirstItem("EndDateTime");
                                                  if (datetime != null && datetime.Text != String.Empty)
                                                  {
                                                      DateTime sDate = Convert.ToDateTime(datetime.Text);
                                                      message.Date = sDate;
                                                  }
                                              }
                                              catch
                                              {

                                              }
                                          }
                                      }

                                      // Normal Messages
                                      else
                                      {
                                          try
                                          {
                                              try
                                              {
                                                  // PostedDate is preferred. DeliveredDate is used
                                                  // when PostedDate is missing, empty or unreadable.
                                                  NotesItem datetime = tempDoc.GetFirstItem("PostedDate");
                                                  if (datetime != null && datetime.Text != String.Empty)
                                                  {
                                                      DateTime sDate = Convert.ToDateTime(datetime.Text);
                                                      message.Date = sDate;
                                                  }
                                                  else
                                                      throw new FormatException("No PostedDate.");
                                              }
                                              catch
                                              {
                                                  // If no sent date exists use deliverd date as sent date
                                                  try
                                                  {
                                                      // DeliveredDate is parsed first with the current
                                                      // culture. If that throws, it is parsed again with
                                                      // en-US, and a failure there leaves the date unset.
                                                      NotesItem datetime = tempDoc.GetFirstItem("DeliveredDate");
                                                      if (datetime != null && datetime.Text != String.Empty)
                                                          message.Date = Convert.ToDateTime(datetime.Text);
                                                  }
                                                  catch
                                                  {
                                                      try
                                                      {
                                                          NotesItem datetime = tempDoc.GetFirstItem("DeliveredDate");
                                                          CultureInfo culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                                                          DateTime returnValue = DateTime.Parse(datetime.Text, culture);
                                                          message.Date = returnValue;
                                                      }
                                                      catch
                                                      {
                                                      }
                                                  }
                                              }
                                          }
                                          catch
                                          {
                                          }

                                      }

                                      #region BODY
                                      // Holds the HTML body as it is built. Each branch below
                                      // writes to it, and an empty value at the end of the
                                      // branches starts the DXL conversion.
                                      string finalBodyText = string.Empty;
                                      // Images taken out of the DXL body; they are linked to the
                                      // final body view below.
                                      ArrayList arrDxlImages = new ArrayList();
                                      // Three body sources are tried by kind: rich text for
                                      // documents that are not MIME, the plain Body text when
                                      // isSMTP is set, and the MIME entity tree otherwise. The DXL
                                      // export further down runs when the chosen branch left no
                                      // text.
                                      if (!isMIME)
                                      {

                                          try
                                          {
                                              // For rich text, BODY is set here and finalBodyText
                                              // stays empty, so the DXL branch builds the HTML. A
                                              // Body item that is not rich text fails the cast,
                                              // and its plain text is used as HTML instead, with
                                              // line breaks turned into <br />.
                                              BODY = (NotesRichTextItem)tempDoc.GetFirstItem("Body");
                                          }
                                          catch
                                          {
                                              try
                                              {
                                                  finalBodyText = sHTML.Trim().Replace("\r\n", "<br />").Replace("<break />", "<br />");
                                                  message.IsBodyHtml = true;
                                                  message.HtmlBody = finalBodyText;
                                              }
                                              catch
                                              {
                                              }
                                          }


                                      }
                                      else if (isSMTP)
                                      {
                                          try
                                          {
                                              // Line breaks become <br />, and getString drops the
                                              // characters that XML 1.0 cannot hold. Then a run of
                                              // two breaks, a non-breaking space and two more
                                              // breaks is collapsed to two breaks.
                                              string res1 = sHTML.Trim().Replace("\r\n", "<br />");
                                              finalBodyText = Program.getString(res1);
                                              finalBodyText = finalBodyText.Replace("<br /><br />\u00A0<br /><br />", "<br /><br />");
                                              message.BodyEncoding = Encoding.GetEncoding(1252);
                                              message.IsBodyHtml = true;
                                              // This HTML view carries charset UTF-8 and is added
                                              // to the message now. The finalHTML view built after
                                              // the attachments is added as well.
                                              AlternateView HTML = AlternateView.CreateAlternateViewFromString(finalBodyText, new Aspose.Email.Mime.ContentType("text/html"));
                                              HTML.ContentType.CharSet = Encoding.UTF8.WebName;
                                              message.AlternateViews.Add(HTML);
                                          }
                                          catch
                                          {
                                              // A failure in this branch empties finalBodyText, so
                                              // the DXL conversion below runs instead.
                                              finalBodyText = String.Empty;
                                          }
                                      }
                                      else
                                      {
                                          try
                                          {
                                              sessionToPST.ConvertMime = false;
                                              NotesStream dxlStream = sessionToPST.CreateStream();
                                              NotesMIMEEntity dxlNMime;
                                              // GetMIMEEntity returns null when Body is not MIME.
                                              // finalBodyText then stays empty and the DXL
                                              // conversion takes over.
                                              dxlNMime = (NotesMIMEEntity)tempDoc.GetMIMEEntity("Body");
                                              if (dxlNMime != null)
                                              {
                                                  // For multipart bodies the entities are walked depth
                                                  // first: into the first child, else to the next
                                                  // sibling, else to the parent's next sibling, and
                                                  // the walk ends when that is null. The last entity
                                                  // of content type text met on the way is kept, so
                                                  // when a plain part precedes an HTML part the HTML
                                                  // part wins.
                                                  if (dxlNMime.ContentType == "multipart")
                                                  {
                                                      NotesMIMEEntity entity;
                                                      NotesMIMEEntity nextEntity;
                                                      for (entity = (NotesMIMEEntity)dxlNMime.GetFirstChildEntity();
                                                       entity != null;
                                                       entity = nextEntity)
                                                      {
                                                          if (entity.ContentType == "text")
                                                          {
                                                              finalBodyText = entity.ContentAsText;
                                                          }
                                                          nextEntity = (NotesMIMEEntity)entity.GetFirstChildEntity();
                                                          if (nextEntity == null)
                                                          {
                                                              nextEntity = (NotesMIMEEntity)entity.GetNextSibling();
                                                              if (nextEntity == null)
                                                              {
                                                                  nextEntity = (NotesMIMEEntity)entity.GetParentEntity();
                                                                  if (nextEntity != null)
                                                                      nextEntity = (NotesMIMEEntity)nextEntity.GetNextSibling();
                                                              }
                                                          }
                                                      }
                                                  }
                                                  else
                                                  {
                                                      try
                                                      {
                                                          // A single-part body is decoded and read as text.
                                                          // Text that lacks an <html tag gets <br /> for each
                                                          // line break so it shows as HTML.
                                                          dxlNMime.DecodeContent();
                                                          dxlNMime.GetContentAsText(dxlStream, true);
                                                          finalBodyText = dxlNMime.ContentAsText;
                                                          if (!finalBodyText.ToLower().Contains("<html"))
                                                              finalBodyText = finalBodyText.Replace("\r\n", "<br />");
                                                      }
                                                      catch
                                                      {
                                                          try
                                                          {
                                                              // If decoding fails, the undecoded text is used with
                                                              // line breaks turned into <br />.
                                                              finalBodyText = dxlNMime.ContentAsText.Replace("\r\n", "<br />");
                                                          }
                                                          catch
                                                          {
                                                          }
                                                      }

                                                  }
                                              }
                                              // The HTML body is set even when finalBodyText is
                                              // still empty. In that case the DXL conversion below
                                              // sets it again.
                                              message.HtmlBody = finalBodyText;
                                              message.IsBodyHtml = true;
                                          }
                                          catch
                                          {
                                          }
                                      }
                                      // True when the Body item consisted of nothing but one
                                      // rawitemdata element. It later decides whether the plain
                                      // text from sHTML replaces the converted body.
                                      bool hasRawItem = false;
                                      // The DXL route runs whenever the branches above left the
                                      // body empty or all whitespace. This covers every Body that
                                      // was read successfully as rich text.
                                      if (finalBodyText == null || finalBodyText.Trim() == String.Empty)
                                      {
                                          try
                                          {
                                              // DXL exporter
                                              NotesDXLExporter exporter = sessionToPST.CreateDXLExporter();
                                              // Notes bitmaps are exported as GIF so they appear
                                              // as gif elements that the image passes below can
                                              // link.
                                              exporter.ConvertNotesbitmapsToGIF = true;
                                              //export documen
                                              string result = exporter.Export(tempDoc);
                                              // The DOCTYPE declaration, including any internal
                                              // subset in square brackets, is cut from the DXL
                                              // before it is parsed.
                                              Regex finalPattern = new Regex(@"<!DOCTYPE[^>[]*(\[[^]]*\])?>");
                                              result = finalPattern.Replace(result, string.Empty).Trim();
                                              // The default namespace declaration is removed so
                                              // that unprefixed XPath queries such as
                                              // //document/item match the elements. With the
                                              // namespace in place, those queries would find
                                              // nothing.
                                              result = result.Replace("xmlns='http://www.lotus.com/dxl'", string.Empty).Trim();
                                              XmlDocument dxlDocument = new XmlDocument();
                                              // With no resolver, external DTDs and entities are
                                              // not fetched while the DXL is parsed.
                                              dxlDocument.XmlResolver = null;
                                              dxlDocument.LoadXml(result);
                                              // The first item whose name attribute is Body
                                              // supplies finalBodyText as its inner XML, typically
                                              // one richtext element with its paragraphs. If no
                                              // such item exists, finalBodyText stays empty.
                                              XmlNodeList list = dxlDocument.SelectNodes("//document/item");
                                              XmlNode at = null;
                                              foreach (XmlNode node in list)
                                              {
                                                  at = node.Attributes["name"].FirstChild;
                                                  string t = at.Value;
                                                  if (t == "Body")
                                                  {
                                                      // Normalize merges adjacent text nodes before the
                                                      // inner XML is taken.
                                                      node.Normalize();
                                                      finalBodyText = node.InnerXml;
                                                      break;
                                                  }
                                              }
                                              try
                                              {
                                                  // This parse fails unless finalBodyText is one
                                                  // well-formed element. The catch then skips every
                                                  // conversion up to the end of this try, and the raw
                                                  // DXL markup goes on as the body.
                                                  XmlDocument bodyDocument = new XmlDocument();
                                                  bodyDocument.LoadXml(finalBodyText);
                                                  try
                                                  {
                                                      // The content between the tags is wrapped back in
                                                      // its rawitemdata tags and removed from the body. If
                                                      // nothing is left, the body was only raw item data
                                                      // and hasRawItem is set.
                                                      string rawCont = getBetweenStringToLast(finalBodyText, "<rawitemdata", "</rawitemdata>");
                                                      rawCont = "<rawitemdata" + rawCont + "</rawitemdata>";
                                                      string subst = finalBodyText.Replace(rawCont, string.Empty);
                                                      if (subst == string.Empty)
                                                          hasRawItem = true;
                                                  }
                                                  catch
                                                  {
                                                      hasRawItem = false;
                                                  }

                                                  // All image and run passes below start from
                                                  // richt[0]. If no richtext element exists, each pass
                                                  // fails at that index and its catch skips it.
                                                  XmlNodeList richt = bodyDocument.SelectNodes("//richtext");
                                                  StringBuilder stbr = new StringBuilder();
                                                  try
                                                  {
                                                      // A "//" path searches the whole document, not only
                                                      // the first richtext node. Each image is replaced by
                                                      // a cid <img> tag and kept for the final body view.
                                                      XmlNodeList img = richt[0].SelectNodes("//gif");
                                                      foreach (XmlNode attach in img)
                                                      {
                                                          try
                                                          {
                                                              // The base64 text of each image node is decoded and
                                                              // held in memory as a LinkedResource with a fresh
                                                              // GUID content id. A node whose text is not valid
                                                              // base64 is left in the body as it is.
                                                              var base64 = attach.InnerText.Trim();
                                                              byte[] fileContents = Convert.FromBase64String(base64);

                                                              string cID = Guid.NewGuid().ToString();
                                                              LinkedResource aspImg = new LinkedResource(new MemoryStream(fileContents), "image/jpeg");
                                                              aspImg.ContentId = cID;
                                                              aspImg.TransferEncoding = Aspose.Email.Mime.TransferEncoding.Base64;

                                                              string attach1 = "<img src=\"cid:" + cID + "\"/>";
                                                              // The replacement is textual: the node's OuterXml is
                                                              // swapped for an <img> that points at cid:GUID. It
                                                              // takes effect only where that markup appears
                                                              // verbatim in finalBodyText.
                                                              finalBodyText = finalBodyText.Replace(attach.OuterXml, attach1);

                                                              // Each decoded image is queued in arrDxlImages and
                                                              // linked to the final HTML view after the body is
                                                              // finished.
                                                              arrDxlImages.Add(aspImg);
                                                          }
                                                          catch
                                                          {
                                                          }
                                                      }
                                                  }
                                                  catch
                                                  {
                                                  }
                                                  try
                                                  {
                                                      // JPEG images are handled like GIFs, but each <img>
                                                      // is wrapped in its own <div> so that it shows as a
                                                      // block.
                                                      XmlNodeList jpeg = richt[0].SelectNodes("//jpeg");
                                                      foreach (XmlNode attach in jpeg)
                                                      {
                                                          try
                                                          {
                                                              var base64 = attach.InnerText.Trim();
                                                              byte[] fileContents = Convert.FromBase64String(base64);

                                                              string cID = Guid.NewGuid().ToString();
                                                              LinkedResource aspImg = new LinkedResource(new MemoryStream(fileContents), "image/jpeg");
                                                              aspImg.ContentId = cID;
                                                              aspImg.TransferEncoding = Aspose.Email.Mime.TransferEncoding.Base64;

                                                              string attach1 = "<div><img src=\"cid:" + cID + "\"/></div>";
                                                              finalBodyText = finalBodyText.Replace(attach.OuterXml, attach1);
                                                              arrDxlImages.Add(aspImg);
                                                          }
                                                          catch
                                                          {
                                                          }
                                                      }
                                                  }
                                                  catch
                                                  {
                                                  }
                                                  try
                                                  {
                                                      // PNG images get the same treatment as JPEGs:
                                                      // decoded, given a GUID content id and replaced by
                                                      // an <img> inside a <div>.
                                                      XmlNodeList jpeg = richt[0].SelectNodes("//png");
                                                      foreach (XmlNode attach in jpeg)
                                                      {
                                                          try
                                                          {
                                                              var base64 = attach.InnerText.Trim();
                                                              byte[] fileContents = Convert.FromBase64String(base64);

                                                              string cID = Guid.NewGuid().ToString();
                                                              LinkedResource aspImg = new LinkedResource(new MemoryStream(fileContents), "image/jpeg");
                                                              aspImg.ContentId = cID;
                                                              aspImg.TransferEncoding = Aspose.Email.Mime.TransferEncoding.Base64;

                                                              string attach1 = "<div><img src=\"cid:" + cID + "\"/></div>";
                                                              finalBodyText = finalBodyText.Replace(attach.OuterXml, attach1);

                                                              arrDxlImages.Add(aspImg);
                                                          }
                                                          catch
                                                          {
                                                          }
                                                      }
                                                  }
                                                  catch
                                                  {
                                                  }

                                                  try
                                                  {
                                                      // Each run becomes a <span> carrying what GetStyle
                                                      // returns for it, around the run's inner XML, again
                                                      // by replacing the run's OuterXml text in the body.
                                                      XmlNodeList text = richt[0].SelectNodes("//run");
                                                      foreach (XmlNode txt in text)
                                                      {
                                                          try
                                                          {
                                                              string styles = GetStyle(txt);
                                                              string span = "<span " + styles + ">" + txt.InnerXml + "</span>";
                                                              finalBodyText = finalBodyText.Replace(txt.OuterXml, span);
                                                          }
                                                          catch
                                                          {
                                                          }
                                                      }
                                                  }
                                                  catch
                                                  {
                                                  }
                                                  // The body is parsed again after the image and run
                                                  // replacements. If it no longer parses, the
                                                  // paragraph, link, formula and font passes are all
                                                  // skipped by the enclosing catch.
                                                  XmlDocument bodyXml = new XmlDocument();
                                                  bodyXml.LoadXml(finalBodyText);
                                                  XmlNode bodyRoot = bodyXml.DocumentElement;
                                                  try
                                                  {
                                                      XmlNodeList paragraphs = bodyRoot.SelectNodes("//par");
                                                      foreach (XmlNode par in paragraphs)
                                                      {
                                                          try
                                                          {
                                                              // Each par becomes a div with an 8-pixel bottom
                                                              // margin around its inner XML, so paragraphs keep
                                                              // their spacing in HTML.
                                                              finalBodyText = finalBodyText.Replace(par.OuterXml, "<div style='margin-bottom:8px;'>" + par.InnerXml + "</div>");
                                                          }
                                                          catch
                                                          {
                                                          }
                                                      }
                                                  }
                                                  catch
                                                  {
                                                  }
                                                  try
                                                  {
                                                      XmlNodeList pardefs = bodyRoot.SelectNodes("//pardef");
                                                      foreach (XmlNode par in pardefs)
                                                      {
                                                          try
                                                          {
                                                              // pardef elements get the same div wrapping as
                                                              // paragraphs.
                                                              finalBodyText = finalBodyText.Replace(par.OuterXml, "<div style='margin-bottom:8px;'>" + par.InnerXml + "</div>");
                                                          }
                                                          catch
                                                          {
                                                          }
                                                      }
                                                  }
                                                  catch
                                                  {
                                                  }
                                                  try
                                                  {
                                                      XmlNodeList links = bodyRoot.SelectNodes("//urllink");
                                                      foreach (XmlNode link in links)
                                                      {
                                                          try
                                                          {
                                                              // A urllink becomes an anchor to its href attribute,
                                                              // with the link's plain text as its label, so
                                                              // formatting inside the link is dropped. A link
                                                              // without href throws and is left as it was.
                                                              finalBodyText = finalBodyText.Replace(link.OuterXml, "<a href=\"" + link.Attributes["href"].Value + "\">" + link.InnerText + "</a>");
                                                          }
                                                          catch
                                                          {
                                                          }
                                                      }
                                                  }
                                                  catch
                                                  {
                                                  }
                                                  // For formula remove
                                                  try
                                                  {
                                                      XmlNodeList formulas = bodyRoot.SelectNodes("//formula");
                                                      foreach (XmlNode formula in formulas)
                                                      {
                                                          try
                                                          {
                                                              // Formula elements are removed with all their
                                                              // content, so no Notes formula text shows in the
                                                              // body.
                                                              finalBodyText = finalBodyText.Replace(formula.OuterXml, string.Empty);
                                                          }
                                                          catch
                                                          {
                                                          }
                                                      }
                                                  }
                                                  catch
                                                  {
                                                  }
                                                  // For remove font
                                                  try
                                                  {
                                                      XmlNodeList fonts = bodyRoot.SelectNodes("//font");
                                                      foreach (XmlNode font in fonts)
                                                      {
                                                          try
                                                          {
                                                              // Font elements are removed as whole elements, not
                                                              // unwrapped.
                                                              finalBodyText = finalBodyText.Replace(font.OuterXml, string.Empty);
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
                                              catch
                                              {
                                              }
                                              // Every empty <div></div> that is directly followed
                                              // by <br /> is removed.
                                              finalBodyText = finalBodyText.Replace("<div></div><br />", "");

                                              // If rawitemdata subst length is 0 it will copy all Body id data
                                              if (hasRawItem && finalBodyText.Contains("AAAAAAA"))
                                              {
                                                  // When the body was only raw item data and still
                                                  // contains the text AAAAAAA, the plain text from
                                                  // sHTML replaces the converted markup.
                                                  finalBodyText = sHTML;
                                              }

                                              // If normal email message will input as Document item and it's not MIME
                                              string res1 = finalBodyText.Trim().Replace("\r\n", "<br />").Replace("<break />", "<br />");
                                              finalBodyText = Program.getString(res1);

                                              #region Table
                                              // For Table cell
                                              try
                                              {
                                                  // Each table pass parses the current text again, so
                                                  // a later pass sees the output of the earlier ones.
                                                  // If the body is not one well-formed element, that
                                                  // pass is skipped and the text goes on unchanged.
                                                  XmlDocument bodyXml = new XmlDocument();
                                                  bodyXml.LoadXml(finalBodyText);
                                                  XmlNode bodyRoot = bodyXml.DocumentElement;
                                                  XmlNodeList tableCell = bodyRoot.SelectNodes("//tablecell");
                                                  // Cells with no text are deleted, and the rest
                                                  // become <td>, keeping their width when the cell has
                                                  // one. For example, a width of 50 gives <td
                                                  // width='50'>.
                                                  foreach (XmlNode cell in tableCell)
                                                  {
                                                      try
                                                      {
                                                          try
                                                          {
                                                              if (cell.InnerText.Trim() == String.Empty)
                                                                  finalBodyText = finalBodyText.Replace(cell.OuterXml, string.Empty);
                                                              else
                                                              {
                                                                  string width = string.Empty;
                                                                  try
                                                                  {
                                                                      width = cell.Attributes["width"].Value;
                                                                  }
                                                                  catch
                                                                  {
                                                                  }
                                                                  if (width != string.Empty)
                                                                  {
                                                                      finalBodyText = finalBodyText.Replace(cell.OuterXml, "<td width='" + width + "'>" + cell.InnerXml.Trim() + "</td>");
                                                                  }
                                                                  else
                                                                      finalBodyText = finalBodyText.Replace(cell.OuterXml, "<td>" + cell.InnerXml.Trim() + "</td>");
                                                              }
                                                          }
                                                          catch
                                                          {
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
                                              // For Table row
                                              try
                                              {
                                                  XmlDocument bodyXml = new XmlDocument();
                                                  bodyXml.LoadXml(finalBodyText);
                                                  XmlNode bodyRoot = bodyXml.DocumentElement;
                                                  // Rows with no text are deleted, and the rest become
                                                  // <tr> around their trimmed inner markup.
                                                  XmlNodeList tableRow = bodyRoot.SelectNodes("//tablerow");
                                                  foreach (XmlNode row in tableRow)
                                                  {
                                                      try
                                                      {
                                                          try
                                                          {
                                                              if (row.InnerText.Trim() == String.Empty)
                                                                  finalBodyText = finalBodyText.Replace(row.OuterXml, string.Empty);
                                                              else
                                                                  finalBodyText = finalBodyText.Replace(row.OuterXml, "<tr>" + row.InnerXml.Trim() + "</tr>");
                                                          }
                                                          catch
                                                          {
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
                                              // For Table Column
                                              try
                                              {
                                                  XmlDocument bodyXml = new XmlDocument();
                                                  bodyXml.LoadXml(finalBodyText);
                                                  XmlNode bodyRoot = bodyXml.DocumentElement;
                                                  // Table columns with no text are deleted, and the
                                                  // rest become <th> header cells.
                                                  XmlNodeList tableCol = bodyRoot.SelectNodes("//tablecolumn");
                                                  foreach (XmlNode column in tableCol)
                                                  {
                                                      try
                                                      {
                                                          try
                                                          {
                                                              if (column.InnerText.Trim() == String.Empty)
                                                                  finalBodyText = finalBodyText.Replace(column.OuterXml, string.Empty);
                                                              else
                                                                  finalBodyText = finalBodyText.Replace(column.OuterXml, "<th>" + column.InnerXml.Trim() + "</th>");
                                                          }
                                                          catch
                                                          {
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
                                              // For whole Table
                                              try
                                              {
                                                  XmlDocument bodyXml = new XmlDocument();
                                                  bodyXml.LoadXml(finalBodyText);
                                                  XmlNode bodyRoot = bodyXml.DocumentElement;
                                                  // A whole table is rewritten as <table > with a
                                                  // trailing space, so the textual pass below can add
                                                  // its attributes. A table with no text is dropped.
                                                  XmlNodeList tables = bodyRoot.SelectNodes("//table");
                                                  foreach (XmlNode table in tables)
                                                  {
                                                      try
                                                      {
                                                          try
                                                          {
                                                              if (table.InnerText.Trim() == String.Empty)
                                                                  finalBodyText = finalBodyText.Replace(table.OuterXml, string.Empty);
                                                              else
                                                                  finalBodyText = finalBodyText.Replace(table.OuterXml, "<table >" + table.InnerXml + "</table>");
                                                          }
                                                          catch
                                                          {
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

                                              try
                                              {
                                                  //Replace Test
                                                  finalBodyText = finalBodyText.Replace("tablecell", "td");
                                                  // These renames are plain text replacements, so they
                                                  // also change the words tablecell, tablerow and
                                                  // tablecolumn anywhere else in the body, including
                                                  // attribute values and ordinary text.
                                                  finalBodyText = finalBodyText.Replace("tablerow", "tr");
                                                  finalBodyText = finalBodyText.Replace("tablecolumn", "th");
                                                  // Every opening tag that begins with <table followed
                                                  // by a space gains a width and a border. For
                                                  // example, <table > becomes <table width='100%'
                                                  // border='1' >.
                                                  finalBodyText = finalBodyText.Replace("<table ", "<table width='100%' border='1' ");

                                              }
                                              catch
                                              {
                                              }
                                              #endregion
                                              try
                                              {
                                                  // The finished DXL-based HTML replaces the empty
                                                  // body set by the branch above.
                                                  message.HtmlBody = finalBodyText;
                                                  message.IsBodyHtml = true;

                                              }
                                              catch
                                              {
                                              }
                                          }
                                          catch
                                          {
                                              // If the DXL export or its first parse throws, the
                                              // text of the BODY item is used as a plain-text
                                              // body, and the HTML flag is cleared.
                                              try
                                              {
                                                  NotesItem item = tempDoc.GetFirstItem("BODY");
                                                  finalBodyText = item.Text;
                                                  try
                                                  {
                                                      message.Body = finalBodyText;
                                                      message.IsBodyHtml = false;
                                                  }
                                                  catch
                                                  {
                                                  }
                                              }
                                              catch
                                              {
                                              }
                                          }
                                      }
                                      // For all image 
                                      if (subjectText == string.Empty)
                                          subjectText = "_";

                                      // This view takes the body text as it is now. The DXL and
                                      // rich-text images are linked to it, and it is added to the
                                      // message last, after the attachments are collected.
                                      AlternateView finalHTML = AlternateView.CreateAlternateViewFromString(finalBodyText, null, @"text/html");
                                      // Images from the DXL pass are linked first, so their GUID
                                      // content ids match the <img> tags already written into the
                                      // body.
                                      foreach (LinkedResource dxlImage in arrDxlImages)
                                          finalHTML.LinkedResources.Add(dxlImage);
                                      // arrImg and arrAtt hold the temporary paths already used in
                                      // this document. An embedded object or attachment with the
                                      // same file name is therefore added once.
                                      ArrayList arrImg = new ArrayList();
                                      ArrayList arrAtt = new ArrayList();
                                      foreach (object items1 in items)
                                      {
                                          try
                                          {
                                              NotesItem item = (NotesItem)items1;
                                              // Rich-text items are searched for embedded objects,
                                              // reached through dynamic dispatch. The file of each
                                              // object is extracted and linked to the HTML view as
                                              // an inline image.
                                              if (item.type == IT_TYPE.RICHTEXT)
                                              {
                                                  try
                                                  {
                                                      foreach (dynamic x in ((dynamic)item).EmbeddedObjects)
                                                      {
                                                          try
                                                          {
                                                              // All extractions share one folder under the system
                                                              // temp path. GetAttachmentTempPath builds each
                                                              // file's path inside that folder.
                                                              string path4Att = System.IO.Path.GetTempPath() + "tempAttachments_to_be_deleted\\";
                                                              if (!Directory.Exists(path4Att))
                                                                  Directory.CreateDirectory(path4Att);
                                                              if (x != null)
                                                              {
                                                                  try
                                                                  {
                                                                      // The file is fetched from the document as the
                                                                      // attachment named by the embedded object's Name.
                                                                      NotesEmbeddedObject embObj = tempDoc.GetAttachment(x.Name);
                                                                      string saveAt = GetAttachmentTempPath(path4Att, (string)x.Name);
                                                                      if (!arrImg.Contains(saveAt))
                                                                      {
                                                                          if (!File.Exists(saveAt))
                                                                          {
                                                                              try
                                                                              {
                                                                                  embObj.ExtractFile(saveAt);
                                                                                  string cidText = "cid:";
                                                                                  // The content id is found in the body. The marker is
                                                                                  // cid: followed by the number of images linked so
                                                                                  // far in this document (cid:0 for the first, cid:1
                                                                                  // for the next), and what getBetweenString returns
                                                                                  // between that marker and the next double quote
                                                                                  // becomes the ContentId.
                                                                                  int sizeCID = arrImg.Count;
                                                                                  string CID = cidText + sizeCID;
                                                                                  string GUID = getBetweenString(finalBodyText, CID, "\"");
                                                                                  arrImg.Add(saveAt);
                                                                                  LinkedResource Img = new LinkedResource(saveAt, @"image/jpeg");
                                                                                  Img.ContentId = GUID;
                                                                                  finalHTML.LinkedResources.Add(Img);
                                                                              }
                                                                              catch
                                                                              {
                                                                              }
                                                                          }
                                                                          else
                                                                          {
                                                                              // When a file of that name is already in the temp
                                                                              // folder, extraction is skipped and the existing
                                                                              // file is linked in the same way.
                                                                              try
                                                                              {
                                                                                  string cidText = "cid:";
                                                                                  int sizeCID = arrImg.Count;
                                                                                  string CID = cidText + sizeCID;
                                                                                  string GUID = getBetweenString(finalBodyText, CID, "\"");
                                                                                  arrImg.Add(saveAt);
                                                                                  LinkedResource Img = new LinkedResource(saveAt, @"image/jpeg");
                                                                                  Img.ContentId = GUID;
                                                                                  finalHTML.LinkedResources.Add(Img);
                                                                              }
                                                                              catch
                                                                              {
                                                                              }
                                                                          }
                                                                      }
                                                                      try
                                                                      {
                                                                          // The temporary file is deleted once this object has
                                                                          // been handled, whether or not it was linked.
                                                                          File.Delete(saveAt);
                                                                      }
                                                                      catch
                                                                      {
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
                                                  }
                                                  catch
                                                  {
                                                  }
                                              }
                                              // For Document Item
                                              if (item.type == IT_TYPE.ATTACHMENT)
                                              {
                                                  try
                                                  {
                                                      string path4Att = System.IO.Path.GetTempPath() + "tempAttachments_to_be_deleted\\";
                                                      if (!Directory.Exists(path4Att))
                                                          Directory.CreateDirectory(path4Att);
                                                      // Attachment items name their file in their first
                                                      // value. The file is extracted to the temp folder,
                                                      // attached from there, and the temporary copy is
                                                      // then deleted.
                                                      object[] values = (object[])item.Values;
                                                      string AttachName = values[0].ToString();
                                                      string fName = GetAttachmentTempPath(path4Att, AttachName);
                                                      if (!arrAtt.Contains(fName))
                                                      {
                                                          try
                                                          {
                                                              // The path is recorded before extraction, so an
                                                              // attachment whose extraction fails is not tried
                                                              // again under the same name in this document.
                                                              arrAtt.Add(fName);
                                                              if (!File.Exists(fName))
                                                              {
                                                                  try
                                                                  {
                                                                      tempDoc.GetAttachment(AttachName).ExtractFile(fName);
                                                                      message.Attachments.Add(new Aspose.Email.Attachment(fName));
                                                                  }
                                                                  catch
                                                                  {
                                                                  }
                                                              }
                                                              else
                                                                  message.Attachments.Add(new Aspose.Email.Attachment(fName));

                                                          }
                                                          catch
                                                          {
                                                          }
                                                      }
                                                      try
                                                      {
                                                          File.Delete(fName);
                                                      }
                                                      catch
                                                      {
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
                                      // The view is added after the item loop so that it carries
                                      // every image linked above, from both the DXL pass and the
                                      // embedded objects.
                                      message.AlternateViews.Add(finalHTML);
                                      // End For all image

                                      #endregion
                                  }
                                  catch (Exception ex)
                                  {
                                      try
                                      {
                                          // An error while building the message is logged. The
                                          // partly built message still goes through the filters
                                          // below and may be written.
                                          File.AppendAllText(Program.LogPATH, ex.ToString());
                                      }
                                      catch
                                      {
                                      }
                                  }
                              }

                              if (isContact)
                              {
                                  if (Program.outFileType == "PST") // Outlook PST
                                  {
                                      try
                                      {
                                          // The contact is written to the current PST folder and
                                          // counted. A failed write is swallowed and not counted.
                                          deFolder.AddMapiMessageItem(contact);
                                          incrTotal = Total = incrTotal + 1;
                                          SetValue(Total, selectedFolder);
                                      }
                                      catch
                                      {
                                      }
                                  }
                              }
                              else if (isAppointment)
                              {
                                  // Appointments are already written above
                              }
                              else
                              {
                                  /// For Output Foramt EML, EMLX, HTML, MHTML, MBOX
                                  try
                                  {
                                      // A message passes the date filter when its Date lies
                                      // between Program.startDateFilter and Program.endDateFilter,
                                      // both ends included. Reading the date and comparing are
                                      // wrapped so that a failure leaves the flag as it was.
                                      DateTime msgSentDate = message.Date;

                                      if (Program.isDateFilterSelected)
                                      {
                                          if (msgSentDate >= Program.startDateFilter && msgSentDate <= Program.endDateFilter)
                                          {
                                              isDateFilterTrue4Folder = true;
                                          }
                                          else
                                              isDateFilterTrue4Folder = false;
                                      }
                                  }
                                  catch
                                  {
                                  }

                                  // For Subject NoteBox Filter
                                  
                                  if (Program.isSubjectFilter)
                                  {
                                      // The flag is set false first and raised only on a match.
                                      // Contains matches the trimmed, lower-cased filter text
                                      // anywhere in the subject, so a filter of Report passes
                                      // Weekly REPORT. Any other filter type needs the whole
                                      // trimmed subject to equal the filter text, so Report would
                                      // not pass that subject.
                                      isSubjectFilterTrue4Subject = false;
                                      if (Program.subjectFilterType == "Contains")
                                      {
                                          if (subjectText.ToLower().Contains(Program.subjectFilterText.ToLower().Trim()))
                                              isSubjectFilterTrue4Subject = true;
                                      }
                                      else
                                      {
                                          if (subjectText.ToLower().Trim().Equals(Program.subjectFilterText.ToLower().Trim()))
                                              isSubjectFilterTrue4Subject = true;
                                      }    
                                  }
                                  

                                  if (isSubjectFilterTrue4Subject && isDateFilterTrue4Folder) // Passed Date Filter
                                  {
                                      // The message is converted to a Unicode MapiMessage that
                                      // keeps its original addresses, dates, signature and
                                      // embedded message format, with body compression off. Every
                                      // output format starts from this one object.
                                      Aspose.Email.Mapi.MapiConversionOptions options = new Aspose.Email.Mapi.MapiConversionOptions();
                                      options.Format = OutlookMessageFormat.Unicode;
                                      options.PreserveEmbeddedMessageFormat = true;
                                      options.PreserveOriginalAddresses = true;
                                      options.PreserveOriginalDates = true;
                                      options.PreserveSignature = true;
                                      options.UseBodyCompression = false;


                                      MapiMessage msgAsPstMessage = MapiMessage.FromMailMessage(message, options);
                                      if (Program.outFileType == "MBOX")
                                      {
                                          // MBOX receives a MailMessage converted back from the
                                          // MapiMessage rather than the message built above.
                                          mboxStorage.WriteMessage(msgAsPstMessage.ToMailMessage(new Aspose.Email.Mapi.MailConversionOptions()));
                                      }
                                      else
                                      {  // Output Type PST
                                          if (Program.outFileType == "PST")
                                          {
                                              try
                                              {
                                                  // A PST write that throws is swallowed, and the
                                                  // message is still counted below.
                                                  deFolder.AddMessage(msgAsPstMessage);

                                                  // Dispose off attachments stream
                                                  try
                                                  {
                                                      // The attachment streams of the built message are
                                                      // released once it has been copied into the PST.
                                                      // This happens in the PST path and nowhere else.
                                                      message.Attachments.Dispose();
                                                  }
                                                  catch
                                                  {
                                                  }
                                              }
                                              catch
                                              {
                                              }

                                          }
                                          else // Output Type EML, EMLX, MHTML or HTML
                                          {
                                              // getFileNameSubject gets the converted message, the
                                              // number this item is about to receive (incrTotal +
                                              // 1), the view's folder and the lower-case format
                                              // name, for example eml. The file is then saved in
                                              // the matching format.
                                              string mailfile = getFileNameSubject(msgAsPstMessage.ToMailMessage(new Aspose.Email.Mapi.MailConversionOptions()), incrTotal + 1, output, Program.outFileType.ToLower());
                                              if (Program.outFileType == "EML")
                                                  msgAsPstMessage.Save(mailfile, SaveOptions.DefaultEml);
                                              else if (Program.outFileType == "EMLX")
                                                  msgAsPstMessage.Save(mailfile, SaveOptions.DefaultEmlx);
                                              else if (Program.outFileType == "MSG")
                                                  msgAsPstMessage.Save(mailfile, SaveOptions.DefaultMsg);
                                              else if (Program.outFileType == "HTML")
                                              {
                                                  // HTML output gets an ATT folder inside the view's
                                                  // folder, shared by all messages of that view.
                                                  // SaveHTML receives it along with the target file.
                                                  string ResN = output + "\\ATT";
                                                  if (!Directory.Exists(ResN))
                                                      Directory.CreateDirectory(ResN);
                                                  SaveHTML(ResN, msgAsPstMessage.ToMailMessage(new Aspose.Email.Mapi.MailConversionOptions()), mailfile);
                                              }
                                              else if (Program.outFileType == "MHTML")
                                                  SaveMHTML(msgAsPstMessage.ToMailMessage(new Aspose.Email.Mapi.MailConversionOptions()), mailfile);
                                              else if (Program.outFileType == "PDF")
                                              {
                                                  // PDF output uses the same shared ATT folder, handed
                                                  // to SavePDF with the target file.
                                                  string ResN = output + "\\ATT";
                                                  if (!Directory.Exists(ResN))
                                                      Directory.CreateDirectory(ResN);
                                                  SavePDF(ResN, msgAsPstMessage.ToMailMessage(new Aspose.Email.Mapi.MailConversionOptions()), mailfile);
                                              }
                                          }
                                      }
                                  }
                                  // The count and progress are raised for every mail document that
                                  // gets this far. This includes documents the filters passed over
                                  // and, for PST, those whose write failed. An exception while
                                  // saving any other format skips the count for that document.
                                  incrTotal = Total = incrTotal + 1;
                                  SetValue(Total, selectedFolder);

                              }
                          }
                          catch { }

                          try
                          {
                              // Both navigators step forward together. GetNextDocument returns
                              // null after the last document, which ends the loop, and if either
                              // call throws, the rest of the folder is abandoned.
                              entry1 = navigator1.GetNextDocument(entry1);
                              entry2 = navigator2.GetNextDocument(entry2);
                          }
                          catch
                          {
                              break;
                          }

                          // The demo counter is raised only after the entry has been handled and
                          // the navigators have moved on.
                          if (Program.isDemo)
                              LoopCOunt++;
                      }

                  }
                  catch (Exception ex)
                  {
                      try
                      {
                          // A folder-level error is logged, and the export carries on with the
                          // next selected folder.
                          File.AppendAllText(Program.LogPATH, ex.ToString());
                      }
                      catch
                      {
                      }
                  }
              }

              if (Program.outFileType == "PST")
              {
                  // Disposing the PST closes the file once every selected folder has been handled.
                  storageType.Dispose();
              }
              if (Program.outFileType == "MBOX")
              {
                  // This closes the shared writer of single mode, or the last folder's writer of
                  // multiple mode.
                  if(mboxStorage != null)
                  mboxStorage.Dispose();
              }


              try
              {
                  sessionToPST = null;
              }
              catch
              {
              }
              // The -2 progress value and the Ends Logs marker are written only when the run
              // reaches this point without an escaping exception.
              SetValue(-2, String.Empty);
              File.AppendAllText(Program.LogPATH, Environment.NewLine + "Ends Logs");



          }
          catch (Exception ex)
          {
              try
              {
                  // An exception that escapes the folder loop or the setup is logged here, and the
                  // end marker is not written.
                  File.AppendAllText(Program.LogPATH, ex.ToString());
              }
              catch
              {
              }
              // The outputs made so far are closed.
              try
              {
                  // Either writer may be null here, depending on the format and on how far the run
                  // got, so each is checked before it is disposed.
                  if (storageType != null) storageType.Dispose();
                  if (mboxStorage != null) mboxStorage.Dispose();
              }
              catch
              {
              }
          }
      }
   }
}
