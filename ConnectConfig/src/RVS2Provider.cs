/*
 * Describes a provider that publishes and subscribes over TIB Rendezvous with SASS 2, and splits
 * its settings across three XML sections. Properties are grouped into Provider, Publishing and
 * Subscription categories for a property grid. Each category has a write/read pair of overrides
 * called by the PubSubProvider base: WriteXmlProvProps with OnReadXmlProvProp, WriteXmlPubProps
 * with OnReadXmlPubProp, and WriteXmlSubProps with OnReadXmlSubProp. The publishing section reuses
 * the attribute names service, network and daemon, and its reader assigns them to the Pub*
 * properties instead of the main connection ones. CanBeAdded returns false, and SetNewItemDefaults
 * gives new items a refresh value of "30s".
 */
using System.Xml;
using System.ComponentModel;
using System.Drawing.Design;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        /// <summary>
        /// PropertyOrder numbers restart in each category and leave gaps (10, 11, 12, 20), so a new
        /// setting can be placed between existing ones without renumbering.
        /// </summary>
        [TypeConverter(typeof(PropertySorter))] // from PropertySorter.cs
        public class RVS2Provider : PubSubProvider
        {
            public override bool
            CanBeAdded()
            {
                return false; // Disable adding this until it has been fixed up and debugged
            }

            public override string
            GetTreeDescription()
            {
                // A verbatim string, so the backslashes reach the caller as written; {\i ...} and
                // {\b ...} are RTF italic and bold groups.
                return @"This is a {\i TIB Rendezvous SASS 2 Provider} (class {\b RVS2}), which supports RV/SASS2 (RVSM) publishing and subscription";
            }

            public
            RVS2Provider(string provName) : base(provName)
            {
                // Called in the constructor after the base constructor has received provName.
                // Every RVS2Provider therefore passes through it before SetNewItemDefaults or any
                // XML reader can touch its properties.
                XmlHelpers.InitDefaultProperties(this);
            }

            public override string
            GetClass()
            {
                return "RVS2";
            }

            public override string
            GetDescription()
            {
                return "TIB Rendezvous SASS 2";
            }

            //
            // Provider Properties
            //

            [Category("Provider"), PropertyOrder(10)]
            [Description("The RV service parameter")]

            public string Service
            {
                get;
                set;
            }

            [Category("Provider"), PropertyOrder(11)]
            [Description("The RV network parameter")]
            public string Network
            {
                get;
                set;
            }

            [Category("Provider"), PropertyOrder(12)]
            [Description("The RV daemon parameter")]
            public string Daemon
            {
                get;
                set;
            }

            /// <summary>
            /// This setting has no Editor attribute, so the grid edits it as plain text. A bare
            /// file name is expected, to be found through the cfile_path environment variable, not
            /// a full path.
            /// </summary>
            [Category("Provider"), PropertyOrder(20)]
            [Description("Filename of field dictionary file to load (generally tss_fields.cf) if dictionary should be loaded rather than being retrieved from the network. A 'simple' file name should be specified, which will be searched for using the path set in the environment variable 'cfile_path'.")]
            public string FieldDictionaryFile
            {
                get;
                set;
            }

            //
            // Publishing Properties
            //

            [Category("Publishing"), PropertyOrder(10)]
            [DefaultValue("")]
            [Description("Specify a different RV service to use for publishing (if empty, uses the main Provider service)")]
            public string PubService
            {
                get;
                set;
            }

            /// <summary>
            /// An empty string here, as with PubService and PubDaemon, means "use the main
            /// connection value". WriteXmlPubProps omits the attribute when the length is zero, so
            /// the publishing section then has no network key.
            /// </summary>
            [Category("Publishing"), PropertyOrder(11)]
            [DefaultValue("")]
            [Description("Specify a different RV network to use for publishing (if empty, uses the main Provider network)")]
            public string PubNetwork
            {
                get;
                set;
            }

            [Category("Publishing"), PropertyOrder(12)]
            [DefaultValue("")]
            [Description("Specify a different RV daemon to use for publishing (if empty, uses the main Provider daemon)")]
            public string PubDaemon
            {
                get;
                set;
            }

            /// <summary>
            /// Saved through XmlHelpers.BoolToStr and loaded through XmlHelpers.StrToBool. Every
            /// boolean in this class uses that same pair, so both directions agree on the text
            /// form.
            /// </summary>
            [Category("Publishing"), PropertyOrder(20)]
            [DefaultValue(true)]
            [Description("Publish to TIC (by prefixing the subject with \"_TIC.\")")]
            public bool PublishToTIC
            {
                get;
                set;
            }

            [Category("Publishing"), PropertyOrder(30)]
            [DefaultValue(true)]
            [Description("Only allow publishing when a REC_TYPE field is provided")]
            public bool RequireRecType
            {
                get;
                set;
            }

            [Category("Publishing"), PropertyOrder(40)]
            [DefaultValue(true)]
            [Description("If MSG_TYPE isn't provided, publish first message for each record as VERIFY. Subsequent messages will be type UPDATE.\r\nIf false, all messages will be published as type UPDATE.")]
            public bool SendInitialVerify
            {
                get;
                set;
            }

            //
            // Subscription Properties
            //

            [Category("Subscription"), PropertyOrder(10)]
            [DefaultValue(true)]
            [Description("Wait for initial image from TIC or RVCache before accepting/applying updates")]
            public bool WaitForInitialImage
            {
                get;
                set;
            }

            [Category("Subscription"), PropertyOrder(20)]
            [DefaultValue(15)]
            [Description("Subscription timeout (seconds) - the time to wait for a subscription response before assuming that a record is not available")]
            public int SubscriptionTimeoutSeconds
            {
                get;
                set;
            }

            /// <summary>
            /// The grid treats "" as the default, but SetNewItemDefaults assigns "30s". A freshly
            /// added provider therefore shows this as a changed, non-default value.
            /// </summary>
            [Category("Subscription"), PropertyOrder(30)]
            [DefaultValue("")]
            [Description("Frequency at which to refresh failed (not available) subscriptions, specified as a number and a unit (H/M/S), e.g. '10M' for every 10 minutes")]
            public string RefreshNotAvailable
            {
                get;
                set;
            }

            [Category("Subscription"), PropertyOrder(40)]
            [DefaultValue(500)]
            [Description("In-flight subscription limit - the maximum number of outstanding subscription requests that there can be at once")]
            public int InFlightSubscriptionLimit
            {
                get;
                set;
            }

            /// <summary>
            /// Kept as text such as "10s" and written unchanged; nothing in this class parses the
            /// number or checks the unit letter.
            /// </summary>
            [Category("Subscription"), PropertyOrder(50)]
            [DefaultValue("10s")]
            [Description("Frequency (in seconds) at which to read chains to check for changes, specified as a number followed by 's' for seconds")]
            public string ChainReadPeriod
            {
                get;
                set;
            }

            /// <summary>
            /// Written to XML only when above zero. A value of 0 or less leaves no
            /// chainUnchangedReadCount attribute, so loading that XML does not assign this property
            /// at all.
            /// </summary>
            [Category("Subscription"), PropertyOrder(60)]
            [DefaultValue(2)]
            [Description("Number of unchanged reads that are required before a chain update is applied (allows changes to ripple through)")]
            public int ChainUnchangedReadCount
            {
                get;
                set;
            }

            [Category("Subscription"), PropertyOrder(70)]
            [DefaultValue(true)]
            [Description("Set to True to build 4-part subject names from short record names in the LINK (or LONGLINK) fields retrieved from chains within the provider.\r\nSet to False to leave record names retrieved from chains unmodified. Prefix and suffix can instead be applied using a profile.")]
            public bool ChainComposeShortLinkRecordSubjects
            {
                get;
                set;
            }

            /// <summary>
            /// With the default "REC" and ChainComposeShortLinkRecordSubjects set to true, this
            /// becomes the second segment of each composed 4-part subject. It is written to XML
            /// even when that flag is false.
            /// </summary>
            [Category("Subscription"), PropertyOrder(80)]
            [DefaultValue("REC")]
            [Description("If ChainComposeShortLinkRecordSubjects is True, the provider will build full 4-part subject names from the LINK (or LONGLINK) fields retrieved from chains. This setting determines the second segment (sector) of the composed subject name.")]
            public string ChainShortLinkRecordSector
            {
                get;
                set;
            }

            [Category("Subscription"), PropertyOrder(500)]
            [Description("Filename of optional subscription field mapping dictionary (or empty if no mapping is required)")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string SubFieldMappingFile
            {
                get;
                set;
            }

            //
            // XML read/write helpers
            //

            public override void
            SetNewItemDefaults()
            {
                // The base defaults are applied first, so the "30s" assigned next wins over
                // anything the base sets for RefreshNotAvailable.
                base.SetNewItemDefaults();

                RefreshNotAvailable = "30s";
            }

            protected override void
            WriteXmlProvProps(XmlWriter writer)
            {
                // Service, network and daemon are written on every call, even when empty; only the
                // dictionary file name goes through WriteSetProp.
                writer.WriteAttributeString("service", Service);
                writer.WriteAttributeString("network", Network);
                writer.WriteAttributeString("daemon", Daemon);
                XmlHelpers.WriteSetProp(writer, "fieldDictFile", FieldDictionaryFile);
            }

            protected override void
            OnReadXmlProvProp(string name, string value)
            {
                // OnReadXmlPubProp maps the same three names service, network and daemon to
                // PubService, PubNetwork and PubDaemon. Which property a value lands in depends on
                // which reader receives it.
                switch (name)
                {
                    case "service": Service = value; break;
                    case "network": Network = value; break;
                    case "daemon": Daemon = value; break;
                    case "fieldDictFile": FieldDictionaryFile = value; break;
                }
            }

            protected override void
            WriteXmlSubProps(XmlWriter writer)
            {
                // Booleans use BoolToStr here and StrToBool on read. Integers use ToString and
                // int.Parse, which throws on non-numeric text such as "15s" for
                // subscriptionTimeoutSeconds.
                writer.WriteAttributeString("waitForInitialImage", XmlHelpers.BoolToStr(WaitForInitialImage));
                writer.WriteAttributeString("subscriptionTimeoutSeconds", SubscriptionTimeoutSeconds.ToString());
                XmlHelpers.WriteSetProp(writer, "refreshNotAvailable", RefreshNotAvailable);
                writer.WriteAttributeString("inFlightSubscriptionLimit", InFlightSubscriptionLimit.ToString());
                writer.WriteAttributeString("chainReadPeriod", ChainReadPeriod);
                // For example, a count of 2 writes chainUnchangedReadCount="2". A count of 0
                // writes nothing, so after a reload the property keeps whatever value it had
                // before OnReadXmlSubProp ran.
                if (ChainUnchangedReadCount > 0)
                    writer.WriteAttributeString("chainUnchangedReadCount", ChainUnchangedReadCount.ToString());
                writer.WriteAttributeString("chainComposeShortLinkRecordSubjects", XmlHelpers.BoolToStr(ChainComposeShortLinkRecordSubjects));
                writer.WriteAttributeString("chainShortLinkRecordSector", ChainShortLinkRecordSector);
                XmlHelpers.WriteSetProp(writer, "fieldMappingFile", SubFieldMappingFile);
            }

            protected override void OnReadXmlSubProp(string name, string value)
            {
                // There is no default case, so an attribute this class does not recognise is
                // skipped and no property changes.
                switch (name)
                {
                    case "waitForInitialImage": WaitForInitialImage = XmlHelpers.StrToBool(value); break;
                    case "subscriptionTimeoutSeconds": SubscriptionTimeoutSeconds = int.Parse(value); break;
                    case "refreshNotAvailable": RefreshNotAvailable = value; break;
                    case "inFlightSubscriptionLimit": InFlightSubscriptionLimit = int.Parse(value); break;
                    case "chainReadPeriod": ChainReadPeriod = value; break;
                    case "chainUnchangedReadCount": ChainUnchangedReadCount = int.Parse(value); break;
                    case "chainComposeShortLinkRecordSubjects": ChainComposeShortLinkRecordSubjects = XmlHelpers.StrToBool(value); break;
                    case "chainShortLinkRecordSector": ChainShortLinkRecordSector = value; break;
                    case "fieldMappingFile": SubFieldMappingFile = value; break;
                }
            }

            protected override void
            WriteXmlPubProps(XmlWriter writer)
            {
                // Precondition: PubService, PubNetwork and PubDaemon are non-null here, because
                // Length is read directly. An empty override is left out of the XML, and
                // OnReadXmlPubProp then never assigns that property.
                if (PubService.Length > 0)
                    writer.WriteAttributeString("service", PubService);
                if (PubNetwork.Length > 0)
                    writer.WriteAttributeString("network", PubNetwork);
                if (PubDaemon.Length > 0)
                    writer.WriteAttributeString("daemon", PubDaemon);
                // The three publishing flags are written on every call, whatever their values,
                // unlike the optional connection overrides above.
                writer.WriteAttributeString("publishToTIC", XmlHelpers.BoolToStr(PublishToTIC));
                writer.WriteAttributeString("requireRecType", XmlHelpers.BoolToStr(RequireRecType));
                writer.WriteAttributeString("sendInitialVerify", XmlHelpers.BoolToStr(SendInitialVerify));
            }

            protected override void
            OnReadXmlPubProp(string name, string value)
            {
                switch (name)
                {
                    // For example, a publishing section with service="x" sets only PubService;
                    // Service keeps the value read from the provider section.
                    case "service": PubService = value; break;
                    case "network": PubNetwork = value; break;
                    case "daemon": PubDaemon = value; break;
                    case "publishToTIC": PublishToTIC = XmlHelpers.StrToBool(value); break;
                    case "requireRecType": RequireRecType = XmlHelpers.StrToBool(value); break;
                    case "sendInitialVerify": SendInitialVerify = XmlHelpers.StrToBool(value); break;
                }
            }
        }
    }
} // namespace ConnectConfig
