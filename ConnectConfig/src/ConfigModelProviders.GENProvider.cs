/*
 * Defines the update generator provider's settings for the configuration editor and their XML
 * form. The base constructor receives the provider name, and then XmlHelpers.InitDefaultProperties
 * runs on the new object. Only subscription settings are persisted by this class: OnReadXmlSubProp
 * maps attribute names to properties, and WriteXmlSubProps writes them back. The mode is saved as
 * its integer value, and latency measurement is written only when it is switched on.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {

        [TypeConverter(typeof(PropertySorter))]
        public class GENProvider : PubSubProvider
        {
            #region Public Interface

            /// <summary>
            /// Braces hold RTF groups: \i sets italic for the provider kind and \b sets bold for
            /// the class code, in the same pattern as the other providers' tree descriptions.
            /// </summary>
            public override string GetTreeDescription() => "This is a " + "{\\i Update Generator Provider} (class " + "{\\b GEN}), which generates updates at a controlled rate for performance testing";

            public GENProvider(string provName) : base(provName)
            {
                // define the PG default values
                XmlHelpers.InitDefaultProperties(this);
            }

            #endregion Public Interface

            #region GEN Specific: Subscription Properties

            // persisted
            public enum Mode { Classic, Regular }
            /// <summary>
            /// Persisted as its underlying integer (Classic = 0, Regular = 1) and not by name, so
            /// reordering or inserting members would change what existing saved files mean.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(10)]
            [DefaultValue(Mode.Classic)]
            [Description("Provider Operation Mode, one of:\r\n\r\nClassic - original GEN provider behaviour. Subscription updates are generated for records named REC1, REC2, ... RECn where n is controlled by the COUNT field of the published control record REC. The records have fields BID, ASK, COUNT, IDX and NAME. Updates are generated for all records as quickly as possible then the provider waits for DELAY ms (which defaults to 1000 ms but may be controlled with the DELAY field of the published control record REC.\r\n\r\nRegular - Subscription record updates are generated for all subscribed-to records every second (changeable with control record REC field DELAY), but unlike in Classic mode the updates are spread out evenly over the configured generation time (see GenTimems). The types of the fields published are configurable.")]
            public Mode OperationMode { get; set; }

            /// <summary>
            /// The rule that this must stay below the update gap is not enforced in this class.
            /// With the default gap of 1000 ms, the default of 900 leaves 100 ms to spare.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(20)]
            [DefaultValue(900)]
            [Description("Update generation time (in Regular mode only) - must be less than the gap between updates (default 1000 ms, or controlled by DELAY)")]
            public int GenTimems { get; set; }
            /// <summary>
            /// This count and the four that follow are always written, including when they are
            /// zero, and are read back with int.Parse.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(30)]
            [DefaultValue(1)]
            [Description("Number of fields to generate of type Double (in Regular mode only)")]
            public int GenDoubleFields { get; set; }
            [Category("Subscription")]
            [PropertyOrder(40)]
            [DefaultValue(0)]
            [Description("Number of fields to generate of type Int (in Regular mode only)")]
            public int GenIntFields { get; set; }
            [Category("Subscription")]
            [PropertyOrder(50)]
            [DefaultValue(0)]
            [Description("Number of fields to generate of type Int64 (in Regular mode only)")]
            public int GenInt64Fields { get; set; }
            [Category("Subscription")]
            [PropertyOrder(60)]
            [DefaultValue(0)]
            [Description("Number of fields to generate of type Decimal (in Regular mode only)")]
            public int GenDecimalFields { get; set; }
            [Category("Subscription")]
            [PropertyOrder(70)]
            [DefaultValue(0)]
            [Description("Number of fields to generate of type DateTime (in Regular mode only)")]
            public int GenDateTimeFields { get; set; }

            [Category("Subscription")]
            [PropertyOrder(900)]
            [DefaultValue(false)]
            [Description("Set to 'True' to enable latency measurement. This option is primarily for CALVIZO use. Enabling it will have a slight impact on throughput.")]
            [Advanced()]
            public bool MeasureLatency { get; set; }

            #endregion GEN Specific: Subscription Properties

            #region ModelConfigBase Methods

            public override string GetClass() => "GEN";
            public override string GetDescription() => "Update Generator (Performance Testing)";

            #endregion ModelConfigBase Methods

            #region ConfigModelSubProv Methods

            /// <summary>
            /// Every value except measureLatency is read with int.Parse, so a non-numeric attribute
            /// throws a FormatException. Names not listed are ignored.
            /// </summary>
            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    // Casts the stored integer straight to Mode, so "1" gives Regular. This
                    // matches the integer form that WriteXmlSubProps produces.
                    case "operationMode": OperationMode = (Mode)int.Parse(value); break;
                    case "genTimems": GenTimems = int.Parse(value); break;
                    case "genDoubleFields": GenDoubleFields = int.Parse(value); break;
                    case "genIntFields": GenIntFields = int.Parse(value); break;
                    case "genInt64Fields": GenInt64Fields = int.Parse(value); break;
                    case "genDecimalFields": GenDecimalFields = int.Parse(value); break;
                    case "genDateTimeFields": GenDateTimeFields = int.Parse(value); break;
                    case "measureLatency": MeasureLatency = XmlHelpers.StrToBool(value); break;
                }
            }

            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                writer.WriteAttributeString("operationMode", ((int)OperationMode).ToString());
                writer.WriteAttributeString("genTimems", GenTimems.ToString());
                writer.WriteAttributeString("genDoubleFields", GenDoubleFields.ToString());
                writer.WriteAttributeString("genIntFields", GenIntFields.ToString());
                writer.WriteAttributeString("genInt64Fields", GenInt64Fields.ToString());
                writer.WriteAttributeString("genDecimalFields", GenDecimalFields.ToString());
                writer.WriteAttributeString("genDateTimeFields", GenDateTimeFields.ToString());
                // measureLatency is left out when false. A file saved with it off therefore has no
                // such attribute, and on load the property keeps the value it had before reading
                // began.
                if (MeasureLatency) writer.WriteAttributeString("measureLatency", XmlHelpers.BoolToStr(MeasureLatency));
            }

            #endregion ConfigModelSubProv Methods
        }
    }
}
