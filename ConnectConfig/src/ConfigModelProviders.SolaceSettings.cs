/*
 * Holds the editable settings of a Solace publish/subscribe provider and of a subscribe-only
 * protobuf variant, and converts the Solace provider's settings to and from XML attributes. The
 * attributes on each property tell the property grid how to group, order, default, describe and
 * edit it. Settings fall into provider, subscription and publishing groups. Each group has a
 * writer that emits one XML attribute per setting and a reader that takes one attribute name/value
 * pair per call and switches on the name to set the matching property. A new setting needs an
 * entry in both its group's writer and reader, under the same attribute name, or it is lost on a
 * save and reload.
 */
using System;
using System.Drawing.Design;
using System.Xml;
using System.Xml.Schema;
using System.ComponentModel;
using System.Windows.Forms;

// Declarations for Connect config (XML) file in-memory model - providers

namespace ConnectConfig
{
    partial class ConfigModelProviders
    {
        public partial class SolaceProvider : PubSubProvider
        {
            /// <summary>
            /// Payload formats a Solace message can carry. The integer value of the member is
            /// stored, not its name: for an int-based enum GetHashCode yields that integer, and the
            /// reader casts the parsed number back. SDTMap=0, Binary=1, String=2 and XML=3 are
            /// therefore fixed by saved files, and inserting or reordering members would change
            /// what existing configurations mean.
            /// </summary>
            public enum EPayloadType
            {
                SDTMap,
                Binary,
                String,
                XML,
            }
            /// <summary>
            /// Saved as the provider attribute 'generateSessionClientName' through
            /// XmlHelpers.BoolToStr and read back with StrToBool.
            /// </summary>
            [PropertyOrder(45)]
            [Category("Provider")]
            [DefaultValue(true)]
            [Description("Set to 'True' to generate a Session Client Name in the format \"hostname/process ID/GUID\" (default) or 'False' to leave this to be generated automatically by the Solace API")]
            public bool GenerateSessionClientName { get; set; }
            /// <summary>
            /// Saved as 'cacheName' through XmlHelpers.WriteSetProp rather than a plain attribute
            /// write. Its description makes CacheRequestReplyTimeoutms depend on it.
            /// </summary>
            [PropertyOrder(14)]
            [Category("Provider")]
            [Description("To establish a cache session and issue cache requests with SolCache (rather than subscribing directly to the Solace Appliance), populate CacheName with the identifier of the Distributed Cache to send cache requests to")]
            public string CacheName { get; set; }
            /// <summary>
            /// Saved as the numeric 'payloadType' attribute, so the stored text is a digit such as
            /// '0' for SDTMap, not the member name.
            /// </summary>
            [PropertyOrder(50)]
            [Category("Provider")]
            [DefaultValue(EPayloadType.SDTMap)]
            [Description("Payload type. Use SDTMap (default) to publish/subscribe to multiple fields in an SDT Map. Alternatively, a binary, string or XML payload can be published/subscribed to from a single Connect field.")]
            [Advanced]
            public EPayloadType PayloadType { get; set; }
            /// <summary>
            /// Saved as 'dataField' with a plain WriteAttributeString on every write, whatever the
            /// payload type.
            /// </summary>
            [PropertyOrder(60)]
            [Category("Provider")]
            [DefaultValue("DATA")]
            [Description("Connect field name when publishing/subscribing to a single field by using a PayloadType of Binary, String or XML.\r\n\r\nIf populated when PayloadType is SDTMap, this allows the payload to be overridden through the PAYLOAD publishing option.")]
            [Advanced]
            public string DataField { get; set; }
            /// <summary>
            /// Saved as 'dataFieldUTF8' on every write, even when PayloadType is SDTMap and the
            /// setting has no effect.
            /// </summary>
            [PropertyOrder(70)]
            [Category("Provider")]
            [DefaultValue(true)]
            [Description("When subscribing to a single field by using a PayloadType of Binary, String or XML: set DataFieldUTF8 to true if the data should be interpretted as UTF-8; set DataFieldUTF8 to false to write raw bytes into a string-type field without processing.\r\nWhen publishing to a single field, a 'wide string' field is always converted to UTF-8 and a 'string' field is written without modification.\r\n\r\nThis setting is not used when PayloadType is SDTMap (default).")]
            [Advanced]
            public bool DataFieldUTF8 { get; set; }
            /// <summary>
            /// Saved as 'fallbackReceiveSingleField' on every write.
            /// </summary>
            [PropertyOrder(80)]
            [Category("Provider")]
            [DefaultValue(false)]
            [Description("When PayloadType is SDTMap, allow fallback processing of incoming messages in Binary, String or XML format as a single field.")]
            [Advanced]
            public bool FallbackReceiveSingleField { get; set; }
            /// <summary>
            /// The PGDirectoryChooser editor gives the grid a directory picker. The value is
            /// written as 'sslTrustStoreDirectory', but the reader also accepts the name in the
            /// trailing comment, so both spellings load into this one property.
            /// </summary>
            [PropertyOrder(90)]
            [Category("Provider")]
            [Description("To allow a TLS (SSL) connection to be established to Solace, one or more trusted certificate files must be provided. These files must be placed in a directory, and the directory location provided here. If a full path is not specified for the trust store directory, it is interpreted as relative to the current configuration file.")]
            [DefaultValue("")]
            [Editor(typeof(PGDirectoryChooser), typeof(UITypeEditor))]
            public string SSLTrustStoreDirectory { get; set; }     // SESSION_SSL_TRUST_STORE_DIR

