/*
 * Tests Status, EventHistory and the two record-name decoders directly on bare TreeView and
 * ListView controls, with no form or server. Status.Update queues a change and returns true only
 * for the first change queued since the last ProcessUpdates, which applies the queue to the tree.
 * Suppression is stored under the directory given to Init and read back by a new instance. The
 * decoder tests check the display and Excel forms that are derived from semicolon-separated names.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ConnectMonitor;
using MonitorClientLib;
using Xunit;

namespace Tests.ConnectMonitor
{
    /// <summary>
    /// The rules the monitor's jobs rest on: the status tree model (queueing, tree building,
    /// suppression through parents and across runs), the event history's order, and the record
    /// name decoders.
    /// </summary>
    public class StatusAndNameRulesTests
    {
        /// <summary>
        /// Same prefix lookup as in the form tests: node text reads "name: value".
        /// </summary>
        static TreeNode Node(TreeView tree, string name) =>
            All(tree.Nodes).FirstOrDefault(n => n.Text.StartsWith(name));

        static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));

        [Fact]
        public void StatusQueuesUpdatesAndBuildsChangesAndDeletesTheTree()
        {
            Status status = new Status();
            TreeView tree = new TreeView();
            // Only the first update of a batch asks for the UI to be poked.
            Assert.True(status.Update(new Status.NodeUpdate(1, 0, "Server", "Running", Indication.OK, true)));
            // False because a batch is already pending from the previous update.
            Assert.False(status.Update(new Status.NodeUpdate(2, 1, "Feed", "", Indication.Warning, true)));
            Assert.False(status.Update(new Status.NodeUpdate(3, 2, "Session", "Up", Indication.OK, true)));
            // Builds three nested nodes: Server, Feed under it, Session under Feed.
            status.ProcessUpdates(tree);
            // ProcessUpdates emptied the queue, so the next update starts a new batch and returns
            // true.
            Assert.True(status.Update(new Status.NodeUpdate(2, 1, "Feed", "Down", Indication.Alarm, false)));
            status.ProcessUpdates(tree);

            Assert.Equal("Server: Running", tree.Nodes.Cast<TreeNode>().Single().Text);
            Assert.Equal("Feed: Down", Node(tree, "Feed").Text);
            // Alarm shows the cross icon at index 2.
            Assert.Equal(2, Node(tree, "Feed").ImageIndex);
            Assert.Same(Node(tree, "Feed"), Node(tree, "Session").Parent);

            // Deleting a node takes its children with it.
            status.Update(new Status.NodeUpdate(2));
            status.ProcessUpdates(tree);
            Assert.Equal(new[] { "Server: Running" }, All(tree.Nodes).Select(n => n.Text));
            // SelectItem returns false for the removed child id and true for a node still in the
            // tree.
            Assert.False(status.SelectItem(tree, 3));
            Assert.True(status.SelectItem(tree, 1));
        }

        [Fact]
        public void SuppressionCoversChildrenIsKeptAcrossRunsAndResets()
        {
            string dir = Path.Combine(Path.GetTempPath(), "StatusTests-" + Guid.NewGuid());
            Status status = new Status();
            // The directory does not exist yet when Init is given it.
            status.Init(dir);
            TreeView tree = new TreeView();
            status.Update(new Status.NodeUpdate(1, 0, "Server", "", Indication.OK, true));
            status.Update(new Status.NodeUpdate(2, 1, "Feed", "", Indication.OK, true));
            status.Update(new Status.NodeUpdate(3, 0, "Licence", "", Indication.Info, true));
            status.ProcessUpdates(tree);

            // Toggling the Server node marks it Suppressed and its child ParentSuppressed;
            // IsNotifySuppressed by id then holds for the child as well.
            status.ToggleNotifySuppression(Node(tree, "Server"));
            Assert.Equal(Status.ENotifySuppression.Suppressed, status.GetNotifySuppression(Node(tree, "Server")));
            Assert.Equal(Status.ENotifySuppression.ParentSuppressed, status.GetNotifySuppression(Node(tree, "Feed")));
            Assert.True(status.IsNotifySuppressed(2));
            // Licence is a separate root node, so it is not affected.
            Assert.False(status.IsNotifySuppressed(3));

            // The next run, where the server numbers the same nodes differently, keeps it by path.
            Status next = new Status();
            // A new instance reads the suppression stored by the first one from the same
            // directory.
            next.Init(dir);
            TreeView nextTree = new TreeView();
            next.Update(new Status.NodeUpdate(7, 0, "Server", "", Indication.OK, true));
            next.Update(new Status.NodeUpdate(8, 7, "Feed", "", Indication.OK, true));
            // The ids are now 7 and 8, but the node's path through Server and Feed still finds the
            // stored suppression.
            Assert.True(next.IsNotifySuppressed(8));

            // Resetting also clears what is stored, as the third instance shows.
            next.ResetSuppressedNotifications();
            Assert.False(next.IsNotifySuppressed(8));
            Status third = new Status();
            third.Init(dir);
            third.Update(new Status.NodeUpdate(1, 0, "Server", "", Indication.OK, true));
            Assert.False(third.IsNotifySuppressed(1));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void InfoPanelAndIconsFollowTheNode()
        {
            Status status = new Status();
            TreeView tree = new TreeView();
            ListView info = new ListView();
            // A value holding a newline is split across two info rows.
            status.Update(new Status.NodeUpdate(1, 0, "Server", "Running\nport 47800", Indication.Wait, true));
            status.ProcessUpdates(tree);

            // With no node there is nothing to show, so the result is false.
            Assert.False(status.PopulateInfoPanel(info, null));
            Assert.True(status.PopulateInfoPanel(info, Node(tree, "Server")));
            // The continuation line of the value gets an empty name column.
            Assert.Equal(new[] { "Name=Server", "Value=Running", "=port 47800", "Indication=Wait" },
                info.Items.Cast<ListViewItem>().Take(4).Select(i => i.Text + "=" + i.SubItems[1].Text));
            // Icons: tick, warning, cross, info; Wait shows as info.
            Assert.Equal(new[] { 0, 1, 2, 3, 3 },
                new[] { Indication.OK, Indication.Warning, Indication.Alarm, Indication.Info, Indication.Wait }.Select(Status.IndToIcon));
        }

        [Fact]
        public void EventHistoryPutsTheNewestOnTopAndKeepsRowsAndIdsAligned()
        {
            EventHistory history = new EventHistory();
            ListView list = new ListView();
            // Same batching as Status: true only for the first Add since the last ProcessUpdates.
            Assert.True(history.Add(new EventHistory.Item(11, "first", "A", Indication.OK, DateTime.UtcNow)));
            Assert.False(history.Add(new EventHistory.Item(12, "second", "B", Indication.Alarm, DateTime.UtcNow)));
            history.ProcessUpdates(list);
            Assert.True(history.Add(new EventHistory.Item(13, "third", "C", Indication.Warning, DateTime.UtcNow)));
            history.ProcessUpdates(list);

            // Newest first, even across two batches.
            Assert.Equal(new[] { "third", "second", "first" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
            // Row indexes map to status ids in the same newest-first order; an index past the end
            // gives 0.
            Assert.Equal(new uint[] { 13, 12, 11, 0 }, new[] { 0, 1, 2, 3 }.Select(history.GetStatusIdFromIndex));
            // The second row is the Alarm item, so it has icon 2.
            Assert.Equal(2, list.Items[1].ImageIndex);
        }

        [Fact]
        public void ExtendedNamesSplitRecordAndOptionsForDisplayAndExcel()
        {
            // A name counts as extended only with a non-empty record before the first semicolon.
            Assert.True(ExtendedNameDecoder.IsExtended("IBM.N;SRC=XNYS"));
            Assert.False(ExtendedNameDecoder.IsExtended("IBM.N"));
            Assert.False(ExtendedNameDecoder.IsExtended(";SRC=XNYS"));

            ExtendedNameDecoder display = new ExtendedNameDecoder("IBM.N;SRC=XNYS;DEPTH=5", false);
            // The options follow the record in parentheses, joined by ", ".
            Assert.Equal("IBM.N (SRC=XNYS, DEPTH=5)", display.DisplayName);

            // For the Excel formula, quotes are doubled inside its string literals.
            ExtendedNameDecoder excel = new ExtendedNameDecoder("A\"B;NOTE=say \"hi\"", true);
            Assert.Equal("A\"\"B", excel.RecName);
            // Each option gets a leading space, and "=" becomes ":".
            Assert.Equal(" NOTE:say \"\"hi\"\"", excel.ExcelOptions);
        }

        [Fact]
        public void HistoryNamesShowRecordFieldsAndPeriodAndTellFieldRequests()
        {
            // The comma-separated field list shows as ", " inside parentheses, followed by the
            // start and end of the period.
            HistoryNameDecoder full = new HistoryNameDecoder("IBM.N;CLOSE,VOLUME;2024-01-02;2024-01-31");
            Assert.Equal("IBM.N (CLOSE, VOLUME) 2024-01-02 to 2024-01-31", full.DisplayName);
            Assert.False(full.FieldsRequest);

            // Without an end date, the period shows as open with "...".
            Assert.Equal("IBM.N 2024-01-02 to ...", new HistoryNameDecoder("IBM.N;;2024-01-02").DisplayName);
            Assert.Equal("IBM.N", new HistoryNameDecoder("IBM.N").DisplayName);
            // %FIELDS in the second part marks a request for field names rather than data.
            Assert.True(new HistoryNameDecoder("IBM.N;%FIELDS").FieldsRequest);
        }
    }
}
