/*
 * Manages license-gated export buttons, sets up the form, loads mailbox files into the folder tree
 * and reads the folder the user selects. Form1_Load reads and applies license plans when not in
 * demo mode, then adapts labels to the input type and fills the file-name format list. OpenPSTFile
 * clears the tree and starts CreateTreeView on a background thread, which opens each file and
 * hands UI work to the Invoke-based helpers (AddTreeNode, DisplayTV, DisplayPIC, DisplayPanel).
 * Selecting a node splits its path into file and folder, reopens the file into the shared Mypst,
 * walks to the folder and starts MainThread to bind the grid. Mypst, MainThread, crawlNode,
 * crawlFileName and crawlFolder are the state these steps pass between them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Aspose;
using NReco.PdfGenerator;
using Aspose.Email;
using System.Threading;



using System.Threading.Tasks;

using System.Net.NetworkInformation;

using Aspose.Email.Storage.Pst;


using Aspose.Email.Mime;
using Aspose.Email.Imap;


using Domino;



namespace OstFileExporter
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Messages for the current selection; cleared when a new tree node is selected.
        /// </summary>
        List<MailMessage> lstMail = new List<MailMessage>();

        ArrayList arrFiles = new ArrayList();

        /// <summary>
        /// Display name of the root folder of the file most recently loaded by CreateTreeView.
        /// </summary>
        string ParentFolder = null;

        /// <summary>
        /// Thread that binds the grid for the selected folder; aborted by btnAddFile_Click and by
        /// each new selection before a new one starts.
        /// </summary>
        Thread MainThread = null;

        List<FolderInfoClass> lstFolderInfo = new List<FolderInfoClass>();

        /// <summary>
        /// Full paths of folders MakeTV treats as mail folders; nothing in this code clears it, so
        /// it keeps paths from every file loaded.
        /// </summary>
        ArrayList arrMailsFolder = new ArrayList();

        /// <summary>
        /// Root folder of the file CreateTreeView is currently loading.
        /// </summary>
        Aspose.Email.Storage.Pst.FolderInfo mainFolderGlobal = null;

        /// <summary>
        /// Root-folder child node last added by AddTreeNode; CreateTreeView passes it to MakeTV as
        /// the parent for that file's subfolders.
        /// </summary>
        TreeNode crawlNode = null;

        /// <summary>
        /// One placeholder PstFolder per subfolder of the file being loaded, filled by
        /// MakeArrayList and read by showArrayList.
        /// </summary>
        ArrayList arrFolderColl = new ArrayList();

        /// <summary>
        /// Store path and folder path taken from the selected node's full path; ReadTreeViewItem
        /// reads both.
        /// </summary>
        String crawlFileName = string.Empty;

        String crawlFolder = string.Empty;

        /// <summary>
        /// Thread for NSF selections; each new selection aborts the previous one first.
        /// </summary>
        Thread AfterSelectThread = null;

        /// <summary>
        /// Store opened by ReadTreeViewItem and left open for the grid thread; disposed on the next
        /// selection or when files are added again.
        /// </summary>
        PersonalStorage Mypst = null;
        Aspose.Email.Storage.Pst.FolderInfo Global_folderInfo = null;

        String MHeader = string.Empty;
        String MPreview = string.Empty;

        bool show = false;

        /// <summary>
        /// Reset to -2 by btnAddFile_Click and before each folder read.
        /// </summary>
        int intAllCount = -2;

        String LBL_Additional_Information = string.Empty;

        String OutputLocationLogs = string.Empty;

        string outputFileFormat = string.Empty;

        PersonalStorage pst = null;

        Aspose.Email.Storage.Mbox.MboxStorageWriter writerSingle = null;

        string SpecialFolder = Path.GetTempPath();
        string TopFolder1 = string.Empty;

        int incr = 0;
        String OutputLocation = string.Empty;

        System.Text.StringBuilder SBContact = null;

        String TGZ_Extract_Path = string.Empty;

        string secondFolder = string.Empty;
        string firstFolder = string.Empty;

        string DFolder = string.Empty;



        NotesSession m_session = null;
        NotesDatabase dbMail = null;
        NotesDatabase dbContact = null;
        string NodeValue = string.Empty;
        NotesRichTextItem BODY = null;
        bool isSMTP = false;
        string gBody = string.Empty;
        NotesSession m_session_1 = null;

        List<string> paths = new List<string>();

        public NotesDatabase dbLOTUS = null;
        public NotesDatabase dbLOTUS_1 = null;

        ArrayList arrDUP = new ArrayList();

        int incrTotal = 0;
        int totLen = 0;

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the Aspose.Email license from a file named Aspose.Email.lic; any failure is
        /// swallowed so the form keeps loading.
        /// </summary>
        private void ReadEncodedLicenceRead()
        {
            try
            {

                Aspose.Email.License License = new Aspose.Email.License();
                License.SetLicense("Aspose.Email.lic");
            }
            catch
            {
            }
        }



        public String GPSTName
        {
            get { return gpstName; }
            set { gpstName = value; }
        }

        public String OldGPSTName
        {
            get { return oldGpstName; }
            set { oldGpstName = value; }
        }

        /// <summary>
        /// Disables all export buttons, then enables each one a purchased plan allows, in bold with
        /// a dark slate gray color. Plans are matched by suffix and, for HTML and MHTML, by first
        /// letter. A plan ending "all" enables every button; one ending "enter" enables PST, EML,
        /// EMLx, MSG, MBOX and HTML, but not MHTML, IMAP, TGZ, PDF or NSF. Any exception leaves
        /// buttons as they stood when it was thrown.
        /// </summary>
        private void checkLicense()
        {
            try
            {
              
                if (!Program.isDemo)
                {
                    btnPST.Enabled = false;
                    btnEMLx.Enabled = false;
                    btnEML.Enabled = false;
                    btnMSG.Enabled = false;
                    btnMBOX.Enabled = false;
                    btnNSF.Enabled = false;
                    btnHTML.Enabled = false;
                    btnMHTML.Enabled = false;
                    btnTGZ.Enabled = false;
                    btnIMAP.Enabled = false;

                    btnPDF.Enabled = false;

                    // One bold copy of the PST button's font, given to every button that gets
                    // enabled.
                    System.Drawing.Font xx = new Font(btnPST.Font.Name, btnPST.Font.Size, FontStyle.Bold);
                    foreach (string AvailablePlans in Program.arrPurchasedLicense)
                    {
                        // Buttons are only ever switched on inside the loop, so a button stays
                        // enabled once any plan allows it, whatever the order of plans.
                        if ((AvailablePlans.EndsWith("pst") || (AvailablePlans.EndsWith("all") || (AvailablePlans.EndsWith("enter")))))
                        {
                            btnPST.Enabled = true;
                            btnPST.ForeColor = Color.DarkSlateGray;
                            btnPST.Font = xx;
                        }
                        if ((AvailablePlans.EndsWith("eml") || (AvailablePlans.EndsWith("all") || (AvailablePlans.EndsWith("enter")))))
                        {
                            btnEML.Enabled = true;
                            btnEML.ForeColor = Color.DarkSlateGray;
                            btnEML.Font = xx;
                        }
                        
                        // A plan ending "emlx" does not end with "eml", so the EML and EMLx
                        // buttons are unlocked separately.
                        if ((AvailablePlans.EndsWith("emlx") || (AvailablePlans.EndsWith("all") || (AvailablePlans.EndsWith("enter")))))
                        {
                            btnEMLx.Enabled = true;
                            btnEMLx.ForeColor = Color.DarkSlateGray;
                            btnEMLx.Font = xx;
                        }

                        if ((AvailablePlans.EndsWith("msg") || (AvailablePlans.EndsWith("all") || (AvailablePlans.EndsWith("enter")))))
                        {
                            btnMSG.Enabled = true;
                            btnMSG.ForeColor = Color.DarkSlateGray;
                            btnMSG.Font = xx;
                        }



                        if ((AvailablePlans.EndsWith("mbox") || (AvailablePlans.EndsWith("all") || (AvailablePlans.EndsWith("enter")))))
                        {
                            btnMBOX.Enabled = true;
                            btnMBOX.ForeColor = Color.DarkSlateGray;
                            btnMBOX.Font = xx;

                        }


                        // Needs both the suffix and the leading "x" unless the plan is "all" or
                        // "enter". A plan ending "mhtml" also ends with "html", so if it starts
                        // with "x" it passes this test too.
                        if (((AvailablePlans.EndsWith("html") && AvailablePlans.StartsWith("x")) || AvailablePlans.EndsWith("all") || AvailablePlans.EndsWith("enter")))
                        {
                            btnHTML.Enabled = true;
                            btnHTML.ForeColor = Color.DarkSlateGray;
                            btnHTML.Font = xx;
                        }

                        // MHTML needs a leading "y" plus the suffix, or an "all" plan.
                        if (((AvailablePlans.EndsWith("mhtml") && AvailablePlans.StartsWith("y")) || AvailablePlans.EndsWith("all")))
                        {
                            btnMHTML.Enabled = true;
                            btnMHTML.ForeColor = Color.DarkSlateGray;
                            btnMHTML.Font = xx;
                        }
                        if ((AvailablePlans.EndsWith("imap") || AvailablePlans.EndsWith("all")))
                        {
                            btnIMAP.Enabled = true;
                            btnIMAP.ForeColor = Color.DarkSlateGray;
                            btnIMAP.Font = xx;
                        }

                        if ((AvailablePlans.EndsWith("tgz") || AvailablePlans.EndsWith("all")))
                        {
                            btnTGZ.Enabled = true;
                            btnTGZ.ForeColor = Color.DarkSlateGray;
                            btnTGZ.Font = xx;

                        }
                        if ((AvailablePlans.EndsWith("pdf") || AvailablePlans.EndsWith("all")))
                        {
                            btnPDF.Enabled = true;
                            btnPDF.ForeColor = Color.DarkSlateGray;
                            btnPDF.Font = xx;
                        }


                        if ((AvailablePlans.EndsWith("nsf") || AvailablePlans.EndsWith("all")))
                        {
                            btnNSF.Enabled = true;
                            btnNSF.ForeColor = Color.DarkSlateGray;
                            btnNSF.Font = xx;
                        }
                    }
                }

            }

            catch
            {
            }
        }

        /// <summary>
        /// Builds the list of license keys valid for the current input type, then reads the stored
        /// plan file for that type and keeps every decrypted line that matches one of those keys.
        /// The result in Program.arrPurchasedLicense is what checkLicense uses to enable buttons.
        /// </summary>
        private void ReadLic()
        {
            Program.arrLicKeys.Clear();

            // OST input accepts 13 keys, including a PST key. Any other input type gets a separate
            // set of 12 without a PST key.
            if (Program.inputFileType.ToUpper() == "OST")
            {
                Program.arrLicKeys.Add(Program.LicenseAll);
                Program.arrLicKeys.Add(Program.LicenseEnterprise);
                Program.arrLicKeys.Add(Program.LicenseEML);
                Program.arrLicKeys.Add(Program.LicenseEMLX);
                Program.arrLicKeys.Add(Program.LicenseMSG);

                Program.arrLicKeys.Add(Program.LicenseMBOX);
                Program.arrLicKeys.Add(Program.LicenseNSF);
                Program.arrLicKeys.Add(Program.LicenseTGZ);
                Program.arrLicKeys.Add(Program.LicenseHTML);

                Program.arrLicKeys.Add(Program.LicenseMHTML);
                Program.arrLicKeys.Add(Program.LicensePDF);
                Program.arrLicKeys.Add(Program.LicensePST);
                Program.arrLicKeys.Add(Program.LicenseIMAP);

            }
            else
            {
                Program.arrLicKeys.Add(Program.LicenseAll_PST);
                Program.arrLicKeys.Add(Program.LicenseEnterprise_PST);
                Program.arrLicKeys.Add(Program.LicenseEML_PST);
                Program.arrLicKeys.Add(Program.LicenseEMLX_PST);
                Program.arrLicKeys.Add(Program.LicenseMSG_PST);

                Program.arrLicKeys.Add(Program.LicenseMBOX_PST);
                Program.arrLicKeys.Add(Program.LicenseNSF_PST);
                Program.arrLicKeys.Add(Program.LicenseTGZ_PST);
                Program.arrLicKeys.Add(Program.LicenseHTML_PST);

                Program.arrLicKeys.Add(Program.LicenseMHTML_PST);
                Program.arrLicKeys.Add(Program.LicensePDF_PST);

                Program.arrLicKeys.Add(Program.LicenseIMAP_PST);
            }

            // Cleared before reading, so plans from an earlier call never carry over.
            Program.arrPurchasedLicense.Clear();


            string FileFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            String NewFolderPath = FileFolder + "\\_softlic";
            // Collapses doubled backslashes, so joining never produces "\\" in the path.
            NewFolderPath = NewFolderPath.Replace("\\\\", "\\");
            bool blf = Directory.Exists(NewFolderPath);

            // One plan file per input type, named after it in lower case; for "ost" it is ost.db
            // inside the _softlic folder.
            string path2 = NewFolderPath + "\\" + Program.inputFileType.ToLower() + ".db";
            path2 = path2.Replace("\\\\", "\\");

            // Recorded even if the folder or file does not exist yet.
            Program.licFileName = path2;

            if (blf) blf = File.Exists(path2);
            if (blf)
            {
                // Each line of the file is one encrypted plan; an empty file yields no plans.
                string[] AvailablePlansEncrypted = File.ReadAllLines(path2);
                if (AvailablePlansEncrypted.Length == 0)
                    blf = false;
                else
                {
                    blf = false;

                    string AvailablePlans;
                    foreach (string AvailablePlansEncrypted1 in AvailablePlansEncrypted)
                    {
                        AvailablePlans = AvailablePlansEncrypted1;
                        try
                        {
                            // A line that fails to decrypt throws, and the empty catch skips it,
                            // so one bad line does not stop the others.
                            string DecrptAvailablePlans = Program.DecryptString(Program.EncryptText, AvailablePlans);

                            // Keeps a decrypted plan only if it is not already listed and is a key
                            // known for this input type. Duplicates and unknown values are
                            // dropped.
                            if (!Program.arrPurchasedLicense.Contains(DecrptAvailablePlans))
                            {
                                if (Program.arrLicKeys.Contains(DecrptAvailablePlans))
                                    Program.arrPurchasedLicense.Add(DecrptAvailablePlans);
                            }
                            blf = true;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Applies licensing, adapts captions to the input type, resets the preview labels and
        /// fills the format lists. All of it runs inside one try, so an exception stops the
        /// remaining steps, including onLoad, without any message.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                // Licensed builds read and apply plans. The demo build leaves the designer's
                // button states, retitles the form and hides the activation button with its
                // separator.
                if (!Program.isDemo)
                {
                    ReadLic();
                    checkLicense();
                }
                else
                {
                    this.Text = "SolvoTix OST Converter - Demo Version";

                    btnActivateNewFeature.Visible = false;
                    toolStripSeparator1.Visible = false;

                }


                // For PST input the PST export button is hidden and the open dialog accepts only
                // .pst files.
                if (Program.inputFileType.ToUpper() == "PST")
                {
                    btnPST.Visible = false;
                    openFileDialog1.Filter = "Personal Storage File (*.pst)|*.pst";

                }

                // Swaps " OST " for the upper-cased input type. The surrounding spaces must be
                // present, so the word is only replaced between spaces. This runs after the demo
                // title is set, so "... OST Converter - Demo Version" becomes "... PST Converter -
                // Demo Version" for PST input.
                this.Text = this.Text.Replace(" OST ", " " + Program.inputFileType.ToUpper() + " ");
                grpFolder.Text = grpFolder.Text.Replace(" OST ", " " + Program.inputFileType.ToUpper() + " ");

                lblMBOX.Text = lblMBOX.Text.Replace(" OST ", " " + Program.inputFileType.ToUpper() + " ");
                lblMBOX1.Text = lblMBOX1.Text.Replace(" OST ", " " + Program.inputFileType.ToUpper() + " ");

                tview.Nodes[0].Text = tview.Nodes[0].Text.Replace(" OST ", " " + Program.inputFileType.ToUpper() + " ");

                this.MinimumSize = new System.Drawing.Size(800, 600);

                splitContainer2.Panel2Collapsed = false;
                splitContainer2.Panel1Collapsed = false;

                ReadEncodedLicenceRead();

                lblDate.Text = string.Empty;
                lblTo.Text = "To:-?";
                lblFrom.Text = "Email Address:-?";
                lblSubject.Text = "Subject:-?";

                drpIMapHost.SelectedIndex = 0;

                // Compared exactly with lowercase "nsf", unlike the upper-cased checks above. NSF
                // input hides the TGZ, IMAP and NSF exports and both filters.
                if (Program.inputFileType == "nsf")
                {
                        btnTGZ.Visible = false;
                        btnIMAP.Visible = false;
                        btnNSF.Visible = false;

                        grpDateFilter.Visible = false;
                        grpSubjectFilter.Visible = false;
                        chkDateFilter.Visible = false;
                        chkSubjectFilter.Visible = false;
                }

                onLoad();
        
              
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the file-name format drop-down and maps each display text to the key stored in
        /// Program.hashPST, then selects the first entry of each list.
        /// </summary>
        private void onLoad()
        {
            // Cleared first so that re-adding the same display texts as keys cannot collide with
            // entries already there.
            Program.hashPST.Clear();
     
            string ChoiceSubjectID = "Subject + Unique ID";
            drpFileFormat.Items.Add(ChoiceSubjectID);
            Program.hashPST.Add(ChoiceSubjectID, "Subject_ID");

            string ChoiceSubDate1 = "Subject + Date (dd-mm-yyyy)";
            drpFileFormat.Items.Add(ChoiceSubDate1);
            Program.hashPST.Add(ChoiceSubDate1, "Subject_Date1");

            string ChoiceSubDate2 = "Subject + Date (mm-dd-yyyy)";
            drpFileFormat.Items.Add(ChoiceSubDate2);
            Program.hashPST.Add(ChoiceSubDate2, "Subject_Date2");

            string ChoiceSubjectDate1Auto = "Subject + Date (dd-mm-yyyy) + Auto Incremental Value";

            drpFileFormat.Items.Add(ChoiceSubjectDate1Auto);
            Program.hashPST.Add(ChoiceSubjectDate1Auto, "Subject_Date1_Auto");

            string ChoiceSubjectDate2Auto = "Subject + Date(mm-dd-yyyy) + Auto Incremental Value";

            drpFileFormat.Items.Add(ChoiceSubjectDate2Auto);
            Program.hashPST.Add(ChoiceSubjectDate2Auto, "Subject_Date2_Auto");

            string ChoiceFromSubjectDate1 = "From + Subject + Date (dd-mm-yyyy)";
            drpFileFormat.Items.Add(ChoiceFromSubjectDate1);
            Program.hashPST.Add(ChoiceFromSubjectDate1, "From_Subject_Date1");

            string ChoiceFromSubjectDate2 = "From + Subject + Date (mm-dd-yyyy)";
            drpFileFormat.Items.Add(ChoiceFromSubjectDate2);
            Program.hashPST.Add(ChoiceFromSubjectDate2, "From_Subject_Date2");

            string ChoiceAutoIncrement = "Subject + Auto Incremental Value";
            drpFileFormat.Items.Add(ChoiceAutoIncrement);
            Program.hashPST.Add(ChoiceAutoIncrement, "Subject_Auto");

            // Index 0 is "Subject + Unique ID", the first entry added above.
            drpFileFormat.SelectedIndex = 0;

            drpSubjectFilter.Items.Add("Contains");

            drpSubjectFilter.SelectedIndex = 0;
        }

        /// <summary>
        /// Stops any running grid thread, closes the open store and starts timer1 with show set to
        /// false. Each step has its own try, so a failure in one (such as a null thread or store on
        /// first use) does not skip the rest.
        /// </summary>
        private void btnAddFile_Click(object sender, EventArgs e)
        {
            try
            {
                intAllCount = -2;

                lstFolderInfo.Clear();

                try
                {
                    // On the first click MainThread is still null; the exception is caught and
                    // ignored.
                    MainThread.Abort();
                }
                catch
                { }

                try
                {
                    // Mypst may be null or already disposed; either case is caught and the
                    // reference is cleared next.
                    Mypst.Dispose();
                }
                catch
                { }

                try
                {
                    Mypst = null;
                }
                catch
                { }

                try
                {
                    show = false;
                    timer1.Enabled = true;
                }
                catch
                { }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Empties the tree on the calling thread, then loads every file in Program.arrFiles on a
        /// new thread so the form stays responsive.
        /// </summary>
        private void OpenPSTFile()
        {
            try
            {
                tview.Nodes.Clear();

                Thread loaderThread = new Thread(new ThreadStart(CreateTreeView));
                loaderThread.Start();
            }
            catch
            {
            }
        }

        // New Delegate
        private delegate void _AddTreeNode(string fileName, string RootFolder);

        // Thread Safe
        private void AddTreeNode(string fileName, string RootFolder)
        {
            try
            {

                // access UI Thread Control

                if (tview.InvokeRequired)
                {
                    // Called from the loader thread; Invoke runs this same method on the UI thread
                    // and waits for it to finish.
                    _AddTreeNode delFrm1 = new _AddTreeNode(AddTreeNode);
                    this.Invoke(delFrm1, new object[] { fileName, RootFolder });
                }
                else
                {
                    lblFileName.Text = fileName;

                    // An empty root display name would give an unlabeled node, so a fixed label is
                    // used. ReadTreeViewItem skips this label when it walks the path.
                    if (string.IsNullOrEmpty(RootFolder))
                        RootFolder = "Root Folder";

                    // The top node's key and text are both the file path with the input-type
                    // extension; AfterSelect splits the node path on that extension.
                    TreeNode tNode = tview.Nodes.Add(fileName, fileName);

                    // Sets crawlNode, which CreateTreeView then hands to MakeTV, so this must
                    // finish before DisplayTV(1) runs for the same file.
                    crawlNode = tNode.Nodes.Add(fileName, RootFolder);

                    crawlNode.ImageIndex = 7;
                    crawlNode.SelectedImageIndex = 7;

                }
            }
            catch
            {
            }
        }

        private delegate void _DisplayPIC(int Index);

        /// <summary>
        /// Index 1 shows the folder group. Any other value hides it, stops timer6, hides the
        /// loading label, and checks every top-level node and its children through
        /// CheckTreeViewNode. Calls from worker threads are marshalled to the UI thread.
        /// </summary>
        private void DisplayPIC(int Index)
        {
            try
            {

                // access UI Thread Control

                if (grpFolder.InvokeRequired)
                {
                    _DisplayPIC delFrm2 = new _DisplayPIC(DisplayPIC);
                    this.Invoke(delFrm2, new object[] { Index });
                }
                else
                {

                    if (Index == 1)
                    {
                        grpFolder.Visible = true;
                    }
                    else
                    {

                        grpFolder.Visible = false;

                        timer6.Enabled = false;
                        lblLoad.Visible = false;

                        foreach (TreeNode node2 in tview.Nodes)
                        {
                            node2.Checked = true;
                            CheckTreeViewNode(node2, true);
                        }

                    }
                }
            }
            catch
            {
            }
        }

        private delegate void _DisplayPanel(int Index);

        /// <summary>
        /// Shows the wait panel for index 1 and hides it for any other value, marshalling to the UI
        /// thread when needed.
        /// </summary>
        private void DisplayPanel(int Index)
        {
            try
            {
                // access UI Thread Control

                if (pnlWait1.InvokeRequired)
                {
                    _DisplayPanel delFrm2 = new _DisplayPanel(DisplayPanel);
                    this.Invoke(delFrm2, new object[] { Index });
                }
                else
                {


                    if (Index == 1)
                    {
                        pnlWait1.Visible = true;
                    }
                    else
                    {
                        pnlWait1.Visible = false;
                    }
                }
            }

            catch
            { }
        }

        private delegate void _DisplayTV(int Index, Aspose.Email.Storage.Pst.FolderInfo mainFolder, TreeNode tNode, string FFileName);

        /// <summary>
        /// Index 1 builds the subfolder nodes under tNode on the UI thread. Any other value expands
        /// the whole tree, selects and checks the first top-level node and gives the tree focus.
        /// </summary>
        private void DisplayTV(int Index, Aspose.Email.Storage.Pst.FolderInfo mainFolder, TreeNode tNode, string FFileName)
        {
            try
            {
                // access UI Thread Control
                if (tview.InvokeRequired)
                {
                    _DisplayTV delFrm3 = new _DisplayTV(DisplayTV);
                    this.Invoke(delFrm3, new object[] { Index, mainFolder, tNode, FFileName });
                }


                else
                {
                    if (Index == 1)
                    {
                        MakeTV(mainFolder, tNode, FFileName);

                    }
                    else
                    {
                        tview.ExpandAll();
                        tview.SelectedNode = tview.Nodes[0];
                        tview.Focus();
                        tview.Nodes[0].Checked = true;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads every queued file into the tree, one at a time, on the loader thread. NSF files go
        /// to OPENFILE. Every other file is opened as a personal storage, its folders are collected
        /// as placeholders and added as nodes under a file node, and the tree is expanded. After
        /// all files, DisplayPIC(0) hides the folder group and checks every node.
        /// </summary>
        public void CreateTreeView()
        {
            // The loader keeps its own store: Mypst belongs to the folder reads started from the
            // tree, which may run while later files are still being loaded.
            PersonalStorage treePst = null;
            try
            {
                foreach (string fileName in Program.arrFiles)
                {
                   

                    // The extension test is case-insensitive here, because the name is lowered
                    // first.
                    if (fileName.ToLower().EndsWith(".nsf"))
                    {
                      GlobalNSFFileName  =  fileName;
                      OPENFILE();
                    }
                    else
                    {
                        try
                        {
                            try
                            {
                                // The previous file's store is disposed before the next is opened,
                                // so the loader holds at most one open store.
                                if (treePst != null)
                                    treePst.Dispose();
                            }

                            catch
                            {
                            }


                            try
                            {
                                treePst = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(fileName);
                            }
                            catch
                            {
                                treePst = null;
                            }


                            // If FromFile failed, treePst is null here. The dereference throws, and
                            // the catch below skips this file and moves on to the next.
                            ParentFolder = treePst.RootFolder.DisplayName;
                            mainFolderGlobal = treePst.RootFolder;


                            // The node label uses the input type as its extension, lowered:
                            // "C:\mail\box.OST" with type "ost" becomes "C:\mail\box.ost".
                            // AfterSelect relies on this exact text when it splits node paths.
                            String FFileName = Path.ChangeExtension(fileName, "." + Program.inputFileType.ToLower());
                            // Cleared per file, so showArrayList only ever sees placeholders for
                            // the file being loaded.
                            arrFolderColl.Clear();
                            MakeArrayList(mainFolderGlobal, fileName);

                            // Must run before DisplayTV(1), because it sets crawlNode, the parent
                            // node that MakeTV fills.
                            AddTreeNode(FFileName, mainFolderGlobal.DisplayName);
                            showArrayList(fileName);

                            // The tree is filled first, then expanded and the first node selected,
                            // then the folder group is shown.
                            DisplayTV(1, mainFolderGlobal, crawlNode, FFileName);

                            DisplayTV(2, mainFolderGlobal, crawlNode, string.Empty);

                            DisplayPIC(1);

                            showArrayList(fileName);
                        }
                        catch
                        {
                        }

                    }
                }
            }
            catch
            {
            }

            try
            {
                // Disposes the last opened store after all files. Folder reads reopen the file
                // into Mypst, so they do not depend on this one.
                if (treePst != null)
                    treePst.Dispose();
            }
            catch
            {
            }
       
            // Runs even when loading failed, so the folder group is hidden and the loading label
            // stopped.
            DisplayPIC(0);

        }

       

        /// <summary>
        /// Adds one node per subfolder under tNode, recursing depth-first, and runs on the UI
        /// thread through DisplayTV. Each node's key is the folder's full path and its text the
        /// display name. A folder that throws is skipped and its siblings still load.
        /// </summary>
        public void MakeTV(Aspose.Email.Storage.Pst.FolderInfo mainFolder, TreeNode tNode, String FFileName)
        {
            try
            {
                int FolderContentCount;
                TreeNode ftNode;


                foreach (Aspose.Email.Storage.Pst.FolderInfo subFolder in mainFolder.GetSubFolders())
                {
                    FolderContentCount = subFolder.ContentCount;

                    try
                    {
                        ftNode = null;

                        // Folders that hold items are shown in bold; empty ones use the tree's
                        // regular font.
                        if (FolderContentCount > 0)
                        {
                            ftNode = tNode.Nodes.Add(subFolder.RetrieveFullPath(), subFolder.DisplayName);
                            ftNode.NodeFont = new System.Drawing.Font(tview.Font, System.Drawing.FontStyle.Bold);
                        }
                        else
                        {
                            ftNode = tNode.Nodes.Add(subFolder.RetrieveFullPath(), subFolder.DisplayName);
                        }

                        lblFolderName.Text = subFolder.DisplayName;

                        // Icons come from the folder's container class, compared exactly: contact
                        // 1, appointment 2, task 3, journal 4, sticky note 5. A name containing
                        // "rss" gives 6, and anything else 0.
                        if (subFolder.ContainerClass == "IPF.Contact")
                        {
                            ftNode.ImageIndex = 1;
                        }
                        else if (subFolder.ContainerClass == "IPF.Appointment")
                        {
                            ftNode.ImageIndex = 2;
                        }

                        else if (subFolder.ContainerClass == "IPF.Task")
                        {
                            ftNode.ImageIndex = 3;
                        }

                        else if (subFolder.ContainerClass == "IPF.Journal")
                        {
                            ftNode.ImageIndex = 4;
                        }

                        else if (subFolder.ContainerClass == "IPF.StickyNote")
                        {
                            ftNode.ImageIndex = 5;
                        }

                        else if (subFolder.DisplayName.ToLower().Trim().Contains("rss"))
                        {
                            ftNode.ImageIndex = 6;
                        }

                        else
                        {
                            // Only folders that reach this final branch are recorded as mail
                            // folders.
                            ftNode.ImageIndex = 0;

                            arrMailsFolder.Add(subFolder.RetrieveFullPath());
                        }

                        // Recursion happens only when there are subfolders.
                        if (subFolder.GetSubFolders().Count > 0)
                        {
                            lblFolderName.Text = subFolder.DisplayName;

                            MakeTV(subFolder, ftNode, FFileName);
                        }

                    }

                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Calls showFolder for each placeholder of the given file, repeated several times.
        /// </summary>
        public void showArrayList(String FFileName)
        {
            int MXLoop = 2;

            // Fewer than 50 placeholders sets MXLoop to 3, otherwise it stays 2.
            if (arrFolderColl.Count < 50)
                MXLoop = 3;
            else if (arrFolderColl.Count < 30)
                MXLoop = 5;


            // The bound is inclusive, so MXLoop 3 gives four passes: 10 placeholders mean 40
            // showFolder calls. MXLoop 2 gives three passes.
            for (int i = 0; i <= MXLoop; i++)
            {
                foreach (PstFolder fdr in arrFolderColl)
                {
                    if (fdr.fileName == FFileName)
                        showFolder(fdr);
                }
            }

        }

        /// <summary>
        /// Walks the folder hierarchy depth-first and adds one placeholder per subfolder at every
        /// level, each tagged with the file name so showArrayList can match it.
        /// </summary>
        public void MakeArrayList(Aspose.Email.Storage.Pst.FolderInfo mainFolder, String FFileName)
        {
            try
            {
                PstFolder finfo;

                foreach (Aspose.Email.Storage.Pst.FolderInfo subFolder in mainFolder.GetSubFolders())
                {
                    try
                    {
                        finfo = new PstFolder();
                        finfo.fileName = FFileName;
                        // The placeholder only carries a loading message built from the display
                        // name, not the folder itself.
                        finfo.folderName = "Loading...." + subFolder.DisplayName + "...please wait...";

                        arrFolderColl.Add(finfo);
                        if (subFolder.GetSubFolders().Count > 0)
                        {
                            MakeArrayList(subFolder, FFileName);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// For NSF input, restarts the NSF reader thread with the selected node's key. For other
        /// input, derives the store path and folder path from the node's full path, shows the wait
        /// panel, stops the previous grid thread and reads the folder.
        /// </summary>
        private void treeViewLeftMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (Program.inputFileType == "nsf")
            {
                NodeValue = e.Node.Name.Trim();

                try
                {
                    // Null on the first NSF selection; the exception is caught and ignored.
                    AfterSelectThread.Abort();
                }
                catch
                { }

                AfterSelectThread = new Thread(new ThreadStart(AfterSelect));
                AfterSelectThread.Start();
            }
            else
            {
                try
                {
                    // The full path joins node texts with backslashes, for example
                    // "D:\x\box.pst\Top\Inbox".
                    string AfFullPath = e.Node.FullPath.Trim();

                    String[] stringSeparators = new string[] { "." + Program.inputFileType.ToLower() };
                    string[] result = AfFullPath.Split(stringSeparators, StringSplitOptions.None);

                    // Splitting on ".pst" gives "D:\x\box" and "\Top\Inbox", so the store path is
                    // "D:\x\box.pst" and the folder "\Top\Inbox". Only the first two pieces are
                    // used if the extension text appears again.
                    crawlFileName = result[0].Trim() + "." + Program.inputFileType.ToLower();
                    // Selecting the file node itself yields an empty second piece, so the folder
                    // path is empty.
                    crawlFolder = result[1].Trim();

                    try
                    {

                        try
                        {
                            DisplayPanel(1);
                        }
                        catch
                        {
                            try
                            {
                                DisplayPanel(1);
                            }
                            catch
                            {
                            }
                        }

                        // If MainThread is still null, this throws and the catch hides the wait
                        // panel. ClearGrid and lstMail.Clear are then skipped for that selection.
                        MainThread.Abort();

                        ClearGrid();

                        lstMail.Clear();
                    }
                    catch
                    {
                        DisplayPanel(0);
                    }

                    // Reset before each folder read, after the previous thread has been told to
                    // stop.
                    intAllCount = -2;

                    ReadTreeViewItem(crawlFileName);
                }
                catch
                {
                    DisplayPanel(0);
                }
            }
        }

        /// <summary>
        /// Reopens the store into Mypst, walks from its root to the folder in crawlFolder and
        /// starts MainThread to bind that folder to the grid. On any exception the wait panel is
        /// hidden.
        /// </summary>
        private void ReadTreeViewItem(String path)
        {
            try
            {
                Aspose.Email.Storage.Pst.FolderInfo folderInfo = null;

                try
                {
                    // The previous selection's store is released before the file is opened again.
                    Mypst.Dispose();
                }
                catch
                { 
                }
                           

                Mypst = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(path);

                string StrFolder1 = crawlFolder;

                // Drops one leading backslash, so splitting does not start with an empty piece.
                // Empty pieces are skipped below in any case.
                if (StrFolder1.StartsWith("\\"))
                    StrFolder1 = StrFolder1.Substring(1, StrFolder1.Length - 1);

                string[] arrFolderName = StrFolder1.Split('\\');

                ArrayList arrContainer = new ArrayList();

                foreach (string FolderName in arrFolderName)
                {
                    if (FolderName.Trim() != String.Empty)
                    {
                        string mFolderName = FolderName.Trim();

                        // Any piece equal to the root's display name is skipped, so
                        // "\Top\Inbox\Work" under root "Top" walks Inbox, then Work.
                        if (mFolderName == Mypst.RootFolder.DisplayName)
                        {
                            continue;
                        }


                        arrContainer.Add(mFolderName);
                    }
                }

                folderInfo = Mypst.RootFolder;

                // With an empty root name the label "Root Folder" is not filtered above and sits
                // at index 0. Starting at 1 skips it: "\Root Folder\Inbox" walks only Inbox.
                if (folderInfo.DisplayName.Trim() == String.Empty)
                {
                    for (int i = 1; i < arrContainer.Count; i++)
                    {

                        string mFolderName = arrContainer[i].ToString().Trim();

                        folderInfo = folderInfo.GetSubFolder(mFolderName);
                    }
                }

                else
                {

                    // Each name selects a child of the folder reached so far. A null result midway
                    // makes the next call throw, which lands in the outer catch.
                    for (int i = 0; i < arrContainer.Count; i++)
                    {

                        string mFolderName = arrContainer[i].ToString().Trim();

                        folderInfo = folderInfo.GetSubFolder(mFolderName);
                    }
                }

                // A walk that ends on null, or an empty folder path, falls back to the root
                // folder.
                if (folderInfo == null) folderInfo = Mypst.RootFolder;

                // Each pass removes the first row until none is left, so the grid is emptied
                // before the new folder is bound.
                while (this.dataGridView1.Rows.Count > 0)
                {
                    dataGridView1.Rows.RemoveAt(0);
                }

                // The lambda captures the resolved folder, which stays readable through Mypst
                // until the next selection disposes it.
                MainThread = new Thread(() => ThreadBindGrid(folderInfo));
                MainThread.Start();
            }
            catch
            {
                DisplayPanel(0);
            }
        }
    }
}
