/*
 * Models an Exegy ticker plant provider for a property grid and converts its settings to and from
 * XML attributes. Provider-level settings (host, credentials, session mode, container slots,
 * threading mode and event filtering) pass through WriteXmlProvProps and OnReadXmlProvProp.
 * Subscription-level settings (latency measurement and field mapping file) pass through
 * WriteXmlSubProps and OnReadXmlSubProp. Booleans go through XmlHelpers.BoolToStr and StrToBool,
 * and the integer through ToString and int.Parse, so each writer and reader pair must share
 * attribute names and conversions. New items get placeholder host and username values on top of
 * the base defaults.
 */
using System.Windows.Forms;
using System.Xml;
using ConnectConfigLib;
using System.ComponentModel;
using System.Drawing.Design;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        [TypeConverter(typeof(PropertySorter))]
        public class ExegyProvider : SubProvider
        {
            #region Provider Properties

            /// <summary>
            /// Holds one or more host:port pairs as a single comma-separated string. Nothing in
            /// this class splits or checks the format.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(10)]
            [Description("Exegy Ticker Plant host, in the format exegyHost:Port[,exegyHost2:Port2]")]
            public string Host { get; set; }

            [Category("Provider")]
            [PropertyOrder(20)]
            [Description("Exegy user name")]
            public string Username { get; set; }

            [Category("Provider")]
            [PropertyOrder(30)]
            [Description("Exegy password")]
            [PasswordPropertyText(true)]
            public string Password { get; set; }

            [Category("Provider")]
            [PropertyOrder(35)]
            [Description("Set to True to create session for monitoring use only (an Exegy ticker plant monitoring session). A monitoring session does not count against the direct connection limit for the Exegy Ticker Plant.\r\nBy default (MonitoringOnlySession false), a standard session is created which can be used for all subscription types.")]
            [DefaultValue(false)]
            public bool MonitoringOnlySession { get; set; }

            /// <summary>
            /// Written with int.ToString and read back with int.Parse, so a non-numeric or
            /// out-of-range attribute makes reading throw rather than fall back to 500.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(40)]
            [Description("Maximum number of slots to specify when creating containers (limits number of subscriptions possible)")]
            [DefaultValue(500)]
            public int ContainerMaxSlots { get; set; }

            [Category("Provider")]
            [PropertyOrder(50)]
            [Description("Set to False to use latency priority mode, which reads Exegy fields from the Exegy event thread for minimum latency (restricting overall throughput).\r\nSet to True to use throughput priority mode, which reads Exegy fields from a separate thread (allowing higher throughput).")]
            [DefaultValue(true)]
            public bool ThroughputPriority { get; set; }

            [Category("Provider")]
            [PropertyOrder(60)]
            [Description("Set to True to process correction and cancel events, in addition to refresh, quote and trade events.\r\nSet to False to process only refresh, quote and trade events.")]
            [DefaultValue(false)]
            public bool ProcessCorrectAndCancel { get; set; }

            #endregion

            #region Subscription Properties

            /// <summary>
            /// Its order key of 9999 is higher than SubFieldMappingFile's 500 within the same
            /// Subscription category.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(9999)]
            [Advanced]
            [Description("Set to 'True' to enable latency measurement. This option is primarily for MDXT use. Enabling it will have a slight impact on throughput.")]
            [DefaultValue(false)]
            public bool MeasureLatency { get; set; }

            [Category("Subscription")]
            [PropertyOrder(500)]
            [Description("Filename of optional subscription field mapping dictionary (or empty if no mapping is required)")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string SubFieldMappingFile { get; set; }

            #endregion

            public override string GetTreeDescription()
            {
                return "This is an {\\i Exegy Provider} (class {\\b Exegy}), which subscribes to an Exegy Ticker Plant";
            }

            public ExegyProvider(string provName)
                : base(provName)
            {
                // Runs after the SubProvider constructor, so anything it assigns replaces values
                // the base set for the same properties.
                XmlHelpers.InitDefaultProperties<ExegyProvider>(this);
            }

            public override string GetClass()
            {
                // Returns the class name that GetTreeDescription shows in bold.
                return "Exegy";
            }

            public override string GetDescription()
            {
                return "Exegy Ticker Plant subscription";
            }

            // ------------------------------------------------------
            // Provider properties to XML
            // ------------------------------------------------------
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                writer.WriteAttributeString("host", Host);
                writer.WriteAttributeString("username", Username);
                writer.WriteAttributeString("password", Password);
                // Every boolean here is written through BoolToStr and read back through StrToBool
                // in OnReadXmlProvProp. Both sides must keep using that helper pair for a value to
                // survive a save and reload.
                writer.WriteAttributeString("monitoringOnlySession", XmlHelpers.BoolToStr(MonitoringOnlySession));
                // Written as plain digits, so 500 becomes "500", which int.Parse in
                // OnReadXmlProvProp turns back into 500.
                writer.WriteAttributeString("containerMaxSlots", ContainerMaxSlots.ToString());
                writer.WriteAttributeString("throughputPriority", XmlHelpers.BoolToStr(ThroughputPriority));
                writer.WriteAttributeString("processCorrectAndCancel", XmlHelpers.BoolToStr(ProcessCorrectAndCancel));
            }

            // ------------------------------------------------------
            // XML to Provider properties (and subscription in same order)
            // ------------------------------------------------------
            protected override void OnReadXmlProvProp(string name, string value)
            {
                // Names with no matching case are ignored. A property whose attribute is absent
                // from the XML keeps the value it held before reading.
                switch (name)
                {
                    case "host": Host = value; break;
                    case "username": Username = value; break;
                    case "password": Password = value; break;
                    case "monitoringOnlySession": MonitoringOnlySession = XmlHelpers.StrToBool(value); break;
                    // int.Parse throws FormatException on empty or non-numeric text and
                    // OverflowException beyond int range. The exception propagates out of this
                    // method instead of leaving the default in place.
                    case "containerMaxSlots": ContainerMaxSlots = int.Parse(value); break;
                    case "throughputPriority": ThroughputPriority = XmlHelpers.StrToBool(value); break;
                    case "processCorrectAndCancel": ProcessCorrectAndCancel = XmlHelpers.StrToBool(value); break;
                }
            }

            // ------------------------------------------------------
            // Subscription properties to XML
            // ------------------------------------------------------
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                // Written only when true. When the attribute is absent, OnReadXmlSubProp never
                // assigns MeasureLatency, so it keeps its current value.
                if (MeasureLatency) { writer.WriteAttributeString("measureLatency", XmlHelpers.BoolToStr(MeasureLatency)); }

                // Goes through XmlHelpers.WriteSetProp rather than WriteAttributeString, the same
                // helper every provider in this document uses for its optional field mapping file.
                XmlHelpers.WriteSetProp(writer, "fieldMappingFile", SubFieldMappingFile);
            }

            // ------------------------------------------------------
            // XML to Subscription properties
            // ------------------------------------------------------
            protected override void OnReadXmlSubProp(string name, string value)
            {
                // Handles only the two subscription attribute names. Provider attribute names are
                // not recognised here and pass through unchanged.
                switch (name)
                {
                    case "measureLatency": MeasureLatency = XmlHelpers.StrToBool(value); break;
                    case "fieldMappingFile": SubFieldMappingFile = value; break;
                }
            }

            public override void SetNewItemDefaults()
            {
                // The base defaults are applied first, so the placeholder Host and Username
                // assigned next override anything the base sets on those properties.
                base.SetNewItemDefaults();
                Host = "CONFIGURE_HOST";
                Username = "CONFIGURE_USERNAME_AND_PASSWORD";
            }
        }
    }
}
