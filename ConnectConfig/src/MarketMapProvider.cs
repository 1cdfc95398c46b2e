/*
 * Describes the settings of a provider that connects to hosts over the InfoLink TPI protocol, and
 * saves them as XML attributes. Each property carries ComponentModel attributes that a property
 * grid uses to group, order, describe and edit it. The SubProvider base drives XML through two
 * pairs of overrides: WriteXmlProvProps with OnReadXmlProvProp for the provider section, and
 * WriteXmlSubProps with OnReadXmlSubProp for the subscription section. Each reader must match the
 * attribute names its writer emits, or that setting will not round-trip. CanBeAdded returns false,
 * and SetNewItemDefaults gives new items placeholder host and login values.
 */
using System.Xml;
using System.ComponentModel;
using System.Drawing.Design;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        [TypeConverter(typeof(PropertySorter))] // from PropertySorter.cs
        public class MarketMapProvider : SubProvider
        {
            [Category("Provider"), PropertyOrder(10)]
            [Description("Comma-separated list of hosts to attempt connection to")]
            public string Hosts
            {
                get;
                set;
            }

            /// <summary>
            /// The Type-plus-string form converts "4808" to a ushort, so the grid's default
            /// compares equal to Port's boxed ushort value, which a plain int 4808 would not.
            /// DefaultValueAttribute only tells the grid what counts as the default; it does not
            /// assign the property.
            /// </summary>
            [Category("Provider"), PropertyOrder(11)]
            [DefaultValue(typeof(ushort), "4808")]
            [Description("Port on which to connect (usually '4808')")]
            public ushort Port
            {
                get;
                set;
            }

            [Category("Provider"), PropertyOrder(20)]
            [Description("User name for the login request")]
            public string UserName
            {
                get;
                set;
            }

            [Category("Provider"), PropertyOrder(21)]
            [Description("Group for the login request")]
            public string Group
            {
                get;
                set;
            }

            /// <summary>
            /// PasswordPropertyText only masks the value in the grid; WriteXmlProvProps still
            /// writes the text to the "password" attribute.
            /// </summary>
            [Category("Provider"), PropertyOrder(22)]
            [PasswordPropertyText(true)]
            [Description("Password for the login request")]
            public string Password
            {
                get;
                set;
            }

            [Category("Provider"), PropertyOrder(30)]
            [Description("Optional product ID for the Infotec Smart permissioning system")]
            public string ProductId
            {
                get;
                set;
            }

            [Category("Provider"), PropertyOrder(40)]
            [DefaultValue(120)]
            [Description("Frequency at which to expect 'keep alive' messages from server. The connection is re-established if no messages are received for significantly longer than the keep alive period.")]
            public int KeepAlivePeriodSecs
            {
                get;
                set;
            }

            /// <summary>
            /// The Editor attribute makes the grid use PGExternalFileEditor for this value;
            /// FieldTypesFile and SubFieldMappingFile use the same editor.
            /// </summary>
            [Category("Provider"), PropertyOrder(50)]
            [DefaultValue("InfoLinkFields.csv")]
            [Description("The name (including path if required) of the InfoLink field dictionary CSV file")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string FieldDictionaryFile
            {
                get;
                set;
            }

            [Category("Provider"), PropertyOrder(51)]
            [DefaultValue("InfoLinkFieldTypes.csv")]
            [Description("The name (including path if required) of the InfoLink field type CSV file")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string FieldTypesFile
            {
                get;
                set;
            }

            //
            // Subscription Properties
            //

            [Category("Subscription"), PropertyOrder(10)]
            [DefaultValue("")]
            [Description("Optional list of fields separated with a semi-colon, used to limit the fields that are returned for all requests to those specified")]
            public string FieldList
            {
                get;
                set;
            }

            [Category("Subscription"), PropertyOrder(20)]
            [DefaultValue("")]
            [Description("Frequency at which to refresh failed (not available) subscriptions, specified as a number and a unit (H/M/S), e.g. '10M' for every 10 minutes")]
            public string RefreshNotAvailable
            {
                get;
                set;
            }

            [Category("Subscription"), PropertyOrder(500)]
            [Description("Filename of optional subscription field mapping dictionary (or empty if no mapping is required)")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string SubFieldMappingFile
            {
                get;
                set;
            }

            public override bool
            CanBeAdded()
            {
                return false; // Disable adding this - it's not a product
            }

            public override string
            GetTreeDescription()
            {
                return @"This is a {\i Sungard MarketMap Provider} (class {\b MarketMap}), which connects to Sungard using the InfoLink TPI Protocol";
            }

            public
            MarketMapProvider(string provName) : base(provName)
            {
                // Runs in the constructor after the SubProvider base constructor has taken
                // provName, so it works on a fully constructed object before any other member is
                // called.
                XmlHelpers.InitDefaultProperties(this);
            }

            public override string
            GetClass()
            {
                return "MarketMap";
            }

            public override string
            GetDescription()
            {
                return "SunGard MarketMap (InfoLinkTPI)";
            }

            protected override void
            WriteXmlProvProps(XmlWriter writer)
            {
                // Hosts, port, login fields and keep-alive are written with WriteAttributeString
                // on every call, while productId and the two file names go through
                // XmlHelpers.WriteSetProp. The names used here, such as "fieldDictFile" for
                // FieldDictionaryFile, are the keys OnReadXmlProvProp matches.
                writer.WriteAttributeString("hosts", Hosts);
                // Port is a ushort, so this writes a decimal from 0 to 65535, for example "4808".
                writer.WriteAttributeString("port", Port.ToString());
                writer.WriteAttributeString("userName", UserName);
                writer.WriteAttributeString("group", Group);
                writer.WriteAttributeString("password", Password);
                XmlHelpers.WriteSetProp(writer, "productId", ProductId);
                writer.WriteAttributeString("keepAlivePeriodSecs", KeepAlivePeriodSecs.ToString());
                XmlHelpers.WriteSetProp(writer, "fieldDictFile", FieldDictionaryFile);
                XmlHelpers.WriteSetProp(writer, "fieldTypesFile", FieldTypesFile);
            }

            protected override void OnReadXmlProvProp(string name, string value)
            {
                // Called once per attribute name. A name with no case, including any unknown
                // attribute, falls through the switch and changes no property.
                switch (name)
                {
                    case "hosts": Hosts = value; break;
                    // ushort.Parse throws on text outside 0..65535, for example "70000" raises
                    // OverflowException, and on empty or non-numeric text it raises
                    // FormatException.
                    case "port": Port = ushort.Parse(value); break;
                    case "userName": UserName = value; break;
                    case "group": Group = value; break;
                    case "password": Password = value; break;
                    case "productId": ProductId = value; break;
                    // int.Parse reads back the decimal written by KeepAlivePeriodSecs.ToString,
                    // for example "120"; non-numeric text throws.
                    case "keepAlivePeriodSecs": KeepAlivePeriodSecs = int.Parse(value); break;
                    case "fieldDictFile": FieldDictionaryFile = value; break;
                    case "fieldTypesFile": FieldTypesFile = value; break;
                }
            }

            protected override void
            WriteXmlSubProps(XmlWriter writer)
            {
                // fids and refreshNotAvailable are written on every call with their current text,
                // while the mapping file goes through WriteSetProp. OnReadXmlSubProp reads back
                // the same three keys.
                writer.WriteAttributeString("fids", FieldList);
                writer.WriteAttributeString("refreshNotAvailable", RefreshNotAvailable);
                XmlHelpers.WriteSetProp(writer, "fieldMappingFile", SubFieldMappingFile);
            }

            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    case "fids": FieldList = value; break;
                    case "refreshNotAvailable": RefreshNotAvailable = value; break;
                    case "fieldMappingFile": SubFieldMappingFile = value; break;
                }
            }

            public override void
            SetNewItemDefaults()
            {
                // The base call runs first, so the assignments below win over anything it sets for
                // these three properties. A new item then shows visible placeholder text instead
                // of empty host and login fields.
                base.SetNewItemDefaults();

                Hosts = "CONFIGURE_HOSTS";
                UserName = "CONFIGURE_USER";
                Group = "CONFIGURE_GROUP";
            }
        }
    }
} // namespace ConnectConfig
