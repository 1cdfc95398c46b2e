/*
 * Holds the editable settings of a cache host node, as a partial nested class of ConfigModel that
 * derives from TreeEntry. Every setting is an auto-property with System.ComponentModel attributes,
 * so a PropertyGrid can group settings by Category, show each Description, mask the one
 * PasswordPropertyText field, open a custom editor for file paths and compare current values with
 * DefaultValue. The constructor passes a fixed name and number to TreeEntry and then hands the new
 * instance to XmlHelpers.InitDefaultProperties. SetNewItemDefaults is a separate override that
 * writes the inherited Transport and Address members, so it affects an object only when it is
 * called.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;

namespace ConnectConfig
{
    public partial class ConfigModel
    {
        public partial class CacheHost : TreeEntry
        {
            /// <summary>
            /// An auto-property with no check of its own, so any int is stored as given; the 1 to
            /// 64 range appears only in the description text. DefaultValueAttribute assigns nothing
            /// by itself, so the backing field starts at 0 until some code writes 1 into it. A
            /// PropertyGrid also uses the attribute to show in bold any value that differs from 1.
            /// </summary>
            [PropertyOrder(15)]
            [DescriptionAttribute("Client Threads.\r\n" +
                                  "Number of threads that should be created to handle incoming client connections.\r\n" +
                                  "It is recommended that this value is increased when the Cache Host is being used to serve data to a large number of clients.\r\n" +
                                  "The optimum value depends on the number of CPU cores on the host machine.\r\n" +
                                  "The value should be between 1 and 64")]
            [DefaultValue(1)]
            [Advanced()]
            public int ClientThreads { get; set; }
            /// <summary>
            /// Worked example: with the default of 500 ms, a shared cache re-sorts a list at most
            /// twice per second (1000 / 500). Halving it to 250 allows up to four sorts per second.
            /// </summary>
            [PropertyOrder(40)]
            [DescriptionAttribute("Shared Cache list sorting throttle period (in milliseconds). This determines the maximum frequency at which sorted lists are updated in shared caches. Default: 500 ms.")]
            [DefaultValue(500)]
            public int ListSortingThrottleMillis { get; set; }
            /// <summary>
            /// The default of 0 selects the fallback given in the description. For example, if
            /// providers use throttle periods of 250 and 1000 ms, the lowest non-zero value, 250,
            /// is used. Nothing in this class reads the value; here it is a plain int.
            /// </summary>
            [PropertyOrder(50)]
            [DescriptionAttribute("Frequency (specified in milliseconds) at which to check whether throttled subscription records (through provider SubscriptionThrottlePeriodms setting) are ready for release. By default, the CacheHost will use the lowest configured (non-zero) SubscriptionThrottlePeriodms value. Configuring a smaller value here will give a smoother stream of updates at the expense of some additional CPU usage.")]
            [DefaultValue(0)]
            public int RecordThrottleReleaseFrequency { get; set; }
            [PropertyOrder(60)]
            [DescriptionAttribute("Show client notification when licence is close to expiry.")]
            [DefaultValue(true)]
            [Advanced()]
            public bool ClientLicenceAlert { get; set; }
            /// <summary>
            /// Shares the default of 1 with ClientThreads. The description says the value has no
            /// effect for single-threaded transformation engines.
            /// </summary>
            [PropertyOrder(70)]
            [DescriptionAttribute("Number of threads that should be created to handle transformation. \r\n" +
                                  "Not applicable for single-threaded transformation engines.")]
            [DefaultValue(1)]
            [Advanced()]
            public int TransformationThreads { get; set; }
            /// <summary>
            /// The DefaultValue argument is a named constant rather than a literal. Attribute
            /// arguments must be compile-time constants, so it has to stay a const field; a static
            /// readonly field would not compile here.
            /// </summary>
            [PropertyOrder(80)]
            [DescriptionAttribute("Name of shared cache to use for client notifications.")]
            [DefaultValue(c_defaultNotificationCache)]
            [Advanced()]
            public string NotificationCache { get; set; }
            /// <summary>
            /// The default of 0 leaves multi-threaded loading unset. The description gives 64 as
            /// the largest thread count, matching the ClientThreads range.
            /// </summary>
            [PropertyOrder(90)]
            [DescriptionAttribute("To speed up the loading of Shared cache persistence files on start-up by using multiple threads, configure the number of threads to use (up to a maximum of 64).")]
            [DefaultValue(0)]
            [Advanced()]
            public int PersistLoadNumThreads { get; set; }
            /// <summary>
            /// Applies only when PersistLoadNumThreads is set, per its description. The value is in
            /// megabytes, so the stated cap of 1024 is 1 GB; the setter stores whatever int it
            /// gets.
            /// </summary>
            [PropertyOrder(91)]
            [DescriptionAttribute("If using multiple threads to load Shared cache persistence files on start-up (see PersistLoadNumThreads), configure the maximum memory to use while loading in MB. Maximum allowed is 1024 MB.")]
            [DefaultValue(128)]
            [Advanced()]
            public int PersistLoadMaxMemMB { get; set; }
            /// <summary>
            /// Holds only the pattern text. No Regex is built or checked here, so this setter
            /// accepts any string.
            /// </summary>
            [PropertyOrder(100)]
            [DescriptionAttribute("To enable data sanitization, specify regular expression matching strings that should be removed, e.g. \"<script\".")]
            [DefaultValue("")]
            [Advanced()]
            public string SanitizeDataRegex { get; set; }
            /// <summary>
            /// Category puts this setting with the other WebAdmin settings in a categorized grid.
            /// The Editor attribute registers PGExternalFileEditor as the UITypeEditor the grid
            /// uses when this value is edited.
            /// </summary>
            [Category("WebAdmin")]
            [PropertyOrder(10)]
            [DescriptionAttribute("Filename of XML file defining Web interface users. Set to 'adminusers.xml' to use the provided sample file.")]
            [DefaultValue("")]
            [Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string AdminUsersFile { get; set; }
            /// <summary>
            /// The description says this flag matters only when HTTPS is handled outside the Cache
            /// Host. When HTTPS is configured in the Cache Host itself, the cookie is always
            /// Secure.
            /// </summary>
            [Category("WebAdmin")]
            [PropertyOrder(20)]
            [DescriptionAttribute("Set SecureAdminSessionCookie to true to set Secure flag on session cookie when implementing HTTPS externally (e.g. in the Capture web interface). This improves security as the session cookie will not be passed in HTTP requests. Session cookies are always HTTPS-only (Secure) when HTTPS is configured directly within the Cache Host.")]
            [DefaultValue(false)]
            [Advanced()]
            public bool SecureAdminSessionCookie { get; set; }
            /// <summary>
            /// The port is stored as a string with an empty default, so no port number is implied
            /// until one is entered. It pairs with WebAdminExtendedStatusWSSecure for TLS, and with
            /// the username and passkey below when authentication is on.
            /// </summary>
            [Category("WebAdmin")]
            [PropertyOrder(30)]
            [DescriptionAttribute("To enable viewing of extended status through the web administration interface, configure the WebSocket connection port through which extended status should be retrieved. You must also configure a WebSocket Connector listening on this port.")]
            [DefaultValue("")]
            public string WebAdminExtendedStatusWSPort { get; set; }
            [Category("WebAdmin")]
            [PropertyOrder(40)]
            [DescriptionAttribute("Set to true if the WebSocket Connector used for retrieval of extended status has TLS enabled")]
            [DefaultValue(false)]
            public bool WebAdminExtendedStatusWSSecure { get; set; }
            [Category("WebAdmin")]
            [PropertyOrder(50)]
            [DescriptionAttribute("To allow viewing of extended status through the web administration interface when authentication is enabled, configure the username of a Connect user with subscription access to %Status.")]
            [DefaultValue("")]
            public string WebAdminExtendedStatusViewUsername { get; set; }
            /// <summary>
            /// PasswordPropertyText(true) makes a PropertyGrid show this value masked. The masking
            /// affects display only; the getter returns the plain string to any caller.
            /// </summary>
            [Category("WebAdmin")]
            [PropertyOrder(60)]
            [DescriptionAttribute("To allow viewing of extended status through the web administration interface when authentication is enabled, configure the passkey of a Connect user with subscription access to %Status.")]
            [PasswordPropertyText(true)]
            [DefaultValue("")]
            public string WebAdminExtendedStatusViewPasskey { get; set; }
            [Category("WebAdmin")]
            [PropertyOrder(70)]
            [DescriptionAttribute("URL for records report requests, in conjunction with the optional records report generation component. Please only populate if advised to do so by CALVIZO Support.")]
            [DefaultValue("")]
            [Advanced()]
            public string RecordsReportUrl { get; set; }
            [Category("WebAdmin")]
            [PropertyOrder(80)]
            [DescriptionAttribute("Shared authentication key for records report generator")]
            [DefaultValue("")]
            [Advanced()]
            public string RecordsReportAuthKey { get; set; }

            /// <summary>
            /// The enum default None leaves authentication off. XML or LDAP decides how AuthSource
            /// and Container below are read.
            /// </summary>
            [Category("Authentication")]
            [PropertyOrder(10)]
            [DescriptionAttribute("So enable user authentication and secure channel encryption and/or TLS, set AuthenticationType to XML or LDAP. Note that a Connect Server licence including the 'SEC' feature will be required.")]
            [DefaultValue(EAuthenticationType.None)]
            public EAuthenticationType AuthenticationType { get; set; }

            /// <summary>
            /// One field with two meanings, chosen by AuthenticationType: a file name for XML, or
            /// an LDAP server host name for LDAP. The file editor is attached in both cases.
            /// </summary>
            [Category("Authentication")]
            [PropertyOrder(20)]
            [DescriptionAttribute("Authentication source: filename if AuthenticationType is XML; hostname of LDAP server if AuthenticationType is LDAP.")]
            [DefaultValue("")]
            [Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string AuthSource { get; set; }

            /// <summary>
            /// Also depends on AuthenticationType, per the description. The value 'ConnectUsers'
            /// selects the default XML user directory.
            /// </summary>
            [Category("Authentication")]
            [PropertyOrder(50)]
            [DescriptionAttribute("LDAP or XML Container. Set to 'ConnectUsers' for default XML user directory (userdirectory.xml).")]
            [DefaultValue("")]
            public string Container { get; set; }

            /// <summary>
            /// This value is in seconds, while AuthTimeoutMillis below is in milliseconds. The
            /// defaults are a 30 s reload period and a 5000 ms (5 s) timeout, so the two units must
            /// not be mixed up when editing either value.
            /// </summary>
            [Category("Authentication")]
            [PropertyOrder(60)]
            [DescriptionAttribute("User Directory reload period (in seconds)")]
            [DefaultValue(30)]
            public int AuthReloadPeriodSecs { get; set; }

            [Category("Authentication")]
            [PropertyOrder(70)]
            [DescriptionAttribute("User Directory timeout period (in milliseconds)")]
            [DefaultValue(5000)]
            [Advanced()]
            public int AuthTimeoutMillis { get; set; }

            /// <summary>
            /// Applies only to authentication types that support it, per the description. With the
            /// default of false, web interface changes are not propagated.
            /// </summary>
            [Category("Authentication")]
            [PropertyOrder(80)]
            [DescriptionAttribute("Propagate user directory changes from the web interface, when supported by chosen authentication type.")]
            [DefaultValue(false)]
            public bool AuthReplicate { get; set; }

            /// <summary>
            /// Unlike most flags in this class it defaults to true. A value that never gets its
            /// default written would read false, which turns off secure channel for local
            /// connections.
            /// </summary>
            [Category("Authentication")]
            [PropertyOrder(90)]
            [DescriptionAttribute("Set to true (default) to use secure channel with local connections when user directory authentication is enabled. Set to false to disable secure channel for local connections.")]
            [DefaultValue(true)]
            public bool AuthSecureLocal { get; set; }

            /// <summary>
            /// Turns on segmented user administration. The next setting, AuthSegPermDefaultAllOrgs,
            /// has effect only when this one is true.
            /// </summary>
            [Category("Authentication")]
            [PropertyOrder(100)]
            [DescriptionAttribute("Set to true to enable segmented user administration. This allows appropriately-permissioned users to assign publishing and subscription permissions for a limited set of providers/groups through the web portal.")]
            [DefaultValue(false)]
            public bool AuthSegmentedPermissioning { get; set; }

            /// <summary>
            /// Decides what an empty organisation list means for a user with segmented rights. With
            /// true, the user may assign permissions for all organisations; with the default of
            /// false, the user may assign none.
            /// </summary>
            [Category("Authentication")]
            [PropertyOrder(110)]
            [DescriptionAttribute("When segmented user administration is enabled, by default (if no organisations are specified for a user with segmented permissioning rights) allow users to assign permissions for all organisations. By default (false), if no organisations are specified then no permissions may be assigned.")]
            [DefaultValue(false)]
            public bool AuthSegPermDefaultAllOrgs { get; set; }

            /// <summary>
            /// A path to a PEM file holding an RSA public key. Per the description, token
            /// authentication is enabled by filling it in. It uses the same file editor as
            /// AuthSource.
            /// </summary>
            [Category("Authentication")]
            [PropertyOrder(120)]
            [DescriptionAttribute("To enable token-based authentication, specify the path to the .pem file containing the RSA public key corresponding to the RSA private key held by the trusted token issuer.")]
            [DefaultValue("")]
            [Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            [Advanced()]
            public string TokenAuthPublicKey { get; set; }

            /// <summary>
            /// Worked example: set to 5, an account is disabled after its fifth failed login
            /// attempt, per the description. The default of 0 leaves the feature unset.
            /// </summary>
            [Category("Authentication")]
            [PropertyOrder(130)]
            [DescriptionAttribute("To disable a user account after a configurable number of failed login attempts, specify the number of failed login attempts after which the user account should be disabled.")]
            [DefaultValue(0)]
            [Advanced()]
            public int DisableAfterFailedLogins { get; set; }

            /// <summary>
            /// This switch comes first among the client limit settings, ahead of the per-channel
            /// limits that follow. In each of those limits -1 means no limit, and each defaults to
            /// 0.
            /// </summary>
            [Category("ClientLimits")]
            [PropertyOrder(5)]
            [DescriptionAttribute("Enable client limits")]
            [DefaultValue(false)]
            public bool ClientLimitEnable { get; set; }

            [Category("ClientLimits")]
            [PropertyOrder(10)]
            [DescriptionAttribute("Default maximum number of connections allowed by a user from ConnectExcel, or -1 for no limit")]
            [DefaultValue(0)]
            public int ClientLimitExcel { get; set; }

            [Category("ClientLimits")]
            [PropertyOrder(20)]
            [DescriptionAttribute("Default maximum number of connections allowed by a user from ConnectAPI C++/.NET/Python, or -1 for no limit")]
            [DefaultValue(0)]
            public int ClientLimitAPI { get; set; }

            [Category("ClientLimits")]
            [PropertyOrder(30)]
            [DescriptionAttribute("Default maximum number of connections allowed by a user through FIX Connector, or -1 for no limit")]
            [DefaultValue(0)]
            public int ClientLimitFIX { get; set; }

            [Category("ClientLimits")]
            [PropertyOrder(32)]
            [DescriptionAttribute("Default maximum number of connections allowed by a user through JSON over WebSocket Feed Adapter, or -1 for no limit")]
            [DefaultValue(0)]
            public int ClientLimitJSONWS { get; set; }

            [Category("ClientLimits")]
            [PropertyOrder(34)]
            [DescriptionAttribute("Default maximum number of connections allowed by a user through REST API, or -1 for no limit")]
            [DefaultValue(0)]
            public int ClientLimitRESTAPI { get; set; }
            
            [Category("ClientLimits")]
            [PropertyOrder(35)]
            [DescriptionAttribute("Default maximum number of connections allowed by a user through Node.js, or -1 for no limit")]
            [DefaultValue(0)]
            public int ClientLimitNodeJS { get; set; }

            [Category("ClientLimits")]
            [PropertyOrder(40)]
            [DescriptionAttribute("Default maximum number of connections allowed by a user from web browser, or -1 for no limit")]
            [DefaultValue(0)]
            public int ClientLimitWeb { get; set; }

            [Category("ClientLimits")]
            [PropertyOrder(50)]
            [DescriptionAttribute("Default maximum number of connections allowed by a user from mobile apps, or -1 for no limit")]
            [DefaultValue(0)]
            public int ClientLimitMobile { get; set; }

            [Category("ClientLimits")]
            [PropertyOrder(60)]
            [DescriptionAttribute("Default maximum number of connections allowed by a user from Symphony, or -1 for no limit")]
            [DefaultValue(0)]
            public int ClientLimitSymphony { get; set; }

            [Category("ClientLimits")]
            [PropertyOrder(70)]
            [DescriptionAttribute("Default maximum number of connections allowed by a user from OpenFin, or -1 for no limit")]
            [DefaultValue(0)]
            public int ClientLimitOpenFin { get; set; }

            [Category("ClientLimits")]
            [PropertyOrder(80)]
            [DescriptionAttribute("Default maximum number of connections allowed by a user from legacy clients, or -1 for no limit")]
            [DefaultValue(0)]
            public int ClientLimitLegacy { get; set; }

            /// <summary>
            /// An integer type code with a default of 0, to be left at 0 unless support asks for
            /// another value. It is marked Advanced like the other rarely changed settings.
            /// </summary>
            [Category("ClientLimits")]
            [PropertyOrder(300)]
            [DescriptionAttribute("Dedicated CSClient type for bundled CacheHost. Leave 0 unless requested by CALVIZO Support.")]
            [DefaultValue(0)]
            [Advanced()]
            public int DedicatedCSClientType { get; set; }

            /// <summary>
            /// GroupSize and CacheHostId work together. With GroupSize 3, the three hosts take
            /// distinct CacheHostId values of 1, 2 and 3. A GroupSize of 0 turns replication off.
            /// CacheHostId's default of 0 lies outside 1..GroupSize, so it must be set whenever
            /// replication is on.
            /// </summary>
            [Category("Replication")]
            [PropertyOrder(10)]
            [DescriptionAttribute("Number of Cache Hosts in replication group, or 0 to disable replication.")]
            [DefaultValue(0)]
            public int GroupSize { get; set; }

            [Category("Replication")]
            [PropertyOrder(20)]
            [DescriptionAttribute("Replication ID of this Cache Host. This must be unique within the replication group and must be between 1 and groupSize (inclusive).")]
            [DefaultValue(0)]
            public int CacheHostId { get; set; }

            /// <summary>
            /// With the default of 5000 ms, a clock difference of more than 5 seconds between
            /// servers causes a warning to be logged.
            /// </summary>
            [Category("Replication")]
            [PropertyOrder(30)]
            [DescriptionAttribute("Server real-time clock time difference in milliseconds at which warnings are logged (default 5000ms)")]
            [DefaultValue(5000)]
            public int RTCWarningThreshold { get; set; }

            /// <summary>
            /// Must hold the same shared key on every server in the replication group. The default
            /// is empty, so nothing is configured until a key is entered.
            /// </summary>
            [Category("Replication")]
            [PropertyOrder(40)]
            [DescriptionAttribute("To enable secure channel authentication/encryption on replication connections, configure the same shared key on all servers")]
            [DefaultValue("")]
            public string ReplicationSecureKey { get; set; }

            /// <summary>
            /// Limit, Burst and Rate work together. Worked example: a limit of 10000 bytes with a
            /// rate of 100 ms credits 10000 bytes ten times a second, about 100000 bytes/s. Burst
            /// caps how much unused credit can build up. Limit and Burst are strings so a unit
            /// suffix such as MB/s can stay with the number.
            /// </summary>
            [Category("Replication")]
            [PropertyOrder(42)]
            [DescriptionAttribute("To enable egress limiting (i.e. limiting maximum output bandwidth usage), specify the number of bytes credited to replication connections per egress limiting time period (see also egress limiting rate). Alternatively, the limit may be specified in bytes/s, kB/s, Mbps or MB/s by appending one of these units to the value.")]
            [DefaultValue("")]
            [Advanced()]
            public string ReplicationEgressLimitingLimit { get; set; }

            [Category("Replication")]
            [PropertyOrder(43)]
            [DescriptionAttribute("To enable egress limiting (i.e. limiting maximum output bandwidth usage), specify the maximum number of unused bytes credit that can be accrued by replication connections to allow occasional burst transmission (see also egress limiting limit). Alternatively, the burst may be specified in bytes/s, kB/s, Mbps or MB/s by appending one of these units to the value.")]
            [DefaultValue("")]
            [Advanced()]
            public string ReplicationEgressLimitingBurst { get; set; }
            
            /// <summary>
            /// An int in milliseconds, unlike the string Limit and Burst. Per the description, 0,
            /// the default, turns off egress limiting as a whole.
            /// </summary>
            [Category("Replication")]
            [PropertyOrder(44)]
            [DescriptionAttribute("To enable egress limiting (i.e. limiting maximum output bandwidth usage), specify number of milliseconds that elapse between replication connections being credited with more bandwidth allowance (see also egress limiting limit). Set to 0 to disable egress limiting.")]
            [DefaultValue(0)]
            [Advanced()]
            public int ReplicationEgressLimitingRate { get; set; }

            /// <summary>
            /// Also a string, so a kB or MB suffix can be kept with the number. Per the
            /// description, leaving it empty means no cap on queued data.
            /// </summary>
            [Category("Replication")]
            [PropertyOrder(45)]
            [DescriptionAttribute("To limit the egress buffer size (of queued data waiting to be sent) when egress-limiting, specify the maximum number of bytes for the send buffer. This limits queued data when the configured egress limit is higher than available connection bandwidth. Leave empty for no limit. Optionally suffix with kB or MB.")]
            [DefaultValue("")]
            [Advanced()]
            public string ReplicationEgressLimitingBufferMax { get; set; }
            
            /// <summary>
            /// This value is in seconds. With the default of 20, a publish that is waiting on
            /// replication fails after 20 s if replication has not been possible.
            /// </summary>
            [Category("Replication")]
            [PropertyOrder(46)]
            [DescriptionAttribute("For shared caches configured to send publishing responses after replication (with AckAfterReplication), specify the timeout in seconds after which publishing fails if replication has not been possible (default 20s).")]
            [DefaultValue(20)]
            [Advanced()]
            public int AckAfterReplicationTimeoutSecs { get; set; }

            /// <summary>
            /// Three identical connection slots follow, each a Type, Host and Port triple. Disabled
            /// is the default, so unused slots need no host or port.
            /// </summary>
            [Category("Replication")]
            [PropertyOrder(50)]
            [DescriptionAttribute("Connection 1\r\nConnection Type: 'Connector' connects to a remote machine or 'Acceptor' accepts remote connections. Set to 'Disabled' if not using this connection.")]
            [DefaultValue(EReplConnType.Disabled)]
            public EReplConnType Connection1Type { get; set; }

            /// <summary>
            /// This Host, like the other two connection hosts, has no DefaultValue attribute. A
            /// PropertyGrid therefore has no default to compare it with or reset it to.
            /// </summary>
            [Category("Replication")]
            [PropertyOrder(51)]
            [DescriptionAttribute("Connection 1\r\nConnection Host:\r\nFor a Connector, specify the IP address or hostname of the remote machine to connect to.\r\nFor an Acceptor, this field should usually be left empty. However, you may optionally specify the local IP address on which to bind the socket that listens for connections.")]
            public string Connection1Host { get; set; }

            /// <summary>
            /// All three port properties take their default from the same named constant. The
            /// description states 8556, one above the 8555 that SetNewItemDefaults writes into
            /// Address.
            /// </summary>
            [Category("Replication")]
            [PropertyOrder(52)]
            [DescriptionAttribute("Connection 1\r\nConnection TCP/IP Port (default 8556)")]
            [DefaultValue(c_nDefaultReplPort)]
            public int Connection1Port { get; set; }

            [Category("Replication")]
            [PropertyOrder(60)]
            [DescriptionAttribute("Connection 2\r\nConnection Type: 'Connector' connects to a remote machine or 'Acceptor' accepts remote connections. Set to 'Disabled' if not using this connection.")]
            [DefaultValue(EReplConnType.Disabled)]
            public EReplConnType Connection2Type { get; set; }

            [Category("Replication")]
            [PropertyOrder(61)]
            [DescriptionAttribute("Connection 2\r\nConnection Host:\r\nFor a Connector, specify the IP address or hostname of the remote machine to connect to.\r\nFor an Acceptor, this field should usually be left empty. However, you may optionally specify the local IP address on which to bind the socket that listens for connections.")]
            public string Connection2Host { get; set; }

            [Category("Replication")]
            [PropertyOrder(62)]
            [DescriptionAttribute("Connection 2\r\nConnection TCP/IP Port (default 8556)")]
            [DefaultValue(c_nDefaultReplPort)]
            public int Connection2Port { get; set; }

            [Category("Replication")]
            [PropertyOrder(70)]
            [DescriptionAttribute("Connection 3\r\nConnection Type: 'Connector' connects to a remote machine or 'Acceptor' accepts remote connections. Set to 'Disabled' if not using this connection.")]
            [DefaultValue(EReplConnType.Disabled)]
            public EReplConnType Connection3Type { get; set; }

            [Category("Replication")]
            [PropertyOrder(71)]
            [DescriptionAttribute("Connection 3\r\nConnection Host:\r\nFor a Connector, specify the IP address or hostname of the remote machine to connect to.\r\nFor an Acceptor, this field should usually be left empty. However, you may optionally specify the local IP address on which to bind the socket that listens for connections.")]
            public string Connection3Host { get; set; }

            [Category("Replication")]
            [PropertyOrder(72)]
            [DescriptionAttribute("Connection 3\r\nConnection TCP/IP Port (default 8556)")]
            [DefaultValue(c_nDefaultReplPort)]
            public int Connection3Port { get; set; }

            /// <summary>
            /// Unlike most string settings here, the default is a non-empty store name rather than
            /// an empty string. ConnectionLogFailures and ConnectionLogNoData below refine what
            /// goes to this store.
            /// </summary>
            [Category("ConnectionLog")]
            [PropertyOrder(10)]
            [DescriptionAttribute("To enable logging of connections to a message queue, specify the name of message queue store to which connection events are written")]
            [DefaultValue("%Connections")]
            public string ConnectionLogMessageQueueStore { get; set; }

            /// <summary>
            /// Defaults to true, so failed connections are included in the connection log.
            /// </summary>
            [Category("ConnectionLog")]
            [PropertyOrder(20)]
            [DescriptionAttribute("When logging connections to a message queue (ConnectionLogMessageQueueStore), include connection failures (authentication failed etc.)")]
            [DefaultValue(true)]
            public bool ConnectionLogFailures { get; set; }

            /// <summary>
            /// Defaults to false, leaving out no-data connections that only check authorization.
            /// </summary>
            [Category("ConnectionLog")]
            [PropertyOrder(30)]
            [DescriptionAttribute("When logging connections to a message queue (ConnectionLogMessageQueueStore) include successfully-authenticated no-data connections (portal authorization checking)")]
            [DefaultValue(false)]
            public bool ConnectionLogNoData { get; set; }

            /// <summary>
            /// The value is written as host:port, for example redis-server:6379. Per the
            /// description, Telemetry collection is enabled by setting it.
            /// </summary>
            [Category("Telemetry")]
            [PropertyOrder(10)]
            [DefaultValue("")]
            [DescriptionAttribute("To enable collection of CacheHost Telemetry to Redis, specify the server to connect to in the format host:port, e.g. redis-server:6379")]
            public string TelemetryServer { get; set; }

            /// <summary>
            /// A free-form string that is not parsed here. A day prefix such as "Sun 01:00" means
            /// weekly, while a bare "01:00" means daily.
            /// </summary>
            [Category("Restart")]
            [PropertyOrder(10)]
            [DefaultValue("")]
            [DescriptionAttribute("To restart the Cache Host weekly or daily, enter the local time at which the restart should occur. Use the format \"Day HH:MM\" for a weekly schedule (e.g. \"Sun 01:00\") or \"HH:MM\" for a daily schedule (e.g. \"01:00\").")]
            public string RestartTime { get; set; }

            /// <summary>
            /// A number followed by an M or S suffix. For example, "2M" is 120 seconds and "30S" is
            /// 30 seconds.
            /// </summary>
            [Category("Restart")]
            [PropertyOrder(20)]
            [DefaultValue("")]
            [DescriptionAttribute("To pause during the restart process after stopping local services but before restarting, enter a delay as a number followed by a suffix indicating minutes (M) or seconds (S), e.g. \"2M\" for 2 minutes")]
            public string RestartDelay { get; set; }

            /// <summary>
            /// Declared after the Restart settings, but its Category matches TelemetryServer, so a
            /// categorized grid shows both under Telemetry. With the default of 32, at most 32
            /// messages may be in flight at once.
            /// </summary>
            [Category("Telemetry")]
            [PropertyOrder(20)]
            [Advanced()]
            [DescriptionAttribute("When collecting CacheHost Telemetry in Redis (TelemetryServer), set the maximum number of messages that may be in-flight. Default 32.")]
            [DefaultValue(32)]
            public int TelemetryMaxInFlight { get; set; }

            /// <summary>
            /// Passes a literal name and the number 60 to TreeEntry. How they are used is decided
            /// by that base class.
            /// </summary>
            public CacheHost()
                : base("CacheHost", 60)
            {
                // Runs after the TreeEntry constructor finishes, because C# runs the base
                // initializer first. DefaultValue attributes assign nothing on their own, so
                // without a step that writes them every int here would start at 0 and every bool
                // at false, for example AuthSecureLocal false instead of its stated true.
                XmlHelpers.InitDefaultProperties(this);
            }

            /// <summary>
            /// Writes members inherited from TreeEntry, not ones declared in this part. The
            /// constructor does not call it, so only objects that get this call receive these
            /// Transport and Address values.
            /// </summary>
            public override void SetNewItemDefaults()
            {
                Transport = ETransport.TCP;
                // The host part before the colon is left empty and the port is 8555, one below the
                // replication port 8556 given in the connection descriptions.
                Address = ":8555";
            }
        }
    }
}
