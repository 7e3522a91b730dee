using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using MimeKit;
using Xunit;

namespace OstFileExporter.Tests
{
    public class ExportTests
    {
        static string[] Files(string folder, string pattern)
        {
            return Directory.GetFiles(folder, pattern, SearchOption.AllDirectories).OrderBy(f => f).ToArray();
        }

        static MainForm Loaded(string flavour = "ost")
        {
            return App.Open(flavour, App.Sample("mailbox." + flavour));
        }

        /// <summary>The sample store and a copy of it named second.ost, added in one go.</summary>
        static MainForm TwoStores()
        {
            string second = Path.Combine(App.NewFolder(), "second.ost");
            File.Copy(App.Sample("mailbox.ost"), second);
            return App.Open("ost", App.Sample("mailbox.ost"), second);
        }

        [Fact]
        public void EachInputFileGetsAPstOfItsTickedFoldersThatReopensInThePstFlavour()
        {
            MainForm form = TwoStores();
            form.Node("Sent Items").Checked = false;
            string output = App.NewFolder();
            form.Export("btnPST", output);
            Assert.Single(App.Open("pst", Files(output, "second_*.pst").Single()).Select("Sent Items").Rows);
            string pst = Files(output, "mailbox_*.pst").Single();

            MainForm reopened = App.Open("pst", pst);
            Assert.Throws<InvalidOperationException>(() => reopened.Node("Sent Items"));
            Assert.Equal(3, reopened.Select("Inbox").Rows.Count);
            Assert.Equal("Project Alpha kickoff", reopened.Select("Projects").Cell(0, "SubjectC"));
            Assert.Equal("Ann Lee", reopened.Select("Contacts").Cell(0, "FullName"));
            Assert.Equal("Budget meeting", reopened.Select("Calendar").Cell(0, "Subject"));
            Assert.Equal("InProgress", reopened.Select("Tasks").Cell(0, "Status"));
            Assert.Equal("30", reopened.Select("Journal").Cell(0, "Duration"));
            Assert.True(File.Exists(Program.LogPATH));
        }

        [Fact]
        public void EmlEmlxAndMsgWriteOneFilePerItemInTheFolderTree()
        {
            string output = App.NewFolder();
            Loaded().Export("btnEML", output);
            string inbox = Path.Combine(output, "mailbox.ost", "Inbox");
            string[] eml = Files(inbox, "*.eml").Where(f => Path.GetDirectoryName(f) == inbox).ToArray();
            Assert.Equal(3, eml.Length);
            MimeMessage report = eml.Select(f => MimeMessage.Load(f)).Single(m => m.Subject == "Quarterly report");
            Assert.Equal("ann@example.com", report.From.Mailboxes.Single().Address);
            Assert.Equal("bob@example.com", report.To.Mailboxes.Single().Address);
            Assert.Contains("quarterly report", report.HtmlBody);
            Assert.Equal("report.txt", report.Attachments.Single().ContentDisposition.FileName);
            Assert.Single(Files(Path.Combine(inbox, "Projects"), "*.eml"));

            output = App.NewFolder();
            Loaded().Export("btnEMLx", output);
            Assert.Equal(3, Files(Path.Combine(output, "mailbox.ost", "Inbox"), "*.emlx").Length - 1);
            Assert.Contains(Files(output, "*.emlx").Select(App.Emlx), m => m.Subject == "Quarterly report");

            output = App.NewFolder();
            Loaded().Export("btnMSG", output);
            string lunch = Files(Path.Combine(output, "mailbox.ost", "Inbox"), "Team lunch*.msg").Single();
            using (MsgReader.Outlook.Storage.Message msg = new MsgReader.Outlook.Storage.Message(lunch))
            {
                Assert.Equal("Team lunch on Friday", msg.Subject);
                Assert.Equal("carol@example.com", msg.Sender.Email);
                Assert.Contains("lunch is at noon", msg.BodyText);
                Assert.Contains(msg.Recipients, r => r.Email == "erin@example.com");
            }

            // A file that can no longer be opened when the export starts is left out; the next is still exported.
            string broken = Path.Combine(App.NewFolder(), "broken.ost");
            File.Copy(App.Sample("mailbox.ost"), broken);
            MainForm form = App.Open("ost", broken, App.Sample("mailbox.ost"));
            File.WriteAllText(broken, "damaged");
            output = App.NewFolder();
            form.Export("btnEML", output);
            Assert.Equal(3, Directory.GetFiles(Path.Combine(output, "mailbox.ost", "Inbox"), "*.eml").Length);
            Assert.False(Directory.Exists(Path.Combine(output, "broken.ost")));
        }