            /// <summary>
            /// Saved as the subscription attribute 'readMsgType'. Its DefaultValue is false, but
            /// SetNewItemDefaults turns it on for newly created providers.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(10)]
            [Description("Set to 'True' to read the message type from the message userdata. Supported values are (INIT)IAL, (UPDA)TE, DROP and (STAL)E. Strings are null-terminated ASCII. Matching is done on only the first 4 bytes (characters) for speed.")]
            [DefaultValue(false)]
            public bool ReadMessageType { get; set; }

            /// <summary>
            /// On write the number passes through ZeroToEmptyString before WriteSetProp. With the
            /// value 0 ('use the API default'), the text handed on is empty rather than '0', and
            /// 3000 is passed as '3000'.
            /// </summary>
            [PropertyOrder(15)]
            [Category("Subscription")]
            [Description("The timeout period (in milliseconds) to wait for a response from the cache (CACHESESSION_RR_TIMEOUT_MS). The minimum configurable value is 3000 (3 seconds). Set to 0 to use Solace API default value. Only used when CacheName is populated.")]
            [DefaultValue(0)]
            public int CacheRequestReplyTimeoutms { get; set; }    // CACHESESSION_RR_TIMEOUT_MS

            /// <summary>
            /// Kept as raw text such as '10M'. Nothing in this model parses or checks the number
            /// and unit, and WriteSetProp stores it under 'refreshLists'.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(20)]
            [Description("Frequency at which to refresh list subscriptions, specified as a number and a unit (H/M/S), e.g. '10M' for every 10 minutes (Solace list requests are non-updating snapshots)")]
            public string RefreshLists { get; set; }

            /// <summary>
            /// Saved as 'listSizeLimit' on every write, including the 0 that means no limit.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(30)]
            [Description("Maximum number of topics that will be retrieved to build a list, or 0 for no limit.\r\nA wildcard subscription is used with the available topics API, and this can return a very large number of cache topic names. The list size limit provides protection against this.")]
            [DefaultValue(1000)]
            public int ListSizeLimit { get; set; }

            /// <summary>
            /// Written like CacheRequestReplyTimeoutms: a 0 becomes an empty string before reaching
            /// WriteSetProp under 'listRequestTimeoutms'.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(40)]
            [DefaultValue(5000)]
            [Description("Timeout (in milliseconds) to wait for response to list (available topics) request")]
            public int ListRequestTimeoutms { get; set; }

            /// <summary>
            /// Written with the same zero-to-empty handling under 'listFilterTimeoutms'.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(50)]
            [DefaultValue(5000)]
            [Description("Timeout (in milliseconds) to wait for record snapshot responses when filtering a list (available topics) request")]
            public int ListFilterTimeoutms { get; set; }

            /// <summary>
            /// Saved as 'useNewTopicAdvertisement' on every write.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(60)]
            [DefaultValue(false)]
            [Description("Set to 'True' to subscribe to new topic advertisement messages and use these to update list subscriptions")]
            public bool UseNewTopicAdvertisement { get; set; }

