/*
 * Saves and loads a cache host's settings as XML. WriteXml writes scalar settings as attributes on
 * the element the caller has opened, then adds the Connectivity, Authentication, ClientLimits,
 * ConnectionLog, Replication, Flow and Restart child elements only when their gating conditions
 * hold. Most values are left out when they match a default or an off state. ReadXml mirrors this:
 * it reads the element's attributes, then walks its children and hands each one to inline
 * attribute loops or to the Read*Xml helpers. ReadReplXml in turn descends into ReadReplConnsXml.
 * Every reader shares a readEnd flag protocol: true means the element still has content to
 * consume, and whoever consumes its end tag sets it to false.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
namespace ConnectConfig
{
	public partial class ConfigModel
	{
		public partial class CacheHost : TreeEntry
		{
			/// <summary>
			/// None means the Authentication element is not written at all. The other names are
			/// written with ToString in their declared case and read back with
			/// XmlHelpers.ParseEnum.
			/// </summary>
			public enum EAuthenticationType
			{
				None,
				XML,
				LDAP
			}

      /// <summary>
      /// Written lowercased for both transport and secondaryTransport, for example TCP becomes
      /// "tcp", and parsed back with XmlHelpers.ParseEnum.
      /// </summary>
      public enum ETransport
      {
        Pipe,
        Local,
				TCP
			}

      /// <summary>
      /// A connection in the file carries only a boolean acceptor attribute: true for Acceptor,
      /// false for Connector. Disabled therefore has no file form. It is never written and is never
      /// produced when reading.
      /// </summary>
      public enum EReplConnType
      {
        Disabled,
        Connector,
        Acceptor
      }

			public enum ENameMappingMode
			{
				None,
				RecordNameOnly,
				OMMProvider
			}

			/// <summary>
			/// The caller must already have written this node's start element and writes its end,
			/// since attributes here come before any child element. Values equal to their omitted
			/// default are not written, so on reading they keep whatever the property already held.
			/// </summary>
			public override void WriteXml(System.Xml.XmlWriter writer)
			{
				// HousekeepingFrequency is a string compared with c_defaultHousekeepingFrequency;
				// an equal value is left out.
				if (HousekeepingFrequency != c_defaultHousekeepingFrequency)
				{
					writer.WriteAttributeString("housekeepingPeriod", HousekeepingFrequency);
				}
				// Thread counts of 1 or less are left out. For example, ClientThreads 4 writes
				// clientThreads="4", while 1 writes nothing.
				if (ClientThreads > 1)
				{
					writer.WriteAttributeString("clientThreads", ClientThreads.ToString());
				}
				if (TransformationThreads > 1)
				{
					writer.WriteAttributeString("transformationThreads", TransformationThreads.ToString());
				}
				if (AdminUsersFile.Length > 0)
				{
					writer.WriteAttributeString("adminUsersFile", AdminUsersFile);
				}
        // Only a true value is written; an absent attribute leaves the property unchanged on read.
        if (SecureAdminSessionCookie)
        {
          writer.WriteAttributeString("secureAdminSessionCookie", XmlHelpers.BoolToStr(SecureAdminSessionCookie));
        }
				// 500 is the value left out here, as 0 is for recordThrottleReleaseFrequency
				// below.
				if (ListSortingThrottleMillis != 500)
				{
					writer.WriteAttributeString("listSortingThrottleMillis", ListSortingThrottleMillis.ToString());
				}
				if (RecordThrottleReleaseFrequency != 0)
				{
					writer.WriteAttributeString("recordThrottleReleaseFrequency", RecordThrottleReleaseFrequency.ToString());
				}
        // extendedStatusWSSecure is written whenever a port is set, even when false. The username
        // and passkey pair is written only when a username is set.
        if (WebAdminExtendedStatusWSPort.Length > 0)
        {
          writer.WriteAttributeString("extendedStatusWSPort", WebAdminExtendedStatusWSPort);
          writer.WriteAttributeString("extendedStatusWSSecure", XmlHelpers.BoolToStr(WebAdminExtendedStatusWSSecure));
          if (WebAdminExtendedStatusViewUsername.Length > 0)
          {
            writer.WriteAttributeString("extendedStatusViewUsername", WebAdminExtendedStatusViewUsername);
            // The passkey goes through ConnectConfigLib.Connect.EncryptPasskey here, and ReadXml
            // passes the attribute through DecryptPasskey, so the two calls must stay paired.
            writer.WriteAttributeString("extendedStatusViewPasskey", ConnectConfigLib.Connect.EncryptPasskey(WebAdminExtendedStatusViewPasskey));
          }
        }
        // Inverted flag: only false is written, as "0"; true is the state that is left out.
        if (!ClientLicenceAlert)
        {
          writer.WriteAttributeString("clientLicenceAlert", "0");
        }
        if (TelemetryServer.Length > 0)
        {
          writer.WriteAttributeString("telemetryServer", TelemetryServer);
          // Nested under the server check, so a value other than 32 is dropped when
          // TelemetryServer is empty, and 32 itself is never written.
          if (TelemetryMaxInFlight != 32)
          {
            writer.WriteAttributeString("telemetryMaxInFlight", TelemetryMaxInFlight.ToString());
          }
        }

        if(RecordsReportUrl != null && RecordsReportUrl.Length > 0)
        {
          writer.WriteAttributeString("recordsReportUrl", RecordsReportUrl);
          // The auth key is written alongside the URL even when it is empty.
          writer.WriteAttributeString("recordsReportAuthKey", RecordsReportAuthKey);
        }

        if (NotificationCache != c_defaultNotificationCache)
        {
          writer.WriteAttributeString("notificationCache", NotificationCache);
        }

        // persistLoadMaxMemMB is saved only together with a positive thread count, so with 0
        // threads the memory setting is not written.
        if (PersistLoadNumThreads > 0)
        {
          writer.WriteAttributeString("persistLoadNumThreads", PersistLoadNumThreads.ToString());
          writer.WriteAttributeString("persistLoadMaxMemMB", PersistLoadMaxMemMB.ToString());
        }
        if (SanitizeDataRegex != "")
        {
          writer.WriteAttributeString("sanitizeDataRegex", SanitizeDataRegex);
        }


				// The whole Connectivity element depends on XmlHelpers.IsPropertiesNonDefault for
				// the "Connectivity" group. Once it is written, transport and address are always
				// present and the rest depend on their own checks.
				if (XmlHelpers.IsPropertiesNonDefault(this, "Connectivity"))
				{
					writer.WriteStartElement("Connectivity");
					writer.WriteAttributeString("transport", Transport.ToString().ToLower());
					writer.WriteAttributeString("address", Address);
					if (PingPeriod != c_defaultPingPeriod)
					{
						writer.WriteAttributeString("pingPeriod", PingPeriod.ToString());
					}
					if (TCPNoDelay)
					{
						writer.WriteAttributeString("tcpNoDelay", XmlHelpers.BoolToStr(TCPNoDelay));
					}
          if (RequirePings)
          {
            writer.WriteAttributeString("requirePings", XmlHelpers.BoolToStr(RequirePings));
          }
					if (PingDisconnectLatency != c_defaultPingDisconnectLatency)
					{
						writer.WriteAttributeString("pingDisconnectLatency", PingDisconnectLatency.ToString());
					}
					// Both rate-limit values must be positive. If either is 0, neither is written.
					if (SubRateLimitQuantumTime > 0 && SubRateLimitUpdateCount > 0)
					{
						writer.WriteAttributeString("subRateLimitQuantumTime", SubRateLimitQuantumTime.ToString());
						writer.WriteAttributeString("subRateLimitUpdateCount", SubRateLimitUpdateCount.ToString());
					}
					if (SubLimit > 0)
					{
						writer.WriteAttributeString("subLimit", SubLimit.ToString());
					}
					// All three egress values must be set. For example, a non-empty limit with an
					// empty burst writes none of them.
					if (EgressLimitingLimit != "" && EgressLimitingBurst != "" && EgressLimitingRate > 0)
					{
						writer.WriteAttributeString("egressLimitingLimit", EgressLimitingLimit);
						writer.WriteAttributeString("egressLimitingBurst", EgressLimitingBurst);
						writer.WriteAttributeString("egressLimitingRate", EgressLimitingRate.ToString());
					}
          XmlHelpers.WriteSetProp(writer, "tlsAddress", TLSAddress);
          XmlHelpers.WriteSetProp(writer, "tlsCertificate", TLSCertificate);
          // TLS_1_3 is the value left out, and it is also the value passed to ParseIntEnum on
          // read, so leaving it out reads back as TLS_1_3.
          if (MinimumTLSVersion != EMinimumTLSVersion.TLS_1_3)
          {
            writer.WriteAttributeString("minimumTLSVersion", XmlHelpers.IntEnumToString(MinimumTLSVersion));
          }
          if (EnableWebSocketTunnel)
          {
            writer.WriteAttributeString("enableWebSocketTunnel", XmlHelpers.BoolToStr(EnableWebSocketTunnel));
          }
          if (ExternalTLSTermination)
          {
            writer.WriteAttributeString("externalTLSTermination", XmlHelpers.BoolToStr(ExternalTLSTermination));
          }
          // The secondary transport is written only together with a non-empty SecondaryAddress;
          // otherwise neither attribute appears.
          if (SecondaryAddress.Length > 0)
          {
            writer.WriteAttributeString("secondaryTransport", SecondaryTransport.ToString().ToLower());
            writer.WriteAttributeString("secondaryAddress", SecondaryAddress);
          }
          // Each watermark is compared with its own default constant and written independently of
          // the other.
          if (c_defaultQueueHighWatermark != QueueHighWatermark)
          {
            writer.WriteAttributeString("queueHighWatermark", QueueHighWatermark.ToString());
          }
          if (c_defaultQueueLowWatermark != QueueLowWatermark)
          {
            writer.WriteAttributeString("queueLowWatermark", QueueLowWatermark.ToString());
          }

					writer.WriteEndElement();
				}

        // Source, container, reload period and timeout are always written once a type other than
        // None is chosen.
        if (AuthenticationType != EAuthenticationType.None)
				{
					writer.WriteStartElement("Authentication");
          // Written with ToString and no lowercasing, unlike transport, so it keeps the enum's
          // case.
          writer.WriteAttributeString("type", AuthenticationType.ToString());
					writer.WriteAttributeString("source", AuthSource);
          writer.WriteAttributeString("container", Container);
          writer.WriteAttributeString("reloadPeriodSecs", AuthReloadPeriodSecs.ToString());
          writer.WriteAttributeString("timeoutMillis", AuthTimeoutMillis.ToString());
          if (AuthReplicate)
          {
            writer.WriteAttributeString("replicate", XmlHelpers.BoolToStr(AuthReplicate));
          }
					// secureLocal is written even when false, unlike replicate just above, which
					// is written only when true.
					writer.WriteAttributeString("secureLocal", XmlHelpers.BoolToStr(AuthSecureLocal));
					// segmentedPermDefaultAllOrgs is saved only while segmented permissioning is
					// on; turning it off drops both attributes.
					if (AuthSegmentedPermissioning)
					{
						writer.WriteAttributeString("segmentedPermissioning", XmlHelpers.BoolToStr(AuthSegmentedPermissioning));
						writer.WriteAttributeString("segmentedPermDefaultAllOrgs", XmlHelpers.BoolToStr(AuthSegPermDefaultAllOrgs));
					}
          if (TokenAuthPublicKey != "")
          {
            writer.WriteAttributeString("tokenAuthPublicKey", TokenAuthPublicKey);
          }
          if (DisableAfterFailedLogins > 0)
          {
            writer.WriteAttributeString("disableAfterFailedLogins", DisableAfterFailedLogins.ToString());
          }

					writer.WriteEndElement();
				}
				// The ClientLimits element's presence is itself the enable flag, because the
				// reader sets ClientLimitEnable to true when it sees the element.
				if (ClientLimitEnable)
        {
					writer.WriteStartElement("ClientLimits");
          // A non-zero dedicated client type takes priority: the per-client limits are not
          // written, and the reader zeroes them when this attribute is present. For example,
          // DedicatedCSClientType 2 with ClientLimitWeb 10 writes only dedicatedCSClientType="2".
          if (DedicatedCSClientType != 0)
          {
            writer.WriteAttributeString("dedicatedCSClientType", DedicatedCSClientType.ToString());
          }
          else
          {
            // Zero limits are left out. The reader zeroes every limit before reading the
            // attributes, so an omitted limit reads back as 0.
            if (ClientLimitExcel != 0)
            {
              writer.WriteAttributeString("excel", ClientLimitExcel.ToString());
            }
            if (ClientLimitAPI != 0)
            {
              writer.WriteAttributeString("api", ClientLimitAPI.ToString());
            }
            if (ClientLimitFIX != 0)
            {
              writer.WriteAttributeString("fix", ClientLimitFIX.ToString());
            }
            if (ClientLimitJSONWS != 0)
            {
              writer.WriteAttributeString("jsonws", ClientLimitJSONWS.ToString());
            }
            if (ClientLimitRESTAPI != 0)
            {
              writer.WriteAttributeString("restapi", ClientLimitRESTAPI.ToString());
            }
            if (ClientLimitNodeJS != 0)
            {
              writer.WriteAttributeString("nodeJS", ClientLimitNodeJS.ToString());
            }
            if (ClientLimitWeb != 0)
            {
              writer.WriteAttributeString("web", ClientLimitWeb.ToString());
            }
            if(ClientLimitMobile != 0)
            {
              writer.WriteAttributeString("mobile", ClientLimitMobile.ToString());
            }
            if (ClientLimitSymphony != 0)
            {
              writer.WriteAttributeString("symphony", ClientLimitSymphony.ToString());
            }
            if (ClientLimitOpenFin != 0)
            {
              writer.WriteAttributeString("openFin", ClientLimitOpenFin.ToString());
            }
            if (ClientLimitLegacy != 0)
            {
              writer.WriteAttributeString("legacy", ClientLimitLegacy.ToString());
            }
          }
					writer.WriteEndElement();
				}
				// Once written, all three ConnectionLog attributes appear even when false or
				// empty.
				if (XmlHelpers.IsPropertiesNonDefault(this, "ConnectionLog"))
				{
					writer.WriteStartElement("ConnectionLog");
					writer.WriteAttributeString("messageQueueStore", ConnectionLogMessageQueueStore);
					writer.WriteAttributeString("failures", XmlHelpers.BoolToStr(ConnectionLogFailures));
					writer.WriteAttributeString("noData", XmlHelpers.BoolToStr(ConnectionLogNoData));
					writer.WriteEndElement();
				}
        // The Replication element appears if any connection slot is enabled, or a group size or
        // cache host id is set. With all slots Disabled, GroupSize 0 and CacheHostId 0, it is left
        // out entirely.
        if (Connection1Type != EReplConnType.Disabled ||
          Connection2Type != EReplConnType.Disabled ||
          Connection3Type != EReplConnType.Disabled ||
          GroupSize > 0 ||
          CacheHostId != 0)
        {
          writer.WriteStartElement("Replication");
          // groupSize, cacheHostId, rtcWarningms, secureKey and ackAfterReplicationTimeoutSecs are
          // always written once the element exists.
          writer.WriteAttributeString("groupSize", GroupSize.ToString());
          writer.WriteAttributeString("cacheHostId", CacheHostId.ToString());
          writer.WriteAttributeString("rtcWarningms", RTCWarningThreshold.ToString());
          writer.WriteAttributeString("secureKey", ReplicationSecureKey);
          // Same all-three rule as the Connectivity egress settings.
          if (ReplicationEgressLimitingLimit != "" && ReplicationEgressLimitingBurst != "" && ReplicationEgressLimitingRate > 0)
          {
            writer.WriteAttributeString("egressLimitingLimit", ReplicationEgressLimitingLimit);
            writer.WriteAttributeString("egressLimitingBurst", ReplicationEgressLimitingBurst);
            writer.WriteAttributeString("egressLimitingRate", ReplicationEgressLimitingRate.ToString());
            // egressLimitingBufMax is written only when the egress trio is written and the buffer
            // value is non-empty.
            if(ReplicationEgressLimitingBufferMax.Length > 0)
            {
              writer.WriteAttributeString("egressLimitingBufMax", ReplicationEgressLimitingBufferMax);
            }
          }
          writer.WriteAttributeString("ackAfterReplicationTimeoutSecs", AckAfterReplicationTimeoutSecs.ToString());
          // Disabled slots produce no element, so the slots are compacted on the next read. For
          // example, Connection1 Disabled and Connection2 Acceptor writes one Connection element,
          // which ReadReplConnsXml puts into slot 1.
          if (Connection1Type != EReplConnType.Disabled ||
            Connection2Type != EReplConnType.Disabled ||
            Connection3Type != EReplConnType.Disabled)
          {
            writer.WriteStartElement("Connections");
            WriteConnectionElement(writer, Connection1Type, Connection1Host, Connection1Port);
            WriteConnectionElement(writer, Connection2Type, Connection2Host, Connection2Port);
            WriteConnectionElement(writer, Connection3Type, Connection3Host, Connection3Port);
            writer.WriteEndElement();
					}
          writer.WriteEndElement();
				}
        // The data flow writes its own content inside the Flow element; no flow object means no
        // element.
        if (m_dataFlow != null)
        {
          writer.WriteStartElement("Flow");
          m_dataFlow.WriteXml(writer);
          writer.WriteEndElement();
        }
        // A Restart element needs a non-empty time; delay is optional.
        if (RestartTime != "")
				{
					writer.WriteStartElement("Restart");
					writer.WriteAttributeString("time", RestartTime);
					if (RestartDelay != "")
					{
						writer.WriteAttributeString("delay", RestartDelay);
					}

					writer.WriteEndElement();
				}

			}

      /// <summary>
      /// Writes one Connection element for an enabled slot and nothing for a Disabled one. The
      /// address joins host and port with XmlHelpers.JoinHostPort, which SplitHost and SplitPort
      /// reverse on read.
      /// </summary>
      private void WriteConnectionElement(System.Xml.XmlWriter writer, EReplConnType type, string host, int port)
      {
        if (type != EReplConnType.Disabled)
        {
          writer.WriteStartElement("Connection");
          // Acceptor is written as true and Connector as false, which is the only type information
          // stored.
          writer.WriteAttributeString("acceptor", XmlHelpers.BoolToStr(type == EReplConnType.Acceptor));
          writer.WriteAttributeString("address", XmlHelpers.JoinHostPort(host, port.ToString()));
          writer.WriteEndElement();
        }
      }

			/// <summary>
			/// Clears every per-client-type limit but leaves DedicatedCSClientType and
			/// ClientLimitEnable alone. The ClientLimits reader calls it before reading attributes,
			/// so absent limits become 0, and again when a dedicated type is present.
			/// </summary>
			private void ZeroClientLimits()
			{
				ClientLimitExcel = 0;
				ClientLimitAPI = 0;
				ClientLimitFIX = 0;
				ClientLimitJSONWS = 0;
				ClientLimitRESTAPI = 0;
				ClientLimitNodeJS = 0;
				ClientLimitWeb = 0;
        ClientLimitMobile = 0;
        ClientLimitSymphony = 0;
        ClientLimitOpenFin = 0;
        ClientLimitLegacy = 0;
			}

			/// <summary>
			/// The reader must be on this node's element. Attributes are read first; then, only if
			/// readEnd is true, child elements are consumed up to the matching end tag and readEnd
			/// is set to false. Unknown attributes and elements are ignored, and int.Parse throws
			/// FormatException on a non-numeric value.
			/// </summary>
			public override void ReadXml(System.Xml.XmlReader reader, ref bool readEnd)
			{
				// Attributes not present leave their properties unchanged; nothing is reset to a
				// default first.
				for (int i = 0; i < reader.AttributeCount; ++i)
				{
					reader.MoveToAttribute(i);
					switch (reader.Name)
					{
						case "housekeepingPeriod":
							HousekeepingFrequency = reader.Value;
							break;
						case "clientThreads":
							ClientThreads = int.Parse(reader.Value);
							break;
						case "transformationThreads":
							TransformationThreads = int.Parse(reader.Value);
							break;
						case "adminUsersFile":
							AdminUsersFile = reader.Value;
							break;
            case "secureAdminSessionCookie":
              SecureAdminSessionCookie = XmlHelpers.StrToBool(reader.Value);
              break;
						case "listSortingThrottleMillis":
							ListSortingThrottleMillis = int.Parse(reader.Value);
							break;
						case "recordThrottleReleaseFrequency":
							RecordThrottleReleaseFrequency = int.Parse(reader.Value);
							break;
            case "extendedStatusWSPort":
              WebAdminExtendedStatusWSPort = reader.Value;
              break;
					case "extendedStatusWSSecure":
						WebAdminExtendedStatusWSSecure = XmlHelpers.StrToBool(reader.Value);
						break;
					case "extendedStatusViewUsername":
						WebAdminExtendedStatusViewUsername = reader.Value;
						break;
					case "extendedStatusViewPasskey":
						WebAdminExtendedStatusViewPasskey = ConnectConfigLib.Connect.DecryptPasskey(reader.Value);
						break;
						
            case "telemetryServer":
              TelemetryServer = reader.Value;
              break;
            case "telemetryMaxInFlight":
              TelemetryMaxInFlight = int.Parse(reader.Value);
              break;
            case "clientLicenceAlert":
              ClientLicenceAlert = XmlHelpers.StrToBool(reader.Value);
              break;
            case "recordsReportUrl":
              RecordsReportUrl = reader.Value;
              break;
            case "recordsReportAuthKey":
              RecordsReportAuthKey = reader.Value;
              break;
            case "notificationCache":
              NotificationCache = reader.Value;
              break;
            case "persistLoadNumThreads":
              PersistLoadNumThreads = int.Parse(reader.Value);
              break;
            case "persistLoadMaxMemMB":
              PersistLoadMaxMemMB = int.Parse(reader.Value);
              break;
            case "sanitizeDataRegex":
              SanitizeDataRegex = reader.Value;
              break;
          }
        }
        // After MoveToAttribute, reader.Name is the attribute's name. Without this step, the
        // containing element name captured below would be wrong.
        reader.MoveToElement();
				if (readEnd)
				{
					string containingElementName = reader.Name;
					while (reader.Read())
					{
						// Every non-empty child is fully consumed below, so the first end tag with
						// this name seen at this level is this element's own.
						if (System.Xml.XmlNodeType.EndElement == reader.NodeType &&
							reader.Name == containingElementName)
						{
							readEnd = false;
							break;
						}

						if (System.Xml.XmlNodeType.Element == reader.NodeType)
						{
							// True for a child with content. Handlers that consume their own end
							// tag clear it. Attribute-only handlers leave it true, so
							// SkipToEndElement skips the child's remaining content and nested
							// elements are never taken for siblings.
							bool childReadEnd = !reader.IsEmptyElement;
							switch (reader.Name)
							{
								case "Connectivity":
									for (int i = 0; i < reader.AttributeCount; ++i)
									{
										reader.MoveToAttribute(i);
										switch (reader.Name)
										{
											case "transport":
												Transport = XmlHelpers.ParseEnum<ETransport>(reader.Value);
												break;
											case "address":
												Address = reader.Value;
												break;
											case "pingPeriod":
												PingPeriod = int.Parse(reader.Value);
												break;
											case "tcpNoDelay":
												TCPNoDelay = XmlHelpers.StrToBool(reader.Value);
												break;
                      case "requirePings":
                        RequirePings = XmlHelpers.StrToBool(reader.Value);
                        break;
											case "pingDisconnectLatency":
												PingDisconnectLatency = int.Parse(reader.Value);
												break;
											case "subRateLimitQuantumTime":
												SubRateLimitQuantumTime = int.Parse(reader.Value);
												break;
											case "subRateLimitUpdateCount":
												SubRateLimitUpdateCount = int.Parse(reader.Value);
												break;
											case "subLimit":
												SubLimit = int.Parse(reader.Value);
												break;
											case "egressLimitingLimit":
												EgressLimitingLimit = reader.Value;
												break;
											case "egressLimitingBurst":
												EgressLimitingBurst = reader.Value;
												break;
											case "egressLimitingRate":
												EgressLimitingRate = int.Parse(reader.Value);
												break;
                      case "tlsAddress":
                        TLSAddress = reader.Value;
                        break;
                      case "tlsCertificate":
                        TLSCertificate = reader.Value;
                        break;
                      case "minimumTLSVersion":
                        MinimumTLSVersion = XmlHelpers.ParseIntEnum<EMinimumTLSVersion>(reader.Value, EMinimumTLSVersion.TLS_1_3);
                        break;
                      case "externalTLSTermination":
                        ExternalTLSTermination = XmlHelpers.StrToBool(reader.Value);
                        break;
                      case "secondaryTransport":
                        SecondaryTransport = XmlHelpers.ParseEnum<ETransport>(reader.Value);
                        break;
                      case "secondaryAddress":
                        SecondaryAddress = reader.Value;
                        break;
                      case "enableWebSocketTunnel":
                        EnableWebSocketTunnel = XmlHelpers.StrToBool(reader.Value);
                        break;
                      case "queueHighWatermark":
                        QueueHighWatermark = int.Parse(reader.Value);
                        break;
                      case "queueLowWatermark":
                        QueueLowWatermark = int.Parse(reader.Value);
                        break;
                  }
									}
									// Returns to the element so the following SkipToEndElement
									// starts from the Connectivity element itself.
									reader.MoveToElement();
									break;
								case "Authentication":
									ReadAuthXml(reader);
									break;
								case "ClientLimits":
									// Seeing the element turns limits on, though an explicit
									// enable attribute read below can still turn them off.
									ClientLimitEnable = true;
									ZeroClientLimits();
									for (int i = 0; i < reader.AttributeCount; ++i)
									{
										reader.MoveToAttribute(i);
										switch (reader.Name)
										{
											case "enable":
												ClientLimitEnable = XmlHelpers.StrToBool(reader.Value);
												break;
											case "excel":
												ClientLimitExcel = int.Parse(reader.Value);
												break;
											case "api":
												ClientLimitAPI = int.Parse(reader.Value);
												break;
											case "fix":
												ClientLimitFIX = int.Parse(reader.Value);
												break;
											case "jsonws":
												ClientLimitJSONWS = int.Parse(reader.Value);
												break;
											case "restapi":
												ClientLimitRESTAPI = int.Parse(reader.Value);
												break;
											case "nodeJS":
												ClientLimitNodeJS = int.Parse(reader.Value);
												break;
											case "web":
												ClientLimitWeb = int.Parse(reader.Value);
												break;
                      case "mobile":
                        ClientLimitMobile = int.Parse(reader.Value);
                        break;
                      case "symphony":
                        ClientLimitSymphony = int.Parse(reader.Value);
                        break;
                      case "openFin":
                        ClientLimitOpenFin = int.Parse(reader.Value);
                        break;
                      case "legacy":
                        ClientLimitLegacy = int.Parse(reader.Value);
                        break;
                      case "dedicatedCSClientType":
                        DedicatedCSClientType = int.Parse(reader.Value);
                        break;
                    }
									}
                  // Mirrors the writer: a dedicated client type discards any per-client limits
                  // that appeared in the same element.
                  if(DedicatedCSClientType != 0)
                  {
                    ZeroClientLimits();
                  }
									break;
								case "ConnectionLog":
									ReadConLogXml(reader);
									break;
								case "Replication":
                  // ReadReplXml and the data flow reader take childReadEnd by reference and clear
                  // it when they consume the end tag themselves.
                  ReadReplXml(reader, ref childReadEnd);
									break;
                case "Flow":
                  // Passing false creates a missing flow without new-item defaults, so its values
                  // come only from the file.
                  GetDataFlow(false).ReadXml(reader, ref childReadEnd);
                  break;
                case "Restart":
									ReadRestartXml(reader);
									break;
								default:
									break;
							}

							if (childReadEnd) XmlHelpers.SkipToEndElement(reader);
            }
					}
				}
			}

      /// <summary>
      /// Reads attributes only and returns the reader to the element; the caller skips any content.
      /// An absent type leaves AuthenticationType unchanged.
      /// </summary>
      private void ReadAuthXml(System.Xml.XmlReader reader)
      {
        for (int i = 0; i < reader.AttributeCount; ++i)
        {
          reader.MoveToAttribute(i);
          switch (reader.Name)
          {
            case "type":
              AuthenticationType = XmlHelpers.ParseEnum<EAuthenticationType>(reader.Value);
              break;
            case "source":
              AuthSource = reader.Value;
              break;
            case "container":
              Container = reader.Value;
              break;
            case "reloadPeriodSecs":
              AuthReloadPeriodSecs = int.Parse(reader.Value);
              break;
            case "timeoutMillis":
              AuthTimeoutMillis = int.Parse(reader.Value);
              break;
            case "replicate":
              AuthReplicate = XmlHelpers.StrToBool(reader.Value);
              break;
            case "secureLocal":
              AuthSecureLocal = XmlHelpers.StrToBool(reader.Value);
              break;
            case "segmentedPermissioning":
              AuthSegmentedPermissioning = XmlHelpers.StrToBool(reader.Value);
              break;
            case "segmentedPermDefaultAllOrgs":
              AuthSegPermDefaultAllOrgs = XmlHelpers.StrToBool(reader.Value);
              break;
            case "tokenAuthPublicKey":
              TokenAuthPublicKey = reader.Value;
              break;
            case "disableAfterFailedLogins":
              DisableAfterFailedLogins = int.Parse(reader.Value);
              break;
          }
        }
        reader.MoveToElement();
      }
      /// <summary>
      /// Reads attributes only; values that are absent keep their current settings.
      /// </summary>
      private void ReadConLogXml(System.Xml.XmlReader reader)
      {
        for (int i = 0; i < reader.AttributeCount; ++i)
        {
          reader.MoveToAttribute(i);
          switch (reader.Name)
          {
            case "messageQueueStore":
              ConnectionLogMessageQueueStore = reader.Value;
              break;
            case "failures":
              ConnectionLogFailures = XmlHelpers.StrToBool(reader.Value);
              break;
            case "noData":
              ConnectionLogNoData = XmlHelpers.StrToBool(reader.Value);
              break;
          }
        }
        reader.MoveToElement();
      }
      /// <summary>
      /// Reads the replication attributes, then, if the element has content, hands its Connections
      /// child to ReadReplConnsXml using the same readEnd protocol as ReadXml.
      /// </summary>
      private void ReadReplXml(System.Xml.XmlReader reader, ref bool readEnd)
      {
        for (int i = 0; i < reader.AttributeCount; ++i)
        {
          reader.MoveToAttribute(i);
          switch (reader.Name)
          {
            case "groupSize":
              GroupSize = int.Parse(reader.Value);
              break;
            case "cacheHostId":
              CacheHostId = int.Parse(reader.Value);
              break;
            case "rtcWarningms":
              RTCWarningThreshold = int.Parse(reader.Value);
              break;
            case "secureKey":
              ReplicationSecureKey = reader.Value;
              break;
            case "egressLimitingLimit":
              ReplicationEgressLimitingLimit = reader.Value;
              break;
            case "egressLimitingBurst":
              ReplicationEgressLimitingBurst = reader.Value;
              break;
            case "egressLimitingRate":
              ReplicationEgressLimitingRate = int.Parse(reader.Value);
              break;
            case "egressLimitingBufMax":
              ReplicationEgressLimitingBufferMax = reader.Value;
              break;
            case "ackAfterReplicationTimeoutSecs":
              AckAfterReplicationTimeoutSecs = int.Parse(reader.Value);
              break;
          }
        }
        reader.MoveToElement();
        if (readEnd)
        {
          string containingElementName = reader.Name;
          while (reader.Read())
          {
            if (System.Xml.XmlNodeType.EndElement == reader.NodeType && reader.Name == containingElementName)
            {
              readEnd = false;
              break;
            }

            if (System.Xml.XmlNodeType.Element == reader.NodeType)
            {
              bool childReadEnd = !reader.IsEmptyElement;
              switch (reader.Name)
              {
                case "Connections":
                  ReadReplConnsXml(reader, ref childReadEnd);
                  break;
              }
              // Skips any unhandled child, or whatever a child handler left unread.
              if (childReadEnd) XmlHelpers.SkipToEndElement(reader);
            }
          }
        }
      }
      /// <summary>
      /// Reads attributes only; a Restart element without a delay leaves RestartDelay unchanged.
      /// </summary>
      private void ReadRestartXml(System.Xml.XmlReader reader)
      {
        for (int i = 0; i < reader.AttributeCount; ++i)
        {
          reader.MoveToAttribute(i);
          switch (reader.Name)
          {
            case "time":
              RestartTime = reader.Value;
              break;
            case "delay":
              RestartDelay = reader.Value;
              break;
          }
        }
        reader.MoveToElement();
      }
      /// <summary>
      /// Fills connection slots 1 to 3 in document order. Slots not reached keep their previous
      /// values.
      /// </summary>
      private void ReadReplConnsXml(System.Xml.XmlReader reader, ref bool readEnd)
      {
        if (readEnd)
        {
          // Counts only the accepted Connection elements, so skipped ones do not use up a slot.
          int nConns = 0;
          string containingElementName = reader.Name;
          while (reader.Read())
          {
            if (System.Xml.XmlNodeType.EndElement == reader.NodeType && reader.Name == containingElementName)
            {
              readEnd = false;
              break;
            }

            if (System.Xml.XmlNodeType.Element == reader.NodeType)
            {
              bool childReadEnd = !reader.IsEmptyElement;
              switch (reader.Name)
              {
                case "Connection":
                  {
                    // Starting at Disabled means a Connection with no acceptor attribute is
                    // skipped below.
                    ConfigModel.CacheHost.EReplConnType type = ConfigModel.CacheHost.EReplConnType.Disabled;
                    string hostPort = null;
                    for (int i = 0; i < reader.AttributeCount; ++i)
                    {
                      reader.MoveToAttribute(i);
                      switch (reader.Name)
                      {
                        case "acceptor":
                          // Any acceptor value maps to a type: StrToBool true gives Acceptor, and
                          // false gives Connector.
                          type = XmlHelpers.StrToBool(reader.Value) ? ConfigModel.CacheHost.EReplConnType.Acceptor : ConfigModel.CacheHost.EReplConnType.Connector;
                          break;
                        case "address":
                          hostPort = reader.Value;
                          break;
                      }
                    }
                    reader.MoveToElement();
                    // Both an acceptor attribute and an address are needed; otherwise the element
                    // is ignored.
                    if (type != ConfigModel.CacheHost.EReplConnType.Disabled && hostPort != null)
                    {
                      string host = XmlHelpers.SplitHost(hostPort);
                      // int.Parse throws if the address has no numeric port part.
                      int port = int.Parse(XmlHelpers.SplitPort(hostPort));
                      // Connections beyond three are dropped. The warning fires only on the
                      // fourth, so five connections show one warning and keep the first three.
                      switch (++nConns)
                      {
                        case 1:
                          Connection1Type = type;
                          Connection1Host = host;
                          Connection1Port = port;
                          break;
                        case 2:
                          Connection2Type = type;
                          Connection2Host = host;
                          Connection2Port = port;
                          break;
                        case 3:
                          Connection3Type = type;
                          Connection3Host = host;
                          Connection3Port = port;
                          break;
                        case 4:
                          MessageBox.Show("This configuration file has Cache Host replication settings with more than 3 connections. Only the first 3 connections will be kept if this file is saved.", "Configuration Editor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                          break;
                      }
                    }
                  }
                  break;
              }
              if (childReadEnd) XmlHelpers.SkipToEndElement(reader);
            }
          }
        }
      }
      /// <summary>
      /// Creates the data flow on first use and returns the same instance afterwards, whatever
      /// userAdded is on later calls.
      /// </summary>
      public ConfigModel.CacheHostDataFlow GetDataFlow(bool userAdded)
      {
        if (m_dataFlow == null)
        {
          m_dataFlow = new ConfigModel.CacheHostDataFlow(this);
          m_dataFlow.SetConfigModel(m_configModel);
          // Only objects created by the user get new-item defaults; ones created while loading a
          // file are filled by ReadXml.
          if (userAdded) m_dataFlow.SetNewItemDefaults();

          // The model is told of the new flow once, with this cache host as its parent.
          m_configModel.NotifyAdded(m_dataFlow, this);
        }
        return m_dataFlow;
      }
      /// <summary>
      /// Drops the reference only. The next WriteXml leaves out Flow, and the next GetDataFlow
      /// builds and registers a new flow.
      /// </summary>
      internal void RemoveDataFlow()
      {
        m_dataFlow = null;
      }
    }
  }
}
