using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MonitorClientLib;

namespace ConnectMonitor
{
    /// <summary>
    /// The status tree model. Node updates queue in m_newUpdates from any thread until
    /// ProcessUpdates moves them into the TreeView, as EventHistory does for events. m_model holds
    /// the latest update of every node under the same lock, so notification suppression can be
    /// looked up from the client's thread. Suppression is kept per node path (the names from the
    /// root down), since ids may differ from one run to the next, in a file under the folder given
    /// to Init.
    /// </summary>
    class Status
    {
        public enum ENotifySuppression
        {
            Unsuppressed,
            Suppressed,
            ParentSuppressed
        };

        public class NodeUpdate
        {
            /// <summary>
            /// Adds the node or changes it.
            /// </summary>
            public NodeUpdate(uint id, uint idParent, string name, string value, Indication ind, bool initialImage)
            {
                this.id = id;
                this.idParent = idParent;
                this.name = name;
                this.value = value;
                this.ind = ind;
                this.initialImage = initialImage;
                this.delete = false;
            }

            /// <summary>
            /// Deletes the node and everything under it.
            /// </summary>
            public NodeUpdate(uint id)
            {
                this.id = id;
                this.delete = true;
            }

            public uint id;
            public uint idParent;
            public string name;
            public string value;
            public Indication ind;
            public bool initialImage;
            public bool delete;
        };

        /// <summary>
        /// What a tree node shows, kept in its Tag for the info panel.
        /// </summary>
        class NodeInfo
        {
            public NodeInfo(NodeUpdate update, DateTime updated)
            {
                this.update = update;
                this.updated = updated;
            }

            public NodeUpdate update;
            public DateTime updated;
        };

        const string c_suppressionFile = "SuppressedNotifications.txt";
        const char c_pathSeparator = '\\';

        private List<NodeUpdate> m_newUpdates = new List<NodeUpdate>();
        private Dictionary<uint, NodeUpdate> m_model = new Dictionary<uint, NodeUpdate>();
        private HashSet<string> m_suppressed = new HashSet<string>();
        private string m_suppressionPath;

        // Tree nodes by id; only touched on the UI thread, in ProcessUpdates and the calls that
        // follow it.
        private Dictionary<uint, TreeNode> m_nodes = new Dictionary<uint, TreeNode>();

        // thread-safe data access
        private object m_lock = new object();

        /// <summary>
        /// Reads the suppressed notifications kept by an earlier run from appDataDir.
        /// </summary>
        public void Init(string appDataDir)
        {
            lock (m_lock)
            {
                m_suppressed.Clear();
                m_suppressionPath = null;
                if (!String.IsNullOrEmpty(appDataDir))
                {
                    m_suppressionPath = Path.Combine(appDataDir, c_suppressionFile);
                    if (File.Exists(m_suppressionPath))
                    {
                        foreach (string line in File.ReadAllLines(m_suppressionPath))
                        {
                            if (line.Length > 0)
                            {
                                m_suppressed.Add(line);
                            }
                        }
                    }
                }
            }
        }

        public bool Update(NodeUpdate update)
        {
            bool first = false;
            lock (m_lock)
            {
                if (update.delete)
                {
                    RemoveFromModel(update.id);
                }
                else
                {
                    m_model[update.id] = update;
                }
                m_newUpdates.Add(update);
                // True only for the first update queued since the last ProcessUpdates, so the
                // caller pokes the UI once per batch.
                if (m_newUpdates.Count == 1)
                {
                    first = true;
                }
            }
            return first;
        }

        public void ProcessUpdates(TreeView tree)
        {
            lock (m_lock)
            {
                if (m_newUpdates.Count == 0)
                {
                    return;
                }
                tree.BeginUpdate();
                foreach (NodeUpdate update in m_newUpdates)
                {
                    TreeNode node;
                    if (update.delete)
                    {
                        if (m_nodes.TryGetValue(update.id, out node))
                        {
                            ForgetNodes(node);
                            node.Remove();
                        }
                        continue;
                    }

                    if (!m_nodes.TryGetValue(update.id, out node))
                    {
                        // A node whose parent is not (yet) known goes at the top level.
                        node = new TreeNode();
                        TreeNode parent;
                        if (update.idParent != 0 && m_nodes.TryGetValue(update.idParent, out parent))
                        {
                            parent.Nodes.Add(node);
                        }
                        else
                        {
                            tree.Nodes.Add(node);
                        }
                        m_nodes[update.id] = node;
                    }
                    node.Text = String.IsNullOrEmpty(update.value) ? update.name : update.name + ": " + update.value;
                    node.ImageIndex = IndToIcon(update.ind);
                    node.SelectedImageIndex = node.ImageIndex;
                    node.Tag = new NodeInfo(update, DateTime.Now);
                }
                tree.EndUpdate();
                m_newUpdates.Clear();
            }
        }

