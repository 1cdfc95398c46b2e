/*
 * Describes several provider configurations so they can be edited in a property grid and saved to
 * and loaded from XML attributes. Each class's Write methods emit one attribute per setting
 * through an XmlWriter. Its OnRead methods take one name/value pair at a time and assign the
 * matching property, so every attribute name must be spelled identically on both sides. The
 * SharedProvider part covers publishing, subscription and capture-rule settings. The queue and
 * exchange-data providers add their own provider and subscription settings, and the RFAProvider
 * part here declares only its editable properties and descriptive strings.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;

// Configuration model

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        public partial class SharedProvider : HostedPubSubProvider
        {
            /// <summary>
            /// Emits the publishing attributes: protectNumericFieldNames and publisherStopAction on
            /// every call, the other three only when they differ from false, empty or zero. A
            /// property whose attribute is skipped is not touched when the XML is read back, so it
            /// keeps whatever value it already had.
            /// </summary>
            protected override void WriteXmlPubProps(XmlWriter writer)
            {
                writer.WriteAttributeString("protectNumericFieldNames",
                    XmlHelpers.BoolToStr(ProtectNumericFieldNames));
                writer.WriteAttributeString("publisherStopAction",
                    XmlHelpers.LowercaseInitial(PublisherStopAction.ToString()));

                // Only a true value is written; a false ForAuditing produces no attribute at all.
                if (ForAuditing)
                    writer.WriteAttributeString("forAuditing",
                        XmlHelpers.BoolToStr(ForAuditing));
                // An empty ClearFieldOnPublish is omitted rather than written as an empty
                // attribute.
                if (ClearFieldOnPublish.Length > 0)
                    writer.WriteAttributeString("clearFieldOnPublish", ClearFieldOnPublish);
                // Zero and negative values are both left out. For example, -1 is not saved, and on
                // reload the property keeps its prior value instead of becoming -1.
                if (AckAfterReplication > 0)
                    writer.WriteAttributeString("ackAfterReplication", AckAfterReplication.ToString());
            }

            /// <summary>
            /// Assigns the one publishing property whose attribute name matches and silently
            /// ignores unknown names. int.Parse throws a FormatException for a non-numeric
            /// ackAfterReplication, and the exception propagates to the caller.
            /// setRecordsStaleOnPublisherStop is never written; it is read only as a boolean. True
            /// maps to Stale, and false leaves PublisherStopAction unchanged. If both it and
            /// publisherStopAction are present, whichever pair is processed later wins.
            /// </summary>
            protected override void OnReadXmlPubProp(string name, string value)
            {
                if (name == "protectNumericFieldNames")
                    ProtectNumericFieldNames = XmlHelpers.StrToBool(value);
                else if (name == "publisherStopAction")
                    PublisherStopAction = XmlHelpers.ParseEnum<EPublisherStopAction>(value);
                else if (name == "forAuditing")
                    ForAuditing = XmlHelpers.StrToBool(value);
                else if (name == "clearFieldOnPublish")
                    ClearFieldOnPublish = value;
                else if (name == "ackAfterReplication")
                    AckAfterReplication = int.Parse(value);
                else if ((name == "setRecordsStaleOnPublisherStop") && // Old name 10.13
                    XmlHelpers.StrToBool(value))
                    PublisherStopAction = EPublisherStopAction.Stale;
            }

            /// <summary>
            /// Stored in XML through XmlHelpers.LowercaseInitial on the member name and read back
            /// with ParseEnum, so renaming a member changes the saved text and breaks reading of
            /// files that hold the old name.
            /// </summary>
            public enum EPublisherStopAction
            {
                None,
                Stale,
                Drop
            }

            /// <summary>
            /// Writes the three list switches and both refresh-frequency strings on every call. The
            /// three cache flags are written only when true.
            /// </summary>
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                writer.WriteAttributeString("enableWildcardListSubscription",
                    XmlHelpers.BoolToStr(EnableWildcardListSubscription));
                writer.WriteAttributeString("enableWildcardListFiltering",
                    XmlHelpers.BoolToStr(EnableWildcardListFiltering));
                writer.WriteAttributeString("enableListFiltering",
                    XmlHelpers.BoolToStr(EnableListFiltering));
                // The frequency strings go out verbatim with no format check; whatever text was
                // entered is what a later read assigns.
                writer.WriteAttributeString("filteredWildcardListRefreshFrequency",
                    FilteredWildcardListRefreshFrequency);
                writer.WriteAttributeString("filteredListRefreshFrequency",
                    FilteredListRefreshFrequency);
                // SegmentedCache, OnDemandCache and RecordAliasing appear in the XML only when
                // set, so their absence means false only if the property already held false before
                // reading.
                if (SegmentedCache)
                    writer.WriteAttributeString("segmentedCache", XmlHelpers.BoolToStr(SegmentedCache));
                if (OnDemandCache)
                    writer.WriteAttributeString("onDemandCache", XmlHelpers.BoolToStr(OnDemandCache));
                if (RecordAliasing)
                    writer.WriteAttributeString("recordAliasing", XmlHelpers.BoolToStr(RecordAliasing));
            }

            /// <summary>
            /// Switch on the exact, case-sensitive attribute name; a name with no case is dropped
            /// without error. Boolean values go through XmlHelpers.StrToBool, and the two frequency
            /// strings are assigned unparsed.
            /// </summary>
            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    case "enableWildcardListSubscription":
                        EnableWildcardListSubscription = XmlHelpers.StrToBool(value);
                        break;
                    case "enableWildcardListFiltering":
                        EnableWildcardListFiltering = XmlHelpers.StrToBool(value);
                        break;
                    case "enableListFiltering":
                        EnableListFiltering = XmlHelpers.StrToBool(value);
                        break;
                    case "filteredWildcardListRefreshFrequency":
                        FilteredWildcardListRefreshFrequency = value;
                        break;
                    case "filteredListRefreshFrequency":
                        FilteredListRefreshFrequency = value;
                        break;
                    case "segmentedCache":
                        SegmentedCache = XmlHelpers.StrToBool(value);
                        break;
                    case "onDemandCache":
                        OnDemandCache = XmlHelpers.StrToBool(value);
                        break;
                    case "recordAliasing":
                        RecordAliasing = XmlHelpers.StrToBool(value);
                        break;
                }
            }

            public enum EUnkSubResp
            {
                None,
                NotAvailable,
                Empty
            }

            /// <summary>
            /// Delegates the whole capture-rules section to the CaptureRules object so its XML
            /// layout is owned in one place.
            /// </summary>
            protected override void WriteCaptureRulesXml(XmlWriter writer)
            {
                CaptureRules.WriteXml(writer);
            }

            /// <summary>
            /// readEnd is passed by reference, so CaptureRules.ReadXml can update the caller's own
            /// flag rather than a copy.
            /// </summary>
            protected override void ReadCaptureRulesXml(XmlReader reader, ref bool readEnd)
            {
                CaptureRules.ReadXml(reader, ref readEnd);
            }
        }

        // Message Queues Provider
        [TypeConverter(typeof(PropertySorter))]
        public class MessageQueuesProvider : MessageQueueProvider
        {
            /// <summary>
            /// Returns text with RTF-style groups: {\i ...} for italic and {\b ...} for bold. The
            /// backslashes are doubled only for the C# string literal.
            /// </summary>
            public override string GetTreeDescription()
            {
                return "This is a {\\i Connect Message Queues Provider} (class {\\b MessageQueues}), " +
                    "which runs in a Connect Cache Host service and allows queues of messages to " +
                    "be sent between applications and/or Connect users";
            }

            /// <summary>
            /// DefaultValueAttribute is metadata and does not assign anything, so without the
            /// InitDefaultProperties call the properties keep C# defaults (null strings, false).
            /// The call runs after the base constructor has finished.
            /// </summary>
            public MessageQueuesProvider(string provName)
                : base(provName)
            {
                XmlHelpers.InitDefaultProperties(this);
            }

            public override string GetClass() { return "MessageQueues"; }
            public override string GetDescription() { return "Message Queues in Cache Host"; }
            
            /// <summary>
            /// Calls the base first and then turns persistence on, so a newly created item starts
            /// with persistence enabled even though the DefaultValue attribute says false.
            /// Reversing the order would let the base overwrite the assignment.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();
                EnablePersistence = true;
            }

            /// <summary>
            /// Kept as text such as "5M" (five minutes); nothing in this class parses or validates
            /// the number and unit.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(10)]
            [DefaultValue("5M")]
            [Description("Message Queue Item lifetime, specified as a number then S for seconds, M for minutes or H for hours")]
            public string MessageQueueItemLifetime { get; set; }

            [Category("Provider")]
            [PropertyOrder(20)]
            [DefaultValue(false)]
            [Description("Set to True to enable persistence of message queues to disk, or False to disable persistence.")]
            public bool EnablePersistence { get; set; }

            /// <summary>
            /// Stored exactly as entered; relative and absolute paths are both accepted here, and
            /// no path check is made.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(30)]
            [Description("Persistence directory (either relative to Connect application data directory, or a full absolute path).\r\n" +
                "A directory with the message queues provider name will be created inside this, containing persistence directories for each message queue. \r\n" +
                "Persistence must be enabled with the EnablePersistence setting.")]
            [DefaultValue("persist")]
            public string PersistDirectory { get; set; }

            /// <summary>
            /// Writes all three provider attributes on every call, with the boolean converted
            /// through XmlHelpers.BoolToStr and the two strings written as they are.
            /// </summary>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                writer.WriteAttributeString("messageQueueItemLifetime",
                    MessageQueueItemLifetime);
                writer.WriteAttributeString("enablePersistence",
                    XmlHelpers.BoolToStr(EnablePersistence));
                writer.WriteAttributeString("persistDirectory",
                    PersistDirectory);
            }

            /// <summary>
            /// Matches exact attribute names and ignores any other name; the two strings are
            /// assigned unparsed.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                if (name == "messageQueueItemLifetime") MessageQueueItemLifetime = value;
                else if (name == "enablePersistence") EnablePersistence =
                    XmlHelpers.StrToBool(value);
                else if (name == "persistDirectory") PersistDirectory = value;
            }
        }

        // ICE Provider
        [TypeConverter(typeof(PropertySorter))]
        public class ICEProvider : SubProvider
        {
            /// <summary>
            /// Same RTF-style markup as the other tree descriptions: italic provider name and bold
            /// class name.
            /// </summary>
            public override string GetTreeDescription()
            {
                return "This is a {\\i ICE Provider} (class {\\b ICE}), " +
                    "which subscribes to data from Intercontinental Exchange";
            }

            /// <summary>
            /// As with the queue provider, the DefaultValue attributes below take effect only
            /// through XmlHelpers.InitDefaultProperties, which receives the instance after the base
            /// constructor.
            /// </summary>
            public ICEProvider(string provName)
                : base(provName)
            {
                XmlHelpers.InitDefaultProperties(this);
            }

            public override string GetClass() { return "ICE"; }
            public override string GetDescription() { return "Intercontinental Exchange Provider"; }

            [Category("Provider")]
            [PropertyOrder(10)]
            [DefaultValue("")]
            [Description("Comma-separated list of CSP addresses to connect to, each in the format host:port")]
            public string CSPAddresses { get; set; }

            [Category("Provider")]
            [PropertyOrder(20)]
            [DefaultValue("")]
            [Description("Username with which to log in to CSP")]
            public string CSPUsername { get; set; }

            /// <summary>
            /// PasswordPropertyText(true) makes the property grid mask the value. The property
            /// itself holds the readable password, and only the XML form is passed through
            /// EncryptPasskey.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(30)]
            [DefaultValue("")]
            [PasswordPropertyText(true)]
            [Description("Password for CSP")]
            public string CSPPassword { get; set; }

            [Category("Provider")]
            [PropertyOrder(40)]
            [DefaultValue(true)]
            [Description("Enable the use of Zlib compression in communications with the CSP.\r\n" +
            "Using compression is generally recommended as it will typically result in around a 5X reduction in network bandwidth. However, CPU usage is increased.")]
            public bool EnableCompression { get; set; }

            /// <summary>
            /// Whole-number cap on requests awaiting a response; the default is 100. The value is
            /// not range-checked here, and int.Parse on read accepts any value that fits in an int,
            /// including zero or negatives.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(50)]
            [DefaultValue(100)]
            [Description("The maximum number of requests from the ICE provider to the CSP (e.g. record subscriptions) that may be waiting for a response ('in-flight'). " +
            "Once the configured maximum number of requests have been sent, the ICE provider will wait for responses before sending further requests. " +
            "On high latency networks it may be possible to speed up subscriptions to large numbers of instruments by increasing this value.")]
            public int InflightRequestLimit { get; set; }

            /// <summary>
            /// Milliseconds, with 0 meaning conflation is off; for example, 500 asks for conflation
            /// at half-second intervals.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(70)]
            [DefaultValue(0)]
            [Description("Conflation interval (specified in milliseconds), or 0 if conflation should not be enabled. " +
            "Setting a non-zero value enables trade-safe conflation in the CSP. This may be useful to reduce update rates and network bandwidth.")]
            public int ConflationPeriodms { get; set; }

            /// <summary>
            /// Passed through as one opaque string; the source/field syntax in the description is
            /// not checked in this class.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(80)]
            [DefaultValue("")]
            [Description("To filter the fields (tokens) sent by the CSP (to reduce network bandwidth), populate FilterFields in the format " +
            "\"Source1:Field1,Field2,Field3 Source2:Field1,Field2,Field3\", where Source1, Source2 etc. are source names or IDs and Field1, Field2, etc. are field names. " +
            "Source and fields list must be separated by a colon. Fields must be comma-separated. Spaces must only be used between the field lists for each source.")]
            public string FilterFields { get; set; }

            /// <summary>
            /// DefaultValue says Ticker, but SetNewItemDefaults sets Automatic, so the value a new
            /// item starts with differs from the grid's marked default.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(70)]
            [DefaultValue(EDefaultIdentifierType.Ticker)]
            [Description("When requesting data it is generally necessary to specify the identifier type (ICE Ticker, ISIN, CUSIP or SEDOL) in addition to the identifier. " +
            "This is done by prefixing the identifier with 'Ticker/', 'ISIN/', 'CUSIP/' or 'SEDOL/' respectively. " +
            "Where no identifier type prefix is provided, the default identifier type (configured here) is used." +
            "\r\n\r\nIf DefaultIdentifierType is set to Automatic, then the ICE provider will attempt to determine the identifier type automatically. " +
            "If the identifier is a valid format ISIN, CUSIP or SEDOL then it will be requested respectively, otherwise it will be requested as a Ticker.")]
            public EDefaultIdentifierType DefaultIdentifierType { get; set; }

            [Category("Provider")]
            [DefaultValue("ICESourceAliases.txt")]
            [PropertyOrder(70)]
            [Description("Name (including path if required) of the source aliases configuration file.\r\n" +
                "This is a text file containing one row for each source alias, in the format \"<SourceId> <Alias>\" or \"<Level1SourceId> <Level2SourceId> <Alias>\".")]
            [EditorAttribute(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string SourceAliasesFile { get; set; }


            [Category("Subscription")]
            [PropertyOrder(20)]
            [DefaultValue("")]
            [Description("Frequency at which to refresh lists and data sets, specified as a number and a unit (H/M/S), " +
            "e.g. '10M' for every 10 minutes (ICE lists and data sets are non-updating snapshots)")]
            public string RefreshLists { get; set; }

            /// <summary>
            /// 0 means unlimited; the default of 1000 caps list and data-set size. The value is
            /// written on every call because WriteXmlSubProps always includes it.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(30)]
            [DefaultValue(1000)]
            [Description("Maximum number of topics that will be retrieved to build a list or data set, or 0 for no limit." +
            "\r\nThe ICE QueryWildCard call used to retrieve lists and data sets can return a very large number of items. The list size limit provides protection against this.")]
            public int ListSizeLimit { get; set; }


            /// <summary>
            /// Writes every provider attribute on each call. The first three names use an uppercase
            /// initial, unlike the rest, and OnReadXmlProvProp matches the same case-sensitive
            /// strings, so the two methods must be changed together.
            /// </summary>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                writer.WriteAttributeString("CSPAddresses", CSPAddresses);
                writer.WriteAttributeString("CSPUsername", CSPUsername);
                // Only the output of EncryptPasskey reaches the XML; OnReadXmlProvProp reverses it
                // with DecryptPasskey. These two calls must stay paired or a saved password will
                // not round-trip.
                writer.WriteAttributeString("CSPPassword", ConnectConfigLib.Connect.EncryptPasskey(CSPPassword));
                writer.WriteAttributeString("enableCompression", XmlHelpers.BoolToStr(EnableCompression));
                writer.WriteAttributeString("inflightRequestLimit", InflightRequestLimit.ToString());
                // Formatted through LowercaseInitialIfMixed and parsed back with ParseEnum, so the
                // text written must be a form ParseEnum accepts for every EDefaultIdentifierType
                // member.
                writer.WriteAttributeString("defaultIdentifierType", XmlHelpers.LowercaseInitialIfMixed(DefaultIdentifierType.ToString()));
                writer.WriteAttributeString("sourceAliasesFile", SourceAliasesFile);
                writer.WriteAttributeString("conflationPeriodms", ConflationPeriodms.ToString());
                writer.WriteAttributeString("filterFields", FilterFields);
            }

            /// <summary>
            /// Exact, case-sensitive name match; unknown attributes fall out of the switch with no
            /// effect.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                switch (name)
                {
                    case "CSPAddresses":
                        CSPAddresses = value;
                        break;
                    case "CSPUsername":
                        CSPUsername = value;
                        break;
                    case "CSPPassword":
                        // Decodes what WriteXmlProvProps encoded, so CSPPassword holds readable
                        // text while the item is in memory.
                        CSPPassword = ConnectConfigLib.Connect.DecryptPasskey(value);
                        break;
                    case "enableCompression":
                        EnableCompression = XmlHelpers.StrToBool(value);
                        break;
                    case "inflightRequestLimit":
                        // int.Parse throws a FormatException on text such as "100x" or an empty
                        // value, and the load stops at this attribute.
                        InflightRequestLimit = int.Parse(value);
                        break;
                    case "defaultIdentifierType":
                        DefaultIdentifierType = XmlHelpers.ParseEnum<EDefaultIdentifierType>(value);
                        break;
                    case "sourceAliasesFile":
                        SourceAliasesFile = value;
                        break;
                    case "conflationPeriodms":
                        ConflationPeriodms = int.Parse(value);
                        break;
                    case "filterFields":
                        FilterFields = value;
                        break;
                }
            }

            /// <summary>
            /// Both subscription attributes are written every time; ListSizeLimit is formatted with
            /// ToString, and RefreshLists is written as stored.
            /// </summary>
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                writer.WriteAttributeString("refreshLists", RefreshLists);
                writer.WriteAttributeString("listSizeLimit", ListSizeLimit.ToString());
            }

            /// <summary>
            /// Assigns refreshLists as text and parses listSizeLimit as an int; the explicit
            /// default case ignores any other name.
            /// </summary>
            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    case "refreshLists":
                        RefreshLists = value;
                        break;
                    case "listSizeLimit":
                        ListSizeLimit = int.Parse(value); break;
                    default: break;
                }
            }

            /// <summary>
            /// Does not call base.SetNewItemDefaults, so a new item gets exactly these four
            /// assignments on top of the constructor's initial values. Addresses and username
            /// become non-empty strings instead of their empty defaults, identifier type becomes
            /// Automatic, and lists refresh every ten minutes.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                CSPAddresses = "CONFIGURE_CSP_ADDRESSES";
                CSPUsername = "CONFIGURE_USERNAME";
                DefaultIdentifierType = EDefaultIdentifierType.Automatic;
                RefreshLists = "10M";
            }

            /// <summary>
            /// Member names double as the saved XML text through LowercaseInitialIfMixed and
            /// ParseEnum, so renaming a member changes the file format.
            /// </summary>
            public enum EDefaultIdentifierType { Ticker, ISIN, CUSIP, SEDOL, Automatic }
        }

        // RFA Provider
        [TypeConverter(typeof(PropertySorter))]
        public partial class RFAProvider : PubSubProvider
        {
            /// <summary>
            /// Returns RTF-style text with an italic provider name and a bold class name, in the
            /// same form as the other providers.
            /// </summary>
            public override string GetTreeDescription()
            {
                return "This is an {\\i RMDS RFA Provider} (class {\\b RFA}), " +
                    "which connects to RMDS/TREP using the RFA API with the Marketfeed or TIB/RV protocol";
            }

            /// <summary>
            /// Applies defaults through XmlHelpers.InitDefaultProperties after the base
            /// constructor. Properties below with no DefaultValue attribute, such as UserName,
            /// Position and SubSession, get no default from the attributes.
            /// </summary>
            public RFAProvider(string provName)
                : base(provName)
            {
                XmlHelpers.InitDefaultProperties(this);
            }

            public override string GetClass() { return "RFA"; }
            public override string GetDescription() { return "RMDS/TREP using Marketfeed or TIB/RV"; }
            public override string GetDefaultName() { return "RMDS"; }

            /// <summary>
            /// Returns false for every instance regardless of its settings; unlike the other
            /// providers in this file, this type reports that it cannot be added.
            /// </summary>
            public override bool CanBeAdded() { return false; }

            [Category("Provider")]
            [PropertyOrder(10)]
            [DefaultValue("rfa.cfg")]
            [Description("Name (including path if required) of the RFA configuration file. If blank, the default 'rfa.cfg' is used.")]
            [EditorAttribute(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string ConfigFile { get; set; }

            [Category("Provider")]
            [PropertyOrder(20)]
            [DefaultValue(true)]
            [Description("If set to 'True', validates the parts of the RFA configuration file that are used by the provider")]
            public bool ValidateConfig { get; set; }

            /// <summary>
            /// Has no DefaultValue attribute, so it starts unset. %USERNAME% is the form the
            /// description asks for when ConvertUserNameCase must act on the Windows name.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(50)]
            [Description("DACS Login User Name (RFA defaults to the Windows user name if left blank; set to %USERNAME% to use Windows user name if case conversion is required)")]
            public string UserName { get; set; }

            /// <summary>
            /// Works with UserName. Unchanged is the marked default; the other members of
            /// EConvertCase, declared outside this part, pick the forced case.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(51)]
            [DefaultValue(EConvertCase.Unchanged)]
            [Description("Convert case of user name. DACS user names are case-sensitive, and Windows user names are case-insensitive. Use this option to force a Windows login to lowercase or uppercase for DACS.")]
            public EConvertCase ConvertUserNameCase { get; set; }
            
            [Category("Provider")]
            [PropertyOrder(55)]
            [DefaultValue("191")]
            [Description("DACS Application ID. Connect's official Application ID is '191'.")]
            public string ApplicationID { get; set; }

            [Category("Provider")]
            [PropertyOrder(56)]
            [Description("DACS Login Position (defaults to '<local IP address>/net' if left blank)")]
            public string Position { get; set; }

            [Category("Provider")]
            [PropertyOrder(57)]
            [Description("Tokenised Principal Identity (used by Session), in the format: UserName+ApplicationName+Position." +
                "\r\nIf left blank but one or more of UserName/ApplicationName/Position are specified, an equivalent SessionIdentity is generated automatically in the specified format.")]
            public string SessionIdentity { get; set; }

            [Category("Provider")]
            [PropertyOrder(60)]
            [Description("Prefix for service status fields in the provider status record")]
            [Advanced]
            public string ProviderStatusServiceFieldPrefix { get; set; }

            [Category("Provider")]
            [DefaultValue("ServiceAliases.txt")]
            [PropertyOrder(70)]
            [Description("Name (including path if required) of the service alias configuration file.\r\n" +
                "This is a text file containing one row for each service alias. The first column must contain the real service name (e.g. IDN_RDF). Subsequent columns may contain one or more aliases for this service (e.g. IDN).")]
            [EditorAttribute(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string ServiceAliasFile { get; set; }

            // Subscription
            [Category("Subscription")]
            [PropertyOrder(10)]
            [Description("Mandatory. The name of the session to be used for subscription (as defined in the RFA configuration file).")]
            public string SubSession { get; set; }

            [Category("Subscription")]
            [PropertyOrder(20)]
            [Description("Default service name for subscription, if required (e.g. 'IDN_RDF'). Records subscribed to without a '<service>|' prefix will use this default service.")]
            public string DefaultSubService { get; set; }

            /// <summary>
            /// Falls back to DefaultSubService when empty, so setting only DefaultSubService covers
            /// both subscription and history requests.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(21)]
            [Description("Default service name to use for history (TS1) requests (and service from which TS1 dictionary is retrieved). If not specified, DefaultSubService is used.")]
            public string HistoryService { get; set; }

            [Category("Subscription")]
            [PropertyOrder(30)]
            [DefaultValue("")]
            [Description("Frequency at which to refresh failed (not available) subscriptions, specified as a number and a unit (H/M/S), " +
                "e.g. '10M' for every 10 minutes")]
            public string RefreshNotAvailable { get; set; }

            /// <summary>
            /// One value sets both the timeout and the check interval. With "30s", a check runs
            /// every 30 seconds, and a record busy for 45 seconds at a check is marked not
            /// available.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(40)]
            [DefaultValue("30s")]
            [Description("The time after which a 'busy' record receiving no subscription response is set to 'not available' internally by the provider, " +
                "and frequency at which this check is performed (e.g. '30s' means that every 30 seconds all records that have been 'busy' for more than 30 seconds are set to 'not available'). " +
                "S, M or H can be used to represent seconds, minutes or hours respectively.")]
            public string SubscriptionTimeout { get; set; }

            [Category("Subscription")]
            [PropertyOrder(50)]
            [DefaultValue("10s")]
            [Description("Frequency (in seconds) at which to read chains to check for changes, specified as a number followed by 's' for seconds")]
            public string ChainReadPeriod { get; set; }

            /// <summary>
            /// Counts unchanged reads before a chain change is applied. With the default of 2 and a
            /// 10s ChainReadPeriod, a change seen at t=0 must read the same at t=10 and t=20, so it
            /// is applied after about 20 seconds. With 0, it is applied on the first read.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(60)]
            [DefaultValue(2)]
            [Description("Number of unchanged reads that are required before a chain update is applied (allows changes to ripple through). Set to 0 to make chains update immediately.")]
            public int ChainUnchangedReadCount { get; set; }

            [Category("Subscription")]
            [PropertyOrder(61)]
            [DefaultValue(false)]
            [Description("Set to True to build 4-part subject names from short record names in the LINK (or LONGLINK) fields retrieved from chains within the provider." +
                "\r\nSet to False to leave record names retrieved from chains unmodified. Prefix and suffix can instead be applied using a profile.")]
            public bool ChainComposeShortLinkRecordSubjects { get; set; }

            /// <summary>
            /// Consulted only when ChainComposeShortLinkRecordSubjects is true; it supplies the
            /// second of the four subject segments, for example "ANY" in SVC.ANY.NAME.EXCH.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(62)]
            [DefaultValue("ANY")]
            [Description("If ChainComposeShortLinkRecordSubjects is True, the provider will build full 4-part subject names from the LINK (or LONGLINK) fields retrieved from chains. " +
                "This setting determines the second segment (sector) of the composed subject name.")]
            public string ChainShortLinkRecordSector { get; set; }

            [Category("Subscription")]
            [PropertyOrder(70)]
            [DefaultValue(true)]
            [Description("Set to 'True' to expand enumerations for incoming fields")]
            public bool ExpandEnums { get; set; }

            [Category("Subscription")]
            [PropertyOrder(80)]
            [DefaultValue(true)]
            [Description("Set to 'True' to enable decoding of ANSI pages (the text is stripped out and returned, the attributes are ignored)")]
            public bool EnableAnsiPages { get; set; }
            /// <summary>
            /// Together with AnsiPageWidth, this sets the page grid (25 rows by 80 columns by
            /// default). AnsiPageFieldPrefix names the per-row fields, such as ROW_ followed by a
            /// row label.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(81)]
            [Advanced]
            [DefaultValue(25)]
            [Description("Height (number of rows) of ANSI pages")]
            public int AnsiPageHeight { get; set; }
            [Category("Subscription")]
            [PropertyOrder(82)]
            [Advanced]
            [DefaultValue(80)]
            [Description("Width (number of columns) of ANSI pages")]
            public int AnsiPageWidth { get; set; }
            [Category("Subscription")]
            [PropertyOrder(83)]
            [Advanced]
            [DefaultValue("ROW_")]
            [Description("Field prefix used to create row fields for ANSI pages")]
            public string AnsiPageFieldPrefix { get; set; }

            [Category("Subscription")]
            [PropertyOrder(90)]
            [DefaultValue(false)]
            [Description("Set to 'True' to enable the creation and population of ripple fields (defined in the marketfeed data dictionary) by the provider (e.g. BID -> BID_1 -> BID_2...)")]
            public bool EnableRipple { get; set; }

            /// <summary>
            /// Zero removes the depth cap. With 2, BID can ripple to BID_1 and BID_2 but not to
            /// BID_3.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(91)]
            [DefaultValue(0)]
            [Advanced]
            [Description("Maximum ripple depth (number of fields that can be rippled to for each 'head' field). Set to '0' for no limit.")]
            public int RippleLimit { get; set; }

            [Category("Subscription")]
            [PropertyOrder(92)]
            [Advanced]
            [Description("A comma-separated list of ripple 'head' fields that limits provider rippling to just this set of fields")]
            public string RippleFields { get; set; }

            [Category("Subscription")]
            [PropertyOrder(110)]
            [DefaultValue("RDMFieldDictionary")]
            [Description("Name (including path if required) of the RDM Field Dictionary file used to populate field mapping in order to allow subscription to fields by FID and DDE acronym")]
            [EditorAttribute(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string FieldMappingFile { get; set; }

            /// <summary>
            /// True returns blank-hinted fields as empty values and false returns them as 0. It
            /// shares PropertyOrder 120 with UseDateTime.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(120)]
            [DefaultValue(true)]
            [Description("Set to 'True' to return empty fields with a 'blank' hint as null (empty) values. Set to 'False' to return them as 0 values instead (for PPPro compatibility).")]
            public bool UseBlankHint{ get; set; }

            [Category("Subscription")]
            [PropertyOrder(120)]
            [DefaultValue(false)]
            [Description("Set to 'True' to use the date/time data-type to represent dates and times")]
            public bool UseDateTime { get; set; }

            [Category("Subscription")]
            [PropertyOrder(1000)]
            [DefaultValue(false)]
            [Advanced]
            [Description("Set to 'True' to enable latency measurement. This option is primarily for MDXT use. Enabling it will have a slight impact on throughput.")]
            public bool MeasureLatency { get; set; }

            /// <summary>
            /// Picks how the profile prefix and suffix are applied: true for four-part
            /// SVC.SEC.NAME.EXCH subjects, and false for item names with an optional service
            /// prefix.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(130)]
            [DefaultValue(false)]
            [Description("When applying profile prefix/suffix, do so using logic that builds 4-part (SVC.SEC.NAME.EXCH) subject names."+
                " This should be set to True when subscribing to an RTIC using 4-part (SVC.SEC.NAME.EXCH) record names,"+
                " and False when subscribing to an SSL source using an item name with an optional \"Service|\" prefix.")]
            public bool SubUse4PartSubjects { get; set; }

            // Publishing
            [Category("Publishing")]
            [PropertyOrder(10)]
            [Description("Mandatory. The name of the session to be used for publishing (as defined in the RFA configuration file).")]
            public string PubSession { get; set; }

            [Category("Publishing")]
            [PropertyOrder(20)]
            [Description("Default service name for publishing, if required (e.g. 'MARKETLINK'). Records published without a '<service>|' prefix will be published to this default service.")]
            public string DefaultPubService { get; set; }

            /// <summary>
            /// Contribution is the marked default; EPubMethod is declared outside this part, and
            /// the description lists the two expected choices.
            /// </summary>
            [Category("Publishing")]
            [PropertyOrder(30)]
            [DefaultValue(EPubMethod.Contribution)]
            [Description("Default publishing method to use. One of:" +
                        "\r\n'Contribution' - for Market Data Contribution (SSL inserts to a source)" +
                        "\r\n'UnmanagedPublishing' - for Market Data Unmanaged Publishing (SASS 3 publishing to an RTIC)")]
            public EPubMethod PublishingMethod { get; set; }
        }
    }
}
