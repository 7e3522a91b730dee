using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace OstFileExporter
{
    /// <summary>
    /// The program's start and the state that the main window and its worker threads share.
    /// </summary>
    static class Program
    {
        public enum mboxTypeEnum { single, multiple }
        public enum outTypeEnum { contacts, calendars }

        // "ost", "pst" or "nsf": the flavour the program was started in.
        public static string inputFileType = "ost";
        public static string outFileType = string.Empty;
        public static string outType = string.Empty;
        public static string mboxType = mboxTypeEnum.multiple.ToString();
        public static string NSFType = "mails";

        public static ArrayList arrFiles = new ArrayList();
        public static List<NodeClass> arrSelectedFolders = new List<NodeClass>();
        public static List<NodeClass> arrAllFolders = new List<NodeClass>();
        public static Hashtable hashPST = new Hashtable();
        public static string nsfInputFileName = string.Empty;
        public static bool isToShow = false;

        public static string LogPATH = string.Empty;
        public static string cFileName = string.Empty;
        public static string currentFileName = string.Empty;
        public static string PSTRootFolder = string.Empty;

        public static bool ignoreEmpty = true;
        // "Export with attachments", copied here because the worker reads no control.
        public static bool isExportAttachment = true;
        public static bool isDateFilterSelected = false;
        public static DateTime startDateFilter = DateTime.Now;
        public static DateTime endDateFilter = DateTime.Now;
        public static bool isSubjectFilter = false;
        public static string subjectFilterText = string.Empty;
        public static string subjectFilterType = string.Empty;

        public static bool isAuthenticated = false;
        public static bool isNewFolder = false;
        public static bool isOldFolder = false;
        public static bool isDefaultFoldersIMAP = false;
        public static string strNewFolder = string.Empty;

        // This is the demo build: nothing turns it off.
        public static bool isDemo = true;
        public static string demoMsg = "This is the demo version: it exports only the first 10 items of each folder.";

        // No key and no plan names are known to this build, so no plan file unlocks anything.
        public static string EncryptText = string.Empty;
        public static ArrayList arrLicKeys = new ArrayList();
        public static ArrayList arrPurchasedLicense = new ArrayList();
        public static string licFileName = string.Empty;
        public static string LicenseAll = string.Empty, LicenseEnterprise = string.Empty, LicenseEML = string.Empty,
            LicenseEMLX = string.Empty, LicenseMSG = string.Empty, LicenseMBOX = string.Empty, LicenseNSF = string.Empty,
            LicenseTGZ = string.Empty, LicenseHTML = string.Empty, LicenseMHTML = string.Empty, LicensePDF = string.Empty,
            LicensePST = string.Empty, LicenseIMAP = string.Empty;
        public static string LicenseAll_PST = string.Empty, LicenseEnterprise_PST = string.Empty, LicenseEML_PST = string.Empty,
            LicenseEMLX_PST = string.Empty, LicenseMSG_PST = string.Empty, LicenseMBOX_PST = string.Empty,
            LicenseNSF_PST = string.Empty, LicenseTGZ_PST = string.Empty, LicenseHTML_PST = string.Empty,
            LicenseMHTML_PST = string.Empty, LicensePDF_PST = string.Empty, LicenseIMAP_PST = string.Empty;

        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
                inputFileType = args[0].Trim().ToLower();
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Decrypts one line of a plan file. No passphrase is known to this build, so the call
        /// always fails and ReadLic skips the line.
        /// </summary>
        public static string DecryptString(string passphrase, string message)
        {
            if (string.IsNullOrEmpty(passphrase))
                throw new ArgumentException("No passphrase is known to this build.", "passphrase");
            throw new NotSupportedException("Plan files cannot be read by this build.");
        }

        /// <summary>
        /// The body text with the characters that XML 1.0 cannot hold removed, so that the HTML
        /// built from it still loads as XML.
        /// </summary>
        public static string getString(string text)
        {
            StringBuilder clean = new StringBuilder();
            foreach (char c in text ?? string.Empty)
                if (c == '\t' || c == '\n' || c == '\r' || (c >= 0x20 && c != 0xFFFE && c != 0xFFFF))
                    clean.Append(c);
            return clean.ToString();
        }
    }
}
