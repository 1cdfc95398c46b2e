// Stand-in for the monitoring server (the server's named instance) that ConnectMonitor's native
// engine talks to. The engine's stand-in (stubs/MonitorEngine, built into MonitorClientLib.dll)
// connects to this program over TCP on 127.0.0.1. Everything it serves comes from the data file
// named on its command line and from the commands typed on its standard input; it prints every
// request and answer (credentials) that comes back from the clients.
//
// Usage:  mono MonitorServer.exe <data file> [port]
//   port: default from the environment variable MONITOR_SERVER_PORT, else 47800 (the engine's
//   default); 0 picks a free port. The first line printed is "listening on 127.0.0.1:<port>".
//
// DATA FILE (plain text, one item per line; '#' starts a comment line; after the keyword, the
// values are separated by '|' and trimmed):
//   pagesize <n>                              records per RECORDS answer (default 50)
//   status <id> | <parent id, 0 = top> | <name> | <value> | <indication>
//                                             indication: OK, Warning, Alarm, Info or Wait
//   provider <domain> | <name> [| fields]     domain: Subscription, ListSubscription, Publishing,
//                                             History or TimeAndSales; "fields" marks a provider
//                                             whose new records need a field name
//   group <name>                              a group of the last provider; the records after it
//                                             belong to it (records before any group line of a
//                                             provider are in its default group, "")
//   record <name>                             a record of the last provider, in the current group
//   field <name> | <value>                    a field of the last record; a value written
//                                             [a; b; c] is an array
//   list <name>                               a list record of the last provider
//   item <value>                              the next item (0, 1, ...) of the last list record
//   row <date> | <field>=<value> | ...        a history row of the last record: the record is
//                                             served with the array fields %DATE and one per
//                                             field name, a value for each row ("" if missing)
//
// TYPED COMMANDS (standard input, same syntax; sent to every connected client):
//   status <id> | <parent> | <name> | <value> | <indication>   add or change a status item
//   delstatus <id>                            delete a status item
//   notify <status id> | <title> | <message> | <indication> | <show yes/no> | <history yes/no>
//   credreq <provider class> | <provider> | <id> | <password only yes/no> [| <existing user>]
//   show <tab>                                ask the monitor to show its window on that tab
//   appwindow <window handle>                 tell the monitor the application's window
//   set <domain> | <provider> | <record> | <field> | <value>
//                                             change (or add) a field and send subscribers an
//                                             update with all the record's current fields; for a
//                                             list record <field> is the item's index (the count
//                                             appends an item)
//   drop <domain> | <provider> | <record>     remove a record; open record queries are told
//   quit                                      close every connection and end
// End of input only stops reading commands; the server keeps serving until quit or killed.
//
// PROTOCOL (one line per message, fields separated by TAB, escaped as in ProtoLine.cs; booleans
// are 1/0, domains and indications by name):
//   client -> server
//     HELLO <instance>              then the server sends the status tree (initial image)
//     PROVIDERS <domain>
//     GROUPS <domain> <provider>
//     RECORDS <domain> <provider> <group> <filter> <start position>
//     CLOSE <domain> <provider> <group> <filter>
//     SUBSCRIBE|UNSUBSCRIBE <domain> <provider> <group> <record>
//     CREATE <domain> <provider> <group> <record> <field>
//     CREDENTIALS <provider class> <provider> <id> <user name> <password>
//   server -> client
//     STATUS <id> <parent> <name> <value> <indication> <initial>
//     STATUSDEL <id>
//     NOTIFY <id> <title> <message> <indication> <show> <history> <date/time, round-trip format>
//     SHOWMONITOR <tab>  |  APPWINDOW <handle>
//     CREDREQ <provider class> <provider> <id> <password only> <existing user>
//     PROVIDERS <domain> (<name> <must request fields>)...
//     GROUPS <domain> <provider> <group>...
//     RECORDS <domain> <provider> <group> <filter> <more available> <start> <continuation> <record>...
//     ADDREC|DROPREC <domain> <provider> <group> <filter> <record>
//     RECORD <domain> <provider> <group> <record> <initial> (<name> S <value> | <name> A <count> <value>...)...
//     LIST <domain> <provider> <group> <record> <initial> <total length> (<index> <value>)...
//     CREATED <domain> <provider> <group> <record> <succeeded> <error message>
// Records match a filter when their name contains it, ignoring case (an empty filter matches all).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MonitorClientLib;

namespace MonitorServer
{
    class StatusItem
    {
        public uint id;
        public uint parent;
        public string name;
        public string value;
        public string ind;
    }

