/*
 * Saves the MPF provider's settings as XML attributes and reads them back. WriteXmlProvProps emits
 * the broker and city codes, a TLS certificate, host, port and PEM paths for two lines, the
 * minimum TLS version, two simulator host/port pairs, and three file or field-list settings.
 * OnReadXmlProvProp maps each of those names back to its property. Both sides must use identical,
 * case-sensitive names for a setting to survive a save and reload.
 */
using System.Windows.Forms;
using System.Xml;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        public partial class MPFProvider : PubSubProvider
        {

            //-----------------------------------------------------------------------
            // Shared XML funcs
            //-----------------------------------------------------------------------

            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                // WriteSetProp carries most of the values. Only the TLS version and the last three
                // settings are written through the XmlWriter directly.
                XmlHelpers.WriteSetProp(writer, "brokerCode", BrokerCode);
                XmlHelpers.WriteSetProp(writer, "cityCode", CityCode);
                XmlHelpers.WriteSetProp(writer, "tlsCertificate", TLSCertificate);

                XmlHelpers.WriteSetProp(writer, "line1Host", Line1Host);
                XmlHelpers.WriteSetProp(writer, "line1Port", Line1Port);
                XmlHelpers.WriteSetProp(writer, "line1Certificate", Line1Certificate);
                XmlHelpers.WriteSetProp(writer, "line1PrivateKey", Line1PrivateKey);
                XmlHelpers.WriteSetProp(writer, "line1CACertificates", Line1CACertificates);

                XmlHelpers.WriteSetProp(writer, "line2Host", Line2Host);
                XmlHelpers.WriteSetProp(writer, "line2Port", Line2Port);
                XmlHelpers.WriteSetProp(writer, "line2Certificate", Line2Certificate);
                XmlHelpers.WriteSetProp(writer, "line2PrivateKey", Line2PrivateKey);
                XmlHelpers.WriteSetProp(writer, "line2CACertificates", Line2CACertificates);

                // The attribute is omitted when it equals TLS_1_3. The reader then sees no such
                // pair, and the property keeps its prior value.
                if (MinimumTLSVersion != ConfigModel.EMinimumTLSVersion.TLS_1_3)
                {
                    writer.WriteAttributeString("minimumTLSVersion", XmlHelpers.IntEnumToString(MinimumTLSVersion));
                }

                XmlHelpers.WriteSetProp(writer, "simu1Host", Simu1Host);
                XmlHelpers.WriteSetProp(writer, "simu1Port", Simu1Port);
                XmlHelpers.WriteSetProp(writer, "simu2Host", Simu2Host);
                XmlHelpers.WriteSetProp(writer, "simu2Port", Simu2Port);

                // These three bypass WriteSetProp. WriteAttributeString writes them on every save.
                writer.WriteAttributeString("dataDictionaryFile", DataDictionaryFile);
                writer.WriteAttributeString("securitiesLinkedFields", SecuritiesLinkedFields);
                writer.WriteAttributeString("packet28LinkedFields", Packet28LinkedFields);
            }

            protected override void OnReadXmlProvProp(string name, string value)
            {
                // Every name the writer emits has a case here. Any other name matches nothing and
                // is dropped without error.
                switch (name)
                {
                    case "brokerCode": BrokerCode = value; break;
                    case "cityCode": CityCode = value; break;
                    case "tlsCertificate": TLSCertificate = value; break;

                    case "line1Host": Line1Host = value; break;
                    case "line1Port": Line1Port = value; break;
                    case "line1Certificate": Line1Certificate = value; break;
                    case "line1PrivateKey": Line1PrivateKey = value; break;
                    case "line1CACertificates": Line1CACertificates = value; break;

                    case "line2Host": Line2Host = value; break;
                    case "line2Port": Line2Port = value; break;
                    case "line2Certificate": Line2Certificate = value; break;
                    case "line2PrivateKey": Line2PrivateKey = value; break;
                    case "line2CACertificates": Line2CACertificates = value; break;

                    case "minimumTLSVersion":
                        // The writer omits TLS_1_3, and the same value is supplied to
                        // ParseIntEnum, so the two sides agree.
                        MinimumTLSVersion =
                            XmlHelpers.ParseIntEnum<ConfigModel.EMinimumTLSVersion>(value,
                            ConfigModel.EMinimumTLSVersion.TLS_1_3);
                        break;

                    case "simu1Host": Simu1Host = value; break;
                    case "simu1Port": Simu1Port = value; break;
                    case "simu2Host": Simu2Host = value; break;
                    case "simu2Port": Simu2Port = value; break;

                    case "dataDictionaryFile": DataDictionaryFile = value; break;
                    case "securitiesLinkedFields": SecuritiesLinkedFields = value; break;
                    case "packet28LinkedFields": Packet28LinkedFields = value; break;
                }
            }
            /// <summary>
            /// This provider has no Sub or Pub attributes. The writers are empty, and the readers
            /// discard every pair.
            /// </summary>
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
            }

            protected override void OnReadXmlSubProp(string name, string value)
            {
            }

            protected override void WriteXmlPubProps(XmlWriter writer)
            {
            }

            protected override void OnReadXmlPubProp(string name, string value)
            {
            }

        }
    }
}
