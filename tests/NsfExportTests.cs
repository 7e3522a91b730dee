/*
 * Exports the sample OST to Notes databases in both modes, chosen by radio button, and reads the
 * results back by opening them in the nsf flavour. Names mode writes one database named after the
 * store that holds every folder. Mails mode writes one database per folder, named after that
 * folder.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OstFileExporter.Tests
{
    /// <summary>A store exported to Notes databases, read back through the nsf flavour.</summary>
    public class NsfExportTests
    {
        static string[] Export(bool names)
        {
            MainForm form = App.Open("ost", App.Sample("mailbox.ost"));
            string output = App.NewFolder();
            form.Export("btnNSF", output, f => f.Get<RadioButton>(names ? "rdNames" : "rdMails").Checked = true);
            // Only .nsf files directly in the output folder are listed, sorted so the order is
            // fixed.
            return Directory.GetFiles(output, "*.nsf").OrderBy(n => n).ToArray();
        }

        [Fact]
        public void NamesModeWritesOneDatabaseWithTheFoldersAndItems()
        {
            string database = Export(true).Single();
            Assert.StartsWith("mailbox_", Path.GetFileName(database));

            MainForm nsf = App.Open("nsf", database);
            // All folders sit one level under the root node with their paths as names, so Projects
            // appears as "Inbox\Projects"; Archive is not among them.
            Assert.Equal(new[] { "Inbox", @"Inbox\Projects", "Sent Items", "Contacts", "Calendar", "Tasks", "Notes", "Journal" },
                nsf.Get<TreeView>("tview").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Name));
            DataGridView inbox = nsf.Select("Inbox");
            Assert.Equal(3, inbox.Rows.Count);
            Assert.Equal("Quarterly report", inbox.Cell(0, "SubjectC"));
            Assert.Contains("ann@example.com", (string)inbox.Cell(0, "FromC"));
            Assert.Equal("report.txt;", inbox.Cell(0, "ATTM"));
            Assert.Equal("erin@example.com", inbox.Cell(1, "CCM"));
            Assert.Contains("lunch is at noon", (string)inbox.Cell(1, "Body"));
            Assert.Equal("Ann Lee", nsf.Select("Contacts").Cell(0, "FullName"));
            Assert.Equal("Budget meeting", nsf.Select("Calendar").Cell(0, "Subject"));
        }

        [Fact]
        public void MailsModeWritesOneDatabasePerFolder()
        {
            string[] databases = Export(false);
            // Eight databases, one for each folder listed in names mode.
            Assert.Equal(8, databases.Length);
            string projects = databases.Single(d => Path.GetFileName(d).StartsWith("Projects_"));
            MainForm nsf = App.Open("nsf", projects);
            // The node keeps its full path name even in a database that holds only this folder.
            Assert.Equal("Project Alpha kickoff", nsf.Select(@"Inbox\Projects").Cell(0, "SubjectC"));
        }
    }
}
