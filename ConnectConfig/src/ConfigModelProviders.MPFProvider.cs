/*
 * Describes the Bloomberg MPF contribution provider's settings for the property grid: contributor
 * identity codes, two server lines that each have a host, a port and three TLS files, an optional
 * pair of simulator endpoints, a field dictionary and two linked-field lists. Defaults come in two
 * steps. The constructor applies the attribute defaults through XmlHelpers.InitDefaultProperties,
 * and SetNewItemDefaults puts placeholder text into BrokerCode and CityCode, which carry no
 * DefaultValue attribute. File-path properties use PGExternalFileEditor as their grid editor.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        [TypeConverter(typeof(PropertySorter))]
        public partial class MPFProvider : PubSubProvider
        {
            #region Public Interface

            public override string GetTreeDescription() => "This is a " + "{\\i Bloomberg MPF Provider} (class " + "{\\b MPF}), which contributes to Bloomberg using the Multi Product Feed (MPF) protocol";

            public MPFProvider(string provName) : base(provName)
            {
                // define the PG default values
                XmlHelpers.InitDefaultProperties(this);
            }

            #endregion Public Interface

            #region MPF Specific: Provider Properties

            /// <summary>
            /// The default name "MPF" is the same text as the class code.
            /// </summary>
            public override string GetClass() => "MPF";
            public override string GetDescription() => "Bloomberg MPF";
            public override string GetDefaultName() => "MPF";

            /// <summary>
            /// Has no DefaultValue attribute, and a new item gets its placeholder from
            /// SetNewItemDefaults. The four-character length given in the description is not
            /// checked by this class.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(10)]
            [Description("Broker Code (4 characters). Used to identify contributor.")]
            public string BrokerCode { get; set; }

            /// <summary>
            /// Like BrokerCode, this has no DefaultValue and is filled by SetNewItemDefaults. Its
            /// three-character length is not checked here.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(11)]
            [Description("City Code (3 characters). Used to identify contributor.")]
            public string CityCode { get; set; }

            public override bool FileBrowserConvertRelative() => false;

            [Category("Provider")]
            [PropertyOrder(15)]
            [Description("Filename of TLS certificate file, in order to enable TLS mutual authentication and encryption of MPF feed\r\n\r\nThis setting is deprecated. Please use Line1Certificate, Line1PrivateKey, Line2Certificate, Line2PrivateKey instead.")]
            [DefaultValue("")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            [Advanced]
            public string TLSCertificate { get; set; }

            [Category("Provider")]
            [PropertyOrder(20)]
            [Description("IP address for Bloomberg MPF server on line #1.")]
            public string Line1Host { get; set; }

            [Category("Provider")]
            [PropertyOrder(21)]
            [Description("Port name/number for Bloomberg MPF server on line #1.")]
            public string Line1Port { get; set; }

            /// <summary>
            /// Each line's three PEM properties default to empty text and are chosen through
            /// PGExternalFileEditor.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(22)]
            [Description("PEM format file containing the certificate to use for TLS encryption / authentication on line 1. Provided by Bloomberg. (e.g. cert.pem)")]
            [DefaultValue("")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string Line1Certificate { get; set; }

            [Category("Provider")]
            [PropertyOrder(23)]
            [Description("PEM format file containing the private key to use for TLS on line 1. Provided by Bloomberg. (e.g. key.pem)")]
            [DefaultValue("")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string Line1PrivateKey { get; set; }

            [Category("Provider")]
            [PropertyOrder(24)]
            [Description("PEM format file containing the certificate chain necessary to authenticate Bloomberg certificates. Provided by Bloomberg. (e.g. CAcerts.pem) ")]
            [DefaultValue("")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string Line1CACertificates { get; set; }

            [Category("Provider")]
            [PropertyOrder(30)]
            [Description("IP address for Bloomberg MPF server on line #2.")]
            public string Line2Host { get; set; }

            [Category("Provider")]
            [PropertyOrder(31)]
            [Description("Port name/number for Bloomberg MPF server on line #2.")]
            public string Line2Port { get; set; }

            [Category("Provider")]
            [PropertyOrder(32)]
            [Description("PEM format file containing the certificate to use for TLS encryption / authentication on line 2. Provided by Bloomberg. (e.g. cert.pem)")]
            [DefaultValue("")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string Line2Certificate { get; set; }

            [Category("Provider")]
            [PropertyOrder(33)]
            [Description("PEM format file containing the private key to use for TLS on line 2. Provided by Bloomberg. (e.g. key.pem)")]
            [DefaultValue("")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string Line2PrivateKey { get; set; }

            [Category("Provider")]
            [PropertyOrder(34)]
            [Description("PEM format file containing the certificate chain necessary to authenticate Bloomberg certificates. Provided by Bloomberg. (e.g. CAcerts.pem) ")]
            [DefaultValue("")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string Line2CACertificates { get; set; }

            [Category("Provider")]
            [PropertyOrder(36)]
            [Description("Minimum version of TLS to accept")]
            [DefaultValue(ConfigModel.EMinimumTLSVersion.TLS_1_3)]
            public ConfigModel.EMinimumTLSVersion MinimumTLSVersion { get; set; }

            /// <summary>
            /// The simulator entries use orders 140 to 151, which places them after the dictionary
            /// (50) and the linked-field lists (60 and 70). They have no DefaultValue.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(140)]
            [Description("Simulator IP address #1. Optional. Leave blank to disable simulator.")]
            [Advanced]
            public string Simu1Host { get; set; }

            [Category("Provider")]
            [PropertyOrder(141)]
            [Description("Simulator IP port #1. Optional. Leave blank to disable simulator.")]
            [Advanced]
            public string Simu1Port { get; set; }

            [Category("Provider")]
            [PropertyOrder(150)]
            [Description("Simulator IP address #2. Optional. Leave blank to disable simulator.")]
            [Advanced]
            public string Simu2Host { get; set; }

            [Category("Provider")]
            [PropertyOrder(151)]
            [Description("Simulator IP port #2. Optional. Leave blank to disable simulator..")]
            [Advanced]
            public string Simu2Port { get; set; }

            /// <summary>
            /// Although it is declared after the simulator settings, its order of 50 places it
            /// ahead of them in the grid.
            /// </summary>
            [Category("Provider")]
            [Description("Filename (and optional path) of Data Dictionary file defining packet 28 fields (transaction types). Default MPFFieldDictionary.csv.")]
            [PropertyOrder(50)]
            [DefaultValue("MPFFieldDictionary.csv")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string DataDictionaryFile { get; set; }

            /// <summary>
            /// Stored as a single string. This class does not split it into fields or check it.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(60)]
            [Description("Comma-separated list of fields that should always be sent together for securities (packet 2s and 8s), e.g. \"BID,ASK,TRADE\".")]
            [DefaultValue("")]
            public string SecuritiesLinkedFields { get; set; }

            [Category("Provider")]
            [PropertyOrder(70)]
            [Description("Comma-separated list of fields that should always be sent together for packet 28s, e.g. \"BID,ASK,OPEN\".")]
            [DefaultValue("")]
            public string Packet28LinkedFields { get; set; }

            #endregion MPF Specific: Provider Properties

            /// <summary>
            /// The base defaults are applied first. The two identity codes are then overwritten
            /// with visible placeholders, because they are the properties without a DefaultValue.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();
                BrokerCode = "<ENTER BROKER CODE>";
                CityCode = "<ENTER CITY CODE>";
            }
        }
    }
}
