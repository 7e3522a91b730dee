/*
 * Tests the IMAP export screen against the dovecot fixture, which xUnit starts once for the class.
 * Login fills the connection fields and calls the authenticate handler synchronously, so
 * Program.isAuthenticated can be checked right afterwards. The upload is verified independently
 * with a MailKit client. The message-box steps click Convert on a separate thread and close the
 * boxes from the test thread, counting them to see how many the program raised.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MailKit;
using Xunit;

namespace OstFileExporter.Tests
{
    public class ImapTests : IClassFixture<ImapServer>
    {
        /// <summary>Fills the IMAP screen for the test server and clicks Authenticate.</summary>
        static void Login(MainForm form, string password)
        {
            // "IMAP" selects the generic host entry, so the host and port typed below are the ones
            // used.
            form.Get<ComboBox>("drpIMapHost").SelectedItem = "IMAP";
            form.Get<TextBox>("txtHost").Text = "127.0.0.1";
            form.Get<TextBox>("txtPort").Text = ImapServer.Port.ToString();
            form.Get<TextBox>("txtUName").Text = "tester";
            form.Get<TextBox>("txtPWD").Text = password;
            form.Call("AuthenticateIMAP_Click", form, EventArgs.Empty);
        }

        [Fact]
        public void LogsInListsTheFoldersAndUploadsIntoANewFolder()
        {
            MainForm form = App.Open("ost", App.Sample("mailbox.ost"));
            form.Node("Mailbox").Checked = false;
            form.Node("Inbox").Checked = true;
            // The output folder is left empty because the upload goes to the server; the options
            // below run after IMAP is chosen and before Convert.
            form.Export("btnIMAP", string.Empty, f =>
            {
                Login(f, "secret");
                Assert.True(Program.isAuthenticated);
                // A successful login fills drpFolders with the server's folders and preselects
                // INBOX.
                Assert.Equal("INBOX", f.Get<ComboBox>("drpFolders").SelectedItem);
                f.Get<CheckBox>("chkManual").Checked = true;
                f.Get<TextBox>("txtNewFolder").Text = "Imported";
            });

            using (MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient())
            {
                client.Connect("127.0.0.1", ImapServer.Port, MailKit.Security.SecureSocketOptions.None);
                client.Authenticate("tester", "secret");
                IMailFolder imported = client.GetFolder("Imported");
                imported.Open(FolderAccess.ReadOnly);
                // The count covers the items of Inbox and its ticked subfolder, all uploaded into
                // the new folder.
                Assert.Equal(4, imported.Count);
                // Fetch from 0 to -1 returns envelopes for every message in the folder.
                Assert.Contains(imported.Fetch(0, -1, MessageSummaryItems.Envelope), m => m.Envelope.Subject == "Quarterly report");
            }

            // The screen opened again has no folder list: Convert asks for the login again.
            form.Get<ToolStripMenuItem>("btnIMAP").PerformClick();
            Exception error = null;
            // Convert shows a modal message box that blocks its thread, so it runs on its own
            // thread while this one closes the box.
            System.Threading.Thread click = new System.Threading.Thread(() =>
            {
                try { form.Call("btnConvert_Click", form, EventArgs.Empty); }
                catch (Exception e) { error = e; }
            });
            click.Start();
            int boxes = 0;
            // Waiting ends when a box has been closed or the click thread has finished; exactly
            // one box is expected.
            App.Wait(() => (boxes += App.CloseMessageBoxes()) > 0 || !click.IsAlive);
            Assert.True(click.Join(10000));
            Assert.Null(error);
            Assert.Equal(1, boxes);
        }

        [Fact]
        public void AWrongPasswordIsRefusedAndConvertStillRefuses()
        {
            MainForm form = App.Open("ost", App.Sample("mailbox.ost"));
            form.Get<ToolStripMenuItem>("btnIMAP").PerformClick();
            // isAuthenticated is static and may still be true from the previous test.
            Program.isAuthenticated = false;
            // The refused login and the refused Convert each raise a box, so the wait is for two
            // closed boxes.
            System.Threading.Thread click = new System.Threading.Thread(() =>
            {
                Login(form, "wrong");
                form.Call("btnConvert_Click", form, EventArgs.Empty);
            });
            click.Start();
            int boxes = 0;
            App.Wait(() => (boxes += App.CloseMessageBoxes()) >= 2);
            Assert.True(click.Join(10000));
            Assert.False(Program.isAuthenticated);
            // A null ExportThread shows that Convert never started an export.
            Assert.Null(form.Get<System.Threading.Thread>("ExportThread"));
        }
    }
}
