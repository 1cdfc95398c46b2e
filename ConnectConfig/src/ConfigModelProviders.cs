/*
 * Defines the provider types of a connection configuration, edited through component-model
 * property attributes and shown as tree entries, and their round trip to XML. RegisterProviders
 * hands one new instance of each provider class to a caller-supplied delegate. Each provider
 * writes attributes on an element the caller has opened, then a ProviderConfig child holding
 * Properties, Subscription, Publishing and CaptureRules sections. It reads the same layout back
 * through virtual hooks that subclasses fill in. Layers stack: Provider handles name, enable flag
 * and the read loops; SubProvider adds subscription and CacheHost settings; HostedPubSubProvider
 * and PubSubProvider add publishing; InterConnectProvider adds connection properties. Readers
 * share a readEnd flag that tells the caller whether an element's end tag has already been
 * consumed.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        /// <summary>
        /// Passes a newly constructed instance of every listed provider class, each built with an
        /// empty item name, to the supplied delegate. There is one call per class, in the order
        /// listed; what is done with each instance is up to the delegate.
        /// </summary>
        static public void RegisterProviders(RegProvDel RegisterProvider)
        {
            //call RegisterProvider for every provider
            RegisterProvider(new ActivProvider(""));
            RegisterProvider(new BloombergProvider(""));
            RegisterProvider(new BloombergApplianceProvider(""));
            RegisterProvider(new BloombergBPipeProvider(""));
            RegisterProvider(new MPFProvider(""));
            RegisterProvider(new FIXMPFProvider(""));
            RegisterProvider(new ExegyProvider(""));
            RegisterProvider(new ICEProvider(""));
            RegisterProvider(new InterConnectProvider(""));
            RegisterProvider(new MAMAProvider(""));
            RegisterProvider(new EntMAMAProvider(""));
            RegisterProvider(new OpenMAMAProvider(""));
            RegisterProvider(new EntOpenMAMAProvider(""));
            RegisterProvider(new MarketMapProvider(""));
            RegisterProvider(new MessageQueuesProvider(""));
            RegisterProvider(new SharedProvider(""));
            RegisterProvider(new SolaceProvider(""));
            RegisterProvider(new SolaceProtobufProvider(""));
            RegisterProvider(new RCCProvider(""));
            RegisterProvider(new RFAProvider(""));
            RegisterProvider(new RFAOMMProvider(""));
            RegisterProvider(new TIBRendezvousProvider(""));
            RegisterProvider(new RVProtoBufProvider(""));
            RegisterProvider(new RVS2Provider(""));
            RegisterProvider(new TPIProvider(""));
            RegisterProvider(new DataGenicProvider(""));
            RegisterProvider(new PlaybackProvider(""));
            RegisterProvider(new SimulatorProvider(""));
            RegisterProvider(new GENProvider(""));
        }

        /// <summary>
        /// Base for tree items that carry a class string. GetClass is null here and is overridden
        /// by concrete providers; GetDefaultName and GetTreeDisplayName are both built from it.
        /// </summary>
        public class CnctComponent : ConfigModel.TreeEntry
        {
            public CnctComponent(string itemName) : base(itemName, 0)
            {
            }
            public virtual string GetClass()
            {
                return null;
            }
 
            public virtual string GetDescription()
            {
                return null;
            }
            /// <summary>
            /// Defaults to the class string, so an InterConnectProvider's default name is
            /// InterConnect; with the base GetClass it is null.
            /// </summary>
            public virtual string GetDefaultName()
            {
                return GetClass();
            }
            /// <summary>
            /// Appends the class in parentheses: an entry displayed as Feed1 with class
            /// InterConnect becomes Feed1 (InterConnect). C# concatenation turns a null class into
            /// an empty string, giving Feed1 ().
            /// </summary>
            public override string GetTreeDisplayName()
            {
                return base.GetTreeDisplayName() + " (" + GetClass() + ")";
            }
            /// <summary>
            /// Always true at this level; subclasses may override it to return false.
            /// </summary>
            public virtual bool CanBeAdded()
            {
                return true;
            }
        }

        /// <summary>
        /// Common base for every provider: holds the enable flag, renames through the owning model,
        /// and drives the XML layout, in which subclasses contribute content only through the
        /// protected virtual write and read hooks.
        /// </summary>
        public class Provider : CnctComponent
        {
            /// <summary>
            /// Backing field for Enable; starts true, matching the DefaultValue(true) on the
            /// property.
            /// </summary>
            private bool EnableFlag = true;
            public Provider(string itemName)
                : base(itemName)
            {
                // Goes through the Enable setter, which touches the model only when m_configModel
                // is non-null.
                Enable = true;
            }

            /// <summary>
            /// Reading returns ItemName. Writing does not assign ItemName directly but asks the
            /// owning model's RenameProvider to do it, so while m_configModel is null an assignment
            /// has no effect.
            /// </summary>
            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(1)]
            [System.ComponentModel.Description("Name of the provider, referenced in function calls. Must be unique.")]
            public string Name { get { return ItemName; } set { if (m_configModel != null) m_configModel.RenameProvider(this, value); } }

            /// <summary>
            /// The setter stores the flag first and then calls the model's NotifyRenamed, because
            /// the tree display name depends on Enable (see GetTreeDisplayName) even though the
            /// name itself is unchanged.
            /// </summary>
            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(2)]
            [System.ComponentModel.DefaultValue(true)]
            [System.ComponentModel.Description("A provider may be disabled temporarily without being removed from the configuration by setting Enable to 'False'")]
            public bool Enable { get { return EnableFlag; } set { EnableFlag = value; if (m_configModel != null) m_configModel.NotifyRenamed(this); } }
            /// <summary>
            /// A disabled provider gets the U+2718 character and a space in front of the inherited
            /// text. A disabled Feed1 of class InterConnect shows as that character, a space, then
            /// Feed1 (InterConnect). Enabled providers show the inherited text unchanged.
            /// </summary>
            public override string GetTreeDisplayName()
            {
                string ret = "";
                if (!Enable)
                    ret = "" + '\u2718' + " ";
                ret += base.GetTreeDisplayName();
                return ret;
            }
            /// <summary>
            /// Hook for the CaptureRules section; the base writes nothing and reads nothing.
            /// </summary>
            protected virtual void WriteCaptureRulesXml(XmlWriter writer)
            {
            }
            protected virtual void ReadCaptureRulesXml(XmlReader reader, ref bool readEnd)
            {
            }
            /// <summary>
            /// Expects the caller to have opened the provider's own element, and closes only the
            /// ProviderConfig element it opens itself. The three attributes must come first because
            /// XmlWriter rejects attributes once child content has started. Likewise, both property
            /// hooks write attributes onto Properties, so they must run before Properties is closed
            /// and before any section element begins.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                writer.WriteAttributeString("class", GetClass());
                writer.WriteAttributeString("name", ItemName);
                writer.WriteAttributeString("enable", XmlHelpers.BoolToStr(Enable));
                writer.WriteStartElement("ProviderConfig");
                writer.WriteStartElement("Properties");
                // The Core hook runs before the general one, so attributes from intermediate
                // classes such as PubSubProvider come before the subclass's own.
                WriteXmlProvPropsCore(writer);
                WriteXmlProvProps(writer);
                writer.WriteEndElement();
                WriteXmlSub(writer);
                WriteXmlPub(writer);
                WriteCaptureRulesXml(writer);
                writer.WriteEndElement();
            }
            /// <summary>
            /// The readEnd convention: when a reader loop consumes its element's end tag itself, it
            /// sets readEnd to false, so the caller must not call SkipToEndElement again. For an
            /// empty element this method returns at once and leaves readEnd as the caller set it.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                // An empty provider element has no content and no end tag, so nothing more is read
                // and readEnd is left untouched.
                if (reader.IsEmptyElement)
                    return;
                // Remembers the element name so the loop can recognise its own closing tag.
                string endTag = reader.Name;
                while (reader.Read())
                {
                    // Reaching the provider's end tag means it has been consumed, which is
                    // reported back through readEnd = false.
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == endTag)
                    {
                        readEnd = false;
                        return;
                    }
                    else if (XmlNodeType.Element == reader.NodeType)
                    {
                        // Only ProviderConfig is handled here. Other elements are not skipped
                        // explicitly; the loop simply reads on through their content.
                        if (reader.Name == "ProviderConfig")
                        {
                            // For a non-empty ProviderConfig the flag starts true and
                            // ReadXmlProviderConfig clears it once it meets the closing tag. It
                            // stays true only if that loop stopped without finding the end tag,
                            // and then SkipToEndElement finishes the job. For an empty
                            // ProviderConfig it starts false, so nothing is skipped.
                            bool readConfigEnd = !reader.IsEmptyElement;
                            if (!reader.IsEmptyElement)
                                ReadXmlProviderConfig(reader, ref readConfigEnd);
                            if (readConfigEnd)
                                XmlHelpers.SkipToEndElement(reader);
                        }
                    }
                }
            }
            /// <summary>
            /// Walks the children of ProviderConfig and dispatches each by name to the matching
            /// virtual reader, passing readChildEnd by reference. Readers that loop to the child's
            /// end tag clear the flag; readers that only take attributes leave it true, so
            /// SkipToEndElement moves past the child. Unrecognised non-empty children also keep it
            /// true and are skipped whole. Example: for &lt;Properties
            /// a="1"&gt;&lt;/Properties&gt;, the base ReadXmlProvProps reads the attribute without
            /// touching the flag, and the skip then consumes the end tag.
            /// </summary>
            private void ReadXmlProviderConfig(XmlReader reader, ref bool readEnd)
            {
                string endTag = reader.Name;
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == endTag)
                    {
                        readEnd = false;
                        return;
                    }
                    else if (XmlNodeType.Element == reader.NodeType)
                    {
                        // Empty children start with readChildEnd false, so no SkipToEndElement is
                        // attempted on a node that has no end tag.
                        bool readChildEnd = !reader.IsEmptyElement;
                        switch (reader.Name)
                        {
                            case "Properties":
                                ReadXmlProvProps(reader, ref readChildEnd);
                                break;
                            case "Subscription":
                                ReadXmlSub(reader, ref readChildEnd);
                                break;
                            case "Publishing":
                                ReadXmlPub(reader, ref readChildEnd);
                                break;
                            // The base ReadCaptureRulesXml is empty, so the flag stays true and a
                            // non-empty CaptureRules element is skipped whole.
                            case "CaptureRules":
                                ReadCaptureRulesXml(reader, ref readChildEnd);
                                break;
                        }
                        if (readChildEnd)
                            XmlHelpers.SkipToEndElement(reader);
                    }
                }
            }

            /// <summary>
            /// Shared signature for property readers, so the Subscription and Publishing sections
            /// can reuse one child loop with different Properties handlers.
            /// </summary>
            protected delegate void ReadPropsDelegate(XmlReader reader, ref bool readEnd);
            /// <summary>
            /// Loops over the children of a Subscription or Publishing element, using the same
            /// readEnd convention as ReadXml. Only a child named Properties goes to ReadProps. With
            /// a null ReadProps, or for any other non-empty child, the child is skipped to its end.
            /// On an empty parent it returns at once, leaving readEnd as the caller set it.
            /// </summary>
            protected void ReadXmlPubOrSubChildren(XmlReader reader, ref bool readEnd, ReadPropsDelegate ReadProps)
            {
                if (reader.IsEmptyElement)
                    return;
                string endTag = reader.Name;
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == endTag)
                    {
                        readEnd = false;
                        return;
                    }
                    if (XmlNodeType.Element == reader.NodeType)
                    {
                        bool readChildEnd = !reader.IsEmptyElement;
                        string tag = reader.Name;
                        if (tag == "Properties" && ReadProps != null)
                            ReadProps(reader, ref readChildEnd);
                        if (readChildEnd)
                            XmlHelpers.SkipToEndElement(reader);
                    }
                }
            }

            //map from legacy name to current name, in any class used in ConnectConfig
            static public string MigrateLegacyClasses(string cls)
            {
                // Three legacy class strings are renamed; for example, PXY becomes InterConnect.
                // Any other value, including null when the class attribute is absent, comes back
                // unchanged.
                if (cls == "Local")
                    return "Shared";
                if (cls == "B-PIPE")
                    return "BloombergAppliance";
                if (cls == "PXY")
                    return "InterConnect";
                return cls;
            }

            /// <summary>
            /// Reads the class, name and enable attributes from the provider element the reader is
            /// positioned on, asks the model to create the matching provider, then lets that
            /// provider read its own content. A missing enable attribute means enabled. If class or
            /// name is missing, null is returned and the reader has not moved, so the caller must
            /// deal with the rest of the element. If the model cannot create the class, an
            /// exception is thrown. Example: class="PXY" name="Feed1" with no enable leads to
            /// CreateProvider("InterConnect", "Feed1", true).
            /// </summary>
            static public Provider LoadXml(XmlReader reader, ConfigModel configModel, ref bool provReadEnd)
            {
                Provider provider = null;
                string provClass = MigrateLegacyClasses(reader.GetAttribute("class"));
                string provName = reader.GetAttribute("name");
                string enableStr = reader.GetAttribute("enable");
                bool enable = (enableStr == null) || XmlHelpers.StrToBool(enableStr);
                if (provClass != null && provName != null)
                {
                    provider = configModel.CreateProvider(provClass, provName, enable);
                    if (provider == null)
                        throw new System.Exception("Unable to create provider class [" + provClass + "], name [" + provName + "]");
                    // provReadEnd is passed straight through, so the caller learns whether ReadXml
                    // consumed the end tag.
                    provider.ReadXml(reader, ref provReadEnd);
                }
                return provider;
            }

            /// <summary>
            /// Both property hooks write attributes onto the open Properties element.
            /// PubSubProvider overrides the Core variant to add cacheHostRunCondition, calling its
            /// base first.
            /// </summary>
            protected virtual void WriteXmlProvPropsCore(XmlWriter writer)
            {
            }
            protected virtual void WriteXmlProvProps(XmlWriter writer)
            {
            }

            /// <summary>
            /// Each of these writes a whole section element inside ProviderConfig. The base writes
            /// none, so a plain Provider's ProviderConfig holds only an empty-content Properties
            /// element.
            /// </summary>
            protected virtual void WriteXmlSub(XmlWriter writer)
            {
            }
            protected virtual void WriteXmlPub(XmlWriter writer)
            {
            }

            /// <summary>
            /// Reads the attributes of Properties through OnReadXmlProvPropCore and leaves readEnd
            /// alone, so for a non-empty Properties element the caller skips to its end tag.
            /// </summary>
            protected virtual void ReadXmlProvProps(XmlReader reader, ref bool readEnd)
            {
                XmlHelpers.ReadAttributes(reader, OnReadXmlProvPropCore);
            }

            /// <summary>
            /// The base ignores Subscription and Publishing content; readEnd stays true and
            /// ReadXmlProviderConfig skips those elements.
            /// </summary>
            protected virtual void ReadXmlSub(XmlReader reader, ref bool readEnd)
            {
            }
            protected virtual void ReadXmlPub(XmlReader reader, ref bool readEnd)
            {
            }

            /// <summary>
            /// Two-level dispatch: intermediate classes override the Core variant to take their own
            /// attribute names and pass the rest on through base. OnReadXmlProvProp therefore sees
            /// only names that no Core override consumed.
            /// </summary>
            protected virtual void OnReadXmlProvPropCore(string name, string value)
            {
                OnReadXmlProvProp(name, value);
            }
            protected virtual void OnReadXmlProvProp(string name, string value)
            {
            }
        }

        //External message queue provider class
        public class MessageQueueProvider : Provider
        {
            public MessageQueueProvider(string name)
                : base(name)
            {
            }
        }

        /// <summary>
        /// Adds subscription settings: an optimise attribute on the Subscription element, and
        /// CacheHost attributes on its Properties child, written only when they differ from their
        /// defaults. A Publishing element is read past but never written at this level.
        /// </summary>
        public class SubProvider : Provider
        {
            /// <summary>
            /// Only OptimiseSubscription is given its default here. The other auto-properties start
            /// at the language defaults (0, false, null) unless assigned elsewhere.
            /// </summary>
            public SubProvider(string name) : base(name) { OptimiseSubscription = true; }

            [System.ComponentModel.Category("Subscription")]
            [PropertyOrder(0)]
            [System.ComponentModel.DefaultValue(true)]
            [System.ComponentModel.Description("Set to 'True' to enable subscription optimisation, suppressing unchanged updates")]
            public bool OptimiseSubscription { get; set; }

            /// <summary>
            /// Saved as cacheHostThrottlePeriodms on the subscription Properties element, and only
            /// when positive.
            /// </summary>
            [System.ComponentModel.Category("CacheHost")]
            [PropertyOrder(10)]
            [System.ComponentModel.DefaultValue(0)]
            [Advanced]
            [System.ComponentModel.Description("Subscription throttle period (specified in milliseconds) for the provider within the CacheHost, or 0 for no subscription throttling.\r\nThis setting controls the minimum interval between two subsequent subscription updates for any given record. This is equivalent to the subscription throttling available in ConnectExcel, but applying it in the CacheHost makes it available to web clients too. Applying throttling in the Cache Host reduces data bandwidth and client CPU usage.")]
            public int SubscriptionThrottlePeriodms { get; set; }

            /// <summary>
            /// DefaultValue(true) only informs designers such as the property grid and does not set
            /// the value, so this starts false unless something assigns it.
            /// </summary>
            [System.ComponentModel.Category("CacheHost")]
            [PropertyOrder(30)]
            [System.ComponentModel.DefaultValue(true)]
            [Advanced]
            [System.ComponentModel.Description("Enable subject-based permissioning for list subscription. Disable to allow a user with conditional subject-based (wildcard record name) access to a group to subscribe to all lists within the group.")]
            public bool ListSubscriptionEnableSBE { get; set; }

            [System.ComponentModel.Category("CacheHost")]
            [PropertyOrder(40)]
            [System.ComponentModel.DefaultValue("")]
            [Advanced]
            [System.ComponentModel.Description("Name of provider used to produce on-demand permissioned-records lists for this provider (using permissioned-record reporting utility), for WSJConnector broadcast")]
            public string PermissionedRecordsProvider { get; set; }

            /// <summary>
            /// DataFilterFieldName and DataFilterFieldValues are saved independently; nothing in
            /// this class checks that both are set.
            /// </summary>
            [System.ComponentModel.Category("CacheHost")]
            [PropertyOrder(50)]
            [System.ComponentModel.Description("To enable data filtering, which stops updates when a specified field holds one or more specified values, specify the field name. DataFilterFieldValues must also be configured.")]
            [System.ComponentModel.DefaultValue("")]
            public string DataFilterFieldName { get; set; }

            [System.ComponentModel.Category("CacheHost")]
            [PropertyOrder(60)]
            [System.ComponentModel.Description("To enable data filtering, specify the values which cause updates to be stopped. DataFilterFieldName must also be configured.")]
            [System.ComponentModel.DefaultValue("")]
            public string DataFilterFieldValues { get; set; }

            /// <summary>
            /// Writes Subscription with optimise always present, then a Properties child carrying
            /// the CacheHost attributes followed by the subclass's own.
            /// </summary>
            protected override void WriteXmlSub(XmlWriter writer)
            {
                writer.WriteStartElement("Subscription");
                writer.WriteAttributeString("optimise", XmlHelpers.BoolToStr(OptimiseSubscription));
                writer.WriteStartElement("Properties");
                MyWriteXmlSubProps(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            /// <summary>
            /// The optimise attribute must be read while the reader is still on the Subscription
            /// element, before ReadXmlPubOrSubChildren moves into its children. An absent attribute
            /// keeps the current value.
            /// </summary>
            protected override void ReadXmlSub(XmlReader reader, ref bool readEnd)
            {
                string optimiseStr = reader.GetAttribute("optimise");
                if (optimiseStr != null)
                    OptimiseSubscription = XmlHelpers.StrToBool(optimiseStr);

                ReadXmlPubOrSubChildren(reader, ref readEnd, ReadXmlSubProps);
            }

            /// <summary>
            /// Subscription-only providers accept a Publishing element but pass no Properties
            /// handler, so its content is skipped.
            /// </summary>
            protected override void ReadXmlPub(XmlReader reader, ref bool readEnd)
            {
                ReadXmlPubOrSubChildren(reader, ref readEnd, null);
            }

            /// <summary>
            /// Writes only non-default values: the throttle only when positive (250 gives
            /// cacheHostThrottlePeriodms="250", 0 writes nothing), the SBE flag only when false,
            /// and the three strings only when non-empty. Absent attributes are left untouched on
            /// read, so a reload keeps whatever values were set before reading.
            /// PermissionedRecordsProvider must be non-null here, because its Length is read.
            /// </summary>
            private void MyWriteXmlSubProps(XmlWriter writer)
            {
                if (SubscriptionThrottlePeriodms > 0)
                    writer.WriteAttributeString("cacheHostThrottlePeriodms", SubscriptionThrottlePeriodms.ToString());
                if (!ListSubscriptionEnableSBE)
                    writer.WriteAttributeString("listSubscriptionEnableSBE", XmlHelpers.BoolToStr(ListSubscriptionEnableSBE));

                if (PermissionedRecordsProvider.Length > 0)
                    writer.WriteAttributeString("permissionedRecordsProvider", PermissionedRecordsProvider);

                if (DataFilterFieldName != "")
                    writer.WriteAttributeString("cacheHostDataFilterFieldName", DataFilterFieldName);

                if (DataFilterFieldValues != "")
                    writer.WriteAttributeString("cacheHostDataFilterFieldValues", DataFilterFieldValues);

                // Subclass attributes follow the CacheHost ones on the same Properties element.
                WriteXmlSubProps(writer);
            }
            protected virtual void WriteXmlSubProps(XmlWriter writer)
            {
            }
            /// <summary>
            /// An override that replaces this method without calling base stops the CacheHost
            /// attributes from being read.
            /// </summary>
            protected virtual void ReadXmlSubProps(XmlReader reader, ref bool readEnd)
            {
                XmlHelpers.ReadAttributes(reader, MyReadXmlSubProp);
            }

            /// <summary>
            /// Known CacheHost attribute names set their properties, and any other name goes to
            /// OnReadXmlSubProp for the subclass. int.Parse throws FormatException on a non-numeric
            /// throttle value.
            /// </summary>
            private void MyReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    case "cacheHostThrottlePeriodms":
                        SubscriptionThrottlePeriodms = int.Parse(value);
                        break;
                    case "listSubscriptionEnableSBE":
                        ListSubscriptionEnableSBE = XmlHelpers.StrToBool(value);
                        break;
                    case "permissionedRecordsProvider":
                        PermissionedRecordsProvider = value;
                        break;
                    case "cacheHostDataFilterFieldName":
                        DataFilterFieldName = value;
                        break;
                    case "cacheHostDataFilterFieldValues":
                        DataFilterFieldValues = value;
                        break;
                    default:
                        OnReadXmlSubProp(name, value);
                        break;
                }
            }

            protected virtual void OnReadXmlSubProp(string name, string value)
            {
            }

        }

        /// <summary>
        /// Adds a Publishing section whose Properties element carries only subclass attributes.
        /// Both writing and reading go through the non-virtual HPS helpers, which PubSubProvider
        /// also calls.
        /// </summary>
        public class HostedPubSubProvider : SubProvider
        {
            public HostedPubSubProvider(string name)
                : base(name)
            {
            }
            /// <summary>
            /// Hands the Properties child inside Publishing to HPSReadXmlPubProps.
            /// </summary>
            protected override void ReadXmlPub(XmlReader reader, ref bool readEnd)
            {
                ReadXmlPubOrSubChildren(reader, ref readEnd, HPSReadXmlPubProps);
            }
            protected override void WriteXmlPub(XmlWriter writer)
            {
                writer.WriteStartElement("Publishing");
                writer.WriteStartElement("Properties");
                HPSWriteXmlPubProps(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            protected virtual void WriteXmlPubProps(XmlWriter writer)
            {
            }
            /// <summary>
            /// Non-virtual wrapper, so PubSubProvider can emit the subclass publishing attributes
            /// inside its own Properties element while reaching the WriteXmlPubProps hook.
            /// </summary>
            protected void HPSWriteXmlPubProps(XmlWriter writer)
            {
                WriteXmlPubProps(writer);
            }
            /// <summary>
            /// Reads the Properties attributes into OnReadXmlPubProp via MyReadXmlPubProp, then
            /// calls the overridable ReadXmlPubProps.
            /// </summary>
            protected void HPSReadXmlPubProps(XmlReader reader, ref bool readEnd)
            {
                XmlHelpers.ReadAttributes(reader, MyReadXmlPubProp);
                ReadXmlPubProps(reader, ref readEnd);
            }
            protected virtual void ReadXmlPubProps(XmlReader reader, ref bool readEnd)
            {
                XmlHelpers.ReadAttributes(reader, OnReadXmlPubProp);
            }
            protected virtual void OnReadXmlPubProp(string name, string value)
            {
            }

            private void MyReadXmlPubProp(string name, string value)
            {
                OnReadXmlPubProp(name, value);
            }
        }

        /// <summary>
        /// Adds a publishing throttle and fixed field values to the Publishing section, and the
        /// CacheHost run condition to the provider Properties.
        /// </summary>
        public class PubSubProvider : HostedPubSubProvider
        {
            public PubSubProvider(string name)
                : base(name)
            {
            }

            /// <summary>
            /// Written as an attribute on the Publishing element itself, not on its Properties
            /// child.
            /// </summary>
            [System.ComponentModel.Category("Publishing")]
            [PropertyOrder(0)]
            [System.ComponentModel.DefaultValue(0)]
            [System.ComponentModel.Description("Minimum publishing throttle period (specified in milliseconds) for the provider, or 0 for no publishing throttling. This setting can be overridden to a higher value (slower publishing) by a profile, or directly within a function call by using the appropriate 'Option' parameter.\r\nThis controls the maximum rate at which the provider will publish each record (specified as the time in milliseconds between two subsequent publishes). For example, a publishing throttle period of 500ms will limit publishing of each record to twice per second. While a record is throttled, its updates are conflated. Once its throttle expires, it is published automatically.")]
            public int PublishingThrottlePeriodms { get; set; }

                [System.ComponentModel.Category("Publishing")]
                [System.ComponentModel.Description("Fixed field values, in the format \"FIELD1=VALUE1,FIELD2=VALUE2\". \r\nEnvironment variables in values are expanded, e.g. \"CTBTR_1=%USERNAME%\". \r\nThe following special values may be used to add a timestamp: *DATE* for the current date, *TIME* for the current time, *DATETIME* for the current date and time. For example: \"UPDATE_TIME=*TIME*\".")]
            [PropertyOrder(700)]
            [System.ComponentModel.DefaultValue("")]
            [Advanced]
            public string FixedFieldValues { get; set; }

                [System.ComponentModel.Category("Publishing")]
                [System.ComponentModel.Description("When populating fixed field values containing timestamps, use UTC instead of local time.")]
            [PropertyOrder(710)]
            [System.ComponentModel.DefaultValue(false)]
            [Advanced]
            public bool FixedFieldValuesUTC { get; set; }

                [System.ComponentModel.Category("CacheHost")]
            [PropertyOrder(50)]
            [Advanced]
            [System.ComponentModel.DefaultValue(ERunCondition.Always)]
            [System.ComponentModel.Description("To run a provider on only a single server in a CacheHost resilient group, set CacheHostRunCondition to singleServer. This is typically used with a publishing output provider for which only one server should publish at once - e.g. for a contribution provider or an InterConnect provider connecting to a singleServer CacheHost managed process running a contribution provider.\r\n\r\nThis setting has no effect on providers running outside the CacheHost.")]
            public ERunCondition CacheHostRunCondition { get; set; }

                /// <summary>
                /// Always is the first member, so an unassigned CacheHostRunCondition is Always,
                /// and nothing is written for it.
                /// </summary>
                public enum ERunCondition
            {
                Always,
                SingleServer
            }

            /// <summary>
            /// Only a value other than Always is written, with its name passed through
            /// XmlHelpers.LowercaseInitial. Absence stands for Always, which matches the read side:
            /// it sets the property only when the attribute is present.
            /// </summary>
            protected override void WriteXmlProvPropsCore(XmlWriter writer)
            {
                base.WriteXmlProvPropsCore(writer);
                if (CacheHostRunCondition != ERunCondition.Always)
                    writer.WriteAttributeString("cacheHostRunCondition", XmlHelpers.LowercaseInitial(CacheHostRunCondition.ToString()));
            }
            /// <summary>
            /// Consumes cacheHostRunCondition before it can reach OnReadXmlProvProp; all other
            /// names continue down the base chain.
            /// </summary>
            protected override void OnReadXmlProvPropCore(string name, string value)
            {
                if (name == "cacheHostRunCondition")
                    CacheHostRunCondition = XmlHelpers.ParseEnum<ERunCondition>(value);
                else
                    base.OnReadXmlProvPropCore(name, value);
            }

            /// <summary>
            /// Unlike the subscription throttle, throttleperiodms is written even when it is 0.
            /// </summary>
            protected override void WriteXmlPub(XmlWriter writer)
            {
                writer.WriteStartElement("Publishing");
                writer.WriteAttributeString("throttleperiodms", PublishingThrottlePeriodms.ToString());
                writer.WriteStartElement("Properties");
                MyWriteXmlPubProps(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            /// <summary>
            /// Reads the throttle from the Publishing element before descending into it. An absent
            /// attribute keeps the current value; non-numeric text makes int.Parse throw.
            /// </summary>
            protected override void ReadXmlPub(XmlReader reader, ref bool readEnd)
            {
                string throttlePeriod = reader.GetAttribute("throttleperiodms");
                if (throttlePeriod != null)
                    PublishingThrottlePeriodms = int.Parse(throttlePeriod);
                ReadXmlPubOrSubChildren(reader, ref readEnd, MyReadXmlPubProps);
            }

            /// <summary>
            /// Subclass publishing attributes come first. Then fixedFieldValues is written when
            /// non-empty, so FixedFieldValues must be non-null, and fixedFieldValuesUTC only when
            /// true.
            /// </summary>
            private void MyWriteXmlPubProps(XmlWriter writer)
            {
                HPSWriteXmlPubProps(writer);
                if (FixedFieldValues.Length > 0)
                    writer.WriteAttributeString("fixedFieldValues", FixedFieldValues);
                if (FixedFieldValuesUTC)
                    writer.WriteAttributeString("fixedFieldValuesUTC", XmlHelpers.BoolToStr(FixedFieldValuesUTC));
            }
            /// <summary>
            /// Runs the hosted read path for subclass attributes, then a second attribute pass for
            /// the two fixed-field names. Names not in the switch are ignored in that pass.
            /// </summary>
            private void MyReadXmlPubProps(XmlReader reader, ref bool readEnd)
            {
                HPSReadXmlPubProps(reader, ref readEnd);
                XmlHelpers.ReadAttributes(reader, MyReadXmlPubProp);
            }
            private void MyReadXmlPubProp(string name, string value)
            {
                switch (name)
                {
                    case "fixedFieldValues": FixedFieldValues = value; break;
                    case "fixedFieldValuesUTC": FixedFieldValuesUTC = XmlHelpers.StrToBool(value); break;
                }
            }
        }

        [TypeConverter(typeof(PropertySorter)) ]
        public partial class InterConnectProvider : PubSubProvider
        {
            /// <summary>
            /// Returns text marked up with RTF-style italic and bold groups.
            /// </summary>
            public override string GetTreeDescription()
            {
                return "This is an {\\i InterConnect Provider} (class {\\b InterConnect}), which connects to remote providers running in a Connect Cache Host / Connect Server. The InterConnect Provider was previously known as the Proxy Provider (class PXY).";
            }

            public InterConnectProvider(string provName) : base(provName)
            {
                // Runs after the base constructors, so it comes after SubProvider's assignment of
                // OptimiseSubscription.
                XmlHelpers.InitDefaultProperties<InterConnectProvider>(this);
            }
            /// <summary>
            /// The same string that MigrateLegacyClasses maps PXY to, so legacy PXY entries arrive
            /// at CreateProvider under this class name.
            /// </summary>
            public override string GetClass()
            {
                return "InterConnect";
            }

            public override string GetDescription()
            {
                return "InterConnect (connects to Cache Host / Connect Server)";
            }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(10)]
            [System.ComponentModel.DefaultValue(ETransport.TCP)]
            [System.ComponentModel.Description("IPC transport method used to connect to the Cache Host (must match the transport attribute of the Cache Host). One of:\r\n'Pipe' - use Windows Named Pipes\r\n'Local' - use Connect's proprietary shared memory mechanism\r\n'TCP' - use TCP/IP (the default and recommended setting)")]
            public ETransport Transport { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(20)]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.Description("Hostname or IP address of the primary Cache Host server to connect to (transport-dependent)")]
            public string Server { get; set; }

            /// <summary>
            /// Ports are kept as strings, with string DefaultValue attributes to match.
            /// </summary>
            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(30)]
            [System.ComponentModel.DefaultValue("8555")]
            [System.ComponentModel.Description("Port on which to connect to the primary Cache Host server (transport-dependent)")]
            public string ServerPort { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(40)]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.Description("Hostname or IP address of the secondary Cache Host server to connect to (transport-dependent).\r\nLeave empty if there is no secondary Cache Host server.\r\nThe secondary Cache Host server is only used if the primary Cache Host server is not available.\r\nIf shared caches are being used, the primary and secondary Cache Hosts should be configured to use replication.")]
            public string SecondaryServer { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(50)]
            [System.ComponentModel.DefaultValue("8555")]
            [System.ComponentModel.Description("Port on which to connect to the secondary Cache Host server (transport-dependent).\r\nThe secondary Cache Host server is only used if the primary Cache Host server is not available.\r\nIf shared caches are being used, the primary and secondary Cache Hosts should be configured to use replication.")]
            public string SecondaryServerPort { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(55)]
            [Advanced]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.Description("To attempt connection to multiple secondary servers, specify their addresses here in the format 'server1:port1,server:port2'. If this setting is populated, it will override any settings specified for SecondaryServer and SecondaryServerPort.")]
            public string SecondaryServerAddresses { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(60)]
            [System.ComponentModel.DefaultValue(true)]
            [System.ComponentModel.Description("Always maintain connection to secondary server. When the primary and secondary servers are a replicated live/live pair, this should be enabled (default). If the secondary server is a DR site which may not always be available, this should be disabled.")]
            public bool MaintainSecondaryConnection { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(70)]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.Description("To use a SOCKS server to establish connectivity to the Connect Cache Host, specify its hostname or IP address here. Leave empty if direct connectivity to Connect Cache Host is available.")]
            public string SOCKSServer { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(80)]
            [System.ComponentModel.DefaultValue("1080")]
            [System.ComponentModel.Description("If a SOCKS server is specified in SOCKSServer, this specifies its port (default 1080)")]
            public string SOCKSServerPort { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(90)]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.Description("Username for authentication (if enabled on Cache Host server)")]
            public string Username { get; set; }

            /// <summary>
            /// PasswordPropertyText(true) makes a property grid show the value masked.
            /// </summary>
            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(100)]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.PasswordPropertyText(true)]
            [System.ComponentModel.Description("Passkey for authentication (if enabled on Cache Host server)")]
            public string Passkey { get; set; }

            /// <summary>
            /// PropertyOrder 107 ranks this after ExpandEnvironmentVariables (105) even though it
            /// is declared first.
            /// </summary>
            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(107)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Use Connect Credential Manager to request authentication details from the user")]
            public bool UseCredentialManager { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(105)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Set to true to enable environment variable expansion in Username and Passkey (e.g. \"%USERNAME%\")")]
            public bool ExpandEnvironmentVariables { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(110)]
            [System.ComponentModel.DefaultValue(2000)]
            [Advanced]
            [System.ComponentModel.Description("Time to wait (in ms) at startup for initial connectivity to be established (avoiding the need to use the 'PubCaches' and 'SubCaches' settings)")]
            public int InitialConnectivityWaitms { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(120)]
            [System.ComponentModel.DefaultValue(false)]
            [Advanced]
            [System.ComponentModel.Description("Disable Nagle's algorithm (TCP_NODELAY) to minimize latency")]
            public bool TCPNoDelay { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(130)]
            [System.ComponentModel.DefaultValue(false)]
            [Advanced]
            [System.ComponentModel.Description("Require regular ping messages to keep connection open even when other messages are being received")]
            public bool RequirePings { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(140)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Set to True to connect to the Cache Host using SSL (TLS). TLS connectivity must be enabled on the Cache Host. Note that TLS connectivity uses a different port to standard TCP/IP connectivity.")]
            public bool UseTLS { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(145)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Tunnel connectivity through a secure WebSocket. This enables connectivity through proxy servers configured to allow WebSocket connections. Requires SSL connectivity (UseTLS enabled). CacheHost must have WebSocket tunnelling enabled through the EnableWebSocketTunnel setting.")]
            public bool UseWebSocketTunnel { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(150)]
            [System.ComponentModel.DefaultValue("")]
            [Advanced]
            [System.ComponentModel.Description("When using SSL connectivity (UseTLS set to True), specify the hostname or IP address of an HTTP Proxy server to use HTTP CONNECT tunnelling in order to establish connectivity. Specify HTTPProxyServerPort too.")]
            public string HTTPProxyServer { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(160)]
            [System.ComponentModel.DefaultValue("443")]
            [Advanced]
            [System.ComponentModel.Description("When using SSL connectivity (UseTLS set to True), specify the port of the HTTP Proxy server to use HTTP CONNECT tunnelling in order to establish connectivity. Specify HTTPProxyServer too.")]
            public string HTTPProxyServerPort { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(162)]
            [System.ComponentModel.DefaultValue("")]
            [Advanced]
            [System.ComponentModel.Description("When using SSL connectivity with HTTP CONNECT tunnelling, optionally specify a username for the HTTP proxy server.")]
            public string HTTPProxyServerUsername { get; set; }

            /// <summary>
            /// Masked in the property grid, as Passkey is.
            /// </summary>
            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(164)]
            [System.ComponentModel.DefaultValue("")]
            [Advanced]
            [System.ComponentModel.PasswordPropertyText(true)]
            [System.ComponentModel.Description("When using SSL connectivity with HTTP CONNECT tunnelling, optionally specify a password for the HTTP proxy server.")]
            public string HTTPProxyServerPassword { get; set; }

            [System.ComponentModel.Category("Provider")]
            [PropertyOrder(170)]
            [System.ComponentModel.DefaultValue("")]
            [Advanced]
            [System.ComponentModel.Description("When using SSL connectivity (UseTLS enabled), by default the server certificate should specify the server name configured as the primary Cache Host server (in the Server setting). Alternatively, a different server name may be specified here.")]
            public string TLSServerName { get; set; }
        }
    }
}
