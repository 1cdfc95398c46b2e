using System;

namespace ConnectMonitor
{
    /// <summary>
    /// A history record name is the record name, then, each after a ';', the fields asked for
    /// (comma separated), the start and the end of the period: "IBM.N;CLOSE,VOLUME;2024-01-02;2024-01-31".
    /// The record viewer lists it as "IBM.N (CLOSE, VOLUME) 2024-01-02 to 2024-01-31". A field list
    /// of "%FIELDS" asks for the names of the fields the record's history has, not for history
    /// data: that is a fields request, which the viewer keeps out of its record list.
    /// </summary>
    class HistoryNameDecoder
    {
        const char c_partSeparator = ';';
        const string c_fieldsRequest = "%FIELDS";

        public HistoryNameDecoder(string name)
        {
            string[] parts = name.Split(c_partSeparator);
            string fields = (parts.Length > 1) ? parts[1] : "";
            string start = (parts.Length > 2) ? parts[2] : "";
            string end = (parts.Length > 3) ? parts[3] : "";

            FieldsRequest = (fields == c_fieldsRequest);

            DisplayName = parts[0];
            if (fields.Length > 0)
            {
                DisplayName += " (" + String.Join(", ", fields.Split(',')) + ")";
            }
            if (start.Length > 0 || end.Length > 0)
            {
                DisplayName += " " + (start.Length > 0 ? start : "...") + " to " + (end.Length > 0 ? end : "...");
            }
        }

        public bool FieldsRequest { get; private set; }

        public string DisplayName { get; private set; }
    }
}
