/*
 * Fills the about dialog's caption, labels and logo from the executing assembly's attributes,
 * which the three properties below read anew on every call.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ConnectConfig
{
    /// <summary>
    /// Help/About: shows the program's name, version and copyright, read from the assembly
    /// attributes of AssemblyInfo.cs.
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            // Must run first, because it creates the labels and picture box that the following
            // lines fill.
            InitializeComponent();

            this.Text = String.Format("About {0}", AssemblyTitle);
            this.labelProductName.Text = AssemblyTitle;
            this.labelVersion.Text = String.Format("Version {0}", AssemblyVersion);
            this.labelCopyright.Text = AssemblyCopyright;
            this.logoPictureBox.Image = ConnectConfig.Properties.Resources.Tools.ToBitmap();
        }

        #region Assembly Attribute Accessors

        /// <summary>
        /// The AssemblyTitle attribute, or the assembly's file name when there is none.
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                // Only the first title attribute is used; an empty title falls through to the file
                // name, so an assembly at C:\App\Foo.exe shows as Foo.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location);
            }
        }

        public string AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        #endregion
    }
}
