/*
 * Shows a dialog for editing the server port and bbcomm.exe path of a Bloomberg provider held in
 * an XML config model. The constructor builds the controls and then calls ReadConfig. ReadConfig
 * either reuses a provider already found by Utils.FindExistingProvider, or loads the client XML
 * file, adds an include for client_bloomberg.xml when it is absent, and loads the provider from
 * that file. The loaded models and their paths are kept in fields for WriteConfig. When OK is
 * pressed, WriteConfig validates both inputs, updates and enables the provider, and saves the
 * client file (only if it was loaded here) and then the provider file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using ConnectConfigLib;

namespace ConnectConfig
{
    public class WizardBloombergProfessional : Form
    {
        /// <summary>
        /// Used as the caption of the error message boxes.
        /// </summary>
        private string m_formTitle = "CALVIZO Connect Configuration Editor";

        /// <summary>
        /// Client XML path from Utils.BuildClientXMLFilename; stays null when an existing provider
        /// was found, which together with a null m_clientFileModel stops WriteConfig from saving
        /// the client file.
        /// </summary>
        private string m_filename;                      // CLIENT_FILE.xml
        /// <summary>
        /// Full path of the file holding the provider, taken from the search result or resolved
        /// through Connect.FindRelativeConfig.
        /// </summary>
        private string m_providerToChangeFileName;      // "client_bloomberg.xml"
                                                        //
        private ConfigModel m_clientFileModel;          // CLIENT_FILE model
        /// <summary>
        /// While this is null, WriteConfig saves nothing and just closes the dialog with OK.
        /// </summary>
        private ConfigModel m_providerToChangeModel;    // "client_bloomberg.xml"
        /// <summary>
        /// Include entry looked up in the client file and added to it when missing.
        /// </summary>
        private const string PROVIDER_FILENAME_TO_INCLUDE = "client_bloomberg.xml";

        private System.ComponentModel.IContainer components = null;
        private Label label2;
        private TextBox textbbcommExePath;
        private Button butOK;
        private Button butCancel;
        private Label label6;
        private RichTextBox richTextDescription;
        private Label label1;
        private TextBox textServerPort;

        /// get name of provider file (e.g.) 'client_bloomberg.xml'
        public string GetProviderFilename()
        {
            // Null if ReadConfig returned early, or if the client file did not exist and nothing
            // was loaded.
            return m_providerToChangeFileName;
        }

        protected override void OnLoad(EventArgs e)
        {
            //set browse button just inside textbox
            Button btnBrowse = new Button();
            // The button is 2 px taller than the text box's client area and sits at y = -1, so it
            // overlaps the top and bottom edges.
            btnBrowse.Size = new Size(25, this.textbbcommExePath.ClientSize.Height + 2);
            // The x position puts the button flush with the right edge; for example, a client
            // width of 327 gives 327 - 25 + 1 = 303.
            btnBrowse.Location = new Point(this.textbbcommExePath.ClientSize.Width - btnBrowse.Width + 1, -1);
            btnBrowse.Cursor = Cursors.Default;
            btnBrowse.Image = ConnectConfig.Properties.Resources.Folder_Open.ToBitmap();
            // Adding the button as a child of the text box makes its Location relative to the text
            // box, not to the form.
            this.textbbcommExePath.Controls.Add(btnBrowse);
            btnBrowse.Click += new System.EventHandler(this.btnbbcommExePath_Click);
            // Sends message 0xD3 to the text box with 2 and the button width shifted into the high
            // 16 bits of the last argument; for example, 25 << 16 = 1638400.
            SendMessage(this.textbbcommExePath.Handle, 0xD3, (IntPtr)2, (IntPtr)(btnBrowse.Width << 16));
            // The base call raises the Load event after the button is already attached.
            base.OnLoad(e);
        }

        public WizardBloombergProfessional()
        {
            // The controls must exist before ReadConfig, which writes to the text boxes and to
            // butOK.
            InitializeComponent();

            ReadConfig();
        }

        private string OpenFileDialog(string existingPath)
        {
            // This default start folder is used unless the current text is a rooted path.
            string initialDirectory = Path.Combine(Connect.GetClientUserDir(), "config");

            // A bare file name, as stored when the file lies in the config folder, is not rooted
            // and keeps the default folder.
            if (Path.IsPathRooted(existingPath))
            {
                initialDirectory = Path.GetDirectoryName(existingPath);
            }

            OpenFileDialog d = new OpenFileDialog();
            d.Filter = "Executable files (*.exe)|*.exe";

            // Path.GetDirectoryName returns null for a root path such as "C:\", so that case keeps
            // the dialog's own start folder.
            if (initialDirectory != null)
            {
                d.InitialDirectory = initialDirectory;
            }

            if (DialogResult.OK == d.ShowDialog())
            {
                // if file selected is in CONFIG (user) directory, 
                // just return filename, rather than full pathname.
                if (Path.GetDirectoryName(d.FileName) == Path.Combine(Connect.GetClientUserDir(), "config"))
                {
                    return Path.GetFileName(d.FileName);
                }
                else
                {
                    return d.FileName;
                }
            }
            // An empty result tells btnbbcommExePath_Click to leave the text unchanged.
            return String.Empty;
        }

        private void ReadProviderConfig(ConfigModelProviders.Provider prov )
        {
            // The cast throws if prov is of another type; both callers check the type before
            // calling.
            ConfigModelProviders.BloombergProvider prov_bloomberg = (ConfigModelProviders.BloombergProvider)prov;

            textServerPort.Text = prov_bloomberg.ServerPort.ToString();

            textbbcommExePath.Text = prov_bloomberg.bbcommPath;
        }

        //
        // read Bloomerg configuration
        //
        private void ReadConfig()
        {
            // first find any existing, non-disabled Bloomberg providers
            Utils.FindProviderResults providerSearch = Utils.FindExistingProvider(new string[] { "Bloomberg" }, "Bloomberg");

            // we found a Bloomberg provider, use this for configuration (and filename)
            if (providerSearch.found)
            {
                // if provider is Bloomberg V1, exit with error
                if ((providerSearch.provider == null) || (providerSearch.provider is ConfigModelProviders.BloombergProvider == false))
                {
                    // OK is disabled without any message, and the model fields stay null.
                    butOK.Enabled = false;
                    return;
                }
                // Clearing these makes WriteConfig save only the provider file.
                m_filename = null;
                m_clientFileModel = null;

                m_providerToChangeFileName = providerSearch.filename;
                m_providerToChangeModel = providerSearch.model;

                ReadProviderConfig(providerSearch.provider);
            }
            // else create and read the client_bloomberg.xml file
            else
            {
                m_filename = Utils.BuildClientXMLFilename();

                if (m_filename == null)
                {
                    MessageBox.Show("Unable to load existing configuration - filename could not be determined", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.butOK.Enabled = false;
                    return;
                }

                // If the client file does not exist, nothing is loaded, and OK then closes the
                // dialog without saving.
                if (File.Exists(m_filename))
                {
                    try
                    {
                        m_clientFileModel = new ConfigModel(null, null);
                        m_clientFileModel.LoadFile(m_filename);

                        // GetInclude returns null when the client file has no include for this
                        // name, which triggers the branch below.
                        ConfigModel.Include provider_include = m_clientFileModel.GetInclude(PROVIDER_FILENAME_TO_INCLUDE);

                        // add file if doesn't exist
                        bool bAddFile = false;
                        if (provider_include == null)
                        {
                            // add include
                            bAddFile = true;
                            // The include is added only to the in-memory model; it is written to
                            // disk only when WriteConfig saves the client file.
                            provider_include = m_clientFileModel.AddInclude(false);

                            // Update our model
                            provider_include.File = PROVIDER_FILENAME_TO_INCLUDE;
                        }

                        // find full fliename to config file
                        m_providerToChangeFileName = Connect.FindRelativeConfig(m_filename, provider_include.File);

                        // if the provider file exists
                        if (File.Exists(m_providerToChangeFileName))
                        {
                            m_providerToChangeModel = new ConfigModel(null, null);
                            m_providerToChangeModel.LoadFile(m_providerToChangeFileName);

                            //  As a client with MxMD and MSS simultaneously licensed,
                            //  make sure any existing BAPI & BPIPE are disabled, before we enable our BLPAPI provider. 
                            //  BLPAPI takes priority in connect, but nay cause connect to generate errors.
                            if (bAddFile)
                            {
                                // This runs only when the include was just added, so an existing
                                // setup keeps the enabled state of its appliance and B-Pipe
                                // providers.
                                ConfigModelProviders.Provider prov_bapi = m_providerToChangeModel.GetExistingProvider("BloombergAppliance");
                                if ((prov_bapi != null) && (prov_bapi is ConfigModelProviders.BloombergApplianceProvider))
                                {
                                    ((ConfigModelProviders.BloombergApplianceProvider)prov_bapi).Enable = false;
                                }

                                ConfigModelProviders.Provider prov_bpipe = m_providerToChangeModel.GetExistingProvider("B-Pipe");
                                if ((prov_bpipe != null) && (prov_bpipe is ConfigModelProviders.BloombergBPipeProvider))
                                {
                                    ((ConfigModelProviders.BloombergBPipeProvider)prov_bpipe).Enable = false;
                                }
                            }

                            // If no matching provider is found, an error is shown but the model is
                            // kept, so OK still saves both files without changing any provider.
                            ConfigModelProviders.Provider prov = m_providerToChangeModel.GetExistingProvider("Bloomberg");
                            if ((prov != null) && (prov is ConfigModelProviders.BloombergProvider))
                            {
                                // configuration exists - read it
                                ReadProviderConfig(prov);
                            }
                            else
                            {
                                MessageBox.Show("Provider ‘Bloomberg’ not found in 'client_bloomberg.xml'", "Bloomberg not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            // This message box uses the provider file path as its caption.
                            MessageBox.Show("Unable to load existing bloomberg configuration - filename could not be determined", m_providerToChangeFileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                    }
                    catch (Exception e)
                    {
                        // Any load failure clears the provider model and disables OK; Cancel still
                        // works.
                        m_providerToChangeModel = null;
                        this.butOK.Enabled = false;
                        MessageBox.Show(e.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        //
        // write configuration
        //
        private void WriteConfig()
        {
            try
            {
                // With no provider model loaded, the dialog skips straight to closing with OK.
                if (m_providerToChangeModel != null)
                {
                    ConfigModelProviders.Provider existingProvider_MxAPI = m_providerToChangeModel.GetExistingProvider("Bloomberg");
                    if ((existingProvider_MxAPI != null) && (existingProvider_MxAPI is ConfigModelProviders.BloombergProvider))
                    {
                        ConfigModelProviders.BloombergProvider prov_bloomberg = (ConfigModelProviders.BloombergProvider)existingProvider_MxAPI;

                        // Enable is set before validation, so a rejected input leaves the
                        // in-memory provider enabled but unsaved.
                        prov_bloomberg.Enable = true;

                        ushort server_port;
                        // TryParse into ushort rejects text that is not a number and values above
                        // 65535, and the > 0 test rejects 0; for example, "70000" and "0" both
                        // fail.
                        if ((UInt16.TryParse(textServerPort.Text, out server_port)) && (server_port > 0))
                        {
                            prov_bloomberg.ServerPort = server_port;
                        }
                        else
                        {
                            MessageBox.Show("Not a valid server port, must be between 1-65535", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            textServerPort.Focus();
                            return;
                        }

                        // EndsWith here is case-sensitive, so "BBCOMM.EXE" is rejected, while a
                        // bare "bbcomm.exe" picked from the config folder is accepted.
                        if (!textbbcommExePath.Text.EndsWith("bbcomm.exe"))
                        {
                            MessageBox.Show("Not a valid 'bbcomm.exe path', must end with filename 'bbcomm.exe'", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            textbbcommExePath.Focus();
                            return;
                        }

                        prov_bloomberg.bbcommPath = textbbcommExePath.Text;

                    }

                    // if needed, write the client file
                    if (m_clientFileModel != null)
                    {
                        // The client file is saved before the provider file.
                        m_clientFileModel.SaveFile(m_filename);
                    }

                    // write the provider config file
                    m_providerToChangeModel.SaveFile(m_providerToChangeFileName);
                }
                Close();
                // DialogResult is set after Close, so a caller using ShowDialog receives OK.
                DialogResult = DialogResult.OK;
            }
            catch (Exception e)
            {
                // Save errors are shown and the dialog stays open, so the user can retry.
                MessageBox.Show(e.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        private void butCancel_Click(object sender, EventArgs e)
        {
            // The designer also assigns DialogResult.Cancel to this button, so it returns Cancel
            // to the caller.
            Close();
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            WriteConfig();
        }

        private void btnbbcommExePath_Click(object sender, EventArgs e)
        {
            // Passing the current text lets the file dialog start in that file's folder when the
            // text is a rooted path.
            string filename = OpenFileDialog(textbbcommExePath.Text);
            if (!String.IsNullOrEmpty(filename))
            {
                textbbcommExePath.Text = filename;
            }
        }

        private void textServerPort_Enter(object sender, EventArgs e)
        {
            // The box is cleared first, then filled with the RTF help text for the focused field.
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.BloombergProvider), "ServerPort");
        }

        private void textbbcommExePath_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.BloombergProvider), "bbcommPath");
        }

        private void textServerPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace get through; with MaxLength 5, the
            // highest value that can be typed is 99999, which WriteConfig range-checks.
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Setting AcceptButton to butOK makes Enter run WriteConfig, and setting CancelButton to
        /// butCancel makes Escape close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardBloombergProfessional));
            this.label2 = new Label();
            this.textbbcommExePath = new TextBox();
            this.butOK = new Button();
            this.butCancel = new Button();
            this.textServerPort = new TextBox();
            this.label6 = new Label();
            this.richTextDescription = new RichTextBox();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 39);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(94, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "&bbcomm.exe path:";
            // 
            // textbbcommExePath
            // 
            this.textbbcommExePath.Location = new Point(173, 36);
            this.textbbcommExePath.Margin = new Padding(2);
            this.textbbcommExePath.Name = "textbbcommExePath";
            this.textbbcommExePath.Size = new Size(331, 20);
            this.textbbcommExePath.TabIndex = 3;
            this.textbbcommExePath.Enter += new System.EventHandler(this.textbbcommExePath_Enter);
            // 
            // butOK
            // 
            this.butOK.Location = new Point(347, 185);
            this.butOK.Name = "butOK";
            this.butOK.Size = new Size(75, 23);
            this.butOK.TabIndex = 4;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new Point(428, 185);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new Size(75, 23);
            this.butCancel.TabIndex = 5;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // textServerPort
            // 
            this.textServerPort.Location = new Point(173, 12);
            this.textServerPort.MaxLength = 5;
            this.textServerPort.Name = "textServerPort";
            this.textServerPort.Size = new Size(331, 20);
            this.textServerPort.TabIndex = 1;
            this.textServerPort.Enter += new System.EventHandler(this.textServerPort_Enter);
            this.textServerPort.KeyPress += new KeyPressEventHandler(this.textServerPort_KeyPress);
            // 
            // label6
            // 
            this.label6.BorderStyle = BorderStyle.Fixed3D;
            this.label6.Location = new Point(12, 73);
            this.label6.Name = "label6";
            this.label6.Size = new Size(491, 2);
            this.label6.TabIndex = 46;
            // 
            // richTextDescription
            // 
            this.richTextDescription.BorderStyle = BorderStyle.None;
            this.richTextDescription.Cursor = Cursors.Default;
            this.richTextDescription.Location = new Point(12, 84);
            this.richTextDescription.Name = "richTextDescription";
            this.richTextDescription.ReadOnly = true;
            this.richTextDescription.Size = new Size(491, 95);
            this.richTextDescription.TabIndex = 47;
            this.richTextDescription.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(62, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Server port:";
            // 
            // WizardBloombergProfessional
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new Size(513, 217);
            this.Controls.Add(this.richTextDescription);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textbbcommExePath);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.textServerPort);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardBloombergProfessional";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "CALVIZO Connect Configuration - Bloomberg Professional";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
