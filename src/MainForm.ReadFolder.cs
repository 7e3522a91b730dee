/*
 * Loads one folder of a mailbox store, read through Aspose.Email's PST classes, into the form's
 * dataGridView1 and shows details for the selected row. CorePartForReadFile pages through the
 * folder's items and turns each into a contact, calendar, task, note, journal or mail row object,
 * chosen by the folder's container class. Each row goes to the matching BindGrid method after one
 * header marker call. The column-building methods add missing columns by name, then size and hide
 * them by position. The grid's CellEnter handler and the read's first-row step both reach
 * SetMapiProperties through DisplayMessageDetails, which first moves onto lblTextBody's thread.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace OstFileExporter
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads every item of the given folder and turns each into a grid row. Items are fetched
        /// in pages of 100, with a single whole-folder read as a fallback. Errors are caught at
        /// three levels: a single field read, a single item, and the whole read. An item that
        /// throws outside a field guard is skipped with no row. A failure outside any item ends the
        /// read early. Mail rows also bump the form-level intAllCount counter.
        /// </summary>
        private void CorePartForReadFile(Aspose.Email.Storage.Pst.FolderInfo folderInfo)
        {
            try
            {
                bool firstRowShown = false;
                // Stored before any item is read, so the form-level field points at this folder
                // even when the folder is empty or the read fails part way.
                Global_folderInfo = folderInfo;
                // ContentCount is read once, and the loop bounds do not follow later changes to
                // the folder. With 250 items the loop asks for pages at offsets 0, 100 and 200.
                // With 0 items it never runs, and only the final DisplayPanel(0) happens.
                int count = folderInfo.ContentCount;
                // Offset of the next page to request. It is advanced before the batch is handled,
                // so inside the foreach it already holds the next page's offset.
                int j = 0;
                bool readWhole = false;
                bool headerBound = false;
                while (j < count)
                {
                    // Stays null if both the paged read and the whole-folder read throw. The
                    // foreach below then throws on the null collection, and the outer catch ends
                    // the whole read at that point.
                    Aspose.Email.Storage.Pst.MessageInfoCollection infoCol = null;
                    try
                    {
                        // Asks for up to 100 items starting at offset j. A throw here switches to
                        // the whole-folder read in the catch.
                        infoCol = folderInfo.GetContents(j, 100);
                    }
                    catch (Exception ex_batch)
                    {
                        try
                        {
                            // When a paged read throws, the whole folder is read in one call
                            // instead, and only the items from offset j on are kept, since the
                            // earlier pages are already listed. readWhole then stops the outer
                            // loop after this pass so the same items are not added again.
                            Aspose.Email.Storage.Pst.MessageInfoCollection allCol = folderInfo.GetContents(true);
                            infoCol = new Aspose.Email.Storage.Pst.MessageInfoCollection();
                            // For example, if the page at offset 200 fails and the whole read
                            // returns 250 items, k runs from 200 to 249, and those 50 items become
                            // this final batch.
                            for (int k = j; k < allCol.Count; k++)
                                infoCol.Add(allCol[k]);
                            readWhole = true;
                        }
                        catch (Exception ex_full)
                        {
                            // Refreshes the panel and falls through with infoCol still null, so
                            // the foreach that follows throws into the outer catch.
                            DisplayPanel(0);
                        }
                    }
                    // After a whole-folder fallback this new value is never used, because
                    // readWhole breaks the loop once the batch is done.
                    j = j + 100;
                    // Each item runs inside its own try, so one bad item loses only its own row.
                    // The first-row block after the try still runs for it.
                    foreach (Aspose.Email.Storage.Pst.MessageInfo info in infoCol)
                    {
                        try
                        {
                            // Branches on the folder's ContainerClass, not on each item's class,
                            // using exact, case-sensitive string comparisons. Any other value,
                            // including a null class, falls through to the mail branch at the end.
                            if (folderInfo.ContainerClass == "IPF.Contact")
                            {
                                // In a contacts folder, items whose MessageClass is not exactly
                                // "IPM.Contact" get no row, but DisplayPanel(0) and the first-row
                                // block still run for them. The header is bound only when the
                                // first matching contact is met, so a folder with no such items
                                // binds no header at all.
                                if (info.MessageClass == "IPM.Contact")
                                {
                                    // headerBound is shared by every branch. It makes the header
                                    // call run once per folder read, before the first data row.
                                    // The call uses a marker object (Incr = -11, or a null item
                                    // with -1 or "-11") rather than a real item.
                                    if (!headerBound)
                                    {
                                        headerBound = true;
                                        ContactsClass header = new ContactsClass();
                                        header.Incr = -11;
                                        BindGridContacts(header);
                                    }
                                    // Extraction here takes the MessageInfo itself, while the mail
                                    // branch extracts by EntryIdString.
                                    MapiMessage message = Mypst.ExtractMessage(info);
                                    MapiContact contact = null;
                                    try
                                    {
                                        // If the conversion throws or returns another item type,
                                        // the cast failure is caught too and contact stays null.
                                        // The unguarded reads that follow then throw, and the
                                        // per-item catch drops the contact without adding a row.
                                        contact = (MapiContact)message.ToMapiMessageItem();
                                    }
                                    catch (Exception ex) { }
                                    ContactsClass ctCls = new ContactsClass();
                                    // From here down to the home address, every property read is
                                    // unguarded. Any exception in that span drops the whole
                                    // contact. Only the ctCls assignments further down are guarded
                                    // one by one.
                                    var FullName = contact.NameInfo.DisplayName;
                                    var Company = contact.ProfessionalInfo.CompanyName;
                                    var Email = string.Empty;
                                    var Email1 = System.Convert.ToString(contact.ElectronicAddresses.Email1.EmailAddress);
                                    var Email2 = System.Convert.ToString(contact.ElectronicAddresses.Email2.EmailAddress);
                                    var Email3 = System.Convert.ToString(contact.ElectronicAddresses.Email3.EmailAddress);

                                    if (Email1 == null) Email1 = string.Empty;
                                    if (Email2 == null) Email2 = string.Empty;
                                    if (Email3 == null) Email3 = string.Empty;

                                    // Joins the non-empty addresses in slot order. Any two
                                    // addresses are joined with "  , ". When all three are
                                    // present, the second and third are joined with " ,  ". For
                                    // example, with values A, empty and C the result is "A  , C".
                                    // With all three empty the result is an empty string.
                                    if (Email1 != string.Empty && Email2 != string.Empty && Email3 != string.Empty)
                                        Email = System.Convert.ToString(contact.ElectronicAddresses.Email1.EmailAddress) + "  , " + System.Convert.ToString(contact.ElectronicAddresses.Email2.EmailAddress) + " ,  " + System.Convert.ToString(contact.ElectronicAddresses.Email3.EmailAddress);
                                    else if (Email1 != string.Empty && Email2 != string.Empty && Email3 == string.Empty)
                                        Email = System.Convert.ToString(contact.ElectronicAddresses.Email1.EmailAddress) + "  , " + System.Convert.ToString(contact.ElectronicAddresses.Email2.EmailAddress);
                                    else if (Email1 != string.Empty && Email2 == string.Empty && Email3 != string.Empty)
                                        Email = System.Convert.ToString(contact.ElectronicAddresses.Email1.EmailAddress) + "  , " + System.Convert.ToString(contact.ElectronicAddresses.Email3.EmailAddress);
                                    else if (Email1 == string.Empty && Email2 != string.Empty && Email3 != string.Empty)
                                        Email = System.Convert.ToString(contact.ElectronicAddresses.Email2.EmailAddress) + "  , " + System.Convert.ToString(contact.ElectronicAddresses.Email3.EmailAddress);
                                    else if (Email1 != string.Empty && Email2 == string.Empty && Email3 == string.Empty)
                                        Email = System.Convert.ToString(contact.ElectronicAddresses.Email1.EmailAddress);
                                    else if (Email1 == string.Empty && Email2 != string.Empty && Email3 == string.Empty)
                                        Email = System.Convert.ToString(contact.ElectronicAddresses.Email2.EmailAddress);
                                    else if (Email1 == string.Empty && Email2 == string.Empty && Email3 != string.Empty)
                                        Email = System.Convert.ToString(contact.ElectronicAddresses.Email3.EmailAddress);
                                    else if (Email1 == string.Empty && Email2 == string.Empty && Email3 == string.Empty)
                                        Email = string.Empty;

                                    var JobTitle = contact.ProfessionalInfo.Title;
                                    var WebPageAddress = contact.PersonalInfo.BusinessHomePage;
                                    // The business address column and the WorkAddress_Address
                                    // field below both come from WorkAddress.Address.
                                    var BussAddress = contact.PhysicalAddresses.WorkAddress.Address;
                                    var bussPhone1 = System.Convert.ToString(contact.Telephones.BusinessTelephoneNumber);
                                    var bussPhone2 = System.Convert.ToString(contact.Telephones.Business2TelephoneNumber);
                                    var BussPhnno = string.Empty;
                                    if (bussPhone1 == null) bussPhone1 = string.Empty;
                                    if (bussPhone2 == null) bussPhone2 = string.Empty;
                                    // Business numbers: with both P1 and P2 present the result is
                                    // "P1 , P2". With only one present it is that number alone.
                                    // With neither it stays empty.
                                    if (bussPhone1 != string.Empty && bussPhone2 != string.Empty)
                                        BussPhnno = System.Convert.ToString(contact.Telephones.BusinessTelephoneNumber) + " , " + contact.Telephones.Business2TelephoneNumber;
                                    else if (bussPhone1 == string.Empty && bussPhone2 != string.Empty)
                                        BussPhnno = System.Convert.ToString(contact.Telephones.Business2TelephoneNumber);
                                    // This is a plain if rather than else-if, but its condition
                                    // cannot be true together with either test above, so the
                                    // outcome matches a chained test.
                                    if (bussPhone1 != string.Empty && bussPhone2 == string.Empty)
                                        BussPhnno = System.Convert.ToString(contact.Telephones.BusinessTelephoneNumber);
                                    var home_ph1 = contact.Telephones.HomeTelephoneNumber;
                                    var home_ph2 = contact.Telephones.Home2TelephoneNumber;
                                    if (home_ph1 == null) home_ph1 = string.Empty;
                                    if (home_ph2 == null) home_ph2 = string.Empty;
                                    var HomephnNO = string.Empty;
                                    // Home numbers follow the same rule with " , ". For example,
                                    // if only the second home number is set, HomephnNO is just
                                    // that number.
                                    if (home_ph1 != string.Empty && home_ph2 != string.Empty)
                                        HomephnNO = System.Convert.ToString(contact.Telephones.HomeTelephoneNumber) + " , " + System.Convert.ToString(contact.Telephones.Home2TelephoneNumber);
                                    else if (home_ph1 != string.Empty && home_ph2 == string.Empty)
                                        HomephnNO = System.Convert.ToString(contact.Telephones.HomeTelephoneNumber);
                                    else if (home_ph1 == string.Empty && home_ph2 != string.Empty)
                                        HomephnNO = System.Convert.ToString(contact.Telephones.Home2TelephoneNumber);

                                    var BussFaxno = contact.ElectronicAddresses.BusinessFax.FaxNumber;
                                    var Mobileno = contact.Telephones.MobileTelephoneNumber;
                                    var HomeAddress = contact.PhysicalAddresses.HomeAddress.Address;
                                    // Each field is copied in its own try, so a throwing read or a
                                    // Trim on null loses only that one field and the rest of the
                                    // row still fills. FullName and Company are trimmed, and a
                                    // null value there leaves the field unset on ctCls.
                                    try
                                    {
                                        ctCls.FullName = FullName.Trim();
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.Company = Company.Trim();
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.Email = Email;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.JobTitle = JobTitle;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.WebPageAddress = WebPageAddress;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.BusinessAddress = BussAddress;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.BusinessPhoneNo = BussPhnno;
                                    }
                                    catch (Exception ex)
                                    { }
                                    try
                                    {
                                        ctCls.HomePhoneNo = HomephnNO;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.BusinessFaxNo = BussFaxno;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.BusinessFaxNo = BussFaxno;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.MobilePhoneNo = Mobileno;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.HomeAddress = HomeAddress;
                                    }
                                    catch
                                    { }

                                    // The address parts are read from the contact again, directly
                                    // inside each guard, so a throw here loses only that one part.
                                    try
                                    {
                                        ctCls.WorkAddress_City = contact.PhysicalAddresses.WorkAddress.City;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.WorkAddress_Address = contact.PhysicalAddresses.WorkAddress.Address;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.WorkAddress_Country = contact.PhysicalAddresses.WorkAddress.Country;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.WorkAddress_PostalCode = contact.PhysicalAddresses.WorkAddress.PostalCode;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.WorkAddress_StateOrProvince = contact.PhysicalAddresses.WorkAddress.StateOrProvince;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.WorkAddress_Street = contact.PhysicalAddresses.WorkAddress.Street;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.DepartmentName = contact.ProfessionalInfo.DepartmentName;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.HomeAddress_City = contact.PhysicalAddresses.HomeAddress.City;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.HomeAddress_Country = contact.PhysicalAddresses.HomeAddress.Country;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.HomeAddress_PostalCode = contact.PhysicalAddresses.HomeAddress.PostalCode;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.HomeAddress_StateOrProvince = contact.PhysicalAddresses.HomeAddress.StateOrProvince;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.HomeAddress_Street = contact.PhysicalAddresses.HomeAddress.Street;
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        ctCls.HomeFax = contact.ElectronicAddresses.HomeFax.FaxNumber;
                                    }
                                    catch
                                    { }
                                    // Binds exactly one row per contact that got this far, after
                                    // every field has been attempted.
                                    BindGridContacts(ctCls);
                                }
                            }
                            else if (folderInfo.ContainerClass == "IPF.Appointment")
                            {
                                // In the appointment branch the header is bound before the item is
                                // extracted. Every item in the folder is handled as a calendar
                                // item, whatever its own class.
                                if (!headerBound)
                                {
                                    headerBound = true;
                                    CalendarClass header = new CalendarClass();
                                    header.Incr = -11;
                                    BindGridCalendar(header);
                                }
                                MapiCalendar calendar = null;
                                MapiMessage message = Mypst.ExtractMessage(info);

                                try
                                {
                                    // A failed or mismatched conversion leaves calendar null.
                                    // Reading calendar.Subject a few lines down then throws, and
                                    // the item is skipped after the header has already been bound.
                                    calendar = (MapiCalendar)message.ToMapiMessageItem();
                                }
                                catch (Exception ex) { }
                                CalendarClass ctCls = new CalendarClass();
                                // The sender comes from the raw message: SenderName first, then
                                // SenderEmailAddress, then an empty string. A null subject also
                                // becomes empty.
                                var SenderName = message.SenderName;
                                var Subject = calendar.Subject;
                                if (SenderName == null)
                                    SenderName = message.SenderEmailAddress;
                                if (SenderName == null) SenderName = string.Empty;
                                if (Subject == null) Subject = string.Empty;
                                ctCls.SenderName = SenderName;
                                ctCls.Subject = Subject;
                                try
                                {
                                    // The fallback check below sits in its own try, so it still
                                    // runs when reading Body throws. If Body is null or empty, it
                                    // takes BodyHtml instead.
                                    ctCls.Body = calendar.Body;
                                }
                                catch (Exception ex)
                                { }
                                try
                                {
                                    if (ctCls.Body == string.Empty || ctCls.Body == null)
                                        ctCls.Body = calendar.BodyHtml;
                                }
                                catch (Exception ex)
                                { }

                                try
                                {
                                    // The start time is shifted to local time and printed in the
                                    // current culture's default format. DateTime.ToLocalTime
                                    // treats a value whose Kind is Unspecified as UTC. If this
                                    // throws, the inner catch prints the unshifted value instead.
                                    DateTime localTime = calendar.StartDate.ToLocalTime();
                                    ctCls.StartDate = localTime.ToString();
                                }
                                catch (Exception ex)
                                {
                                    try
                                    {
                                        ctCls.StartDate = calendar.StartDate.ToString();
                                    }
                                    catch (Exception ex1)
                                    { }
                                }
                                try
                                {
                                    ctCls.Location = calendar.Location;
                                }
                                catch (Exception ex)
                                { }
                                try
                                {
                                    // The end time follows the same local-time-then-raw fallback
                                    // as the start time.
                                    DateTime localTime = calendar.EndDate.ToLocalTime();
                                    ctCls.EndDate = localTime.ToString();
                                }
                                catch (Exception ex)
                                {
                                    try
                                    {
                                        ctCls.EndDate = calendar.EndDate.ToString();
                                    }
                                    catch (Exception ex1)
                                    { }
                                }

                                BindGridCalendar(ctCls);
                            }
                            else if (folderInfo.ContainerClass == "IPF.Task")
                            {
                                if (!headerBound)
                                {
                                    headerBound = true;
                                    BindGridTasks(null, -1);
                                }
                                MapiMessage message = Mypst.ExtractMessage(info);

                                MapiTask task = null;
                                try
                                {
                                    // Unlike contacts and appointments, every task field below is
                                    // read in its own try with an empty-string default. A failed
                                    // conversion therefore still adds a row, with every field
                                    // empty.
                                    task = (MapiTask)message.ToMapiMessageItem();
                                }
                                catch (Exception ex) { }


                                var Body = string.Empty;
                                var StartDate = string.Empty;
                                var DueDate = string.Empty;
                                var Status = string.Empty;
                                var Subject = string.Empty;

                                try
                                {
                                    Body = task.Body.Trim();
                                }
                                catch (Exception ex) { }

                                try
                                {
                                    // Task dates use the current culture's short date pattern,
                                    // with no time part. The journal and mail branches use the
                                    // fixed "dd-MM-yyyy HH:mm" pattern instead.
                                    StartDate = task.StartDate.ToShortDateString();
                                }
                                catch (Exception ex) { }

                                try
                                {
                                    DueDate = task.DueDate.ToShortDateString();
                                }
                                catch (Exception ex) { }

                                try
                                {
                                    Status = task.Status.ToString();
                                }
                                catch (Exception ex) { }
                                try
                                {
                                    // The subject is copied untrimmed, unlike Body. A null subject
                                    // replaces the empty default.
                                    Subject = task.Subject;
                                }
                                catch (Exception ex) { }



                                // The row object is filled only after all reads, so it always
                                // receives the five values gathered above, empty or not.
                                TasksClass ctCls = new TasksClass();
                                ctCls.Subject = Subject;
                                ctCls.Body = Body;
                                ctCls.Status = Status;
                                ctCls.StartDate = StartDate;
                                ctCls.DueDate = DueDate;

                                BindGridTasks(ctCls, 0);

                            }
                            else if (folderInfo.ContainerClass == "IPF.StickyNote")
                            {
                                if (!headerBound)
                                {
                                    headerBound = true;
                                    BindGridNotes(null, -1);
                                }
                                var message = Mypst.ExtractMessage(info);
                                var mailMessage = message.ToMailMessage(new Aspose.Email.Mapi.MailConversionOptions());
                                MapiNote note = null;
                                try
                                {
                                    // As with tasks, each note field has its own try and an empty
                                    // default. A failed conversion still produces a row of empty
                                    // fields, as long as the mail conversion just above did not
                                    // throw.
                                    note = (MapiNote)message.ToMapiMessageItem();
                                }
                                catch (Exception ex) { }

                                var Body = string.Empty;
                                var CreationDate = string.Empty;
                                var Subject = string.Empty;

                                try
                                {
                                    Body = note.Body.Trim();
                                }
                                catch (Exception ex) { }

                                try
                                {
                                    // The creation date is printed in the current culture's
                                    // default format.
                                    CreationDate = note.CreationDate.ToString();
                                }
                                catch (Exception ex) { }

                                try
                                {
                                    Subject = note.Subject;
                                }
                                catch (Exception ex) { }




                                NotesClass nsCls = new NotesClass();
                                nsCls.Subject = Subject;
                                nsCls.Body = Body;
                                nsCls.CreationDate = CreationDate;
                                BindGridNotes(nsCls, 0);
                            }
                            else if (folderInfo.ContainerClass == "IPF.Journal")
                            {
                                if (!headerBound)
                                {
                                    headerBound = true;
                                    BindGridJournal(null, -1);
                                }
                                MapiMessage message = Mypst.ExtractMessage(info);

                                MapiJournal journal = null;

                                try
                                {
                                    // The journal branch uses the same per-field pattern as tasks
                                    // and notes, so a failed conversion yields a row of empty
                                    // strings.
                                    journal = (MapiJournal)message.ToMapiMessageItem();
                                }
                                catch (Exception ex) { }

                                var CompaniesJ = string.Empty;
                                var SubjectJ = string.Empty;
                                var StartTimeJ = string.Empty;
                                var EndTimeJ = string.Empty;
                                var BodyJ = string.Empty;
                                var DurationJ = string.Empty;
                                var DescriptionJ = string.Empty;

                                try
                                {
                                    // Only the first entry of Companies is kept, trimmed. An empty
                                    // or null list makes this line throw and leaves CompaniesJ
                                    // empty.
                                    CompaniesJ = journal.Companies[0].Trim();
                                }
                                catch (Exception ex) { }

                                try
                                {
                                    SubjectJ = journal.Subject.Trim();
                                }
                                catch (Exception ex)
                                {

                                }

                                try
                                {
                                    // "HH" is the 24-hour clock, as in the mail branch.
                                    StartTimeJ = journal.StartTime.ToString("dd-MM-yyyy HH:mm");
                                }
                                catch (Exception ex)
                                {

                                }

                                try
                                {
                                    // The end time uses the same fixed day-month-year, 24-hour
                                    // pattern as the start time.
                                    EndTimeJ = journal.EndTime.ToString("dd-MM-yyyy HH:mm");
                                }
                                catch (Exception ex)
                                {

                                }
                                try
                                {
                                    BodyJ = journal.Body.Trim();
                                }
                                catch (Exception ex)
                                {

                                }
                                try
                                {
                                    // Duration is printed with its own ToString, with no fixed
                                    // format.
                                    DurationJ = journal.Duration.ToString();
                                }
                                catch (Exception ex)
                                {

                                }
                                try
                                {
                                    DescriptionJ = journal.Description.Trim();
                                }
                                catch (Exception ex)
                                {

                                }

                                JournalClass ctCls = new JournalClass();
                                ctCls.BodyJ = BodyJ;
                                ctCls.CompaniesJ = CompaniesJ;
                                ctCls.DescriptionJ = DescriptionJ;
                                ctCls.DurationJ = DurationJ;
                                ctCls.EndTimeJ = EndTimeJ;
                                ctCls.StartTimeJ = StartTimeJ;
                                ctCls.SubjectJ = SubjectJ;



                                BindGridJournal(ctCls, 0);


                            }
                            else
                            {
                                // This branch covers every container class not matched above, so
                                // folders of any other type appear with the inbox layout and inbox
                                // rows.
                                if (!headerBound)
                                {
                                    headerBound = true;
                                    BindGridInbox(null, "-11");
                                }

                                // Extraction here goes by the item's EntryIdString rather than the
                                // MessageInfo object.
                                var message = Mypst.ExtractMessage(info.EntryIdString);

                                var mailMessage = message.ToMailMessage(new Aspose.Email.Mapi.MailConversionOptions());

                                // The counter grows only while it is zero or more. A negative
                                // value is never incremented here.
                                if (intAllCount > -1)
                                    intAllCount = intAllCount + 1;

                                var Subject = string.Empty;
                                var DisplayTo = string.Empty;
                                var DisplayFrom = string.Empty;
                                try
                                {
                                    // Subject and To come from the MessageInfo summary, and From
                                    // comes from the converted mail message. Each stays empty when
                                    // its value is missing or when reading it throws.
                                    if (!string.IsNullOrEmpty(info.Subject))
                                        Subject = info.Subject;
                                }
                                catch { }
                                try
                                {
                                    if (!string.IsNullOrEmpty(info.DisplayTo.ToString()))
                                        DisplayTo = info.DisplayTo.ToString();
                                }
                                catch { }
                                try
                                {
                                    if (!string.IsNullOrEmpty(System.Convert.ToString(mailMessage.From)))
                                        DisplayFrom = System.Convert.ToString(mailMessage.From);
                                }
                                catch { }

                                InBoxClass ctCls = new InBoxClass();
                                ctCls.To = DisplayTo;
                                ctCls.From = DisplayFrom;
                                ctCls.Subject = Subject;
                                try
                                {
                                    // Received time first comes from the "Date" header, parsed
                                    // with the current culture. The delivery time below later
                                    // overwrites it whenever that can be read.
                                    var dt = System.Convert.ToDateTime(mailMessage.Headers.Get("Date"));
                                    // When the Date header converts, the stored text is
                                    // day-month-year with dashes, followed by hours and minutes on
                                    // the 24-hour clock.
                                    ctCls.DDate = dt.ToString("dd-MM-yyyy HH:mm");
                                }
                                catch { }
                                try
                                {
                                    // The sent time uses the mail message's Date property with the
                                    // same fixed pattern.
                                    ctCls.SentDate = mailMessage.Date.ToString("dd-MM-yyyy HH:mm");
                                }
                                catch { }

                                try
                                {
                                    var cc = string.Empty;
                                    var copys = mailMessage.CC;
                                    // CC addresses are trimmed, each is followed by ";", and the
                                    // final ";" is cut off. Two entries A and B give "A;B", and no
                                    // entries give an empty string.
                                    foreach (var copi in copys)
                                    {
                                        MailAddress mta = copi;
                                        cc = cc + mta.Address.Trim() + ";";
                                    }
                                    if (cc.EndsWith(";")) cc = cc.Substring(0, cc.Length - 1);
                                    ctCls.CC = cc;
                                }
                                catch { }
                                try
                                {
                                    var bcc = string.Empty;
                                    var bccs = mailMessage.Bcc;
                                    // BCC follows the same rule as CC: trimmed addresses joined by
                                    // ";" with no trailing separator.
                                    foreach (var bcci in bccs)
                                    {
                                        MailAddress mta = bcci;
                                        bcc = bcc + mta.Address.Trim() + ";";
                                    }
                                    if (bcc.EndsWith(";")) bcc = bcc.Substring(0, bcc.Length - 1);
                                    ctCls.BCC = bcc;
                                }
                                catch { }
                                try
                                {
                                    // Each attachment name is followed by ";", and unlike CC and
                                    // BCC the last one is kept. Names A and B give "A;B;", and no
                                    // attachments give an empty string.
                                    int intAttm = mailMessage.Attachments.Count;
                                    if (intAttm > 0)
                                    {
                                        AttachmentCollection attachs = mailMessage.Attachments;
                                        StringBuilder sb = new StringBuilder();
                                        foreach (Aspose.Email.Attachment at in attachs)
                                        {
                                            sb.Append(at.Name);
                                            sb.Append(";");
                                        }
                                        ctCls.ATT = sb.ToString();
                                    }
                                    else
                                        ctCls.ATT = string.Empty;
                                }
                                catch { }
                                try
                                {
                                    MapiProperty mp = null;
                                    // The size shown is the message size property, a 32-bit
                                    // byte count.
                                    mp = message.Properties[MapiPropertyTag.PR_MESSAGE_SIZE];

                                    // Only the first four bytes of the property data are read, as
                                    // an Int32 in the machine's byte order. If the property is
                                    // missing or its data is too short, the read throws and Size
                                    // stays unset.
                                    var Size = FileSizeFormatter.FormatSize(BitConverter.ToInt32(mp.Data, 0));
                                    ctCls.Size = Size;
                                }
                                catch { }

                                // Every row from this branch is tagged "Inbox", whichever folder
                                // it came from.
                                var FolderType = "Inbox";
                                try
                                {
                                    // The body is taken from the HTML body if it has non-blank
                                    // content, otherwise from HtmlBodyText. If that result is
                                    // blank too, the plain Body is used. A null HtmlBody makes the
                                    // first Trim throw, which leaves Body unset.
                                    if (mailMessage.HtmlBody.Trim() == string.Empty)
                                        ctCls.Body = mailMessage.HtmlBodyText;
                                    else
                                        ctCls.Body = mailMessage.HtmlBody;

                                    if (ctCls.Body.Trim() == string.Empty)
                                        ctCls.Body = mailMessage.Body;
                                }
                                catch { }

                                try
                                {
                                    // DeliveryTime is printed in the current culture's default
                                    // format. A row whose delivery time reads successfully
                                    // therefore shows that layout rather than the dd-MM-yyyy one
                                    // set from the header.
                                    ctCls.DDate = message.DeliveryTime.ToString();
                                }
                                catch (Exception ex1)
                                {
                                }

                                BindGridInbox(ctCls, FolderType);
                            }
                            // Runs after every item whose branch finished without throwing. This
                            // includes contact-folder items that were skipped because of their
                            // class.
                            DisplayPanel(0);
                        }
                        catch (Exception ex)
                        {
                        }
                        // This block sits outside the per-item try, so it runs after the first
                        // item even when that item produced no row. DisplayMessageDetails swallows
                        // its own errors, so firstRowShown is set right after the first item.
                        try
                        {
                            // After the first item has been added, the details pane is shown for
                            // row 0 and then called with -1. firstRowShown makes sure this happens only
                            // once per folder read.
                            if (firstRowShown == false)
                            {
                                DisplayMessageDetails(0);
                                DisplayMessageDetails(-1);
                                firstRowShown = true;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    // After a whole-folder fallback the batch already held every remaining item,
                    // so the loop stops here instead of requesting another page.
                    if (readWhole)
                        break;
                }
            }
            catch (Exception ex)
            {
                DisplayPanel(0);
            }
            // Reached after normal completion and after the outer catch alike, so the panel is
            // refreshed at the end of every call, and twice after an outer failure.
            DisplayPanel(0);
        }

        /// <summary>
        /// Adds each contact column to dataGridView1 only when no column of that name exists, so
        /// repeated calls add nothing new. Here names and header texts are the same. The width and
        /// visibility changes at the end go by position, not by name.
        /// </summary>
        public void MakeContactDatatable()
        {
            try
            {
                if (!dataGridView1.Columns.Contains("FullName"))
                    dataGridView1.Columns.Add("FullName", "FullName");
                if (!dataGridView1.Columns.Contains("Company"))
                    dataGridView1.Columns.Add("Company", "Company");
                if (!dataGridView1.Columns.Contains("Email"))
                    dataGridView1.Columns.Add("Email", "Email");
                if (!dataGridView1.Columns.Contains("JobTitle"))
                    dataGridView1.Columns.Add("JobTitle", "JobTitle");
                if (!dataGridView1.Columns.Contains("WebPageAddress"))
                    dataGridView1.Columns.Add("WebPageAddress", "WebPageAddress");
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
                if (!dataGridView1.Columns.Contains("HomeAddress"))
                    dataGridView1.Columns.Add("HomeAddress", "HomeAddress");

                if (!dataGridView1.Columns.Contains("WorkAddress_City"))
                    dataGridView1.Columns.Add("WorkAddress_City", "WorkAddress_City");
                if (!dataGridView1.Columns.Contains("WorkAddress_Address"))
                    dataGridView1.Columns.Add("WorkAddress_Address", "WorkAddress_Address");
                if (!dataGridView1.Columns.Contains("WorkAddress_Country"))
                    dataGridView1.Columns.Add("WorkAddress_Country", "WorkAddress_Country");
                if (!dataGridView1.Columns.Contains("WorkAddress_PostalCode"))
                    dataGridView1.Columns.Add("WorkAddress_PostalCode", "WorkAddress_PostalCode");
                if (!dataGridView1.Columns.Contains("WorkAddress_StateOrProvince"))
                    dataGridView1.Columns.Add("WorkAddress_StateOrProvince", "WorkAddress_StateOrProvince");
                if (!dataGridView1.Columns.Contains("WorkAddress_Street"))
                    dataGridView1.Columns.Add("WorkAddress_Street", "WorkAddress_Street");
                if (!dataGridView1.Columns.Contains("DepartmentName"))
                    dataGridView1.Columns.Add("DepartmentName", "DepartmentName");
                if (!dataGridView1.Columns.Contains("HomeAddress_City"))
                    dataGridView1.Columns.Add("HomeAddress_City", "HomeAddress_City");
                if (!dataGridView1.Columns.Contains("HomeAddress_Country"))
                    dataGridView1.Columns.Add("HomeAddress_Country", "HomeAddress_Country");
                if (!dataGridView1.Columns.Contains("HomeAddress_PostalCode"))
                    dataGridView1.Columns.Add("HomeAddress_PostalCode", "HomeAddress_PostalCode");
                if (!dataGridView1.Columns.Contains("HomeAddress_StateOrProvince"))
                    dataGridView1.Columns.Add("HomeAddress_StateOrProvince", "HomeAddress_StateOrProvince");
                if (!dataGridView1.Columns.Contains("HomeAddress_Street"))
                    dataGridView1.Columns.Add("HomeAddress_Street", "HomeAddress_Street");
                if (!dataGridView1.Columns.Contains("HomeFax"))
                    dataGridView1.Columns.Add("HomeFax", "HomeFax");
                if (!dataGridView1.Columns.Contains("FolderType"))
                    dataGridView1.Columns.Add("FolderType", "FolderType");

                // Positions count every column already in the grid, not only the ones added above.
                // Which column sits at a given index depends on what the grid held before the
                // call. If an index is past the last column, the indexer throws, the catch
                // swallows it, and the settings after it are skipped.
                dataGridView1.Columns[1].Visible = false;
                dataGridView1.Columns[2].Width = 200;
                dataGridView1.Columns[3].Width = 250;


            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Builds the calendar layout with the same add-if-missing scheme. Subject and Body share
        /// names with other layouts, so if a grid still holds them from an earlier layout, they
        /// keep their old positions.
        /// </summary>
        public void MakecalendarDatatable()
        {
            try
            {
                if (!dataGridView1.Columns.Contains("Subject"))
                    dataGridView1.Columns.Add("Subject", "Subject");
                if (!dataGridView1.Columns.Contains("StartDate"))
                    dataGridView1.Columns.Add("StartDate", "StartDate");
                if (!dataGridView1.Columns.Contains("EndDate"))
                    dataGridView1.Columns.Add("EndDate", "EndDate");
                if (!dataGridView1.Columns.Contains("SenderName"))
                    dataGridView1.Columns.Add("SenderName", "SenderName");
                if (!dataGridView1.Columns.Contains("Location"))
                    dataGridView1.Columns.Add("Location", "Location");
                if (!dataGridView1.Columns.Contains("Body"))
                    dataGridView1.Columns.Add("Body", "Body");

                // Column 1 and column 7 are hidden and columns 2 to 6 are sized. These hit the
                // intended columns only when the grid already held the expected leading columns.
                dataGridView1.Columns[1].Visible = false;
                dataGridView1.Columns[2].Width = 500;
                dataGridView1.Columns[3].Width = 120;
                dataGridView1.Columns[4].Width = 120;
                dataGridView1.Columns[5].Width = 120;
                dataGridView1.Columns[6].Width = 120;
                dataGridView1.Columns[7].Visible = false;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Builds the journal layout. Its column names are generic, such as Subject, StartDate and
        /// Company, not the J-suffixed property names of JournalClass.
        /// </summary>
        public void MakeJournalDatatable()
        {
            try
            {
                if (!dataGridView1.Columns.Contains("Subject"))
                    dataGridView1.Columns.Add("Subject", "Subject");
                if (!dataGridView1.Columns.Contains("StartDate"))
                    dataGridView1.Columns.Add("StartDate", "StartDate");
                if (!dataGridView1.Columns.Contains("EndDate"))
                    dataGridView1.Columns.Add("EndDate", "EndDate");
                if (!dataGridView1.Columns.Contains("Company"))
                    dataGridView1.Columns.Add("Company", "Company");
                if (!dataGridView1.Columns.Contains("Description"))
                    dataGridView1.Columns.Add("Description", "Description");
                if (!dataGridView1.Columns.Contains("Duration"))
                    dataGridView1.Columns.Add("Duration", "Duration");
                if (!dataGridView1.Columns.Contains("Body"))
                    dataGridView1.Columns.Add("Body", "Body");
                if (!dataGridView1.Columns.Contains("FolderType"))
                    dataGridView1.Columns.Add("FolderType", "FolderType");


                dataGridView1.Columns[1].Visible = false;
                dataGridView1.Columns[2].Width = 400;
                dataGridView1.Columns[3].Width = 120;
                dataGridView1.Columns[4].Width = 120;
                dataGridView1.Columns[5].Width = 120;
                dataGridView1.Columns[6].Width = 120;
                // Columns 8 and 9 are hidden while column 7 is left as it is. An index past the
                // grid's last column ends the method through the catch.
                dataGridView1.Columns[8].Visible = false;
                dataGridView1.Columns[9].Visible = false;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Builds the tasks layout with the same add-if-missing scheme and the same position-based
        /// sizing and hiding.
        /// </summary>
        public void MakeTasksDatatable()
        {
            try
            {
                if (!dataGridView1.Columns.Contains("Subject"))
                    dataGridView1.Columns.Add("Subject", "Subject");
                if (!dataGridView1.Columns.Contains("StartDate"))
                    dataGridView1.Columns.Add("StartDate", "StartDate");
                if (!dataGridView1.Columns.Contains("DueDate"))
                    dataGridView1.Columns.Add("DueDate", "DueDate");
                if (!dataGridView1.Columns.Contains("Status"))
                    dataGridView1.Columns.Add("Status", "Status");
                if (!dataGridView1.Columns.Contains("Body"))
                    dataGridView1.Columns.Add("Body", "Body");
                if (!dataGridView1.Columns.Contains("FolderType"))
                    dataGridView1.Columns.Add("FolderType", "FolderType");

                dataGridView1.Columns[1].Visible = false;
                dataGridView1.Columns[2].Width = 500;
                dataGridView1.Columns[3].Width = 120;
                dataGridView1.Columns[4].Width = 120;
                dataGridView1.Columns[5].Width = 120;
                // Columns 6 and 7 are hidden here, so whatever sits at those positions is hidden,
                // whichever layout put it there.
                dataGridView1.Columns[6].Visible = false;
                dataGridView1.Columns[7].Visible = false;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Builds the notes layout. Here FolderType is added before Body, unlike the other layouts,
        /// and the hiding below goes by the resulting positions.
        /// </summary>
        public void MakeNotesDatatable()
        {
            try
            {
                if (!dataGridView1.Columns.Contains("Subject"))
                    dataGridView1.Columns.Add("Subject", "Subject");
                if (!dataGridView1.Columns.Contains("CreationDate"))
                    dataGridView1.Columns.Add("CreationDate", "CreationDate");
                if (!dataGridView1.Columns.Contains("FolderType"))
                    dataGridView1.Columns.Add("FolderType", "FolderType");
                if (!dataGridView1.Columns.Contains("Body"))
                    dataGridView1.Columns.Add("Body", "Body");

                dataGridView1.Columns[1].Visible = false;
                dataGridView1.Columns[2].Width = 500;
                dataGridView1.Columns[3].Width = 120;
                dataGridView1.Columns[4].Visible = false;
                dataGridView1.Columns[5].Visible = false;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Builds the inbox layout. Column names carry a C or M suffix while the headers show plain
        /// words, so "FromC" appears as "From". Columns.Contains and lookups by name use the name,
        /// not the header text.
        /// </summary>
        public void MakeInboxDatatable()
        {
            try
            {
                if (!dataGridView1.Columns.Contains("FromC"))
                    dataGridView1.Columns.Add("FromC", "From");
                if (!dataGridView1.Columns.Contains("SubjectC"))
                    dataGridView1.Columns.Add("SubjectC", "Subject");
                if (!dataGridView1.Columns.Contains("ToC"))
                    dataGridView1.Columns.Add("ToC", "To");
                if (!dataGridView1.Columns.Contains("SentC"))
                    dataGridView1.Columns.Add("SentC", "Sent");
                if (!dataGridView1.Columns.Contains("ReceivedC"))
                    dataGridView1.Columns.Add("ReceivedC", "Received");
                if (!dataGridView1.Columns.Contains("SizeC"))
                    dataGridView1.Columns.Add("SizeC", "Size");
                if (!dataGridView1.Columns.Contains("Body"))
                    dataGridView1.Columns.Add("Body", "Body");
                if (!dataGridView1.Columns.Contains("FolderType"))
                    dataGridView1.Columns.Add("FolderType", "FolderType");
                if (!dataGridView1.Columns.Contains("CCM"))
                    dataGridView1.Columns.Add("CCM", "CC");
                if (!dataGridView1.Columns.Contains("BCCM"))
                    dataGridView1.Columns.Add("BCCM", "BCC");
                if (!dataGridView1.Columns.Contains("ATTM"))
                    dataGridView1.Columns.Add("ATTM", "ATTM");


                dataGridView1.Columns[2].Width = 100;
                dataGridView1.Columns[3].Width = 500;
                dataGridView1.Columns[4].Width = 100;
                dataGridView1.Columns[5].Width = 100;
                dataGridView1.Columns[6].Width = 100;
                dataGridView1.Columns[7].Width = 100;

                // Columns 0 and 1 are forced visible. This reverses the hiding of column 1 that
                // the other layouts apply, when switching from one of them.
                dataGridView1.Columns[0].Visible = true;
                dataGridView1.Columns[1].Visible = true;
                // Every column from position 8 to the end is hidden, including any left over from
                // an earlier layout. Only positions 0 to 7 can stay visible.
                for (int i = 8; i < dataGridView1.Columns.Count; i++)
                    dataGridView1.Columns[i].Visible = false;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Copies a node's checked state to its direct children. Setting Checked from code raises
        /// AfterCheck again for each child whose state changes. If this handler is attached to that
        /// event, the state therefore cascades down through all descendants.
        /// </summary>
        void treeViewLeftMenu_AfterCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode node in e.Node.Nodes)
            {
                node.Checked = e.Node.Checked;
            }
        }

        void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Shows the details for the row of the entered cell. Any exception from the
                // details call is swallowed, so moving through the grid never raises an error.
                DisplayMessageDetails(e.RowIndex);
            }
            catch { }
        }

        /// <summary>
        /// Runs SetMapiProperties for the given row index on the thread that owns lblTextBody. Any
        /// exception, including one from the cross-thread call, is swallowed, so callers never see
        /// a failure.
        /// </summary>
        private void DisplayMessageDetails(Int32 Index)
        {
            try
            {
                if (lblTextBody.InvokeRequired)
                {
                    _DisplayMessageDetails DMessage = new _DisplayMessageDetails(DisplayMessageDetails);
                    // Re-enters this method through the _DisplayMessageDetails delegate on
                    // lblTextBody's thread. Control.Invoke blocks the calling thread until that
                    // call returns.
                    this.Invoke(DMessage, new Object[] { Index });
                }
                else
                {
                    // Reached only on the thread that owns lblTextBody, either directly or through
                    // the Invoke above.
                    SetMapiProperties(Index);
                }
            }
            catch { }
        }

    }
}
