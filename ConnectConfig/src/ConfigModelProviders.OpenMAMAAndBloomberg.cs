/*
 * Holds the editable settings for the OpenMAMA, entitled OpenMAMA, Bloomberg Desktop API and
 * Bloomberg Appliance providers, and converts them to and from XML attributes. Each class exposes
 * public properties tagged with property-grid attributes (category, order, default, description).
 * Each class also overrides hooks that write its attributes through an XmlWriter and read them
 * back one name/value pair at a time. Saving and loading match by attribute name: the names a
 * Write method emits are the strings its OnRead method switches on, so renaming one side alone
 * breaks round-tripping. The OpenMAMA classes pass names they do not handle down to their base,
 * while the two Bloomberg classes handle their own names and ignore the rest.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ConnectConfigLib;
using System.ComponentModel;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        // OpenMAMA provider settings
        public partial class OpenMAMAProviderBase : MAMAProviderBase
        {
            /// <summary>
            /// DefaultValue only declares the default for designers and serialisers. It does not
            /// assign the value, so the property holds True only if something sets it.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(20)]
            [DefaultValue(true)]
            [Description("Some bridges experience minor issues (e.g. shutdown delays) if a queue other than the bridge's default queue is used.\r\nSet to True to use the bridge queue, or False to create a separate queue for the provider (which may improve performance).")]
            public bool UseBridgeQueue { get; set; }

            /// <summary>
            /// Writes the two bridge names, then the optional queue flag, then hands off to the
            /// base so inherited attributes follow. Subclasses write their own attributes before
            /// calling this, so theirs come first in the element.
            /// </summary>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                // Bridge and PayloadBridge are written on every save, even when they have never
                // been changed from the values SetNewItemDefaults gave them.
                writer.WriteAttributeString("bridge", Bridge);
                writer.WriteAttributeString("payloadBridge", PayloadBridge);
                // The flag is written only when False. On load, a missing useBridgeQueue attribute
                // leaves UseBridgeQueue at whatever value the object already held.
                if (!UseBridgeQueue)
                    writer.WriteAttributeString("useBridgeQueue", XmlHelpers.BoolToStr(UseBridgeQueue));

                // Called last so that inherited attributes come after this class's attributes in
                // the element.
                base.WriteXmlProvProps(writer);
            }

            /// <summary>
            /// Handles the three names written above and forwards any other name to the base.
            /// Subclasses test their own names first and then call this, so every level of the
            /// chain gets a chance at each attribute.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                switch (name)
                {
                    case "bridge": Bridge = value; break;
                    case "payloadBridge": PayloadBridge = value; break;
                    case "useBridgeQueue": UseBridgeQueue = XmlHelpers.StrToBool(value); break;

                    // Without this forward, attributes belonging to MAMAProviderBase would be
                    // silently lost on load.
                    default: base.OnReadXmlProvProp(name, value); break;
                }
            }

            /// <summary>
            /// Sets the defaults for a newly created item. The base defaults run first, so the two
            /// bridge names assigned here win over anything the base puts into the same properties.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();
                Bridge = "wmw";
                PayloadBridge = "wmsg";
            }
        }

        // OpenMAMA provider settings
        [TypeConverter(typeof(PropertySorter))]
        public class OpenMAMAProvider : OpenMAMAProviderBase
        {
            /// <summary>
            /// The text uses RTF-style groups: {\i ...} marks italic and {\b ...} marks bold, and
            /// the doubled backslashes are only C# string escaping. The bold class name matches the
            /// string from GetClass, so change the two together.
            /// </summary>
            public override string GetTreeDescription() { return "This is an {\\i OpenMAMA Provider} (class {\\b OpenMAMA}), which connects to the OpenMAMA platform using the MAMA 6 and MAMDA APIs. No entitlements."; }
            public override string GetClass() { return "OpenMAMA"; }
            /// <summary>
            /// A short label, distinct from the longer rich-text tree description above.
            /// </summary>
            public override string GetDescription() { return "Vela MAMA 6 (OpenMAMA), no entitlements"; }

            /// <summary>
            /// Each OpenMAMA subclass declares its own BridgeDirectory with a different default
            /// directory name, so the shared base class neither holds nor writes this setting.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(15)]
            [DefaultValue("prov2")]
            [Description("Directory from which to load the bridge DLL. Set to 'prov2' to use the DLL distributed with Connect (recommended). Leave empty to use the system 'PATH'.")]
            public string BridgeDirectory { get; set; }

            /// <summary>
            /// Only passes the name on; unlike the Bloomberg constructors, it does not call
            /// InitDefaultProperties.
            /// </summary>
            public OpenMAMAProvider(string provName) : base(provName) { }

            /// <summary>
            /// bridgeDir is written before calling the base, so in the element it comes ahead of
            /// bridge, payloadBridge and any useBridgeQueue attribute. It is written on every save,
            /// including when empty, because empty is a meaningful setting for this property.
            /// </summary>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                writer.WriteAttributeString("bridgeDir", BridgeDirectory);
                base.WriteXmlProvProps(writer);
            }

            /// <summary>
            /// Claims only bridgeDir and sends every other name down the chain, first to
            /// OpenMAMAProviderBase and then to MAMAProviderBase.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                if (name == "bridgeDir")
                    BridgeDirectory = value;
                else
                    base.OnReadXmlProvProp(name, value);
            }
        }

        // OpenMAMA entitled provider settings
        [TypeConverter(typeof(PropertySorter))]
        public class EntOpenMAMAProvider : OpenMAMAProviderBase
        {
            /// <summary>
            /// The same RTF-style markup as OpenMAMAProvider, with the class name EntOpenMAMA to
            /// match GetClass.
            /// </summary>
            public override string GetTreeDescription() { return "This is an {\\i EntOpenMAMA Provider} (class {\\b EntOpenMAMA}), which connects to the OpenMAMA platform using the MAMA 6 and MAMDA APIs. With entitlements."; }
            public override string GetClass() { return "EntOpenMAMA"; }
            public override string GetDescription() { return "Vela MAMA 6 (OpenMAMA), with entitlements"; }

            /// <summary>
            /// This class mirrors OpenMAMAProvider apart from its class name, texts and the 'prov4'
            /// default directory. If the bridgeDir handling changes, keep both classes in step.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(15)]
            [DefaultValue("prov4")]
            [Description("Directory from which to load the bridge DLL. Set to 'prov4' to use the DLL distributed with Connect (recommended). Leave empty to use the system 'PATH'.")]
            public string BridgeDirectory { get; set; }

            public EntOpenMAMAProvider(string provName) : base(provName) { }

            /// <summary>
            /// Same ordering as in OpenMAMAProvider: bridgeDir is written first, then the base
            /// attributes.
            /// </summary>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                writer.WriteAttributeString("bridgeDir", BridgeDirectory);
                base.WriteXmlProvProps(writer);
            }

            /// <summary>
            /// Same dispatch as OpenMAMAProvider: bridgeDir is handled here and every other name
            /// goes to the base chain.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                if (name == "bridgeDir")
                    BridgeDirectory = value;
                else
                    base.OnReadXmlProvProp(name, value);
            }
        }

        // Bloomberg Desktop API provider settings
        [TypeConverter(typeof(PropertySorter))]
        public class BloombergProvider : SubProvider       // Bloomberg provider properties.
        {
            /// <summary>
            /// The bold class name in this text matches the string returned by GetClass below.
            /// </summary>
            public override string GetTreeDescription() { return "This is a {\\i Bloomberg Desktop API Provider} (class {\\b Bloomberg}), which connects to Bloomberg using the Desktop API (and can only be used on a PC with an installed and licensed Bloomberg Professional service)"; }

            /// <summary>
            /// InitDefaultProperties runs after the SubProvider constructor, so whatever it assigns
            /// to this class's properties is applied on top of what the base set. The type argument
            /// names this class explicitly.
            /// </summary>
            public BloombergProvider(string provName)
                : base(provName)
            {
                XmlHelpers.InitDefaultProperties<BloombergProvider>(this);
            }
            public override string GetClass() { return "Bloomberg"; }
            public override string GetDescription() { return "Bloomberg Desktop API"; }

            /// <summary>
            /// Written on every save under the serverHost attribute.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(10)]
            [DefaultValue("localhost")]
            [Description("The Desktop API server hostname (usually 'localhost')")]
            public string ServerHostname { get; set; }

            /// <summary>
            /// Uses the type-and-string form of DefaultValue because a plain integer literal would
            /// produce an int default that does not match the ushort property. The string "8194" is
            /// converted to ushort.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(11)]
            [DefaultValue(typeof(ushort), "8194")]
            [Description("The Desktop API server connection port (usually '8194')")]
            public ushort ServerPort { get; set; }

            /// <summary>
            /// The verbatim @ string keeps the backslashes in the path literal rather than treating
            /// them as escapes. Empty is a valid setting here and is still written as an attribute.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(20)]
            [DefaultValue(@"c:\blp\API\bbcomm.exe")]
            [Description("Full path to 'bbcomm.exe' (the Desktop API server executable) if Connect should start it when connectivity cannot be established. Set to empty if Connect should not attempt to start it.")]
            public string bbcommPath { get; set; }

            /// <summary>
            /// Carries no DefaultValue attribute, unlike the surrounding properties, and is saved
            /// through WriteSetProp as pageServices.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(30)]
            [Description("Comma-separated list of available page services (leave blank to use the default page service)")]
            public string PageServices { get; set; }

            [Category("Provider")]
            [PropertyOrder(31)]
            [Description("Comma-separated list of available reference data services (leave blank to use the default reference data service)")]
            public string RefDataServices { get; set; }

            /// <summary>
            /// UseDateTime defaults to False while HistoryUseDateTime below defaults to True, so
            /// live data and history can use different date representations.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(10)]
            [DefaultValue(false)]
            [Description("Set to 'True' to use the date/time data-type to represent dates and times instead of strings in a Bloomberg-determined format")]
            public bool UseDateTime { get; set; }

            [Category("Subscription")]
            [PropertyOrder(20)]
            [DefaultValue(true)]
            [Description("Set to 'True' to use the date/time data-type to represent dates and times in history responses, instead of strings in a Bloomberg-determined format")]
            public bool HistoryUseDateTime { get; set; }

            /// <summary>
            /// Stored and written as raw text. Nothing in this class checks the '24H'
            /// number-plus-unit format, so a malformed value is saved exactly as entered.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(30)]
            [DefaultValue("")]
            [Description("Frequency at which to refresh reference data requests, specified as a number and a unit (H/M), e.g. '24H' for every 24 hours")]
            public string RefDataRefreshPeriod { get; set; }

            [Category("Subscription")]
            [PropertyOrder(40)]
            [DefaultValue("")]
            [Description("Frequency at which to refresh history requests, specified as a number and a unit (H/M), e.g. '24H' for every 24 hours")]
            public string HistoryRefreshPeriod { get; set; }

            /// <summary>
            /// Only the Desktop API provider has this option; the Appliance provider has no
            /// matching property or attribute.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(50)]
            [DefaultValue(false)]
            [Advanced]
            [Description("Add unrequested fields to the subscription cache when updates are received for them (allowing discovery of available fields, but stopping explicit subscription to all fields)")]
            public bool AddFieldsOnUpdate { get; set; }

            /// <summary>
            /// The Editor attribute attaches PGExternalFileEditor as the grid editor for this
            /// value. The value is saved under fieldMappingFile through WriteSetProp.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(500)]
            [Description("Filename of optional subscription field mapping dictionary (or empty if no mapping is required)")]
            [Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string SubFieldMappingFile { get; set; }

            /// <summary>
            /// Saved only when True, as shown in WriteXmlSubProps.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(1000)]
            [DefaultValue(false)]
            [Advanced]
            [Description("Set to 'True' to enable latency measurement. This option is primarily for MDXT use. Enabling it will have a slight impact on throughput.")]
            public bool MeasureLatency { get; set; }

            /// <summary>
            /// The host, port and bbcommPath attributes are always written, while the two service
            /// lists go through WriteSetProp. This override does not call base.WriteXmlProvProps,
            /// so at the provider level only these five names come from this class.
            /// </summary>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                writer.WriteAttributeString("serverHost", ServerHostname);
                // ToString gives the decimal text, so a port of 8194 becomes "8194". UInt16.Parse
                // in OnReadXmlProvProp turns that back into 8194.
                writer.WriteAttributeString("serverPort", ServerPort.ToString());
                writer.WriteAttributeString("bbcommPath", bbcommPath);
                XmlHelpers.WriteSetProp(writer, "pageServices", PageServices);
                XmlHelpers.WriteSetProp(writer, "refDataServices", RefDataServices);
            }

            /// <summary>
            /// The switch has no default branch and no call to the base, so any attribute name not
            /// listed here is ignored on load.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                switch (name)
                {
                    case "serverHost": ServerHostname = value; break;
                    // UInt16.Parse accepts only whole numbers from 0 to 65535. For example,
                    // "70000" raises OverflowException and "abc" raises FormatException, and
                    // either exception propagates out of this method.
                    case "serverPort": ServerPort = UInt16.Parse(value); break;
                    case "bbcommPath": bbcommPath = value; break;
                    case "pageServices": PageServices = value; break;
                    case "refDataServices": RefDataServices = value; break;
                }
            }

            /// <summary>
            /// The date flags, refresh periods and addFieldsOnUpdate are always written. The
            /// mapping file goes through WriteSetProp, and measureLatency is written only when
            /// True.
            /// </summary>
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                writer.WriteAttributeString("useDateTime", XmlHelpers.BoolToStr(UseDateTime));
                writer.WriteAttributeString("historyUseDateTime", XmlHelpers.BoolToStr(HistoryUseDateTime));
                writer.WriteAttributeString("refDataRefresh", RefDataRefreshPeriod);
                writer.WriteAttributeString("historyRefresh", HistoryRefreshPeriod);
                writer.WriteAttributeString("addFieldsOnUpdate", XmlHelpers.BoolToStr(AddFieldsOnUpdate));
                XmlHelpers.WriteSetProp(writer, "fieldMappingFile", SubFieldMappingFile);
                // When the flag is False no attribute is written, so on load MeasureLatency simply
                // keeps its prior value.
                if (MeasureLatency)
                    writer.WriteAttributeString("measureLatency", XmlHelpers.BoolToStr(MeasureLatency));
            }

            /// <summary>
            /// Each case matches a name written by WriteXmlSubProps. Names not listed are ignored,
            /// with no call to the base.
            /// </summary>
            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    case "useDateTime": UseDateTime = XmlHelpers.StrToBool(value); break;
                    case "historyUseDateTime": HistoryUseDateTime = XmlHelpers.StrToBool(value); break;
                    case "refDataRefresh": RefDataRefreshPeriod = value; break;
                    case "historyRefresh": HistoryRefreshPeriod = value; break;
                    case "addFieldsOnUpdate": AddFieldsOnUpdate = XmlHelpers.StrToBool(value); break;
                    case "fieldMappingFile": SubFieldMappingFile = value; break;
                    case "measureLatency": MeasureLatency = XmlHelpers.StrToBool(value); break;
                }
            }
        }

        // Bloomberg Appliance provider settings
        [TypeConverter(typeof(PropertySorter))]
        public partial class BloombergApplianceProvider : PubSubProvider       // Bloomberg Appliance provider properties.
        {
            /// <summary>
            /// The bold class name matches the string returned by GetClass.
            /// </summary>
            public override string GetTreeDescription() { return "This is a {\\i Bloomberg Appliance Provider} (class {\\b BloombergAppliance}), which connects to Bloomberg via an Appliance using the Bloomberg API, providing access to the Bloomberg Platform"; }

            /// <summary>
            /// As in BloombergProvider, InitDefaultProperties runs after the PubSubProvider
            /// constructor, with this class as the type argument.
            /// </summary>
            public BloombergApplianceProvider(string provName)
                : base(provName)
            {
                XmlHelpers.InitDefaultProperties<BloombergApplianceProvider>(this);
            }
            public override string GetClass() { return "BloombergAppliance"; }
            public override string GetDescription() { return "Bloomberg Appliance (Platform)"; }

            /// <summary>
            /// Unlike the Desktop API provider, the primary host has no DefaultValue.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(10)]
            [Description("The hostname (or IP address) of the primary Appliance server")]
            public string ServerHostname { get; set; }

            /// <summary>
            /// Uses the same type-and-string DefaultValue form as the other ushort ports, because
            /// an int literal would not match the property type.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(11)]
            [DefaultValue(typeof(ushort), "8196")]
            [Description("The Bloomberg API connection port on the primary Appliance server (usually '8196')")]
            public ushort ServerPort { get; set; }

            /// <summary>
            /// Zero means "use ServerPort". For example, ServerPort 8196 with ServerPubPort 0 saves
            /// only serverPort="8196", while ServerPubPort 8200 also saves serverPubPort="8200".
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(15)]
            [DefaultValue(typeof(ushort), "0")]
            [Description("The Bloomberg API connection port on the primary Appliance server connection used for publishing (usually '8196'). Set to 0 to use the configured ServerPort.")]
            public ushort ServerPubPort { get; set; }

            /// <summary>
            /// Server2 to Server4 are optional backups, but their host and port attributes are
            /// written on every save even when the hostname is empty.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(20)]
            [Description("The hostname (or IP address) of backup Appliance server (optional)")]
            public string Server2Hostname { get; set; }

            [Category("Provider")]
            [PropertyOrder(21)]
            [DefaultValue(typeof(ushort), "8196")]
            [Description("The Bloomberg API connection port on backup Appliance server (usually '8196')")]
            public ushort Server2Port { get; set; }

            [Category("Provider")]
            [PropertyOrder(22)]
            [DefaultValue(typeof(ushort), "0")]
            [Description("The Bloomberg API connection port on backup Appliance server connection used for publishing (usually '8196'). Set to 0 to use the configured Server2Port.")]
            public ushort Server2PubPort { get; set; }

            [Category("Provider")]
            [PropertyOrder(23)]
            [Description("The hostname (or IP address) of backup Appliance server (optional)")]
            public string Server3Hostname { get; set; }

            [Category("Provider")]
            [PropertyOrder(24)]
            [DefaultValue(typeof(ushort), "8196")]
            [Description("The Bloomberg API connection port on backup Appliance server (usually '8196')")]
            public ushort Server3Port { get; set; }

            [Category("Provider")]
            [PropertyOrder(25)]
            [DefaultValue(typeof(ushort), "0")]
            [Description("The Bloomberg API connection port on backup Appliance server connection used for publishing (usually '8196'). Set to 0 to use the configured Server3Port.")]
            public ushort Server3PubPort { get; set; }

            [Category("Provider")]
            [PropertyOrder(26)]
            [Description("The hostname (or IP address) of backup Appliance server (optional)")]
            public string Server4Hostname { get; set; }

            [Category("Provider")]
            [PropertyOrder(27)]
            [DefaultValue(typeof(ushort), "8196")]
            [Description("The Bloomberg API connection port on backup Appliance server (usually '8196')")]
            public ushort Server4Port { get; set; }

            [Category("Provider")]
            [PropertyOrder(28)]
            [DefaultValue(typeof(ushort), "0")]
            [Description("The Bloomberg API connection port on backup Appliance server connection used for publishing (usually '8196'). Set to 0 to use the configured Server4Port.")]
            public ushort Server4PubPort { get; set; }

            /// <summary>
            /// Saved as the lowercased enum name, so UserApp is written as "userapp", and read back
            /// through XmlHelpers.ParseEnum.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(30)]
            [DefaultValue(EAuthType.User)]
            [Description("Authentication type to use for this provider's connection. One of:\r\n" +
                         "'None' - to disable authentication\r\n" +
                         "'User' - to use the User's OS Logon\r\n" +
                         "'App' - to use the Application name (only)\r\n" +
                         "'UserApp' - to use the User's OS Logon and the Application name\r\n" +
                         "'Dir' - to use a Directory service\r\n" +
                         "'AuthId' - to use enterprise authId and IP address")]
            public EAuthType AuthenticationType { get; set; }

            [Category("Provider")]
            [PropertyOrder(31)]
            [DefaultValue("")]
            [Description("Application name to use for 'App' and 'UserApp' authentication (and optionally for 'AuthId' authentication)")]
            public string AuthenticationApplication { get; set; }

            /// <summary>
            /// Unlike the other authentication strings, this one has no DefaultValue attribute.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(32)]
            [Description("Directory service property name to use for 'Dir' authentication")]
            public string AuthenticationDirectoryServiceProperty { get; set; }

            [Category("Provider")]
            [PropertyOrder(33)]
            [DefaultValue("")]
            [Description("Enterprise authId value to use for 'AuthId' authentication")]
            public string AuthenticationAuthId { get; set; }

            /// <summary>
            /// Marked Advanced and saved through WriteSetProp as authIpAddressOverride. Empty means
            /// the local address is used, per its description.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(34)]
            [DefaultValue("")]
            [Advanced]
            [Description("Override the IP address used with 'AuthId' authentication, for test purposes only. (Bloomberg documentation states \"Note that all IPs must be dynamically and programmatically determined and not stored in config files or the like\".) Leave empty to use local IP address.")]
            public string AuthenticationIPAddressOverride { get; set; }

            /// <summary>
            /// Saved under defaultService in the subscription attributes. Records named without a
            /// '&lt;service&gt;|' prefix fall back to this value.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(10)]
            [DefaultValue("")]
            [Description("Default service name for record subscription, if required (e.g. '//mdxt/local-fx-rates'). Records subscribed to without a '<service>|' prefix will use this default service.")]
            public string DefaultSubService { get; set; }

            [Category("Subscription")]
            [PropertyOrder(20)]
            [DefaultValue(false)]
            [Description("Set to 'True' to use the date/time data-type to represent dates and times instead of strings in a Bloomberg-determined format")]
            public bool UseDateTime { get; set; }

            [Category("Subscription")]
            [PropertyOrder(30)]
            [DefaultValue("")]
            [Description("Frequency at which to refresh reference data requests, specified as a number and a unit (H/M), e.g. '24H' for every 24 hours")]
            public string RefDataRefreshPeriod { get; set; }

            [Category("Subscription")]
            [PropertyOrder(40)]
            [DefaultValue("")]
            [Description("Frequency at which to refresh history requests, specified as a number and a unit (H/M), e.g. '24H' for every 24 hours")]
            public string HistoryRefreshPeriod { get; set; }

            /// <summary>
            /// Same editor and attribute name (fieldMappingFile) as the Desktop API provider's
            /// mapping file.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(500)]
            [Description("Filename of optional subscription field mapping dictionary (or empty if no mapping is required)")]
            [Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string SubFieldMappingFile { get; set; }

            [Category("Subscription")]
            [PropertyOrder(1000)]
            [DefaultValue(false)]
            [Advanced]
            [Description("Set to 'True' to enable latency measurement. This option is primarily for MDXT use. Enabling it will have a slight impact on throughput.")]
            public bool MeasureLatency { get; set; }

            /// <summary>
            /// Shares the attribute name defaultService with DefaultSubService. The two are kept
            /// apart only because different hooks write them (WriteXmlPubProps and
            /// WriteXmlSubProps).
            /// </summary>
            [Category("Publishing")]
            [PropertyOrder(10)]
            [DefaultValue("")]
            [Description("Default service name for record publishing, if required (e.g. '//mdxt/local-fx-rates'). Records published without a '<service>|' prefix will use this default service.")]
            public string DefaultPubService { get; set; }

            /// <summary>
            /// MessageType applies to ordinary publishing services, while ContributionMessageType
            /// below applies to the services listed in ContributionServices.
            /// </summary>
            [Category("Publishing")]
            [PropertyOrder(20)]
            [DefaultValue("MarketDataEvents")]
            [Description("Message type to use for publishing (used for non-contribution services)")]
            public string MessageType { get; set; }

            [Category("Publishing")]
            [PropertyOrder(30)]
            [DefaultValue("")]
            [Description("Comma-separated list of available record contribution services, e.g. '//mdxt/contrib-gdco'")]
            public string ContributionServices { get; set; }

            [Category("Publishing")]
            [PropertyOrder(31)]
            [DefaultValue("MarketData")]
            [Description("Message type used for publishing to contribution services")]
            public string ContributionMessageType { get; set; }

            [Category("Publishing")]
            [PropertyOrder(40)]
            [DefaultValue("")]
            [Description("Comma-separated list of available page contribution services, e.g. '//mdxt/contrib-gpgx'")]
            public string PageContributionServices { get; set; }

            [Category("Publishing")]
            [PropertyOrder(50)]
            [DefaultValue(false)]
            [Description("Set to 'True' to enable sending of partial updates to pages. This must be supported by the Bloomberg Appliance, otherwise existing page row content will be lost.")]
            public bool PagePartialUpdates { get; set; }

            /// <summary>
            /// Nothing in this class enforces the dependency on PagePartialUpdates. The two flags
            /// are stored and written independently.
            /// </summary>
            [Category("Publishing")]
            [PropertyOrder(60)]
            [DefaultValue(false)]
            [Description("Set to 'True' to enable page character optimisation (only changed characters in a page row are published). Page character optimisation is only supported when page partial updates are enabled.")]
            public bool PageCharOptimise { get; set; }

            /// <summary>
            /// Writes the four host/port pairs unconditionally, then any non-zero publishing ports,
            /// then the authentication settings. Like the Desktop API provider, it does not call
            /// the base.
            /// </summary>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                writer.WriteAttributeString("serverHost", ServerHostname);
                writer.WriteAttributeString("serverPort", ServerPort.ToString());
                writer.WriteAttributeString("server2Host", Server2Hostname);
                writer.WriteAttributeString("server2Port", Server2Port.ToString());
                writer.WriteAttributeString("server3Host", Server3Hostname);
                writer.WriteAttributeString("server3Port", Server3Port.ToString());
                writer.WriteAttributeString("server4Host", Server4Hostname);
                writer.WriteAttributeString("server4Port", Server4Port.ToString());
                // A zero publishing port is left out of the file, so on load that property keeps
                // its prior value.
                if (ServerPubPort != 0) writer.WriteAttributeString("serverPubPort", ServerPubPort.ToString());
                if (Server2PubPort != 0) writer.WriteAttributeString("server2PubPort", Server2PubPort.ToString());
                if (Server3PubPort != 0) writer.WriteAttributeString("server3PubPort", Server3PubPort.ToString());
                if (Server4PubPort != 0) writer.WriteAttributeString("server4PubPort", Server4PubPort.ToString());
                // ToLower makes the written value depend only on the enum member's name, so
                // renaming an EAuthType member changes what is saved.
                writer.WriteAttributeString("authType", AuthenticationType.ToString().ToLower());
                XmlHelpers.WriteSetProp(writer, "authApp", AuthenticationApplication);
                XmlHelpers.WriteSetProp(writer, "authDirProp", AuthenticationDirectoryServiceProperty);
                XmlHelpers.WriteSetProp(writer, "authId", AuthenticationAuthId);
                XmlHelpers.WriteSetProp(writer, "authIpAddressOverride", AuthenticationIPAddressOverride);
            }

            /// <summary>
            /// Each case matches a name written by WriteXmlProvProps. Unknown names are ignored,
            /// and a malformed port makes UInt16.Parse throw.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                switch (name)
                {
                    case "serverHost": ServerHostname = value; break;
                    case "serverPort": ServerPort = UInt16.Parse(value); break;
                    case "server2Host": Server2Hostname = value; break;
                    case "server2Port": Server2Port = UInt16.Parse(value); break;
                    case "server3Host": Server3Hostname = value; break;
                    case "server3Port": Server3Port = UInt16.Parse(value); break;
                    case "server4Host": Server4Hostname = value; break;
                    case "server4Port": Server4Port = UInt16.Parse(value); break;
                    case "serverPubPort": ServerPubPort = UInt16.Parse(value); break;
                    case "server2PubPort": Server2PubPort = UInt16.Parse(value); break;
                    case "server3PubPort": Server3PubPort = UInt16.Parse(value); break;
                    case "server4PubPort": Server4PubPort = UInt16.Parse(value); break;
                    // Turns the stored text, such as "userapp", back into an EAuthType value
                    // through XmlHelpers.ParseEnum.
                    case "authType": AuthenticationType = XmlHelpers.ParseEnum<EAuthType>(value); break;
                    case "authApp": AuthenticationApplication = value; break;
                    case "authDirProp": AuthenticationDirectoryServiceProperty = value; break;
                    case "authId": AuthenticationAuthId = value; break;
                    case "authIpAddressOverride": AuthenticationIPAddressOverride = value; break;
                }
            }

            /// <summary>
            /// Saves only subscription settings: there is no historyUseDateTime or
            /// addFieldsOnUpdate here, unlike the Desktop API provider. measureLatency is written
            /// only when True.
            /// </summary>
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                XmlHelpers.WriteSetProp(writer, "defaultService", DefaultSubService);
                writer.WriteAttributeString("useDateTime", XmlHelpers.BoolToStr(UseDateTime));
                writer.WriteAttributeString("refDataRefresh", RefDataRefreshPeriod);
                writer.WriteAttributeString("historyRefresh", HistoryRefreshPeriod);
                XmlHelpers.WriteSetProp(writer, "fieldMappingFile", SubFieldMappingFile);
                if (MeasureLatency)
                    writer.WriteAttributeString("measureLatency", XmlHelpers.BoolToStr(MeasureLatency));
            }

            /// <summary>
            /// Matches the names from WriteXmlSubProps, including defaultService for
            /// DefaultSubService. Unlisted names are ignored.
            /// </summary>
            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    case "defaultService": DefaultSubService = value; break;
                    case "useDateTime": UseDateTime = XmlHelpers.StrToBool(value); break;
                    case "refDataRefresh": RefDataRefreshPeriod = value; break;
                    case "historyRefresh": HistoryRefreshPeriod = value; break;
                    case "fieldMappingFile": SubFieldMappingFile = value; break;
                    case "measureLatency": MeasureLatency = XmlHelpers.StrToBool(value); break;
                }
            }

            /// <summary>
            /// Both message types and both page flags are always written, while the three service
            /// settings go through WriteSetProp. The defaultService name here is the same string
            /// used for subscriptions.
            /// </summary>
            protected override void WriteXmlPubProps(XmlWriter writer)
            {
                XmlHelpers.WriteSetProp(writer, "defaultService", DefaultPubService);
                writer.WriteAttributeString("messageType", MessageType);
                XmlHelpers.WriteSetProp(writer, "contributionServices", ContributionServices);
                writer.WriteAttributeString("contributionMessageType", ContributionMessageType);
                XmlHelpers.WriteSetProp(writer, "pageContributionServices", PageContributionServices);
                // Written as text through BoolToStr, so a False value still appears in the
                // element, unlike measureLatency in the subscription attributes.
                writer.WriteAttributeString("pagePartialUpdates", XmlHelpers.BoolToStr(PagePartialUpdates));
                writer.WriteAttributeString("pageCharOptimise", XmlHelpers.BoolToStr(PageCharOptimise));
            }
        }
    }
}
