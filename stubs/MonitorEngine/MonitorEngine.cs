// Stand-in for the native monitoring engine behind LibWrapper/MonCliUnman. The real engine talks
// to the server's named instance; this one connects over TCP to the stand-in server
// (stubs/MonitorServer) on this machine, 127.0.0.1, at the port in the environment variable
// MONITOR_SERVER_PORT (default 47800). It sends each request as a line (ProtoLine.cs) and, on its
// own reader thread as the real engine does, turns each line the server sends into a call on
// MonitorClient.ISink or ISinkView. When the server closes the connection, Connected becomes
// false and ISink.OnDisconnected is called.
//
// Settings (environment variables):
//   MONITOR_SERVER_PORT   the server's TCP port (default 47800)
//   MONITOR_APPDATA_DIR   the per-user data folder GetAppDataDirectory reports (default: the
//                         user's application-data folder + /Connect/<instance name>; created)
//   MONITOR_RESHOME_DIR   the installation's resource folder GetResHomeDirectory reports
//                         (default: the folder holding MonitorClientLib.dll)
// With logProto every line sent and received is written to standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MonitorClientLib
{
    internal class MonitorEngine
    {
        public const int DefaultPort = 47800;

        String m_instanceName;
        MonitorClient.ISink m_sink;
        volatile MonitorClient.ISinkView m_viewSink;
        bool m_logProto;
        TcpClient m_tcp;
        StreamWriter m_writer;
        object m_writeLock = new object();
        Thread m_reader;
        volatile bool m_connected;
        volatile bool m_stopping;

        public MonitorEngine(String instanceName, MonitorClient.ISink sink, bool logProto)
        {
            m_instanceName = instanceName;
            m_sink = sink;
            m_logProto = logProto;

            AppDataDirectory = Environment.GetEnvironmentVariable("MONITOR_APPDATA_DIR");
            if (String.IsNullOrEmpty(AppDataDirectory))
            {
                AppDataDirectory = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Connect"), instanceName);
            }
            Directory.CreateDirectory(AppDataDirectory);

            ResHomeDirectory = Environment.GetEnvironmentVariable("MONITOR_RESHOME_DIR");
            if (String.IsNullOrEmpty(ResHomeDirectory))
            {
                ResHomeDirectory = Path.GetDirectoryName(typeof(MonitorEngine).Assembly.Location);
            }
        }

        public String AppDataDirectory { get; private set; }
        public String ResHomeDirectory { get; private set; }
        public bool Connected { get { return m_connected; } }
        public MonitorClient.ISinkView ViewSink { set { m_viewSink = value; } }

        public static int Port
        {
            get
            {
                String setting = Environment.GetEnvironmentVariable("MONITOR_SERVER_PORT");
                return String.IsNullOrEmpty(setting) ? DefaultPort : Int32.Parse(setting, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Connects, introduces the instance name and starts the reader thread. When the server
        /// can't be reached, Connected stays false.
        /// </summary>
        public void Start()
        {
            if (m_tcp != null)
            {
                return;
            }
            try
            {
                m_tcp = new TcpClient();
                m_tcp.Connect(IPAddress.Loopback, Port);
            }
            catch (SocketException e)
            {
                Console.Error.WriteLine("MonitorClientLib: cannot connect to the monitor server at 127.0.0.1:" + Port + ": " + e.Message);
                return;
            }
            NetworkStream stream = m_tcp.GetStream();
            m_writer = new StreamWriter(stream, new UTF8Encoding(false));
            m_writer.NewLine = "\n";
            m_connected = true;
            Send("HELLO", m_instanceName);

            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            m_reader = new Thread(() => ReadLoop(reader));
            m_reader.IsBackground = true;
            m_reader.Name = "MonitorEngine reader";
            m_reader.Start();
        }

        public void Stop()
        {
            m_stopping = true;
            m_connected = false;
            if (m_tcp != null)
            {
                m_tcp.Close();
            }
            if (m_reader != null && m_reader != Thread.CurrentThread)
            {
                m_reader.Join(5000);
            }
        }

        public void Send(params String[] fields)
        {
            if (!m_connected)
            {
                return;
            }
            String line = ProtoLine.Encode(fields);
            if (m_logProto)
            {
                Console.Error.WriteLine("MonitorClientLib > " + line);
            }
            try
            {
                lock (m_writeLock)
                {
                    m_writer.WriteLine(line);
                    m_writer.Flush();
                }
            }
            catch (IOException)
            {
                // The reader thread sees the closed connection and reports it.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        void ReadLoop(StreamReader reader)
        {
            while (true)
            {
                String line;
                try
                {
                    line = reader.ReadLine();
                }
                catch (IOException)
                {
                    line = null;
                }
                catch (ObjectDisposedException)
                {
                    line = null;
                }
                if (line == null)
                {
                    break;
                }
                if (m_logProto)
                {
                    Console.Error.WriteLine("MonitorClientLib < " + line);
                }
                Dispatch(ProtoLine.Decode(line));
            }
            m_connected = false;
            if (!m_stopping)
            {
                m_sink.OnDisconnected();
            }
        }

        static Domain ToDomain(String s)
        {
            return (Domain)Enum.Parse(typeof(Domain), s);
        }

        static Indication ToIndication(String s)
        {
            return (Indication)Enum.Parse(typeof(Indication), s);
        }

        static bool ToBool(String s)
        {
            return s == "1";
        }

        static uint ToUInt(String s)
        {
            return UInt32.Parse(s, CultureInfo.InvariantCulture);
        }

        static List<String> Rest(String[] f, int from)
        {
            List<String> list = new List<String>();
            for (int i = from; i < f.Length; ++i)
            {
                list.Add(f[i]);
            }
            return list;
        }

        /// <summary>
        /// Turns one server message into the sink call it stands for. View messages are dropped
        /// while no view sink is set.
        /// </summary>
        void Dispatch(String[] f)
        {
            MonitorClient.ISinkView view = m_viewSink;
            switch (f[0])
            {
            case "STATUS":
                m_sink.OnStatus(ToUInt(f[1]), ToUInt(f[2]), f[3], f[4], ToIndication(f[5]), ToBool(f[6]));
                break;
            case "STATUSDEL":
                m_sink.OnStatusDelete(ToUInt(f[1]));
                break;
            case "NOTIFY":
                m_sink.OnNotify(ToUInt(f[1]), f[2], f[3], ToIndication(f[4]), ToBool(f[5]), ToBool(f[6]),
                    DateTime.Parse(f[7], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));
                break;
            case "SHOWMONITOR":
                m_sink.OnShowMonitor(Int32.Parse(f[1], CultureInfo.InvariantCulture));
                break;
            case "APPWINDOW":
                m_sink.OnAppWindow(UInt64.Parse(f[1], CultureInfo.InvariantCulture));
                break;
            case "CREDREQ":
                m_sink.OnCredentialRequest(f[1], f[2], f[3], ToBool(f[4]), f[5]);
                break;
            case "PROVIDERS":
                if (view != null)
                {
                    List<ProvInfo> providers = new List<ProvInfo>();
                    for (int i = 2; i + 1 < f.Length; i += 2)
                    {
                        providers.Add(new ProvInfo(f[i], ToBool(f[i + 1])));
                    }
                    view.OnProviders(ToDomain(f[1]), providers);
                }
                break;
            case "GROUPS":
                if (view != null)
                {
                    view.OnGroups(ToDomain(f[1]), f[2], Rest(f, 3));
                }
                break;
            case "RECORDS":
                if (view != null)
                {
                    view.OnRecords(ToDomain(f[1]), f[2], f[3], f[4], ToBool(f[5]), ToUInt(f[6]), ToUInt(f[7]), Rest(f, 8));
                }
                break;
            case "ADDREC":
                if (view != null)
                {
                    view.OnAddRecord(ToDomain(f[1]), f[2], f[3], f[4], f[5]);
                }
                break;
            case "DROPREC":
                if (view != null)
                {
                    view.OnDropRecord(ToDomain(f[1]), f[2], f[3], f[4], f[5]);
                }
                break;
            case "RECORD":
                if (view != null)
                {
                    // Fields follow as: name, "S", value  or  name, "A", count, value1 ... valueN
                    List<FieldValue> fields = new List<FieldValue>();
                    int i = 6;
                    while (i + 2 < f.Length)
                    {
                        if (f[i + 1] == "A")
                        {
                            int count = Int32.Parse(f[i + 2], CultureInfo.InvariantCulture);
                            fields.Add(new FieldValue(f[i], Rest(f, i + 3).GetRange(0, count)));
                            i += 3 + count;
                        }
                        else
                        {
                            fields.Add(new FieldValue(f[i], f[i + 2]));
                            i += 3;
                        }
                    }
                    view.OnRecordUpdate(ToDomain(f[1]), f[2], f[3], f[4], ToBool(f[5]), fields);
                }
                break;
            case "LIST":
                if (view != null)
                {
                    // Items follow as index, value pairs.
                    Dictionary<int, String> items = new Dictionary<int, String>();
                    for (int i = 7; i + 1 < f.Length; i += 2)
                    {
                        items[Int32.Parse(f[i], CultureInfo.InvariantCulture)] = f[i + 1];
                    }
                    view.OnListUpdate(ToDomain(f[1]), f[2], f[3], f[4], ToBool(f[5]), Int32.Parse(f[6], CultureInfo.InvariantCulture), items);
                }
                break;
            case "CREATED":
                if (view != null)
                {
                    view.OnCreateRecordResponse(ToDomain(f[1]), f[2], f[3], f[4], ToBool(f[5]), f[6]);
                }
                break;
            default:
                Console.Error.WriteLine("MonitorClientLib: unknown message from the server: " + f[0]);
                break;
            }
        }
    }
}
