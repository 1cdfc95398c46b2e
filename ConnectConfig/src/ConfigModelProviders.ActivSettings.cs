/*
 * Holds the Activ provider's settings that are saved with the configuration and shown in a
 * property grid, grouped by Category and ordered by PropertyOrder. Reading and writing use two
 * pairs of overrides: the provider pair covers connection and login values, and the subscription
 * pair covers conflation and tick options. On read, each attribute arrives as a name and a raw
 * string and is matched against fixed camelCase names. Any name not listed falls through the
 * switch and is ignored. On write, every property handled by a pair is written as an attribute,
 * with booleans converted by XmlHelpers.BoolToStr and numbers by ToString.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {

        public partial class ActivProvider : SubProvider
        {
            #region Persisted Provider Values

            /// <summary>
            /// Kept as text, so no numeric check is made here; the saved attribute is exactly the
            /// string that was entered.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(50)]
            [DefaultValue("9002")]
            [Description("Activ Server Port (used with Host only)")]
            [Advanced()]
            public string Port { get; set; }

            [Category("Provider")]
            [PropertyOrder(60)]
            [DefaultValue("")]
            [Description("Username for Activ Server")]
            public string Username { get; set; }

            /// <summary>
            /// PasswordPropertyText masks the value while it is shown in the property grid.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(70)]
            [DefaultValue("")]
            [Description("Password for Activ Server")]
            [PasswordPropertyText(true)]
            public string Password { get; set; }

            [Category("Provider")]
            [PropertyOrder(75)]
            [DefaultValue(false)]
            [Description("Use Connect Credential Manager to request authentication details from the user")]
            public bool UseCredentialManager { get; set; }

            [Category("Provider")]
            [PropertyOrder(80)]
            [DefaultValue(false)]
            [Description("Set to True to disconnect any existing logon with this ID when connecting")]
            public bool DisconnectExistingLogon { get; set; }

            [Category("Provider")]
            [PropertyOrder(90)]
            [DefaultValue(false)]
            [Description("Set to True to establish a connection only when ACTIV data is required. By default (False), the provider attempts to connect on start-up and stay connected")]
            public bool ConnectOnDemand { get; set; }

            #endregion Persisted Provider Values

            #region Persisted Subscription Properties

            /// <summary>
            /// Written to XML by its lowercased member name, for example Quote becomes "quote", and
            /// not by number as the enums of the GEN and SIM providers are.
            /// </summary>
            public enum EConflationType
            {
                None,
                Quote,
                Trade
            }
            [Category("Subscription")]
            [PropertyOrder(100)]
            [DefaultValue(EConflationType.None)]
            [Description("Activ conflation type for subscriptions")]
            public EConflationType ConflationType { get; set; }

            /// <summary>
            /// Read back with int.Parse, so an attribute such as "250" gives 250 ms, while
            /// non-numeric text throws a FormatException instead of being ignored.
            /// </summary>
            [Category("Subscription")]
            [PropertyOrder(110)]
            [DefaultValue(0)]
            [Description("Activ conflation interval (in milliseconds)")]
            public int ConflationIntervalms { get; set; }

            [Category("Subscription")]
            [PropertyOrder(120)]
            [DefaultValue(false)]
            [Description("Enable Activ dynamic conflation")]
            public bool EnableDynamicConflation { get; set; }

            [Category("Subscription")]
            [PropertyOrder(130)]
            [DefaultValue(true)]
            [Description("Use numeric values for tick and trend indications (+1, 0, -1 instead of +, =, -)")]
            public bool NumericTickAndTrend { get; set; }

            #endregion Persisted Subscription Properties

            #region ModelConfigBase Methods

            public override string GetClass() => "Activ";
            public override string GetDescription() => "Activ Provider";

            #endregion ModelConfigBase Methods

            #region ConfigModelSubProv Methods

            /// <summary>
            /// Called with one provider attribute at a time, as its XML name and raw string.
            /// Matching is case-sensitive against the names WriteXmlProvProps writes, and any other
            /// name leaves every property unchanged.
            /// </summary>
            protected override void OnReadXmlProvProp(string name, string value)
            {
                switch (name)
                {
                    case "host": Host = value; break;
                    case "port": Port = value; break;
                    case "plant": Plant = value; break;
                    case "serviceId": ServiceId = value; break;
                    case "serviceLocationIniFile": ServiceLocationIniFile = value; break;
                    case "username": Username = value; break;
                    case "password": Password = value; break;
                    // Boolean attributes are converted with XmlHelpers.StrToBool, the read side of
                    // the BoolToStr calls in WriteXmlProvProps.
                    case "useCredentialManager": UseCredentialManager = XmlHelpers.StrToBool(value); break;
                    case "disconnectExistingLogon": DisconnectExistingLogon = XmlHelpers.StrToBool(value); break;
                    case "connectOnDemand": ConnectOnDemand = XmlHelpers.StrToBool(value); break;
                }
            }

            /// <summary>
            /// Writes the same ten attribute names that OnReadXmlProvProp recognises, so a saved
            /// provider reloads into the same properties. String properties are written as they
            /// are, without conversion.
            /// </summary>
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                writer.WriteAttributeString("host", Host);
                writer.WriteAttributeString("port", Port);
                writer.WriteAttributeString("plant", Plant);
                writer.WriteAttributeString("serviceId", ServiceId);
                writer.WriteAttributeString("serviceLocationIniFile", ServiceLocationIniFile);
                writer.WriteAttributeString("username", Username);
                writer.WriteAttributeString("password", Password);
                writer.WriteAttributeString("useCredentialManager", XmlHelpers.BoolToStr(UseCredentialManager));
                writer.WriteAttributeString("disconnectExistingLogon", XmlHelpers.BoolToStr(DisconnectExistingLogon));
                writer.WriteAttributeString("connectOnDemand", XmlHelpers.BoolToStr(ConnectOnDemand));
            }

            /// <summary>
            /// Subscription counterpart of OnReadXmlProvProp. Unknown names are ignored, and only
            /// conflationIntervalms can throw, through int.Parse.
            /// </summary>
            protected override void OnReadXmlSubProp(string name, string value)
            {
                switch (name)
                {
                    case "conflationType": ConflationType = XmlHelpers.ParseEnum<EConflationType>(value); break;
                    case "conflationIntervalms": ConflationIntervalms = int.Parse(value); break;
                    case "enableDynamicConflation": EnableDynamicConflation = XmlHelpers.StrToBool(value); break;
                    case "numericTickAndTrend": NumericTickAndTrend = XmlHelpers.StrToBool(value); break;
                }
            }
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
                // The enum name is lowercased, so EConflationType.Trade is saved as "trade".
                // Reading passes that text to XmlHelpers.ParseEnum to get the member back.
                writer.WriteAttributeString("conflationType", ConflationType.ToString().ToLower());
                writer.WriteAttributeString("conflationIntervalms", ConflationIntervalms.ToString());
                writer.WriteAttributeString("enableDynamicConflation", XmlHelpers.BoolToStr(EnableDynamicConflation));
                writer.WriteAttributeString("numericTickAndTrend", XmlHelpers.BoolToStr(NumericTickAndTrend));
            }

            #endregion ConfigModelSubProv Methods
        }
    }
}
