/*
 * Checks how the configuration tool finds an existing provider by walking client.xml and the files
 * it includes. Each test gets a fresh client folder, which the environment variable points to, and
 * a message-box catcher whose captured texts are asserted; both are disposed after the test. Find
 * calls the tool's internal lookup by reflection and boils its result object down to a tuple, so
 * tests can compare whole outcomes. AddInclude edits config files in place, before the lookup
 * runs, to build deeper includes and include cycles.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ConnectConfig;
using Xunit;
using static Tests.ConnectConfig.Drive;

namespace Tests.ConnectConfig.Wizards
{
    /// <summary>
    /// How the wizards find a provider from client.xml through its includes: Utils.FindExistingProvider
    /// (internal, reached by reflection) for the provider wizards, and WizardServerClient's own list.
    /// </summary>
    [Collection("ClientUserDir")]
    public class ProviderLookupTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test edits its own copy
        /// of the sample files.
        /// </summary>
        readonly ClientFolder m_client = new ClientFolder();
        readonly MessageBoxes m_boxes = new MessageBoxes();

        /// <summary>
        /// The message-box timer is stopped first, then the folder copy is deleted and the earlier
        /// environment value is put back.
        /// </summary>
        public void Dispose()
        {
            m_boxes.Dispose();
            m_client.Dispose();
        }

        // found, the file that holds the provider, whether the provider was handed back
        static Tuple<bool, string, bool> Find(string[] classes, string name)
        {
            // The class is internal, so it is fetched by its full name from the tool's assembly
            // rather than named in code.
            Type utils = typeof(ConfigForm).Assembly.GetType("ConnectConfig.Utils");
            // The method is static and non-public, so it is invoked with a null target; the
            // accepted class names and the provider name are its two arguments.
            object results = utils.GetMethod("FindExistingProvider", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { classes, name });
            // The result's public fields are read by name, so the test needs its type only at run
            // time; Single throws if a field named found, filename or provider is absent.
            FieldInfo[] f = results.GetType().GetFields();
            Func<string, object> get = n => f.Single(x => x.Name == n).GetValue(results);
            // Item3 records only whether a provider object came back, not which one.
            return Tuple.Create((bool)get("found"), (string)get("filename"), get("provider") != null);
        }

        /// <summary>
        /// Adds an Include element as the last child of Config by plain text replacement; this
        /// relies on the closing Config tag appearing once, since Replace changes every occurrence.
        /// </summary>
        void AddInclude(string file, string include)
        {
            string text = File.ReadAllText(file);
            File.WriteAllText(file, text.Replace("</Config>", "  <Include file=\"" + include + "\" />\n</Config>"));
        }

        [Fact]
        public void IncludesResolveAgainstTheFileThatNamesThem()
        {
            // One include level: the OMM provider is defined in feeds\client_feeds.xml, so that
            // path is reported and the provider is returned.
            string feeds = m_client.Config(Path.Combine("feeds", "client_feeds.xml"));
            Assert.Equal(Tuple.Create(true, feeds, true), Find(new[] { "RFA-OMM" }, "OMM"));

            // feeds\client_feeds.xml includes sub\deep.xml: that is feeds\sub\deep.xml
            string deep = m_client.Config(Path.Combine("feeds", "sub", "deep.xml"));
            // The sub folder is created first because File.Copy does not create folders; the copy
            // of client_mama.xml gives deep.xml a MAMA provider.
            Directory.CreateDirectory(Path.GetDirectoryName(deep));
            File.Copy(m_client.Config("client_mama.xml"), deep);
            AddInclude(feeds, @"sub\deep.xml");
            // The relative path sub\deep.xml resolves to feeds\sub\deep.xml, so the reported file
            // is deep, not a path under the config folder.
            Assert.Equal(Tuple.Create(true, deep, true), Find(new[] { "MAMA", "EntMAMA" }, "MAMA"));

            // deep.xml includes client.xml again: the search for a missing name still ends
            AddInclude(deep, @"..\..\client.xml");
            // The chain client.xml, client_feeds.xml, deep.xml and back to client.xml forms a
            // cycle; a name found nowhere still returns found false, so the walk stops.
            Assert.False(Find(new[] { "OpenMAMA" }, "Nowhere").Item1);
            Assert.Empty(m_boxes.Texts);
        }

        [Fact]
        public void FilesHoldingCapturesAndTransformersAreSearchedToo()
        {
            // Appends Captures and Transformers sections to client.xml, so the walk must pass over
            // them on its way to the included file.
            string client = m_client.Config("client.xml");
            File.WriteAllText(client, File.ReadAllText(client).Replace("</Config>",
                "  <Captures><Capture class=\"Sim\" name=\"Cap\" enable=\"1\" /></Captures>\n" +
                "  <Transformers><Transformer class=\"Sim\" name=\"Tr\" enable=\"1\" /></Transformers>\n</Config>"));
            // The OMM provider in the include is still handed back, so those sections do not end
            // the search.
            Assert.True(Find(new[] { "RFA-OMM" }, "OMM").Item3);
            Assert.Empty(m_boxes.Texts);
        }

        [Fact]
        public void NameOfAnotherClassStopsTheSearchWithoutAProvider()
        {
            // OMM exists but has class RFA-OMM while only another class is accepted: found is
            // true, yet no provider comes back.
            Tuple<bool, string, bool> found = Find(new[] { "Bloomberg" }, "OMM");
            Assert.True(found.Item1);
            Assert.False(found.Item3);
            // Exactly one message box was shown, naming the class the provider really has.
            Assert.Contains("is of incorrect class [RFA-OMM]", Assert.Single(m_boxes.Texts));
        }

        [Fact]
        public void ClientWizardListsInterConnectProvidersOfEveryFileOnceThroughAnIncludeCycle()
        {
            // The feeds file now includes client.xml back, forming a cycle that the wizard's own
            // list must survive.
            AddInclude(m_client.Config(Path.Combine("feeds", "client_feeds.xml")), @"..\client.xml");
            using (WizardServerClient w = new WizardServerClient(true))
            {
                // The list is read after Show, so anything the form fills while loading is already
                // in place.
                w.Show();
                ListBox list = Field<ListBox>(w, "listBoxExistingProxyProviders");
                // Each provider is listed once as name plus file name, client.xml first, then the
                // included file, despite the cycle.
                Assert.Equal(new[] { "Server (client.xml)", "Backup (client_feeds.xml)" }, list.Items.Cast<object>().Select(list.GetItemText));
            }
            Assert.Empty(m_boxes.Texts);
        }
    }
}
