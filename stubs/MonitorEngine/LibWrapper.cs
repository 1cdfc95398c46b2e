// Stand-in for the native monitoring engine's entry points (LibWrapper), through which
// MonitorClient creates, drives and frees the engine. Each entry point forwards to the
// MonitorEngine held by the MonCliUnman object; once an object has been stopped or freed (or for a
// null object) the requests do nothing and Connected is false.
using System;
using System.Runtime.InteropServices;

namespace MonitorClientLib
{
    internal static unsafe class LibWrapper
    {
        public static readonly char* szPRODUCT_NAME = (char*)Marshal.StringToHGlobalUni("Connect Monitor Client");
        public static readonly char* szPRODUCT_VERSION = (char*)Marshal.StringToHGlobalUni("1.0 (engine stand-in)");

        static MonitorEngine Engine(MonCliUnman* p)
        {
            if (p == null || p->hEngine == IntPtr.Zero)
            {
                return null;
            }
            return (MonitorEngine)GCHandle.FromIntPtr(p->hEngine).Target;
        }

        public static MonCliUnman* MonCliUnman_new(String instanceName, MonitorClient.ISink sink, bool logProto)
        {
            MonitorEngine engine = new MonitorEngine(instanceName, sink, logProto);
            MonCliUnman* p = (MonCliUnman*)Marshal.AllocHGlobal(sizeof(MonCliUnman));
            p->hEngine = GCHandle.ToIntPtr(GCHandle.Alloc(engine));
            p->szAppDataDirectory = (char*)Marshal.StringToHGlobalUni(engine.AppDataDirectory);
            p->szResHomeDirectory = (char*)Marshal.StringToHGlobalUni(engine.ResHomeDirectory);
            return p;
        }

        public static void MonCliUnman_start(MonCliUnman* p)
        {
            Engine(p)?.Start();
        }

        public static void MonCliUnman_stop(MonCliUnman* p)
        {
            Engine(p)?.Stop();
        }

        public static void MonCliUnman_delete(MonCliUnman* p)
        {
            MonitorEngine engine = Engine(p);
            if (engine != null)
            {
                engine.Stop();
                GCHandle.FromIntPtr(p->hEngine).Free();
                Marshal.FreeHGlobal((IntPtr)p->szAppDataDirectory);
                Marshal.FreeHGlobal((IntPtr)p->szResHomeDirectory);
                p->hEngine = IntPtr.Zero;
                Marshal.FreeHGlobal((IntPtr)p);
            }
        }

        public static bool MonCliUnman_isConnected(MonCliUnman* p)
        {
            MonitorEngine engine = Engine(p);
            return engine != null && engine.Connected;
        }

        public static char* MonCliUnman_getAppDataDirectory(MonCliUnman* p)
        {
            return p == null ? null : p->szAppDataDirectory;
        }

        public static char* MonCliUnman_getResHomeDirectory(MonCliUnman* p)
        {
            return p == null ? null : p->szResHomeDirectory;
        }

        public static void MonCliUnman_setViewSink(MonCliUnman* p, MonitorClient.ISinkView sinkView)
        {
            MonitorEngine engine = Engine(p);
            if (engine != null)
            {
                engine.ViewSink = sinkView;
            }
        }

        public static void MonCliUnman_requestProviders(MonCliUnman* p, Domain domain)
        {
            Engine(p)?.Send("PROVIDERS", domain.ToString());
        }

        public static void MonCliUnman_requestGroups(MonCliUnman* p, Domain domain, String provider)
        {
            Engine(p)?.Send("GROUPS", domain.ToString(), provider);
        }

        public static void MonCliUnman_requestRecords(MonCliUnman* p, Domain domain, String provider, String group, String filter, uint startPosition)
        {
            Engine(p)?.Send("RECORDS", domain.ToString(), provider, group, filter, startPosition.ToString());
        }

        public static void MonCliUnman_closeRecordRequest(MonCliUnman* p, Domain domain, String provider, String group, String filter)
        {
            Engine(p)?.Send("CLOSE", domain.ToString(), provider, group, filter);
        }

        public static void MonCliUnman_subscribeRecord(MonCliUnman* p, Domain domain, String provider, String group, String record, bool subscribe)
        {
            Engine(p)?.Send(subscribe ? "SUBSCRIBE" : "UNSUBSCRIBE", domain.ToString(), provider, group, record);
        }

        public static void MonCliUnman_createRecord(MonCliUnman* p, Domain domain, String provider, String group, String record, String field)
        {
            Engine(p)?.Send("CREATE", domain.ToString(), provider, group, record, field);
        }

        public static void MonCliUnman_credentialResponse(MonCliUnman* p, String provclass, String provider, String id, String username, String password)
        {
            Engine(p)?.Send("CREDENTIALS", provclass, provider, id, username, password);
        }
    }
}
