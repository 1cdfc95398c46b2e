/*
 * Runs a configuration editor window: a tree of configuration entries on the left, a property grid
 * for the selected entry on the right, and a description pane below. The form acts as the
 * ConfigModel's notification sink, so every structural change the model makes (add, remove,
 * rename, clear, modify) comes back through the IConfigNotify callbacks and is mirrored into
 * TreeView nodes. Each node's Tag holds its entry, and each entry keeps a reference to its node,
 * which lets selection, removal and lookup go either way. Load, save, new, drag-drop and the
 * quick-setup wizards all pass through AllowUserSave first, so unsaved changes are offered for
 * saving before the model is replaced. Extra windows opened for included files register with the
 * main window, which prompts each of them when it closes.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Security.Cryptography;
using static ConnectConfig.ConfigModelProviders;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using ConnectConfigLib;
using static ConnectConfig.ConfigModelCapture;
using static ConnectConfig.ConfigModelTransformer;

namespace ConnectConfig
{
    public partial class ConfigForm : Form, ConfigModel.IConfigNotify
    {
        /// <summary>
        /// Base HKCU path for this tool's settings; "RecentFiles" and "Settings" subkeys are
        /// appended to it for the recent-document list and the persisted options.
        /// </summary>
        String m_regPath = "Software\\Garrera\\CALVIZO Connect\\ConnectConfig\\";

        /// <summary>
        /// The configuration being edited; created in Construct with this form as its notify target
        /// and the property grid it edits through.
        /// </summary>
        ConfigModel m_model;
        RecentDocMgr m_recentDocMgr;
        /// <summary>
        /// Base window title as set by the designer, captured before SetFormTitle starts rewriting
        /// Text with the file name and modified marker.
        /// </summary>
        string m_formTitle;
        /// <summary>
        /// Full path of the loaded or last saved file; null means untitled, which routes Save to
        /// Save As and blocks opening includes, whose paths are resolved relative to it.
        /// </summary>
        string m_filename;
        bool m_modified;
        /// <summary>
        /// Cleared once the property grid's description area has been enlarged on a selection made
        /// after its handle exists.
        /// </summary>
        bool m_fFirstTime = true;
        /// <summary>
        /// The window that owns the shared sub-window list; equals this for a top-level window and
        /// the opener's main form for include windows.
        /// </summary>
        ConfigForm m_mainConfigForm;
        /// <summary>
        /// Windows opened from this one for included files; only the main form's list is filled,
        /// and FormClosing prompts each entry before this window may close.
        /// </summary>
        List<ConfigForm> m_subForms = new List<ConfigForm>();

        /// <summary>
        /// Main-window constructor used when no file is given; besides building the form, it
        /// registers the executable for the "Open with" shell command of the current user.
        /// </summary>
        public ConfigForm()
        {
            m_mainConfigForm = this;
            // Passing null gives this window its own recent-document manager rather than sharing
            // another window's.
            Construct(null);

            // Support XML file association
            string exePath = Application.ExecutablePath;
            string exeName = Path.GetFileName(exePath);
            // Per-user application registration key; writing under HKCU needs no administrator
            // rights and is repeated on every parameterless start.
            string regPath = @"Software\Classes\Applications\" + exeName + @"\shell\open\command";
            using (RegistryKey baseHive = Registry.CurrentUser.CreateSubKey(regPath, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                // The default value becomes "<exe path>" "%1", so the shell passes the chosen file
                // as the first argument, which presumably reaches the filename constructor.
                baseHive.SetValue(null, '"' + exePath + "\" \"%1\"");
            }
        }
        /// <summary>
        /// Top-level window that opens a file straight away, for example when started with a file
        /// argument.
        /// </summary>
        public ConfigForm(string filename)
        {
            m_mainConfigForm = this;
            Construct(null);
            LoadFile(filename);
        }
        /// <summary>
        /// Sub-window for an included file; it shares the main window's recent-document manager so
        /// the File menu's recent list stays common to all windows.
        /// </summary>
        public ConfigForm(string filename, ConfigForm mainForm)
        {
            m_mainConfigForm = mainForm;
            Construct(mainForm.m_recentDocMgr);
            LoadFile(filename);
        }
        /// <summary>
        /// Shared setup for all constructors; InitializeComponent must run first because every
        /// later step touches designer-created controls.
        /// </summary>
        private void Construct(RecentDocMgr docMgrShare)
        {
            InitializeComponent();

            // Without a Cache Host user directory the Cache Host open item is dropped from the
            // File menu and the client open item is relabelled generically.
            if (Connect.GetCacheHostUserDir() == null)
            {
                fileToolStripMenuItem.DropDownItems.Remove(openCacheHostConfigurationFileToolStripMenuItem);
                openToolStripMenuItem.Text = "Open from configuration folder...";
            }

            SolidSplitter.Hook(m_splitContainerH);
            SolidSplitter.Hook(m_splitContainerV);

            // The recent-file list is built into the File menu and reopens files through
            // LoadRecentFile, which prompts for unsaved changes first.
            m_recentDocMgr = new RecentDocMgr(fileToolStripMenuItem, new RecentDocMgr.LoadFileDelegate(LoadRecentFile), m_regPath + "RecentFiles", docMgrShare);
            // Must happen before any SetModified call that forces a title update, since
            // SetFormTitle appends m_formTitle to the new title.
            m_formTitle = Text;
            // Handing the form in as the notify target means the model's own add and remove calls
            // build the tree through OnItemAdded and OnItemRemoved.
            m_model = new ConfigModel(this, m_propGrid);

            SetModified(false, false);

            // Restores the advanced-properties toggle and the external text editor from the
            // registry before the user can open any editor.
            LoadSettings();

            m_treeDesc.Text = "";

            // Accepts files dragged from the shell; DragEnter enables the copy effect and DragDrop
            // decides which window opens each file.
            AllowDrop = true;
            DragEnter += new System.Windows.Forms.DragEventHandler(DragEnterHandler);
            DragDrop += new System.Windows.Forms.DragEventHandler(DragDropHandler);
        }

        /// <summary>
        /// Selects the node linked to a model entry; setting SelectedNode raises AfterSelect, which
        /// loads the entry into the property grid.
        /// </summary>
        void Select(ConfigModel.TreeEntry entry)
        {
            TreeNode node = (TreeNode)entry.GetNode();
            m_tree.SelectedNode = node;
        }

        /// <summary>
        /// Depth-first, pre-order search below rootNode for the first node whose text matches
        /// exactly and case-sensitively; rootNode itself is not tested, and null comes back when
        /// nothing matches.
        /// </summary>
        public TreeNode GetNode(string name, TreeNode rootNode)
        {
            TreeNode result = null;
            foreach (TreeNode node in rootNode.Nodes)
            {
                if (node.Text.Equals(name))
                {
                    result = node;
                    break;
                }
                // A match in a child's subtree stops the loop so earlier branches win; for
                // siblings A and B each with a child "X", the one under A is returned.
                result = GetNode(name, node);
                if (result != null) break;
            }
            return result;
        }

        /// <summary>
        /// Selects by display label, as the wizards do with labels like "Name (Type)"; only the
        /// subtree under the first root node is searched, and nothing changes when no node matches.
        /// </summary>
        void Select(string nodeText)
        {
            if (m_tree.Nodes.Count > 0)
            {
                TreeNode node = GetNode(nodeText, m_tree.Nodes[0]);
                if (node != null)
                {
                    m_tree.SelectedNode = node;
                }
            }
        }

        /// <summary>
        /// Offering only the Copy effect for file-drop data leaves other drag data refused, so
        /// DragDrop is reached only for file lists.
        /// </summary>
        void DragEnterHandler(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// The first .xml file in the drop replaces this window's document; each further .xml file
        /// opens in its own window, and files with other extensions are ignored.
        /// </summary>
        void DragDropHandler(object sender, System.Windows.Forms.DragEventArgs e)
        {
            String[] files = (String[])e.Data.GetData(DataFormats.FileDrop);

            bool first = true; ;
            foreach (string str in files)
            {
                // Extension test ignores case, so "A.XML" and "a.xml" both qualify.
                if (Path.GetExtension(str).ToLower() == ".xml")
                {
                    if (first)
                    {
                        first = false;
                        // If the user cancels the save prompt the whole drop is abandoned,
                        // including the .xml files that would have opened in new windows.
                        if (AllowUserSave())
                        {
                            LoadFile(str);
                        }
                        else return;
                    }
                    else
                    {
                        OpenFileInNewWindow(str);
                    }
                }
            }
        }

        void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileNew();
        }

        /// <summary>
        /// Plain open: with a null starting directory the dialog keeps its own default folder.
        /// </summary>
        void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoOpen(null);
        }
        void openClientToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Null when the client user directory is unknown, in which case DoOpen falls back to
            // the dialog's default folder.
            string dir = GetClientConfigDir();
            DoOpen(dir);
        }
        void openCacheHostConfigurationFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Looked up again at click time rather than relying on Construct, since the directory
            // can be absent when the item is used.
            string userDir = Connect.GetCacheHostUserDir();
            if (userDir == null)
            {
                MessageBox.Show("Unable to locate Cache Host user data directory. Is there a default Cache Host instance running on this PC?", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string startDir = Path.Combine(userDir, "config");

            DoOpen(startDir);
        }

        /// <summary>
        /// Shared open path: prompt for unsaved changes, show an XML-only file dialog starting in
        /// startingDir when one is given, and load the chosen file.
        /// </summary>
        void DoOpen(string startingDir)
        {
            if (AllowUserSave())
            {
                OpenFileDialog d = new OpenFileDialog();
                d.Filter = "XML files (*.xml)|*.xml";
                if (startingDir != null)
                {
                    d.InitialDirectory = startingDir;
                }
                if (System.Windows.Forms.DialogResult.OK == d.ShowDialog())
                {
                    LoadFile(d.FileName);
                }
            }
        }
        /// <summary>
        /// Callback from the recent-document list; it goes through the same unsaved-changes prompt
        /// as the other open paths.
        /// </summary>
        void LoadRecentFile(string filename)
        {
            if (AllowUserSave())
            {
                LoadFile(filename);
            }
        }
        /// <summary>
        /// True only when the file's own directory equals the default-config directory, ignoring
        /// case; files in subfolders of it return false, as do null paths.
        /// </summary>
        bool IsDefaultConfigLoc(string filename)
        {
            bool result = false;
            if (filename != null)
            {
                string defaultConfigLoc = Connect.GetDefaultConfigDir();
                String dirname = Path.GetDirectoryName(filename);
                if (defaultConfigLoc != null && dirname != null)
                {
                    result = (string.Compare(defaultConfigLoc, dirname, true) == 0);
                }
            }
            return result;
        }
        /// <summary>
        /// Replaces the window's document with filename after an extra confirmation for files in
        /// the default-config folder; failures are reported and leave the window untitled.
        /// </summary>
        void LoadFile(string filename)
        {
            if (IsDefaultConfigLoc(filename))
            {
                if (MessageBox.Show("Are you sure you wish to open a configuration file from the 'defaultconfig' folder?\r\n\r\nEditing a file here is unlikely to affect your CALVIZO Connect configuration. Use 'File->Open from Client configuration folder...' or 'File->Open from Cache Host configuration folder...' to open the active configuration files.", m_formTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
            }
            try
            {
                // The model is cleared before loading, which clears the tree and grid through
                // OnConfigCleared, so entries from the previous file never mix with the new ones.
                m_model.Clear();

                // Loading raises OnItemAdded for each entry, and each of those marks the document
                // modified.
                m_model.LoadFile(filename);

                m_filename = filename;

                // Resets the modified flag set by the load callbacks and forces a title refresh,
                // since m_filename has changed even when the flag has not.
                SetModified(false, true);
                // The tree is expanded and its first root selected, which fills the grid and
                // description pane.
                m_tree.ExpandAll();
                if (m_tree.Nodes.Count > 0)
                {
                    m_tree.SelectedNode = m_tree.Nodes[0];
                }
                m_recentDocMgr.SetRecent(m_filename);
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to load configuration from [" + filename + "]: " + e.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A failed load leaves no file bound to the window, so a later Save goes to Save
                // As instead of overwriting the file that failed.
                m_filename = null;
                SetModified(false, true);
            }
        }

        void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileSave();
        }

        void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileSaveAs();
        }

        /// <summary>
        /// Saves to the current file, or asks for a name when there is none; returns false if the
        /// user declines, cancels or the write throws, so AllowUserSave can abort its caller.
        /// </summary>
        bool FileSave()
        {
            if (m_filename != null)
            {
                try
                {
                    // False here means the user declined the default-config warning; no error is
                    // shown in that case.
                    if (!SaveFile(m_filename))
                    {
                        return false;
                    }
                    SetModified(false, false);
                    m_recentDocMgr.SetRecent(m_filename);
                    return true;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Unable to save configuration to [" + m_filename + "]: " + e.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                // An untitled document can only be saved by choosing a name.
                return FileSaveAs();
            }

        }
        /// <summary>
        /// Writes the model to filename after the default-config warning; returns false only when
        /// that warning is declined, and lets exceptions from the model reach the caller.
        /// </summary>
        bool SaveFile(string filename)
        {
            if (IsDefaultConfigLoc(filename))
            {
                if (MessageBox.Show("Are you sure you wish to save a configuration file in the 'defaultconfig' folder?\r\n\r\nEditing a file here is unlikely to affect your CALVIZO Connect configuration. Use 'File->Open from Client configuration folder...' or 'File->Open from Cache Host configuration folder...' to open the active configuration files.", m_formTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Yes)
                {
                    return false;
                }
            }
            // Deselect, so context remains valid for modal message dialogs.
            object saveobj = m_propGrid.SelectedObject;
            m_propGrid.SelectedObject = null;
            m_model.SaveFile(filename);
            // The selection is restored so the grid shows the same entry as before saving.
            m_propGrid.SelectedObject = saveobj;
            return true;
        }

        /// <summary>
        /// Asks for a target file with overwrite confirmation, saves it and rebinds the window to
        /// it; returns false if the dialog is cancelled, the warning is declined or saving fails.
        /// </summary>
        bool FileSaveAs()
        {
            SaveFileDialog d = new SaveFileDialog();

            d.OverwritePrompt = true;
            if (m_filename == null)
            {
                d.FileName = "Untitled.xml";
            }
            else
            {
                // Suggests only the current file's name: "C:\cfg\a.xml" gives "a.xml"; a path with
                // no backslash, or one only at index 0, gives "Untitled.xml".
                int i = m_filename.LastIndexOf("\\");
                if (i > 0)
                {
                    d.FileName = m_filename.Substring(i + 1);
                }
                else
                {
                    d.FileName = "Untitled.xml";
                }
            }

            d.Filter = "XML files (*.xml)|*.xml";
            if (System.Windows.Forms.DialogResult.OK == d.ShowDialog())
            {
                String filename = d.FileName;

                try
                {
                    if (!SaveFile(filename))
                    {
                        return false;
                    }
                
                    m_filename = filename;
                    // The forced refresh puts the new file name in the title even when the
                    // modified flag was already false.
                    SetModified(false, true);
                    m_recentDocMgr.SetRecent(m_filename);
                    return true;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Unable to save configuration to [" + filename + "]: " + e.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return false;
        }

        void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing the main window asks once about each modified window, then ends the program.
            m_mainConfigForm.Close();
        }

        /// <summary>
        /// These Insert handlers share one pattern: ask the model for the entry with the argument
        /// true, select its tree node, then move keyboard focus to the property grid so editing can
        /// start.
        /// </summary>
        void loggingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetLogging(true));
            m_propGrid.Select();
        }
        void licenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetLicence(true));
            m_propGrid.Select();
        }
        void auditingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetAuditing(true));
            m_propGrid.Select();
        }
        void supportInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetSupportInfo(true));
            m_propGrid.Select();
        }

        void cacheConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetCacheConfig(true));
            m_propGrid.Select();
        }
        void excelConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetExcelConfig(true));
            m_propGrid.Select();
        }

        void cacheHostToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetCacheHost(true));
            m_propGrid.Select();
        }
        void cacheHostDataFlowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetCacheHostDataFlow(true));
            m_propGrid.Select();
        }
        void addDataCollectorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetDataCollector(true));
            m_propGrid.Select();
        }

        void fIXConnectorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetFIXConnector(true));
            m_propGrid.Select();
        }
        void tREPConnectorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetTREPConnector(true));
            m_propGrid.Select();
        }
        void webSocketsConnectorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetWSConnector(true));
            m_propGrid.Select();
        }
        void jSONOverWebSocketConnectorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetWSJConnector(true));
            m_propGrid.Select();
        }

        void defaultProvidersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.GetDefaultProviders(true));
            m_propGrid.Select();
        }

        void includeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.AddInclude(true));
            m_propGrid.Select();
        }

        void addCopyDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.AddCopyDirectory(true));
            m_propGrid.Select();
        }

        void addHTTPGetFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.AddHTTPGetFiles(true));
            m_propGrid.Select();
        }


        /// <summary>
        /// Public so code outside the menu handlers can also trigger the add.
        /// </summary>
        public void UserAddManagedProcess()
        {
            Select(m_model.AddManagedProcess(true));
            m_propGrid.Select();
        }

        public void UserAddEnvVar()
        {
            Select(m_model.AddEnvVar(true));
            m_propGrid.Select();
        }

        void addManagedProcessToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserAddManagedProcess();
        }

        void addEnvVarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserAddEnvVar();
        }

        void providerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserAddProvider();
        }

        /// <summary>
        /// Lets the user pick a provider type and name, then builds the instance by reflection; the
        /// chosen type needs a constructor taking the name as its single argument.
        /// </summary>
        public void UserAddProvider()
        {
            var provDlg = new AddProviderDlg(m_model.GetAvailableProviders(), "Provider");
            if (DialogResult.OK == provDlg.ShowDialog())
            {
                var newProv = (Provider)Activator.CreateInstance(provDlg.TypeAdded, provDlg.NameAdded);
                // A false result is shown to the user as a duplicate name, and nothing is
                // selected.
                if (m_model.AddProvider(newProv, true))
                {
                    Select(newProv);
                    m_propGrid.Select();
                }
                else
                {
                    MessageBox.Show("Provider [" + provDlg.NameAdded + "] already exists");
                }
            }
        }

        void addCaptureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserAddCaptureConnector();
        }

        void addTransformationInterfaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserAddTransformer();
        }
 
        /// <summary>
        /// Same flow as UserAddProvider, but offers the model's capture connector types and casts
        /// the instance to Capture.
        /// </summary>
        public void UserAddCaptureConnector()
        {
            var provDlg = new AddProviderDlg(m_model.GetAvailableCaptures(), "Capture Connector");
            if (DialogResult.OK == provDlg.ShowDialog())
            {
                var newProv = (Capture)Activator.CreateInstance(provDlg.TypeAdded, provDlg.NameAdded);
                if (m_model.AddCapture(newProv, true))
                {
                    Select(newProv);
                    m_propGrid.Select();
                }
                else
                {
                    MessageBox.Show("Capture interface [" + provDlg.NameAdded + "] already exists");
                }
            }
        }

        /// <summary>
        /// Same flow as UserAddProvider, but offers the model's transformer types and casts the
        /// instance to Transformer.
        /// </summary>
        public void UserAddTransformer()
        {
            var provDlg = new AddProviderDlg(m_model.GetAvailableTransformers(), "Transformation interface");
            if (DialogResult.OK == provDlg.ShowDialog())
            {
                var newProv = (Transformer)Activator.CreateInstance(provDlg.TypeAdded, provDlg.NameAdded);
                if (m_model.AddTransformer(newProv, true))
                {
                    Select(newProv);
                    m_propGrid.Select();
                }
                else
                {
                    MessageBox.Show("Transformation interface [" + provDlg.NameAdded + "] already exists");
                }
            }
        }

        void profileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Select(m_model.AddProfile(true));
            m_propGrid.Select();
        }

        /// <summary>
        /// Removes an entry after confirmation when it supports deletion; the tree node goes away
        /// through the model's OnItemRemoved callback, not here.
        /// </summary>
        void RemoveItem(ConfigModel.TreeEntry entry)
        {
            if (entry.IsDeleteSupported())
            {
                DialogResult dlgResult = MessageBox.Show("Remove '" + entry.ItemName + "'?", m_formTitle, MessageBoxButtons.YesNo);
                if (System.Windows.Forms.DialogResult.Yes == dlgResult)
                {
                    if (!m_model.Remove(entry))
                    {
                        MessageBox.Show("Internal error: failed to remove '" + entry.ItemName + "'", m_formTitle, MessageBoxButtons.OK);
                    }
                }
            }

        }

        /// <summary>
        /// Handler for the Delete shortcut; it acts only when the tree has focus, so pressing
        /// Delete while editing in the property grid does not remove the selected item.
        /// </summary>
        void OnEditDelete(object sender, EventArgs e)
        {
            if (m_tree.Focused)
            {
                TreeNode node = m_tree.SelectedNode;
                if (node != null)
                {
                    ConfigModel.TreeEntry entry = (ConfigModel.TreeEntry)node.Tag;
                    RemoveItem(entry);
                }
            }
        }

        /// <summary>
        /// Toggles the process-wide advanced-properties flag, updates the check mark, redraws the
        /// grid so it can show or hide properties, and persists the choice as "Advanced".
        /// </summary>
        void advancedOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PropertySorter.Advanced = !PropertySorter.Advanced;
            advancedOptionsToolStripMenuItem.Checked = PropertySorter.Advanced;

            m_propGrid.Refresh();
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(m_regPath + "Settings", RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (regKey != null)
            {
                regKey.SetValue("Advanced", PropertySorter.Advanced);
            }
        }

        /// <summary>
        /// Lets the user pick the external text editor executable and persists it as "TextEditor";
        /// the dialog starts in the current editor's folder.
        /// </summary>
        void chooseTextEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog();
            var fileDir = Path.GetDirectoryName(PGExternalFileEditor.TextEditor);
            var filename = Path.GetFileName(PGExternalFileEditor.TextEditor);
            // A bare name such as "notepad.exe" has an empty directory part, and an unset editor
            // gives null; both start the dialog in the system directory.
            if (fileDir != null && fileDir.Length > 0)
            {
                dlg.InitialDirectory = fileDir;
            }
            else
            {
                dlg.InitialDirectory = Environment.SystemDirectory;
            }
            dlg.FileName = filename;
            dlg.Title = "Choose Text Editor";

            if (DialogResult.OK == dlg.ShowDialog())
            {
                PGExternalFileEditor.TextEditor = dlg.FileName;
                RegistryKey regKey = Registry.CurrentUser.CreateSubKey(m_regPath + "Settings", RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (regKey != null)
                {
                    regKey.SetValue("TextEditor", PGExternalFileEditor.TextEditor);
                }
            }
        }

        /// <summary>
        /// Reads the persisted options when the window is built; a missing key or value keeps the
        /// current defaults.
        /// </summary>
        void LoadSettings()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(m_regPath + "Settings", false);
            if (regKey != null)
            {
                Object regobj = regKey.GetValue("Advanced");
                if (regobj != null)
                {
                    try
                    {
                        // The value is stored with SetValue(bool), so it reads back as text and is
                        // parsed; unparsable text is ignored by the empty catch.
                        bool advanced = bool.Parse(regobj.ToString());
                        advancedOptionsToolStripMenuItem.Checked = PropertySorter.Advanced = advanced;
                    }
                    catch (Exception)
                    {
                    }
                }
                regobj = regKey.GetValue("TextEditor");
                if (regobj != null)
                {
                    string textEditor = regobj as string;
                    if (textEditor != null)
                    {
                        PGExternalFileEditor.TextEditor = textEditor;
                    }
                }
            }
        }

        /// <summary>
        /// Quick-setup handlers share a pattern: start a new document, which can be cancelled at
        /// the save prompt, run a wizard that writes a provider file, load that file from the
        /// client config folder and select the provider node by its "Name (Type)" label.
        /// </summary>
        void connectServerClientToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FileNew())
            {
                var w = new WizardServerClient(true);
                if (DialogResult.OK == w.ShowDialog())
                {
                    // The wizard reports a bare file name, which OpenFile resolves against the
                    // client config directory.
                    OpenFile(w.ProviderFileName);
                    Select(w.ProviderName + " (InterConnect)");
                }
            }
        }

        void ZallaVioMarketplaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FileNew())
            {
                var w = new ZallaVioClientConfig(true);
                if (DialogResult.OK == w.ShowDialog())
                {
                    OpenFile(w.ProviderFilename);
                    Select(w.ProviderName + " (InterConnect)");
                }
            }
        }

        void RFAOMMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FileNew())
            {
                var w = new WizardRFAOMM();
                if (DialogResult.OK == w.ShowDialog())
                {
                    // A null file name from the wizard skips loading, leaving the new empty
                    // document in place.
                    var fn = w.GetProviderFilename();
                    if (fn != null)
                    {
                        OpenFile(fn);
                        Select("OMM (RFA-OMM)");
                    }
                }
            }
        }

        void bloombergProfessionalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FileNew())
            {
                var w = new WizardBloombergProfessional();
                if (DialogResult.OK == w.ShowDialog())
                {
                    var fn = w.GetProviderFilename();
                    if (fn != null)
                    {
                        OpenFile(fn);
                        Select("Bloomberg (Bloomberg)");
                    }
                }
            }
        }
        void bloombergApplianceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FileNew())
            {
                var w = new WizardBloombergAppliance();
                if (DialogResult.OK == w.ShowDialog())
                {
                    var fn = w.GetProviderFilename();
                    if (fn != null)
                    {
                        OpenFile(fn);
                        Select("BloombergAppliance (BloombergAppliance)");
                    }
                }
            }
        }

        void bloombergBPipeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FileNew())
            {
                var w = new WizardBloombergBPipe();
                if (DialogResult.OK == w.ShowDialog())
                {
                    var fn = w.GetProviderFilename();
                    if (fn != null)
                    {
                        OpenFile(fn);
                        Select("B-Pipe (B-Pipe)");
                    }
                }
            }
        }

        void enterpriseMAMAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FileNew())
            {
                var w = new WizardEnterpriseMAMA();
                if (DialogResult.OK == w.ShowDialog())
                {
                    var fn = w.GetProviderFilename();
                    if (fn != null)
                    {
                        OpenFile(fn);
                        // Both labels are tried in turn; when both exist the later selection wins,
                        // and a missing label leaves the previous selection unchanged.
                        Select("MAMA (MAMA)");
                        Select("MAMA (EntMAMA)");
                    }
                }

            }
        }
        void openMAMAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FileNew())
            {
                var w = new WizardOpenMAMA();
                if (DialogResult.OK == w.ShowDialog())
                {
                    var fn = w.GetProviderFilename();
                    if (fn != null)
                    {
                        OpenFile(fn);
                        Select("OpenMAMA (OpenMAMA)");
                    }
                }

            }
        }

        void OnHelpAbout(object sender, EventArgs e)
        {
            var dlg = new AboutBox();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Opens the compiled help file from the docs folder under the resource home directory.
        /// </summary>
        void ShowHelp()
        {
            Help.ShowHelp(this, Connect.GetResHomeDirectory() + "\\docs\\Garrera.chm");
        }

        /// <summary>
        /// Overload for the Help menu item's Click event, which supplies plain EventArgs.
        /// </summary>
        void ConfigForm_HelpRequested(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Overload for the form's HelpRequested event (F1), which supplies HelpEventArgs.
        /// </summary>
        void ConfigForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        /// <summary>
        /// Any edit in the property grid marks the document modified; the first edit adds the "* "
        /// title marker.
        /// </summary>
        void m_propGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (!m_modified)
            {
                SetModified(true, false);
            }
        }

        /// <summary>
        /// Closing prompts each sub-window and then this window about unsaved changes; the first
        /// Cancel, or any save that fails, cancels the close.
        /// </summary>
        void ConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (var form in m_subForms)
            {
                if (!form.AllowUserSave())
                {
                    e.Cancel = true;
                    return;
                }
            }
            if (!AllowUserSave())
            {
                e.Cancel = true;
                return;
            }

            // Remove subform from parent's list
            if (m_mainConfigForm != this) 
            {
                // A sub-window that closes drops out of the main window's list, so the main window
                // will not prompt it later.
                m_mainConfigForm.m_subForms.Remove(this);
            }
        }

        /// <summary>
        /// Model callback for a new entry: insert its node in sort order under the parent's node
        /// (or at root), link node and entry both ways, then let the entry initialise itself.
        /// </summary>
        public void OnItemAdded(ConfigModel.TreeEntry entry, ConfigModel.TreeEntry parentEntry)
        {
            TreeNode childNode;
            if (parentEntry == null)
            {
                childNode = AddSortedNode(m_tree.Nodes, entry);
            }
            else
            {
                TreeNode parentNode = (TreeNode)parentEntry.GetNode();
                childNode = AddSortedNode(parentNode.Nodes, entry);
            }
            entry.SetNode(childNode);
            // Tree event handlers read the entry back from Tag, while Select(entry) and the
            // removal path go through GetNode, so both links are needed.
            childNode.Tag = entry;
            // Runs after linking so the entry can reach its node during initialisation.
            entry.OnInit();

            SetModified(true, false);
        }

        /// <summary>
        /// Model callback for a removed entry: detach its node from the parent's node collection
        /// and clear the entry's node reference.
        /// </summary>
        public void OnItemRemoved(ConfigModel.TreeEntry entry, ConfigModel.TreeEntry parentEntry)
        {
            TreeNode childNode = (TreeNode)entry.GetNode();
            TreeNode parentNode = (TreeNode)parentEntry.GetNode();
            if (parentNode != null)
            {
                parentNode.Nodes.Remove(childNode);
            }
            entry.SetNode(null);

            SetModified(true, false);
        }

        /// <summary>
        /// Model callback after a rename: relabel the node and rebuild the description pane, whose
        /// bold heading shows the node text.
        /// </summary>
        public void OnItemRenamed(ConfigModel.TreeEntry entry)
        {
            TreeNode childNode = (TreeNode)entry.GetNode();
            if (childNode != null)
            {
                childNode.Text = entry.GetTreeDisplayName();
            }
            UpdateSelectedTreeEntryDescription();

            SetModified(true, false);
        }

        /// <summary>
        /// The grid is emptied before the nodes are removed, so it no longer points at an entry
        /// from the cleared model.
        /// </summary>
        public void OnConfigCleared()
        {
            m_propGrid.SelectedObject = null;
            m_tree.Nodes.Clear();
        }
        public void OnConfigModified()
        {
            SetModified(true, false);
        }

        /// <summary>
        /// Inserts before the first node whose SortPos is greater, so equal positions keep arrival
        /// order; with positions 1, 2, 2, 5 a new entry at 2 goes in at index 3.
        /// </summary>
        TreeNode AddSortedNode(TreeNodeCollection nodes, ConfigModel.TreeEntry entry)
        {
            int i;
            for (i = 0; i < nodes.Count; i++)
            {
                var d = (ConfigModel.TreeEntry)nodes[i].Tag;
                if (d.SortPos > entry.SortPos)
                {
                    break;
                }
            }
            // The node is created with the entry's display name; OnItemAdded sets Tag afterwards,
            // and the loop relies on every existing node already having its Tag set.
            return nodes.Insert(i, entry.GetTreeDisplayName());
        }

        static string GetRtfUnicodeEscapedString(string s)
        {
            var sb = new StringBuilder();
            foreach (var c in s)
            {
                if (c == '\\' || c == '{' || c == '}')
                    sb.Append(@"\" + c);
                else if (c <= 0x7f)
                    sb.Append(c);
                else
                    sb.Append("\\u" + Convert.ToUInt32(c) + "?");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Shows the selected node's entry in the property grid and writes its label in bold plus
        /// its description into the pane; with nothing selected, both keep their current content.
        /// </summary>
        void UpdateSelectedTreeEntryDescription()
        {
            TreeNode node = m_tree.SelectedNode;
            ConfigModel.TreeEntry entry = null;
            if (node != null)
            {
                entry = (ConfigModel.TreeEntry)node.Tag;
                m_propGrid.SelectedObject = entry;

                // Cleared first, so an entry with an empty description leaves the pane blank
                // instead of showing the previous entry's text.
                m_treeDesc.Rtf = "";
                var newdesc = entry.GetTreeDescription();
                if (newdesc.Length > 0)
                {
                    var newlabel = node.Text;
                    newlabel = GetRtfUnicodeEscapedString(newlabel);
                    // Only the label is escaped; the description is inserted unchanged, so it is
                    // read as RTF markup.
                    m_treeDesc.Rtf = @"{\rtf {\b " + newlabel + @"} \par " + newdesc + "}";
                }
            }
        }

        /// <summary>
        /// Selection change: refresh grid and description, and on the first chance enlarge the
        /// grid's description area to 150.
        /// </summary>
        void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateSelectedTreeEntryDescription();

            if (m_fFirstTime)
            {
                // The height is applied only once the grid's handle exists; until then the flag
                // stays set and the next selection tries again.
                if (m_propGrid.IsHandleCreated)
                {
                    m_fFirstTime = false;
                    m_propGrid.DescriptionAreaHeight = 150;
                }
            }
        }

        /// <summary>
        /// Right-click builds a context menu for the node under the pointer from what its entry
        /// supports: open an include, remove the item, or add each sub-item type it offers.
        /// </summary>
        void OnTreeMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var clientPos = new System.Drawing.Point(e.X, e.Y);
                TreeNode node = m_tree.GetNodeAt(clientPos);
                if (node != null)
                {
                    ConfigModel.TreeEntry entry = (ConfigModel.TreeEntry)node.Tag;
                    if (entry != null)
                    {
                        var contextMenu = new System.Windows.Forms.ContextMenu();

                        // Exact type test, so only ConfigModel.Include itself, not a derived type,
                        // offers "Open file…", and only when the resolved include file exists on
                        // disk.
                        if (entry.GetType() == typeof(ConfigModel.Include))
                        {
                            var ii = (ConfigModel.Include)entry;
                            if (m_filename != null)
                            {
                                if (File.Exists(Connect.FindRelativeConfig(m_filename, ii.File)))
                                {
                                    contextMenu.MenuItems.Add(new MenuItem("Open file…", OnOpenInclude));
                                }
                            }
                        }
                        if (entry.IsDeleteSupported())
                        {
                            contextMenu.MenuItems.Add(new MenuItem("Remove item", OnRemoveItem));
                        }
                        var types = entry.GetAddItemTypes();
                        if (types != null)
                        {
                            foreach (var t in types)
                            {
                                // Each handler captures its own copy of the type string, so every
                                // menu item adds the type it shows.
                                var type = t;
                                EventHandler eventHandler = (sender2, args2) => OnAddSubItem(type);
                                contextMenu.MenuItems.Add(new MenuItem("Add '" + type + "'", eventHandler));
                            }
                        }
                        if (contextMenu.MenuItems.Count > 0)
                        {
                            // The node is selected before the menu is shown because every handler
                            // acts on m_tree.SelectedNode, not on the node that was clicked.
                            m_tree.SelectedNode = node;
                            contextMenu.Show(m_tree, clientPos);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used by both the context menu and links in the description pane; it opens the selected
        /// include's file in a new window, resolved relative to the current file.
        /// </summary>
        void OnOpenInclude(object sender, EventArgs e)
        {
            TreeNode node = m_tree.SelectedNode;
            if (node != null)
            {
                if (node.Tag != null)
                {
                    if (node.Tag.GetType() == typeof(ConfigModel.Include))
                    {
                        var include = (ConfigModel.Include)node.Tag;
                        if (m_filename == null)
                        {
                            MessageBox.Show("Unable to locate included file, as this file has not been saved");
                            return;
                        }
                        string filename;
                        filename = Connect.FindRelativeConfig(m_filename, include.File);
                        OpenFileInNewWindow(filename);
                    }
                }
            }
        }
        /// <summary>
        /// Context-menu removal; like OnEditDelete it acts on the selected node, which
        /// OnTreeMouseUp set just before showing the menu.
        /// </summary>
        void OnRemoveItem(object sender, EventArgs e)
        {
            TreeNode node = m_tree.SelectedNode;
            if (node != null)
            {
                ConfigModel.TreeEntry entry = (ConfigModel.TreeEntry)node.Tag;
                if (entry != null)
                {
                    RemoveItem(entry);
                }
            }
        }
        /// <summary>
        /// Asks the selected entry to create a child of the given type, passing this form and the
        /// model, and selects the child when one is returned.
        /// </summary>
        void OnAddSubItem(string type)
        {
            TreeNode node = m_tree.SelectedNode;
            if (node != null)
            {
                ConfigModel.TreeEntry entry = (ConfigModel.TreeEntry)node.Tag;
                if (entry != null)
                {
                    ConfigModel.TreeEntry newEntry = entry.AddSubItem(type, this, m_model);
                    if (newEntry != null)
                    {
                        Select(newEntry);
                    }
                }
            }
        }

        /// <summary>
        /// The new window shares the main window's recent list and joins the main window's
        /// sub-window list, whichever window opened it, so one close of the main window covers all
        /// of them.
        /// </summary>
        void OpenFileInNewWindow(string filename)
        {
            var win = new ConfigForm(filename, m_mainConfigForm);
            m_mainConfigForm.m_subForms.Add(win);
            win.Show();
        }

        /// <summary>
        /// Rewrites the title only when the flag changes or when forced, which callers do after
        /// m_filename changes.
        /// </summary>
        void SetModified(bool modified, bool alwaysUpdateTitle = false)
        {
            if ((modified != m_modified) || alwaysUpdateTitle)
            {
                m_modified = modified;
                SetFormTitle();
            }
        }

        /// <summary>
        /// Title format is "[* ]&lt;full path or Untitled&gt; - &lt;base title&gt;", e.g. a
        /// modified C:\a.xml shows "* C:\a.xml - " followed by the base title.
        /// </summary>
        private void SetFormTitle()
        {
            string tl = "";
            if (m_modified)
            {
                tl = "* ";
            }
            if (m_filename != null)
            {
                tl += m_filename;
            }
            else
            {
                tl += "Untitled";
            }
            tl += " - ";
            tl += m_formTitle;
            Text = tl;
        }

        /// <summary>
        /// Returns true when the caller may discard the document: unmodified, saved successfully
        /// (Yes) or discarded (No); false on Cancel or when the chosen save does not complete.
        /// </summary>
        bool AllowUserSave()
        {
            if (m_modified)
            {
                String str = "You have unsaved changes";
                // Only the file name, not its folder, is shown in the prompt.
                if (m_filename != null && m_filename.Length > 0)
                {
                    str += " (to '";
                    str += Path.GetFileName(m_filename);
                    str += "')";
                }
                str += ". Would you like to save them?";
                switch (MessageBox.Show(str, m_formTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                {
                    case System.Windows.Forms.DialogResult.Yes:
                        return FileSave();

                    case System.Windows.Forms.DialogResult.No:
                        return true;

                    case System.Windows.Forms.DialogResult.Cancel:
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Starts an empty untitled document after the unsaved-changes prompt; returns false if the
        /// user cancelled, which the quick-setup wizards use to stop.
        /// </summary>
        bool FileNew()
        {
            bool result = false;
            if (AllowUserSave())
            {
                m_filename = null;
                m_model.Clear();
                SetModified(false, false);
                result = true;
            }
            return result;
        }
        /// <summary>
        /// The "config" folder under the client user directory, or null when that directory cannot
        /// be found.
        /// </summary>
        string GetClientConfigDir()
        {
            string result = null;
            String clientUserDir = Connect.GetClientUserDir();
            if (clientUserDir != null)
            {
                result = Path.Combine(clientUserDir, "config");
            } 
            return result;
        }
        string GetClientConfigFile(string filename)
        {
            string result = null;
            String clientDir = GetClientConfigDir();
            if (clientDir != null)
            {
                result = Path.Combine(clientDir, filename);
            }
            return result;
        }
        /// <summary>
        /// Loads a file given by name relative to the client config directory; when that directory
        /// is unknown nothing is loaded.
        /// </summary>
        void OpenFile(string filename)
        {
            filename = GetClientConfigFile(filename);
            if (filename != null)
            {
                LoadFile(filename);
            }
        }
    }
}
