using System;
using System.Collections.Generic;

namespace MonitorClientLib
{
    /// <summary>
    /// One field of a record: Value holds a single value, Values (otherwise null) an array value.
    /// </summary>
    public class FieldValue
    {
        public FieldValue(String name, String value)
        {
            Name = name;
            Value = value;
        }

        public FieldValue(String name, List<String> values)
        {
            Name = name;
            Values = values;
        }

        public String Name { get; private set; }
        public String Value { get; private set; }
        public List<String> Values { get; private set; }
    }
}
