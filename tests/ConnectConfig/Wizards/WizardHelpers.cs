/*
 * Two disposable fixtures for the wizard tests. ClientFolder copies the sample folder tree that
 * sits beside the calling test's source file into a temporary folder, makes sure its config
 * subfolder exists, and points CONNECT_CLIENT_USER_DIR at it; Dispose restores the earlier value
 * and deletes the copy. MessageBoxes polls the open forms on a WinForms timer, recording and
 * closing every message box, so code under test that shows one can carry on. Tests create one of
 * each and dispose them when they end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;
using ConnectConfig;

namespace Tests.ConnectConfig.Wizards
{
    /// <summary>
    /// A fresh copy of ClientDir (client.xml, its include feeds\client_feeds.xml with rfa.cfg, the
    /// client_*.xml beside it, logs\), or an empty config folder, named by CONNECT_CLIENT_USER_DIR,
    /// the setting Connect reads.
    /// </summary>
    sealed class ClientFolder : IDisposable
    {
        /// <summary>
        /// A GUID makes each instance's folder unique.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "cc-client-" + Guid.NewGuid());
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the value from before
        /// this fixture set it, and Dispose puts that back.
        /// </summary>
        readonly string m_old = Environment.GetEnvironmentVariable("CONNECT_CLIENT_USER_DIR");

        /// <summary>
        /// source is filled with the calling file's path, so ClientDir is looked up next to the
        /// test file that creates the folder; with sample false only an empty config folder is
        /// made.
        /// </summary>
        public ClientFolder(bool sample = true, [CallerFilePath] string source = "")
        {
            if (sample)
            {
                Copy(Path.Combine(Path.GetDirectoryName(source), "ClientDir"), Dir);
            }
            // Config("") yields Dir\config, created in both cases so the tool always has a config
            // folder to write into.
            Directory.CreateDirectory(Config(""));
            Environment.SetEnvironmentVariable("CONNECT_CLIENT_USER_DIR", Dir);
        }

        /// <summary>
        /// Copies files first, then recurses into each subfolder; File.Copy would throw on an
        /// existing target, but the target folder is new.
        /// </summary>
        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
            }
        }

        public string Config(string name)
        {
            return Path.Combine(Dir, "config", name);
        }

        public void Dispose()
        {
            // The variable is restored before the recursive delete, so a failing delete still
            // leaves the environment as it was found.
            Environment.SetEnvironmentVariable("CONNECT_CLIENT_USER_DIR", m_old);
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// Closes every message box that opens while it lives and keeps its text.
    /// </summary>
    sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        /// <summary>
        /// A WinForms timer ticks on the UI thread's message loop, including the loop a modal
        /// dialog runs, so it can close boxes while the code under test waits on one.
        /// </summary>
        readonly Timer m_timer = new Timer { Interval = 100 };

        public MessageBoxes()
        {
            m_timer.Tick += (s, e) =>
            {
                // Boxes are matched by runtime type name, and ToList copies the set first because
                // closing a form removes it from OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    // The box text is read from its private field before the box is closed.
                    Texts.Add(Drive.Field<string>(box, "msgbox_text"));
                    box.Close();
                }
            };
            m_timer.Start();
        }

        public void Dispose()
        {
            // Stopping the timer ends the capture; Texts keeps what was collected for asserts made
            // afterwards.
            m_timer.Dispose();
        }
    }
}
