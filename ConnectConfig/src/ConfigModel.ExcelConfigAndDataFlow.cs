/*
 * Defines two nodes of the configuration tree and saves and loads them as XML: the Excel add-in
 * settings and the cache host's data flow settings, which hold mapping definitions made of field
 * mappings. Each WriteXml writes into an element the caller has already opened. Many settings are
 * left out when they equal a fixed value, and each ReadXml only assigns the attributes it finds,
 * so a missing attribute keeps whatever the constructor set. ReadXml methods share a readEnd
 * protocol: the caller passes true when the element has content, the callee clears it once it has
 * consumed the matching end tag, and otherwise the caller skips to that end tag. The data flow
 * node creates its mapping definitions and data sets in OnInit and registers them with the model,
 * and its ReadXml depends on that having happened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace ConnectConfig
{
    public partial class ConfigModel
    {

        // ConfigModel contains a tree of TreeEntries.

        //-------------------------------------------------
        // Tree entry nodes
        //-------------------------------------------------

        public partial class ExcelConfig : TreeEntry
        {
            // Options to control what Connect does when a field has N/A item retrieved.
            public enum EDisplayNA
            {
                /// <summary>
                /// Indicate is the value WriteXml leaves out, so a displayNA attribute is written
                /// only for Blank or Zero, using the member name passed through
                /// XmlHelpers.LowercaseInitial and read back with ParseEnum.
                /// </summary>
                Indicate,
                Blank,
                Zero
            };
            /// <summary>
            /// Saved by member name like EDisplayNA. Indicate is not written, so only Blank and
            /// Value appear in the XML.
            /// </summary>
            public enum EDisplayStale
            {
                Indicate,
                Blank,
                Value
            };
            /// <summary>
            /// None is the value that is not written, so only Left or Right produce a
            /// defaultSnapTimestampPos attribute.
            /// </summary>
            public enum ESnapTimestampPos
            {
                None,
                Left,
                Right
            };
            /// <summary>
            /// Desc is the value that is not written, so only Asc ever produces a defaultSnapSort
            /// attribute.
            /// </summary>
            public enum ESnapSort
            {
                Asc,
                Desc
            };
            /// <summary>
            /// Saved as the integer value of the member rather than its name, so Text is 0,
            /// DateTime is 1 and DateTimeLocal is 2. Reordering or inserting members changes what
            /// existing saved numbers mean.
            /// </summary>
            public enum EDefaultDateTimeType
            {
                Text,
                DateTime,
                DateTimeLocal,
            };

            /// <summary>
            /// Also saved as an integer, with Disable (0) not written. SourceAliasIsProfile is
            /// stored as 1 and SourceAliasIsService as 2, so member order must stay fixed for saved
            /// files to load unchanged.
            /// </summary>
            public enum EEmulatePPProMode
            {
                Disable,
                SourceAliasIsProfile,
                SourceAliasIsService,
            };
            /// <summary>
            /// Saved by member name. All is not written, so only Subscription or Publishing produce
            /// an emulationCategory attribute.
            /// </summary>
            public enum EEmulationCategory
            {
                All,
                Subscription,
                Publishing
            };

            /// <summary>
            /// Saved as the emulationOverride attribute only when true. When the attribute is
            /// missing on load, the constructor's value stays.
            /// </summary>
            [Advanced]
            [Category("Emulation")]
            [Description("If two Excel add-ins attempt to expose the same function, usually the last add-in loaded 'wins'. If ConnectExcel is used to emulate functions provided by another add-in that must also be loaded, this " +
                "setting causes ConnectExcel to attempt always to 'win' the implementation of the functions that it is configured to emulate (even if the other add-in is loaded afterwards).")]
            [DefaultValue(false)]
            [PropertyOrder(340)]
            public bool EmulationOverride
            {
                get;
                set;
            }

            /// <summary>
            /// Zero means no writeLatencyStats attribute is written, and any other value, including
            /// a negative one, is written as is.
            /// </summary>
            [Advanced]
            [Category("Performance")]
            [Description("Write latency statistics to disk. Set to the number of statistics that should be recorded. This option is primarily for MDXT use. Enabling it will have a significant impact on performance.")]
            [DefaultValue(0)]
            [PropertyOrder(500)]
            public int WriteLatencyStats
            {
                get;
                set;
            }

            /// <summary>
            /// Not saved in the Properties element. WriteXml puts it in a separate Auditing element
            /// with a profile attribute, and does so only when the string is non-empty.
            /// </summary>
            [Category("SpreadsheetAuditing")]
            [Description("Set to the profile to use for spreadsheet auditing publishing in order to enable spreadsheet auditing. The profile will determine the provider and record name prefix/suffix used for spreadsheet auditing.\r\n" +
                "Clear to disable spreadsheet auditing.")]
            [DefaultValue("")]
            public string AuditingProfile
            {
                get;
                set;
            }

            /// <summary>
            /// This and the three flags below default to true, and only a false value is ever
            /// written, as an attribute of the UserEditable element.
            /// </summary>
            [Category("UserEditable")]
            [Description("Set to 'False' to disable user editing of default settings in the Excel Connect Options dialog")]
            [DefaultValue(true)]
            [PropertyOrder(10)]
            [Advanced]
            public bool UserEditableDefaults
            {
                get;
                set;
            }

            [Category("UserEditable")]
            [Description("Set to 'False' to disable user editing of performance tuning settings in the Excel Connect Options dialog")]
            [DefaultValue(true)]
            [PropertyOrder(20)]
            [Advanced]
            public bool UserEditablePerformance
            {
                get;
                set;
            }

            [Category("UserEditable")]
            [Description("Set to 'False' to disable user editing of display settings in the Excel Connect Options dialog")]
            [DefaultValue(true)]
            [PropertyOrder(30)]
            [Advanced]
            public bool UserEditableDisplay
            {
                get;
                set;
            }

            [Category("UserEditable")]
            [Description("Set to 'False' to disable user editing of emulation settings in the Excel Connect Options dialog")]
            [DefaultValue(true)]
            [PropertyOrder(40)]
            [Advanced]
            public bool UserEditableEmulation
            {
                get;
                set;
            }

            /// <summary>
            /// Carries no DefaultValue attribute, unlike most settings here. WriteXml writes it
            /// only when it differs from the empty string.
            /// </summary>
            [Category("DualPublishing")]
            [Description("Specify the name of the profile to use for dual publishing. When enabled, ConnectExcel will publish using the " +
                "dual publishing profile in addition  to the user-specified profile.")]
            [PropertyOrder(400)]
            public string DualPublishingProfile
            {
                get;
                set;
            }

            /// <summary>
            /// Written under the same rule as DualPublishingProfile: only when it differs from the
            /// empty string.
            /// </summary>
            [Category("DualPublishing")]
            [Description("Setting just DualPublishingProfile will result in this profile being used for all dual publishing. " +
                "Setting DualPublishingProfileSuffix will cause Connect to look for a profile with the name of the primary " +
                "publishing profile appended with the configured suffix; if this profile exists, it will be used for " +
                "dual publishing; otherwise the DualPublishingProfile will be used (if configured).")]
            [PropertyOrder(410)]
            public string DualPublishingProfileSuffix
            {
                get;
                set;
            }

            /// <summary>
            /// Runs XmlHelpers.InitDefaultProperties on the new instance before any XML is read.
            /// ReadXml assigns only the attributes it finds, so everything else keeps the values
            /// set here.
            /// </summary>
            public ExcelConfig() : base("ExcelConfig", 60)
            {
                XmlHelpers.InitDefaultProperties<ConfigModel.ExcelConfig>(this);
            }

            /// <summary>
            /// Writes a Properties element, then an optional UserEditable element, then an optional
            /// Auditing element, all as children of the element the caller opened. Some attributes
            /// are always written, but most are written only when they differ from a fixed value,
            /// which keeps saved files short.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteStartElement("Properties");

                // Unlike most settings, these two attributes are written whatever their value.
                writer.WriteAttributeString("snapScrollBlockSize", SnapScrollBlockSize.ToString());
                writer.WriteAttributeString("recordLimit", SubscriptionRecordLimit.ToString());
                // An enum setting at its omitted value writes nothing here. On load the missing
                // attribute leaves the constructor's value in place.
                if (DisplayNA != EDisplayNA.Indicate)
                {
                    writer.WriteAttributeString("displayNA", XmlHelpers.LowercaseInitial(DisplayNA.ToString()));
                }
                if (DisplayStale != EDisplayStale.Indicate)
                {
                    writer.WriteAttributeString("displayStale", XmlHelpers.LowercaseInitial(DisplayStale.ToString()));
                }
                // A zero frequency is not written. Any other value, negative included, is written
                // as a decimal string.
                if (DefaultTableFrequencySeconds != 0)
                {
                    writer.WriteAttributeString("defaultTableFrequencySeconds", DefaultTableFrequencySeconds.ToString());
                }
                if (DefaultSnapTimestampPos != ESnapTimestampPos.None)
                {
                    writer.WriteAttributeString("defaultSnapTimestampPos", XmlHelpers.LowercaseInitial(DefaultSnapTimestampPos.ToString()));
                }
                // The omitted sort order is Desc, not the first member, so only Asc produces an
                // attribute.
                if (DefaultSnapSort != ESnapSort.Desc)
                {
                    writer.WriteAttributeString("defaultSnapSort", XmlHelpers.LowercaseInitial(DefaultSnapSort.ToString()));
                }
                // Only true is written. A false value is represented by the attribute being
                // absent.
                if (DefaultListIncludeEmpty)
                {
                    writer.WriteAttributeString("defaultListIncludeEmpty", XmlHelpers.BoolToStr(DefaultListIncludeEmpty));
                }
                // The enum is written as a number: DateTimeLocal gives "2". ReadXml casts the
                // parsed integer back without a range check, so a number with no matching member
                // is stored as that raw value.
                if (DefaultDateTimeType != EDefaultDateTimeType.Text)
                {
                    writer.WriteAttributeString("defaultDateTimeType", ((int)DefaultDateTimeType).ToString());
                }
                if (EmulatePPPro != EEmulatePPProMode.Disable)
                {
                    writer.WriteAttributeString("emulatePPPro", ((int)EmulatePPPro).ToString());
                }
                // The profile name "RMDS" is the value that is not written. Any other string,
                // including an empty one, is written.
                if (EmulatePPProProfile != "RMDS")
                {
                    writer.WriteAttributeString("emulatePPProProfile", EmulatePPProProfile);
                }
                // Goes through XmlHelpers.WriteSetProp instead of an explicit comparison, so
                // whether the attribute appears depends on that helper.
                XmlHelpers.WriteSetProp(writer, "rdataDefaultProfile", RDataDefaultProfile);
                // A separator of ";" is not written. For example, "|" would produce
                // rdataRecordSeparator="|".
                if (RDataRecordSeparator != ";")
                {
                    writer.WriteAttributeString("rdataRecordSeparator", RDataRecordSeparator);
                }
                if (EmulateCV)
                {
                    writer.WriteAttributeString("emulateCV", XmlHelpers.BoolToStr(EmulateCV));
                }
                if (EmulationOverride)
                {
                    writer.WriteAttributeString("emulationOverride", XmlHelpers.BoolToStr(EmulationOverride));
                }
                if (EmulationCategory != EEmulationCategory.All)
                {
                    writer.WriteAttributeString("emulationCategory", XmlHelpers.LowercaseInitial(EmulationCategory.ToString()));
                }
                // An interval of 5 is not written. For example, 10 produces
                // rtdThrottleInterval="10".
                if (RTDThrottleInterval != 5)
                {
                    writer.WriteAttributeString("rtdThrottleInterval", RTDThrottleInterval.ToString());
                }
                // A value of 500 is not written. Any other value is written as a decimal string.
                if (XLSetInterruptTimems != 500)
                {
                    writer.WriteAttributeString("xlSetInterruptTimems", XLSetInterruptTimems.ToString());
                }
                // The four table settings are written whatever their values.
                writer.WriteAttributeString("tableRecordWriteLimit", TableRecordWriteLimit.ToString());
                writer.WriteAttributeString("tableCoalesceFields", XmlHelpers.BoolToStr(TableCoalesceFields));
                writer.WriteAttributeString("tableCoalesceRecordSkipLimit", TableCoalesceRecordSkipLimit.ToString());
                writer.WriteAttributeString("tableDisableApplicationEvents", XmlHelpers.BoolToStr(TableDisableApplicationEvents));
                if (WriteLatencyStats != 0)
                {
                    writer.WriteAttributeString("writeLatencyStats", WriteLatencyStats.ToString());
                }
                // Only positive values are written. A zero or negative lifetime leaves the
                // attribute out, so after reloading it comes back as the constructor's value
                // rather than the saved number.
                if (SubscriptionRecordLifetimeSeconds > 0)
                {
                    writer.WriteAttributeString("recordLifetimeSeconds", SubscriptionRecordLifetimeSeconds.ToString());
                }
                // Same rule as recordLifetimeSeconds: only a positive number of seconds is
                // written.
                if (SuspendPublishingOnWorkbookOpenSeconds > 0)
                {
                    writer.WriteAttributeString("suspendPublishingOnWorkbookOpenSeconds", SuspendPublishingOnWorkbookOpenSeconds.ToString());
                }
                // The period "10M" is not written. Any other string is written as is under the
                // name publishingHousekeepingPeriod.
                if (PubHousekeepingFrequency != "10M")
                {
                    writer.WriteAttributeString("publishingHousekeepingPeriod", PubHousekeepingFrequency);
                }
                if (DualPublishingProfile != "")
                {
                    writer.WriteAttributeString("dualPublishingProfile", DualPublishingProfile);
                }
                if (DualPublishingProfileSuffix != "")
                {
                    writer.WriteAttributeString("dualPublishingProfileSuffix", DualPublishingProfileSuffix);
                }
                // Only true is written for this flag and for PubSkipFieldsWithErrors below.
                if (ShowErrorDialogs)
                {
                    writer.WriteAttributeString("showErrorDialogs", XmlHelpers.BoolToStr(ShowErrorDialogs));
                }
                if (PubSkipFieldsWithErrors)
                {
                    writer.WriteAttributeString("publishingSkipFieldsWithErrors", XmlHelpers.BoolToStr(PubSkipFieldsWithErrors));
                }
                // Properties has to be closed here so that UserEditable and Auditing are written
                // as its siblings, not its children.
                writer.WriteEndElement();

                // The element is written only if at least one flag is false, and it carries only
                // the false flags. For example, with just UserEditableDisplay false, only a
                // display attribute is written. Missing attributes keep the constructor's true on
                // load.
                if (!UserEditableDefaults || !UserEditablePerformance || !UserEditableDisplay || !UserEditableEmulation)
                {
                    writer.WriteStartElement("UserEditable");
                    if (!UserEditableDefaults)
                    {
                        writer.WriteAttributeString("defaults", XmlHelpers.BoolToStr(false));
                    }
                    if (!UserEditablePerformance)
                    {
                        writer.WriteAttributeString("performance", XmlHelpers.BoolToStr(false));
                    }
                    if (!UserEditableDisplay)
                    {
                        writer.WriteAttributeString("display", XmlHelpers.BoolToStr(false));
                    }
                    if (!UserEditableEmulation)
                    {
                        writer.WriteAttributeString("emulation", XmlHelpers.BoolToStr(false));
                    }
                    writer.WriteEndElement();
                }

                // Auditing is written only for a non-empty profile, which is how an empty profile
                // (auditing disabled) is saved.
                if (AuditingProfile.Length > 0)
                {
                    writer.WriteStartElement("Auditing");
                    writer.WriteAttributeString("profile", AuditingProfile);
                    writer.WriteEndElement();
                }
            }

            /// <summary>
            /// Reads only the child elements. Nothing is read from the node's own element
            /// attributes, and nothing happens at all when readEnd is false, that is when the
            /// element has no content. The loop ends when it reaches this element's end tag, and it
            /// clears readEnd so the caller does not skip again.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                if (readEnd)
                {
                    // The name is captured before the loop moves the reader. Each child's end tag
                    // is consumed by SkipToEndElement, so a matching end tag seen here belongs to
                    // this element.
                    string sNodeName = reader.Name;
                    while (reader.Read())
                    {
                        if (XmlNodeType.EndElement == reader.NodeType && reader.Name == sNodeName)
                        {
                            readEnd = false;
                            break;
                        }
                        else if (XmlNodeType.Element == reader.NodeType)
                        {
                            // This must be read while the reader sits on the element itself. The
                            // attribute loop below moves the reader onto attributes, where
                            // IsEmptyElement no longer describes the element.
                            bool childReadEnd = !reader.IsEmptyElement;

                            switch (reader.Name)
                            {
                                // "Subscription" and "Properties" are parsed the same way, but
                                // WriteXml only ever writes "Properties".
                                case "Subscription":
                                case "Properties":
                                    {
                                        // Walks the attributes by index. Names not listed below
                                        // are ignored, so unknown attributes are dropped without
                                        // error.
                                        for (int i = 0; i < reader.AttributeCount; ++i)
                                        {
                                            reader.MoveToAttribute(i);
                                            switch (reader.Name)
                                            {
                                                case "snapScrollBlockSize":
                                                    // Int32.Parse throws FormatException on non-numeric
                                                    // text and OverflowException on out-of-range text,
                                                    // which stops the read at this attribute. The same
                                                    // holds for every integer setting below.
                                                    SnapScrollBlockSize = Int32.Parse(reader.Value);
                                                    break;
                                                case "recordLimit":
                                                    SubscriptionRecordLimit = Int32.Parse(reader.Value);
                                                    break;
                                                case "displayNA":
                                                    // Turns a saved member name, such as the one written
                                                    // by WriteXml, back into the enum through
                                                    // XmlHelpers.ParseEnum.
                                                    DisplayNA = XmlHelpers.ParseEnum<EDisplayNA>(reader.Value);
                                                    break;
                                                case "displayStale":
                                                    DisplayStale = XmlHelpers.ParseEnum<EDisplayStale>(reader.Value);
                                                    break;
                                                case "defaultTableFrequencySeconds":
                                                    DefaultTableFrequencySeconds = Int32.Parse(reader.Value);
                                                    break;
                                                case "defaultSnapTimestampPos":
                                                    DefaultSnapTimestampPos = XmlHelpers.ParseEnum<ESnapTimestampPos>(reader.Value);
                                                    break;
                                                case "defaultSnapSort":
                                                    DefaultSnapSort = XmlHelpers.ParseEnum<ESnapSort>(reader.Value);
                                                    break;
                                                case "defaultListIncludeEmpty":
                                                    DefaultListIncludeEmpty = XmlHelpers.StrToBool(reader.Value);
                                                    break;
                                                case "defaultDateTimeType":
                                                    // Parsed as a number, matching WriteXml, and cast
                                                    // without checking that the number names a member.
                                                    DefaultDateTimeType = (EDefaultDateTimeType)Int32.Parse(reader.Value);
                                                    break;
                                                case "emulatePPPro":
                                                    // Same integer cast as defaultDateTimeType, so "1"
                                                    // maps to SourceAliasIsProfile.
                                                    EmulatePPPro = (EEmulatePPProMode)Int32.Parse(reader.Value);
                                                    break;
                                                case "emulatePPProProfile":
                                                    // Stored exactly as read. An empty string is kept as
                                                    // an empty string rather than falling back to
                                                    // "RMDS".
                                                    EmulatePPProProfile = reader.Value;
                                                    break;
                                                case "rdataDefaultProfile":
                                                    RDataDefaultProfile = reader.Value;
                                                    break;
                                                case "rdataRecordSeparator":
                                                    RDataRecordSeparator = reader.Value;
                                                    break;
                                                case "emulateCV":
                                                    EmulateCV = XmlHelpers.StrToBool(reader.Value);
                                                    break;
                                                case "emulationOverride":
                                                    EmulationOverride = XmlHelpers.StrToBool(reader.Value);
                                                    break;
                                                case "emulationCategory":
                                                    EmulationCategory = XmlHelpers.ParseEnum<EEmulationCategory>(reader.Value);
                                                    break;
                                                case "rtdThrottleInterval":
                                                    RTDThrottleInterval = Int32.Parse(reader.Value);
                                                    break;
                                                case "xlSetInterruptTimems":
                                                    XLSetInterruptTimems = Int32.Parse(reader.Value);
                                                    break;
                                                case "tableRecordWriteLimit":
                                                    TableRecordWriteLimit = Int32.Parse(reader.Value);
                                                    break;
                                                case "tableCoalesceFields":
                                                    TableCoalesceFields = XmlHelpers.StrToBool(reader.Value);
                                                    break;
                                                case "tableCoalesceRecordSkipLimit":
                                                    TableCoalesceRecordSkipLimit = Int32.Parse(reader.Value);
                                                    break;
                                                case "tableDisableApplicationEvents":
                                                    TableDisableApplicationEvents = XmlHelpers.StrToBool(reader.Value);
                                                    break;
                                                case "writeLatencyStats":
                                                    WriteLatencyStats = Int32.Parse(reader.Value);
                                                    break;
                                                case "recordLifetimeSeconds":
                                                    SubscriptionRecordLifetimeSeconds = Int32.Parse(reader.Value);
                                                    break;
                                                case "suspendPublishingOnWorkbookOpenSeconds":
                                                    SuspendPublishingOnWorkbookOpenSeconds = Int32.Parse(reader.Value);
                                                    break;
                                                case "publishingHousekeepingPeriod":
                                                    PubHousekeepingFrequency = reader.Value;
                                                    break;
                                                case "dualPublishingProfile":
                                                    DualPublishingProfile = reader.Value;
                                                    break;
                                                case "dualPublishingProfileSuffix":
                                                    DualPublishingProfileSuffix = reader.Value;
                                                    break;
                                                case "showErrorDialogs":
                                                    ShowErrorDialogs = XmlHelpers.StrToBool(reader.Value);
                                                    break;
                                                case "publishingSkipFieldsWithErrors":
                                                    PubSkipFieldsWithErrors = XmlHelpers.StrToBool(reader.Value);
                                                    break;
                                            }
                                        }
                                    }
                                    break;
                                // Only the profile attribute is used. If the element is absent,
                                // AuditingProfile keeps its constructor value.
                                case "Auditing":
                                    {
                                        for (int i = 0; i < reader.AttributeCount; ++i)
                                        {
                                            reader.MoveToAttribute(i);
                                            switch (reader.Name)
                                            {
                                                case "profile":
                                                    AuditingProfile = reader.Value;
                                                    break;
                                            }
                                        }
                                    }
                                    break;
                                // Each attribute present sets its flag through
                                // XmlHelpers.StrToBool. Flags whose attribute is absent are not
                                // changed.
                                case "UserEditable":
                                    {
                                        for (int i = 0; i < reader.AttributeCount; ++i)
                                        {
                                            reader.MoveToAttribute(i);
                                            switch (reader.Name)
                                            {
                                                case "defaults":
                                                    UserEditableDefaults = XmlHelpers.StrToBool(reader.Value);
                                                    break;
                                                case "performance":
                                                    UserEditablePerformance = XmlHelpers.StrToBool(reader.Value);
                                                    break;
                                                case "display":
                                                    UserEditableDisplay = XmlHelpers.StrToBool(reader.Value);
                                                    break;
                                                case "emulation":
                                                    UserEditableEmulation = XmlHelpers.StrToBool(reader.Value);
                                                    break;
                                            }
                                        }
                                    }
                                    break;
                            }

                            // This reader never steps into child content, so the element's
                            // content is passed over up to its end tag here.
                            if (childReadEnd)
                            {
                                XmlHelpers.SkipToEndElement(reader);
                            }
                        }
                    }
                }
            }
        }

        [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
        public partial class CacheHostDataFlow : TreeEntry
        {
            /// <summary>
            /// The owning CacheHost, used only so that removing this node goes through the host.
            /// </summary>
            private CacheHost m_parent;
            /// <summary>
            /// Created in OnInit, not in the constructor. They stay null until then, which is why
            /// WriteXml checks for null and why ReadXml needs OnInit to have run first.
            /// </summary>
            private MappingDefs m_mappingDefs;
            private DataSets m_dataSets;

            public override string GetTreeDescription()
            {
                return "Configuration settings to manage the Connect Cache Host's Data Flow";
            }

            /// <summary>
            /// Written on every save, even when empty, and read back as is.
            /// </summary>
            [Description("To enable data flow to be configured and controlled dynamically through shared cache records, specify the name of the shared cache used for data flow configuration.")]
            [DefaultValue("")]
            public string ConfigurationCache
            {
                get;
                set;
            }

            /// <summary>
            /// Nothing in this class enforces the 1 to 64 range in the description. The parsed
            /// integer is stored and written unchanged.
            /// </summary>
            [Description("Number of data flow groups.\r\n" +
                "Number of threads that should be created to handle data flow.\r\n" +
                "The optimum value depends on the number of CPU cores on the host machine.\r\n" +
                "The value should be between 1 and 64")]
            [DefaultValue(1)]
            [Advanced]
            public int NumGroups
            {
                get;
                set;
            }

            /// <summary>
            /// Keeps the owning host and applies the property defaults before any XML is read.
            /// </summary>
            public CacheHostDataFlow(CacheHost cacheHost) : base("DataFlow", 100)
            {
                m_parent = cacheHost;
                XmlHelpers.InitDefaultProperties<ConfigModel.CacheHostDataFlow>(this);
            }

            /// <summary>
            /// Creates each child node only if it does not exist yet and announces it to the model
            /// under this node. The null checks make a repeated call do nothing, so the children
            /// are never created or registered twice.
            /// </summary>
            internal override void OnInit()
            {
                if (m_mappingDefs == null)
                {
                    m_mappingDefs = new MappingDefs(m_configModel);
                    m_configModel.NotifyAdded(m_mappingDefs, this);
                }
                if (m_dataSets == null)
                {
                    m_dataSets = new DataSets(m_configModel);
                    m_configModel.NotifyAdded(m_dataSets, this);
                }
            }

            /// <summary>
            /// Has the host drop its data flow node, then returns the host as the parent that is
            /// left.
            /// </summary>
            public override ConfigModel.TreeEntry RemoveAndReturnParent()
            {
                m_parent.RemoveDataFlow();
                return m_parent;
            }

            /// <summary>
            /// Attributes are written first, because XmlWriter accepts attributes only before any
            /// child element is started. Each child collection gets a wrapper element, and only
            /// when it exists and is not empty, so an empty collection leaves nothing in the XML.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteAttributeString("numGroups", NumGroups.ToString());
                writer.WriteAttributeString("configurationCache", ConfigurationCache);
                if (m_mappingDefs != null && !m_mappingDefs.IsEmpty())
                {
                    writer.WriteStartElement("FlowMappingDefs");
                    m_mappingDefs.WriteXml(writer);
                    writer.WriteEndElement();
                }
                if (m_dataSets != null && !m_dataSets.IsEmpty())
                {
                    writer.WriteStartElement("FlowDataSets");
                    m_dataSets.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }

            /// <summary>
            /// Reads the attributes of the current element first, while the reader is still on it,
            /// then walks the child elements under the same readEnd protocol as the other nodes.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                // This has to happen before the loop, because reader.Read() moves off the element
                // and its attributes can no longer be reached.
                XmlHelpers.ReadAttributes(reader, OnReadAttribute);
                if (readEnd)
                {
                    string nodeName = reader.Name;
                    while (reader.Read())
                    {
                        if (XmlNodeType.EndElement == reader.NodeType && reader.Name == nodeName)
                        {
                            readEnd = false;
                            break;
                        }
                        else if (XmlNodeType.Element == reader.NodeType)
                        {
                            // True when the child element has content and an end tag that someone
                            // must consume.
                            bool childReadEnd = !reader.IsEmptyElement;
                            switch (reader.Name)
                            {
                                case "FlowMappingDefs":
                                    // The child reads its own subtree and clears childReadEnd
                                    // when it has consumed the end tag itself. This relies on
                                    // OnInit having created m_mappingDefs and m_dataSets
                                    // beforehand, because otherwise these calls hit null.
                                    m_mappingDefs.ReadXml(reader, ref childReadEnd);
                                    break;
                                case "FlowDataSets":
                                    // Reads into the data sets created in OnInit, in the same way
                                    // as the mapping definitions above.
                                    m_dataSets.ReadXml(reader, ref childReadEnd);
                                    break;
                            }
                            // Covers children this method does not know, and known children whose
                            // reader left the end tag unread.
                            if (childReadEnd)
                                XmlHelpers.SkipToEndElement(reader);
                        }
                    }
                }
            }

            /// <summary>
            /// Handles only numGroups and configurationCache and ignores any other attribute name.
            /// A malformed numGroups value makes Int32.Parse throw.
            /// </summary>
            protected virtual void OnReadAttribute(string name, string value)
            {
                switch (name)
                {
                    case "numGroups":
                        { NumGroups = Int32.Parse(value); break; }
                    case "configurationCache":
                        { ConfigurationCache = value; break; }
                }
            }

            /// <summary>
            /// One output field of a mapping. The destination field name is stored as the tree item
            /// name, so the destination is what this node is known by in the tree.
            /// </summary>
            private class FieldMappingBase : TreeEntry
            {
                /// <summary>
                /// Unmapped is the value that is not written. ZeroToBlank is saved by name through
                /// LowercaseInitial.
                /// </summary>
                public enum EZeroMode
                {
                    Unmapped,
                    ZeroToBlank
                }

                /// <summary>
                /// Backing fields for Source and Fixed, so that their setters can also notify the
                /// model.
                /// </summary>
                private string m_source;
                private string m_fixed;

                public override string GetTreeDescription()
                {
                    return "Field mapping";
                }

                [PropertyOrder(10)]
                [Description("Optional description of field")]
                [DefaultValue("")]
                public string Description
                {
                    get;
                    set;
                }

                [PropertyOrder(20)]
                [Description("Destination (output) field name")]
                [DefaultValue("")]
                public string Destination
                {
                    // The destination is the node's ItemName. Changing it renames the tree entry
                    // itself.
                    get { return ItemName; }
                    // Each of Destination, Source and Fixed calls renamed(), because all three
                    // appear in GetTreeDisplayName.
                    set { SetItemName(value); renamed(); }
                }

                [PropertyOrder(30)]
                [Description("Source (input) field name")]
                [DefaultValue("")]
                public string Source
                {
                    get { return m_source; }
                    set { m_source = value; renamed(); }
                }

                /// <summary>
                /// The setter stores any value, but WriteXml saves Fixed only when Source is empty.
                /// A fixed value set alongside a source is therefore lost on reload.
                /// </summary>
                [PropertyOrder(40)]
                [Description("Set output field to fixed value. Only used if Source is empty.")]
                [DefaultValue("")]
                public string Fixed
                {
                    get { return m_fixed; }
                    set { m_fixed = value; renamed(); }
                }

                [PropertyOrder(50)]
                [Description("Scale factor by which value of input field (which must be numeric) is multiplied, or empty if no scaling applied")]
                [DefaultValue("")]
                public string ScaleFactor
                {
                    get;
                    set;
                }

                [PropertyOrder(60)]
                [Description("Number of decimal places to round output value to (if numeric), or empty if no rounding applied")]
                [DefaultValue("")]
                public string DecimalPlaces
                {
                    get;
                    set;
                }

                [PropertyOrder(65)]
                [Description("Optionally map zero values to blanks")]
                [DefaultValue(EZeroMode.Unmapped)]
                public EZeroMode ZeroMode
                {
                    get;
                    set;
                }

                [PropertyOrder(70)]
                [Description("Prefix to add to beginning of value (after any scaling and rounding).")]
                [DefaultValue("")]
                public string Prefix
                {
                    get;
                    set;
                }

                [PropertyOrder(80)]
                [Description("Suffix to add to end of value (after any scaling and rounding).")]
                [DefaultValue("")]
                public string Suffix
                {
                    get;
                    set;
                }

                /// <summary>
                /// Tells the model that the displayed name may have changed. It does nothing until
                /// a model is attached.
                /// </summary>
                private void renamed()
                {
                    if (m_configModel != null)
                    {
                        m_configModel.NotifyRenamed(this);
                    }
                }

                /// <summary>
                /// Builds the label shown in the tree. For example, source "bid" and destination
                /// "BID" give bid -&gt; BID, while an empty source with fixed value X gives "X"
                /// -&gt; BID in quotes.
                /// </summary>
                public override string GetTreeDisplayName()
                {
                    // An empty destination means the mapping has no name yet, whatever its source
                    // or fixed value.
                    if (ItemName.Length == 0)
                    {
                        return "<new field mapping>";
                    }

                    string text;
                    // The source is used when it is set, or when there is no fixed value either,
                    // in which case the label begins with an empty source followed by " -> ".
                    if (Source.Length > 0 || Fixed.Length == 0)
                    {
                        text = Source;
                    }
                    else
                    {
                        text = "\"" + Fixed + "\"";
                    }
                    text += " -> " + Destination;

                    return text;
                }

                /// <summary>
                /// Sets the model before applying the defaults, so renamed() can already reach the
                /// model if the defaults go through the property setters.
                /// </summary>
                public FieldMappingBase(ConfigModel model) : base("", 1)
                {
                    m_configModel = model;
                    XmlHelpers.InitDefaultProperties<ConfigModel.CacheHostDataFlow.FieldMappingBase>(this);
                }

                /// <summary>
                /// The destination is always written. The other properties go through
                /// XmlHelpers.WriteSetProp, and fixed is offered only when Source is empty,
                /// matching the rule in GetTreeDisplayName.
                /// </summary>
                public override void WriteXml(XmlWriter writer)
                {
                    writer.WriteAttributeString("destination", Destination);
                    XmlHelpers.WriteSetProp(writer, "source", Source);
                    if (Source.Length == 0)
                    {
                        XmlHelpers.WriteSetProp(writer, "fixed", Fixed);
                    }
                    XmlHelpers.WriteSetProp(writer, "decimalPlaces", DecimalPlaces);
                    // The unmapped zero mode is not written. ZeroToBlank is written by name.
                    if (ZeroMode != EZeroMode.Unmapped)
                    {
                        writer.WriteAttributeString("zeroMode", XmlHelpers.LowercaseInitial(ZeroMode.ToString()));
                    }
                    XmlHelpers.WriteSetProp(writer, "scaleFactor", ScaleFactor);
                    XmlHelpers.WriteSetProp(writer, "prefix", Prefix);
                    XmlHelpers.WriteSetProp(writer, "suffix", Suffix);
                    XmlHelpers.WriteSetProp(writer, "description", Description);
                }

                /// <summary>
                /// Reads only this element's attributes and never touches readEnd. Any content
                /// inside a FieldMapping element is therefore skipped by the caller.
                /// </summary>
                public override void ReadXml(XmlReader reader, ref bool readEnd)
                {
                    XmlHelpers.ReadAttributes(reader, OnReadAttribute);
                }

                /// <summary>
                /// Each assignment goes through the property setter, so setting source, destination
                /// or fixed also notifies the model of a rename. Unknown names are ignored.
                /// </summary>
                protected virtual void OnReadAttribute(string name, string value)
                {
                    switch (name)
                    {
                        case "source":
                            { Source = value; break; }
                        case "destination":
                            { Destination = value; break; }
                        case "fixed":
                            { Fixed = value; break; }
                        case "decimalPlaces":
                            { DecimalPlaces = value; break; }
                        case "zeroMode":
                            { ZeroMode = XmlHelpers.ParseEnum<EZeroMode>(value); break; }
                        case "scaleFactor":
                            { ScaleFactor = value; break; }
                        case "prefix":
                            { Prefix = value; break; }
                        case "suffix":
                            { Suffix = value; break; }
                        case "description":
                            { Description = value; break; }
                    }
                }

            }

            private partial class MappingDefs : TreeEntry
            {
                /// <summary>
                /// The node that holds the reusable mapping definitions and is created by
                /// CacheHostDataFlow.OnInit.
                /// </summary>
                public override string GetTreeDescription()
                {
                    return "Mapping definitions define sets of input and output fields that can be reused by multiple data sets";
                }

                /// <summary>
                /// The mapping definitions this node holds.
                /// </summary>
                private List<ConfigModel.CacheHostDataFlow.MappingDef> m_items = new List<MappingDef>();
                private int m_nextItemNum = 1;

                /// <summary>
                /// Named "MappingDefinitions" in the tree and keeps the model passed in by the data
                /// flow node.
                /// </summary>
                public MappingDefs(ConfigModel model) : base("MappingDefinitions", 10)
                {
                    m_configModel = model;
                }
            }

            /// <summary>
            /// A named set of field mappings that belongs to a MappingDefs node and is removed
            /// through it.
            /// </summary>
            private class MappingDef : TreeEntry
            {
                /// <summary>
                /// The owning MappingDefs, which RemoveAndReturnParent asks to remove this
                /// definition.
                /// </summary>
                private ConfigModel.CacheHostDataFlow.MappingDefs m_parent;

                public override string GetTreeDescription()
                {
                    return "A mapping definition defines a set of input and output fields that can be reused by multiple data sets";
                }

                [PropertyOrder(10)]
                [Description("Unique name for this mapping definition")]
                [DefaultValue("")]
                public string Name
                {
                    // The name is the tree ItemName. Setting it also notifies the model when one
                    // is attached.
                    get { return ItemName; }
                    set { SetItemName(value); if (m_configModel != null) { m_configModel.NotifyRenamed(this); } }
                }

                /// <summary>
                /// A field mapping that keeps its owning MappingDef so that it can remove itself
                /// from that definition's list.
                /// </summary>
                [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
                public class FieldMapping : FieldMappingBase
                {
                    private ConfigModel.CacheHostDataFlow.MappingDef m_parent;

                    public FieldMapping(ConfigModel model, ConfigModel.CacheHostDataFlow.MappingDef parent) : base(model)
                    {
                        m_parent = parent;
                    }

                    /// <summary>
                    /// Removes this mapping from the parent's list and returns the parent as the
                    /// node that remains.
                    /// </summary>
                    public override ConfigModel.TreeEntry RemoveAndReturnParent()
                    {
                        m_parent.Remove(this);
                        return m_parent;
                    }
                }

                /// <summary>
                /// List order is the order in which WriteXml emits the FieldMapping elements.
                /// </summary>
                private List<FieldMapping> m_items = new List<FieldMapping>();

                /// <summary>
                /// Keeps both the model and the owning MappingDefs, which RemoveAndReturnParent
                /// depends on.
                /// </summary>
                public MappingDef(string itemName, ConfigModel model, ConfigModel.CacheHostDataFlow.MappingDefs parent) : base(itemName, 1)
                {
                    m_configModel = model;
                    m_parent = parent;
                }

                /// <summary>
                /// Announces each mapping already in the list to the model under this definition.
                /// </summary>
                internal override void OnInit()
                {
                    foreach (FieldMapping item in m_items)
                    {
                        m_configModel.NotifyAdded(item, this);
                    }
                }

                /// <summary>
                /// Field Mapping is the only kind of child a mapping definition offers.
                /// </summary>
                public override string[] GetAddItemTypes()
                {
                    List<string> ret = new List<string>
                    {
                        "Field Mapping"
                    };
                    return ret.ToArray();
                }

                /// <summary>
                /// The type and form arguments are not used, so a FieldMapping is always created.
                /// It is built with the model passed in, but announced through this node's own
                /// model.
                /// </summary>
                public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
                {
                    FieldMapping newItem = new FieldMapping(model, this);
                    m_items.Add(newItem);
                    m_configModel.NotifyAdded(newItem, this);
                    return newItem;
                }

                /// <summary>
                /// List.Remove removes only the first matching reference and does nothing if the
                /// item is not in the list.
                /// </summary>
                public void Remove(FieldMapping item)
                {
                    m_items.Remove(item);
                }

                /// <summary>
                /// Removal goes through the owning MappingDefs, which is then returned as the
                /// remaining parent.
                /// </summary>
                public override ConfigModel.TreeEntry RemoveAndReturnParent()
                {
                    m_parent.Remove(this);
                    return m_parent;
                }

                /// <summary>
                /// Writes the name attribute, then one FieldMapping element per item in list order.
                /// An empty list leaves just the name.
                /// </summary>
                public override void WriteXml(XmlWriter writer)
                {
                    writer.WriteAttributeString("name", Name);
                    if (m_items.Count > 0)
                    {
                        foreach (FieldMapping item in m_items)
                        {
                            writer.WriteStartElement("FieldMapping");
                            item.WriteXml(writer);
                            writer.WriteEndElement();
                        }
                    }
                }

                /// <summary>
                /// Reads the name attribute first, then, only if the element has content, walks its
                /// children until its own end tag and clears readEnd there.
                /// </summary>
                public override void ReadXml(XmlReader reader, ref bool readEnd)
                {
                    XmlHelpers.ReadAttributes(reader, OnReadAttribute);
                    if (readEnd)
                    {
                        string nodeName = reader.Name;
                        while (reader.Read())
                        {
                            if (XmlNodeType.EndElement == reader.NodeType && reader.Name == nodeName)
                            {
                                readEnd = false;
                                break;
                            }
                            else if (XmlNodeType.Element == reader.NodeType)
                            {
                                bool childReadEnd = !reader.IsEmptyElement;
                                switch (reader.Name)
                                {
                                    case "FieldMapping":
                                        {
                                            // The mapping is built with this node as its parent so
                                            // that it can later remove itself. It reads its
                                            // attributes, then it is added to the list and
                                            // announced to the model.
                                            FieldMapping newItem = new FieldMapping(m_configModel, this);
                                            newItem.ReadXml(reader, ref childReadEnd);
                                            m_items.Add(newItem);
                                            m_configModel.NotifyAdded(newItem, this);
                                            break;
                                        }
                                }
                                // FieldMappingBase.ReadXml never clears childReadEnd, so a
                                // non-empty FieldMapping element always reaches this skip.
                                if (childReadEnd)
                                    XmlHelpers.SkipToEndElement(reader);
                            }
                        }
                    }
                }

                /// <summary>
                /// Handles only the name attribute. Because it goes through the Name setter, it
                /// also renames the tree entry.
                /// </summary>
                protected virtual void OnReadAttribute(string name, string value)
                {
                    switch (name)
                    {
                        case "name":
                            { Name = value; break; }
                    }
                }
            }
        }

    }
}
