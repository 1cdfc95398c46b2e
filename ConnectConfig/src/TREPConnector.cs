/*
 * Defines the TREP OMM connector tree entry: cache and group names, RSSL connection, dictionary
 * files, TLS files and subject name mapping, edited in the property grid and saved as attributes
 * of one Properties element. The constructor applies the declared defaults, SetNewItemDefaults
 * swaps three names for placeholders, and WriteXml and ReadXml convert the properties to and from
 * XML. Several attributes are written only when set, and reading leaves a property unchanged when
 * its attribute is absent, so those defaults survive a save and load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;

namespace ConnectConfig
{
    public partial class ConfigModel
    {
        [TypeConverter(typeof(PropertySorter))]
        public class TREPConnector : TreeEntry
        {
            /// <summary>
            /// Saved by member name with ToString, e.g. "LongRecordName", and read back with
            /// ParseEnum, so renaming a member changes the text written to files.
            /// </summary>
            public enum ENameMappingMode { None, OMMProvider, RecordNameOnly, LongRecordName };

            public override string GetTreeDescription() { return "TREP OMM Connector"; }

            [Description("Connect Subscription Data Cache (Provider) name")]
            [DefaultValue(""), PropertyOrder(10)]
            public string SubCacheName { get; set; }

            [Description("Connect Publishing Data Cache (Provider) name")]
            [DefaultValue(""), PropertyOrder(11)]
            public string PubCacheName { get; set; }

            [Description("Subscription Group name")]
            [DefaultValue(""), PropertyOrder(12)]
            public string SubGroupName { get; set; }

            [Description("Publishing Group name")]
            [DefaultValue(""), PropertyOrder(13)]
            public string PubGroupName { get; set; }

            /// <summary>
            /// Kept as a string, so the service is written exactly as entered with no numeric
            /// check.
            /// </summary>
            [Description("RSSL Service (default 14002)")]
            [DefaultValue("14002"), PropertyOrder(20)]
            public string RSSLService { get; set; }

            [Description("RSSL Network")]
            [DefaultValue(""), PropertyOrder(30)]
            public string RSSLNetwork { get; set; }

            /// <summary>
            /// 0 stands for unset: WriteXml writes this attribute only for values above 0.
            /// </summary>
            [Description("Shared Decode Buffer size")]
            [DefaultValue(0), PropertyOrder(40)]
            public int SharedDecodeBufferSize { get; set; }

            [Description("TREP Service Name")]
            [DefaultValue(""), PropertyOrder(50)]
            public string ServiceName { get; set; }

            /// <summary>
            /// 0 stands for unset: serviceId is written only when non-zero.
            /// </summary>
            [Description("TREP Service ID")]
            [DefaultValue(0), PropertyOrder(55)]
            public int ServiceId { get; set; }

            [Description("RDM Field Dictionary File")]
            [DefaultValue("RDMFieldDictionary"), PropertyOrder(60)]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string FieldDictionaryFile { get; set; }

            [Description("Enumeration Dictionary File")]
            [DefaultValue("enumtype.def"), PropertyOrder(70)]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string EnumDictionaryFile { get; set; }

            public override bool FileBrowserConvertRelative()
            {
                return false;
            }

            [Description("Enable TLS encryption by specifying a pem file containing a TLS certificate. TLSPrivateKey must also be set.")]
            [DefaultValue(""), PropertyOrder(72)]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string TLSCertificate { get; set; }

            [Description("Enable TLS encryption by specifying a pem file containing a corresponding private key to the TLS certificate specified in TLSCertificate")]
            [DefaultValue(""), PropertyOrder(73)]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string TLSPrivateKey { get; set; }

            /// <summary>
            /// Given as a type and a string, which DefaultValueAttribute converts to the bool
            /// false.
            /// </summary>
            [Description("Enable RSSL protocol tracing. This should only be enabled for diagnostics purposes and will have a severe impact on performance.")]
            [DefaultValue(typeof(bool), "false"), PropertyOrder(80), Advanced]
            public bool EnableRSSLTraceFile { get; set; }

            [Description("Determines how subject names (SERVICE.SECTOR.RECORD.EXCH, SERVICE.RECORD.EXCH, RECORD[.EXCH]) are mapped to provider record names :\r\n'None' - No mapping takes place, subject are used 'as-is' for record names\r\n'OMMProvider' - for use with the OMM Provider. Record name is mapped to SERVICE|RECORD[.EXCH]\r\n'RecordNameOnly' - for general purpose use. Record name is mapped to RECORD[.EXCH]\r\n" +
                "'LongRecordName' - Record name is mapped to SERVICE.SECTOR.RECORD[.EXCH]. If SERVICE is not specified in the subject NameMappingDefaultService parameter is used. If SECTOR is not specified in subject 'ANY' is used.")]
            [DefaultValue(ENameMappingMode.None), PropertyOrder(90)]
            public ENameMappingMode NameMappingMode { get; set; }

            [Description("Default service name to use when NameMappingMode is set to LongRecordName and mapped subject does not specify SERVICE.")]
            [DefaultValue(""), PropertyOrder(100)]
            public string NameMappingDefaultService { get; set; }

            /// <summary>
            /// Applies the declared defaults, e.g. RSSLService "14002" and FieldDictionaryFile
            /// "RDMFieldDictionary".
            /// </summary>
            public TREPConnector()
                : base("TREPConnector", 200)
            {
                XmlHelpers.InitDefaultProperties<TREPConnector>(this);
            }

            /// <summary>
            /// Replaces the empty defaults of both cache names and the service name with
            /// placeholder text; the group names and all other properties keep their defaults.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                SubCacheName = "CONFIGURE_CACHE_NAME";
                PubCacheName = "CONFIGURE_CACHE_NAME";
                ServiceName = "CONFIGURE_SERVICE_NAME";
            }

            /// <summary>
            /// Attribute order here differs from PropertyOrder (RSSLNetwork before RSSLService),
            /// which has no effect because ReadXml matches by name.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteStartElement("Properties");
                writer.WriteAttributeString("subCacheName", this.SubCacheName);
                writer.WriteAttributeString("pubCacheName", this.PubCacheName);
                writer.WriteAttributeString("subGroupName", this.SubGroupName);
                writer.WriteAttributeString("pubGroupName", this.PubGroupName);
                writer.WriteAttributeString("RSSLNetwork", this.RSSLNetwork);
                writer.WriteAttributeString("RSSLService", this.RSSLService);
                // A size of 0 or less is left out, so -1 is written as nothing and reads back as
                // the constructor's 0.
                if (SharedDecodeBufferSize > 0)
                    writer.WriteAttributeString("sharedDecodeBufferSize", this.SharedDecodeBufferSize.ToString());
                writer.WriteAttributeString("serviceName", this.ServiceName);
                // A ServiceId of 0 is left out, while negative values are written.
                if (ServiceId != 0)
                    writer.WriteAttributeString("serviceId", this.ServiceId.ToString());
                writer.WriteAttributeString("fieldDictionaryFile", this.FieldDictionaryFile);
                writer.WriteAttributeString("enumDictionaryFile", this.EnumDictionaryFile);
                // Both attributes are written together when either is set, e.g. a certificate
                // "server.pem" with no key also writes TLSPrivateKey=""; with both empty neither
                // appears.
                if (this.TLSCertificate.Length > 0 || this.TLSPrivateKey.Length > 0)
                {
                    writer.WriteAttributeString("TLSCertificate", this.TLSCertificate);
                    writer.WriteAttributeString("TLSPrivateKey", this.TLSPrivateKey);
                }
                writer.WriteAttributeString("enableRSSLTraceFile", XmlHelpers.BoolToStr(this.EnableRSSLTraceFile));
                // For example OMMProvider is written as "OMMProvider".
                writer.WriteAttributeString("nameMappingMode", this.NameMappingMode.ToString());
                writer.WriteAttributeString("nameMappingDefaultService", this.NameMappingDefaultService);

                writer.WriteEndElement();
            }

            /// <summary>
            /// Does nothing when readEnd is false on entry. Otherwise reads children up to the end
            /// tag carrying the starting name, handles only Properties, skips the content of any
            /// other child and sets readEnd to false once the end tag is consumed.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                if (readEnd)
                {
                    string endTag = reader.Name;

                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == endTag)
                        {
                            readEnd = false;    /* end element read */
                            return;
                        }
                        else if (reader.NodeType == XmlNodeType.Element)
                        {
                            // False for an empty element, which needs no skip.
                            bool thisReadEnd = !reader.IsEmptyElement;
                            switch (reader.Name)
                            {
                                case "Properties":
                                    // Each attribute is looked up by its exact name; unmatched
                                    // names are ignored and all properties keep their current
                                    // values.
                                    for (int i = 0; i < reader.AttributeCount; i++)
                                    {
                                        reader.MoveToAttribute(i);

                                        switch (reader.Name)
                                        {
                                            case "subCacheName":
                                                this.SubCacheName = reader.Value;
                                                break;
                                            case "pubCacheName":
                                                this.PubCacheName = reader.Value;
                                                break;
                                            case "subGroupName":
                                                this.SubGroupName = reader.Value;
                                                break;
                                            case "pubGroupName":
                                                this.PubGroupName = reader.Value;
                                                break;
                                            case "RSSLNetwork":
                                                this.RSSLNetwork = reader.Value;
                                                break;
                                            case "RSSLService":
                                                this.RSSLService = reader.Value;
                                                break;
                                            case "sharedDecodeBufferSize":
                                                // Int32.Parse throws FormatException or
                                                // OverflowException for text such as "64K" or
                                                // "99999999999", leaving later attributes unread.
                                                this.SharedDecodeBufferSize = Int32.Parse(reader.Value);
                                                break;
                                            case "serviceName":
                                                this.ServiceName = reader.Value;
                                                break;
                                            case "serviceId":
                                                this.ServiceId = Int32.Parse(reader.Value);
                                                break;
                                            case "fieldDictionaryFile":
                                                this.FieldDictionaryFile = reader.Value;
                                                break;
                                            case "enumDictionaryFile":
                                                this.EnumDictionaryFile = reader.Value;
                                                break;
                                            case "TLSCertificate":
                                                this.TLSCertificate = reader.Value;
                                                break;
                                            case "TLSPrivateKey":
                                                this.TLSPrivateKey = reader.Value;
                                                break;
                                            case "enableRSSLTraceFile":
                                                this.EnableRSSLTraceFile = XmlHelpers.StrToBool(reader.Value);
                                                break;
                                            case "nameMappingMode":
                                                this.NameMappingMode = XmlHelpers.ParseEnum<ENameMappingMode>(reader.Value);
                                                break;
                                            case "nameMappingDefaultService":
                                                this.NameMappingDefaultService = reader.Value;
                                                break;
                                        }
                                    }
                                    // Moves back from the attributes so SkipToEndElement below
                                    // applies to the Properties element.
                                    reader.MoveToElement();
                                    break;
                            }

                            if (thisReadEnd)
                            {
                                XmlHelpers.SkipToEndElement(reader);
                            }
                        }
                    }
                }
            }
        }
    }
}
