/*
 * Describes the editable settings of an Activ provider for a property grid: four string properties
 * under the Provider category, each with a default value, an ordering key and help text. The
 * constructor runs the SubProvider base constructor and then passes this instance to
 * XmlHelpers.InitDefaultProperties. SetNewItemDefaults assigns placeholder values for a freshly
 * added item.
 */
using System.Windows.Forms;
using ConnectConfigLib;
using System.ComponentModel;
using System.Drawing.Design;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        [TypeConverter(typeof(PropertySorter))]
        public partial class ActivProvider : SubProvider
        {
            #region Provider Properties

            [Category("Provider")]
            [PropertyOrder(10)]
            [DefaultValue("Service.ContentGateway")]
            [Description("Service ID, used when searching for URL in service locations file. Used if Host not specified.\r\nSpecify 'Service.ContentGateway' for Content Gateway services, 'Service.WorkstationService' for AWSD, etc. Plant may be specified too.")]
            public string ServiceId { get; set; }

            [Category("Provider")]
            [PropertyOrder(20)]
            [DefaultValue("")]
            [Description("Plant attribute (network) used when searching for URL in service locations file. Used if Host not specified.")]
            public string Plant { get; set; }

            [Category("Provider")]
            [PropertyOrder(30)]
            [DefaultValue("ServiceLocation.ini")]
            [Description("Service locations file to use (ini file). Used to find service from Service ID and Plant if Host not specified. \r\nFilename can be specified relative to location of provider configuration file, or as a fully-qualified path.")]
            [Editor(typeof(PGExternalFileEditor), typeof(UITypeEditor))]
            public string ServiceLocationIniFile { get; set; }

            /// <summary>
            /// Advanced is applied only to Host among these four properties. Its help text makes an
            /// explicit Host the alternative to looking up the service by ServiceId and Plant in
            /// the ini file.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(40)]
            [DefaultValue("")]
            [Advanced]
            [Description("Activ Server Hostname or IP address. Specify to connect to explicit server, otherwise set ServiceId and/or Plant.")]
            public string Host { get; set; }
            #endregion


            public override string GetTreeDescription()
            {
                // Returns RTF markup. The doubled backslashes in the C# literal become single
                // ones, so {\i ...} renders in italics and {\b ...} in bold.
                return "This is a {\\i ACTIV Provider} (class {\\b Activ}), which allows subscription to Activ.";
            }

            public ActivProvider(string provName)
                : base(provName)
            {
                // Runs after the SubProvider constructor has finished, so anything it assigns
                // replaces what the base set for the same properties.
                XmlHelpers.InitDefaultProperties<ActivProvider>(this);
            }


            public override void SetNewItemDefaults()
            {
                Username = "CONFIGURE_USERNAME_AND_PASSWORD";
                // Differs from the declared DefaultValue of Service.ContentGateway, so a property
                // grid shows ServiceId as changed from its default on a new item.
                ServiceId = "Service.WorkstationService";
                Plant = "loopback";
                
            }
        }

    }
}
