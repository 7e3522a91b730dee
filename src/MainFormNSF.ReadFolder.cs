/*
 * Loads one folder of a PST-style mail store through Aspose.Email and binds each item as a grid
 * row, with the row shape chosen by the folder's container class: contacts, calendar, tasks,
 * sticky notes, journal, or messages for any other class. Items are read in pages of 100. Each
 * branch makes one header call before its first row, then one bind call per item, and the detail
 * view is primed once after the first item. The Make*Datatable methods add the grid's columns for
 * each folder kind, skipping names already present. Tree checks cascade down the subtree, and
 * entering a grid cell shows that row's details, moved onto the UI thread if needed.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using Aspose.Email.Mapi;
using NReco.PdfGenerator;
using Aspose.Email;

using System.ComponentModel;
using System.Drawing;
using Aspose.Email.Storage.Pst;

using OstFileExporter;

namespace OstFileExporter
{
    public partial class MainFormNSF : Form
    {
        #region Read metods
        /// <summary>
        /// Reads every item of folderInfo and hands each one to the bind method of the matching
        /// folder kind. It keeps folderInfo in Global_folderInfo and extracts messages through
        /// Mypst. Errors are swallowed at three levels: per field, per item and for the whole read.
        /// A bad item therefore costs at most its own row, and the panel is always refreshed at the
        /// end. An empty folder, with a ContentCount of 0, skips the loop and only gets the final
        /// DisplayPanel(0).
        /// </summary>
        private void CorePartForReadFile(Aspose.Email.Storage.Pst.FolderInfo folderInfo)
        {
            try
            {
                // Guards the one-time DisplayMessageDetails priming after the first item. It is
                // set once the first item has been tried, whether or not that item was bound.
                bool firstRowShown = false;

                // Kept in a form field so other members of the form can reach the folder being
                // read after this call returns.
                Global_folderInfo = folderInfo;
                // The item count is read once up front. Paging runs against this snapshot, not
                // against the collection returned by each page.
                int Count = folderInfo.ContentCount;

                // offset is the index of the first item of the next page. readWhole marks that the
                // whole-folder fallback has run, and headerBound marks that the header call has
                // been made.
                int offset = 0;
                bool readWhole = false;
                bool headerBound = false;
                // Example: with Count 250, pages start at 0, 100 and 200, and offset reaches 300
                // after the third, which ends the loop. If the page at 100 throws, the fallback
                // binds items 100 to 249 in one pass and the loop then breaks.
                while (offset < Count)
                {
                    Aspose.Email.Storage.Pst.MessageInfoCollection messageInfoColl = null;
                    try
                    {
                        // If a paged read throws, the fallback below loads the whole folder in
                        // one call and sets readWhole. The end of the loop then stops it after
                        // that pass, so the paging does not repeat the full set once per page.
                        messageInfoColl = folderInfo.GetContents(offset, 100);
                    }
                    catch
                    {
                        try
                        {
                            // This fallback reads the whole folder and keeps only the items
                            // from the current offset on, since the earlier pages are already
                            // bound. If this call also throws, messageInfoColl stays null. The
                            // foreach below then throws, and the outer catch ends the whole read.
                            Aspose.Email.Storage.Pst.MessageInfoCollection allColl = folderInfo.GetContents(true);
                            messageInfoColl = new Aspose.Email.Storage.Pst.MessageInfoCollection();
                            for (int k = offset; k < allColl.Count; k++)
                                messageInfoColl.Add(allColl[k]);
                            readWhole = true;
                        }
                        catch
                        {
                            DisplayPanel(0);
                        }
                    }

                    // offset is advanced before the items are processed. Nothing in the foreach
                    // reads it, so the order has no effect on which items a page holds.
                    offset = offset + 100;


                    // Each item runs inside its own try. One that throws, for example because
                    // extraction fails, is skipped, and the loop goes on with the next item.
                    foreach (Aspose.Email.Storage.Pst.MessageInfo messageInfo in messageInfoColl)
                    {
                        try
                        {
                            // The folder's container class, not the item's own class, picks the
                            // branch. Only the contact branch also checks each item's message
                            // class.
                            if (folderInfo.ContainerClass == "IPF.Contact")
                            {
                                // Items in a contact folder whose class is anything other than
                                // IPM.Contact are skipped without a row. They also do not trigger
                                // the header.
                                if (messageInfo.MessageClass == "IPM.Contact")
                                {
                                    // headerBound makes sure the header or setup call runs exactly
                                    // once per folder read, just before the first row is bound. It
                                    // is shared by all branches, but only one branch can run for a
                                    // given folder.
                                    if (headerBound == false)
                                    {
                                        headerBound = true;
                                        ContactsClass header = new ContactsClass();
                                        header.Incr = -11;
                                        BindGridContacts(header);
                                    }

                                    // Contacts, calendar, tasks, notes and journal pass the
                                    // MessageInfo itself to ExtractMessage. The message branch
                                    // below passes the entry ID string instead.
                                    Aspose.Email.Mapi.MapiMessage message = this.Mypst.ExtractMessage(messageInfo);
                                    Aspose.Email.Mapi.MapiContact contact = null;

                                    try
                                    {
                                        // If the conversion throws, contact stays null. The
                                        // NameInfo access below then throws and the contact
                                        // is skipped by the per-item catch.
                                        contact = (Aspose.Email.Mapi.MapiContact)message.ToMapiMessageItem();
                                    }
                                    catch { }

                                    ContactsClass gridRow = new ContactsClass();


                                    // The reads from here to the home address are not wrapped one
                                    // by one. If any of them throws, for example when a sub-object
                                    // is null, the whole contact is skipped by the per-item catch
                                    // rather than bound with gaps.
                                    string FullName = contact.NameInfo.DisplayName;
                                    string Company = contact.ProfessionalInfo.CompanyName;
                                    string EmailAddress = string.Empty;

                                    // Convert.ToString on a string returns it unchanged, so a
                                    // missing address stays null until the checks below turn it
                                    // into an empty string.
                                    string _Email1 = System.Convert.ToString(contact.ElectronicAddresses.Email1.EmailAddress);
                                    string _Email2 = System.Convert.ToString(contact.ElectronicAddresses.Email2.EmailAddress);
                                    string _Email3 = System.Convert.ToString(contact.ElectronicAddresses.Email3.EmailAddress);
                                    if (_Email1 == null)
                                        _Email1 = string.Empty;
                                    if (_Email2 == null)
                                        _Email2 = string.Empty;
                                    if (_Email3 == null)
                                        _Email3 = string.Empty;
                                    // The eight cases cover every mix of filled and empty
                                    // addresses, and the filled ones are joined in slot order.
                                    // Example: Email1 "a@x", Email2 empty, Email3 "c@y" gives "a@x
                                    // , c@y". When all three are filled, the first separator is "
                                    // , " and the second is " ,  ".
                                    if (_Email1 != string.Empty && _Email2 != string.Empty && _Email3 != string.Empty)
                                        EmailAddress = System.Convert.ToString(contact.ElectronicAddresses.Email1.EmailAddress) + "  , " + System.Convert.ToString(contact.ElectronicAddresses.Email2.EmailAddress) + " ,  " + System.Convert.ToString(contact.ElectronicAddresses.Email3.EmailAddress);
                                    else if (_Email1 != string.Empty && _Email2 != string.Empty && _Email3 == string.Empty)
                                        EmailAddress = System.Convert.ToString(contact.ElectronicAddresses.Email1.EmailAddress) + "  , " + System.Convert.ToString(contact.ElectronicAddresses.Email2.EmailAddress);
                                    else if (_Email1 != string.Empty && _Email2 == string.Empty && _Email3 != string.Empty)
                                        EmailAddress = System.Convert.ToString(contact.ElectronicAddresses.Email1.EmailAddress) + "  , " + System.Convert.ToString(contact.ElectronicAddresses.Email3.EmailAddress);
                                    else if (_Email1 == string.Empty && _Email2 != string.Empty && _Email3 != string.Empty)
                                        EmailAddress = System.Convert.ToString(contact.ElectronicAddresses.Email2.EmailAddress) + "  , " + System.Convert.ToString(contact.ElectronicAddresses.Email3.EmailAddress);
                                    else if (_Email1 != string.Empty && _Email2 == string.Empty && _Email3 == string.Empty)
                                        EmailAddress = System.Convert.ToString(contact.ElectronicAddresses.Email1.EmailAddress);
                                    else if (_Email1 == string.Empty && _Email2 != string.Empty && _Email3 == string.Empty)
                                        EmailAddress = System.Convert.ToString(contact.ElectronicAddresses.Email2.EmailAddress);
                                    else if (_Email1 == string.Empty && _Email2 == string.Empty && _Email3 != string.Empty)
                                        EmailAddress = System.Convert.ToString(contact.ElectronicAddresses.Email3.EmailAddress);
                                    else if (_Email1 == string.Empty && _Email2 == string.Empty && _Email3 == string.Empty)
                                        EmailAddress = string.Empty;


                                    string JobTitle = contact.ProfessionalInfo.Title;
                                    string WebPageAddress = contact.PersonalInfo.BusinessHomePage;
                                    string BusinessAddress = contact.PhysicalAddresses.WorkAddress.Address;
                                    // The business numbers are normalized to empty strings so they
                                    // can be compared. The joined text below is built from fresh
                                    // reads of the same properties.
                                    string businessPhone1 = System.Convert.ToString(contact.Telephones.BusinessTelephoneNumber);
                                    string businessPhone2 = System.Convert.ToString(contact.Telephones.Business2TelephoneNumber);
                                    string BusinessPhoneNo = string.Empty;
                                    if (businessPhone1 == null)
                                        businessPhone1 = string.Empty;
                                    if (businessPhone2 == null)
                                        businessPhone2 = string.Empty;
                                    // Example: phone 1 "111" and phone 2 "222" give "111 , 222".
                                    // Phone 1 empty and phone 2 "222" give "222". Phone 1 "111"
                                    // and phone 2 empty hit neither branch here and are caught by
                                    // the separate check after it. Both empty leaves the value
                                    // empty.
                                    if (businessPhone1 != string.Empty && businessPhone2 != string.Empty)
                                        BusinessPhoneNo = System.Convert.ToString(contact.Telephones.BusinessTelephoneNumber) + " , " + (contact.Telephones.Business2TelephoneNumber);
                                    else
                                        if (businessPhone1 == string.Empty && businessPhone2 != string.Empty)
                                            BusinessPhoneNo = System.Convert.ToString(contact.Telephones.Business2TelephoneNumber);
                                    // This check stands apart from the if/else above it. Its
                                    // condition excludes both cases above, so it only handles
                                    // phone 1 alone.
                                    if (businessPhone1 != string.Empty && businessPhone2 == string.Empty)
                                        BusinessPhoneNo = System.Convert.ToString(contact.Telephones.BusinessTelephoneNumber);
                                    // The home numbers follow the same rule as the business ones,
                                    // joined with " , " when both are present. Unlike the business
                                    // numbers, they are read without Convert.ToString.
                                    string HomePhoneNo = contact.Telephones.HomeTelephoneNumber;
                                    string Home2PhoneNo = contact.Telephones.Home2TelephoneNumber;
                                    if (HomePhoneNo == null)
                                        HomePhoneNo = string.Empty;
                                    if (Home2PhoneNo == null)
                                        Home2PhoneNo = string.Empty;
                                    string homePhones = string.Empty;
                                    // Example: home "333" with home 2 empty gives "333". Both
                                    // empty leaves homePhones as the empty string it started as.
                                    if (HomePhoneNo != string.Empty && Home2PhoneNo != string.Empty)
                                        homePhones = System.Convert.ToString(contact.Telephones.HomeTelephoneNumber) + " , " + System.Convert.ToString(contact.Telephones.Home2TelephoneNumber);
                                    else if (HomePhoneNo != string.Empty && Home2PhoneNo == string.Empty)
                                        homePhones = System.Convert.ToString(contact.Telephones.HomeTelephoneNumber);
                                    else if (HomePhoneNo == string.Empty && Home2PhoneNo != string.Empty)
                                        homePhones = System.Convert.ToString(contact.Telephones.Home2TelephoneNumber);
                                    // These three are read bare, like the fields above. A throw
                                    // here, for example from a null fax sub-object, skips the
                                    // contact.
                                    string BusinessFaxNo = contact.ElectronicAddresses.BusinessFax.FaxNumber;
                                    string MobilePhoneNo = contact.Telephones.MobileTelephoneNumber;
                                    string HomeAddress = contact.PhysicalAddresses.HomeAddress.Address;

                                    // Each assignment gets its own try, so a failure such as Trim
                                    // on a null name leaves only that one field at its default,
                                    // and the rest are still filled.
                                    try { gridRow.FullName = FullName.Trim(); }
                                    catch {; }
                                    try { gridRow.Company = Company.Trim(); }
                                    catch {; }
                                    try { gridRow.Email = EmailAddress; }
                                    catch {; }
                                    try { gridRow.JobTitle = JobTitle; }
                                    catch {; }
                                    try { gridRow.WebPageAddress = WebPageAddress; }
                                    catch {; }
                                    try { gridRow.BusinessAddress = BusinessAddress; }
                                    catch {; }
                                    try { gridRow.BusinessPhoneNo = BusinessPhoneNo; }
                                    catch {; }
                                    try { gridRow.HomePhoneNo = homePhones; }
                                    catch {; }
                                    try { gridRow.BusinessFaxNo = BusinessFaxNo; }
                                    catch {; }
                                    try { gridRow.BusinessFaxNo = BusinessFaxNo; }
                                    catch {; }
                                    try { gridRow.MobilePhoneNo = MobilePhoneNo; }
                                    catch {; }
                                    try { gridRow.HomeAddress = HomeAddress; }
                                    catch {; }


                                    // The address parts are read straight from the contact inside
                                    // their own try. A null WorkAddress or HomeAddress, or any
                                    // other failing read, blanks only the matching column instead
                                    // of dropping the contact.
                                    try { gridRow.WorkAddress_City = contact.PhysicalAddresses.WorkAddress.City; }
                                    catch {; }
                                    try { gridRow.WorkAddress_Address = contact.PhysicalAddresses.WorkAddress.Address; }
                                    catch {; }
                                    try { gridRow.WorkAddress_Country = contact.PhysicalAddresses.WorkAddress.Country; }
                                    catch {; }
                                    try { gridRow.WorkAddress_PostalCode = contact.PhysicalAddresses.WorkAddress.PostalCode; }
                                    catch {; }
                                    try { gridRow.WorkAddress_StateOrProvince = contact.PhysicalAddresses.WorkAddress.StateOrProvince; }
                                    catch {; }
                                    try { gridRow.WorkAddress_Street = contact.PhysicalAddresses.WorkAddress.Street; }
                                    catch {; }

                                    try { gridRow.DepartmentName = contact.ProfessionalInfo.DepartmentName; }
                                    catch {; }

                                    try { gridRow.HomeAddress_City = contact.PhysicalAddresses.HomeAddress.City; }
                                    catch {; }
                                    try { gridRow.HomeAddress_Country = contact.PhysicalAddresses.HomeAddress.Country; }
                                    catch {; }
                                    try { gridRow.HomeAddress_PostalCode = contact.PhysicalAddresses.HomeAddress.PostalCode; }
                                    catch {; }
                                    try { gridRow.HomeAddress_StateOrProvince = contact.PhysicalAddresses.HomeAddress.StateOrProvince; }
                                    catch {; }
                                    try { gridRow.HomeAddress_Street = contact.PhysicalAddresses.HomeAddress.Street; }
                                    catch {; }
                                    try { gridRow.HomeFax = contact.ElectronicAddresses.HomeFax.FaxNumber; }
                                    catch {; }

                                    // Binding happens only after every field is set, so each
                                    // contact goes to the grid as one finished row.
                                    BindGridContacts(gridRow);

                                }
                            }
                            else if (folderInfo.ContainerClass == "IPF.Appointment")   // Calendar
                            {
                                // Calendar folders bind every item, with no message-class filter,
                                // unlike the contact branch.
                                if (headerBound == false)
                                {
                                    headerBound = true;
                                    CalendarClass header = new CalendarClass();
                                    header.Incr = -11;
                                    BindGridCalendar(header);
                                }

                                Aspose.Email.Mapi.MapiCalendar calendar = null;
                                Aspose.Email.Mapi.MapiMessage message = this.Mypst.ExtractMessage(messageInfo);
                                try
                                {
                                    // If the cast fails, calendar stays null. The Subject read
                                    // then throws and the entry is skipped.
                                    calendar = (Aspose.Email.Mapi.MapiCalendar)message.ToMapiMessageItem();
                                }
                                catch { }

                                CalendarClass gridRow = new CalendarClass();

                                // The sender name and the Subject are read outside any try. A null
                                // calendar from a failed cast throws on the Subject read and drops
                                // the entry, as noted above.
                                string From = message.SenderName;
                                string Subject = calendar.Subject;

                                // The sender falls back to the sender's email address only when
                                // the display name is null. An empty name is kept as is.
                                if (From == null)
                                    From = message.SenderEmailAddress;


                                // The sender and subject are normalized to empty strings, so both
                                // columns always get a string rather than null.
                                if (From == null) From = string.Empty;
                                if (Subject == null) Subject = string.Empty;

                                gridRow.SenderName = From;
                                gridRow.Subject = Subject;


                                #region

                                // The plain body is tried first. If its read throws, gridRow.Body
                                // keeps whatever value the new row started with.
                                try
                                {
                                    gridRow.Body = calendar.Body;
                                }
                                catch { }

                                try
                                {


                                    // The null check comes second, but the OR makes either order
                                    // work. An empty or null plain body is replaced by the HTML
                                    // body.
                                    if ((gridRow.Body == string.Empty) || (gridRow.Body == null))
                                        gridRow.Body = calendar.BodyHtml;
                                }
                                catch { }

                                #endregion
                                // ToLocalTime treats a DateTime of unspecified kind as UTC and
                                // shifts it into the local zone. If that step throws, the raw
                                // value is formatted instead, so the column still gets text.
                                try
                                {
                                    DateTime localTime = calendar.StartDate.ToLocalTime();
                                    gridRow.StartDate = localTime.ToString();
                                }
                                catch
                                {
                                    try
                                    {
                                        gridRow.StartDate = calendar.StartDate.ToString();
                                    }
                                    catch { }

                                }
                                try
                                {
                                    gridRow.Location = calendar.Location;
                                }
                                catch { }


                                // The end date follows the same pattern as the start date: local
                                // time first, the raw value if that fails, and an unset column if
                                // both fail.
                                try
                                {
                                    DateTime localTime = calendar.EndDate.ToLocalTime();
                                    gridRow.EndDate = localTime.ToString();
                                }
                                catch
                                {
                                    try
                                    {
                                        gridRow.EndDate = calendar.EndDate.ToString();
                                    }
                                    catch { }
                                }


                                BindGridCalendar(gridRow);
                            }
                            else if (folderInfo.ContainerClass == "IPF.Task")  // Tasks
                            {
                                // Tasks, notes and journal announce their header with a null row
                                // and -1, while their item rows pass 0. Keep that pairing if you
                                // change the bind calls.
                                if (headerBound == false)
                                {
                                    headerBound = true;
                                    BindGridTasks(null, -1);
                                }

                                // Extraction sits outside the field-level tries, so a message that
                                // cannot be extracted skips the task entirely.
                                Aspose.Email.Mapi.MapiMessage message = this.Mypst.ExtractMessage(messageInfo);
                                Aspose.Email.Mapi.MapiTask task = null;

                                // A failed cast leaves task null. Each field read below then throws
                                // inside its own try, so the row is still bound with empty
                                // strings.
                                try { task = (Aspose.Email.Mapi.MapiTask)message.ToMapiMessageItem(); } catch { }

                                // Every column starts as an empty string. Each read below either
                                // replaces its own value or leaves it empty, so the row is always
                                // complete.
                                string Body = string.Empty;
                                string StartDate = string.Empty;
                                string DueDate = string.Empty;
                                string Status = string.Empty;
                                string Subject = string.Empty;
                                try
                                {
                                    Body = task.Body.Trim();
                                }
                                catch { }
                                try
                                {
                                    // ToShortDateString keeps only the date and formats it with
                                    // the current culture. The time of day is dropped for start
                                    // and due dates.
                                    StartDate = task.StartDate.ToShortDateString();
                                }
                                catch { }

                                try
                                {
                                    DueDate = task.DueDate.ToShortDateString();
                                }
                                catch { }
                                try
                                {
                                    // The status enum is shown by its member name through
                                    // ToString.
                                    Status = task.Status.ToString();
                                }
                                catch { }
                                try
                                {
                                    Subject = task.Subject;
                                }
                                catch { }

                                // The task row is built from locals only after every read has been
                                // tried, so partial failures never leave the row half filled.
                                TasksClass gridRow = new TasksClass();
                                gridRow.Subject = Subject;
                                gridRow.Body = Body;
                                gridRow.Status = Status;
                                gridRow.StartDate = StartDate;
                                gridRow.DueDate = DueDate;

                                BindGridTasks(gridRow, 0);
                            }
                            else if (folderInfo.ContainerClass == "IPF.StickyNote")  // Notes
                            {
                                // As in the other branches, the header call runs once, before the
                                // first note is processed.
                                if (headerBound == false)
                                {
                                    headerBound = true;
                                    BindGridNotes(null, -1);
                                }

                                Aspose.Email.Mapi.MapiMessage message = this.Mypst.ExtractMessage(messageInfo);
                                // mailMessage is built here but the notes branch never reads it. It still
                                // runs, and if it throws, the note is skipped.
                                Aspose.Email.MailMessage mailMessage = message.ToMailMessage(new Aspose.Email.Mapi.MailConversionOptions());
                                Aspose.Email.Mapi.MapiNote note = null;

                                try { note = (Aspose.Email.Mapi.MapiNote)message.ToMapiMessageItem(); } catch { }


                                // Each note field starts empty and is filled only if its own read
                                // succeeds. A null note gives a row of empty strings.
                                string Body = string.Empty;
                                string CreationDate = string.Empty;
                                string Subject = string.Empty;

                                try
                                {
                                    Body = note.Body.Trim();
                                }
                                catch { }
                                try
                                {
                                    // The creation date uses DateTime's default ToString, so it
                                    // shows both date and time in the current culture.
                                    CreationDate = note.CreationDate.ToString();
                                }
                                catch { }
                                try
                                {
                                    Subject = note.Subject;
                                }
                                catch { }



                                NotesClass gridRow = new NotesClass();
                                gridRow.Subject = Subject;
                                gridRow.Body = Body;
                                gridRow.CreationDate = CreationDate;

                                BindGridNotes(gridRow, 0);
                            }
                            else if (folderInfo.ContainerClass == "IPF.Journal")  // Journal
                            {
                                // The journal header follows the same null and -1 convention as
                                // tasks and notes.
                                if (headerBound == false)
                                {
                                    headerBound = true;
                                    BindGridJournal(null, -1);
                                }

                                Aspose.Email.Mapi.MapiMessage message = this.Mypst.ExtractMessage(messageInfo);

                                Aspose.Email.Mapi.MapiJournal journal = null;
                                try
                                {
                                    journal = (Aspose.Email.Mapi.MapiJournal)message.ToMapiMessageItem();
                                }
                                catch { }

                                // Seven text fields start empty and are each filled in their own
                                // try, so a failed cast or a missing value yields an empty column,
                                // not a skipped entry.
                                string Company = string.Empty;
                                string Subject = string.Empty;
                                string StartTime = string.Empty;
                                string EndTime = string.Empty;
                                string Body = string.Empty;
                                string Duration = string.Empty;
                                string Description = string.Empty;

                                try
                                {
                                    // Only the first company is shown. An empty or null Companies
                                    // list throws here and leaves Company empty.
                                    Company = journal.Companies[0].Trim();
                                }
                                catch { }

                                try
                                {
                                    Subject = journal.Subject.Trim();
                                }
                                catch { }
                                try
                                {
                                    // "HH" is the 24-hour clock, as in the mail dates below.
                                    StartTime = journal.StartTime.ToString("dd-MM-yyyy HH:mailMessage");
                                }
                                catch { }
                                try
                                {
                                    EndTime = journal.EndTime.ToString("dd-MM-yyyy HH:mailMessage");
                                }
                                catch { }
                                try
                                {
                                    Body = journal.Body.Trim();
                                }
                                catch { }

                                try
                                {
                                    // Duration is shown through its own ToString, with no
                                    // formatting applied.
                                    Duration = journal.Duration.ToString();
                                }
                                catch { }

                                try
                                {
                                    Description = journal.Description.Trim();
                                }
                                catch { }
                                JournalClass gridRow = new JournalClass();
                                gridRow.BodyJ = Body;
                                gridRow.CompaniesJ = Company;
                                gridRow.DescriptionJ = Description;
                                gridRow.DurationJ = Duration;
                                gridRow.EndTimeJ = EndTime;
                                gridRow.StartTimeJ = StartTime;
                                gridRow.SubjectJ = Subject;

                                // The journal row uses properties ending in J. Their names differ
                                // from the column names that MakeJournalDatatable adds.
                                BindGridJournal(gridRow, 0);
                            }
                            else  // Inbox
                            {
                                // Every container class not matched above lands here, so any
                                // unknown folder type is shown as mail. The header call passes the
                                // string "-11", not a row.
                                if (headerBound == false)
                                {
                                    headerBound = true;
                                    BindGridInbox(null, "-11");
                                }

                                // Extraction and conversion to a MailMessage run outside any
                                // field-level try. If either throws, the message is skipped before
                                // it is counted or bound.
                                Aspose.Email.Mapi.MapiMessage message = this.Mypst.ExtractMessage(messageInfo.EntryIdString);
                                Aspose.Email.MailMessage mailMessage = message.ToMailMessage(new Aspose.Email.Mapi.MailConversionOptions());

                                // intAllCount counts messages that get past extraction and
                                // conversion. A negative value turns the counting off, and it
                                // stays negative because nothing here changes it then.
                                if (intAllCount > -1)
                                    intAllCount += 1;

                                // Each column starts empty, so a failed or empty read leaves a
                                // blank cell, not null.
                                string Subject = string.Empty;
                                string DisplayTo = string.Empty;
                                string From = string.Empty;

                                try
                                {
                                    if (!string.IsNullOrEmpty(messageInfo.Subject))
                                        Subject = messageInfo.Subject;
                                }
                                catch { }

                                try
                                {
                                    // ToString on a null DisplayTo throws. The catch then keeps To
                                    // empty.
                                    if (!string.IsNullOrEmpty(messageInfo.DisplayTo.ToString()))
                                        DisplayTo = messageInfo.DisplayTo.ToString();
                                }
                                catch { }

                                try
                                {
                                    // The sender comes from the converted MailMessage rather than
                                    // the MessageInfo, in the From address's string form.
                                    if (!string.IsNullOrEmpty(System.Convert.ToString(mailMessage.From)))
                                        From = System.Convert.ToString(mailMessage.From);
                                }
                                catch { }



                                InBoxClass gridRow = new InBoxClass();
                                gridRow.To = DisplayTo;
                                gridRow.From = From;
                                gridRow.Subject = Subject;


                                try
                                {
                                    // The Date header is parsed with the current culture's rules.
                                    // If it is missing or cannot be parsed, DDate stays unset
                                    // here. The delivery time below overwrites DDate in any
                                    // case.
                                    DateTime dt = System.Convert.ToDateTime(mailMessage.Headers.Get("Date"));
                                    gridRow.DDate = dt.ToString("dd-MM-yyyy HH:mailMessage");
                                }
                                catch { }

                                try
                                {
                                    gridRow.SentDate = mailMessage.Date.ToString("dd-MM-yyyy HH:mailMessage");
                                }
                                catch { }

                                try
                                {
                                    // Example: CC addresses "a@x" and " b@y " build "a@x;b@y;",
                                    // and the last semicolon is cut to give "a@x;b@y". No CC
                                    // addresses leave an empty string. If any address is null,
                                    // Trim throws and the CC column stays unset.
                                    string cc = string.Empty;
                                    MailAddressCollection IDs = mailMessage.CC;
                                    foreach (MailAddress Id in IDs)
                                    {
                                        cc = cc + Id.Address.Trim() + ";";
                                    }
                                    // The EndsWith check keeps an empty list from calling
                                    // Substring with a negative length.
                                    if (cc.EndsWith(";"))
                                        cc = cc.Substring(0, cc.Length - 1);
                                    gridRow.CC = cc;
                                }
                                catch { }

                                try
                                {
                                    // BCC is built exactly like CC: trimmed addresses joined by
                                    // ";" with the trailing semicolon removed.
                                    string cc = string.Empty;
                                    MailAddressCollection IDs = mailMessage.Bcc;
                                    foreach (MailAddress Id in IDs)
                                    {
                                        cc = cc + Id.Address.Trim() + ";";
                                    }
                                    if (cc.EndsWith(";"))
                                        cc = cc.Substring(0, cc.Length - 1);
                                    gridRow.BCC = cc;
                                }
                                catch { }

                                try
                                {
                                    // A message with no attachments gets an explicit empty string.
                                    // Otherwise the names are joined.
                                    int attachmentCount = mailMessage.Attachments.Count;
                                    if (attachmentCount > 0)
                                    {
                                        AttachmentCollection attachments = mailMessage.Attachments;
                                        System.Text.StringBuilder stb = new System.Text.StringBuilder();
                                        foreach (Aspose.Email.Attachment attachment in attachments)
                                        {
                                            // Every name is followed by ";" and the last one is
                                            // not trimmed. Example: "a.pdf" and "b.doc" give
                                            // "a.pdf;b.doc;".
                                            stb.Append(attachment.Name);
                                            stb.Append(";");
                                        }
                                        gridRow.ATT = stb.ToString();

                                    }
                                    else
                                        gridRow.ATT = string.Empty;
                                }
                                catch { }

                                try
                                {
                                    Aspose.Email.Mapi.MapiProperty sizeProperty = null;

                                    // The Size column shows the message size property, a 32-bit
                                    // byte count.
                                    sizeProperty = message.Properties[Aspose.Email.Mapi.MapiPropertyTag.PR_MESSAGE_SIZE];
                                    // BitConverter.ToInt32 reads the first four bytes of the
                                    // property data in the machine's byte order. Any failure to
                                    // find, convert or format the value leaves Size unset.
                                    string size = FileSizeFormatter.FormatSize(BitConverter.ToInt32(sizeProperty.Data, 0));
                                    gridRow.Size = size;
                                }
                                catch { }

                                // Every message in this branch is bound with the label "Inbox",
                                // whatever folder it came from.
                                string InboxOrSent = "Inbox";



                                try
                                {
                                    // The body is chosen in order: the HTML body if it is
                                    // non-blank, otherwise its text form, then the plain body if
                                    // the result is still blank. A null HtmlBody throws on Trim
                                    // and leaves Body unset.
                                    if (mailMessage.HtmlBody.Trim() == string.Empty)
                                        gridRow.Body = mailMessage.HtmlBodyText;
                                    else
                                        gridRow.Body = mailMessage.HtmlBody;

                                    if (gridRow.Body.Trim() == string.Empty)
                                        gridRow.Body = mailMessage.Body;
                                }
                                catch { }

                                try
                                {
                                    // Delivery time, in the default DateTime format, is the value
                                    // that finally stays in DDate. It replaces the Date header
                                    // value set above.
                                    gridRow.DDate = message.DeliveryTime.ToString();
                                }
                                catch { }
                                // The row is bound last, after every column has been tried, so a
                                // failing field never stops the message from appearing.
                                BindGridInbox(gridRow, InboxOrSent);


                            }

                            // The panel is refreshed after every bound item, so the display keeps
                            // up as rows are added.
                            DisplayPanel(0);
                        }
                        catch { }


                        // This block sits outside the per-item try, so it runs even when the first
                        // item was skipped.
                        try
                        {
                            // The detail view gets index 0 and then -1, once per folder read,
                            // right after the first item.
                            if (firstRowShown == false)
                            {
                                DisplayMessageDetails(0);
                                DisplayMessageDetails(-1);

                                firstRowShown = true;
                            }
                        }
                        catch
                        {

                        }
                    }
                    // After the whole-folder fallback, the remaining items have all been
                    // processed, so the loop stops instead of going on to the next page.
                    if (readWhole == true)
                        break;
                }

            }
            catch
            {
                // If anything escapes the inner handlers, the read ends quietly. The panel is
                // still refreshed, both here and once more after the handler.
                DisplayPanel(0);
            }

            // This refresh runs on both normal and failed exits. After an outer failure the panel
            // is therefore refreshed twice.
            DisplayPanel(0);
        }

        #endregion

        #region GridDataTable

        /// <summary>
        /// Adds the contact columns by name, skipping any that already exist, so repeated calls add
        /// no duplicates. Column indexes count from the grid's first column, including any that
        /// were there before this call. An index out of range throws into the catch and skips the
        /// width and visibility settings after it.
        /// </summary>
        public void MakeContactDatatable()
        {
            try
            {
                // Each column is added with identical name and header text. The names are what
                // Contains checks on later calls.
                if (!dataGridView1.Columns.Contains("FullName")) dataGridView1.Columns.Add("FullName", "FullName");
                if (!dataGridView1.Columns.Contains("Company")) dataGridView1.Columns.Add("Company", "Company");
                if (!dataGridView1.Columns.Contains("Email")) dataGridView1.Columns.Add("Email", "Email");
                if (!dataGridView1.Columns.Contains("JobTitle")) dataGridView1.Columns.Add("JobTitle", "JobTitle");
                if (!dataGridView1.Columns.Contains("WebPageAddress")) dataGridView1.Columns.Add("WebPageAddress", "WebPageAddress");
                if (!dataGridView1.Columns.Contains("BusinessAddress"))
                    dataGridView1.Columns.Add("BusinessAddress", "BusinessAddress");
                if (!dataGridView1.Columns.Contains("BusinessPhoneNo"))
                    dataGridView1.Columns.Add("BusinessPhoneNo", "BusinessPhoneNo");
                if (!dataGridView1.Columns.Contains("HomePhoneNo"))
                    dataGridView1.Columns.Add("HomePhoneNo", "HomePhoneNo");
                if (!dataGridView1.Columns.Contains("BusinessFaxNo"))
                    dataGridView1.Columns.Add("BusinessFaxNo", "BusinessFaxNo");
                if (!dataGridView1.Columns.Contains("MobilePhoneNo"))
                    dataGridView1.Columns.Add("MobilePhoneNo", "MobilePhoneNo");
                if (!dataGridView1.Columns.Contains("HomeAddress")) dataGridView1.Columns.Add("HomeAddress", "HomeAddress");


                if (!dataGridView1.Columns.Contains("WorkAddress_City")) dataGridView1.Columns.Add("WorkAddress_City", "WorkAddress_City");
                if (!dataGridView1.Columns.Contains("WorkAddress_Address")) dataGridView1.Columns.Add("WorkAddress_Address", "WorkAddress_Address");
                if (!dataGridView1.Columns.Contains("WorkAddress_Country")) dataGridView1.Columns.Add("WorkAddress_Country", "WorkAddress_Country");
                if (!dataGridView1.Columns.Contains("WorkAddress_PostalCode")) dataGridView1.Columns.Add("WorkAddress_PostalCode", "WorkAddress_PostalCode");
                if (!dataGridView1.Columns.Contains("WorkAddress_StateOrProvince")) dataGridView1.Columns.Add("WorkAddress_StateOrProvince", "WorkAddress_StateOrProvince");
                if (!dataGridView1.Columns.Contains("WorkAddress_Street")) dataGridView1.Columns.Add("WorkAddress_Street", "WorkAddress_Street");
                if (!dataGridView1.Columns.Contains("DepartmentName")) dataGridView1.Columns.Add("DepartmentName", "DepartmentName");



                if (!dataGridView1.Columns.Contains("HomeAddress_City")) dataGridView1.Columns.Add("HomeAddress_City", "HomeAddress_City");
                if (!dataGridView1.Columns.Contains("HomeAddress_Country")) dataGridView1.Columns.Add("HomeAddress_Country", "HomeAddress_Country");
                if (!dataGridView1.Columns.Contains("HomeAddress_PostalCode")) dataGridView1.Columns.Add("HomeAddress_PostalCode", "HomeAddress_PostalCode");
                if (!dataGridView1.Columns.Contains("HomeAddress_StateOrProvince")) dataGridView1.Columns.Add("HomeAddress_StateOrProvince", "HomeAddress_StateOrProvince");
                if (!dataGridView1.Columns.Contains("HomeAddress_Street")) dataGridView1.Columns.Add("HomeAddress_Street", "HomeAddress_Street");
                if (!dataGridView1.Columns.Contains("HomeFax")) dataGridView1.Columns.Add("HomeFax", "HomeFax");

                if (!dataGridView1.Columns.Contains("FolderType")) dataGridView1.Columns.Add("FolderType", "FolderType");
                // These settings use positions, not names, so they depend on the order in which
                // columns reached the grid.
                dataGridView1.Columns[1].Visible = false;
                dataGridView1.Columns[2].Width = 200;
                dataGridView1.Columns[3].Width = 250;
            }
            catch { }
        }

        /// <summary>
        /// Adds the six calendar columns that are not already present, then hides positions 1 and 7
        /// and sets widths for 2 to 6. If the grid has fewer than eight columns, the index throws
        /// and the catch stops at that point, so settings after it are not applied.
        /// </summary>
        public void MakecalendarDatatable()
        {
            try
            {

                if (!dataGridView1.Columns.Contains("Subject")) dataGridView1.Columns.Add("Subject", "Subject");
                if (!dataGridView1.Columns.Contains("StartDate")) dataGridView1.Columns.Add("StartDate", "StartDate");
                if (!dataGridView1.Columns.Contains("EndDate")) dataGridView1.Columns.Add("EndDate", "EndDate");
                if (!dataGridView1.Columns.Contains("SenderName")) dataGridView1.Columns.Add("SenderName", "SenderName");
                if (!dataGridView1.Columns.Contains("Location")) dataGridView1.Columns.Add("Location", "Location");
                if (!dataGridView1.Columns.Contains("Body")) dataGridView1.Columns.Add("Body", "Body");


                // Widths and visibility are applied by position after all adds, so they take
                // effect only once the columns exist.
                dataGridView1.Columns[1].Visible = false;
                dataGridView1.Columns[2].Width = 500;
                dataGridView1.Columns[3].Width = 120;
                dataGridView1.Columns[4].Width = 120;
                dataGridView1.Columns[5].Width = 120;
                dataGridView1.Columns[6].Width = 120;
                dataGridView1.Columns[7].Visible = false;
            }
            catch { }
        }

        /// <summary>
        /// Adds the journal columns, including FolderType, if they are missing, then sets widths
        /// and visibility by position. Index 9 needs at least ten columns. With fewer, the catch
        /// skips whatever settings remain.
        /// </summary>
        public void MakeJournalDatatable()
        {
            try
            {

                if (!dataGridView1.Columns.Contains("Subject")) dataGridView1.Columns.Add("Subject", "Subject");
                if (!dataGridView1.Columns.Contains("StartDate")) dataGridView1.Columns.Add("StartDate", "StartDate");
                if (!dataGridView1.Columns.Contains("EndDate")) dataGridView1.Columns.Add("EndDate", "EndDate");
                if (!dataGridView1.Columns.Contains("Company")) dataGridView1.Columns.Add("Company", "Company");
                if (!dataGridView1.Columns.Contains("Description")) dataGridView1.Columns.Add("Description", "Description");
                if (!dataGridView1.Columns.Contains("Duration")) dataGridView1.Columns.Add("Duration", "Duration");
                if (!dataGridView1.Columns.Contains("Body")) dataGridView1.Columns.Add("Body", "Body");


                if (!dataGridView1.Columns.Contains("FolderType")) dataGridView1.Columns.Add("FolderType", "FolderType");


                // Hidden positions 1, 8 and 9 and the widths of 2 to 6 depend on the grid's column
                // order, not on the names added above.
                dataGridView1.Columns[1].Visible = false;
                dataGridView1.Columns[2].Width = 400;
                dataGridView1.Columns[3].Width = 120;
                dataGridView1.Columns[4].Width = 120;
                dataGridView1.Columns[5].Width = 120;
                dataGridView1.Columns[6].Width = 120;
                dataGridView1.Columns[8].Visible = false;
                dataGridView1.Columns[9].Visible = false;

            }
            catch { }
        }

        /// <summary>
        /// Adds the task columns and FolderType if they are missing, then sets the layout by
        /// position. A column that already exists keeps its original position.
        /// </summary>
        public void MakeTasksDatatable()
        {
            try
            {

                if (!dataGridView1.Columns.Contains("Subject")) dataGridView1.Columns.Add("Subject", "Subject");
                if (!dataGridView1.Columns.Contains("StartDate")) dataGridView1.Columns.Add("StartDate", "StartDate");
                if (!dataGridView1.Columns.Contains("DueDate")) dataGridView1.Columns.Add("DueDate", "DueDate");
                if (!dataGridView1.Columns.Contains("Status")) dataGridView1.Columns.Add("Status", "Status");
                if (!dataGridView1.Columns.Contains("Body")) dataGridView1.Columns.Add("Body", "Body");


                if (!dataGridView1.Columns.Contains("FolderType")) dataGridView1.Columns.Add("FolderType", "FolderType");



                // Positions 6 and 7 are hidden. With five task columns plus FolderType added to an
                // otherwise empty grid, these would be Body and FolderType.
                dataGridView1.Columns[1].Visible = false;
                dataGridView1.Columns[2].Width = 500;
                dataGridView1.Columns[3].Width = 120;
                dataGridView1.Columns[4].Width = 120;
                dataGridView1.Columns[5].Width = 120;
                dataGridView1.Columns[6].Visible = false;
                dataGridView1.Columns[7].Visible = false;
            }
            catch { }
        }

        /// <summary>
        /// Adds the note columns if they are missing. FolderType is added before Body, so with an
        /// otherwise empty grid FolderType is at position 2 and Body at 3.
        /// </summary>
        public void MakeNotesDatatable()
        {



            try
            {
                if (!dataGridView1.Columns.Contains("Subject")) dataGridView1.Columns.Add("Subject", "Subject");
                if (!dataGridView1.Columns.Contains("CreationDate")) dataGridView1.Columns.Add("CreationDate", "CreationDate");
                if (!dataGridView1.Columns.Contains("FolderType")) dataGridView1.Columns.Add("FolderType", "FolderType");
                if (!dataGridView1.Columns.Contains("Body")) dataGridView1.Columns.Add("Body", "Body");

                // Only Subject-width and one more width are set. Positions 1, 4 and 5 are hidden,
                // and positions past the column count throw into the catch.
                dataGridView1.Columns[1].Visible = false;
                dataGridView1.Columns[2].Width = 500;
                dataGridView1.Columns[3].Width = 120;
                dataGridView1.Columns[4].Visible = false;
                dataGridView1.Columns[5].Visible = false;
            }
            catch { }
        }

        /// <summary>
        /// Adds the mail columns if they are missing. Their internal names differ from the header
        /// text, for example FromC shown as From. Positions 0 and 1 are forced visible and every
        /// position from 8 to the end is hidden.
        /// </summary>
        public void MakeInboxDatatable()
        {


            try
            {
                // Contains checks the internal name, so these suffixed names are what keep
                // repeated calls from adding duplicates.
                if (!dataGridView1.Columns.Contains("FromC")) dataGridView1.Columns.Add("FromC", "From");
                if (!dataGridView1.Columns.Contains("SubjectC")) dataGridView1.Columns.Add("SubjectC", "Subject");
                if (!dataGridView1.Columns.Contains("ToC")) dataGridView1.Columns.Add("ToC", "To");
                if (!dataGridView1.Columns.Contains("SentC")) dataGridView1.Columns.Add("SentC", "Sent");
                if (!dataGridView1.Columns.Contains("ReceivedC")) dataGridView1.Columns.Add("ReceivedC", "Received");
                if (!dataGridView1.Columns.Contains("SizeC")) dataGridView1.Columns.Add("SizeC", "Size");
                if (!dataGridView1.Columns.Contains("Body")) dataGridView1.Columns.Add("Body", "Body");
                if (!dataGridView1.Columns.Contains("FolderType")) dataGridView1.Columns.Add("FolderType", "FolderType");
                if (!dataGridView1.Columns.Contains("CCM")) dataGridView1.Columns.Add("CCM", "CC");
                if (!dataGridView1.Columns.Contains("BCCM")) dataGridView1.Columns.Add("BCCM", "BCC");
                if (!dataGridView1.Columns.Contains("ATTM")) dataGridView1.Columns.Add("ATTM", "ATTM");

                // Widths go to positions 2 to 7. With an empty grid beforehand, these are To,
                // Sent, Received, Size, Body and FolderType.
                dataGridView1.Columns[2].Width = 100;
                dataGridView1.Columns[3].Width = 500;
                dataGridView1.Columns[4].Width = 100;
                dataGridView1.Columns[5].Width = 100;
                dataGridView1.Columns[6].Width = 100;
                dataGridView1.Columns[7].Width = 100;
                // Making positions 0 and 1 visible undoes any hiding left by an earlier layout,
                // for example by the other Make methods.
                dataGridView1.Columns[0].Visible = true;
                dataGridView1.Columns[1].Visible = true;

                // The loop runs to the current count, so it also hides any columns left from
                // another folder kind. With an empty grid beforehand, positions 8 to 10 are CC,
                // BCC and ATTM.
                for (int i = 8; i < dataGridView1.Columns.Count; i++)
                {
                    dataGridView1.Columns[i].Visible = false;
                }


            }
            catch { }

        }
        #endregion

        #region TreeViewEvents
        /// <summary>
        /// Copies a node's check state to its direct children. Setting Checked on a child raises
        /// AfterCheck for that child, so the change spreads down the whole subtree, level by level.
        /// </summary>
        private void treeViewLeftMenu_AfterCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode node in e.Node.Nodes)
            {
                // Children are set to match the parent on both check and uncheck, so a subtree
                // never keeps a mixed state after its root changes.
                node.Checked = e.Node.Checked;
            }
        }
        #endregion

        #region DataGridEvents

        /// <summary>
        /// Shows the details of the row being entered. The row index is passed straight through,
        /// and any error is swallowed so the grid stays usable.
        /// </summary>
        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // RowIndex can be -1 for a header cell. It is handed on unchanged, as the read
                // loop also does on purpose.
                DisplayMessageDetails(e.RowIndex);
            }
            catch { }
        }
        #endregion

        #region DisplayMessageDetails

        /// <summary>
        /// Shows details for the row at Index, on the UI thread. It can be called from another
        /// thread, as the folder read does, and then re-enters itself on the thread that owns the
        /// label.
        /// </summary>
        private void DisplayMessageDetails(int Index)
        {
            try
            {
                // InvokeRequired on lblTextBody tells whether the current thread owns the label.
                // It does not own it when called from a background read.
                if (lblTextBody.InvokeRequired)
                {
                    _DisplayMessageDetails d = new _DisplayMessageDetails(DisplayMessageDetails);
                    // Invoke waits until the UI thread has run the call, so the caller continues
                    // only after the details are set. On the UI thread the same method then takes
                    // the else branch.
                    this.Invoke(d, new object[] { Index });
                }
                else
                {

                    // The work is done by SetMapiProperties, always on the UI thread, with the
                    // same index. Any exception is swallowed by the catch around it.
                    SetMapiProperties(Index);
                }
            }
            catch { }
        }
        #endregion



    }
}
