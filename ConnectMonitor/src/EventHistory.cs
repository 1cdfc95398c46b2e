/*
 * Events added from any thread wait in a locked pending list until ProcessUpdates moves them into
 * a ListView and into an internal list. Both are newest-first, so a row index of the view maps to
 * an id. Add reports whether the pending list was empty before the call.
 */
using System;
using System.Collections.Generic;
using MonitorClientLib;
using System.Windows.Forms;

namespace ConnectMonitor
{
    class EventHistory
    {
        public class Item
        {
            public Item(uint id, string message, string source, Indication ind, DateTime datetime)
            {
                this.id = id;
                this.message = message;
                this.source = source;
                this.ind = ind;
                this.datetime = datetime;
            }

            public uint id;
            public string message;
            public string source;
            public Indication ind;
            public DateTime datetime;
        };

        private List<EventHistory.Item> m_newItems = new List<EventHistory.Item>();
        private List<EventHistory.Item> m_items = new List<EventHistory.Item>();

        // thread-safe data access
        private object m_lock = new object();

        /// <summary>
        /// Returns true only for the first item queued since the last ProcessUpdates, e.g. after a
        /// flush, the first Add gives true and a second Add gives false.
        /// </summary>
        public bool Add(Item item)
        {
            bool first = false;
            lock (m_lock)
            {
                m_newItems.Add(item);
                if (m_newItems.Count == 1)
                {
                    first = true;
                }
            }
            return first;
        }

        public void ProcessUpdates(ListView listView)
        {
            lock (m_lock)
            {
                // Each item is inserted at row 0, so pending A then B leaves B on top in both
                // lists, keeping their indexes aligned.
                foreach (Item item in m_newItems)
                {
                    // update list display
                    DateTime dt = item.datetime.ToLocalTime();
                    ListViewItem lvItem = listView.Items.Insert(0, dt.ToLongTimeString() + " " + dt.ToShortDateString());

                    lvItem.SubItems.Add(item.source);
                    lvItem.SubItems.Add(item.message);
                    lvItem.ImageIndex = Status.IndToIcon(item.ind);
                    // update internal list
                    // move new items to underlying collection
                    m_items.Insert(0, item);
                }
                // done updating event history
                // clear the collection
                m_newItems.Clear();
            }
        }

        /// <summary>
        /// Returns 0 when the index is past the end of the internal list.
        /// </summary>
        public uint GetStatusIdFromIndex(int index)
        {
            if (m_items.Count > index)
            {
                return m_items[index].id;
            }
            return 0;
        }
    }
}
