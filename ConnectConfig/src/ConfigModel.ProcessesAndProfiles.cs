/*
 * Nested ConfigModel classes that represent configuration tree nodes and save or load them as XML
 * elements: managed processes, environment variables, include files, providers, capture and
 * transformation interfaces, profiles and default providers. Section nodes such as
 * ManagedProcesses, Environment, Providers, Captures, Transformers and Profiles keep no entries of
 * their own. They write one child element for each entry in the model's shared list or dictionary,
 * and on load they create entries through the model's Add methods or a static LoadXml before
 * letting each entry read its element. Every ReadXml follows one protocol: the caller passes
 * readEnd as true only for a non-empty element, and the callee clears it once it has consumed that
 * element's end tag. If readEnd comes back still true, the caller calls SkipToEndElement. Name
 * setters go through the model's Rename methods, so changes of name stay under the model's
 * control.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Diagnostics;
using ConnectConfigLib;

namespace ConnectConfig
{
	public partial class ConfigModel
	{
        public partial class ManagedProcess : TreeEntry
        {
            /// <summary>
            /// Starts with an empty item name. The name is supplied later through Name, which goes
            /// through the model rather than setting ItemName here.
            /// </summary>
            public ManagedProcess(ConfigModel configModel) : base("", 0)
            {
                m_configModel = configModel;
                // Called after m_configModel is assigned, because any property setter that routes
                // through the model needs that reference.
                XmlHelpers.InitDefaultProperties<ManagedProcess>(this);
            }

            /// <summary>
            /// Shown in the property grid with a Description and a PropertyOrder; these attributes
            /// do not affect the XML.
            /// </summary>
            [Description("Name (for identification)"), PropertyOrder(10)]
            public string Name
            {
                // Reads the tree entry's ItemName, so the displayed name and the tree label are
                // the same value.
                get { return ItemName; }
                // Does not store the value itself; the model's RenameManagedProcess decides how
                // ItemName changes. ReadAttribute also takes this path when loading.
                set { m_configModel.RenameManagedProcess(this, value); }
            }

            [Description("Command line used to run process"), PropertyOrder(20)]
            public string CommandLine { get; set; }

            [DefaultValue(""), Description("Working directory to be used when running process"), PropertyOrder(25)]
            public string WorkingDirectory { get; set; }

            /// <summary>
            /// WriteXml saves this with a lowercase first letter, so Always is written as "always"
            /// and SingleServer as "singleServer". Loading passes that text to
            /// XmlHelpers.ParseEnum.
            /// </summary>
            [Description("Controls whether to run managed process on all Cache Hosts in a resilient group, or only on a single server in a resilient group")]
            [DefaultValue(ERunCondition.Always), PropertyOrder(30)]
            public ERunCondition RunCondition { get; set; }

            [Description("Integrate managed process Connect Monitor status with parent process. Set to False if the managed process is not a Connect or ConnectAPI process."), DefaultValue(true), PropertyOrder(40)]
            public bool IntegrateStatus { get; set; }

            [Description("A managed process may be disabled temporarily without being removed from the configuration by setting Enable to 'False'"), DefaultValue(true), PropertyOrder(15)]
            public bool Enable { get; set; }

            /// <summary>
            /// WriteXml emits begin and end as a pair whenever either one is non-empty. For
            /// example, Begin "09:00" with an empty End still writes end="".
            /// </summary>
            [Category("Schedule"), Description("If managed process stop/start should be scheduled, the local time at which to start running the process. Use format HH:MM for a daily schedule (e.g. \"09:00\") or Day HH:MM for a weekly schedule (e.g. \"Mon 09:00\"). End must be populated in the same format."), DefaultValue(""), PropertyOrder(100)]
            public string Begin { get; set; }

            [Category("Schedule"), Description("If managed process stop/start should be scheduled, the local time at which to stop running the process. Use format HH:MM for a daily schedule (e.g. \"17:00\") or Day HH:MM for a weekly schedule (e.g. \"Fri 17:00\"). Begin must be populated in the same format."), DefaultValue(""), PropertyOrder(110)]
            public string End { get; set; }

            /// <summary>
            /// WriteXml reads At.Length with no null check, so At must be non-null whenever the
            /// process is saved.
            /// </summary>
            [Category("Schedule"), Description("To run at a specified time (or times) every day, specify the time(s) at which to run it in the format HH:MM. Separate multiple times with a space. Scheduled tasks are expected to exit when finished, unlike standard managed processes which run continuously (subject to Begin/End). Begin and End options are ignored when At is specified."), DefaultValue(""), PropertyOrder(115)]
            public string At { get; set; }

            /// <summary>
            /// Saved only when IntervalPeriod is non-empty. A start time entered without a period
            /// is dropped on the next save.
            /// </summary>
            [Category("Schedule"), Description("To run a scheduled task at a regular interval (instead of at a specific time, as with At), optionally enter start time in the format HH:MM (local timezone)."), DefaultValue(""), PropertyOrder(116)]
            public string IntervalStart { get; set; }

            /// <summary>
            /// Like IntervalStart, this is written only alongside a non-empty IntervalPeriod.
            /// </summary>
            [Category("Schedule"), Description("To run a scheduled task at a regular interval (instead of at a specific time, as with At), optionally enter end time in the format HH:MM (local timezone)."), DefaultValue(""), PropertyOrder(117)]
            public string IntervalEnd { get; set; }

            /// <summary>
            /// A non-empty value both creates the Schedule element and causes intervalStart and
            /// intervalEnd to be written beside it.
            /// </summary>
            [Category("Schedule"), Description("To run a scheduled task at a regular interval (instead of at a specific time, as with At), specify the frequency as a number and a unit; for example, \"1H\" to run the scheduled task every hour. The task will only run between IntervalStart and IntervalEnd if these are specified. Scheduled tasks are expected to exit when finished, unlike standard managed processes which run continuously (subject to Begin/End)."), DefaultValue(""), PropertyOrder(118)]
            public string IntervalPeriod { get; set; }

            /// <summary>
            /// Setting this to true is enough on its own to make WriteXml emit a Schedule element,
            /// even when every time field is empty.
            /// </summary>
            [Category("Schedule"), Description("Set to True to run the managed process only on weekdays (not on Saturday or Sunday)"), DefaultValue(false), PropertyOrder(120)]
            public bool WeekdaysOnly { get; set; }

            /// <summary>
            /// The names of these values appear in the XML with a lowercase first letter, so
            /// renaming a value changes the saved file format.
            /// </summary>
            public enum ERunCondition
            {
                Always,
                SingleServer
            }

            /// <summary>
            /// Writes only the contents of an element that ManagedProcesses.WriteXml has already
            /// opened and will close. The attributes come first because an XmlWriter accepts
            /// attributes only before any child content; the optional Schedule child comes last.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteAttributeString("name", Name);
                writer.WriteAttributeString("enable", XmlHelpers.BoolToStr(Enable));
                writer.WriteAttributeString("commandLine", CommandLine);
                writer.WriteAttributeString("workingDirectory", WorkingDirectory);
                writer.WriteAttributeString("runCondition", XmlHelpers.LowercaseInitial(RunCondition.ToString()));
                writer.WriteAttributeString("integrateStatus", XmlHelpers.BoolToStr(IntegrateStatus));
                // Begin, End, At and IntervalPeriod are read by Length without null checks, so all
                // four must be non-null here. IntervalStart and IntervalEnd are not tested:
                // without a period they never reach the output.
                if (Begin.Length > 0 || End.Length > 0 || WeekdaysOnly || At.Length > 0 || IntervalPeriod.Length > 0)
                {
                    // All schedule settings go into a single child element, so the process element
                    // keeps only identity and run attributes.
                    writer.WriteStartElement("Schedule");
                    if (Begin.Length > 0 || End.Length > 0)
                    {
                        writer.WriteAttributeString("begin", Begin);
                        writer.WriteAttributeString("end", End);
                    }
                    if (At.Length > 0)
                    {
                        writer.WriteAttributeString("at", At);
                    }
                    if (IntervalPeriod.Length > 0)
                    {
                        writer.WriteAttributeString("intervalStart", IntervalStart);
                        writer.WriteAttributeString("intervalEnd", IntervalEnd);
                        writer.WriteAttributeString("intervalPeriod", IntervalPeriod);
                    }
                    // Always written inside Schedule, including false. For example, a process with
                    // only At "06:00" gets at="06:00" plus weekdaysOnly set from BoolToStr(false).
                    writer.WriteAttributeString("weekdaysOnly", XmlHelpers.BoolToStr(WeekdaysOnly));
                    writer.WriteEndElement();
                }
            }
            /// <summary>
            /// Reads this element's attributes while the reader still sits on the start tag.
            /// Children are walked only when readEnd says the element is non-empty, and only a
            /// Schedule child is interpreted.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                XmlHelpers.ReadAttributes(reader, ReadAttribute);

                if (readEnd)
                {
                    // The element name is captured before Read moves the reader away, because
                    // afterwards reader.Name refers to whichever node is current.
                    string parentName = reader.Name;
                    while (reader.Read())
                    {
                        // Reaching the parent's own end tag consumes it here, so readEnd is
                        // cleared to tell the caller not to call SkipToEndElement a second time.
                        if (XmlNodeType.EndElement == reader.NodeType && reader.Name == parentName)
                        {
                            readEnd = false;
                            return;
                        }
                        if (XmlNodeType.Element == reader.NodeType)
                        {
                            // Empty child elements have no separate end tag, so the reader is
                            // moved on to an end tag only for non-empty ones; doing so for an
                            // empty element would run past it.
                            bool childReadEnd = !reader.IsEmptyElement;
                            // Only Schedule is recognised; any other child element is passed over
                            // without error.
                            switch (reader.Name)
                            {
                                case "Schedule":
                                    // Schedule attributes go to a separate handler because names
                                    // like begin and at belong only to that element.
                                    XmlHelpers.ReadAttributes(reader, ReadScheduleAttribute);
                                    break;
                            }
                            // Any non-empty child is passed over up to its own end tag; its
                            // attributes are ignored unless recognised above, and nested content
                            // is walked over here.
                            if (childReadEnd)
                            {
                                XmlHelpers.SkipToEndElement(reader);
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Gives an entry a placeholder command line in place of an empty one. WriteXml saves
            /// the text unchanged if the user never edits it.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                CommandLine = "CONFIGURE_COMMAND_LINE";
            }
            /// <summary>
            /// Unknown attribute names fall through the switch and are ignored. The method is
            /// virtual, so a subclass can handle more attributes.
            /// </summary>
            protected virtual void ReadAttribute(string name, string value)
            {
                switch (name)
                {
                    case "name":
                        // Goes through the Name setter and so through the model's
                        // RenameManagedProcess, not by writing ItemName directly.
                        Name = value;
                        break;
                    case "enable":
                        Enable = XmlHelpers.StrToBool(value);
                        break;
                    case "commandLine":
                        CommandLine = value;
                        break;
                    case "workingDirectory":
                        WorkingDirectory = value;
                        break;
                    case "runCondition":
                        // The text comes from WriteXml's lowercase-initial form, for example
                        // "singleServer".
                        RunCondition = XmlHelpers.ParseEnum<ERunCondition>(value);
                        break;
                    case "integrateStatus":
                        IntegrateStatus = XmlHelpers.StrToBool(value);
                        break;
                }
            }
            /// <summary>
            /// Receives each attribute of the Schedule child element. Unknown names are ignored,
            /// and a missing attribute leaves the property at its current value.
            /// </summary>
            protected virtual void ReadScheduleAttribute(string name, string value)
            {
                switch (name)
                {
                    case "begin":
                        Begin = value;
                        break;
                    case "end":
                        End = value;
                        break;
                    case "at":
                        At = value;
                        break;
                    case "weekdaysOnly":
                        // Only this Schedule attribute is converted through StrToBool; the other
                        // schedule attributes are kept as raw text.
                        WeekdaysOnly = XmlHelpers.StrToBool(value);
                        break;
                    case "intervalStart":
                        IntervalStart = value;
                        break;
                    case "intervalEnd":
                        IntervalEnd = value;
                        break;
                    case "intervalPeriod":
                        IntervalPeriod = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Section node for all managed processes. The entries live in the model's
        /// m_managedProcessList, not in this node.
        /// </summary>
        public class ManagedProcesses : TreeEntry
        {
            public ManagedProcesses(ConfigModel configModel) : base("ManagedProcesses", 128)
            {
                m_configModel = configModel;
            }

            /// <summary>
            /// Returns false, so this fixed section of the tree cannot itself be removed.
            /// </summary>
            public override bool IsDeleteSupported()
            {
                return false;
            }

            public override string GetTreeDescription()
            {
                return "Child processes run under control of the Cache Host";
            }
            /// <summary>
            /// Offers a single add option, which AddSubItem then ignores.
            /// </summary>
            public override string[] GetAddItemTypes()
            {
                return new string[] { "Managed Process" };
            }
            /// <summary>
            /// Passes the add to the form's UserAddManagedProcess and returns null, so the caller
            /// receives no new entry from this method.
            /// </summary>
            public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
            {
                form.UserAddManagedProcess();
                return null;
            }

            /// <summary>
            /// Writes one ManagedProcess element per list entry, in list order. Each entry fills in
            /// its own attributes and Schedule child between the start and end calls.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                foreach (ManagedProcess process in m_configModel.m_managedProcessList)
                {
                    writer.WriteStartElement("ManagedProcess");
                    process.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
            /// <summary>
            /// Walks the reader forward until this element's own end tag, then clears readEnd so
            /// the caller does not skip again. Each ManagedProcess child becomes a new model entry;
            /// other children are skipped over by the loop.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                string name = reader.Name;
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == name)
                    {
                        readEnd = false;
                        return;
                    }
                    if (XmlNodeType.Element == reader.NodeType)
                    {
                        switch (reader.Name)
                        {
                            case "ManagedProcess":
                                {
                                    // An empty ManagedProcess element has no end tag to skip to,
                                    // so the child's readEnd starts as false in that case.
                                    bool childReadEnd = !reader.IsEmptyElement;
                                    // The entry is created by the model before any attributes are
                                    // read, so its Name setter already has the model reference.
                                    m_configModel.AddManagedProcess(false).ReadXml(reader, ref childReadEnd);
                                    if (childReadEnd)
                                    {
                                        // Needed only when the child returned without reaching its
                                        // own end tag; skipping in any other case would consume
                                        // following nodes.
                                        XmlHelpers.SkipToEndElement(reader);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
        };

        /// <summary>
        /// A single environment variable entry. Its name is kept as the tree item name, and Value
        /// and Expand are stored as attributes.
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        public class EnvVar : TreeEntry
        {
            /// <summary>
            /// As with ManagedProcess, the name starts empty and is assigned later through the
            /// model.
            /// </summary>
            public EnvVar(ConfigModel configModel) : base("", 0)
            {
                m_configModel = configModel;
            }

            public override string GetTreeDescription()
            {
                return "Environment variable";
            }

            [Description("Name"), PropertyOrder(10)]
#pragma warning disable CA1721
            public string Name
#pragma warning restore CA1721
            {
                get { return ItemName; }
                // Routed through the model's RenameEnvVar; loading takes this same path through
                // ReadAttribute.
                set { m_configModel.RenameEnvVar(this, value); }
            }

            [Description("Environment variable value"), PropertyOrder(20), DefaultValue("")]
            public string Value { get; set; }

            [Description("Expand environment variables in value"), PropertyOrder(30), DefaultValue(false)]
            public bool Expand { get; set; }

            /// <summary>
            /// Writes attributes only, into an element that Environment.WriteXml opens and closes.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteAttributeString("name", Name);
                writer.WriteAttributeString("value", Value);
                // expand is written only when true, so its absence on load leaves Expand at its
                // default. For example, Expand false produces just name and value.
                if (Expand)
                {
                    writer.WriteAttributeString("expand", XmlHelpers.BoolToStr(Expand));
                }
            }
            /// <summary>
            /// Reads attributes only and never moves the reader or clears readEnd. A non-empty
            /// EnvVar element is therefore skipped by the caller's SkipToEndElement.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                XmlHelpers.ReadAttributes(reader, ReadAttribute);
            }
            /// <summary>
            /// Unrecognised attribute names are ignored.
            /// </summary>
            protected virtual void ReadAttribute(string name, string value)
            {
                switch (name)
                {
                    case "name":
                        Name = value;
                        break;
                    case "value":
                        Value = value;
                        break;
                    case "expand":
                        Expand = XmlHelpers.StrToBool(value);
                        break;
                }
            }
        }

        /// <summary>
        /// Section node for environment variables, backed by the model's m_envVarList.
        /// </summary>
        public class Environment : TreeEntry
        {
            public Environment(ConfigModel configModel) : base("Environment", 129)
            {
                m_configModel = configModel;
            }

            public override bool IsDeleteSupported()
            {
                return false;
            }
            public override string GetTreeDescription()
            {
                return "Environment variables";
            }
            public override string[] GetAddItemTypes()
            {
                return new string[] { "Environment variable" };
            }
            /// <summary>
            /// Passes the add to the form and returns null, in the same way as ManagedProcesses.
            /// </summary>
            public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
            {
                form.UserAddEnvVar();
                return null;
            }

            /// <summary>
            /// Writes one EnvVar element per list entry, in list order.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                foreach (EnvVar envVar in m_configModel.m_envVarList)
                {
                    writer.WriteStartElement("EnvVar");
                    envVar.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
            /// <summary>
            /// Uses the same end-tag loop and readEnd protocol as ManagedProcesses.ReadXml,
            /// creating each variable with AddEnvVar(false).
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                string name = reader.Name;
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == name)
                    {
                        readEnd = false;
                        return;
                    }
                    if (XmlNodeType.Element == reader.NodeType)
                    {
                        switch (reader.Name)
                        {
                            case "EnvVar":
                                {
                                    bool childReadEnd = !reader.IsEmptyElement;
                                    // EnvVar.ReadXml leaves childReadEnd unchanged, so any
                                    // non-empty EnvVar element is always skipped by the lines
                                    // below.
                                    m_configModel.AddEnvVar(false).ReadXml(reader, ref childReadEnd);
                                    if (childReadEnd)
                                    {
                                        XmlHelpers.SkipToEndElement(reader);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
        };

        /// <summary>
        /// One extra configuration file to load. The file name itself is stored as the tree item
        /// name.
        /// </summary>
        public class Include : TreeEntry
        {
            public Include(ConfigModel configModel) : base("", 0)
            {
                m_configModel = configModel;
            }

            public override string GetTreeDescription()
            {
                return "Configuration settings in the named file will be loaded";
            }

            /// <summary>
            /// The Editor attribute attaches PGExternalFileEditor as the property grid's editor for
            /// this value.
            /// </summary>
            [Description("Filename (including path if required) of additional configuration file to include"),
                    Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string File
            {
                get { return ItemName; }
                // Routed through the model's RenameInclude, so assigning a path works like
                // renaming the entry.
                set { m_configModel.RenameInclude(this, value); }
            }

            public override void WriteXml(XmlWriter writer)
            {
                // Writes ItemName directly rather than File, although the getter returns the same
                // value.
                writer.WriteAttributeString("file", ItemName);
            }
            /// <summary>
            /// Reads only the file attribute and ignores everything else on the element. When the
            /// attribute is absent, File keeps whatever value it had.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                string fileAttrValue = reader.GetAttribute("file");
                if (fileAttrValue != null)
                {
                    // Assigned through the File setter, so the loaded path also goes through
                    // RenameInclude.
                    File = fileAttrValue;
                }
            }
        }

        /// <summary>
        /// Section node for include entries. It keeps no model reference and has no XML read or
        /// write of its own here.
        /// </summary>
        public class Includes : TreeEntry
        {
            public Includes() : base("Includes", 130)
            {
            }

            public override bool IsDeleteSupported()
            {
                return false;
            }

            public override string GetTreeDescription()
            {
                return "Configuration settings to allow the automatic inclusion (loading) of additional Connect configuration files when loading this Connect configuration file";
            }
            public override string[] GetAddItemTypes()
            {
                return new string[] { "Include" };
            }
            /// <summary>
            /// Unlike the other section nodes, it asks the model passed in to create the entry and
            /// returns that entry directly. The type argument is not used.
            /// </summary>
            public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
            {
                return model.AddInclude(true);
            }
        }

        // Providers
        public class Providers : TreeEntry
        {
            /// <summary>
            /// Section node for provider settings, backed by the model's m_providerDict.
            /// </summary>
            public Providers(ConfigModel model) : base("Providers", 100)
            {
                m_configModel = model;
            }

            public override string GetTreeDescription()
            {
                return "Configuration settings for individual CALVIZO Connect providers";
            }
            /// <summary>
            /// Writes one Provider element per dictionary entry, in the order the dictionary
            /// enumerates; each provider writes its own contents.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                foreach (KeyValuePair<string, ConfigModelProviders.Provider> kvp in m_configModel.m_providerDict)
                {
                    writer.WriteStartElement("Provider");
                    kvp.Value.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
            /// <summary>
            /// Uses the same end-tag loop as the other sections. Creating and registering each
            /// provider is left to the static Provider.LoadXml, which receives the model.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                string name = reader.Name;
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == name)
                    {
                        readEnd = false;
                        return;
                    }
                    if (XmlNodeType.Element == reader.NodeType)
                    {
                        switch (reader.Name)
                        {
                            case "Provider":
                                {
                                    bool childReadEnd = !reader.IsEmptyElement;
                                    // The readEnd protocol carries across into the provider code:
                                    // LoadXml is expected to clear childReadEnd if it consumes the
                                    // Provider end tag.
                                    ConfigModelProviders.Provider.LoadXml(reader, m_configModel, ref childReadEnd);
                                    if (childReadEnd)
                                    {
                                        XmlHelpers.SkipToEndElement(reader);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            public override bool IsDeleteSupported()
            {
                return false;
            }
            public override string[] GetAddItemTypes()
            {
                return new string[] { "Provider" };
            }
            /// <summary>
            /// Passes the add to the form and returns null.
            /// </summary>
            public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
            {
                form.UserAddProvider();
                return null;
            }
        }

        /// <summary>
        /// The tree shows "Capture Connectors", which is not a valid XML name, so GetElementName
        /// supplies a separate element name.
        /// </summary>
        public class Captures : TreeEntry
        {
            public Captures(ConfigModel model) : base("Capture Connectors", 125)
            {
                m_configModel = model;
            }

            /// <summary>
            /// This override decides the XML element name, so it must keep matching the name used
            /// in saved files.
            /// </summary>
            public override string GetElementName()
            {
                return "Captures";
            }
            public override string GetTreeDescription()
            {
                return "Configuration settings for individual CALVIZO Connect capture interfaces";
            }
            /// <summary>
            /// Writes one Capture element per entry of m_captureDict.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                foreach (KeyValuePair<string, ConfigModelCapture.Capture> kvp in m_configModel.m_captureDict)
                {
                    writer.WriteStartElement("Capture");
                    kvp.Value.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
            public override string[] GetAddItemTypes()
            {
                return new string[] { "Capture Connector" };
            }
            /// <summary>
            /// Passes the add to the form and returns null.
            /// </summary>
            public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
            {
                form.UserAddCaptureConnector();
                return null;
            }
            /// <summary>
            /// Each Capture child is handed to the static Capture.LoadXml with the model, under the
            /// same readEnd protocol as Providers.ReadXml.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                string name = reader.Name;
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == name)
                    {
                        readEnd = false;
                        return;
                    }
                    if (XmlNodeType.Element == reader.NodeType)
                    {
                        switch (reader.Name)
                        {
                            case "Capture":
                                {
                                    bool childReadEnd = !reader.IsEmptyElement;
                                    ConfigModelCapture.Capture.LoadXml(reader, m_configModel, ref childReadEnd);
                                    if (childReadEnd)
                                    {
                                        XmlHelpers.SkipToEndElement(reader);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            public override bool IsDeleteSupported()
            {
                return false;
            }
        }

        /// <summary>
        /// As with Captures, the tree label differs from the XML element name returned by
        /// GetElementName.
        /// </summary>
        public class Transformers : TreeEntry
        {
            public Transformers(ConfigModel model) : base("Transformation interfaces", 126)
            {
                m_configModel = model;
            }

            public override string GetElementName()
            {
                return "Transformers";
            }
            public override string GetTreeDescription()
            {
                return "Configuration settings for individual CALVIZO Connect transformation interfaces";
            }
            /// <summary>
            /// Writes one Transformer element per entry of m_transformerDict.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                foreach (KeyValuePair<string, ConfigModelTransformer.Transformer> kvp in m_configModel.m_transformerDict)
                {
                    writer.WriteStartElement("Transformer");
                    kvp.Value.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
            public override string[] GetAddItemTypes()
            {
                return new string[] { "Transformation interface" };
            }
            /// <summary>
            /// Passes the add to the form and returns null.
            /// </summary>
            public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
            {
                form.UserAddTransformer();
                return null;
            }
            /// <summary>
            /// Each Transformer child goes to the static Transformer.LoadXml with the model, under
            /// the shared readEnd protocol.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                string name = reader.Name;
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == name)
                    {
                        readEnd = false;
                        return;
                    }
                    if (XmlNodeType.Element == reader.NodeType)
                    {
                        switch (reader.Name)
                        {
                            case "Transformer":
                                {
                                    bool childReadEnd = !reader.IsEmptyElement;
                                    ConfigModelTransformer.Transformer.LoadXml(reader, m_configModel, ref childReadEnd);
                                    if (childReadEnd)
                                    {
                                        XmlHelpers.SkipToEndElement(reader);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            public override bool IsDeleteSupported()
            {
                return false;
            }
        }

        // Single Profile element (Profiles gets a list of these)
        [TypeConverter(typeof(PropertySorter))]
        public class Profile : TreeEntry
        {
            /// <summary>
            /// Three-way setting, so a profile can leave the choice to the global setting instead
            /// of forcing it on or off; it maps to the optimise attribute as described in WriteXml.
            /// </summary>
            public enum EOptOverride
            {
                NotSpecified,    //!< Do not override CacheConfig setting
                Optimise,        //!< Enable optimisation
                DoNotOptimise    //!< Disable optimisation
            }

            public override string GetTreeDescription()
            {
                return "Configuration settings for the selected profile. Profiles defined in this configuration file are deemed to be 'global' (i.e. common to multiple users) and cannot be edited directly from within Excel.";
            }

            /// <summary>
            /// Shown first in the Profile category of the property grid.
            /// </summary>
            [Description("Name of the profile, referred to when publishing/subscribing. Must be unique."), Category("Profile"), PropertyOrder(1)]
            public string Name
            {
                get { return ItemName; }
                set
                {
                    // Unlike the other Name setters in this file, this one checks the model
                    // reference. With no model the assignment is dropped, and ItemName keeps its
                    // value.
                    if (m_configModel != null)
                    {
                        m_configModel.RenameProfile(this, value);
                    }
                }
            }
            [Description("Name of the provider used by this profile.\r\nTo refer to a remote provider running in a Cache Host, use " +
                  "\"<InterConnect Provider Name>.<Remote Provider Name>\", e.g. \"Local.Shared\" for a Cache Host sharing provider " +
                  "named \"Shared\" in a Cache Host accessed through an InterConnect Provider named \"Local\"."), Category("Profile"), PropertyOrder(2)]
            public string Provider { get; set; }

            [Description("Specifies a prefix to add to the front of each record's name (e.g. '<service>|' to specify the service to use for the record in RMDS)"), Category("Profile"), PropertyOrder(3)]
            public string Prefix { get; set; }
            [Description("Specifies a suffix to add to the end of each record's name"), Category("Profile"), PropertyOrder(4)]
            public string Suffix { get; set; }
            [Description("The name of the record group used by this profile (or empty for the default group)"), DefaultValue(""), Category("Profile"), PropertyOrder(5)]
            public string Group { get; set; }

            /// <summary>
            /// Stored in milliseconds as entered, with 0 meaning no limit. It is written with
            /// int.ToString and read back with int.Parse.
            /// </summary>
            [Description("Minimum update interval for subscription (specified in milliseconds) or 0 for no limit (default). Subscription functions using this profile are throttled to update in Excel no more frequently than specified here (updates are conflated in the cache)."), Category("Subscription"), DefaultValue(0)]
            public int SubMinUpdateInterval { get; set; }

            [Description("Minimum update interval for publishing (specified in milliseconds) or 0 for no limit (default). Publishing functions using this profile are throttled to publish from Excel no more frequently than specified here (updates are conflated in the cache)."), Category("Publishing"), DefaultValue(0)]
            public int PubMinUpdateInterval { get; set; }

            /// <summary>
            /// The default NotSpecified writes no optimise attribute at all.
            /// </summary>
            [Description("Enable/disable optimisation (silently suppressing publishing of unchanged field values). If set to 'NotSpecified' (the default), the CacheConfig setting is used."), Category("Publishing"), DefaultValue(EOptOverride.NotSpecified)]
            public EOptOverride PubOptimise { get; set; }

            /// <summary>
            /// The initial name goes straight to the base constructor, not through RenameProfile.
            /// After that, every rename goes through the model.
            /// </summary>
            public Profile(string itemName, ConfigModel configModel) : base(itemName, 0)
            {
                m_configModel = configModel;
                XmlHelpers.InitDefaultProperties<Profile>(this);
            }

            /// <summary>
            /// Writes name and provider on the Profile element, which Profiles.WriteXml opens and
            /// closes, and puts everything else in a ProfileConfig child. ProfileConfig's own
            /// attributes have to come before its Subscription and Publishing children, because an
            /// XmlWriter takes attributes only before child content.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteAttributeString("name", Name);
                writer.WriteAttributeString("provider", Provider);
                writer.WriteStartElement("ProfileConfig");
                // prefix, suffix and group are optional: a null or empty value writes no
                // attribute. On load, a missing attribute leaves the property as it was.
                if (Prefix != null && Prefix.Length > 0)
                {
                    writer.WriteAttributeString("prefix", Prefix);
                }
                if (Suffix != null && Suffix.Length > 0)
                {
                    writer.WriteAttributeString("suffix", Suffix);
                }
                if (Group != null && Group.Length > 0)
                {
                    writer.WriteAttributeString("group", Group);
                }
                writer.WriteStartElement("Subscription");
                // Always written, including 0.
                writer.WriteAttributeString("minUpdateInterval", SubMinUpdateInterval.ToString());
                writer.WriteEndElement();
                writer.WriteStartElement("Publishing");
                writer.WriteAttributeString("minUpdateInterval", PubMinUpdateInterval.ToString());
                // NotSpecified matches neither case and writes nothing. For example,
                // PubMinUpdateInterval 250 with DoNotOptimise gives minUpdateInterval="250"
                // optimise="0".
                switch (PubOptimise)
                {
                    case EOptOverride.Optimise:
                        {
                            writer.WriteAttributeString("optimise", "1");
                            break;
                        }
                    case EOptOverride.DoNotOptimise:
                        {
                            writer.WriteAttributeString("optimise", "0");
                            break;
                        }
                }
                // Closes Publishing; the next call closes ProfileConfig. The Profile element is
                // closed by the caller.
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            /// <summary>
            /// Reads the profile's own attributes, then walks the children until its end tag when
            /// the element is non-empty. Only ProfileConfig is interpreted.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                XmlHelpers.ReadAttributes(reader, OnProfAttribute);
                if (readEnd)
                {
                    string name = reader.Name;
                    while (reader.Read())
                    {
                        if (XmlNodeType.EndElement == reader.NodeType && reader.Name == name)
                        {
                            readEnd = false;
                            return;
                        }
                        if (XmlNodeType.Element == reader.NodeType)
                        {
                            bool childReadEnd = !reader.IsEmptyElement;
                            switch (reader.Name)
                            {
                                case "ProfileConfig":
                                    // ReadXmlProfileConfig gets this child's readEnd. When it
                                    // consumes the ProfileConfig end tag it clears the flag, and
                                    // the skip below is then bypassed.
                                    ReadXmlProfileConfig(reader, ref childReadEnd);
                                    break;
                            }
                            if (childReadEnd)
                            {
                                XmlHelpers.SkipToEndElement(reader);
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Does the same walk one level deeper. prefix, suffix and group come from
            /// ProfileConfig itself, and Subscription and Publishing contribute only their
            /// attributes.
            /// </summary>
            private void ReadXmlProfileConfig(XmlReader reader, ref bool readEnd)
            {
                XmlHelpers.ReadAttributes(reader, OnPrCfgAttribute);
                if (readEnd)
                {
                    string name = reader.Name;
                    while (reader.Read())
                    {
                        if (XmlNodeType.EndElement == reader.NodeType && reader.Name == name)
                        {
                            readEnd = false;
                            return;
                        }
                        if (XmlNodeType.Element == reader.NodeType)
                        {
                            bool childReadEnd = !reader.IsEmptyElement;
                            switch (reader.Name)
                            {
                                case "Subscription":
                                    {
                                        // Only the attributes are read here; a non-empty
                                        // Subscription or Publishing element is then passed over
                                        // by the skip below.
                                        XmlHelpers.ReadAttributes(reader, OnSubAttribute);
                                        break;
                                    }
                                case "Publishing":
                                    {
                                        XmlHelpers.ReadAttributes(reader, OnPubAttribute);
                                        break;
                                    }
                            }
                            if (childReadEnd)
                            {
                                XmlHelpers.SkipToEndElement(reader);
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Receives each attribute of the Profile element; unknown names are ignored.
            /// </summary>
            private void OnProfAttribute(string name, string value)
            {
                switch (name)
                {
                    case "name":
                        {
                            // Calls RenameProfile directly rather than the Name setter, so it
                            // skips the null check and needs m_configModel to be set.
                            m_configModel.RenameProfile(this, value);
                            break;
                        }
                    case "provider":
                        {
                            Provider = value;
                            break;
                        }
                }
            }
            /// <summary>
            /// Handles ProfileConfig's optional prefix, suffix and group attributes.
            /// </summary>
            private void OnPrCfgAttribute(string name, string value)
            {
                switch (name)
                {
                    case "prefix":
                        {
                            Prefix = value;
                            break;
                        }
                    case "suffix":
                        {
                            Suffix = value;
                            break;
                        }
                    case "group":
                        {
                            Group = value;
                            break;
                        }
                }
            }
            /// <summary>
            /// Handles the Subscription element's attributes.
            /// </summary>
            private void OnSubAttribute(string name, string value)
            {
                switch (name)
                {
                    case "minUpdateInterval":
                        {
                            // int.Parse throws on text that is not an integer or does not fit in
                            // an int, and the exception propagates out of the load.
                            SubMinUpdateInterval = int.Parse(value);
                            break;
                        }
                }
            }
            /// <summary>
            /// Handles the Publishing element's attributes.
            /// </summary>
            private void OnPubAttribute(string name, string value)
            {
                switch (name)
                {
                    case "minUpdateInterval":
                        {
                            // Parsed in the same way as the subscription interval, so it fails in
                            // the same way on bad text.
                            PubMinUpdateInterval = int.Parse(value);
                            break;
                        }
                    case "optimise":
                        {
                            // Only "1" and "0" are recognised. Any other value leaves PubOptimise
                            // unchanged, which is NotSpecified unless it was already set.
                            if (value == "1")
                            {
                                PubOptimise = EOptOverride.Optimise;
                            }
                            else if (value == "0")
                            {
                                PubOptimise = EOptOverride.DoNotOptimise;
                            }
                            break;
                        }
                }
            }
        }

        // Profiles
        public class Profiles : TreeEntry
        {
            /// <summary>
            /// Section node for profiles, backed by the model's m_profileDict.
            /// </summary>
            public override string GetTreeDescription()
            {
                return "Configuration settings for individual CALVIZO Connect profiles. Profiles defined anywhere other than in the 'user_profiles.xml' file are deemed to be 'global' (i.e. common to multiple users) and cannot be edited directly from within Excel.";
            }

            public Profiles(ConfigModel model) : base("Profiles", 120)
            {
                m_configModel = model;
            }

            /// <summary>
            /// Writes one Profile element per dictionary entry; each profile fills in its
            /// attributes and ProfileConfig child.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                foreach (KeyValuePair<string, Profile> kvp in m_configModel.m_profileDict)
                {
                    writer.WriteStartElement("Profile");
                    kvp.Value.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
            /// <summary>
            /// Uses the same end-tag loop as the other sections. Each Profile child is created with
            /// AddProfile(false) and then reads its own element.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                string name = reader.Name;
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == name)
                    {
                        readEnd = false;
                        return;
                    }
                    if (XmlNodeType.Element == reader.NodeType)
                    {
                        switch (reader.Name)
                        {
                            case "Profile":
                                {
                                    bool childReadEnd = !reader.IsEmptyElement;
                                    Profile profile = m_configModel.AddProfile(false);
                                    // Profile.ReadXml clears childReadEnd when it consumes the
                                    // Profile end tag; otherwise the skip below finishes the
                                    // element.
                                    profile.ReadXml(reader, ref childReadEnd);
                                    if (childReadEnd)
                                    {
                                        XmlHelpers.SkipToEndElement(reader);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            public override bool IsDeleteSupported()
            {
                return false;
            }
            public override string[] GetAddItemTypes()
            {
                return new string[] { "Profile" };
            }
            /// <summary>
            /// Like Includes, this creates the entry through the model and returns it instead of
            /// going through the form.
            /// </summary>
            public override TreeEntry AddSubItem(string type, ConfigForm form, ConfigModel model)
            {
                return model.AddProfile(true);
            }
        }

        // Default Providers
        [TypeConverter(typeof(PropertySorter))]
        public partial class DefaultProviders : TreeEntry
        {
            /// <summary>
            /// Default provider names that sit directly in the tree. This part of the class has no
            /// XML read or write.
            /// </summary>
            public override string GetTreeDescription()
            {
                return "Configuration settings to specify the default providers to use for subscribing and publishing. If no provider is specified in a function call (either directly or via a profile) the appropriate default provider will be used.";
            }

            /// <summary>
            /// The DefaultValue here is applied when the constructor calls InitDefaultProperties.
            /// </summary>
            [Description("Specify the name of the default provider to use for subscription.\r\nTo specify a remote provider (running in a Connect Cache Host connected to with " +
                        "an InterConnect Provider), use \"<InterConnectProviderName>.<RemoteProviderName>\"."), PropertyOrder(10), DefaultValue("Local.Shared")]
            public string SubscriptionProvider { get; set; }

            [Description("Specify the name of the default provider to use for publishing.\r\nTo specify a remote provider (running in a Connect Cache Host connected to with " +
                        "an InterConnect Provider), use \"<InterConnectProviderName>.<RemoteProviderName>\"."), PropertyOrder(20), DefaultValue("Local.Shared")]
            public string PublishingProvider { get; set; }

            /// <summary>
            /// An empty default means that no message queues provider is set.
            /// </summary>
            [Description("Specify the name of the default message queues provider (if any)."), PropertyOrder(30), DefaultValue("")]
            public string MessageQueuesProvider { get; set; }

            /// <summary>
            /// Empty by default. As the Description states, an empty value falls back to the
            /// subscription provider for history.
            /// </summary>
            [Description("Specify the name of the default history provider (if any). If no default history provider is configured, the default subscription provider is used for history.\r\nTo specify a remote provider (running in a Connect Cache Host connected to with an InterConnect Provider), use \"<InterConnectProviderName>.<RemoteProviderName>\"."), PropertyOrder(40), DefaultValue("")]
            public string HistoryProvider { get; set; }

            /// <summary>
            /// The name is fixed at construction and there is no model reference. The defaults are
            /// set up by InitDefaultProperties, which is called here.
            /// </summary>
            public DefaultProviders() : base("DefaultProviders", 110)
            {
                XmlHelpers.InitDefaultProperties<DefaultProviders>(this);
            }
        }
    }
}
