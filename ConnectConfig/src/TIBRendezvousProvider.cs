/*
 * Defines the configuration model for a TIB Rendezvous provider that both subscribes to and
 * publishes native RV field/value messages. Its settings fall into Provider, Subscription and
 * Publishing categories, and each category has a writer and a reader:
 * WriteXmlProvProps/OnReadXmlProvProp, WriteXmlSubProps/OnReadXmlSubProp and
 * WriteXmlPubProps/OnReadXmlPubProp. Each reader is given one attribute name and value at a time.
 * The constructor loads the helper defaults, and SetNewItemDefaults overrides two subscription
 * settings for newly created items. Publishing can reuse the main service, network and daemon, or
 * name its own.
 */
using System;
using System.Linq;
using System.Xml;
using System.ComponentModel;
using System.Drawing.Design;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        [TypeConverter(typeof(PropertySorter))]
        public class TIBRendezvousProvider : PubSubProvider
        {
            public override String GetTreeDescription()
            {
                return ("This is a {\\i TIB Rendezvous Provider} (class {\\b RV}), " +
                    "which uses the TIB/RV middleware and API to subscribe to and publish messages " +
                    "containing native RV self-describing data (field/value pairs)");
            }

            public TIBRendezvousProvider(String provName)
                : base(provName)
            {
                XmlHelpers.InitDefaultProperties(this);
            }

            public override String GetClass()
            {
                return "RV";
            }

            public override string GetDescription()
            {
                return "TIB Rendezvous (native RV messages)";
            }

            /// <summary>
            /// The member numbers are fixed because the mode is stored in XML as its integer, so
            /// SnapToInbox is written as "2". Changing the numbers would change what stored values
            /// mean.
            /// </summary>
            public enum ECacheSnapMode { Disable = 0, SnapToSubscription = 1, SnapToInbox = 2 };

            [Category("Provider"), PropertyOrder(10)]
            [Description("The RV service parameter")]
            public string Service { get; set; }

            [Category("Provider"), PropertyOrder(11)]
            [Description("The RV network parameter")]
            public string Network { get; set; }

            [Category("Provider"), PropertyOrder(12)]
            [Description("The RV daemon parameter")]
            public string Daemon { get; set; }

            [Category("Provider"), PropertyOrder(20)]
            [Description("Optional. The name (including path if required) of a Rendezvous field dictionary file, with lines in the format \"FieldId,FieldName\" by default (comma separator character may be changed with FieldDictionaryDelimiter setting).")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string FieldDictionaryFile { get; set; }
            /// <summary>
            /// Kept as a string and always written to XML, even when empty.
            /// </summary>
            [Category("Provider"), PropertyOrder(30)]
            [Description("Field dictionary delimiter character (default \",\")")]
            [DefaultValue(",")]
            public string FieldDictionaryDelimiter { get; set; }


            /// <summary>
            /// 0 means no limit. SetNewItemDefaults sets 8000 for new items, while items created
            /// without that call keep 0.
            /// </summary>
            [Category("Subscription"), PropertyOrder(10)]
            [Description("The maximum size (in bytes) supported for string fields. Fields longer than the size specified will be ignored (set to '0' for no size limit).")]
            [DefaultValue(0)]
            public int StringFieldSizeLimit { get; set; }

            [Category("Subscription"), PropertyOrder(20)]
            [Description("Specifies which SNAP mode to use when requesting initial values from an RVCache on establishing a new subscription. One of:\r\n" +
                "'Disable' - don't request initial values (RVCache not used)\r\n" +
                "'SnapToSubscription' - send an RVCache SNAP message to request initial values, with the snap response sent to the subscription subject. The response may be seen by other subscribers.\r\n" +
                "'SnapToInbox' - send an RVCache SNAP message, with the snap response sent to a private inbox")]
            [DefaultValue(ECacheSnapMode.Disable)]
            public ECacheSnapMode CacheSnapMode { get; set; } // 0==none, 1==subject, 2==inbox

            [Category("Subscription"), PropertyOrder(30)]
            [Description("Set to 'True' to use the date/time data-type to represent dates and times instead of strings")]
            [DefaultValue(false)]
            public bool UseDateTime { get; set; }

            /// <summary>
            /// Written to XML as clearOldFieldValues every time, as text from BoolToStr.
            /// </summary>
            [Category("Subscription"), PropertyOrder(40)]
            [Description("Clear values for old fields that are not updated by a received message")]
            [DefaultValue(false)]
            public bool ClearOldFieldValues { get; set; }

            [Category("Subscription"), PropertyOrder(500)]
            [Description("Filename of optional subscription field mapping dictionary (or empty if no mapping is required)")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string SubFieldMappingFile { get; set; }


            /// <summary>
            /// An empty value means the main Provider setting is used. Empty values are left out of
            /// the publishing XML, so reading a file without them keeps the "" default.
            /// </summary>
            [Category("Publishing"), PropertyOrder(10)]
            [Description("Specify a different RV service to use for publishing (if empty, uses the main Provider service)")]
            [DefaultValue("")]
            public String PubService { get; set; }

            [Category("Publishing"), PropertyOrder(11)]
            [Description("Specify a different RV network to use for publishing (if empty, uses the main Provider network)")]
            [DefaultValue("")]
            public String PubNetwork { get; set; }

            [Category("Publishing"), PropertyOrder(12)]
            [Description("Specify a different RV daemon to use for publishing (if empty, uses the main Provider daemon)")]
            [DefaultValue("")]
            public String PubDaemon { get; set; }

            [Category("Publishing"), PropertyOrder(20)]
            [Description("Publish fields by ID rather than name, when found in the field dictionary file")]
            [DefaultValue(true)]
            public bool UseFieldIds { get; set; }

            /// <summary>
            /// New items get an 8000-byte string limit and date/time values, unlike the
            /// DefaultValue attributes (0 and false). The base defaults are applied first and these
            /// two are set after them.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();
                StringFieldSizeLimit = 8000;
                UseDateTime = true;
            }

            // Writing/reading provider properties
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                // service, network and daemon are always written, and fieldDictFile goes through
                // WriteSetProp. The same attribute names are reused in the publishing section,
                // which is kept apart because OnReadXmlPubProp reads it.
                writer.WriteAttributeString("service", Service);
                writer.WriteAttributeString("network", Network);
                writer.WriteAttributeString("daemon", Daemon);
                XmlHelpers.WriteSetProp(writer, "fieldDictFile", FieldDictionaryFile);
                writer.WriteAttributeString("fieldDictDelimiter", FieldDictionaryDelimiter);
            }

            /// <summary>
            /// Unknown names are ignored, and each known name sets one property from the raw text.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                switch (name)
                {
                    case "service":
                        Service = value;
                        break;
                    case "network":
                        Network = value;
                        break;
                    case "daemon":
                        Daemon = value;
                        break;
                    case "fieldDictFile":
                        FieldDictionaryFile = value;
                        break;
                    case "fieldDictDelimiter":
                        FieldDictionaryDelimiter = value;
                        break;
                }
            }

            // Writing/reading subscription properties
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                // A limit of 0 (no limit) is passed through ZeroToEmptyString before WriteSetProp.
                // Other limits are written as decimal text, so 8000 becomes "8000".
                XmlHelpers.WriteSetProp(writer, "stringFieldSizeLimit", XmlHelpers.ZeroToEmptyString(StringFieldSizeLimit.ToString()));
                // The enum is cast to its integer, so SnapToSubscription is written as "1".
                writer.WriteAttributeString("cacheSnap", ((Int32)CacheSnapMode).ToString());
                writer.WriteAttributeString("useDateTime", XmlHelpers.BoolToStr(UseDateTime));
                writer.WriteAttributeString("clearOldFieldValues", XmlHelpers.BoolToStr(ClearOldFieldValues));
                XmlHelpers.WriteSetProp(writer, "fieldMappingFile", SubFieldMappingFile);
            }

            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    case "stringFieldSizeLimit":
                        // Int32.Parse throws on text that is not a whole number within Int32
                        // range.
                        StringFieldSizeLimit = Int32.Parse(value);
                        break;
                    case "cacheSnap":
                        // The parsed integer is cast straight to the enum. C# allows a value that
                        // names no member, so "5" gives mode 5 with no error.
                        CacheSnapMode = (ECacheSnapMode)Int32.Parse(value);
                        break;
                    case "useDateTime":
                        UseDateTime = XmlHelpers.StrToBool(value);
                        break;
                    case "clearOldFieldValues":
                        ClearOldFieldValues = XmlHelpers.StrToBool(value);
                        break;
                    case "fieldMappingFile":
                        SubFieldMappingFile = value;
                        break;
                }
            }
            
            // Writing/reading publishing properties (main publishing list)
            protected override void WriteXmlPubProps(XmlWriter writer)
            {
                // Each override is written only when non-empty, so an empty value (meaning use the
                // main Provider setting) leaves no attribute. useIds is always written.
                if (PubService.Length > 0) { writer.WriteAttributeString("service", PubService); }
                if (PubNetwork.Length > 0) { writer.WriteAttributeString("network", PubNetwork); }
                if (PubDaemon.Length > 0) { writer.WriteAttributeString("daemon", PubDaemon); }
                writer.WriteAttributeString("useIds", XmlHelpers.BoolToStr(UseFieldIds));
            }

            /// <summary>
            /// Reads the publishing section. Here the service, network and daemon names set the
            /// Pub* overrides, not the provider settings that OnReadXmlProvProp reads.
            /// </summary>
            protected override void OnReadXmlPubProp(string name, string value)
            {
                switch (name)
                {
                    case "service":
                        PubService = value;
                        break;
                    case "network":
                        PubNetwork = value;
                        break;
                    case "daemon":
                        PubDaemon = value;
                        break;
                    case "useIds":
                        // UseFieldIds defaults to true, so a publishing section without useIds
                        // keeps it true.
                        UseFieldIds = XmlHelpers.StrToBool(value);
                        break;
                }
            }

        }
    }
}
