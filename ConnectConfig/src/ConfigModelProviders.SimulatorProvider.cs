/*
 * Holds the simulator provider's test settings in three groups, provider, subscription and
 * publishing, and each group has its own read and write override pair. Values move between
 * properties and XML attributes under fixed camelCase names, and any name a reader does not list
 * is ignored. Record naming is saved as an integer and latency measurement only when it is
 * enabled. The two optional publishing strings are written through XmlHelpers.WriteSetProp, while
 * the three status-cache flags are always written directly.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {

        [TypeConverter(typeof(PropertySorter))]
        public class SimulatorProvider : PubSubProvider
        {
            #region Public Interface

            public override string GetTreeDescription() => "This is a " + "{\\i Simulator Provider} (class " + "{\\b SIM}), which generates random values for demonstration purposes";

            public SimulatorProvider(string provName) : base(provName)
            {
                // define the PG default values
                XmlHelpers.InitDefaultProperties(this);
            }

            #endregion Public Interface

            #region Simulator Specific: Provider Properties

            // persisted
            public enum ERecNaming { Simple, ServicePipePrefix, FourPartTib, HybridServicePipeOr4PartTib }
            /// <summary>
            /// Persisted as an integer: Simple = 0, ServicePipePrefix = 1, FourPartTib = 2,
            /// HybridServicePipeOr4PartTib = 3. Reordering the members would change how existing
            /// saved files load.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(10)]
            [DefaultValue(ERecNaming.Simple)]
            [Description("Record naming property for publishing and subscription caches, for test use only.")]
            public ERecNaming RecordNaming { get; set; }

            /// <summary>
            /// Free text such as "30S" or "5M". It is saved unchanged and is not parsed by this
            /// class.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(20)]
            [DefaultValue("30S")]
            [Description("Message Queue Item lifetime, specified as a number then S for seconds, M for minutes or H for hours")]
            public string MessageQueueItemLifetime { get; set; }

            #endregion Simulator Specific: Provider Properties

            #region Simulator Specific: Subscription Properties

            // persisted
            [Category("Subscription")]
            [PropertyOrder(10)]
            [DefaultValue(false)]
            [Description("Set to 'True' to enable latency measurement. This option is primarily for CALVIZO use. Enabling it will have a slight impact on throughput.")]
            [Advanced()]
            public bool MeasureLatency { get; set; }

            #endregion Simulator Specific: Subscription Properties

            #region Simulator Specific: Publishing Properties

            // persisted
            [Category("Publishing")]
            [PropertyOrder(10)]
            [DefaultValue("")]
            [Description("Auditing Cache name, to enable publishing auditing. Each audited provider must specify a different auditing cache.")]
            public string AuditingCache { get; set; }

            /// <summary>
            /// This flag and the persistence and replication flags that follow are written even
            /// when false, unlike MeasureLatency.
            /// </summary>
            [Category("Publishing")]
            [PropertyOrder(20)]
            [DefaultValue(false)]
            [Description("Enable Provider Status Cache (CacheHost only)")]
            public bool EnableStatusCache { get; set; }

            [Category("Publishing")]
            [PropertyOrder(30)]
            [DefaultValue(false)]
            [Description("Status Cache - enable persistence")]
            public bool StatusCachePersistence { get; set; }

            [Category("Publishing")]
            [PropertyOrder(40)]
            [DefaultValue(false)]
            [Description("Status Cache - enable replication")]
            public bool StatusCacheReplication { get; set; }

            /// <summary>
            /// Kept as text, so a value such as "4H" is saved as it is and not converted to a
            /// duration here.
            /// </summary>
            [Category("Publishing")]
            [PropertyOrder(50)]
            [DefaultValue("0")]
            [Description("Record lifetime specified as a number followed by a suffix indicating minutes (M), hours (H) or days (D) - e.g. '4H' for 4 hours.\r\n")]
            public string StatusCacheRecordLifetime { get; set; }

            #endregion Simulator Specific: Publishing Properties

            #region ModelConfigBase Methods

            public override string GetClass() => "SIM";
            public override string GetDescription() => "Simulator";

            #endregion ModelConfigBase Methods

            #region ConfigModelSubProv Methods

            /// <summary>
            /// recordNaming is parsed with int.Parse and cast, which matches the integer that
            /// WriteXmlProvProps writes, so "2" gives FourPartTib.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                switch (name)
                {
                    case "recordNaming": RecordNaming = (ERecNaming)int.Parse(value); break;
                    case "messageQueueItemLifetime": MessageQueueItemLifetime = value; break;
                }
            }

            /// <summary>
            /// Only measureLatency is recognised. Because it is written only when true, a missing
            /// attribute leaves the property at the value it held before reading.
            /// </summary>
            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    case "measureLatency": MeasureLatency = XmlHelpers.StrToBool(value); break;
                }
            }

            protected override void OnReadXmlPubProp(string name, string value)
            {
                switch (name)
                {
                    case "auditingCache": AuditingCache = value; break;
                    case "enableStatusCache": EnableStatusCache = XmlHelpers.StrToBool(value); break;
                    case "statusCachePersistence": StatusCachePersistence = XmlHelpers.StrToBool(value); break;
                    case "statusCacheReplication": StatusCacheReplication = XmlHelpers.StrToBool(value); break;
                    case "statusCacheRecordLifetime": StatusCacheRecordLifetime = value; break;
                }
            }

            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                writer.WriteAttributeString("recordNaming", ((int)RecordNaming).ToString());
                writer.WriteAttributeString("messageQueueItemLifetime", MessageQueueItemLifetime);
            }

            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                if (MeasureLatency) writer.WriteAttributeString("measureLatency", XmlHelpers.BoolToStr(MeasureLatency));
            }
            /// <summary>
            /// auditingCache and statusCacheRecordLifetime go through XmlHelpers.WriteSetProp
            /// instead of WriteAttributeString, while the three booleans are written directly.
            /// </summary>
            protected override void WriteXmlPubProps(XmlWriter writer)
            {
                XmlHelpers.WriteSetProp(writer, "auditingCache", AuditingCache);
                writer.WriteAttributeString("enableStatusCache", XmlHelpers.BoolToStr(EnableStatusCache));
                writer.WriteAttributeString("statusCachePersistence", XmlHelpers.BoolToStr(StatusCachePersistence));
                writer.WriteAttributeString("statusCacheReplication", XmlHelpers.BoolToStr(StatusCacheReplication));
                XmlHelpers.WriteSetProp(writer, "statusCacheRecordLifetime", StatusCacheRecordLifetime);
            }

            #endregion ConfigModelSubProv Methods
        }
    }
}
