/*
 * Supplies property-grid helpers for the configuration editor. PGExternalFileEditor edits a string
 * property that names a file: it picks a file through a dialog, can store the name relative to the
 * config file's folder, writes it back by reflection and marks the model modified, or opens the
 * file in a text editor. PropertySorter filters and orders the properties a grid shows, using
 * PropertyOrderAttribute, AdvancedAttribute and OrderedProperty. PropertyGridEx lets code set the
 * description pane height, RecentDocMgr keeps a recent-files list in a menu and the user's
 * registry, and SolidSplitter makes a SplitContainer follow the mouse during a drag.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ConnectConfigLib;

namespace ConnectConfig
{
    /// <summary>
    /// EditValue stores the edit context in these fields before it shows any menu. The menu
    /// handlers run later and read the target, model and current value from these fields, not from
    /// parameters.
    /// </summary>
    internal class PGExternalFileEditor : UITypeEditor
    {
        ConfigModel m_model = null;
        string m_configFilename = null;
        bool m_convertRelative = true;
        string m_value = null;
        object m_editTarget = null;
        string m_editTargetName = null;
        System.Windows.Forms.PropertyGrid m_propGrid = null;

        public static string TextEditor
        {
            get { return m_textEditor; }
            set { m_textEditor = value; }
        }

        /// <summary>
        /// Default program for "Edit file...". TextEditor is static, so replacing it affects every
        /// editor instance.
        /// </summary>
        private static string m_textEditor = "notepad.exe";

        override public UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button, and clicking that button calls
            // EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = null;
            if (provider != null)
            {
                edSvc = provider.GetService(
                    typeof(System.Windows.Forms.Design.IWindowsFormsEditorService)) as System.Windows.Forms.Design.IWindowsFormsEditorService;
            }

            PropertyDescriptor pd = context.PropertyDescriptor;
            if (pd != null)
            {
                // Only the target object and the property name are recorded here. DoBrowse later
                // uses them to write the chosen value back through reflection.
                m_editTarget = context.Instance;
                m_editTargetName = pd.Name;
            }

            ConfigModel.TreeEntry treeEntry = context.Instance as ConfigModel.TreeEntry;
            System.Windows.Forms.Control ctrl = null;
            // The model, filename, grid control and relative-path flag come only from a
            // ConfigModel.TreeEntry instance. For any other instance these fields keep their
            // defaults or the values from an earlier call.
            if (treeEntry!=null && treeEntry.GetConfigModel()!=null)
            {
                m_model = treeEntry.GetConfigModel();
                m_configFilename = treeEntry.GetConfigModel().Filename;
                ctrl = treeEntry.GetConfigModel().GetControl();
                m_propGrid = ctrl as System.Windows.Forms.PropertyGrid;
                m_convertRelative = treeEntry.FileBrowserConvertRelative();
            }

            // Without an editor service, or without a control to anchor the menu, the value is
            // returned unchanged.
            if (edSvc != null && ctrl != null)
            {
                m_value = value as string;
                // An empty value has no file to edit, so the file dialog opens at once and no menu
                // is shown.
                if (m_value == null || m_value.Length == 0)
                {
                    DoBrowse();
                }
                else
                {
                    System.Windows.Forms.ContextMenu cm = new System.Windows.Forms.ContextMenu();
                    cm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                        new System.Windows.Forms.MenuItem("Browse...", new EventHandler(OnBrowseClick)),
                        new System.Windows.Forms.MenuItem("Edit file...", new EventHandler(OnEditClick))
                    });
                    // The menu appears at the current cursor position, converted to the control's
                    // client coordinates.
                    cm.Show(ctrl, ctrl.PointToClient(System.Windows.Forms.Cursor.Position));
                }
                // When the dialog ran directly, m_value already holds the chosen name (possibly
                // relative), so the grid receives it here. In the menu case, OnBrowseClick also
                // writes the property through reflection.
                value = m_value;
            }
            return value;
        }

        /// <summary>
        /// Resolves m_value to an absolute path. When a config filename is known and relative
        /// conversion is on, the path is resolved with Connect.FindRelativeConfig. Otherwise it
        /// goes under the config folder of the client user directory. For example, with conversion
        /// off and value "a.xml" the result is &lt;user dir&gt;\config\a.xml; an empty value yields
        /// the config folder itself.
        /// </summary>
        private string GetFullFilename()
        {
            if (m_value == null) m_value = "";
            string path = null;
            if (m_configFilename != null && m_configFilename.Length > 0 && m_convertRelative)
            {
                path = Connect.FindRelativeConfig(m_configFilename, m_value);
            }
            else
            {
                path = System.IO.Path.Combine(
                    System.IO.Path.Combine(Connect.GetClientUserDir(), "config"), m_value);                
            }
            return path;
        }

        private void OnBrowseClick(object sender, EventArgs args)
        {
            DoBrowse();
        }

        private void DoBrowse()
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Title = "Choose File for "+m_editTargetName+" Property";
            // With an existing value, the dialog opens in that file's folder with its name
            // preselected. Otherwise it opens in the folder that GetFullFilename returns for an
            // empty value.
            if (m_value!=null && m_value.Length>0)
            {
                string absPath = GetFullFilename();
                dialog.FileName = System.IO.Path.GetFileName(absPath);
                dialog.InitialDirectory = System.IO.Path.GetDirectoryName(absPath);
            }
            else
            {
                dialog.InitialDirectory = GetFullFilename();
            }
            if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog())
            {
                m_value = dialog.FileName;

                // A chosen file is stored relative only when it lies directly in the config file's
                // own folder. For example, with config C:\cfg\client.xml, choosing C:\cfg\prov.xml
                // stores "prov.xml", while C:\cfg\sub\prov.xml is kept whole.
                if (m_convertRelative)
                {
                    string configDir = System.IO.Path.GetDirectoryName(m_configFilename) + "\\";
                    // A config filename without a directory part gives the bare separator "\",
                    // which has length 1; this check rules that case out.
                    if (configDir.Length>1 &&
                        m_value.StartsWith(configDir) &&
                        System.IO.Path.GetDirectoryName(m_value)==System.IO.Path.GetDirectoryName(m_configFilename) )
                    {
                        m_value = m_value.Substring( configDir.Length );
                    }
                }

                if (m_editTarget != null && m_editTargetName != null)
                {
                    // The property the grid named is set on the edit target by reflection. The
                    // grid is then refreshed to show the new value, and the model is flagged as
                    // modified.
                    m_editTarget.GetType().GetProperty(m_editTargetName).SetValue(m_editTarget, m_value, null);
                    if (m_propGrid != null)
                    {
                        m_propGrid.Refresh();
                    }
                    if (m_model!=null)
                    {
                        m_model.SetModified();
                    }
                }
            }
        }

        private void OnEditClick(object sender, EventArgs args)
        {
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo.FileName = TextEditor;
            // The full path is quoted so that a path containing spaces reaches the editor as one
            // argument.
            proc.StartInfo.Arguments = "\"" + GetFullFilename() + "\"";
            try
            {
                // If the editor fails to start, a warning box reports it instead of letting the
                // exception leave the menu handler.
                proc.Start();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Unable to start text editor process [" + TextEditor + "]: " + e.Message,
                    "Configuration Editor", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
    }


    #region Open Source propertygrid DescriptionAreaHeight

    /// <summary>
    /// Searches the grid's child controls to find the description pane and the property list, so
    /// that the pane's height can be read and set.
    /// </summary>
    class PropertyGridEx : System.Windows.Forms.PropertyGrid 
    {

		Type docCommentType;
		System.Windows.Forms.Control docComment;
		System.Windows.Forms.Control propertyGridView;

		public PropertyGridEx() {
			// Child controls are matched by their runtime type name, because these types are
			// internal to the grid.
			foreach (System.Windows.Forms.Control ctrl in this.Controls) {
				Type ctrlType = ctrl.GetType();
				if (ctrlType.Name == "DocComment") {
					this.docCommentType = ctrlType;
					this.docComment = ctrl;
					// Setting the private userSized field on the pane's base type marks the pane
					// as user-sized. The grid's own layout then keeps the height set through
					// DescriptionAreaHeight.
					docCommentType.BaseType.GetField("userSized",	System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance ).SetValue(docComment, true);
					}
				else if (ctrlType.Name == "PropertyGridView") {
					this.propertyGridView = ctrl;
				}
				// Mono has no DocComment: its description pane is a Panel docked at the bottom.
				else if (ctrl is System.Windows.Forms.Panel && ctrl.Dock == System.Windows.Forms.DockStyle.Bottom) {
					this.docComment = ctrl;
				}
			}
		}

		public int DescriptionAreaHeight {
			get { 
				return docComment.Height; 
			}
			set {
				// The pane grows upward by dy while the grid view shrinks by dy. The change is
				// applied only if the pane's top stays below the grid view's top.
				// Under Mono the docked pane is sized alone and the dock layout places the rest.
				if (propertyGridView == null) { docComment.Height = value; return; }
				// For example, changing the height from 50 to 80 gives dy = 30. With pane top 300
				// and grid-view top 0, the check 270 > 0 passes: the pane moves to top 270 with
				// height 80, and the grid view loses 30.
				int dy = value - docComment.Height;
				if (docComment.Top - dy > propertyGridView.Top) {
					docComment.Height = value;
					docComment.Top -= dy;
					propertyGridView.Height -= dy;
					this.Refresh();
				}
			}
		}
	}
#endregion

#region Ordered/sorted PropertyGrid
    /// <summary>
    /// Custom attribute to allow ordering properties for the PropertyGrid
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        private int order;

        public PropertyOrderAttribute(int order)
        {
            this.order = order;
        }

        public int Order
        {
            get { return order; }
        }

    }

    /// <summary>
    /// Custom attribute to designate "for experts only" properties
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AdvancedAttribute : Attribute
    {
    }

    /// <summary>
    /// ordered property class for sorting
    /// </summary>
    class OrderedProperty : IComparable<OrderedProperty>
    {
        PropertyDescriptor propDesc;

        public OrderedProperty( string name, int order, PropertyDescriptor propDesc)
        {
            Name = name;
            Order = order;
            this.propDesc = propDesc;
        }
        /// <summary>
        /// property name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Use this for ordering when using the custom attribute.
        /// Set to some value that depends on the OrderAttribute.
        /// </summary>
        int Order { get; set; }

        public PropertyDescriptor PropDesc
        {
            get => propDesc;
        }

        #region IComparable<OrderedProperty> Members

        /// <summary>
        /// Sorts by Order ascending and breaks ties by Name using culture-sensitive comparison. For
        /// example, (B,1), (A,1), (C,0) sort to C, A, B.
        /// </summary>
        public int CompareTo(OrderedProperty other)
        {
            if (Order == other.Order)
            {
                return Name.CompareTo(other.Name);
            }
            return Order - other.Order;
        }

        #endregion

    }

    /// <summary>
    /// A custom property sorter that you can attach to PropertyGrid converters
    /// to sort a single object with that converter
    /// </summary>
    public class PropertySorter : ExpandableObjectConverter
    {

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Collects the value's properties and drops those marked AdvancedAttribute unless Advanced
        /// is on. It sorts the rest by order, then by name, and returns them as a collection in
        /// that sequence.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            /////////////////////////////////
            // Only advanced properties?
            List<OrderedProperty> orderedProps = new List<OrderedProperty>();
            foreach (PropertyDescriptor propDesc in TypeDescriptor.GetProperties(value, attributes))
            {
                bool isAdvanced = propDesc.Attributes[typeof(AdvancedAttribute)] != null;
                // Advanced is static, so switching it changes what every grid using this converter
                // shows on its next property query.
                if (Advanced || !isAdvanced )
                {
                    // Properties without PropertyOrderAttribute get int.MaxValue. They therefore
                    // sort after those with an order of zero or more, and among themselves by
                    // name.
                    int order = int.MaxValue;
                    Attribute attr = propDesc.Attributes[typeof(PropertyOrderAttribute)];
                    if (attr != null)
                    {
                        order = ((PropertyOrderAttribute)attr).Order;
                    }
                    OrderedProperty orderedProp = new OrderedProperty(propDesc.Name, order, propDesc);
                    orderedProps.Add(orderedProp);
                }
            }
            orderedProps.Sort();

            /////////////////////////////////
            // Build sorted lists of property names and descriptors
            List<string> sortOrder = new List<string>();
            foreach (OrderedProperty orderedProp in orderedProps )
            {
                sortOrder.Add(orderedProp.Name);
            }
            List<PropertyDescriptor> propDescList = new List<PropertyDescriptor>();
            foreach (OrderedProperty orderedProp in orderedProps)
            {
                propDescList.Add(orderedProp.PropDesc);
            }

            // Sort(string[]) places the named properties in the given order. The name list matches
            // the sorted OrderedProperty sequence, so that sequence is kept.
            var propsInternal = new PropertyDescriptorCollection(propDescList.ToArray());

            /////////////////////////////////
            // Convert standard list to PropertyDescriptorCollection in the sorted order.
            PropertyDescriptorCollection pdColl = propsInternal.Sort(sortOrder.ToArray());
            return pdColl;

        }
        // A value showing whether we are in Advanced mode
        public static bool Advanced { get; set; }
    }

#endregion

/// <summary>
/// Wraps the shell call that adds a file to the user's recent documents. SHARD_PATH marks the
/// argument as a path string.
/// </summary>
public class ShellWrap
    {
        // http://www.pinvoke.net/default.aspx/shell32/SHAddToRecentDocs.html
        public const int SHARD_PATH = 2;

        [DllImport("Shell32.dll", SetLastError = false)]
        public static extern void SHAddToRecentDocs(int flags, string file);
    }

    /// <summary>
    /// Keeps up to m_recentItemsLimit (eight) recent paths and shows them numbered after the menu's
    /// own items. It stores them in the current user's registry under the given key, as values
    /// named "0", "1" and so on. Passing docMgrShare makes two managers use one list object.
    /// </summary>
    public class RecentDocMgr
    {
        //http://stackoverflow.com/questions/4226657/most-recently-used-files-list-with-net

        ToolStripMenuItem m_menu;
        /// <summary>
        /// Item count of the menu at construction. UpdateMenu removes everything past this count,
        /// so the menu's own items survive.
        /// </summary>
        int m_originalMenuLength;

        public delegate void LoadFileDelegate(string filename);
        LoadFileDelegate m_loadFileDelegate;
        string m_regKeyName;

        List<string> m_recentItems = new List<string>();
        int m_recentItemsLimit = 8;

        public RecentDocMgr(ToolStripMenuItem menu, LoadFileDelegate loadFileDelegate, string regKeyName, RecentDocMgr docMgrShare=null)
        {
            m_menu = menu;
            m_loadFileDelegate = loadFileDelegate;
            m_regKeyName = regKeyName;

            // MenuShare allows multiple menus (e.g., the main window and the wizard) to share the same recent files
            if (docMgrShare!=null)
            {
                // The list object itself is shared. LoadItems below then clears and refills that
                // shared list from this manager's own key.
                m_recentItems = docMgrShare.m_recentItems;
            }

            // This count must be read before LoadItems adds recent entries to the menu.
            m_originalMenuLength = m_menu.DropDownItems.Count;
            LoadItems();
        }

        /// <summary>
        /// Matches use string.CompareTo, so paths that differ only in case become separate entries.
        /// For example, [a,b,c] with c becomes [c,a,b]. Passing a leaves everything unchanged,
        /// including the registry and the shell list. A new path added to a full list of eight
        /// pushes out the last entry.
        /// </summary>
        public void SetRecent(string path)
        {
            // Move a recent file to the top of the list, and place a limit on the number of recent ones that we keep
            // Move it to top of list if already exists
            if (m_recentItems.Count > 0 && m_recentItems[0].CompareTo(path) == 0)
            {
                return;
            }
            // The loop starts at 1 because index 0 was already checked above. Only the first match
            // is removed.
            for (int i = 1; i < m_recentItems.Count; i++)
            {
                if (m_recentItems[i].CompareTo(path) == 0)
                {
                    m_recentItems.RemoveAt(i);
                    break;
                }
            }
            m_recentItems.Insert(0, path);

            //Limit number to keep
            while (m_recentItems.Count > m_recentItemsLimit)
            {
                m_recentItems.RemoveAt(m_recentItems.Count - 1);
            }

            // After the list changes, the menu is rebuilt, the registry is rewritten, and the
            // shell recent-documents list is told.
            UpdateMenu();
            SaveItems();

            ShellWrap.SHAddToRecentDocs(ShellWrap.SHARD_PATH, path);
        }

        private void UpdateMenu()
        {
            while (m_menu.DropDownItems.Count > m_originalMenuLength)
            {
                m_menu.DropDownItems.RemoveAt(m_menu.DropDownItems.Count - 1);
            }

            if (m_recentItems.Count > 0)
            {
                // A separator is added only when the menu has items of its own to separate the
                // recent entries from.
                if (m_originalMenuLength > 0)
                {
                    m_menu.DropDownItems.Add(new ToolStripSeparator());
                }
                for (int i = 0; i < m_recentItems.Count; i++)
                {
                    string file = m_recentItems[i];
                    ToolStripItem menuItem = new ToolStripMenuItem(
                        (i + 1).ToString() + " " + file);
                    // Each handler captures the file string declared inside the loop, so each item
                    // loads exactly the path it shows.
                    menuItem.Click += new EventHandler((sender, e) => {
                        m_loadFileDelegate(file);
                    });
                    m_menu.DropDownItems.Add(menuItem);
                }
            }
        }

        /// <summary>
        /// Reads values "0", "1", and so on until one is missing or the limit is reached. A missing
        /// key leaves the list empty.
        /// </summary>
        private void LoadItems()
        {
            m_recentItems.Clear();
            using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(m_regKeyName, false))
            {
                if (rk != null)
                {
                    for (int i = 0; i < m_recentItemsLimit; i++)
                    {
                        object val = rk.GetValue(i.ToString());
                        if (val == null)
                        {
                            break;
                        }
                        string s = val.ToString();
                        m_recentItems.Add(s);
                    }
                }
            }

            UpdateMenu();
        }

        private void SaveItems()
        {
            // Creates the key if it is absent, then writes each entry as a string value named by
            // its index.
            using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(m_regKeyName, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                for (int i = 0; i < m_recentItems.Count; i++)
                {
                    rk.SetValue(i.ToString(), m_recentItems[i]);
                }
            }
        }
    }

    /// <summary>
    /// Makes the splitter move with the mouse. A press marks the container fixed, so its own drag
    /// handling stops. While the left button is held, mouse moves set SplitterDistance directly,
    /// and a release clears the flag.
    /// </summary>
    class SolidSplitter
    {
        public static void Hook(System.Windows.Forms.SplitContainer splitter)
        {
            splitter.MouseDown += new System.Windows.Forms.MouseEventHandler(OnSplitterMouseDown);
            splitter.MouseUp += new System.Windows.Forms.MouseEventHandler(OnSplitterMouseUp);
            splitter.MouseMove += new System.Windows.Forms.MouseEventHandler(OnSplitterMouseMove);
        }

        public static void OnSplitterMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.SplitContainer split = (System.Windows.Forms.SplitContainer)sender;
            // IsSplitterFixed also serves as the "drag in progress" flag that OnSplitterMouseMove
            // checks.
            split.IsSplitterFixed = true;
        }

        public static void OnSplitterMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.SplitContainer split = (System.Windows.Forms.SplitContainer)sender;
            split.IsSplitterFixed = false;
        }

        public static void OnSplitterMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.SplitContainer splitter = (System.Windows.Forms.SplitContainer)sender;
            if (splitter.IsSplitterFixed)
            {
                if (e.Button.Equals(System.Windows.Forms.MouseButtons.Left))
                {
                    if (splitter.Orientation.Equals(System.Windows.Forms.Orientation.Vertical))
                    {
                        // Positions at or beyond the edges are ignored. For example, with width
                        // 400 only X values from 1 to 399 move the splitter.
                        if (e.X > 0 && e.X < splitter.Width)
                        {
                            splitter.SplitterDistance = e.X;
                            splitter.Refresh();
                        }
                    }
                    else
                    {
                        if (e.Y > 0 && e.Y < splitter.Height)
                        {
                            splitter.SplitterDistance = e.Y;
                            splitter.Refresh();
                        }
                    }
                }
                else
                {
                    // A move with the left button up while the flag is still set means the button
                    // was released outside, so the drag ends here.
                    splitter.IsSplitterFixed = false; //Reset on mouse up someplace else
                }
            }
        }
    }
}