        /// <summary>
        /// Selects the node of the given status id; false when there is no such node.
        /// </summary>
        public bool SelectItem(TreeView tree, uint id)
        {
            TreeNode node;
            if (m_nodes.TryGetValue(id, out node) && node.TreeView == tree)
            {
                tree.SelectedNode = node;
                node.EnsureVisible();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Expands the top level, and every node down to an item that is not OK or Info, so
        /// problems show on first open.
        /// </summary>
        public void SetTreeInitialExpansion(TreeView tree)
        {
            foreach (TreeNode node in tree.Nodes)
            {
                ExpandToProblems(node);
                node.Expand();
            }
        }

        public ENotifySuppression GetNotifySuppression(TreeNode node)
        {
            lock (m_lock)
            {
                List<string> path = PathOf(IdOf(node));
                if (path.Count == 0)
                {
                    return ENotifySuppression.Unsuppressed;
                }
                // A suppressed parent decides, whatever the node's own state.
                for (int i = 1; i < path.Count; i++)
                {
                    if (m_suppressed.Contains(JoinPath(path, i)))
                    {
                        return ENotifySuppression.ParentSuppressed;
                    }
                }
                return m_suppressed.Contains(JoinPath(path, path.Count)) ? ENotifySuppression.Suppressed : ENotifySuppression.Unsuppressed;
            }
        }

        public void ToggleNotifySuppression(TreeNode node)
        {
            lock (m_lock)
            {
                List<string> path = PathOf(IdOf(node));
                if (path.Count == 0)
                {
                    return;
                }
                string key = JoinPath(path, path.Count);
                if (!m_suppressed.Remove(key))
                {
                    m_suppressed.Add(key);
                }
                SaveSuppression();
            }
        }

        /// <summary>
        /// True when the node of the id, or any node above it, has its notifications suppressed.
        /// Called on the client's thread.
        /// </summary>
        public bool IsNotifySuppressed(uint id)
        {
            lock (m_lock)
            {
                List<string> path = PathOf(id);
                for (int i = 1; i <= path.Count; i++)
                {
                    if (m_suppressed.Contains(JoinPath(path, i)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void ResetSuppressedNotifications()
        {
            lock (m_lock)
            {
                m_suppressed.Clear();
                SaveSuppression();
            }
        }

        /// <summary>
        /// Fills the property/value panel for the node; false when there is nothing to show.
        /// </summary>
        public bool PopulateInfoPanel(ListView listView, TreeNode node)
        {
            listView.Items.Clear();
            NodeInfo info = (node != null) ? node.Tag as NodeInfo : null;
            if (info == null)
            {
                return false;
            }

            listView.Items.Add("Name").SubItems.Add(info.update.name);
            string[] lines = (info.update.value ?? "").Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            for (int i = 0; i < lines.Length; i++)
            {
                listView.Items.Add(i == 0 ? "Value" : "").SubItems.Add(lines[i]);
            }
            listView.Items.Add("Indication").SubItems.Add(info.update.ind.ToString());
            listView.Items.Add("Updated").SubItems.Add(info.updated.ToLongTimeString() + " " + info.updated.ToShortDateString());
            return true;
        }

        /// <summary>
        /// The image index in the status icon lists: tick, warning, cross, info.
        /// </summary>
        public static int IndToIcon(Indication ind)
        {
            switch (ind)
            {
            case Indication.OK:
                return 0;
            case Indication.Warning:
                return 1;
            case Indication.Alarm:
                return 2;
            default:
                return 3;
            }
        }

        bool ExpandToProblems(TreeNode node)
        {
            bool fProblem = false;
            NodeInfo info = node.Tag as NodeInfo;
            if (info != null && info.update.ind != Indication.OK && info.update.ind != Indication.Info)
            {
                fProblem = true;
            }
            foreach (TreeNode child in node.Nodes)
            {
                if (ExpandToProblems(child))
                {
                    fProblem = true;
                }
            }
            if (fProblem && node.Nodes.Count > 0)
            {
                node.Expand();
            }
            return fProblem;
        }

        void ForgetNodes(TreeNode node)
        {
            NodeInfo info = node.Tag as NodeInfo;
            if (info != null)
            {
                m_nodes.Remove(info.update.id);
            }
            foreach (TreeNode child in node.Nodes)
            {
                ForgetNodes(child);
            }
        }

        static uint IdOf(TreeNode node)
        {
            NodeInfo info = (node != null) ? node.Tag as NodeInfo : null;
            return (info != null) ? info.update.id : 0;
        }

        // Call with m_lock held.
        void RemoveFromModel(uint id)
        {
            m_model.Remove(id);
            List<uint> children = new List<uint>();
            foreach (NodeUpdate update in m_model.Values)
            {
                if (update.idParent == id)
                {
                    children.Add(update.id);
                }
            }
            foreach (uint child in children)
            {
                RemoveFromModel(child);
            }
        }

        /// <summary>
        /// The names from the root down to the node of the id; empty for an unknown id. Call with
        /// m_lock held.
        /// </summary>
        List<string> PathOf(uint id)
        {
            List<string> path = new List<string>();
            NodeUpdate update;
            // The count guards against a parent loop in what the server sent.
            while (m_model.TryGetValue(id, out update) && path.Count <= m_model.Count)
            {
                path.Insert(0, update.name);
                id = update.idParent;
            }
            return path;
        }

        static string JoinPath(List<string> path, int count)
        {
            return String.Join(c_pathSeparator.ToString(), path.GetRange(0, count).ToArray());
        }

        // Call with m_lock held.
        void SaveSuppression()
        {
            if (m_suppressionPath != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(m_suppressionPath));
                File.WriteAllLines(m_suppressionPath, new List<string>(m_suppressed).ToArray());
            }
        }
    }
}
