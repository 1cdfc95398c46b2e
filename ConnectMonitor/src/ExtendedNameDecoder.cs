using System;
using System.Collections.Generic;

namespace ConnectMonitor
{
    /// <summary>
    /// An extended record name is the record name followed by options, each after a ';':
    /// "IBM.N;SRC=XNYS;DEPTH=5". The record viewer lists it as "IBM.N (SRC=XNYS, DEPTH=5)", and a
    /// field dragged into Excel names record "IBM.N" with the options " SRC:XNYS DEPTH:5" after
    /// PROV: and GROUP:. With forExcel the record name and option values have their quotes
    /// doubled, since the formula holds them in string literals.
    /// </summary>
    class ExtendedNameDecoder
    {
        const char c_optionSeparator = ';';

        public ExtendedNameDecoder(string name, bool forExcel)
        {
            string[] parts = name.Split(c_optionSeparator);
            string excelOptions = "";
            List<string> displayOptions = new List<string>();
            for (int i = 1; i < parts.Length; i++)
            {
                if (parts[i].Length == 0)
                {
                    continue;
                }
                int eq = parts[i].IndexOf('=');
                string key = (eq >= 0) ? parts[i].Substring(0, eq) : parts[i];
                string value = (eq >= 0) ? parts[i].Substring(eq + 1) : "";
                excelOptions += " " + key + ":" + Quote(value, forExcel);
                displayOptions.Add(parts[i]);
            }

            RecName = Quote(parts[0], forExcel);
            ExcelOptions = excelOptions;
            DisplayName = parts[0];
            if (displayOptions.Count > 0)
            {
                DisplayName += " (" + String.Join(", ", displayOptions.ToArray()) + ")";
            }
        }

        /// <summary>
        /// True when the name has a record name and at least one option separator.
        /// </summary>
        public static bool IsExtended(string name)
        {
            return name != null && name.IndexOf(c_optionSeparator) > 0;
        }

        public string RecName { get; private set; }

        public string ExcelOptions { get; private set; }

        public string DisplayName { get; private set; }

        static string Quote(string s, bool forExcel)
        {
            return forExcel ? s.Replace("\"", "\"\"") : s;
        }
    }
}