            /// <summary>
            /// Saved as 'onBehalfOfSubscriptionRequestTopic' with a plain attribute write. The
            /// other on-behalf-of settings describe themselves as applying once this feature is
            /// enabled.
            /// </summary>
            [PropertyOrder(100)]
            [Category("Subscription")]
            [Description("To enable 'on behalf of' subscription request sending (requires custom infrastructure), specify the request topic to use.")]
            [DefaultValue("")]
            public string OnBehalfOfSubscriptionRequestTopic { get; set; }

            /// <summary>
            /// Stored as plain integer text under 'onBehalfOfSubscriptionBatchLimit' and parsed
            /// back with Int32.Parse.
            /// </summary>
            [PropertyOrder(110)]
            [Category("Subscription")]
            [Description("If 'on behalf of' subscription is enabled (requires custom infrastructure), this controls the maximum number of subscription requests issued in one message. This must currently be set to 1.")]
            [DefaultValue(1)]
            public int OnBehalfOfSubscriptionBatchLimit { get; set; }

            /// <summary>
            /// Stored in seconds, unlike the millisecond timeouts above, under
            /// 'onBehalfOfSubscriptionTimeoutSeconds'.
            /// </summary>
            [PropertyOrder(120)]
            [Category("Subscription")]
            [Description("'On behalf of' subscription timeout (specified in seconds)")]
            [DefaultValue(60)]
            public int OnBehalfOfSubscriptionTimeoutSeconds { get; set; }

            /// <summary>
            /// Username formats for the on-behalf-of request. These are stored by member name
            /// passed through XmlHelpers.LowercaseInitial and read back with XmlHelpers.ParseEnum,
            /// so renaming a member changes the text written to configuration files.
            /// </summary>
            public enum EOnBehalfOfIdFormat
            {
                UsernameOnly,
                NameSamCompatible,
                NameUserPrincipal
            }

            /// <summary>
            /// Written as the enum name run through LowercaseInitial, under 'onBehalfOfIdFormat'.
            /// </summary>
            [PropertyOrder(130)]
            [Category("Subscription")]
            [DefaultValue(EOnBehalfOfIdFormat.NameSamCompatible)]
            [Description("Format of username sent in on-behalf-of request message BB_ID field. One of:\r\nUsernameOnly - Username only (e.g. 'user')\r\nNameSamCompatible - Domain and username, separated with backslash (e.g. 'domain\\user')\r\nNameUserPrincipal - User principal name (e.g. 'user@domain')")]
            public EOnBehalfOfIdFormat OnBehalfOfIdFormat { get; set; }

            /// <summary>
            /// Saved as 'onBehalfOfProcessLineState'. OnBehalfOfLineUpRecordsLive only matters when
            /// this is on.
            /// </summary>
            [PropertyOrder(140)]
            [Category("Subscription")]
            [Description("If 'on behalf of' subscription is enabled (requires custom infrastructure), this enables decoding of line state messages.")]
            [DefaultValue(false)]
            public bool OnBehalfOfProcessLineState { get; set; }

            /// <summary>
            /// Defaults to true, so LINE_UP sets records live unless it is switched off. Saved as
            /// 'onBehalfOfLineUpRecordsLive'.
            /// </summary>
            [PropertyOrder(150)]
            [Category("Subscription")]
            [Description("If processing of 'on behalf of' subscription line state messages is enabled (OnBehalfOfProcessLineState), this determines whether record states are set to 'live' on receiving a LINE_UP message.")]
            [DefaultValue(true)]
            public bool OnBehalfOfLineUpRecordsLive { get; set; }

            /// <summary>
            /// Written as 'convertToFourPartName' in the subscription group.
            /// PubConvertToFourPartName uses the same attribute name in the publishing group, and
            /// the two stay apart only because each is written and read by its own group's methods.
            /// </summary>
            [PropertyOrder(160)]
            [Category("Subscription")]
            [DefaultValue(false)]
            [Description("When applying prefix/suffix from a profile, convert a service|item name or a 4-part dot-separated TIB-style name to a 4-part slash-separated name. For example, X|Y becomes X/ANY/Y/NaE and A.B.C.D becomes A/B/C/D.")]
            public bool SubConvertToFourPartName { get; set; }

