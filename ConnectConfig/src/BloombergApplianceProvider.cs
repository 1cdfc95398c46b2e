/*
 * Reads the publishing attributes of a Bloomberg appliance provider from configuration XML into
 * its properties, and gives newly created items a placeholder server host. The class is partial
 * and derives from PubSubProvider, so the properties set here are declared in that hierarchy or in
 * the class's other parts.
 */
using System;
using System.Drawing.Design;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        public partial class BloombergApplianceProvider : PubSubProvider
        {
            public enum EAuthType { None, User, App, UserApp, Dir, AuthId };

            /// <summary>
            /// Maps each publishing attribute name to its property. Names that are not listed fall
            /// through the switch and are ignored, and the two flags are converted from text with
            /// StrToBool.
            /// </summary>
            protected override void OnReadXmlPubProp(String name, String value)
            {
                switch (name)
                {
                    case "defaultService":
                        DefaultPubService = value;
                        break;
                    case "messageType":
                        MessageType = value;
                        break;
                    case "contributionServices":
                        ContributionServices = value;
                        break;
                    case "contributionMessageType":
                        ContributionMessageType = value;
                        break;
                    case "pageContributionServices":
                        PageContributionServices = value;
                        break;
                    case "pagePartialUpdates":
                        PagePartialUpdates = XmlHelpers.StrToBool(value);
                        break;
                    case "pageCharOptimise":
                        PageCharOptimise = XmlHelpers.StrToBool(value);
                        break;
                }
            }

            public override void SetNewItemDefaults()
            {
                base.SetNewItemDefaults();
                ServerHostname = "CONFIGURE_SERVER";
            }
        }
    }
}
