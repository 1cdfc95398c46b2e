/*
 * Shared helpers: a reflection-based property copier, an RTF builder for property descriptions,
 * paths under the client user directory, and a provider search. FindExistingProvider starts at
 * client.xml and walks its includes depth-first through FindProviderImpl, loading each file into a
 * new ConfigModel. The search stops at the first file that defines the named provider and returns
 * the model, file and provider through FindProviderResults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using ConnectConfigLib;

namespace ConnectConfig
{
    internal static class Utils
    {
        /// <summary>
        /// Copy properties from source object to the destination.
        /// http://stackoverflow.com/questions/1319419/c-sharp-generic-copy-properties-from-one-class-to-another-with-the-same-interfa
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        public static void CopyPropertiesTo(this object source, object destination)
        {
            // If either the source or target object is null, throw.
            if (source == null || destination == null)
            {
                throw new Exception("Source or/and Destination Objects are null");
            }

            // Getting the Types of the objects
            Type typeDest = destination.GetType();
            Type typeSrc = source.GetType();

            // Iterate the Properties of the source instance and
            // populate their destination counterparts
            PropertyInfo[] srcProps = typeSrc.GetProperties();
            // Every readable public property is copied to a public property with the same name on
            // the destination, if that property has a non-private instance setter that accepts the
            // source type. All other properties are skipped silently. Values are assigned
            // directly, so reference-type values end up shared between the two objects.
            foreach (PropertyInfo srcProp in srcProps)
            {
                if (!srcProp.CanRead)
                {
                    continue;
                }
                PropertyInfo targetProperty = typeDest.GetProperty(srcProp.Name);
                if (targetProperty == null)
                {
                    continue;
                }
                if (!targetProperty.CanWrite)
                {
                    continue;
                }
                // Setters that are private, static or of an incompatible type are skipped.
                // GetSetMethod(true) is non-null here, because CanWrite has already been checked.
                if (targetProperty.GetSetMethod(true) != null && targetProperty.GetSetMethod(true).IsPrivate)
                {
                    continue;
                }
                if ((targetProperty.GetSetMethod(true).Attributes & MethodAttributes.Static) != 0)
                {
                    continue;
                }
                // For example, a source int Count and a destination long Count fail this check,
                // because long is not assignable from int; that property is skipped.
                if (!targetProperty.PropertyType.IsAssignableFrom(srcProp.PropertyType))
                {
                    continue;
                }

                // Passed all tests, lets set the value
                targetProperty.SetValue(destination, srcProp.GetValue(source, null), null);
            }
        }

        /// <summary>
        /// Static extension call to get a the string description
        /// of a field's DescriptionAttribute so that the return value can
        /// simply be displayed in a PropertyGrid.
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="propertyName">Property Name</param>
        /// <returns></returns>
        internal static String GetPropertyDescription(this Type obj, String propertyName)
        {
            // Builds RTF text: the property name in bold, a paragraph break, then the description
            // with CRLF turned into \line, where a blank line becomes a single break. For example,
            // "A\r\n\r\nB" gives {\rtf {\b Name} \par A\line B}. Returns empty when the property
            // or its DescriptionAttribute is missing.
            var propInfo = obj.GetProperty(propertyName);
            if (propInfo != null)
            {
                var attr = propInfo.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), true).FirstOrDefault() as System.ComponentModel.DescriptionAttribute;

                if (attr != null)
                {
                    return "{\\rtf {\\b " + propertyName + "} \\par " + attr.Description.Replace("\r\n\r\n", "\\line ").Replace("\r\n", "\\line ") + "}";
                }
                return String.Empty;
            }
            else
                return String.Empty;
        }

        /// <summary>
        /// Both path helpers return null when the client user directory is unknown.
        /// </summary>
        internal static string GetClientLogDir()
        {
            string user = ConnectConfigLib.Connect.GetClientUserDir();
            if (user!=null)
            {
                return Path.Combine(user, "logs");
            }
            return null;
        }

        internal static string BuildClientXMLFilename()
        {
            string clientConfigFile = null;

            string user = ConnectConfigLib.Connect.GetClientUserDir();
            if (user != null)
            {
                clientConfigFile = Path.Combine(Path.Combine(user, "config"),"client.xml");
            }

            return clientConfigFile;
        }

        /// <summary>
        /// Caption used for the warning boxes shown by the provider search.
        /// </summary>
        internal const string AppName = "CALVIZO Connect Configuration Editor";

        /// <summary>
        /// found is set by FindExistingProvider. The other fields are filled only when the provider
        /// has an accepted class, so after a class mismatch found is true while the other fields
        /// stay null.
        /// </summary>
        internal struct FindProviderResults
        {
            public ConfigModel model;
            public string filename;
            public ConfigModelProviders.Provider provider;
            public bool found;
        };

        /// <summary>
        /// Returns true once the provider name is found in this file or in any include, whether or
        /// not its class is accepted, and that ends the whole search. False means the name was not
        /// found here or below.
        /// </summary>
        static bool FindProviderImpl(string [] provClass, string provName, ref FindProviderResults results, string filename, string baseFilename, HashSet<string> visitedConfigs)
        {
            try
            {
                // filename is resolved against baseFilename, which is the file that named it.
                string configFilename = Connect.FindRelativeConfig(baseFilename, filename);
                // A missing file, or one whose full path was already visited (compared ignoring
                // case), counts as not found.
                if (File.Exists(configFilename) && visitedConfigs.Add(Path.GetFullPath(configFilename)))
                {
                    ConfigModel model = new ConfigModel(null, null);
                    model.LoadFile(configFilename);
                    var prov = model.GetExistingProvider(provName);
                    if (prov != null)
                    {
                        bool typeValid = false;
                        // The provider's class must exactly equal one of the provClass entries. An
                        // empty array rejects every provider.
                        foreach (string p in provClass)
                        {
                            if (prov.GetClass() == p)
                            {
                                typeValid = true;
                                break;
                            }
                        }

                        if (typeValid)
                        {
                            results.model = model;
                            results.filename = configFilename;
                            results.provider = prov;
                        }
                        else
                        {
                            MessageBox.Show("Provider [" + provName + "] in [" + configFilename + "] is of incorrect class [" + prov.GetClass() + "] - unable to continue", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        return true;
                    }
                    var includes = model.GetAllInclude();
                    if (includes != null)
                    {
                        foreach (var i in includes)
                        {
                            // Files already visited are skipped, so an include cycle ends.
                            if (FindProviderImpl(provClass, provName, ref results, i.File, configFilename, visitedConfigs))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A load or lookup error shows a warning and returns not found, so the caller goes
                // on with its next include.
                MessageBox.Show("Error while searching for provider [" + provName + "] in [" + filename + "] from [" + baseFilename + "]: " + ex.Message, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return false;
        }

        internal static FindProviderResults FindExistingProvider(string[] provClass, string provName)
        {
            FindProviderResults results = new FindProviderResults();

            string baseFilename = Utils.BuildClientXMLFilename();
            // The search starts by resolving the name client.xml against the full client.xml path,
            // with an empty visited set that compares paths ignoring case.
            results.found = FindProviderImpl(provClass, provName, ref results, "client.xml", baseFilename, new HashSet<string>(StringComparer.OrdinalIgnoreCase));

            return results;
        }
    }
}
