// Stand-in for the native monitoring engine's wire format: the line protocol spoken between the
// engine stand-in (LibWrapper/MonCliUnman) and the stand-in server (stubs/MonitorServer). Also
// compiled into MonitorServer.exe.
//
// One message is one line of fields separated by TAB. Inside a field, backslash, TAB, CR and LF
// are written as \\, \t, \r and \n. The first field names the message; the messages are listed
// at the top of stubs/MonitorServer/MonitorServer.cs.
using System;
using System.Collections.Generic;
using System.Text;

namespace MonitorClientLib
{
    internal static class ProtoLine
    {
        public static String Encode(IEnumerable<String> fields)
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach (String f in fields)
            {
                if (!first)
                {
                    sb.Append('\t');
                }
                first = false;
                foreach (char c in f ?? "")
                {
                    switch (c)
                    {
                    case '\\': sb.Append("\\\\"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    default: sb.Append(c); break;
                    }
                }
            }
            return sb.ToString();
        }

        public static String[] Decode(String line)
        {
            List<String> fields = new List<String>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < line.Length; ++i)
            {
                char c = line[i];
                if (c == '\t')
                {
                    fields.Add(sb.ToString());
                    sb.Length = 0;
                }
                else if (c == '\\' && i + 1 < line.Length)
                {
                    char e = line[++i];
                    sb.Append(e == 't' ? '\t' : e == 'r' ? '\r' : e == 'n' ? '\n' : e);
                }
                else
                {
                    sb.Append(c);
                }
            }
            fields.Add(sb.ToString());
            return fields.ToArray();
        }
    }
}
