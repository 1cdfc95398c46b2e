/*
 * Describes a TIB Rendezvous subscription provider whose messages carry Google Protocol Buffers:
 * its class name, its display texts, and the property-grid settings for connecting to RV and
 * decoding each message. Decoding is set up through three names: the directory of .proto files,
 * the field holding the message class, and the opaque field holding the encoded buffer.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        [TypeConverter(typeof(PropertySorter))]
        public partial class RVProtoBufProvider : SubProvider
        {
            public override String GetTreeDescription()
            {
                return ("This is a {\\i TIB Rendezvous Google Protocol Buffer Provider} (class {\\b RV-protobuf}), " +
                    "which uses the TIB/RV middleware and API to subscribe to messages containing Google Protocol Buffers");
            }

            public RVProtoBufProvider(String provName)
                : base(provName)
            {
                // Applied in the constructor so each new instance starts from the helper's
                // defaults.
                XmlHelpers.InitDefaultProperties(this);
            }

            public override String GetClass()
            {
                return "RV-protobuf";
            }

            public override string GetDescription()
            {
                return "TIB Rendezvous (Google Protocol Buffer)";
            }
            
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
            [Description("Path (absolute, or relative from installed directory) to .proto files used to decode Google Protocol Buffers")]
            [DefaultValue("protos")]
            public string ProtoDirectory { get; set; }

            [Category("Provider"), PropertyOrder(30)]
            [Description("Name of the string-type field containing the message class for each message (needed to decode the Protocol Buffer)")]
            [DefaultValue("CLASS")]
            public string ClassField { get; set; }

            /// <summary>
            /// Stored as a string, so an ID is entered as text and is not checked as a number here.
            /// </summary>
            [Category("Provider"), PropertyOrder(31)]
            [Description("ID of the class field, to use an un-named class field (identified by ID). This overrides ClassField.")]
            public string ClassFieldId { get; set; }

            /// <summary>
            /// The class field names the Protocol Buffer message type and this field carries its
            /// encoded bytes, so both are needed to decode one message.
            /// </summary>
            [Category("Provider"), PropertyOrder(40)]
            [Description("Name of the opaque-type field containing the Protocol Buffer")]
            [DefaultValue("DATA")]
            public string DataField { get; set; }
        }
    }
}