            /// <summary>
            /// Written only when it differs from 500, the same number as its DefaultValue, so an
            /// unchanged limit leaves no attribute in the file.
            /// </summary>
            [PropertyOrder(170)]
            [Category("Subscription")]
            [DefaultValue(500)]
            [Description("Maximum number of SolCache requests that may be outstanding at once. Default 500.")]
            public int OutstandingCacheRequestLimit { get; set; }

            /// <summary>
            /// Written only when nonzero, so the default of no retries leaves no attribute.
            /// </summary>
            [PropertyOrder(180)]
            [Category("Subscription")]
            [DefaultValue(0)]
            [Description("Number of times to retry SolCache requests for a record when initial image is not received. Default 0.")]
            public int CacheRetryCount { get; set; }

            /// <summary>
            /// The property name differs from its XML name: it is stored as 'fieldMappingFile'
            /// through WriteSetProp. PGExternalFileEditor supplies the grid's file editor.
            /// </summary>
            [PropertyOrder(500)]
            [Category("Subscription")]
            [Description("Filename of optional subscription field mapping dictionary (or empty if no mapping is required)")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string SubFieldMappingFile { get; set; }

            /// <summary>
            /// Written only when true. When the attribute is absent, reading leaves the property at
            /// whatever value it held beforehand.
            /// </summary>
            [PropertyOrder(1000)]
            [Category("Subscription")]
            [DefaultValue(false)]
            [Description("Set to 'True' to enable latency measurement. This option is primarily for MDXT use. Enabling it will have a slight impact on throughput.")]
            [Advanced]
            public bool MeasureLatency { get; set; }

            /// <summary>
            /// Saved as 'senderId' in the publishing group. Only the custom part is configured
            /// here; the description says the prefix is added elsewhere.
            /// </summary>
            [PropertyOrder(10)]
            [Category("Publishing")]
            [Description("Set a custom Sender ID, instead of using the Solace API-generated one. The ID specified will be prefixed with username, machine name and Connect instance to ensure its uniqueness.\r\nNote: Multiple Solace providers running in the same Connect instance MUST have different Sender IDs configured.")]
            public string SenderId { get; set; }

            /// <summary>
            /// Saved as 'sendSenderId'. SetNewItemDefaults turns it on for new providers.
            /// </summary>
            [PropertyOrder(20)]
            [Category("Publishing")]
            [DefaultValue(false)]
            [Description("Set to 'True' to add the Sender ID to published messages")]
            public bool SendSenderId { get; set; }

            /// <summary>
            /// Saved as 'sendMsgType'. SetNewItemDefaults turns it on for new providers, and
            /// SendInitialOnFirstPub depends on it.
            /// </summary>
            [PropertyOrder(29)]
            [Category("Publishing")]
            [DefaultValue(false)]
            [Description("Set to 'True' to write the message type to the message userdata. Supported values are (INIT)IAL, (UPDA)TE, DROP and (STAL)E.")]
            public bool SendMsgType { get; set; }

            /// <summary>
            /// Saved as 'sendInitialOnFirstPub' on every write, whether or not SendMsgType is set.
            /// </summary>
            [PropertyOrder(30)]
            [Category("Publishing")]
            [DefaultValue(false)]
            [Description("Set to 'True' to send the 'INITIAL' message type when publishing a record for the first time (ignored unless SendMsgType is 'True')")]
            public bool SendInitialOnFirstPub { get; set; }

            /// <summary>
            /// Saved as 'sendTimestamp'. SetNewItemDefaults turns it on for new providers.
            /// </summary>
            [PropertyOrder(40)]
            [Category("Publishing")]
            [DefaultValue(false)]
            [Description("Set to 'True' to add a Timestamp to published messages")]
            public bool SendTimestamp { get; set; }

            /// <summary>
            /// Publishing counterpart of SubConvertToFourPartName, also stored as
            /// 'convertToFourPartName' but inside the publishing group.
            /// </summary>
            [PropertyOrder(50)]
            [Category("Publishing")]
            [DefaultValue(false)]
            [Description("When applying prefix/suffix from a profile, convert a service|item name or a 4-part dot-separated TIB-style name to a 4-part slash-separated name. For example, X|Y becomes X/ANY/Y/NaE and A.B.C.D becomes A/B/C/D.")]
            public bool PubConvertToFourPartName { get; set; }

            /// <summary>
            /// Saved as 'publishingLog' on every write.
            /// </summary>
            [PropertyOrder(60)]
            [Category("Publishing")]
            [DefaultValue(false)]
            [Description("Write details of all records published to a separate publishing log file")]
            public bool PublishingLog { get; set; }

            /// <summary>
            /// Saved as 'publishingLogDirectory' with a plain attribute write. The empty default
            /// selects the standard log location.
            /// </summary>
            [PropertyOrder(70)]
            [Category("Publishing")]
            [DefaultValue("")]
            [Description("Specify the directory in which to create publishing log files. If empty (default), the standard log file location is used.")]
            public string PublishingLogDirectory { get; set; }

            /// <summary>
            /// Prepares a freshly created provider. Four message flags are switched on, and host,
            /// user and VPN are set to visible placeholder text the user must replace.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                // The base runs first so that the assignments below override anything it sets for
                // the same properties.
                base.SetNewItemDefaults();

                ReadMessageType = true;
                SendMsgType = true;
                SendSenderId = true;
                SendTimestamp = true;

                // Placeholder values rather than real endpoints, so a new provider is visibly
                // unconfigured until these three are edited.
                Host = "CONFIGURE_HOST";
                Username = "CONFIGURE_USER";
                VPN = "CONFIGURE_VPN";
            }

