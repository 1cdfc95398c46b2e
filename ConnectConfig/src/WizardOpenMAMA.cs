/*
 * A modal dialog for editing the eight settings of the OpenMAMA provider in the Connect client
 * configuration. The constructor fills the text boxes through ReadConfig, and the OK button writes
 * them back through WriteConfig. The two methods share four fields: the client file path and
 * model, and the provider file path and model. ReadConfig edits a provider that Utils already
 * finds in place. Otherwise it loads the client XML, adds an include for client_openmama.xml if it
 * is absent, and loads that file. Focusing a box shows its RTF help below the separator, and
 * OnLoad puts a browse button inside the properties-file box.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using ConnectConfigLib;
using ConnectConfig.Properties;

namespace ConnectConfig
{
    public partial class WizardOpenMAMA : Form
    {
        #region Globals

        /// <summary>
        /// Used as the caption of most message boxes; it is not the window title, which the
        /// designer sets.
        /// </summary>
        private string m_formTitle = "MDXT Connect Configuration Editor";
        /// <summary>
        /// Path of the client XML file; it is null when an existing provider was found, and it is
        /// saved only when m_clientFileModel is also set.
        /// </summary>
        private string m_filename;
        private string m_providerToChangeFileName;
        /// <summary>
        /// Set only when ReadConfig loaded the client file itself; it may then hold a newly added
        /// include, so WriteConfig must save it.
        /// </summary>
        private ConfigModel m_clientFileModel;
        /// <summary>
        /// While this stays null, WriteConfig saves nothing but still closes the dialog with OK.
        /// </summary>
        private ConfigModel m_providerToChangeModel;
        /// <summary>
        /// The same name is searched for among the client file's includes and, when absent, added
        /// as a new include.
        /// </summary>
        private const string PROVIDER_FILENAME_TO_INCLUDE = "client_openmama.xml";

        #endregion
        #region Properties

        #endregion
        #region Public methods

        /// <summary>
        /// Returns the path ReadConfig resolved for the provider file, or null if ReadConfig
        /// returned before assigning it.
        /// </summary>
        public string GetProviderFilename()
        {
            return m_providerToChangeFileName;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// User32 SendMessage, used only once, in OnLoad, to set the edit control's margins.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 msg, IntPtr wp, IntPtr lp);

        /// <summary>
        /// Runs after the constructor, so the boxes already hold the values ReadConfig read.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Create and configure new instance of Button class
            Button mybutton = new Button();
            // The height is the client height plus 2 and the top is -1, so the button covers the
            // box's inner edge by one pixel above and below. With a client width of 436, x is 436
            // - 25 + 1 = 412, and the button ends one pixel past the client area.
            mybutton.Size = new Size(25, textPropertiesFile.ClientSize.Height + 2);
            mybutton.Location =
                new Point(textPropertiesFile.ClientSize.Width - mybutton.Width + 1, -1);
            mybutton.Cursor = Cursors.Default;
            // The resource is an icon, so it is converted to a bitmap for Button.Image.
            mybutton.Image = Resources.Folder_Open.ToBitmap();
            // Add Button class instance to TextBox control
            textPropertiesFile.Controls.Add(mybutton);
            // Exposed Button Click event with method of parent class
            mybutton.Click += new EventHandler(btnPropertiesDirectory_Click);

            // Send EM_SETMARGINS so text doesn't slide behind button
            SendMessage(textPropertiesFile.Handle, 211, (System.IntPtr)2, (System.IntPtr)(mybutton.Width << 16));

            // Called last, so Load handlers run with the button already in place.
            base.OnLoad(e);
        }

        #endregion
        #region Constructor

        /// <summary>
        /// InitializeComponent must come first, because ReadConfig writes into the text boxes and
        /// may disable butOK.
        /// </summary>
        public WizardOpenMAMA()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            ReadConfig();
        }

        #endregion
        #region Private Methods


        /// <summary>
        /// Opens the dialog in the config folder under the client user directory unless
        /// existingPath is rooted. For "C:\props\a.properties" it starts in "C:\props". An empty
        /// directory box gives just "a.properties", which is not rooted, so the default folder is
        /// used. It returns the empty string on cancel.
        /// </summary>
        private string OpenFileDialog(string existingPath)
        {
            string initialDirectory = Path.Combine(Connect.GetClientUserDir(), "config");

            if (Path.IsPathRooted(existingPath))
            {
                initialDirectory = Path.GetDirectoryName(existingPath);
            }

            OpenFileDialog dialog = new OpenFileDialog();

            // Path.GetDirectoryName returns null for a root path; in that case the dialog's own
            // default folder is kept.
            if (initialDirectory != null)
            {
                dialog.InitialDirectory = initialDirectory;
            }

            if (DialogResult.OK == dialog.ShowDialog())
            {
                return dialog.FileName;
            }

            return string.Empty;
        }

        private void ChangeStatusOfControls(bool enable)
        {
            textPubTransport.Enabled = enable;
            textDefaultPubSource.Enabled = enable;
        }

        /// <summary>
        /// The cast throws if prov is not an OpenMAMAProvider, so both callers check the type
        /// first. The eight properties read here are the same eight that WriteConfig writes back.
        /// </summary>
        private void ReadProviderConfig(ConfigModelProviders.Provider prov)
        {
            ConfigModelProviders.OpenMAMAProvider openMamaProvider = (ConfigModelProviders.OpenMAMAProvider)prov;

            textPayloadBridge.Text = openMamaProvider.PayloadBridge;
            textBridge.Text = openMamaProvider.Bridge;
            textPropertiesDirectory.Text = openMamaProvider.PropertiesDirectory;
            textPropertiesFile.Text = openMamaProvider.PropertiesFile;
            textMainTransport.Text = openMamaProvider.MainTransport;
            textDefaultSubSource.Text = openMamaProvider.DefaultSubSource;
            textPubTransport.Text = openMamaProvider.PubTransport;
            textDefaultPubSource.Text = openMamaProvider.DefaultPubSource;
        }

        /// <summary>
        /// Uses one of two paths. If Utils finds an existing OpenMAMA provider, that provider's
        /// file and model are edited and no client file is touched. Otherwise the client file is
        /// loaded and the provider is reached through its include.
        /// </summary>
        private void ReadConfig()
        {
            Utils.FindProviderResults results = Utils.FindExistingProvider(new string[] { "OpenMAMA" }, "OpenMAMA");

            if (results.found)
            {
                // A match of any other type disables OK and leaves every box empty.
                if (results.provider == null || !(results.provider is ConfigModelProviders.OpenMAMAProvider))
                {
                    butOK.Enabled = false;
                    return;
                }

                // Clearing the client fields makes WriteConfig save only the provider file on this
                // path.
                m_filename = null;
                m_clientFileModel = null;
                m_providerToChangeFileName = results.filename;
                m_providerToChangeModel = results.model;

                ReadProviderConfig(results.provider);
            }
            else
            {
                // Load configuration
                m_filename = Utils.BuildClientXMLFilename();

                // Without a filename nothing can load, so OK is disabled.
                if (m_filename == null)
                {
                    MessageBox.Show("Unable to load existing configuration - filename could not be determined",
                                    m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    butOK.Enabled = false;
                    return;
                }

                // If the client file does not exist, every model stays null and the boxes stay
                // empty. OK then closes without saving anything.
                if (File.Exists(m_filename))
                {
                    try
                    {
                        m_clientFileModel = new ConfigModel(null, null);
                        m_clientFileModel.LoadFile(m_filename);

                        // Check for any other producer enabled
                        ConfigModel.Include inc = m_clientFileModel.GetInclude("client_mama.xml");
                        // Looks for an enabled provider in the client_mama.xml include, under the
                        // name "MAMA" and then "EntMAMA", accepting either provider type under
                        // each name. A match only warns; OK stays enabled.
                        if (inc != null)
                        {
                            ConfigModel providerConfigModel = new ConfigModel(null, null);
                            string includeFilename = Connect.FindRelativeConfig(m_filename, inc.File);
                            providerConfigModel.LoadFile(includeFilename);

                            ConfigModelProviders.Provider mamaProvider = providerConfigModel.GetExistingProvider("MAMA");
                            if (mamaProvider != null && mamaProvider is ConfigModelProviders.MAMAProvider &&
                                ((ConfigModelProviders.MAMAProvider)mamaProvider).Enable)
                            {
                                MessageBox.Show("Enterprise MAMA and OpenMAMA providers may not be used in the same configuration.",
                                                m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if (mamaProvider != null && mamaProvider is ConfigModelProviders.EntMAMAProvider &&
                                     ((ConfigModelProviders.EntMAMAProvider)mamaProvider).Enable)
                            {
                                MessageBox.Show("Enterprise MAMA and OpenMAMA providers may not be used in the same configuration.",
                                                m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                // Reached only when the "MAMA" lookup found nothing enabled of
                                // either type.
                                mamaProvider = providerConfigModel.GetExistingProvider("EntMAMA");
                                if (mamaProvider != null && mamaProvider is ConfigModelProviders.MAMAProvider &&
                                    ((ConfigModelProviders.MAMAProvider)mamaProvider).Enable)
                                {
                                    MessageBox.Show("Enterprise MAMA and OpenMAMA providers may not be used in the same configuration.",
                                                    m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else if (mamaProvider != null && mamaProvider is ConfigModelProviders.EntMAMAProvider &&
                                         ((ConfigModelProviders.EntMAMAProvider)mamaProvider).Enable)
                                {
                                    MessageBox.Show("Enterprise MAMA and OpenMAMA providers may not be used in the same configuration.",
                                                    m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                        }

                        // Obtain pointer to configuration
                        ConfigModel.Include incProvider = m_clientFileModel.GetInclude(PROVIDER_FILENAME_TO_INCLUDE);

                        // The added include exists only in m_clientFileModel until WriteConfig
                        // saves that model.
                        if (incProvider == null)
                        {
                            // Add otherwise
                            incProvider = m_clientFileModel.AddInclude(false);
                            incProvider.File = PROVIDER_FILENAME_TO_INCLUDE;
                        }

                        // The include's file is resolved with the client file path as the base.
                        m_providerToChangeFileName = Connect.FindRelativeConfig(m_filename, incProvider.File);
                        // If the provider file is missing, m_providerToChangeModel stays null. OK
                        // then saves neither file, so a newly added include is lost too.
                        if (File.Exists(m_providerToChangeFileName))
                        {
                            m_providerToChangeModel = new ConfigModel(null, null);
                            m_providerToChangeModel.LoadFile(m_providerToChangeFileName);

                            ConfigModelProviders.Provider prov = m_providerToChangeModel.GetExistingProvider("OpenMAMA");
                            // When the provider is absent the model is still kept. WriteConfig
                            // then skips the field update but still saves both files.
                            if (prov == null)
                            {
                                MessageBox.Show("Provider ‘OpenMAMA’ not found in 'client_openmama.xml'",
                                                "OpenMAMA not found", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            else if (prov is ConfigModelProviders.OpenMAMAProvider)
                            {
                                ReadProviderConfig(prov);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Unable to load existing OpenMAMA configuration - filename could not be determined",
                                            m_providerToChangeFileName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception leaves whatever was assigned before it, a partly loaded
                        // provider model too, so OK is disabled and nothing is saved.
                        MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        // Without this, OK could save a partly loaded model.
                        butOK.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the boxes into the provider and forces Enable to true, whatever the file held
        /// before. It then saves the client file before the provider file. Any exception shows its
        /// message and leaves the form open with the edits intact.
        /// </summary>
        private void WriteConfig()
        {
            try
            {
                if (m_providerToChangeModel != null)
                {
                    ConfigModelProviders.Provider prov = m_providerToChangeModel.GetExistingProvider("OpenMAMA");
                    // If the provider is missing or of another type, the text is dropped, but the
                    // files below are still saved.
                    if (prov != null && prov is ConfigModelProviders.OpenMAMAProvider)
                    {
                        ConfigModelProviders.OpenMAMAProvider openMamaProvider = (ConfigModelProviders.OpenMAMAProvider)prov;

                        openMamaProvider.Enable = true;
                        openMamaProvider.PayloadBridge = textPayloadBridge.Text;
                        openMamaProvider.Bridge = textBridge.Text;
                        openMamaProvider.PropertiesDirectory = textPropertiesDirectory.Text;
                        openMamaProvider.PropertiesFile = textPropertiesFile.Text;
                        openMamaProvider.MainTransport = textMainTransport.Text;
                        openMamaProvider.DefaultSubSource = textDefaultSubSource.Text;
                        openMamaProvider.PubTransport = textPubTransport.Text;
                        openMamaProvider.DefaultPubSource = textDefaultPubSource.Text;
                    }

                    if (m_clientFileModel != null)
                    {
                        m_clientFileModel.SaveFile(m_filename);
                    }

                    m_providerToChangeModel.SaveFile(m_providerToChangeFileName);
                }

                Close();
                // A modal caller reads OK here; the Cancel button leaves its designer-set Cancel
                // result instead.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion
        #region Control Handlers

        private void butCancel_Click(object sender, EventArgs e)
        {
            // butCancel also carries DialogResult.Cancel and is the form's CancelButton, so Esc
            // ends up here too.
            Close();
        }

        /// <summary>
        /// butOK is the AcceptButton, so pressing Enter in any box also writes the configuration.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            WriteConfig();
        }


        private void btnPropertiesDirectory_Click(object sender, EventArgs e)
        {
            // The two boxes are combined to locate the current file. After a choice, the result is
            // split back into a name and a folder, so both boxes change together.
            string newFilename = OpenFileDialog(Path.Combine(textPropertiesDirectory.Text, textPropertiesFile.Text));
            if (!string.IsNullOrEmpty(newFilename))
            {
                textPropertiesFile.Text = Path.GetFileName(newFilename);
                textPropertiesDirectory.Text = Path.GetDirectoryName(newFilename);
            }
        }

        /// <summary>
        /// The Enter handlers all clear the pane and then load the description for the property
        /// behind their box. The name string must match an OpenMAMAProvider property for
        /// Utils.GetPropertyDescription to find its text.
        /// </summary>
        private void textPropertiesDirectory_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.OpenMAMAProvider), "PropertiesDirectory");
        }

        private void textPropertiesFile_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.OpenMAMAProvider), "PropertiesFile");
        }

        private void textMainTransport_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.OpenMAMAProvider), "MainTransport");
        }

        private void textDefaultSubSource_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.OpenMAMAProvider), "DefaultSubSource");
        }

        private void textPubTransport_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.OpenMAMAProvider), "PubTransport");
        }

        private void textDefaultPubSource_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.OpenMAMAProvider), "DefaultPubSource");
        }

        private void textPayloadBridge_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.OpenMAMAProvider), "PayloadBridge");
        }

        /// <summary>
        /// textBridge has the lowest TabIndex of the focusable controls, so its description is
        /// usually the first one shown when the dialog opens.
        /// </summary>
        private void textBridge_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.OpenMAMAProvider), "Bridge");
        }
        #endregion
    }
}
