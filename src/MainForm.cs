/*
 * Declares the fields of the main window's form class and releases its component container when
 * the form is disposed. Most fields are Windows Forms controls: a toolbar and menu, a tree view, a
 * message grid with typed columns, a preview area, option panels with filters and connection
 * settings, progress bars and pause, stop and resume buttons. Timers, image lists and file dialogs
 * sit beside them. A few plain fields hold a worker thread and string state. The Dispose override
 * is the only method here, and it runs whenever the form is disposed.
 */
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using System.Threading;
using Aspose.Email.Mime;
namespace OstFileExporter
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Each control field is an ordinary reference that holds null until the form assigns it,
        /// so any code that reads a control before then gets null.
        /// </summary>
        private ToolStrip toolStrip1;
        private ToolStripButton btnAddFile;
        private Panel panel2;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private TreeView tview;
        private ToolStripButton btnBuyNow;
        private ToolStripButton btnSupport;
        private ToolStripButton btnShowPreview;
        private OpenFileDialog openFileDialog1;
        private Panel panelBottom;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButton3;
        /// <summary>
        /// This field uses the full name System.Windows.Forms.Timer because System.Threading is
        /// also imported and has its own Timer class, so a bare Timer would not compile. The same
        /// full name is needed for timers 2 to 6.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private ImageList imageList1;
        private FolderBrowserDialog folderBrowserDialog2;
        private Label label1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem contextMenuHTML;
        private SaveFileDialog saveFileDialog1;
        private SaveFileDialog saveFileDialog2;
        private SaveFileDialog saveFileDialog3;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem menuICS;
        private ToolStripMenuItem toolMhtml;
        private ImageList imgListAtt;
        private ImageList imgListMsg;
        private SplitContainer splitContainer3;
        private Panel panelRight;
        /// <summary>
        /// An image column shows a picture in each grid cell instead of text.
        /// </summary>
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripButton1;
        private System.Windows.Forms.Timer timer3;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnActivateNewFeature;
        private System.Windows.Forms.Timer timer4;
        private System.Windows.Forms.Timer timer5;
        private ImageList imageList2;
        private ImageList imageList3;
        private GroupBox grpFolder;
        private PictureBox pictureBox2;
        /// <summary>
        /// This field is a TextBox, not a Label, so its text can be selected and copied at run
        /// time. The same holds for lblFolderName.
        /// </summary>
        private TextBox lblFileName;
        private TextBox lblFolderName;
        private Panel pnlWait1;
        private Label label2;
        private PictureBox pictureBox1;
        private DataGridView dataGridView1;
        /// <summary>
        /// The grid's columns are declared here as fields, so code can refer to each column
        /// directly instead of looking it up by name or index.
        /// </summary>
        private DataGridViewImageColumn MessageC;
        private DataGridViewImageColumn AttachmentC;
        private DataGridViewTextBoxColumn FromC;
        private DataGridViewTextBoxColumn SubjectC;
        private DataGridViewTextBoxColumn ToC;
        private DataGridViewTextBoxColumn SentC;
        private DataGridViewTextBoxColumn ReceivedC;
        private DataGridViewTextBoxColumn SizeC;
        private DataGridViewTextBoxColumn Body;
        private DataGridViewTextBoxColumn CCM;
        private DataGridViewTextBoxColumn BCCM;
        private DataGridViewTextBoxColumn ATTM;
        private DataGridViewTextBoxColumn FolderType;
        private Panel pnlHeader;
        private Panel pnlAtt;
        private Label lblAttachment;
        private Label lblBCC;
        private Label lblCC;
        private Label lblTo;
        private Label lblFrom;
        private PictureBox picAvatar;
        private Label lblDate;
        private Label lblSubject;
        private PictureBox picAttachment;
        /// <summary>
        /// This field is a WebBrowser control, not a Label, so the content it shows is rendered as
        /// a web page rather than drawn as plain text.
        /// </summary>
        private WebBrowser lblTextBody;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem btnPST;
        private ToolStripMenuItem btnEML;
        private ToolStripMenuItem btnEMLx;
        private ToolStripMenuItem btnMSG;
        private ToolStripMenuItem btnMBOX;
        private ToolStripMenuItem btnTGZ;
        private ToolStripMenuItem btnHTML;
        private ToolStripMenuItem btnMHTML;
        private ToolStripMenuItem btnPDF;
        private ToolStripMenuItem btnIMAP;
        private ToolStripSeparator toolStripButton2;
        private Panel panel2x;
        private CheckBox chkIgnoreEmpty;
        private CheckBox chkSubjectFilter;
        private CheckBox chkAttachment;
        private Panel pnlOutputLocation;
        private Button btnBrowseOutput;
        private TextBox txtOutput;
        private Label lblBrowse;
        private Panel pnlOutputFormat;
        private ComboBox drpFileFormat;
        private PictureBox pictureBox4;
        private Label label4;
        private GroupBox grpSubjectFilter;
        private TextBox txtSubjectFilter;
        private ComboBox drpSubjectFilter;
        private GroupBox grpDateFilter;
        private CheckBox chkDateFilter;
        private DateTimePicker dpEndDate;
        private Label lblEndDate;
        private DateTimePicker dpStartDate;
        private Label lblStartDate;
        private Panel panel3;
        private Button btnResume;
        private Button btnStop;
        private Button btnPause;
        /// <summary>
        /// Two progress bars are declared, pbMarquee and pbBlocks. A marquee-style bar only
        /// animates and cannot show an amount of progress, while a blocks-style bar fills in
        /// proportion to its Value.
        /// </summary>
        private ProgressBar pbMarquee;
        private TextBox txtFolder;
        private Button btnConvert;
        private ProgressBar pbBlocks;
        private FolderBrowserDialog folderBrowserDialog1;
        private ToolStripMenuItem btnNSF;
        private LinkLabel lblLogs;
        private Label label3;
        private Panel pnIIMAP;
        private TextBox lblBottom;
        private TextBox lblMess;
        private GroupBox groupBox1;
        private Label label10;
        private CheckBox chkDefaultFolders;
        private Label label11;
        private TextBox txtNewFolder;
        private CheckBox chkManual;
        private Label label12;
        private ComboBox drpFolders;
        private GroupBox grpIMAP;
        private Label label8;
        private TextBox txtPort;
        private Label label7;
        private TextBox txtHost;
        private Button AuthenticateIMAP;
        private Label label5;
        private TextBox txtPWD;
        private Label label6;
        private TextBox txtUName;
        private Panel pnlMBox;
        private Label lblMBOX;
        private Label lblMBOX1;
        private Label label15;
        private Label label16;
        private GroupBox groupBox3;
        private RadioButton rdSingle;
        private RadioButton rdMultiple;
        private Panel pnlNSF;
        private Label label17;
        private Label label18;
        private Label label19;
        private Label label20;
        private GroupBox groupBox2;
        private RadioButton rdMails;
        private RadioButton rdNames;
        private ComboBox drpIMapHost;
        private Label lblHost;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem buyNowToolStripMenuItem;
        private ToolStripMenuItem supportToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem liveChatToolStripMenuItem;
        private ToolStripMenuItem aboutUsToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private MenuStrip menuStrip1;
        private ToolStripSeparator toolStripSeparator7;
        private Label lblLoading;
        private Label lblLoad;
        private System.Windows.Forms.Timer timer6;
        private Label lblInputFileName;
        private Label label9;
        /// <summary>
        /// This field refers to a System.Threading.Thread, a separate thread that is distinct from
        /// the UI thread. That separate thread must not touch these controls directly. Calls to a
        /// control from another thread have to be marshalled to the UI thread with Invoke or
        /// BeginInvoke.
        /// </summary>
        private Thread ExportThread;
        /// <summary>
        /// Both this field and oldGpstName start as null, so code that reads them must handle null
        /// until a value has been assigned.
        /// </summary>
        private string gpstName;
        private string oldGpstName;
        private string r;
        private string s;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The disposing flag is true when Dispose() is called explicitly and false when a
            // finalizer calls this method. Managed objects must only be disposed on the true path,
            // because during finalization they may already have been collected. The null check
            // covers a form where the components container was never created.
            if (disposing && (components != null))
            {
                // Disposing the container also disposes every component that was added to it, such
                // as timers or image lists. Anything that was never added to the container is not
                // released here.
                components.Dispose();
            }
            // This line runs on both paths, outside the if. The base Form.Dispose releases the
            // window handle and disposes the child controls, and skipping it would leak them.
            base.Dispose(disposing);
        }
    }
}
