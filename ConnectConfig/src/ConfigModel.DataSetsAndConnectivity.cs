/*
 * Models the data-flow part of a Cache Host configuration as editable tree entries and reads and
 * writes it as XML, and declares the Cache Host's connectivity and housekeeping settings with
 * their editor metadata. A DataSets container owns DataSet items. Each DataSet holds a single
 * FlowMapping, created in OnInit, which in turn owns FieldMapping items; MappingDefs holds
 * MappingDef items the same way. Writing walks down this ownership chain and emits one element per
 * item, and reading mirrors it: each ReadXml takes its attributes first, then child elements up to
 * the end tag of the element it started on. New children are reported to the model through
 * NotifyAdded, and children keep a reference to their parent so they can remove themselves from
 * its list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace ConnectConfig
{
	//
	// ConfigModel data structures for DataFlow configuration, as represented within the CacheHost tree branch
	//
	public partial class ConfigModel
	{
		public partial class CacheHostDataFlow : ConfigModel.TreeEntry
		{
			//
			// DataSet data structure
			//
			[TypeConverter(typeof(PropertySorter))]
			class DataSet : ConfigModel.TreeEntry
			{
				//
				// Flow mappings which apply to DataSet
				//
				[TypeConverter(typeof(PropertySorter))]
				public class FlowMapping : ConfigModel.TreeEntry
				{
					// Properties
					public override string GetTreeDescription() { return "Flow mapping"; }

					/// <summary>
					/// Always written on save, even when empty, so a saved mapping carries an
					/// extends attribute whether or not it builds on a definition.
					/// </summary>
					[Description("Name of the flow mapping definition defining the fields on which this flow mapping is based (optional). Additional fields may be mapped by defining them directly within this flow mapping.")]
					[DefaultValue("")]
					public string Extends { get; set; }

					/// <summary>
					/// Field mappings in document order; WriteXml emits them in this order, and
					/// both AddSubItem and ReadXml append to the end.
					/// </summary>
					private List<DataSet.FieldMapping> m_items = new List<DataSet.FieldMapping>();
					/// <summary>
					/// Owning data set, kept alongside the list of children.
					/// </summary>
					private DataSet m_parent;

					// Lifecycle
					public FlowMapping(ConfigModel model, DataSet parent) : base("FlowMapping", 1) { m_configModel = model; m_parent = parent; }
					/// <summary>
					/// Reports every field mapping already in the list to the model, so entries
					/// that existed before initialisation also get registered under this node.
					/// </summary>
					internal override void OnInit()
					{
						foreach (var item in m_items) { m_configModel.NotifyAdded(item, this); }
					}
					/// <summary>
					/// A data set's flow mapping cannot be deleted from the tree on its own; only
					/// its field mappings come and go.
					/// </summary>
					public override bool IsDeleteSupported() { return false; }
					public override string[] GetAddItemTypes() { return new string[] { "Field Mapping" }; }
					/// <summary>
					/// The type argument is not examined, because GetAddItemTypes offers only one
					/// kind of child. The new item is built with the model that was passed in, but
					/// it is announced through this entry's own m_configModel.
					/// </summary>
					public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
					{
						// Add to parent
						DataSet.FieldMapping newItem = new DataSet.FieldMapping(model, this);
						m_items.Add(newItem);
						m_configModel.NotifyAdded(newItem, this);
						return newItem;
					}
					/// <summary>
					/// Called by FieldMapping.RemoveAndReturnParent. Removing an item that is not
					/// in the list leaves the list unchanged.
					/// </summary>
					public void Remove(DataSet.FieldMapping item) { m_items.Remove(item); }

					// Serialize
					public override void WriteXml(XmlWriter writer)
					{
						// Attributes
						writer.WriteAttributeString("extends", Extends);

						// Children
						if (m_items.Count > 0) foreach(DataSet.FieldMapping item in m_items)
						{
							// Each field mapping gets its own FieldMapping element; the child
							// writes only its attributes and content inside it.
							writer.WriteStartElement("FieldMapping");
							item.WriteXml(writer);
							writer.WriteEndElement();
						}
					}
					/// <summary>
					/// When readEnd is true on entry, the reader sits on a start tag that has
					/// content. This method reads up to the matching end tag, captured in
					/// parentTag, and clears readEnd so the caller does not skip again. When
					/// readEnd is false, as for &lt;FlowMapping/&gt;, only attributes are read and
					/// no children are looked for.
					/// </summary>
					public override void ReadXml(XmlReader reader, ref bool readEnd)
					{
						// Attributes
						XmlHelpers.ReadAttributes(reader, new XmlHelpers.AttributeReadDelegate(this.OnReadAttribute));

						// Children
						if (readEnd)
						{
							// Read into existing node
							string parentTag = reader.Name;
							while (reader.Read())
							{
								// Only an end tag with the same name as the starting element ends
								// the loop. Text, comments and other node types are passed over by
								// the next Read.
								if (XmlNodeType.EndElement == reader.NodeType && reader.Name == parentTag)
								{
									// Tells the caller that this element's end tag has been
									// consumed.
									readEnd = false;
									break;
								}
								else if (XmlNodeType.Element == reader.NodeType)
								{
									// The child's ReadXml clears localReadEnd once it has consumed
									// its own end tag. If it is still true, an end tag remains and
									// SkipToEndElement moves to it here. Empty elements such as
									// <FieldMapping/> start false, so no end tag is expected.
									bool localReadEnd = !reader.IsEmptyElement;
									// FieldMapping is the only child element recognised here.
									if (reader.Name == "FieldMapping")
									{
										// Element <FieldMapping>
										DataSet.FieldMapping newItem = new DataSet.FieldMapping(m_configModel, this);
										newItem.ReadXml(reader, ref localReadEnd);
										// The item is added to the list and announced only after
										// its XML has been read, so the model first sees it fully
										// populated.
										m_items.Add(newItem);
										m_configModel.NotifyAdded(newItem, this);
									}

									// Unknown child elements also reach this point with
									// localReadEnd still true, so SkipToEndElement passes over
									// their content.
									if (localReadEnd) XmlHelpers.SkipToEndElement(reader);
								}
							}
						}
					}
					/// <summary>
					/// Unrecognised attribute names are ignored. A subclass can override this to
					/// handle more names.
					/// </summary>
					protected virtual void OnReadAttribute(string name, string value)
					{
						switch (name)
						{
							// The raw attribute text is stored unchanged, including an empty
							// string.
							case "extends": Extends = value; break;
						}
					}
				}

				[TypeConverter(typeof(PropertySorter))]
				public class FieldMapping : FieldMappingBase
				{
					/// <summary>
					/// The flow mapping whose list holds this field mapping.
					/// </summary>
					private FlowMapping m_parent;
					public FieldMapping(ConfigModel model, FlowMapping parent) : base(model) { m_parent = parent; }
					/// <summary>
					/// Detaches this entry from its flow mapping's list and returns that flow
					/// mapping. The field mapping itself is left intact.
					/// </summary>
					public override TreeEntry RemoveAndReturnParent() { m_parent.Remove(this); return m_parent; }
				}

				//
				// DataSet data structure
				//

				private DataSet.FlowMapping m_flowMapping;
				/// <summary>
				/// Container whose list holds this data set; RemoveAndReturnParent uses it.
				/// </summary>
				private DataSets m_parent;

				// Properties
				public override string GetTreeDescription() { return "A flow data set defines the flow of data within a Cache Host from a shared 'input' cache to a publishing or contribution 'output' cache."; }

				/// <summary>
				/// The setter renames the tree item and then notifies the model, but only when a
				/// model is attached. While a file is loading, the data set is created with an
				/// empty name, and the name attribute then arrives through this setter, which
				/// raises a rename notification.
				/// </summary>
				[PropertyOrder(10)]
				[Description("Unique name for this data set")]
				[DefaultValue("")]
				public string Name { get { return ItemName; } set { SetItemName(value); if (m_configModel != null) m_configModel.NotifyRenamed(this); } }

				[PropertyOrder(20)]
				[Description("Name of source (input) provider. This must be a Shared cache.")]
				[DefaultValue("")]
				public string SourceProvider { get; set; }

				[PropertyOrder(30)]
				[Description("Name of group within source (input) provider, or empty for default group.")]
				[DefaultValue("")]
				public string SourceGroup { get; set; }

				[PropertyOrder(40)]
				[Description("Name of destination (output) provider. This must be a publishing or contribution provider.")]
				[DefaultValue("")]
				public string DestinationProvider { get; set; }

				[PropertyOrder(50)]
				[Description("Name of group within destination (output) provider, or empty for default group.")]
				[DefaultValue("")]
				public string DestinationGroup { get; set; }

				/// <summary>
				/// On save the enum name is passed through XmlHelpers.LowercaseInitial, and on load
				/// it is parsed back with XmlHelpers.ParseEnum. Renaming a member changes the text
				/// stored in files.
				/// </summary>
				public enum EExistingDataAction
				{
					PropagateOnStartup,
					PropagateOnRecordUpdate,
					Ignore
				}

				[PropertyOrder(60)]
				[Description("Behaviour to apply to existing source (input) data, one of:\r\nPropagateOnStartup - copy existing input record data to output records on start-up\r\nPropagateOnRecordUpdate - copy existing input record data (all fields) to output records when input record receives its first update\r\nIgnore - only copy newly-updated fields to output records (ignoring existing fields)")]
				[DefaultValue(EExistingDataAction.Ignore)]
				public EExistingDataAction ExistingDataAction { get; set; }

				/// <summary>
				/// Written on save even when empty, unlike NamePrefix and NameSuffix.
				/// </summary>
				[PropertyOrder(70)]
				[Description("Input record field name containing the name to be used for the output record (optional).\r\nIf no name field is configured then the output record always exists (subject to ExistingDataAction) with the same name as the input record.\r\nSpecifying a name field enables mapping of the output record name from the specified input record field. The value of the name field determines the output record name. If the name field is empty, the record is not mapped to the output.")]
				[DefaultValue("")]
				public string NameField { get; set; }

				[PropertyOrder(80)]
				[Description("Prefix to add to beginning of output record name (optional)")]
				[DefaultValue("")]
				public string NamePrefix { get; set; }

				[PropertyOrder(90)]
				[Description("Suffix to add to end of output record name (optional)")]
				[DefaultValue("")]
				public string NameSuffix { get; set; }

				/// <summary>
				/// Saved only when non-empty. InhibitValue is saved only together with it.
				/// </summary>
				[PropertyOrder(100)]
				[Description("Name of optional inhibit field. When populated with the inhibit value, this suppresses data flow for the record. This can be used to prevent data flow from passing erroneous values to output.")]
				[DefaultValue("")]
				public string InhibitField { get; set; }

				[PropertyOrder(110)]
				[Description("Value of optional inhibit field which should suppress data flow. When the inhibit field populated with the inhibit value, this suppresses data flow for the record. This can be used to prevent data flow from passing erroneous values to output.")]
				[DefaultValue("")]
				public string InhibitValue { get; set; }

				/// <summary>
				/// Written on save only when greater than 0. A saved 0 is therefore simply an
				/// absent attribute, and loading leaves whatever value the property already had.
				/// </summary>
				[PropertyOrder(150)]
				[Description("Data flow group number (from 1 to configured Flow NumGroups) of the group to assign this data set to. If set to 0 (default), the data set will be assigned to a group automatically.")]
				[DefaultValue(0)]
				[Advanced]
				public int Group { get; set; }

				// Lifetime
				public DataSet(string itemName, ConfigModel model, DataSets parent) : base(itemName, 1) { m_configModel = model; m_parent = parent; XmlHelpers.InitDefaultProperties<DataSet>(this); }
				/// <summary>
				/// m_flowMapping exists only once this has run, and a second call does not replace
				/// it. WriteXml skips the FlowMapping element while it is null, but ReadXml calls
				/// into it directly, so it must exist before a FlowMapping child is read.
				/// </summary>
				internal override void OnInit() { if (m_flowMapping == null) { m_flowMapping = new DataSet.FlowMapping(m_configModel, this); m_configModel.NotifyAdded(m_flowMapping, this); } }
				/// <summary>
				/// Detaches this data set from its DataSets container and returns the container.
				/// </summary>
				public override TreeEntry RemoveAndReturnParent() { m_parent.Remove(this); return m_parent; }

				// Serialize
				public override void WriteXml(XmlWriter writer)
				{
					// Attributes
					writer.WriteAttributeString("name", Name);

					// sourceProvider and destinationProvider are always written. The two group
					// names go through XmlHelpers.WriteSetProp instead of being written directly.
					writer.WriteAttributeString("sourceProvider", SourceProvider);
					XmlHelpers.WriteSetProp(writer, "sourceGroup", SourceGroup);
					writer.WriteAttributeString("destinationProvider", DestinationProvider);
					XmlHelpers.WriteSetProp(writer, "destinationGroup", DestinationGroup);

					writer.WriteAttributeString("nameField", NameField);
					// NamePrefix, NameSuffix and InhibitField must be non-null here, because their
					// Length is read directly.
					if (NamePrefix.Length > 0) writer.WriteAttributeString("namePrefix", NamePrefix);
					if (NameSuffix.Length > 0) writer.WriteAttributeString("nameSuffix", NameSuffix);

					// The enum name, for example Ignore, is stored through
					// XmlHelpers.LowercaseInitial; OnReadAttribute reverses this with ParseEnum.
					writer.WriteAttributeString("existingData", XmlHelpers.LowercaseInitial(ExistingDataAction.ToString()));

					// InhibitField and InhibitValue are saved as a pair, only when a field is
					// named. An InhibitValue set without an InhibitField is not saved.
					if (InhibitField.Length > 0)
					{
						writer.WriteAttributeString("inhibitField", InhibitField);
						writer.WriteAttributeString("inhibitValue", InhibitValue);
					}

					// Example: Group 3 is written as group="3", while 0 and negative values write
					// nothing.
					if (Group > 0) writer.WriteAttributeString("group", Group.ToString());

					// Children
					if (m_flowMapping != null)
					{
						// At most one FlowMapping element is written per data set, matching the
						// single m_flowMapping field.
						writer.WriteStartElement("FlowMapping");
						m_flowMapping.WriteXml(writer);
						writer.WriteEndElement();
					}
				}
				/// <summary>
				/// Follows the same readEnd protocol as FlowMapping.ReadXml: attributes first, then
				/// children until the end tag named like the starting element, after which readEnd
				/// is cleared.
				/// </summary>
				public override void ReadXml(XmlReader reader, ref bool readEnd)
				{
					// Attributes
					XmlHelpers.ReadAttributes(reader, new XmlHelpers.AttributeReadDelegate(this.OnReadAttribute));

					// Children
					if (readEnd)
					{
						// Read into existing node
						string parentTag = reader.Name;
						while (reader.Read())
						{
							if (XmlNodeType.EndElement == reader.NodeType && reader.Name == parentTag)
							{
								readEnd = false;
								break;
							}
							else if (XmlNodeType.Element == reader.NodeType)
							{
								bool localReadEnd = !reader.IsEmptyElement;
								// Only FlowMapping is recognised. Its content is read into the
								// existing m_flowMapping instead of a new object, so several
								// FlowMapping elements are all merged into that one mapping.
								if (reader.Name == "FlowMapping")
								{
									// Element <FlowMapping>
									m_flowMapping.ReadXml(reader, ref localReadEnd);
								}

								// Unrecognised children, and recognised ones that have not
								// consumed their end tag, are skipped up to their end tag.
								if (localReadEnd) XmlHelpers.SkipToEndElement(reader);
							}
						}
					}
				}
				/// <summary>
				/// Attribute names are case-sensitive and unknown names are ignored. Each
				/// assignment goes through the property setter, so name also raises a rename
				/// notification.
				/// </summary>
				protected virtual void OnReadAttribute(string name, string value)
				{
					switch (name)
					{
						case "name": Name = value; break;
						case "sourceProvider": SourceProvider = value; break;
						case "sourceGroup": SourceGroup = value; break;
						case "destinationProvider": DestinationProvider = value; break;
						case "destinationGroup": DestinationGroup = value; break;
						case "nameField": NameField = value; break;
						case "namePrefix": NamePrefix = value; break;
						case "nameSuffix": NameSuffix = value; break;
						// Turns the stored text back into the enum through XmlHelpers.ParseEnum,
						// reversing the lowercased form that WriteXml produced.
						case "existingData": ExistingDataAction = XmlHelpers.ParseEnum<EExistingDataAction>(value); break;
						case "inhibitField": InhibitField = value; break;
						case "inhibitValue": InhibitValue = value; break;
						// Int32.Parse throws on text that is not a valid integer, for example
						// group="two", which stops the load at this attribute.
						case "group": Group = Int32.Parse(value); break;
					}
				}
			}

			//
			// DataSets container
			//
			private class DataSets : ConfigModel.TreeEntry
			{
				// Properties
				public override string GetTreeDescription() { return "Flow data sets define the flow of data within a Cache Host from shared 'input' caches to publishing or contribution 'output' caches."; }

				// Lifecycle
				private int m_nextItemNum = 1;
				/// <summary>
				/// Data sets in the order they were added or loaded; WriteXml writes them in this
				/// order.
				/// </summary>
				private List<DataSet> m_items = new List<DataSet>();

				public DataSets(ConfigModel model) : base("DataSets", 10) { m_configModel = model; }
				internal override void OnInit() { foreach (var item in m_items) { m_configModel.NotifyAdded(item, this); } }
				/// <summary>
				/// The container itself stays in the tree; only the data sets inside it can be
				/// deleted.
				/// </summary>
				public override bool IsDeleteSupported() { return false; }
				public override string[] GetAddItemTypes() { return new string[] { "Data Set" }; }
				public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
				{
					// Add to parent
					string defaultItemName = "DataSet";
					// Default names come from a counter that starts at 1 and only increases,
					// giving DataSet1, DataSet2 and so on. Removing an item does not lower the
					// counter, and loading items from XML does not advance it.
					DataSet newItem = new DataSet(defaultItemName + (m_nextItemNum++), model, this);
					m_items.Add(newItem);
					m_configModel.NotifyAdded(newItem, this);
					return newItem;
				}
				/// <summary>
				/// Called by DataSet.RemoveAndReturnParent.
				/// </summary>
				public void Remove(DataSet item) { m_items.Remove(item); }

				// Serialize
				public override void WriteXml(XmlWriter writer)
				{
					// Each data set becomes a FlowDataSet element. The container adds no
					// attributes of its own.
					foreach (var dataSet in m_items)
					{
						writer.WriteStartElement("FlowDataSet");
						dataSet.WriteXml(writer);
						writer.WriteEndElement();
					}
				}
				/// <summary>
				/// Only FlowDataSet elements become data sets. Any other element is not skipped:
				/// the loop reads on through its content, and stops early only at an end tag with
				/// the container's own name.
				/// </summary>
				private void ReadItemsXml(XmlReader reader, ref bool readEnd)
				{
					// Read into existing node
					string parentTag = reader.Name;
					while (reader.Read())
					{
						if (XmlNodeType.EndElement == reader.NodeType && reader.Name == parentTag)
						{
							readEnd = false;
							break;
						}
						else if (XmlNodeType.Element == reader.NodeType && reader.Name == "FlowDataSet")
						{
							// Starts as true unless the element is self-closing, so an empty
							// <FlowDataSet/> is never searched for children.
							bool localReadEnd = !reader.IsEmptyElement;
							// Created with an empty name, which the name attribute replaces during
							// ReadXml.
							DataSet newItem = new DataSet("", m_configModel, this);
							// Unlike FlowMapping, which reads a child before announcing it, this
							// announces the data set to the model before its XML is read and
							// before it enters m_items.
							m_configModel.NotifyAdded(newItem, this);
							newItem.ReadXml(reader, ref localReadEnd);
							m_items.Add(newItem);
							// Moves past the end tag when the data set's own ReadXml has not
							// already consumed it.
							if (localReadEnd) XmlHelpers.SkipToEndElement(reader);
						}
					}
				}
				public override void ReadXml(XmlReader reader, ref bool readEnd)
				{
					// A self-closing container element arrives with readEnd false, so no items are
					// read.
					if (readEnd)
					{
						// Read into existing node
						ReadItemsXml(reader, ref readEnd);
					}
				}

				// Utilities
				public bool IsEmpty() { return m_items.Count == 0; }
			}

			//
			// Definitions which apply to MappingDefs
			//
			private partial class MappingDefs : ConfigModel.TreeEntry
			{
				// Lifecycle
				internal override void OnInit() { foreach (var item in m_items) { m_configModel.NotifyAdded(item, this); } }
				/// <summary>
				/// As with DataSets, the container itself is not deletable; its definitions are.
				/// </summary>
				public override bool IsDeleteSupported() { return false; }
				public override string[] GetAddItemTypes() { return new string[] { "Mapping Definition" }; }
				/// <summary>
				/// Default names come from m_nextItemNum plus one on each add, for example
				/// MappingDef1, then MappingDef2. Removing items does not reuse numbers, and
				/// loading does not advance the counter.
				/// </summary>
				public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
				{
					// Add to parent
					string defaultItemName = "MappingDef";
					CacheHostDataFlow.MappingDef newItem = new CacheHostDataFlow.MappingDef(defaultItemName + (m_nextItemNum++), model, this);
					m_items.Add(newItem);
					m_configModel.NotifyAdded(newItem, this);
					return newItem;
				}
				/// <summary>
				/// Called when a mapping definition removes itself. An item not in the list leaves
				/// it unchanged.
				/// </summary>
				public void Remove(CacheHostDataFlow.MappingDef item) { m_items.Remove(item); }

				// Serialize
				public override void WriteXml(XmlWriter writer)
				{
					foreach (var mappingDef in m_items)
					{
						// Each definition is written as a FlowMappingDef element, in list order.
						writer.WriteStartElement("FlowMappingDef");
						mappingDef.WriteXml(writer);
						writer.WriteEndElement();
					}
				}
				/// <summary>
				/// Only FlowMappingDef elements are turned into definitions. Other elements are not
				/// skipped, so the loop keeps reading through their content.
				/// </summary>
				private void ReadItemsXml(XmlReader reader, ref bool readEnd)
				{
					// Read into existing node
					string parentTag = reader.Name;
					while (reader.Read())
					{
						if (XmlNodeType.EndElement == reader.NodeType && reader.Name == parentTag)
						{
							readEnd = false;
							break;
						}
						else if (XmlNodeType.Element == reader.NodeType && reader.Name == "FlowMappingDef")
						{
							bool localReadEnd = !reader.IsEmptyElement;
							// Starts with an empty name, which the definition's own attributes are
							// expected to set while it reads.
							CacheHostDataFlow.MappingDef newItem = new CacheHostDataFlow.MappingDef("", m_configModel, this);
							// As in DataSets, the model is notified before the item's XML is read
							// and before it joins the list.
							m_configModel.NotifyAdded(newItem, this);
							newItem.ReadXml(reader, ref localReadEnd);
							m_items.Add(newItem);
							// Used only when the definition's ReadXml left its own end tag
							// unconsumed.
							if (localReadEnd) XmlHelpers.SkipToEndElement(reader);
						}
					}
				}
				public override void ReadXml(XmlReader reader, ref bool readEnd)
				{
					// When readEnd is false, as for an empty <...MappingDefs/> style element,
					// nothing is read and the flag is left unchanged.
					if (readEnd)
					{
						// Read into existing node
						ReadItemsXml(reader, ref readEnd);
					}
				}

				// Utilities
				public bool IsEmpty() { return m_items.Count == 0; }
			}
		}

		//
		// ConfigModel data structures for CacheHost, as represented within the CacheHost tree branch
		//
		[TypeConverter(typeof(PropertySorter))]
		public partial class CacheHost : ConfigModel.TreeEntry
		{
			// Properties
			public override string GetTreeDescription() { return "Configuration settings to manage the Connect Cache Host"; }

			/// <summary>
			/// The data-flow branch held by this cache host entry.
			/// </summary>
			private CacheHostDataFlow m_dataFlow;

			/// <summary>
			/// The editor default is Pipe, which is the value that [DefaultValue] reports.
			/// </summary>
			[Category("Connectivity")]
			[Description("IPC transport to be used for connectivity. One of:\r\n"+
				"'Pipe' - use Windows Named Pipes. Can be used locally (on a single workstation) or over the network (subject to satisfactory Windows permissioning). Host should be '.' for server (Cache Host).\r\n"+
				"'Local' - use Connect's proprietary shared memory mechanism, providing slightly better performance than 'pipe' on Windows. Can be used locally (on a single workstation) only. Recommended for connectivity with local server processes (e.g. WSJConnector) on Linux.\r\n"+
				"'TCP' - use TCP/IP (the default and recommended setting). Omit host on server to bind to all addresses (i.e. set Address to ':port').")]
			[DefaultValue(CacheHost.ETransport.Pipe)]
			[PropertyOrder(10)]
			public ETransport Transport { get; set; }

			/// <summary>
			/// Example values: ".:ConnectCacheHost" for pipe or local transports, or ":8000" to
			/// listen on all addresses over TCP.
			/// </summary>
			[Category("Connectivity")]
			[Description("Address on which to listen for incoming connections (transport-dependent, in the format 'host:port'). Set host to '.' for local and pipe transports. Specify ':port' with TCP/IP to listen on all addresses.")]
			[DefaultValue(".:ConnectCacheHost")]
			[PropertyOrder(11)]
			public string Address { get; set; }

			/// <summary>
			/// Shared by the attribute below, so the default ping period is declared in one place.
			/// </summary>
			private const int c_defaultPingPeriod = 10;

			/// <summary>
			/// Example with the default: pings every 10 seconds, and a client silent for 20 seconds
			/// is dropped.
			/// </summary>
			[Category("Connectivity")]
			[Description("Frequency (in seconds) at which to send 'ping' messages to connected clients. If a client doesn't respond within twice the ping period, the connection is dropped. Default is every 10 seconds.")]
			[DefaultValue(c_defaultPingPeriod)]
			[PropertyOrder(12)]
			public int PingPeriod { get; set; }

			[Category("Connectivity")]
			[PropertyOrder(15)]
			[Description("Disable Nagle's algorithm (TCP_NODELAY) to minimize latency")]
			[DefaultValue(false)]
			[Advanced]
			public bool TCPNoDelay { get; set; }

			[Category("Connectivity")]
			[PropertyOrder(20)]
			[Description("Require regular ping messages to keep connection open even when other messages are being received")]
			[DefaultValue(false)]
			[Advanced]
			public bool RequirePings { get; set; }

			/// <summary>
			/// Used as the default of PingDisconnectLatency, in seconds.
			/// </summary>
			private const int c_defaultPingDisconnectLatency = 30;

			[Category("Connectivity")]
			[PropertyOrder(30)]
			[Description("Round-trip ping latency threshold (specified in seconds) above which connectivity should be terminated, or 0 to disable.")]
			[DefaultValue(c_defaultPingDisconnectLatency)]
			[Advanced]
			public int PingDisconnectLatency { get; set; }

			/// <summary>
			/// Example: 100 here with SubRateLimitUpdateCount 50 allows at most 50 updates per 100
			/// ms. Either value at 0 turns the limit off.
			/// </summary>
			[Category("Connectivity")]
			[PropertyOrder(40)]
			[Description("To enable subscription update rate limiting, specify rate limiter time period in milliseconds. For example, specify 100 to limit (with SubRateLimitUpdateCount) the number of updates that can be sent out in a 100ms period. Set to 0 to disable subscription update rate limiting.")]
			[DefaultValue(0)]
			[Advanced]
			public int SubRateLimitQuantumTime { get; set; }

			/// <summary>
			/// Shares PropertyOrder 40 with SubRateLimitQuantumTime, so the two sit side by side in
			/// sort order.
			/// </summary>
			[Category("Connectivity")]
			[PropertyOrder(40)]
			[Description("To enable subscription update rate limiting, specify number of updates than can be sent out within SubRateLimitQuantumTime milliseconds. Set to 0 to disable subscription update rate limiting.")]
			[DefaultValue(0)]
			[Advanced]
			public int SubRateLimitUpdateCount { get; set; }

			[Category("Connectivity")]
			[PropertyOrder(45)]
			[Description("Limit the maximum number of subscriptions that can be established over a connection. This can be useful where there is limited network bandwidth available, to ensure that updates can be delivered sufficiently quickly. Once the subscription limit is reached, subsequent subscriptions will be rejected with 'Record Limit Exceeded'. Set to 0 (default) for no subscription limit. This setting can be overridden for individual users with the SubLimit user option.")]
			[DefaultValue(0)]
			[Advanced]
			public int SubLimit { get; set; }

			/// <summary>
			/// Kept as a string, because the value may carry a unit suffix such as MB/s, unlike
			/// EgressLimitingRate, which is a plain integer.
			/// </summary>
			[Category("Connectivity")]
			[PropertyOrder(50)]
			[Description("To enable egress limiting (i.e. limiting maximum output bandwidth usage), specify the number of bytes credited to each endpoint per egress limiting time period (see also egress limiting rate). Alternatively, the limit may be specified in bytes/s, kB/s, Mbps or MB/s by appending one of these units to the value. This setting can be overridden for individual users with the EgressLimit user option.")]
			[DefaultValue("")]
			[Advanced]
			public string EgressLimitingLimit { get; set; }

			[Category("Connectivity")]
			[PropertyOrder(51)]
			[Description("To enable egress limiting (i.e. limiting maximum output bandwidth usage), specify the maximum number of unused bytes credit that can be accrued by each endpoint to allow occasional burst transmission (see also egress limiting limit). Alternatively, the burst may be specified in bytes/s, kB/s, Mbps or MB/s by appending one of these units to the value. This setting can be overridden for individual users with the EgressBurst user option.")]
			[DefaultValue("")]
			[Advanced]
			public string EgressLimitingBurst { get; set; }

			/// <summary>
			/// Example: with a rate of 100, each endpoint gains EgressLimitingLimit bytes of
			/// allowance every 100 ms, accrued up to EgressLimitingBurst.
			/// </summary>
			[Category("Connectivity")]
			[PropertyOrder(52)]
			[Description("To enable egress limiting (i.e. limiting maximum output bandwidth usage), specify number of milliseconds that elapse between each endpoint being credited with more bandwidth allowance (see also egress limiting limit).")]
			[DefaultValue(0)]
			[Advanced]
			public int EgressLimitingRate { get; set; }

			[Category("Connectivity")]
			[PropertyOrder(60)]
			[Description("To enable TLS (SSL) connectivity, specify the address on which to listen for incoming TLS connections (in the format host:port). Omit the host, to bind to all addresses. For example, to listen on port 443 specify \":443\". TLSCertificate must also be specified unless using external TLS termination.")]
			[DefaultValue("")]
			public string TLSAddress { get; set; }

			[Category("Connectivity")]
			[PropertyOrder(70)]
			[Description("To enable TLS (SSL) connectivity, specify the filename of the server certificate. TLSAddress must also be specified.")]
			[DefaultValue("")]
			public string TLSCertificate { get; set; }

			/// <summary>
			/// Defaults to TLS_1_3, the strictest minimum offered by default. Per its description,
			/// it is ignored when ExternalTLSTermination is set.
			/// </summary>
			[Category("Connectivity")]
			[PropertyOrder(75)]
			[Description("Minimum TLS version to allow for TLS (SSL) connectivity. Ignored when external TLS termination is used.")]
			[DefaultValue(EMinimumTLSVersion.TLS_1_3)]
			public EMinimumTLSVersion MinimumTLSVersion { get; set; }

			[Category("Connectivity")]
			[PropertyOrder(80)]
			[Description("To enable TLS (SSL) connectivity with external TLS termination, set ExternalTLSTermination to True. TLSAddress must also be specified. Note that direct connectivity to TLSAddress will then be unencrypted, so care must be taken only to expose it to the external TLS termination service.")]
			[DefaultValue(false)]
			public bool ExternalTLSTermination { get; set; }

			[Category("Connectivity")]
			[PropertyOrder(85)]
			[Description("Enable WebSocket tunnelling support on the TLS address (at TLSAddress only - WebSocket tunnelling is not supported on the non-TLS Address), in addition to standard TLS connections. Enabling WebSocket tunnelling allows clients to connect to the CacheHost through a secure WebSocket, enabling connectivity through proxy servers configured to allow WebSocket connections. The corresponding InterConnect provider setting UseWebSocketTunnel must also be enabled to initiate a WebSocket tunnel from the client.")]
			[DefaultValue(false)]
			public bool EnableWebSocketTunnel { get; set; }

			/// <summary>
			/// Same transport choices as Transport, but the default here is Local. It takes effect
			/// only together with a non-empty SecondaryAddress.
			/// </summary>
			[Category("Connectivity")]
			[Description("IPC transport to be used for additional connectivity. One of:\r\n" +
				"'Pipe' - use Windows Named Pipes. Can be used locally (on a single workstation) or over the network (subject to satisfactory Windows permissioning). Host should be '.' for server (Cache Host).\r\n" +
				"'Local' - use Connect's proprietary shared memory mechanism, providing slightly better performance than 'pipe' on Windows. Can be used locally (on a single workstation) only. Recommended for connectivity with local server processes (e.g. WSJConnector) on Linux.\r\n" +
				"'TCP' - use TCP/IP (the default and recommended setting). Omit host on server to bind to all addresses (i.e. set Address to ':port').")]
			[DefaultValue(CacheHost.ETransport.Local)]
			[PropertyOrder(90)]
			public ETransport SecondaryTransport { get; set; }

			[Category("Connectivity")]
			[Description("Additional address on which to listen for incoming connections (transport-dependent, in the format 'host:port'). Leave empty to disable (default). Set host to '.' for local and pipe transports. Specify ':port' with TCP/IP to listen on all addresses.")]
			[DefaultValue("")]
			[PropertyOrder(91)]
			public string SecondaryAddress { get; set; }

			/// <summary>
			/// Default in-flight count at which sending to a client is suspended.
			/// </summary>
			private const int c_defaultQueueHighWatermark = 200;
			/// <summary>
			/// Default resume point, 100 items below the suspend point, so sending does not flip on
			/// and off at a single value. Keep it below the high watermark.
			/// </summary>
			private const int c_defaultQueueLowWatermark = 100;

			[Category("Connectivity")]
			[PropertyOrder(100)]
			[Description("Number of queue items in-flight after which the Cache Host suspends sending to a client until ACKs are received. (Used for message queues only.)")]
			[DefaultValue(c_defaultQueueHighWatermark)]
			[Advanced]
			public int QueueHighWatermark { get; set; }

			[Category("Connectivity")]
			[PropertyOrder(110)]
			[Description("Number of queue items in-flight at which the Cache Host resumes sending to a client. (Used for message queues only.)")]
			[DefaultValue(c_defaultQueueLowWatermark)]
			[Advanced]
			public int QueueLowWatermark { get; set; }

			private const string c_defaultHousekeepingFrequency = "30M";

			/// <summary>
			/// Has no Category attribute, so it is not grouped with the Connectivity settings.
			/// Example values are "30M" for every 30 minutes or "2H" for every two hours.
			/// </summary>
			[PropertyOrder(10)]
			[Description("Record housekeeping frequency.\r\nExpired records are cleaned up during record housekeeping.\r\nSpecified as a number followed by a suffix indicating minutes (M) or hours (H) - e.g. '30M' for every 30 minutes.")]
			[DefaultValue(c_defaultHousekeepingFrequency)]
			public string HousekeepingFrequency { get; set; }

			/// <summary>
			/// Default name for the notification cache. The leading % is part of the stored value.
			/// </summary>
			private const string c_defaultNotificationCache = "%Notify";

			// Replication
			private const string c_strReplConnTypeDesc = "\r\nConnection Type: 'Connector' connects to a remote machine or 'Acceptor' accepts remote connections. Set to 'Disabled' if not using this connection.";
			/// <summary>
			/// Each replication description fragment starts with a line break so it can be appended
			/// to another description.
			/// </summary>
			private const string c_strReplHostDesc = "\r\nConnection Host:\r\nFor a Connector, specify the IP address or hostname of the remote machine to connect to.\r\nFor an Acceptor, this field should usually be left empty. However, you may optionally specify the local IP address on which to bind the socket that listens for connections.";
			/// <summary>
			/// The port quoted in this text must match c_nDefaultReplPort.
			/// </summary>
			private const string c_strReplPortDesc = "\r\nConnection TCP/IP Port (default 8556)";
			/// <summary>
			/// Default replication TCP port, also quoted in c_strReplPortDesc. Change both
			/// together.
			/// </summary>
			private const int c_nDefaultReplPort = 8556;
		}
	}
}
