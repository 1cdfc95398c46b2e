/*
 * Checks ConfigModel's load and save rules and the Connect helpers directly, without any forms.
 * Each test writes XML into its own temporary folder, loads and saves it through ConfigModel, and
 * reads the result back with XDocument. The folder gets a fresh GUID name for each test instance
 * and is deleted with its contents in Dispose. Encrypted values are checked only by their {AES1}
 * prefix and by decrypting them again.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ConnectConfig;
using ConnectConfigLib;
using Xunit;

namespace Tests.ConnectConfig
{
    /// <summary>
    /// ConfigModel's load and save rules, Connect.FindRelativeConfig and the encryption of the
    /// secrets kept in the XML.
    /// </summary>
    public class ConfigModelRulesTests : IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "cc-rules-" + Guid.NewGuid());

        public ConfigModelRulesTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Writes the text into the test folder and returns the full path.
        /// </summary>
        string Write(string name, string xml)
        {
            string file = Path.Combine(m_dir, name);
            File.WriteAllText(file, xml);
            return file;
        }

        [Fact]
        public void LoadRefusesAnotherRootElement()
        {
            string file = Write("bad.xml", "<Settings><Logging /></Settings>");
            // A root element other than Config is refused with an XmlException rather than loaded
            // as an empty configuration.
            Assert.Throws<XmlException>(() => new ConfigModel().LoadFile(file));
        }

        [Fact]
        public void AnEmptyConfigurationSavedReopens()
        {
            string file = Path.Combine(m_dir, "empty.xml");
            // Saving a fresh model creates the file, and loading it sets Filename to the path that
            // was read.
            new ConfigModel().SaveFile(file);
            var model = new ConfigModel();
            model.LoadFile(file);
            Assert.Equal(file, model.Filename);
        }

        [Fact]
        public void SaveDropsUnknownElementsAndUnnamedIncludesAndKeepsTheRest()
        {
            // Holds an unknown element and an include with an empty file name among the known
            // entries; only Logging and the named include survive the save.
            string file = Write("c.xml", "<Config><Unknown a=\"1\" /><Logging level=\"Message\" /><Include file=\"a.xml\" /><Include file=\"\" /></Config>");
            var model = new ConfigModel();
            model.LoadFile(file);
            model.SaveFile(file);
            XElement root = XDocument.Load(file).Root;
            Assert.Equal(new[] { "Logging", "Include" }, root.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("a.xml", (string)root.Element("Include").Attribute("file"));
        }

        [Fact]
        public void SaveKeepsADatedBackupAndPrunesToTheFiveNewest()
        {
            string file = Write("c.xml", "<Config></Config>");
            // Creates five older backups, named and timestamped one day apart; the save adds a
            // sixth, so exactly one must be pruned.
            for (int i = 0; i < 5; i++)
            {
                string old = Write("c-2020010" + i + "-000000.xml.bak", "<Config />");
                File.SetLastWriteTimeUtc(old, new DateTime(2020, 1, 1 + i));
            }
            var model = new ConfigModel();
            model.LoadFile(file);
            model.GetLicence(true);
            model.SaveFile(file);
            string[] backups = Directory.GetFiles(m_dir, "c-*.xml.bak").Select(Path.GetFileName).OrderBy(n => n).ToArray();
            Assert.Equal(5, backups.Length);
            // The oldest one, written with i = 0, is removed. The new backup sorts last by name,
            // and its name carries eight date digits and six time digits.
            Assert.DoesNotContain("c-20200100-000000.xml.bak", backups);
            Assert.Matches(@"^c-\d{8}-\d{6}\.xml\.bak$", backups.Last());
            Assert.NotNull(XDocument.Load(file).Root.Element("Licence"));
        }

        [Fact]
        public void FindRelativeConfigResolvesAgainstTheBaseFilesFolder()
        {
            string baseFile = Path.Combine(m_dir, "config", "client.xml");
            // Relative names written with backslashes still resolve with the platform's separator,
            // and .. climbs above the base file's folder.
            Assert.Equal(Path.Combine(m_dir, "config", "feeds", "f.xml"), Connect.FindRelativeConfig(baseFile, "feeds\\f.xml"));
            Assert.Equal(Path.Combine(m_dir, "shared.xml"), Connect.FindRelativeConfig(baseFile, "..\\shared.xml"));
            // Absolute names are normalised too, so the x/.. pair disappears.
            Assert.Equal(Path.Combine(m_dir, "abs.xml"), Connect.FindRelativeConfig(baseFile, Path.Combine(m_dir, "x", "..", "abs.xml")));
            // an empty name is the base file's folder
            Assert.Equal(Path.Combine(m_dir, "config"), Connect.FindRelativeConfig(baseFile, "").TrimEnd(Path.DirectorySeparatorChar));
            // A . segment in the base path and a ./ prefix on the name leave the result unchanged.
            Assert.Equal(Connect.FindRelativeConfig(baseFile, "a.xml"), Connect.FindRelativeConfig(Path.Combine(m_dir, "config", ".", "other.xml"), "./a.xml"));
        }

        [Fact]
        public void SecretsRoundTripEncryptedAndPlainValuesReadAsGiven()
        {
            string stored = Connect.EncryptPasskey("pk-1");
            Assert.StartsWith("{AES1}", stored);
            // Two encryptions of the same value differ, so results are checked by decrypting them,
            // never by comparing them for equality.
            Assert.NotEqual(stored, Connect.EncryptPasskey("pk-1"));
            Assert.Equal("pk-1", Connect.DecryptPasskey(stored));
            Assert.Equal("pw-2", Connect.DecryptPassword(Connect.EncryptPassword("pw-2")));
            // An empty value stays empty in both directions.
            Assert.Equal("", Connect.EncryptPasskey(""));
            Assert.Equal("", Connect.DecryptPassword(""));
            // values written by hand (no method tag) are taken as plain text
            Assert.Equal("typed", Connect.DecryptPasskey("typed"));
            // an already stored value is not encrypted twice
            Assert.Equal(stored, Connect.EncryptPasskey(stored));
        }

        [Fact]
        public void DefaultEncryptionMethodTurnsAStoredPasskeyBackToPlainText()
        {
            string stored = Connect.EncryptPasskey("pk-3");
            // With true, a stored passkey comes back as plain text; with false it is left as
            // stored; plain text stays as given either way.
            Assert.Equal("pk-3", Connect.SetPasskeyDefaultEncryptionMethod(stored, true));
            Assert.Equal(stored, Connect.SetPasskeyDefaultEncryptionMethod(stored, false));
            Assert.Equal("typed", Connect.SetPasskeyDefaultEncryptionMethod("typed", true));
        }

        [Fact]
        public void PasskeyIsWrittenEncryptedAndReadBackThroughTheModel()
        {
            // The secret is stored in plain text under the password attribute instead of passkey.
            string file = Write("p.xml", "<Config><Providers><Provider class=\"InterConnect\" name=\"S\" enable=\"1\"><ProviderConfig><Properties address=\"127.0.0.1:1\" password=\"legacy\" /></ProviderConfig></Provider></Providers></Config>");
            var model = new ConfigModel();
            model.LoadFile(file);
            var prov = (ConfigModelProviders.InterConnectProvider)model.GetExistingProvider("S");
            // The value from password is read into Passkey.
            Assert.Equal("legacy", prov.Passkey);
            model.SaveFile(file);
            XElement props = XDocument.Load(file).Descendants("Properties").First();
            // Saving moves the secret to an encrypted passkey attribute and drops password.
            Assert.Null(props.Attribute("password"));
            Assert.StartsWith("{AES1}", (string)props.Attribute("passkey"));
            var reread = new ConfigModel();
            reread.LoadFile(file);
            Assert.Equal("legacy", ((ConfigModelProviders.InterConnectProvider)reread.GetExistingProvider("S")).Passkey);
        }

        [Fact]
        public void CacheHostFolderIsNoneUnlessItExists()
        {
            // The environment variable is process-wide, so its old value is put back in finally.
            string old = Environment.GetEnvironmentVariable("CONNECT_CACHEHOST_USER_DIR");
            try
            {
                Environment.SetEnvironmentVariable("CONNECT_CACHEHOST_USER_DIR", Path.Combine(m_dir, "missing"));
                // A folder that does not exist yields null.
                Assert.Null(Connect.GetCacheHostUserDir());
                Environment.SetEnvironmentVariable("CONNECT_CACHEHOST_USER_DIR", m_dir + Path.DirectorySeparatorChar);
                // For an existing folder, a trailing separator is trimmed from the returned path.
                Assert.Equal(m_dir, Connect.GetCacheHostUserDir());
            }
            finally
            {
                Environment.SetEnvironmentVariable("CONNECT_CACHEHOST_USER_DIR", old);
            }
        }
    }
}