            /// <summary>
            /// Writes the provider-group settings as attributes on the element the writer is
            /// positioned in. Settings passed through WriteSetProp or ZeroToEmptyString go through
            /// those helpers, and the rest are written directly.
            /// </summary>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                writer.WriteAttributeString("host", this.Host);
                writer.WriteAttributeString("username", this.Username);
                writer.WriteAttributeString("vpn", this.VPN);
                writer.WriteAttributeString("password", this.Password);
                writer.WriteAttributeString("useCredentialManager", XmlHelpers.BoolToStr(this.UseCredentialManager));
                writer.WriteAttributeString("sessionConnectRetries", this.SessionConnectRetries.ToString());
                writer.WriteAttributeString("sessionReconnectRetries", this.SessionReconnectRetries.ToString());
                XmlHelpers.WriteSetProp(writer, "compressionLevel", this.CompressionLevel);
                // Both keep-alive values turn 0 into an empty string before WriteSetProp, and the
                // reader turns text back into a number with Int32.Parse.
                XmlHelpers.WriteSetProp(writer, "keepAliveIntms", XmlHelpers.ZeroToEmptyString(this.KeepAliveIntervalms.ToString()));
                XmlHelpers.WriteSetProp(writer, "keepAliveIntLimit", XmlHelpers.ZeroToEmptyString(this.KeepAliveIntervalLimit.ToString()));
                writer.WriteAttributeString("depermInds", XmlHelpers.BoolToStr(this.ProcessDepermIndications));
                writer.WriteAttributeString("generateSessionClientName", XmlHelpers.BoolToStr(this.GenerateSessionClientName));
                XmlHelpers.WriteSetProp(writer, "cacheName", this.CacheName);
                // Stores the enum as its integer, for example Binary becomes '1', and
                // OnReadXmlProvProp casts it back.
                writer.WriteAttributeString("payloadType", this.PayloadType.GetHashCode().ToString());
                writer.WriteAttributeString("dataField", this.DataField);
                writer.WriteAttributeString("dataFieldUTF8", XmlHelpers.BoolToStr(this.DataFieldUTF8));
                writer.WriteAttributeString("fallbackReceiveSingleField", XmlHelpers.BoolToStr(this.FallbackReceiveSingleField));
                XmlHelpers.WriteSetProp(writer, "sslTrustStoreDirectory", this.SSLTrustStoreDirectory);
            }

