/*
 * Holds the model classes behind several tree nodes of the configuration tool: the
 * JSON-over-WebSocket connector's settings, HTTP file-fetch entries, directory-copy entries, the
 * two containers that hold those entries, and the tree text of a managed child process. Each class
 * exposes its settings as properties that carry an order, a description and often a default for a
 * property grid. Each class writes these settings as XML attributes and reads them back one
 * attribute at a time through a switch on the attribute name. WSJConnector does this through the
 * WriteAdditionalProps and ReadAdditionalProp overrides. The two containers keep no child list of
 * their own: they write and read the entries held in the shared ConfigModel lists, creating each
 * loaded entry through the model's Add methods. Entry names go through the model's rename methods,
 * so each entry needs its ConfigModel set before a name is assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO.Compression;
using System.Windows.Forms;
using System.Xml;

namespace ConnectConfig
{
    //
    // Classes implementing the model layer of the configuration
    // tool (deriving from TreeEntry).
    //
    public partial class ConfigModel
    {
        // The JSON over WebSocket feed connector
        [TypeConverter(typeof(PropertySorter))]
        public class WSJConnector : WSConnector
        {
            // Endpoint mode - enum
            public enum EEndpointMode
            {
                /// <summary>
                /// These member names are what WriteAdditionalProps passes through LowercaseInitial
                /// for the endpointMode attribute, and what ReadAdditionalProp turns back through
                /// ParseEnum, so renaming a member changes the saved text and breaks files that
                /// hold the old name.
                /// </summary>
                InteractiveByDefault, InteractiveOnly, BroadcastByDefault, BroadcastOnly
            };

            [     PropertyOrder(100),
                DefaultValue(EEndpointMode.InteractiveByDefault),
                Description("Interactive mode means that the client must request the data it wants, either by issuing subscriptions " +
                            "or snapshots. Broadcast mode means the client receives all permissioned data (potentially " +
                            "a considerable quantity of data – supported for shared caches only). Where either mode is set " +
                            "'ByDefault', the client may specify the other mode in the initial logon message.\r\n\r\n" +
                            "This option may be specified on a per-user basis by setting the WebSocketClientMode user option (in the user directory) to one of " +
                            "interactiveByDefault, interactiveOnly, broadcastByDefault or broadcastOnly."
                    )]
            public EEndpointMode EndpointMode
            {
                // Starts as InteractiveByDefault through the DefaultValue attribute. It is saved
                // on every write, so a loaded file always reproduces the mode that was chosen.
                get; set;
            }

            /// <summary>
            /// Always written, even when empty. Only FilteredFields and DataFilterFieldName are
            /// tested for length before they are written.
            /// </summary>
            [PropertyOrder(105), DefaultValue(""),
                Description("Specify the record prefix to identify list records, e.g. \"0#\", to enable subscription to the records in lists in broadcast mode.")]
            public string BroadcastListPrefix { get; set; }

            /// <summary>
            /// WriteAdditionalProps reads Length on this property, so it must be non-null when
            /// saving; an empty string means the filteredFields attribute is left out.
            /// </summary>
            [     PropertyOrder(110),
                DefaultValue(""),
                Description("Comma-separated list of fields to be filtered out of data delivered by WSJConnector. The * character may be used for wildcard matches.\r\n\r\n" +
                            "Additional fields (to any specified globally in the configuration) may be filtered on a per-user basis through the WebSocketFilteredFields user option (in the user directory)."
                    )]
            public string FilteredFields { get; set; }

            /// <summary>
            /// Written only when true. A file without the attribute leaves the value at its default
            /// of false when read back.
            /// </summary>
            [     PropertyOrder(111),
                DefaultValue(false),
                Description("Strip any source prefix from the record name when sending subscription update (sub) messages.")]
            public bool StripSourceFromRecordName { get; set; }

            /// <summary>
            /// This property gates its partner: DataFilterFieldValues is written only when this
            /// name is non-empty. For example, values "X,Y" with an empty name are dropped on save
            /// and come back as the default on the next load.
            /// </summary>
            [     PropertyOrder(112),
                DefaultValue(""),
                Description("To enable data filtering, set dataFilterFieldName to the name of a field indicating that data is bad and updates should be stopped.")]
            public string DataFilterFieldName { get; set; }

            [     PropertyOrder(113),
                DefaultValue(""),
                Description("To enable data filtering, set dataFilterFieldValues to a comma-separated list of 'bad' values.")]
            public string DataFilterFieldValues { get; set; }

            /// <summary>
            /// Along with PublishFloatingPointAsDouble and SuppressPublishingACKs, this is always
            /// written as an attribute, whether true or false.
            /// </summary>
            [PropertyOrder(115), DefaultValue(false),
                Description("Set to True to enable support for publishing. Not available on broadcast mode connections.")]
            public bool EnablePublishing { get; set; }


            [     PropertyOrder(116),
                DefaultValue(false),
                Description("Set to True to publish floating-point values as doubles, or False (default) to publish floating-point values using Connect's Decimal type.\r\n\r\n" +
                        "This setting can be overridden on a per-user basis using the WebSocketPublishFloatingPointAsDouble user option in the user directory."
                    )]
            public bool PublishFloatingPointAsDouble { get; set; }

            [PropertyOrder(117), DefaultValue(false),
                Description("Set to True to suppress publishing responses on successful publishing (ACKed, Published, Optimised)")]
            public bool SuppressPublishingACKs { get; set; }


            /// <summary>
            /// Limit, Burst and Rate are saved as a group. If any one of them is unset (an empty
            /// string, or a Rate of 0), none of the egress attributes are written, including
            /// BufferMax and CacheHostSendBuffer.
            /// </summary>
            [     PropertyOrder(120),
                Description("To enable egress limiting (i.e. limiting maximum output bandwidth usage), specify the number of bytes credited to connections per egress limiting time period (see also egress limiting rate). Alternatively, the limit may be specified in bytes/s, kB/s, Mbps or MB/s by appending one of these units to the value.\r\n\r\n" +
                            "This option may be specified on a per-user basis through the WebSocketEgressLimit user option (in the user directory)."
                    ), DefaultValue(""), Advanced]
            public string EgressLimitingLimit { get; set; }

            [     PropertyOrder(130),
                Description("To enable egress limiting (i.e. limiting maximum output bandwidth usage), specify the maximum number of unused bytes credit that can be accrued by connections to allow occasional burst transmission (see also egress limiting limit). Alternatively, the burst may be specified in bytes/s, kB/s, Mbps or MB/s by appending one of these units to the value.\r\n\r\n" +
                            "This option may be specified on a per-user basis through the WebSocketEgressBurst user option (in the user directory)."
                    ), DefaultValue(""), Advanced]
            public string EgressLimitingBurst { get; set; }

            [     PropertyOrder(140),
                Description("To enable egress limiting (i.e. limiting maximum output bandwidth usage), specify number of milliseconds that elapse between connections being credited with more bandwidth allowance (see also egress limiting limit). Set to 0 to disable egress limiting."
                    ), DefaultValue(0), Advanced]
            public int EgressLimitingRate { get; set; }

            /// <summary>
            /// Saved only when the limit, burst and rate trio is complete. A buffer maximum that is
            /// set on its own is lost on save.
            /// </summary>
            [     PropertyOrder(150),
                Description("To limit the egress buffer size (of queued data waiting to be sent) when egress-limiting, specify the maximum number of bytes for the client send buffer. This limits queued data when the configured egress limit is higher than available connection bandwidth. Leave empty for no limit. Optionally suffix with kB or MB.\r\n\r\n" +
                            "This option may be specified on a per-user basis through the WebSocketEgressBufMax user option (in the user directory)."
                    ), DefaultValue(""), Advanced]
            public string EgressLimitingBufferMax { get; set; }

            [     PropertyOrder(160),
                Description("Specify the CacheHost send buffer size in bytes when egress-limiting, or leave empty for no limit. Optionally suffix with kB or MB."), DefaultValue(""), Advanced]
            public string EgressLimitingCacheHostSendBuffer { get; set; }

            /// <summary>
            /// This flag and EndpointLogging are written only when true.
            /// </summary>
            [PropertyOrder(170), Description("Set to True to send server time (time) message, and record update time in update messages, allowing record delivery latency to be calculated."), DefaultValue(false)]
            public bool UpdateTimestamps { get; set; }

            [PropertyOrder(180), Description("Enable endpoint (per-session) data logging. When enabled, all messages sent/received by each endpoint (i.e. connection) are logged to a per-session log file."), DefaultValue(false)]
            public bool EndpointLogging { get; set; }

            /// <summary>
            /// Written only when greater than 0. It is saved on its own, apart from the buffer high
            /// and low pair below.
            /// </summary>
            [PropertyOrder(200), Description("Set the maximum number of in-flight subscriptions to allow. This limits the number of in-progress subscription requests made with upstream data sources."), DefaultValue(0), Advanced]
            public int SubLimitingMaxInflight { get; set; }

            /// <summary>
            /// The high and low marks are saved as a pair: if either is empty, neither attribute is
            /// written.
            /// </summary>
            [PropertyOrder(210), Description("If this value is set, then when the output buffer (towards client) exceeds the size specified, subscription requests are queued, until the buffer reaches the level specified by SubLimitingBufferLow. This ensures new subscription are not made until the outgoing data buffer is sufficiently clear. Optionally suffix with kB or MB."), DefaultValue(""), Advanced]
            public string SubLimitingBufferHigh { get; set; }

            [PropertyOrder(220), Description("Used to specify lower buffer limit, in conjunction with SubLimitingBufferHigh. Optionally suffix with kB or MB."), DefaultValue(""), Advanced]
            public string SubLimitingBufferLow { get; set; }

            /// <summary>
            /// A value above 0 is the gate for all five LoginThrottle attributes. When it is 0, the
            /// level and hold-off values are not saved even if they are set.
            /// </summary>
            [PropertyOrder(230), Description("Setting this value enables the login throttling mechanism, that ensures repeated logins in quick succession are not deleterious to the system's health. This value specifies the amount of milliseconds during which to count connection attempts by each user. See LoginThrottle... parameters below for further details"), DefaultValue(0), Advanced]
            public int LoginThrottleIntervalMs { get; set; }

            [PropertyOrder(240), Description("If the number of repeated connection attempts made during the period specified by LoginThrottleIntervalMs, exceeds the level specified by this value, a configurable hold-off or delay period is introduced before the client can request data. The length of the hold off time is specified using the LoginThrottleHoldOffMs and LoginThrottleHoldOffIncMs parameters."), DefaultValue(0), Advanced]
            public int LoginThrottleHoldOffLevel { get; set; }

            [PropertyOrder(250), Description("Specifies the hold-off time, in milliseconds, to delay the data flow if a client exceeds the LoginThrottleHoldOffLevel."), DefaultValue(0), Advanced]
            public int LoginThrottleHoldOffMs { get; set; }

            [PropertyOrder(260), Description("Specifies how much additional hold-off time, in milliseconds, to delay the data flow each time a client exceeds the LoginThrottleHoldOffLevel within the period specified by LoginThrottleIntervalMs."), DefaultValue(0), Advanced]
            public int LoginThrottleHoldOffIncMs { get; set; }

            [PropertyOrder(270), Description("If the number of repeated connection attempts made during the period specified by LoginThrottleIntervalMs, exceeds the level specified by this value, then the exceeding connection/authentication attempt is forcibly disconnected."), DefaultValue(0), Advanced]
            public int LoginThrottleDisconnectLevel { get; set; }




            public override string GetTreeDescription()
            {
                return "The JSON over WebSocket feed adapter (WSJConnector) converts between vanilla ConnectStream (as used by the CacheHost and InterConnect provider) and simple JSON messages sent over a WebSocket connection. It allows market data subscription and snapshot from any environment supporting JSON over WebSocket. It can operate either in broadcast mode (where all available data is delivered automatically to connecting clients), or in interactive mode (where clients issue subscriptions and snapshot requests for the data that they wish to receive).";
            }

            public WSJConnector()
                : base("WSJConnector", 210)
            {
                // The writer calls Length on several string properties, so those must already be
                // non-null after this call or after loading, before WriteAdditionalProps runs.
                XmlHelpers.InitDefaultProperties<WSJConnector>(this);
            }

            /// <summary>
            /// Only settings that are enabled or complete get attributes, apart from a core set
            /// that is always written. So a saved file holds gaps that ReadAdditionalProp fills by
            /// leaving the defaults in place.
            /// </summary>
            protected override void WriteAdditionalProps(XmlWriter writer)
            {
                // The enum name goes through LowercaseInitial on the way out and through ParseEnum
                // on the way in, so the two helpers must agree on the text form.
                writer.WriteAttributeString("endpointMode", XmlHelpers.LowercaseInitial(this.EndpointMode.ToString()));
                writer.WriteAttributeString("broadcastListPrefix", this.BroadcastListPrefix);
                if (this.FilteredFields.Length > 0) writer.WriteAttributeString("filteredFields", this.FilteredFields);
                if (this.StripSourceFromRecordName) writer.WriteAttributeString("stripSourceFromRecordName", XmlHelpers.BoolToStr(this.StripSourceFromRecordName));
                // The name and the values are written together, and the values are written without
                // a length test, so DataFilterFieldValues must be non-null whenever a name is set.
                if (this.DataFilterFieldName.Length > 0)
                {
                    writer.WriteAttributeString("dataFilterFieldName", this.DataFilterFieldName);
                    writer.WriteAttributeString("dataFilterFieldValues", this.DataFilterFieldValues);
                }
                writer.WriteAttributeString("enablePublishing", XmlHelpers.BoolToStr(this.EnablePublishing));
                writer.WriteAttributeString("publishFloatingPointAsDouble", XmlHelpers.BoolToStr(this.PublishFloatingPointAsDouble));

                writer.WriteAttributeString("suppressPublishingACKs", XmlHelpers.BoolToStr(this.SuppressPublishingACKs));

                // Worked case: Limit "100kB/s", Burst "200kB/s" and Rate 500 write all three
                // attributes. The same Limit and Burst with Rate 0 write nothing for egress,
                // because a rate of 0 disables limiting.
                if (this.EgressLimitingLimit != "" && this.EgressLimitingBurst != "" && this.EgressLimitingRate > 0)
                {
                    writer.WriteAttributeString("egressLimitingLimit", this.EgressLimitingLimit);
                    writer.WriteAttributeString("egressLimitingBurst", this.EgressLimitingBurst);
                    writer.WriteAttributeString("egressLimitingRate", this.EgressLimitingRate.ToString());

                    // The optional buffer attributes sit inside the trio test, so they only matter
                    // when egress limiting itself is saved.
                    if (this.EgressLimitingBufferMax.Length > 0)
                        writer.WriteAttributeString("egressLimitingBufMax", this.EgressLimitingBufferMax);

                    if (this.EgressLimitingCacheHostSendBuffer.Length > 0)
                        writer.WriteAttributeString("egressLimitingCHSendBuf", this.EgressLimitingCacheHostSendBuffer);
                }

                if (this.UpdateTimestamps) writer.WriteAttributeString("updateTimestamps", XmlHelpers.BoolToStr(this.UpdateTimestamps));
                if (this.EndpointLogging) writer.WriteAttributeString("endpointLogging", XmlHelpers.BoolToStr(this.EndpointLogging));

                if (this.SubLimitingMaxInflight > 0) writer.WriteAttributeString("subLimitingMaxInflight", this.SubLimitingMaxInflight.ToString());
                // For example, High "1MB" with Low "" writes neither attribute, so the queueing
                // threshold needs both marks before it is persisted.
                if (this.SubLimitingBufferHigh != "" && this.SubLimitingBufferLow != "")
                {
                    writer.WriteAttributeString("subLimitingBufferHigh", this.SubLimitingBufferHigh);
                    writer.WriteAttributeString("subLimitingBufferLow", this.SubLimitingBufferLow);
                }

                // With IntervalMs 2000 and the other four values left at 0, all five attributes
                // are still written, and the zeros are saved as zeros.
                if (this.LoginThrottleIntervalMs > 0)
                {
                    writer.WriteAttributeString("loginThrottleIntervalMs", this.LoginThrottleIntervalMs.ToString());
                    writer.WriteAttributeString("loginThrottleHoldOffLevel", this.LoginThrottleHoldOffLevel.ToString());
                    writer.WriteAttributeString("loginThrottleHoldOffMs", this.LoginThrottleHoldOffMs.ToString());
                    writer.WriteAttributeString("loginThrottleHoldOffIncMs", this.LoginThrottleHoldOffIncMs.ToString());
                    writer.WriteAttributeString("loginThrottleDisconnectLevel", this.LoginThrottleDisconnectLevel.ToString());
                }
            }

            /// <summary>
            /// Unknown attribute names fall through the switch with no default branch and are
            /// ignored. Attributes that are missing leave the values set at construction. Each case
            /// stands alone, so the order of attributes in the file does not matter.
            /// </summary>
            protected override void ReadAdditionalProp(string name, string value)
            {
                switch (name)
                {
                    // The text must match a member of EEndpointMode as ParseEnum understands it.
                    // The value written at save time comes from the same enum, so a round trip
                    // stays consistent.
                    case "endpointMode": this.EndpointMode = XmlHelpers.ParseEnum<EEndpointMode>(value); break;
                    case "broadcastListPrefix": this.BroadcastListPrefix = value; break;
                    case "filteredFields": this.FilteredFields = value; break;
                    case "stripSourceFromRecordName": this.StripSourceFromRecordName = XmlHelpers.StrToBool(value); break;
                    case "dataFilterFieldName": this.DataFilterFieldName = value; break;
                    case "dataFilterFieldValues": this.DataFilterFieldValues = value; break;
                    case "enablePublishing": this.EnablePublishing = XmlHelpers.StrToBool(value); break;
                    case "publishFloatingPointAsDouble": this.PublishFloatingPointAsDouble = XmlHelpers.StrToBool(value); break;

                    case "suppressPublishingACKs": this.SuppressPublishingACKs = XmlHelpers.StrToBool(value); break;

                    case "egressLimitingLimit": this.EgressLimitingLimit = value; break;
                    case "egressLimitingBurst": this.EgressLimitingBurst = value; break;
                    // int.Parse throws a FormatException for non-numeric text and an
                    // OverflowException for values outside Int32. The same holds for every numeric
                    // case below, so a hand-edited file with a bad number fails the load.
                    case "egressLimitingRate": this.EgressLimitingRate = int.Parse(value); break;
                    case "egressLimitingBufMax": this.EgressLimitingBufferMax = value; break;
                    case "egressLimitingCHSendBuf": this.EgressLimitingCacheHostSendBuffer = value; break;

                    case "updateTimestamps": this.UpdateTimestamps = XmlHelpers.StrToBool(value); break;
                    case "endpointLogging": this.EndpointLogging = XmlHelpers.StrToBool(value); break;

                    case "subLimitingMaxInflight": this.SubLimitingMaxInflight = int.Parse(value); break;
                    case "subLimitingBufferHigh": this.SubLimitingBufferHigh = value; break;
                    case "subLimitingBufferLow": this.SubLimitingBufferLow = value; break;

                    case "loginThrottleIntervalMs": this.LoginThrottleIntervalMs = int.Parse(value); break;
                    case "loginThrottleHoldOffLevel": this.LoginThrottleHoldOffLevel = int.Parse(value); break;
                    case "loginThrottleHoldOffMs": this.LoginThrottleHoldOffMs = int.Parse(value); break;
                    case "loginThrottleHoldOffIncMs": this.LoginThrottleHoldOffIncMs = int.Parse(value); break;
                    case "loginThrottleDisconnectLevel": this.LoginThrottleDisconnectLevel = int.Parse(value); break;
                }
            }




        };

        // The HTTPGetFiles configuration node
        [TypeConverter(typeof(PropertySorter))]
        public class HTTPGetFiles : TreeEntry
        {
            // name set via property manipulation
            [     PropertyOrder(10),
                Description("Name (for identification only)")]
            public string Name
            {
                // The name is not stored on this class: reading returns the base ItemName, and
                // setting it asks the model to rename the entry.
                get { return ItemName; }
                // The setter uses m_configModel, so it only works after SetConfigModel has run.
                // The constructor calls SetConfigModel first for this reason.
                set { m_configModel.RenameHTTPGetFiles(this, value); }
            }

            [     PropertyOrder(20),
                Description("Source path (http or https URL of a directory) from which to retrieve files. Any environment variables in the source are expanded.")]
            public string Source { get; set; }

            [     PropertyOrder(30),
                Description("Destination directory to which files are copied. Any environment variables in the destination directory are expanded. If a full path is not specified for the destination directory, it is interpreted as relative to the active configuration directory.")]
            public string Destination { get; set; }

            [     PropertyOrder(40),
                Description("Name of file (within  Source) which lists the configuration files to be retrieved. Each filename should be on a separate line.")]
            public string IndexFile { get; set; }

            /// <summary>
            /// Starts at 5000 through DefaultValue and is always written by WriteXml, so it is
            /// never absent from a saved entry.
            /// </summary>
            [     PropertyOrder(50),
                Description("Timeout (specified in milliseconds) for HTTP file retrieval. Default 5000 ms."),
                DefaultValue(5000)]
            public int Timeoutms { get; set; }

            /// <summary>
            /// The value is the bitwise OR of the chosen flags, stored as a decimal int. The
            /// example in the description works out as 0x1000 + 0x2000 + 0x100 = 4096 + 8192 + 256
            /// = 12544.
            /// </summary>
            [     PropertyOrder(60),
                Description("WINHTTP_OPTION_SECURITY_FLAGS to set when making https requests,\r\ne.g. decimal 12544 for SECURITY_FLAG_IGNORE_CERT_CN_INVALID (0x1000) | SECURITY_FLAG_IGNORE_CERT_DATE_INVALID (0x2000) | SECURITY_FLAG_IGNORE_UNKNOWN_CA (0x100)"),
                DefaultValue(0), Advanced]
            public int SecurityFlags { get; set; }

            /// <summary>
            /// Unlike the other strings here, CertStore and CertSubject carry no DefaultValue,
            /// which is why WriteXml tests them for null as well as for an empty string.
            /// </summary>
            [     PropertyOrder(70),
                Description("If using an https server requiring a client certificate, the name of the current user's certificate store from which to retrieve the client certificate.")]
            public string CertStore { get; set; }

            [     PropertyOrder(80),
                Description("If using an https server requiring a client certificate, an extract of the certificate subject name to use in order to find the correct certificate. Leave empty to instead search by the issuer list provided by the HTTP server.")]
            public string CertSubject { get; set; }

            public override string GetTreeDescription()
            {
                return "The files listed in the specified index file will be fetched from the specified source URL (by http or https) and written to the specified destination directory.";
            }

            /// <summary>
            /// The order matters: the config model must be attached before anything that might
            /// assign Name, because the Name setter routes through m_configModel.
            /// </summary>
            public HTTPGetFiles(ConfigModel configModel) : base("", 0) // abnormal constructor for child entries
            {
                this.SetConfigModel(configModel);
                XmlHelpers.InitDefaultProperties<HTTPGetFiles>(this);
            }

            /// <summary>
            /// Name, source, destination, index and timeout are always written. securityFlags is
            /// written only when non-zero, and the certificate attributes only when present. The
            /// container supplies the enclosing HTTPGetFile element.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteAttributeString("name", this.Name);
                writer.WriteAttributeString("source", this.Source);
                writer.WriteAttributeString("destination", this.Destination);
                writer.WriteAttributeString("index", this.IndexFile);
                writer.WriteAttributeString("timeout", this.Timeoutms.ToString());
                if (this.SecurityFlags != 0) writer.WriteAttributeString("securityFlags", this.SecurityFlags.ToString());
                // A null or empty store omits the attribute. On reload the property then keeps
                // whatever value construction gave it.
                if (this.CertStore != null && this.CertStore.Length > 0) writer.WriteAttributeString("certStore", this.CertStore);
                if (this.CertSubject != null && this.CertSubject.Length > 0) writer.WriteAttributeString("certSubject", this.CertSubject);
            }

            /// <summary>
            /// Only attributes are read, and readEnd is left untouched. The caller's flag therefore
            /// decides whether the reader is advanced to the end element afterwards.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                XmlHelpers.ReadAttributes(reader, new XmlHelpers.AttributeReadDelegate(this.ReadAttribute));
            }

            /// <summary>
            /// The base defaults are applied first, then the placeholder source, destination and
            /// index text replace them, so a new entry shows visibly unset paths rather than
            /// blanks.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();

                this.Source = "CONFIGURE_SOURCE";
                this.Destination = "CONFIGURE_DESTINATION";
                this.IndexFile = "index.txt";
            }

            /// <summary>
            /// Virtual so that a derived entry can handle further attribute names. Names that are
            /// not listed are ignored.
            /// </summary>
            protected virtual void ReadAttribute(string name, string value)
            {
                switch (name)
                {
                    // Setting the name here triggers the model's rename rather than a plain
                    // assignment.
                    case "name": this.Name = value; break;
                    case "source": this.Source = value; break;
                    case "destination": this.Destination = value; break;
                    case "index": this.IndexFile = value; break;
                    // timeout and securityFlags go through int.Parse and throw on text that is not
                    // a number.
                    case "timeout": this.Timeoutms = int.Parse(value); break;
                    case "securityFlags": this.SecurityFlags = int.Parse(value); break;
                    case "certStore": this.CertStore = value; break;
                    case "certSubject": this.CertSubject = value; break;
                }
            }
        };

        // Collection of HTTPGetFiles children
        public class HTTPGetFilesCtr : TreeEntry
        {
            /// <summary>
            /// Unlike the child entries, the container passes a fixed name to its base. It still
            /// needs the model attached, because WriteXml and ReadXml work on the model's list.
            /// </summary>
            public HTTPGetFilesCtr(ConfigModel configModel) : base("HTTPGetFiles", 130)
            {
                this.SetConfigModel(configModel);
            }

            /// <summary>
            /// Returning false keeps the container node itself in the tree; only its entries are
            /// added or removed.
            /// </summary>
            public override bool IsDeleteSupported()
            {
                return false;
            }

            public override string[] GetAddItemTypes()
            {
                return new string[] { "HTTPGetFiles" };
            }

            /// <summary>
            /// type and form are not used, because "HTTPGetFiles" is the only type offered by
            /// GetAddItemTypes. Passing true here differs from ReadXml, which passes false when
            /// creating entries from loaded XML.
            /// </summary>
            public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
            {
                return model.AddHTTPGetFiles(true);
            }

            public override string GetTreeDescription()
            {
                return "Configuration settings to allow the retrieval of configuration files from an HTTP server";
            }

            /// <summary>
            /// Iterates the model's m_httpGetFilesList rather than any child list on this node, so
            /// the saved order is the list order. An empty list writes no child elements.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                foreach (HTTPGetFiles item in m_configModel.m_httpGetFilesList)
                {
                    writer.WriteStartElement("HTTPGetFile");
                    item.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }

            /// <summary>
            /// Each HTTPGetFile element found creates a new entry in the model and hands it the
            /// reader. Any other element name is stepped over by Read. The loop ends at the end tag
            /// that matches the starting element.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                // The name is captured before any Read moves the reader, so that the loop can
                // recognise this element's own closing tag.
                string endTag = reader.Name;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == endTag)
                    {
                        // This end tag has now been consumed. Clearing readEnd tells the caller
                        // not to call SkipToEndElement again.
                        readEnd = false;
                        break;
                    }
                    else if (reader.NodeType == XmlNodeType.Element && reader.Name == "HTTPGetFile")
                    {
                        // An empty element such as <HTTPGetFile .../> has no separate end tag.
                        // Calling SkipToEndElement on it would run past it, so the flag is false
                        // for empty elements.
                        bool itemReadEnd = !reader.IsEmptyElement;
                        // Worked case: for <HTTPGetFile name="a"></HTTPGetFile>, itemReadEnd
                        // starts true. The entry's ReadXml leaves it true, so the next line
                        // consumes the closing tag. For <HTTPGetFile name="a"/>, the flag is false
                        // and nothing is skipped.
                        m_configModel.AddHTTPGetFiles(false).ReadXml(reader, ref itemReadEnd);
                        if (itemReadEnd) XmlHelpers.SkipToEndElement(reader);
                    }
                }
            }
        };

        // Copy directories configuration node
        [TypeConverter(typeof(PropertySorter))]
        public class CopyDirectory : TreeEntry
        {
            /// <summary>
            /// The member names, with a lowercase initial, form the timestamp attribute text, so
            /// renaming one changes the file format.
            /// </summary>
            public enum ETimestamp {
                    Always, Different, Newer
                }

            [     PropertyOrder(10),
                Description("Name (for identification only)")]
            public string Name
            {
                get { return ItemName; }
                // As with HTTPGetFiles, the name lives in ItemName and is changed only through the
                // model, which needs m_configModel already set.
                set { m_configModel.RenameCopyDirectory(this, value); }
            }

            [     PropertyOrder(20),
                Description("Source directory to be copied. Any environment variables in the source directory are expanded. If a full path is not specified for the source directory, it is interpreted as relative to the current configuration file.")]
            public string Source { get; set; }

            [     PropertyOrder(30),
                Description("Destination directory to which files in the source directory are copied. Any environment variables in the destination directory are expanded. If a full path is not specified for the destination directory, it is interpreted as relative to the active configuration directory.")]
            public string Destination { get; set; }

            /// <summary>
            /// Starts as Always, and SetNewItemDefaults does not change it, so a new entry copies
            /// unconditionally until this is edited.
            /// </summary>
            [     PropertyOrder(40),
                Description("Controls when existing files in the destination directory are overwritten by files in the source directory. Set to 'always' (default) to copy all files unconditionally. Set to 'different' to copy files with different timestamps. Set to 'newer' to copy files with newer timestamps."),
                DefaultValue(ETimestamp.Always)]
            public ETimestamp Timestamp { get; set; }

            public override string GetTreeDescription()
            {
                return "The files in the specified source directory will be copied to the specified destination directory if the source exists (subject to timestamp restrictions). The configuration is still accepted if the source directory cannot be found.";
            }

            /// <summary>
            /// SetConfigModel comes before InitDefaultProperties so that any later Name assignment
            /// can reach the model.
            /// </summary>
            public CopyDirectory(ConfigModel configModel) : base("", 0) // abnormal constructor for child entries
            {
                this.SetConfigModel(configModel);
                XmlHelpers.InitDefaultProperties<CopyDirectory>(this);
            }

            /// <summary>
            /// All four attributes are written every time. The timestamp text comes from
            /// LowercaseInitial and must parse back through ParseEnum in ReadAttribute.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteAttributeString("name", this.Name);
                writer.WriteAttributeString("source", this.Source);
                writer.WriteAttributeString("destination", this.Destination);
                writer.WriteAttributeString("timestamp", XmlHelpers.LowercaseInitial(this.Timestamp.ToString()));
            }

            /// <summary>
            /// Reads attributes only and leaves readEnd as the caller set it, so CopyDirectories
            /// decides whether to skip to the end element.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                XmlHelpers.ReadAttributes(reader, new XmlHelpers.AttributeReadDelegate(this.ReadAttribute));
            }

            /// <summary>
            /// Only the two paths get placeholders; Timestamp keeps its default.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();

                this.Source = "CONFIGURE_SOURCE";
                this.Destination = "CONFIGURE_DESTINATION";
            }

            /// <summary>
            /// The timestamp case depends on ParseEnum accepting the text that WriteXml produced.
            /// Unknown names are ignored.
            /// </summary>
            protected virtual void ReadAttribute(string name, string value)
            {
                switch (name)
                {
                    case "name": this.Name = value; break;
                    case "source": this.Source = value; break;
                    case "destination": this.Destination = value; break;
                    case "timestamp": this.Timestamp = XmlHelpers.ParseEnum<ETimestamp>(value); break;
                }
            }
        };

        // Collection of CopyDirectory children
        public class CopyDirectories : TreeEntry
        {
            /// <summary>
            /// Works the same way as HTTPGetFilesCtr, but its entries live in m_copyDirectoryList
            /// on the model.
            /// </summary>
            public CopyDirectories(ConfigModel configModel) : base("CopyDirectories", 129)
            {
                this.SetConfigModel(configModel);
            }

            public override bool IsDeleteSupported()
            {
                return false;
            }

            public override string[] GetAddItemTypes()
            {
                return new string[] { "CopyDirectory" };
            }

            /// <summary>
            /// The arguments are not used: the only item type is "CopyDirectory", and true is
            /// passed where ReadXml passes false.
            /// </summary>
            public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
            {
                return model.AddCopyDirectory(true);
            }

            public override string GetTreeDescription()
            {
                return "Configuration settings to allow the automatic copying of configuration files";
            }

            /// <summary>
            /// Writes one CopyDirectory element per entry, in the model's list order. The entry
            /// writes only its attributes inside that element.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                foreach (CopyDirectory item in m_configModel.m_copyDirectoryList)
                {
                    writer.WriteStartElement("CopyDirectory");
                    item.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }

            /// <summary>
            /// Same loop as HTTPGetFilesCtr.ReadXml: entries are created through the model as
            /// elements arrive, and reading stops at the end tag that matches the start element,
            /// after clearing readEnd.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                string endTag = reader.Name;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == endTag)
                    {
                        readEnd = false;
                        break;
                    }
                    else if (reader.NodeType == XmlNodeType.Element && reader.Name == "CopyDirectory")
                    {
                        // This is false for a self-closing element, so SkipToEndElement is skipped
                        // when there is no end tag to consume.
                        bool itemReadEnd = !reader.IsEmptyElement;
                        // Creating the entry through the model places it in m_copyDirectoryList
                        // before its attributes are read, so the rename that the name attribute
                        // triggers finds it.
                        m_configModel.AddCopyDirectory(false).ReadXml(reader, ref itemReadEnd);
                        if (itemReadEnd) XmlHelpers.SkipToEndElement(reader);
                    }
                }
            }
        };

        // Managed process configuration node
        [TypeConverter(typeof(PropertySorter))]
        public partial class ManagedProcess : TreeEntry
        {
            /// <summary>
            /// Only the tree description of ManagedProcess is defined here; its settings and XML
            /// handling come from the other parts of this partial class.
            /// </summary>
            public override string GetTreeDescription()
            {
                return "Child process run under control of the Cache Host";
            }
        };
    }
}
