/*
 * Holds the settings model for two RFA-based providers, and for the first one maps those settings
 * to XML attributes and back. RFAProvider seeds a new item in SetNewItemDefaults. It then writes
 * its provider, subscription and publishing settings through three Write overrides and reads them
 * back through three OnRead callbacks, each handed one attribute name and value at a time. Each
 * writer and its reader must agree on attribute names and value formats, so changing one side
 * means changing the other. RFAOMMProvider only declares settings, whose Category, Description and
 * DefaultValue attributes shape how a property grid groups, explains and resets them.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using ConnectConfig.Properties;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        #region FreeFeed - RFA

        public partial class RFAProvider : PubSubProvider
        {
            /// <summary>
            /// Gives a freshly created provider item its starting values. The base call runs first
            /// so the assignments below replace anything the base class sets for the same
            /// properties; moving it last would let the base values win. Settings loaded from XML
            /// arrive through the OnRead callbacks instead.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();

                SubSession = "SubSession";
                UseBlankHint = false;
                DefaultSubService = "IDN_RDF";
                ExpandEnums = true;
                EnableAnsiPages = true;
                RefreshNotAvailable = "10M";

                PubSession = "PubSession";
                DefaultPubService = "LOCAL_SERVICE";

                // PageCharOptimise is declared below with DefaultValue(false), so a new item
                // starts at true while a property grid still treats false as the default and shows
                // true as changed.
                PageCharOptimise = true;
            }

            /// <summary>
            /// Adds provider-level attributes to whatever element the caller already has open; it
            /// neither starts nor ends an element. configFile and validateConfig are always
            /// written, while most other text settings go through XmlHelpers.WriteSetProp.
            /// </summary>
            protected override void WriteXmlProvProps(System.Xml.XmlWriter writer)
            {
                // Write provider-specific Connect properties
                writer.WriteAttributeString("configFile", ConfigFile);
                writer.WriteAttributeString("validateConfig", XmlHelpers.BoolToStr(ValidateConfig));
                XmlHelpers.WriteSetProp(writer, "name", UserName);
                // nameConvertCase is omitted when the case is Unchanged, so reading a file without
                // it leaves ConvertUserNameCase at whatever value it held before reading. The enum
                // member name, e.g. ToUppercase, is passed through XmlHelpers.LowercaseInitial and
                // read back with XmlHelpers.ParseEnum, so renaming an EConvertCase member changes
                // the saved text.
                if (ConvertUserNameCase != EConvertCase.Unchanged)
                    writer.WriteAttributeString("nameConvertCase", XmlHelpers.LowercaseInitial(ConvertUserNameCase.ToString()));
                XmlHelpers.WriteSetProp(writer, "appName", ApplicationID);
                XmlHelpers.WriteSetProp(writer, "position", Position);
                XmlHelpers.WriteSetProp(writer, "sessionIdentity", SessionIdentity);
                XmlHelpers.WriteSetProp(writer, "providerStatusServiceFieldPrefix", ProviderStatusServiceFieldPrefix);
                XmlHelpers.WriteSetProp(writer, "serviceAliasFile", ServiceAliasFile);
            }

            /// <summary>
            /// Receives one attribute at a time. The switch compares names case-sensitively and has
            /// no default branch, so an unrecognised name is ignored without error and the order of
            /// attributes in the file makes no difference.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                switch (name)
                {
                    // Text values are stored exactly as given, including empty strings.
                    case "configFile": ConfigFile = value; break;
                    case "validateConfig": ValidateConfig = XmlHelpers.StrToBool(value); break;
                    case "name": UserName = value; break;
                    case "nameConvertCase": ConvertUserNameCase = XmlHelpers.ParseEnum<EConvertCase>(value); break;
                    case "appName": ApplicationID = value; break;
                    case "position": Position = value; break;
                    case "sessionIdentity": SessionIdentity = value; break;
                    case "providerStatusServiceFieldPrefix": ProviderStatusServiceFieldPrefix = value; break;
                    case "serviceAliasFile": ServiceAliasFile = value; break;
                }
            }

            /// <summary>
            /// Adds the subscription attributes. Integer settings are written with ToString and
            /// read back with int.Parse, and booleans go through XmlHelpers.BoolToStr here and
            /// XmlHelpers.StrToBool in the reader, so those helper pairs must stay inverse to each
            /// other.
            /// </summary>
            protected override void WriteXmlSubProps(System.Xml.XmlWriter writer)
            {
                // Write standard Subscription properties
                writer.WriteAttributeString("session", SubSession);
                XmlHelpers.WriteSetProp(writer, "defaultService", DefaultSubService);
                XmlHelpers.WriteSetProp(writer, "refreshNotAvailable", RefreshNotAvailable);
                writer.WriteAttributeString("subscriptionTimeout", SubscriptionTimeout);
                writer.WriteAttributeString("chainReadPeriod", ChainReadPeriod);
                writer.WriteAttributeString("chainUnchangedReadCount", ChainUnchangedReadCount.ToString());
                writer.WriteAttributeString("chainComposeShortLinkRecordSubjects", XmlHelpers.BoolToStr(ChainComposeShortLinkRecordSubjects));
                writer.WriteAttributeString("chainShortLinkRecordSector", ChainShortLinkRecordSector);
                writer.WriteAttributeString("expandEnums", XmlHelpers.BoolToStr(ExpandEnums));
                writer.WriteAttributeString("enableAnsiPage", XmlHelpers.BoolToStr(EnableAnsiPages));
                writer.WriteAttributeString("ansiPageHeight", AnsiPageHeight.ToString());
                writer.WriteAttributeString("ansiPageWidth", AnsiPageWidth.ToString());
                writer.WriteAttributeString("ansiPageFieldPrefix", AnsiPageFieldPrefix);
                writer.WriteAttributeString("enableRipple", XmlHelpers.BoolToStr(EnableRipple));
                // rippleLimit is written only when positive, so zero or a negative value leaves it
                // out. A file without it leaves RippleLimit at its current value on reading rather
                // than resetting it to 0.
                if (RippleLimit > 0)
                    writer.WriteAttributeString("rippleLimit", RippleLimit.ToString());
                XmlHelpers.WriteSetProp(writer, "rippleFields", RippleFields);
                XmlHelpers.WriteSetProp(writer, "historyService", HistoryService);
                writer.WriteAttributeString("fieldMappingFile", FieldMappingFile);
                writer.WriteAttributeString("useBlankIndication", XmlHelpers.BoolToStr(UseBlankHint));
                writer.WriteAttributeString("useDateTime", XmlHelpers.BoolToStr(UseDateTime));
                writer.WriteAttributeString("use4PartSubjects", XmlHelpers.BoolToStr(SubUse4PartSubjects));
                // measureLatency appears only when true, so whenever it is present its value is
                // the BoolToStr form of true. When it is absent the reader leaves MeasureLatency
                // untouched.
                if (MeasureLatency)
                    writer.WriteAttributeString("measureLatency", XmlHelpers.BoolToStr(MeasureLatency));
            }

            /// <summary>
            /// Unknown names fall through the switch. The names session, defaultService and
            /// use4PartSubjects also appear in OnReadXmlPubProp, where they set the publishing
            /// counterparts, so which property changes depends only on which callback receives the
            /// attribute.
            /// </summary>
            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    // Standard CSP properties
                    case "session": SubSession = value; break;
                    case "defaultService": DefaultSubService = value; break;
                    case "refreshNotAvailable": RefreshNotAvailable = value; break;
                    case "subscriptionTimeout": SubscriptionTimeout = value; break;
                    case "chainReadPeriod": ChainReadPeriod = value; break;
                    // int.Parse throws on text that is not a whole number or is outside the Int32
                    // range, such as "2.0" or an empty string, and the exception leaves this
                    // method without setting the property. The same holds for ansiPageHeight,
                    // ansiPageWidth and rippleLimit.
                    case "chainUnchangedReadCount": ChainUnchangedReadCount = int.Parse(value); break;
                    case "chainComposeShortLinkRecordSubjects": ChainComposeShortLinkRecordSubjects = XmlHelpers.StrToBool(value); break;
                    case "chainShortLinkRecordSector": ChainShortLinkRecordSector = value; break;
                    case "expandEnums": ExpandEnums = XmlHelpers.StrToBool(value); break;
                    case "enableAnsiPage": EnableAnsiPages = XmlHelpers.StrToBool(value); break;
                    case "ansiPageHeight": AnsiPageHeight = int.Parse(value); break;
                    case "ansiPageWidth": AnsiPageWidth = int.Parse(value); break;
                    case "ansiPageFieldPrefix": AnsiPageFieldPrefix = value; break;
                    case "enableRipple": EnableRipple = XmlHelpers.StrToBool(value); break;
                    case "rippleLimit": RippleLimit = int.Parse(value); break;
                    case "rippleFields": RippleFields = value; break;
                    case "historyService": HistoryService = value; break;
                    case "fieldMappingFile": FieldMappingFile = value; break;
                    case "useBlankIndication": UseBlankHint = XmlHelpers.StrToBool(value); break;
                    case "useDateTime": UseDateTime = XmlHelpers.StrToBool(value); break;
                    case "use4PartSubjects": SubUse4PartSubjects = XmlHelpers.StrToBool(value); break;
                    case "measureLatency": MeasureLatency = XmlHelpers.StrToBool(value); break;
                }
            }

            /// <summary>
            /// Adds the publishing attributes, several of which share names with subscription
            /// attributes but hold the publishing values.
            /// </summary>
            protected override void WriteXmlPubProps(System.Xml.XmlWriter writer)
            {
                // Write standard Publishing properties
                writer.WriteAttributeString("session", PubSession);
                XmlHelpers.WriteSetProp(writer, "defaultService", DefaultPubService);
                // Writes the PublishingMethod member name through XmlHelpers.LowercaseInitial, and
                // the reader parses it back with XmlHelpers.ParseEnum<EPubMethod>. Renaming an
                // EPubMethod member therefore changes the file format.
                writer.WriteAttributeString("publishingMethod", XmlHelpers.LowercaseInitial(PublishingMethod.ToString()));
                writer.WriteAttributeString("unmanagedPublishingMarketfeed", XmlHelpers.BoolToStr(UnmanagedPublishingMarketfeed));
                writer.WriteAttributeString("use4PartSubjects", XmlHelpers.BoolToStr(PubUse4PartSubjects));
                // Only the first letter of the scope name is written, so Server becomes "S" and
                // Local becomes "L". The reader maps exactly those two letters back, so any new
                // ERtContScope member needs a distinct initial and its own case there.
                writer.WriteAttributeString("defaultRtContributeScope", DefaultRtContributeScope.ToString().Substring(0, 1));
                writer.WriteAttributeString("pageCharOptimise", XmlHelpers.BoolToStr(PageCharOptimise));
                writer.WriteAttributeString("defaultLongLinks", XmlHelpers.BoolToStr(DefaultLongLinks));
                XmlHelpers.WriteSetProp(writer, "auditingCache", AuditingCache);
            }

            protected override void OnReadXmlPubProp(string name, string value)
            {
                switch (name)
                {
                    case "session": PubSession = value; break;
                    case "defaultService": DefaultPubService = value; break;
                    case "publishingMethod": PublishingMethod = XmlHelpers.ParseEnum<EPubMethod>(value); break;
                    case "unmanagedPublishingMarketfeed": UnmanagedPublishingMarketfeed = XmlHelpers.StrToBool(value); break;
                    case "use4PartSubjects": PubUse4PartSubjects = XmlHelpers.StrToBool(value); break;
                    // A value other than "S" or "L", such as a lowercase "s" or an empty string,
                    // matches neither inner case and leaves DefaultRtContributeScope unchanged.
                    // The inner breaks leave only the inner switch, and the break after it leaves
                    // the outer one.
                    case "defaultRtContributeScope":
                        switch (value)
                        {
                            case "S": DefaultRtContributeScope = ERtContScope.Server; break;
                            case "L": DefaultRtContributeScope = ERtContScope.Local; break;
                        }
                        break;
                    case "pageCharOptimise": PageCharOptimise = XmlHelpers.StrToBool(value); break;
                    case "defaultLongLinks": DefaultLongLinks = XmlHelpers.StrToBool(value); break;
                    case "auditingCache": AuditingCache = value; break;
                }
            }

            /// <summary>
            /// Member names are written into saved XML, so they are part of the file format.
            /// </summary>
            public enum EConvertCase { Unchanged, ToLowercase, ToUppercase }

            /// <summary>
            /// Held in PublishingMethod and saved by member name. Per the property descriptions, it
            /// decides whether PubUse4PartSubjects and UnmanagedPublishingMarketfeed matter.
            /// </summary>
            public enum EPubMethod { Contribution, UnmanagedPublishing }

            #region RFA-only Properties

            #region Publishing

            /// <summary>
            /// Saved as the member's first letter, so members must keep distinct initials.
            /// </summary>
            public enum ERtContScope { Server, Local }

            /// <summary>
            /// Category groups the property in a property grid, and DefaultValue(false) marks false
            /// as the value the grid treats as unchanged and restores on reset.
            /// </summary>
            [Category("Publishing"), PropertyOrder(35), DefaultValue(false)]
            [Description("Set to true to use the Marketfeed message format for Unmanaged Publishing. If false (default), TIBMsg wire format is used for Unmanaged Publishing.\r\nMarketfeed is always used for Contribution.")]
            public bool UnmanagedPublishingMarketfeed { get; set; }

            [Category("Publishing"), PropertyOrder(40), DefaultValue(false)]
            [Description("When applying profile prefix/suffix, do so using logic that builds 4-part (SVC.SEC.NAME.EXCH) subject names. This should usually be set to True when PublishingMethod is UnmanagedPublishing, and False when PublishingMethod is Contribution.")]
            public bool PubUse4PartSubjects { get; set; }

            [Category("Publishing"), PropertyOrder(50), DefaultValue(ERtContScope.Server)]
            [Description("Default contribution scope for RtContribute 'SCOPE:' emulation. One of:\r\n" + "'Server' - for server publishing (i.e. normal publishing to an RMDS service)\r\n" + "'Local' - for local publishing (i.e. published values can only be subscribed to locally within the same instance of Excel and are not sent to the RMDS service)\r\n" + "Note: This will affect ALL publishing through the provider, not just RtContribute() calls.")]
            public ERtContScope DefaultRtContributeScope { get; set; }

            /// <summary>
            /// This property has no PropertyOrder, unlike its neighbours, and its
            /// DefaultValue(false) differs from the true set in SetNewItemDefaults.
            /// </summary>
            [Category("Publishing"), DefaultValue(false)]
            [Description("Set to 'True' to enable page character optimisation (only changed characters in a page row are published)")]
            public bool PageCharOptimise { get; set; }

            [Category("Publishing"), PropertyOrder(60), DefaultValue(true)]
            [Description("Set to 'False' to publish chains with short links by default")]
            public bool DefaultLongLinks { get; set; }

            /// <summary>
            /// An empty string is the declared default. The description requires each audited
            /// provider to use a different cache name, and nothing in this class enforces that.
            /// </summary>
            [Category("Publishing"), PropertyOrder(70), DefaultValue("")]
            [Description("Auditing Cache name, to enable publishing auditing. Each audited provider must specify a different auditing cache.")]
            public string AuditingCache { get; set; }

            #endregion

            #endregion
        }

        #endregion

        #region OMM - RFA

        [TypeConverter(typeof(PropertySorter))]
        public partial class RFAOMMProvider : PubSubProvider
        {
            #region Initialisation

            /// <summary>
            /// The text uses RTF groups, {\i ...} for italic and {\b ...} for bold. Each doubled
            /// backslash in the C# literal becomes a single backslash in the string, and the braces
            /// must stay balanced for the text to read as RTF.
            /// </summary>
            public override string GetTreeDescription() { return "This is an {\\i RMDS OMM/RDM Provider} (class {\\b RFA-OMM}), which connects to RMDS/TREP using the RFA API with the OMM protocol"; }

            /// <summary>
            /// Passes the name to the base constructor, then calls XmlHelpers.InitDefaultProperties
            /// on the instance. Because that call runs after the base constructor, anything it
            /// assigns overrides values set by the base.
            /// </summary>
            public RFAOMMProvider(string provName) : base(provName) { XmlHelpers.InitDefaultProperties(this); }
            /// <summary>
            /// "RFA-OMM" is also the class name shown in bold in GetTreeDescription, so the two
            /// strings should change together.
            /// </summary>
            public override string GetClass() { return "RFA-OMM"; }
            public override string GetDescription() { return "RMDS/TREP OMM/RDM"; }
            public override string GetDefaultName() { return "OMM"; }

            #endregion

            #region Provider Properties

            /// <summary>
            /// The Editor attribute attaches PGExternalFileEditor as the property grid's
            /// UITypeEditor for this value. Per the description, a blank value falls back to
            /// rfa.cfg.
            /// </summary>
            [Category("Provider"), PropertyOrder(10), DefaultValue("rfa.cfg"), Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            [Description("Name (including path if required) of the RFA configuration file. If blank, the default 'rfa.cfg' is used.")]
            public string ConfigFile { get; set; }

            [Category("Provider"), PropertyOrder(20), DefaultValue(true)]
            [Description("If set to 'True', validates the parts of the RFA configuration file that are used by the provider")]
            public bool ValidateConfig { get; set; }

            /// <summary>
            /// Unlike most of its neighbours, Session carries no DefaultValue, so a property grid
            /// has no declared default to reset it to. Its description marks it mandatory and
            /// requires an RSSL connection.
            /// </summary>
            [Category("Provider"), PropertyOrder(30), Description("Mandatory. Name of the session to be used for subscription and publishing, as defined in the RFA configuration file. This session must have a connection of type 'RSSL'.")]
            public string Session { get; set; }

            [Category("Provider"), PropertyOrder(49), Description("DACS Login User Name (defaults to the Windows user name if left blank)")]
            public string UserName { get; set; }

            [Category("Provider"), PropertyOrder(50), DefaultValue(EConvertCase.Unchanged)]
            [Description("Convert case of user name. DACS user names are case-sensitive, and Windows user names are case-insensitive. Use this option to force a Windows login to lowercase or uppercase for DACS.")]
            public EConvertCase ConvertUserNameCase { get; set; }

            [Category("Provider"), PropertyOrder(51), DefaultValue("191"), Description("DACS Login Application ID (Connect's official application ID is '191')")]
            public string ApplicationID { get; set; }

            [Category("Provider"), PropertyOrder(52), Description("DACS Login Position (defaults to '<local IP address>/net' if left blank)")]
            public string Position { get; set; }

            /// <summary>
            /// Used together with RDMAltUsername, which according to its description applies only
            /// when this type is not Name.
            /// </summary>
            [Category("Provider"), PropertyOrder(53), Description("Username type"), Advanced]
            public ERDMUsernameType RDMUsernameType { get; set; }

            [Category("Provider"), PropertyOrder(54), Description("Alternative username (when type not Name)"), Advanced]
            public string RDMAltUsername { get; set; }

            [Category("Provider"), PropertyOrder(55), Description("Password to send in MMT_LOGIN request (optional)"), Advanced]
            public string Password { get; set; }

            /// <summary>
            /// A boolean default of false, marking the credential manager as an alternative to
            /// filling in Password.
            /// </summary>
            [Category("Provider"), PropertyOrder(56), DefaultValue(false), Description("Use Connect Credential Manager to request MMT_LOGIN password from the user")]
            public bool UseCredentialManager { get; set; }

            /// <summary>
            /// When this is left blank, the description says the field dictionary is downloaded
            /// from a service. EnumDictionaryFile below follows the same rule for the enumeration
            /// dictionary.
            /// </summary>
            [Category("Provider"), PropertyOrder(57), Description("Name (including path if required) of RDMFieldDict file to load. If not specified, the field dictionary is downloaded from a service that makes it available."), Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string FieldDictionaryFile { get; set; }

            [Category("Provider"), PropertyOrder(58), Description("Name (including path if required) of RDMEnumDict file to load. If not specified, the enumeration dictionary is downloaded from a service that makes it available."), Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string EnumDictionaryFile { get; set; }

            [Category("Provider"), PropertyOrder(60), Description("Prefix for service status fields in the provider status record"), Advanced]
            public string ProviderStatusServiceFieldPrefix { get; set; }

            [Category("Provider"), PropertyOrder(70), DefaultValue(false)]
            [Description("If set to 'True', show notifications (in the Connect Monitor) when services are down on start-up, and when services go up or down.")]
            public bool NotifyServiceStatus { get; set; }

            /// <summary>
            /// Has an effect only when NotifyServiceStatus is true. False restricts notifications
            /// to services currently in use.
            /// </summary>
            [Category("Provider"), PropertyOrder(80), DefaultValue(false)]
            [Description("Determines the services shown if NotifyServiceStatus is 'True'. If NotifyForAllServices is set to 'True', then notifications are shown for all services. If 'False' (the default) then only notifications for services that are currently in-use are shown.")]
            public bool NotifyForAllServices { get; set; }

            /// <summary>
            /// Expected as a text file with one row per real service, whose first column is the
            /// real name and whose remaining columns are aliases, e.g. IDN_SELECTFEED with alias
            /// IDN.
            /// </summary>
            [Category("Provider"), PropertyOrder(90), DefaultValue("ServiceAliases.txt"), Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            [Description("Name (including path if required) of the service alias configuration file.\r\nThis is a text file containing one row for each service alias. The first column must contain the real service name (e.g. IDN_SELECTFEED). Subsequent columns may contain one or more aliases for this service (e.g. IDN).")]
            public string ServiceAliasFile { get; set; }

            #endregion

            #region Subscription Properties

            [Category("Subscription"), PropertyOrder(20), Description("Default service name for subscription, if required (e.g. 'IDN_RDF'). Records subscribed to without a '<service>|' prefix will use this default service.")]
            public string DefaultSubService { get; set; }

            /// <summary>
            /// Per their descriptions, HistoryService and Level2DefaultService fall back to
            /// DefaultSubService when left unset.
            /// </summary>
            [Category("Subscription"), PropertyOrder(21), Description("Default service name to use for history (TS1) requests (and service from which TS1 dictionary is retrieved). If not specified, DefaultSubService is used.")]
            public string HistoryService { get; set; }

            [Category("Subscription"), PropertyOrder(22), Description("Default service name for level 2 subscription. If not specified, DefaultSubService is used.")]
            public string Level2DefaultService { get; set; }

            /// <summary>
            /// Held as text made of a number and a unit letter, such as "10M", and not checked by
            /// this class. The empty default means no refresh period is set.
            /// </summary>
            [Category("Subscription"), PropertyOrder(30), DefaultValue("")]
            [Description("Frequency at which to refresh failed (not available) subscriptions, specified as a number and a unit (H/M/S), e.g. '10M' for every 10 minutes")]
            public string RefreshNotAvailable { get; set; }

            /// <summary>
            /// With "30s", a check runs every 30 seconds, and any record that has been busy for
            /// longer than 30 seconds at that check is marked not available.
            /// </summary>
            [Category("Subscription"), PropertyOrder(40), DefaultValue("30s")]
            [Description("The time after which a 'busy' record receiving no subscription response is set to 'not available' internally by the provider, and frequency at which this check is performed (e.g. '30s' means that every 30 seconds all records that have been 'busy' for more than 30 seconds are set to 'not available'). S, M or H can be used to represent seconds, minutes or hours respectively.")]
            public string SubscriptionTimeout { get; set; }

            [Category("Subscription"), PropertyOrder(50), DefaultValue("10s")]
            [Description("Frequency (in seconds) at which to read chains to check for changes, specified as a number followed by 's' for seconds")]
            public string ChainReadPeriod { get; set; }

            /// <summary>
            /// With the defaults of 2 here and "10s" for ChainReadPeriod, a changed chain has to
            /// read the same twice more, about 20 seconds, before the update is applied. A value of
            /// 0 applies changes immediately.
            /// </summary>
            [Category("Subscription"), PropertyOrder(60), DefaultValue(2)]
            [Description("Number of unchanged reads that are required before a chain update is applied (allows changes to ripple through). Set to 0 to make chains update immediately.")]
            public int ChainUnchangedReadCount { get; set; }

            [Category("Subscription"), PropertyOrder(70), DefaultValue(true)]
            [Description("Set to 'True' to expand enumerations for incoming fields")]
            public bool ExpandEnums { get; set; }

            [Category("Subscription"), PropertyOrder(75), DefaultValue(false)]
            [Description("Set to 'True' to enable full RMTES decoding functionality for RMTES-type fields. This is required for multilingual text decoding, but may affect performance.")]
            public bool DecodeRMTES { get; set; }

            /// <summary>
            /// Per its description, this controls RMTES decoding of enumeration expansions, so it
            /// relates to ExpandEnums being true.
            /// </summary>
            [Category("Subscription"), PropertyOrder(76), DefaultValue(false)]
            [Description("Set to 'True' to decode enumeration expansions as RMTES, for multilingual enumerations and special character enumerations (e.g. up/down tick arrows)")]
            public bool DecodeEnumRMTES { get; set; }

            [Category("Subscription"), PropertyOrder(80), DefaultValue(true)]
            [Description("Set to 'True' to enable decoding of ANSI pages (the text is stripped out and returned, the attributes are ignored)")]
            public bool EnableAnsiPages { get; set; }

            /// <summary>
            /// AnsiPageHeight and AnsiPageWidth default to a 25-row by 80-column page. Row fields
            /// take their names from AnsiPageFieldPrefix.
            /// </summary>
            [Category("Subscription"), PropertyOrder(81), Advanced, DefaultValue(25)]
            [Description("Height (number of rows) of ANSI pages")]
            public int AnsiPageHeight { get; set; }

            [Category("Subscription"), PropertyOrder(82), Advanced, DefaultValue(80)]
            [Description("Width (number of columns) of ANSI pages")]
            public int AnsiPageWidth { get; set; }

            [Category("Subscription"), PropertyOrder(83), Advanced, DefaultValue("ROW_")]
            [Description("Field prefix used to create row fields for ANSI pages")]
            public string AnsiPageFieldPrefix { get; set; }

            [Category("Subscription"), PropertyOrder(90), DefaultValue(false)]
            [Description("Set to 'True' to enable the creation and population of ripple fields (defined in the marketfeed data dictionary) by the provider (e.g. BID -> BID_1 -> BID_2...)")]
            public bool EnableRipple { get; set; }

            /// <summary>
            /// A value of 0 means no limit. With a limit of 2, BID ripples to BID_1 and BID_2 only.
            /// </summary>
            [Category("Subscription"), PropertyOrder(91), DefaultValue(0), Advanced]
            [Description("Maximum ripple depth (number of fields that can be rippled to for each 'head' field). Set to '0' for no limit.")]
            public int RippleLimit { get; set; }

            /// <summary>
            /// An unset list places no restriction on which head fields ripple. This setting has
            /// effect only when EnableRipple is true.
            /// </summary>
            [Category("Subscription"), PropertyOrder(92), Advanced]
            [Description("A comma-separated list of ripple 'head' fields that limits provider rippling to just this set of fields")]
            public string RippleFields { get; set; }

            [Category("Subscription"), PropertyOrder(120), DefaultValue(false)]
            [Description("Set to 'True' to use the date/time data-type to represent dates and times")]
            public bool UseDateTime { get; set; }

            /// <summary>
            /// Here the declared default is true, so blank-hinted fields come back empty unless
            /// this is switched off for zero values.
            /// </summary>
            [Category("Subscription"), PropertyOrder(121), DefaultValue(true)]
            [Description("Set to 'True' to return empty fields with a 'blank' hint as null (empty) values. Set to 'False' to return them as 0 values instead (for PPPro compatibility).")]
            public bool UseBlankHint { get; set; }

            [Category("Subscription"), PropertyOrder(130), DefaultValue(ELevel2DomainModel.MarketByOrder)]
            [Description("Domain model to use when subscribing to Level 2 data. One of:\r\n" + "'MarketByPrice' - for market depth information (Level 2 data that is aggregated by price and side) using the RDM MARKET_BY_PRICE model\r\n" + "'MarketByOrder' - for full order books using the RDM MARKET_BY_ORDER model")]
            public ELevel2DomainModel Level2DomainModel { get; set; }

            /// <summary>
            /// Held as a plain integer rather than an enum so that custom OMM message model numbers
            /// can be entered. The default is 6, the RDM MARKET_PRICE model.
            /// </summary>
            [Category("Subscription"), PropertyOrder(140), DefaultValue(6)]
            [Description("Domain model to use when subscribing to Level 1 data. This should be set to 6 (RDM MARKET_PRICE) unless using a custom OMM message model type.")]
            public int Level1DomainModel { get; set; }

            #endregion
        }

        #endregion
    }
}
