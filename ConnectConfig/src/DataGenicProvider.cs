/*
 * Defines a DataGenic provider whose server URI, username and password are edited in a property
 * grid and stored as XML attributes. WriteXmlProvProps writes the three values as serverUri,
 * username and password, and OnReadXmlProvProp maps those same names back, one attribute per call.
 * The two methods must therefore agree on attribute names. The provider has no subscription-level
 * settings, so both subscription XML methods are empty. CanBeAdded returns false.
 */
using System.Windows.Forms;
using System.Xml;
using ConnectConfigLib;
using System.ComponentModel;

namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        [TypeConverter(typeof(PropertySorter))]
        public class DataGenicProvider : SubProvider
        {
            public override bool CanBeAdded()
            {
                // Unconditionally false: no setting of this provider changes the answer.
                return false;
            }

            public override string GetTreeDescription()
            {
                return "This is a {\\i DataGenic Provider} (class {\\b DataGenic}), which allows subscription to DataGenic.";
            }

            public DataGenicProvider(string provName)
                : base(provName)
            {
                XmlHelpers.InitDefaultProperties<DataGenicProvider>(this);
            }

            public override void SetNewItemDefaults()
            {
                // Only Username receives a placeholder here. ServerUri and Password are left with
                // whatever values they already hold.
                Username = "CONFIGURE_USERNAME_AND_PASSWORD";
            }

            #region Provider Properties

            [Category("Provider")]
            [PropertyOrder(10)]
            [DefaultValue("http://demo.datagenic.net")]
            [Description("DataGenic Server URI")]
            public string ServerUri { get; set; }

            [Category("Provider")]
            [PropertyOrder(20)]
            [DefaultValue("")]
            [Description("Username for DataGenic Server")]
            public string Username { get; set; }

            /// <summary>
            /// PasswordPropertyText(true) makes a property grid display the value masked instead of
            /// as readable text.
            /// </summary>
            [Category("Provider")]
            [PropertyOrder(30)]
            [DefaultValue("")]
            [Description("Password for DataGenic Server")]
            [PasswordPropertyText(true)]
            public string Password { get; set; }

            #endregion
            
            public override string GetClass()
            {
                // Returns the same class name that GetTreeDescription shows in bold.
                return "DataGenic";
            }

            public override string GetDescription()
            {
                return "DataGenic Provider";
            }

            // ------------------------------------------------------
            // Provider properties to XML
            // ------------------------------------------------------
            protected override void WriteXmlProvProps(XmlWriter writer)
            {
                // These attribute names are the exact keys that OnReadXmlProvProp switches on.
                // Renaming one here without renaming its case label means the saved value is never
                // read back.
                writer.WriteAttributeString("serverUri", ServerUri);
                writer.WriteAttributeString("username", Username);
                writer.WriteAttributeString("password", Password);
            }

            // ------------------------------------------------------
            // XML to Provider properties (and subscription in same order)
            // ------------------------------------------------------
            protected override void OnReadXmlProvProp(string name, string value)
            {
                // Called once per attribute name and value. A name with no matching case falls
                // through without effect, so an unknown or misspelt attribute is ignored and the
                // property keeps its current value.
                switch (name)
                {
                    case "serverUri": ServerUri = value; break;
                    case "username": Username = value; break;
                    case "password": Password = value; break;
                }
            }

            // ------------------------------------------------------
            // Subscription properties to XML
            // ------------------------------------------------------
            protected override void WriteXmlSubProps(XmlWriter writer)
            {
            }

            // ------------------------------------------------------
            // XML to Subscription properties
            // ------------------------------------------------------
            protected override void OnReadXmlSubProp(string name, string value)
            {
            }
        }
    }
}
