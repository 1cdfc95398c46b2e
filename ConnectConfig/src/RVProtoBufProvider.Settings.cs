/*
 * Adds further settings to the partial RVProtoBufProvider class and maps them to XML.
 * WriteXmlProvProps writes the RV connection values (service, network, daemon, protoDir) on every
 * call, and routes the optional class, data and file settings through XmlHelpers.WriteSetProp.
 * OnReadXmlProvProp maps the same attribute names back to properties. The subscription section
 * stores the cache snap mode as a number, plus an optional field mapping file.
 */
using System.Xml;
using System.ComponentModel;
using System.Drawing.Design;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        public partial class RVProtoBufProvider : SubProvider
        {
            /// <summary>
            /// Although the text says this overrides DataField, both are stored separately.
            /// WriteXmlProvProps emits dataField and dataFieldId side by side, leaving the choice
            /// to whatever reads the XML.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(41)]
            [Description("ID of the data field, to use an un-named data field (identified by ID). This overrides DataField.")]
            public string DataFieldId { get; set; }

            [Category("Provider")]
            [PropertyOrder(50)]
            [Description("Message class to use when no ClassField is present in the message")]
            public string DefaultClass { get; set; }

            /// <summary>
            /// Held as a single string; nothing here splits, trims or reorders the list, so the
            /// order typed is the order saved.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(60)]
            [Description("Comma-separated list of .proto files to pre-load before loading the remaining files, in order to resolve dependencies in later files. The files will be loaded in the order listed.")]
            public string PreloadProtoFiles { get; set; }

            [Category("Provider")]
            [PropertyOrder(70)]
            [Description("The name (including path if required) of a Class Dictionary file, with lines in the format \"classId,className\", allowing the class field to be populated with a numeric ID identifying a full Google Protocol Buffer class determined from this file")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string ClassDictionaryFile { get; set; }

            /// <summary>
            /// Member order fixes the numeric values Disable=0, SnapToSubscription=1 and
            /// SnapToInbox=2. Those numbers are what the XML stores, so reordering or inserting
            /// members would change the meaning of saved files.
            /// </summary>
            public enum ECacheSnapMode {  Disable, SnapToSubscription, SnapToInbox };
            [Category("Subscription"), PropertyOrder(10)]
            [Description("Specifies which SNAP mode to use when requesting initial values from an RVCache on establishing a new subscription. One of:\r\n'Disable' - don't request initial values (RVCache not used)\r\n'SnapToSubscription' - send an RVCache SNAP message to request initial values, with the snap response sent to the subscription subject. The response may be seen by other subscribers.\r\n'SnapToInbox' - send an RVCache SNAP message, with the snap response sent to a private inbox")]
            [DefaultValue(ECacheSnapMode.Disable)]
            public ECacheSnapMode CacheSnapMode { get; set; }

            [Category("Subscription"), PropertyOrder(500)]
            [Description("Filename of optional subscription field mapping dictionary (or empty if no mapping is required)")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string SubFieldMappingFile { get; set; }

            /// <summary>
            /// Each key written here must match a case in OnReadXmlProvProp; for example,
            /// ProtoDirectory travels as "protoDir" and ClassDictionaryFile as "classDictFile".
            /// </summary>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                writer.WriteAttributeString("service", Service);
                writer.WriteAttributeString("network", Network);
                writer.WriteAttributeString("daemon", Daemon);
                writer.WriteAttributeString("protoDir", ProtoDirectory);
                XmlHelpers.WriteSetProp(writer, "classField", ClassField);
                XmlHelpers.WriteSetProp(writer, "classFieldId", ClassFieldId);
                XmlHelpers.WriteSetProp(writer, "dataField", DataField);
                XmlHelpers.WriteSetProp(writer, "dataFieldId", DataFieldId);
                XmlHelpers.WriteSetProp(writer, "defaultClass", DefaultClass);
                XmlHelpers.WriteSetProp(writer, "preloadProtoFiles", PreloadProtoFiles);
                XmlHelpers.WriteSetProp(writer, "classDictFile", ClassDictionaryFile);
            }

            protected override void OnReadXmlProvProp(string name, string value)
            {
                // A name with no case is ignored, and the matching property keeps its previous
                // value.
                switch (name)
                {
                    case "service": Service = value; break;
                    case "network": Network = value; break;
                    case "daemon": Daemon = value; break;
                    case "protoDir": ProtoDirectory = value; break;
                    case "classField": ClassField = value; break;
                    case "classFieldId": ClassFieldId = value; break;
                    case "dataField": DataField = value; break;
                    case "dataFieldId": DataFieldId = value; break;
                    case "defaultClass": DefaultClass = value; break;
                    case "preloadProtoFiles": PreloadProtoFiles = value; break;
                    case "classDictFile": ClassDictionaryFile = value; break;
                }
            }

            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                // The "D" format writes the enum's integer rather than its name, so SnapToInbox
                // becomes "2". Saved XML therefore survives renaming members but not reordering
                // them.
                writer.WriteAttributeString("cacheSnap", CacheSnapMode.ToString("D"));
                XmlHelpers.WriteSetProp(writer, "fieldMappingFile", SubFieldMappingFile);
            }

            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    // int.Parse throws on non-numeric text such as "SnapToInbox". The cast accepts
                    // any integer without checking it against the declared members.
                    case "cacheSnap": CacheSnapMode = (ECacheSnapMode)int.Parse(value); break;
                    case "fieldMappingFile": SubFieldMappingFile = value; break;
                }
            }
        }
    }
} // namespace ConnectConfig