    class Field
    {
        public string name;
        public string value;
        public List<string> values;     // an array value when not null
    }

    class Record
    {
        public string name;
        public string group;
        public bool isList;
        public List<Field> fields = new List<Field>();
        public List<string> items = new List<string>();
        public List<string> rowDates = new List<string>();
        public List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
    }

    class Provider
    {
        public string domain;
        public string name;
        public bool mustRequestFields;
        public List<string> groups = new List<string>();
        public List<Record> records = new List<Record>();
    }

    class Data
    {
        public int pageSize = 50;
        public List<StatusItem> status = new List<StatusItem>();
        public List<Provider> providers = new List<Provider>();

        public static string[] Args(string rest)
        {
            string[] a = rest.Split('|');
            for (int i = 0; i < a.Length; ++i)
            {
                a[i] = a[i].Trim();
            }
            return a;
        }

        public static Field ParseField(string name, string value)
        {
            Field f = new Field();
            f.name = name;
            if (value.StartsWith("[") && value.EndsWith("]"))
            {
                f.values = new List<string>();
                string inner = value.Substring(1, value.Length - 2).Trim();
                if (inner.Length > 0)
                {
                    foreach (string v in inner.Split(';'))
                    {
                        f.values.Add(v.Trim());
                    }
                }
            }
            else
            {
                f.value = value;
            }
            return f;
        }

        public static StatusItem ParseStatus(string[] a)
        {
            StatusItem s = new StatusItem();
            s.id = UInt32.Parse(a[0]);
            s.parent = UInt32.Parse(a[1]);
            s.name = a[2];
            s.value = a[3];
            s.ind = CheckIndication(a[4]);
            return s;
        }

        public static string CheckIndication(string ind)
        {
            return ((Indication)Enum.Parse(typeof(Indication), ind, true)).ToString();
        }

        public static string CheckDomain(string domain)
        {
            return ((Domain)Enum.Parse(typeof(Domain), domain, true)).ToString();
        }

        public static Data Load(string path)
        {
            Data d = new Data();
            Provider prov = null;
            string group = "";
            Record rec = null;
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                ++lineNo;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                int sp = line.IndexOfAny(new char[] { ' ', '\t' });
                string key = sp < 0 ? line : line.Substring(0, sp);
                string[] a = Args(sp < 0 ? "" : line.Substring(sp + 1));
                try
                {
                    switch (key)
                    {
                    case "pagesize":
                        d.pageSize = Int32.Parse(a[0]);
                        break;
                    case "status":
                        d.status.Add(ParseStatus(a));
                        break;
                    case "provider":
                        prov = new Provider();
                        prov.domain = CheckDomain(a[0]);
                        prov.name = a[1];
                        prov.mustRequestFields = a.Length > 2 && a[2] == "fields";
                        d.providers.Add(prov);
                        group = "";
                        rec = null;
                        break;
                    case "group":
                        group = a[0];
                        prov.groups.Add(group);
                        break;
                    case "record":
                    case "list":
                        rec = new Record();
                        rec.name = a[0];
                        rec.group = group;
                        rec.isList = key == "list";
                        prov.records.Add(rec);
                        break;
                    case "field":
                        rec.fields.Add(ParseField(a[0], a[1]));
                        break;
                    case "item":
                        rec.items.Add(a[0]);
                        break;
                    case "row":
                        Dictionary<string, string> row = new Dictionary<string, string>();
                        for (int i = 1; i < a.Length; ++i)
                        {
                            int eq = a[i].IndexOf('=');
                            row[a[i].Substring(0, eq).Trim()] = a[i].Substring(eq + 1).Trim();
                        }
                        rec.rowDates.Add(a[0]);
                        rec.rows.Add(row);
                        break;
                    default:
                        throw new FormatException("unknown keyword " + key);
                    }
                }
                catch (Exception e)
                {
                    throw new FormatException(path + " line " + lineNo + ": " + e.Message, e);
                }
            }
            return d;
        }

        public Provider FindProvider(string domain, string name)
        {
            return providers.Find(p => p.domain == domain && p.name == name);
        }

