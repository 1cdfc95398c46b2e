/*
 * Provides a Windows Forms dialog that edits the client's connection settings and stores them in
 * an XML config file under the client user directory. The constructor finds the file path, then
 * ReadConfig loads the "Server" provider (or creates default production values) into the controls.
 * While the user edits, change handlers keep the server text, environment radio buttons and
 * TLS-related checkboxes in step, and setting one control's value often fires another handler in
 * turn. On OK, WriteConfig trims and validates the fields, builds a fresh config model with this
 * provider and saves it. The dialog closes only when that save succeeds.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ConnectConfigLib;

namespace ConnectConfig
{
    public class GarreraClientConfig : Form
    {
        /// <summary>
        /// Name of the provider entry that ReadConfig looks up and WriteConfig writes; the licence
        /// provider is set to it as well.
        /// </summary>
        private String m_providerName = "Server";
        private String m_formTitle;
        /// <summary>
        /// Stays null when Connect.GetClientUserDir returns null; ReadConfig and WriteConfig both
        /// check for this.
        /// </summary>
        private String m_filename;

        private const String c_prodServer = "excel.bonds.example";      
        private const String c_uatServer = "uat-excel.bonds.example"; 
        /// <summary>
        /// Port used with TLS on. tbServerAddress_TextChanged maps it back to TLS and tunnel
        /// checked, and c_secchanPort maps back to both unchecked.
        /// </summary>
        private const String c_tlsPort = "443";
        private const String c_secchanPort = "8555";

        public GarreraClientConfig()
        {
            // Must run first because it creates every control that the later calls use.
            InitializeComponent();

            // The title set by the designer is kept as the caption for all message boxes.
            m_formTitle = this.Text;

            // BuildFilename must precede ReadConfig, which reads m_filename.
            BuildFilename();
            ReadConfig();
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            // Closes only on success; on a validation or save failure the dialog stays open with
            // the user's entries.
            if (WriteConfig())
            {
                Close();
            }
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Both radio buttons share this handler, so one switch runs it twice: once for the button
        /// being unchecked and once for the one being checked. Only the checked button's branch
        /// acts. If tbServerAddress_TextChanged has cleared both buttons, neither branch runs.
        /// </summary>
        private void environment_CheckedChanged(object sender, System.EventArgs e)
        {
            if (envProd.Checked)
            {
                // Rewriting the address fires tbServerAddress_TextChanged, which sets this same
                // radio button again; the host comparison makes that second pass do nothing, so
                // the handlers don't loop.
                if ( ExistingServer(tbServerAddress.Text) != c_prodServer )
                {
                    SetHostname(c_prodServer);
                    // When switching host, the TLS port is forced even when TLS is unchecked. The
                    // address handler then sees 443 and checks TLS and the tunnel.
                    SetPort(c_tlsPort);
                }
            }
            else if (envUAT.Checked)
            {
                if ( ExistingServer(tbServerAddress.Text) != c_uatServer )
                {
                    SetHostname(c_uatServer);
                    SetPort(c_tlsPort);
                }
            }
        }

        private void cbUseSSL_CheckedChanged(object sender, System.EventArgs e)
        {
            // Rewrites the port in both address boxes to match the new TLS state, for example
            // "excel.bonds.example:8555" becomes "excel.bonds.example:443" when TLS is checked.
            SetPort(DefaultPortStr());
            EnableOrDisableProxy();
        }

        private void tbSecServerAddress_TextChanged(object sender, System.EventArgs e)
        {
            // The "maintain connection" option is offered only while a secondary address is
            // entered.
            cbMaintainSecCon.Enabled = tbSecServerAddress.Text.Length > 0;
        }

        private void tbServerAddress_TextChanged(object sender, System.EventArgs e)
        {
            // Sets the radio buttons from the host part. A host matching neither constant clears
            // both, so a custom server shows no environment.
            String host = ExistingServer(tbServerAddress.Text);
            if ( host == c_prodServer )
            {
                envProd.Checked = true;
            }
            else if ( host == c_uatServer )
            {
                envUAT.Checked = true;
            }
            else
            {
                envProd.Checked = false;
                envUAT.Checked = false;
            }

            // Only the two known ports change the checkboxes; any other port leaves them as they
            // are. For example "uat-excel.bonds.example:8555" checks UAT and unchecks TLS and the
            // tunnel. Setting cbUseSSL here fires cbUseSSL_CheckedChanged, which rewrites the
            // ports.
            String port = ExistingPort(tbServerAddress.Text);
            if ( port == c_tlsPort )
            {
                cbUseSSL.Checked = true;
                cbWSTunnel.Checked = true;
            }
            else if ( port == c_secchanPort )
            {
                cbUseSSL.Checked = false;
                cbWSTunnel.Checked = false;
            }
        }

        private void tbSOCKSServer_TextChanged(object sender, System.EventArgs e)
        {
            EnableOrDisableProxy();
        }

        /// <summary>
        /// Replaces the host but keeps the current port. If the box has no port, it uses the
        /// default for the TLS state: with text "myhost" and TLS unchecked, the result is
        /// "&lt;hostname&gt;:8555".
        /// </summary>
        private void SetHostname(String hostname)
        {
            String port = ExistingPort(tbServerAddress.Text);
            
            if ( port.Length == 0 )
            {
                port = DefaultPortStr();
            }

            tbServerAddress.Text = hostname + ":" + port;
        }

        /// <summary>
        /// Returns the text after the first colon, or "" when there is no colon or the text is
        /// empty. "host:443" gives "443"; "host" gives "".
        /// </summary>
        private String ExistingPort(String serveraddr)
        {
            String port = "";

            if ( serveraddr.Length > 0 )
            {
                int idx = serveraddr.IndexOf(':');
                if ( idx >= 0 )
                {
                    port = serveraddr.Substring(idx + 1);
                }
            }

            return port;
        }

        /// <summary>
        /// Applies the same port to the primary and secondary boxes.
        /// </summary>
        private void SetPort(String port)
        {
            SetPort(tbServerAddress, port);
            SetPort(tbSecServerAddress, port);
        }

        private void SetPort(TextBox tb, String port)
        {
            // ExistingServer keeps only the text before the first colon, so everything after it in
            // the box is replaced by the single port.
            String hostname = ExistingServer(tb.Text);

            // Boxes with no host are left as they are, so an empty secondary box never becomes
            // ":443".
            if ( hostname.Length > 0 )
            {
                tb.Text = hostname + ":" + port;
            }
        }

        /// <summary>
        /// Returns the text before the first colon, the whole text when there is no colon, or ""
        /// for empty input. "host:8555" and "host" both give "host".
        /// </summary>
        private String ExistingServer(String serveraddr)
        {
            String hostname = "";

            if ( serveraddr.Length > 0 )
            {
                int idx = serveraddr.IndexOf(':');
                if ( idx >= 0 )
                {
                    hostname = serveraddr.Substring(0, idx);
                }
                else
                {
                    hostname = serveraddr;
                }
            }

            return hostname;
        }
        
        private String DefaultPortStr()
        {
            // TLS unchecked gives "8555"; TLS checked gives "443".
            String port = c_secchanPort;

            if ( cbUseSSL.Checked )
            {
                port = c_tlsPort;
            }

            return port;
        }

        /// <summary>
        /// Keeps the enabled state matching the rules WriteConfig applies. Revocation and tunnel
        /// options work only with TLS, and the tunnel is unchecked when TLS goes off. Web proxy
        /// fields are enabled only with TLS and an empty SOCKS box, because a SOCKS server takes
        /// precedence on save.
        /// </summary>
        private void EnableOrDisableProxy()
        {
            cbRevocation.Enabled = cbUseSSL.Checked;
            if ( !cbUseSSL.Checked )
            {
                cbWSTunnel.Checked = false;
            }
            cbWSTunnel.Enabled = cbUseSSL.Checked;
    
            bool enable = cbUseSSL.Checked && tbSOCKSServer.Text.Length == 0;
            labelWebProxyAddress.Enabled = enable;
            tbWebProxyAddress.Enabled = enable;
            labelWebProxyUsername.Enabled = enable;
            tbWebProxyUsername.Enabled = enable;
            labelWebProxyPassword.Enabled = enable;
            tbWebProxyPassword.Enabled = enable;
        }

        private void BuildFilename()
        {
            // Builds <userdir>\config\client.xml. If there is no user directory, m_filename stays
            // null.
            String userdir = Connect.GetClientUserDir();

            if ( userdir != null )
            {
                String cfgdir = Path.Combine(userdir, "config");
                m_filename = Path.Combine(cfgdir, "client.xml");
            }
        }

        /// <summary>
        /// Empty hosts give an empty box instead of being passed to XmlHelpers.JoinHostPort, so
        /// unset proxies and servers display blank.
        /// </summary>
        private String JoinHostPort(String host, String port)
        {
            String hostport = "";

            if ( host.Length > 0 )
            {
                hostport = XmlHelpers.JoinHostPort(host, port);
            }

            return hostport;
        }

        private void ReadConfig()
        {
            if ( m_filename == null )
            {
                MessageBox.Show("Unable to load existing configuration - filename could not be determined", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            ConfigModel config = new ConfigModel(null, null);

            try
            {
                // A missing file is not an error; the empty model then has no provider, and the
                // defaults below are used.
                if ( File.Exists(m_filename) )
                {
                    config.LoadFile(m_filename);
                }
                
                ConfigModelProviders.Provider provider = config.GetExistingProvider(m_providerName);

                // First run, or a file without this provider: a provider is added with production
                // on 443, TLS and tunnel on, and revocation and secondary connection off.
                if ( provider == null )
                {
                    ConfigModelProviders.InterConnectProvider ics = (ConfigModelProviders.InterConnectProvider)(provider = new ConfigModelProviders.InterConnectProvider(m_providerName));
                    config.AddProvider(provider, true);
                    
                    // Default values
                    ics.Server = c_prodServer;
                    ics.ServerPort = c_tlsPort;
                    ics.UseTLS = true;
                    ics.UseWebSocketTunnel = true;
                    ics.MaintainSecondaryConnection = false;
                    ics.TLSEnableRevocationChecks = false;
                }
                
                // A provider of another type under this name leaves the controls at their designer
                // values.
                if ( provider != null && provider is ConfigModelProviders.InterConnectProvider )
                {
                    ConfigModelProviders.InterConnectProvider ics = (ConfigModelProviders.InterConnectProvider)provider;
                    
                    // TLS is set first, and that fires cbUseSSL_CheckedChanged. The server text is
                    // assigned next; its TextChanged handler can then overwrite TLS and the tunnel
                    // when the stored port is 443 or 8555.
                    cbUseSSL.Checked = ics.UseTLS;
                    cbWSTunnel.Checked = ics.UseWebSocketTunnel;
                    tbServerAddress.Text = JoinHostPort(ics.Server, ics.ServerPort);
                    cbRevocation.Checked = ics.TLSEnableRevocationChecks;
                    // A stored address list takes precedence over the single secondary host and
                    // port.
                    if ( ics.SecondaryServerAddresses.Length > 0 )
                    {
                        tbSecServerAddress.Text = ics.SecondaryServerAddresses;
                    }
                    else if ( ics.SecondaryServer.Length > 0 )
                    {
                        tbSecServerAddress.Text = XmlHelpers.JoinHostPort(ics.SecondaryServer, ics.SecondaryServerPort);
                    }
                    else
                    {
                        tbSecServerAddress.Text = "";
                    }
                    tbUsername.Text = ics.Username;
                    tbPasskey.Text = ics.Passkey;
                    cbMaintainSecCon.Checked = ics.MaintainSecondaryConnection;
                    tbSOCKSServer.Text = JoinHostPort(ics.SOCKSServer, ics.SOCKSServerPort);
                    tbWebProxyAddress.Text = JoinHostPort(ics.HTTPProxyServer, ics.HTTPProxyServerPort);
                    tbWebProxyUsername.Text = ics.HTTPProxyServerUsername;
                    tbWebProxyPassword.Text = ics.HTTPProxyServerPassword;

                    // Run again here because earlier handler calls saw the SOCKS box still holding
                    // its designer text.
                    EnableOrDisableProxy();
                }
            }
            catch (Exception ex)
            {
                // Any load error is shown and the form stays open with whatever values had been
                // set so far.
                MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool WriteConfig()
        {
            if ( m_filename == null )
            {
                MessageBox.Show("Unable to load existing configuration - filename could not be determined", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            try
            {
                // Trimming happens before validation so that surrounding spaces neither fail the
                // format check nor get saved.
                TrimField(tbServerAddress);
                TrimField(tbUsername);
                TrimField(tbPasskey);
                TrimField(tbSecServerAddress);
                TrimField(tbSOCKSServer);
                TrimField(tbWebProxyAddress);
                TrimField(tbWebProxyUsername);
                TrimField(tbWebProxyPassword);

                // The model is built from scratch instead of being loaded from m_filename, and the
                // sections below are created empty except where values are set.
                ConfigModel config = new ConfigModel(null, null);

                // Set up config tree
                config.GetLogging(true);

                ConfigModel.Licence licence = config.GetLicence(true);
                licence.Code = "";
                licence.File = "";
                licence.Provider = m_providerName;

                config.GetCacheConfig(true);
                config.GetExcelConfig(true);

                ConfigModel.DefaultProviders providers = config.GetDefaultProviders(true);
                providers.PublishingProvider = providers.SubscriptionProvider = "Server.FVMP";
                providers.HistoryProvider = "Server.FVMP_History";

                ConfigModelProviders.InterConnectProvider ics = new ConfigModelProviders.InterConnectProvider(m_providerName);
                config.AddProvider(ics, true);


                // Validation
                if ( !ValidateAddress("Server address", tbServerAddress) )
                {
                    return false;
                }
                ics.Server = XmlHelpers.SplitHost(tbServerAddress.Text);
                ics.ServerPort = XmlHelpers.SplitPort(tbServerAddress.Text);
                if ( tbSecServerAddress.Text.Length > 0 )
                {
                    if ( !ValidateAddress("Secondary server address", tbSecServerAddress) )
                    {
                        return false;
                    }
                    ics.SecondaryServerAddresses = tbSecServerAddress.Text;
                }
                ics.UseTLS = cbUseSSL.Checked;
                ics.UseWebSocketTunnel = cbWSTunnel.Checked;
                ics.TLSEnableRevocationChecks = cbRevocation.Checked;
                // A SOCKS server wins over a web proxy. The web proxy is saved only when TLS is
                // on, which matches what EnableOrDisableProxy allows to be edited.
                if (tbSOCKSServer.Text.Length > 0)
                {
                       if ( !ValidateAddress("SOCKS server", tbSOCKSServer) )
                       {
                        return false;
                       }
                    ics.SOCKSServer = XmlHelpers.SplitHost(tbSOCKSServer.Text);
                       ics.SOCKSServerPort = XmlHelpers.SplitPort(tbSOCKSServer.Text);
                }
                else if ( tbWebProxyAddress.Text.Length > 0 && ics.UseTLS )
                {
                   if ( !ValidateAddress("Web proxy address", tbWebProxyAddress) )
                   {
                    return false;
                   }
                    ics.HTTPProxyServer = XmlHelpers.SplitHost(tbWebProxyAddress.Text);
                    ics.HTTPProxyServerPort = XmlHelpers.SplitPort(tbWebProxyAddress.Text);
                    ics.HTTPProxyServerUsername = tbWebProxyUsername.Text;
                    ics.HTTPProxyServerPassword = tbWebProxyPassword.Text;
                } 
                // Username and passkey are checked after the address fields, so the first failing
                // field, in this order, gets the message and the focus.
                if ( !ValidateMandatory("Username", tbUsername) || !ValidateMandatory("Passkey", tbPasskey) )
                {
                    return false;
                }
                ics.Username = tbUsername.Text;
                ics.Passkey = Connect.SetPasskeyDefaultEncryptionMethod(tbPasskey.Text, true);

                ics.InitialConnectivityWaitms = 4500;
                ics.MaintainSecondaryConnection = cbMaintainSecCon.Checked;


                // Save
                Directory.CreateDirectory(Path.GetDirectoryName(m_filename));
                config.SaveFile(m_filename);

                Close();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Covers file and model errors; returning false keeps the dialog open for another
                // try.
                MessageBox.Show("Failed to save configuration - " + ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Text is assigned only when trimming changed it, so TextChanged handlers such as
        /// tbServerAddress_TextChanged don't fire for unchanged fields.
        /// </summary>
        private void TrimField(TextBox tb)
        {
            String text = tb.Text;
            String trimmed = text.Trim();

            if ( text != trimmed )
            {
                tb.Text = trimmed;
            }
        }

        /// <summary>
        /// The format rule comes from XmlHelpers.ValidateServer. On failure the user gets a message
        /// naming the field, and that box is selected so they can correct it.
        /// </summary>
        private bool ValidateAddress(String name, TextBox tb)
        {
            if ( !XmlHelpers.ValidateServer(tb.Text) )
            {
                MessageBox.Show(name + " must be in the format host:port", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                tb.Select();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only empty text fails; the fields have already been trimmed, so whitespace-only input
        /// fails too.
        /// </summary>
        private bool ValidateMandatory(String name, TextBox tb)
        {
            if ( tb.Text.Length == 0 )
            {
                MessageBox.Show(name + " must be specified", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                tb.Select();
                return false;
            }
            return true;
        }

        #region form initialisation
        /// <summary>
        /// Control fields are created and wired to the handlers above in InitializeComponent. The
        /// designer gives several address boxes the starting text "server:port", which ReadConfig
        /// replaces when a provider is loaded.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageSettings;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbPasskey;
        private System.Windows.Forms.TextBox tbUsername;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox tbServerAddress;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton envUAT;
        private System.Windows.Forms.RadioButton envProd;
        private System.Windows.Forms.TabPage tabPageAdvanced;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox cbRevocation;
        private System.Windows.Forms.CheckBox cbUseSSL;
        private System.Windows.Forms.CheckBox cbMaintainSecCon;
        private System.Windows.Forms.TextBox tbSecServerAddress;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelWebProxyPassword;
        private System.Windows.Forms.Label labelWebProxyUsername;
        private System.Windows.Forms.Label labelWebProxyAddress;
        private System.Windows.Forms.TextBox tbWebProxyPassword;
        private System.Windows.Forms.TextBox tbWebProxyUsername;
        private System.Windows.Forms.TextBox tbWebProxyAddress;
        private System.Windows.Forms.TextBox tbSOCKSServer;
        private System.Windows.Forms.Label labelSOCKS;
        private System.Windows.Forms.CheckBox cbWSTunnel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components is disposed only when it has been set.
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarreraClientConfig));
            this.butCancel = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbPasskey = new System.Windows.Forms.TextBox();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbServerAddress = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.envUAT = new System.Windows.Forms.RadioButton();
            this.envProd = new System.Windows.Forms.RadioButton();
            this.tabPageAdvanced = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.labelWebProxyPassword = new System.Windows.Forms.Label();
            this.labelWebProxyUsername = new System.Windows.Forms.Label();
            this.labelWebProxyAddress = new System.Windows.Forms.Label();
            this.tbWebProxyPassword = new System.Windows.Forms.TextBox();
            this.tbWebProxyUsername = new System.Windows.Forms.TextBox();
            this.tbWebProxyAddress = new System.Windows.Forms.TextBox();
            this.tbSOCKSServer = new System.Windows.Forms.TextBox();
            this.labelSOCKS = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbMaintainSecCon = new System.Windows.Forms.CheckBox();
            this.tbSecServerAddress = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbWSTunnel = new System.Windows.Forms.CheckBox();
            this.cbRevocation = new System.Windows.Forms.CheckBox();
            this.cbUseSSL = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageAdvanced.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel; this.butCancel.Location = new System.Drawing.Point(371, 329);
            this.butCancel.Margin = new Padding(2); this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 10;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); this.butOK.Location = new System.Drawing.Point(292, 329);
            this.butOK.Margin = new Padding(2); this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 9;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); this.tabControl1.Controls.Add(this.tabPageSettings);
            this.tabControl1.Controls.Add(this.tabPageAdvanced);
            this.tabControl1.Location = new System.Drawing.Point(9, 10);
            this.tabControl1.Margin = new Padding(2); this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(437, 311);
            this.tabControl1.TabIndex = 7;
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageSettings.Controls.Add(this.groupBox2);
            this.tabPageSettings.Controls.Add(this.groupBox1);
            this.tabPageSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPageSettings.Margin = new Padding(2); this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Padding = new Padding(2);
            this.tabPageSettings.Size = new System.Drawing.Size(429, 285);
            this.tabPageSettings.TabIndex = 0;
            this.tabPageSettings.Text = "Settings";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.tbPasskey);
            this.groupBox2.Controls.Add(this.tbUsername);
            this.groupBox2.Location = new System.Drawing.Point(4, 94);
            this.groupBox2.Margin = new Padding(2); this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new Padding(2);
            this.groupBox2.Size = new System.Drawing.Size(418, 73);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "User log on";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 46);
            this.label3.Margin = new Padding(2, 0, 2, 0); this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Pass&key:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 24);
            this.label2.Margin = new Padding(2, 0, 2, 0); this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "&Username:";
            // 
            // tbPasskey
            // 
            this.tbPasskey.Location = new System.Drawing.Point(74, 44);
            this.tbPasskey.Margin = new Padding(2); this.tbPasskey.Name = "tbPasskey";
            this.tbPasskey.PasswordChar = '*';
            this.tbPasskey.Size = new System.Drawing.Size(336, 20);
            this.tbPasskey.TabIndex = 4;
            this.tbPasskey.UseSystemPasswordChar = true;
            // 
            // tbUsername
            // 
            this.tbUsername.Location = new System.Drawing.Point(74, 21);
            this.tbUsername.Margin = new Padding(2); this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(336, 20);
            this.tbUsername.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbServerAddress);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.envUAT);
            this.groupBox1.Controls.Add(this.envProd);
            this.groupBox1.Location = new System.Drawing.Point(4, 8);
            this.groupBox1.Margin = new Padding(2); this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(418, 71);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Environment";
            // 
            // tbServerAddress
            // 
            this.tbServerAddress.Location = new System.Drawing.Point(146, 41);
            this.tbServerAddress.Margin = new Padding(2); this.tbServerAddress.Name = "tbServerAddress";
            this.tbServerAddress.Size = new System.Drawing.Size(263, 20);
            this.tbServerAddress.TabIndex = 9;
            this.tbServerAddress.Text = "server:port";
            this.tbServerAddress.TextChanged += new System.EventHandler(this.tbServerAddress_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(144, 24);
            this.label1.Margin = new Padding(2, 0, 2, 0); this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Server &address:";
            // 
            // envUAT
            // 
            this.envUAT.AutoSize = true;
            this.envUAT.Location = new System.Drawing.Point(14, 46);
            this.envUAT.Margin = new Padding(2); this.envUAT.Name = "envUAT";
            this.envUAT.Size = new System.Drawing.Size(47, 17);
            this.envUAT.TabIndex = 6;
            this.envUAT.TabStop = true;
            this.envUAT.Text = "UA&T";
            this.envUAT.UseVisualStyleBackColor = true;
            this.envUAT.CheckedChanged += new System.EventHandler(this.environment_CheckedChanged);
            // 
            // envProd
            // 
            this.envProd.AutoSize = true;
            this.envProd.Location = new System.Drawing.Point(14, 24);
            this.envProd.Margin = new Padding(2); this.envProd.Name = "envProd";
            this.envProd.Size = new System.Drawing.Size(76, 17);
            this.envProd.TabIndex = 5;
            this.envProd.TabStop = true;
            this.envProd.Text = "&Production";
            this.envProd.UseVisualStyleBackColor = true;
            this.envProd.CheckedChanged += new System.EventHandler(this.environment_CheckedChanged);
            // 
            // tabPageAdvanced
            // 
            this.tabPageAdvanced.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageAdvanced.Controls.Add(this.groupBox5);
            this.tabPageAdvanced.Controls.Add(this.groupBox4);
            this.tabPageAdvanced.Controls.Add(this.groupBox3);
            this.tabPageAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tabPageAdvanced.Margin = new Padding(2); this.tabPageAdvanced.Name = "tabPageAdvanced";
            this.tabPageAdvanced.Padding = new Padding(2);
            this.tabPageAdvanced.Size = new System.Drawing.Size(429, 285);
            this.tabPageAdvanced.TabIndex = 1;
            this.tabPageAdvanced.Text = "Advanced";
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right))); this.groupBox5.Controls.Add(this.labelWebProxyPassword);
            this.groupBox5.Controls.Add(this.labelWebProxyUsername);
            this.groupBox5.Controls.Add(this.labelWebProxyAddress);
            this.groupBox5.Controls.Add(this.tbWebProxyPassword);
            this.groupBox5.Controls.Add(this.tbWebProxyUsername);
            this.groupBox5.Controls.Add(this.tbWebProxyAddress);
            this.groupBox5.Controls.Add(this.tbSOCKSServer);
            this.groupBox5.Controls.Add(this.labelSOCKS);
            this.groupBox5.Location = new System.Drawing.Point(5, 155);
            this.groupBox5.Margin = new Padding(2); this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new Padding(2);
            this.groupBox5.Size = new System.Drawing.Size(418, 124);
            this.groupBox5.TabIndex = 2;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Proxy Settings";
            // 
            // labelWebProxyPassword
            // 
            this.labelWebProxyPassword.AutoSize = true;
            this.labelWebProxyPassword.Location = new System.Drawing.Point(11, 97);
            this.labelWebProxyPassword.Margin = new Padding(2, 0, 2, 0); this.labelWebProxyPassword.Name = "labelWebProxyPassword";
            this.labelWebProxyPassword.Size = new System.Drawing.Size(141, 13);
            this.labelWebProxyPassword.TabIndex = 25;
            this.labelWebProxyPassword.Text = "Web proxy server password:";
            // 
            // labelWebProxyUsername
            // 
            this.labelWebProxyUsername.AutoSize = true;
            this.labelWebProxyUsername.Location = new System.Drawing.Point(11, 72);
            this.labelWebProxyUsername.Margin = new Padding(2, 0, 2, 0); this.labelWebProxyUsername.Name = "labelWebProxyUsername";
            this.labelWebProxyUsername.Size = new System.Drawing.Size(142, 13);
            this.labelWebProxyUsername.TabIndex = 23;
            this.labelWebProxyUsername.Text = "Web proxy server username:";
            // 
            // labelWebProxyAddress
            // 
            this.labelWebProxyAddress.AutoSize = true;
            this.labelWebProxyAddress.Location = new System.Drawing.Point(11, 47);
            this.labelWebProxyAddress.Margin = new Padding(2, 0, 2, 0); this.labelWebProxyAddress.Name = "labelWebProxyAddress";
            this.labelWebProxyAddress.Size = new System.Drawing.Size(133, 13);
            this.labelWebProxyAddress.TabIndex = 21;
            this.labelWebProxyAddress.Text = "&Web proxy server address:";
            // 
            // tbWebProxyPassword
            // 
            this.tbWebProxyPassword.Location = new System.Drawing.Point(157, 94);
            this.tbWebProxyPassword.Margin = new Padding(2); this.tbWebProxyPassword.Name = "tbWebProxyPassword";
            this.tbWebProxyPassword.PasswordChar = '*';
            this.tbWebProxyPassword.Size = new System.Drawing.Size(253, 20);
            this.tbWebProxyPassword.TabIndex = 26;
            this.tbWebProxyPassword.UseSystemPasswordChar = true;
            // 
            // tbWebProxyUsername
            // 
            this.tbWebProxyUsername.Location = new System.Drawing.Point(157, 69);
            this.tbWebProxyUsername.Margin = new Padding(2); this.tbWebProxyUsername.Name = "tbWebProxyUsername";
            this.tbWebProxyUsername.Size = new System.Drawing.Size(253, 20);
            this.tbWebProxyUsername.TabIndex = 24;
            // 
            // tbWebProxyAddress
            // 
            this.tbWebProxyAddress.Location = new System.Drawing.Point(157, 45);
            this.tbWebProxyAddress.Margin = new Padding(2); this.tbWebProxyAddress.Name = "tbWebProxyAddress";
            this.tbWebProxyAddress.Size = new System.Drawing.Size(253, 20);
            this.tbWebProxyAddress.TabIndex = 22;
            this.tbWebProxyAddress.Text = "server:port";
            // 
            // tbSOCKSServer
            // 
            this.tbSOCKSServer.Location = new System.Drawing.Point(157, 20);
            this.tbSOCKSServer.Name = "tbSOCKSServer";
            this.tbSOCKSServer.Size = new System.Drawing.Size(253, 20);
            this.tbSOCKSServer.TabIndex = 20;
            this.tbSOCKSServer.Text = "server:port";
            this.tbSOCKSServer.TextChanged += new System.EventHandler(this.tbSOCKSServer_TextChanged);
            // 
            // labelSOCKS
            // 
            this.labelSOCKS.AutoSize = true;
            this.labelSOCKS.Location = new System.Drawing.Point(11, 23);
            this.labelSOCKS.Name = "labelSOCKS";
            this.labelSOCKS.Size = new System.Drawing.Size(118, 13);
            this.labelSOCKS.TabIndex = 19;
            this.labelSOCKS.Text = "S&OCKS server address:";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right))); this.groupBox4.Controls.Add(this.cbMaintainSecCon);
            this.groupBox4.Controls.Add(this.tbSecServerAddress);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Location = new System.Drawing.Point(5, 82);
            this.groupBox4.Margin = new Padding(2); this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new Padding(2);
            this.groupBox4.Size = new System.Drawing.Size(418, 68);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Secondary Server";
            // 
            // cbMaintainSecCon
            // 
            this.cbMaintainSecCon.AutoSize = true;
            this.cbMaintainSecCon.Location = new System.Drawing.Point(14, 42);
            this.cbMaintainSecCon.Margin = new Padding(2); this.cbMaintainSecCon.Name = "cbMaintainSecCon";
            this.cbMaintainSecCon.Size = new System.Drawing.Size(253, 17);
            this.cbMaintainSecCon.TabIndex = 9;
            this.cbMaintainSecCon.Text = "&Always maintain connection to secondary server";
            this.cbMaintainSecCon.UseVisualStyleBackColor = true;
            // 
            // tbSecServerAddress
            // 
            this.tbSecServerAddress.Location = new System.Drawing.Point(157, 20);
            this.tbSecServerAddress.Name = "tbSecServerAddress";
            this.tbSecServerAddress.Size = new System.Drawing.Size(253, 20);
            this.tbSecServerAddress.TabIndex = 8;
            this.tbSecServerAddress.Text = "server:port";
            this.tbSecServerAddress.TextChanged += new System.EventHandler(this.tbSecServerAddress_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(133, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "&Secondary server address:";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right))); this.groupBox3.Controls.Add(this.cbWSTunnel);
            this.groupBox3.Controls.Add(this.cbRevocation);
            this.groupBox3.Controls.Add(this.cbUseSSL);
            this.groupBox3.Location = new System.Drawing.Point(5, 9);
            this.groupBox3.Margin = new Padding(2); this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new Padding(2);
            this.groupBox3.Size = new System.Drawing.Size(418, 69);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Options";
            // 
            // cbWSTunnel
            // 
            this.cbWSTunnel.AutoSize = true;
            this.cbWSTunnel.Location = new System.Drawing.Point(14, 44);
            this.cbWSTunnel.Margin = new Padding(2); this.cbWSTunnel.Name = "cbWSTunnel";
            this.cbWSTunnel.Size = new System.Drawing.Size(141, 17);
            this.cbWSTunnel.TabIndex = 2;
            this.cbWSTunnel.Text = "Use W&ebSocket Tunnel";
            this.cbWSTunnel.UseVisualStyleBackColor = true;
            // 
            // cbRevocation
            // 
            this.cbRevocation.AutoSize = true;
            this.cbRevocation.Location = new System.Drawing.Point(157, 20);
            this.cbRevocation.Margin = new Padding(2); this.cbRevocation.Name = "cbRevocation";
            this.cbRevocation.Size = new System.Drawing.Size(159, 17);
            this.cbRevocation.TabIndex = 1;
            this.cbRevocation.Text = "&Check certificate revocation";
            this.cbRevocation.UseVisualStyleBackColor = true;
            // 
            // cbUseSSL
            // 
            this.cbUseSSL.AutoSize = true;
            this.cbUseSSL.Location = new System.Drawing.Point(14, 20);
            this.cbUseSSL.Margin = new Padding(2); this.cbUseSSL.Name = "cbUseSSL";
            this.cbUseSSL.Size = new System.Drawing.Size(97, 17);
            this.cbUseSSL.TabIndex = 0;
            this.cbUseSSL.Text = "Use SSL (&TLS)";
            this.cbUseSSL.UseVisualStyleBackColor = true;
            this.cbUseSSL.CheckedChanged += new System.EventHandler(this.cbUseSSL_CheckedChanged);
            // 
            // GarreraClientConfig
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel; this.ClientSize = new System.Drawing.Size(455, 361);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GarreraClientConfig";
            this.Text = "Garrera Excel Configuration";
            this.tabControl1.ResumeLayout(false);
            this.tabPageSettings.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageAdvanced.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion  // form initialisation
    }
}
