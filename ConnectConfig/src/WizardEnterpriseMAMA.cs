/*
 * Edits the "MAMA" provider entry of a client configuration through a fixed dialog. The
 * constructor binds the bridge list to the EBridge enum and calls ReadConfig, which takes a
 * provider that Utils.FindExistingProvider finds or else loads client.xml, makes sure it includes
 * client_mama.xml, loads that file and fetches its "MAMA" provider. ReadProviderConfig copies the
 * provider into the controls and then sets m_initialLoad, after which choosing another entitlement
 * makes SwitchProviders swap in a provider of the other type. OK runs WriteConfig, which copies
 * the controls back and saves the loaded models. Each field's Enter handler shows help text below
 * the fields.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using ConnectConfigLib;
using System.Runtime.InteropServices;
using System.Reflection;


namespace ConnectConfig {
    public partial class WizardEnterpriseMAMA : Form {
        /// <summary>
        /// Set to null when the provider came from Utils.FindExistingProvider, otherwise to the
        /// built client.xml path; WriteConfig only saves to it when m_clientFileModel is loaded.
        /// </summary>
        private string m_filename;  // Name of main configuration file. Should be client.xml -- can be pointed at.
        /// <summary>
        /// Path of the file holding the edited provider, either as found by
        /// Utils.FindExistingProvider or resolved relative to m_filename from the include entry.
        /// </summary>
        private string m_providerToChangeFileName;  // Filename for the provider -- this model includes m_clientFileModel.
        /// <summary>
        /// Loaded only on the client.xml path; it stays null when the provider was found directly,
        /// so WriteConfig then saves only the provider file.
        /// </summary>
        ConfigModel m_clientFileModel;  // Model of client.xml file (the file our IDE is controlling)
        /// <summary>
        /// The model SwitchProviders removes from and adds to, and WriteConfig saves; null whenever
        /// no provider file was loaded.
        /// </summary>
        ConfigModel m_providerToChangeModel;  // Test model being modified by the IDE.

        /// <summary>
        /// Looked up among client.xml's includes and, when absent, added to the in-memory model,
        /// which reaches disk only when WriteConfig saves m_clientFileModel.
        /// </summary>
        const string PROVIDER_FILENAME_TO_INCLUDE = "client_mama.xml";  // The provider to be changed - don't allow anything else to be modified.
        /// <summary>
        /// Provider whose values fill the controls; SwitchProviders replaces it and WriteConfig
        /// writes into it, and it stays null when no "MAMA" provider was loaded.
        /// </summary>
        ConfigModelProviders.Provider m_mamaProvider;
        /// <summary>
        /// Stays false until ReadProviderConfig has filled the controls; while false, a change of
        /// entitlement does not call SwitchProviders.
        /// </summary>
        bool m_initialLoad;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);	// use this func for sending messages to a control

        /// <summary>
        /// Returns null when ReadConfig never resolved a provider file.
        /// </summary>
        public string GetProviderFilename() {
            return m_providerToChangeFileName;
        }

        /// <summary>
        /// Embeds a browse button inside the properties file box and narrows the box's text area so
        /// typing does not run under the button.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            Button btnPropertiesDir = new Button();
            // The button is two pixels taller than the client area and placed at y = -1 so it
            // covers the box's edge; for a client width of 436, x = 436 - 25 + 1 = 412.
            btnPropertiesDir.Size = new Size(25, textPropertiesFile.ClientSize.Height + 2);
            btnPropertiesDir.Location = new Point(textPropertiesFile.ClientSize.Width - btnPropertiesDir.Width + 1, -1);
            btnPropertiesDir.Cursor = Cursors.Default;
            btnPropertiesDir.Image = global::ConnectConfig.Properties.Resources.Folder_Open.ToBitmap();
            textPropertiesFile.Controls.Add(btnPropertiesDir);

            btnPropertiesDir.Click += new EventHandler(btnPropertiesDirectory_Click);
            // The right margin goes in the high word of lParam, so a 25-pixel button gives 25 <<
            // 16 = 1638400.
            SendMessage(textPropertiesFile.Handle,
            0xd3,										// EM_SETMARGINS
            (IntPtr)2,									// EC_RIGHTMARGIN
            (IntPtr)(btnPropertiesDir.Width << 16));	// lParam size

            // Called last so that Load event handlers already see the embedded button.
            base.OnLoad(e);
        }

        /// <summary>
        /// Caption for this form's message boxes; the window title itself comes from the designer.
        /// </summary>
        private string m_formTitle = "MDXT Connect Configuration Editor";

        #region Constructor

        public WizardEnterpriseMAMA() {
            InitializeComponent();
            // With the enum as DataSource, SelectedItem holds EBridge values, which
            // ReadProviderConfig assigns directly and WriteConfig casts back.
            comboBridge.DataSource = Enum.GetValues(typeof(ConfigModelProviders.MAMAProviderBase2.EBridge));
           
           

            // Runs in the constructor, before OnLoad, so the fields are filled before the form is
            // shown.
            ReadConfig();
        }
        #endregion

        /// <summary>
        /// Starts in the "config" folder under the client user directory unless existingPath is
        /// rooted; for "C:\cfg\mama.properties" it starts in "C:\cfg". Cancel returns an empty
        /// string.
        /// </summary>
        private string OpenFileDialog(string existingPath) {
            var defaultLocation = Path.Combine(ConnectConfigLib.Connect.GetClientUserDir(), "config");
            if (Path.IsPathRooted(existingPath)) {
                defaultLocation = Path.GetDirectoryName(existingPath);
            }

            OpenFileDialog dlgSrcFile = new OpenFileDialog();
            // Path.GetDirectoryName yields null for a root such as "C:\", which leaves the
            // dialog's own starting folder.
            if (defaultLocation != null) {
                dlgSrcFile.InitialDirectory = defaultLocation;
            }
            if (DialogResult.OK == dlgSrcFile.ShowDialog()) {
                return dlgSrcFile.FileName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Enables or disables both publishing fields together.
        /// </summary>
        private void ChangeStatusOfControls(bool enable) {
            textPubTransport.Enabled = enable;
            textDefaultPubSource.Enabled = enable;
        }

        /// <summary>
        /// Sets the entitlement item from the provider's concrete type; these strings must match
        /// the designer's items and the text SwitchProviders compares.
        /// </summary>
        private void ReadProviderConfig() {
            ConfigModelProviders.MAMAProviderBase2 thisProv = null;
            if (m_mamaProvider != null && m_mamaProvider is ConfigModelProviders.MAMAProvider) {
                
                comboEntitlements.SelectedItem = "Non-entitled (MAMA)";
                thisProv = (ConfigModelProviders.MAMAProvider)m_mamaProvider;
            } else if (m_mamaProvider != null && m_mamaProvider is ConfigModelProviders.EntMAMAProvider) {

                comboEntitlements.SelectedItem = "Entitled (EntMAMA)";
                thisProv = (ConfigModelProviders.EntMAMAProvider)m_mamaProvider;
            }

            // Selects the enum item equal to the provider's Bridge value.
            comboBridge.SelectedItem = thisProv.Bridge;
            textPropertiesDirectory.Text = thisProv.PropertiesDirectory;
            textPropertiesFile.Text = thisProv.PropertiesFile;
            textMainTransport.Text = thisProv.MainTransport;

            textDefaultSubSource.Text = thisProv.DefaultSubSource;
            textPubTransport.Text = thisProv.PubTransport;
            textDefaultPubSource.Text = thisProv.DefaultPubSource;

            
            // Set after the SelectedItem assignment above, so the selection made while loading
            // does not swap providers.
            m_initialLoad = true;

        }

        private void ReadConfig() {

            var findResults = Utils.FindExistingProvider(new[] { "MAMA", "EntMAMA" }, "MAMA");
            if (findResults.found) {
                // A found entry that is not a MAMAProviderBase2 disables OK, so nothing can be
                // written.
                if (findResults.provider == null || findResults.provider is ConfigModelProviders.MAMAProviderBase2 == false) {
                    // Something went wrong
                    butOK.Enabled = false;
                    return;
                }
                // Clearing these makes WriteConfig save only the found provider file and leave
                // client.xml alone.
                m_filename = null;
                m_clientFileModel = null;
                m_providerToChangeFileName = findResults.filename;
                m_providerToChangeModel = findResults.model;
                m_mamaProvider = findResults.provider;
                ReadProviderConfig();
                return;
            }


            // Not found so see if we have a config/client.xml file.

            m_filename = Utils.BuildClientXMLFilename();
            // Without a filename nothing is loaded and OK is disabled.
            if (m_filename == null) {
                MessageBox.Show("Unable to load existing configuration - filename could not be determined",
                                     m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                butOK.Enabled = false;
                return;
            }

            // When client.xml does not exist the fields stay empty; OK then writes nothing, since
            // both models are null, and just closes.
            if (File.Exists(m_filename)) {
       
                try {
                    
                    m_clientFileModel = new ConfigModel();
                    m_clientFileModel.LoadFile(m_filename);

                    // Check for OpenMAMA
                    ConfigModel.Include includeOpenMAMA = m_clientFileModel.GetInclude("client_openmama.xml");

                    // An enabled OpenMAMA provider only raises a warning; loading continues.
                    if (includeOpenMAMA != null) {
                        ConfigModel modelOpenMAMA = new ConfigModel();
                        var openMamaPath = ConnectConfigLib.Connect.FindRelativeConfig(m_filename,includeOpenMAMA.File);
                        modelOpenMAMA.LoadFile(openMamaPath);
                        ConfigModelProviders.Provider provOpenMAMA = modelOpenMAMA.GetExistingProvider("OpenMAMA");
                        if (provOpenMAMA != null && provOpenMAMA is ConfigModelProviders.OpenMAMAProvider && ((ConfigModelProviders.OpenMAMAProvider)provOpenMAMA).Enable == true) {
                            MessageBox.Show("Enterprise MAMA and OpenMAMA providers may not be used in the same configuration.", 
                                m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }


                    // Look for the include file to load.
                    ConfigModel.Include include = m_clientFileModel.GetInclude(PROVIDER_FILENAME_TO_INCLUDE);
                    // AddInclude changes only the in-memory client model here.
                    if (include == null) {
                        // Add the client_mama.xml include
                        include = m_clientFileModel.AddInclude(false);
                        include.File = PROVIDER_FILENAME_TO_INCLUDE;
                    }

                    // client_mama.xml
                    m_providerToChangeFileName = ConnectConfigLib.Connect.FindRelativeConfig(m_filename, include.File);
                    // When the provider file is missing, m_providerToChangeModel stays null and
                    // WriteConfig saves nothing.
                    if (File.Exists(m_providerToChangeFileName)) {

                        m_providerToChangeModel = new ConfigModel();
                        m_providerToChangeModel.LoadFile(m_providerToChangeFileName);

                        // Read file, get provider to edit
                        m_mamaProvider = m_providerToChangeModel.GetExistingProvider("MAMA");
                        // With no provider, m_mamaProvider stays null and WriteConfig writes
                        // nothing.
                        if (m_mamaProvider == null) {
                            MessageBox.Show("Provider ‘MAMA’ not found in 'client_mama.xml'", "MAMA not found",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        } else {
                            ReadProviderConfig();
                        }
                    } else {
                        MessageBox.Show("Unable to load existing MAMA configuration - filename could not be determined",
                                        m_providerToChangeFileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                } catch (Exception ex) {
                    // Any load failure is reported, and whatever fields and models were set before
                    // it remain.
                    MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }


        /// <summary>
        /// Copies every control into the provider, forces Enable to true, saves client.xml when it
        /// was loaded, so a newly added include is kept, and then saves the provider file.
        /// </summary>
        private void WriteConfig() {
            try {
                if (m_providerToChangeModel != null && m_mamaProvider != null) {
                    ConfigModelProviders.MAMAProviderBase2 thisProv = m_mamaProvider as ConfigModelProviders.MAMAProviderBase2;
                    // The cast relies on SelectedItem being an EBridge from the enum data source.
                    thisProv.Bridge = (ConfigModelProviders.MAMAProviderBase2.EBridge)comboBridge.SelectedItem;
                    thisProv.PropertiesDirectory = textPropertiesDirectory.Text; 
                    thisProv.PropertiesFile = textPropertiesFile.Text; 
                    thisProv.MainTransport  = textMainTransport.Text; 

                    thisProv.DefaultSubSource  = textDefaultSubSource.Text; 
                    thisProv.PubTransport  = textPubTransport.Text;
                    thisProv.DefaultPubSource = textDefaultPubSource.Text; 
                    thisProv.Enable = true;

                    // Write out files
                    if (m_clientFileModel != null)
                        m_clientFileModel.SaveFile(m_filename);
                    m_providerToChangeModel.SaveFile(m_providerToChangeFileName);
                }
                // If a save throws, the catch shows the message and neither Close nor the
                // DialogResult line runs, so the dialog stays open.
                Close();
                this.DialogResult = DialogResult.OK;
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Event Handlers

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel and makes it the form's
        /// CancelButton.
        /// </summary>
        private void butCancel_Click(object sender, EventArgs e) {
            Close();
        }

        private void butOK_Click(object sender, EventArgs e) {
            WriteConfig();
        }

        /// <summary>
        /// Splits the chosen path into the two fields: "C:\cfg\mama.properties" gives file
        /// "mama.properties" and directory "C:\cfg". With an empty directory the combined path is
        /// not rooted, so the dialog opens in the default folder.
        /// </summary>
        private void btnPropertiesDirectory_Click(object sender, EventArgs e) {
            var resultFile = OpenFileDialog(System.IO.Path.Combine(textPropertiesDirectory.Text,textPropertiesFile.Text));
            if (!String.IsNullOrEmpty(resultFile)) {
                this.textPropertiesFile.Text = System.IO.Path.GetFileName(resultFile);
                this.textPropertiesDirectory.Text = System.IO.Path.GetDirectoryName(resultFile);
            }
        }

        /// <summary>
        /// Entitlements has no provider property, so its help text is written here as RTF.
        /// </summary>
        private void comboEntitlements_Enter(object sender, EventArgs e) {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = @"{\rtf {\b Entitlements}\par " + 
                                          @"Choose between providers 'Non-entitled (MAMA)' and 'Entitled (EntMAMA)'.";
        }


        private void comboBridge_Enter(object sender, EventArgs e) {
            richTextDescription.Rtf = "";
            // The property name string must match a property of MAMAProviderBase2 for its
            // description to be found.
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.MAMAProviderBase2), "Bridge");

        }


        private void textPropertiesDirectory_Enter(object sender, EventArgs e) {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.MAMAProviderBase2), "PropertiesDirectory");
        }

        private void textPropertiesFile_Enter(object sender, EventArgs e) {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.MAMAProviderBase2), "PropertiesFile");
        }

        private void textMainTransport_Enter(object sender, EventArgs e) {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.MAMAProviderBase2), "MainTransport");
        }

        private void textDefaultSubSource_Enter(object sender, EventArgs e) {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.MAMAProviderBase2), "DefaultSubSource");
        }

        private void textPubTransport_Enter(object sender, EventArgs e) {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.MAMAProviderBase2), "PubTransport");
        }

 

        private void textDefaultPubSource_Enter(object sender, EventArgs e) {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.MAMAProviderBase2), "DefaultPubSource");
        }

        #endregion

        /// <summary>
        /// Replaces the "MAMA" provider in the provider model with one of the other type under the
        /// same name, keeping the shared settings.
        /// </summary>
        private void SwitchProviders(string provider) {
            // Remove the old provider
            var existingProvider = m_providerToChangeModel.GetExistingProvider("MAMA");
            if (existingProvider != null) {
                m_providerToChangeModel.Remove(existingProvider);
            }
            // Add the new one
            ConfigModelProviders.MAMAProviderBase2 newProv;
            // Any text other than the non-entitled item yields an EntMAMAProvider.
            if (provider == "Non-entitled (MAMA)") {
                newProv = new ConfigModelProviders.MAMAProvider("MAMA");
            } else {
                newProv = new ConfigModelProviders.EntMAMAProvider("MAMA");
            }

            // Copy common columns
            Utils.CopyPropertiesTo(m_mamaProvider, newProv);

            // Change bridge directory if it clashes with the current enterprise or mama providers
            var prop = newProv.GetType().GetProperty("BridgeDirectory");
            if (prop.CanRead && prop.CanWrite) {
                string toWrite = string.Empty;
                var value = prop.GetValue(newProv, null);
                
                // Switching to MAMAProvider turns a null or "prov3" BridgeDirectory into "prov",
                // switching to EntMAMAProvider turns null or "prov" into "prov3", and any other
                // value is kept.
                if (newProv is ConfigModelProviders.MAMAProvider) {
                    if (value==null || value.ToString() == "prov3") {
                        toWrite = "prov";
                    }
                }

                if (newProv is ConfigModelProviders.EntMAMAProvider) {
                    if (value==null || value.ToString() == "prov") {
                        toWrite = "prov3";
                    }
                }

                if (toWrite != string.Empty)
                {
                    prop.SetValue(newProv, toWrite, null);
                }
            }

            // WriteConfig reads m_mamaProvider, so the next line points it at this added provider.
            m_providerToChangeModel.AddProvider(newProv, false);
            // WriteConfig reads m_mamaProvider, so it must point at the newly added provider.
            m_mamaProvider = newProv;

        }

        /// <summary>
        /// Ignores the selection ReadProviderConfig makes while loading, and any change when no
        /// provider was loaded.
        /// </summary>
        private void comboEntitlements_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_initialLoad) {
                SwitchProviders(comboEntitlements.SelectedItem.ToString());
            }
        }


    }
}
