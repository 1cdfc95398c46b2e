/*
 * Drives each configuration wizard from start to finish on a fresh copy of the sample client
 * folder, then checks the XML, rfa.cfg or zip it left behind. Wizards opened from ConfigForm's
 * menu run modally, so each such test first registers a WhenOpen callback that fills fields and
 * presses OK once the dialog appears, then clicks the menu item; the asserts after the click read
 * the form's open file and selected tree node. Message boxes raised by bad input are closed by the
 * shared catcher, and their texts are compared at the end to show that each invalid OK was refused
 * before the valid retry.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ConnectConfig;
using ConnectConfigLib;
using Xunit;
using static Tests.ConnectConfig.Drive;

namespace Tests.ConnectConfig.Wizards
{
    /// <summary>
    /// Each client form as Program.cs opens it for its switch, and each Quick Setup wizard as
    /// ConfigForm's menu opens it, on a copy of ClientDir.
    /// </summary>
    [Collection("ClientUserDir")]
    public class WizardJobsTests : IDisposable
    {
        /// <summary>
        /// One fresh copy per test, since xUnit builds a new instance for each.
        /// </summary>
        readonly ClientFolder m_client = new ClientFolder();
        readonly MessageBoxes m_boxes = new MessageBoxes();

        /// <summary>
        /// Stops the box catcher, then restores the environment variable and deletes the folder
        /// copy.
        /// </summary>
        public void Dispose()
        {
            m_boxes.Dispose();
            m_client.Dispose();
        }

        [Fact]
        public void ClientWizardWritesNewClientXmlWithEncryptedPasskey()
        {
            // Constructed directly, as the standalone client form; on Show its fields hold the
            // Server provider's values from the sample client.xml.
            using (WizardServerClient w = new WizardServerClient(false))
            {
                w.Show();
                Assert.Equal("cachehost.test:443", Field<TextBox>(w, "textServer").Text);
                Assert.Equal("alice", Field<TextBox>(w, "textUsername").Text);
                Field<TextBox>(w, "textServer").Text = "cachehost2.test:8555";
                Field<CheckBox>(w, "checkboxUseTLS").Checked = true;
                Field<TextBox>(w, "textPasskey").Text = "new-key";
                Field<TextBox>(w, "textSOCKSServer").Text = "socks.test:1080";
                // OK writes the file while the form is still open; the using block then disposes
                // it.
                Field<Button>(w, "butOK").PerformClick();
            }
            XElement props = Props(m_client.Config("client.xml"), "Server");
            Assert.Equal("cachehost2.test:8555", (string)props.Attribute("address"));
            Assert.Equal("socks.test:1080", (string)props.Attribute("socksAddress"));
            Assert.Equal("1", (string)props.Attribute("useTLS"));
            // The passkey is stored encrypted, with the {AES1} prefix, and decrypts back to the
            // text that was typed.
            Assert.StartsWith("{AES1}", (string)props.Attribute("passkey"));
            Assert.Equal("new-key", Connect.DecryptPasskey((string)props.Attribute("passkey")));
            // a new file: the old include is gone
            Assert.Empty(Includes(m_client.Config("client.xml")));
        }

        [Fact]
        public void QuickSetupEditsTheChosenInterConnectProviderInItsIncludedFile()
        {
            // Kept so the end of this first part can prove that client.xml is untouched when the
            // chosen provider lives in the include.
            string clientXml = File.ReadAllText(m_client.Config("client.xml"));
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                // Registered before the menu click, because the click returns only after the modal
                // wizard closes.
                WhenOpen<WizardServerClient>(w =>
                {
                    ListBox list = Field<ListBox>(w, "listBoxExistingProxyProviders");
                    // Chosen by display text, so the test does not depend on the order of the
                    // list.
                    list.SelectedIndex = list.Items.Cast<object>().ToList().FindIndex(i => list.GetItemText(i) == "Backup (client_feeds.xml)");
                    Field<Button>(w, "butNext").PerformClick();
                    // The first OK, with a port that is not a number, is refused with one message
                    // and leaves the wizard open for the second attempt.
                    Field<TextBox>(w, "textServer").Text = "backup2.test:port";
                    Field<Button>(w, "butOK").PerformClick();
                    Field<TextBox>(w, "textServer").Text = "backup2.test:8556";
                    Field<Button>(w, "butOK").PerformClick();
                });
                Click(form, "connectServerClientToolStripMenuItem");
                // After the wizard, the form has opened the file that holds the provider and
                // selects its node, shown as name and class.
                Assert.Equal(m_client.Config(Path.Combine("feeds", "client_feeds.xml")), OpenFile(form));
                Assert.Equal("Backup (InterConnect)", SelectedNode(form));
            }
            Assert.Equal(new[] { "Please specify server address in the format hostname:port" }, m_boxes.Texts);
            XElement props = Props(m_client.Config(Path.Combine("feeds", "client_feeds.xml")), "Backup");
            Assert.Equal("backup2.test:8556", (string)props.Attribute("address"));
            // The passkey was not retyped, so the stored one still decrypts to its earlier value.
            Assert.Equal("bob-key", Connect.DecryptPasskey((string)props.Attribute("passkey")));
            // Compared as full text: editing the included provider leaves client.xml unchanged.
            Assert.Equal(clientXml, File.ReadAllText(m_client.Config("client.xml")));

            // a provider viewed before going back leaves nothing in the fields of the next one
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                WhenOpen<WizardServerClient>(w =>
                {
                    ListBox list = Field<ListBox>(w, "listBoxExistingProxyProviders");
                    Func<string, int> item = text => list.Items.Cast<object>().ToList().FindIndex(i => list.GetItemText(i) == text);
                    // One provider is viewed, the test goes back, and the other is saved; the
                    // asserts after the block check that nothing from the first page was carried
                    // into the second.
                    list.SelectedIndex = item("Backup (client_feeds.xml)");
                    Field<Button>(w, "butNext").PerformClick();
                    Field<Button>(w, "butBack").PerformClick();
                    list.SelectedIndex = item("Server (client.xml)");
                    Field<Button>(w, "butNext").PerformClick();
                    Field<Button>(w, "butOK").PerformClick();
                });
                Click(form, "connectServerClientToolStripMenuItem");
            }
            props = Props(m_client.Config("client.xml"), "Server");
            // The saved Server provider has no secondaryAddress or socksAddress attribute.
            Assert.Null(props.Attribute("secondaryAddress"));
            Assert.Null(props.Attribute("socksAddress"));

            // without a client.xml, the new provider is written to a new one
            File.Delete(m_client.Config("client.xml"));
            // client.xml was deleted above, so the new provider must go into a newly created
            // client.xml.
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                WhenOpen<WizardServerClient>(w =>
                {
                    // Creating a new provider by name, instead of picking one from the list.
                    Field<RadioButton>(w, "radioCreateNew").Checked = true;
                    Field<TextBox>(w, "textNewProxyProvider").Text = "Fresh";
                    Field<Button>(w, "butNext").PerformClick();
                    Field<TextBox>(w, "textUsername").Text = "fred";
                    Field<TextBox>(w, "textPasskey").Text = "fred-key";
                    Field<Button>(w, "butOK").PerformClick();
                });
                Click(form, "connectServerClientToolStripMenuItem");
            }
            // The new provider's username is read back from the new client.xml.
            Assert.Equal("fred", (string)Props(m_client.Config("client.xml"), "Fresh").Attribute("username"));
        }

        [Fact]
        public void GarreraShowsServerSwitchesEnvironmentAndRewritesClientXml()
        {
            // Choosing the UAT environment swaps in that environment's address, and an empty
            // passkey is refused while the form stays visible.
            using (GarreraClientConfig w = new GarreraClientConfig())
            {
                w.Show();
                Assert.Equal("cachehost.test:443", Field<TextBox>(w, "tbServerAddress").Text);
                Field<RadioButton>(w, "envUAT").Checked = true;
                Assert.Equal("uat-excel.bonds.example:443", Field<TextBox>(w, "tbServerAddress").Text);
                Field<TextBox>(w, "tbPasskey").Text = "";
                Field<Button>(w, "butOK").PerformClick();
                // The refused OK left the form open, so the second OK below is the one that saves.
                Assert.True(w.Visible);
                Field<TextBox>(w, "tbPasskey").Text = "uat-key";
                Field<Button>(w, "butOK").PerformClick();
            }
            Assert.Equal(new[] { "Passkey must be specified" }, m_boxes.Texts);
            XElement props = Props(m_client.Config("client.xml"), "Server");
            Assert.Equal("uat-excel.bonds.example:443", (string)props.Attribute("address"));
            Assert.Equal("uat-key", Connect.DecryptPasskey((string)props.Attribute("passkey")));
            // client.xml is written again with no Include elements.
            Assert.Empty(Includes(m_client.Config("client.xml")));

            // a known host typed with the plain port keeps that port and TLS off
            using (GarreraClientConfig w = new GarreraClientConfig())
            {
                w.Show();
                // Typing a known host with the plain port selects the production radio by itself,
                // and the save keeps that port and writes useTLS as 0.
                Field<TextBox>(w, "tbServerAddress").Text = "excel.bonds.example:8555";
                Assert.True(Field<RadioButton>(w, "envProd").Checked);
                Field<Button>(w, "butOK").PerformClick();
            }
            props = Props(m_client.Config("client.xml"), "Server");
            Assert.Equal("excel.bonds.example:8555", (string)props.Attribute("address"));
            Assert.Equal("0", (string)props.Attribute("useTLS"));
        }

        [Fact]
        public void MarketplaceStandaloneWritesClientXmlWithItsProvider()
        {
            // A port that is not numeric is refused once, then the valid address and the
            // credentials are saved.
            using (ZallaVioClientConfig w = new ZallaVioClientConfig(false))
            {
                w.Show();
                Assert.Equal("data.vendor.example:443", Field<TextBox>(w, "tbServerAddress").Text);
                Field<TextBox>(w, "tbServerAddress").Text = "data.vendor.example:tls";
                Field<Button>(w, "butOK").PerformClick();
                Field<TextBox>(w, "tbServerAddress").Text = "data.vendor.example:443";
                Field<TextBox>(w, "tbUsername").Text = "erin";
                Field<TextBox>(w, "tbPasskey").Text = "erin-key";
                Field<Button>(w, "butOK").PerformClick();
            }
            Assert.Equal(new[] { "Server address must be in the format host:port" }, m_boxes.Texts);
            string file = m_client.Config("client.xml");
            // The new client.xml holds exactly one provider, named Marketplace.
            Assert.Equal(new[] { "Marketplace" }, XDocument.Load(file).Descendants("Provider").Select(p => (string)p.Attribute("name")));
            Assert.Equal("erin", (string)Props(file, "Marketplace").Attribute("username"));
        }

        [Fact]
        public void MarketplaceQuickSetupRenamesTheOldProviderAndIncludesItsFile()
        {
            string marketplace = m_client.Config("client_marketplace.xml");
            // Puts secondary and SOCKS addresses on the Marketplace properties by inserting them
            // before username=, so the test can check that clearing the boxes removes the
            // attributes.
            File.WriteAllText(marketplace, File.ReadAllText(marketplace).Replace("username=", "secondaryAddress=\"dr.vendor.example:443\" socksAddress=\"socks.test:1080\" username="));
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                string user = null;
                WhenOpen<ZallaVioClientConfig>(w =>
                {
                    // The username is captured to check that the wizard loaded the existing
                    // provider.
                    user = Field<TextBox>(w, "tbUsername").Text;
                    // the secondary server and the SOCKS server are cleared
                    Field<TextBox>(w, "tbSecServerAddress").Text = "";
                    Field<TextBox>(w, "tbSOCKSServer").Text = "";
                    Field<Button>(w, "butOK").PerformClick();
                });
                // The click returns after the wizard closes; the form then has
                // client_marketplace.xml open with the provider selected.
                Click(form, "zallaVioMarketplaceToolStripMenuItem");
                Assert.Equal("dave", user);
                Assert.Equal(marketplace, OpenFile(form));
                Assert.Equal("Marketplace (InterConnect)", SelectedNode(form));
            }
            // The provider keeps its name, its class is now InterConnect, and both cleared
            // addresses are gone.
            Assert.Equal("InterConnect", (string)Provider(marketplace, "Marketplace").Attribute("class"));
            Assert.Null(Props(marketplace, "Marketplace").Attribute("secondaryAddress"));
            Assert.Null(Props(marketplace, "Marketplace").Attribute("socksAddress"));
            // No provider named ZallaVio remains in the file.
            Assert.DoesNotContain(XDocument.Load(marketplace).Descendants("Provider"), p => (string)p.Attribute("name") == "ZallaVio");
            // The file is included after the existing include, and the Server provider in
            // client.xml keeps its address.
            Assert.Equal(new[] { @"feeds\client_feeds.xml", "client_marketplace.xml" }, Includes(m_client.Config("client.xml")));
            Assert.Equal("cachehost.test:443", (string)Props(m_client.Config("client.xml"), "Server").Attribute("address"));
        }

        [Fact]
        public void SendToSupportZipsConfigIncludesOtherFilesAndLogs()
        {
            // The zip is written inside the temporary client folder, so Dispose removes it.
            string zip = Path.Combine(m_client.Dir, "support.zip");
            using (WizardEmailToSupport w = new WizardEmailToSupport())
            {
                w.Show();
                Button save = Field<Button>(w, "butSaveEmail");
                Stopwatch sw = Stopwatch.StartNew();
                // The button is enabled only some time after Show; DoEvents keeps the message loop
                // running so that can happen, and the wait ends after 30 seconds at most.
                while (!save.Enabled && sw.ElapsedMilliseconds < 30000)
                {
                    Application.DoEvents();
                }
                Assert.Equal("Save", save.Text);
                // The save dialog is found by its caption; its name box is the only combo whose
                // text starts with the proposed name, and it is replaced with the zip path before
                // Save is pressed.
                WhenOpen<Form>(dlg =>
                {
                    // the file dialog: its file name box holds the proposed name
                    Control[] all = dlg.Controls.Cast<Control>().ToArray();
                    all.OfType<ComboBox>().Single(c => c.Text.StartsWith("MDXConnectUser_Logs_")).Text = zip;
                    all.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                }, f => f.Text == "Save As");
                // Clicked only after the callback is registered, since the click waits for the
                // dialog to close.
                save.PerformClick();
            }
            using (ZipArchive archive = ZipFile.OpenRead(zip))
            {
                // Backslashes are turned into slashes and names sorted ordinally, so the check
                // ignores separator style and archive order.
                string[] entries = archive.Entries.Select(e => e.FullName.Replace('\\', '/')).OrderBy(n => n, StringComparer.Ordinal).ToArray();
                // Config files including nested ones, a _Path.txt next to each file in the feeds
                // folder, and the logs.
                Assert.Equal(new[] {
                    "config/ServiceAliases.txt", "config/client.xml",
                    "config/feeds/client_feeds.xml", "config/feeds/client_feeds.xml_Path.txt", "config/feeds/rfa.cfg", "config/feeds/rfa.cfg_Path.txt",
                    "config/user_profiles.xml", "logs/client.log", "logs/excel.log" }, entries);
            }
            // The whole export ran without any message box.
            Assert.Empty(m_boxes.Texts);
        }

        [Fact]
        public void RfaOmmSetupFindsProviderThroughIncludeAndWritesRfaCfg()
        {
            string feeds = m_client.Config(Path.Combine("feeds", "client_feeds.xml"));
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                string[] read = null;
                WhenOpen<WizardRFAOMM>(w =>
                {
                    // Captures the values the wizard loaded, to show it found the provider through
                    // the include.
                    read = new[] { "textUsername", "textDefaultSubscriptionService", "textRSSLPort", "textServerList" }.Select(n => Field<TextBox>(w, n).Text).ToArray();
                    Field<TextBox>(w, "textRSSLPort").Text = "14010";
                    Field<TextBox>(w, "textServerList").Text = "ads3.test";
                    Field<TextBox>(w, "textApplicationID").Text = "257";
                    Field<Button>(w, "butOK").PerformClick();
                });
                // The wizard saves to the included feeds file, which the form then opens.
                Click(form, "trepSSLEDToolStripMenuItem");
                Assert.Equal(new[] { "carol", "IDN_RDF", "14002", "ads1.test ads2.test" }, read);
                Assert.Equal(feeds, OpenFile(form));
                Assert.Equal("OMM (RFA-OMM)", SelectedNode(form));
            }
            // The application ID goes into the provider's properties, while port and server list
            // go into rfa.cfg.
            Assert.Equal("257", (string)Props(feeds, "OMM").Attribute("appId"));
            string[] cfg = File.ReadAllLines(m_client.Config(Path.Combine("feeds", "rfa.cfg")));
            // StartsWith includes the trailing space so only the exact field name matches, since
            // the written names are padded.
            Assert.Contains(cfg, l => l.StartsWith(@"\Connections\Connection_RSSL\rsslPort ") && l.EndsWith("= \"14010\""));
            Assert.Contains(cfg, l => l.StartsWith(@"\Connections\Connection_RSSL\serverList ") && l.EndsWith("= \"ads3.test\""));
        }

        [Fact]
        public void BloombergSetupIncludesItsFileDisablesTheOthersAndRefusesPortZero()
        {
            // The wizard stores its provider in client_bloomberg.xml, which client.xml must
            // include afterwards.
            string bloomberg = m_client.Config("client_bloomberg.xml");
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                string port = null;
                WhenOpen<WizardBloombergProfessional>(w =>
                {
                    port = Field<TextBox>(w, "textServerPort").Text;
                    // Port 0 is outside 1 to 65535 and is refused with one message; the second OK
                    // saves 8195.
                    Field<TextBox>(w, "textServerPort").Text = "0";
                    Field<Button>(w, "butOK").PerformClick();
                    Field<TextBox>(w, "textServerPort").Text = "8195";
                    Field<Button>(w, "butOK").PerformClick();
                });
                Click(form, "bloombergProfessionalToolStripMenuItem");
                Assert.Equal("8194", port);
                Assert.Equal(bloomberg, OpenFile(form));
                Assert.Equal("Bloomberg (Bloomberg)", SelectedNode(form));
            }
            Assert.Equal(new[] { "Not a valid server port, must be between 1-65535" }, m_boxes.Texts);
            Assert.Equal("8195", (string)Props(bloomberg, "Bloomberg").Attribute("serverPort"));
            // Saving this provider sets enable to 0 on both other providers in the same file.
            Assert.Equal("0", (string)Provider(bloomberg, "BloombergAppliance").Attribute("enable"));
            Assert.Equal("0", (string)Provider(bloomberg, "B-Pipe").Attribute("enable"));
            Assert.Contains("client_bloomberg.xml", Includes(m_client.Config("client.xml")));

            // a provider file that fails to load is not overwritten by OK
            File.WriteAllText(bloomberg, "<Config><Providers>");
            using (WizardBloombergProfessional w = new WizardBloombergProfessional())
            {
                w.Show();
                Field<Button>(w, "butOK").PerformClick();
            }
            // The file text is unchanged, so OK did not write over the broken file.
            Assert.Equal("<Config><Providers>", File.ReadAllText(bloomberg));
        }

        [Fact]
        public void ApplianceSetupReadsAuthTypeAndRefusesEmptyBackupPort()
        {
            string bloomberg = m_client.Config("client_bloomberg.xml");
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                // The authentication type and whether the application-name box is enabled are read
                // from the loaded provider.
                object auth = null;
                bool appEnabled = false;
                WhenOpen<WizardBloombergAppliance>(w =>
                {
                    auth = Field<ComboBox>(w, "comboAuthenticationType").SelectedItem;
                    appEnabled = Field<TextBox>(w, "textAuthenticationApplication").Enabled;
                    // An empty backup port is refused with the same range message; then the port
                    // and host are set and saved.
                    Field<TextBox>(w, "textServerPort2").Text = "";
                    Field<Button>(w, "butOK").PerformClick();
                    Field<TextBox>(w, "textServerPort2").Text = "8197";
                    Field<TextBox>(w, "textServerHostName").Text = "bpa9.test";
                    Field<Button>(w, "butOK").PerformClick();
                });
                Click(form, "bloombergApplianceToolStripMenuItem");
                // The loaded type is App, which goes with the application-name box being enabled.
                Assert.Equal(ConfigModelProviders.BloombergApplianceProvider.EAuthType.App, auth);
                Assert.True(appEnabled);
                Assert.Equal("BloombergAppliance (BloombergAppliance)", SelectedNode(form));
            }
            Assert.Equal(new[] { "Not a valid server port, must be between 1-65535" }, m_boxes.Texts);
            XElement props = Props(bloomberg, "BloombergAppliance");
            Assert.Equal("bpa9.test", (string)props.Attribute("serverHost"));
            Assert.Equal("8197", (string)props.Attribute("server2Port"));
            // The authApp attribute keeps the value loaded from the file.
            Assert.Equal("Connect:Excel", (string)props.Attribute("authApp"));
        }

        [Fact]
        public void MamaSetupSwitchesTheProviderToEntitled()
        {
            string mama = m_client.Config("client_mama.xml");
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                string[] read = null;
                WhenOpen<WizardEnterpriseMAMA>(w =>
                {
                    ComboBox entitlements = Field<ComboBox>(w, "comboEntitlements");
                    // Captures entitlement, bridge and main transport as loaded, to show the
                    // wizard read the existing provider.
                    read = new[] { entitlements.Text, Field<ComboBox>(w, "comboBridge").Text, Field<TextBox>(w, "textMainTransport").Text };
                    // Picking the entitled option makes the wizard rewrite the provider's class.
                    entitlements.SelectedItem = "Entitled (EntMAMA)";
                    Field<Button>(w, "butOK").PerformClick();
                });
                Click(form, "enterpriseMAMAToolStripMenuItem");
                Assert.Equal(new[] { "Non-entitled (MAMA)", "tibrv", "sub_tport" }, read);
                Assert.Equal(mama, OpenFile(form));
                Assert.Equal("MAMA (EntMAMA)", SelectedNode(form));
            }
            // The provider keeps its name while its class becomes EntMAMA; its bridgeDir and
            // transport properties are kept.
            XElement provider = Provider(mama, "MAMA");
            Assert.Equal("EntMAMA", (string)provider.Attribute("class"));
            XElement props = provider.Element("ProviderConfig").Element("Properties");
            Assert.Equal("prov3", (string)props.Attribute("bridgeDir"));
            Assert.Equal("sub_tport", (string)props.Attribute("transport"));
            Assert.Contains("client_mama.xml", Includes(m_client.Config("client.xml")));
        }

        [Fact]
        public void OpenMamaSetupEditsTheProviderInClientXml()
        {
            string client = m_client.Config("client.xml");
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                string bridge = null;
                WhenOpen<WizardOpenMAMA>(w =>
                {
                    // The bridge shown comes from the OpenMAMA provider, which sits in client.xml
                    // itself.
                    bridge = Field<TextBox>(w, "textBridge").Text;
                    Field<TextBox>(w, "textMainTransport").Text = "sub2";
                    Field<Button>(w, "butOK").PerformClick();
                });
                Click(form, "openMAMAToolStripMenuItem");
                Assert.Equal("qpid", bridge);
                Assert.Equal(client, OpenFile(form));
                Assert.Equal("OpenMAMA (OpenMAMA)", SelectedNode(form));
            }
            Assert.Equal("sub2", (string)Props(client, "OpenMAMA").Attribute("transport"));
            // The Publishing section's defaultSource is still there, so changing the transport
            // left the rest of the provider intact.
            Assert.Equal("OMPUB", (string)Provider(client, "OpenMAMA").Descendants("Publishing").Single().Element("Properties").Attribute("defaultSource"));
        }
    }
}
