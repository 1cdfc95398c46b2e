/*
 * Holds the editable settings for an RFA-OMM publish/subscribe provider and a base class for MAMA
 * providers, both deriving from PubSubProvider. The properties carry System.ComponentModel
 * attributes so a property grid can group, describe and edit them. RFAOMMProvider overrides three
 * writer methods that emit its settings as XML attributes in provider, subscription and publishing
 * groups. It also overrides three matching reader methods, each taking one attribute name and
 * value at a time and assigning the matching property. Every attribute name written has a case in
 * the reader for the same group, and names a reader does not recognise are ignored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms.Design;
using System.Xml;

using ConnectConfigLib;

namespace ConnectConfig
{
    /*******
     * 
     * This is the Config Model!
     * 
     * ********/
    public partial class ConfigModelProviders
    {
        #region RFAOMMProvider
        public partial class RFAOMMProvider : PubSubProvider
        {
            #region Subscription Props
            /// <summary>
            /// Saved as the subscription attribute autoRequestDelayed, which is always written.
            /// DefaultValue, here and on the other properties, only tells the property grid which
            /// value counts as the default (shown unbolded and used by Reset). It does not
            /// initialise the property, so the starting value comes from the C# default or from
            /// SetNewItemDefaults.
            /// </summary>
            [System.ComponentModel.Category("Subscription")]
            [PropertyOrder(150)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("When a RIC is not-permissioned, automatically attempt subscription to delayed RIC instead by adding / prefix.")]
            public bool AutoRequestDelayed { get; set; }

            /// <summary>
            /// Written as requestThrottleWindow only when both this and RequestThrottleLimit are
            /// above zero. For example, a window of 1000 with a limit of 0 writes neither
            /// attribute. The reader parses it back with Int32.Parse.
            /// </summary>
            [System.ComponentModel.Category("Subscription")]
            [PropertyOrder(160)]
            [System.ComponentModel.DefaultValue(0)]
            [Advanced]
            [System.ComponentModel.Description("To enable the subscription/unsubscription throttle, specify the number of milliseconds over which to limit the number of requests issued. RequestThrottleLimit must also be non-zero.")]
            public int RequestThrottleWindow { get; set; }

            /// <summary>
            /// Saved as requestThrottleLimit under the same both-positive condition as
            /// RequestThrottleWindow, so one positive half is never written on its own.
            /// </summary>
            [System.ComponentModel.Category("Subscription")]
            [PropertyOrder(170)]
            [System.ComponentModel.DefaultValue(0)]
            [Advanced]
            [System.ComponentModel.Description("To enable the subscription/unsubscription throttle, specify the maximum number of requests that may be issued in a period of RequestThrottleWindow milliseconds.")]
            public int RequestThrottleLimit { get; set; }

            /// <summary>
            /// Saved as the subscription attribute fieldMappingFile through
            /// XmlHelpers.WriteSetProp. The Editor attribute makes the property grid use
            /// PGExternalFileEditor to edit the value.
            /// </summary>
            [System.ComponentModel.Category("Subscription")]
            [System.ComponentModel.Description("Filename of optional subscription field mapping dictionary (or empty if no mapping is required)")]
            [PropertyOrder(500)]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string SubFieldMappingFile { get; set; }

            /// <summary>
            /// Written as fieldMappingDownload only when true. When false the attribute is left
            /// out, and on reading the property keeps whatever value it held before.
            /// </summary>
            [System.ComponentModel.Category("Subscription")]
            [System.ComponentModel.Description("Initialise subscription field mapping dictionary from downloaded RDM field dictionary instead of local file. SubFieldMappingFile and FieldDictionaryFile must both by empty.")]
            [System.ComponentModel.DefaultValue(false)]
            [PropertyOrder(505)]
            public bool SubFieldMappingDownload { get; set; }

            /// <summary>
            /// Written as measureLatency only when true, so a false value is never stored and is
            /// not reassigned on reading.
            /// </summary>
            [System.ComponentModel.Category("Subscription")]
            [PropertyOrder(1000)]
            [System.ComponentModel.DefaultValue(false)]
            [Advanced]
            [System.ComponentModel.Description("Set to 'True' to enable latency measurement. This option is primarily for MDXT use. Enabling it will have a slight impact on throughput.")]
            public bool MeasureLatency { get; set; }
            #endregion
            #region Publishing Props

            /// <summary>
            /// Saved as the publishing attribute defaultService. The subscription group uses the
            /// same attribute name for DefaultSubService, and the two stay apart only because each
            /// group has its own reader. New items get LOCAL_SERVICE from SetNewItemDefaults.
            /// </summary>
            [System.ComponentModel.Category("Publishing")]
            [PropertyOrder(10)]
            [System.ComponentModel.Description("Default service name for publishing, if required (e.g. 'MARKETLINK'). Records published without a '<service>|' prefix will be published to this default service.")]
            public string DefaultPubService { get; set; }

            /// <summary>
            /// Saved as sendSeqNum, written on every save whatever its value.
            /// </summary>
            [System.ComponentModel.Category("Publishing")]
            [PropertyOrder(20)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Set to 'True' to send a sequence number with OMM-Posts. This is not always supported, but post failure is only indicated if ACKs are requested.")]
            public bool SendSequenceNumber { get; set; }

            /// <summary>
            /// Saved as requestAck on every save; new items start with it true through
            /// SetNewItemDefaults.
            /// </summary>
            [System.ComponentModel.Category("Publishing")]
            [PropertyOrder(30)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Set to 'True' to request OMM-Post ACK responses")]
            public bool RequestAck { get; set; }

            /// <summary>
            /// Saved as enableRealMantissaRounding on every save and read back with StrToBool.
            /// </summary>
            [System.ComponentModel.Category("Publishing")]
            [PropertyOrder(40)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("When publishing RWF_REAL fields from doubles, enable rounding of mantissa when necessary (to fit within mantissa range limitations).")]
            public bool EnableRealMantissaRounding { get; set; }

            /// <summary>
            /// Saved as pageCharOptimise on every save; new items start with it true through
            /// SetNewItemDefaults.
            /// </summary>
            [System.ComponentModel.Category("Publishing")]
            [PropertyOrder(50)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Set to 'True' to enable page character optimisation (only changed characters in a page row are published)")]
            public bool PageCharOptimise { get; set; }

            /// <summary>
            /// Saved as defaultLongLinks on every save and read back with StrToBool.
            /// </summary>
            [System.ComponentModel.Category("Publishing")]
            [PropertyOrder(60)]
            [System.ComponentModel.DefaultValue(true)]
            [System.ComponentModel.Description("Set to 'False' to publish chains with short links by default")]
            public bool DefaultLongLinks { get; set; }

            /// <summary>
            /// Written as dateFormats exactly as entered, with no splitting or checking of the
            /// semicolon list here. The reader stores the text unchanged.
            /// </summary>
            [System.ComponentModel.Category("Publishing")]
            [PropertyOrder(70)]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.Description("Semicolon-separated list of date formats to allow text to be published as RWF_TYPE_DATE.\r\nUse %b for abbreviated month name (Jan), %d for day of month (01-31), %m for month number (01-12) and %Y for 4-digit year.")]
            public string PubDateTextFormats { get; set; }

            /// <summary>
            /// Stored verbatim as customDateTimeFormat; nothing here validates the % codes.
            /// </summary>
            [System.ComponentModel.Category("Publishing")]
            [PropertyOrder(80)]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.Description("Custom format to use when publishing a datetime to a text field.\r\nUse %b for abbreviated month name (Jan), %d for day of month (01-31), %m for month number (01-12) and %Y for 4-digit year. Use %H for hour, %M for minute and %S for second.")]
            public string PubCustomDateTimeFormat { get; set; }

            /// <summary>
            /// Stored verbatim as customDateFormat on every save.
            /// </summary>
            [System.ComponentModel.Category("Publishing")]
            [PropertyOrder(90)]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.Description("Custom format to use when publishing a date to a text field.\r\nUse %b for abbreviated month name (Jan), %d for day of month (01-31), %m for month number (01-12) and %Y for 4-digit year.")]
            public string PubCustomDateFormat { get; set; }

            /// <summary>
            /// Stored verbatim as customTimeFormat on every save.
            /// </summary>
            [System.ComponentModel.Category("Publishing")]
            [PropertyOrder(100)]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.Description("Custom format to use when publishing a time to a text field.\r\nUse %H for hour, %M for minute and %S for second.")]
            public string PubCustomTimeFormat { get; set; }

            /// <summary>
            /// Saved as auditingCache through WriteSetProp. Nothing in this class checks that
            /// different providers use different caches.
            /// </summary>
            [System.ComponentModel.Category("Publishing")]
            [PropertyOrder(110)]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.Description("Auditing Cache name, to enable publishing auditing. Each audited provider must specify a different auditing cache.")]
            public string AuditingCache { get; set; }

            /// <summary>
            /// Saved as legacyPostFormat on every save and read back with StrToBool.
            /// </summary>
            [System.ComponentModel.Category("Publishing")]
            [PropertyOrder(120)]
            [System.ComponentModel.DefaultValue(false)]
            [Advanced]
            [System.ComponentModel.Description("In Connect 4.1.3.2, the OMM POST format used by the RFA-OMM provider was changed to wrap its field list in a market price response message at Refinitiv's request, to make it compatible with TREP components for sending RCC contributions. This causes compatibility issues with some legacy TREP components. To revert to the old OMM post format, set LegacyPostFormat to True.")]
            public bool LegacyPostFormat { get; set; }
            #endregion

            /// <summary>
            /// Runs the base defaults first, then overrides selected values for a new RFA-OMM item.
            /// The base call must stay first, or any of these that the base also sets would be
            /// overwritten.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();

                Session = "OMMSession";

                DefaultSubService = "IDN_RDF";

                // Saved as useDateTime and useBlankIndication in the subscription group, both
                // always written.
                UseDateTime = true;
                UseBlankHint = false;

                DefaultPubService = "LOCAL_SERVICE";

                PageCharOptimise = true;

                RequestAck = true;
            }

            /// <summary>
            /// Saved as userNameConvertCase only when the value is not Unchanged. Unchanged is the
            /// first member, so a default-initialised value writes nothing.
            /// </summary>
            public enum EConvertCase { Unchanged, ToLowercase, ToUppercase };

            /// <summary>
            /// Written by member name as level2DomainModel and parsed back with
            /// XmlHelpers.ParseEnum, so renaming a member changes the stored text and how older
            /// files read.
            /// </summary>
            public enum ELevel2DomainModel { MarketByPrice, MarketByOrder };

            /// <summary>
            /// Numbered from 1 so that the default value 0 means no type has been chosen, and the
            /// writer uses that 0 to skip both RDM attributes. The stored form is the number (Email
            /// is saved as "2"), so these values must not be renumbered.
            /// </summary>
            public enum ERDMUsernameType { Name = 1, Email = 2, Token = 3 };

            /// <summary>
            /// Writes provider-level settings as attributes, so the caller must have an element
            /// start tag open; XmlWriter accepts attributes only there. configFile, validateConfig
            /// and useCredentialManager are always written. The rest are conditional or go through
            /// WriteSetProp.
            /// </summary>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                writer.WriteAttributeString("configFile", ConfigFile);
                writer.WriteAttributeString("validateConfig", XmlHelpers.BoolToStr(ValidateConfig));

                XmlHelpers.WriteSetProp(writer, "session", Session);

                XmlHelpers.WriteSetProp(writer, "userName", UserName);
                // The text from LowercaseInitial is later given to ParseEnum<EConvertCase>, so the
                // two helpers must stay compatible for the value to round-trip.
                if ( ConvertUserNameCase != EConvertCase.Unchanged )
                {
                    writer.WriteAttributeString("userNameConvertCase", XmlHelpers.LowercaseInitial(ConvertUserNameCase.ToString()));
                }

                XmlHelpers.WriteSetProp(writer, "appId", ApplicationID);

                XmlHelpers.WriteSetProp(writer, "position", Position);

                XmlHelpers.WriteSetProp(writer, "fieldDictFile", FieldDictionaryFile);
                XmlHelpers.WriteSetProp(writer, "enumDictFile", EnumDictionaryFile);

                XmlHelpers.WriteSetProp(writer, "providerStatusServiceFieldPrefix", ProviderStatusServiceFieldPrefix);
                // notifyForAllServices is written only alongside notifyServiceStatus. While status
                // notification is off, its companion flag is not saved.
                if (NotifyServiceStatus)
                {
                    writer.WriteAttributeString("notifyServiceStatus", XmlHelpers.BoolToStr(NotifyServiceStatus));
                    writer.WriteAttributeString("notifyForAllServices", XmlHelpers.BoolToStr(NotifyForAllServices));
                }

                XmlHelpers.WriteSetProp(writer, "serviceAliasFile", ServiceAliasFile);

                // rdmAltUsername shares this check, so an alternate username is saved only when a
                // username type is set.
                if (RDMUsernameType != 0)
                {
                    // The cast to int stores the numeric value rather than the member name,
                    // matching the int.Parse in the reader.
                    writer.WriteAttributeString("rdmUsernameType", ((int)RDMUsernameType).ToString());
                    writer.WriteAttributeString("rdmAltUsername", RDMAltUsername);
                }

                // The password goes through WriteSetProp, while useCredentialManager beside it is
                // written on every save.
                XmlHelpers.WriteSetProp(writer, "password", Password);
                writer.WriteAttributeString("useCredentialManager", XmlHelpers.BoolToStr(UseCredentialManager));
            }

            /// <summary>
            /// Receives one provider attribute name and its text, and assigns the matching
            /// property. Booleans are converted with StrToBool, numbers with int.Parse and enums
            /// with ParseEnum or a cast. An unknown name matches no case and is ignored, and an
            /// absent attribute leaves its property untouched.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                switch (name)
                {
                    case "configFile":
                        ConfigFile = value;
                        break;
                    case "validateConfig":
                        ValidateConfig = XmlHelpers.StrToBool(value);
                        break;
                    case "session":
                        Session = value;
                        break;
                    case "userName":
                        UserName = value;
                        break;
                    case "userNameConvertCase":
                        ConvertUserNameCase = XmlHelpers.ParseEnum<EConvertCase>(value);
                        break;
                    case "appId":
                        ApplicationID = value;
                        break;
                    case "position":
                        Position = value;
                        break;
                    case "fieldDictFile":
                        FieldDictionaryFile = value;
                        break;
                    case "enumDictFile":
                        EnumDictionaryFile = value;
                        break;
                    case "providerStatusServiceFieldPrefix":
                        ProviderStatusServiceFieldPrefix = value;
                        break;
                    case "notifyServiceStatus":
                        NotifyServiceStatus = XmlHelpers.StrToBool(value);
                        break;
                    case "notifyForAllServices":
                        NotifyForAllServices = XmlHelpers.StrToBool(value);
                        break;
                    case "serviceAliasFile":
                        ServiceAliasFile = value;
                        break;
                    case "rdmUsernameType":
                        // int.Parse throws on non-numeric text. The cast accepts any integer, so
                        // "7" yields an ERDMUsernameType value outside Name, Email and Token.
                        RDMUsernameType = (ERDMUsernameType)int.Parse(value);
                        break;
                    case "rdmAltUsername":
                        RDMAltUsername = value;
                        break;
                    case "password":
                        Password = value;
                        break;
                    case "useCredentialManager":
                        UseCredentialManager = XmlHelpers.StrToBool(value);
                        break;
                }
            }

            /// <summary>
            /// Writes the subscription group. Most settings here are always written. rippleLimit,
            /// the throttle pair, fieldMappingDownload and measureLatency are conditional, and
            /// several strings go through WriteSetProp.
            /// </summary>
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                XmlHelpers.WriteSetProp(writer, "defaultService", DefaultSubService);

                XmlHelpers.WriteSetProp(writer, "refreshNotAvailable", RefreshNotAvailable);

                // The timeout and chain period are strings written as-is. The counts and page
                // sizes are ints turned into text with ToString and parsed back with Int32.Parse.
                writer.WriteAttributeString("subscriptionTimeout", SubscriptionTimeout);

                writer.WriteAttributeString("chainReadPeriod", ChainReadPeriod);
                writer.WriteAttributeString("chainUnchangedReadCount", ChainUnchangedReadCount.ToString());

                writer.WriteAttributeString("expandEnums", XmlHelpers.BoolToStr(ExpandEnums));
                writer.WriteAttributeString("decodeRMTES", XmlHelpers.BoolToStr(DecodeRMTES));
                writer.WriteAttributeString("decodeEnumRMTES", XmlHelpers.BoolToStr(DecodeEnumRMTES));

                writer.WriteAttributeString("enableAnsiPage", XmlHelpers.BoolToStr(EnableAnsiPages));
                writer.WriteAttributeString("ansiPageHeight", AnsiPageHeight.ToString());
                writer.WriteAttributeString("ansiPageWidth", AnsiPageWidth.ToString());
                writer.WriteAttributeString("ansiPageFieldPrefix", AnsiPageFieldPrefix);

                writer.WriteAttributeString("enableRipple", XmlHelpers.BoolToStr(EnableRipple));
                // rippleLimit is saved only when positive. Zero or a negative value is left out,
                // and on reading the property keeps its prior value.
                if (RippleLimit > 0)
                {
                    writer.WriteAttributeString("rippleLimit", RippleLimit.ToString());
                }
                XmlHelpers.WriteSetProp(writer, "rippleFields", RippleFields);

                XmlHelpers.WriteSetProp(writer, "historyService", HistoryService);

                XmlHelpers.WriteSetProp(writer, "level2DefaultService", Level2DefaultService);
                writer.WriteAttributeString("useDateTime", XmlHelpers.BoolToStr(UseDateTime));
                writer.WriteAttributeString("useBlankIndication", XmlHelpers.BoolToStr(UseBlankHint));
                // Level2DomainModel is saved by member name and Level1DomainModel as an integer,
                // so the two are read back with different parsers.
                writer.WriteAttributeString("level2DomainModel", Level2DomainModel.ToString());
                writer.WriteAttributeString("level1DomainModel", Level1DomainModel.ToString());

                writer.WriteAttributeString("autoRequestDelayed", XmlHelpers.BoolToStr(AutoRequestDelayed));

                // Requiring both halves to be positive keeps a half-configured throttle out of the
                // saved file.
                if (RequestThrottleWindow > 0 && RequestThrottleLimit > 0)
                {
                    writer.WriteAttributeString("requestThrottleWindow", RequestThrottleWindow.ToString());
                    writer.WriteAttributeString("requestThrottleLimit", RequestThrottleLimit.ToString());
                }

                XmlHelpers.WriteSetProp(writer, "fieldMappingFile", SubFieldMappingFile);
                if (SubFieldMappingDownload)
                {
                    writer.WriteAttributeString("fieldMappingDownload", XmlHelpers.BoolToStr(SubFieldMappingDownload));
                }

                if (MeasureLatency)
                {
                    writer.WriteAttributeString("measureLatency", XmlHelpers.BoolToStr(MeasureLatency));
                }
            }

            /// <summary>
            /// Receives one subscription attribute at a time. defaultService here sets
            /// DefaultSubService, whereas the same name in the publishing reader sets
            /// DefaultPubService.
            /// </summary>
            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    case "defaultService":
                        DefaultSubService = value;
                        break;

                    case "refreshNotAvailable":
                        RefreshNotAvailable = value;
                        break;

                    case "subscriptionTimeout":
                        SubscriptionTimeout = value;
                        break;

                    case "chainReadPeriod":
                        ChainReadPeriod = value;
                        break;
                    case "chainUnchangedReadCount":
                        // Int32.Parse throws FormatException on non-numeric text and
                        // OverflowException beyond the int range. The same holds for every integer
                        // case below.
                        ChainUnchangedReadCount = Int32.Parse(value);
                        break;

                    case "expandEnums":
                        ExpandEnums = XmlHelpers.StrToBool(value);
                        break;
                    case "decodeRMTES":
                        DecodeRMTES = XmlHelpers.StrToBool(value);
                        break;
                    case "decodeEnumRMTES":
                        DecodeEnumRMTES = XmlHelpers.StrToBool(value);
                        break;

                    case "enableAnsiPage":
                        EnableAnsiPages = XmlHelpers.StrToBool(value);
                        break;
                    case "ansiPageHeight":
                        AnsiPageHeight = Int32.Parse(value);
                        break;
                    case "ansiPageWidth":
                        AnsiPageWidth = Int32.Parse(value);
                        break;
                    case "ansiPageFieldPrefix":
                        AnsiPageFieldPrefix = value;
                        break;

                    case "enableRipple":
                        EnableRipple = XmlHelpers.StrToBool(value);
                        break;
                    case "rippleLimit":
                        RippleLimit = Int32.Parse(value);
                        break;
                    case "rippleFields":
                        RippleFields = value;
                        break;

                    case "historyService":
                        HistoryService = value;
                        break;

                    case "level2DefaultService":
                        Level2DefaultService = value;
                        break;
                    case "useDateTime":
                        UseDateTime = XmlHelpers.StrToBool(value);
                        break;
                    case "useBlankIndication":
                        UseBlankHint = XmlHelpers.StrToBool(value);
                        break;
                    case "level2DomainModel":
                        Level2DomainModel = XmlHelpers.ParseEnum<ELevel2DomainModel>(value);
                        break;
                    case "level1DomainModel":
                        // Level1DomainModel is held as an int, so the decimal text its ToString
                        // produced parses straight back.
                        Level1DomainModel = Int32.Parse(value);
                        break;

                    case "autoRequestDelayed":
                        AutoRequestDelayed = XmlHelpers.StrToBool(value);
                        break;

                    case "requestThrottleWindow":
                        RequestThrottleWindow = Int32.Parse(value);
                        break;
                    case "requestThrottleLimit":
                        RequestThrottleLimit = Int32.Parse(value);
                        break;

                    case "fieldMappingFile":
                        SubFieldMappingFile = value;
                        break;
                    case "fieldMappingDownload":
                        SubFieldMappingDownload = XmlHelpers.StrToBool(value);
                        break;

                    case "measureLatency":
                        MeasureLatency = XmlHelpers.StrToBool(value);
                        break;
                }
            }

            /// <summary>
            /// Writes the publishing group. Every setting except defaultService and auditingCache
            /// goes directly through WriteAttributeString, so those attributes are present in every
            /// save.
            /// </summary>
            protected override void WriteXmlPubProps(XmlWriter writer)
            {
                XmlHelpers.WriteSetProp(writer, "defaultService", DefaultPubService);

                writer.WriteAttributeString("sendSeqNum", XmlHelpers.BoolToStr(SendSequenceNumber));
                writer.WriteAttributeString("requestAck", XmlHelpers.BoolToStr(RequestAck));

                writer.WriteAttributeString("enableRealMantissaRounding", XmlHelpers.BoolToStr(EnableRealMantissaRounding));

                writer.WriteAttributeString("pageCharOptimise", XmlHelpers.BoolToStr(PageCharOptimise));
                writer.WriteAttributeString("defaultLongLinks", XmlHelpers.BoolToStr(DefaultLongLinks));

                writer.WriteAttributeString("dateFormats", PubDateTextFormats);
                writer.WriteAttributeString("customDateFormat", PubCustomDateFormat);
                writer.WriteAttributeString("customDateTimeFormat", PubCustomDateTimeFormat);
                writer.WriteAttributeString("customTimeFormat", PubCustomTimeFormat);

                XmlHelpers.WriteSetProp(writer, "auditingCache", AuditingCache);
                writer.WriteAttributeString("legacyPostFormat", XmlHelpers.BoolToStr(LegacyPostFormat));
            }

            /// <summary>
            /// Receives one publishing attribute at a time. Flags are converted with StrToBool and
            /// format strings are stored unchanged. An unknown name is ignored.
            /// </summary>
            protected override void OnReadXmlPubProp(string name, string value)
            {
                switch (name)
                {
                    case "defaultService":
                        DefaultPubService = value;
                        break;

                    case "sendSeqNum":
                        SendSequenceNumber = XmlHelpers.StrToBool(value);
                        break;
                    case "requestAck":
                        RequestAck = XmlHelpers.StrToBool(value);
                        break;

                    case "enableRealMantissaRounding":
                        EnableRealMantissaRounding = XmlHelpers.StrToBool(value);
                        break;

                    case "pageCharOptimise":
                        PageCharOptimise = XmlHelpers.StrToBool(value);
                        break;
                    case "defaultLongLinks":
                        DefaultLongLinks = XmlHelpers.StrToBool(value);
                        break;

                    case "dateFormats":
                        PubDateTextFormats = value;
                        break;
                    case "customDateFormat":
                        PubCustomDateFormat = value;
                        break;
                    case "customDateTimeFormat":
                        PubCustomDateTimeFormat = value;
                        break;
                    case "customTimeFormat":
                        PubCustomTimeFormat = value;
                        break;

                    case "auditingCache":
                        AuditingCache = value;
                        break;
                    case "legacyPostFormat":
                        LegacyPostFormat = XmlHelpers.StrToBool(value);
                        break;
                }
            }
        }
        #endregion
        #region MAMAProvider
        public partial class MAMAProviderBase : PubSubProvider
        {
            /// <summary>
            /// Passes the provider name straight to PubSubProvider and sets no MAMA-specific values
            /// itself.
            /// </summary>
            public MAMAProviderBase(string provName)
                : base(provName)
            {
            }

            /// <summary>
            /// Returns the fixed class name "MAMA" for every instance, including derived types that
            /// do not override it.
            /// </summary>
            public override string GetClass()
            {
                return "MAMA";
            }

            /// <summary>
            /// Returns a fixed display description, the same for every instance.
            /// </summary>
            public override string GetDescription()
            {
                return "NYSET MAMA";
            }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(16)]
            [System.ComponentModel.Description("Name of the main MAMA Transport to use with this provider (as defined in the 'mama.properties' file)")]
            public string MainTransport { get; set; }

            /// <summary>
            /// The default of WOMBAT applies only in the property grid. The property itself is not
            /// assigned that value by this class.
            /// </summary>
            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(20)]
            [System.ComponentModel.DefaultValue("WOMBAT")]
            [System.ComponentModel.Description("Dictionary source (from which the data dictionary is retrieved)")]
            public string DictionarySource { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(21)]
            [System.ComponentModel.Description("Name of the MAMA transport from which to retrieve the data dictionary, if different to the main transport")]
            public string DictionaryTransport { get; set; }

            /// <summary>
            /// Edited through PGExternalFileEditor. Its description states that a non-empty file
            /// takes priority over DictionarySource and DictionaryTransport.
            /// </summary>
            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(22)]
            [System.ComponentModel.Description("File name (including path if required) for the data dictionary, if it should be loaded from a file rather than retrieved from the network. Setting this parameter will cause DictionarySource and DictionaryTransport to be ignored.")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string DictionaryFile { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(30)]
            [System.ComponentModel.Description("Default source for records (must be left empty to support 'basic subscription')")]
            public string DefaultSubSource { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(40)]
            [System.ComponentModel.DefaultValue(true)]
            [System.ComponentModel.Description("If set to 'True', the MAMA logging level will be controlled by Connect and the MAMA logging will be integrated into the main Connect log file. If set to 'False', MAMA logging must be configured in the mama.properties file.\r\nNote: this setting must be the same for all MAMA providers.")]
            public bool IntegrateLogging { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(41)]
            [System.ComponentModel.Description("Name (including path if required) of the file to write MAMA finest-level logging to.\r\nNote that this will impact the performance of the MAMA provider(s) and so should only be used temporarily for diagnostic purposes. This setting must be the same for all MAMA providers.")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string FinestLoggingFile { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(50)]
            [System.ComponentModel.Description("Fully qualified path of the mama.properties file. If left blank, the value of the WOMBAT_PATH environment variable is used.\r\n\r\nNote: this setting must be the same for all MAMA providers.")]
            public string PropertiesDirectory { get; set; }

            /// <summary>
            /// Per its description, enabling this changes the meaning of an empty
            /// PropertiesDirectory: it points next to the configuration file instead of falling
            /// back to WOMBAT_PATH.
            /// </summary>
            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(51)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Set to 'True' if the PropertiesDirectory should be interpreted as relative to the location of this configuration file. Note that an empty PropertiesDirectory will then mean that mama.properties is located next to this configuration file; WOMBAT_PATH will not be used.")]
            public bool RelativePropertiesDirectory { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(55)]
            [System.ComponentModel.Description("Name of the MAMA properties file. If left blank, the default 'mama.properties' is used.\r\n\r\nNote: this setting must be the same for all MAMA providers.\r\n\r\nNote: this setting does not currently work when using the Solace bridges for OpenMAMA.")]
            public string PropertiesFile { get; set; }

            /// <summary>
            /// Defaults to false in the grid, which means startup treats dictionary retrieval as
            /// the readiness signal. That matters less when the dictionary is loaded from
            /// DictionaryFile.
            /// </summary>
            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(60)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Set to 'True' if the provider should wait for notification from the transport that it has 'connected' on startup. Not all transports provide this notification; default behaviour (set to 'False') is to attempt to download the dictionary immediately and use its retrieval as an indication that the platform is ready. If the dictionary is loaded from a file, however, it may be necessary to enable waiting for transport connection notification.")]
            public bool WaitTransportConnectNotification { get; set; }
        }
        #endregion
    }
}
