using ConnectConfigLib;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ConnectConfig
{
	/// <summary>
	/// Provides a folder chooser editor for properties that point to a directory in the file system.
	/// To use this class, add an attribute with the qualified class name to the property descriptor.
	/// E.g., [Editor(typeof(ConnectConfig.PGDirectoryChooser), typeof(UITypeEditor))]
	/// </summary>
	class PGDirectoryChooser : UITypeEditor
	{
		/// <summary>
		/// The fields hold the state of the latest edit only, and EditValue refills them on each
		/// call before DoBrowse reads them.
		/// </summary>
		ConfigModel m_model = null;
		string m_configFilename = null;
		string m_value = null;
		object m_editTarget = null;
		string m_editTargetName = null;
		PropertyGrid m_propGrid = null;
		bool m_convertRelative = true;

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}


		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService edSvc = null;

			if (provider != null)
			{
				edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			}

			PropertyDescriptor descriptor = context.PropertyDescriptor;
			if (descriptor != null)
			{
				m_editTarget = context.Instance;
				m_editTargetName = descriptor.Name;
			}

			// Get the property grid control associated with this editor instance.
			// Check for our special TreeEntry control. If it does not exist, look for a regular propery grid
			ConfigModel.TreeEntry entry = context.Instance as ConfigModel.TreeEntry;
			Control ctrl = null;
			if (entry != null && entry.GetConfigModel() != null)
			{
				m_model = entry.GetConfigModel();
				m_configFilename = entry.GetConfigModel().Filename;
				ctrl = entry.GetConfigModel().GetControl();
				m_propGrid = ctrl as PropertyGrid;
				m_convertRelative = entry.FileBrowserConvertRelative();
			}
			
			// Launch the actual editor if it could be found. If not, return the value unmodified (no edit)
			if (edSvc != null && ctrl != null)
			{
				m_value = value as string;
				DoBrowse();
				value = m_value;
			}
			return value;
		}


		private string GetFullFilename()
		{
			if (m_value == null)
			{
				m_value = "";
			}
			// With a config file name and relative conversion on, the stored value is resolved
			// against that file; otherwise it is taken as a path under the user "config"
			// directory.
			string initDir = (m_configFilename != null && m_configFilename.Length > 0 && m_convertRelative)
				? Connect.FindRelativeConfig(m_configFilename, m_value)
				: System.IO.Path.Combine(System.IO.Path.Combine(Connect.GetClientUserDir(), "config"), m_value);
			return initDir;
		}


		private void DoBrowse()
		{
			using (FolderBrowserDialog browse = new FolderBrowserDialog())
			{
				browse.Description = "Choose Directory for " + m_editTargetName + " Property";
				browse.SelectedPath = GetFullFilename();
				if (browse.ShowDialog() == DialogResult.OK)
				{
					m_value = browse.SelectedPath;

					// If the property editor is configured to convert the selected directory,
					// keep the result absolute unless it is located directly in the directory
					// containing the config file, in which case only the relative part is kept.
					if (m_convertRelative)
					{
						// The trailing backslash keeps a sibling such as "C:\cfgOld" from matching
						// "C:\cfg" as a prefix.
						string cfgdir = System.IO.Path.GetDirectoryName(m_configFilename) + @"\";
						// Only a folder directly inside the config file's directory is shortened,
						// e.g. "C:\cfg\logs" becomes "logs" while "C:\cfg\a\logs" stays absolute.
						if (cfgdir.Length > 1 && m_value.StartsWith(cfgdir)
							&& System.IO.Path.GetDirectoryName(m_value) == System.IO.Path.GetDirectoryName(m_configFilename))
						{
							m_value = m_value.Substring(cfgdir.Length);
						}
					}

					// The property is also written through reflection here, so the grid and the
					// model's modified flag update at once rather than only when EditValue
					// returns.
					if (m_editTarget != null && m_editTargetName != null)
					{
						System.Type eTargetType = m_editTarget.GetType();
						System.Reflection.PropertyInfo info = eTargetType.GetProperty(m_editTargetName);
						info.SetValue(m_editTarget, m_value, null);
						if (m_propGrid != null)
						{
							m_propGrid.Refresh();
						}
						if (m_model != null)
						{
							m_model.SetModified();
						}
					}
				}
			}
		}
	}
}
