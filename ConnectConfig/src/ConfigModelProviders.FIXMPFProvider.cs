/*
 * Defines the FIXMPF provider configuration node, which is edited in a Windows Forms property grid
 * and saved as XML attributes. Its settings are two session identifiers, a heartbeat interval, and
 * a host, port and three PEM file paths for each of two lines, plus one minimum TLS version shared
 * by both lines. The constructor passes the new instance to XmlHelpers.InitDefaultProperties, and
 * SetNewItemDefaults adds placeholder identifiers. WriteXmlProvProps and OnReadXmlProvProp must
 * use the same attribute names, matched case for case, or a setting is lost between save and
 * reload.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        /// <summary>
        /// PropertySorter is the type converter for the whole class. The PropertyOrder numbers run
        /// 10–12, 20–24, 26 and 30–34, so the shared TLS setting sorts between the two line groups.
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        public class FIXMPFProvider : PubSubProvider
        {
            /// <summary>
            /// Returns rich text: each doubled backslash in the C# literal becomes one backslash,
            /// so {\i ...} is an italic group and {\b ...} a bold group in RTF.
            /// </summary>
            public override string GetTreeDescription()
            {
                return
                    "This is a {\\i Bloomberg FIX MPF Provider} (class {\\b MPF}), " +
                    "which contributes to Bloomberg using the FIX MPF protocol";
            }
            /// <summary>
            /// The base constructor runs first. InitDefaultProperties then receives this instance
            /// with FIXMPFProvider as its type argument, so it works with this class rather than
            /// PubSubProvider.
            /// </summary>
            public FIXMPFProvider(string provName) : base(provName)
            {
                XmlHelpers.InitDefaultProperties<FIXMPFProvider>(this);
            }

            //-----------------------------------------------------------------------
            // Class functions
            //-----------------------------------------------------------------------
            public override string GetClass()
            {
                // GetDefaultName returns the same string, so the class identifier and the default
                // name are both FIXMPF.
                return "FIXMPF";
            }

            public override string GetDescription()
            {
                return "Bloomberg FIX MPF";
            }

            public override string GetDefaultName()
            {
                return "FIXMPF";
            }

            /// <summary>
            /// This property has no DefaultValue attribute. New items get a bracketed placeholder
            /// from SetNewItemDefaults instead.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(10)]
            [Description("FIX Target CompID. FIX identifer for the server. Provided by Bloomberg.")]
            public string FIXTargetCompID { get; set; }

            [Category("Provider")]
            [PropertyOrder(11)]
            [Description("FIX Sender CompID. FIX identifier for the send. Provided by Bloomberg.")]
            public string FIXSenderCompID { get; set; }


            /// <summary>
            /// The default is 30 seconds. The value is saved with ToString and loaded with
            /// int.Parse, so non-numeric or out-of-range text in the file throws during load.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(12)]
            [DefaultValue(30)]
            [Description("FIX Heartbeat Interval (seconds). Provided by Bloomberg.")]
            public int FIXHeartbeatInterval { get; set; }

            public override bool FileBrowserConvertRelative()
            {
                return false;
            }

            [Category("Provider")]
            [PropertyOrder(20)]
            [Description("IP address for Bloomberg FIX MPF server on line #1.")]
            public string Line1Host { get; set; }

            [Category("Provider")]
            [PropertyOrder(21)]
            [Description("Port name/number for Bloomberg FIX MPF server on line #1.")]
            public string Line1Port { get; set; }

            /// <summary>
            /// The declared default is an empty string. EditorAttribute binds PGExternalFileEditor
            /// as the grid's UITypeEditor for this path.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(22)]
            [Description("PEM format file containing the certificate to use for TLS encryption / authentication on line 1. Provided by Bloomberg. (e.g. cert.pem)")]
            [DefaultValueAttribute("")]
            [EditorAttribute(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string Line1Certificate { get; set; }

            [Category("Provider")]
            [PropertyOrder(23)]
            [Description("PEM format file containing the private key to use for TLS on line 1. Provided by Bloomberg. (e.g. key.pem)")]
            [DefaultValueAttribute("")]
            [EditorAttribute(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string Line1PrivateKey { get; set; }

            [Category("Provider")]
            [PropertyOrder(24)]
            [Description("PEM format file containing the certificate chain necessary to authenticate Bloomberg certificates. Provided by Bloomberg. (e.g. CAcerts.pem) ")]
            [DefaultValueAttribute("")]
            [EditorAttribute(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string Line1CACertificates { get; set; }

            /// <summary>
            /// A single setting covers both lines. TLS_1_3 is its declared default and also the
            /// value the XML writer leaves out.
            /// </summary>
            [Category("Provider")]
            [PropertyOrderAttribute(26)]
            [Description]
#pragma warning disable 618
            [DefaultValueAttribute(ConfigModel.EMinimumTLSVersion.TLS_1_3)]
#pragma warning restore 618
            public ConfigModel.EMinimumTLSVersion MinimumTLSVersion { get; set; }

            [Category("Provider")]
            [PropertyOrder(30)]
            [Description("IP address for Bloomberg FIX MPF server on line #2.")]
            public string Line2Host { get; set; }

            [Category("Provider")]
            [PropertyOrderAttribute(31)]
            [Description("Port name/number for Bloomberg FIX MPF server on line #2.")]
            public string Line2Port { get; set; }

            [Category("Provider")]
            [PropertyOrder(32)]
            [Description("PEM format file containing the certificate to use for TLS encryption / authentication on line 2. Provided by Bloomberg. (e.g. cert.pem)")]
            [DefaultValueAttribute("")]
            [EditorAttribute(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string Line2Certificate { get; set; }

            [Category("Provider")]
            [PropertyOrder(33)]
            [Description("PEM format file containing the private key to use for TLS on line 2. Provided by Bloomberg. (e.g. key.pem)")]
            [DefaultValueAttribute("")]
            [EditorAttribute(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string Line2PrivateKey { get; set; }

            [Category("Provider")]
            [PropertyOrder(34)]
            [Description("PEM format file containing the certificate chain necessary to authenticate Bloomberg certificates. Provided by Bloomberg. (e.g. CAcerts.pem) ")]
            [DefaultValueAttribute("")]
            [EditorAttribute(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string Line2CACertificates { get; set; }

            /// <summary>
            /// Base defaults are applied first. The two identifiers then get placeholder text,
            /// which is saved as is unless the user replaces it.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();
                FIXTargetCompID = "<ENTER TARGET COMPID>";
                FIXSenderCompID = "<ENTER SENDER COMPID>";
            }

            //-----------------------------------------------------------------------
            // Shared XML funcs
            //-----------------------------------------------------------------------
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                // The heartbeat goes through ToString so that, like every other value passed to
                // WriteSetProp here, it is text.
                XmlHelpers.WriteSetProp(writer, "FIXTargetCompID", FIXTargetCompID);
                XmlHelpers.WriteSetProp(writer, "FIXSenderCompID", FIXSenderCompID);
                XmlHelpers.WriteSetProp(writer, "FIXHeartbeatInterval", FIXHeartbeatInterval.ToString());

                // The line attribute names start in lowercase, while the FIX names keep their
                // capitals. The reader's switch is case-sensitive, so changing a name on only one
                // side loses that value on reload.
                XmlHelpers.WriteSetProp(writer, "line1Host", Line1Host);
                XmlHelpers.WriteSetProp(writer, "line1Port", Line1Port);

                XmlHelpers.WriteSetProp(writer, "line1Certificate", Line1Certificate);
                XmlHelpers.WriteSetProp(writer, "line1PrivateKey", Line1PrivateKey);
                XmlHelpers.WriteSetProp(writer, "line1CACertificates", Line1CACertificates);

                // TLS_1_3 is left out of the file. On reload no minimumTLSVersion pair arrives,
                // and the property keeps whatever value it already had. Any other version is
                // written through IntEnumToString, bypassing WriteSetProp.
                if (MinimumTLSVersion != ConfigModel.EMinimumTLSVersion.TLS_1_3)
                {
                    writer.WriteAttributeString("minimumTLSVersion", XmlHelpers.IntEnumToString(MinimumTLSVersion));
                }

                XmlHelpers.WriteSetProp(writer, "line2Host", Line2Host);
                XmlHelpers.WriteSetProp(writer, "line2Port", Line2Port);

                XmlHelpers.WriteSetProp(writer, "line2Certificate", Line2Certificate);
                XmlHelpers.WriteSetProp(writer, "line2PrivateKey", Line2PrivateKey);
                XmlHelpers.WriteSetProp(writer, "line2CACertificates", Line2CACertificates);
            }

            protected override void OnReadXmlProvProp(string name, string value)
            {
                // Handles one name/value pair. A name with no matching case is ignored without
                // error.
                switch (name)
                {
                    case "FIXTargetCompID": FIXTargetCompID = value; break;
                    case "FIXSenderCompID": FIXSenderCompID = value; break;
                    // int.Parse throws FormatException or OverflowException on bad text, and the
                    // exception propagates out of this method.
                    case "FIXHeartbeatInterval":FIXHeartbeatInterval = int.Parse(value); break;

                    case "line1Host": Line1Host = value; break;
                    case "line1Port": Line1Port = value; break;
                    case "line1Certificate": Line1Certificate = value; break;
                    case "line1PrivateKey": Line1PrivateKey = value; break;
                    case "line1CACertificates": Line1CACertificates = value; break;
                    case "minimumTLSVersion":
                        // TLS_1_3 is passed to ParseIntEnum alongside the text. It is the same
                        // value the writer treats as the default.
                        MinimumTLSVersion = XmlHelpers.ParseIntEnum<ConfigModel.EMinimumTLSVersion>(value, ConfigModel.EMinimumTLSVersion.TLS_1_3);
                        break;

                    case "line2Host": Line2Host = value; break;
                    case "line2Port": Line2Port = value; break;

                    case "line2Certificate": Line2Certificate = value; break;
                    case "line2PrivateKey": Line2PrivateKey = value; break;
                    case "line2CACertificates": Line2CACertificates = value; break;

                }
            }
            /// <summary>
            /// The Sub and Pub hooks are empty. Nothing is written for them, and any pair passed to
            /// their readers is discarded.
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
