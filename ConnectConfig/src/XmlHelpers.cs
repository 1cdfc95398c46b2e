using System;
using System.Reflection;
using System.Net.Sockets;
using System.Xml;
using System.ComponentModel;

namespace ConnectConfig
{
    class XmlHelpers
    {
        public static string BoolToStr(bool val)
        {
            if (val)
                return "1";
            else
                return "0";
        }

        public static bool StrToBool(string str)
        {
            // Only the exact texts "1" and "0" are accepted, matching BoolToStr; "true" or " 1"
            // throws.
            if (str == "1")
                return true;
            else if (str == "0")
                return false;
            else
                throw new Exception("Invalid boolean value: [" + str + "]");
        }

        // Assumes val is already normalized for all lowercse
        public static string LowercaseInitial(string val)
        {
            // Throws on an empty string, since val[0] does not exist.
            return val[0].ToString().ToLower() + val.Substring(1);
        }

        // Lowercases the initial character ONLY if there are
        // lowercase characters in val.
        public static string LowercaseInitialIfMixed(string val)
        {
            bool lowerFound = false;
            for ( int i = 0; i < val.Length; i++ )
            {
                if ( Char.IsLower(val[i]) )
                {
                    lowerFound = true;
                    break;
                }
            }

            // An all-uppercase value such as "TCP" is kept as is, while "Tcp" becomes "tcp".
            if ( lowerFound )
                val = LowercaseInitial(val);

            return val;
        }

        public static T ParseEnum<T>(string value)
        {
            // Matches names ignoring case; it throws on unknown names, and numeric text is also
            // accepted by Enum.Parse.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        public static T ParseIntEnum<T>(string value, T defaultVal)
        {
            // Throws on non-numeric text; only numbers outside the enum's defined values fall back
            // to defaultVal.
            int num = int.Parse(value);
            if (Enum.IsDefined(typeof(T), num))
                return (T)Enum.ToObject(typeof(T), num);
            else
                return defaultVal;
        }

        public static string IntEnumToString<T>(T value)
        {
            return Convert.ToInt32(value).ToString();
        }

        public static string ZeroToEmptyString(string val)
        {
            // Only exactly "0" maps to empty; "00" passes through unchanged.
            if ( val == "0" )
                val = "";

            return val;
        }

        public static string JoinHostPort(string host, string port)
        {
            string val = "";
            // Returns empty only when both parts are empty; "host" with no port yields "host:".
            if (host != "" || port != "")
            {
                val = host + ":" + port;
            }
            return val;
        }

        public static string SplitHost(string server)
        {
            // Splits at the first colon, so "a:b:c" gives host "a" and port "b:c".
            int colonPos = server.IndexOf(':');
            if (colonPos >= 0)
                return server.Substring(0, colonPos);
            else
                return server;
        }

        public static string SplitPort(string server)
        {
            int colonPos = server.IndexOf(':');
            if (colonPos >= 0)
                return server.Substring(colonPos + 1);
            else
                return "";
        }

        /// <summary>
        /// Checks if the supplied string validates as a Server
        /// valid addresses: "hostname:port", "10.0.1.4:10307", "STATION21:11235"
        /// </summary>
        /// <param name="server">string to validate</param>
        /// <returns>true if the string is valid as a Server</returns>
        public static bool ValidateServer(string server)
        {
            // A colon at index 0 gives colonPos 0, so an empty host fails the check below just
            // like a missing colon.
            int colonPos = server.IndexOf(':');

            // Assume a colon is required
            if (colonPos < 1)
                return false;

            // Port cannot be empty
            if (colonPos == server.Length - 1)
                return false;

            // If there is a second colon, it's wrong
            if (server.IndexOf(':', colonPos + 1) >= 0)
                return false;

            // Check for slash characters
            int slash = server.IndexOf('/');
            int backSlash = server.IndexOf('\\');
            if (slash >= 0 || backSlash >= 0)
                return false;

            // Check for a numeric port
            for (int i = colonPos + 1; i < server.Length; ++i)
            {
                char c = server[i];
                // Only ASCII digits pass; the port's numeric range is not checked, so "host:99999"
                // is accepted.
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        #region Helper methods for maintaining default value settings

        /// <summary>
        /// Initialize an object's properties to their defaults as per DefaultValueAttribute settings
        /// </summary>
        public static void InitDefaultProperties<T>(T target)
        {
            var properties = TypeDescriptor.GetProperties(target);
            foreach (PropertyDescriptor property in properties)
            {
                // Properties without a DefaultValueAttribute are left untouched.
                DefaultValueAttribute defaultValue = (DefaultValueAttribute)property.Attributes[typeof(DefaultValueAttribute)];
                if (defaultValue != null)
                    property.SetValue(target, defaultValue.Value);
            }
        }

        // category may be null to check all properties
        public static bool IsPropertiesNonDefault<T>(T target, string category)
        {
            var properties = TypeDescriptor.GetProperties(target);
            foreach (PropertyDescriptor property in properties)
            {
                DefaultValueAttribute defaultValue = (DefaultValueAttribute)property.Attributes[typeof(DefaultValueAttribute)];

                // The category attribute is cast and read without a null check, so when a category
                // is given, every property must carry a CategoryAttribute or this throws.
                if ( category == null ||
                     ((CategoryAttribute)property.Attributes[typeof(CategoryAttribute)]).Category == category )
                {
                    if (defaultValue != null)
                    {
                        object currentValue = property.GetValue(target);
                        object defVal = defaultValue.Value;
                        // Values compare with object.Equals, so a boxed int default of 0 differs
                        // from a long property holding 0; the attribute value must match the
                        // property type for a default to count as default.
                        if (!object.Equals(currentValue, defVal))
                            return true;
                    }
                }
            }

            return false;
        }
        #endregion

        #region Helper methods for Xml reading

        public delegate void AttributeReadDelegate(string name, string value);

        public static void ReadAttributes(XmlReader reader, AttributeReadDelegate OnAttribute)
        {
            for (int i = 0; i < reader.AttributeCount; ++i)
            {
                reader.MoveToAttribute(i);
                OnAttribute(reader.Name, reader.Value);
            }

            // MoveToAttribute leaves the reader on the last attribute; returning to the element
            // lets the caller keep reading its content.
            reader.MoveToElement(); // making sure that we return back to the element we were originally on.
        }

        /// <summary>
        /// Moves the reader from a non-empty element's start tag, or one of its attributes, to
        /// that element's own end tag, passing over its content. The caller's next Read moves past
        /// the end tag.
        /// </summary>
        public static void SkipToEndElement(XmlReader reader)
        {
            reader.MoveToElement();
            int depth = reader.Depth;
            while (reader.Read() && !(reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth))
            {
            }
        }

        #endregion

        #region Helper methods for Xml writing

        public static bool WriteSetProp(XmlWriter writer, string name, string value)
        {
            // Null and empty values write no attribute, so an absent attribute reads back as an
            // unset value.
            if ( value != null && value.Length > 0 )
            {
                writer.WriteAttributeString(name, value);
                return true;
            }

            return false;
        }

        #endregion
    }
}
