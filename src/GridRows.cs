namespace OstFileExporter
{
    // One row of the grid in each folder layout; Incr = -11 marks the header call.
    public class ContactsClass
    {
        public int Incr;
        public string FullName, Company, Email, JobTitle, WebPageAddress, BusinessAddress, BusinessPhoneNo,
            HomePhoneNo, BusinessFaxNo, MobilePhoneNo, HomeAddress, WorkAddress_City, WorkAddress_Address,
            WorkAddress_Country, WorkAddress_PostalCode, WorkAddress_StateOrProvince, WorkAddress_Street,
            DepartmentName, HomeAddress_City, HomeAddress_Country, HomeAddress_PostalCode,
            HomeAddress_StateOrProvince, HomeAddress_Street, HomeFax;
    }

    public class CalendarClass
    {
        public int Incr;
        public string SenderName, Subject, Body, StartDate, EndDate, Location;
    }

    public class TasksClass
    {
        public string Subject, Body, Status, StartDate, DueDate;
    }

    public class NotesClass
    {
        public string Subject, Body, CreationDate;
    }

    public class JournalClass
    {
        public string SubjectJ, StartTimeJ, EndTimeJ, CompaniesJ, DescriptionJ, DurationJ, BodyJ;
    }

    public class InBoxClass
    {
        public string From, Subject, To, SentDate, DDate, Size, Body, CC, BCC, ATT;
    }

    public partial class MainForm
    {
        private delegate void _DisplayMessageDetails(int Index);
        private delegate void _BindContextMenu(string type);
        private delegate void _BindGridContacts(ContactsClass obj);
        private delegate void _BindGridInbox(InBoxClass obj, string type);
        private delegate void _BindGridCalendar(CalendarClass obj);
        private delegate void _BindGridJournal(JournalClass obj, int incr);
        private delegate void _BindGridTasks(TasksClass obj, int incr);
        private delegate void _BindGridNotes(NotesClass obj, int incr);
        private delegate void _ClearGrid();

        string GlobalNSFFileName = string.Empty;
    }
}
