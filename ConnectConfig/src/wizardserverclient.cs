/*
 * Runs a two-page Windows Forms wizard that edits the connection settings of an InterConnect
 * provider in an XML configuration file. When opened from the main window, page 0 lists
 * InterConnect providers found by walking client.xml and its includes, or takes a new provider
 * name. Next then loads the chosen file into m_providerToChangeModel and fills page 1, and OK
 * writes the edited fields back with WriteConfig. In client mode, page 1 opens directly on
 * client.xml, and OK builds a whole new configuration in WriteServerClientConfig and saves it to
 * that path. m_filename, m_providerName and m_newProvider carry the page 0 choice into ReadConfig
 * and WriteConfig, so they must be set before ReadConfig runs.
 */
namespace ConnectConfig
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using Connect = ConnectConfigLib.Connect;

    /// <summary>
    /// wizard form
    /// </summary>
    public class WizardServerClient : Form
    {
        /// <summary>
        /// Container for components such as the tooltip; it is released in Dispose.
        /// </summary>
        private IContainer components;
        private ToolTip toolTip1;
        private WizardTab wizardTabClientServerConfig;
        private TabPage tabPage1;
        private TabPage tabClientServer;
        private RichTextBox richTextDescription;
        private Label label6;
        private Label labelWebProxyPassword;
        private Label labelWebProxyUsername;
        private Label labelWebProxyAddress;
        private TextBox textWebProxyPassword;
        private TextBox textWebProxyUsername;
        private TextBox textWebProxyAddress;
        private CheckBox checkboxUseTLS;
        private CheckBox checkMaintainSecCon;
        private Button butOK;
        private Button butCancel;
        private TextBox textPasskey;
        private Label label3;
        private TextBox textUsername;
        private Label label2;
        private TextBox textSOCKSServer;
        private Label labelSOCKS;
        private TextBox textSecServer;
        private Label label4;
        private TextBox textServer;
        private Label label1;
        private Button butNext;
        private Button butCancelTab0;
        private TextBox textNewProxyProvider;
        private RadioButton radioCreateNew;
        private Button butBack;
        private ListBox listBoxExistingProxyProviders;
        /// <summary>
        /// True when the form was not opened from the main window. OK then calls
        /// WriteServerClientConfig instead of WriteConfig, and the Shown handler puts focus on the
        /// server field.
        /// </summary>
        private bool m_isClientWizard;
        /// <summary>
        /// Set by butNext_Click. When true, ReadConfig adds a new InterConnectProvider named
        /// m_providerName to the in-memory model before looking it up, so GetExistingProvider finds
        /// it even though the file does not contain it yet.
        /// </summary>
        private bool m_newProvider;
        /// <summary>
        /// Model loaded by ReadConfig and saved by WriteConfig. WriteServerClientConfig builds its
        /// own model and does not use this one.
        /// </summary>
        private ConfigModel m_providerToChangeModel;
        /// <summary>
        /// Path that is read and written. BuildFilename sets it to client.xml in the client user
        /// directory, and choosing an existing provider replaces it with that provider's full path
        /// (tuple Item3), which may be an included file. It stays null if BuildFilename finds no
        /// client user directory.
        /// </summary>
        private string m_filename;
        private RadioButton radioExistingProviders;
        private CheckBox checkboxCheckRevocation;
        /// <summary>
        /// Starts as "Server", the same name WriteServerClientConfig gives its provider, and is
        /// replaced by the page 0 choice; exposed through ProviderName.
        /// </summary>
        private string m_providerName = "Server";
        /// <summary>
        /// Caption used for every message box shown by this form.
        /// </summary>
        private string m_formTitle = "CALVIZO Connect Configuration Editor";
        /// <summary>
        /// Hidden in main-window mode. In client mode, checking it makes WriteServerClientConfig
        /// add the demo include and two profiles, and ReadConfig checks it when that include is
        /// already present.
        /// </summary>
        private CheckBox checkEnableExampleWorkbooks;
        private CheckBox checkBoxWebSocketTunnel;

        // include name if demo config to be included with generated client configuration
        private const string c_strClientDemoInclude = "client_demo.xml";

        // these must match the respective strings in client_demo.xml
        private const string c_strSharedProvider = "Server.FVMP";
        /// <summary>
        /// Provider and profile names written by WriteServerClientConfig; per the comment above,
        /// they must line up with entries in the demo include file.
        /// </summary>
        private const string c_strHistoryProvider = "Server.FVMP_History";
        private const string c_strShareDemo = "ShareDemo";
        private const string c_strFunctionTest = "FunctionTest";

        /// <summary>
        /// Constructor for client provider configuration
        /// </summary>
        /// <param name="fromMainFormWindow">true if launched from ConnectConfig main window</param>
        public WizardServerClient(bool fromMainFormWindow = false)
        {
            // InitializeComponent has to run first, because SetActiveTab and ReadConfig read and
            // write the controls it creates.
            this.InitializeComponent();
            this.m_isClientWizard = !fromMainFormWindow;

            // Main-window mode starts at the provider picker. Client mode skips the picker, so
            // Back is hidden there.
            if (fromMainFormWindow)
            {
                this.SetActiveTab(0);
                this.checkEnableExampleWorkbooks.Visible = false;
            }
            else
            {
                // ReadConfig, reached through SetActiveTab(1), needs m_filename, so the filename
                // is built first. In the other branch SetActiveTab(0) builds it itself.
                this.BuildFilename();
                this.SetActiveTab(1);
                this.butBack.Visible = false;
            }

            // Shrinks the form by 5.78% of its height, truncated toward zero; for example, a
            // height of 500 loses 28 pixels.
            this.Height -= (int)(.0578 * this.Height);
        }

        /// <summary>
        /// Server provider name
        /// </summary>
        public string ProviderName
        {
            get { return this.m_providerName; }
        }

        /// <summary>
        /// Filename of the configuration
        /// </summary>
        public string ProviderFileName
        {
            get { return this.m_filename; }
        }

        /// <summary>
        /// Set active tab by index; 0 for provider wizard, 1 for client config
        /// </summary>
        private void SetActiveTab(int index)
        {
            // Page 0 resets m_filename to client.xml every time it is shown, including after Back.
            // The provider scan therefore always starts from the root file, even if a provider
            // from an included file was selected earlier.
            if (index == 0)
            {
                this.BuildFilename();
                this.wizardTabClientServerConfig.SelectedIndex = 0;
                this.LoadExistingPxyProviders();
                this.Text = "CALVIZO Connect Configuration - Choose an InterConnect Provider";
            }
            else
            {
                this.wizardTabClientServerConfig.SelectedIndex = 1;
                // Every visit to page 1 creates a new model and re-reads the file, so edits not
                // yet saved are replaced by the file's contents.
                this.ReadConfig();
            }
        }

        /// <summary>
        /// Load existing InterConnect provider details
        /// </summary>
        private void LoadExistingPxyProviders()
        {
            try
            {
                List<Tuple<string, string, string, bool>> lstPxyDetails = new List<Tuple<string, string, string, bool>>();
                // Clearing first stops entries from piling up when Back returns to this page.
                listBoxExistingProxyProviders.Items.Clear();
                // Passes the root file as both base and name so relative include paths resolve
                // from it. The list is filled only after the whole scan succeeds, so an exception
                // anywhere in the scan leaves it empty.
                this.GetAllProxyProviders(this.m_filename, this.m_filename, lstPxyDetails);

                foreach (var item in lstPxyDetails)
                {
                    // Tuples for files that have no InterConnect provider exist only to mark those
                    // files as visited, so they are not listed.
                    if (item.Item4) // hasInterConnectProvider
                    {
                        // Each item is an anonymous object: Display shows, for example, "Server
                        // (client.xml)", and Value holds the whole tuple. GetSelectedProxyProvider
                        // reads Value back through reflection because the anonymous type cannot be
                        // named.
                        listBoxExistingProxyProviders.Items.Add(new { Display = item.Item1 + " (" + item.Item2 + ")", Value = item });
                        listBoxExistingProxyProviders.DisplayMember = "Display";
                        listBoxExistingProxyProviders.ValueMember = "Value";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any load or parse error in the scan is shown to the user and the list stays
                // empty.
                MessageBox.Show(ex.Message, this.m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Run through included files looking for InterConnect providers
        /// </summary>
        /// <param name="fileName">File name to check</param>
        /// <param name="lstPxyProviders">List of proxy providers</param>
        private void GetAllProxyProviders(string fullFilePath, string fileName, List<Tuple<string, string, string, bool>> lstPxyProviders)
        {
            // Resolves fileName relative to the file that included it; for the root call both
            // arguments are the same path.
            fileName = Connect.FindRelativeConfig(fullFilePath, fileName);

            // check if file has already been processed
            if (lstPxyProviders.Exists(i => i.Item3 == fileName))
            {
                // Every file that is processed adds at least one tuple holding its resolved path
                // in Item3, before its includes are visited. A cycle (client.xml includes a.xml,
                // which includes client.xml) therefore ends here on the second visit.
                return;
            }

            // Each file is loaded into its own model with null constructor arguments; only its
            // providers and include list are used.
            ConfigModel model = new ConfigModel(null, null);
            model.LoadFile(fileName);

            ReadOnlyCollection<ConfigModelProviders.Provider> configuredProviders = model.GetConfiguredProviders();

            bool hasInterConnectProvider = false;

            // search for InterConnect providers
            foreach (var provider in configuredProviders)
            {
                if (provider is ConfigModelProviders.InterConnectProvider)
                {
                    hasInterConnectProvider = true;
                    var ic = (ConfigModelProviders.InterConnectProvider)provider;

                    // Tuple format: <provider name, config file name, full path and config file name, hasInterConnectProvider>
                    lstPxyProviders.Add(new Tuple<string, string, string, bool>(ic.Name, Path.GetFileName(fileName), fileName, true));
                }
            }

            // Adds a placeholder with a null provider name so a file without InterConnect
            // providers is still recorded as visited.
            if (!hasInterConnectProvider)
            {
                lstPxyProviders.Add(new Tuple<string, string, string, bool>(null, Path.GetFileName(fileName), fileName, false));
            }

            // recursively check include files
            var inclfiles = model.GetAllInclude();

            // Visits includes depth first, passing the current file as the base for resolving each
            // include path.
            if (inclfiles.Count > 0)
            {
                foreach (var inc in inclfiles)
                {
                    GetAllProxyProviders(fileName, inc.File, lstPxyProviders);
                }
            }
        }

        /// <summary>
        /// Get selected provider
        /// </summary>
        private Tuple<string, string, string, bool> GetSelectedProxyProvider()
        {
            // SelectedItem must not be null here; butNext_Click only reaches this call after
            // checking that SelectedIndex is 0 or more.
            PropertyInfo prop = listBoxExistingProxyProviders.SelectedItem.GetType().GetProperty("Value");

            if (prop != null)
            {
                // The as-cast gives null if Value is not the expected tuple type.
                return prop.GetValue(listBoxExistingProxyProviders.SelectedItem, null) as Tuple<string, string, string, bool>;
            }

            return null;
        }

        private void radioCreateNew_CheckedChanged(object sender, EventArgs e)
        {
            if (radioCreateNew.Checked)
            {
                // Unchecks the other option and clears the list selection so a provider picked
                // earlier cannot be used with a new name.
                this.radioExistingProviders.Checked = false;
                this.listBoxExistingProxyProviders.ClearSelected();
                this.textNewProxyProvider.Enabled = true;
            }
            else
            {
                this.textNewProxyProvider.Enabled = false;
            }
        }

        /// <summary>
        /// Enable TabStop for radioExistingProviders when moving off Cancel
        /// </summary>
        private void butCancelTab0_Leave(object sender, EventArgs e)
        {
            // Puts radioExistingProviders back into the tab order once focus leaves the page 0
            // Cancel button.
            this.radioExistingProviders.TabStop = true;
        }

        /// <summary>
        /// Handle double-click to select provider
        /// </summary>
        private void listBoxExistingProxyProviders_DoubleClick(object sender, EventArgs e)
        {
            // Double-click acts as Next only when the existing-provider option is active and an
            // item is selected; it then goes through the same checks.
            if (this.radioExistingProviders.Checked && this.listBoxExistingProxyProviders.SelectedIndex >= 0)
            {
                this.butNext_Click(sender, e);
            }
        }

        private void butNext_Click(object sender, EventArgs e)
        {
            try
            {
                // CREATE NEW PROVIDER CHOSEN
                if (this.radioCreateNew.Checked && string.IsNullOrEmpty(textNewProxyProvider.Text))
                {
                    // The checks run in order: a missing new name, then no provider selected, then
                    // neither option checked. Each one shows a message and stops before any state
                    // changes.
                    MessageBox.Show("Please enter new InterConnect provider name before continuing.", this.m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textNewProxyProvider.Focus();
                    return;
                }

                // NO EXISTING PROVIDERS AVAILABLE
                if (this.radioExistingProviders.Checked && this.listBoxExistingProxyProviders.SelectedIndex < 0)
                {
                    MessageBox.Show("Please choose an existing InterConnect provider before continuing.", this.m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textNewProxyProvider.Focus();
                    return;
                }

                // NO OPTION SELECTED
                if (!this.radioCreateNew.Checked && !this.radioExistingProviders.Checked)
                {
                    MessageBox.Show("Please select an existing InterConnect provider or create a new before continuing.", this.m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // A new provider always goes into client.xml. The filename is rebuilt so that a
                // path taken from an earlier list selection is not used.
                if (this.radioCreateNew.Checked)
                {
                    // CREATE NEW
                    this.m_newProvider = true;
                    this.m_providerName = this.textNewProxyProvider.Text.Trim();
                    this.Text = "CALVIZO Connect Configuration - " + this.m_providerName + " (client.xml)";
                    this.BuildFilename();
                    this.SetActiveTab(1);
                }
                else
                {
                    // GET EXISTING
                    Tuple<string, string, string, bool> selectedProxyProvider = this.GetSelectedProxyProvider();
                    this.m_newProvider = false;
                    // Item1 is the provider name and Item3 its full file path, so edits are saved
                    // to the file that defines the provider, which can be an include rather than
                    // client.xml.
                    this.m_providerName = selectedProxyProvider.Item1;
                    this.m_filename = selectedProxyProvider.Item3;
                    this.Text = "CALVIZO Connect Configuration - " + this.m_providerName + " (" + selectedProxyProvider.Item2 + ")";
                    this.SetActiveTab(1);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Go back button
        /// </summary>
        private void butBack_Click(object sender, EventArgs e)
        {
            // Going back rescans the providers and resets m_filename. m_newProvider keeps its
            // value until Next sets it again.
            this.SetActiveTab(0);
        }

        /// <summary>
        /// OK button pressed
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            // Client mode writes a fresh configuration; main-window mode updates the provider
            // inside the loaded model.
            if (this.m_isClientWizard)
            {
                this.WriteServerClientConfig();
            }
            else
            {
                this.WriteConfig();
            }
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Build default filename for client configuration file
        /// (config\client.xml in the client user directory)
        /// </summary>
        private void BuildFilename()
        {
            string strClientUserDir = Connect.GetClientUserDir();
            // With no client user directory, m_filename keeps its previous value, which is null on
            // the first call; ReadConfig then reports that. Otherwise the result is the directory,
            // then "config", then "client.xml".
            if (strClientUserDir != null)
            {
                string strDirectory = Path.Combine(strClientUserDir, "config");
                this.m_filename = Path.Combine(strDirectory, "client.xml");
            }
        }

        /// <summary>
        /// Read configuration file and populate form fields
        /// </summary>
        private void ReadConfig()
        {
            // Only a message is shown here; the method goes on, and File.Exists with a null path
            // is false, so the default-values branch runs.
            if (this.m_filename == null)
            {
                MessageBox.Show("Unable to load existing configuration - filename could not be determined", this.m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // A new model replaces any earlier one, so WriteConfig always saves what was read most
            // recently plus the edits made on the form.
            this.m_providerToChangeModel = new ConfigModel(null, null);

            if (File.Exists(this.m_filename))
            {
                try
                {
                    this.m_providerToChangeModel.LoadFile(this.m_filename);

                    // If creating a new provider, add it to the model in memory
                    if (this.m_newProvider)
                    {
                        // The new provider exists only in memory until WriteConfig saves the
                        // model.
                        ConfigModelProviders.InterConnectProvider newProvider = new ConfigModelProviders.InterConnectProvider(this.m_providerName);
                        this.m_providerToChangeModel.AddProvider(newProvider, false);
                    }

                    ConfigModelProviders.Provider provider = this.m_providerToChangeModel.GetExistingProvider(this.m_providerName);

                    if (provider != null)
                    {
                        // for now we only support InterConnect provider type
                        if (provider is ConfigModelProviders.InterConnectProvider)
                        {
                            ConfigModelProviders.InterConnectProvider p = (ConfigModelProviders.InterConnectProvider)provider;

                            // Host and port are shown as one text field; WriteConfig splits it
                            // back with SplitHost and SplitPort.
                            this.textServer.Text = XmlHelpers.JoinHostPort(p.Server, p.ServerPort);

                            this.textUsername.Text = p.Username;
                            this.textPasskey.Text = p.Passkey;

                            // The multi-address SecondaryServerAddresses list is used first; if it
                            // is empty, the single SecondaryServer and port pair is shown instead.
                            if (p.SecondaryServerAddresses.Length > 0)
                            {
                                this.textSecServer.Text = p.SecondaryServerAddresses;
                            }
                            else if (p.SecondaryServer.Length > 0)
                            {
                                this.textSecServer.Text = XmlHelpers.JoinHostPort(p.SecondaryServer, p.SecondaryServerPort);
                            }
                            else
                            {
                                this.textSecServer.Text = string.Empty;
                            }

                            if (p.SOCKSServer.Length > 0)
                            {
                                this.textSOCKSServer.Text = XmlHelpers.JoinHostPort(p.SOCKSServer, p.SOCKSServerPort);
                            }
                            else
                            {
                                this.textSOCKSServer.Text = string.Empty;
                            }

                            // Assigning checkbox values here raises CheckedChanged only when a
                            // value actually changes, which is why EnableControls is called again
                            // at the end.
                            this.checkMaintainSecCon.Checked = p.MaintainSecondaryConnection;

                            this.checkboxUseTLS.Checked = p.UseTLS;
                            this.checkBoxWebSocketTunnel.Checked = p.UseWebSocketTunnel;
                            this.checkboxCheckRevocation.Checked = p.TLSEnableRevocationChecks;

                            // Proxy fields are filled only when there is no SOCKS server and TLS
                            // is on. This matches the order WriteConfig uses: SOCKS comes first,
                            // and a web proxy is used only with TLS.
                            if (p.SOCKSServer.Length == 0 && p.UseTLS && p.HTTPProxyServer.Length > 0)
                            {
                                this.textWebProxyAddress.Text = XmlHelpers.JoinHostPort(p.HTTPProxyServer, p.HTTPProxyServerPort);
                                this.textWebProxyUsername.Text = p.HTTPProxyServerUsername;
                                this.textWebProxyPassword.Text = p.HTTPProxyServerPassword;
                            }
                            else
                            {
                                this.textWebProxyAddress.Text = string.Empty;
                                this.textWebProxyUsername.Text = string.Empty;
                                this.textWebProxyPassword.Text = string.Empty;
                            }
                        }
                    }

                    // look for includes
                    var includes = this.m_providerToChangeModel.GetAllInclude();

                    if (includes != null)
                    {
                        // check for demo workbooks(sales proposal,etc) config
                        foreach (var inc in includes)
                        {
                            // Compares the include's file name exactly with
                            // c_strClientDemoInclude. This branch only ever checks the box and
                            // never clears it.
                            if (inc != null && inc.File == c_strClientDemoInclude)
                            {
                                this.checkEnableExampleWorkbooks.Checked = true;
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Load errors are shown, and the form stays open with whatever fields were
                    // filled before the failure.
                    MessageBox.Show(ex.Message, this.m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // If creating a new provider, add it to the empty model in memory
                if (this.m_newProvider)
                {
                    // When the file does not exist, a new provider is placed in an empty model, so
                    // WriteConfig creates the file with only that provider.
                    this.m_providerToChangeModel.AddProvider(new ConfigModelProviders.InterConnectProvider(this.m_providerName), false);
                }

                // new server config gets some default values
                this.textServer.Text = "excel.garrera.com:443";
                // Setting the server text raises textServer_TextChanged, and changing the TLS box
                // raises checkboxUseTLS_CheckedChanged, which calls EnableControls.
                this.checkboxUseTLS.Checked = true;
                this.checkBoxWebSocketTunnel.Checked = true;
            }

            // Brings the enabled state of the proxy, tunnel and revocation controls in line with
            // the loaded values, even when no change event fired.
            this.EnableControls();
        }

        /// <summary>
        /// Report validation failure (to user); display text box (by setting focus)
        /// </summary>
        /// <param name="message">Message to display in dialog.</param>
        /// <param name="tb">Textbox with error.</param>
        private void ValidateFail(string message, TextBox tb)
        {
            // Focuses the failing field. Callers return right after this, so nothing is saved.
            MessageBox.Show(message, this.m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            tb.Select();
        }

        private void WriteConfig()
        {
            try
            {
                // With no loaded model, the form only closes and nothing is saved.
                if (this.m_providerToChangeModel != null)
                {
                    // If the provider is missing or is not an InterConnectProvider, the model is
                    // still saved, without changes.
                    ConfigModelProviders.Provider provider = this.m_providerToChangeModel.GetExistingProvider(this.m_providerName);

                    if (provider != null)
                    {
                        // for now we only support InterConnect provider type
                        if (provider is ConfigModelProviders.InterConnectProvider)
                        {
                            ConfigModelProviders.InterConnectProvider p = (ConfigModelProviders.InterConnectProvider)provider;

                            // The provider is changed in memory before validation finishes. A
                            // failed check returns before SaveFile, so the file is untouched,
                            // though the model keeps partial edits until ReadConfig replaces it.
                            p.Enable = true;

                            if (!XmlHelpers.ValidateServer(this.textServer.Text.Trim()))
                            {
                                this.ValidateFail("Please specify server address in the format hostname:port", this.textServer);
                                return;
                            }

                            // Host and port are trimmed separately after splitting; ValidateServer
                            // has already accepted the trimmed whole string.
                            p.Server = XmlHelpers.SplitHost(this.textServer.Text).Trim();
                            p.ServerPort = XmlHelpers.SplitPort(this.textServer.Text).Trim();

                            string strSecondaryServer = this.textSecServer.Text.Trim();
                            // The secondary field is stored as the whole comma-separated list. A
                            // blank field clears both the list and the single SecondaryServer.
                            if (strSecondaryServer.Length > 0)
                            {
                                if (!XmlHelpers.ValidateServer(strSecondaryServer))
                                {
                                    this.ValidateFail("Secondary server address must be in the format hostname:port", this.textSecServer);
                                    return;
                                }

                                p.SecondaryServerAddresses = strSecondaryServer;
                            }
                            else
                            {
                                p.SecondaryServerAddresses = "";
                                p.SecondaryServer = "";
                            }

                            p.UseTLS = this.checkboxUseTLS.Checked;
                            p.UseWebSocketTunnel = this.checkBoxWebSocketTunnel.Checked;
                            p.TLSEnableRevocationChecks = this.checkboxCheckRevocation.Checked;

                            p.Username = this.textUsername.Text.Trim();
                            // The passkey is stored as entered, trimmed only;
                            // WriteServerClientConfig instead passes it through
                            // Connect.SetPasskeyDefaultEncryptionMethod.
                            p.Passkey = this.textPasskey.Text.Trim();

                            // Username and passkey are required only when TLS is on.
                            if (p.UseTLS)
                            {
                                if (p.Username.Length == 0)
                                {
                                    this.ValidateFail("Please enter username", this.textUsername);
                                    return;
                                }

                                if (p.Passkey.Length == 0)
                                {
                                    this.ValidateFail("Please enter passkey", this.textPasskey);
                                    return;
                                }
                            }

                            // All proxy settings are reset first so that switching from SOCKS to a
                            // web proxy, or to neither, leaves no old values. The default ports
                            // 1080 and 443 are stored even when no proxy is used.
                            p.SOCKSServer = "";
                            p.SOCKSServerPort = "1080";
                            p.HTTPProxyServer = "";
                            p.HTTPProxyServerPort = "443";
                            p.HTTPProxyServerUsername = "";
                            p.HTTPProxyServerPassword = "";

                            string strSOCKSAddress = this.textSOCKSServer.Text.Trim();
                            // SOCKS takes precedence. If both "s:1080" and a web proxy address are
                            // entered, only the SOCKS server is saved and the web proxy fields are
                            // dropped.
                            if (strSOCKSAddress.Length > 0)
                            {
                                if (!XmlHelpers.ValidateServer(strSOCKSAddress))
                                {
                                    this.ValidateFail("Please specify SOCKS server address in the format hostname:port", this.textSOCKSServer);
                                    return;
                                }

                                p.SOCKSServer = XmlHelpers.SplitHost(strSOCKSAddress).Trim();
                                p.SOCKSServerPort = XmlHelpers.SplitPort(strSOCKSAddress).Trim();
                            }
                            else if (this.textWebProxyAddress.Text.Trim().Length > 0 && p.UseTLS)
                            {
                                if (!XmlHelpers.ValidateServer(this.textWebProxyAddress.Text.Trim()))
                                {
                                    this.ValidateFail("Please specify Web proxy server address in the format hostname:port", this.textWebProxyAddress);
                                    return;
                                }

                                p.HTTPProxyServer = XmlHelpers.SplitHost(this.textWebProxyAddress.Text).Trim();
                                p.HTTPProxyServerPort = XmlHelpers.SplitPort(this.textWebProxyAddress.Text).Trim();
                                p.HTTPProxyServerUsername = this.textWebProxyUsername.Text.Trim();
                                p.HTTPProxyServerPassword = this.textWebProxyPassword.Text.Trim();
                            }

                            // Fixed at 3500 on every save, while WriteServerClientConfig uses
                            // 4500.
                            p.InitialConnectivityWaitms = 3500;
                            p.MaintainSecondaryConnection = this.checkMaintainSecCon.Checked;
                        }
                    }

                    this.m_providerToChangeModel.SaveFile(this.m_filename);
                }

                // Close comes before DialogResult is set to OK; the form reports OK only after a
                // successful SaveFile.
                this.Close();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the whole client configuration in memory: logging, licence, cache and Excel
        /// sections, default providers, and one InterConnect provider named "Server". It saves to
        /// m_filename only after every field passes validation. Field values are used as typed,
        /// without the trimming WriteConfig applies.
        /// </summary>
        private void WriteServerClientConfig()
        {
            try
            {
                // create config in memory
                ConfigModel configModel = new ConfigModel(null, null);

                // add logging control
                configModel.GetLogging(true);

                // add licence control
                ConfigModel.Licence licence = configModel.GetLicence(true);

                // clear all entries 
                licence.Code = "";
                // The licence code and file are blanked, and the provider is set to "Server", the
                // same name as the InterConnect provider added below.
                licence.File = "";
                licence.Provider = "Server";

                // ensure cache control exists
                configModel.GetCacheConfig(true);

                // ensure excel control exists
                configModel.GetExcelConfig(true);

                // create default providers control
                ConfigModel.DefaultProviders defaultProviders = configModel.GetDefaultProviders(true);
                // Publishing and subscription share c_strSharedProvider, and history uses
                // c_strHistoryProvider.
                defaultProviders.PublishingProvider = defaultProviders.SubscriptionProvider = c_strSharedProvider;
                defaultProviders.HistoryProvider = c_strHistoryProvider;

                // add sharing provider
                ConfigModelProviders.InterConnectProvider iic = new ConfigModelProviders.InterConnectProvider("Server");
                configModel.AddProvider(iic, true);

                // validate address entered
                if (!XmlHelpers.ValidateServer(this.textServer.Text))
                {
                    // Validation runs after the model is built but before any disk access, so
                    // returning here leaves the existing file unchanged.
                    this.ValidateFail("Please specify server address in the format hostname:port", this.textServer);
                    return;
                }

                // split address
                iic.Server = XmlHelpers.SplitHost(this.textServer.Text);
                iic.ServerPort = XmlHelpers.SplitPort(this.textServer.Text);

                // The secondary server is optional; when given, it is validated and stored as the
                // full comma-separated list.
                if (this.textSecServer.Text.Length > 0)
                {
                    if (!XmlHelpers.ValidateServer(this.textSecServer.Text))
                    {
                        this.ValidateFail("Please specify secondary server address in the format hostname:port", this.textSecServer);
                        return;
                    }

                    iic.SecondaryServerAddresses = this.textSecServer.Text;
                }

                iic.UseTLS = this.checkboxUseTLS.Checked;
                iic.UseWebSocketTunnel = this.checkBoxWebSocketTunnel.Checked;
                iic.TLSEnableRevocationChecks = this.checkboxCheckRevocation.Checked;

                // Same precedence as WriteConfig: SOCKS first, and a web proxy only when SOCKS is
                // blank and TLS is on.
                if (this.textSOCKSServer.Text.Length > 0)
                {
                    if (!XmlHelpers.ValidateServer(this.textSOCKSServer.Text))
                    {
                        this.ValidateFail("Please specify SOCKS server address in the format hostname:port", this.textSOCKSServer);
                        return;
                    }

                    iic.SOCKSServer = XmlHelpers.SplitHost(this.textSOCKSServer.Text);
                    iic.SOCKSServerPort = XmlHelpers.SplitPort(this.textSOCKSServer.Text);
                }
                else if (this.textWebProxyAddress.Text.Length > 0 && iic.UseTLS)
                {
                    if (!XmlHelpers.ValidateServer(this.textWebProxyAddress.Text))
                    {
                        this.ValidateFail("Please specify HTTP proxy server address in the format hostname:port", this.textWebProxyAddress);
                        return;
                    }

                    iic.HTTPProxyServer = XmlHelpers.SplitHost(this.textWebProxyAddress.Text);
                    iic.HTTPProxyServerPort = XmlHelpers.SplitPort(this.textWebProxyAddress.Text);
                    iic.HTTPProxyServerUsername = this.textWebProxyUsername.Text;
                    iic.HTTPProxyServerPassword = this.textWebProxyPassword.Text;
                }

                iic.Username = this.textUsername.Text;
                // The passkey is converted by Connect.SetPasskeyDefaultEncryptionMethod before it
                // is stored.
                iic.Passkey = Connect.SetPasskeyDefaultEncryptionMethod(this.textPasskey.Text, true);
                iic.InitialConnectivityWaitms = 4500;
                iic.MaintainSecondaryConnection = this.checkMaintainSecCon.Checked;

                // create directory
                Directory.CreateDirectory(Path.GetDirectoryName(this.m_filename));

                // add demo includes
                if (this.checkEnableExampleWorkbooks.Checked)
                {
                    // Adds the demo include and two profiles, ShareDemo and FunctionTest. Each
                    // profile uses c_strSharedProvider and its own name as its group.
                    ConfigModel.Include include = configModel.AddInclude(false);
                    include.File = c_strClientDemoInclude;

                    ConfigModel.Profile profile = configModel.AddProfile(false);
                    profile.Name = c_strShareDemo;
                    profile.Provider = c_strSharedProvider;
                    profile.Group = c_strShareDemo;

                    ConfigModel.Profile profile1 = configModel.AddProfile(false);
                    profile1.Name = c_strFunctionTest;
                    profile1.Provider = c_strSharedProvider;
                    profile1.Group = c_strFunctionTest;
                }

                // save file
                configModel.SaveFile(this.m_filename);

                // Reached only after SaveFile succeeds; a failure goes to the catch and keeps the
                // form open.
                this.Close();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Gets existing port value from the server address
        /// </summary>
        /// <param name="serveraddr">Server address</param>
        /// <returns>Port number</returns>
        private string ExistingPort(string serveraddr)
        {
            // Returns the text after the first colon, or "" when there is none. For example
            // "host:443" gives "443", "a:b:c" gives "b:c", and "host:" gives "".
            string port = "";

            if (serveraddr.Length > 0)
            {
                int pos = serveraddr.IndexOf(':');
                if (pos >= 0)
                {
                    port = serveraddr.Substring(pos + 1);
                }
            }

            return port;
        }

        /// <summary>
        /// Check for TLS or non-TLS port applied for server and updates SSL check box accordingly
        /// </summary>
        private void textServer_TextChanged(object sender, EventArgs e)
        {
            string existingPort = this.ExistingPort(this.textServer.Text);

            // An exact string compare, so " 443" or "443 " do not match. Port 443 checks TLS and
            // tunnel, port 8555 clears both, and any other port leaves them as they are.
            if (existingPort == "443")
            {
                this.checkboxUseTLS.Checked = true;
                this.checkBoxWebSocketTunnel.Checked = true;
            }
            else if (existingPort == "8555")
            {
                this.checkboxUseTLS.Checked = false;
                this.checkBoxWebSocketTunnel.Checked = false;
            }
        }

        /// <summary>
        /// Takes appropriate action when UseTLS checkbox is checked
        /// </summary>
        private void checkboxUseTLS_CheckedChanged(object sender, EventArgs e)
        {
            // Turning TLS on or off enables or disables the proxy, tunnel and revocation controls.
            this.EnableControls();
        }

        private void textSOCKSServer_TextChanged(object sender, EventArgs e)
        {
            // Typing a SOCKS address disables the web proxy fields; clearing it enables them again
            // when TLS is on.
            this.EnableControls();
        }

        private void textWebProxyAddress_TextChanged(object sender, EventArgs e)
        {
            this.EnableControls();
        }

        private void textWebProxyUsername_TextChanged(object sender, EventArgs e)
        {
            // The result depends only on TLS and the SOCKS field, so this call does not change
            // anything that typing in the username affects.
            this.EnableControls();
        }

        private void textWebProxyPassword_TextChanged(object sender, EventArgs e)
        {
            this.EnableControls();
        }

        /// <summary>
        /// Updates UI display of web proxy control field 
        /// when TLS checkbox is checked and SOCKS field is empty
        /// </summary>
        private void EnableControls()
        {
            // For example, TLS on with SOCKS empty enables the web proxy fields; entering any
            // SOCKS text or turning TLS off disables them. Disabled fields keep their text, but
            // WriteConfig and WriteServerClientConfig ignore it in those cases.
            bool webProxyControlsenabled = this.checkboxUseTLS.Checked && this.textSOCKSServer.Text.Length == 0;

            this.labelWebProxyAddress.Enabled = this.textWebProxyAddress.Enabled = webProxyControlsenabled;
            this.labelWebProxyUsername.Enabled = this.textWebProxyUsername.Enabled = webProxyControlsenabled;
            this.labelWebProxyPassword.Enabled = this.textWebProxyPassword.Enabled = webProxyControlsenabled;
            this.checkBoxWebSocketTunnel.Enabled = this.checkboxUseTLS.Checked;
            this.checkboxCheckRevocation.Enabled = this.checkboxUseTLS.Checked;
        }

        #region Event handlers for focus events on controls (updates UI description)
        private void textServer_Enter(object sender, EventArgs e)
        {
            // The description box is cleared and then given inline RTF with a bold heading and
            // body text.
            this.richTextDescription.Rtf = string.Empty;
            this.richTextDescription.Rtf = "{\\rtf {\\b Server address}\\par " +
                "Address of the primary Cache Host server to connect to, in the format " +
                "\"server:port\" where server can be a hostname or IP address.";
        }

        private void textSecServer_Enter(object sender, EventArgs e)
        {
            this.richTextDescription.Rtf = string.Empty;
            this.richTextDescription.Rtf = "{\\rtf {\\b Secondary server address(es)}\\par " +
                "Address(es) of the secondary Cache Host server(s) to connect to, in the format " +
                "\"server:port\" where server can be a hostname of IP address. To attempt connection to multiple secondary servers, " +
                "separate them with commas (i.e. \"server1:port1,server2:port2\").";
        }

        private void checkMaintainSecCon_Enter(object sender, EventArgs e)
        {
            this.richTextDescription.Rtf = string.Empty;
            // The description is taken from the InterConnectProvider property of that name through
            // Utils.GetPropertyDescription and assigned as RTF.
            this.richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.InterConnectProvider), "MaintainSecondaryConnection");
        }

        private void textUsername_Enter(object sender, EventArgs e)
        {
            this.richTextDescription.Rtf = string.Empty;
            this.richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.InterConnectProvider), "Username");
        }

        private void textPasskey_Enter(object sender, EventArgs e)
        {
            this.richTextDescription.Rtf = string.Empty;
            this.richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.InterConnectProvider), "Passkey");
        }

        private void textSOCKSServer_Enter(object sender, EventArgs e)
        {
            this.richTextDescription.Rtf = string.Empty;
            this.richTextDescription.Rtf = "{\\rtf {\\b SOCKS server address}\\par " +
                "To use a SOCKS server to establish connectivity, specify its address in the format " +
                "\"server:port\" where server can be a hostname or IP address.";
        }

        private void textWebProxyAddress_Enter(object sender, EventArgs e)
        {
            this.richTextDescription.Rtf = string.Empty;
            this.richTextDescription.Rtf = "{\\rtf {\\b Web proxy server address}\\par " +
                "To use a Web (HTTP) proxy server to establish connectivity, specify its address in the format " +
                "\"server:port\" where server can be a hostname or IP address.";
        }

        private void textWebProxyUsername_Enter(object sender, EventArgs e)
        {
            this.richTextDescription.Rtf = string.Empty;
            this.richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.InterConnectProvider), "HTTPProxyServerUsername");
        }

        private void textWebProxyPassword_Enter(object sender, EventArgs e)
        {
            this.richTextDescription.Rtf = string.Empty;
            this.richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.InterConnectProvider), "HTTPProxyServerPassword");
        }

        private void checkboxUseTLS_Enter(object sender, EventArgs e)
        {
            this.richTextDescription.Rtf = string.Empty;
            this.richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.InterConnectProvider), "UseTLS");
        }

        /// <summary>
        /// Checkbox WebSocket tunnel on focus
        /// </summary>
        private void checkboxWebSocketTunnel_Enter(object sender, EventArgs e)
        {
            this.richTextDescription.Rtf = string.Empty;
            this.richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.InterConnectProvider), "UseWebSocketTunnel");
        }

        /// <summary>
        /// Checkbox certificate revocation on focus
        /// </summary>
        private void checkboxCheckRevocation_Enter(object sender, EventArgs e)
        {
            this.richTextDescription.Rtf = string.Empty;
            this.richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.InterConnectProvider), "TLSEnableRevocationChecks");
        }
        #endregion

        private void butCancelTab0_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void WizardServerClient_Shown(object sender, EventArgs e)
        {
            // In client mode, page 1 is showing from the start, so focus goes straight to the
            // server field.
            if (this.m_isClientWizard)
            {
                this.textServer.Focus();
            }
        }

        private void radioExistingProviders_CheckedChanged(object sender, EventArgs e)
        {
            // Enabling the list clears any typed new name and unchecks the new-provider option, so
            // only one choice is active.
            if (this.radioExistingProviders.Checked)
            {
                this.listBoxExistingProxyProviders.Enabled = true;
                this.textNewProxyProvider.Text = string.Empty;
                this.radioCreateNew.Checked = false;
            }
            else
            {
                this.listBoxExistingProxyProviders.Enabled = false;
            }
        }

        /// <summary>
        /// Enable TabStop for radioCreateNew when moving off the provider list
        /// </summary>
        private void listBoxExistingProxyProviders_Leave(object sender, EventArgs e)
        {
            // Puts radioCreateNew back into the tab order once focus leaves the provider list.
            this.radioCreateNew.TabStop = true;
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not during finalization.
            if (disposing && components != null)
            {
                this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardServerClient));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.wizardTabClientServerConfig = new ConnectConfig.WizardTab();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.radioExistingProviders = new System.Windows.Forms.RadioButton();
            this.listBoxExistingProxyProviders = new System.Windows.Forms.ListBox();
            this.butNext = new System.Windows.Forms.Button();
            this.butCancelTab0 = new System.Windows.Forms.Button();
            this.textNewProxyProvider = new System.Windows.Forms.TextBox();
            this.radioCreateNew = new System.Windows.Forms.RadioButton();
            this.tabClientServer = new System.Windows.Forms.TabPage();
            this.checkBoxWebSocketTunnel = new System.Windows.Forms.CheckBox();
            this.checkEnableExampleWorkbooks = new System.Windows.Forms.CheckBox();
            this.butBack = new System.Windows.Forms.Button();
            this.richTextDescription = new System.Windows.Forms.RichTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.labelWebProxyPassword = new System.Windows.Forms.Label();
            this.labelWebProxyUsername = new System.Windows.Forms.Label();
            this.labelWebProxyAddress = new System.Windows.Forms.Label();
            this.textWebProxyPassword = new System.Windows.Forms.TextBox();
            this.textWebProxyUsername = new System.Windows.Forms.TextBox();
            this.textWebProxyAddress = new System.Windows.Forms.TextBox();
            this.checkboxCheckRevocation = new System.Windows.Forms.CheckBox();
            this.checkboxUseTLS = new System.Windows.Forms.CheckBox();
            this.checkMaintainSecCon = new System.Windows.Forms.CheckBox();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.textPasskey = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textUsername = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textSOCKSServer = new System.Windows.Forms.TextBox();
            this.labelSOCKS = new System.Windows.Forms.Label();
            this.textSecServer = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textServer = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.wizardTabClientServerConfig.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabClientServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 300;
            this.toolTip1.AutoPopDelay = 15000;
            this.toolTip1.InitialDelay = 300;
            this.toolTip1.ReshowDelay = 60;
            // 
            // wizardTabClientServerConfig
            // 
            this.wizardTabClientServerConfig.Controls.Add(this.tabPage1);
            this.wizardTabClientServerConfig.Controls.Add(this.tabClientServer);
            this.wizardTabClientServerConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardTabClientServerConfig.Location = new System.Drawing.Point(0, 0);
            this.wizardTabClientServerConfig.Name = "wizardTabClientServerConfig";
            this.wizardTabClientServerConfig.SelectedIndex = 0;
            this.wizardTabClientServerConfig.Size = new System.Drawing.Size(513, 456);
            this.wizardTabClientServerConfig.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.radioExistingProviders);
            this.tabPage1.Controls.Add(this.listBoxExistingProxyProviders);
            this.tabPage1.Controls.Add(this.butNext);
            this.tabPage1.Controls.Add(this.butCancelTab0);
            this.tabPage1.Controls.Add(this.textNewProxyProvider);
            this.tabPage1.Controls.Add(this.radioCreateNew);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(505, 430);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            // 
            // radioExistingProviders
            // 
            this.radioExistingProviders.AutoSize = true;
            this.radioExistingProviders.Checked = true;
            this.radioExistingProviders.Location = new System.Drawing.Point(12, 15);
            this.radioExistingProviders.Name = "radioExistingProviders";
            this.radioExistingProviders.Size = new System.Drawing.Size(110, 17);
            this.radioExistingProviders.TabIndex = 0;
            this.radioExistingProviders.TabStop = true;
            this.radioExistingProviders.Text = "Existing providers:";
            this.radioExistingProviders.UseVisualStyleBackColor = true;
            this.radioExistingProviders.CheckedChanged += new System.EventHandler(this.radioExistingProviders_CheckedChanged);
            // 
            // listBoxExistingProxyProviders
            // 
            this.listBoxExistingProxyProviders.FormattingEnabled = true;
            this.listBoxExistingProxyProviders.Location = new System.Drawing.Point(31, 38);
            this.listBoxExistingProxyProviders.Name = "listBoxExistingProxyProviders";
            this.listBoxExistingProxyProviders.Size = new System.Drawing.Size(473, 264);
            this.listBoxExistingProxyProviders.TabIndex = 1;
            this.listBoxExistingProxyProviders.DoubleClick += new System.EventHandler(this.listBoxExistingProxyProviders_DoubleClick);
            this.listBoxExistingProxyProviders.Leave += new System.EventHandler(this.listBoxExistingProxyProviders_Leave);
            // 
            // butNext
            // 
            this.butNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butNext.Location = new System.Drawing.Point(347, 403);
            this.butNext.Name = "butNext";
            this.butNext.Size = new System.Drawing.Size(75, 23);
            this.butNext.TabIndex = 4;
            this.butNext.Text = "&Next >";
            this.butNext.UseVisualStyleBackColor = true;
            this.butNext.Click += new System.EventHandler(this.butNext_Click);
            // 
            // butCancelTab0
            // 
            this.butCancelTab0.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancelTab0.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancelTab0.Location = new System.Drawing.Point(428, 403);
            this.butCancelTab0.Name = "butCancelTab0";
            this.butCancelTab0.Size = new System.Drawing.Size(75, 23);
            this.butCancelTab0.TabIndex = 5;
            this.butCancelTab0.Text = "Cancel";
            this.butCancelTab0.UseVisualStyleBackColor = true;
            this.butCancelTab0.Click += new System.EventHandler(this.butCancelTab0_Click);
            this.butCancelTab0.Leave += new System.EventHandler(this.butCancelTab0_Leave);
            // 
            // textNewProxyProvider
            // 
            this.textNewProxyProvider.Enabled = false;
            this.textNewProxyProvider.Location = new System.Drawing.Point(31, 346);
            this.textNewProxyProvider.Margin = new System.Windows.Forms.Padding(2);
            this.textNewProxyProvider.Name = "textNewProxyProvider";
            this.textNewProxyProvider.Size = new System.Drawing.Size(473, 20);
            this.textNewProxyProvider.TabIndex = 3;
            // 
            // radioCreateNew
            // 
            this.radioCreateNew.AutoSize = true;
            this.radioCreateNew.Location = new System.Drawing.Point(12, 323);
            this.radioCreateNew.Name = "radioCreateNew";
            this.radioCreateNew.Size = new System.Drawing.Size(91, 17);
            this.radioCreateNew.TabIndex = 2;
            this.radioCreateNew.Text = "New provider:";
            this.radioCreateNew.UseVisualStyleBackColor = true;
            this.radioCreateNew.CheckedChanged += new System.EventHandler(this.radioCreateNew_CheckedChanged);
            // 
            // tabClientServer
            // 
            this.tabClientServer.BackColor = System.Drawing.SystemColors.Control;
            this.tabClientServer.Controls.Add(this.checkBoxWebSocketTunnel);
            this.tabClientServer.Controls.Add(this.checkEnableExampleWorkbooks);
            this.tabClientServer.Controls.Add(this.butBack);
            this.tabClientServer.Controls.Add(this.richTextDescription);
            this.tabClientServer.Controls.Add(this.label6);
            this.tabClientServer.Controls.Add(this.labelWebProxyPassword);
            this.tabClientServer.Controls.Add(this.labelWebProxyUsername);
            this.tabClientServer.Controls.Add(this.labelWebProxyAddress);
            this.tabClientServer.Controls.Add(this.textWebProxyPassword);
            this.tabClientServer.Controls.Add(this.textWebProxyUsername);
            this.tabClientServer.Controls.Add(this.textWebProxyAddress);
            this.tabClientServer.Controls.Add(this.checkboxCheckRevocation);
            this.tabClientServer.Controls.Add(this.checkboxUseTLS);
            this.tabClientServer.Controls.Add(this.checkMaintainSecCon);
            this.tabClientServer.Controls.Add(this.butOK);
            this.tabClientServer.Controls.Add(this.butCancel);
            this.tabClientServer.Controls.Add(this.textPasskey);
            this.tabClientServer.Controls.Add(this.label3);
            this.tabClientServer.Controls.Add(this.textUsername);
            this.tabClientServer.Controls.Add(this.label2);
            this.tabClientServer.Controls.Add(this.textSOCKSServer);
            this.tabClientServer.Controls.Add(this.labelSOCKS);
            this.tabClientServer.Controls.Add(this.textSecServer);
            this.tabClientServer.Controls.Add(this.label4);
            this.tabClientServer.Controls.Add(this.textServer);
            this.tabClientServer.Controls.Add(this.label1);
            this.tabClientServer.Location = new System.Drawing.Point(4, 22);
            this.tabClientServer.Name = "tabClientServer";
            this.tabClientServer.Padding = new System.Windows.Forms.Padding(3);
            this.tabClientServer.Size = new System.Drawing.Size(505, 430);
            this.tabClientServer.TabIndex = 1;
            this.tabClientServer.Text = "tabPage2";
            // 
            // checkBoxWebSocketTunnel
            // 
            this.checkBoxWebSocketTunnel.AutoSize = true;
            this.checkBoxWebSocketTunnel.Location = new System.Drawing.Point(173, 37);
            this.checkBoxWebSocketTunnel.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxWebSocketTunnel.Name = "checkBoxWebSocketTunnel";
            this.checkBoxWebSocketTunnel.Size = new System.Drawing.Size(141, 17);
            this.checkBoxWebSocketTunnel.TabIndex = 3;
            this.checkBoxWebSocketTunnel.Text = "Use WebSocket &Tunnel";
            this.checkBoxWebSocketTunnel.UseVisualStyleBackColor = true;
            this.checkBoxWebSocketTunnel.Enter += new System.EventHandler(this.checkboxWebSocketTunnel_Enter);
            // 
            // checkEnableExampleWorkbooks
            // 
            this.checkEnableExampleWorkbooks.AutoSize = true;
            this.checkEnableExampleWorkbooks.Location = new System.Drawing.Point(173, 258);
            this.checkEnableExampleWorkbooks.Margin = new System.Windows.Forms.Padding(2);
            this.checkEnableExampleWorkbooks.Name = "checkEnableExampleWorkbooks";
            this.checkEnableExampleWorkbooks.Size = new System.Drawing.Size(156, 17);
            this.checkEnableExampleWorkbooks.TabIndex = 20;
            this.checkEnableExampleWorkbooks.Text = "Enable example workbooks";
            this.toolTip1.SetToolTip(this.checkEnableExampleWorkbooks, "Include configuration to enable demo providers used by example workbooks");
            this.checkEnableExampleWorkbooks.UseVisualStyleBackColor = true;
            this.checkEnableExampleWorkbooks.Visible = false;
            // 
            // butBack
            // 
            this.butBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butBack.Location = new System.Drawing.Point(266, 403);
            this.butBack.Name = "butBack";
            this.butBack.Size = new System.Drawing.Size(75, 23);
            this.butBack.TabIndex = 68;
            this.butBack.Text = "< &Back";
            this.butBack.UseVisualStyleBackColor = true;
            this.butBack.Click += new System.EventHandler(this.butBack_Click);
            // 
            // richTextDescription
            // 
            this.richTextDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.richTextDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextDescription.Cursor = System.Windows.Forms.Cursors.Default;
            this.richTextDescription.Location = new System.Drawing.Point(11, 298);
            this.richTextDescription.Name = "richTextDescription";
            this.richTextDescription.ReadOnly = true;
            this.richTextDescription.Size = new System.Drawing.Size(491, 98);
            this.richTextDescription.TabIndex = 71;
            this.richTextDescription.Text = "";
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label6.Location = new System.Drawing.Point(11, 287);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(491, 2);
            this.label6.TabIndex = 70;
            // 
            // labelWebProxyPassword
            // 
            this.labelWebProxyPassword.AutoSize = true;
            this.labelWebProxyPassword.Location = new System.Drawing.Point(12, 231);
            this.labelWebProxyPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelWebProxyPassword.Name = "labelWebProxyPassword";
            this.labelWebProxyPassword.Size = new System.Drawing.Size(141, 13);
            this.labelWebProxyPassword.TabIndex = 18;
            this.labelWebProxyPassword.Text = "Web proxy server password:";
            // 
            // labelWebProxyUsername
            // 
            this.labelWebProxyUsername.AutoSize = true;
            this.labelWebProxyUsername.Location = new System.Drawing.Point(12, 205);
            this.labelWebProxyUsername.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelWebProxyUsername.Name = "labelWebProxyUsername";
            this.labelWebProxyUsername.Size = new System.Drawing.Size(142, 13);
            this.labelWebProxyUsername.TabIndex = 16;
            this.labelWebProxyUsername.Text = "Web proxy server username:";
            // 
            // labelWebProxyAddress
            // 
            this.labelWebProxyAddress.AutoSize = true;
            this.labelWebProxyAddress.Location = new System.Drawing.Point(12, 180);
            this.labelWebProxyAddress.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelWebProxyAddress.Name = "labelWebProxyAddress";
            this.labelWebProxyAddress.Size = new System.Drawing.Size(133, 13);
            this.labelWebProxyAddress.TabIndex = 14;
            this.labelWebProxyAddress.Text = "&Web proxy server address:";
            // 
            // textWebProxyPassword
            // 
            this.textWebProxyPassword.Location = new System.Drawing.Point(173, 228);
            this.textWebProxyPassword.Margin = new System.Windows.Forms.Padding(2);
            this.textWebProxyPassword.Name = "textWebProxyPassword";
            this.textWebProxyPassword.PasswordChar = '*';
            this.textWebProxyPassword.Size = new System.Drawing.Size(331, 20);
            this.textWebProxyPassword.TabIndex = 19;
            this.textWebProxyPassword.TextChanged += new System.EventHandler(this.textWebProxyPassword_TextChanged);
            this.textWebProxyPassword.Enter += new System.EventHandler(this.textWebProxyPassword_Enter);
            // 
            // textWebProxyUsername
            // 
            this.textWebProxyUsername.Location = new System.Drawing.Point(173, 202);
            this.textWebProxyUsername.Margin = new System.Windows.Forms.Padding(2);
            this.textWebProxyUsername.Name = "textWebProxyUsername";
            this.textWebProxyUsername.Size = new System.Drawing.Size(331, 20);
            this.textWebProxyUsername.TabIndex = 17;
            this.textWebProxyUsername.TextChanged += new System.EventHandler(this.textWebProxyUsername_TextChanged);
            this.textWebProxyUsername.Enter += new System.EventHandler(this.textWebProxyUsername_Enter);
            // 
            // textWebProxyAddress
            // 
            this.textWebProxyAddress.Location = new System.Drawing.Point(173, 178);
            this.textWebProxyAddress.Margin = new System.Windows.Forms.Padding(2);
            this.textWebProxyAddress.Name = "textWebProxyAddress";
            this.textWebProxyAddress.Size = new System.Drawing.Size(331, 20);
            this.textWebProxyAddress.TabIndex = 15;
            this.textWebProxyAddress.TextChanged += new System.EventHandler(this.textWebProxyAddress_TextChanged);
            this.textWebProxyAddress.Enter += new System.EventHandler(this.textWebProxyAddress_Enter);
            // 
            // checkboxCheckRevocation
            // 
            this.checkboxCheckRevocation.AutoSize = true;
            this.checkboxCheckRevocation.Checked = true;
            this.checkboxCheckRevocation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkboxCheckRevocation.Location = new System.Drawing.Point(339, 37);
            this.checkboxCheckRevocation.Margin = new System.Windows.Forms.Padding(2);
            this.checkboxCheckRevocation.Name = "checkboxCheckRevocation";
            this.checkboxCheckRevocation.Size = new System.Drawing.Size(159, 17);
            this.checkboxCheckRevocation.TabIndex = 4;
            this.checkboxCheckRevocation.Text = "Check certificate revocation";
            this.checkboxCheckRevocation.UseVisualStyleBackColor = true;
            this.checkboxCheckRevocation.Enter += new System.EventHandler(this.checkboxCheckRevocation_Enter);
            // 
            // checkboxUseTLS
            // 
            this.checkboxUseTLS.AutoSize = true;
            this.checkboxUseTLS.Checked = true;
            this.checkboxUseTLS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkboxUseTLS.Location = new System.Drawing.Point(48, 37);
            this.checkboxUseTLS.Margin = new System.Windows.Forms.Padding(2);
            this.checkboxUseTLS.Name = "checkboxUseTLS";
            this.checkboxUseTLS.Size = new System.Drawing.Size(97, 17);
            this.checkboxUseTLS.TabIndex = 2;
            this.checkboxUseTLS.Text = "Use SSL (TLS)";
            this.checkboxUseTLS.UseVisualStyleBackColor = true;
            this.checkboxUseTLS.CheckedChanged += new System.EventHandler(this.checkboxUseTLS_CheckedChanged);
            this.checkboxUseTLS.Enter += new System.EventHandler(this.checkboxUseTLS_Enter);
            // 
            // checkMaintainSecCon
            // 
            this.checkMaintainSecCon.AutoSize = true;
            this.checkMaintainSecCon.Location = new System.Drawing.Point(173, 83);
            this.checkMaintainSecCon.Margin = new System.Windows.Forms.Padding(2);
            this.checkMaintainSecCon.Name = "checkMaintainSecCon";
            this.checkMaintainSecCon.Size = new System.Drawing.Size(253, 17);
            this.checkMaintainSecCon.TabIndex = 7;
            this.checkMaintainSecCon.Text = "Always maintain connection to secondary server";
            this.toolTip1.SetToolTip(this.checkMaintainSecCon, "If secondary server should always be available (e.g. is not a DR site), this shou" +
        "ld be enabled");
            this.checkMaintainSecCon.UseVisualStyleBackColor = true;
            this.checkMaintainSecCon.Enter += new System.EventHandler(this.checkMaintainSecCon_Enter);
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOK.Location = new System.Drawing.Point(347, 403);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 69;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(428, 403);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 70;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // textPasskey
            // 
            this.textPasskey.Location = new System.Drawing.Point(173, 129);
            this.textPasskey.Name = "textPasskey";
            this.textPasskey.PasswordChar = '*';
            this.textPasskey.Size = new System.Drawing.Size(331, 20);
            this.textPasskey.TabIndex = 11;
            this.toolTip1.SetToolTip(this.textPasskey, "Secure Channel passkey (optional)");
            this.textPasskey.Enter += new System.EventHandler(this.textPasskey_Enter);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 131);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "&Passkey:";
            // 
            // textUsername
            // 
            this.textUsername.Location = new System.Drawing.Point(173, 105);
            this.textUsername.Name = "textUsername";
            this.textUsername.Size = new System.Drawing.Size(331, 20);
            this.textUsername.TabIndex = 9;
            this.toolTip1.SetToolTip(this.textUsername, "Secure Channel username (optional)");
            this.textUsername.Enter += new System.EventHandler(this.textUsername_Enter);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "&Username:";
            // 
            // textSOCKSServer
            // 
            this.textSOCKSServer.Location = new System.Drawing.Point(173, 153);
            this.textSOCKSServer.Name = "textSOCKSServer";
            this.textSOCKSServer.Size = new System.Drawing.Size(331, 20);
            this.textSOCKSServer.TabIndex = 13;
            this.toolTip1.SetToolTip(this.textSOCKSServer, "To connect through a SOCKS server, enter its address (host:port) here");
            this.textSOCKSServer.TextChanged += new System.EventHandler(this.textSOCKSServer_TextChanged);
            this.textSOCKSServer.Enter += new System.EventHandler(this.textSOCKSServer_Enter);
            // 
            // labelSOCKS
            // 
            this.labelSOCKS.AutoSize = true;
            this.labelSOCKS.Location = new System.Drawing.Point(12, 156);
            this.labelSOCKS.Name = "labelSOCKS";
            this.labelSOCKS.Size = new System.Drawing.Size(118, 13);
            this.labelSOCKS.TabIndex = 12;
            this.labelSOCKS.Text = "S&OCKS server address:";
            // 
            // textSecServer
            // 
            this.textSecServer.Location = new System.Drawing.Point(173, 59);
            this.textSecServer.Name = "textSecServer";
            this.textSecServer.Size = new System.Drawing.Size(331, 20);
            this.textSecServer.TabIndex = 6;
            this.toolTip1.SetToolTip(this.textSecServer, "One or more addresses (each address is a hostname or IP address and port, separat" +
        "ed with a colon; multiple addresses are comma-separated) of secondary Connect Se" +
        "rver(s) (optional)");
            this.textSecServer.Enter += new System.EventHandler(this.textSecServer_Enter);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(133, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Se&condary server address:";
            // 
            // textServer
            // 
            this.textServer.Location = new System.Drawing.Point(173, 12);
            this.textServer.Name = "textServer";
            this.textServer.Size = new System.Drawing.Size(331, 20);
            this.textServer.TabIndex = 1;
            this.toolTip1.SetToolTip(this.textServer, "Address (hostname or IP address and port, separated with a colon) of primary Conn" +
        "ect Server");
            this.textServer.TextChanged += new System.EventHandler(this.textServer_TextChanged);
            this.textServer.Enter += new System.EventHandler(this.textServer_Enter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Server address:";
            // 
            // WizardServerClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(513, 456);
            this.Controls.Add(this.wizardTabClientServerConfig);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardServerClient";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Garrera Excel Configuration";
            this.Shown += new System.EventHandler(this.WizardServerClient_Shown);
            this.wizardTabClientServerConfig.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabClientServer.ResumeLayout(false);
            this.tabClientServer.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
