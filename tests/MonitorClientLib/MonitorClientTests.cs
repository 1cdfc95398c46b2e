/*
 * Starts the monitor server program as a child mono process on a data file, connects a
 * MonitorClient to it, and checks what the client's two sinks receive. Both sinks write each
 * callback as one line of text into a single queue, and the server's standard output is queued
 * line by line as well. Tests wait on either queue for a line with a given prefix. Lines typed
 * into the server's standard input make it push status, notification, credential and record
 * updates, so each test drives both the client and the server.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using MonitorClientLib;
using Xunit;

namespace Tests.MonitorClientLib
{
    /// <summary>
    /// Drives MonitorClient against the stand-in server (stubs/MonitorServer), started as a child
    /// process on a free port with monitor-data.txt. Every sink call is recorded as a line of text.
    /// </summary>
    public class MonitorClientTests : IDisposable
    {
        /// <summary>
        /// CallerFilePath is filled in at compile time, so the server and data file are found
        /// relative to the source tree, not the output folder.
        /// </summary>
        static string Here([CallerFilePath] string path = "") => Path.GetDirectoryName(path);

        readonly Process m_server;
        readonly BlockingCollection<string> m_serverOut = new BlockingCollection<string>();
        /// <summary>
        /// Both sinks add to this one queue, so status and view callbacks keep a single arrival
        /// order.
        /// </summary>
        readonly BlockingCollection<string> m_calls = new BlockingCollection<string>();
        readonly MonitorClient m_client;

        class Sink : MonitorClient.ISink
        {
            public BlockingCollection<string> calls;
            public override void OnStatus(uint id, uint idParent, string name, string value, Indication ind, bool initialImage) => calls.Add($"status {id} {idParent} {name} {value} {ind} {initialImage}");
            public override void OnStatusDelete(uint id) => calls.Add($"delete {id}");
            /// <summary>
            /// The timestamp is left out of the line, so assertions do not depend on the clock.
            /// </summary>
            public override void OnNotify(uint id, string title, string message, Indication ind, bool show, bool history, DateTime datetime) => calls.Add($"notify {id} {title} {message} {ind} {show} {history}");
            public override void OnShowMonitor(int tab) => calls.Add($"show {tab}");
            public override void OnAppWindow(ulong hwnd) => calls.Add($"appwindow {hwnd}");
            public override void OnCredentialRequest(string provclass, string provider, string id, bool passwordOnly, string existingUsername) => calls.Add($"credreq {provclass} {provider} {id} {passwordOnly} {existingUsername}");
            public override void OnDisconnected() => calls.Add("disconnected");
        }

        class ViewSink : MonitorClient.ISinkView
        {
            public BlockingCollection<string> calls;
            public override void OnProviders(Domain domain, List<ProvInfo> providers) => calls.Add($"providers {domain} " + string.Join(",", providers.Select(p => p.Name + ":" + p.MustRequestFields)));
            public override void OnGroups(Domain domain, string provider, List<string> groups) => calls.Add($"groups {domain} {provider} " + string.Join(",", groups));
            /// <summary>
            /// The domain is left out here; group and filter are bracketed so an empty default
            /// group still shows as [].
            /// </summary>
            public override void OnRecords(Domain domain, string provider, string group, string filter, bool more, uint start, uint cont, List<string> records) => calls.Add($"records {provider} [{group}] [{filter}] {more} {start} {cont} " + string.Join(",", records));
            public override void OnAddRecord(Domain domain, string provider, string group, string filter, string record) => calls.Add($"add {provider} [{group}] [{filter}] {record}");
            public override void OnDropRecord(Domain domain, string provider, string group, string filter, string record) => calls.Add($"drop {record}");
            /// <summary>
            /// A field with a Values list prints as [a;b;c], any other as its single Value, for
            /// example BID=1.5,LAST=[1.1;1.2;1.3].
            /// </summary>
            public override void OnRecordUpdate(Domain domain, string provider, string group, string record, bool initial, List<FieldValue> fields) => calls.Add($"record {record} {initial} " + string.Join(",", fields.Select(f => f.Name + "=" + (f.Values != null ? "[" + string.Join(";", f.Values) + "]" : f.Value))));
            public override void OnListUpdate(Domain domain, string provider, string group, string record, bool initial, int total, Dictionary<int, string> items) => calls.Add($"list {record} {initial} {total} " + string.Join(",", items.Select(i => i.Key + "=" + i.Value)));
            public override void OnCreateRecordResponse(Domain domain, string provider, string group, string record, bool ok, string error) => calls.Add($"created {record} {ok} {error}");
        }

        public MonitorClientTests()
        {
            string exe = Path.Combine(Here(), "..", "..", "stubs", "MonitorServer", "bin", "Debug", "MonitorServer.exe");
            // The port argument is 0; the port actually used is taken from the server's "listening
            // on" line.
            ProcessStartInfo psi = new ProcessStartInfo("mono", $"\"{exe}\" \"{Path.Combine(Here(), "monitor-data.txt")}\" 0")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
            };
            m_server = Process.Start(psi);
            m_server.OutputDataReceived += (s, e) => { if (e.Data != null) m_serverOut.Add(e.Data); };
            // The handler is attached before reading starts, so early output such as the listening
            // line is not missed.
            m_server.BeginOutputReadLine();
            string port = ServerPrints("listening on 127.0.0.1:").Split(':')[1];

            // The port and an app-data folder under the temp directory go through process-wide
            // environment variables, set before the client is created.
            Environment.SetEnvironmentVariable("MONITOR_SERVER_PORT", port);
            Environment.SetEnvironmentVariable("MONITOR_APPDATA_DIR", Path.Combine(Path.GetTempPath(), "MonitorClientTests"));
            m_client = new MonitorClient("TestInstance", new Sink { calls = m_calls }, false);
            m_client.SetViewSink(new ViewSink { calls = m_calls });
        }

        public void Dispose()
        {
            m_client.Dispose();
            // The quit test ends the server itself, and Kill on an exited process throws, so the
            // server is killed only while it is still running.
            if (!m_server.HasExited)
            {
                m_server.Kill();
            }
        }

        /// <summary>
        /// Waits up to 10 seconds for each line and throws, naming the prefix, on a timeout. Lines
        /// that do not match are discarded, so a test must ask for lines in the order they arrive.
        /// Each new line restarts the wait.
        /// </summary>
        static string Next(BlockingCollection<string> from, string prefix)
        {
            string line;
            while (from.TryTake(out line, 10000))
            {
                if (line.StartsWith(prefix))
                {
                    return line;
                }
            }
            throw new TimeoutException("nothing starting with: " + prefix);
        }

        string Call(string prefix) => Next(m_calls, prefix);
        string ServerPrints(string prefix) => Next(m_serverOut, prefix);

        void Type(string command)
        {
            m_server.StandardInput.WriteLine(command);
            // Flushing sends the command at once instead of leaving it in the buffer.
            m_server.StandardInput.Flush();
        }

        [Fact]
        public void StartConnectsAndStatusNotificationAndCredentialsFlow()
        {
            m_client.Start();
            // Start has connected by the time it returns. The statuses received first carry
            // initialImage True.
            Assert.True(m_client.Connected);
            // The trailing space keeps "status 1 " from matching status 10 or above.
            Assert.Equal("status 1 0 Server Running OK True", Call("status 1 "));
            Assert.Equal("status 2 1 Feed A Slow Warning True", Call("status 2 "));

            // Typed fields are separated by " | "; this update arrives with initialImage False,
            // and yes/no become True/False.
            Type("status 2 | 1 | Feed A | Stopped | Alarm");
            Assert.Equal("status 2 1 Feed A Stopped Alarm False", Call("status"));
            Type("notify 2 | Feed A | Feed A stopped | Alarm | yes | no");
            Assert.Equal("notify 2 Feed A Feed A stopped Alarm True False", Call("notify"));

            Type("credreq RFA | FEEDA | 7 | no | bob");
            Assert.Equal("credreq RFA FEEDA 7 False bob", Call("credreq"));
            // The reply reaches the server, which prints the user name and password it received
            // from client 1.
            m_client.CredentialResponse("RFA", "FEEDA", "7", "bob", "secret");
            Assert.Contains("user name \"bob\", password \"secret\"", ServerPrints("client 1: credentials for RFA FEEDA (id 7)"));
        }

        [Fact]
        public void RecordViewRequestsAnswerFromTheDataFile()
        {
            m_client.Start();
            m_client.RequestProviders(Domain.Subscription);
            Assert.Equal("providers Subscription FEEDA:False,FEEDB:True", Call("providers"));
            m_client.RequestGroups(Domain.Subscription, "FEEDA");
            Assert.Equal("groups Subscription FEEDA G1", Call("groups"));

            // Three records in the default group, two a page: the second page comes from the continuation position.
            m_client.RequestRecords(Domain.Subscription, "FEEDA", "", "r", 0);
            // Two records a page: the first page reports more True and continuation 2, and asking
            // from 2 gives R3 with more False and continuation 3.
            Assert.Equal("records FEEDA [] [r] True 0 2 R1,R2", Call("records"));
            m_client.RequestRecords(Domain.Subscription, "FEEDA", "", "r", 2);
            Assert.Equal("records FEEDA [] [r] False 2 3 R3", Call("records"));

            m_client.SubscribeRecord(Domain.Subscription, "FEEDA", "", "R1", true);
            // The initial image comes first. A server-side set of BID then sends an update with
            // initial False that still carries the unchanged LAST list.
            Assert.Equal("record R1 True BID=1.5,LAST=[1.1;1.2;1.3]", Call("record"));
            Type("set Subscription | FEEDA | R1 | BID | 1.75");
            Assert.Equal("record R1 False BID=1.75,LAST=[1.1;1.2;1.3]", Call("record"));
            m_client.SubscribeRecord(Domain.ListSubscription, "FEEDA", "", "CHAIN", true);
            Assert.Equal("list CHAIN True 2 0=first,1=second", Call("list"));

            m_client.CreateRecord(Domain.Subscription, "FEEDA", "", "R4", "");
            // A successful create has an empty error, and the record is also added to the view
            // opened above with filter r.
            Assert.Equal("created R4 True ", Call("created"));
            Assert.Equal("add FEEDA [] [r] R4", Call("add"));
            m_client.CreateRecord(Domain.Subscription, "FEEDA", "", "R4", "");
            Assert.Equal("created R4 False Record R4 already exists", Call("created"));
        }

        [Fact]
        public void ServerClosingGivesOnDisconnected()
        {
            m_client.Start();
            // Waiting for the first status makes sure the connection is up before the server is
            // told to quit.
            Call("status");
            Type("quit");
            Call("disconnected");
            Assert.False(m_client.Connected);
        }
    }
}
