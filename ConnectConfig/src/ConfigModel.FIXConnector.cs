/*
 * Holds three tree entries for the FIX connector: FIXConnector keeps its connection and protocol
 * settings as attributes of one Properties element, FIXConnectorFields owns a list of field
 * mappings, and each FIXConnectorField maps one input field to an outgoing FIX tag. Each entry
 * writes itself with WriteXml and restores itself with ReadXml, and an attribute absent from the
 * XML leaves the value the object already holds. FIXConnectorFields creates FIXConnectorField
 * objects both from XML and from the tree's add command, appends them to m_fields and reports them
 * to the model through NotifyAdded, while a field removes itself through its parent.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Drawing.Design;

namespace ConnectConfig
{
    public partial class ConfigModel
    {
        [TypeConverter(typeof(PropertySorter))]
        public class FIXConnector : TreeEntry
        {
            /// <summary>
            /// Both values are saved with the first letter lowercased by WriteXml, so Broadcast is
            /// written as "broadcast".
            /// </summary>
            public enum EFeedMode { Interactive, Broadcast };

            public override string GetTreeDescription() { return "FIX Connector"; }

            [Description("Address of Connect Cache Host (in the format hostname:port or IP_addr:port) to which the FIX Connector connects. Typically, this is on the same Connect Server, so should be 127.0.0.1:8555 when ConnectStream is exposed on its default port of 8555. Use generic ConnectStream, not TLS-wrapped ConnectStream.")]
            [DefaultValue("127.0.0.1:8555"), PropertyOrder(010)]
            public string CacheHostAddress { get; set; }

            [Description("Disable Nagle's algorithm (TCP_NODELAY) to minimize latency in CacheHost connectivity")]
            [DefaultValue(false), PropertyOrder(015), Advanced]
            public bool CacheHostTCPNoDelay { get; set; }

            [Description("The name of the cache in the Cache Host to source data from")]
            [DefaultValue("Shared"), PropertyOrder(018)]
            public string SourceCache { get; set; }

            [Description("Address on which FIX Connector listens for incoming connections from FIX clients, in the format IP_address:port. Use 0.0.0.0 to bind to all network adapters. For example, 0.0.0.0:8935 listens on port 8935 using all network adapters.")]
            [DefaultValue("0.0.0.0:8935"), PropertyOrder(020)]
            public string FIXServerAddress { get; set; }

            [Description("Disable Nagle's algorithm (TCP_NODELAY) to minimize latency in FIX connectivity")]
            [DefaultValue(false), PropertyOrder(025), Advanced]
            public bool FIXServerTCPNoDelay { get; set; }

            [Description("To use FIX wrapped in TLS, specify the full path to a TLS certificate and private key (in a single PEM file ).")]
            [DefaultValue(""), PropertyOrder(030)]
            public string TLSCertificate { get; set; }

            [Description("When using TLS, specify the minimum TLS version accepted")]
            [DefaultValue(EMinimumTLSVersion.TLS_1_3), PropertyOrder(035)]
            public EMinimumTLSVersion MinimumTLSVersion { get; set; }

            [Description("SenderCompID used by FIX Connector when sending messages to its FIX clients.")]
            [DefaultValue("FIXCONTEST"), PropertyOrder(040)]
            public string FIXCompID { get; set; }

            [Description("Heartbeat interval for FIX Heartbeat (35=0) messages, specified in seconds.")]
            [DefaultValue(60), PropertyOrder(050)]
            public int FIXHeartbeatInterval { get; set; }

            [Description("Set to interactive or broadcast. In broadcast mode all data that a client is permissioned for is automatically broadcast. In interactive mode FIX clients need to request the datasets they wish to consume. The default is broadcast. This setting can be overridden on a per user basis by providing a FIXFEEDMODE option in the user setup.")]
            [DefaultValue(EFeedMode.Broadcast), PropertyOrder(060)]
            public EFeedMode FIXFeedMode { get; set; }

            [Description("Number of IPC groups.\r\nNumber of groups used to process IPC connections. In more demanding scenarios (with high numbers of connected clients and high data rates, particularly when TLS is enabled), set numGroups to the number of CPU cores to use for message processing / protocol conversion.")]
            [DefaultValue(3), PropertyOrder(070)]
            public int NumGroups { get; set; }

            /// <summary>
            /// Like TREPConnector and WSConnector, this constructor calls InitDefaultProperties, so
            /// properties start at their declared defaults until ReadXml or the grid sets them; the
            /// DefaultValue attributes alone do not assign them.
            /// </summary>
            public FIXConnector(ConfigModel model)
                : base("FIXConnector", 201)
            {
                m_configModel = model;
                XmlHelpers.InitDefaultProperties<FIXConnector>(this);
            }

            /// <summary>
            /// Empty, so a new FIX connector keeps the defaults the constructor applied, unlike
            /// TREPConnector, which fills in placeholder names here.
            /// </summary>
            public override void SetNewItemDefaults()
            {
            }

            /// <summary>
            /// Attribute names differ from the property names, for example FIXServerAddress becomes
            /// FIXServerAddr and FIXHeartbeatInterval becomes FIXHeartBeatInterval; ReadXml matches
            /// these exact, case-sensitive spellings, so renaming one side means renaming the
            /// other.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteStartElement("Properties");
                writer.WriteAttributeString("cacheHostAddr", this.CacheHostAddress);
                // Written only when true; on reading, a missing attribute leaves the false set by
                // the constructor, so both states survive a save and load.
                if (CacheHostTCPNoDelay)
                    writer.WriteAttributeString("cachehostTCPNoDelay", XmlHelpers.BoolToStr(this.CacheHostTCPNoDelay));
                writer.WriteAttributeString("sourceCache", this.SourceCache);
                writer.WriteAttributeString("FIXServerAddr", this.FIXServerAddress);
                if (this.FIXServerTCPNoDelay)
                    writer.WriteAttributeString("FIXServerTCPNoDelay", XmlHelpers.BoolToStr(this.FIXServerTCPNoDelay));
                writer.WriteAttributeString("tlsCertificate", this.TLSCertificate);
                // Omitted for TLS_1_3 and otherwise written as an integer string; ReadXml passes
                // the same TLS_1_3 as the second argument to ParseIntEnum, so the omitted value
                // and the read-back value agree.
                if (this.MinimumTLSVersion != EMinimumTLSVersion.TLS_1_3)
                    writer.WriteAttributeString("minimumTLSVersion", XmlHelpers.IntEnumToString<EMinimumTLSVersion>(this.MinimumTLSVersion));
                writer.WriteAttributeString("FIXCompID", this.FIXCompID);
                writer.WriteAttributeString("FIXHeartBeatInterval", this.FIXHeartbeatInterval.ToString());
                // For example Interactive is written as "interactive"; ReadXml hands this text to
                // ParseEnum.
                writer.WriteAttributeString("FIXFeedMode", XmlHelpers.LowercaseInitial(this.FIXFeedMode.ToString()));
                writer.WriteAttributeString("numGroups", this.NumGroups.ToString());

                writer.WriteEndElement();
            }

            /// <summary>
            /// Reads child elements until the end tag carrying the starting name, then sets readEnd
            /// to false to tell the caller that end tag has been consumed. Unlike WSConnector and
            /// TREPConnector, it starts reading without first checking the incoming readEnd.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                // The connector element's own name, so the loop stops at its matching end tag and
                // not at a child's.
                string endTag = reader.Name;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == endTag)
                    {
                        readEnd = false;    /* end element read */
                        return;
                    }
                    else if (reader.NodeType == XmlNodeType.Element)
                    {
                        // True for a child with content or an end tag still to read, such as
                        // <Properties ...></Properties>; false for <Properties .../>, which leaves
                        // nothing to skip.
                        bool thisReadEnd = !reader.IsEmptyElement;
                        switch (reader.Name)
                        {
                            case "Properties":
                                // Attributes are visited by index; names not matched below are
                                // ignored and leave every property untouched.
                                for (int i = 0; i < reader.AttributeCount; i++)
                                {
                                    reader.MoveToAttribute(i);

                                    switch (reader.Name)
                                    {
                                        case "cacheHostAddr":
                                            this.CacheHostAddress = reader.Value;
                                            break;
                                        case "cachehostTCPNoDelay":
                                            this.CacheHostTCPNoDelay = XmlHelpers.StrToBool(reader.Value);
                                            break;
                                        case "sourceCache":
                                            this.SourceCache = reader.Value;
                                            break;
                                        case "FIXServerAddr":
                                            this.FIXServerAddress = reader.Value;
                                            break;
                                        case "FIXServerTCPNoDelay":
                                            this.FIXServerTCPNoDelay = XmlHelpers.StrToBool(reader.Value);
                                            break;
                                        case "tlsCertificate":
                                            this.TLSCertificate = reader.Value;
                                            break;
                                        case "minimumTLSVersion":
                                            this.MinimumTLSVersion = XmlHelpers.ParseIntEnum<EMinimumTLSVersion>(reader.Value, EMinimumTLSVersion.TLS_1_3);
                                            break;
                                        case "FIXCompID":
                                            this.FIXCompID = reader.Value;
                                            break;
                                        case "FIXHeartBeatInterval":
                                            // Int32.Parse throws FormatException or
                                            // OverflowException for text such as "60s" or
                                            // "99999999999", and the exception leaves the
                                            // remaining attributes unread.
                                            this.FIXHeartbeatInterval = Int32.Parse(reader.Value);
                                            break;
                                        case "FIXFeedMode":
                                            this.FIXFeedMode = XmlHelpers.ParseEnum<EFeedMode>(reader.Value);
                                            break;
                                        case "numGroups":
                                            this.NumGroups = Int32.Parse(reader.Value);
                                            break;
                                    }
                                }
                                // Returns the reader from the last attribute to the element, so
                                // the IsEmptyElement logic and SkipToEndElement below act on the
                                // element itself.
                                reader.MoveToElement();
                                break;
                            case "DataSets":
                                // The legacy content is announced in a message box during load and
                                // then discarded, and since WriteXml writes only Properties, the
                                // next save drops it from the file.
                                System.Windows.Forms.MessageBox.Show("FIXConnector no-longer supports DataSets.",
                                    "Ignoring legacy DataSets configuration");

                                while (reader.Read() && (reader.NodeType != XmlNodeType.EndElement || reader.Name != "DataSets"))
                                    ;
                                // The skip loop already consumed the end tag, so SkipToEndElement
                                // must not run again.
                                thisReadEnd = false;
                                break;
                            case "AutoRequests":
                                // Handled the same way as DataSets: warn, read through to the
                                // matching end tag, and lose the content on the next save.
                                System.Windows.Forms.MessageBox.Show("FIXConnector no-longer supports AutoRequests.\r\nPlease set FIXFeedMode appropriately instead.",
                                    "Ignoring legacy AutoRequests configuration");

                                while (reader.Read() && (reader.NodeType != XmlNodeType.EndElement || reader.Name != "AutoRequests"))
                                    ;
                                thisReadEnd = false;
                                break;

                        }

                        // Any element not handled above reaches here with its content unread,
                        // which SkipToEndElement passes over.
                        if (thisReadEnd)
                        {
                            XmlHelpers.SkipToEndElement(reader);
                        }
                    }
                }
            }
        }

        public partial class FIXConnectorFields : TreeEntry
        {
            /// <summary>
            /// Writes a Fields element with one Field child per mapping in list order; the field
            /// writes only attributes, so each Field element is opened and closed here around that
            /// call.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteStartElement("Fields");
                foreach (FIXConnectorField field in m_fields)
                {
                    writer.WriteStartElement("Field");

                    field.WriteXml(writer);

                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            /// <summary>
            /// Reads child elements until the end tag carrying the starting name. Each Field
            /// becomes a new FIXConnectorField that is appended to m_fields and reported with
            /// NotifyAdded, the same steps AddSubItem takes for a field added in the tree; elements
            /// with other names are not handled.
            /// </summary>
            void ReadFieldsXml(XmlReader reader, ref bool readEnd)
            {
                string endTag = reader.Name;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == endTag)
                    {
                        readEnd = false;    /* end element read */
                        return;
                    }
                    else if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "Field":
                                bool thisReadEnd = !reader.IsEmptyElement;
                                // The empty name is replaced once the inName attribute is read; a
                                // Field without inName keeps it and is labelled "<new field>" in
                                // the tree.
                                FIXConnectorField fixField = new FIXConnectorField("", m_configModel, this);
                                // The field reads only attributes, so the reader remains on the
                                // Field element and the skip below passes over any content.
                                fixField.ReadXml(reader, ref readEnd);
                                m_fields.Add(fixField);
                                m_configModel.NotifyAdded(fixField, this);
                                if (thisReadEnd)
                                {
                                    XmlHelpers.SkipToEndElement(reader);
                                }
                                break;
                        }
                    }
                }
            }

            /// <summary>
            /// Reads only when the caller passes readEnd as true; otherwise it returns with nothing
            /// read and readEnd unchanged.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                if (readEnd)
                {
                    ReadFieldsXml(reader, ref readEnd);
                }
            }

            /// <summary>
            /// The Fields node itself cannot be deleted; single mappings are removed through
            /// FIXConnectorField.RemoveAndReturnParent.
            /// </summary>
            public override bool IsDeleteSupported()
            {
                return false;
            }
            /// <summary>
            /// "Field" is the only type the tree is offered under this node.
            /// </summary>
            public override string[] GetAddItemTypes()
            {
                List<string> addItemTypes = new List<string>();

                addItemTypes.Add("Field");

                return addItemTypes.ToArray();
            }

            /// <summary>
            /// Ignores type and form because "Field" is the only type offered; the new field starts
            /// with empty names and is placed at the end of m_fields.
            /// </summary>
            public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
            {
                FIXConnectorField field = new FIXConnectorField("", model, this);
                m_fields.Add(field);
                m_configModel.NotifyAdded(field, this);
                return field;
            }
        }

        /// <summary>
        /// One mapping from an input field to an outgoing FIX tag, with InName stored as the
        /// entry's item name.
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        public class FIXConnectorField : TreeEntry
        {
            /// <summary>
            /// None is the first member, so a FieldOp never set is None, which WriteXml leaves out.
            /// </summary>
            public enum EFieldOp { None, DateOnly, TimeOnly }

            /// <summary>
            /// Backing values for OutTag and OutName, null until set.
            /// </summary>
            private string m_outTag;
            private string m_outName;
            /// <summary>
            /// The owning list, set once in the constructor and used to remove this field.
            /// </summary>
            private FIXConnectorFields m_parent;

            public override string GetTreeDescription() { return "Field mapping used to populate outgoing FIX messages"; }
            /// <summary>
            /// Combines all three names, e.g. InName "BID", OutTag "132" and OutName "BidPx" give
            /// "BID / 132 BidPx"; with an empty ItemName the first part reads "&lt;new field&gt;".
            /// </summary>
            public override string GetTreeDisplayName()
            {
                string str = (this.ItemName.Length == 0 ? "<new field>" : InName);
                str += " / " + OutTag;
                str += " " + OutName;

                return str;
            }

            /// <summary>
            /// Tells the model after each name change, because the tree label depends on all three
            /// names; nothing is sent when no model was given.
            /// </summary>
            void renamed()
            {
                if (m_configModel != null)
                {
                    m_configModel.NotifyRenamed(this);
                }
            }

            /// <summary>
            /// Reads and writes the item name through SetItemName, so the input field name and the
            /// tree item name are one value.
            /// </summary>
            [Description("Name of input field (in Connect Message Queues or Subscription Cache")]
            [DefaultValue(""), PropertyOrder(010)]
            public string InName { get { return this.ItemName; } set { SetItemName(value); renamed(); } }

            [Description("FIX tag for output")]
            [DefaultValue(""), PropertyOrder(020)]
            public string OutTag { get { return m_outTag; } set { m_outTag = value; renamed(); } }

            [Description("Name of output, for diagnostic purposes")]
            [DefaultValue(""), PropertyOrder(030)]
            public string OutName { get { return m_outName; } set { m_outName = value; renamed(); } }

            /// <summary>
            /// Unlike the three name properties, setting this does not notify the model, as the
            /// label does not show it.
            /// </summary>
            [Description("Processing operation to apply to field (if any), one of:\r\n" +
                "DateOnly to send a FIX date field (ignoring any time part in the received data)\r\n" +
                "TimeOnly to send a FIX time field (ignoring any date part in the received data)\r\n" +
                "The same source field can be mapped to multiple outputs with different operations in order to send an incoming date/time field to separate output date and time FIX tags.")]
            [DefaultValue(EFieldOp.None), PropertyOrder(040)]
            public EFieldOp FieldOp { get; set; }

            public FIXConnectorField(string itemName, ConfigModel configModel, FIXConnectorFields parent)
                : base(itemName, 1)
            {
                m_configModel = configModel;
                m_parent = parent;
            }

            /// <summary>
            /// Takes this field out of its parent's list and returns the parent.
            /// </summary>
            public override TreeEntry RemoveAndReturnParent()
            {
                m_parent.Remove(this);
                return m_parent;
            }

            /// <summary>
            /// Writes attributes only, onto the Field element the parent has opened; op is written
            /// only when FieldOp is not None, and a field read back without op keeps None.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteAttributeString("inName", InName);
                writer.WriteAttributeString("outTag", OutTag);
                writer.WriteAttributeString("outName", OutName);
                if (FieldOp != EFieldOp.None)
                    writer.WriteAttributeString("op", FieldOp.ToString());
            }

            /// <summary>
            /// readEnd is neither read nor changed; the attributes are passed one by one to
            /// OnReadAttribute.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                XmlHelpers.ReadAttributes(reader, this.OnReadAttribute);
            }

            /// <summary>
            /// Assigns through the property setters, so each name attribute also notifies the
            /// model; unknown names are ignored, and being virtual, a subclass can handle more.
            /// </summary>
            protected virtual void OnReadAttribute(string name, string value)
            {
                switch (name)
                {
                    case "inName":
                        InName = value;
                        break;
                    case "outTag":
                        OutTag = value;
                        break;
                    case "outName":
                        OutName = value;
                        break;
                    case "op":
                        FieldOp = XmlHelpers.ParseEnum<EFieldOp>(value);
                        break;
                }
            }
        }
    }
}
