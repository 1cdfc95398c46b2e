/*
 * Tree node that owns one DataCollectionTasks child and passes all XML reading and writing to it.
 * OnInit creates the child and must run before WriteXml or ReadXml use m_tasks.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
namespace ConnectConfig
{
	public partial class ConfigModel
	{
		[TypeConverter(typeof(PropertySorter))]
		public class DataCollector : TreeEntry
		{
			private ConfigModel.DataCollectionTasks m_tasks;
			public override string GetTreeDescription()
			{
				return "Data Collector";
			}

			public DataCollector(ConfigModel model)
				: base("DataCollector", 199)
			{
				m_configModel = model;
			}
			/// <summary>
			/// The null check creates and registers the tasks node only once, however often OnInit
			/// runs.
			/// </summary>
			internal override void OnInit()
			{
				if (m_tasks == null)
				{
					m_tasks = new ConfigModel.DataCollectionTasks(m_configModel);
					m_configModel.NotifyAdded(m_tasks, this);
				}
			}

			public override void SetNewItemDefaults()
			{
			}

			/// <summary>
			/// Writes no attributes of its own; all content comes from the tasks node.
			/// </summary>
			public override void WriteXml(System.Xml.XmlWriter writer)
			{
				m_tasks.WriteXml(writer);
			}

			/// <summary>
			/// Consumes children up to its own end tag, passing DataCollectionTasks to the tasks
			/// node and skipping any other child or unread remainder.
			/// </summary>
			public override void ReadXml(System.Xml.XmlReader reader, ref bool readEnd)
			{
				string containingElementName = reader.Name;
				while (reader.Read())
				{
					if (System.Xml.XmlNodeType.EndElement == reader.NodeType &&
						reader.Name == containingElementName)
					{
						readEnd = false;
						break;
					}

					if (System.Xml.XmlNodeType.Element == reader.NodeType)
					{
						bool childReadEnd = !reader.IsEmptyElement;
						switch (reader.Name)
						{
							case "DataCollectionTasks":
                m_tasks.ReadXml(reader, ref childReadEnd);
                break;

						}

						if (childReadEnd) XmlHelpers.SkipToEndElement(reader);
					}
				}
			}
		}
	}
}