            /// <summary>
            /// Applies one provider-group attribute by name. Names are matched case-sensitively by
            /// the switch, and each call changes only the property its name selects.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                switch (name)
                {
                    case "host":
                        this.Host = value;
                        break;
                    case "username":
                        this.Username = value;
                        break;
                    case "vpn":
                        this.VPN = value;
                        break;
                    case "password":
                        this.Password = value;
                        break;
                    case "useCredentialManager":
                        this.UseCredentialManager = XmlHelpers.StrToBool(value);
                        break;
                    case "sessionConnectRetries":
                        // Int32.Parse needs integer text here; anything else throws a
                        // FormatException out of this method.
                        this.SessionConnectRetries = Int32.Parse(value);
                        break;
                    case "sessionReconnectRetries":
                        this.SessionReconnectRetries = Int32.Parse(value);
                        break;
                    case "compressionLevel":
                        this.CompressionLevel = value;
                        break;
                    case "keepAliveIntms":
                        this.KeepAliveIntervalms = Int32.Parse(value);
                        break;
                    case "keepAliveIntLimit":
                        this.KeepAliveIntervalLimit = Int32.Parse(value);
                        break;
                    case "depermInds":
                        this.ProcessDepermIndications = XmlHelpers.StrToBool(value);
                        break;
                    case "generateSessionClientName":
                        this.GenerateSessionClientName = XmlHelpers.StrToBool(value);
                        break;
                    case "cacheName":
                        this.CacheName = value;
                        break;
                    case "payloadType":
                        // The cast does not check range, so a number outside 0–3 loads without
                        // error as an EPayloadType value that no member names.
                        this.PayloadType = (EPayloadType)Int32.Parse(value);
                        break;
                    case "dataField":
                        this.DataField = value;
                        break;
                    case "dataFieldUTF8":
                        this.DataFieldUTF8 = XmlHelpers.StrToBool(value);
                        break;
                    case "fallbackReceiveSingleField":
                        this.FallbackReceiveSingleField = XmlHelpers.StrToBool(value);
                        break;
                    case "sslTrustStoreDirectory":
                        this.SSLTrustStoreDirectory = value;
                        break;
                    // Second spelling for the trust store directory. The writer only ever emits
                    // 'sslTrustStoreDirectory', so this form is accepted on read but never
                    // written.
                    case "SESSION_SSL_TRUST_STORE_DIR":
                        this.SSLTrustStoreDirectory = value;   // external form
                        break;

                    // Unrecognised attribute names are ignored and change nothing.
                    default:
                        break;
                }
            }

            /// <summary>
            /// Writes the subscription-group settings. Some are written only when they differ from
            /// a default, so reading a file that lacks them leaves those properties at their prior
            /// values.
            /// </summary>
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                writer.WriteAttributeString("readMsgType", XmlHelpers.BoolToStr(this.ReadMessageType));
                XmlHelpers.WriteSetProp(writer, "refreshLists", this.RefreshLists);
                writer.WriteAttributeString("listSizeLimit", this.ListSizeLimit.ToString());
                XmlHelpers.WriteSetProp(writer, "cacheRequestReplyTimeoutms", XmlHelpers.ZeroToEmptyString(this.CacheRequestReplyTimeoutms.ToString()));
                XmlHelpers.WriteSetProp(writer, "listRequestTimeoutms", XmlHelpers.ZeroToEmptyString(this.ListRequestTimeoutms.ToString()));
                XmlHelpers.WriteSetProp(writer, "listFilterTimeoutms", XmlHelpers.ZeroToEmptyString(this.ListFilterTimeoutms.ToString()));
                writer.WriteAttributeString("useNewTopicAdvertisement", XmlHelpers.BoolToStr(this.UseNewTopicAdvertisement));
                writer.WriteAttributeString("onBehalfOfSubscriptionRequestTopic", this.OnBehalfOfSubscriptionRequestTopic);
                writer.WriteAttributeString("onBehalfOfSubscriptionBatchLimit", this.OnBehalfOfSubscriptionBatchLimit.ToString());
                writer.WriteAttributeString("onBehalfOfSubscriptionTimeoutSeconds", this.OnBehalfOfSubscriptionTimeoutSeconds.ToString());
                // The enum is written by name with its first letter lowered, for example
                // NameSamCompatible as 'nameSamCompatible'.
                writer.WriteAttributeString("onBehalfOfIdFormat", XmlHelpers.LowercaseInitial(this.OnBehalfOfIdFormat.ToString()));
                writer.WriteAttributeString("onBehalfOfProcessLineState", XmlHelpers.BoolToStr(this.OnBehalfOfProcessLineState));
                writer.WriteAttributeString("onBehalfOfLineUpRecordsLive", XmlHelpers.BoolToStr(this.OnBehalfOfLineUpRecordsLive));
                XmlHelpers.WriteSetProp(writer, "fieldMappingFile", this.SubFieldMappingFile);
                // A false value is not written, so a false MeasureLatency leaves no attribute in
                // the file.
                if (this.MeasureLatency)
                    writer.WriteAttributeString("measureLatency", XmlHelpers.BoolToStr(this.MeasureLatency));
                writer.WriteAttributeString("convertToFourPartName", XmlHelpers.BoolToStr(this.SubConvertToFourPartName));

