/*
 * Edits the B-Pipe provider settings and saves them to its configuration XML files. The
 * constructor binds the authentication types, then ReadConfig decides where the provider lives. If
 * an already configured provider is found, its model and file are edited directly. Otherwise the
 * client XML file is loaded, gets an include of client_bloomberg.xml if it lacks one (the other
 * Bloomberg providers are then turned off), and the included file is loaded. ReadProviderConfig
 * copies the provider into the controls, and on OK WriteConfig copies them back, checks the ports
 * and saves. The fields carry the models and paths from ReadConfig to WriteConfig; a null provider
 * model means OK only closes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ConnectConfigLib;

namespace ConnectConfig
{
    /// <summary>
    /// Dialog that edits the B-Pipe provider; on OK it writes the provider's XML file and, when
    /// the include was just created, the client file too.
    /// </summary>
    public partial class WizardBloombergBPipe : Form
    {
        /// <summary>
        /// Path of the client XML file; null when the provider was found already, so that file is
        /// not saved.
        /// </summary>
        private string m_filename;
        /// <summary>
        /// Path of the file that holds the B-Pipe provider; WriteConfig saves the provider model
        /// here and GetProviderFilename returns it.
        /// </summary>
        private string m_providerToChangeFileName;
        /// <summary>
        /// Loaded only when the provider is being created; WriteConfig saves it only when non-null,
        /// which writes any include added here.
        /// </summary>
        private ConfigModel m_clientFileModel;
        /// <summary>
        /// Model holding the B-Pipe provider; while it is null, WriteConfig saves nothing and just
        /// closes.
        /// </summary>
        private ConfigModel m_providerToChangeModel;

        private string m_formTitle = "CALVIZO Connect Configuration Editor";
        /// <summary>
        /// Include entry looked up and, if absent, added to the client file; its path is resolved
        /// relative to that file.
        /// </summary>
        private const string PROVIDER_FILENAME_TO_INCLUDE = "client_bloomberg.xml";

        // return the xml filename that the existing provider is located in (used internally to load the different filename)
        public string GetProviderFilename()
        {
            return m_providerToChangeFileName;
        }

        public WizardBloombergBPipe()
        {
            InitializeComponent();

            // Bind the enum values before ReadConfig so that setting SelectedItem from the stored
            // type can match an item.
            comboAuthenticationType.DataSource = Enum.GetValues(typeof(ConfigModelProviders.BloombergBPipeProvider.EAuthType));

            // Runs in the constructor so the dialog opens with the stored values, or with OK
            // disabled when reading fails.
            ReadConfig();
        }

        /// <summary>
        /// The cast throws for any other provider type, so every caller checks for
        /// BloombergBPipeProvider first.
        /// </summary>
        private void ReadProviderConfig(ConfigModelProviders.Provider prov)
        {
            ConfigModelProviders.BloombergBPipeProvider provBP = (ConfigModelProviders.BloombergBPipeProvider)prov;

            textServerHostName.Text = provBP.ServerHostname;
            textServerPort.Text = provBP.ServerPort.ToString();

            textServerHostName2.Text = provBP.Server2Hostname;
            textServerPort2.Text = provBP.Server2Port.ToString();

            // When this changes the selection, comboAuthenticationType_SelectedIndexChanged runs
            // and enables only the text boxes that apply to the stored type.
            comboAuthenticationType.SelectedItem = provBP.AuthenticationType;
            textAuthenticationApplication.Text = provBP.AuthenticationApplication;
            textAuthenticationDirectoryServiceProperty.Text = provBP.AuthenticationDirectoryServiceProperty;
            textAuthenticationAuthId.Text = provBP.AuthenticationAuthId;
        }

        private void ReadConfig()
        {
            // The found flag chooses between editing the provider where it already is and creating
            // it through the client file.
            Utils.FindProviderResults findProvider = Utils.FindExistingProvider(new string[] { "B-Pipe" }, "B-Pipe");

            if (findProvider.found)
            {
                // We found the provider in either client_bloomberg.xml or another xml file that was included
                if ((findProvider.provider == null) || !(findProvider.provider is ConfigModelProviders.BloombergBPipeProvider))
                {
                    // Found under the name but not as a B-Pipe provider: the models stay null and
                    // OK is disabled, so nothing can be written.
                    butOK.Enabled = false;
                    return;
                }

                // With the client path and model cleared, WriteConfig saves only the provider's
                // own file.
                m_filename = null;
                m_clientFileModel = null;

                m_providerToChangeFileName = findProvider.filename;
                m_providerToChangeModel = findProvider.model;

                ReadProviderConfig(findProvider.provider);
            }
            else
            {
                // Provider not found, so assume that we are now creating it
                m_filename = Utils.BuildClientXMLFilename();

                if (m_filename == null)
                {
                    MessageBox.Show("Unable to load existing configuration - filename could not be determined", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    butOK.Enabled = false;
                    return;
                }

                // When the client file does not exist, both models stay null and OK closes without
                // writing anything.
                if (File.Exists(m_filename))
                {
                    try
                    {
                        m_clientFileModel = new ConfigModel(null, null);
                        m_clientFileModel.LoadFile(m_filename);

                        ConfigModel.Include include = m_clientFileModel.GetInclude(PROVIDER_FILENAME_TO_INCLUDE);
                        // Set only when the include is added here, so the other providers are
                        // turned off just on that first run.
                        bool addDisables = false;

                        // client_bloomberg.xml isn't included yet - so we are going to add it
                        if (include == null)
                        {
                            addDisables = true;
                            include = m_clientFileModel.AddInclude(false);
                            include.File = PROVIDER_FILENAME_TO_INCLUDE;
                        }

                        // The provider file path comes from the include entry, resolved against
                        // the client file.
                        m_providerToChangeFileName = Connect.FindRelativeConfig(m_filename, include.File);
                        // If the included file is missing, m_providerToChangeModel stays null, so
                        // OK closes without saving either file.
                        if (File.Exists(m_providerToChangeFileName))
                        {
                            m_providerToChangeModel = new ConfigModel(null, null);
                            m_providerToChangeModel.LoadFile(m_providerToChangeFileName);

                            // when this dialog adds the include, the other Bloomberg providers are
                            // disabled before B-Pipe is enabled
                            ConfigModelProviders.Provider prov;

                            if (addDisables)
                            {
                                // These changes are in memory only; they reach disk when
                                // WriteConfig saves the provider model, and Cancel drops them.
                                prov = m_providerToChangeModel.GetExistingProvider("Bloomberg");
                                if ((prov != null) && (prov is ConfigModelProviders.BloombergProvider))
                                {
                                    ((ConfigModelProviders.BloombergProvider)prov).Enable = false;
                                }

                                prov = m_providerToChangeModel.GetExistingProvider("BloombergAppliance");
                                if ((prov != null) && (prov is ConfigModelProviders.BloombergApplianceProvider))
                                {
                                    ((ConfigModelProviders.BloombergApplianceProvider)prov).Enable = false;
                                }
                            }

                            prov = m_providerToChangeModel.GetExistingProvider("B-Pipe");
                            if ((prov != null) && (prov is ConfigModelProviders.BloombergBPipeProvider))
                            {
                                ReadProviderConfig(prov);
                            }
                            else
                            {
                                // The controls keep their defaults here; WriteConfig then finds no
                                // B-Pipe provider and saves the files without changing it.
                                MessageBox.Show("Provider 'B-Pipe' not found in 'client_bloomberg.xml'", "B-Pipe not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Unable to load existing Bloomberg configuration - filename could not be determined", m_providerToChangeFileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any load or parse error leaves OK disabled.
                        MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        butOK.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the controls back into the provider and saves. An invalid port shows a message,
        /// focuses its box and returns before any file is written, leaving the dialog open.
        /// </summary>
        private void WriteConfig()
        {
            try
            {
                if (m_providerToChangeModel != null)
                {
                    ConfigModelProviders.Provider prov = m_providerToChangeModel.GetExistingProvider("B-Pipe");
                    if ((prov != null) && (prov is ConfigModelProviders.BloombergBPipeProvider))
                    {
                        ConfigModelProviders.BloombergBPipeProvider provBP = (ConfigModelProviders.BloombergBPipeProvider)prov;

                        // Turns the provider on when saved, the counterpart of turning off the
                        // other providers in ReadConfig.
                        provBP.Enable = true;

                        // get the port numbers - we do this manually so we can allow for errors
                        // (numbers only etc)
                        UInt16 val;
                        // TryParse into UInt16 rejects text and values above 65535, and val > 0
                        // rejects zero: "65536" and "0" fail, "443" is stored.
                        if (UInt16.TryParse(textServerPort.Text, out val) && (val > 0))
                        {
                            provBP.ServerPort = val;
                        }
                        else
                        {
                            MessageBox.Show("Not a valid server port, must be between 1-65535", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            textServerPort.Focus();
                            return;
                        }
                        // The host name is stored as typed, with no check, so an empty name is
                        // accepted.
                        provBP.ServerHostname = textServerHostName.Text;

                        if (UInt16.TryParse(textServerPort2.Text, out val) && (val > 0))
                        {
                            provBP.Server2Port = val;
                        }
                        else
                        {
                            MessageBox.Show("Not a valid server port, must be between 1-65535", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            textServerPort2.Focus();
                            return;
                        }
                        provBP.Server2Hostname = textServerHostName2.Text;

                        // The cast holds because the combo's items are the enum values bound in
                        // the constructor.
                        provBP.AuthenticationType = (ConfigModelProviders.BloombergBPipeProvider.EAuthType)comboAuthenticationType.SelectedItem;
                        // Only the enabled boxes are written, so values that belong to other
                        // authentication types stay as loaded.
                        if (textAuthenticationApplication.Enabled) { provBP.AuthenticationApplication = textAuthenticationApplication.Text; }
                        if (textAuthenticationDirectoryServiceProperty.Enabled) { provBP.AuthenticationDirectoryServiceProperty = textAuthenticationDirectoryServiceProperty.Text; }
                        if (textAuthenticationAuthId.Enabled) { provBP.AuthenticationAuthId = textAuthenticationAuthId.Text; }
                    }

                    // The client file is written only on the creating path, where it may carry the
                    // newly added include.
                    if (m_clientFileModel != null) { m_clientFileModel.SaveFile(m_filename); }
                    m_providerToChangeModel.SaveFile(m_providerToChangeFileName);
                }

                Close();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // A save error keeps the dialog open so the user can retry or cancel.
                MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            // WriteConfig closes the dialog only when it does not stop on a port or an exception.
            WriteConfig();
        }

        /// <summary>
        /// Key filtering does not cover pasted text, so WriteConfig still parses and range-checks
        /// the ports.
        /// </summary>
        private void textServerPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // prevent text from being entered (control characters pass so Backspace still works)
            e.Handled = !(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar));
        }

        private void comboAuthenticationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is an enum value; ToString gives its name, which is compared below.
            // "App" and "UserApp" share the application box, and a name that matches none disables
            // all three boxes.
            string authType = comboAuthenticationType.SelectedValue.ToString();
            textAuthenticationApplication.Enabled = ((authType == "App") || (authType == "UserApp"));
            textAuthenticationDirectoryServiceProperty.Enabled = (authType == "Dir");
            textAuthenticationAuthId.Enabled = (authType == "AuthId");
        }

        // Shows the provider property's description for the field that has the focus
        private void ShowDescription(string propertyName)
        {
            richTextDescription.Rtf = "";
            // The property name must match a member of BloombergBPipeProvider for its description
            // to be found.
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.BloombergBPipeProvider), propertyName);
        }

        /// <summary>
        /// Each Enter handler passes the name of the provider property that its control edits.
        /// </summary>
        private void textServerHostName_Enter(object sender, EventArgs e)
        {
            ShowDescription("ServerHostname");
        }

        private void textServerPort_Enter(object sender, EventArgs e)
        {
            ShowDescription("ServerPort");
        }

        private void textServerHostName2_Enter(object sender, EventArgs e)
        {
            ShowDescription("Server2Hostname");
        }

        private void textServerPort2_Enter(object sender, EventArgs e)
        {
            ShowDescription("Server2Port");
        }

        private void comboAuthenticationType_Enter(object sender, EventArgs e)
        {
            ShowDescription("AuthenticationType");
        }

        private void textAuthenticationApplication_Enter(object sender, EventArgs e)
        {
            ShowDescription("AuthenticationApplication");
        }

        private void textAuthenticationDirectoryServiceProperty_Enter(object sender, EventArgs e)
        {
            ShowDescription("AuthenticationDirectoryServiceProperty");
        }

        private void textAuthenticationAuthId_Enter(object sender, EventArgs e)
        {
            ShowDescription("AuthenticationAuthId");
        }
    }
}
