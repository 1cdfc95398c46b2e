using System;

namespace MonitorClientLib
{
    /// <summary>
    /// A provider offered in a domain. MustRequestFields tells that a record created on it needs a
    /// field name.
    /// </summary>
    public class ProvInfo
    {
        public ProvInfo(String name, bool mustRequestFields)
        {
            Name = name;
            MustRequestFields = mustRequestFields;
        }

        public String Name { get; private set; }
        public bool MustRequestFields { get; private set; }
    }
}
