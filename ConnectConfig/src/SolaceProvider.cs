/*
 * Declares the Solace provider's connection settings for a property grid, together with the class
 * name, short description and tree description that identify it. The constructor passes the name
 * to PubSubProvider and then calls XmlHelpers.InitDefaultProperties on the new object. Several
 * settings use 0, -1 or an empty string as a sentinel, meaning the API default or unlimited
 * retries, so those values are not literal limits.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        [TypeConverter(typeof(PropertySorter))] // from PropertySorter.cs
        public partial class SolaceProvider : PubSubProvider
        {
            //
            // Provider Properties
            //

            [Category("Provider"), PropertyOrder(10)]
            [Description("The Host Solace Appliance to connect to, in the format 'host:port'. May be a comma-separated list, in which case connection attempts are made to each until a connection is established.")]
            public string Host
            {
                // Kept as one string, so a list like "hostA:port,hostB:port" stays a single value
                // in this class.
                get;
                set;
            }

            /// <summary>
            /// Tokens such as %USERNAME% are stored as typed; nothing in this class expands them.
            /// </summary>
            [Category("Provider"), PropertyOrder(11)]
            [Description("The Solace Appliance session authentication username. Environment variables may be specified, e.g. '%USERNAME%' or '%USERDOMAIN%\\%USERNAME%'.")]
            public string Username
            {
                get;
                set;
            }

            [Category("Provider"), PropertyOrder(12)]
            [Description("The Solace Appliance message VPN")]
            public string VPN
            {
                get;
                set;
            }

            /// <summary>
            /// PasswordPropertyText only masks the value in the grid, and the '%IP_ADDRESS%' token
            /// is stored unreplaced.
            /// </summary>
            [Category("Provider"), PropertyOrder(13)]
            [PasswordPropertyText(true)]
            [Description("The Solace Appliance session authentication password.\r\nIf the password contains '%IP_ADDRESS%', this will be replaced with the local IP address.")]
            public string Password
            {
                get;
                set;
            }

            [Category("Provider"), PropertyOrder(15)]
            [DefaultValue(false)]
            [Description("Use Connect Credential Manager to request authentication details from the user")]
            public bool UseCredentialManager
            {
                get;
                set;
            }

            /// <summary>
            /// Defaults differ on purpose: 3 for the first connection and -1 for reconnection.
            /// Initial connects stop after three attempts, while reconnects carry on without limit.
            /// </summary>
            [Category("Provider"), PropertyOrder(20)]
            [DefaultValue(3)]
            [Advanced]
            [Description("Number of times to attempt initial connection to Solace Appliance. Set to -1 to retry indefinitely.")]
            public int SessionConnectRetries
            {
                get;
                set;
            }

            [Category("Provider"), PropertyOrder(21)]
            [DefaultValue(-1)]
            [Advanced]
            [Description("Number of times to attempt reconnection to Solace Appliance after connection failure. Set to -1 to retry indefinitely.")]
            public int SessionReconnectRetries
            {
                get;
                set;
            }

            /// <summary>
            /// A string rather than an int, so an empty value can mean "use the API default" as
            /// distinct from "0", which turns compression off.
            /// </summary>
            [Category("Provider"), PropertyOrder(25)]
            [Advanced]
            [Description("The channel compression level for the session (0 for no compression, or 1 to 9 where 1 is least compression and fastest data throughput and 9 is most compression and slowest data throughput). Uses the API default if left empty.")]
            public string CompressionLevel
            {
                get;
                set;
            }

            /// <summary>
            /// In both keep-alive settings, 0 is the sentinel for "use the API default", which is
            /// why their DefaultValue is 0 rather than a real interval.
            /// </summary>
            [Category("Provider"), PropertyOrder(30)]
            [Advanced]
            [DefaultValue(0)]
            [Description("The keep-alive interval (in milliseconds). Uses the API default if set to 0.")]
            public int KeepAliveIntervalms
            {
                get;
                set;
            }

            [Category("Provider"), PropertyOrder(31)]
            [Advanced]
            [DefaultValue(0)]
            [Description("The maximum number of keep-alives to send without receiving a response. Uses the API default if set to 0.")]
            public int KeepAliveIntervalLimit
            {
                get;
                set;
            }

            [Category("Provider"), PropertyOrder(40)]
            [DefaultValue(true)]
            [Description("Set to 'True' to process username and subscription de-permissioned indication messages on #p2p/.../LOG")]
            public bool ProcessDepermIndications
            {
                get;
                set;
            }

            public override string
            GetTreeDescription()
            {
                return @"This is a {\i Solace Provider} (class {\b Solace}), which connects to a Solace Appliance using the Solace API";
            }

            public
            SolaceProvider(string provName) : base(provName)
            {
                // Runs after the PubSubProvider base constructor has taken provName, so it acts on
                // a fully constructed object.
                XmlHelpers.InitDefaultProperties(this);
            }

            public override string
            GetClass()
            {
                return "Solace";
            }

            public override string
            GetDescription()
            {
                return "Solace Appliance (SDT Map payload)";
            }
        }
    }
} // namespace ConnectConfig
