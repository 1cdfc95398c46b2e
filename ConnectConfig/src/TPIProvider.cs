/*
 * Models a TPI provider for a property grid: primary and secondary server addresses at provider
 * level, and an optional field mapping file at subscription level. WriteXmlProvProps and
 * OnReadXmlProvProp exchange the primaryAddress and secondaryAddress attributes. WriteXmlSubProps
 * and OnReadXmlSubProp exchange fieldMappingFile. Each reader's case labels must match its
 * writer's attribute names. A new item gets a placeholder primary address after the base defaults
 * run.
 */
using System.Windows.Forms;
using System.Xml;
using ConnectConfigLib;
using System.ComponentModel;
using System.Drawing.Design;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        [TypeConverter(typeof(PropertySorter))]
        public class TPIProvider : SubProvider
        {
            #region Provider Properties

            /// <summary>
            /// Stored as a single host:port or IP:port string. No parsing or port validation
            /// happens in this class.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(10)]
            [Description("Primary TPI server address, in the format host:port or IP:port")]
            public string PrimaryAddress { get; set; }

            /// <summary>
            /// Written even when empty, because WriteXmlProvProps uses WriteAttributeString
            /// directly rather than WriteSetProp.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(20)]
            [Description("Secondary (backup) TPI server address, in the format host:port or IP:port")]
            public string SecondaryAddress { get; set; }

            #endregion

            #region Subscription Properties

            [Category("Subscription")]
            [PropertyOrder(500)]
            [Description("Filename of optional subscription field mapping dictionary (or empty if no mapping is required)")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string SubFieldMappingFile { get; set; }
            #endregion


            public override string GetTreeDescription()
            {
                return "This is a {\\i TPI (Third Party Interface) Provider} (class {\\b TPI}), which supports subscription and publishing to 3rd party interfaces using a simple TCP/IP protocol";
            }

            public TPIProvider(string provName)
                : base(provName)
            {
                // Runs after the SubProvider constructor, so anything it assigns replaces what the
                // base set.
                XmlHelpers.InitDefaultProperties<TPIProvider>(this);
            }

            public override string GetClass()
            {
                // Returns the class name that GetTreeDescription shows in bold.
                return "TPI";
            }

            public override string GetDescription()
            {
                return "Third Party Interface";
            }

            // ------------------------------------------------------
            // Provider properties to XML
            // ------------------------------------------------------
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                // These attribute names are the keys OnReadXmlProvProp switches on. Renaming one
                // side alone means the address is not read back.
                writer.WriteAttributeString("primaryAddress", PrimaryAddress);
                writer.WriteAttributeString("secondaryAddress", SecondaryAddress);
            }

            // ------------------------------------------------------
            // XML to Provider properties (and subscription in same order)
            // ------------------------------------------------------
            protected override void OnReadXmlProvProp(string name, string value)
            {
                // A name with no matching case is ignored, so the property keeps its prior value.
                switch (name)
                {
                    case "primaryAddress": PrimaryAddress = value; break;
                    case "secondaryAddress": SecondaryAddress = value; break;
                }
            }

            // ------------------------------------------------------
            // Subscription properties to XML
            // ------------------------------------------------------
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                // The mapping file is this provider's only subscription setting. It goes through
                // WriteSetProp like the other optional mapping files in this document.
                XmlHelpers.WriteSetProp(writer, "fieldMappingFile", SubFieldMappingFile);
            }

            // ------------------------------------------------------
            // XML to Subscription properties
            // ------------------------------------------------------
            protected override void OnReadXmlSubProp(string name, string value)
            {
                // Only fieldMappingFile is recognised; any other subscription attribute is
                // ignored.
                switch (name)
                {
                    case "fieldMappingFile": SubFieldMappingFile = value; break;
                }
            }

            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();
                // Only PrimaryAddress gets a placeholder. SecondaryAddress is left as it is after
                // the base defaults.
                PrimaryAddress = "CONFIGURE_ADDRESS";
            }
        }
    }
}
