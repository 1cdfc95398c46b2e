/*
 * Drives ConfigForm windows end to end on files in a temporary client folder. The constructor
 * writes client.xml, which includes extra\client_extra.xml, and each test opens forms on those
 * files, clicks menu items and answers the dialogs those items raise. Private fields are read by
 * name through Field, and non-public handlers are run through Call, which picks a method by name,
 * argument count and first argument type. Dialog answers are queued with WhenOpen, so each answer
 * must be registered before the click that opens its dialog. Dispose disposes every form still
 * open, then the client folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ConnectConfig;
using ConnectConfigLib;
using Tests.ConnectConfig.Wizards;
using Xunit;
using static Tests.ConnectConfig.Drive;

namespace Tests.ConnectConfig
{
    /// <summary>
    /// ConfigForm's jobs, each driven through its menu items and the dialogs they open, on files in
    /// a client folder named by CONNECT_CLIENT_USER_DIR.
    /// </summary>
    [Collection("Registry")]
    public class ConfigFormTests : IDisposable
    {
        /// <summary>
        /// Holds the test's files; ConfigFile resolves names inside it, and it is disposed only
        /// after all forms are gone.
        /// </summary>
        readonly ClientFolder m_client = new ClientFolder(false);

        /// <summary>
        /// One InterConnect provider named Server and one Include. Job1 expects the provider node
        /// to read "Server (InterConnect)" and the include node to show the file name as written,
        /// with its backslash kept.
        /// </summary>
        const string ClientXml =
            "<Config>\n" +
            "  <Logging level=\"Message\" />\n" +
            "  <Providers>\n" +
            "    <Provider class=\"InterConnect\" name=\"Server\" enable=\"1\"><ProviderConfig><Properties address=\"127.0.0.1:8555\" username=\"alice\" /></ProviderConfig></Provider>\n" +
            "  </Providers>\n" +
            "  <Include file=\"extra\\client_extra.xml\" />\n" +
            "</Config>\n";

        /// <summary>
        /// A single SupportInfo entry, so a window opened on this file shows only the root and
        /// SupportInfo.
        /// </summary>
        const string ExtraXml = "<Config><SupportInfo file=\"SupportInfo.txt\" /></Config>\n";

        public ConfigFormTests()
        {
            // The extra subfolder must exist before the included file can be written into it.
            Directory.CreateDirectory(ConfigFile("extra"));
            File.WriteAllText(ConfigFile("client.xml"), ClientXml);
            File.WriteAllText(ConfigFile(Path.Combine("extra", "client_extra.xml")), ExtraXml);
        }

        public void Dispose()
        {
            // Copied to a list first, because disposing a form can change Application.OpenForms
            // while the loop walks it. Windows that tests opened from includes or drag and drop
            // are disposed too, so the next test starts with none open.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                f.Dispose();
            }
            m_client.Dispose();
        }

        string ConfigFile(string name)
        {
            return m_client.Config(name);
        }

        /// <summary>
        /// Keeps the non-public instance methods with this name and argument count. When overloads
        /// share both, the first argument's type decides, and a null or absent first argument
        /// matches any. Single throws if none or several remain, so an added or renamed overload
        /// fails the test here.
        /// </summary>
        static void Call(object form, string method, params object[] args)
        {
            form.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Single(m => m.Name == method && m.GetParameters().Length == args.Length && (args.Length == 0 || args[0] == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])))
                .Invoke(form, args);
        }

        static TreeView Tree(ConfigForm form)
        {
            return Field<TreeView>(form, "m_tree");
        }

        /// <summary>
        /// Lists every node's text depth first, each parent before its children, so the order
        /// matches the tree as shown; Job1 compares whole trees this way.
        /// </summary>
        static List<string> Nodes(ConfigForm form)
        {
            var result = new List<string>();
            // Declared as null before it is assigned so the lambda can call itself for each node's
            // children.
            Action<TreeNodeCollection> walk = null;
            walk = nodes => { foreach (TreeNode n in nodes) { result.Add(n.Text); walk(n.Nodes); } };
            walk(Tree(form).Nodes);
            return result;
        }

        /// <summary>
        /// Every descendant control at any depth, each before its own children; dialogs are
        /// searched this way because their controls may sit inside nested containers.
        /// </summary>
        static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        // Answers the next message box with the button of that text, keeping its text.
        static void AnswerMessageBox(string button, List<string> texts = null)
        {
            // The box is recognised by its type name alone. Its text is read from msgbox_text
            // before the click, and Single throws when no button, or more than one, carries the
            // requested text.
            WhenOpen(f => f.GetType().Name == "MessageBoxForm", box =>
            {
                if (texts != null)
                {
                    texts.Add(Field<string>(box, "msgbox_text"));
                }
                All(box).OfType<Button>().Single(b => b.Text == button).PerformClick();
            });
        }

        // Mono's file dialog: types the file name and presses its Open/Save button; gives back the
        // texts of its boxes (the folder it started in among them).
        static void AnswerFileDialog(string fileName, Action<string> startDir = null)
        {
            // Any form other than ConfigForm that holds a combo box and an Open or Save button
            // counts as the file dialog, so the same helper answers both opening and saving.
            WhenOpen(f => f.GetType().Name != "ConfigForm" && All(f).OfType<ComboBox>().Any() && All(f).OfType<Button>().Any(b => b.Text == "Open" || b.Text == "Save"), dlg =>
            {
                if (startDir != null)
                {
                    // The combo box texts are joined with '|' so a caller can match one folder
                    // name as a whole segment, as Job2 does with "|config|".
                    startDir(string.Join("|", All(dlg).OfType<ComboBox>().Select(c => c.Text)));
                }
                // The file name box is the one named fileNameComboBox or the one editable
                // drop-down; Single throws if the dialog's layout gives more than one match.
                All(dlg).OfType<ComboBox>().Single(c => c.Name == "fileNameComboBox" || c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                All(dlg).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            });
        }

        /// <summary>
        /// Runs the form's non-public one-argument Select, which Call picks by the string argument;
        /// nodes are named by their tree text.
        /// </summary>
        static void SelectNode(ConfigForm form, string text)
        {
            Call(form, "Select", text);
        }

        /// <summary>
        /// Returns the model entry behind the selected node, taken from its Tag. It throws if
        /// nothing is selected or if the Tag is not a TreeEntry.
        /// </summary>
        static ConfigModel.TreeEntry Selected(ConfigForm form)
        {
            return (ConfigModel.TreeEntry)Tree(form).SelectedNode.Tag;
        }

        [Fact]
        public void Job1_NoArgumentOpensAnEmptyConfigurationAndAFileOpensAsATree()
        {
            using (ConfigForm empty = new ConfigForm())
            using (ConfigForm form = new ConfigForm(ConfigFile("client.xml")))
            {
                // A new form's tree holds only the root node, and the form's title marks the
                // document as untitled.
                Assert.Equal(new[] { "ConnectConfig" }, Nodes(empty));
                Assert.StartsWith("Untitled - ", empty.Text);
                // Provider nodes show the name followed by the class in parentheses, and the
                // Includes group lists each include by its file attribute as written.
                Assert.Equal(new[] { "ConnectConfig", "Logging", "Providers", "Server (InterConnect)", "Includes", "extra\\client_extra.xml" }, Nodes(form));
                Assert.StartsWith(ConfigFile("client.xml") + " - ", form.Text);

                // every kind of entry, saved, then written by hand with end tags: it opens the same
                ConfigModel model = Field<ConfigModel>(empty, "m_model");
                // Each Get or Add call given true creates its entry, so the empty model ends up
                // holding one entry of every kind.
                model.GetLogging(true); model.GetAuditing(true); model.GetLicence(true); model.GetSupportInfo(true);
                model.GetCacheConfig(true); model.GetExcelConfig(true); model.GetCacheHost(true); model.GetCacheHostDataFlow(true);
                model.GetDataCollector(true); model.GetFIXConnector(true); model.GetTREPConnector(true); model.GetWSConnector(true);
                model.GetWSJConnector(true); model.GetDefaultProviders(true); model.AddProfile(true); model.AddCopyDirectory(true);
                model.AddHTTPGetFiles(true); model.AddManagedProcess(true).At = "08:00"; model.AddEnvVar(true);
                // An include with no file name would be dropped on save, as the rules tests show,
                // so this one is given a name.
                model.AddInclude(true).File = "a.xml";
                // Creates one of every provider, capture and transformer type on offer, each built
                // fresh from the available instance's type and class name.
                foreach (var c in model.GetAvailableProviders())
                    model.AddProvider((ConfigModelProviders.Provider)Activator.CreateInstance(c.GetType(), c.GetClass()), true);
                foreach (var c in model.GetAvailableCaptures())
                    model.AddCapture((ConfigModelCapture.Capture)Activator.CreateInstance(c.GetType(), c.GetClass()), true);
                foreach (var c in model.GetAvailableTransformers())
                    model.AddTransformer((ConfigModelTransformer.Transformer)Activator.CreateInstance(c.GetType(), c.GetClass()), true);
                string selfClosing = ConfigFile("all.xml"), withEndTags = ConfigFile("all-end-tags.xml");
                model.SaveFile(selfClosing);
                // Rewrites each self-closing element as a start tag and end tag pair; for example,
                // <Logging level="Message" /> becomes <Logging level="Message"></Logging>.
                File.WriteAllText(withEndTags, Regex.Replace(File.ReadAllText(selfClosing), @"<(\w+)([^<>]*?) ?/>", "<$1$2></$1>"));
                foreach (string file in new[] { selfClosing, withEndTags })
                {
                    using (MessageBoxes boxes = new MessageBoxes())
                    using (ConfigForm reread = new ConfigForm(file))
                    {
                        // No message box may appear while either file loads.
                        Assert.Empty(boxes.Texts);
                        Assert.Equal(Nodes(empty), Nodes(reread));
                        // Each file is saved again from what was read, so the comparison below
                        // checks that both spellings load to the same model.
                        Field<ConfigModel>(reread, "m_model").SaveFile(file);
                    }
                }
                Assert.Equal(File.ReadAllText(selfClosing), File.ReadAllText(withEndTags));

                // a new FIX connector, and one read back, has its declared defaults; TLS 1.3, the
                // default, is left out
                XElement fix = XDocument.Load(selfClosing).Root.Element("FIXConnector").Element("Properties");
                Assert.Equal("60", (string)fix.Attribute("FIXHeartBeatInterval"));
                Assert.Equal("3", (string)fix.Attribute("numGroups"));
                Assert.Null(fix.Attribute("minimumTLSVersion"));
            }
        }

        [Fact]
        public void Job2_OpenFromTheClientFolderDragAndDropAndRecentFiles()
        {
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                string startDir = null;
                // The answer is queued before the click that opens the dialog, and the dialog's
                // box texts are captured for the check on its starting folder.
                AnswerFileDialog(ConfigFile("client.xml"), d => startDir = d);
                Click(form, "openToolStripMenuItem");
                // The open dialog must start in the client's config folder.
                Assert.Contains("|config|", "|" + startDir + "|");
                Assert.Contains("Server (InterConnect)", Nodes(form));

                // a dropped .xml replaces the document, others open in new windows
                string extra = ConfigFile(Path.Combine("extra", "client_extra.xml"));
                // The list holds an .xml, a second .xml and a .txt. Only the first file replaces
                // this window's document, and the check below finds client.xml, dropped second, in
                // a separate window.
                var data = new DataObject(DataFormats.FileDrop, new[] { extra, ConfigFile("client.xml"), ConfigFile("notes.txt") });
                // The handler is invoked directly with a DragEventArgs carrying the file list,
                // rather than through a real drag.
                Call(form, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(new[] { "ConnectConfig", "SupportInfo" }, Nodes(form));
                Assert.Single(Application.OpenForms.OfType<ConfigForm>().Where(f => f != form && f.Text.StartsWith(ConfigFile("client.xml"))));

                // the most recent file is the first item after the menu's own items
                ToolStripMenuItem fileMenu = Field<ToolStripMenuItem>(form, "fileToolStripMenuItem");
                // The recent-files item is found by the file name in its text; clicking it reloads
                // client.xml over the extra file now shown.
                ToolStripItem recent = fileMenu.DropDownItems.Cast<ToolStripItem>().First(i => i.Text.Contains("client.xml"));
                recent.PerformClick();
                Assert.Contains("Server (InterConnect)", Nodes(form));
            }
        }

        [Fact]
        public void Job2_SaveAndSaveAsWriteXmlWithDatedBackupsAndClosingAsksAboutChanges()
        {
            using (ConfigForm form = new ConfigForm(ConfigFile("client.xml")))
            {
                form.Show();
                // Adds a Licence entry so the save has a change to write.
                Click(form, "licenceToolStripMenuItem");
                Click(form, "saveToolStripMenuItem");
                Assert.NotNull(XDocument.Load(ConfigFile("client.xml")).Root.Element("Licence"));
                // Saving over an existing file first keeps the old content as a backup named after
                // the file, so the backup still lacks Licence.
                string backup = Directory.GetFiles(ConfigFile(""), "client-*.xml.bak").Single();
                Assert.Null(XDocument.Load(backup).Root.Element("Licence"));

                // Mono's save dialog starts in the desktop folder and refuses to save while it is missing.
                Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Desktop"));
                AnswerFileDialog(ConfigFile("copy.xml"));
                Click(form, "saveAsToolStripMenuItem");
                Assert.NotNull(XDocument.Load(ConfigFile("copy.xml")).Root.Element("Licence"));
                // After Save As, the title follows the new file.
                Assert.StartsWith(ConfigFile("copy.xml"), form.Text);

                Click(form, "auditingToolStripMenuItem");
                var asked = new List<string>();
                // Cancel keeps the form open. The question names the file by its name alone, not
                // by its full path.
                AnswerMessageBox("Cancel", asked);
                form.Close();
                Assert.True(form.Visible);
                Assert.Equal("You have unsaved changes (to 'copy.xml'). Would you like to save them?", asked.Single());
                // No closes the form without saving, so copy.xml never gains an Auditing entry.
                AnswerMessageBox("No");
                form.Close();
                Assert.False(form.Visible);
                Assert.Null(XDocument.Load(ConfigFile("copy.xml")).Root.Element("Auditing"));
            }

            // File > Exit from an included-file window asks once about its changes: Cancel keeps
            // both windows, No ends the program's loop. The program runs on a thread of its own,
            // which a loop that Exit left running keeps.
            var askedOnExit = new List<string>();
            bool keptOnCancel = false;
            // Application.Run needs a thread of its own with a single-threaded apartment. The
            // WhenOpen handler drives the included-file window from inside that loop once the main
            // form is open.
            Thread program = new Thread(() =>
            {
                ConfigForm form = new ConfigForm(ConfigFile("client.xml"));
                WhenOpen(f => f == form, f =>
                {
                    SelectNode(form, "extra\\client_extra.xml");
                    Call(form, "OnOpenInclude", null, EventArgs.Empty);
                    ConfigForm sub = Application.OpenForms.OfType<ConfigForm>().Single(x => x != form);
                    Click(sub, "auditingToolStripMenuItem");
                    AnswerMessageBox("Cancel", askedOnExit);
                    Click(sub, "exitToolStripMenuItem");
                    keptOnCancel = form.Visible && sub.Visible;
                    AnswerMessageBox("No", askedOnExit);
                    Click(sub, "exitToolStripMenuItem");
                });
                Application.Run(form);
            }) { IsBackground = true };
            program.SetApartmentState(ApartmentState.STA);
            program.Start();
            // Waits up to 30 seconds for the loop to end after the second Exit.
            Assert.True(program.Join(30000), "Exit left the program running");
            Assert.True(keptOnCancel);
            // Each Exit click asked exactly once, and both questions name the included file rather
            // than client.xml.
            Assert.Equal(2, askedOnExit.Count);
            Assert.All(askedOnExit, q => Assert.Contains("(to 'client_extra.xml')", q));
        }

        [Fact]
        public void Job3_EachEditMenuItemAddsItsSectionAndRemoveTakesItAway()
        {
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                string[] items = { "licenceToolStripMenuItem", "loggingToolStripMenuItem", "auditingToolStripMenuItem",
                    "supportInfoToolStripMenuItem", "cacheConfigToolStripMenuItem", "excelConfigToolStripMenuItem",
                    "defaultProvidersToolStripMenuItem", "profileToolStripMenuItem", "includeToolStripMenuItem",
                    "addCopyDirectoryToolStripMenuItem", "addHTTPGetFilesToolStripMenuItem", "cacheHostToolStripMenuItem",
                    "cacheHostDataFlowToolStripMenuItem", "webSocketsConnectorToolStripMenuItem",
                    "jSONOverWebSocketConnectorToolStripMenuItem", "addDataCollectorToolStripMenuItem",
                    "fIXConnectorToolStripMenuItem", "tREPConnectorToolStripMenuItem", "addManagedProcessToolStripMenuItem",
                    "addEnvironmentVariableToolStripMenuItem" };
                var added = new List<string>();
                // Each click adds one section and selects it, so the selected entry's type names
                // the section that the item adds.
                foreach (string item in items)
                {
                    Click(form, item);
                    added.Add(Selected(form).GetType().Name);
                }
                Assert.Equal(new[] { "Licence", "Logging", "Auditing", "SupportInfo", "CacheConfig", "ExcelConfig",
                    "DefaultProviders", "Profile", "Include", "CopyDirectory", "HTTPGetFiles", "CacheHost", "CacheHostDataFlow",
                    "WSConnector", "WSJConnector", "DataCollector", "FIXConnector", "TREPConnector", "ManagedProcess", "EnvVar" }, added);

                // Remove asks for confirmation, so Yes is queued before the handler runs.
                SelectNode(form, "Licence");
                AnswerMessageBox("Yes");
                Call(form, "OnRemoveItem", null, EventArgs.Empty);
                Assert.DoesNotContain("Licence", Nodes(form));
                // Only the chosen section goes; the sections added after it stay.
                Assert.Contains("Logging", Nodes(form));
            }
        }

        [Fact]
        public void Job4_AddedProviderCaptureAndTransformerAreEditedAndTheirSecretsStoredEncrypted()
        {
            using (ConfigForm form = new ConfigForm(ConfigFile("client.xml")))
            {
                form.Show();
                // Builds a dialog answer that selects the list item with the given text, or the
                // first item when name is null, then presses OK.
                Func<string, Action<Form>> choose = (name) => dlg =>
                {
                    ListView list = (ListView)dlg.Controls.Find("listTypes", true).Single();
                    (name == null ? list.Items[0] : list.Items.Cast<ListViewItem>().Single(i => i.Text == name)).Selected = true;
                    ((Button)dlg.Controls.Find("butOK", true).Single()).PerformClick();
                };
                WhenOpen(f => f is AddProviderDlg, choose("InterConnect"));
                Click(form, "providerToolStripMenuItem");
                var prov = (ConfigModelProviders.InterConnectProvider)Selected(form);
                // The property grid edits the same entry the tree selects, so the property
                // settings below change the model directly.
                PropertyGrid grid = Field<PropertyGrid>(form, "m_propGrid");
                Assert.Same(prov, grid.SelectedObject);
                prov.Passkey = "pk-123";
                prov.HTTPProxyServer = "127.0.0.1";
                prov.HTTPProxyServerPassword = "proxy-pw";

                WhenOpen(f => f is AddProviderDlg, choose(null));
                Click(form, "addCaptureToolStripMenuItem");
                Assert.IsAssignableFrom<ConfigModelCapture.Capture>(Selected(form));
                WhenOpen(f => f is AddProviderDlg, choose(null));
                Click(form, "addTransformationInterfaceToolStripMenuItem");
                Assert.IsAssignableFrom<ConfigModelTransformer.Transformer>(Selected(form));

                // Both secrets must be written encrypted, and neither plain value may appear
                // anywhere in the saved file.
                Click(form, "saveToolStripMenuItem");
                string xml = File.ReadAllText(ConfigFile("client.xml"));
                Assert.DoesNotContain("pk-123", xml);
                Assert.DoesNotContain("proxy-pw", xml);
                // The added provider takes its class name as its own name, which is also why its
                // node reads "InterConnect (InterConnect)" below.
                XElement props = XDocument.Parse(xml).Descendants("Provider").Single(p => (string)p.Attribute("name") == "InterConnect").Descendants("Properties").First();
                Assert.StartsWith("{AES1}", (string)props.Attribute("passkey"));

                using (ConfigForm reread = new ConfigForm(ConfigFile("client.xml")))
                {
                    // A fresh form read from disk must decrypt both secrets back to the values
                    // that were typed.
                    SelectNode(reread, "InterConnect (InterConnect)");
                    var back = (ConfigModelProviders.InterConnectProvider)Selected(reread);
                    Assert.Equal(new[] { "pk-123", "proxy-pw" }, new[] { back.Passkey, back.HTTPProxyServerPassword });
                }
            }
        }

        [Fact]
        public void Job5_AnIncludeOpensItsFileInANewWindow()
        {
            using (ConfigForm form = new ConfigForm(ConfigFile("client.xml")))
            {
                form.Show();
                SelectNode(form, "extra\\client_extra.xml");
                // Called with a null sender, this opens the selected include in a second
                // ConfigForm.
                Call(form, "OnOpenInclude", null, EventArgs.Empty);
                ConfigForm sub = Application.OpenForms.OfType<ConfigForm>().Single(f => f != form);
                // The new window's title starts with the include's path resolved against the
                // folder of the including file.
                Assert.StartsWith(Connect.FindRelativeConfig(ConfigFile("client.xml"), "extra\\client_extra.xml") + " - ", sub.Text);
                Assert.Equal(new[] { "ConnectConfig", "SupportInfo" }, Nodes(sub));
            }
        }

        [Fact]
        public void Job6_OptionsAreKeptForTheNextWindow()
        {
            // Both options are static and outlive any form, so their values are saved here and
            // restored in finally so that other tests see them unchanged.
            bool advanced = PropertySorter.Advanced;
            string editor = PGExternalFileEditor.TextEditor;
            try
            {
                string chosen = ConfigFile("client.xml");
                using (ConfigForm form = new ConfigForm())
                {
                    form.Show();
                    // Toggles advanced options, then chooses the text editor through a file dialog
                    // answered with client.xml as the editor path.
                    Click(form, "advancedOptionsToolStripMenuItem");
                    AnswerFileDialog(chosen);
                    Click(form, "chooseTextEditorToolStripMenuItem");
                }
                // The statics are reset or overwritten before the next form is built, so matching
                // values there can only come from what the first form stored.
                PropertySorter.Advanced = advanced;
                PGExternalFileEditor.TextEditor = "other";
                using (ConfigForm next = new ConfigForm())
                {
                    Assert.Equal(!advanced, Field<ToolStripMenuItem>(next, "advancedOptionsToolStripMenuItem").Checked);
                    Assert.Equal(!advanced, PropertySorter.Advanced);
                    Assert.Equal(chosen, PGExternalFileEditor.TextEditor);
                    // Toggles advanced options back from the second window.
                    Click(next, "advancedOptionsToolStripMenuItem");
                }
            }
            finally
            {
                PropertySorter.Advanced = advanced;
                PGExternalFileEditor.TextEditor = editor;
            }
        }
    }
}
