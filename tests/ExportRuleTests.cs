/*
 * Checks the export filters, the file naming schemes and the demo limit by exporting only the
 * Inbox branch of a store to EML and inspecting the file names written. ExportInbox builds each
 * case: it opens the store, leaves only Inbox ticked, and lets the caller set options after the
 * output folder is set and before Convert is clicked. The names of the files written directly in
 * the Inbox output folder are then returned in sorted order. Subjects are recovered from those
 * names, so every assertion depends on the naming scheme in effect, which is index 0 (subject plus
 * an eight-hex ID) unless a test changes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace OstFileExporter.Tests
{
    /// <summary>The rules every store export rests on, seen through the EML export of the Inbox.</summary>
    public class ExportRuleTests
    {
        /// <summary>Exports only Inbox (and its subfolder) to EML; returns the file names written in Inbox.</summary>
        static string[] ExportInbox(Action<MainForm> options, string store = null)
        {
            // A null store means the sample mailbox.ost is used.
            MainForm form = App.Open("ost", store ?? App.Sample("mailbox.ost"));
            // Unticking the root clears the whole tree, since unticking a parent also unticks its
            // children, so ticking Inbox afterwards leaves only Inbox and its subfolder selected.
            form.Node("Mailbox").Checked = false;
            form.Node("Inbox").Checked = true;
            string output = App.NewFolder();
            form.Export("btnEML", output, options);
            // Exports go under a folder named after the store file, e.g. output/big.ost/Inbox;
            // GetFiles lists only that folder, so Projects' files are left out.
            string inbox = Path.Combine(output, Path.GetFileName(store ?? "mailbox.ost"), "Inbox");
            return Directory.GetFiles(inbox, "*.eml").Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        /// <summary>
        /// The filter trims and ignores case, so " re: " still begins "Re: Project plan"; every
        /// Inbox subject contains an "o", so Not Contains "o" keeps nothing.
        /// </summary>
        [Theory]
        [InlineData("Begins With", " re: ", "Re: Project plan")]
        [InlineData("Ends With", "FRIDAY", "Team lunch on Friday")]
        [InlineData("Contains", "REPORT", "Quarterly report")]
        [InlineData("Not Contains", "o", "")]
        [InlineData("Equals", "quarterly REPORT", "Quarterly report")]
        [InlineData("Not Equals", "quarterly report", "Re: Project plan|Team lunch on Friday")]
        public void SubjectFilterKeepsOnlyTheMatchingSubjectsIgnoringCase(string kind, string text, string expected)
        {
            string[] files = ExportInbox(f =>
            {
                f.Get<CheckBox>("chkSubjectFilter").Checked = true;
                f.Get<ComboBox>("drpSubjectFilter").SelectedItem = kind;
                f.Get<TextBox>("txtSubjectFilter").Text = text;
            });
            string[] subjects = expected == string.Empty ? new string[0] : expected.Split('|');
            Assert.Equal(subjects.Length, files.Length);
            // Colons become underscores in file names, so "Re: Project plan" is looked for as "Re_
            // Project plan".
            Assert.All(subjects, s => Assert.Contains(files, f => f.StartsWith(s.Replace(":", "_"))));
        }

        [Fact]
        public void DateFilterIncludesBothEndDays()
        {
            string[] files = ExportInbox(f =>
            {
                Assert.True(f.Get<CheckBox>("chkDateFilter").Enabled);
                f.Get<CheckBox>("chkDateFilter").Checked = true;
                Assert.True(f.Get<GroupBox>("grpDateFilter").Enabled);
                // The start falls at 23:00 on 5 March and the end at midnight on 10 April, yet
                // messages from both days are kept, so whole days are compared.
                f.Get<DateTimePicker>("dpStartDate").Value = new DateTime(2024, 3, 5, 23, 0, 0);
                f.Get<DateTimePicker>("dpEndDate").Value = new DateTime(2024, 4, 10, 0, 0, 0);
            });
            // Cutting at the last underscore removes the default scheme's ID, e.g. "Quarterly
            // report_1a2b3c4d.eml" gives "Quarterly report".
            Assert.Equal(new[] { "Quarterly report", "Team lunch on Friday" }, files.Select(n => n.Substring(0, n.LastIndexOf('_'))));
        }

        [Fact]
        public void IgnoreEmptyFolderLeavesTheEmptyFolderOut()
        {
            // Each setting gets a fresh form and output folder; Archive is the sample's empty
            // folder, while Sent Items must appear either way.
            foreach (bool ignore in new[] { true, false })
            {
                MainForm form = App.Open("ost", App.Sample("mailbox.ost"));
                string output = App.NewFolder();
                form.Export("btnEML", output, f => f.Get<CheckBox>("chkIgnoreEmpty").Checked = ignore);
                Assert.Equal(!ignore, Directory.Exists(Path.Combine(output, "mailbox.ost", "Archive")));
                Assert.True(Directory.Exists(Path.Combine(output, "mailbox.ost", "Sent Items")));
            }
        }

        [Fact]
        public void EachNamingSchemeNamesTheFileAsItSays()
        {
            // Entry i is the name expected from drpFileFormat index i for the message dated 5
            // March 2024; "########" marks the eight-hex ID.
            string[] expected =
            {
                "Quarterly report_########.eml",
                "Quarterly report_05-03-2024.eml",
                "Quarterly report_03-05-2024.eml",
                "Quarterly report_05-03-2024_1.eml",
                "Quarterly report_03-05-2024_1.eml",
                "ann@example.com_Quarterly report_05-03-2024.eml",
                "ann@example.com_Quarterly report_03-05-2024.eml",
                "Quarterly report_1.eml",
            };
            for (int scheme = 0; scheme < expected.Length; scheme++)
            {
                // Sender-first schemes begin with "ann", so the filter finds the Quarterly report
                // message under every scheme.
                string name = ExportInbox(f => f.Get<ComboBox>("drpFileFormat").SelectedIndex = scheme).First(n => n.StartsWith("Quarterly") || n.StartsWith("ann"));
                Assert.Matches("^" + expected[scheme].Replace("########", "[0-9a-f]{8}").Replace(".", "\\.") + "$", name);
            }
        }

        [Fact]
        public void DemoBuildExportsTheFirstTenItemsOfEachFolderWithoutOverwriting()
        {
            StringBuilder store = new StringBuilder("<folder name=\"Mailbox\" class=\"\"><folder name=\"Inbox\" class=\"IPF.Note\">");
            // The day is i % 9 + 1, so items 1 to 10 fall on days 02 to 09, then 01, then 02
            // again; only items 1 and 10 share a date.
            for (int i = 1; i <= 12; i++)
                store.Append("<item class=\"IPM.Note\"><mime>From: a@x.com\nSubject: Same\nDate: Mon, 0" + (i % 9 + 1) + " Jan 2024 10:00:00 +0000\n\nItem " + i + "\n</mime></item>");
            store.Append("</folder></folder>");
            string path = Path.Combine(App.NewFolder(), "big.ost");
            File.WriteAllText(path, store.ToString());

            // Scheme 1 names files subject_dd-MM-yyyy, so items 1 and 10 clash on Same_02-01-2024;
            // the second gets "(1)" instead of overwriting, and items 11 and 12 are not exported.
            string[] files = ExportInbox(f => f.Get<ComboBox>("drpFileFormat").SelectedIndex = 1, path);
            Assert.Equal(10, files.Length);
            Assert.Contains("Same_02-01-2024(1).eml", files);
        }
    }
}
