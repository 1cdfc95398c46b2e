/*
 * Defines the WebSockets connector tree entry, whose settings are saved as attributes of a single
 * Properties element. WriteXml and ReadXml each call a virtual hook, WriteAdditionalProps and
 * ReadAdditionalProp, through which a subclass adds its own attributes to that same element. The
 * parameterless constructor applies the declared defaults, while the (name, sortPos) constructor
 * lets a subclass pass its own values to the base.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace ConnectConfig
{
    public partial class ConfigModel
    {
        [TypeConverter(typeof(PropertySorter))]
        public class WSConnector : TreeEntry
        {

            public override string GetTreeDescription() { return "The WebSockets Connector (WSConnector) converts between vanilla ConnectStream (as used by the CacheHost and InterConnect provider) and BSON-encoded ConnectStream sent over a WebSocket connection (as used by the connectclient.js JavaScript library within the Connect Portal)."; }

            [Description("Document root directory from which HTTP files are served. (Not supported in WSXConnector or WSJConnector.)")]
            [DefaultValue("/Program Files (x86)/BRIMELOR Technology Ltd/CALVIZO Connect/node/capture/websockets"), PropertyOrder(10)]
            public string DocumentRoot { get; set; }

            [Description("Address (in the format 'host:port') at which HTTP and WebSockets connections are accepted")]
            [DefaultValue("0.0.0.0:10000"), PropertyOrder(020)]
            public string WebSocketAddress { get; set; }

            [Description("Disable Nagle's algorithm (TCP_NODELAY) to minimize latency in WebSocket connectivity (WSXConnector and WSJConnector)")]
            [DefaultValue(false), PropertyOrder(021), Advanced]
            public bool WebSocketTCPNoDelay { get; set; }

            [Description("Address (in the format 'host:port') on which connections are made to the Cache Host")]
            [DefaultValue("127.0.0.1:8555"), PropertyOrder(030)]
            public string CacheHostAddress { get; set; }

            [Description("Disable Nagle's algorithm (TCP_NODELAY) to minimize latency in CacheHost connectivity  (WSXConnector and WSJConnector)")]
            [DefaultValue(false), PropertyOrder(031), Advanced]
            public bool CacheHostTCPNoDelay { get; set; }

            [Description("Filename of certificate file, in order to enable TLS (https and wss) connectivity")]
            [DefaultValue(""), PropertyOrder(040)]
            public string SSLCertificate { get; set; }

            [Description("When using TLS connectivity (SSLCertificate populated), set the minimum TLS version accepted")]
            [DefaultValue(EMinimumTLSVersion.TLS_1_3), PropertyOrder(045)]
            public EMinimumTLSVersion MinimumTLSVersion { get; set; }

            [Description("Number of IPC groups (WSXConnector and WSJConnector only).\r\nNumber of threads that should be created to handle client connections.\r\nIt is recommended that this value is only set when the server is being used to serve data to a large number of clients.\r\nThe optimum value depends on the number of CPU cores on the host machine.\r\nThe value should be between 1 and 64")]
            [DefaultValue(1), PropertyOrder(050), Advanced]
            public int NumGroups { get; set; }

            [Description("Enable extended status (WSXConnector and WSJConnector only).\r\n\r\nExtended Status requires:\r\n  • an InterConnect provider named 'Local', connecting to the Cache Host running the WSConnector \r\n  • a shared Cache in the CacheHost named '%Status")]
            [DefaultValue(false), PropertyOrder(060)]
            public bool ExtendedStatus { get; set; }

            public WSConnector()
                : base("WSConnector", 200)
            {
                XmlHelpers.InitDefaultProperties<WSConnector>(this);
            }

            /// <summary>
            /// Does not call InitDefaultProperties, so properties keep their language defaults
            /// (null strings, false, 0 and the enum's zero value) until the caller or ReadXml sets
            /// them.
            /// </summary>
            public WSConnector(string name, int sortPos)
                : base(name, sortPos)
            {
            }

            public override void SetNewItemDefaults()
            {
            }

            /// <summary>
            /// Runs inside the open Properties element after every base attribute and before it is
            /// closed, so an override should write attributes only.
            /// </summary>
            protected virtual void WriteAdditionalProps(XmlWriter writer)
            {
                /* overridden in subclasses if any additional props need writing */
            }

            /// <summary>
            /// Unlike the FIX connector, the three flags are always written whatever their value;
            /// only minimumTLSVersion is left out, when it equals TLS_1_3.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteStartElement("Properties");
                writer.WriteAttributeString("docRoot", this.DocumentRoot);
                writer.WriteAttributeString("websocketAddr", this.WebSocketAddress);
                writer.WriteAttributeString("websocketTCPNoDelay", XmlHelpers.BoolToStr(this.WebSocketTCPNoDelay));
                writer.WriteAttributeString("cachehostAddr", this.CacheHostAddress);
                writer.WriteAttributeString("cachehostTCPNoDelay", XmlHelpers.BoolToStr(this.CacheHostTCPNoDelay));
                writer.WriteAttributeString("SSLCertificate", this.SSLCertificate);
                // ReadXml passes TLS_1_3 as the second argument to ParseIntEnum, matching the
                // value omitted here.
                if (this.MinimumTLSVersion != EMinimumTLSVersion.TLS_1_3)
                    writer.WriteAttributeString("minimumTLSVersion", XmlHelpers.IntEnumToString<EMinimumTLSVersion>(this.MinimumTLSVersion));
                writer.WriteAttributeString("numGroups", this.NumGroups.ToString());
                writer.WriteAttributeString("extendedStatus", XmlHelpers.BoolToStr(this.ExtendedStatus));

                WriteAdditionalProps(writer);

                writer.WriteEndElement();
            }

            /// <summary>
            /// Receives every Properties attribute the switch in ReadXml does not match, so names
            /// written by WriteAdditionalProps come back through here.
            /// </summary>
            protected virtual void ReadAdditionalProp(string name, string value)
            {
                /* overridden in subclasses if any additional props need reading */
            }

            /// <summary>
            /// Does nothing when readEnd is false on entry. Otherwise reads child elements up to
            /// the end tag carrying the starting name and sets readEnd to false once that tag is
            /// consumed.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                if (readEnd)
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
                            // False for an empty element such as <Properties .../>, which has no
                            // end tag to skip.
                            bool thisReadEnd = !reader.IsEmptyElement;
                            switch (reader.Name)
                            {
                                case "Properties":
                                    // Names are matched case-sensitively, and some differ from the
                                    // FIX connector's spellings, e.g. "cachehostAddr" here against
                                    // "cacheHostAddr" there.
                                    for (int i = 0; i < reader.AttributeCount; i++)
                                    {
                                        reader.MoveToAttribute(i);

                                        switch (reader.Name)
                                        {
                                            case "docRoot":
                                                this.DocumentRoot = reader.Value;
                                                break;
                                            case "websocketAddr":
                                                this.WebSocketAddress = reader.Value;
                                                break;
                                            case "websocketTCPNoDelay":
                                                this.WebSocketTCPNoDelay = XmlHelpers.StrToBool(reader.Value);
                                                break;
                                            case "cachehostAddr":
                                                this.CacheHostAddress = reader.Value;
                                                break;
                                            case "cachehostTCPNoDelay":
                                                this.CacheHostTCPNoDelay = XmlHelpers.StrToBool(reader.Value);
                                                break;
                                            case "SSLCertificate":
                                                this.SSLCertificate = reader.Value;
                                                break;
                                            case "minimumTLSVersion":
                                                this.MinimumTLSVersion = XmlHelpers.ParseIntEnum<EMinimumTLSVersion>(reader.Value, EMinimumTLSVersion.TLS_1_3);
                                                break;
                                            case "numGroups":
                                                // Int32.Parse throws for text such as "" or "4.0",
                                                // ending the read at this attribute.
                                                this.NumGroups = Int32.Parse(reader.Value);
                                                break;
                                            case "extendedStatus":
                                                this.ExtendedStatus = XmlHelpers.StrToBool(reader.Value);
                                                break;
                                            default:
                                                ReadAdditionalProp(reader.Name, reader.Value);
                                                break;
                                        }
                                    }
                                    // Returns from the last attribute to the element before the
                                    // skip below.
                                    reader.MoveToElement();
                                    break;
                            }

                            // Reached for every child element; content not handled above is
                            // passed over.
                            if (thisReadEnd)
                            {
                                XmlHelpers.SkipToEndElement(reader);
                            }
                        }
                    }
                }
            }

        }
    }
}
