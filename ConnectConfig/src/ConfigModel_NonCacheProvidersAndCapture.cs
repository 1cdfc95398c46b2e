/*
 * Loads and saves several sections of the configuration tree as XML: the default provider names,
 * tick and snapshot capture rules, and data collection tasks. Each entry writes its own attributes
 * in WriteXml and reads them back in ReadXml. The containers CaptureRules and DataCollectionTasks
 * write the wrapping elements, and when reading they loop over child elements until they reach
 * their own end tag. The readEnd flag is passed by reference and says whether an end tag is still
 * to be consumed; a reader that consumes that tag sets the flag false so its caller does not skip
 * past it again. Containers create child entries, keep them in lists and report each addition to
 * the shared ConfigModel through NotifyAdded, while each child keeps a reference to its container
 * so it can detach itself.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Xml;

namespace ConnectConfig
{
    public partial class ConfigModel
    {


        /// <summary>
        /// Options for Default Providers.
        /// </summary>
        public partial class DefaultProviders : TreeEntry
        {
            /// <summary>
            /// Writes one child element per provider, each holding the provider name in a "name"
            /// attribute. Subscription and Publishing are written in every case. MessageQueues and
            /// History are written only when their names are non-empty, so an empty name leaves
            /// that element out of the file.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                // Required providers first
                writer.WriteStartElement("Subscription");
                writer.WriteAttributeString("name", SubscriptionProvider);
                writer.WriteEndElement();

                writer.WriteStartElement("Publishing");
                writer.WriteAttributeString("name", PublishingProvider);
                writer.WriteEndElement();

                // An empty MessageQueuesProvider produces no element. When reading, an absent
                // element leaves the property at whatever value it already had.
                if (MessageQueuesProvider.Length > 0)
                {
                    writer.WriteStartElement("MessageQueues");
                    writer.WriteAttributeString("name", MessageQueuesProvider);
                    writer.WriteEndElement();
                }

                // Optional history provider
                if (HistoryProvider.Length > 0)
                {
                    writer.WriteStartElement("History");
                    writer.WriteAttributeString("name", HistoryProvider);
                    writer.WriteEndElement();
                }
            }




            /// <summary>
            /// Reads provider child elements until the end tag of the element the reader was on at
            /// entry. CaptureRules fills the readEnd slot of its readers from !IsEmptyElement, and
            /// the same rule applies here: true means the element has content and an end tag still
            /// to consume.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                // With readEnd false there is no content to scan. Entering the loop would read
                // past this element into the nodes that follow it, because no matching end tag
                // would ever arrive.
                if (!readEnd)
                {
                    return;
                }

                // Track the initial start element: </element_name>
                string ourElement = reader.Name;
                // Each Read moves forward one node. Whitespace, comments and text nodes fail both
                // tests below and are ignored.
                while (reader.Read())
                {
                    // Only an end tag whose name matches the starting element ends the scan. The
                    // end tags of non-empty provider children are consumed by SkipToEndElement
                    // below, so they never reach this test.
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == ourElement)
                    {
                        // Signal to the caller that the end tag has already been consumed here, so
                        // it must not call SkipToEndElement again.
                        readEnd = false;
                        break;
                    }

                    if (XmlNodeType.Element == reader.NodeType)
                    {
                        // Names are matched case-sensitively against the spellings WriteXml uses.
                        // An element with any other name sets nothing, but its content is still
                        // skipped below.
                        string providerType = reader.Name;
                        switch (providerType)
                        {
                            case "Subscription":
                                {
                                    // If the element has no "name" attribute, GetAttribute returns
                                    // null and the current value is kept. An attribute that is
                                    // present but empty does overwrite the value with the empty
                                    // string.
                                    string name = reader.GetAttribute("name");
                                    if (name != null)
                                    {
                                        SubscriptionProvider = name;
                                    }
                                    break;
                                }
                            case "Publishing":
                                {
                                    string name = reader.GetAttribute("name");
                                    if (name != null)
                                    {
                                        PublishingProvider = name;
                                    }
                                    break;
                                }
                            case "MessageQueues":
                                {
                                    string name = reader.GetAttribute("name");
                                    if (name != null)
                                    {
                                        MessageQueuesProvider = name;
                                    }
                                    break;
                                }
                            case "History":
                                {
                                    string name = reader.GetAttribute("name");
                                    if (name != null)
                                    {
                                        HistoryProvider = name;
                                    }
                                    break;
                                }
                        }

                        // Content inside a provider element is never read. Skipping to its end tag
                        // stops nested elements from being taken for further providers. An empty
                        // element such as <History name="x"/> has no end tag, so it is not
                        // skipped.
                        if (!reader.IsEmptyElement)
                        {
                            XmlHelpers.SkipToEndElement(reader);
                        }
                    }
                }
            }
        }





        /// <summary>
        /// Capture rule base class defining common configuration properties and behavior for derived classes <c>TickCaptureRule</c> & <c>SnapshotCaptureRule</c>.<br/>
        /// Do not create instances of <c>CaptureRuleBase</c> directly.
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        public class CaptureRuleBase : TreeEntry
        {
            #region Properties
            /// <summary>
            /// Derived rules place their own properties among these PropertyOrder values.
            /// TickCaptureRule uses 200 and 210, which fall between ExcludeFields and TargetGroups,
            /// and SnapshotCaptureRule puts Periodicity at 140, just before Fields.
            /// </summary>
            [PropertyOrder(10),
            Description("Rule name"),
            DefaultValue("")]
            public string Name
            {
                get
                {
                    return ItemName;
                }
                set
                {
                    SetItemName(value);
                    // ReadXml reaches this setter through OnReadAttribute. When no model is
                    // attached, the name changes without any rename report.
                    if (m_configModel != null)
                    {
                        m_configModel.NotifyRenamed(this);
                    }
                }
            }

            /// <summary>
            /// Enable is written as an attribute in every case, unlike the optional string
            /// properties, which go through WriteSetProp.
            /// </summary>
            [PropertyOrder(20),
            Description("Set to False to disable the capture rule"),
            DefaultValue(true)]
            public bool Enable { get; set; }

            [PropertyOrder(100),
            Description("Name of Capture Connector to use with this capture rule. This must match the name of a Capture provider defined in the configuration."),
            DefaultValue("")]
            public string CaptureConnector { get; set; }

            /// <summary>
            /// Fields and ExcludeFields are alternatives when saving, because WriteXml only tries
            /// excludeFields when the call that writes fields returns false.
            /// </summary>
            [PropertyOrder(150),
            Description("Comma-separated list of the fields to capture. Leave empty (default) to capture all fields. Alternatively, ExcludeFields may be used."),
            DefaultValue("")]
            public string Fields { get; set; }

            [PropertyOrder(160),
            Description("To capture all fields except those listed, specify a comma-separated list of the fields not to capture. This may be used as an alternative to Fields."),
            DefaultValue("")]
            public string ExcludeFields { get; set; }

            [PropertyOrder(300),
            Description("Comma-separated list of groups to be captured. Leave empty (default) to capture all groups. Use \"default\" to refer to the default group."),
            DefaultValue("")]
            public string TargetGroups { get; set; }

            /// <summary>
            /// Saved under the attribute names targetRecordsFile and targetRecordsList, and
            /// OnReadAttribute maps those names back to RecordsFile and RecordsList.
            /// </summary>
            [PropertyOrder(310),
            Description("Name of file listing (one per line) the names of the records to be captured. The records will be captured in all configured groups. If omitted (default), all records will be captured (unless RecordsList is configured). Only RecordsFile or RecordsList may be used."),
            Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor)),
            DefaultValue("")]
            public string RecordsFile { get; set; }

            [PropertyOrder(320),
            Description("Name of list defining records to capture. A record in a group will be captured if the list of this name in the same group includes it. If omitted (default), all records will be captured (unless RecordsFile is configured). Only RecordsFile or RecordsList may be used."),
            DefaultValue("")]
            public string RecordsList { get; set; }
            #endregion




            #region Methods
            /// <summary>
            /// Sets up neither the model nor the property defaults. The derived constructors attach
            /// the model and the container and then initialise the defaults.
            /// </summary>
            public CaptureRuleBase(string itemName, int sortPos) : base(itemName, sortPos)
            {
            }




            /// <summary>
            /// Writes only attributes, onto an element the caller has already opened. CaptureRules
            /// opens and closes TickCaptureRule or SnapshotCaptureRule around this call, and
            /// derived rules append their own attributes after these ones.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                // The name, enable and captureConnector attributes appear in the output even when
                // their values are empty. The remaining string properties go through WriteSetProp.
                writer.WriteAttributeString("name", Name);
                writer.WriteAttributeString("enable", XmlHelpers.BoolToStr(Enable));
                writer.WriteAttributeString("captureConnector", CaptureConnector);
                // excludeFields is attempted only when this call returns false, so ExcludeFields
                // is never saved alongside a fields attribute that was written.
                if (!XmlHelpers.WriteSetProp(writer, "fields", Fields))
                {
                    XmlHelpers.WriteSetProp(writer, "excludeFields", ExcludeFields);
                }
                XmlHelpers.WriteSetProp(writer, "targetGroups", TargetGroups);
                XmlHelpers.WriteSetProp(writer, "targetRecordsFile", RecordsFile);
                XmlHelpers.WriteSetProp(writer, "targetRecordsList", RecordsList);
            }




            /// <summary>
            /// Reads attributes only and leaves readEnd untouched. The container that created the
            /// rule therefore stays responsible for skipping any child content and the end tag.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                // ReadAttributes passes each attribute name and value to OnReadAttribute, so
                // derived rules extend loading by overriding that one method.
                XmlHelpers.ReadAttributes(reader, OnReadAttribute);
            }




            /// <summary>
            /// Each known attribute sets one property, and unknown names are ignored. The overrides
            /// in TickCaptureRule and SnapshotCaptureRule handle their own names first and hand the
            /// rest to this method.
            /// </summary>
            protected virtual void OnReadAttribute(string name, string value)
            {
                switch (name)
                {
                    case "name":
                        Name = value;
                        break;
                    case "enable":
                        // StrToBool is the reading counterpart of the BoolToStr call used in
                        // WriteXml.
                        Enable = XmlHelpers.StrToBool(value);
                        break;
                    case "captureConnector":
                        CaptureConnector = value;
                        break;
                    case "fields":
                        Fields = value;
                        break;
                    case "excludeFields":
                        ExcludeFields = value;
                        break;
                    case "targetGroups":
                        TargetGroups = value;
                        break;
                    case "targetRecordsFile":
                        RecordsFile = value;
                        break;
                    case "targetRecordsList":
                        RecordsList = value;
                        break;
                }
            }
            #endregion
        }




        /// <summary>
        /// A Tick Capture Rule controls what data should be captured on every update (tick)
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        public class TickCaptureRule : CaptureRuleBase
        {
            #region Private Members
            /// <summary>
            /// The container that created this rule; RemoveAndReturnParent detaches the rule from
            /// it.
            /// </summary>
            private CaptureRules m_parent;
            #endregion




            #region Overrides of TreeEntry
            /// <summary>
            /// Returns a fixed description string for this kind of entry.
            /// </summary>
            public override string GetTreeDescription()
            {
                return "A Tick Capture Rule controls what data should be captured on every update (tick).";
            }
            #endregion




            #region Properties
            /// <summary>
            /// StartTime and EndTime are saved as startTime and endTime, and only when set.
            /// SnapshotCaptureRule uses the same attribute names for its interval bounds.
            /// </summary>
            [PropertyOrder(200),
            Description("Optionally enter start time in the format HH:MM (local timezone). Ticks before the start time will not be captured."),
            DefaultValue("")]
            public string StartTime { get; set; }

            [PropertyOrder(210),
            Description("Optionally enter end time in the format HH:MM (local timezone). Ticks after the end time will not be captured."),
            DefaultValue("")]
            public string EndTime { get; set; }
            #endregion




            #region Methods
            /// <summary>
            /// Passes sort position 0 to the base, whereas snapshot rules pass 1.
            /// </summary>
            public TickCaptureRule(string itemName, ConfigModel configModel, CaptureRules parent) : base(itemName, 0)
            {
                m_configModel = configModel;
                m_parent = parent;
                // SetItemName runs after InitDefaultProperties, so the item name passed in is what
                // remains, whatever that call does to Name, whose default is the empty string.
                XmlHelpers.InitDefaultProperties<TickCaptureRule>(this);
                // Uses SetItemName rather than the Name setter, so no rename is reported to the
                // model for a rule that has not yet been reported as added.
                SetItemName(itemName);
            }




            /// <summary>
            /// Only removes the rule from the container's list and returns the container; no
            /// removal is reported from here.
            /// </summary>
            public override TreeEntry RemoveAndReturnParent()
            {
                m_parent.Remove(this);
                return m_parent;
            }




            /// <summary>
            /// Writes the shared attributes first, then startTime and endTime, each only when set.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                base.WriteXml(writer);
                XmlHelpers.WriteSetProp(writer, "startTime", StartTime);
                XmlHelpers.WriteSetProp(writer, "endTime", EndTime);
            }




            /// <summary>
            /// Tick-specific names are matched first. Every other name goes to the base method,
            /// which handles the shared names and ignores unknown ones.
            /// </summary>
            protected override void OnReadAttribute(string name, string value)
            {
                switch (name)
                {
                    case "startTime":
                        StartTime = value;
                        break;
                    case "endTime":
                        EndTime = value;
                        break;
                    default:
                        base.OnReadAttribute(name, value);
                        break;
                }
            }
            #endregion
        }
        #region SnapshotCaptureRule
        /// <summary>
        /// A Snapshot Capture Rule defines configuration and behavior when capturing snapshots
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        public class SnapshotCaptureRule : CaptureRuleBase
        {
            /// <summary>
            /// The owning container, used by RemoveAndReturnParent.
            /// </summary>
            private CaptureRules m_parent;




            #region Overrides of TreeEntry
            /// <summary>
            /// Returns a fixed description string for snapshot rules.
            /// </summary>
            public override string GetTreeDescription()
            {
                return "A Snapshot Capture Rule defines data captured on a schedule (at regular intervals or at specified times).";
            }
            #endregion




            #region Enums
            /// <summary>
            /// Define the <c>DayOfWeek</c> values corresponding to .Net Framework values plus an additional entry for "any day"
            /// </summary>
            public enum EDayOfWeek
            {
                /// <summary>
                /// Unrestricted (-1) is outside the .NET DayOfWeek range of 0 to 6 and marks no
                /// weekday restriction; WriteXml leaves dayOfWeek out for it. Sunday to Saturday
                /// keep the System.DayOfWeek numbers, so casting between the two types maps each
                /// day to the same day.
                /// </summary>
                Unrestricted = -1,
                Sunday = 0,
                Monday = 1,
                Tuesday = 2,
                Wednesday = 3,
                Thursday = 4,
                Friday = 5,
                Saturday = 6
            }
            #endregion




            #region Properties
            /// <summary>
            /// Periodicity is written even when empty, unlike the other string schedule properties,
            /// which are written only when set.
            /// </summary>
            [PropertyOrder(140),
            Description("Periodicity identifier for data captured by this rule. This is a short identifier which is later used when retrieving the captured data."),
            DefaultValue("")]
            public string Periodicity { get; set; }

            /// <summary>
            /// Saved under startTime and endTime, the same names TickCaptureRule uses. When
            /// reading, intervalStart and intervalEnd are also accepted for these two properties.
            /// </summary>
            [PropertyOrder(400),
            Description("For regular capture, optionally enter start time in the format HH:MM (local timezone)."),
            DefaultValue("")]
            public string IntervalStart { get; set; }

            [PropertyOrder(410),
            Description("For regular capture, optionally enter end time in the format HH:MM (local timezone)."),
            DefaultValue("")]
            public string IntervalEnd { get; set; }

            /// <summary>
            /// The frequency is stored exactly as typed, for example "10M"; nothing in this class
            /// parses the number or the unit.
            /// </summary>
            [PropertyOrder(420),
            Description("For regular capture, specify capture frequency as a number and a unit; for example, \"1H\" to capture hourly or \"10M\" to capture every 10 minutes. Capture occurs only between IntervalStart and IntervalEnd when these are specified."),
            DefaultValue("")]
            public string IntervalPeriod { get; set; }

            [PropertyOrder(430),
            Description("To capture at specified times only (as opposed to regular capture), specify a list of times here in the format HH:MM. For example, to capture at 10am and 2.15pm (local time), enter \"10:00 14:15\"."),
            DefaultValue("")]
            public string Times { get; set; }

            /// <summary>
            /// ActiveFriday, ActiveSaturday and ActiveSunday are written on every save, each
            /// converted with BoolToStr.
            /// </summary>
            [PropertyOrder(440),
            Description("Enable capturing on Fridays"),
            DefaultValue(true)]
            public bool ActiveFriday { get; set; }

            [PropertyOrder(450),
            Description("Enable capturing on Saturdays"),
            DefaultValue(false)]
            public bool ActiveSaturday { get; set; }

            [PropertyOrder(460),
            Description("Enable capturing on Sundays"),
            DefaultValue(false)]
            public bool ActiveSunday { get; set; }

            /// <summary>
            /// Left out of the XML when Unrestricted. Otherwise WriteXml writes the member name,
            /// for example "Monday", and ParseEnum converts that text back when loading.
            /// </summary>
            [PropertyOrder(470),
            Description("Day of week on which to capture, for weekly capture. Set to 'Unrestricted' otherwise (default)."),
            DefaultValue(EDayOfWeek.Unrestricted)]
            public EDayOfWeek DayOfWeek { get; set; }

            /// <summary>
            /// Only values above 0 are written, so both 0 and negative values are left out of the
            /// file. On load the text goes through int.Parse.
            /// </summary>
            [PropertyOrder(480),
            Description("Day of month on which to capture, for monthly capture. Set to 0 otherwise (default) to allow capture rule to run on any day of the month."),
            DefaultValue(0)]
            public int DayOfMonth { get; set; }

            /// <summary>
            /// Dates is written only when it differs from the empty string.
            /// </summary>
            [PropertyOrder(490),
            Description("For capture on specific days of the year, enter one or more dates (separated with spaces) in the format \"DD-Mmm\", e.g. \"31-Mar 30-Jun 30-Sep 31-Dec\""),
            DefaultValue("")]
            public string Dates { get; set; }

            [PropertyOrder(570),
            Description("Store field timestamps (of last update) in addition to values"),
            DefaultValue(false)]
            public bool StoreFieldTimestamps { get; set; }
            #endregion




            #region Methods
            /// <summary>
            /// Passes sort position 1. Apart from that, construction follows the same steps and
            /// order as TickCaptureRule.
            /// </summary>
            public SnapshotCaptureRule(string itemName, ConfigModel configModel, CaptureRules parent) : base(itemName, 1)
            {
                m_configModel = configModel;
                m_parent = parent;
                XmlHelpers.InitDefaultProperties<SnapshotCaptureRule>(this);
                SetItemName(itemName);
            }




            /// <summary>
            /// Removes the rule from its container's list and returns the container, without
            /// reporting the removal.
            /// </summary>
            public override TreeEntry RemoveAndReturnParent()
            {
                m_parent.Remove(this);
                return m_parent;
            }




            /// <summary>
            /// Writes the shared attributes, then the schedule. For example, a rule with
            /// IntervalPeriod "1H", DayOfWeek Monday, DayOfMonth 0 and Dates "" gets
            /// intervalPeriod="1H", dayOfWeek="Monday" and the three active flags, but no
            /// dayOfMonth or dates attribute.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                base.WriteXml(writer);
                writer.WriteAttributeString("periodicity", Periodicity);
                // IntervalStart and IntervalEnd are saved as startTime and endTime rather than
                // intervalStart and intervalEnd. OnReadAttribute accepts both spellings.
                XmlHelpers.WriteSetProp(writer, "startTime", IntervalStart);
                XmlHelpers.WriteSetProp(writer, "endTime", IntervalEnd);
                XmlHelpers.WriteSetProp(writer, "intervalPeriod", IntervalPeriod);
                XmlHelpers.WriteSetProp(writer, "times", Times);
                writer.WriteAttributeString("activeFriday", XmlHelpers.BoolToStr(ActiveFriday));
                writer.WriteAttributeString("activeSaturday", XmlHelpers.BoolToStr(ActiveSaturday));
                writer.WriteAttributeString("activeSunday", XmlHelpers.BoolToStr(ActiveSunday));
                // Unrestricted, the declared default, is not written.
                if (DayOfWeek != EDayOfWeek.Unrestricted)
                {
                    writer.WriteAttributeString("dayOfWeek", DayOfWeek.ToString());
                }
                // A DayOfMonth of 0 means any day of the month, and only positive values are
                // saved.
                if (DayOfMonth > 0)
                {
                    writer.WriteAttributeString("dayOfMonth", DayOfMonth.ToString());
                }
                if (Dates != "")
                {
                    writer.WriteAttributeString("dates", Dates);
                }
                // storeFieldTimestamps is written on every save.
                writer.WriteAttributeString("storeFieldTimestamps", XmlHelpers.BoolToStr(StoreFieldTimestamps));
            }




            /// <summary>
            /// Snapshot names are matched first, and the remaining names go to CaptureRuleBase.
            /// </summary>
            protected override void OnReadAttribute(string name, string value)
            {
                switch (name)
                {
                    case "periodicity":
                        Periodicity = value;
                        break;
                    // The interval names and the shorter startTime and endTime names set the same
                    // property. WriteXml produces the shorter ones.
                    case "intervalStart":
                    case "startTime":
                        IntervalStart = value;
                        break;
                    case "intervalEnd":
                    case "endTime":
                        IntervalEnd = value;
                        break;
                    case "intervalPeriod":
                        IntervalPeriod = value;
                        break;
                    case "times":
                        Times = value;
                        break;
                    case "activeFriday":
                        ActiveFriday = XmlHelpers.StrToBool(value);
                        break;
                    case "activeSaturday":
                        ActiveSaturday = XmlHelpers.StrToBool(value);
                        break;
                    case "activeSunday":
                        ActiveSunday = XmlHelpers.StrToBool(value);
                        break;
                    case "dayOfWeek":
                        DayOfWeek = XmlHelpers.ParseEnum<EDayOfWeek>(value);
                        break;
                    // int.Parse throws a FormatException for non-numeric text such as "first", and
                    // the exception leaves this method, stopping the loading of this rule.
                    case "dayOfMonth":
                        DayOfMonth = int.Parse(value);
                        break;
                    case "dates":
                        Dates = value;
                        break;
                    case "storeFieldTimestamps":
                        StoreFieldTimestamps = XmlHelpers.StrToBool(value);
                        break;
                    // Names not handled here go to CaptureRuleBase, including name, enable,
                    // captureConnector and the field and target settings.
                    default:
                        base.OnReadAttribute(name, value);
                        break;
                }
            }
            #endregion




        }
        #endregion
        /// <summary>
        /// A Rules Container collects Tick/Snapshot Capture Rules
        /// </summary>
        public class CaptureRules : TreeEntry
        {
            #region Private Members
            /// <summary>
            /// One counter is shared by both rule kinds when naming new rules, so the numbers run
            /// across them. Adding a tick rule, then a snapshot rule, then another tick rule gives
            /// Tick1, Snapshot2 and Tick3.
            /// </summary>
            private int m_nextRuleNum = 1;
            /// <summary>
            /// Each kind is kept in its own list, in the order the rules were created or loaded,
            /// which is also the order WriteXml saves them in.
            /// </summary>
            private List<TickCaptureRule> m_tickRules = new List<TickCaptureRule>();
            private List<SnapshotCaptureRule> m_snapshotRules = new List<SnapshotCaptureRule>();
            #endregion




            #region Overrides of TreeEntry
            public override string GetTreeDescription()
            {
                return "Connect shared cache capture rules define when shared cache record updates should be captured";
            }
            #endregion




            #region Methods
            /// <summary>
            /// Uses the fixed item name "Capture Rules" and sort position 1.
            /// </summary>
            public CaptureRules(ConfigModel model) : base("Capture Rules", 1)
            {
                m_configModel = model;
            }




            /// <summary>
            /// Reports every rule already in the lists to the model, all tick rules before all
            /// snapshot rules.
            /// </summary>
            internal override void OnInit()
            {
                foreach (TickCaptureRule rule in m_tickRules)
                {
                    m_configModel.NotifyAdded(rule, this);
                }
                foreach (SnapshotCaptureRule rule in m_snapshotRules)
                {
                    m_configModel.NotifyAdded(rule, this);
                }
            }






            /// <summary>
            /// List.Remove drops the first matching entry and does nothing when the rule is not in
            /// the list; nothing is reported to the model here.
            /// </summary>
            public void Remove(TickCaptureRule rule)
            {
                m_tickRules.Remove(rule);
            }




            public void Remove(SnapshotCaptureRule rule)
            {
                m_snapshotRules.Remove(rule);
            }




            /// <summary>
            /// Writes nothing when both lists are empty and leaves out an empty group, so a
            /// container holding only snapshot rules produces a CaptureRules element containing
            /// just SnapshotCaptureRules. Each rule element is opened and closed here around the
            /// rule's own WriteXml, which writes attributes only.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                if (m_tickRules.Count > 0 || m_snapshotRules.Count > 0)
                {
                    writer.WriteStartElement("CaptureRules");
                    if (m_tickRules.Count > 0)
                    {
                        writer.WriteStartElement("TickCaptureRules");
                        foreach (TickCaptureRule rule in m_tickRules)
                        {
                            writer.WriteStartElement("TickCaptureRule");
                            rule.WriteXml(writer);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    if (m_snapshotRules.Count > 0)
                    {
                        writer.WriteStartElement("SnapshotCaptureRules");
                        foreach (SnapshotCaptureRule rule in m_snapshotRules)
                        {
                            writer.WriteStartElement("SnapshotCaptureRule");
                            rule.WriteXml(writer);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
            }




            /// <summary>
            /// Reads the children of a TickCaptureRules element, creating one rule for each
            /// TickCaptureRule child. It stops at the group's own end tag, which it consumes, and
            /// reports this by setting readEnd false.
            /// </summary>
            private void ReadTickRulesXml(XmlReader reader, ref bool readEnd)
            {
                // Track the initial start element: </element_name>
                string ourElement = reader.Name;
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == ourElement)
                    {
                        readEnd = false;
                        break;
                    }

                    if (XmlNodeType.Element == reader.NodeType && reader.Name == "TickCaptureRule")
                    {
                        // Read before ReadXml so that it describes the rule element itself,
                        // whatever node the attribute reading leaves the reader on.
                        bool hasChildren = !reader.IsEmptyElement;
                        // Created with an empty name; a name attribute, if present, sets the name
                        // through the Name setter during ReadXml.
                        TickCaptureRule tickRule = new TickCaptureRule("", m_configModel, this);
                        // A rule's ReadXml reads attributes only and leaves readEnd as it is.
                        tickRule.ReadXml(reader, ref readEnd);
                        m_tickRules.Add(tickRule);
                        // Each loaded rule is reported to the model as soon as it is in the list.
                        m_configModel.NotifyAdded(tickRule, this);
                        // A rule element with child content is skipped to its end tag, so its
                        // children are not scanned by this loop.
                        if (hasChildren)
                        {
                            XmlHelpers.SkipToEndElement(reader);
                        }
                    }
                }
            }




            /// <summary>
            /// Follows the same steps as ReadTickRulesXml, but for the SnapshotCaptureRule children
            /// of a SnapshotCaptureRules element.
            /// </summary>
            private void ReadSnapshotRulesXml(XmlReader reader, ref bool readEnd)
            {
                // Track the initial start element: </element_name>
                string ourElement = reader.Name;
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == ourElement)
                    {
                        readEnd = false;
                        break;
                    }

                    if (XmlNodeType.Element == reader.NodeType && reader.Name == "SnapshotCaptureRule")
                    {
                        bool hasChildren = !reader.IsEmptyElement;
                        SnapshotCaptureRule snapshotRule = new SnapshotCaptureRule("", m_configModel, this);
                        snapshotRule.ReadXml(reader, ref readEnd);
                        m_snapshotRules.Add(snapshotRule);
                        m_configModel.NotifyAdded(snapshotRule, this);
                        if (hasChildren)
                        {
                            XmlHelpers.SkipToEndElement(reader);
                        }
                    }
                }
            }




            /// <summary>
            /// Reads the TickCaptureRules and SnapshotCaptureRules groups inside this element, in
            /// any order, until its own end tag, and then sets readEnd false. Unlike
            /// DataCollectionTasks.ReadXml, it does not test readEnd before scanning.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {

                // Track the initial start element: </element_name>
                string ourElement = reader.Name;
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == ourElement)
                    {
                        readEnd = false;
                        break;
                    }

                    if (XmlNodeType.Element == reader.NodeType)
                    {
                        // Read while the reader is still on the group element. For an element with
                        // any other name, this value alone decides whether SkipToEndElement runs.
                        bool hasChildren = !reader.IsEmptyElement;
                        switch (reader.Name)
                        {
                            case "TickCaptureRules":
                                // The local hasChildren flag is passed as readEnd; the sub-reader
                                // sets it false after consuming the group's end tag, so the
                                // SkipToEndElement below is then skipped.
                                ReadTickRulesXml(reader, ref hasChildren);
                                break;
                            case "SnapshotCaptureRules":
                                ReadSnapshotRulesXml(reader, ref hasChildren);
                                break;
                        }

                        // After a sub-reader has consumed a group's end tag this flag is false, so
                        // only other elements with content, whose subtree was not read, are
                        // skipped here.
                        if (hasChildren)
                        {
                            XmlHelpers.SkipToEndElement(reader);
                        }

                    }
                }
            }




            /// <summary>
            /// The container itself cannot be deleted; its rules are removed through their own
            /// RemoveAndReturnParent.
            /// </summary>
            public override bool IsDeleteSupported()
            {
                return false;
            }




            /// <summary>
            /// These strings are the type names AddSubItem receives, and "Tick Rule" is the only
            /// one it compares against.
            /// </summary>
            public override string[] GetAddItemTypes()
            {
                return new[] { "Tick Rule", "Snapshot Rule" };
            }




            /// <summary>
            /// Any type other than "Tick Rule" creates a snapshot rule. The new rule is added to
            /// its list and reported to the model before it is returned.
            /// </summary>
            public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
            {
                if (type == "Tick Rule")
                {
                    // The post-increment uses the current counter value and then raises it, so the
                    // first rule added is named Tick1 and the counter moves to 2.
                    TickCaptureRule newRule = new TickCaptureRule("Tick" + (m_nextRuleNum++), model, this);
                    m_tickRules.Add(newRule);
                    m_configModel.NotifyAdded(newRule, this);
                    return newRule;
                }
                else
                {
                    SnapshotCaptureRule newRule = new SnapshotCaptureRule("Snapshot" + (m_nextRuleNum++), model, this);
                    m_snapshotRules.Add(newRule);
                    m_configModel.NotifyAdded(newRule, this);
                    return newRule;
                }
            }
            #endregion




        }




        /// <summary>
        /// Enumeration of possible Data Collection Task source types
        /// </summary>
        public enum EDataCollectionTaskType
        {
            /// <summary>
            /// List is 0 and File is 1. DataCollectionTask saves the member name after passing it
            /// through LowercaseInitial.
            /// </summary>
            List,
            File
        }




        /// <summary>
        /// A Data Collection Task configures a set of records that can be collected by Data Collector
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        public class DataCollectionTask : TreeEntry
        {
            #region Private Members
            /// <summary>
            /// The owning container, used by RemoveAndReturnParent.
            /// </summary>
            private DataCollectionTasks m_parent;
            #endregion




            #region Overrides of TreeEntry
            public override string GetTreeDescription()
            {
                return "A Data Collection Task describes a set of records collected by the Data Collector.";
            }
            #endregion




            #region Properties
            /// <summary>
            /// Works like CaptureRuleBase.Name: it stores the item name and reports renames to the
            /// model when one is attached.
            /// </summary>
            [PropertyOrder(10),
            Description("Unique name for this task"),
            DefaultValue("")]
            public string Name
            {
                get
                {
                    return ItemName;
                }
                set
                {
                    SetItemName(value);
                    if (m_configModel != null)
                    {
                        m_configModel.NotifyRenamed(this);
                    }
                }
            }

            [PropertyOrder(100),
            Description("Source (subscription) provider/cache name"),
            DefaultValue("")]
            public string SubCacheName { get; set; }

            [PropertyOrder(110),
            Description("Source (subscription) record group"),
            DefaultValue("")]
            public string SubGroupName { get; set; }

            [PropertyOrder(115),
            Description(@"Prefix to apply to subscription records when subscribing (e.g. use a ""service|"" prefix with a TREP source provider to subscribe to a specific service)"),
            DefaultValue("")]
            public string SubRecordPrefix { get; set; }

            [PropertyOrder(120),
            Description("Destination (publishing) provider/cache name"),
            DefaultValue("")]
            public string PubCacheName { get; set; }

            [PropertyOrder(130),
            Description("Destination (publishing) record group"),
            DefaultValue("")]
            public string PubGroupName { get; set; }

            /// <summary>
            /// According to the property descriptions, TaskType decides how TaskSource is meant: as
            /// a list name for List, or as a filename for File.
            /// </summary>
            [PropertyOrder(140),
            Description("Data Collection task type"),
            DefaultValue(EDataCollectionTaskType.File)]
            public EDataCollectionTaskType TaskType { get; set; }

            [PropertyOrder(150),
            Description("Data Collection task source - list name if TaskType is List, or filename if TaskType is File"),
            DefaultValue("")]
            public string TaskSource { get; set; }

            [PropertyOrder(160),
            Description("Optional comma-separated list of fixed fields/values to publish e.g. \"F1=2,F2=BOND\""),
            DefaultValue("")]
            public string FixedFieldValues { get; set; }
            #endregion




            #region Methods
            /// <summary>
            /// The item name reaches the entry only through the base constructor; this constructor
            /// then attaches the model and the container.
            /// </summary>
            public DataCollectionTask(string itemName, ConfigModel configModel, DataCollectionTasks parent) : base(itemName, 1)
            {
                m_configModel = configModel;
                m_parent = parent;
            }




            /// <summary>
            /// Removes the task from its container's list and returns the container, without
            /// reporting the removal.
            /// </summary>
            public override TreeEntry RemoveAndReturnParent()
            {
                m_parent.Remove(this);
                return m_parent;
            }




            /// <summary>
            /// Writes every property as an attribute on every save, empty ones included.
            /// DataCollectionTasks.WriteXml opens and closes the DataCollectionTask element around
            /// this call.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteAttributeString("name", Name);
                writer.WriteAttributeString("subCacheName", SubCacheName);
                writer.WriteAttributeString("subGroupName", SubGroupName);
                writer.WriteAttributeString("subRecordPrefix", SubRecordPrefix);
                writer.WriteAttributeString("pubCacheName", PubCacheName);
                writer.WriteAttributeString("pubGroupName", PubGroupName);
                // The enum name passes through LowercaseInitial before it is written. On reading,
                // the attribute text goes to ParseEnum, which must accept that form for the value
                // to load back the same.
                writer.WriteAttributeString("taskType", XmlHelpers.LowercaseInitial(TaskType.ToString()));
                writer.WriteAttributeString("taskSource", TaskSource);
                writer.WriteAttributeString("fixedFieldValues", FixedFieldValues);
            }




            /// <summary>
            /// Reads attributes only and leaves readEnd untouched, in the same way as
            /// CaptureRuleBase.ReadXml.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                XmlHelpers.ReadAttributes(reader, OnReadAttribute);
            }




            /// <summary>
            /// Each known attribute sets one property, and unknown names are ignored.
            /// </summary>
            protected virtual void OnReadAttribute(string name, string value)
            {
                switch (name)
                {
                    case "name":
                        Name = value;
                        break;
                    case "subCacheName":
                        SubCacheName = value;
                        break;
                    case "subGroupName":
                        SubGroupName = value;
                        break;
                    case "subRecordPrefix":
                        SubRecordPrefix = value;
                        break;
                    case "pubCacheName":
                        PubCacheName = value;
                        break;
                    case "pubGroupName":
                        PubGroupName = value;
                        break;
                    case "taskType":
                        TaskType = XmlHelpers.ParseEnum<EDataCollectionTaskType>(value);
                        break;
                    case "taskSource":
                        TaskSource = value;
                        break;
                    case "fixedFieldValues":
                        FixedFieldValues = value;
                        break;
                }
            }





            #endregion
        }




        /// <summary>
        /// A Collection Tasks container collects DataCollectionTask objects together
        /// </summary>
        public class DataCollectionTasks : TreeEntry
        {
            #region Private Members
            /// <summary>
            /// The counter used to name new tasks, so the first task added is Task1.
            /// </summary>
            private int m_nextTaskNum = 1;
            /// <summary>
            /// Tasks are kept in the order they were created or loaded, which is also the order
            /// WriteXml saves them in.
            /// </summary>
            private List<DataCollectionTask> m_coltasks = new List<DataCollectionTask>();
            #endregion




            #region Overrides of TreeEntry
            public override string GetTreeDescription()
            {
                return "Data Collector Collection Tasks";
            }
            #endregion




            #region Methods
            /// <summary>
            /// Uses the fixed item name "Collection Tasks" and sort position 1.
            /// </summary>
            public DataCollectionTasks(ConfigModel model) : base("Collection Tasks", 1)
            {
                m_configModel = model;
            }




            internal override void OnInit()
            {
                // Make sure any tasks that were loaded are attached to the tree view now
                foreach (DataCollectionTask task in m_coltasks)
                {
                    m_configModel.NotifyAdded(task, this);
                }
            }




            /// <summary>
            /// List.Remove drops the first matching task and does nothing if the task is absent;
            /// nothing is reported to the model.
            /// </summary>
            public void Remove(DataCollectionTask task)
            {
                m_coltasks.Remove(task);
            }




            /// <summary>
            /// Always writes the DataCollectionTasks element, so a container with no tasks produces
            /// an empty element, whereas CaptureRules writes nothing when it is empty.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteStartElement("DataCollectionTasks");
                foreach (DataCollectionTask task in m_coltasks)
                {
                    writer.WriteStartElement("DataCollectionTask");
                    task.WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }




            /// <summary>
            /// Reads DataCollectionTask children until the end tag of the element the reader is on,
            /// then sets readEnd false. The tasks sit directly inside that element with no group
            /// element between them, which matches the shape WriteXml produces.
            /// </summary>
            private void ReadTasksXml(XmlReader reader, ref bool readEnd)
            {
                // Track the initial start element: </element_name>
                string ourElement = reader.Name;
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == ourElement)
                    {
                        readEnd = false;
                        break;
                    }

                    if (XmlNodeType.Element == reader.NodeType && reader.Name == "DataCollectionTask")
                    {
                        // Read before ReadXml so that it describes the task element itself,
                        // whatever node the attribute reading leaves the reader on.
                        bool hasChildren = !reader.IsEmptyElement;

                        // Created with an empty name; a name attribute sets the name through the
                        // Name setter during ReadXml, and the task is reported to the model just
                        // after it joins the list.
                        DataCollectionTask task = new DataCollectionTask("", m_configModel, this);
                        task.ReadXml(reader, ref readEnd);
                        m_coltasks.Add(task);
                        m_configModel.NotifyAdded(task, this);

                        if (hasChildren)
                        {
                            XmlHelpers.SkipToEndElement(reader);
                        }
                    }
                }
            }




            /// <summary>
            /// Scans only when readEnd is true. With false, meaning the element has no content, it
            /// returns at once and readEnd stays false.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                if (readEnd)
                {
                    ReadTasksXml(reader, ref readEnd);
                }
            }




            /// <summary>
            /// The container itself cannot be deleted; tasks are removed through their own
            /// RemoveAndReturnParent.
            /// </summary>
            public override bool IsDeleteSupported()
            {
                return false;
            }




            /// <summary>
            /// Returns the single type name offered for adding; AddSubItem does not check it.
            /// </summary>
            public override string[] GetAddItemTypes()
            {
                return new[] { "Data Collection Task" };
            }




            /// <summary>
            /// The type argument is ignored because there is only one kind of child. The counter
            /// gives Task1, Task2 and so on, and each new task is added to the list and reported to
            /// the model before it is returned.
            /// </summary>
            public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
            {
                DataCollectionTask newTask = new DataCollectionTask("Task" + (m_nextTaskNum++), model, this);
                m_coltasks.Add(newTask);
                m_configModel.NotifyAdded(newTask, this);
                return newTask;
            }
            #endregion




        }
    }
}
