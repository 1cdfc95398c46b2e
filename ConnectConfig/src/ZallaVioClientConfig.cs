/*
 * Edits the connection settings of one provider, named "Marketplace", and saves them to client XML
 * configuration files. The constructor loads the settings at once, in one of two modes. Merge mode
 * looks for an existing provider; a provider still under the legacy name is renamed when found.
 * Standalone mode reads client.xml only to fill the form, and on save rebuilds that file from
 * scratch. Reading fills the controls through ReadProviderConfig. On OK, WriteConfig trims the
 * fields, ConfigureProvider validates them and copies them into the provider, and WriteModel saves
 * the models that are still set. The three model and provider fields carry that state from reading
 * to saving.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ConnectConfigLib;

namespace ConnectConfig
{
    public partial class ZallaVioClientConfig : Form
    {
        /// <summary>
        /// File name of the provider configuration that client.xml includes in merge mode; it is
        /// found relative to client.xml.
        /// </summary>
        private const string PROVIDER_FILENAME_TO_INCLUDE = "client_marketplace.xml";
        /// <summary>
        /// Older provider name; a provider found under this name is renamed to PROVIDER_NAME in its
        /// model before it is used.
        /// </summary>
        private const string LEGACY_PROVIDER_NAME = "ZallaVio";
        private const string PROVIDER_NAME = "Marketplace";
        /// <summary>
        /// Form caption captured after InitializeComponent, used as the title of every message box.
        /// </summary>
        private string m_formTitle;
        /// <summary>
        /// Model of a separate provider file, or null; when set, WriteConfig saves it after the
        /// client model.
        /// </summary>
        private ConfigModel m_providerModel = null;
        /// <summary>
        /// The provider being edited; ConfigureProvider writes the form values into it, and it must
        /// be non-null by then or saving fails.
        /// </summary>
        private ConfigModelProviders.InterConnectProvider m_zallaVioProvider = null;
        /// <summary>
        /// Model of client.xml, or null; set to null in merge mode when client.xml already includes
        /// the provider file and so needs no rewrite.
        /// </summary>
        private ConfigModel m_clientModel = null;

        // Default port constants
        private const string c_tlsPort = "443";
        /// <summary>
        /// Port used when TLS is off; cbUseSSL_CheckedChanged switches the default server between
        /// this and c_tlsPort.
        /// </summary>
        private const string c_secchanPort = "8555";

        // Default server addresses
        private const string c_tlsServer = "data.vendor.example";
        /// <summary>
        /// Equal to c_tlsServer, so a host matching either one counts as the default server in
        /// cbUseSSL_CheckedChanged.
        /// </summary>
        private const string c_secchanServer = "data.vendor.example";

        // If true then merge with an existing provider if found
        // else create a standalone config
        private bool m_mergeWithExistingConfig = false;

        /// <summary>
        /// The merge flag must be stored before ReadConfig, which picks the read path from it. The
        /// controls must exist before ReadConfig fills them.
        /// </summary>
        public ZallaVioClientConfig (bool mergeWithExistingConfig)
        {
            m_mergeWithExistingConfig = mergeWithExistingConfig;

            InitializeComponent();
            m_formTitle = this.Text;

            BuildClientFilename();

            ReadConfig();
        }

        /// <summary>
        /// The provider config filename
        /// </summary>
        public string ProviderFilename
        {
            get
            {
                // Prefers the provider file's model. Otherwise it falls back to client.xml's
                // model, and returns null when neither was loaded.
                if (m_providerModel != null)
                {
                    return m_providerModel.Filename;
                }

                if (m_clientModel != null)
                {
                    // Some sort of hack to point to the client.xml that
                    // should include the provider file...
                    return m_clientModel.Filename;
                }

                return null;
            }
        }
        /// <summary>
        /// The provider name
        /// </summary>
        public string ProviderName
        {
            get
            {
                return PROVIDER_NAME;
            }
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            // WriteConfig returns false on validation or save failure, which keeps the dialog open
            // so the user can correct the field it focused.
            if (WriteConfig())
            {
                Close();
            }
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cbUseSSL_CheckedChanged(object sender, EventArgs e)
        {
            bool bSSL = cbUseSSL.Checked;

            // Only the host part is compared, so "data.vendor.example:9000" also counts as the
            // default server and gets its port replaced.
            string server = ExistingServer(tbServerAddress.Text);

            if (server == c_tlsServer || server == c_secchanServer)
            {
                // With the default host, ticking TLS yields "data.vendor.example:443" and clearing
                // it yields "data.vendor.example:8555". A custom host is left as typed.
                if (bSSL)
                {
                    tbServerAddress.Text = c_tlsServer + ":" + c_tlsPort;
                }
                else
                {
                    tbServerAddress.Text = c_secchanServer + ":" + c_secchanPort;
                }
            }

            EnableOrDisableProxy();
        }

        private void tbServerAddress_TextChanged(object sender, EventArgs e)
        {
            // Mirrors cbUseSSL_CheckedChanged: typing port 443 ticks TLS and port 8555 clears it.
            // Any other port, or no colon, leaves the box unchanged. For example, "myhost:8555"
            // clears TLS.
            string port = ExistingPort(tbServerAddress.Text);
            if (port == c_tlsPort)
            {
                cbUseSSL.Checked = true;
            }
            else if (port == c_secchanPort)
            {
                cbUseSSL.Checked = false;
            }
        }

        private void tbSOCKSServer_TextChanged(object sender, EventArgs e)
        {
            EnableOrDisableProxy();
        }

        /// <summary>
        /// Keeps the options consistent with TLS. Revocation and the WebSocket tunnel need TLS, and
        /// the tunnel is also cleared when TLS is off. The web proxy fields are enabled only with
        /// TLS on and an empty SOCKS address, the same rule ConfigureProvider uses when saving.
        /// </summary>
        private void EnableOrDisableProxy()
        {
            cbRevocation.Enabled = cbUseSSL.Checked;

            if (!cbUseSSL.Checked)
            {
                cbWSTunnel.Checked = false;
            }
            cbWSTunnel.Enabled = cbUseSSL.Checked;

            bool proxyEnabled = cbUseSSL.Checked && tbSOCKSServer.Text.Length == 0;

            labelWebProxyAddress.Enabled = proxyEnabled;
            tbWebProxyAddress.Enabled = proxyEnabled;
            labelWebProxyUsername.Enabled = proxyEnabled;
            tbWebProxyUsername.Enabled = proxyEnabled;
            labelWebProxyPassword.Enabled = proxyEnabled;
            tbWebProxyPassword.Enabled = proxyEnabled;
        }

        /// <summary>
        /// Builds &lt;client user dir&gt;\config\client.xml. It returns null when the library
        /// reports no client user directory, and callers must handle that.
        /// </summary>
        private string BuildClientFilename()
        {
            string clientUserDir = ConnectConfigLib.Connect.GetClientUserDir();
            if (clientUserDir != null)
            {
                return Path.Combine(Path.Combine(clientUserDir, "config"), "client.xml");
            }

            return null;
        }

        private void ReadConfig()
        {
            // Clears the state from any earlier read, so a failed or partial read leaves null
            // fields rather than stale ones.
            m_providerModel = null;
            m_clientModel = null;
            m_zallaVioProvider = null;

            if ( m_mergeWithExistingConfig )
            {
                ReadConfigMerge();
            }
            else
            {
                ReadConfigStandalone();
            }
        }

        /// <summary>
        /// Looks first for an InterConnect or PXY provider named PROVIDER_NAME, then under the
        /// legacy name.
        /// </summary>
        private void ReadConfigMerge()
        {
            // Try to find an existing marketplace provider
            Utils.FindProviderResults foundProv = Utils.FindExistingProvider(new string[] { "InterConnect", "PXY" }, PROVIDER_NAME);
            if (!foundProv.found)
            {
                foundProv = Utils.FindExistingProvider(new string[] { "InterConnect", "PXY" }, LEGACY_PROVIDER_NAME);

                if (foundProv.found)
                {
                    foundProv.model.RenameProvider(foundProv.provider, PROVIDER_NAME);
                }
            }

            if (foundProv.found)
            {
                // A provider found under the name but of another type leaves all three fields
                // null. ConfigureProvider later reports "No provider to configure" on save.
                if (foundProv.provider == null || !(foundProv.provider is ConfigModelProviders.InterConnectProvider))
                {
                    return;
                }

                m_providerModel = foundProv.model;
                m_zallaVioProvider = (ConfigModelProviders.InterConnectProvider)foundProv.provider;
                ReadProviderConfig(m_zallaVioProvider);
            }
            else
            {
                // Dream up a default filename
                string clientFilename = BuildClientFilename();
                // With no client directory, or no existing client.xml, nothing is loaded. The form
                // keeps its designer defaults, and saving then fails in ConfigureProvider.
                if ( clientFilename != null )
                {
                    // If the client.xml file exists then update that
                    if (File.Exists(clientFilename))
                    {
                        try
                        {
                            m_clientModel = new ConfigModel();
                            m_clientModel.LoadFile(clientFilename);

                            // Check whether the provider file already referenced?
                            string providerXmlFnameToUse = ConnectConfigLib.Connect.FindRelativeConfig(clientFilename,
                                                                    PROVIDER_FILENAME_TO_INCLUDE);
                            // The provider file is used only if it exists and holds an
                            // InterConnect provider under either name; otherwise the code below
                            // falls back to client.xml.
                            if (File.Exists( providerXmlFnameToUse ))
                            {
                                m_providerModel = new ConfigModel();
                                m_providerModel.LoadFile(providerXmlFnameToUse);

                                ConfigModelProviders.Provider foundProvider = m_providerModel.GetExistingProvider(PROVIDER_NAME);
                                if (foundProvider == null)
                                {
                                    foundProvider = m_providerModel.GetExistingProvider(LEGACY_PROVIDER_NAME);
                                    if (foundProvider != null)
                                    {
                                        m_providerModel.RenameProvider(foundProvider, PROVIDER_NAME);
                                    }
                                }

                                if (foundProvider != null && foundProvider is ConfigModelProviders.InterConnectProvider)
                                {
                                    m_zallaVioProvider = (ConfigModelProviders.InterConnectProvider)foundProvider;
                                    ReadProviderConfig(m_zallaVioProvider);

                                    // Might need to add an include of the provider file in the client.xml
                                    if (m_clientModel.GetInclude(PROVIDER_FILENAME_TO_INCLUDE) == null)
                                    {
                                        m_clientModel.AddInclude().File = PROVIDER_FILENAME_TO_INCLUDE;
                                    }
                                    else
                                    {
                                        m_clientModel = null;
                                    }
                                }
                            }

                            // Also reached when the provider file exists but has no usable
                            // provider; its model is discarded so it is not saved.
                            if (m_zallaVioProvider == null)
                            {
                                m_providerModel = null;

                                // No provider configured so just use the client.xml
                                // to add a provider...
                                ConfigModelProviders.InterConnectProvider icprov = new ConfigModelProviders.InterConnectProvider(PROVIDER_NAME);
                                SetProviderDefaults(icprov);
                                ReadProviderConfig(icprov);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exceptions from loading are shown and swallowed, which leaves the form partly filled.
        /// </summary>
        private void ReadConfigStandalone()
        {
            m_clientModel = new ConfigModel();
            try
            {
                string clientFilename = BuildClientFilename();
                // A missing file, or a null path, starts an empty model that only records the file
                // name.
                if (clientFilename == null || !File.Exists(clientFilename))
                {
                    m_clientModel.SetFilename(clientFilename);
                }
                else
                {
                    m_clientModel.LoadFile(clientFilename);
                }

                ConfigModelProviders.Provider foundProvider = m_clientModel.GetExistingProvider(PROVIDER_NAME);
                if (foundProvider == null)
                {
                    foundProvider = m_clientModel.GetExistingProvider(LEGACY_PROVIDER_NAME);
                    if(foundProvider != null)
                    {
                        m_clientModel.RenameProvider(foundProvider, PROVIDER_NAME);
                    }
                }

                // With no provider under either name, a default TLS provider is added to the model
                // so the form has values to show.
                if (foundProvider == null)
                {
                    ConfigModelProviders.InterConnectProvider icprov = new ConfigModelProviders.InterConnectProvider(PROVIDER_NAME);
                    foundProvider = icprov;
                    m_clientModel.AddProvider(foundProvider, true);
                    SetProviderDefaults(icprov);
                }

                if (foundProvider != null && foundProvider is ConfigModelProviders.InterConnectProvider)
                {
                    m_zallaVioProvider = (ConfigModelProviders.InterConnectProvider)foundProvider;
                    ReadProviderConfig(m_zallaVioProvider);
                }
            } 
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Defaults: the vendor server on port 443 with TLS and revocation checks on, and no
        /// secondary connection kept.
        /// </summary>
        private void SetProviderDefaults(ConfigModelProviders.InterConnectProvider icprov)
        {
            // Set up defauts for IOWA Rocks
            icprov.Server = c_tlsServer;
            icprov.ServerPort = c_tlsPort;
            icprov.UseTLS = true;
            icprov.MaintainSecondaryConnection = false;
            icprov.TLSEnableRevocationChecks = true;
        }

        private void ReadProviderConfig(ConfigModelProviders.InterConnectProvider icprov)
        {
            // The checkbox is set before the server text, so the TextChanged handler can still
            // override it from the port. For example, a stored UseTLS of true with port 8555 shows
            // unticked.
            cbUseSSL.Checked = icprov.UseTLS;

            tbServerAddress.Text = JoinHostPort(icprov.Server, icprov.ServerPort);

            cbRevocation.Checked = icprov.TLSEnableRevocationChecks;
            cbWSTunnel.Checked = icprov.UseWebSocketTunnel;

            // Prefers the multi-address string, then falls back to the single secondary host and
            // port, else shows empty.
            if (icprov.SecondaryServerAddresses.Length > 0)
            {
                tbSecServerAddress.Text = icprov.SecondaryServerAddresses;
            }
            else if(icprov.SecondaryServer.Length > 0)
            {
                tbSecServerAddress.Text = XmlHelpers.JoinHostPort(icprov.SecondaryServer, icprov.SecondaryServerPort);
            }
            else
            {
                tbSecServerAddress.Text = "";
            }

            tbUsername.Text = icprov.Username;
            tbPasskey.Text = icprov.Passkey;

            cbMaintainSecCon.Checked = icprov.MaintainSecondaryConnection;

            tbSOCKSServer.Text = JoinHostPort(icprov.SOCKSServer, icprov.SOCKSServerPort);

            tbWebProxyAddress.Text = JoinHostPort(icprov.HTTPProxyServer, icprov.HTTPProxyServerPort);
            tbWebProxyUsername.Text = icprov.HTTPProxyServerUsername;
            tbWebProxyPassword.Text = icprov.HTTPProxyServerPassword;

            // Called explicitly because setting Checked to its current value raises no
            // CheckedChanged. This also clears the tunnel box if TLS ended up off.
            EnableOrDisableProxy();
        }

        /// <summary>
        /// Returns "" when the host is empty, so an unset SOCKS or web proxy shows a blank field
        /// instead of a bare port.
        /// </summary>
        private string JoinHostPort(string host, string port)
        {
            string hostport = "";
            if( host.Length > 0 )
            {
                hostport = XmlHelpers.JoinHostPort(host, port);
            }

            return hostport;
        }

        /// <summary>
        /// Replaces the host but keeps the current port. For example, "old:9000" with "new" gives
        /// "new:9000". With no port, it uses the TLS-dependent default, so "old" gives "new:443"
        /// when TLS is ticked.
        /// </summary>
        private void SetHostname(string hostname)
        {
            string port = ExistingPort(tbServerAddress.Text);
            if (port.Length == 0)
            {
                port = DefaultPortStr();
            }

            tbServerAddress.Text = hostname + ":" + port;
        }

        /// <summary>
        /// Returns everything after the first colon, so "a:b:c" gives "b:c". It returns "" for
        /// empty text or text without a colon.
        /// </summary>
        private string ExistingPort(string serveraddr)
        {
            string port = "";
            if (serveraddr.Length > 0)
            {
                int i = serveraddr.IndexOf(':');
                if (i >= 0)
                {
                    port = serveraddr.Substring(i + 1);
                }
            }

            return port;
        }

        /// <summary>
        /// Rewrites the port of both the primary and secondary address fields.
        /// </summary>
        private void SetPort(string port)
        {
            SetPort(tbServerAddress, port);
            SetPort(tbSecServerAddress, port);
        }

        private void SetPort(TextBox tb, string port)
        {
            // A field with no host is left untouched rather than set to ":port".
            string hostname = ExistingServer(tb.Text);
            if (hostname.Length > 0)
            {
                tb.Text = hostname + ":" + port;
            }
        }

        /// <summary>
        /// Returns the text before the first colon, or the whole text when there is none. For
        /// example, "host:443" gives "host" and "" gives "".
        /// </summary>
        private string ExistingServer(string serveraddr)
        {
            string server = "";
            if (serveraddr.Length > 0)
            {
                int i = serveraddr.IndexOf(':');
                if (i >= 0)
                {
                    server = serveraddr.Substring(0, i);
                }
                else
                {
                    server = serveraddr;
                }
            }

            return server;
        }

        private string DefaultPortStr()
        {
            if (cbUseSSL.Checked)
            {
                return c_tlsPort;
            }
            else
            {
                return c_secchanPort;
            }
        }

        private bool WriteConfig()
        {
            try
            {
                // Trimming comes first so that validation and the saved values see text without
                // surrounding spaces.
                TrimField(tbServerAddress);
                TrimField(tbUsername);
                TrimField(tbPasskey);
                TrimField(tbSecServerAddress);
                TrimField(tbSOCKSServer);
                TrimField(tbWebProxyAddress);
                TrimField(tbWebProxyUsername);
                TrimField(tbWebProxyPassword);

                if (m_mergeWithExistingConfig)
                {
                    // Covers the case where client.xml exists without a usable provider: a default
                    // provider is created and attached to client.xml. ConfigureProvider then
                    // overwrites its defaults from the form.
                    if (m_zallaVioProvider == null && m_clientModel != null)
                    {
                        m_zallaVioProvider = new ConfigModelProviders.InterConnectProvider(PROVIDER_NAME);
                        SetProviderDefaults(m_zallaVioProvider);
                        m_clientModel.AddProvider(m_zallaVioProvider, true);
                    }
                }
                else
                {
                    // Standalone saving ignores what was read and builds a new client model.
                    // Sections of the old client.xml not set here are not carried over.
                    m_providerModel = null;
                    m_clientModel = new ConfigModel();

                    // Force use of the standard filename
                    m_clientModel.SetFilename( BuildClientFilename() );

                    ConfigModel model = m_clientModel;
                    model.GetLogging(true);

                    // The licence section is blanked and pointed at PROVIDER_NAME.
                    ConfigModel.Licence lic = model.GetLicence(true);
                    lic.Code = "";
                    lic.File = "";
                    lic.Provider = PROVIDER_NAME;

                    model.GetCacheConfig(true).TimestampFormat = ConfigModel.CacheConfig.ETimestampFormat.DateTime;
                    model.GetSupportInfo(true);
                    model.GetExcelConfig(true);

                    ConfigModel.DefaultProviders defProv = model.GetDefaultProviders(true);
                    defProv.PublishingProvider = defProv.SubscriptionProvider = "Marketplace.Shared";

                    m_zallaVioProvider = new ConfigModelProviders.InterConnectProvider(PROVIDER_NAME);
                    SetProviderDefaults(m_zallaVioProvider);
                    model.AddProvider(m_zallaVioProvider, true);
                }

                // On a validation failure nothing is written to disk, although the provider object
                // may already hold some of the new values.
                if (!ConfigureProvider())
                {
                    // Failed to save
                    return false;
                }

                // The client model is saved before the provider model. Either may be null,
                // depending on the read path.
                if (m_clientModel != null)
                {
                    WriteModel(m_clientModel);
                }

                if (m_providerModel != null)
                {
                    WriteModel(m_providerModel);
                }

                // Sets DialogResult to OK so callers can tell a save from a cancel.
                Close();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to save configuration - " + ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        private bool ConfigureProvider()
        {
            // A null provider here means the merge read found nothing usable and had no client.xml
            // to add one to.
            if (m_zallaVioProvider == null)
            {
                MessageBox.Show("No provider to configure", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            m_zallaVioProvider.Enable = true;

            // Server
            if (!ValidateAddress("Server address", tbServerAddress))
            {
                return false;
            }
            // The primary address is mandatory and is stored as separate host and port.
            m_zallaVioProvider.Server = XmlHelpers.SplitHost(tbServerAddress.Text);
            m_zallaVioProvider.ServerPort = XmlHelpers.SplitPort(tbServerAddress.Text);

            // Secondary server
            if (tbSecServerAddress.Text.Length > 0)
            {
                if (!ValidateAddress("Secondary server address", tbSecServerAddress))
                {
                    return false;
                }
                m_zallaVioProvider.SecondaryServerAddresses = tbSecServerAddress.Text;
            }
            else
            {
                m_zallaVioProvider.SecondaryServerAddresses = "";
                m_zallaVioProvider.SecondaryServer = "";
            }

            // SSL
            m_zallaVioProvider.UseTLS = cbUseSSL.Checked;

            // Check certificate revocation
            m_zallaVioProvider.TLSEnableRevocationChecks = cbRevocation.Checked;

            // WebSocket Tunnel
            m_zallaVioProvider.UseWebSocketTunnel = cbWSTunnel.Checked;

            // Any web proxy is cleared first and is stored again below only when it applies.
            m_zallaVioProvider.HTTPProxyServer = "";
            m_zallaVioProvider.HTTPProxyServerPort = "";
            m_zallaVioProvider.HTTPProxyServerUsername = "";
            m_zallaVioProvider.HTTPProxyServerPassword = "";

            // SOCKS server
            if (tbSOCKSServer.Text.Length > 0)
            {
                if (!ValidateAddress("SOCKS server", tbSOCKSServer))
                {
                    return false;
                }
                m_zallaVioProvider.SOCKSServer = XmlHelpers.SplitHost(tbSOCKSServer.Text);
                m_zallaVioProvider.SOCKSServerPort = XmlHelpers.SplitPort(tbSOCKSServer.Text);
            }
            else
            {
                m_zallaVioProvider.SOCKSServer = "";
                m_zallaVioProvider.SOCKSServerPort = "";

                if (tbWebProxyAddress.Text.Length > 0 && m_zallaVioProvider.UseTLS)
                {
                    if (!ValidateAddress("Web proxy address", tbWebProxyAddress))
                    {
                        return false;
                    }
                    m_zallaVioProvider.HTTPProxyServer = XmlHelpers.SplitHost(tbWebProxyAddress.Text);
                    m_zallaVioProvider.HTTPProxyServerPort = XmlHelpers.SplitPort(tbWebProxyAddress.Text);
                    m_zallaVioProvider.HTTPProxyServerUsername = tbWebProxyUsername.Text;
                    m_zallaVioProvider.HTTPProxyServerPassword = tbWebProxyPassword.Text;
                }
            }

            // User logon
            if (!ValidateMandatory("Username", tbUsername) || !ValidateMandatory("Passkey", tbPasskey))
            {
                return false;
            }

            m_zallaVioProvider.Username = tbUsername.Text;
            // The passkey is passed through the library's default encryption method before it is
            // stored, rather than saved as typed.
            m_zallaVioProvider.Passkey = ConnectConfigLib.Connect.SetPasskeyDefaultEncryptionMethod(tbPasskey.Text, true);

            // Written on every save, whatever the file held before.
            m_zallaVioProvider.InitialConnectivityWaitms = 4500;

            // Maintain secondary connection
            m_zallaVioProvider.MaintainSecondaryConnection = cbMaintainSecCon.Checked;

            return true;
        }

        private void WriteModel(ConfigModel model)
        {
            string filename = model.Filename;
            // Without a file name the model is not saved. An error is shown, but the caller
            // carries on.
            if (filename == null)
            {
                MessageBox.Show("Failed to save configuration - filename unknown", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Ensure path is there
            Directory.CreateDirectory(Path.GetDirectoryName(filename));

            model.SaveFile(filename);
        }

        private void TrimField(TextBox tb)
        {
            string text = tb.Text;
            string trimmed = text.Trim();
            // Text is assigned only when trimming changes it, so an unchanged field does not have
            // its Text set and its TextChanged handler does not run.
            if (text != trimmed)
            {
                tb.Text = trimmed;
            }
        }

        private bool ValidateAddress(string name, TextBox tb)
        {
            // The format check is delegated to XmlHelpers.ValidateServer. On failure the field is
            // selected so the user lands on it.
            if (!XmlHelpers.ValidateServer(tb.Text))
            {
                MessageBox.Show(name + " must be in the format host:port",
                    m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                tb.Select();
                return false;
            }

            return true;
        }

        private bool ValidateMandatory(string name, TextBox tb)
        {
            // Runs after trimming, so a field holding only spaces also fails.
            if (tb.Text.Length == 0)
            {
                MessageBox.Show(name + " must be specified",
                    m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                tb.Select();
                return false;
            }

            return true;
        }
    }
}
