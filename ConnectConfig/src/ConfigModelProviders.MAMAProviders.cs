using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Xml;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace ConnectConfig
{
    // Types for providers

    public partial class ConfigModelProviders
    {
        /// <summary>
        /// Base class for all MAMA provider definitions.
        /// </summary>
        public partial class MAMAProviderBase : PubSubProvider
        {
            #region Type definitions

            /// <summary>
            /// Enumeration defining possible RtContribute Scope override settings.
            /// </summary>
            public enum ERtContScope
            {
                /// <summary>
                /// Server publishing (i.e. normal publishing)
                /// </summary>
                Server,
                /// <summary>
                /// Local publishing (currently just blocks publishing - local subscription to 'locally-published' values is not yet implemented)
                /// </summary>
                Local
            }

            #endregion

            #region PUBLIC PROPERTIES

            #region Provider properties

            /// <summary>
            /// Number of milliseconds to wait at shutdown, to allow for clean-up of MAMA objects
            /// </summary>
            [System.ComponentModel.Category("Provider"), PropertyOrder(70)]
            [System.ComponentModel.DefaultValue(100)]
            [System.ComponentModel.Description("Number of milliseconds to wait at shutdown, to allow for clean-up of MAMA objects")]
            public int ShutdownDelayms { get; set; }

            /// <summary>
            /// Default MAMA subscription creation throttling rate (number of new initial-value subscriptions per second)
            /// </summary>
            [System.ComponentModel.Category("Provider"), PropertyOrder(80)]
            [System.ComponentModel.DefaultValue(0)]
            [System.ComponentModel.Description("MAMA subscription creation throttling rate (number of initial value subscriptions created per second).\nSet to '0' for MAMA default behaviour.")]
            public int DefaultThrottle { get; set; }

            /// <summary>
            /// RECAP MAMA subscription creation throttling rate (number of new recap subscriptions per second)
            /// </summary>
            [System.ComponentModel.Category("Provider"), PropertyOrder(81)]
            [System.ComponentModel.DefaultValue(0)]
            [System.ComponentModel.Description("MAMA recap subscription throttling rate (number of recap subscriptions created per second).\nSet to '0' for MAMA default behaviour.")]
            public int RecapThrottle { get; set; }

            /// <summary>
            /// High watermark - the queue size at which alerts are issued to warn that messages are backing up
            /// </summary>
            [System.ComponentModel.Category("Provider"), PropertyOrder(90)]
            [System.ComponentModel.DefaultValue(0)]
            [System.ComponentModel.Description("Enables alerting when the defined Queue High Watermark is passed (indicating that the MAMA provider is not able to process incoming MAMA events quickly enough).\nSet to '0' if no alerting is required.")]
            public int QueueHighWatermark { get; set; }

            /// <summary>
            /// Low watermark - the queue size at which point alerts are removed that indicate that messages are backing up
            /// </summary>
            [System.ComponentModel.Category("Provider"), PropertyOrder(91)]
            [System.ComponentModel.DefaultValue(0)]
            [System.ComponentModel.Description("Enables alerting when the defined Queue Low Watermark is passed (indicating that the number of queued messages has fallen below the value specified).\nSet to '0' if no alerting is required.")]
            public int QueueLowWatermark { get; set; }

            #endregion

            #region Chains Definitions

            /// <summary>
            /// Use MAMA Chains
            /// </summary>
            [System.ComponentModel.Category("Chains"), PropertyOrder(100)]
            [System.ComponentModel.DefaultValue(true)]
            [System.ComponentModel.Description("Set to 'True' to support list publishing and subscription using Thomson Reuters-style chains.\r\nSet to 'False' to use symbol lists for list subscription.")]
            public bool UseChains { get; set; }

            /// <summary>
            /// Field name for short link
            /// </summary>
            [System.ComponentModel.Category("Chains"), PropertyOrder(110)]
            [System.ComponentModel.DefaultValue("LINK_")]
            [System.ComponentModel.Description("Chain short link field name prefix (default LINK_)")]
            [Advanced]
            public string ChainShortLinkPrefix { get; set; }

            /// <summary>
            /// Field name for the next link record name
            /// </summary>
            [System.ComponentModel.Category("Chains"), PropertyOrder(120)]
            [System.ComponentModel.DefaultValue("NEXT_LR")]
            [System.ComponentModel.Description("Chain short next link record field name (default NEXT_LR)")]
            [Advanced]
            public string ChainShortNextLR { get; set; }

            /// <summary>
            /// Field name for previous link record name
            /// </summary>
            [System.ComponentModel.Category("Chains"), PropertyOrder(130)]
            [System.ComponentModel.DefaultValue("PREV_LR")]
            [System.ComponentModel.Description("Chain short previous link record field name (default PREV_LR)")]
            [Advanced]
            public string ChainShortPrevLR { get; set; }

            /// <summary>
            /// Field name for the preferred link
            /// </summary>
            [System.ComponentModel.Category("Chains"), PropertyOrder(140)]
            [System.ComponentModel.DefaultValue("PREF_LINK")]
            [System.ComponentModel.Description("Chain preferred link record field name (default PREF_LINK)")]
            [Advanced]
            public string ChainPrefLink { get; set; }

            /// <summary>
            /// Field name for reference count
            /// </summary>
            [System.ComponentModel.Category("Chains"), PropertyOrder(150)]
            [System.ComponentModel.DefaultValue("REF_COUNT")]
            [System.ComponentModel.Description("Chain reference count field name (default REF_COUNT)")]
            [Advanced]
            public string ChainRefCount { get; set; }

            /// <summary>
            /// Field name for long link
            /// </summary>
            [System.ComponentModel.Category("Chains"), PropertyOrder(160)]
            [System.ComponentModel.DefaultValue("LONGLINK")]
            [System.ComponentModel.Description("Chain long link field name prefix (default LONGLINK)")]
            [Advanced]
            public string ChainLongLinkPrefix { get; set; }

            /// <summary>
            /// Field name for the next link record name
            /// </summary>
            [System.ComponentModel.Category("Chains"), PropertyOrder(170)]
            [System.ComponentModel.DefaultValue("LONGNEXTLR")]
            [System.ComponentModel.Description("Chain long next link record field name (default LONGNEXTLR)")]
            [Advanced]
            public string ChainLongNextLR { get; set; }

            /// <summary>
            /// Field name for previous link record name
            /// </summary>
            [System.ComponentModel.Category("Chains"), PropertyOrder(180)]
            [System.ComponentModel.DefaultValue("LONGPREVLR")]
            [System.ComponentModel.Description("Chain long previous link record field name (default LONGPREVLR)")]
            [Advanced]
            public string ChainLongPrevLR { get; set; }

            #endregion

            #region Subscription Properties

            /// <summary>
            /// Use PRICE/VALID flags
            /// </summary>
            [System.ComponentModel.Category("Subscription"), PropertyOrder(10)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Set to 'True' to discard PRICE fields marked as invalid. The field is cleared and indicated as invalid in protocol logging.")]
            public bool UsePriceValidFlag { get; set; }

            /// <summary>
            /// Time after which to refresh not available records
            /// </summary>
            [System.ComponentModel.Category("Subscription"), PropertyOrder(20)]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.Description("Frequency at which to refresh failed (not available) subscriptions, specified as a number and a unit (H/M/S), e.g. '10M' for every 10 minutes")]
            public string RefreshNotAvailable { get; set; }

            /// <summary>
            /// Time after which to refresh list subscriptions
            /// </summary>
            [System.ComponentModel.Category("Subscription"), PropertyOrder(21)]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.Description("Frequency at which to refresh symbol list subscriptions, specified as a number and a unit (H/M/S), e.g. '10M' for every 10 minutes (MAMA list requests are non-updating snapshots).\r\nPeriodic refreshing of chains is not required, and this setting is ignored when the provider is configured to use chains.")]
            public string RefreshLists { get; set; }

            /// <summary>
            /// Use MAMA DATETIME format
            /// </summary>
            [System.ComponentModel.Category("Subscription"), PropertyOrder(40)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Set to 'True' to use the date/time data-type to represent dates and times instead of strings in a MAMA-determined format")]
            public bool UseDateTime { get; set; }

            /// <summary>
            /// Frequency at which chains are read to check for changes
            /// </summary>
            [System.ComponentModel.Category("Subscription"), PropertyOrder(50)]
            [System.ComponentModel.DefaultValue("10s")]
            [System.ComponentModel.Description("Frequency (in seconds) at which to read chains to check for changes, specified as a number followed by 's' for seconds.\r\nOnly used if UseChains is True.")]
            public string ChainReadPeriod { get; set; }

            /// <summary>
            /// The number of unchanged reads required to update the record (allows time for changes to ripple through)
            /// </summary>
            [System.ComponentModel.Category("Subscription"), PropertyOrder(60)]
            [System.ComponentModel.DefaultValue(2)]
            [System.ComponentModel.Description("Number of unchanged reads that are required before a chain update is applied (allows changes to ripple through). Set to 0 to make chains update immediately.\r\nOnly used if UseChains is True.")]
            public int ChainUnchangedReadCount { get; set; }

            /// <summary>
            /// Time to yield during subscription (if non-zero, subscription duration will be negatively impacted, but some MAMA bridges require it to prevent synchronous subscription from blocking applications)
            /// </summary>
            [System.ComponentModel.Category("Subscription"), PropertyOrder(70)]
            [System.ComponentModel.DefaultValue(0)]
            [System.ComponentModel.Description("Time (in milliseconds) after which to yield during subscription. This will slow down subscription, but can be used to stop MAMA bridges that perform synchronous subscription from making applications unresponsive.")]
            public int SubYieldTimeoutms { get; set; }

            /// <summary>
            /// Subscription field mapping dictionary filename
            /// </summary>
            [System.ComponentModel.Category("Subscription"), PropertyOrder(500)]
			[System.ComponentModel.Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            [System.ComponentModel.Description("Filename of optional subscription field mapping dictionary (or empty if no mapping is required)")]
            public string SubFieldMappingFile { get; set; }

            /// <summary>
            /// Enable latency measurement
            /// </summary>
            [System.ComponentModel.Category("Subscription"), PropertyOrder(1000)]
            [System.ComponentModel.DefaultValue(false)]
            [Advanced]
            [System.ComponentModel.Description("Set to 'True' to enable latency measurement. This option is primarily for MDXT use. Enabling it will have a slight impact on throughput.")]
            public bool MeasureLatency { get; set; }

            #endregion

            #region Publishing Properties

            /// <summary>
            /// MAMA transport to use for this provider for publishing (if empty, MainTransport will be used)
            /// </summary>
            [System.ComponentModel.Category("Publishing"), PropertyOrder(10)]
            [System.ComponentModel.Description("Name of the MAMA Transport to use for publishing, if different to the main transport")]
            public string PubTransport { get; set; }

            /// <summary>
            /// Default publishing source for this provider
            /// </summary>
            [System.ComponentModel.Category("Publishing"), PropertyOrder(20)]
            [System.ComponentModel.Description("Default source for publishing (must be left empty to support 'basic publishing')")]
            public string DefaultPubSource { get; set; }

            /// <summary>
            /// Flag to send "INITIAL" message type on first time publications when no message type is populated
            /// </summary>
            [System.ComponentModel.Category("Publishing"), PropertyOrder(30)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Set to 'True' to send the 'INITIAL' (1) message type when publishing a record for the first time (when no %MSG_TYPE field is populated)")]
            public bool SendInitialOnFirstPub { get; set; }

            /// <summary>
            /// Default publish scope to use for this provider (can be overridden for an individual custom publish item)
            /// </summary>
            [System.ComponentModel.Category("Publishing"), PropertyOrder(50)]
            [System.ComponentModel.DefaultValue(ERtContScope.Server)]
            [Advanced]
            [System.ComponentModel.Description("Default contribution scope for RtContribute 'SCOPE:' emulation. One of:\r\n'Server' - for server publishing (i.e. normal publishing)\r\n'Local' - for local publishing (currently just blocks publishing - local subscription to 'locally-published' values is not yet implemented)\r\nNote: This will affect ALL publishing through the provider, not just RtContribute() calls.")]
            public ERtContScope DefaultRtContributeScope { get; set; }

            /// <summary>
            /// Publish chains with long links by default (otherwise short links)
            /// </summary>
            [System.ComponentModel.Category("Publishing"), PropertyOrder(60)]
			[System.ComponentModel.DefaultValue(true)]
            [System.ComponentModel.Description("Set to 'False' to publish chains with short links by default.\r\nThis setting is only relevant when the provider is configured to use chains for list publishing (see Provider UseChains setting).")]
			public bool DefaultLongLinks { get; set; }

            /// <summary>
            /// Suppress DQ Publisher responses to image requests (e.g. because a separate image cache like SolCache is being used)
            /// </summary>
            [System.ComponentModel.Category("Publishing"), PropertyOrder(70)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Set to 'True' to suppress DQ Publisher image response sending (e.g. if a separate initial image cache like SolCache is being used).")]
            public bool SuppressDQPublisherResponses { get; set; }

            #endregion

            #endregion

            #region XML file read/write override helper methods

            /// <summary>
            /// Write the provider-specific XML elements to the supplied provider element
            /// </summary>
            /// <param name="writer">XML writer to use, positioned in the provider element</param>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                // Attribute names here must match the case labels in OnReadXmlProvProp exactly,
                // because the reader dispatches on the attribute name string alone.
                writer.WriteAttributeString("transport", MainTransport);
                writer.WriteAttributeString("dictSource", DictionarySource);
                XmlHelpers.WriteSetProp(writer, "dictTransport", DictionaryTransport);
                XmlHelpers.WriteSetProp(writer, "dictFile", DictionaryFile);
                writer.WriteAttributeString("defaultSource", DefaultSubSource);
                writer.WriteAttributeString("integrateLogging", XmlHelpers.BoolToStr(IntegrateLogging));
                XmlHelpers.WriteSetProp(writer, "finestLoggingFile", FinestLoggingFile);
                XmlHelpers.WriteSetProp(writer, "propertiesDir", PropertiesDirectory);
                // relativePropertiesDir is written only when true; on read, an absent attribute
                // leaves the property at whatever value it already had.
                if ( RelativePropertiesDirectory )
                {
                    writer.WriteAttributeString("relativePropertiesDir", XmlHelpers.BoolToStr(RelativePropertiesDirectory));
                }
                XmlHelpers.WriteSetProp(writer, "propertiesFile", PropertiesFile);
                writer.WriteAttributeString("waitTransportConnectNotification", XmlHelpers.BoolToStr(WaitTransportConnectNotification));
                // ZeroToEmptyString turns a zero into an empty string, and WriteSetProp is used
                // here so that a zero setting can be left out of the file. The ShutdownDelayms
                // default is 100, so a user-entered 0 may not survive a save and reload as 0.
                XmlHelpers.WriteSetProp(writer, "shutdownDelayms", XmlHelpers.ZeroToEmptyString(ShutdownDelayms.ToString()));
                XmlHelpers.WriteSetProp(writer, "defaultThrottle", XmlHelpers.ZeroToEmptyString(DefaultThrottle.ToString()));
                XmlHelpers.WriteSetProp(writer, "recapThrottle", XmlHelpers.ZeroToEmptyString(RecapThrottle.ToString()));
                XmlHelpers.WriteSetProp(writer, "queueHighWatermark", XmlHelpers.ZeroToEmptyString(QueueHighWatermark.ToString()));
                XmlHelpers.WriteSetProp(writer, "queueLowWatermark", XmlHelpers.ZeroToEmptyString(QueueLowWatermark.ToString()));
                writer.WriteAttributeString("useChains", XmlHelpers.BoolToStr(UseChains));
                writer.WriteAttributeString("chainShortLinkPrefix", ChainShortLinkPrefix);
                writer.WriteAttributeString("chainShortNextLR", ChainShortNextLR);
                writer.WriteAttributeString("chainShortPrevLR", ChainShortPrevLR);
                writer.WriteAttributeString("chainPrefLink", ChainPrefLink);
                writer.WriteAttributeString("chainRefCount", ChainRefCount);
                writer.WriteAttributeString("chainLongLinkPrefix", ChainLongLinkPrefix);
                writer.WriteAttributeString("chainLongNextLR", ChainLongNextLR);
                writer.WriteAttributeString("chainLongPrevLR", ChainLongPrevLR);
            }

            /// <summary>
            /// Read the provider-specific XML attributes on the supplied XML element  (to be called for each attribute)
            /// </summary>
            /// <param name="name">The name of the XML attribute</param>
            /// <param name="value">The value of the XML attribute</param>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                // Attribute names not listed here are ignored silently, so a misspelt attribute in
                // a file is dropped without error. Derived classes handle their own names first
                // and pass the rest down to this switch.
                switch ( name )
                {
                    // "transport" and "defaultSource" also appear in the publisher switch below.
                    // The two are kept apart only because each switch is called for a different
                    // element: this one for the provider element, that one for the publisher
                    // element.
                    case "transport":                  MainTransport = value; break;
                    case "dictSource":                 DictionarySource = value; break;
                    case "dictTransport":              DictionaryTransport = value; break;
                    case "dictFile":                   DictionaryFile = value; break;
                    case "defaultSource":              DefaultSubSource = value; break;
                    case "integrateLogging":           IntegrateLogging = XmlHelpers.StrToBool(value); break;
                    case "finestLoggingFile":          FinestLoggingFile = value; break;
                    case "propertiesDir":              PropertiesDirectory = value; break;
                    case "relativePropertiesDir":      RelativePropertiesDirectory = XmlHelpers.StrToBool(value); break;
                    case "propertiesFile":             PropertiesFile = value; break;
                    case "waitTransportConnectNotification": WaitTransportConnectNotification = XmlHelpers.StrToBool(value); break;
                    // Int32.Parse throws on an empty or non-numeric attribute value, so a
                    // hand-edited file with a blank numeric attribute fails to load instead of
                    // falling back to the default.
                    case "shutdownDelayms":            ShutdownDelayms = Int32.Parse(value); break;
                    case "defaultThrottle":            DefaultThrottle = Int32.Parse(value); break;
                    case "recapThrottle":              RecapThrottle = Int32.Parse(value); break;
                    case "queueHighWatermark":         QueueHighWatermark = Int32.Parse(value); break;
                    case "queueLowWatermark":          QueueLowWatermark = Int32.Parse(value); break;
                    case "useChains":                  UseChains = XmlHelpers.StrToBool(value); break;
                    case "chainShortLinkPrefix":       ChainShortLinkPrefix = value; break;
                    case "chainShortNextLR":           ChainShortNextLR = value; break;
                    case "chainShortPrevLR":           ChainShortPrevLR = value; break;
                    case "chainPrefLink":              ChainPrefLink = value; break;
                    case "chainRefCount":              ChainRefCount = value; break;
                    case "chainLongLinkPrefix":        ChainLongLinkPrefix = value; break;
                    case "chainLongNextLR":            ChainLongNextLR = value; break;
                    case "chainLongPrevLR":            ChainLongPrevLR = value; break;
                }
            }

            /// <summary>
            /// Write the sub-provider-specific XML elements to the supplied sub-provider element
            /// </summary>
            /// <param name="writer">XML writer to use, positioned in the sub-provider element</param>
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                // Attribute names here must match the case labels in OnReadXmlSubProp exactly.
                writer.WriteAttributeString("usePriceValidFlag", XmlHelpers.BoolToStr(UsePriceValidFlag));
                XmlHelpers.WriteSetProp(writer, "refreshNotAvailable", RefreshNotAvailable);
                XmlHelpers.WriteSetProp(writer, "refreshLists", RefreshLists);
                writer.WriteAttributeString("useDateTime", XmlHelpers.BoolToStr(UseDateTime));
                XmlHelpers.WriteSetProp(writer, "fieldMappingFile", SubFieldMappingFile);
                // measureLatency is written only when enabled, which keeps this advanced option
                // out of ordinary files; an absent attribute leaves the current value in place on
                // read.
                if ( MeasureLatency )
                {
                    writer.WriteAttributeString("measureLatency", XmlHelpers.BoolToStr(MeasureLatency));
                }
                // Unlike the refresh settings above, the chain settings are always written, even
                // when UseChains is false and they are not used.
                writer.WriteAttributeString("chainReadPeriod", ChainReadPeriod);
                // Written with the current culture's ToString and read back with int.Parse; for
                // these non-negative integers the round trip is the same either way.
                writer.WriteAttributeString("chainUnchangedReadCount", ChainUnchangedReadCount.ToString());
                writer.WriteAttributeString("subYieldTimeoutms", SubYieldTimeoutms.ToString());
            }

            /// <summary>
            /// Read the sub-provider-specific XML attributes on the supplied XML element  (to be called for each attribute)
            /// </summary>
            /// <param name="name">The name of the XML attribute</param>
            /// <param name="value">The value of the XML attribute</param>
            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch ( name )
                {
                    case "usePriceValidFlag":           UsePriceValidFlag = XmlHelpers.StrToBool(value); break;
                    case "refreshNotAvailable":         RefreshNotAvailable = value; break;
                    case "refreshLists":                RefreshLists = value; break;
                    case "useDateTime":                 UseDateTime = XmlHelpers.StrToBool(value); break;
                    case "fieldMappingFile":            SubFieldMappingFile = value; break;
                    case "measureLatency":              MeasureLatency = XmlHelpers.StrToBool(value); break;
                    case "chainReadPeriod":             ChainReadPeriod = value; break;
                    case "chainUnchangedReadCount":     ChainUnchangedReadCount = int.Parse(value); break;
                    case "subYieldTimeoutms":           SubYieldTimeoutms = int.Parse(value); break;
                }
            }

            /// <summary>
            /// Write the publisher-specific XML elements to the supplied publisher element
            /// </summary>
            /// <param name="writer">XML writer to use, positioned in the publisher element</param>
            protected override void WriteXmlPubProps(XmlWriter writer)
            {
                // This writes the same attribute name, "transport", as the provider element does,
                // but into the publisher element. OnReadXmlPubProp reads it into PubTransport, not
                // MainTransport.
                writer.WriteAttributeString("transport", PubTransport);
                writer.WriteAttributeString("defaultSource", DefaultPubSource);
                writer.WriteAttributeString("sendInitialOnFirstPub", XmlHelpers.BoolToStr(SendInitialOnFirstPub));
                // Only the first letter of the scope name is written ('S' for Server, 'L' for
                // Local), which is what the reader below matches on. Renaming or adding an
                // ERtContScope member whose name starts with the same letter as an existing one
                // would make the written value ambiguous and unreadable.
                writer.WriteAttributeString("defaultRtContributeScope", DefaultRtContributeScope.ToString().Substring(0, 1));
                writer.WriteAttributeString("defaultLongLinks", XmlHelpers.BoolToStr(DefaultLongLinks));
                writer.WriteAttributeString("suppressDQPublisherResponses", XmlHelpers.BoolToStr(SuppressDQPublisherResponses));
            }

            /// <summary>
            /// Read the publisher-specific XML attributes on the supplied XML element  (to be called for each attribute)
            /// </summary>
            /// <param name="name">The name of the XML attribute</param>
            /// <param name="value">The value of the XML attribute</param>
            protected override void OnReadXmlPubProp(string name, string value)
            {
                switch ( name )
                {
                    case "transport":                    PubTransport = value; break;
                    case "defaultSource":                DefaultPubSource = value; break;
                    case "sendInitialOnFirstPub":        SendInitialOnFirstPub = XmlHelpers.StrToBool(value); break;
                    // Only the single-letter forms written by WriteXmlPubProps are recognised. Any
                    // other value, including the full enum name, is silently ignored and leaves
                    // the scope at its current value rather than failing the load.
                    case "defaultRtContributeScope":     if ( value == "S" ) { DefaultRtContributeScope = ERtContScope.Server; }
                                                            else if ( value == "L" ) { DefaultRtContributeScope = ERtContScope.Local; }
                                                            break;
                    case "defaultLongLinks":             DefaultLongLinks = XmlHelpers.StrToBool(value); break;
                    case "suppressDQPublisherResponses": SuppressDQPublisherResponses = XmlHelpers.StrToBool(value); break;
                }
            }

            #endregion

            #region Miscellaneous helper methods

            /// <summary>
            /// Set default property values for a new provider object
            /// </summary>
            public override void SetNewItemDefaults()
            {
                // The base defaults are applied first, so the transport placeholder assigned next
                // overrides any MainTransport value the base sets.
                base.SetNewItemDefaults();
                // This placeholder marks a new provider whose transport has not yet been chosen.
                MainTransport = "CONFIGURE_TRANSPORT";
            }

            #endregion
        }

        /// <summary>
        /// Base class for Vela MAMA providers with a selectable bridge
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
        public class MAMAProviderBase2 : MAMAProviderBase
        {
            #region Type definitions

            /// <summary>
            /// Type of the bridge supported by this provider
            /// </summary>
            public enum EBridge
            {
                /// <summary>
                /// 29West LBM middleware
                /// </summary>
                lbm,

                /// <summary>
                /// TIBCO RV middleware
                /// </summary>
                tibrv,

                /// <summary>
                /// NYSE Data Fabric middleware
                /// </summary>
                wmw
            }

            #endregion

            #region Constructor and Initialisation methods

            /// <summary>
            /// Constructor for an MAMA Provider
            /// </summary>
            /// <param name="name">Instance name of this MAMA provider</param>
            public MAMAProviderBase2(string name)
				: base(name)
            {
				// Defaults are applied again at each level of the constructor chain. Each call
				// passes its own type, so the [DefaultValue] attributes declared at that level are
				// applied once the base constructor has run.
				XmlHelpers.InitDefaultProperties<MAMAProviderBase2>(this);
            }

            #endregion

            #region PUBLIC PROPERTIES

            #region Provider Properties

            /// <summary>
            /// Bridge type to use
            /// </summary>
            [System.ComponentModel.Category("Provider"), PropertyOrder(10)]
            [System.ComponentModel.DefaultValue(EBridge.wmw)]
            [System.ComponentModel.Description("MAMA bridge to use with this provider. One of:\r\n'lbm' - for 29West LBM middleware\r\n'tibrv' - for TIBCO/RV middleware\r\n'wmw' - for NYSE Technologies Data Fabric middleware")]
			public EBridge Bridge { get; set; }

            #endregion

            #region Subscription Properties

            /// <summary>
            /// Subscribe to managed groups
            /// </summary>
            [System.ComponentModel.Category("Subscription"), PropertyOrder(30)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Set to 'True' to enable MAMA Managed Subscription (e.g. for World View)")]
            public bool ManagedSubscription { get; set; }

            /// <summary>
            /// Symbology to use with Managed Subscription
            /// </summary>
            [System.ComponentModel.Category("Subscription"), PropertyOrder(31)]
            [System.ComponentModel.DefaultValue("BRIDAZA")]
            [System.ComponentModel.Description("Symbology to use with Managed Subscription")]
            public string ManagedSymbology { get; set; }

            /// <summary>
            /// Log Managed Subscription requests and responses
            /// </summary>
            [System.ComponentModel.Category("Subscription"), PropertyOrder(32)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Set to 'True' to enable logging of Managed Subscription requests and responses")]
            public bool ManagedLogRequestResponse { get; set; }

            #endregion

            #endregion

            #region XML file read/write override helper methods

            /// <summary>
            /// Write the provider-specific XML elements to the supplied provider element
            /// </summary>
            /// <param name="writer">XML writer to use, positioned in the provider element</param>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                // Bridge type
                writer.WriteAttributeString("bridge", Bridge.ToString());

                // Write base provider-specific XML nodes
                base.WriteXmlProvProps(writer);
            }

            /// <summary>
            /// Read the provider-specific XML attributes on the supplied XML element
            /// </summary>
            /// <param name="name">The name of the XML attribute</param>
            /// <param name="value">The value of the XML attribute</param>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                // The bridge attribute is claimed here, and every other name is passed down to the
                // base reader.
                if ( name == "bridge" )
                {
                    // Parsing the bridge name is left to XmlHelpers.ParseEnum. The written form is
                    // the enum member name (for example "wmw"), so renaming an EBridge member
                    // changes the attribute text and stops older files from matching.
                    Bridge = XmlHelpers.ParseEnum<EBridge>(value);
                }
                else
                {
                    // Type-specific config nodes are not handled by this type - pass straight on to base class
                    base.OnReadXmlProvProp(name, value);
                }
            }

            /// <summary>
            /// Write the sub-provider-specific XML elements to the supplied sub-provider element
            /// </summary>
            /// <param name="writer">XML writer to use, positioned in the sub-provider element</param>
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                // The managed subscription attributes are written before the base sub-provider
                // attributes. The reader does not depend on attribute order, because each
                // attribute is dispatched by name.
                writer.WriteAttributeString("managedSubscription", XmlHelpers.BoolToStr(ManagedSubscription));
                XmlHelpers.WriteSetProp(writer, "managedSymbology", ManagedSymbology);
                writer.WriteAttributeString("managedLogReqResp", XmlHelpers.BoolToStr(ManagedLogRequestResponse));

                base.WriteXmlSubProps(writer);
            }

            /// <summary>
            /// Read the sub-provider-specific XML attributes on the supplied XML element  (to be called for each attribute)
            /// </summary>
            /// <param name="name">The name of the XML attribute</param>
            /// <param name="value">The value of the XML attribute</param>
            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch ( name )
                {
                    case "managedSubscription":         ManagedSubscription = XmlHelpers.StrToBool(value); break;
                    case "managedSymbology":            ManagedSymbology = value; break;
                    case "managedLogReqResp":           ManagedLogRequestResponse = XmlHelpers.StrToBool(value); break;

                    // Any name not handled at this level falls through to MAMAProviderBase, so
                    // both levels' attributes can sit on the same element.
                    default:                            base.OnReadXmlSubProp(name, value); break;
                }
            }

            #endregion
        }

        /// <summary>
        /// Standard MAMA provider (without ENT), (without HA)
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
        public class MAMAProvider : ConfigModelProviders.MAMAProviderBase2
        {
            #region Overridden methods

            /// <summary>
            /// Get tree description of this MAMA provider
            /// </summary>
            /// <returns>Description</returns>
            override public string GetTreeDescription()
            {
                // The description uses RTF markup: {\\i ...} for italic and {\\b ...} for bold.
                // The backslashes are doubled because this is a C# string literal.
                return "This is a {\\i Vela MAMA Provider with no entitlements} (class {\\b MAMA}), which connects to the Vela Trading Technologies MAMA platform using the MAMA and MAMDA APIs";
            }

            /// <summary>
            /// Get class of this MAMA provider instance
            /// </summary>
            /// <returns>Name</returns>
            override public string GetClass()
            {
                return "MAMA";
            }

            /// <summary>
            /// Gets the description of the provider instance (e.g. for provider selection)
            /// </summary>
            /// <returns>Description</returns>
            override public string GetDescription()
            {
                return "Vela MAMA 5 (no entitlements)";
            }

            #endregion

            #region Constructor and Initialisation methods

            /// <summary>
            /// Constructor for an MAMA Provider
            /// </summary>
            /// <param name="provName">Instance name of this MAMA provider</param>
            public MAMAProvider(string provName)
                : base(provName)
            {
                XmlHelpers.InitDefaultProperties<MAMAProvider>(this);
            }

            #endregion

            #region PUBLIC PROPERTIES

            #region Provider Properties

            /// <summary>
            /// Directory to load the provider DLL from
            /// </summary>
            [System.ComponentModel.Category("Provider"), PropertyOrder(15)]
            [System.ComponentModel.DefaultValue("prov")]
            [System.ComponentModel.Description("Directory from which to load the bridge DLL. Set to 'prov' to use the DLL distributed with Connect (recommended). Leave empty to use the system 'PATH'.")]
            public string BridgeDirectory { get; set; }

            #endregion

            #endregion

            #region XML file read/write overridden helper methods

            /// <summary>
            /// Write the provider-specific XML elements to the supplied provider element
            /// </summary>
            /// <param name="writer">XML writer to use, positioned in the provider element</param>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                // Type-specific config nodes
                writer.WriteAttributeString("bridgeDir", BridgeDirectory);

                // Write base provider-specific XML nodes
                base.WriteXmlProvProps(writer);
            }

            /// <summary>
            /// Read the provider-specific XML attributes on the supplied XML element
            /// </summary>
            /// <param name="name">The name of the XML attribute</param>
            /// <param name="value">The value of the XML attribute</param>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                // BridgeDirectory is declared separately in MAMAProvider and EntMAMAProvider, with
                // different defaults ("prov" and "prov3"), but both use the same attribute name.
                if ( name == "bridgeDir" )
                {
                    // An empty value is kept as empty; per the property description, that means
                    // the bridge DLL is loaded from the system PATH.
                    BridgeDirectory = value;
                }
                else
                {
                    // Type-specific config nodes are not handled by this type - pass straight on to base class
                    base.OnReadXmlProvProp(name, value);
                }
            }

            #endregion
        }

        /// <summary>
        /// Standard ENT MAMA provider
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
        public class EntMAMAProvider : ConfigModelProviders.MAMAProviderBase2
        {
            #region Overridden methods

            /// <summary>
            /// Get tree description of this MAMA provider
            /// </summary>
            /// <returns>Description</returns>
            override public string GetTreeDescription()
            {
                return "This is a {\\i Vela MAMA Provider with entitlements} (class {\\b EntMAMA}), which connects to the Vela Trading Technologies MAMA platform using the MAMA and MAMDA APIs";
            }

            /// <summary>
            /// Get class of this MAMA provider instance
            /// </summary>
            /// <returns>Name</returns>
            override public string GetClass()
            {
                return "EntMAMA";
            }

            /// <summary>
            /// Gets the description of the provider instance (e.g. for provider selection)
            /// </summary>
            /// <returns>Description</returns>
            override public string GetDescription()
            {
                return "Vela MAMA 5 (with entitlements)";
            }

            /// <summary>
            /// The ENT provider suggests "MAMA" as its default instance name, even though its class
            /// is "EntMAMA".
            /// </summary>
            override public string GetDefaultName()
            {
                return "MAMA";
            }

            #endregion

            #region Constructor and Initialisation methods

            /// <summary>
            /// Constructor for an ENT MAMA Provider
            /// </summary>
            /// <param name="provName">Instance name of this MAMA provider</param>
            public EntMAMAProvider(string provName)
                : base(provName)
            {
                XmlHelpers.InitDefaultProperties<EntMAMAProvider>(this);
            }

            #endregion

            #region PUBLIC PROPERTIES

            #region Provider Properties

            /// <summary>
            /// Directory to load the provider DLL from
            /// </summary>
            [System.ComponentModel.Category("Provider"), PropertyOrder(15)]
            [System.ComponentModel.DefaultValue("prov3")]
            [System.ComponentModel.Description("Directory from which to load the bridge DLL. Set to 'prov3' to use the DLL distributed with Connect (recommended). Leave empty to use the system 'PATH'.")]
            public string BridgeDirectory { get; set; }

            #endregion

            #endregion

            #region XML file read/write overridden helper methods

            /// <summary>
            /// Write the provider-specific XML elements to the supplied provider element
            /// </summary>
            /// <param name="writer">XML writer to use, positioned in the provider element</param>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                // Type-specific config nodes
                writer.WriteAttributeString("bridgeDir", BridgeDirectory);

                // Write base provider-specific XML nodes
                base.WriteXmlProvProps(writer);
            }

            /// <summary>
            /// Read the provider-specific XML attributes on the supplied XML element
            /// </summary>
            /// <param name="name">The name of the XML attribute</param>
            /// <param name="value">The value of the XML attribute</param>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                if ( name == "bridgeDir" )
                {
                    BridgeDirectory = value;
                }
                else
                {
                    // Type-specific config nodes are not handled by this type - pass straight on to base class
                    base.OnReadXmlProvProp(name, value);
                }
            }

            #endregion
        }

        /// <summary>
        /// A provider that accesses MAMA via OpenMAMA
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
        public partial class OpenMAMAProviderBase : MAMAProviderBase
        {
            #region Constructor and Initialisation methods

            /// <summary>
            /// Constructor for an OpenMAMA Provider
            /// </summary>
            /// <param name="provName">Instance name of this OpenMAMA provider</param>
            public OpenMAMAProviderBase(string provName)
                : base(provName)
            {
                // OpenMAMAProviderBase is a sibling of MAMAProviderBase2, not a subclass of it.
                // Its Bridge is a free-text string rather than EBridge, so no enum check applies
                // to it.
                XmlHelpers.InitDefaultProperties<OpenMAMAProviderBase>(this);
            }

            #endregion

            #region PUBLIC PROPERTIES

            #region Provider Properties

            /// <summary>
            /// Bridge type to use
            /// </summary>
            [System.ComponentModel.Category("Provider"), PropertyOrder(10)]
            [System.ComponentModel.Description("MAMA bridge to use with this provider. Use:\r\n'qpid' - for QPID Proton middleware\r\n'solace' - for Solace middleware\r\n'wmw' - for DataFabric")]
            public string Bridge { get; set; }

            /// <summary>
            /// Payload bridge type to use
            /// </summary>
            [System.ComponentModel.Category("Provider"), PropertyOrder(10)]
            [System.ComponentModel.Description("MAMA payload bridge to use with this provider. Use:\r\n'qpidmsg' - for QPID Proton middleware\r\n'solacemsg' - for Solace middleware\r\n'wmsg' - for DataFabric")]
            public string PayloadBridge { get; set; }

            #endregion

            #endregion
        }
    }

}
