using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ConnectConfig
{
    /// <summary>
    /// Provides support for loading/manipulating RFA configuration files
    /// </summary>
    class RFAConfigFileHandler
    {
        public RFAConfigFileHandler(string configFilePath)
        {
            m_configFilePath = configFilePath;
            m_fileContents = new List<FieldValuePair>();
            LoadConfigFile();
        }

        /// <summary>
        /// Loads the config file into the collection
        /// </summary>
        private void LoadConfigFile()
        {
            if (File.Exists(m_configFilePath))
            {
                string[] file = File.ReadAllLines(m_configFilePath);                
                foreach (string line in file)
                {
                    if (line.Contains("="))
                    {
                        // Only the first '=' splits the line, so a value may itself contain '='. A
                        // line starting with '=' has no field name and is dropped on save.
                        int splitInd = line.IndexOf('=');
                        if (splitInd > 0)
                        {
                            string field = line.Substring(0, splitInd);
                            string value = String.Empty;
                            // This test always passes, so a line ending in '=' simply gets an
                            // empty value.
                            if (line.Length > splitInd)
                            {
                                value = line.Substring(splitInd + 1);
                            }
                            m_fileContents.Add(new FieldValuePair { Field = field, Value = value });
                        }
                    }
                    else
                    {
                        // Lines without '=' are kept verbatim and written back in their original
                        // order.
                        m_fileContents.Add(new FieldValuePair { Field = line, Value = string.Empty, NotADataLine = true });
                    }

                }    
            }           
        }

        /// <summary>
        /// Saves the current field/value collection to the specified file
        /// </summary>
        public void SaveConfigFileAs(string FullfileName)
        {
            File.WriteAllLines(FullfileName, m_fileContents.Select(i => i.Line));
        }

        /// <summary>
        /// Saves and changes back to the file that was originally loaded
        /// </summary>
        public void SaveChanges()
        {
            if (m_fileChanged)
            {
                File.WriteAllLines(m_configFilePath, m_fileContents.Select(i => i.Line));
            }

            // SaveConfigFileAs leaves this flag alone, so saving to another file does not clear
            // pending changes to the original.
            m_fileChanged = false;
        }

        /// <summary>
        /// Sets a field/value that is already in the collection (or adds it if not)
        /// </summary>
        public void SetFieldValue<T>(string fieldID, T value)
        {
            m_fileChanged = true;
            // Surrounding quotes are stripped first, so a string value is quoted exactly once
            // however it arrives, e.g. "\"x\"" becomes "\"x\"" rather than "\"\"x\"\"".
            string tempValue = value.ToString().Trim("\"".ToCharArray());
            tempValue = (value is string) ? "\"" + tempValue + "\"" : tempValue;
            // Field names are matched after trimming the padding, and the first match wins if a
            // field appears more than once.
            FieldValuePair entry = m_fileContents.FirstOrDefault(i => i.Field.Trim() == fieldID);

            if (entry != null)
            {
                entry.Value = tempValue;              
            }
            else
            {
                m_fileContents.Add(new FieldValuePair { Field = fieldID, Value = tempValue });
            }
        }

        /// <summary>
        /// Tries to get the value of a certain field (if it exists in the collection). 
        /// Returns false if conversion could not be carried out
        /// Returns true if the field is not found, rtnValue will be empty.
        /// Returns true if successful, rtnValue will contain value
        /// </summary>        
        public bool TryGetFieldValue<T>(string fieldID, out T rtnValue)
        {
            rtnValue = default(T); 
            bool ableToConvert = true;
            FieldValuePair entry = m_fileContents.FirstOrDefault(i => i.Field.Trim() == fieldID);

            if (entry != null)
            {
                try
                {
                    // The text is converted to T; if that conversion fails the method returns
                    // false with the default value.
                    rtnValue = (T)Convert.ChangeType(entry.Value.Trim().Trim("\"".ToCharArray()), typeof(T));
                }
                catch
                {
                    ableToConvert = false;
                    rtnValue = default(T);
                }
            }
            return ableToConvert;
        }

        /// <summary>
        /// Container for field-value pairs which make up a line in the RFA Config file
        /// </summary>
        private class FieldValuePair
        {
            private const short FIELD_LENGTH = 56;

            /// <summary>
            /// The name of the field
            /// </summary>
            public string Field { get; set; }

            /// <summary>
            /// The value associated with the field
            /// </summary>
            public string Value { get; set; }

            /// <summary>
            /// If true, then this is not a data line (ie. does not have an =) 
            /// and it will be treated as just a standard line
            /// </summary>
            public bool NotADataLine{set; get;}

            /// <summary>
            /// Returns the line to use in the RFA config file
            /// </summary>
            public string Line
            {
                get
                {
                    if(NotADataLine)
                    {
                        return Field;
                    }
                    // Field names are padded to 56 characters so that every "=" lines up in one
                    // column; a longer name is kept whole and pushes its "=" further right.
                    return (Field.PadRight(FIELD_LENGTH, ' ') + "= " + Value.Trim());
                }
            }
        }

        private List<FieldValuePair> m_fileContents;
        private readonly string m_configFilePath;
        private bool m_fileChanged;
    }
}
