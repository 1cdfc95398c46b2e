/*
 * Gathers the client's configuration and log files into a timestamped zip in the temp folder, then
 * lets the user save it or attach it to a new Outlook message. When the form is shown,
 * CompressFiles runs on a worker thread: it walks client.xml and its includes recursively, adds
 * fixed default and ancillary files from each directory found, copies these and the *.log files
 * into a temp folder, zips that folder and enables the radio buttons through Invoke. Checking a
 * radio button sets the action button's text, which butSaveEmail_Click reads to pick saving or
 * mailing. m_tempZipFile is the state shared across threads: it is set only once zipping finishes,
 * and Cancel and FormClosing test for its file to choose between deleting the zip and raising
 * m_compressingCanceled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ConnectConfigLib;

namespace ConnectConfig
{
    public partial class WizardEmailToSupport : Form
    {
        #region Variable Definition

        private string m_formTitle = "MDXT Connect Configuration/Log Files";
        /// <summary>
        /// Set on the UI thread and polled by the worker before each copied or zipped file;
        /// volatile so the worker sees the change.
        /// </summary>
        private volatile bool m_compressingCanceled = false;
        /// <summary>
        /// Null until the worker finishes; File.Exists(null) returns false, so until then Cancel
        /// and FormClosing treat compression as still running.
        /// </summary>
        private volatile string m_tempZipFile;
        /// <summary>
        /// Client XML path; its directory is the client root, which decides whether a file is
        /// stored flat under config or inside a parent-named subfolder.
        /// </summary>
        private string m_filename;

        #endregion

        /// <summary>
        /// The action button's initial text follows whether Outlook is registered; the designer
        /// leaves the button disabled until a radio button is checked.
        /// </summary>
        public WizardEmailToSupport()
        {
            InitializeComponent();
            m_filename = Utils.BuildClientXMLFilename();

            Type officeType = GetOutlookType();
            if (officeType != null)
            {
                butSaveEmail.Text = "Email";
            }
            else
            {
                butSaveEmail.Text = "Save";
            }
        }

        #region Common Private Functions

        /// <summary>
        /// Null when no mail program is registered. Where there is no COM (Mono),
        /// GetTypeFromProgID throws NotImplementedException, which means the same.
        /// </summary>
        private static Type GetOutlookType()
        {
            try
            {
                return Type.GetTypeFromProgID("Outlook.Application");
            }
            catch (NotImplementedException)
            {
                return null;
            }
        }

        /// <summary>
        /// Late-bound through dynamic, so no Outlook interop assembly is referenced; failures
        /// surface as exceptions that butSaveEmail_Click catches and shows.
        /// </summary>
        private void ComposeOutlookEmail()
        {
            dynamic outlookApp = Activator.CreateInstance(Type.GetTypeFromProgID("Outlook.Application"));
            var mailItem = outlookApp.CreateItem(0);

            mailItem.To = "datasupport@vendor.example";
            mailItem.Subject = "Garrera Excel add-in configuration and log files from " + Environment.MachineName;
            mailItem.BodyFormat = 2;
            mailItem.HTMLBody = "Please add your text here...";
            mailItem.Attachments.Add(m_tempZipFile, 1, Type.Missing, Type.Missing);

            // Display(false) opens the draft for the user to edit and send instead of sending it.
            mailItem.Display(false);
        }

        /// <summary>
        /// Adds one to a trailing "(n)" counter or appends "(1)": "user.xml" becomes "user(1).xml"
        /// and "ABC_config(1).zip" becomes "ABC_config(2).zip".
        /// </summary>
        private string GetNewFileName(string filepath)
        {
            //Sample file name - ABC_config(1).zip
            int newFileCount = 0;
            string filenameOnly = Path.GetFileNameWithoutExtension(filepath); //ABC_config(1)
            if (filenameOnly.EndsWith(")"))
            {
                // For "ABC_config(1)" the '(' is at index 10, so this is 11, the count length is
                // 13 - 11 - 1 = 1, the count text is "1", and the name is cut back to
                // "ABC_config".
                int openingBracePosition = filenameOnly.LastIndexOf("(") + 1;
                int filecountLength = filenameOnly.Length - openingBracePosition - 1;
                string oldcount = filenameOnly.Substring(openingBracePosition, filecountLength);
                newFileCount = int.Parse(oldcount);
                filenameOnly = filenameOnly.Substring(0, openingBracePosition - 1);
            }

            return string.Format("{0}({1}){2}", filenameOnly, ++newFileCount, Path.GetExtension(filepath));
        }

        /// <summary>
        /// Tuple holds the source path, the path inside the zip, and whether the file sits outside
        /// the client root and is stored under config/&lt;parent folder name&gt;/.
        /// </summary>
        private void AddFile(string fileName, bool fileLocatedAtClientRoot, List<Tuple<string, string, bool>> lstConfigFiles)
        {
            if (!fileLocatedAtClientRoot)
            {
                string zipRelativePath = Path.Combine(@"config", Directory.GetParent(fileName).Name, Path.GetFileName(fileName));
                //In case if the consolidated folder has multiple config files with same name at different location
                while (lstConfigFiles.Exists(i => i.Item2 == zipRelativePath && i.Item3 == true))
                {
                    zipRelativePath = Path.Combine(@"config", Directory.GetParent(fileName).Name, GetNewFileName(Path.GetFileName(zipRelativePath)));
                }
                lstConfigFiles.Add(new Tuple<string, string ,bool>(fileName, zipRelativePath, true));
            }
            else
            {
                lstConfigFiles.Add(new Tuple<string, string, bool>(fileName, Path.Combine(@"config", Path.GetFileName(fileName)), false));
            }
        }
        
        /// <summary>
        /// Resolves fileName against the including file, records it, then recurses into each
        /// include it declares, so the list ends up holding the whole include tree starting at
        /// client.xml.
        /// </summary>
        private void GetAllConfigFiles(string fullfilePath, string fileName, List<Tuple<string, string, bool>> lstConfigFiles)
        {
            bool fileLocatedAtClientRoot = false;
            string clientXML = Path.Combine(Path.GetDirectoryName(m_filename), Path.GetFileName(fileName));
            fileName = Connect.FindRelativeConfig(fullfilePath, fileName);

            //If external connect path config references the help page, skip
            if (lstConfigFiles.Exists(i => i.Item1 == fileName))
                return;

            // Exact string comparison of the resolved path with the client-root copy of the same
            // file name.
            if (clientXML == fileName)
            {
                fileLocatedAtClientRoot = true;
            }

            // Loaded only to read its include list; the model is discarded afterwards.
            ConfigModel tempConfigModel = new ConfigModel(null, null);
            tempConfigModel.LoadFile(fileName);

            AddFile(fileName, fileLocatedAtClientRoot, lstConfigFiles);

            var includeList = tempConfigModel.GetAllInclude();
            if (includeList.Count > 0)
            {
                foreach (var item in includeList)
                {
                    GetAllConfigFiles(fileName, item.File, lstConfigFiles);
                }
            }
        }

        /// <summary>
        /// Adds the file only if it exists on disk and was not already reached through includes; it
        /// goes flat into config with no _Path.txt note.
        /// </summary>
        private void GetDefaultConfigFile(string fullfilePath, List<Tuple<string, string, bool>> lstConfigFiles, string filename)
        {
            // "~/config/user_config.xml" & "~/config/user_profiles.xml"
            // get the location irrespective of current platform
            string defaultConfigFile = Connect.FindRelativeConfig(fullfilePath, filename);
            if (File.Exists(defaultConfigFile))
            {
                if (!lstConfigFiles.Exists(i => i.Item1 == defaultConfigFile))
                {
                    string zipRelativePath = Path.Combine(@"config", filename);
                    lstConfigFiles.Add(new Tuple<string, string, bool>(defaultConfigFile, zipRelativePath, false));
                }
            }
        }

        private void GetDefaultConfigFiles (string fullfilePath, List<Tuple<string, string, bool>> lstConfigFiles)
        {
            GetDefaultConfigFile(fullfilePath, lstConfigFiles, "user_profiles.xml");
            GetDefaultConfigFile(fullfilePath, lstConfigFiles, "user_config.xml");
            GetDefaultConfigFile(fullfilePath, lstConfigFiles, "excel_config.xml");
        }

        /// <summary>
        /// Checks each listed name in one directory; a hit in the client root goes flat into
        /// config, a hit elsewhere is consolidated under its parent folder's name and may be
        /// renamed by AddFile.
        /// </summary>
        private void GetAncillaryConfigFiles(string directory, List<Tuple<string, string, bool>> lstConfigFiles, string rootDir)
        {
            //Find config files with relative path starting from "/config"

            //Other config files which may be used - feed-specific maps, dictionaries, and source aliases
            string[] otherConfigFiles = {
                                            "rfa.cfg",
                                            "RDMFieldDictionary",
                                            "enumtype.def",
                                            "ICESourceAliases.txt",
                                            "MonitorSuppressedNotifications.txt",
                                            "ServiceAliases.txt",
                                            "SupportInfo.txt",
                                            "mama.properties"
                                     };
            foreach (string configFile in otherConfigFiles)
            {
                string fullpath = Path.Combine(directory, configFile);
                if (!lstConfigFiles.Exists(i => i.Item1 == fullpath) && File.Exists(fullpath))
                {
                    // True only when the directory string equals the client root exactly.
                    bool fileLocatedAtClientRoot = directory == rootDir;
                    AddFile(fullpath, fileLocatedAtClientRoot, lstConfigFiles);
                }
            }
        }

        /// <summary>
        /// Called from the worker thread, so InvokeRequired is true; checking a radio button raises
        /// its CheckedChanged handler, which enables the action button and sets its text.
        /// </summary>
        private void UpdateControls()
        {
            Type officeType = GetOutlookType();
            if (officeType != null)
            {
                if (radioButtonEmail.InvokeRequired)
                {
                    radioButtonEmail.Invoke(new MethodInvoker(delegate
                    {
                        radioButtonEmail.Enabled = true;
                        radioButtonEmail.Checked = true;
                    }));
                }
            }

            if (radioButtonSaveAs.InvokeRequired)
            {
                radioButtonSaveAs.Invoke(new MethodInvoker(delegate
                {
                    radioButtonSaveAs.Enabled = true;
                    // With Outlook present this stays unchecked and Email stays selected; without
                    // it Save files is checked and the Email option stays disabled.
                    radioButtonSaveAs.Checked = officeType == null;
                }));
            }
        }

        /// <summary>
        /// A positive count sets the bar maximum, zero reports that nothing was found, and the
        /// default -1 advances one step and refreshes the percentage label.
        /// </summary>
        private void UpdateProgress(int filecount = -1)
        {
            if (filecount > 0)
            {
                if (pgsBarCompressingFiles.InvokeRequired)
                {
                    pgsBarCompressingFiles.Invoke(new MethodInvoker(delegate
                    {
                        pgsBarCompressingFiles.Maximum = filecount;
                        pgsBarCompressingFiles.Step = 1;
                    }));
                }
            }
            else if (filecount == 0)
            {
                if (lblProgress.InvokeRequired)
                {
                    lblProgress.Invoke(new MethodInvoker(delegate
                    {
                        lblProgress.Text = "Not able to find user logs/config files.";
                    }));
                }
            }
            else
            {
                // Invoke runs the delegate synchronously, so this local holds the new value before
                // the label is updated; Value 3 of Maximum 10 shows "30% complete".
                double percentage = 0;
                if (pgsBarCompressingFiles.InvokeRequired)
                {
                    pgsBarCompressingFiles.Invoke(new MethodInvoker(delegate
                    {
                        pgsBarCompressingFiles.PerformStep();
                        percentage = ((double)pgsBarCompressingFiles.Value / (double)pgsBarCompressingFiles.Maximum) * 100;
                    }));
                }

                if (lblProgress.InvokeRequired)
                {
                    lblProgress.Invoke(new MethodInvoker(delegate
                    {
                        lblProgress.Text = "Compressing......." + Math.Round(percentage) + "% complete";
                    }));
                }
            }
        }


        /// <summary>
        /// Runs on a thread-pool thread; every UI change goes through UpdateProgress or
        /// UpdateControls, and any failure ends in the message box below.
        /// </summary>
        private void CompressFiles()
        {
            ZipArchive archive = null;
            try
            {
                List<Tuple<string, string, bool>> allconfigfiles = new List<Tuple<string, string, bool>>();
                GetAllConfigFiles(m_filename, "client.xml", allconfigfiles);
                GetDefaultConfigFiles(m_filename, allconfigfiles);

                //ancillary configuration files (e.g., rfa.cfg file) can reside in any of the directories of configuration files
                HashSet<string> distinctConfigDirectory = new HashSet<string>();
                foreach (var configFile in allconfigfiles)
                {
                    // Collects each distinct folder holding a config file, since ancillary files
                    // may sit beside any of them.
                    distinctConfigDirectory.Add(Path.GetDirectoryName(configFile.Item1));
                }

                foreach (var directory in distinctConfigDirectory)
                {
                    GetAncillaryConfigFiles(directory, allconfigfiles, Path.GetDirectoryName(m_filename));
                }
                //Obtain the log files
                string[] logFiles = Directory.GetFiles(Utils.GetClientLogDir(), "*.log");
                // Two steps per file, one for the copy and one for the zip entry: 3 config files
                // and 2 logs give a maximum of 10.
                UpdateProgress((logFiles.Count() + allconfigfiles.Count) * 2);

                //create temp directory outside local garrera configs directory - avoid creating recursive folders
                string temppath = Path.Combine(Path.GetTempPath(), "MDXConnect_UserLogs_" + DateTime.Now.ToString("yyyyMMddHHmmss"));
                
                //create temporary zip file
                string tempZipFile = Path.Combine(Path.GetTempPath(), "MDXConnect_UserLogs_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip");
                // ZipFile.Open in Create mode throws if the file already exists, so a leftover zip
                // with the same second-resolution timestamp is removed first.
                if (File.Exists(tempZipFile))
                {
                    File.Delete(tempZipFile);
                }

                //Copy files to be zipped into the temp directory
                foreach (var configFile in allconfigfiles)
                {
                    // After cancellation each remaining loop breaks on its first check.
                    if (m_compressingCanceled)
                        break;

                    UpdateProgress();
                    string extractedDir = Path.Combine(temppath, Path.GetDirectoryName(configFile.Item2));
                    if (!Directory.Exists(extractedDir))
                    {
                        Directory.CreateDirectory(extractedDir);
                    }

                    // Overwrite is off; consolidated paths were made unique by AddFile, so a clash
                    // here throws into the catch below.
                    File.Copy(configFile.Item1, Path.Combine(temppath, configFile.Item2), false);
                    if (configFile.Item3 == true)
                    {
                        //Keep track of where the file was saved on client since file names may be consolidated to a single folder
                        File.WriteAllLines(Path.Combine(temppath, Path.GetDirectoryName(configFile.Item2), Path.GetFileName(configFile.Item2) + "_Path.txt"), new string[] { configFile.Item1 });
                    }
                }

                foreach (var logFile in logFiles)
                {
                    if (m_compressingCanceled)
                        break;

                    UpdateProgress();
                    string extractedDir = Path.Combine(temppath, @"logs");
                    if (!Directory.Exists(extractedDir))
                    {
                        Directory.CreateDirectory(extractedDir);
                    }

                    // Logs all land in one logs folder and overwrite any earlier copy with the
                    // same name.
                    File.Copy(logFile, Path.Combine(temppath, @"logs", Path.GetFileName(logFile)), true);
                }

                // Serialize the collected data to a file in the destination directory.
                archive = ZipFile.Open(tempZipFile, ZipArchiveMode.Create);
                // Walks everything copied, including the _Path.txt notes, so the zip mirrors the
                // temp folder's layout.
                foreach (string file in Directory.GetFiles(temppath, "*.*", SearchOption.AllDirectories))
                {
                    if (m_compressingCanceled)
                        break;

                    UpdateProgress();
                    //file path is relative to zip( does not contain MDXConnect_UserLogs_20210625094344 at top level)
                    // Either separator is trimmed: off Windows the path goes on with '/', and a
                    // leading '/' would make the entry name absolute.
                    archive.CreateEntryFromFile(file, file.Replace(temppath, "").TrimStart(@"\/".ToCharArray()), CompressionLevel.Optimal);
                }

                // The temp copy is removed once zipped; only the zip file stays.
                if (Directory.Exists(temppath))
                {
                    Directory.Delete(temppath, true);
                }
                // Set before UpdateControls so that when the buttons are enabled, the save and
                // mail paths find the zip.
                m_tempZipFile = tempZipFile;
                UpdateControls();
            }
            catch (Exception ex)
            {
                // Shown from the worker thread, not through Invoke.
                System.Windows.Forms.MessageBox.Show("An unexpected error has occurred. Please re-launch this utility or contact support if problem persists." + Environment.NewLine + ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Disposing the archive writes its remaining structure and closes the zip file.
                if (archive != null)
                {
                    archive.Dispose();
                }
            }
        }

        /// <summary>
        /// Starts in the user's Documents folder and returns an empty string when the dialog is not
        /// confirmed.
        /// </summary>
        private string OpenSaveDialog(string fileName)
        {
            string initialpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Zip files (*.zip)|*.zip";
            if (initialpath != null)
                saveFileDialog.InitialDirectory = initialpath;
            saveFileDialog.FileName = fileName;
            if (System.Windows.Forms.DialogResult.OK == saveFileDialog.ShowDialog())
            {
                return saveFileDialog.FileName;
            }
            return string.Empty;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// If the zip exists compression finished, so it is deleted; otherwise the worker is told
        /// to stop before the form closes.
        /// </summary>
        private void butCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(m_tempZipFile))
                {
                    File.Delete(m_tempZipFile);
                }
                else
                {
                    //if temp zip file does not exist, file compression is in progress. 
                    m_compressingCanceled = true;
                    // Pauses the UI thread 100 ms after raising the flag, before closing.
                    System.Threading.Thread.Sleep(100);
                }
                // Close also raises FormClosing, which runs the same delete-or-cancel check again.
                this.Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void butSaveEmail_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The text comes from the radio handlers, or from the constructor before either is
                // checked.
                if (butSaveEmail.Text == "Save")
                {
                    if (File.Exists(m_tempZipFile))
                    {
                        string fileNameToSave = OpenSaveDialog("MDXConnectUser_Logs_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip");
                        // A cancelled dialog returns an empty string, which leaves the temp zip in
                        // place and the form open.
                        if (!string.IsNullOrEmpty(fileNameToSave))
                        {
                            // Overwrite is on, so a file the user chose to replace is overwritten.
                            File.Copy(m_tempZipFile, fileNameToSave, true);
                            File.Delete(m_tempZipFile);
                            this.Close();
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("An unexpected error has occurred. Please re-launch this utility or contact support if problem persists.", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    if (File.Exists(m_tempZipFile))
                    {
                        // The temp zip is deleted right after the draft is displayed.
                        ComposeOutlookEmail();
                        File.Delete(m_tempZipFile);
                        this.Close();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("An unexpected error has occurred. Please re-launch this utility or contact support if problem persists.", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                Cursor.Current = Cursors.Default;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Compression starts only once the form is visible; the worker updates the UI through
        /// Invoke on the form's controls.
        /// </summary>
        private void WizardEmailToSupport_Shown(object sender, EventArgs e)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                this.CompressFiles();
            });
        }

        /// <summary>
        /// Enables the action button and switches it to saving.
        /// </summary>
        private void radioButtonSaveAs_CheckedChanged(object sender, EventArgs e)
        {
            butSaveEmail.Enabled = true;
            butSaveEmail.Text = "Save";
        }

        /// <summary>
        /// Enables the action button and switches it to mailing.
        /// </summary>
        private void radioButtonEmail_CheckedChanged(object sender, EventArgs e)
        {
            butSaveEmail.Enabled = true;
            butSaveEmail.Text = "Email";
        }

        /// <summary>
        /// Runs on every close, including after Save, Email or Cancel; once the zip has been
        /// deleted the else branch only raises the cancel flag and pauses.
        /// </summary>
        private void WizardEmailToSupport_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Comments same as Cancel
            try
            {
                if (File.Exists(m_tempZipFile))
                {
                    File.Delete(m_tempZipFile);
                }
                else
                {
                    //if temp zip file does not exist, file compression is in progress. 
                    m_compressingCanceled = true;
                    System.Threading.Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        #endregion
    }
}
