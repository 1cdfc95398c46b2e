/*
 * Defines the configuration model for a Bloomberg B-Pipe subscription provider: the properties
 * edited in a property grid, grouped by Category and ranked by PropertyOrder, and how those
 * properties map to and from XML attributes. WriteXmlProvProps and WriteXmlSubProps write the
 * provider and subscription sections. OnReadXmlProvProp and OnReadXmlSubProp read them back one
 * attribute at a time, so every attribute name a writer uses must match a case in the matching
 * reader. The constructor sets the defaults, and SetNewItemDefaults adds a placeholder server host
 * for newly created items.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Drawing.Design;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        /// <summary>
        /// The type converter is PropertySorter. The PropertyOrder numbers below leave gaps (10,
        /// 11, 20, 21, ...) so a property can be inserted within a category without renumbering the
        /// others.
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        public class BloombergBPipeProvider : SubProvider
        {
            public override String GetTreeDescription()
            {
                // The text uses RTF groups: {\i ...} for italic and {\b ...} for bold, with the
                // backslashes doubled for the C# string. The bold class name matches what GetClass
                // returns.
                return ("This is a {\\i Bloomberg B-Pipe Provider} (class {\\b B-Pipe}), " +
                    "which connects to Bloomberg B-Pipe using the Bloomberg API, " +
                    "providing access to Managed B-PIPE data");
            }

            public BloombergBPipeProvider(String provName)
                : base(provName)
            {
                // Runs in the constructor so each instance starts from the helper's defaults
                // before the read methods below replace individual properties with values from
                // XML.
                XmlHelpers.InitDefaultProperties(this);

            }

            public override String GetClass()
            {
                // The class name string, the same "B-Pipe" that GetTreeDescription shows in bold.
                return "B-Pipe";
            }

            public override string GetDescription()
            {
                return "Bloomberg B-Pipe";
            }

            /// <summary>
            /// Authentication modes. WriteXmlProvProps stores the member name in lower case and
            /// OnReadXmlProvProp parses it back, so renaming a member changes the XML text that
            /// must be parsed, while reordering members does not.
            /// </summary>
            public enum EAuthType { None, User, App, UserApp, Dir, AuthId };


            [Category("Provider"), PropertyOrder(10)]
            [Description("The hostname (or IP address) of the primary B-Pipe server")]
            public string ServerHostname { get; set; }

            /// <summary>
            /// Ports are UInt16, so only 0 to 65535 can be held. The reader parses with
            /// UInt16.Parse, which throws for text outside that range.
            /// </summary>
            [Category("Provider"), PropertyOrder(11)]
            [Description("The Bloomberg API connection port on the primary B-Pipe server (usually '8194')")]
            [DefaultValue(typeof(UInt16), "8194")]
            public UInt16 ServerPort { get; set; }

            /// <summary>
            /// Servers 2 to 4 are backups, each with its own port. All four host/port pairs are
            /// written to XML whether or not a backup is configured.
            /// </summary>
            [Category("Provider"), PropertyOrder(20)]
            [Description("The hostname (or IP address) of backup B-Pipe server (optional)")]
            public string Server2Hostname { get; set; }

            [Category("Provider"), PropertyOrder(21)]
            [Description("The Bloomberg API connection port on backup B-Pipe server (usually '8194')")]
            [DefaultValue(typeof(UInt16), "8194")]
            public UInt16 Server2Port { get; set; }

            [Category("Provider"), PropertyOrder(22)]
            [Description("The hostname (or IP address) of backup B-Pipe server (optional)")]
            public string Server3Hostname { get; set; }

            [Category("Provider"), PropertyOrder(23)]
            [Description("The Bloomberg API connection port on backup B-Pipe server (usually '8194')")]
            [DefaultValue(typeof(UInt16), "8194")]
            public UInt16 Server3Port { get; set; }

            [Category("Provider"), PropertyOrder(24)]
            [Description("The hostname (or IP address) of backup B-Pipe server (optional)")]
            public string Server4Hostname { get; set; }

            [Category("Provider"), PropertyOrder(25)]
            [Description("The Bloomberg API connection port on backup B-Pipe server (usually '8194')")]
            [DefaultValue(typeof(UInt16), "8194")]
            public UInt16 Server4Port { get; set; }

            /// <summary>
            /// The selected value decides which of the following Authentication* properties are
            /// meant to apply. The values are not cross-checked here, so all of them are stored
            /// whatever the type.
            /// </summary>
            [Category("Provider"), PropertyOrder(30)]
            [Description("Authentication type to use for this provider's connection. One of:\r\n" +
                        "'None' - to disable authentication\r\n" +
                        "'User' - to use the User's OS Logon\r\n" +
                        "'App' - to use the Application name (only)\r\n" +
                        "'UserApp' - to use the User's OS Logon and the Application name\r\n" +
                        "'Dir' - to use a Directory service\r\n" +
                        "'AuthId' - to use enterprise authId and IP address")]
            [DefaultValue(EAuthType.User)]
            public EAuthType AuthenticationType { get; set; }

            [Category("Provider"), PropertyOrder(31)]
            [Description("Application name to use for 'App' and 'UserApp' authentication (and optionally for 'AuthId' authentication)")]
            [DefaultValue("")]
            public string AuthenticationApplication { get; set; }

            [Category("Provider"), PropertyOrder(32)]
            [Description("Directory service property name to use for 'Dir' authentication")]
            public string AuthenticationDirectoryServiceProperty { get; set; }

            /// <summary>
            /// Written through WriteSetProp under the attribute name authId.
            /// </summary>
            [Category("Provider"), PropertyOrder(33)]
            [Description("Enterprise authId value to use for 'AuthId' authentication")]
            [DefaultValue("")]
            public string AuthenticationAuthId { get; set; }

            [Category("Provider"), PropertyOrder(34)]
            [Description("Override the IP address used with 'AuthId' authentication, for test purposes only. (Bloomberg documentation states \"Note that all IPs must be dynamically and programmatically determined and not stored in config files or the like\".) Leave empty to use local IP address.")]
            [Advanced]
            [DefaultValue("")]
            public string AuthenticationIPAddressOverride { get; set; }

            [Category("Provider"), PropertyOrder(40)]
            [Description("Bloomberg Session TLS Options - path to PK12 file (client credentials)")]
            [Advanced]
            [DefaultValue("")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string TlsPathToPK12 { get; set; }

            /// <summary>
            /// Masked in the property grid by PasswordPropertyText. In XML it is only ever written
            /// in encrypted form, as tlsPasswordEnc.
            /// </summary>
            [Category("Provider"), PropertyOrder(41)]
            [Description("Bloomberg Session TLS Options - client credentials password")]
            [Advanced]
            [DefaultValue("")]
            [PasswordPropertyText(true)]
            public string TlsPassword { get; set; }

            [Category("Provider"), PropertyOrder(42)]
            [Description("Bloomberg Session TLS Options - path to PK7 file (trusted certificates)")]
            [Advanced]
            [DefaultValue("")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string TlsPathToPK7 { get; set; }

            [Category("Provider"), PropertyOrder(50)]
            [Description("Comma-separated list of available page services (leave blank to use the default page service)")]
            public string PageServices { get; set; }

            [Category("Provider"), PropertyOrder(51)]
            [Description("Comma-separated list of available reference data services (leave blank to use the default reference data service)")]
            public string RefDataServices { get; set; }


            [Category("Subscription"), PropertyOrder(10)]
            [Description("Default service name for record subscription, if required (e.g. '//calvizo/local-fx-rates'). Records subscribed to without a '<service>|' prefix will use this default service.")]
            [DefaultValue("")]
            public string DefaultSubService { get; set; }

            [Category("Subscription"), PropertyOrder(20)]
            [Description("Set to 'True' to use the date/time data-type to represent dates and times instead of strings in a Bloomberg-determined format")]
            [DefaultValue(false)]
            public bool UseDateTime { get; set; }

            [Category("Subscription"), PropertyOrder(25)]
            [Description("Set to 'True' to use the date/time data-type to represent dates and times in history responses, instead of strings in a Bloomberg-determined format")]
            [DefaultValue(true)]
            public bool HistoryUseDateTime { get; set; }

            /// <summary>
            /// The period is kept as free text such as '24H' or '30M'. Nothing here checks the
            /// format, and the attribute is written to XML even when empty.
            /// </summary>
            [Category("Subscription"), PropertyOrder(30)]
            [Description("Frequency at which to refresh reference data requests, specified as a number and a unit (H/M), e.g. '24H' for every 24 hours")]
            [DefaultValue("")]
            public string RefDataRefreshPeriod { get; set; }

            [Category("Subscription"), PropertyOrder(40)]
            [Description("Frequency at which to refresh history requests, specified as a number and a unit (H/M), e.g. '24H' for every 24 hours")]
            [DefaultValue("")]
            public string HistoryRefreshPeriod { get; set; }

            /// <summary>
            /// Stored as fieldMappingFile through WriteSetProp in the subscription section.
            /// </summary>
            [Category("Subscription"), PropertyOrder(500)]
            [Description("Filename of optional subscription field mapping dictionary (or empty if no mapping is required)")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string SubFieldMappingFile { get; set; }


            [Category("Subscription"), PropertyOrder(1000)]
            [Description("Set to 'True' to enable latency measurement. This option is primarily for CALVIZO use. Enabling it will have a slight impact on throughput.")]
            [Advanced]
            [DefaultValue(false)]
            public bool MeasureLatency { get; set; }


            // Writing provider properties
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                // Hosts and ports are written unconditionally with WriteAttributeString, while the
                // optional settings below go through WriteSetProp. Ports are written as decimal
                // text, so 8194 becomes "8194".
                writer.WriteAttributeString("serverHost", ServerHostname);
                writer.WriteAttributeString("serverPort", ServerPort.ToString());
                writer.WriteAttributeString("server2Host", Server2Hostname);
                writer.WriteAttributeString("server2Port", Server2Port.ToString());
                writer.WriteAttributeString("server3Host", Server3Hostname);
                writer.WriteAttributeString("server3Port", Server3Port.ToString());
                writer.WriteAttributeString("server4Host", Server4Hostname);
                writer.WriteAttributeString("server4Port", Server4Port.ToString());
                // Stored in lower case, so UserApp is written as "userapp". Reading it back
                // depends on XmlHelpers.ParseEnum accepting that form.
                writer.WriteAttributeString("authType", AuthenticationType.ToString().ToLower());
                XmlHelpers.WriteSetProp(writer, "authApp", AuthenticationApplication);
                XmlHelpers.WriteSetProp(writer, "authDirProp", AuthenticationDirectoryServiceProperty);
                XmlHelpers.WriteSetProp(writer, "authId", AuthenticationAuthId);
                XmlHelpers.WriteSetProp(writer, "authIpAddressOverride", AuthenticationIPAddressOverride);
                XmlHelpers.WriteSetProp(writer, "tlsPathToPK12", TlsPathToPK12);
                // The password is never written in plain text. A non-empty password is encrypted
                // and stored as tlsPasswordEnc, and an empty one produces no attribute.
                if (TlsPassword.Length > 0)
                {
                    writer.WriteAttributeString("tlsPasswordEnc", ConnectConfigLib.Connect.EncryptPassword(TlsPassword));
                }
                XmlHelpers.WriteSetProp(writer, "tlsPathToPK7", TlsPathToPK7);
                XmlHelpers.WriteSetProp(writer, "pageServices", PageServices);
                XmlHelpers.WriteSetProp(writer, "refDataServices", RefDataServices);
            }

            /// <summary>
            /// Called once per provider attribute. Each known name sets one property and unknown
            /// names are ignored, so attribute order does not matter except where two names set the
            /// same property.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                switch (name)
                {
                    case "serverHost":
                        ServerHostname = value;
                        break;
                    case "serverPort":
                        // UInt16.Parse throws for non-numeric text or for values above 65535, such
                        // as "70000", rather than clamping the value.
                        ServerPort = UInt16.Parse(value);
                        break;
                    case "server2Host":
                        Server2Hostname = value;
                        break;
                    case "server2Port":
                        Server2Port = UInt16.Parse(value);
                        break;
                    case "server3Host":
                        Server3Hostname = value;
                        break;
                    case "server3Port":
                        Server3Port = UInt16.Parse(value);
                        break;
                    case "server4Host":
                        Server4Hostname = value;
                        break;
                    case "server4Port":
                        Server4Port = UInt16.Parse(value);
                        break;
                    case "authType":
                        // Parses the lower-case name written by WriteXmlProvProps back into
                        // EAuthType.
                        AuthenticationType = XmlHelpers.ParseEnum<EAuthType>(value);
                        break;
                    case "authApp":
                        AuthenticationApplication = value;
                        break;
                    case "authDirProp":
                        AuthenticationDirectoryServiceProperty = value;
                        break;
                    case "authId":
                        AuthenticationAuthId = value;
                        break;
                    case "authIpAddressOverride":
                        AuthenticationIPAddressOverride = value;
                        break;
                    case "tlsPathToPK12":
                        TlsPathToPK12 = value;
                        break;
                    // Both a plain tlsPassword and an encrypted tlsPasswordEnc are accepted and
                    // set the same property. If both appear, whichever is read last wins, and the
                    // next save writes only the encrypted form.
                    case "tlsPassword":
                        TlsPassword = value;
                        break;
                    case "tlsPasswordEnc":
                        // Pairs with the EncryptPassword call in WriteXmlProvProps.
                        TlsPassword = ConnectConfigLib.Connect.DecryptPassword(value);
                        break;
                    case "tlsPathToPK7":
                        TlsPathToPK7 = value;
                        break;
                    case "pageServices":
                        PageServices = value;
                        break;
                    case "refDataServices":
                        RefDataServices = value;
                        break;
                }
            }


            // Writing subscription properties
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                // defaultService and fieldMappingFile go through WriteSetProp. The two date/time
                // flags and both refresh periods are always written, with the flags converted to
                // text by BoolToStr.
                XmlHelpers.WriteSetProp(writer, "defaultService", DefaultSubService);
                writer.WriteAttributeString("useDateTime", XmlHelpers.BoolToStr(UseDateTime));
                writer.WriteAttributeString("historyUseDateTime", XmlHelpers.BoolToStr(HistoryUseDateTime));
                writer.WriteAttributeString("refDataRefresh", RefDataRefreshPeriod);
                writer.WriteAttributeString("historyRefresh", HistoryRefreshPeriod);
                XmlHelpers.WriteSetProp(writer, "fieldMappingFile", SubFieldMappingFile);

                // Only write measureLatency when it is enabled (and ignore it when reading if not set)
                if (MeasureLatency)
                {
                    writer.WriteAttributeString("measureLatency", XmlHelpers.BoolToStr(MeasureLatency));
                }
            }

            /// <summary>
            /// Mirrors WriteXmlSubProps: each attribute name written there has a case here, and
            /// flags are converted back with StrToBool.
            /// </summary>
            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    case "defaultService":
                        DefaultSubService = value;
                        break;
                    case "useDateTime":
                        UseDateTime = XmlHelpers.StrToBool(value);
                        break;
                    case "historyUseDateTime":
                        HistoryUseDateTime = XmlHelpers.StrToBool(value);
                        break;
                    case "refDataRefresh":
                        RefDataRefreshPeriod = value;
                        break;
                    case "historyRefresh":
                        HistoryRefreshPeriod = value;
                        break;
                    case "fieldMappingFile":
                        SubFieldMappingFile = value;
                        break;
                    case "measureLatency":
                        // Because measureLatency is only written when true, a missing attribute
                        // leaves the constructor's default of false.
                        MeasureLatency = XmlHelpers.StrToBool(value);
                        break;
                }
            }

            /// <summary>
            /// Base defaults are applied first, then the host is set to the placeholder
            /// "CONFIGURE_SERVER". ServerHostname has no DefaultValue attribute, so this is the
            /// only value this class gives it.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();
                ServerHostname = "CONFIGURE_SERVER";
            }
        }
    }
}
