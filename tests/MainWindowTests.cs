/*
 * Checks the main window before and after a store is opened: the title, icon, images, timer and
 * file filter for each flavour, the eight naming schemes, the folder tree with its tick
 * propagation, and the grid columns filled for each kind of folder. Every test opens its own form
 * and disposes of it at the end.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OstFileExporter.Tests
{
    public class MainWindowTests
    {
        [Theory]
        [InlineData("ost")]
        [InlineData("pst")]
        [InlineData("nsf")]
        public void StartsInEachFlavourWithItsResourcesAndDemoTitle(string flavour)
        {
            // With no files, Open only builds and loads the form.
            MainForm form = App.Open(flavour);
            Assert.Equal("SolvoTix " + flavour.ToUpper() + " Converter - Demo Version", form.Text);
            Assert.NotNull(form.Icon);
            Assert.Equal(8, form.Get<ImageList>("imageList1").Images.Count);
            Assert.True(form.Get<System.Windows.Forms.Timer>("timer1").Enabled);
            // Only the pst flavour gets its own filter; nsf keeps the OST one.
            Assert.Equal(flavour == "pst" ? "Personal Storage File (*.pst)|*.pst" : "Offline Storage File (*.ost)|*.ost", form.Get<OpenFileDialog>("openFileDialog1").Filter);
            form.Dispose();
        }

        [Fact]
        public void NamingSchemeListHoldsItsEightEntries()
        {
            MainForm form = App.Open("ost");
            ComboBox schemes = form.Get<ComboBox>("drpFileFormat");
            Assert.Equal(8, schemes.Items.Count);
            // hashPST maps the displayed scheme to its key, and the default selection maps to
            // "Subject_ID".
            Assert.Equal("Subject_ID", Program.hashPST[schemes.SelectedItem]);
            form.Dispose();
        }

        [Fact]
        public void OpeningTheSampleStoreBuildsItsFolderTreeAllTicked()
        {
            MainForm form = App.Open("ost", App.Sample("mailbox.ost"));
            TreeNode inbox = form.Node("Inbox");
            Assert.Equal(new[] { "Projects" }, inbox.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // A node's Name holds its backslash path from the root, while Text holds the bare
            // folder name.
            Assert.Equal(@"\Mailbox\Inbox", inbox.Name);
            Assert.All(new[] { "Sent Items", "Archive", "Contacts", "Calendar", "Tasks", "Notes", "Journal" }, n => Assert.True(form.Node(n).Checked));
            Assert.Equal(1, form.Node("Contacts").ImageIndex);

            // Unticking a parent also unticks its children.
            inbox.Checked = false;
            Assert.False(form.Node("Projects").Checked);
            form.Dispose();
        }

        [Fact]
        public void SelectingEachKindOfFolderFillsTheGridInItsLayout()
        {
            MainForm form = App.Open("pst", App.Sample("mailbox.pst"));

            DataGridView grid = form.Select("Inbox");
            Assert.Equal(3, grid.Rows.Count);
            Assert.Equal("Quarterly report", grid.Cell(0, "SubjectC"));
            Assert.Equal("Bob Smith", grid.Cell(0, "ToC"));
            Assert.Equal("report.txt;", grid.Cell(0, "ATTM"));
            Assert.Equal("erin@example.com", grid.Cell(1, "CCM"));
            Assert.Equal("frank@example.com", grid.Cell(1, "BCCM"));
            Assert.StartsWith("10-04-2024", grid.Cell(1, "SentC").ToString());
            // Size is shown in bytes with a " B" suffix.
            Assert.Equal("291 B", grid.Cell(1, "SizeC"));

            grid = form.Select("Contacts");
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("Ann Lee", grid.Cell(0, "FullName"));
            Assert.Equal("London", grid.Cell(0, "WorkAddress_City"));
            Assert.Equal("+1 555 0100", grid.Cell(1, "HomePhoneNo"));
            // Entering cell (2, 1) shows the second contact in the preview labels, which are
            // reused with contact captions.
            form.Call("dataGridView1_CellEnter", grid, new DataGridViewCellEventArgs(2, 1));
            Assert.Equal("Display Name:- Dave Green", form.Get<Label>("lblFrom").Text);
            Assert.Equal("Email Address:- <dave@example.com>", form.Get<Label>("lblSubject").Text);

            grid = form.Select("Calendar");
            Assert.Equal("Budget meeting", grid.Cell(0, "Subject"));
            Assert.Equal("Room 4", grid.Cell(0, "Location"));

            grid = form.Select("Tasks");
            Assert.Equal("InProgress", grid.Cell(0, "Status"));

            grid = form.Select("Notes");
            Assert.Equal("Wifi password", grid.Cell(0, "Subject"));

            grid = form.Select("Journal");
            Assert.Equal("Example Ltd", grid.Cell(0, "Company"));
            Assert.Equal("30", grid.Cell(0, "Duration"));
            // Dates are shown as dd-MM-yyyy with 24-hour time.
            Assert.Equal("15-03-2024 14:00", grid.Cell(0, "StartDate"));
            form.Dispose();
        }
    }
}