        [Fact]
        public void MboxSingleWritesOneFileAndMultipleOneFilePerFolder()
        {
            string output = App.NewFolder();
            TwoStores().Export("btnMBOX", output, f => f.Get<RadioButton>("rdSingle").Checked = true);
            string[] singles = Files(output, "*.mbox");
            Assert.Equal(2, singles.Length);
            foreach (string single in singles)
                Assert.Equal(12, File.ReadAllText(single).Split('\n').Count(l => l.StartsWith("From ")));

            output = App.NewFolder();
            Loaded().Export("btnMBOX", output, f => f.Get<CheckBox>("chkAttachment").Checked = false);
            string[] mboxes = Files(output, "*.mbox");
            Assert.Equal(8, mboxes.Length);
            string inbox = mboxes.Single(m => Path.GetFileName(m).StartsWith("Inbox_"));
            MimeParser parser = new MimeParser(File.OpenRead(inbox), MimeFormat.Mbox);
            int count = 0;
            while (!parser.IsEndOfStream)
            {
                Assert.Empty(parser.ParseMessage().Attachments);
                count++;
            }
            Assert.Equal(3, count);
        }

        [Fact]
        public void HtmlMhtmlAndPdfWriteOnePagePerMessageWithTheHeaderAndBody()
        {
            string output = App.NewFolder();
            Loaded().Export("btnHTML", output);
            string inbox = Path.Combine(output, "mailbox.ost", "Inbox");
            string page = File.ReadAllText(Files(inbox, "Quarterly report*.html").Single());
            Assert.Contains("Ann Lee", page);
            Assert.Contains("<b>quarterly report</b>", page);
            Assert.Contains("href=\"ATT/report.txt\"", page);
            Assert.Equal("Revenue: 100\nCosts: 80", File.ReadAllText(Path.Combine(inbox, "ATT", "report.txt")).Replace("\r\n", "\n"));

            output = App.NewFolder();
            Loaded().Export("btnMHTML", output);
            MimeMessage mhtml = MimeMessage.Load(Files(output, "Team lunch*.mhtml").Single());
            Assert.Contains("lunch is at noon", mhtml.HtmlBody);
            Assert.Contains("erin@example.com", mhtml.HtmlBody);

            output = App.NewFolder();
            Loaded().Export("btnPDF", output);
            byte[] pdf = File.ReadAllBytes(Files(output, "Quarterly report*.pdf").Single());
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
        }

        [Fact]
        public void EachTgzHoldsTheMessagesOfItsOwnInputFile()
        {
            string output = App.NewFolder();
            TwoStores().Export("btnTGZ", output);
            string[] archives = Files(output, "*.tgz");
            Assert.Equal(2, archives.Length);
            foreach (string tgz in archives)
            {
                using (TarInputStream tar = new TarInputStream(new GZipInputStream(File.OpenRead(tgz)), Encoding.UTF8))
                {
                    var names = new System.Collections.Generic.List<string>();
                    for (TarEntry e = tar.GetNextEntry(); e != null; e = tar.GetNextEntry()) names.Add(e.Name);
                    Assert.Equal(12, names.Count(n => n.EndsWith(".eml")));
                    Assert.Contains(names, n => n.StartsWith("Inbox/Projects/Project Alpha kickoff"));
                }
            }
        }

        [Fact]
        public void ConvertWithNoOutputFolderShowsTheMessageAndStartsNothing()
        {
            MainForm form = Loaded();
            form.Get<ToolStripMenuItem>("btnEML").PerformClick();
            System.Threading.Thread click = new System.Threading.Thread(() => form.Call("btnConvert_Click", form, EventArgs.Empty));
            click.Start();
            App.Wait(() => App.CloseMessageBoxes() > 0);
            Assert.True(click.Join(10000));
            Assert.Null(form.Get<System.Threading.Thread>("ExportThread"));
        }
    }
}
