/*
 * Maps the configuration model to and from XML and defines the entry types behind the editor's
 * tree and property grid. ReadXml walks the reader from its current node and hands each element,
 * by name, to the matching entry's ReadXml. WriteXml emits one element per non-null entry,
 * followed by the named includes. Each entry holds its settings as attributed properties for the
 * grid, and overrides WriteXml and ReadXml to move them to and from XML attributes or child
 * elements. Entry readers share one rule through the ref readEnd flag: an entry that consumes its
 * own content clears the flag, and otherwise the caller skips the rest of the element.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ConnectConfig
{
    public partial class ConfigModel
    {
        // Read the configuration from XML, passing each top-level element to its tree entry
        private void ReadXml(XmlReader reader)
        {
            // A do-while is used so the node the reader is on when the method is called is
            // examined before the first Read. The loop ends at the Config end tag, or when Read
            // returns false at the end of input.
            do
            {
                // End tags with any other name are not handled here and fall through to the next
                // Read.
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Config")
                {
                    break;
                }
                // Only element nodes are dispatched; text, whitespace, comments and other end tags
                // go straight to the next Read.
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // readEnd starts true only for an element with content; an empty element such
                    // as <Logging .../> has no end tag to skip to, so it starts false.
                    bool readEnd = !reader.IsEmptyElement;
                    // Names are matched case-sensitively. A name that matches no case is ignored,
                    // and if it has content the step below skips it whole.
                    switch (reader.Name)
                    {
                        // Sections that parse only attributes leave readEnd unchanged, so any
                        // children of a non-empty element are skipped after the call returns.
                        case "Logging": GetLogging(false).ReadXml(reader, ref readEnd); break;
                        case "Auditing": GetAuditing(false).ReadXml(reader, ref readEnd); break;
                        case "Licence": GetLicence(false).ReadXml(reader, ref readEnd); break;
                        case "SupportInfo": GetSupportInfo(false).ReadXml(reader, ref readEnd); break;
                        // CacheConfig reads its own child elements and clears readEnd when it
                        // reaches its end tag, so the skip below is not applied a second time.
                        case "CacheConfig": GetCacheConfig(false).ReadXml(reader, ref readEnd); break;
                        case "ExcelConfig": GetExcelConfig(false).ReadXml(reader, ref readEnd); break;
                        case "CacheHost": GetCacheHost(false).ReadXml(reader, ref readEnd); break;
                        case "TREPConnector": GetTREPConnector(false).ReadXml(reader, ref readEnd); break;
                        case "WSConnector": GetWSConnector(false).ReadXml(reader, ref readEnd); break;
                        case "WSJConnector": GetWSJConnector(false).ReadXml(reader, ref readEnd); break;
                        case "DataCollector": GetDataCollector(false).ReadXml(reader, ref readEnd); break;
                        case "FIXConnector": GetFIXConnector(false).ReadXml(reader, ref readEnd); break;
                        case "Providers": GetProviders().ReadXml(reader, ref readEnd); break;
                        case "Captures": GetCaptures().ReadXml(reader, ref readEnd); break;
                        case "Transformers": GetTransformers().ReadXml(reader, ref readEnd); break;
                        case "DefaultProviders": GetDefaultProviders(false).ReadXml(reader, ref readEnd); break;
                        case "Profiles": GetProfiles().ReadXml(reader, ref readEnd); break;
                        case "CopyDirectories": GetCopyDirectories().ReadXml(reader, ref readEnd); break;
                        case "HTTPGetFiles": GetHTTPGetFilesCtr().ReadXml(reader, ref readEnd); break;
                        case "ManagedProcesses": GetManagedProcesses().ReadXml(reader, ref readEnd); break;
                        case "Environment": GetEnvironment().ReadXml(reader, ref readEnd); break;
                        case "Includes": GetIncludes().ReadXml(reader, ref readEnd); break;
                        case "Include": AddInclude(false).ReadXml(reader, ref readEnd); break;
                    }
                    // A handler that leaves the reader on a non-empty element has read only its
                    // start tag, so its content is passed over up to its end tag here.
                    if (readEnd)
                    {
                        XmlHelpers.SkipToEndElement(reader);
                    }
                }
            } while (reader.Read());
        }

        // Write the configuration to XML, one element per configured tree entry
        private void WriteXml(XmlWriter writer)
        {
            // The array sets the output order, which differs from the order of the cases in
            // ReadXml; reading does not depend on order because it dispatches by element name.
            TreeEntry[] entries = new TreeEntry[] {
                m_logging, m_auditing, m_licence, m_supportInfo, m_cacheConfig, m_excelConfig, m_cacheHost,
                m_providers, m_defaultProviders, m_profiles, m_captures, m_transformers, m_copyDirectories,
                m_httpGetFilesCtr, m_managedProcesses, m_environment, m_TREPConnector, m_WSConnector,
                m_WSJConnector, m_DataCollector, m_FIXConnector
            };
            foreach (TreeEntry entry in entries)
            {
                // A null field is left out entirely, so only sections that exist in the model
                // appear in the output.
                if (entry != null)
                {
                    // The element name comes from GetElementName, by default the item name given
                    // to the TreeEntry constructor. It must equal the name ReadXml switches on,
                    // for example Logging, or the section is ignored when the file is read back.
                    writer.WriteStartElement(entry.GetElementName());
                    // The entry adds its own attributes and child elements between the start and
                    // end tags written here.
                    entry.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }

            // Includes (only those with a name)
            foreach (Include include in m_includeList)
            {
                // Includes with an empty name are dropped from the output; ItemName must not be
                // null here, since its Length is read directly.
                if (include.ItemName.Length > 0)
                {
                    // Each include becomes its own Include element, which ReadXml matches by the
                    // same name.
                    writer.WriteStartElement("Include");
                    include.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }

        ////////////////////////////////////////////////
        // ConfigModel tree entry
        //
        //   Base class for all entries in the tree:
        //   - the property form uses this object for the property grid 
        //   - the config parser converts between this object and Config XML
        //
        public class TreeEntry
        {
            // Constructor
            public TreeEntry(string itemName, int sortPos)
            {
                // Sort position: the shown entries use 0 for the root, then 10, 20, 30, 40 and 50,
                // so new values can be placed between them.
                m_itemName = itemName;
                m_sortPos = sortPos;
            }

            /// <summary>
            /// Browsable(false) keeps ItemName and SortPos out of the property grid, so only a
            /// subclass's own settings appear there.
            /// </summary>
            [Browsable(false)]
            public string ItemName { get { return m_itemName; }}
            /// <summary>
            /// The display name and the element name both default to the item name, so SetItemName
            /// renames an entry in the tree and in the XML unless a subclass overrides either
            /// method.
            /// </summary>
            public virtual string GetTreeDisplayName() { return m_itemName; }
            public void SetItemName(string newName) { m_itemName = newName; }
            [Browsable(false)]
            public int SortPos { get { return m_sortPos; }}

            // Serialization methods - serialize into provided XmlWriter and 
            // deserialize from the provided XmlReader
            // - Text tree entries also need to serialize their text content themselves
            public virtual string GetElementName() { return m_itemName; }
            /// <summary>
            /// The defaults read and write nothing, so an entry that overrides neither is written
            /// as an empty element and takes no settings from the file.
            /// </summary>
            public virtual void WriteXml(XmlWriter writer) {}
            /// <summary>
            /// readEnd arrives true when the element has content. An override that reads that
            /// content itself must set it false, or the caller then skips to the element's end tag.
            /// </summary>
            public virtual void ReadXml(XmlReader reader, ref bool readEnd) {}

            // Additional properties for the property grid
            public virtual string GetTreeDescription() { return ""; }
            /// <summary>
            /// Deletion is allowed unless a subclass returns false, as ConfigRoot does.
            /// </summary>
            public virtual bool IsDeleteSupported() { return true; }

            // Methods to configure new item properties in the property grid
            // SetNewItemDefaults explicitly sets property values to their defaults, if any
            // (rather than using lazy-evaluated defaults) so they are written to the XML
            public virtual void SetNewItemDefaults() {}
            // If item supports creation of sub-items, GetAddItemTypes returns a list of types that can be added
            public virtual string[] GetAddItemTypes() { return null; }
            // AddSubItem creates and adds the specified type of  sub-item (if required when parent item created)
            public virtual ConfigModel.TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model) { return null; }
            // RemoveAndReturnParent removes the item from the data structure and returns
            // the parent, so that the tree can be re-validated
            public virtual ConfigModel.TreeEntry RemoveAndReturnParent() { return null; }

            // Tree node - only used by UI thread
            public void SetNode(Object node) { m_node = node; }
            /// <summary>
            /// The node is stored as Object and never interpreted here; callers cast it back to
            /// whatever they stored.
            /// </summary>
            public Object GetNode() { return m_node; }

            // Config model - not used by tree mechanism, set/get available to rest of app
            public void SetConfigModel(ConfigModel configModel) { m_configModel=configModel; }

            // Internal initialization method - not for user consumption
            internal virtual void OnInit() { }

            // Accessor for config model
            public ConfigModel GetConfigModel() { return m_configModel; }

            // Flag to indicate whether to convert file path to relative path before passing it to the FileBrowserButton's 
            // Validating method.
            public virtual bool FileBrowserConvertRelative() { return true; }

            /// <summary>
            /// Protected rather than private so subclasses can reach the owning model directly; it
            /// stays null until SetConfigModel is called.
            /// </summary>
            protected ConfigModel m_configModel;    // Config model
            private string m_itemName;              // Name of the tree entry
            private int m_sortPos;                  // Sort position
            private Object m_node;                  // Tree node for tree view
        }

        //////////////////////////////
        // Specific configuration classes

        // ConfigRoot - the root of the configuration file
        public class ConfigRoot : TreeEntry
        {
            /// <summary>
            /// Sort position 0 places the root ahead of every shown section, which start at 10.
            /// </summary>
            public ConfigRoot() : base("ConnectConfig", 0)
            {
            }
            /// <summary>
            /// The root cannot be deleted; every other shown entry keeps the base default of true.
            /// </summary>
            public override bool IsDeleteSupported() { return false; }
            public override string GetTreeDescription() { return "CALVIZO Connect configuration settings"; }
        }

        // Logging - configuration settings to control logging and log-file management
        public class Logging : TreeEntry
        {
            public Logging() : base("Logging", 10)
            {
                // This runs before any ReadXml, and the readers assign only attributes present in
                // the file, so whatever it sets stays for each attribute the file omits.
                XmlHelpers.InitDefaultProperties<Logging>(this);
            }

            public override string GetTreeDescription() { return "Configuration settings to control logging and log-file management"; }

            /// <summary>
            /// Declaration order runs from least to most verbose, giving implicit values from 0 for
            /// Warning to 4 for Bytes.
            /// </summary>
            public enum ELevel
            {
                Warning, Message, Debug, Protocol, Bytes
            }
            [Description("Logging level (controlling verbosity of logging written to log files). One of:\r\n" +
                         "'Warning' - errors and warnings only\r\n" +
                         "'Message' - minor events (messages) in addition to errors and warnings\r\n" +
                         "'Debug' - debugging messages in addition to the event types above\r\n" +
                         "'Protocol' - protocol-level details (can be very verbose) in addition to the event types above\r\n" +
                         "'Bytes' - raw bytes sent/received using internal protocols (extremely verbose) in addition to the event types above")]
            [DefaultValue(ELevel.Message)]
            public ELevel Level { get; set; }

            /// <summary>
            /// The size is in kilobytes: the default of 20480 kB is 20 MB.
            /// </summary>
            [Description("Maximum size of a single log file, specified in kB")]
            [DefaultValue(20480)]
            public int MaxSizekB { get; set; }

            [Description("Maximum age (specified in days) after which old log files are deleted automatically")]
            [DefaultValue(30)]
            public int MaxAgeDays { get; set; }

            [Description("Maximum number of archive log files that are kept. If there are too many, the oldest are deleted automatically.")]
            [DefaultValue(10)]
            public int MaxArchiveCount { get; set; }

            [Advanced]
            [Description("Logging option flags. Leave set to 0 unless otherwise directed by CALVIZO Support.")]
            [DefaultValue(0)]
            public int OptionFlags { get; set; }

            public override void WriteXml(XmlWriter writer)
            {
                // Level is written by enum name, e.g. Message, which ReadXml passes to ParseEnum
                // on load. These four attributes are written even when they hold their defaults.
                writer.WriteAttributeString("level", Level.ToString());
                writer.WriteAttributeString("maxSizekB", MaxSizekB.ToString());
                writer.WriteAttributeString("maxAgeDays", MaxAgeDays.ToString());
                writer.WriteAttributeString("maxArchiveCount", MaxArchiveCount.ToString());
                // With OptionFlags at 0 no attribute is written, so reading the file back leaves
                // OptionFlags at whatever the constructor set.
                if (OptionFlags != 0)
                {
                    writer.WriteAttributeString("optionFlags", OptionFlags.ToString());
                }
            }

            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                // Attributes are visited by index, so their order in the file does not matter;
                // names not listed fall through the switch and are ignored.
                for (int i = 0; i < reader.AttributeCount; ++i)
                {
                    reader.MoveToAttribute(i);
                    switch (reader.Name)
                    {
                        case "level": Level = XmlHelpers.ParseEnum<ELevel>(reader.Value); break;
                        // Int32.Parse throws FormatException for non-numeric text and
                        // OverflowException outside the Int32 range, and nothing here catches
                        // either, so the exception leaves ConfigModel.ReadXml.
                        case "maxSizekB": MaxSizekB = Int32.Parse(reader.Value); break;
                        case "maxAgeDays": MaxAgeDays = Int32.Parse(reader.Value); break;
                        case "maxArchiveCount": MaxArchiveCount = Int32.Parse(reader.Value); break;
                        case "optionFlags": OptionFlags = Int32.Parse(reader.Value); break;
                    }
                }
                // Moves the reader from the last attribute back to the element node, so the
                // caller's skip and next Read continue from the element rather than an attribute.
                reader.MoveToElement();
            }
        }

        // Licence - configuration settings to store/specify the location of the CALVIZO Connect licence key
        [TypeConverter(typeof(PropertySorter))]
        public class Licence : TreeEntry
        {
            /// <summary>
            /// Sort position 20 places Licence after Logging and ahead of Auditing at 30.
            /// </summary>
            public Licence() : base("Licence", 20)
            {
                // Applied before ReadXml, so File keeps whatever value this sets unless the file
                // or the provider rule in ReadXml changes it.
                XmlHelpers.InitDefaultProperties<Licence>(this);
            }

            public override string GetTreeDescription() { return "Configuration settings to manage the CALVIZO Connect licence"; }

            [PropertyOrder(10)]
            [Description("Name (including path if required) of the text file containing the CALVIZO Connect licence code.\r\n" +
                         "Specify one of Code, File or Provider only.")]
            [DefaultValue("licence.txt")]
            public string File { get; set; }

            [PropertyOrder(20)]
            [Description("CALVIZO Connect licence code.\r\n" +
                         "Specify one of Code, File or Provider only.")]
            [DefaultValue("")]
            public string Code { get; set; }

            [PropertyOrder(30)]
            [Description("Name of InterConnect provider from which to receive licence code. This option is only available if enabled on the Connect Server " +
                         "and can only be used in configurations with a single InterConnect Provider and no other providers.\r\n" +
                         "Specify one of Code, File or Provider only.")]
            [DefaultValue("")]
            [Advanced]
            public string Provider { get; set; }

            public override void WriteXml(XmlWriter writer)
            {
                // Only one licence source is written, picked in the order File, then Provider,
                // then Code. For example, File "lic.txt" with Code "ABC" writes only
                // file="lic.txt", and Code is used only when File and Provider are both empty.
                if (File.Length > 0)
                {
                    writer.WriteAttributeString("file", File);
                }
                else if (Provider.Length > 0)
                {
                    writer.WriteAttributeString("provider", Provider);
                }
                else
                {
                    // Code is written even when empty, so the element always carries exactly one
                    // attribute.
                    writer.WriteAttributeString("code", Code);
                }
            }

            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                // These flags record which attributes appeared in this element, which the
                // resulting property values alone cannot show.
                bool fileSpecified = false;
                bool providerSpecified = false;
                for (int i = 0; i < reader.AttributeCount; ++i)
                {
                    reader.MoveToAttribute(i);
                    switch (reader.Name)
                    {
                        case "file": File = reader.Value; fileSpecified = true; break;
                        case "code": Code = reader.Value; break;
                        case "provider": Provider = reader.Value; providerSpecified = true; break;
                    }
                }
                // A non-empty provider with no file attribute clears File, since any File value
                // already held would take precedence in WriteXml and drop the provider on save.
                // For example, provider="P1" alone reads back with File empty and writes
                // provider="P1" again.
                if (providerSpecified && !fileSpecified && Provider != "")
                {
                    File = ""; // using Provider, so unset default file path
                }
                reader.MoveToElement();
            }
        }

        // Auditing - configuration settings to configure Auditing
        public class Auditing : TreeEntry
        {
            /// <summary>
            /// Sort position 30 places Auditing after Licence and ahead of SupportInfo.
            /// </summary>
            public Auditing() : base("Auditing", 30)
            {
                XmlHelpers.InitDefaultProperties<Auditing>(this);
            }

            public override string GetTreeDescription() { return "Configuration settings to manage auditing"; }

            /// <summary>
            /// The DefaultValue takes a type and a string because a plain integer literal would be
            /// an int, not the UInt16 this property has.
            /// </summary>
            [Description("UDP port on which the Auditing Daemon listens for audit requests")]
            [DefaultValue(typeof(ushort), "8558")]
            public UInt16 UdpPort { get; set; }

            [Description("Multicast group on which the Auditing Daemon listens, or empty value to disable multicast (using broadcast only)")]
            [DefaultValue("225.77.68.88")]
            public string MulticastGroup { get; set; }

            [Description("The local IP address on which the multicast group should be joined, an empty value to use the default multicast interface, or '*' to join the multicast group on all interfaces (the default)")]
            [DefaultValue("*")]
            public string MulticastInterface { get; set; }

            [Description("TCP port used for communications between the Auditing Daemon and other local Connect processes")]
            [DefaultValue(typeof(ushort), "8558")]
            public UInt16 TcpPort { get; set; }

            public override void WriteXml(XmlWriter writer)
            {
                // All four attributes are written on every save, including empty strings for the
                // multicast settings.
                writer.WriteAttributeString("udpPort", UdpPort.ToString());
                writer.WriteAttributeString("multicastGroup", MulticastGroup);
                writer.WriteAttributeString("multicastInterface", MulticastInterface);
                writer.WriteAttributeString("tcpPort", TcpPort.ToString());
            }

            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                for (int i = 0; i < reader.AttributeCount; ++i)
                {
                    reader.MoveToAttribute(i);
                    switch (reader.Name)
                    {
                        // UInt16.Parse accepts 0 to 65535; a larger or negative port throws
                        // OverflowException out of the read.
                        case "udpPort": UdpPort = UInt16.Parse(reader.Value); break;
                        case "multicastGroup": MulticastGroup = reader.Value; break;
                        // Strings are taken as given, so an empty multicastGroup value is stored
                        // as empty rather than falling back to a default.
                        case "multicastInterface": MulticastInterface = reader.Value; break;
                        case "tcpPort": TcpPort = UInt16.Parse(reader.Value); break;
                    }
                }
                reader.MoveToElement();
            }
        }

        // SupportInfo - configuration settings for the support info
        public class SupportInfo : TreeEntry
        {
            /// <summary>
            /// Sort position 40 follows Auditing at 30.
            /// </summary>
            public SupportInfo() : base("SupportInfo", 40)
            {
                XmlHelpers.InitDefaultProperties<SupportInfo>(this);
            }

            public override string GetTreeDescription() { return "Configuration settings to manage the support-information file"; }

            [Description("Name (including path if required) of the text file containing support information")]
            [DefaultValue("SupportInfo.txt")]
            public string File { get; set; }

            public override void WriteXml(XmlWriter writer)
            {
                // The file attribute is always written, even when File is empty.
                writer.WriteAttributeString("file", File);
            }

            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                for (int i = 0; i < reader.AttributeCount; ++i)
                {
                    reader.MoveToAttribute(i);
                    switch (reader.Name)
                    {
                        case "file": File = reader.Value; break;
                    }
                }
                reader.MoveToElement();
            }
        }

        // CacheConfig - configuration settings for MDX Cache
        [TypeConverter(typeof(PropertySorter))]
        public class CacheConfig : TreeEntry
        {
            /// <summary>
            /// Sort position 50, the highest of the shown sections.
            /// </summary>
            public CacheConfig() : base("CacheConfig", 50)
            {
                XmlHelpers.InitDefaultProperties<CacheConfig>(this);
            }

            public override string GetTreeDescription() { return "Configuration settings to manage Connect caches"; }

            #pragma warning disable 1591
            [PropertyOrder(10)]
            [Description("Optimise publishing (silently suppressing publishing of unchanged field values). This is the default setting, which can be overridden by a profile, or directly within a function call by using the appropriate 'Option' parameter.")]
            [DefaultValue(typeof(bool), "true")]
            public bool OptimisePublishing { get; set; }

            /// <summary>
            /// Only TimeString, the default, is left out of the XML; the other two are written by
            /// name.
            /// </summary>
            public enum ETimestampFormat
            {
                TimeString, DateTimeString, DateTime
            }
            [PropertyOrder(20)]
            [Description("Format of timestamp (%TSTAMP) fields.\r\n" +
                         "TimeString (default) is a string in the format \"HH:MM:SS.mmm\".\r\n" +
                         "DateTimeString is a string in the format \"dd-mmm-yyyy HH:MM:SS.mmm\".\r\n" +
                         "DateTime is a date/time type.")]
            [DefaultValue(ETimestampFormat.TimeString)]
            public ETimestampFormat TimestampFormat { get; set; }

            [PropertyOrder(30)]
            [Description("Enable %TDSTAMP field, populated with record timestamp (like %TSTAMP) always in DateTime format.")]
            [DefaultValue(false)]
            public bool EnableTDSTAMPField { get; set; }

            [PropertyOrder(50)]
            [Advanced]
            [Description("Critical section spin count for cache locks, for advanced performance tuning as advised by IxviLin Support")]
            [DefaultValue(0)]
            public int LockSpinCount { get; set; }
            #pragma warning restore 1591

            public override void WriteXml(XmlWriter writer)
            {
                // lockSpinCount belongs to the CacheConfig element itself, so it must be written
                // before the child elements below, since XmlWriter accepts attributes only before
                // content. Zero or negative values are left out.
                if (LockSpinCount > 0)
                {
                    writer.WriteAttributeString("lockSpinCount", LockSpinCount.ToString());
                }

                // Subscription
                writer.WriteStartElement("Subscription");
                // Subscription is always written but carries attributes only for non-default
                // values; with TimeString and no TDSTAMP field it is an empty element.
                if (TimestampFormat != ETimestampFormat.TimeString)
                {
                    writer.WriteAttributeString("timestampFormat", TimestampFormat.ToString());
                }
                // EnableTDSTAMPField is written only when true, so false is represented by the
                // attribute's absence.
                if (EnableTDSTAMPField) 
                {
                    writer.WriteAttributeString("enableTDSTAMPField", XmlHelpers.BoolToStr(EnableTDSTAMPField));
                }
                writer.WriteEndElement();

                // Publishing
                writer.WriteStartElement("Publishing");
                // Publishing always carries optimise, whether true or false.
                writer.WriteAttributeString("optimise", XmlHelpers.BoolToStr(OptimisePublishing));
                writer.WriteEndElement();
            }

            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                // Page-local attributes
                {
                    // GetAttribute reads by name without moving the reader, so no MoveToElement is
                    // needed before reading the children. An absent or empty attribute leaves
                    // LockSpinCount unchanged.
                    string s_value = reader.GetAttribute("lockSpinCount");
                    if (s_value != null && s_value.Length > 0)
                    {
                        LockSpinCount = Int32.Parse(s_value);
                    }
                }
                // Sub-element attributes
                if (readEnd)
                {
                    // Only a non-empty element has children; for <CacheConfig/> readEnd is false
                    // and the Subscription and Publishing settings keep their current values. The
                    // parent name is saved because the reader moves through the child nodes, and
                    // the loop stops at the first end tag with this name.
                    string name = reader.Name;
                    while (reader.Read())
                    {
                        // Reaching the matching end tag clears readEnd, telling
                        // ConfigModel.ReadXml the element is fully consumed so it skips nothing
                        // further.
                        if (XmlNodeType.EndElement == reader.NodeType && reader.Name == name)
                        {
                            readEnd = false;
                            break;
                        }
                        else if (XmlNodeType.Element == reader.NodeType)
                        {
                            // This flag is local, so handling a child never changes the parent's
                            // readEnd.
                            bool dummyReadEnd = !reader.IsEmptyElement;
                            switch (reader.Name)
                            {
                                // Each attribute is applied only when present and non-empty, so a
                                // bare Subscription element keeps the current TimestampFormat and
                                // EnableTDSTAMPField.
                                case "Subscription":
                                    {
                                        string s_value;
                                        s_value = reader.GetAttribute("timestampFormat");
                                        if (s_value != null && s_value.Length > 0)
                                        {
                                            TimestampFormat = XmlHelpers.ParseEnum<ETimestampFormat>(s_value);
                                        }
                                        s_value = reader.GetAttribute("enableTDSTAMPField");
                                        if (s_value != null && s_value.Length > 0)
                                        {
                                            EnableTDSTAMPField = XmlHelpers.StrToBool(s_value);
                                        }
                                    }
                                    break;
                                // Publishing holds only optimise; children with any other name
                                // match no case and are passed over.
                                case "Publishing":
                                    {
                                        string s_value = reader.GetAttribute("optimise");
                                        if (s_value != null && s_value.Length > 0)
                                        {
                                            OptimisePublishing = XmlHelpers.StrToBool(s_value);
                                        }
                                    }
                                    break;
                            }
                            // A non-empty Subscription or Publishing element is read through to
                            // its own end tag, and the loop's next Read moves past it.
                            if (dummyReadEnd)
                            {
                                XmlHelpers.SkipToEndElement(reader);
                            }
                        }
                    }
                }
            }
        }

        // ExcelConfig - configuration settings for Excel-specific behaviour
        [TypeConverter(typeof(PropertySorter))]
        public partial class ExcelConfig : TreeEntry
        {
            public override string GetTreeDescription() { return "Configuration settings specific to the Connect Excel add-in. Most of these settings can be configured directly within Excel."; }

            #pragma warning disable 1591
            /// <summary>
            /// Properties with no Category attribute, such as SubscriptionRecordLimit, fall into
            /// the property grid's default group, while the rest are grouped under Display,
            /// Performance or Emulation.
            /// </summary>
            [Advanced]
            [Description("What to display in cells for fields that are in unavailable records. One of:\r\n" +
                         "'Indicate' - display '#N/A' to indicate an unavailable record (this is a string, not an Excel error value)\r\n" +
                         "'Blank' - display an empty cell (all fields will be blank regardless of their normal content)\r\n" +
                         "'Zero' - display zeros (all fields will contain 0 regardless of their normal content)")]
            [DefaultValue(EDisplayNA.Indicate)]
            [Category("Display")]
            [PropertyOrder(10)]
            public EDisplayNA DisplayNA { get; set; }

            [Advanced]
            [Description("What to display in cells for fields that are in stale records. One of:\r\n" +
                         "'Indicate' - display '#Stale' to indicate a stale record (this is a string, not an Excel error value)\r\n" +
                         "'Blank' - display an empty cell (all fields will be blank regardless of their normal content)\r\n" +
                         "'Value' - display the last value (if any) that was received for the field before the record went stale")]
            [DefaultValue(EDisplayStale.Indicate)]
            [Category("Display")]
            [PropertyOrder(20)]
            public EDisplayStale DisplayStale { get; set; }

            [Advanced]
            [Description("Number of rows/columns to scroll at once when scrolling old values in a CnctSnap() region")]
            [DefaultValue(200)]
            [Category("Performance")]
            [PropertyOrder(460)]
            public int SnapScrollBlockSize { get; set; }

            [Advanced]
            [Description("Maximum number of records to set at once in table subscription functions (in order to reduce the number of 'set' operations).")]
            [DefaultValue(1000)]
            [Category("Performance")]
            [PropertyOrder(430)]
            public int TableRecordWriteLimit { get; set; }

            [Advanced]
            [Description("Write all updated fields within a record together even when this causes unchanged fields in between them to be updated too (in order to reduce the number of 'set' operations).")]
            [DefaultValue(true)]
            [Category("Performance")]
            [PropertyOrder(440)]
            public bool TableCoalesceFields { get; set; }

            [Advanced]
            [Description("When building blocks of multiple records to write together (to reduce the number of 'set' operations), limit the maximum number of contiguous unchanged records that can be included in a block.")]
            [DefaultValue(0)]
            [Category("Performance")]
            [PropertyOrder(450)]
            public int TableCoalesceRecordSkipLimit { get; set; }

            [Advanced]
            [Description("Disable application events when writing cells in table subscription functions")]
            [DefaultValue(false)]
            [Category("Performance")]
            [PropertyOrder(460)]
            public bool TableDisableApplicationEvents { get; set; }

            [Advanced]
            [Description("Time (in milliseconds) after which to interrupt updating of cells for 'table style' functions in order to avoid making Excel too unresponsive. Set to 0 to disable interruption: this causes CALVIZO Connect to deliver all data to Excel as quickly as possible. The default is 500.")]
            [DefaultValue(500)]
            [Category("Performance")]
            [PropertyOrder(440)]
            public int XLSetInterruptTimems { get; set; }

            [Advanced]
            [Description("Frequency (in milliseconds) at which Excel calls RTD-based functions to deliver updates. This is a global setting which affects all add-ins that use RTD. The default is 5.")]
            [DefaultValue(5)]
            [Category("Performance")]
            [PropertyOrder(50)]
            public int RTDThrottleInterval { get; set; }

            /// <summary>
            /// One of the few settings shown without [Advanced]; 0 means no limit.
            /// </summary>
            [Description("Maximum number of records that can be subscribed to, or 0 for unlimited")]
            [DefaultValue(0)]
            [PropertyOrder(35)]
            public int SubscriptionRecordLimit { get; set; }

            [Advanced]
            [Description("The default update frequency for CnctSubTable()/RTUpdate() in seconds. Use 0 for realtime updates or 30 to match the PPPro default.")]
            [DefaultValue(0)]
            [Category("Display")]
            [PropertyOrder(70)]
            public int DefaultTableFrequencySeconds { get; set; }

            [Advanced]
            [Description("The default position of the automatic timestamp column for CnctSnap()/RTSeries(). One of:\r\n" +
                         "'None' - for no timestamp column\r\n" +
                         "'Left' - to add a timestamp column to the left of the data, that is, the 'destination cell' column (this matches the PPPro default)\r\n" +
                         "'Right' - to add a timestamp column to the right of the data")]
            [DefaultValue(ESnapTimestampPos.None)]
            [Category("Display")]
            [PropertyOrder(80)]
            public ESnapTimestampPos DefaultSnapTimestampPos { get; set; }

            [Advanced]
            [Description("The default sort order for CnctSnap()/RTSeries(). One of:\r\n" +
                         "'Asc' - to write new snapped values at the end (bottom or right) so that values appear oldest-first\r\n" +
                         "'Desc' - to write new snapped values at the start (top or left) so that values appear newest-first")]
            [DefaultValue(ESnapSort.Desc)]
            [Category("Display")]
            [PropertyOrder(90)]
            public ESnapSort DefaultSnapSort { get; set; }

            [Advanced]
            [Description("Specifies the default for whether to include empty list elements (i.e. elements containing no record name) in the data that is returned for CnctSubList()/RTChain(). Set to 'True' to match the PPPro default.")]
            [DefaultValue(false)]
            [Category("Display")]
            [PropertyOrder(100)]
            public bool DefaultListIncludeEmpty { get; set; }

            [Description("Specifies the default format in which date/time types are passed to Excel. Choose 'Text' to use a fixed textual representation, " +
                         "'DateTime' to use Excel's standard numeric representation of date/time (which must be formatted), or 'DateTimeLocal' to use Excel's " +
                         "standard numeric representation of date/time after conversion to your local timezone (where timezone information is available within Connect).")]
            [DefaultValue(EDefaultDateTimeType.Text)]
            [Category("Display")]
            [PropertyOrder(105)]
            public EDefaultDateTimeType DefaultDateTimeType { get; set; }

            /// <summary>
            /// At 0 a record is released as soon as it is no longer referenced; a positive value,
            /// e.g. 60, keeps its subscription live for that many seconds afterwards.
            /// </summary>
            [Advanced]
            [Description("Subscription record lifetime (in seconds) when record is no-longer referenced by Excel. Specifying a non-zero value causes record subscriptions to be kept active when no-longer used by Excel, " +
                         "so that latest values are available immediately when they are re-added.")]
            [DefaultValue(0)]
            [PropertyOrder(110)]
            public int SubscriptionRecordLifetimeSeconds { get; set; }

            [Description("Suspend publishing for the specified number of seconds after a workbook has been opened. If enabled by specifying a non-zero value, " +
                         "publishing of all records specified by the workbook will be suspended for the period specified (in seconds). " +
                         "Note that this affects publishing of the records by all workbooks, not just the workbook that was opened.")]
            [DefaultValue(0)]
            [PropertyOrder(120)]
            public int SuspendPublishingOnWorkbookOpenSeconds { get; set; }

            /// <summary>
            /// Kept as text because the value carries a unit suffix, e.g. "10M" for ten minutes or
            /// "2H" for two hours.
            /// </summary>
            [Description("Publishing cache record housekeeping frequency.\r\n" +
                         "Unused records (e.g. created by dual publishing) are cleaned up during record housekeeping.\r\n" +
                         "Specified as a number followed by a suffix indicating minutes (M) or hours (H) - e.g. '30M' for every 30 minutes.\r\n" +
                         "Default: 10M")]
            [DefaultValue("10M")]
            [PropertyOrder(130)]
            public string PubHousekeepingFrequency { get; set; }

            [Description("Set to True to skip fields with error values (e.g. #N/A) when publishing from Excel. Set to False to blank fields with error values.")]
            [DefaultValue(false)]
            [PropertyOrder(140)]
            public bool PubSkipFieldsWithErrors { get; set; }

            [Advanced]
            [Description("Show error dialogs if errors are encountered by the CALVIZO Connect Excel user interface add-in. Spurious errors can be caused by unexpected/incorrect Excel behaviour, so it is generally advised to disable these dialogs and refer to the ConnectExcel log file when necessary.")]
            [DefaultValue(false)]
            [PropertyOrder(150)]
            public bool ShowErrorDialogs { get; set; }

            [Advanced]
            [Description("Specifies which mode to use if PPPro emulation is required. One of:\r\n" +
                         "'Disable' - emulated RTXxx() functions are unavailable. You must use this option if you are also running PPPro as both add-ins will offer functions with the same names.\r\n" +
                         "'SourceAliasIsProfile' - emulated RTXxx() functions are available with the 'source alias' parameter used as an CALVIZO Connect profile name (a profile must be created for each required 'source alias')\r\n" +
                         "'SourceAliasIsService' - emulated RTXxx() functions are available with the 'source alias' parameter used as a 'service|' prefix to the record name (a single profile will be used for all functions)")]
            [DefaultValue(EEmulatePPProMode.Disable)]
            [Category("Emulation")]
            [PropertyOrder(300)]
            public EEmulatePPProMode EmulatePPPro { get; set; }

            [Advanced]
            [Description("The CALVIZO Connect profile name used for all emulated RTXxx() functions in SourceAliasIsService Emulation Mode")]
            [DefaultValue("RMDS")]
            [Category("Emulation")]
            [PropertyOrder(310)]
            public string EmulatePPProProfile { get; set; }

            [Advanced]
            [Description("The default CALVIZO Connect profile used for emulation of the RData subscription function.\r\n" +
                         "Unlike the emulated PowerPlus Pro subscription functions (RtGet etc.), RData does not require a service to be specified.  (Its RTFEED parameter is optional.)  A configured RDataDefaultProfile can " +
                         "be used to enforce consistent record naming for SCOPE:LOCAL publishing.\r\n" +
                         "In emulation mode 1 (SourceAliasIsProfile), the RDataDefaultProfile profile is used unless a profile is specified using RTFEED.\r\n" +
                         "In emulation mode 2 (SourceAliasIsService), the EmulatePPProProfile profile is used when a service is specified using RTFEED, and the RDataDefaultProfile profile is used when no RTFEED option is present.\r\n" +
                         "If RDataDefaultProfile is left empty, the EmulatePPProProfile value is used instead.")]
            [DefaultValue("")]
            [Category("Emulation")]
            [PropertyOrder(315)]
            public string RDataDefaultProfile { get; set; }

            /// <summary>
            /// Stored as a string although the description calls it a character; the default is a
            /// single semicolon.
            /// </summary>
            [Advanced]
            [Description("The character used to separate record names passed to RData in a single string (rather than a range of cells or array). Default is semi-colon (;).")]
            [DefaultValue(";")]
            [Category("Emulation")]
            [PropertyOrder(318)]
            public string RDataRecordSeparator { get; set; }

            [Advanced]
            [Description("If PPPro emulation is enabled, this option is used to enable emulation of Excelerator 'CV' equivalent functions additionally. " +
                         "CV functions work identically to their Rt equivalents, using the configured PPPro mode and (when appropriate) profile.")]
            [DefaultValue(false)]
            [Category("Emulation")]
            [PropertyOrder(320)]
            public bool EmulateCV { get; set; }

            [Advanced]
            [Description("When emulating functions provided by other Excel add-ins, this specifies which categories of function should be emulated. By " +
                         "default all functions are emulated, but this can be changed to only subscription functions or only publishing functions.")]
            [DefaultValue(EEmulationCategory.All)]
            [Category("Emulation")]
            [PropertyOrder(330)]
            public EEmulationCategory EmulationCategory { get; set; }
            #pragma warning restore 1591
        }
    }
}
