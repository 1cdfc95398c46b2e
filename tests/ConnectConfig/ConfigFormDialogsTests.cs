/*
 * Drives the configuration editor's dialogs through the real forms and menu items, then checks
 * what they showed and what they wrote to disk. Before each test the constructor rewrites two
 * config files. Each test opens a form, registers a handler for the dialog that the next click
 * opens, and then clicks the menu item. The handler stores what it reads in locals declared before
 * the click, and the asserts read those locals after Click returns. Some tests also reload the
 * files afterwards. Dispose releases the client folder that holds the files.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;
using ConnectConfig;
using Tests.ConnectConfig.Wizards;
using Xunit;
using static Tests.ConnectConfig.Drive;

namespace Tests.ConnectConfig
{
    /// <summary>
    /// AddProviderDlg, AboutBox, WizardTab and WizardBloombergBPipe, each opened the way the program
    /// opens it (ConfigForm's menu items, or the /ClientWizard form).
    /// </summary>
    [Collection("Registry")]
    public class ConfigFormDialogsTests : IDisposable
    {
        /// <summary>
        /// Each test instance owns one folder; ConfigFile resolves file names inside it, and
        /// Dispose releases it after the test.
        /// </summary>
        readonly ClientFolder m_client = new ClientFolder(false);

        /// <summary>
        /// The refusal test compares client.xml to this constant character for character, so the
        /// file written here is the exact baseline for "writes nothing".
        /// </summary>
        const string ClientXml =
            "<Config>\n" +
            "  <Providers>\n" +
            "    <Provider class=\"InterConnect\" name=\"Server\" enable=\"1\"><ProviderConfig><Properties address=\"127.0.0.1:443\" /></ProviderConfig></Provider>\n" +
            "  </Providers>\n" +
            "</Config>\n";

        /// <summary>
        /// Three providers, the first two enabled and the third disabled. The setup test expects
        /// this to flip: the third enabled and the first two disabled. It also expects the third's
        /// host and application values to appear pre-filled in the wizard.
        /// </summary>
        const string BloombergXml =
            "<Config>\n" +
            "  <Providers>\n" +
            "    <Provider class=\"Bloomberg\" name=\"Bloomberg\" enable=\"1\"><ProviderConfig><Properties serverPort=\"8194\" bbcommPath=\"bbcomm.exe\" /></ProviderConfig></Provider>\n" +
            "    <Provider class=\"BloombergAppliance\" name=\"BloombergAppliance\" enable=\"1\"><ProviderConfig><Properties serverHost=\"bpa1.test\" serverPort=\"8194\" server2Port=\"8194\" authType=\"user\" /></ProviderConfig></Provider>\n" +
            "    <Provider class=\"B-Pipe\" name=\"B-Pipe\" enable=\"0\"><ProviderConfig><Properties serverHost=\"bpipe1.test\" serverPort=\"8194\" server2Host=\"bpipe2.test\" server2Port=\"8194\" authType=\"app\" authApp=\"Connect:Excel\" /></ProviderConfig></Provider>\n" +
            "  </Providers>\n" +
            "</Config>\n";


        /// <summary>
        /// xUnit builds a new instance per test, so every test starts from these two freshly
        /// written files even when an earlier test changed them.
        /// </summary>
        public ConfigFormDialogsTests()
        {
            File.WriteAllText(ConfigFile("client.xml"), ClientXml);
            File.WriteAllText(ConfigFile("client_bloomberg.xml"), BloombergXml);
        }

        public void Dispose()
        {
            m_client.Dispose();
        }

        string ConfigFile(string name)
        {
            return m_client.Config(name);
        }

        /// <summary>
        /// Find with true searches nested containers too, and Single throws on zero or several
        /// matches. A renamed or duplicated control therefore fails the test instead of being
        /// skipped.
        /// </summary>
        static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void AddProviderAddsTheChosenTypeUnderTheGivenName()
        {
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                // Registered before Click so the handler is in place when the menu item opens the
                // dialog.
                WhenOpen<AddProviderDlg>(dlg =>
                {
                    Control<ListView>(dlg, "listTypes").Items.Cast<ListViewItem>().Single(i => i.Text == "B-Pipe").Selected = true;
                    Control<TextBox>(dlg, "textName").Text = "Backup";
                    Control<Button>(dlg, "butOK").PerformClick();
                });
                Click(form, "providerToolStripMenuItem");
                // Tree nodes read "name (type)", so this shows the typed name and the selected
                // type were both kept.
                Assert.Equal("Backup (B-Pipe)", SelectedNode(form));
            }
        }

        [Fact]
        public void AddDialogListsOnlyAddableTypesAndProposesEachDefaultName()
        {
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                string[] listed = null;
                string proposed = null;
                bool[] okEnabled = null;
                WhenOpen<AddProviderDlg>(dlg =>
                {
                    ListView list = Control<ListView>(dlg, "listTypes");
                    listed = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    // RFA-OMM's default name differs from its class name
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == "RFA-OMM").Selected = true;
                    // Read right after selecting the type, so it captures the name the dialog
                    // proposed for that type.
                    proposed = Control<TextBox>(dlg, "textName").Text;
                    bool withName = Control<Button>(dlg, "butOK").Enabled;
                    Control<TextBox>(dlg, "textName").Text = "";
                    // Pairs the OK state with a name and with an empty name; the assert expects {
                    // true, false }.
                    okEnabled = new[] { withName, Control<Button>(dlg, "butOK").Enabled };
                    Control<Button>(dlg, "butCancel").PerformClick();
                });
                Click(form, "providerToolStripMenuItem");
                Assert.Equal("OMM", proposed);
                Assert.Equal(new[] { true, false }, okEnabled);
                Assert.Contains("InterConnect", listed);
                // RFA (RMDS) providers can only be read from existing files
                Assert.DoesNotContain("RFA", listed);
            }
        }

        [Fact]
        public void AboutShowsNameVersionAndCopyright()
        {
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                string[] texts = null;
                WhenOpen<AboutBox>(box =>
                {
                    // Label texts are taken in control-collection order, and the assert compares
                    // the array in order, so reordering labels breaks it.
                    texts = box.Controls.OfType<Label>().Select(l => l.Text).ToArray();
                    box.Close();
                });
                Click(form, "aboutToolStripMenuItem");
                Assert.Equal(new[] { "ConnectConfig", "Version 4.18.1.1", "Copyright © 2007-2022 Bralator, Inc." }, texts);
            }
        }

        [Fact]
        public void ClientWizardPagesCoverTheTabHeaders()
        {
            using (WizardServerClient wizard = new WizardServerClient(false))
            {
                wizard.Show();
                WizardTab tabs = wizard.Controls.OfType<WizardTab>().Single();
                // The selected page filling the whole client rectangle means the pages cover the
                // tab headers.
                Assert.Equal(tabs.ClientRectangle, tabs.SelectedTab.Bounds);
            }
        }

        [Fact]
        public void BPipeSetupIncludesClientBloombergEnablesBPipeAndOpensIt()
        {
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                string[] read = null;
                WhenOpen<WizardBloombergBPipe>(w =>
                {
                    // Read before any edit, so these are the values the wizard loaded from the
                    // existing file.
                    read = new[] { Control<TextBox>(w, "textServerHostName").Text, Control<TextBox>(w, "textAuthenticationApplication").Text };
                    Control<TextBox>(w, "textServerHostName").Text = "bpipe9.test";
                    Control<TextBox>(w, "textServerPort").Text = "8300";
                    Control<Button>(w, "butOK").PerformClick();
                });
                Click(form, "bloombergBPipeToolStripMenuItem");
                Assert.Equal(new[] { "bpipe1.test", "Connect:Excel" }, read);
                Assert.Equal("B-Pipe (B-Pipe)", SelectedNode(form));
            }
            // Checked after the form is disposed, against the files as saved.
            Assert.Contains(XDocument.Load(ConfigFile("client.xml")).Descendants("Include"), i => (string)i.Attribute("file") == "client_bloomberg.xml");
            XElement bpipe = Provider(ConfigFile("client_bloomberg.xml"), "B-Pipe");
            Assert.Equal("1", (string)bpipe.Attribute("enable"));
            XElement props = bpipe.Descendants("Properties").First();
            Assert.Equal("bpipe9.test", (string)props.Attribute("serverHost"));
            Assert.Equal("8300", (string)props.Attribute("serverPort"));
            // the other Bloomberg providers are disabled when the include is added
            Assert.Equal("0", (string)Provider(ConfigFile("client_bloomberg.xml"), "Bloomberg").Attribute("enable"));
            Assert.Equal("0", (string)Provider(ConfigFile("client_bloomberg.xml"), "BloombergAppliance").Attribute("enable"));
        }

        [Fact]
        public void BPipeSetupRefusesAnEmptyPortAndWritesNothing()
        {
            string caption = null;
            bool stillOpen = false;
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                WhenOpen<WizardBloombergBPipe>(w =>
                {
                    Control<TextBox>(w, "textServerPort2").Text = "";
                    // This nested handler is registered before OK is clicked, so it catches the
                    // validation message box, records its caption and closes it.
                    WhenOpen(f => f.GetType().Name == "MessageBoxForm", box =>
                    {
                        caption = box.Text;
                        box.Close();
                    });
                    Control<Button>(w, "butOK").PerformClick();
                    // Sampled right after OK. Failed validation must leave the wizard visible;
                    // Cancel then closes it.
                    stillOpen = w.Visible;
                    Control<Button>(w, "butCancel").PerformClick();
                });
                Click(form, "bloombergBPipeToolStripMenuItem");
            }
            Assert.Equal("CALVIZO Connect Configuration Editor", caption);
            Assert.True(stillOpen);
            // Exact text equality with both constants proves neither file was rewritten.
            Assert.Equal(ClientXml, File.ReadAllText(ConfigFile("client.xml")));
            Assert.Equal(BloombergXml, File.ReadAllText(ConfigFile("client_bloomberg.xml")));
        }
    }
}