        public Record FindRecord(string domain, string provider, string record)
        {
            Provider p = FindProvider(domain, provider);
            return p == null ? null : p.records.Find(r => r.name == record);
        }
    }

    class Query
    {
        public string domain, provider, group, filter;

        public bool Matches(string domain, string provider, Record r)
        {
            return this.domain == domain && this.provider == provider && group == r.group
                && r.name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }

    class Client
    {
        static int s_next;
        public int number = Interlocked.Increment(ref s_next);
        public TcpClient tcp;
        StreamWriter m_writer;
        object m_writeLock = new object();
        // Guarded by Server.m_lock, as the data is.
        public List<Query> queries = new List<Query>();
        public List<string> subscriptions = new List<string>();

        public Client(TcpClient tcp)
        {
            this.tcp = tcp;
            m_writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false));
            m_writer.NewLine = "\n";
        }

        public void Send(params string[] fields)
        {
            Send(new List<string>(fields));
        }

        public void Send(List<string> fields)
        {
            try
            {
                lock (m_writeLock)
                {
                    m_writer.WriteLine(ProtoLine.Encode(fields));
                    m_writer.Flush();
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // The client's reader sees the closed connection and drops it.
            }
        }
    }

    class Server
    {
        Data m_data;
        TcpListener m_listener;
        object m_lock = new object();
        List<Client> m_clients = new List<Client>();

        static string Bool(bool b)
        {
            return b ? "1" : "0";
        }

        static bool YesNo(string s)
        {
            return s.Equals("yes", StringComparison.OrdinalIgnoreCase) || s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        static string SubscriptionKey(string domain, string provider, string record)
        {
            return domain + "\t" + provider + "\t" + record;
        }

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: MonitorServer.exe <data file> [port]");
                return 2;
            }
            string setting = Environment.GetEnvironmentVariable("MONITOR_SERVER_PORT");
            int port = args.Length > 1 ? Int32.Parse(args[1]) : String.IsNullOrEmpty(setting) ? 47800 : Int32.Parse(setting);
            Server server = new Server();
            server.m_data = Data.Load(args[0]);
            server.m_listener = new TcpListener(IPAddress.Loopback, port);
            server.m_listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)server.m_listener.LocalEndpoint).Port);
            Thread accept = new Thread(server.AcceptLoop);
            accept.IsBackground = true;
            accept.Start();
            server.CommandLoop();
            return 0;
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = m_listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Client c = new Client(tcp);
                lock (m_lock)
                {
                    m_clients.Add(c);
                }
                Thread t = new Thread(() => ClientLoop(c));
                t.IsBackground = true;
                t.Start();
            }
        }

        void ClientLoop(Client c)
        {
            StreamReader reader = new StreamReader(c.tcp.GetStream(), Encoding.UTF8);
            while (true)
            {
                string line;
                try
                {
                    line = reader.ReadLine();
                }
                catch (Exception)
                {
                    line = null;
                }
                if (line == null)
                {
                    break;
                }
                string[] f = ProtoLine.Decode(line);
                Console.WriteLine("client " + c.number + ": " + String.Join(" | ", f));
                try
                {
                    lock (m_lock)
                    {
                        Handle(c, f);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("client " + c.number + ": bad request: " + e.Message);
                }
            }
            lock (m_lock)
            {
                m_clients.Remove(c);
            }
            c.tcp.Close();
            Console.WriteLine("client " + c.number + " disconnected");
        }

        List<string> RecordImage(string domain, string provider, Record r, bool initial, List<Field> fields)
        {
            List<string> msg = new List<string> { "RECORD", domain, provider, r.group, r.name, Bool(initial) };
            foreach (Field f in fields)
            {
                msg.Add(f.name);
                if (f.values != null)
                {
                    msg.Add("A");
                    msg.Add(f.values.Count.ToString());
                    msg.AddRange(f.values);
                }
                else
                {
                    msg.Add("S");
                    msg.Add(f.value);
                }
            }
            return msg;
        }

        List<Field> AllFields(Record r)
        {
            List<Field> fields = new List<Field>(r.fields);
            if (r.rows.Count > 0)
            {
                fields.Add(new Field { name = "%DATE", values = new List<string>(r.rowDates) });
                List<string> names = new List<string>();
                foreach (Dictionary<string, string> row in r.rows)
                {
                    foreach (string n in row.Keys)
                    {
                        if (!names.Contains(n))
                        {
                            names.Add(n);
                        }
                    }
                }
                foreach (string n in names)
                {
                    Field f = new Field { name = n, values = new List<string>() };
                    foreach (Dictionary<string, string> row in r.rows)
                    {
                        f.values.Add(row.ContainsKey(n) ? row[n] : "");
                    }
                    fields.Add(f);
                }
            }
            return fields;
        }

        List<string> ListImage(string domain, string provider, Record r, bool initial, int from, int to)
        {
            List<string> msg = new List<string> { "LIST", domain, provider, r.group, r.name, Bool(initial), r.items.Count.ToString() };
            for (int i = from; i < to; ++i)
            {
                msg.Add(i.ToString());
                msg.Add(r.items[i]);
            }
            return msg;
        }

        void Handle(Client c, string[] f)
        {
            switch (f[0])
            {
            case "HELLO":
                foreach (StatusItem s in m_data.status)
                {
                    c.Send("STATUS", s.id.ToString(), s.parent.ToString(), s.name, s.value, s.ind, "1");
                }
                break;
            case "PROVIDERS":
                {
                    List<string> msg = new List<string> { "PROVIDERS", f[1] };
                    foreach (Provider p in m_data.providers)
                    {
                        if (p.domain == f[1])
                        {
                            msg.Add(p.name);
                            msg.Add(Bool(p.mustRequestFields));
                        }
                    }
                    c.Send(msg);
                }
                break;
            case "GROUPS":
                {
                    List<string> msg = new List<string> { "GROUPS", f[1], f[2] };
                    Provider p = m_data.FindProvider(f[1], f[2]);
                    if (p != null)
                    {
                        msg.AddRange(p.groups);
                    }
                    c.Send(msg);
                }
                break;
            case "RECORDS":
                {
                    Query q = new Query { domain = f[1], provider = f[2], group = f[3], filter = f[4] };
                    int start = Int32.Parse(f[5]);
                    List<string> matching = new List<string>();
                    Provider p = m_data.FindProvider(q.domain, q.provider);
                    if (p != null)
                    {
                        foreach (Record r in p.records)
                        {
                            if (q.Matches(q.domain, q.provider, r))
                            {
                                matching.Add(r.name);
                            }
                        }
                    }
                    if (start == 0)
                    {
                        c.queries.Add(q);
                    }
                    int count = Math.Max(0, Math.Min(m_data.pageSize, matching.Count - start));
                    bool more = start + count < matching.Count;
                    List<string> msg = new List<string> { "RECORDS", q.domain, q.provider, q.group, q.filter, Bool(more), start.ToString(), (start + count).ToString() };
                    if (count > 0)
                    {
                        msg.AddRange(matching.GetRange(start, count));
                    }
                    c.Send(msg);
                }
                break;
            case "CLOSE":
                c.queries.RemoveAll(q => q.domain == f[1] && q.provider == f[2] && q.group == f[3] && q.filter == f[4]);
                break;
            case "SUBSCRIBE":
                {
                    Record r = m_data.FindRecord(f[1], f[2], f[4]);
                    if (r == null)
                    {
                        Console.WriteLine("client " + c.number + ": no record " + f[4] + " of " + f[1] + " provider " + f[2]);
                        break;
                    }
                    c.subscriptions.Add(SubscriptionKey(f[1], f[2], f[4]));
                    c.Send(r.isList ? ListImage(f[1], f[2], r, true, 0, r.items.Count) : RecordImage(f[1], f[2], r, true, AllFields(r)));
                }
                break;
            case "UNSUBSCRIBE":
                c.subscriptions.Remove(SubscriptionKey(f[1], f[2], f[4]));
                break;
            case "CREATE":
                {
                    string domain = f[1], provider = f[2], group = f[3], name = f[4], field = f[5];
                    Provider p = m_data.FindProvider(domain, provider);
                    string error = "";
                    if (p == null)
                    {
                        error = "No provider " + provider + " in " + domain;
                    }
                    else if (group != "" && !p.groups.Contains(group))
                    {
                        error = "No group " + group + " in " + provider;
                    }
                    else if (p.records.Exists(r => r.name == name))
                    {
                        error = "Record " + name + " already exists";
                    }
                    else if (p.mustRequestFields && field == "")
                    {
                        error = "Provider " + provider + " needs a field name";
                    }
                    if (error == "")
                    {
                        Record r = new Record { name = name, group = group, isList = domain == "ListSubscription" };
                        if (field != "" && !r.isList)
                        {
                            r.fields.Add(new Field { name = field, value = "" });
                        }
                        p.records.Add(r);
                    }
                    c.Send("CREATED", domain, provider, group, name, Bool(error == ""), error);
                    if (error == "")
                    {
                        Record r = p.records[p.records.Count - 1];
                        foreach (Client other in m_clients)
                        {
                            foreach (Query q in other.queries)
                            {
                                if (q.Matches(domain, provider, r))
                                {
                                    other.Send("ADDREC", domain, provider, q.group, q.filter, name);
                                }
                            }
                        }
                    }
                }
                break;
            case "CREDENTIALS":
                Console.WriteLine("client " + c.number + ": credentials for " + f[1] + " " + f[2] + " (id " + f[3] + "): user name \"" + f[4] + "\", password \"" + f[5] + "\"");
                break;
            default:
                Console.WriteLine("client " + c.number + ": unknown request " + f[0]);
                break;
            }
        }

        void SendAll(params string[] fields)
        {
            foreach (Client c in m_clients)
            {
                c.Send(fields);
            }
        }

        void CommandLoop()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                int sp = line.IndexOf(' ');
                string key = sp < 0 ? line : line.Substring(0, sp);
                string[] a = Data.Args(sp < 0 ? "" : line.Substring(sp + 1));
                if (key == "quit")
                {
                    break;
                }
                try
                {
                    lock (m_lock)
                    {
                        Command(key, a);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("bad command: " + e.Message + " (see the top of MonitorServer.cs)");
                }
            }
            if (line == null)
            {
                // No more commands: keep serving until killed.
                Thread.Sleep(Timeout.Infinite);
            }
            m_listener.Stop();
            lock (m_lock)
            {
                foreach (Client c in m_clients)
                {
                    c.tcp.Client.Shutdown(SocketShutdown.Both);
                    c.tcp.Close();
                }
            }
            Console.WriteLine("server stopped");
        }

        void Command(string key, string[] a)
        {
            switch (key)
            {
            case "status":
                {
                    StatusItem s = Data.ParseStatus(a);
                    int idx = m_data.status.FindIndex(x => x.id == s.id);
                    if (idx >= 0)
                    {
                        m_data.status[idx] = s;
                    }
                    else
                    {
                        m_data.status.Add(s);
                    }
                    SendAll("STATUS", s.id.ToString(), s.parent.ToString(), s.name, s.value, s.ind, "0");
                }
                break;
            case "delstatus":
                m_data.status.RemoveAll(x => x.id == UInt32.Parse(a[0]));
                SendAll("STATUSDEL", UInt32.Parse(a[0]).ToString());
                break;
            case "notify":
                SendAll("NOTIFY", UInt32.Parse(a[0]).ToString(), a[1], a[2], Data.CheckIndication(a[3]), Bool(YesNo(a[4])), Bool(YesNo(a[5])),
                    DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
                break;
            case "credreq":
                SendAll("CREDREQ", a[0], a[1], a[2], Bool(YesNo(a[3])), a.Length > 4 ? a[4] : "");
                break;
            case "show":
                SendAll("SHOWMONITOR", Int32.Parse(a[0]).ToString());
                break;
            case "appwindow":
                SendAll("APPWINDOW", UInt64.Parse(a[0]).ToString());
                break;
            case "set":
                {
                    string domain = Data.CheckDomain(a[0]), provider = a[1];
                    Record r = m_data.FindRecord(domain, provider, a[2]);
                    if (r == null)
                    {
                        throw new ArgumentException("no record " + a[2] + " of " + domain + " provider " + provider);
                    }
                    List<string> msg;
                    if (r.isList)
                    {
                        int index = Int32.Parse(a[3]);
                        if (index == r.items.Count)
                        {
                            r.items.Add(a[4]);
                        }
                        else
                        {
                            r.items[index] = a[4];
                        }
                        msg = ListImage(domain, provider, r, false, index, index + 1);
                    }
                    else
                    {
                        Field f = Data.ParseField(a[3], a[4]);
                        int idx = r.fields.FindIndex(x => x.name == f.name);
                        if (idx >= 0)
                        {
                            r.fields[idx] = f;
                        }
                        else
                        {
                            r.fields.Add(f);
                        }
                        msg = RecordImage(domain, provider, r, false, AllFields(r));
                    }
                    string key2 = SubscriptionKey(domain, provider, r.name);
                    foreach (Client c in m_clients)
                    {
                        if (c.subscriptions.Contains(key2))
                        {
                            c.Send(msg);
                        }
                    }
                }
                break;
            case "drop":
                {
                    string domain = Data.CheckDomain(a[0]), provider = a[1];
                    Record r = m_data.FindRecord(domain, provider, a[2]);
                    if (r == null)
                    {
                        throw new ArgumentException("no record " + a[2] + " of " + domain + " provider " + provider);
                    }
                    m_data.FindProvider(domain, provider).records.Remove(r);
                    foreach (Client c in m_clients)
                    {
                        foreach (Query q in c.queries)
                        {
                            if (q.Matches(domain, provider, r))
                            {
                                c.Send("DROPREC", domain, provider, q.group, q.filter, r.name);
                            }
                        }
                    }
                }
                break;
            default:
                throw new ArgumentException("unknown command " + key);
            }
        }
    }
}
