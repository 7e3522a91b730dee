using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MimeKit;
using Xunit;

namespace OstFileExporter.Tests
{
    /// <summary>The nsf flavour: a Notes database opened, browsed and exported.</summary>
    public class NsfTests
    {
        static MainForm Loaded(string database = null)
        {
            return App.Open("nsf", database ?? App.Sample("mailbox.nsf"));
        }

        static MimeMessage[] Eml(string folder)
        {
            return Directory.GetFiles(folder, "*.eml").Select(f => MimeMessage.Load(f)).ToArray();
        }

        [Fact]
        public void OpeningTheSampleListsItsViewsAndFoldersTicked()
        {
            MainForm form = Loaded();
            TreeNode file = form.Get<TreeView>("tview").Nodes[0];
            Assert.Equal(App.Sample("mailbox.nsf"), file.Text);
            Assert.Equal(new[] { "($Inbox)", "($Sent)", @"Projects\Alpha", "Contacts", "($Calendar)" }, file.Nodes.Cast<TreeNode>().Select(n => n.Name));
            Assert.All(file.Nodes.Cast<TreeNode>(), n => Assert.True(n.Checked));
        }

        [Fact]
        public void SelectingAViewFillsTheGridInItsLayout()
        {
            MainForm form = Loaded();
            DataGridView grid = form.Select("($Inbox)");
            Assert.Equal(3, grid.Rows.Count);
            Assert.Equal("Budget figures", grid.Cell(0, "SubjectC"));
            Assert.Equal("bob@example.com;dave@example.com", grid.Cell(0, "ToC"));
            Assert.Equal("notes.txt;", grid.Cell(2, "ATTM"));

            grid = form.Select("Contacts");
            Assert.Equal("Ann Lee", grid.Cell(0, "FullName"));
            Assert.Equal("London", grid.Cell(0, "WorkAddress_City"));

            grid = form.Select("($Calendar)");
            Assert.Equal("Weekly sync", grid.Cell(1, "Subject"));
        }

        [Fact]
        public void PstHoldsTheMailsContactsAndAppointmentsAndReopens()
        {
            string output = App.NewFolder();
            Loaded().Export("btnPST", output);
            MainForm pst = App.Open("pst", Directory.GetFiles(output, "*.pst").Single());
            Assert.Equal(3, pst.Select("Inbox").Rows.Count);
            Assert.Equal("Alpha kickoff", pst.Select("Alpha").Cell(0, "SubjectC"));
            DataGridView contacts = pst.Select("Contacts");
            Assert.Equal("Ann Lee", contacts.Cell(0, "FullName"));
            Assert.Equal("ann@example.com", contacts.Cell(0, "Email"));
            Assert.Equal("+44 20 1234 5678", contacts.Cell(0, "BusinessPhoneNo"));
            DataGridView calendar = pst.Select("Calendar");
            Assert.Equal(new[] { "Budget review", "Weekly sync", "Weekly sync", "Weekly sync" },
                calendar.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["SubjectC"].Value));
        }

        [Fact]
        public void EmlEmlxAndMsgCarryHeadersBodiesAndAttachments()
        {
            string output = App.NewFolder();
            Loaded().Export("btnEML", output);
            MimeMessage[] inbox = Eml(Path.Combine(output, "($Inbox)"));
            Assert.Equal(3, inbox.Length);

            MimeMessage rich = inbox.Single(m => m.Subject == "Budget figures");
            Assert.Equal("ann@example.com", rich.From.Mailboxes.Single().Address);
            Assert.Equal(new[] { "bob@example.com", "dave@example.com" }, rich.To.Mailboxes.Select(m => m.Address));
            Assert.Equal("erin@example.com", rich.Cc.Mailboxes.Single().Address);
            Assert.Equal(new DateTime(2024, 3, 5, 10, 30, 0), rich.Date.LocalDateTime);
            Assert.Contains("<span style=\"font-size:12pt;color:blue;font-weight:bold;\">Hello team,</span>", rich.HtmlBody);
            Assert.Contains("<td>", rich.HtmlBody);
            Assert.Contains("Q2", rich.HtmlBody);

            Assert.Contains("<h1>Spring news</h1>", inbox.Single(m => m.Subject == "Newsletter March").HtmlBody);
            Assert.Equal(new DateTime(2024, 3, 8, 8, 0, 0), inbox.Single(m => m.Subject == "Newsletter March").Date.LocalDateTime);

            MimePart file = (MimePart)inbox.Single(m => m.Subject == "Meeting notes attached").Attachments.Single();
            Assert.Equal("notes.txt", file.FileName);
            MemoryStream content = new MemoryStream();
            file.Content.DecodeTo(content);
            Assert.Equal("Meeting notes: all agreed.", Encoding.UTF8.GetString(content.ToArray()));
            Assert.Single(Eml(Path.Combine(output, "Projects", "Alpha")));

            output = App.NewFolder();
            Loaded().Export("btnEMLx", output);
            Assert.Equal(3, Directory.GetFiles(Path.Combine(output, "($Inbox)"), "*.emlx").Length);
            Assert.Contains(Directory.GetFiles(Path.Combine(output, "($Inbox)"), "*.emlx").Select(App.Emlx), m => m.Subject == "Budget figures");

            output = App.NewFolder();
            Loaded().Export("btnMSG", output);
            string msgFile = Directory.GetFiles(Path.Combine(output, "($Inbox)"), "Meeting*.msg").Single();
            using (MsgReader.Outlook.Storage.Message msg = new MsgReader.Outlook.Storage.Message(msgFile))
            {
                Assert.Equal("Meeting notes attached", msg.Subject);
                Assert.Equal("notes.txt", ((MsgReader.Outlook.Storage.Attachment)msg.Attachments.Single()).FileName);
            }
        }

