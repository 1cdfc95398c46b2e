using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace ConnectConfigLib
{
    /// <summary>
    /// The project's own library: the folders the editor works in, logging, and the encryption of
    /// passwords and passkeys held in the configuration XML.
    /// Each folder comes from a setting: an environment variable, else the appSettings key of the
    /// same meaning in ConnectConfig.exe.config.
    /// </summary>
    public static class Connect
    {
        const string ClientUserDirSetting = "CONNECT_CLIENT_USER_DIR";
        const string CacheHostUserDirSetting = "CONNECT_CACHEHOST_USER_DIR";
        const string DefaultConfigDirSetting = "CONNECT_DEFAULT_CONFIG_DIR";
        const string ResHomeDirSetting = "CONNECT_RES_HOME";

        // Tag in front of an encrypted value naming its method; untagged values are plain text.
        const string DefaultMethodTag = "{AES1}";
        const string KeyPhrase = "ConnectConfigLib.Connect";

        static string GetSetting(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            if (string.IsNullOrEmpty(value))
            {
                value = ConfigurationManager.AppSettings[name];
            }
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            return NormaliseDir(Environment.ExpandEnvironmentVariables(value));
        }

        static string NormaliseDir(string dir)
        {
            dir = Path.GetFullPath(NormaliseSeparators(dir));
            string root = Path.GetPathRoot(dir);
            if (dir.Length > root.Length)
            {
                dir = dir.TrimEnd(Path.DirectorySeparatorChar);
            }
            return dir;
        }

        static string NormaliseSeparators(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Starts the editor's log: a trace listener writing to logs\ConnectConfig.log in the client
        /// user folder. Without a writable folder the editor runs without a log.
        /// </summary>
        public static void InitLogging()
        {
            try
            {
                string logDir = Path.Combine(GetClientUserDir(), "logs");
                Directory.CreateDirectory(logDir);
                var listener = new TextWriterTraceListener(Path.Combine(logDir, "ConnectConfig.log"), "ConnectConfigLog");
                Trace.Listeners.Add(listener);
                Trace.AutoFlush = true;
                Trace.WriteLine(string.Format("{0:u} ConnectConfig {1} started", DateTime.UtcNow, Assembly.GetExecutingAssembly().GetName().Version));
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Logging not started: " + ex.Message);
            }
        }

        /// <summary>
        /// Resolves a config file named by another config file: a relative name is taken from the
        /// folder of baseConfigFile, a rooted name is kept. The result is a full, normalised path.
        /// </summary>
        public static string FindRelativeConfig(string baseConfigFile, string file)
        {
            file = NormaliseSeparators(file ?? "");
            if (!Path.IsPathRooted(file) && !string.IsNullOrEmpty(baseConfigFile))
            {
                string baseDir = Path.GetDirectoryName(Path.GetFullPath(NormaliseSeparators(baseConfigFile)));
                file = Path.Combine(baseDir, file);
            }
            return Path.GetFullPath(file);
        }

        /// <summary>
        /// The per-user client folder (holding config\client.xml and logs\). Defaults to
        /// Connect\Client under the user's local application data.
        /// </summary>
        public static string GetClientUserDir()
        {
            string dir = GetSetting(ClientUserDirSetting);
            if (dir == null)
            {
                dir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Connect"), "Client");
            }
            return dir;
        }

        /// <summary>
        /// The server's (Cache Host's) user folder, or null when none is set or it does not exist.
        /// </summary>
        public static string GetCacheHostUserDir()
        {
            string dir = GetSetting(CacheHostUserDirSetting);
            return (dir != null && Directory.Exists(dir)) ? dir : null;
        }

        /// <summary>
        /// The installation's default-config folder, or null when none is set.
        /// </summary>
        public static string GetDefaultConfigDir()
        {
            return GetSetting(DefaultConfigDirSetting);
        }

        /// <summary>
        /// The installation's resource folder (docs\ and the like); the program's own folder when
        /// none is set.
        /// </summary>
        public static string GetResHomeDirectory()
        {
            string dir = GetSetting(ResHomeDirSetting);
            if (dir == null)
            {
                dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            return dir;
        }

        public static string EncryptPassword(string password)
        {
            return Encrypt(password, "password");
        }

        public static string DecryptPassword(string stored)
        {
            return Decrypt(stored, "password");
        }

        public static string EncryptPasskey(string passkey)
        {
            return Encrypt(passkey, "passkey");
        }

        public static string DecryptPasskey(string stored)
        {
            return Decrypt(stored, "passkey");
        }

        /// <summary>
        /// Returns the passkey to hold in the model so that it is written with the default
        /// encryption method. A passkey given in its stored (encrypted) form is written back as it
        /// is by EncryptPasskey; with useDefaultMethod it is decrypted here, so the next write
        /// encrypts it afresh with the default method.
        /// </summary>
        public static string SetPasskeyDefaultEncryptionMethod(string passkey, bool useDefaultMethod)
        {
            if (useDefaultMethod && IsEncrypted(passkey))
            {
                return DecryptPasskey(passkey);
            }
            return passkey;
        }

        static bool IsEncrypted(string value)
        {
            return value != null && value.StartsWith(DefaultMethodTag, StringComparison.Ordinal);
        }

        static Aes CreateCipher(string purpose)
        {
            Aes aes = Aes.Create();
            using (var kdf = new Rfc2898DeriveBytes(KeyPhrase, Encoding.UTF8.GetBytes("ConnectConfig." + purpose), 1000))
            {
                aes.Key = kdf.GetBytes(32);
            }
            return aes;
        }

        // "" stays ""; a value already in encrypted form is kept.
        static string Encrypt(string plain, string purpose)
        {
            if (string.IsNullOrEmpty(plain) || IsEncrypted(plain))
            {
                return plain ?? "";
            }
            using (Aes aes = CreateCipher(purpose))
            {
                aes.GenerateIV();
                byte[] data = Encoding.UTF8.GetBytes(plain);
                using (ICryptoTransform enc = aes.CreateEncryptor())
                {
                    byte[] cipher = enc.TransformFinalBlock(data, 0, data.Length);
                    byte[] all = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
                    return DefaultMethodTag + Convert.ToBase64String(all);
                }
            }
        }

        // An untagged value is plain text (hand-written or legacy files) and is returned as it is.
        static string Decrypt(string stored, string purpose)
        {
            if (!IsEncrypted(stored))
            {
                return stored ?? "";
            }
            byte[] all = Convert.FromBase64String(stored.Substring(DefaultMethodTag.Length));
            using (Aes aes = CreateCipher(purpose))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(all, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform dec = aes.CreateDecryptor())
                {
                    byte[] plain = dec.TransformFinalBlock(all, iv.Length, all.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
