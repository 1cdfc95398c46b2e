/*
 * Drives the monitor UI in this process by reading its private fields and calling its private
 * handlers through reflection, against a server child process whose standard input takes typed
 * commands and whose output lines are queued for the asserts. The constructor clears the options
 * registry key and starts the server on port 0. It reads the chosen port from the server's
 * "listening on" line and publishes the port and a fresh app-data directory through environment
 * variables; Dispose kills the server and removes both. Each test hands its job to OnUiThread,
 * opens the form with Open, then alternates Type with PumpUntil, which pumps the message loop
 * until a condition holds. OnDialog arms a timer before the call that shows a modal dialog, so
 * that the dialog can be filled in from inside its own loop.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ConnectMonitor;
using Microsoft.Win32;
using Xunit;

namespace Tests.ConnectMonitor
{
    /// <summary>
    /// The monitor's jobs, each driven through MonitorForm (and its RecViewCtl) in this process, or
    /// through ConnectMonitor.exe started as Program.cs starts it, against the stand-in server
    /// (stubs/MonitorServer) run as a child process on a free port with monitor-data.txt. Typed
    /// server commands stand for what the server sends; what it prints is what reached it.
    /// </summary>
    [Collection("Registry")]
    public class MonitorFormTests : IDisposable
    {
        /// <summary>
        /// Registry key under the current user where the monitor keeps its options. Deleting the
        /// whole subtree before and after each test makes every run start from defaults, so the
        /// options saved by the options test cannot reach other tests.
        /// </summary>
        const string ConfigKey = @"Software\IxviLin Ltd\CALVIZO Connect\ConnectMonitor";
        /// <summary>
        /// CallerFilePath is filled in at compile time with this source file's path, so Here() is
        /// the test source directory and all paths are resolved from the source tree rather than
        /// from the working directory.
        /// </summary>
        static string Here([CallerFilePath] string path = "") => Path.GetDirectoryName(path);
        /// <summary>
        /// Build output folder of the monitor; StartExe runs ConnectMonitor.exe from here as a
        /// separate process.
        /// </summary>
        static readonly string MonitorBin = Path.Combine(Here(), "..", "..", "ConnectMonitor", "bin", "Debug");

        readonly Process m_server;
        /// <summary>
        /// Server output lines in arrival order. They are added by the OutputDataReceived handler
        /// on another thread and taken by ServerPrints and the credential test; any line taken
        /// while looking for another is gone for good.
        /// </summary>
        readonly BlockingCollection<string> m_serverOut = new BlockingCollection<string>();
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own directory under
        /// the temp folder.
        /// </summary>
        readonly string m_appData = Path.Combine(Path.GetTempPath(), "ConnectMonitorTests-" + Guid.NewGuid());
        /// <summary>
        /// Set by Open; OnUiThread's finally block exits it if the job left it alive.
        /// </summary>
        MonitorForm m_form;

        public MonitorFormTests()
        {
            // The false argument means no exception is thrown when the key is absent.
            Registry.CurrentUser.DeleteSubKeyTree(ConfigKey, false);

            string exe = Path.Combine(Here(), "..", "..", "stubs", "MonitorServer", "bin", "Debug", "MonitorServer.exe");
            // Port argument 0 lets the server take any free port and report it. Standard input is
            // redirected for Type, and standard output for the line queue.
            m_server = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" \"{Path.Combine(Here(), "monitor-data.txt")}\" 0")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
            });
            // A null Data marks the end of the stream, so only real lines are queued.
            m_server.OutputDataReceived += (s, e) => { if (e.Data != null) m_serverOut.Add(e.Data); };
            m_server.BeginOutputReadLine();
            Environment.SetEnvironmentVariable("MONITOR_SERVER_PORT", ServerPrints("listening on 127.0.0.1:").Split(':')[1]);
            Environment.SetEnvironmentVariable("MONITOR_APPDATA_DIR", m_appData);
        }

        public void Dispose()
        {
            // Only a server that is still running is killed; the exit test may already have made
            // it quit.
            if (!m_server.HasExited)
            {
                m_server.Kill();
            }
            // Removes whatever options the test saved, as the constructor does.
            Registry.CurrentUser.DeleteSubKeyTree(ConfigKey, false);
            if (Directory.Exists(m_appData))
            {
                Directory.Delete(m_appData, true);
            }
        }

        // --- helpers ---

        /// <summary>
        /// Runs a job on a thread of its own and ends the monitor there: MonitorForm's Exit calls
        /// Application.Exit, which under Mono leaves a quit pending on its thread that would end
        /// the next modal dialog shown on that thread at once.
        /// </summary>
        void OnUiThread(Action job)
        {
            // Written on the job thread and read only after Join has returned, so the test thread
            // sees the value the job stored.
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    job();
                }
                catch (Exception e)
                {
                    failure = e;
                }
                finally
                {
                    // Runs after a failed job too, so no form outlives its test. It is skipped
                    // when the job has already disposed the form, as the exit test does.
                    if (m_form != null && !m_form.IsDisposed)
                    {
                        Call(m_form, "Exit");
                    }
                }
            });
            // Windows Forms expects its UI thread to be a single-threaded apartment, which modal
            // dialogs and the tray icon depend on.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // A hung job fails the test after 90 seconds instead of blocking the whole run.
            Assert.True(thread.Join(90000), "the job did not end");
            if (failure != null)
            {
                // Rethrows the job's exception on the test thread with its original stack trace,
                // so xUnit reports the real assertion failure.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        MonitorForm Open(int openTab)
        {
            // The tab index selects the tab shown at start: 0 shows the Status tab, and the tests
            // that pass -1 expect the form to stay hidden.
            m_form = new MonitorForm("Test", openTab);
            TreeView tree = Get<TreeView>(m_form, "m_statusTree");
            // Returns only once a status batch holding a Licence node has reached the tree, so
            // every test starts from a populated tree.
            PumpUntil(() => Node(tree, "Licence") != null);
            return m_form;
        }

        void Type(string command)
        {
            // One command per line; Flush sends it at once instead of when the buffer fills.
            m_server.StandardInput.WriteLine(command);
            m_server.StandardInput.Flush();
        }

        string ServerPrints(string part)
        {
            string line;
            // Each TryTake waits up to 15 seconds for the next line, so the total wait grows as
            // long as lines keep coming. Lines that do not match are dropped, and the whole
            // matching line is returned.
            while (m_serverOut.TryTake(out line, 15000))
            {
                if (line.Contains(part))
                {
                    return line;
                }
            }
            throw new TimeoutException("the server printed nothing with: " + part);
        }

        static void PumpUntil(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Application.DoEvents handles the messages queued for the calling thread, so this has
            // to run on the form's thread for posted updates, timers and invokes to be processed.
            // The short sleep keeps the loop from spinning, and the assert limits the whole wait
            // to 15 seconds.
            while (!done())
            {
                Assert.True(sw.ElapsedMilliseconds < 15000, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs act on the first open form of type T once it shows (inside its modal loop).
        /// </summary>
        static void OnDialog<T>(Action<T> act, Func<T, bool> which = null) where T : Form
        {
            // A Windows Forms timer ticks on the thread's message loop, including a modal dialog's
            // nested loop. It must therefore be armed before the call that shows the dialog, since
            // that call blocks until the dialog closes. It checks every 100 ms.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only visible forms count; which lets a caller pick one among forms of the same
                // type, such as a message box by its caption.
                T dlg = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (dlg != null)
                {
                    // The timer is stopped and disposed before act runs, so act runs only once
                    // even when it pumps messages itself.
                    timer.Stop();
                    timer.Dispose();
                    act(dlg);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Looks up public and non-public instance fields by name on the runtime type and casts the
        /// value to T.
        /// </summary>
        static T Get<T>(object o, string field) =>
            (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);

        static object Call(object o, string method, params object[] args)
        {
            try
            {
                // Only non-public instance methods are looked up. Reflection wraps anything the
                // method throws in a TargetInvocationException.
                return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the inner exception with its own stack, so assertion failures inside
                // handlers keep their type.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Calls an event handler as the event itself would, with a null sender and empty
        /// arguments.
        /// </summary>
        static void Click(object o, string handler) => Call(o, handler, null, EventArgs.Empty);

        /// <summary>
        /// Matches on a prefix because node text reads "name: value". For example, "Feed FEED2"
        /// finds "Feed FEED2: Stopped"; in depth-first order, the first match wins.
        /// </summary>
        static TreeNode Node(TreeView tree, string name) => All(tree.Nodes).FirstOrDefault(n => n.Text.StartsWith(name));

        /// <summary>
        /// Flattens the tree in pre-order: each node, then all of its descendants, recursively.
        /// </summary>
        static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));

        /// <summary>
        /// A toast is found by its class name and a child control whose text equals the message
        /// exactly; the result is null once the toast has closed.
        /// </summary>
        static Form Toast(string message) =>
            Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "Toast" && f.Controls.Cast<Control>().Any(c => c.Text == message));

        /// <summary>
        /// The record viewer control that the form hosts, read afresh on each use.
        /// </summary>
        RecViewCtl RecView => Get<RecViewCtl>(m_form, "m_recViewContent");

        T View<T>(string field) => Get<T>(RecView, field);

        /// <summary>
        /// Each item's ToString text, which is what the list box shows.
        /// </summary>
        string[] Records() => View<ListBox>("m_lbRecords").Items.Cast<object>().Select(o => o.ToString()).ToArray();

        /// <summary>
        /// Finds the row by its first column and returns its second column. The result is null
        /// until the field has arrived, which the tests use as "not yet" inside PumpUntil.
        /// </summary>
        string FieldValue(string field)
        {
            ListViewItem item = View<ListView>("m_lcData").Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == field);
            return item == null ? null : item.SubItems[1].Text;
        }

        /// <summary>
        /// Runs the monitor under mono without the shell, so it inherits the environment variables
        /// set by the constructor and connects to the same server.
        /// </summary>
        Process StartExe(string args) =>
            Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(MonitorBin, "ConnectMonitor.exe")}\" {args}") { UseShellExecute = false });

        // --- job 1 ---

        [Fact]
        public void StatusTabShowsTheTreeFollowsStatusChangesAndFillsTheInfoPanel()
        {
            OnUiThread(() =>
            {
                Open(0);   // what /S asks for
                TreeView tree = Get<TreeView>(m_form, "m_statusTree");
                Assert.True(m_form.Visible);
                Assert.Equal(0, Get<TabControl>(m_form, "m_tabControl").SelectedIndex);
                Assert.Equal("Feed FEED2: Slow updates", Node(tree, "Feed FEED2").Text);
                Assert.Equal("Connect Server: Running", Node(tree, "Feed FEED2").Parent.Text);

                // Changes FEED2 to Stopped with the Alarm indication; the tree updates only once
                // the form has processed the queued change, hence the pump.
                Type("status 3 | 1 | Feed FEED2 | Stopped | Alarm");
                PumpUntil(() => Node(tree, "Feed FEED2").Text == "Feed FEED2: Stopped");
                // Alarm maps to icon index 2, the same mapping that Status.IndToIcon is tested for
                // in the rules tests.
                Assert.Equal(2, Node(tree, "Feed FEED2").ImageIndex);

                // Selecting a node fills the info panel and uncollapses it.
                tree.SelectedNode = Node(tree, "Feed FEED2");
                ListView info = Get<ListView>(m_form, "m_infoView");
                Assert.False(Get<SplitContainer>(m_form, "m_infoSplitter").Panel2Collapsed);
                Assert.Contains(info.Items.Cast<ListViewItem>(), i => i.Text == "Value" && i.SubItems[1].Text == "Stopped");
            });
        }

        // --- job 2 ---

        [Fact]
        public void NotificationShowsAToastAndAHistoryRowThatLeadsToItsNodeUntilSuppressed()
        {
            OnUiThread(() =>
            {
                Open(0);
                TreeView tree = Get<TreeView>(m_form, "m_statusTree");
                ListView events = Get<ListView>(m_form, "m_lvEventHistory");

                Type("notify 3 | FEED2 | Feed FEED2 stopped | Alarm | yes | yes");
                // A single notify must yield both the toast and one history row.
                PumpUntil(() => Toast("Feed FEED2 stopped") != null && events.Items.Count == 1);
                Assert.Equal("FEED2", events.Items[0].SubItems[1].Text);

                // Double-clicking the row selects its status node on the Status tab.
                tree.SelectedNode = Node(tree, "Licence");
                // The handler is called directly, so the row is made the focused item and the
                // Events tab is made current, as a real double-click would leave them.
                Get<TabControl>(m_form, "m_tabControl").SelectedIndex = 1;
                events.FocusedItem = events.Items[0];
                Click(m_form, "OnDoubleClickEvent");
                Assert.StartsWith("Feed FEED2", tree.SelectedNode.Text);
                Assert.Equal(0, Get<TabControl>(m_form, "m_tabControl").SelectedIndex);
                // Laid out while its tab was hidden, the tree still fills its panel.
                Assert.Equal(Get<SplitContainer>(m_form, "m_infoSplitter").Panel1.Size.Height - 1, tree.Height);

                // Suppressed on "Connect Server", its child FEED2 notifies no more; other nodes still do.
                tree.SelectedNode = Node(tree, "Connect Server");
                // Toggles suppression on the node that is currently selected.
                Click(m_form, "OnTreeSuppressNotifications");
                Type("notify 3 | FEED2 | Feed FEED2 stopped again | Alarm | yes | no");
                Type("notify 5 | Licence | Licence renewed | Info | yes | no");
                // The licence toast follows the suppressed notify, so once it shows, both commands
                // have been handled and the missing FEED2 toast means it was suppressed.
                PumpUntil(() => Toast("Licence renewed") != null);
                Assert.Null(Toast("Feed FEED2 stopped again"));
            });
        }

        [Fact]
        public void WaitNotificationStaysUntilTheServerEndsIt()
        {
            OnUiThread(() =>
            {
                Open(-1);
                // A Wait notification; the later notify with the same id and "no" in that position
                // is what closes it.
                Type("notify 4 | Session | Reconnecting | Wait | yes | no");
                PumpUntil(() => Toast("Reconnecting") != null);
                Stopwatch waited = Stopwatch.StartNew();
                PumpUntil(() => waited.ElapsedMilliseconds > 7000);   // past an ordinary toast's time
                Assert.NotNull(Toast("Reconnecting"));
                Type("notify 4 | Session | Reconnected | Wait | no | no");
                PumpUntil(() => Toast("Reconnecting") == null);
            });
        }

        // --- job 3 ---

        [Fact]
        public void OptionsChangeOnTopNotificationKindPositionAndCornerAndAreKept()
        {
            OnUiThread(() =>
            {
                Open(0);
                // Armed before the menu handler opens the options dialog modally; the settings are
                // then made inside that dialog's loop.
                OnDialog<OptionsForm>(dlg =>
                {
                    Get<CheckBox>(dlg, "m_cbAlwaysOnTop").Checked = true;
                    Get<CheckBox>(dlg, "m_cbPrimaryDisplay").Checked = true;
                    // The enum value serves as the item index, so the corner items are in enum
                    // order.
                    Get<ComboBox>(dlg, "m_cbCorner").SelectedIndex = (int)ToastManager.EToastCorner.TopLeft;
                    Click(dlg, "OnOK");
                });
                Click(m_form, "optionsToolStripMenuItem_Click");
                Type("notify 5 | Licence | Licence renewed | Info | yes | no");
                PumpUntil(() => Toast("Licence renewed") != null);
                // With TopLeft and the primary display chosen, the toast sits 4 pixels in from the
                // top-left corner of the primary screen's working area.
                Assert.Equal(Screen.PrimaryScreen.WorkingArea.Location + new System.Drawing.Size(4, 4), Toast("Licence renewed").Location);

                // Windows notifications: the tray balloon carries the message instead of a toast.
                OnDialog<OptionsForm>(dlg =>
                {
                    // Choosing Windows notifications turns toasts off; after the restart this
                    // reads back as m_fToastNotify being false.
                    Get<RadioButton>(dlg, "m_radWindowsNotif").Checked = true;
                    Get<CheckBox>(dlg, "m_cbPositionInApp").Checked = true;
                    Click(dlg, "OnOK");
                });
                Click(m_form, "optionsToolStripMenuItem_Click");
                Type("notify 5 | Licence | Licence expires | Warning | yes | no");
                NotifyIcon tray = Get<NotifyIcon>(m_form, "m_notifyIcon");
                // The message goes to the tray icon's balloon text instead of a toast.
                PumpUntil(() => tray.BalloonTipText == "Licence expires");
                Assert.Null(Toast("Licence expires"));
                // Mono draws the balloon only as a window of the UI thread.
                Form balloon = null;
                PumpUntil(() => (balloon = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "BalloonWindow")) != null);
                // InvokeRequired is false only when the balloon window belongs to this test's UI
                // thread.
                Assert.False(balloon.InvokeRequired);

                // The next start reads them back.
                Call(m_form, "Exit");
                // Exit disposes the form after saving; the new form reads the saved options from
                // the registry.
                Open(-1);
                Assert.True(Get<bool>(m_form, "m_fAlwaysOnTop"));
                Assert.False(Get<bool>(m_form, "m_fToastNotify"));
                Assert.True(Get<bool>(m_form, "m_fNotifyPositionInApp"));
                Assert.True(Get<bool>(m_form, "m_fNotifyPrimaryDisplay"));
                Assert.Equal(ToastManager.EToastCorner.TopLeft, Get<ToastManager.EToastCorner>(m_form, "m_toastCorner"));
            });
        }

        // --- job 4 ---

        [Fact]
        public void CredentialRequestAsksTheUserAndTheAnswerReachesTheServer()
        {
            OnUiThread(() =>
            {
                // The form stays hidden, yet it still answers credential requests.
                Open(-1);
                // Each request opens the form in turn, however many came before.
                for (int id = 42; id < 45; id++)
                {
                    string prompt = null, user = null;
                    // Armed anew in each round before the request, since the request opens the
                    // form modally and a fired timer is disposed.
                    OnDialog<CredentialForm>(dlg =>
                    {
                        prompt = Get<Label>(dlg, "m_labPrompt").Text;
                        user = Get<TextBox>(dlg, "m_tbUsername").Text;
                        Get<TextBox>(dlg, "m_tbPassword").Text = "s3cret" + id;
                        Get<Button>(dlg, "m_butOK").PerformClick();
                    });
                    // The id changes each round, so the reply line can be matched to this request
                    // alone.
                    Type("credreq RFA | FEED2 | " + id + " | no | trader1");
                    string line = null;
                    // TryTake without a timeout returns false at once when the queue is empty, so
                    // pumping goes on, which is also what lets the dialog's timer fire. Lines that
                    // do not match are consumed.
                    PumpUntil(() => m_serverOut.TryTake(out line) && line.Contains("credentials for RFA FEED2 (id " + id + ")"));
                    // The password typed into the dialog is what reaches the server, under the
                    // user name the request filled in.
                    Assert.Contains("user name \"trader1\", password \"s3cret" + id + "\"", line);
                    Assert.Contains("FEED2", prompt);
                    Assert.Equal("trader1", user);
                }
            });
        }

        // --- job 5 ---

        [Fact]
        public void ShowMonitorRequestOpensTheAskedTabAndSlashTOpensTabN()
        {
            OnUiThread(() =>
            {
                Open(-1);
                // Opening with -1 leaves the form hidden until the server asks for it.
                Assert.False(m_form.Visible);
                Type("show 1");
                PumpUntil(() => m_form.Visible);
                Assert.Equal(1, Get<TabControl>(m_form, "m_tabControl").SelectedIndex);

                // From another tab, the record viewer is loaded once: each record listed once.
                Type("show 2");
                // At least seven, then a further 500 ms of pumping, so that any page delivered
                // twice would have arrived before the exact count is checked.
                PumpUntil(() => Records().Length >= 7);
                Stopwatch settle = Stopwatch.StartNew();
                PumpUntil(() => settle.ElapsedMilliseconds > 500);
                Assert.Equal(7, Records().Length);

                // Only the Record Viewer tab (2) asks for providers when the window opens.
                using (Process monitor = StartExe("/T2 Spawned"))
                {
                    try
                    {
                        // Waits for the spawned monitor's greeting, which carries its name, before
                        // looking for its providers request.
                        ServerPrints(": HELLO | Spawned");
                        Assert.Contains("PROVIDERS | Subscription", ServerPrints("PROVIDERS"));
                    }
                    finally
                    {
                        // Killed in finally, so a failed assertion leaves no monitor process
                        // behind.
                        monitor.Kill();
                    }
                }
            });
        }

        // --- job 6 ---

        [Fact]
        public void RecordViewerListsProvidersGroupsAndPagedFilteredRecordsAndShowsFieldUpdates()
        {
            OnUiThread(() =>
            {
                Open(2);
                ComboBox providers = View<ComboBox>("m_cbProviders");
                PumpUntil(() => Records().Length == 7);   // two pages of five
                Assert.Equal(new[] { "FEED1", "FEED2" }, providers.Items.Cast<string>());
                Assert.Equal(new[] { "(Default)", "Bonds" }, View<ComboBox>("m_cbGroups").Items.Cast<string>());
                Assert.Contains("IBM.N (SRC=XNYS)", Records());

                // The filter ignores case: "ibm" keeps two of the seven records.
                View<TextBox>("m_tbFilter").Text = "ibm";
                PumpUntil(() => Records().Length == 2);

                // Selecting a record loads its fields into the data list; LAST5 shows as an array
                // summary with its length.
                View<ListBox>("m_lbRecords").SelectedItem = "IBM.N";
                PumpUntil(() => FieldValue("LAST5") != null);
                Assert.Equal("Array (5): 101.10, 101.15, 101.20, 101.22, 101.25", FieldValue("LAST5"));
                // Two updates arriving together both show.
                Type("set Subscription | FEED1 | IBM.N | BID | 102.00");
                Type("set Subscription | FEED1 | IBM.N | ASK | 102.10");
                // The test waits for the later update; checking BID afterwards shows the earlier
                // update was not overwritten.
                PumpUntil(() => FieldValue("ASK") == "102.10");
                Assert.Equal("102.00", FieldValue("BID"));
            });
        }

        [Fact]
        public void RecordViewerShowsListRecordsAndHistoryTables()
        {
            OnUiThread(() =>
            {
                Open(2);
                PumpUntil(() => Records().Length == 7);

                // Switching to list subscriptions reloads the record list with list records only.
                View<RadioButton>("m_radListSub").Checked = true;
                PumpUntil(() => Records().SequenceEqual(new[] { "CHAIN.IBM" }));
                View<ListBox>("m_lbRecords").SelectedIndex = 0;
                ListView data = View<ListView>("m_lcData");
                // List records use a virtual list whose size is the number of rows.
                PumpUntil(() => data.VirtualMode && data.VirtualListSize == 3);
                Type("set ListSubscription | FEED1 | CHAIN.IBM | 3 | IBM.F");
                // Setting entry 3 on a three-row list adds a fourth row.
                PumpUntil(() => data.VirtualListSize == 4);

                // The %FIELDS request stays out of the list.
                View<RadioButton>("m_radHist").Checked = true;
                PumpUntil(() => Records().SequenceEqual(new[] { "IBM.N (CLOSE, VOLUME) 2024-01-02 to 2024-01-04" }));
                View<ListBox>("m_lbRecords").SelectedIndex = 0;
                // One Date column plus one column per requested field, and one row per date.
                PumpUntil(() => data.Columns.Count == 3 && data.Items.Count == 3);
                Assert.Equal(new[] { "Date", "CLOSE", "VOLUME" }, data.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                Assert.Equal(new[] { "2024-01-03", "158.90", "3900000" }, data.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                // A value missing for a date shows as an empty cell.
                Assert.Equal("", data.Items[2].SubItems[2].Text);

                // Back on Subscription, the switch pages each record into the list once.
                View<RadioButton>("m_radSub").Checked = true;
                PumpUntil(() => Records().Length >= 7);
                Stopwatch settle = Stopwatch.StartNew();
                PumpUntil(() => settle.ElapsedMilliseconds > 500);
                Assert.Equal(7, Records().Length);
            });
        }

        [Fact]
        public void AddRecordCreatesAndSelectsItAndShowsAnErrorAnswer()
        {
            OnUiThread(() =>
            {
                Open(2);
                PumpUntil(() => Records().Length == 7);

                // Armed before OnAddRecord, which shows the dialog modally.
                OnDialog<AddRecordForm>(dlg =>
                {
                    Get<TextBox>(dlg, "m_tbRecord").Text = "NEW.N";
                    Click(dlg, "OnOK");
                });
                Click(RecView, "OnAddRecord");
                PumpUntil(() => (string)View<ListBox>("m_lbRecords").SelectedItem == "NEW.N");
                // The empty field between FEED1 and the record name shows as two spaces.
                Assert.Contains("SUBSCRIBE | Subscription | FEED1 |  | NEW.N", ServerPrints("SUBSCRIBE"));

                string error = null;
                // The caption picks out the error box. msgbox_text is the field of Mono's message
                // box that holds its text.
                OnDialog<Form>(box =>
                {
                    error = box.Text + ": " + Get<string>(box, "msgbox_text");   // Mono's message box draws its text
                    box.Close();
                }, f => f.Text.StartsWith("Unable to create record"));
                OnDialog<AddRecordForm>(dlg =>
                {
                    Get<TextBox>(dlg, "m_tbRecord").Text = "MSFT.O";
                    Click(dlg, "OnOK");
                });
                Click(RecView, "OnAddRecord");
                // error is set from inside the message box's own loop, so the test waits for it
                // here.
                PumpUntil(() => error != null);
                Assert.StartsWith("Unable to create record MSFT.O", error);
                Assert.Contains("Record MSFT.O already exists", error);
            });
        }

        // --- job 7 ---

        [Fact]
        public void ExitFromTheMenuEndsTheMonitorAndSoDoesClosingTheServer()
        {
            OnUiThread(() =>
            {
                Open(0);
                Click(m_form, "exitToolStripMenuItem_Click");
                // The menu handler disposes the form at once, and the server then sees the client
                // disconnect.
                Assert.True(m_form.IsDisposed);
                ServerPrints("client 1 disconnected");

                using (Process monitor = StartExe("/S Spawned"))
                {
                    ServerPrints(": HELLO | Spawned");
                    // The monitor must exit on its own within 20 seconds after the server quits.
                    Type("quit");
                    Assert.True(monitor.WaitForExit(20000));
                }
            });
        }
    }
}

