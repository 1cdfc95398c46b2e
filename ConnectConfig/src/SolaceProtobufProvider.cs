/*
 * Models a Solace provider whose messages carry Google Protocol Buffers. It exposes session,
 * cache, proto-loading and list-subscription settings in a property grid and converts them to and
 * from XML attributes. Provider settings are written by WriteXmlProvProps and read back one
 * attribute at a time by OnReadXmlProvProp; subscription settings use WriteXmlSubProps and
 * OnReadXmlSubProp the same way. Some attributes are written unconditionally with
 * WriteAttributeString, others through XmlHelpers.WriteSetProp, and several integers pass through
 * XmlHelpers.ZeroToEmptyString first. Each reader switch must list the same attribute names as its
 * writer for a value to survive a save and reload.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ConnectConfigLib;
using System.ComponentModel;
using System.Drawing.Design;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        public partial class SolaceProtobufProvider : SubProvider
        {
            #region Provider Properties

            [Category("Provider")]
            [PropertyOrder(12)]
            [Description("The Solace Appliance message VPN")]
            public string VPN { get; set; }

            /// <summary>
            /// Stored and written to XML exactly as entered. Nothing in this class replaces
            /// %IP_ADDRESS% in the value.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(13)]
            [Description("The Solace Appliance session authentication password.\r\nIf the password contains '%IP_ADDRESS%', this will be replaced with the local IP address.")]
            [PasswordPropertyText(true)]
            public string Password { get; set; }

            [Category("Provider")]
            [PropertyOrder(14)]
            [Description("To establish a cache session and issue cache requests with SolCache (rather than subscribing directly to the Solace Appliance), populate CacheName with the identifier of the Distributed Cache to send cache requests to")]
            public string CacheName { get; set; }



            /// <summary>
            /// Written directly with WriteAttributeString and read with int.Parse, so the
            /// retry-indefinitely value -1 is saved as "-1" and parsed back to -1.
            /// </summary>
            [Category("Provider")]
            [Advanced]
            [DefaultValue(3)]
            [PropertyOrder(20)]
            [Description("Number of times to attempt initial connection to Solace Appliance. Set to -1 to retry indefinitely.")]
            public int SessionConnectRetries { get; set; }

            /// <summary>
            /// Defaults to -1, unlike SessionConnectRetries, which defaults to 3. It is saved and
            /// parsed the same way as that property.
            /// </summary>
            [Category("Provider")]
            [Advanced]
            [DefaultValue(-1)]
            [PropertyOrder(21)]
            [Description("Number of times to attempt reconnection to Solace Appliance after connection failure. Set to -1 to retry indefinitely.")]
            public int SessionReconnectRetries { get; set; }


            /// <summary>
            /// A string rather than an int, so empty stays distinct from 0. It goes through
            /// WriteSetProp and is read back verbatim, and nothing here enforces the 0 to 9 range.
            /// </summary>
            [Category("Provider")]
            [Advanced]
            [PropertyOrder(25)]
            [Description("The channel compression level for the session (0 for no compression, or 1 to 9 where 1 is least compression and fastest data throughput and 9 is most compression and slowest data throughput). Uses the API default if left empty.")]
            public string CompressionLevel { get; set; }

            /// <summary>
            /// Before WriteSetProp, the string form of this int passes through
            /// XmlHelpers.ZeroToEmptyString. On reading, int.Parse is applied to whatever text
            /// arrives.
            /// </summary>
            [Category("Provider")]
            [Advanced]
            [DefaultValue(0)]
            [PropertyOrder(30)]
            [Description("The keep-alive interval (in milliseconds). Uses the API default if set to 0.")]
            public int KeepAliveIntervalms { get; set; }

            [Category("Provider")]
            [Advanced]
            [DefaultValue(0)]
            [PropertyOrder(31)]
            [Description("The maximum number of keep-alives to send without receiving a response. Uses the API default if set to 0.")]
            public int KeepAliveIntervalLimit { get; set; }

            /// <summary>
            /// Its XML attribute name is depermInds, not the property name. WriteXmlProvProps and
            /// OnReadXmlProvProp both use that short name.
            /// </summary>
            [Category("Provider")]
            [DefaultValue(true)]
            [PropertyOrder(40)]
            [Description("Set to 'True' to process username and subscription de-permissioned indication messages on #p2p/.../LOG")]
            public bool ProcessDepermIndications { get; set; }

            /// <summary>
            /// Always written as a boolean attribute, so the default of true is saved explicitly
            /// rather than omitted.
            /// </summary>
            [Category("Provider")]
            [DefaultValue(true)]
            [PropertyOrder(45)]
            [Description("Set to 'True' to generate a Session Client Name in the format \"hostname/process ID/GUID\" (default) or 'False' to leave this to be generated automatically by the Solace API")]
            public bool GenerateSessionClientName { get; set; }


            /// <summary>
            /// Written unconditionally with WriteAttributeString, even when empty.
            /// PreloadProtoFiles and ClassDictionaryFile go through WriteSetProp instead.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(100)]
            [DefaultValue("protos")]
            [Description("Path (absolute, or relative from installed directory) to .proto files used to decode Google Protocol Buffers")]
            public string ProtoDirectory { get; set; }

            /// <summary>
            /// Kept as one comma-separated string. This class neither splits it nor checks that the
            /// listed files exist.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(110)]
            [Description("Comma-separated list of .proto files to pre-load before loading the remaining files, in order to resolve dependencies in later files. The files will be loaded in the order listed.")]
            public string PreloadProtoFiles { get; set; }
            
            /// <summary>
            /// The grid opens PGExternalFileEditor to pick this file. The value is stored under the
            /// attribute name classDictFile.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(120)]
            [Description("The name (including path if required) of a Class Dictionary file, with lines in the format \"classId,className\", allowing the class field to be populated with a numeric ID identifying a full Google Protocol Buffer class determined from this file")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string ClassDictionaryFile { get; set; }

            #endregion

            #region Subscription Properties

            /// <summary>
            /// Always written as readMsgType, whether true or false.
            /// </summary>
            [Category("Subscription")]
            [DefaultValue(false)]
            [PropertyOrder(10)]
            [Description("Set to 'True' to read the message type from the message userdata. Supported values are (INIT)IAL, (UPDA)TE, DROP and (STAL)E. Strings are null-terminated ASCII. Matching is done on only the first 4 bytes (characters) for speed.")]
            public bool ReadMessageType { get; set; }

            /// <summary>
            /// Free text such as "10M". It is written via WriteSetProp and read back verbatim, so
            /// the number-and-unit format is not checked here.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(20)]
            [Description("Frequency at which to refresh list subscriptions, specified as a number and a unit (H/M/S), e.g. '10M' for every 10 minutes (Solace list requests are non-updating snapshots)")]
            public string RefreshLists { get; set; }

            /// <summary>
            /// 0 means no limit. Unlike the two list timeouts, it is written directly with
            /// WriteAttributeString, so 0 is saved as "0" without passing through
            /// ZeroToEmptyString.
            /// </summary>
            [Category("Subscription")]
            [DefaultValue(1000)]
            [PropertyOrder(30)]
            [Description("Maximum number of topics that will be retrieved to build a list, or 0 for no limit.\r\nA wildcard subscription is used with the available topics API, and this can return a very large number of cache topic names. The list size limit provides protection against this.")]
            public int ListSizeLimit { get; set; }

            /// <summary>
            /// The default of 5000 ms is five seconds. Like ListFilterTimeoutms, it passes through
            /// ZeroToEmptyString and WriteSetProp when saved, and through int.Parse when loaded.
            /// </summary>
            [Category("Subscription")]
            [DefaultValue(5000)]
            [PropertyOrder(40)]
            [Description("Timeout (in milliseconds) to wait for response to list (available topics) request")]
            public int ListRequestTimeoutms { get; set; }

            [Category("Subscription")]
            [DefaultValue(5000)]
            [PropertyOrder(50)]
            [Description("Timeout (in milliseconds) to wait for record snapshot responses when filtering a list (available topics) request")]
            public int ListFilterTimeoutms { get; set; }

            [Category("Subscription")]
            [DefaultValue(false)]
            [PropertyOrder(60)]
            [Description("Set to 'True' to subscribe to new topic advertisement messages and use these to update list subscriptions")]
            public bool UseNewTopicAdvertisement { get; set; }

            /// <summary>
            /// Always written as classField, even when empty, so an explicit empty value is saved
            /// rather than omitted.
            /// </summary>
            [Category("Subscription")]
            [DefaultValue("CLASS")]
            [PropertyOrder(100)]
            [Description("Name of the string or integer-type field containing the message class for each message (needed to decode the Protocol Buffer) when SDT Map message format is used. If the direct binary attachment message format is used, this setting is ignored. \r\nThe class field may only be populated with integers if a class dictionary is provided to translate these integers back to strings. See the ClassDictionaryFile provider setting for details.")]
            public string ClassField { get; set; }

            /// <summary>
            /// Always written as dataField, like ClassField.
            /// </summary>
            [Category("Subscription")]
            [DefaultValue("DATA")]
            [PropertyOrder(110)]
            [Description("Name of the byte array field containing the Protocol Buffer (when SDT Map message format is used. If this is empty, the provider will decode all messages as direct binary attachments using the default class.")]
            public string DataField { get; set; }

            /// <summary>
            /// Optional, so it is written through WriteSetProp rather than unconditionally.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(120)]
            [Description("Message class to use when no ClassField is present in the message or when the direct binary attachment message format is used.")]
            public string DefaultClass { get; set; }


            [Category("Subscription")]
            [PropertyOrder(500)]
            [Description("Filename of optional subscription field mapping dictionary (or empty if no mapping is required)")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string SubFieldMappingFile { get; set; }

            /// <summary>
            /// Its order key of 1000 is the highest in the Subscription category here, above
            /// SubFieldMappingFile's 500.
            /// </summary>
            [Category("Subscription")]
            [DefaultValue(false)]
            [PropertyOrder(1000)]
            [Advanced]
            [Description("Set to 'True' to enable latency measurement. This option is primarily for MDXT use. Enabling it will have a slight impact on throughput.")]
            public bool MeasureLatency { get; set; }
            #endregion

            // ------------------------------------------------------
            // Provider properties to XML
            // ------------------------------------------------------
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                // The attribute names written in this method are the keys OnReadXmlProvProp
                // switches on. Renaming either side alone drops that setting on reload.
                writer.WriteAttributeString("host", Host);
                writer.WriteAttributeString("username", Username);
                writer.WriteAttributeString("vpn", VPN);
                writer.WriteAttributeString("password", Password);
                // The retry counts go out as plain integers; for example, -1 becomes "-1".
                writer.WriteAttributeString("sessionConnectRetries", SessionConnectRetries.ToString());
                writer.WriteAttributeString("sessionReconnectRetries", SessionReconnectRetries.ToString());

                XmlHelpers.WriteSetProp(writer, "compressionLevel", CompressionLevel);
                // The keep-alive values pass through ZeroToEmptyString before WriteSetProp. The
                // two retry counts above are written directly instead.
                XmlHelpers.WriteSetProp(writer, "keepAliveIntms", XmlHelpers.ZeroToEmptyString(KeepAliveIntervalms.ToString()));
                XmlHelpers.WriteSetProp(writer, "keepAliveIntLimit", XmlHelpers.ZeroToEmptyString(KeepAliveIntervalLimit.ToString()));
                writer.WriteAttributeString("depermInds", XmlHelpers.BoolToStr(ProcessDepermIndications));
                writer.WriteAttributeString("generateSessionClientName", XmlHelpers.BoolToStr(GenerateSessionClientName));

                // The cache name is optional, so it goes through WriteSetProp like the other
                // optional strings.
                XmlHelpers.WriteSetProp(writer, "cacheName", CacheName);
                writer.WriteAttributeString("protoDir", ProtoDirectory);
                XmlHelpers.WriteSetProp(writer, "preloadProtoFiles", PreloadProtoFiles);
                XmlHelpers.WriteSetProp(writer, "classDictFile", ClassDictionaryFile);
            }

            // ------------------------------------------------------
            // XML to Provider properties (and subscription in same order)
            // ------------------------------------------------------
            protected override void OnReadXmlProvProp(string name, string value)
            {
                // Names with no matching case are ignored, and any property whose attribute is
                // absent keeps its value from before reading.
                switch (name)
                {
                    case "host": Host = value; break;
                    case "username": Username = value; break;
                    case "vpn": VPN = value; break;
                    case "password": Password = value; break; 
                    // Each int.Parse in this switch throws FormatException if the attribute text
                    // is empty or non-numeric, and OverflowException beyond int range. The
                    // exception propagates out of this method.
                    case "sessionConnectRetries": SessionConnectRetries = int.Parse(value); break;
                    case "sessionReconnectRetries": SessionReconnectRetries = int.Parse(value); break;
                    case "compressionLevel": CompressionLevel = value; break;
                    // If the keep-alive attribute is present with empty text, int.Parse throws
                    // here rather than restoring 0.
                    case "keepAliveIntms": KeepAliveIntervalms = int.Parse(value); break;
                    case "keepAliveIntLimit": KeepAliveIntervalLimit = int.Parse(value); break;
                    case "depermInds": ProcessDepermIndications = XmlHelpers.StrToBool(value); break;
                    case "generateSessionClientName": GenerateSessionClientName = XmlHelpers.StrToBool(value); break;
                    case "cacheName": CacheName = value; break;
                    case "protoDir": ProtoDirectory = value; break;
                    case "preloadProtoFiles": PreloadProtoFiles = value; break;
                    case "classDictFile": ClassDictionaryFile = value; break;
                }
            }

            // ------------------------------------------------------
            // Subscription properties to XML
            // ------------------------------------------------------
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                // Always written, so readMsgType is present in the XML whether true or false.
                writer.WriteAttributeString("readMsgType", XmlHelpers.BoolToStr(ReadMessageType));

                XmlHelpers.WriteSetProp(writer, "refreshLists", RefreshLists);
                // Written as plain digits, so 1000 becomes "1000" and 0 becomes "0". int.Parse in
                // OnReadXmlSubProp reverses either.
                writer.WriteAttributeString("listSizeLimit", ListSizeLimit.ToString());
                XmlHelpers.WriteSetProp(writer, "listRequestTimeoutms", XmlHelpers.ZeroToEmptyString(ListRequestTimeoutms.ToString()));
                XmlHelpers.WriteSetProp(writer, "listFilterTimeoutms", XmlHelpers.ZeroToEmptyString(ListFilterTimeoutms.ToString()));
                writer.WriteAttributeString("useNewTopicAdvertisement", XmlHelpers.BoolToStr(UseNewTopicAdvertisement));
                writer.WriteAttributeString("classField", ClassField);
                writer.WriteAttributeString("dataField", DataField);
                XmlHelpers.WriteSetProp(writer, "defaultClass", DefaultClass);

                XmlHelpers.WriteSetProp(writer, "fieldMappingFile", SubFieldMappingFile);

                // Written only when true. When the attribute is absent, OnReadXmlSubProp never
                // assigns MeasureLatency, so it keeps its current value.
                if (MeasureLatency) { writer.WriteAttributeString("measureLatency", XmlHelpers.BoolToStr(MeasureLatency)); }
            }

            // ------------------------------------------------------
            // XML to Subscription properties
            // ------------------------------------------------------
            protected override void OnReadXmlSubProp(string name, string value)
            {
                // Only subscription attribute names are matched here. Provider names such as host
                // or vpn fall through without effect.
                switch (name)
                {
                    case "readMsgType": ReadMessageType = XmlHelpers.StrToBool(value); break;
                    case "refreshLists": RefreshLists = value; break;
                    // int.Parse throws on empty or non-numeric text, so the listSizeLimit
                    // attribute must hold digits.
                    case "listSizeLimit": ListSizeLimit = int.Parse(value); break;
                    case "listRequestTimeoutms": ListRequestTimeoutms = int.Parse(value); break;
                    case "listFilterTimeoutms": ListFilterTimeoutms = int.Parse(value); break;
                    case "useNewTopicAdvertisement": UseNewTopicAdvertisement = XmlHelpers.StrToBool(value); break;
                    case "classField": ClassField = value; break;
                    case "dataField": DataField = value; break;
                    case "defaultClass": DefaultClass = value; break;
                    case "fieldMappingFile": SubFieldMappingFile = value; break;
                    case "measureLatency": MeasureLatency = XmlHelpers.StrToBool(value); break;
                }
            }

            public override void SetNewItemDefaults()
            {
                // The base defaults run first, so the placeholder Host, Username and VPN assigned
                // next override any base values for those properties.
                base.SetNewItemDefaults();
                Host = "CONFIGURE_HOST";
                // The placeholder is CONFIGURE_USER, and no password placeholder is assigned in
                // this method.
                Username = "CONFIGURE_USER";
                VPN = "CONFIGURE_VPN";
            }
        }

    }
}
