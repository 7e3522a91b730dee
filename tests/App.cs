/*
 * Drives MainForm through reflection, reaching its private fields by name and calling its event
 * handlers directly, as a user's clicks would. Open puts the flavour and file list into Program's
 * static fields, loads the form and runs the tick that opens the files. Select and Export then
 * join the worker threads the form starts so that results can be read afterwards. Test
 * parallelization is switched off for the whole assembly because every test writes the same static
 * Program fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OstFileExporter.Tests
{
    /// <summary>Drives MainForm the way a user does: its handlers, its controls, its worker threads.</summary>
    static class App
    {
        /// <summary>
        /// Covers public and non-public, instance and static members, so Get and Call reach the
        /// designer's private controls and private handlers alike.
        /// </summary>
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static string Sample(string name)
        {
            // Walks up from the test binary's folder through each parent, so the samples folder is
            // found however deep the build output sits; it throws once the root is passed.
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "samples", name)))
                    return Path.Combine(dir.FullName, "samples", name);
            throw new FileNotFoundException(name);
        }

        public static string NewFolder()
        {
            // Eight hex characters of a fresh GUID give each call its own folder, so exports from
            // different tests never mix.
            string path = Path.Combine(Path.GetTempPath(), "oste_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(path);
            return path;
        }

        public static T Get<T>(this MainForm form, string field)
        {
            // An unknown field name makes GetField return null, which fails here as a
            // NullReferenceException; a wrong T fails the cast.
            return (T)typeof(MainForm).GetField(field, Members).GetValue(form);
        }

        public static object Call(this MainForm form, string method, params object[] args)
        {
            // Exceptions thrown inside the handler reach the caller wrapped in a
            // TargetInvocationException.
            return typeof(MainForm).GetMethod(method, Members).Invoke(form, args);
        }

        /// <summary>Starts the form in a flavour and loads it; opens the files as the input dialog does.</summary>
        public static MainForm Open(string flavour, params string[] files)
        {
            // The flavour is stored before the form is built, so construction and load already see
            // it.
            Program.inputFileType = flavour;
            MainForm form = new MainForm();
            form.Call("Form1_Load", form, EventArgs.Empty);
            if (files.Length == 0) return form;
            // arrFiles is static and still holds the previous test's files, so it is cleared
            // before the new ones are added.
            Program.arrFiles.Clear();
            Program.arrFiles.AddRange(files);
            if (flavour == "nsf") Program.nsfInputFileName = files[0];
            Program.isToShow = true;
            // The tick handler is called directly instead of waiting for timer2 to fire; timer6
            // being switched off is then taken as the sign that loading has finished, with Wait's
            // 30-second limit.
            form.Call("timer2_Tick", form, EventArgs.Empty);
            Wait(() => !form.Get<System.Windows.Forms.Timer>("timer6").Enabled);
            return form;
        }

        public static TreeNode Node(this MainForm form, string text)
        {
            // First throws when no node has that text; if two nodes share a text, the earlier one
            // in pre-order wins.
            return Flatten(form.Get<TreeView>("tview").Nodes).First(n => n.Text == text);
        }

        static System.Collections.Generic.IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in Flatten(n.Nodes)) yield return c;
            }
        }

        /// <summary>Clicks a tree node and waits for the grid to be filled.</summary>
        public static DataGridView Select(this MainForm form, string text)
        {
            form.Call("treeViewLeftMenu_AfterSelect", form, new TreeViewEventArgs(form.Node(text)));
            // The nsf flavour fills the grid on AfterSelectThread and the others on MainThread; a
            // null thread means nothing was started and there is nothing to wait for.
            Thread worker = form.Get<Thread>(Program.inputFileType == "nsf" ? "AfterSelectThread" : "MainThread");
            if (worker != null) Assert.True(worker.Join(20000));
            return form.Get<DataGridView>("dataGridView1");
        }

        public static object Cell(this DataGridView grid, int row, string column)
        {
            return grid.Rows[row].Cells[column].Value;
        }

        /// <summary>Chooses the export type from the Export menu, sets the output folder and clicks Convert.</summary>
        public static void Export(this MainForm form, string menuItem, string output, Action<MainForm> options = null)
        {
            form.Get<ToolStripMenuItem>(menuItem).PerformClick();
            form.Get<TextBox>("txtOutput").Text = output;
            if (options != null) options(form);
            form.Call("btnConvert_Click", form, EventArgs.Empty);
            Thread worker = form.Get<Thread>("ExportThread");
            DateTime end = DateTime.Now.AddSeconds(120);
            // The export thread stays blocked on the closing message box, so boxes are closed on
            // every 100 ms poll until the thread ends or 120 seconds pass.
            while (!worker.Join(100))
            {
                CloseMessageBoxes();
                Assert.True(DateTime.Now < end, "the export did not finish");
            }
        }

        /// <summary>Closes the message boxes the program shows (the demo message at the end of every export).</summary>
        public static int CloseMessageBoxes()
        {
            int closed = 0;
            // Close is posted with BeginInvoke to run on the box's own thread; the count covers
            // closes that have been scheduled, not ones already done.
            foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                if (box.GetType().Name == "MessageBoxForm" && box.Visible && !box.IsDisposed)
                {
                    box.BeginInvoke(new Action(box.Close));
                    closed++;
                }
            return closed;
        }

        /// <summary>Reads an .emlx file: the message's byte count on the first line, the message, then a property list.</summary>
        public static MimeKit.MimeMessage Emlx(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            // Example: data starting "1234\n" gives eol 4 and length 1234, so the message is bytes
            // 5 to 1238 and the rest must begin with "<?xml".
            int eol = Array.IndexOf(data, (byte)'\n');
            int length = int.Parse(System.Text.Encoding.ASCII.GetString(data, 0, eol));
            Assert.StartsWith("<?xml", System.Text.Encoding.UTF8.GetString(data, eol + 1 + length, data.Length - eol - 1 - length));
            return MimeKit.MimeMessage.Load(new MemoryStream(data, eol + 1, length));
        }

        public static void Wait(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }
    }
}