        [Fact]
        public void MboxSingleAndMultiple()
        {
            string output = App.NewFolder();
            Loaded().Export("btnMBOX", output, f => f.Get<RadioButton>("rdSingle").Checked = true);
            string single = Directory.GetFiles(output, "*.mbox").Single();
            Assert.Equal(5, File.ReadAllLines(single).Count(l => l.StartsWith("From ")));

            output = App.NewFolder();
            Loaded().Export("btnMBOX", output);
            Assert.Equal(3, File.ReadAllLines(Directory.GetFiles(Path.Combine(output, "($Inbox)"), "*.mbox").Single()).Count(l => l.StartsWith("From ")));
            Assert.Single(Directory.GetFiles(Path.Combine(output, "Projects", "Alpha"), "Alpha_*.mbox"));
        }

        [Fact]
        public void HtmlMhtmlAndPdfPages()
        {
            string output = App.NewFolder();
            Loaded().Export("btnHTML", output);
            string page = File.ReadAllText(Directory.GetFiles(Path.Combine(output, "($Inbox)"), "Newsletter*.html").Single());
            Assert.Contains("news@example.org", page);
            Assert.Contains("<h1>Spring news</h1>", page);

            output = App.NewFolder();
            Loaded().Export("btnMHTML", output);
            Assert.Contains("Kickoff is on Monday.", MimeMessage.Load(Directory.GetFiles(Path.Combine(output, "Projects", "Alpha"), "*.mhtml").Single()).HtmlBody);

            output = App.NewFolder();
            Loaded().Export("btnPDF", output);
            byte[] pdf = File.ReadAllBytes(Directory.GetFiles(Path.Combine(output, "($Sent)"), "*.pdf").Single());
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
        }

        [Fact]
        public void RepeatingAppointmentsAreSplitDuplicatesSkippedAndTheDemoLimitHolds()
        {
            StringBuilder db = new StringBuilder("<database><view name=\"($Calendar)\">");
            string appointment = "<document><item name=\"Form\"><text>Appointment</text></item><item name=\"Subject\"><text>{0}</text></item>"
                + "<item name=\"StartDateTime\">{1}</item><item name=\"EndDateTime\">{1}</item></document>";
            db.AppendFormat(appointment, "Twice", "<datetime>2024-01-01T09:00:00</datetime><datetime>2024-01-02T09:00:00</datetime>");
            db.AppendFormat(appointment, "Twice", "<datetime>2024-01-02T09:00:00</datetime>");
            db.Append("</view><view name=\"Many\">");
            for (int i = 1; i <= 12; i++)
                db.Append("<document><item name=\"Form\"><text>Memo</text></item><item name=\"Subject\"><text>Mail " + i + "</text></item></document>");
            db.Append("</view></database>");
            string path = Path.Combine(App.NewFolder(), "test.nsf");
            File.WriteAllText(path, db.ToString());

            string output = App.NewFolder();
            Loaded(path).Export("btnPST", output);
            MainForm pst = App.Open("pst", Directory.GetFiles(output, "*.pst").Single());
            Assert.Equal(2, pst.Select("Calendar").Rows.Count);
            Assert.Equal(10, pst.Select("Many").Rows.Count);
        }
    }
}
