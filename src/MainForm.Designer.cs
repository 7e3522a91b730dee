namespace OstFileExporter
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            this.pnlWait1.Controls.Add(this.dataGridView1);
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
            this.panel2x.Controls.Add(this.chkIgnoreEmpty);
            this.panel2x.Controls.Add(this.chkSubjectFilter);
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
            this.pnlOutputLocation.Location = new System.Drawing.Point(11, 328);
            this.pnlOutputLocation.Name = "pnlOutputLocation";
            this.pnlOutputLocation.Size = new System.Drawing.Size(682, 68);
            this.pnlOutputLocation.TabIndex = 299;
            this.pnlOutputLocation.Visible = false;
            // 
            // pnlMBox
            // 
            this.pnlMBox.Controls.Add(this.rdMultiple);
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
            this.drpFileFormat.Items.AddRange(new object[] {
            "Unicode",
            "ANSI",
            "Unicode 97",
            "ANSI 97"});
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
            this.grpSubjectFilter.Size = new System.Drawing.Size(683, 90);
            this.grpSubjectFilter.TabIndex = 250;
            this.grpSubjectFilter.TabStop = false;
            this.grpSubjectFilter.Text = "Subject Filter";
            // 
            // txtSubjectFilter
            // 
            this.txtSubjectFilter.Location = new System.Drawing.Point(10, 23);
            this.txtSubjectFilter.Multiline = true;
            this.txtSubjectFilter.Name = "txtSubjectFilter";
            this.txtSubjectFilter.Size = new System.Drawing.Size(660, 57);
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
            this.grpDateFilter.Controls.Add(this.chkDateFilter);
            this.grpDateFilter.Controls.Add(this.dpEndDate);
            this.grpDateFilter.Controls.Add(this.dpStartDate);
            this.grpDateFilter.Enabled = false;
            this.grpDateFilter.Location = new System.Drawing.Point(11, 112);
            this.grpDateFilter.Name = "grpDateFilter";
            this.grpDateFilter.Size = new System.Drawing.Size(683, 107);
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
            this.dpEndDate.Location = new System.Drawing.Point(410, 64);
            this.dpEndDate.Name = "dpEndDate";
            this.dpEndDate.Size = new System.Drawing.Size(123, 20);
            this.dpEndDate.TabIndex = 12;
            // 
            // dpStartDate
            // 
            this.dpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpStartDate.Location = new System.Drawing.Point(410, 29);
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
            this.splitContainer2.Panel2.Controls.Add(this.panel2x);
            this.splitContainer2.Size = new System.Drawing.Size(834, 582);
            this.splitContainer2.SplitterDistance = 758;
            this.splitContainer2.TabIndex = 9;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(834, 582);
            this.Controls.Add(this.splitContainer2);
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
