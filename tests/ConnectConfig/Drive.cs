using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ConnectConfig;

namespace Tests.ConnectConfig
{
    /// <summary>
    /// Drives ConfigForm and the dialogs it opens from the tests: private fields, menu items, and
    /// the modal dialogs the code under test waits on.
    /// </summary>
    static class Drive
    {
        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        public static void Click(ConfigForm form, string menuItem)
        {
            Field<ToolStripMenuItem>(form, menuItem).PerformClick();
        }

        // Runs act once on the first visible T that opens (the modal dialog the caller waits on).
        public static void WhenOpen<T>(Action<T> act, Func<T, bool> match = null) where T : Form
        {
            WhenOpen(f => f is T && (match == null || match((T)f)), f => act((T)f));
        }

        // Runs act once on the first visible form that matches.
        public static void WhenOpen(Func<Form, bool> match, Action<Form> act)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && match(x));
                if (f != null)
                {
                    timer.Dispose();
                    act(f);
                }
            };
            timer.Start();
        }

        public static string SelectedNode(ConfigForm form)
        {
            return Field<TreeView>(form, "m_tree").SelectedNode.Text;
        }

        public static string OpenFile(ConfigForm form)
        {
            return Field<string>(form, "m_filename");
        }

        public static XElement Provider(string file, string name)
        {
            return XDocument.Load(file).Descendants("Provider").Single(p => (string)p.Attribute("name") == name);
        }

        public static XElement Props(string file, string name)
        {
            return Provider(file, name).Element("ProviderConfig").Element("Properties");
        }

        public static string[] Includes(string file)
        {
            return XDocument.Load(file).Root.Elements("Include").Select(i => (string)i.Attribute("file")).ToArray();
        }
    }
}
