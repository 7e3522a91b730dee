namespace OstFileExporter
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.imgListMsg = new System.Windows.Forms.ImageList(this.components);
            this.grpFolder = new System.Windows.Forms.GroupBox();
            this.lblFileName = new System.Windows.Forms.TextBox();
            this.lblFolderName = new System.Windows.Forms.TextBox();
            this.pnlWait1 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripSeparator();
            this.panel2x = new System.Windows.Forms.Panel();
            this.pnlNSF = new System.Windows.Forms.Panel();
            this.rdMails = new System.Windows.Forms.RadioButton();
            this.rdNames = new System.Windows.Forms.RadioButton();
            this.pnIIMAP = new System.Windows.Forms.Panel();
            this.drpIMapHost = new System.Windows.Forms.ComboBox();
            this.chkDefaultFolders = new System.Windows.Forms.CheckBox();
            this.txtNewFolder = new System.Windows.Forms.TextBox();
            this.chkManual = new System.Windows.Forms.CheckBox();
            this.drpFolders = new System.Windows.Forms.ComboBox();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.txtPWD = new System.Windows.Forms.TextBox();
            this.txtUName = new System.Windows.Forms.TextBox();
            this.lblLogs = new System.Windows.Forms.LinkLabel();
            this.chkIgnoreEmpty = new System.Windows.Forms.CheckBox();
            this.chkSubjectFilter = new System.Windows.Forms.CheckBox();
            this.chkAttachment = new System.Windows.Forms.CheckBox();
            this.pnlOutputLocation = new System.Windows.Forms.Panel();
            this.pnlMBox = new System.Windows.Forms.Panel();
            this.rdMultiple = new System.Windows.Forms.RadioButton();
            this.pnlOutputFormat = new System.Windows.Forms.Panel();
            this.drpFileFormat = new System.Windows.Forms.ComboBox();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.grpSubjectFilter = new System.Windows.Forms.GroupBox();
            this.txtSubjectFilter = new System.Windows.Forms.TextBox();
            this.drpSubjectFilter = new System.Windows.Forms.ComboBox();
            this.grpDateFilter = new System.Windows.Forms.GroupBox();
            this.chkDateFilter = new System.Windows.Forms.CheckBox();
            this.dpEndDate = new System.Windows.Forms.DateTimePicker();
            this.dpStartDate = new System.Windows.Forms.DateTimePicker();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.btnConvert = new System.Windows.Forms.Button();
            this.btnShowPreview = new System.Windows.Forms.ToolStripButton();
            this.imgListAtt = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buyNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.liveChatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutUsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAddFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnPST = new System.Windows.Forms.ToolStripMenuItem();
            this.btnEML = new System.Windows.Forms.ToolStripMenuItem();
            this.btnEMLx = new System.Windows.Forms.ToolStripMenuItem();
            this.btnMSG = new System.Windows.Forms.ToolStripMenuItem();
            this.btnMBOX = new System.Windows.Forms.ToolStripMenuItem();
            this.btnTGZ = new System.Windows.Forms.ToolStripMenuItem();
            this.btnHTML = new System.Windows.Forms.ToolStripMenuItem();
            this.btnMHTML = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.btnIMAP = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNSF = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnBuyNow = new System.Windows.Forms.ToolStripButton();
            this.btnSupport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnActivateNewFeature = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tview = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblLoad = new System.Windows.Forms.Label();
            this.lblInputFileName = new System.Windows.Forms.Label();
            this.MessageC = new System.Windows.Forms.DataGridViewImageColumn();
            this.AttachmentC = new System.Windows.Forms.DataGridViewImageColumn();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblCC = new System.Windows.Forms.Label();
            this.lblBCC = new System.Windows.Forms.Label();
            this.lblSubject = new System.Windows.Forms.Label();
            this.picAttachment = new System.Windows.Forms.PictureBox();
            this.lblAttachment = new System.Windows.Forms.Label();
            this.pnlAtt = new System.Windows.Forms.Panel();
            this.lblTextBody = new System.Windows.Forms.WebBrowser();
            this.btnBrowseOutput = new System.Windows.Forms.Button();
            this.lblBrowse = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.lblEndDate = new System.Windows.Forms.Label();
            this.AuthenticateIMAP = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblHost = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.rdSingle = new System.Windows.Forms.RadioButton();
            this.lblMBOX = new System.Windows.Forms.Label();
            this.lblMBOX1 = new System.Windows.Forms.Label();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblMess = new System.Windows.Forms.TextBox();
            this.lblBottom = new System.Windows.Forms.TextBox();
            this.pbMarquee = new System.Windows.Forms.ProgressBar();
            this.pbBlocks = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.timer6 = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.grpFolder.SuspendLayout();
            this.pnlWait1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel2x.SuspendLayout();
            this.pnlNSF.SuspendLayout();
            this.pnIIMAP.SuspendLayout();
            this.pnlOutputLocation.SuspendLayout();
            this.pnlMBox.SuspendLayout();
            this.pnlOutputFormat.SuspendLayout();
            this.grpSubjectFilter.SuspendLayout();
            this.grpDateFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgListMsg
            // 
            this.imgListMsg.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListMsg.ImageStream")));
            this.imgListMsg.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListMsg.Images.SetKeyName(0, "icon4_msg_read.gif");
            // 
            // grpFolder
            // 
            this.grpFolder.Controls.Add(this.lblFileName);
            this.grpFolder.Controls.Add(this.lblFolderName);
            this.grpFolder.Location = new System.Drawing.Point(0, 0);
            this.grpFolder.Name = "grpFolder";
            this.grpFolder.Size = new System.Drawing.Size(200, 100);
            this.grpFolder.TabIndex = 0;
            this.grpFolder.TabStop = false;
            // 
            // lblFileName
            // 
            this.lblFileName.Location = new System.Drawing.Point(0, 0);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(200, 20);
            this.lblFileName.TabIndex = 0;
            // 
            // lblFolderName
            // 
            this.lblFolderName.Location = new System.Drawing.Point(0, 30);
            this.lblFolderName.Name = "lblFolderName";
            this.lblFolderName.Size = new System.Drawing.Size(200, 20);
            this.lblFolderName.TabIndex = 1;
            // 
            // pnlWait1
            // 
            this.pnlWait1.BackColor = System.Drawing.Color.White;
            this.pnlWait1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlWait1.BackgroundImage")));
            this.pnlWait1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlWait1.Location = new System.Drawing.Point(1, 5);
            this.pnlWait1.Name = "pnlWait1";
            this.pnlWait1.Size = new System.Drawing.Size(752, 567);
            this.pnlWait1.TabIndex = 6;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Location = new System.Drawing.Point(0, 20);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dataGridView1.Size = new System.Drawing.Size(752, 567);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.MessageC, this.AttachmentC });
            this.dataGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEnter);
            this.dataGridView1.Sorted += new System.EventHandler(this.dataGridView1_Sorted);
            // 
            // MessageC
            // 
            this.MessageC.DefaultCellStyle.NullValue = null;
            this.MessageC.HeaderText = "";
            this.MessageC.Name = "MessageC";
            this.MessageC.Width = 30;
            // 
            // AttachmentC
            // 
            this.AttachmentC.DefaultCellStyle.NullValue = null;
            this.AttachmentC.HeaderText = "";
            this.AttachmentC.Name = "AttachmentC";
            this.AttachmentC.Width = 30;
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(6, 25);
            // 
            // panel2x
            // 
            this.panel2x.AutoScroll = true;
            this.panel2x.BackColor = System.Drawing.Color.White;
            this.panel2x.Controls.Add(this.pnlNSF);
            this.panel2x.Controls.Add(this.pnIIMAP);
            this.panel2x.Controls.Add(this.lblLogs);
            this.lblLogs.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLogs_LinkClicked);
            this.panel2x.Controls.Add(this.chkIgnoreEmpty);
            this.panel2x.Controls.Add(this.chkSubjectFilter);
            this.panel2x.Controls.Add(this.chkDateFilter);
            this.panel2x.Controls.Add(this.chkAttachment);
            this.panel2x.Controls.Add(this.pnlOutputLocation);
            this.panel2x.Controls.Add(this.pnlOutputFormat);
            this.panel2x.Controls.Add(this.grpSubjectFilter);
            this.panel2x.Controls.Add(this.grpDateFilter);
            this.panel2x.Controls.Add(this.txtFolder);
            this.panel2x.Controls.Add(this.btnConvert);
            this.panel2x.Controls.Add(this.pnlMBox);
            this.panel2x.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2x.ForeColor = System.Drawing.Color.Black;
            this.panel2x.Location = new System.Drawing.Point(0, 0);
            this.panel2x.Name = "panel2x";
            this.panel2x.Size = new System.Drawing.Size(752, 567);
            this.panel2x.TabIndex = 7;
            this.panel2x.Visible = false;
            // 
            // pnlNSF
            // 
            this.pnlNSF.Controls.Add(this.rdMails);
            this.pnlNSF.Controls.Add(this.rdNames);
            this.pnlNSF.Location = new System.Drawing.Point(11, 132);
            this.pnlNSF.Name = "pnlNSF";
            this.pnlNSF.Size = new System.Drawing.Size(682, 100);
            this.pnlNSF.TabIndex = 500;
            this.pnlNSF.Visible = false;
            // 
            // rdMails
            // 
            this.rdMails.AutoSize = true;
            this.rdMails.Location = new System.Drawing.Point(6, 29);
            this.rdMails.Name = "rdMails";
            this.rdMails.Size = new System.Drawing.Size(193, 17);
            this.rdMails.TabIndex = 15;
            this.rdMails.TabStop = true;
            this.rdMails.Text = "Multiple file, Mailbox-wise export";
            this.rdMails.UseVisualStyleBackColor = true;
            // 
            // rdNames
            // 
            this.rdNames.AutoSize = true;
            this.rdNames.Location = new System.Drawing.Point(6, 6);
            this.rdNames.Name = "rdNames";
            this.rdNames.Size = new System.Drawing.Size(193, 17);
            this.rdNames.TabIndex = 14;
            this.rdNames.TabStop = true;
            this.rdNames.Text = "Single file Notes named database";
            this.rdNames.UseVisualStyleBackColor = true;
            // 
            // pnIIMAP
            // 
            this.pnIIMAP.Controls.Add(this.drpIMapHost);
            this.pnIIMAP.Controls.Add(this.chkDefaultFolders);
            this.pnIIMAP.Controls.Add(this.txtNewFolder);
            this.pnIIMAP.Controls.Add(this.chkManual);
            this.pnIIMAP.Controls.Add(this.drpFolders);
            this.pnIIMAP.Controls.Add(this.txtPort);
            this.pnIIMAP.Controls.Add(this.txtHost);
            this.pnIIMAP.Controls.Add(this.txtPWD);
            this.pnIIMAP.Controls.Add(this.txtUName);
            this.pnIIMAP.Controls.Add(this.AuthenticateIMAP);
            this.pnIIMAP.Controls.Add(this.label6);
            this.pnIIMAP.Controls.Add(this.label5);
            this.pnIIMAP.Controls.Add(this.lblHost);
            this.pnIIMAP.Controls.Add(this.label7);
            this.pnIIMAP.Controls.Add(this.label8);
            this.pnIIMAP.Controls.Add(this.label12);
            this.pnIIMAP.Location = new System.Drawing.Point(10, 113);
            this.pnIIMAP.Name = "pnIIMAP";
            this.pnIIMAP.Size = new System.Drawing.Size(682, 167);
            this.pnIIMAP.TabIndex = 224;
            this.pnIIMAP.Visible = false;
            // 
            // drpIMapHost
            // 
            this.drpIMapHost.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpIMapHost.FormattingEnabled = true;
            this.drpIMapHost.Items.AddRange(new object[] {
            "IMAP",
            "IMAP-IMAP",
            "GMAIL",
            "YAHOO",
            "AOL MAIL",
            "ICLOUD"});
            this.drpIMapHost.Location = new System.Drawing.Point(225, 23);
            this.drpIMapHost.Name = "drpIMapHost";
            this.drpIMapHost.Size = new System.Drawing.Size(127, 21);
            this.drpIMapHost.TabIndex = 6666;
            // 
            // chkDefaultFolders
            // 
            this.chkDefaultFolders.AutoSize = true;
            this.chkDefaultFolders.Location = new System.Drawing.Point(11, 122);
            this.chkDefaultFolders.Name = "chkDefaultFolders";
            this.chkDefaultFolders.Size = new System.Drawing.Size(312, 17);
            this.chkDefaultFolders.TabIndex = 58;
            this.chkDefaultFolders.Text = "Create root folders for appropriate default folders like Inbox etc";
            this.chkDefaultFolders.UseVisualStyleBackColor = true;
            // 
            // txtNewFolder
            // 
            this.txtNewFolder.Location = new System.Drawing.Point(225, 97);
            this.txtNewFolder.MaxLength = 255;
            this.txtNewFolder.Name = "txtNewFolder";
            this.txtNewFolder.Size = new System.Drawing.Size(127, 20);
            this.txtNewFolder.TabIndex = 55;
            // 
            // chkManual
            // 
            this.chkManual.AutoSize = true;
            this.chkManual.Location = new System.Drawing.Point(382, 100);
            this.chkManual.Name = "chkManual";
            this.chkManual.Size = new System.Drawing.Size(126, 17);
            this.chkManual.TabIndex = 57;
            this.chkManual.Text = "Enter New Folder Name";
            this.chkManual.UseVisualStyleBackColor = true;
            // 
            // drpFolders
            // 
            this.drpFolders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpFolders.FormattingEnabled = true;
            this.drpFolders.Location = new System.Drawing.Point(11, 96);
            this.drpFolders.Name = "drpFolders";
            this.drpFolders.Size = new System.Drawing.Size(197, 21);
            this.drpFolders.TabIndex = 54;
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(225, 65);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(127, 20);
            this.txtPort.TabIndex = 53;
            this.txtPort.Text = "993";
            // 
            // txtHost
            // 
            this.txtHost.Location = new System.Drawing.Point(382, 24);
            this.txtHost.Name = "txtHost";
            this.txtHost.Size = new System.Drawing.Size(127, 20);
            this.txtHost.TabIndex = 52;
            // 
            // txtPWD
            // 
            this.txtPWD.Location = new System.Drawing.Point(11, 66);
            this.txtPWD.Name = "txtPWD";
            this.txtPWD.Size = new System.Drawing.Size(197, 20);
            this.txtPWD.TabIndex = 51;
            this.txtPWD.UseSystemPasswordChar = true;
            // 
            // txtUName
            // 
            this.txtUName.Location = new System.Drawing.Point(11, 24);
            this.txtUName.Name = "txtUName";
            this.txtUName.Size = new System.Drawing.Size(197, 20);
            this.txtUName.TabIndex = 50;
            // 
            // lblLogs
            // 
            this.lblLogs.AutoSize = true;
            this.lblLogs.Location = new System.Drawing.Point(7, 504);
            this.lblLogs.Name = "lblLogs";
            this.lblLogs.Size = new System.Drawing.Size(31, 13);
            this.lblLogs.TabIndex = 99999;
            this.lblLogs.TabStop = true;
            this.lblLogs.Text = "LOGS";
            // 
            // chkIgnoreEmpty
            // 
            this.chkIgnoreEmpty.AutoSize = true;
            this.chkIgnoreEmpty.Location = new System.Drawing.Point(14, 430);
            this.chkIgnoreEmpty.Name = "chkIgnoreEmpty";
            this.chkIgnoreEmpty.Size = new System.Drawing.Size(149, 17);
            this.chkIgnoreEmpty.TabIndex = 40;
            this.chkIgnoreEmpty.Text = "Ignore empty folder (0 mail)";
            this.chkIgnoreEmpty.UseVisualStyleBackColor = true;
            // 
            // chkSubjectFilter
            // 
            this.chkSubjectFilter.AutoSize = true;
            this.chkSubjectFilter.Location = new System.Drawing.Point(30, 149);
            this.chkSubjectFilter.Name = "chkSubjectFilter";
            this.chkSubjectFilter.Size = new System.Drawing.Size(96, 17);
            this.chkSubjectFilter.TabIndex = 33;
            this.chkSubjectFilter.Text = "Subject Filter";
            this.chkSubjectFilter.UseVisualStyleBackColor = true;
            this.chkSubjectFilter.CheckedChanged += new System.EventHandler(this.chkSubjectFilter_CheckedChanged);
            // 
            // chkAttachment
            // 
            this.chkAttachment.AutoSize = true;
            this.chkAttachment.Location = new System.Drawing.Point(14, 410);
            this.chkAttachment.Name = "chkAttachment";
            this.chkAttachment.Size = new System.Drawing.Size(144, 17);
            this.chkAttachment.TabIndex = 47;
            this.chkAttachment.Text = "Export with attachments";
            this.chkAttachment.UseVisualStyleBackColor = true;
            // 
            // pnlOutputLocation
            // 
            this.pnlOutputLocation.Controls.Add(this.txtOutput);
            this.pnlOutputLocation.Controls.Add(this.btnBrowseOutput);
            this.pnlOutputLocation.Controls.Add(this.lblBrowse);
            this.pnlOutputLocation.Location = new System.Drawing.Point(11, 328);
            this.pnlOutputLocation.Name = "pnlOutputLocation";
            this.pnlOutputLocation.Size = new System.Drawing.Size(682, 68);
            this.pnlOutputLocation.TabIndex = 299;
            this.pnlOutputLocation.Visible = false;
            // 
            // pnlMBox
            // 
            this.pnlMBox.Controls.Add(this.rdMultiple);
            this.pnlMBox.Controls.Add(this.lblMBOX);
            this.pnlMBox.Controls.Add(this.rdSingle);
            this.pnlMBox.Controls.Add(this.lblMBOX1);
            this.pnlMBox.Location = new System.Drawing.Point(11, 329);
            this.pnlMBox.Name = "pnlMBox";
            this.pnlMBox.Size = new System.Drawing.Size(682, 100);
            this.pnlMBox.TabIndex = 600;
            this.pnlMBox.Visible = false;
            // 
            // rdMultiple
            // 
            this.rdMultiple.AutoSize = true;
            this.rdMultiple.Location = new System.Drawing.Point(5, 6);
            this.rdMultiple.Name = "rdMultiple";
            this.rdMultiple.Size = new System.Drawing.Size(182, 17);
            this.rdMultiple.TabIndex = 13;
            this.rdMultiple.TabStop = true;
            this.rdMultiple.Text = "Multiple file, Mailbox-wise export";
            this.rdMultiple.UseVisualStyleBackColor = true;
            // 
            // pnlOutputFormat
            // 
            this.pnlOutputFormat.Controls.Add(this.drpFileFormat);
            this.pnlOutputFormat.Controls.Add(this.label4);
            this.pnlOutputFormat.Location = new System.Drawing.Point(12, 254);
            this.pnlOutputFormat.Name = "pnlOutputFormat";
            this.pnlOutputFormat.Size = new System.Drawing.Size(680, 68);
            this.pnlOutputFormat.TabIndex = 150;
            this.pnlOutputFormat.Visible = false;
            // 
            // drpFileFormat
            // 
            this.drpFileFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpFileFormat.FormattingEnabled = true;
            this.drpFileFormat.Location = new System.Drawing.Point(4, 21);
            this.drpFileFormat.Name = "drpFileFormat";
            this.drpFileFormat.Size = new System.Drawing.Size(151, 21);
            this.drpFileFormat.TabIndex = 30;
            // 
            // txtOutput
            // 
            this.txtOutput.Location = new System.Drawing.Point(3, 22);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new System.Drawing.Size(320, 20);
            this.txtOutput.TabIndex = 44;
            // 
            // grpSubjectFilter
            // 
            this.grpSubjectFilter.Controls.Add(this.txtSubjectFilter);
            this.grpSubjectFilter.Controls.Add(this.drpSubjectFilter);
            this.grpSubjectFilter.Enabled = false;
            this.grpSubjectFilter.Location = new System.Drawing.Point(11, 222);
            this.grpSubjectFilter.Name = "grpSubjectFilter";
            this.grpSubjectFilter.Size = new System.Drawing.Size(683, 55);
            this.grpSubjectFilter.TabIndex = 250;
            this.grpSubjectFilter.TabStop = false;
            this.grpSubjectFilter.Text = "Subject Filter";
            // 
            // txtSubjectFilter
            // 
            this.txtSubjectFilter.Location = new System.Drawing.Point(10, 23);
            this.txtSubjectFilter.Multiline = true;
            this.txtSubjectFilter.Name = "txtSubjectFilter";
            this.txtSubjectFilter.Size = new System.Drawing.Size(660, 24);
            this.txtSubjectFilter.TabIndex = 0;
            // 
            // drpSubjectFilter
            // 
            this.drpSubjectFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpSubjectFilter.FormattingEnabled = true;
            this.drpSubjectFilter.Items.AddRange(new object[] {
            "Begins With",
            "Ends With",
            "Contains",
            "Not Contains",
            "Equals",
            "Not Equals"});
            this.drpSubjectFilter.Location = new System.Drawing.Point(441, 0);
            this.drpSubjectFilter.Name = "drpSubjectFilter";
            this.drpSubjectFilter.Size = new System.Drawing.Size(151, 21);
            this.drpSubjectFilter.TabIndex = 3;
            this.drpSubjectFilter.SelectedIndexChanged += new System.EventHandler(this.drpSubjectFilter_SelectedIndexChanged);
            // 
            // grpDateFilter
            // 
            this.grpDateFilter.Controls.Add(this.dpEndDate);
            this.grpDateFilter.Controls.Add(this.dpStartDate);
            this.grpDateFilter.Controls.Add(this.lblStartDate);
            this.grpDateFilter.Controls.Add(this.lblEndDate);
            this.grpDateFilter.Enabled = false;
            this.grpDateFilter.Location = new System.Drawing.Point(11, 112);
            this.grpDateFilter.Name = "grpDateFilter";
            this.grpDateFilter.Size = new System.Drawing.Size(683, 50);
            this.grpDateFilter.TabIndex = 200;
            this.grpDateFilter.TabStop = false;
            // 
            // chkDateFilter
            // 
            this.chkDateFilter.AutoSize = true;
            this.chkDateFilter.Location = new System.Drawing.Point(14, 27);
            this.chkDateFilter.Name = "chkDateFilter";
            this.chkDateFilter.Size = new System.Drawing.Size(80, 17);
            this.chkDateFilter.TabIndex = 25;
            this.chkDateFilter.Text = "Date Filter";
            this.chkDateFilter.UseVisualStyleBackColor = true;
            this.chkDateFilter.CheckedChanged += new System.EventHandler(this.chkDateFilter_CheckedChanged);
            // 
            // dpEndDate
            // 
            this.dpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpEndDate.Location = new System.Drawing.Point(520, 19);
            this.dpEndDate.Name = "dpEndDate";
            this.dpEndDate.Size = new System.Drawing.Size(123, 20);
            this.dpEndDate.TabIndex = 12;
            // 
            // dpStartDate
            // 
            this.dpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpStartDate.Location = new System.Drawing.Point(280, 19);
            this.dpStartDate.Name = "dpStartDate";
            this.dpStartDate.Size = new System.Drawing.Size(123, 20);
            this.dpStartDate.TabIndex = 11;
            // 
            // txtFolder
            // 
            this.txtFolder.Location = new System.Drawing.Point(420, 413);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(123, 20);
            this.txtFolder.TabIndex = 70;
            this.txtFolder.Visible = false;
            // 
            // btnConvert
            // 
            this.btnConvert.BackColor = System.Drawing.Color.Transparent;
            this.btnConvert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnConvert.BackgroundImage")));
            this.btnConvert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnConvert.FlatAppearance.BorderSize = 0;
            this.btnConvert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConvert.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConvert.Location = new System.Drawing.Point(60, 460);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(150, 45);
            this.btnConvert.TabIndex = 222;
            this.btnConvert.Text = "Export to";
            this.btnConvert.UseVisualStyleBackColor = false;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // btnShowPreview
            // 
            this.btnShowPreview.AutoSize = false;
            this.btnShowPreview.Image = ((System.Drawing.Image)(resources.GetObject("btnShowPreview.Image")));
            this.btnShowPreview.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnShowPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShowPreview.Name = "btnShowPreview";
            this.btnShowPreview.Size = new System.Drawing.Size(90, 48);
            this.btnShowPreview.Tag = "0";
            this.btnShowPreview.Text = "Preview";
            this.btnShowPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnShowPreview.Visible = false;
            this.btnShowPreview.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // imgListAtt
            // 
            this.imgListAtt.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListAtt.ImageStream")));
            this.imgListAtt.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListAtt.Images.SetKeyName(0, "attachment.PNG");
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer2.Panel1.Controls.Add(this.pnlWait1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panel2x);
            this.splitContainer2.Panel1.Controls.Add(this.grpFolder);
            this.splitContainer2.Panel1.Controls.Add(this.dataGridView1);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Size = new System.Drawing.Size(834, 582);
            this.splitContainer2.SplitterDistance = 300;
            this.splitContainer2.TabIndex = 9;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.buyNowToolStripMenuItem,
            this.supportToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "File";
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Text = "Show Items";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            this.buyNowToolStripMenuItem.Name = "buyNowToolStripMenuItem";
            this.buyNowToolStripMenuItem.Text = "Buy Now";
            this.buyNowToolStripMenuItem.Click += new System.EventHandler(this.buyNowToolStripMenuItem_Click);
            this.supportToolStripMenuItem.Name = "supportToolStripMenuItem";
            this.supportToolStripMenuItem.Text = "Support";
            this.supportToolStripMenuItem.Click += new System.EventHandler(this.supportToolStripMenuItem_Click);
            this.aboutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.liveChatToolStripMenuItem,
            this.aboutUsToolStripMenuItem});
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About";
            this.liveChatToolStripMenuItem.Name = "liveChatToolStripMenuItem";
            this.liveChatToolStripMenuItem.Text = "Live Chat";
            this.liveChatToolStripMenuItem.Click += new System.EventHandler(this.liveChatToolStripMenuItem_Click);
            this.aboutUsToolStripMenuItem.Name = "aboutUsToolStripMenuItem";
            this.aboutUsToolStripMenuItem.Text = "About Us";
            this.aboutUsToolStripMenuItem.Click += new System.EventHandler(this.aboutUsToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(16, 16);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddFile,
            this.toolStripSeparator2,
            this.toolStripDropDownButton1,
            this.toolStripButton2,
            this.btnShowPreview,
            this.toolStripSeparator3,
            this.btnBuyNow,
            this.btnSupport,
            this.toolStripButton3,
            this.toolStripSeparator1,
            this.btnActivateNewFeature});
            this.toolStrip1.Name = "toolStrip1";
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Text = "Add File";
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPST,
            this.btnEML,
            this.btnEMLx,
            this.btnMSG,
            this.btnMBOX,
            this.btnTGZ,
            this.btnHTML,
            this.btnMHTML,
            this.btnPDF,
            this.btnIMAP,
            this.btnNSF});
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Text = "Export";
            this.btnPST.Name = "btnPST";
            this.btnPST.Text = "PST";
            this.btnPST.Click += new System.EventHandler(this.convertToPSTToolStripMenuItem_Click);
            this.btnEML.Name = "btnEML";
            this.btnEML.Text = "EML";
            this.btnEML.Click += new System.EventHandler(this.convertToEMLToolStripMenuItem_Click);
            this.btnEMLx.Name = "btnEMLx";
            this.btnEMLx.Text = "EMLX";
            this.btnEMLx.Click += new System.EventHandler(this.convertToEMLxToolStripMenuItem_Click);
            this.btnMSG.Name = "btnMSG";
            this.btnMSG.Text = "MSG";
            this.btnMSG.Click += new System.EventHandler(this.convertToMSGToolStripMenuItem_Click);
            this.btnMBOX.Name = "btnMBOX";
            this.btnMBOX.Text = "MBOX";
            this.btnMBOX.Click += new System.EventHandler(this.convertToMBoxToolStripMenuItem_Click);
            this.btnTGZ.Name = "btnTGZ";
            this.btnTGZ.Text = "TGZ";
            this.btnTGZ.Click += new System.EventHandler(this.convertToTGZToolStripMenuItem_Click);
            this.btnHTML.Name = "btnHTML";
            this.btnHTML.Text = "HTML";
            this.btnHTML.Click += new System.EventHandler(this.convertToHTMLToolStripMenuItem_Click);
            this.btnMHTML.Name = "btnMHTML";
            this.btnMHTML.Text = "MHTML";
            this.btnMHTML.Click += new System.EventHandler(this.convertToMHTMLToolStripMenuItem_Click);
            this.btnPDF.Name = "btnPDF";
            this.btnPDF.Text = "PDF";
            this.btnPDF.Click += new System.EventHandler(this.convertToPDFToolStripMenuItem_Click);
            this.btnIMAP.Name = "btnIMAP";
            this.btnIMAP.Text = "Upload to IMAP";
            this.btnIMAP.Click += new System.EventHandler(this.uploadToIMAPToolStripMenuItem_Click);
            this.btnNSF.Name = "btnNSF";
            this.btnNSF.Text = "NSF";
            this.btnNSF.Click += new System.EventHandler(this.convertToNSFToolStripMenuItem_Click);
            this.toolStripButton2.Visible = false;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.btnBuyNow.Name = "btnBuyNow";
            this.btnBuyNow.Text = "Buy Now";
            this.btnBuyNow.Click += new System.EventHandler(this.btnBuyNow_Click);
            this.btnSupport.Name = "btnSupport";
            this.btnSupport.Text = "Support";
            this.btnSupport.Click += new System.EventHandler(this.btnSupport_Click);
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Text = "Live Chat";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.btnActivateNewFeature.Name = "btnActivateNewFeature";
            this.btnActivateNewFeature.Text = "Activate";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tview);
            this.splitContainer1.Panel1.Controls.Add(this.lblLoad);
            this.splitContainer1.Panel1.Controls.Add(this.lblInputFileName);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1000, 560);
            this.splitContainer1.SplitterDistance = 220;
            // 
            // tview
            // 
            this.tview.CheckBoxes = true;
            this.tview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tview.ImageIndex = 0;
            this.tview.ImageList = this.imageList1;
            this.tview.Name = "tview";
            this.tview.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            new System.Windows.Forms.TreeNode("Add OST files to see their folders")});
            this.tview.SelectedImageIndex = 0;
            this.tview.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewLeftMenu_AfterCheck);
            this.tview.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewLeftMenu_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "mail.png");
            this.imageList1.Images.SetKeyName(1, "contacts.png");
            this.imageList1.Images.SetKeyName(2, "calendar.png");
            this.imageList1.Images.SetKeyName(3, "tasks.png");
            this.imageList1.Images.SetKeyName(4, "journal.png");
            this.imageList1.Images.SetKeyName(5, "notes.png");
            this.imageList1.Images.SetKeyName(6, "rss.png");
            this.imageList1.Images.SetKeyName(7, "root.png");
            // 
            // lblLoad
            // 
            this.lblLoad.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblLoad.Name = "lblLoad";
            this.lblLoad.Text = "Loading...";
            this.lblLoad.Visible = false;
            // 
            // lblInputFileName
            // 
            this.lblInputFileName.AutoEllipsis = true;
            this.lblInputFileName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInputFileName.Name = "lblInputFileName";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.pnlHeader);
            this.splitContainer3.Panel2.Controls.Add(this.lblTextBody);
            this.splitContainer3.Size = new System.Drawing.Size(780, 256);
            this.splitContainer3.SplitterDistance = 120;
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblDate);
            this.pnlHeader.Controls.Add(this.lblFrom);
            this.pnlHeader.Controls.Add(this.lblTo);
            this.pnlHeader.Controls.Add(this.lblCC);
            this.pnlHeader.Controls.Add(this.lblBCC);
            this.pnlHeader.Controls.Add(this.lblSubject);
            this.pnlHeader.Controls.Add(this.picAttachment);
            this.pnlHeader.Controls.Add(this.lblAttachment);
            this.pnlHeader.Controls.Add(this.pnlAtt);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeader.Name = "pnlHeader";
            this.lblDate.Name = "lblDate";
            this.lblDate.SetBounds(6, 2, 440, 18);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.SetBounds(6, 20, 440, 18);
            this.lblTo.Name = "lblTo";
            this.lblTo.SetBounds(6, 38, 440, 18);
            this.lblCC.Name = "lblCC";
            this.lblCC.SetBounds(6, 56, 440, 18);
            this.lblBCC.Name = "lblBCC";
            this.lblBCC.SetBounds(6, 74, 440, 18);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.SetBounds(6, 92, 440, 18);
            this.picAttachment.Image = global::OstFileExporter.Properties.Resources.attR;
            this.picAttachment.Name = "picAttachment";
            this.picAttachment.SetBounds(452, 2, 16, 16);
            this.lblAttachment.Name = "lblAttachment";
            this.lblAttachment.SetBounds(470, 2, 200, 18);
            this.pnlAtt.AutoScroll = true;
            this.pnlAtt.Name = "pnlAtt";
            this.pnlAtt.SetBounds(452, 20, 320, 96);
            // 
            // lblTextBody
            // 
            this.lblTextBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTextBody.Name = "lblTextBody";
            // 
            // export screen: output location, naming, dates, IMAP, MBOX
            // 
            this.lblBrowse.Name = "lblBrowse";
            this.lblBrowse.SetBounds(3, 3, 300, 16);
            this.lblBrowse.Text = "Output location:";
            this.btnBrowseOutput.Name = "btnBrowseOutput";
            this.btnBrowseOutput.SetBounds(330, 20, 80, 24);
            this.btnBrowseOutput.Text = "Browse";
            this.btnBrowseOutput.Click += new System.EventHandler(this.btnBrowseOutput_Click);
            this.label4.Name = "label4";
            this.label4.SetBounds(4, 3, 300, 16);
            this.label4.Text = "File name:";
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.SetBounds(200, 22, 75, 16);
            this.lblStartDate.Text = "Start date:";
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.SetBounds(440, 22, 75, 16);
            this.lblEndDate.Text = "End date:";
            this.label6.Name = "label6";
            this.label6.SetBounds(11, 8, 197, 16);
            this.label6.Text = "User name:";
            this.label5.Name = "label5";
            this.label5.SetBounds(11, 50, 197, 16);
            this.label5.Text = "Password:";
            this.lblHost.Name = "lblHost";
            this.lblHost.SetBounds(225, 8, 127, 16);
            this.lblHost.Text = "Server:";
            this.label7.Name = "label7";
            this.label7.SetBounds(382, 8, 127, 16);
            this.label7.Text = "Host (IMAP):";
            this.label8.Name = "label8";
            this.label8.SetBounds(225, 50, 127, 16);
            this.label8.Text = "Port:";
            this.label12.Name = "label12";
            this.label12.SetBounds(11, 80, 197, 16);
            this.label12.Text = "Server folder:";
            this.AuthenticateIMAP.Name = "AuthenticateIMAP";
            this.AuthenticateIMAP.SetBounds(382, 62, 127, 26);
            this.AuthenticateIMAP.Text = "Authenticate";
            this.AuthenticateIMAP.Click += new System.EventHandler(this.AuthenticateIMAP_Click);
            this.lblMBOX.Name = "lblMBOX";
            this.lblMBOX.SetBounds(24, 26, 600, 16);
            this.lblMBOX.Text = "One mbox file for each folder of the OST file";
            this.rdSingle.AutoSize = true;
            this.rdSingle.Location = new System.Drawing.Point(5, 48);
            this.rdSingle.Name = "rdSingle";
            this.rdSingle.Text = "Single file, all folders in one mbox";
            this.lblMBOX1.Name = "lblMBOX1";
            this.lblMBOX1.SetBounds(24, 68, 600, 16);
            this.lblMBOX1.Text = "One mbox file for the whole OST file";
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.panel3);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(1000, 56);
            this.panel3.Controls.Add(this.lblMess);
            this.panel3.Controls.Add(this.lblBottom);
            this.panel3.Controls.Add(this.pbMarquee);
            this.panel3.Controls.Add(this.pbBlocks);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Name = "panel3";
            this.lblMess.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblMess.Name = "lblMess";
            this.lblMess.ReadOnly = true;
            this.lblMess.SetBounds(8, 6, 700, 20);
            this.lblBottom.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblBottom.Name = "lblBottom";
            this.lblBottom.ReadOnly = true;
            this.lblBottom.SetBounds(8, 30, 700, 20);
            this.pbMarquee.Name = "pbMarquee";
            this.pbMarquee.SetBounds(720, 6, 260, 18);
            this.pbBlocks.Name = "pbBlocks";
            this.pbBlocks.SetBounds(720, 30, 260, 18);
            // 
            // timers and dialogs
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.timer2.Interval = 500;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            this.timer6.Interval = 500;
            this.openFileDialog1.Filter = "Offline Storage File (*.ost)|*.ost";
            this.openFileDialog1.Multiselect = true;
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NSF Converter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.grpFolder.ResumeLayout(false);
            this.grpFolder.PerformLayout();
            this.pnlWait1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel2x.ResumeLayout(false);
            this.panel2x.PerformLayout();
            this.pnlNSF.ResumeLayout(false);
            this.pnlNSF.PerformLayout();
            this.pnIIMAP.ResumeLayout(false);
            this.pnIIMAP.PerformLayout();
            this.pnlOutputLocation.ResumeLayout(false);
            this.pnlOutputLocation.PerformLayout();
            this.pnlMBox.ResumeLayout(false);
            this.pnlMBox.PerformLayout();
            this.pnlOutputFormat.ResumeLayout(false);
            this.grpSubjectFilter.ResumeLayout(false);
            this.grpSubjectFilter.PerformLayout();
            this.grpDateFilter.ResumeLayout(false);
            this.grpDateFilter.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


    }
}
