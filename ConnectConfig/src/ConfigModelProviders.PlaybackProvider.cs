/*
 * Configures the playback provider, which has two provider-level settings: the directory of
 * recorded data, and whether values are set as typed data instead of strings. OnReadXmlProvProp
 * and WriteXmlProvProps convert these to and from the attributes dataDir and setTyped.
 * SetNewItemDefaults gives new items a placeholder directory.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {

        [TypeConverter(typeof(PropertySorter))]
        public class PlaybackProvider : SubProvider
        {
            #region Public Interface

            public override string GetTreeDescription() => "This is a " + "{\\i Playback Provider} (class " + "{\\b PLAY}), which replays recorded data for demonstration purposes";

            public PlaybackProvider(string provName) : base(provName)
            {
                // define the PG default values
                XmlHelpers.InitDefaultProperties(this);
            }

            #endregion Public Interface

            #region Playback Specific: Provider Properties

            /// <summary>
            /// Has no DefaultValue attribute, so a new item gets "CONFIGURE_DATADIR" from
            /// SetNewItemDefaults.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(10)]
            [Description("Path of the recorded data files (can be absolute, or relative to the CALVIZO Connect installation directory).")]
            public string DataDir { get; set; }
            [Category("Provider")]
            [PropertyOrder(20)]
            [DefaultValue(true)]
            [Description("Set to 'True' to attempt to set data as appropriate type, not just as string.")]
            public bool SetTyped { get; set; }

            #endregion Playback Specific: Provider Properties

            #region ModelConfigBase Methods

            public override string GetClass() => "PLAY";
            public override string GetDescription() => "Playback";

            #endregion ModelConfigBase Methods

            #region ConfigModelSubProv Methods

            /// <summary>
            /// Names other than the two shown are ignored. dataDir is kept as raw text, and
            /// setTyped goes through StrToBool.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                switch (name)
                {
                    case "dataDir": DataDir = value; break;
                    case "setTyped": SetTyped = XmlHelpers.StrToBool(value); break;
                }
            }

            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                writer.WriteAttributeString("dataDir", DataDir);
                writer.WriteAttributeString("setTyped", XmlHelpers.BoolToStr(SetTyped));
            }

            /// <summary>
            /// The base defaults run first and DataDir is set after them, so the placeholder
            /// replaces anything the base assigned to it.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();
                DataDir = "CONFIGURE_DATADIR";
            }
            #endregion ConfigModelSubProv Methods
        }
    }
}
