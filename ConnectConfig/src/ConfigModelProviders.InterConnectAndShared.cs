/*
 * Holds the editable settings of two provider kinds, an InterConnect provider and a shared cache
 * hosted in a Cache Host, and converts them to and from XML attributes. The attributes on each
 * property drive how it appears in a property grid: category, description, default and sort order.
 * For each of the provider, subscription and publishing sections, a Write override emits
 * attributes and a matching OnRead override receives one name/value pair at a time. Only names
 * listed in an OnRead switch change a property. Some attributes are written only when they differ
 * from their default, so reading a file leaves those properties at whatever value they already
 * held. SetNewItemDefaults runs only for newly created items and gives them settings that differ
 * from the DefaultValue attributes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;
using ConnectConfigLib;

namespace ConnectConfig
{
	public partial class ConfigModelProviders
	{
		public partial class InterConnectProvider : ConfigModelProviders.PubSubProvider
		{
			/// <summary>
			/// Transport is written as the lowercased member name (TCP becomes "tcp") and read back
			/// through ParseEnum.
			/// </summary>
			public enum ETransport { Pipe, Local, TCP }
			/// <summary>
			/// Always written, under the capitalised attribute name "TLSEnableRevocationChecks",
			/// which is also the name the read switch matches.
			/// </summary>
			[PropertyOrder(180)]
			[Category("Provider")]
			[Description("When using SSL connectivity (UseTLS enabled), by default Connect performs revocation checks on all certificates. To disable this for environments where revocation checking is unavailable, set TLSEnableRevocationChecks to False.")]
			[DefaultValue(true)]
			[Advanced]
			public bool TLSEnableRevocationChecks
			{
				get;
				set;
			}
			/// <summary>
			/// Written as its integer form only when it is not TLS_1_3. On read, ParseIntEnum falls
			/// back to TLS_1_3, so TLS_1_3 is what both the omitted and the fallback cases mean.
			/// </summary>
			[PropertyOrder(185)]
			[Category("Provider")]
			[Description("When using SSL connectivity (UseTLS enabled), set the minimum TLS version accepted")]
			[DefaultValue(ConfigModel.EMinimumTLSVersion.TLS_1_3)]
			[Advanced]
			public ConfigModel.EMinimumTLSVersion MinimumTLSVersion
			{
				get;
				set;
			}
			/// <summary>
			/// Written only when false, because true is the default; see the check near the end of
			/// WriteXmlProvProps.
			/// </summary>
			[PropertyOrder(190)]
			[Category("Provider")]
			[Description("By default, remote provider/cache names are prefixed with the InterConnect provider name. Set to False to use remote provider/cache names locally.")]
			[DefaultValue(true)]
			[Advanced]
			public bool PrefixRemoteCacheNames
			{
				get;
				set;
			}

			// Subscription options

			[PropertyOrder(10)]
			[Category("Subscription")]
			[Description("Comma-separated list of cache names that should be pre-created on startup, in order to allow subscription without a connection to a Cache Host")]
			[Advanced]
			public string SubCaches
			{
				// The comma-separated text is stored and written as one string; nothing here
				// splits or checks the names.
				get;
				set;
			}
			/// <summary>
			/// Read back with int.Parse, so a non-numeric attribute makes loading throw rather than
			/// keep the default.
			/// </summary>
			[PropertyOrder(20)]
			[Category("Subscription")]
			[Description("Maximum number of concurrent in-flight subscription requests to issue. Default 100.")]
			[DefaultValue(100)]
			[Advanced]
			public int SubInflightSubscriptionLimit
			{
				get;
				set;
			}

			// Publishing options

			[PropertyOrder(10)]
			[Category("Publishing")]
			[Description("Comma-separated list of cache names that should be pre-created on startup, in order to allow publishing without a connection to a Cache Host")]
			[Advanced]
			public string PubCaches
			{
				// Shares the attribute name "caches" with SubCaches. The two stay apart only
				// because they are written and read by different section methods.
				get;
				set;
			}
			[PropertyOrder(20)]
			[Category("Publishing")]
			[Description("Time (in seconds) to wait for a connection before aborting a publish operation. \nSet to '0' to cause publishing to fail immediately if there is no connection; set to '-1' to wait indefinitely for a connection.\r\nIf using shared caches with Cache Host replication and configuring a secondary Cache Host, it is recommended to configure a non-zero value for the connection timeout so that published records that have not received an ACK are automatically republished on fail-over.")]
			[DefaultValue(5)]
			public int PubConnectionTimeoutSecs
			{
				// Both the 0 and the -1 special values pass through int.Parse unchanged; no range
				// is enforced when reading or writing.
				get;
				set;
			}
			[PropertyOrder(25)]
			[Category("Publishing")]
			[Description("By default (PubTimeoutFromLastUpdate False), publishing timeouts relate to the time that a record has been waiting to be published. When running a single-server provider on a CacheHost, it may be preferable to reset the publishing timeout each time a record's values are updated by setting PubTimeoutFromLastUpdate to True.")]
			[DefaultValue(false)]
			public bool PubTimeoutFromLastUpdate
			{
				get;
				set;
			}
			[PropertyOrder(30)]
			[Category("Publishing")]
			[Description("Clear publishing history on connection so that previously-published fields are not optimised after a Cache Host restart")]
			[DefaultValue(false)]
			public bool PubRefreshOnConnection
			{
				get;
				set;
			}
			/// <summary>
			/// Neither property checks that QueueLowWatermark stays below QueueHighWatermark. Any
			/// pair of integers is written and read as given, for example the defaults 200 and 100.
			/// </summary>
			[PropertyOrder(40)]
			[Category("Publishing")]
			[Description("Number of queue items in-flight after which the provider suspends sending until ACKs are received")]
			[DefaultValue(200)]
			public int QueueHighWatermark
			{
				get;
				set;
			}
			[PropertyOrder(50)]
			[Category("Publishing")]
			[Description("Number of queue items in-flight at which the provider resumes sending to queues")]
			[DefaultValue(100)]
			public int QueueLowWatermark
			{
				get;
				set;
			}

			/// <summary>
			/// The base defaults are applied first so that the two assignments below win. New items
			/// therefore get PubRefreshOnConnection true, although the DefaultValue attribute says
			/// false. Server gets a placeholder host name that the user is expected to replace.
			/// </summary>
			public override void SetNewItemDefaults()
			{
				base.SetNewItemDefaults();

				PubRefreshOnConnection = true;
				Server = "CONFIGURE_SERVER";
			}

			/// <summary>
			/// Attribute order here has no effect on reading, since the read side switches on
			/// names. Each attribute written here has a matching case in OnReadXmlProvProp.
			/// </summary>
			protected override void WriteXmlProvProps(XmlWriter writer)
			{
				writer.WriteAttributeString("transport", this.Transport.ToString().ToLower());
				writer.WriteAttributeString("address", XmlHelpers.JoinHostPort(this.Server, this.ServerPort));
				// A multi-address secondary list takes precedence. The single SecondaryServer and
				// port pair is written only when that list is empty and a secondary host is set.
				// Both land in the same "secondaryAddress" attribute.
				if (this.SecondaryServerAddresses != "")
				{
					writer.WriteAttributeString("secondaryAddress", this.SecondaryServerAddresses);
				}
				else if (this.SecondaryServer.Length > 0)
				{
					writer.WriteAttributeString("secondaryAddress", XmlHelpers.JoinHostPort(this.SecondaryServer, this.SecondaryServerPort));
				}
				// The SOCKS address is omitted entirely when no SOCKS host is set, leaving the
				// port unwritten as well.
				if (this.SOCKSServer.Length > 0)
				{
					writer.WriteAttributeString("socksAddress", XmlHelpers.JoinHostPort(this.SOCKSServer, this.SOCKSServerPort));
				}
				writer.WriteAttributeString("username", this.Username);
				// The passkey is stored encrypted through Connect.EncryptPasskey. The "passkey"
				// read case reverses it with DecryptPasskey.
				writer.WriteAttributeString("passkey", Connect.EncryptPasskey(this.Passkey));
				// Written only when true; a false value is represented by the attribute's absence.
				if (this.ExpandEnvironmentVariables)
				{
					writer.WriteAttributeString("expandEnvironmentVariables", XmlHelpers.BoolToStr(this.ExpandEnvironmentVariables));
				}
				writer.WriteAttributeString("useCredentialManager", XmlHelpers.BoolToStr(this.UseCredentialManager));
				writer.WriteAttributeString("initialConnectivityWaitms", this.InitialConnectivityWaitms.ToString());
				writer.WriteAttributeString("tcpNoDelay", XmlHelpers.BoolToStr(this.TCPNoDelay));
				writer.WriteAttributeString("requirePings", XmlHelpers.BoolToStr(this.RequirePings));
				writer.WriteAttributeString("maintainSecondaryConnection", XmlHelpers.BoolToStr(this.MaintainSecondaryConnection));
				writer.WriteAttributeString("useTLS", XmlHelpers.BoolToStr(this.UseTLS));
				writer.WriteAttributeString("useWebSocketTunnel", XmlHelpers.BoolToStr(this.UseWebSocketTunnel));
				// Proxy credentials are nested under the proxy-host check, so a username or
				// password without a proxy host is not saved. Empty credentials are skipped too.
				if (this.HTTPProxyServer.Length > 0)
				{
					writer.WriteAttributeString("httpProxyServerAddress", XmlHelpers.JoinHostPort(this.HTTPProxyServer, this.HTTPProxyServerPort));

					if (this.HTTPProxyServerUsername.Length > 0)
						writer.WriteAttributeString("httpProxyServerUsername", this.HTTPProxyServerUsername);
					// The proxy password goes through EncryptPassword, a different routine from
					// the passkey's EncryptPasskey. Reading pairs it with DecryptPassword.
					if (this.HTTPProxyServerPassword.Length > 0)
						writer.WriteAttributeString("httpProxyServerPassword", Connect.EncryptPassword(this.HTTPProxyServerPassword));
				}
				XmlHelpers.WriteSetProp(writer, "TLSServerName", this.TLSServerName);
				writer.WriteAttributeString("TLSEnableRevocationChecks", XmlHelpers.BoolToStr(this.TLSEnableRevocationChecks));
				if (this.MinimumTLSVersion != ConfigModel.EMinimumTLSVersion.TLS_1_3)
				{
					writer.WriteAttributeString("minimumTLSVersion", XmlHelpers.IntEnumToString(this.MinimumTLSVersion));
				}
				if (!this.PrefixRemoteCacheNames)
				{
					// The default value is true, so only write this if it's unchecked
					writer.WriteAttributeString("prefixRemoteCacheNames", XmlHelpers.BoolToStr(this.PrefixRemoteCacheNames));
				}
			}
			/// <summary>
			/// Matches attribute names exactly and case-sensitively. Unrecognised names fall
			/// through the switch and are ignored, so unknown or future attributes do not stop
			/// loading.
			/// </summary>
			protected override void OnReadXmlProvProp(string name, string value)
			{
				switch (name)
				{
					case "transport":
						// The value must name an ETransport member in a form ParseEnum accepts,
						// such as the lowercase names that Write produces.
						this.Transport = XmlHelpers.ParseEnum<ConfigModelProviders.InterConnectProvider.ETransport>(value);
						break;
					case "address":
						this.Server = XmlHelpers.SplitHost(value);
						this.ServerPort = XmlHelpers.SplitPort(value);
						break;
					case "secondaryAddress":
						// A comma marks a list of several secondary addresses, which is kept
						// verbatim in SecondaryServerAddresses. A single address is split into
						// host and port instead. For example, two comma-joined addresses stay as
						// one string, while one address fills SecondaryServer and
						// SecondaryServerPort.
						if (value.Contains(","))
						{
							this.SecondaryServerAddresses = value;
						}
						else
						{
							this.SecondaryServer = XmlHelpers.SplitHost(value);
							this.SecondaryServerPort = XmlHelpers.SplitPort(value);
						}
						break;
					case "socksAddress":
						this.SOCKSServer = XmlHelpers.SplitHost(value);
						this.SOCKSServerPort = XmlHelpers.SplitPort(value);
						break;
					case "username":
						this.Username = value;
						break;
					// The legacy value is stored as-is, without decryption. The next save writes
					// it back encrypted under "passkey", which migrates the file to the current
					// form.
					case "password": // legacy format
						this.Passkey = value;
						break;
					case "passkey":
						this.Passkey = Connect.DecryptPasskey(value);
						break;
					case "useCredentialManager":
						this.UseCredentialManager = XmlHelpers.StrToBool(value);
						break;
					case "expandEnvironmentVariables":
						this.ExpandEnvironmentVariables = XmlHelpers.StrToBool(value);
						break;
					case "initialConnectivityWaitms":
						// int.Parse throws on a non-numeric value, which aborts reading this
						// provider's attributes.
						this.InitialConnectivityWaitms = int.Parse(value);
						break;
					case "tcpNoDelay":
						this.TCPNoDelay = XmlHelpers.StrToBool(value);
						break;
					case "requirePings":
						this.RequirePings = XmlHelpers.StrToBool(value);
						break;
					case "maintainSecondaryConnection":
						this.MaintainSecondaryConnection = XmlHelpers.StrToBool(value);
						break;
					case "useTLS":
						this.UseTLS = XmlHelpers.StrToBool(value);
						break;
					case "useWebSocketTunnel":
						this.UseWebSocketTunnel = XmlHelpers.StrToBool(value);
						break;
					case "httpProxyServerAddress":
						this.HTTPProxyServer = XmlHelpers.SplitHost(value);
						this.HTTPProxyServerPort = XmlHelpers.SplitPort(value);
						break;
					case "httpProxyServerUsername":
						this.HTTPProxyServerUsername = value;
						break;
					case "httpProxyServerPassword":
						this.HTTPProxyServerPassword = Connect.DecryptPassword(value);
						break;
					case "TLSServerName":
						this.TLSServerName = value;
						break;
					case "TLSEnableRevocationChecks":
						this.TLSEnableRevocationChecks = XmlHelpers.StrToBool(value);
						break;
					case "minimumTLSVersion":
						// An unreadable integer falls back to TLS_1_3 instead of throwing, unlike
						// the int.Parse cases.
						this.MinimumTLSVersion = XmlHelpers.ParseIntEnum<ConfigModel.EMinimumTLSVersion>(value, ConfigModel.EMinimumTLSVersion.TLS_1_3);
						break;
					case "prefixRemoteCacheNames":
						this.PrefixRemoteCacheNames = XmlHelpers.StrToBool(value);
						break;
				}
			}

			/// <summary>
			/// Both subscription attributes are written on every save, default or not.
			/// </summary>
			protected override void WriteXmlSubProps(XmlWriter writer)
			{
				writer.WriteAttributeString("caches", this.SubCaches);
				writer.WriteAttributeString("inflightSubscriptionLimit", this.SubInflightSubscriptionLimit.ToString());
			}
			/// <summary>
			/// The same "caches" name as the publishing section maps to SubCaches here, because the
			/// caller routes each section to its own method.
			/// </summary>
			protected override void OnReadXmlSubProp(string name, string value)
			{
				switch (name)
				{
					case "caches":
						this.SubCaches = value;
						break;
					case "inflightSubscriptionLimit":
						this.SubInflightSubscriptionLimit = int.Parse(value);
						break;
				}
			}
			/// <summary>
			/// All six publishing attributes are written on every save. Booleans go through
			/// XmlHelpers.BoolToStr and integers through ToString.
			/// </summary>
			protected override void WriteXmlPubProps(XmlWriter writer)
			{
				writer.WriteAttributeString("caches", this.PubCaches);
				writer.WriteAttributeString("connectionTimeoutSecs", this.PubConnectionTimeoutSecs.ToString());
				writer.WriteAttributeString("connectionTimeoutFromLastUpdate", XmlHelpers.BoolToStr(this.PubTimeoutFromLastUpdate));
				writer.WriteAttributeString("refreshOnConnection", XmlHelpers.BoolToStr(this.PubRefreshOnConnection));
				writer.WriteAttributeString("queueHighWatermark", this.QueueHighWatermark.ToString());
				writer.WriteAttributeString("queueLowWatermark", this.QueueLowWatermark.ToString());
			}
			/// <summary>
			/// Attribute names here differ from the property names:
			/// "connectionTimeoutFromLastUpdate" sets PubTimeoutFromLastUpdate. Keep both sides in
			/// step when renaming.
			/// </summary>
			protected override void OnReadXmlPubProp(string name, string value)
			{
				switch (name)
				{
					case "caches":
						this.PubCaches = value;
						break;
					case "connectionTimeoutSecs":
						this.PubConnectionTimeoutSecs = int.Parse(value);
						break;
					case "connectionTimeoutFromLastUpdate":
						this.PubTimeoutFromLastUpdate = XmlHelpers.StrToBool(value);
						break;
					case "refreshOnConnection":
						this.PubRefreshOnConnection = XmlHelpers.StrToBool(value);
						break;
					case "queueHighWatermark":
						this.QueueHighWatermark = int.Parse(value);
						break;
					case "queueLowWatermark":
						this.QueueLowWatermark = int.Parse(value);
						break;
				}
			}
		}

		[TypeConverter(typeof(ConnectConfig.PropertySorter))]
		public partial class SharedProvider : HostedPubSubProvider
		{
			/// <summary>
			/// Public field, null until OnInit creates it. Code that reads it before initialisation
			/// must allow for null.
			/// </summary>
			public ConfigModel.CaptureRules CaptureRules;
			/// <summary>
			/// The verbatim string keeps the backslashes literal, so {\i ...} and {\b ...} reach
			/// the caller as RTF italic and bold groups.
			/// </summary>
			public override string GetTreeDescription()
			{
				return @"This is a {\i ConnectShare Provider} (class {\b Shared}), which runs in a Connect Cache Host service and allows data to be cached and shared between applications and/or Connect users";
			}
			/// <summary>
			/// The base constructor runs first with the provider name.
			/// XmlHelpers.InitDefaultProperties then runs on this instance, before any XML is read
			/// or new-item defaults are applied.
			/// </summary>
			public SharedProvider(string provName)
				: base(provName)
			{
				XmlHelpers.InitDefaultProperties<ConfigModelProviders.SharedProvider>(this);
			}
			/// <summary>
			/// Returns a fixed class identifier that is the same for every SharedProvider instance.
			/// </summary>
			public override string GetClass()
			{
				return "Shared";
			}
			public override string GetDescription()
			{
				return "Shared Cache in Cache Host";
			}

			[PropertyOrder(10)]
			[Category("Provider")]
			[Description("Record lifetime when there are no subscribers or publishers.\r\nSpecified as a number followed by a suffix indicating minutes (M), hours (H) or days (D) - e.g. '4H' for 4 hours.\r\nA record lifetime of '0' causes records to be removed as soon as the last publisher or subscriber closes the record. Replication is not supported with a zero record lifetime.\r\nA record lifetime of '-1' causes records to remain in the cache indefinitely.")]
			[DefaultValue("0")]
			public string RecordLifetime
			{
				get;
				set;
			}
			[PropertyOrder(20)]
			[Category("Provider")]
			[Description("Response sent on receiving a subscription request for an unknown record. One of:\r\n'None' - no response (subscriber sees a 'busy' record until it is published, the default)\r\n'NotAvailable' - the record is flagged as not available\r\n'Empty' - the requested fields in the record are returned with empty (null) values")]
			[DefaultValue(ConfigModelProviders.SharedProvider.EUnkSubResp.None)]
			public ConfigModelProviders.SharedProvider.EUnkSubResp UnknownSubResponse
			{
				get;
				set;
			}
			[PropertyOrder(21)]
			[Category("Provider")]
			[Description("Set to True to change the unknown subscription response to 'None' when not all of the members of the replication group are available. This is recommended when replication is used between sites, but may affect client behaviour if replication connections are lost.")]
			[DefaultValue(false)]
			public bool NoSubResponseReplWait
			{
				get;
				set;
			}
			[PropertyOrder(30)]
			[Category("Provider")]
			[Description("Frequency at which records in the cache are persisted to disk, specified as a number followed by a suffix indicating minutes (M), hours (H) or days (D) - e.g. '10M' for every 10 minutes.\r\nPersistence will also occur on shutdown when PersistFrequency is specified.\r\nLeave empty to disable persistence.\r\nPersistence requires a non-zero record lifetime to be configured.\r\nWhen the Cache Host is restarted, persisted records that have been published to within the configured record lifetime are restored.")]
			public string PersistFrequency
			{
				get;
				set;
			}
			[PropertyOrder(40)]
			[Category("Provider")]
			[Description("Persistence directory (either relative to Connect application data directory, or a full absolute path).\r\nA directory with the cache name will be created inside this, containing persistence files for each record. \r\nPersistence must be enabled with the PersistFrequency setting.")]
			[DefaultValue("persist")]
			public string PersistDirectory
			{
				get;
				set;
			}
			[PropertyOrder(50)]
			[Category("Provider")]
			[Description("If the Cache Host is configured for replication, by default all shared caches are replicated. To disable replication of a shared cache (so that it does not have to be present in other Cache Hosts in a replication group), set EnableReplication to False.\r\nIf the Cache Host is not configured for replication, it is recommended that you leave EnableReplication set to True.")]
			[DefaultValue(true)]
			public bool EnableReplication
			{
				get;
				set;
			}
			[PropertyOrder(60)]
			[Category("Provider")]
			[Description("When a cache is configured as segmented, users authorised for a single record group only do not need to specify this record group when subscribing/publishing. Attempted access to the default group is automatically redirected to the authorised group. This can simplify client configuration in some scenarios.")]
			[DefaultValue(false)]
			[Advanced]
			public bool SegmentedCache
			{
				get;
				set;
			}
			[PropertyOrder(70)]
			[Category("Provider")]
			[Description("Provider is an on-demand subscription provider. On-demand providers allow retrieval of data from external systems in conjunction with an appropriate on-demand handler - a Connect Consumer application (implemented using ConnectAPI) that requests notification of subscriber interest in an 'on-demand' cache in order to populate it on demand (similarly to a Connect Provider).")]
			[DefaultValue(false)]
			public bool OnDemandCache
			{
				get;
				set;
			}
			[PropertyOrder(80)]
			[Category("Provider")]
			[Description("Provider is an on-demand history provider. On-demand history providers support history only - level 1 subscription and publishing functionality is disabled. They allow retrieval of historical data requested through Connect from external systems in conjunction with an appropriate on-demand history handler (implemented using ConnectAPI).")]
			[DefaultValue(false)]
			public bool OnDemandHistory
			{
				get;
				set;
			}
			[PropertyOrder(90)]
			[Category("Provider")]
			[Description("Enable the use of identifier types in the provider.")]
			[DefaultValue(false)]
			public bool IdentifierTypes
			{
				get;
				set;
			}

			[PropertyOrder(100)]
			[Category("Transformation")]
			[Description("Name of the Transformation interface to use to provide data validation and calculation for this shared cache")]
			[DefaultValue("")]
			public string TransformationInterface
			{
				get;
				set;
			}

			// Publishing options

			[PropertyOrder(10)]
			[Category("Publishing")]
			[Description("Enable additional client verification before publishing fields starting with a number. In ConnectExcel, the CnctPub function then requires the NUMFIELDNAMES:YES option to be specified. This can prevent accidental publishing of fields with numeric names due to spreadsheet errors.")]
			[DefaultValue(false)]
			public bool ProtectNumericFieldNames
			{
				get;
				set;
			}
			[PropertyOrder(20)]
			[Category("Publishing")]
			[Description("Action to apply to records when a publisher stops publishing them. Stale sets records stale; Drop drops them.")]
			[DefaultValue(ConfigModelProviders.SharedProvider.EPublisherStopAction.None)]
			public ConfigModelProviders.SharedProvider.EPublisherStopAction PublisherStopAction
			{
				get;
				set;
			}
			[PropertyOrder(30)]
			[Category("Publishing")]
			[Description("Set to True to create a shared cache for auditing. Some providers can be configured to 'dual-publish' to a shared cache for auditing. Auditing shared caches must have this option set and may not then be published to directly. An auditing cache may only be used by a single provider in a client configuration.")]
			[DefaultValue(false)]
			public bool ForAuditing
			{
				get;
				set;
			}
			[PropertyOrder(40)]
			[Category("Publishing")]
			[Description("Name of field to clear when the record is published (without optimisation of all fields). This may be used to check for changes by external processes populating a response field like workflow-start. The field will not be cleared when it is published, only when other fields are published. To use with workflow-start, set to the response field.")]
			[DefaultValue("")]
			public string ClearFieldOnPublish
			{
				get;
				set;
			}
			[PropertyOrder(50)]
			[Category("Publishing")]
			[Description("By default the Cache Host acknowledges publishing to the Shared Cache immediately, before replication has occurred. In a server failure scenario this could result in an acknowledged publish being lost. To delay the sending of Shared Cache publishing ACKs until after replication has been confirmed, set AckAfterReplication to the number of additional servers to which replication must have occurred. This value must be between 0 and replication group size - 1.")]
			[DefaultValue(0)]
			[Advanced]
			public int AckAfterReplication
			{
				get;
				set;
			}

			// Subscription options

			[PropertyOrder(10)]
			[Category("Subscription")]
			[Description("Set to False to disable wildcard list processing in the CacheHost. \r\n\r\nFor standard shared caches, this results in refusal to publish or subscribe to records with names containing wildcard characters. \r\n\r\nFor on-demand shared caches, publishing and subscription of records with names containing wildcard characters is allowed; wildcarded record names are passed to the on-demand handler which must handle them appropriately.")]
			[DefaultValue(true)]
			public bool EnableWildcardListSubscription
			{
				get;
				set;
			}
			[PropertyOrder(20)]
			[Category("Subscription")]
			[Description("Set to False to disable wildcard list filtering. \r\n\r\nFor standard shared caches, this results in refusal to publish or subscribe to records with names representing filtered lists. \r\n\r\nFor on-demand shared caches, publishing and subscription of records with filter-encoded names is allowed; record names are passed to the on-demand handler which must handle them appropriately.")]
			[DefaultValue(true)]
			public bool EnableWildcardListFiltering
			{
				get;
				set;
			}
			[PropertyOrder(30)]
			[Category("Subscription")]
			[Description("Set to False to disable non-wildcard list filtering. \r\n\r\nFor standard shared caches, this results in refusal to publish or subscribe to records with names representing filtered lists. \r\n\r\nFor on-demand shared caches, publishing and subscription of records with filter-encoded names is allowed; record names are passed to the on-demand handler which must handle them appropriately.")]
			[DefaultValue(true)]
			public bool EnableListFiltering
			{
				get;
				set;
			}

			[PropertyOrder(40)]
			[Category("Subscription")]
			[Description("Filtered wildcard list refresh frequency (to process changes to record values used for filtering), specified as a number followed by a suffix indicating seconds (S), minutes (M) or hours (H).")]
			[DefaultValue("5M")]
			public string FilteredWildcardListRefreshFrequency
			{
				get;
				set;
			}
			[PropertyOrder(50)]
			[Category("Subscription")]
			[Description("Filtered non-wildcard list refresh frequency (to process changes to record values used for filtering), specified as a number followed by a suffix indicating seconds (S), minutes (M) or hours (H).")]
			[DefaultValue("5M")]
			public string FilteredListRefreshFrequency
			{
				get;
				set;
			}
			[PropertyOrder(60)]
			[Category("Subscription")]
			[Description("Enable record aliasing support for subscription.")]
			[DefaultValue(false)]
			public bool RecordAliasing
			{
				get;
				set;
			}

			// Capture options

			[Category("Capture")]
			[Description("Name of the Capture Connector that should be used to retrieve historical data for this shared cache")]
			[DefaultValue("")]
			public string CaptureReader
			{
				get;
				set;
			}

			/// <summary>
			/// CaptureRules is created only when absent, so repeated OnInit calls neither replace
			/// existing rules nor notify the model twice. NotifyAdded is given the new rules
			/// together with this provider.
			/// </summary>
			internal override void OnInit()
			{
				if (this.CaptureRules == null)
				{
					this.CaptureRules = new ConfigModel.CaptureRules(m_configModel);
					m_configModel.NotifyAdded(this.CaptureRules, this);
				}
			}

			/// <summary>
			/// New items get a 30-day lifetime and a 10-minute persistence interval instead of the
			/// "0" lifetime default. Persistence needs a non-zero lifetime, as the PersistFrequency
			/// description says, so these two defaults work together. Unknown subscriptions are
			/// answered NotAvailable, and numeric field names are protected.
			/// </summary>
			public override void SetNewItemDefaults()
			{
				base.SetNewItemDefaults();

				RecordLifetime = "30D";
				UnknownSubResponse = ConfigModelProviders.SharedProvider.EUnkSubResp.NotAvailable;
				PersistFrequency = "10M";
				ProtectNumericFieldNames = true;
			}

			/// <summary>
			/// Lifetime, frequency and directory strings such as "30D" or "10M" are written exactly
			/// as typed; their suffix format is not checked here.
			/// </summary>
			protected override void WriteXmlProvProps(XmlWriter writer)
			{
				writer.WriteAttributeString("recordLifetime", this.RecordLifetime);
				// The enum name gets a lowercase first letter, so NotAvailable is written as
				// "notAvailable". The read side passes that form to ParseEnum.
				writer.WriteAttributeString("unknownSubResponse", XmlHelpers.LowercaseInitial(this.UnknownSubResponse.ToString()));
				writer.WriteAttributeString("noSubResponseReplWait", XmlHelpers.BoolToStr(this.NoSubResponseReplWait));
				writer.WriteAttributeString("persistFrequency", this.PersistFrequency);
				writer.WriteAttributeString("persistDirectory", this.PersistDirectory);
				writer.WriteAttributeString("enableReplication", XmlHelpers.BoolToStr(this.EnableReplication));
				writer.WriteAttributeString("captureReader", this.CaptureReader);
				// onDemandHistory and identifierTypes are written only when true, and
				// transformationInterface only when non-empty. Their absence on reading leaves the
				// property unchanged.
				if (this.OnDemandHistory)
				{
					writer.WriteAttributeString("onDemandHistory", XmlHelpers.BoolToStr(this.OnDemandHistory));
				}
				if (this.IdentifierTypes)
				{
					writer.WriteAttributeString("identifierTypes", XmlHelpers.BoolToStr(this.IdentifierTypes));
				}
				if (TransformationInterface.Length > 0)
				{
					writer.WriteAttributeString("transformationInterface", TransformationInterface);
				}
			}
			/// <summary>
			/// Unknown names are ignored, as in the InterConnect reader. String-valued attributes
			/// are assigned unvalidated, and only the boolean and enum cases convert their value.
			/// </summary>
			protected override void OnReadXmlProvProp(string name, string value)
			{
				switch (name)
				{
					case "recordLifetime":
						this.RecordLifetime = value;
						break;
					case "unknownSubResponse":
						// ParseEnum has to accept the lowercase-initial names produced by
						// LowercaseInitial at write time for a saved file to load back.
						this.UnknownSubResponse = XmlHelpers.ParseEnum<ConfigModelProviders.SharedProvider.EUnkSubResp>(value);
						break;
					case "noSubResponseReplWait":
						this.NoSubResponseReplWait = XmlHelpers.StrToBool(value);
						break;
					case "persistFrequency":
						this.PersistFrequency = value;
						break;
					case "persistDirectory":
						this.PersistDirectory = value;
						break;
					case "enableReplication":
						this.EnableReplication = XmlHelpers.StrToBool(value);
						break;
					case "captureReader":
						this.CaptureReader = value;
						break;
					case "onDemandHistory":
						this.OnDemandHistory = XmlHelpers.StrToBool(value);
						break;
					case "identifierTypes":
						this.IdentifierTypes = XmlHelpers.StrToBool(value);
						break;
					case "transformationInterface":
						this.TransformationInterface = value;
						break;
				}
			}
		}
	}
}
