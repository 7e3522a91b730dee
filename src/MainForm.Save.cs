/*
 * Runs the export on the worker thread that btnConvert_Click starts, reading options from static
 * Program fields and MainForm fields set beforehand. Save picks the log path, then either hands
 * NSF input to Export_NSF_TO_PST_EML_MBOX or loops over Program.arrFiles. For each file it opens
 * the input with Aspose.Email's PersonalStorage, creates that file's outputs (PST store, single
 * mbox writer, TGZ archive) and calls CrawlFolders. CrawlFolders walks the folder tree depth-first
 * and exports only folders whose full path matches a selected NodeClass entry. Errors are appended
 * to Program.LogPATH, and the finally block always reports the end of the run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Mbox;
using Aspose.Email;
using Aspose.Email.Mime;
using Aspose.Email.Storage;
using Aspose.Email.Mapi;
using System.Net.Mail;
using System.IO;

namespace OstFileExporter
{
    partial class MainForm
    {
        void Save()
        {
             
            try
            {
                // One temp staging folder is made per run and shared by all input files; CreateTGZ
                // packs it into a separate archive for each file.
                if (Program.outFileType == "TGZ")
                {
                    TGZ_Extract_Path = Path.GetTempPath() + "\\TGZ_Path_" + Guid.NewGuid().ToString().Substring(0, 5) + "\\";
                }
                if (Program.outFileType != "IMAP")
                {
                    // The log sits in the output folder, named with three Guid characters. Doubled
                    // backslashes are collapsed, so "D:\out" gives "D:\out\log_ab1.txt".
                    Program.LogPATH = OutputLocationLogs + "\\log_" + Guid.NewGuid().ToString().Substring(0, 3) + ".txt";
                    Program.LogPATH = Program.LogPATH.Replace("\\\\", "\\");
                }
                try
                {
                    // Writing the first line creates the log file; if that fails, the export still
                    // runs without a log.
                    System.IO.File.AppendAllText(Program.LogPATH, "Start Logs");
                }
                catch { }
              
                ShowMessage(0, string.Empty);

                // Declared outside the loop and reassigned only when the output is PST, so it
                // stays null for other formats.
                Aspose.Email.Storage.Pst.PersonalStorage outputPst = null;
             
                if (Program.inputFileType == "nsf")
                {
                    Export_NSF_TO_PST_EML_MBOX();
                }
                else
                {

                    List<NodeClass> results;
                    foreach (String myFileName in Program.arrFiles)
                    {
                        Program.cFileName = myFileName;
                        // Picks this file's checked folders by comparing the trimmed stored name
                        // with the path as listed in arrFiles. A file with no checked folders is
                        // skipped before any output is created.
                        results = Program.arrSelectedFolders.FindAll(delegate(NodeClass p) { return p.FileName.Trim() == myFileName; });

                        if (results.Count == 0)
                        {
                            continue;

                        }

                        Program.currentFileName = Path.GetFileNameWithoutExtension(myFileName);
                        // Names longer than 20 characters are cut to 19 plus ".", so a
                        // 25-character name becomes 20 characters.
                        if (Program.currentFileName.Length > 20) Program.currentFileName = Program.currentFileName.Substring(0, 19) + ".";
                        if (Program.outFileType == "MBOX")
                        {
                            try
                            {
                                // In single mode each input gets a folder named after the file,
                                // holding one mbox named "single_" plus two Guid characters.
                                if (Program.mboxType == Program.mboxTypeEnum.single.ToString())
                                {
                                    string SingleNewfileName = GetSafeFilename(System.IO.Path.GetFileName(myFileName));

                                    string SingleoutputFolder = OutputLocation + "\\" + SingleNewfileName;
                                    SingleoutputFolder = SingleoutputFolder.Replace("\\\\", "\\");
                                    if (!System.IO.Directory.Exists(SingleoutputFolder)) System.IO.Directory.CreateDirectory(SingleoutputFolder);

                                    string SinglePath = SingleoutputFolder + "\\single_" + Guid.NewGuid().ToString().Substring(0, 2) + ".mbox";

                                     writerSingle = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(SinglePath, false);
                                }
                            }
                            catch (Exception ex)
                            {
                                // No writer is left over from the file before.
                                writerSingle = null;
                                try
                                {
                                    System.IO.File.AppendAllText(Program.LogPATH, ex.ToString());
                                }
                                catch { }
                            }
                        }

                        if (Program.outFileType == "PST")
                        {
                            try
                            {
                                ShowMessage(0, string.Empty);
                                // The PST output is named after the input plus "_" and two Guid
                                // characters, and is created in Unicode format.
                                string pstOutputFile = OutputLocation + "\\" + GetSafeFilename(Path.GetFileNameWithoutExtension(myFileName).Trim()) + "_" + Guid.NewGuid().ToString().Substring(0, 2).Trim() + ".pst";
                                outputPst = Aspose.Email.Storage.Pst.PersonalStorage.Create(pstOutputFile, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);

                            }
                            catch (Exception ex)
                            {

                                try
                                {
                                    System.IO.File.AppendAllText(Program.LogPATH, ex.ToString());
                                }
                                catch { }
                            }

                        }
                        try
                        {
                            pst = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(myFileName);
                        }
                        catch (Exception ex)
                        {
                            // A file that cannot be opened is logged and left out; the export goes
                            // on with the next file, and this file's outputs are still closed below.
                            pst = null;
                            try
                            {
                                System.IO.File.AppendAllText(Program.LogPATH, ex.ToString());
                            }
                            catch { }
                        }

                        try
                        {
                            // The root path is recorded before branching. A failure from here on
                            // is logged and skips the rest of this file's crawl, but not its TGZ
                            // or close steps.
                            TopFolder1 = pst.RootFolder.RetrieveFullPath();
                            if (Program.outFileType == "NSF")
                            {
                                START_NSF(results, myFileName, pst);

                            }
                            else
                            {
                                string exportTextType = Program.outFileType;
                                // For contact or calendar output, the type passed down is replaced
                                // by "contacts" or "calendars".
                                if (Program.outType == Program.outTypeEnum.contacts.ToString()) exportTextType = "contacts";
                                else if (Program.outType == Program.outTypeEnum.calendars.ToString()) exportTextType = "calendars";

                                // A new builder for each input file, so text from the file before
                                // does not carry over.
                                SBContact = new StringBuilder();

                                Program.PSTRootFolder = pst.RootFolder.DisplayName;
                                // The crawl starts at the root's subfolders, so the root folder
                                // itself is never read for messages.
                                CrawlFolders(pst.RootFolder.GetSubFolders(), results, myFileName, pst, exportTextType, outputPst);
                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                System.IO.File.AppendAllText(Program.LogPATH, ex.ToString());
                            }
                            catch { }
                        }

                        if (Program.outFileType == "TGZ")
                        {
                            // The archive is named after the input plus two Guid characters and
                            // packs whatever the staging folder holds at this point.
                            String tgzpath = OutputLocation + "\\" + GetSafeFilename(Path.GetFileNameWithoutExtension(myFileName) + "_" + Guid.NewGuid().ToString().Substring(0, 2).Trim()) + ".tgz";
                            CreateTGZ(TGZ_Extract_Path, tgzpath);
                        }
                        try
                        {
                            pst.Dispose();
                        }
                        catch { }

                    // Each input file's output store and single mbox are closed when that file is done.
                    try
                    {
                        if (outputPst != null)
                        {
                            outputPst.Dispose();
                        }
                    }
                    catch
                    {
                    }
                   

                    if (Program.outFileType == "MBOX")
                    {
                        try
                        {
                            if (Program.mboxType == Program.mboxTypeEnum.single.ToString())
                            {
                                writerSingle.Dispose();
                            }

                        }
                        catch { }
                    }
                    }
                }


            }
            catch (Exception ex)
            {
                try
                {
                    pst.Dispose();

                    System.IO.File.AppendAllText(Program.LogPATH, ex.ToString());
                }
                catch { }



            }
            finally
            {


                // Runs after success and after failure alike, so the completion status and the
                // demo message always appear; the message box is shown from the worker thread.
                ShowMessage(-2, string.Empty);


                if (Program.isDemo) System.Windows.Forms.MessageBox.Show(Program.demoMsg);
                try
                {
                    System.IO.File.AppendAllText(Program.LogPATH, Environment.NewLine + "End... Logging...");
                }
                catch { }

            }
        }

        /// <summary>
        /// Walks folders depth-first. A folder's messages are read only when its full path matches
        /// a selected entry and, if empty folders are ignored, it has content: with ignoreEmpty
        /// true and ContentCount 0, it is skipped. The walk goes into subfolders whether or not the
        /// parent was selected, so a checked child under an unchecked parent is still exported.
        /// </summary>
        void CrawlFolders(FolderInfoCollection collection, List<NodeClass> results, String fileName, PersonalStorage Frompst, String exportType, PersonalStorage toPst)
        {
            try
            {
                NodeClass currentResult;
                FolderInfoCollection subFolders;

                foreach (FolderInfo folder in collection)
                {

                    // RetrieveFullPath() is evaluated against each selected entry until one
                    // matches; this is the value that PrintRecursive stored from the node's Name.
                    currentResult = results.Find(delegate(NodeClass p) { return p.NodeFullPath == folder.RetrieveFullPath(); });

                    if (currentResult != null)
                    {
                        if ((Program.ignoreEmpty && folder.ContentCount > 0) || !Program.ignoreEmpty)
                        {
                            Read_All_Messages_From_Folder(folder, fileName, Frompst, toPst);

                        }
                    }
                    subFolders = folder.GetSubFolders();
                    if (subFolders.Count > 0)
                    {
                        CrawlFolders(subFolders, results, fileName, Frompst, exportType, toPst);

                    }
                }

            }
            catch (Exception ex)
            {

                // A single try covers the whole loop, so an exception in one folder ends this
                // level's loop. It is logged and control returns to the caller's level, which goes
                // on with its own next folder.
                try
                {
                    System.IO.File.AppendAllText(Program.LogPATH, ex.ToString());
                }
                catch { }
            }
        }

    }
}