                // The 500 here must stay equal to the property's DefaultValue. Otherwise an
                // unchanged limit would start being written, or a changed one omitted.
                if (this.OutstandingCacheRequestLimit != 500)
                    writer.WriteAttributeString("outstandingCacheRequestLimit", this.OutstandingCacheRequestLimit.ToString());

                // The 0 here matches CacheRetryCount's DefaultValue, so only a nonzero retry count
                // appears in the file.
                if (this.CacheRetryCount != 0)
                    writer.WriteAttributeString("cacheRetryCount", this.CacheRetryCount.ToString());
            }

            /// <summary>
            /// Applies one subscription-group attribute by name. Attributes missing from the file
            /// never reach this method, so their properties keep the values they had before
            /// reading.
            /// </summary>
            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    case "readMsgType":
                        this.ReadMessageType = XmlHelpers.StrToBool(value);
                        break;
                    case "refreshLists":
                        this.RefreshLists = value;
                        break;
                    case "listSizeLimit":
                        this.ListSizeLimit = Int32.Parse(value);
                        break;
                    case "cacheRequestReplyTimeoutms":
                        this.CacheRequestReplyTimeoutms = Int32.Parse(value);
                        break;
                    case "listRequestTimeoutms":
                        this.ListRequestTimeoutms = Int32.Parse(value);
                        break;
                    case "listFilterTimeoutms":
                        this.ListFilterTimeoutms = Int32.Parse(value);
                        break;
                    case "useNewTopicAdvertisement":
                        this.UseNewTopicAdvertisement = XmlHelpers.StrToBool(value);
                        break;
                    case "onBehalfOfSubscriptionRequestTopic":
                        this.OnBehalfOfSubscriptionRequestTopic = value;
                        break;
                    case "onBehalfOfSubscriptionBatchLimit":
                        this.OnBehalfOfSubscriptionBatchLimit = Int32.Parse(value);
                        break;
                    case "onBehalfOfSubscriptionTimeoutSeconds":
                        this.OnBehalfOfSubscriptionTimeoutSeconds = Int32.Parse(value);
                        break;
                    case "onBehalfOfIdFormat":
                        // The text reaches ParseEnum in the lowercase-initial form produced by
                        // WriteXmlSubProps.
                        this.OnBehalfOfIdFormat = XmlHelpers.ParseEnum<EOnBehalfOfIdFormat>(value);
                        break;
                    case "onBehalfOfProcessLineState":
                        this.OnBehalfOfProcessLineState = XmlHelpers.StrToBool(value);
                        break;
                    case "onBehalfOfLineUpRecordsLive":
                        this.OnBehalfOfLineUpRecordsLive = XmlHelpers.StrToBool(value);
                        break;
                    case "fieldMappingFile":
                        this.SubFieldMappingFile = value;
                        break;
                    case "measureLatency":
                        this.MeasureLatency = XmlHelpers.StrToBool(value);
                        break;
                    // This name also exists in the publishing group. Arriving here, it sets only
                    // the subscription-side property.
                    case "convertToFourPartName":
                        this.SubConvertToFourPartName = XmlHelpers.StrToBool(value);
                        break;
                    case "outstandingCacheRequestLimit":
                        this.OutstandingCacheRequestLimit = Int32.Parse(value);
                        break;
                    case "cacheRetryCount":
                        this.CacheRetryCount = Int32.Parse(value);
                        break;

                    default:
                        break;
                }
            }

            /// <summary>
            /// Writes the publishing-group settings. Every one of them is written on each save,
            /// with no default-skipping.
            /// </summary>
            protected override void WriteXmlPubProps(XmlWriter writer)
            {
                writer.WriteAttributeString("sendMsgType", XmlHelpers.BoolToStr(this.SendMsgType));
                writer.WriteAttributeString("sendSenderId", XmlHelpers.BoolToStr(this.SendSenderId));
                writer.WriteAttributeString("sendInitialOnFirstPub", XmlHelpers.BoolToStr(this.SendInitialOnFirstPub));
                writer.WriteAttributeString("sendTimestamp", XmlHelpers.BoolToStr(this.SendTimestamp));
                // Written with a plain attribute write, even when no custom Sender ID has been
                // entered.
                writer.WriteAttributeString("senderId", this.SenderId);
                writer.WriteAttributeString("convertToFourPartName", XmlHelpers.BoolToStr(this.PubConvertToFourPartName));
                writer.WriteAttributeString("publishingLog", XmlHelpers.BoolToStr(this.PublishingLog));
                writer.WriteAttributeString("publishingLogDirectory", this.PublishingLogDirectory);
            }

            /// <summary>
            /// Applies one publishing-group attribute by name. Unknown names are ignored.
            /// </summary>
            protected override void OnReadXmlPubProp(string name, string value)
            {
                switch (name)
                {
                    case "sendMsgType":
                        this.SendMsgType = XmlHelpers.StrToBool(value);
                        break;
                    case "sendSenderId":
                        this.SendSenderId = XmlHelpers.StrToBool(value);
                        break;
                    case "sendInitialOnFirstPub":
                        this.SendInitialOnFirstPub = XmlHelpers.StrToBool(value);
                        break;
                    case "sendTimestamp":
                        this.SendTimestamp = XmlHelpers.StrToBool(value);
                        break;
                    case "senderId":
                        this.SenderId = value;
                        break;
                    // The same attribute name as in the subscription reader, but here it sets
                    // PubConvertToFourPartName.
                    case "convertToFourPartName":
                        this.PubConvertToFourPartName = XmlHelpers.StrToBool(value);
                        break;
                    case "publishingLog":
                        this.PublishingLog = XmlHelpers.StrToBool(value);
                        break;
                    case "publishingLogDirectory":
                        this.PublishingLogDirectory = value;
                        break;

                    default:
                        break;
                }
            }
        }

        [TypeConverterAttribute(typeof(PropertySorter))]
        public partial class SolaceProtobufProvider : SubProvider
        {
            /// <summary>
            /// Returns RTF-formatted text: \i and \b inside braces mark italic and bold runs. The
            /// verbatim string keeps the backslashes literal.
            /// </summary>
            public override string GetTreeDescription()
            {
                return @"This is a {\i Solace Provider} (class {\b Solace-protobuf}), which connects to a Solace Appliance using the Solace API and subscribes to messages sent in Google Protocol Buffer format";
            }
            /// <summary>
            /// The base constructor receives the provider name first, then
            /// XmlHelpers.InitDefaultProperties is applied to this instance.
            /// </summary>
            public SolaceProtobufProvider(string provName) : base(provName)
            {
                XmlHelpers.InitDefaultProperties(this);
            }
            /// <summary>
            /// Class identifier for this provider type. It matches the class name shown in the tree
            /// description.
            /// </summary>
            public override string GetClass()
            {
                return "Solace-protobuf";
            }
            public override string GetDescription()
            {
                return "Solace Appliance (protobuf payload)";
            }

            /// <summary>
            /// May list several 'host:port' entries separated by commas. The trailing comment gives
            /// the name of the external setting.
            /// </summary>
            [PropertyOrder(10)]
            [Category("Provider")]
            [Description("The Host Solace Appliance to connect to, in the format 'host:port'. May be a comma-separated list, in which case connection attempts are made to each until a connection is established.")]
            public string Host { get; set; }   // SOLACE_HOST

            /// <summary>
            /// May contain environment-variable references, as the description's examples show. The
            /// trailing comment gives the external setting name.
            /// </summary>
            [PropertyOrder(11)]
            [Category("Provider")]
            [Description("The Solace Appliance session authentication username. Environment variables may be specified, e.g. '%USERNAME%' or '%USERDOMAIN%\\%USERNAME%'.")]
            public string Username { get; set; }     // SOLACE_USERNAME
        }
    }
}
