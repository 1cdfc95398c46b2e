/*
 * Tree node holding a list of FIX connector field entries, registered with the model by OnInit.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
namespace ConnectConfig
{
	public partial class ConfigModel
	{
		public partial class FIXConnectorFields : TreeEntry
		{
			public override string GetTreeDescription()
			{
				return "FIX Connector Data Set Fields";
			}

			private List<FIXConnectorField> m_fields = new List<FIXConnectorField>();

			public FIXConnectorFields(ConfigModel model)
				: base("Fields", 1)
			{
				m_configModel = model;
				m_fields = new List<FIXConnectorField>();
			}
			internal override void OnInit()
			{
				// Each held field is reported to the model with this node as its parent.
				foreach (FIXConnectorField field in m_fields)
				{
					m_configModel.NotifyAdded(field, this);
				}
			}

			/// <summary>
			/// Removes the field from the list only; no model notification is made here.
			/// </summary>
			public void Remove(FIXConnectorField fld)
			{
				m_fields.Remove(fld);
			}
		}
	}
}
