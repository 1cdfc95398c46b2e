/*
 * Defines the RCC provider configuration node, which is shown in a property grid and saved as XML
 * attributes. Its settings are logon credentials, stream and service names, an optional network
 * interface, servers A and B with their ports, and two dictionary file names. It also has advanced
 * buffer, ping and tracing options. Properties declare DefaultValue attributes, and the
 * constructor passes the instance to InitDefaultProperties. WriteXmlProvProps writes all sixteen
 * settings on every save, and OnReadXmlProvProp maps each name back, parsing integers and
 * booleans.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Xml;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        /// <summary>
        /// PropertyOrder values step by ten from 10 to 160 in declaration order, so their sort
        /// order matches the order of this file.
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        public class RCCProvider : PubSubProvider
        {
            /// <summary>
            /// Rich text: the doubled backslashes become RTF control words, so {\i ...} is italic
            /// and {\b ...} is bold.
            /// </summary>
            public override string GetTreeDescription()
            {
                return
                    "This is a {\\i Refinitiv Contributions Channel Provider} (class {\\b RCC}), " +
                    "which contributes to Refinitiv using the Contributions Channel mechanism.";
            }

            /// <summary>
            /// The base constructor runs first. InitDefaultProperties then receives this instance
            /// with RCCProvider as its type argument.
            /// </summary>
            public RCCProvider(string provName) : base(provName)
            {
                XmlHelpers.InitDefaultProperties<RCCProvider>(this);
            }

            //-----------------------------------------------------------------------
            // Class functions
            //-----------------------------------------------------------------------
            public override string GetClass()
            {
                return "RCC";
            }

            public override string GetDescription()
            {
                return "Refinitiv Contributions Channel";
            }

            public override string GetDefaultName()
            {
                return "RCC";
            }

            [Category("Provider")]
            [PropertyOrder(10)]
            [Description("Username for logging on to the RCC server (provided by Refinitiv)")]
            [DefaultValue("")]
            public string Username { get; set; }

            [Category("Provider")]
            [PropertyOrder(20)]
            [Description("Password for logging on to the RCC server (provided by Refinitiv)")]
            [DefaultValue("")]
            public string Password { get; set; }

            [Category("Provider")]
            [PropertyOrder(30)]
            [Description("Name of the stream to send contributions on. (Refinitiv may provide)")]
            [DefaultValue("RCC")]
            public string StreamName { get; set; }

            [Category("Provider")]
            [PropertyOrder(40)]
            [Description("Name of the TREP service to post to. (Refinitiv may provide)")]
            [DefaultValue("DDS_TRCE")]
            public string ServiceName { get; set; }

            [Category("Provider")]
            [PropertyOrder(50)]
            [Description("Network interface name. Set only if you wish to use a specific adapter/interface.")]
            [DefaultValue("0.0.0.0")]
            [Advanced]
            public string InterfaceName { get; set; }

            [Category("Provider")]
            [PropertyOrder(60)]
            [Description("Refinitiv-provided host name for the A RCC Server")]
            [DefaultValue("")]
            public string HostA { get; set; }

            [Category("Provider")]
            [PropertyOrder(70)]
            [Description("Refinitiv-provided host name for the B RCC Server")]
            [DefaultValue("")]
            public string HostB { get; set; }

            /// <summary>
            /// Both ports default to 443. They are saved with ToString and loaded with int.Parse,
            /// so non-numeric text in the file throws during load.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(80)]
            [Description("Port number to connect to on the A RCC Server")]
            [DefaultValue(443)]
            public int PortA { get; set; }

            [Category("Provider")]
            [PropertyOrder(90)]
            [Description("Port number to connect to on the B RCC Server")]
            [DefaultValue(443)]
            public int PortB { get; set; }

            [Category("Provider")]
            [PropertyOrder(100)]
            [Description("Field dictionary, loaded from active configuration folder unless fully qualified path and filename provided.")]
            [DefaultValue("RCCFieldDictionary")]
            public string FieldDictionary { get; set; }

            [Category("Provider")]
            [PropertyOrder(110)]
            [Description("Enumerated type dictionary, loaded from active configuration folder unless fully qualified path and filename provided.")]
            [DefaultValue("RCCEnumTypeDictionary")]
            public string EnumTypeDictionary { get; set; }

            /// <summary>
            /// InputBuffers, OutputBuffers and PingTimeout are integers marked Advanced. The
            /// PingTimeout default of 30000 milliseconds is 30 seconds.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(120)]
            [Description("Number of input buffers for each channel.\r\n\r\nCaution: Advanced option. Modify only if/as Refinitiv or CALVIZO advise.")]
            [DefaultValue(5000)]
            [Advanced]
            public int InputBuffers { get; set; }

            [Category("Provider")]
            [PropertyOrder(130)]
            [Description("Number of output buffers for each channel.\r\n\r\nCaution: Advanced option. Modify only if/as Refinitiv or CALVIZO advise.")]
            [DefaultValue(5000)]
            [Advanced]
            public int OutputBuffers { get; set; }

            [Category("Provider")]
            [PropertyOrder(140)]
            [Description("OMM ping timeout for both channels in milliseconds.\r\n\r\nCaution: Advanced option. Modify only if/as Refinitiv or CALVIZO advise.")]
            [DefaultValue(30000)]
            [Advanced]
            public int PingTimeout { get; set; }

            /// <summary>
            /// The two flags go through BoolToStr on save and StrToBool on load. Those helpers must
            /// agree for a flag to survive a round trip.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(150)]
            [Description("Enable tracing of all OMM messages to/from Refinitiv. Should only be used for diagnostic purposes. Trace files are written to logs folder.")]
            [DefaultValue(false)]
            [Advanced]
            public bool TraceToFile { get; set; }

            [Category("Provider")]
            [PropertyOrder(160)]
            [Description("Enable Refinitiv's API logging. Should only be used for diagnostic purposes. Trace files are written to logs folder.")]
            [DefaultValue(false)]
            [Advanced]
            public bool APILogging { get; set; }

            /// <summary>
            /// Only the base defaults are applied. Unlike FIXMPFProvider, this class adds no
            /// placeholders.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();
            }

            //-----------------------------------------------------------------------
            // Shared XML funcs
            //-----------------------------------------------------------------------
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                // Every attribute is written unconditionally through the XmlWriter, so a saved
                // element always carries all sixteen names.
                writer.WriteAttributeString("username", Username);
                writer.WriteAttributeString("password", Password);
                // Attribute names mix all-lowercase forms (streamname, inputbuffers) with camel
                // case (hostA, traceToFile). The reader's switch is case-sensitive, so renaming on
                // one side only loses that setting on reload.
                writer.WriteAttributeString("streamname", StreamName);
                writer.WriteAttributeString("servicename", ServiceName);
                writer.WriteAttributeString("interfacename", InterfaceName);
                writer.WriteAttributeString("hostA", HostA);
                writer.WriteAttributeString("hostB", HostB);
                writer.WriteAttributeString("portA", PortA.ToString());
                writer.WriteAttributeString("portB", PortB.ToString());
                writer.WriteAttributeString("fieldDictionary", FieldDictionary);
                writer.WriteAttributeString("enumTypeDictionary", EnumTypeDictionary);
                writer.WriteAttributeString("inputbuffers", InputBuffers.ToString());
                writer.WriteAttributeString("outputbuffers", OutputBuffers.ToString());
                writer.WriteAttributeString("pingtimeout", PingTimeout.ToString());
                writer.WriteAttributeString("traceToFile", XmlHelpers.BoolToStr(TraceToFile));
                writer.WriteAttributeString("apiLogging", XmlHelpers.BoolToStr(APILogging));
            }

            /// <summary>
            /// Handles one name/value pair, and unmatched names are ignored. The integer cases use
            /// int.Parse, which throws FormatException or OverflowException on bad text.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                switch (name)
                {
                    case "username": Username = value; break;
                    case "password": Password = value; break;
                    case "streamname": StreamName = value; break;
                    case "servicename": ServiceName = value; break;
                    case "interfacename": InterfaceName = value; break;
                    case "hostA": HostA = value; break;
                    case "hostB": HostB = value; break;
                    case "portA": PortA = int.Parse(value); break;
                    case "portB": PortB = int.Parse(value); break;
                    case "fieldDictionary": FieldDictionary = value; break;
                    case "enumTypeDictionary": EnumTypeDictionary = value; break;
                    case "inputbuffers": InputBuffers = int.Parse(value); break;
                    case "outputbuffers": OutputBuffers = int.Parse(value); break;
                    case "pingtimeout": PingTimeout = int.Parse(value); break;
                    case "traceToFile": TraceToFile = XmlHelpers.StrToBool(value); break;
                    case "apiLogging": APILogging = XmlHelpers.StrToBool(value); break;
                }
            }
            /// <summary>
            /// The Sub and Pub hooks are empty. Nothing is written for them, and every pair offered
            /// to their readers is discarded.
            /// </summary>
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
            }

            protected override void OnReadXmlSubProp(string name, string value)
            {
            }

            protected override void WriteXmlPubProps(XmlWriter writer)
            {
            }

            protected override void OnReadXmlPubProp(string name, string value)
            {
            }
        }
    }
}
