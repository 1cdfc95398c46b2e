/*
 * Holds the provider list, group list, record names and record or list contents that server
 * callbacks push in, and hands copies of them to a RecViewCtl for display. Each On... callback
 * stores its data under the lock for that kind of data and then notifies the control, which calls
 * back into the properties and Pop methods to read copies or take queued changes. Record and list
 * updates are kept only when they match the domain, provider and record set by SetRecordInterest.
 * Group, record and field names are sorted in natural order, where runs of digits compare as
 * numbers.
 */
using System;
using System.Collections.Generic;
using MonitorClientLib;

namespace ConnectMonitor
{
    class RecViewModel : MonitorClient.ISinkView
    {
        /// <summary>
        /// Each lock guards one group of fields; m_dataLock covers the interest fields, record
        /// data, list data and the initial-image flag.
        /// </summary>
        object m_provLock = new object();
        object m_groupLock = new object();
        object m_recLock = new object();
        object m_dataLock = new object();
        /// <summary>
        /// Guards m_lastRAR, the reply to the latest create-record request.
        /// </summary>
        public object m_lastRARLock = new object();

        // All of my private fields go here
        RecViewCtl m_ctl;
        List<ProvInfo> m_providers;
        List<string> m_groups;
        List<string> m_records;
        List<string> m_addedRecords = new List<string>();
        List<string> m_removedRecords = new List<string>();
        /// <summary>
        /// These three are written under m_recLock in OnRecords, but their properties read them
        /// without a lock.
        /// </summary>
        bool m_fMoreRecordsAvailable;
        uint m_startPosition;
        uint m_continuationPosition;
        Domain m_domain;
        string m_provider;
        string m_group;
        string m_record;
        List<FieldValue> m_recordData;
        /// <summary>
        /// List items keyed by int, replaced on each list update and handed over once through
        /// ListDataSwap.
        /// </summary>
        Dictionary<int, string> m_listData;
        int m_listLength;
        /// <summary>
        /// Set by record or list updates that carry an initial image, and cleared only by
        /// PopInitialImage.
        /// </summary>
        bool m_initialImage;

        // Solution to .Net sorting
        class NameComparer : IComparer<string>
        {
           /// <summary>
           /// Lets List.Sort use the natural-order CompareNames.
           /// </summary>
           public int Compare(string x, string y)
           {
               return RecViewModel.CompareNames(x, y);
           }
        }

        class FieldNameComparer : IComparer<FieldValue>
        {
            public int Compare(FieldValue x, FieldValue y)
            {
                return RecViewModel.CompareNames(x.Name, y.Name);
            }
        }

        public void SetCtl(RecViewCtl ctl)
        {
            m_ctl = ctl;
        }

        public void Clear()
        {
            // Only the providers are reset, so Providers returns an empty list until OnProviders
            // runs again.
            m_providers = null;
        }

        // The following are callback events from MonitorClient.cs
        // (and ultimately from the server).  They may occur any time, so
        // we need to do cross-thread protection on the data for the display
        // parts.  
        //
        // We're going to keep things mostly really simple and do all the work
        // for this in here 

        public override void OnProviders(Domain domain, List<ProvInfo> providers)
        {
            // The control is notified while the lock is still held; C# locks are reentrant, so the
            // control can read Providers on this thread, but other threads wait until it returns.
            lock (m_provLock)
            {
                m_providers = providers;
                if (m_ctl != null)
                {
                    m_ctl.OnProviders();
                }
            }
        }

        public override void OnGroups(Domain domain, string provider, List<string> groups)
        {
            lock (m_groupLock)
            {
                m_groups = groups;
                // Sorts the caller's list in place, because m_groups refers to that list and not
                // to a copy.
                m_groups.Sort(new NameComparer());
                if (m_ctl != null)
                {
                    m_ctl.OnGroups();
                }
            }
        }

        public override void OnRecords(Domain domain, string provider, string group, string filter, bool moreAvailable, uint startPosition, uint continuationPosition, List<string> records)
        {
            lock (m_recLock)
            {
                m_records = records;
                m_records.Sort(new NameComparer());
                m_fMoreRecordsAvailable = moreAvailable;
                m_startPosition = startPosition;
                m_continuationPosition = continuationPosition;
                if (m_ctl != null)
                {
                    m_ctl.OnRecords();
                }
            }
        }

        public override void OnAddRecord(Domain domain, string provider, string group, string filter, string record)
        {
            lock (m_recLock)
            {
                // Appended unsorted; the name is also queued so that PopAddedRecords can report
                // it.
                m_records.Add(record);
                m_addedRecords.Add(record);
                if (m_ctl != null)
                {
                    m_ctl.OnRecordAdded();
                }
            }
        }

        public override void OnDropRecord(Domain domain, string provider, string group, string filter, string record)
        {
            lock (m_recLock)
            {
                // Remove drops only the first matching name and returns false if none is present;
                // in that case nothing is queued and the control is not told.
                if (m_records.Remove(record))
                {
                    m_removedRecords.Add(record);
                    if (m_ctl != null)
                    {
                        m_ctl.OnRecordRemoved();
                    }
                }
            }
        }

        public override void OnRecordUpdate(Domain domain, string provider, string group, string record, bool fInitialImage, List<FieldValue> fields)
        {
            lock (m_dataLock)
            {
                // Updates for any record other than the one of current interest are ignored; the
                // group is not part of the match.
                if (m_domain == domain && m_provider == provider && m_record == record)
                {
                    m_recordData = fields;
                    m_recordData.Sort(new FieldNameComparer());
                    // The flag is only ever raised here, so it stays set until the control
                    // consumes it with PopInitialImage.
                    if (fInitialImage)
                    {
                        m_initialImage = true;
                    }
                    if (m_ctl != null)
                    {
                        m_ctl.OnRecordUpdate();
                    }
                }
            }
        }

        public override void OnListUpdate(Domain domain, string provider, string group, string record, bool fInitialImage, int totalLength, Dictionary<int, string> items)
        {
            lock (m_dataLock)
            {
                if (m_domain == domain && m_provider == provider && m_record == record)
                {
                    if (fInitialImage)
                    {
                        m_initialImage = true;
                    }
                    // The new dictionary replaces any earlier one the control has not yet taken.
                    m_listData = items;
                    m_listLength = totalLength;
                    if (m_ctl != null)
                    {
                        m_ctl.OnListUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// A value type, so each read through CreateRecordResponse gives the caller its own copy.
        /// </summary>
        public struct RecordAddResponse
        {
            public Domain domain;
            public string provider;
            public string record;
            public bool success;
            public string failureReason;
        }
        RecordAddResponse m_lastRAR;

        // Lock m_lastRARLock!
        public override void OnCreateRecordResponse(Domain domain, string provider, string group, string record, bool fSucceeded, string errorMsg)
        {
            lock (m_lastRARLock)
            {
                m_lastRAR.domain = domain;
                m_lastRAR.provider = provider;
                m_lastRAR.record = record;
                m_lastRAR.success = fSucceeded;
                m_lastRAR.failureReason = errorMsg;
            }
            // Unlike the other callbacks, the control is notified after the lock is released.
            if (m_ctl != null)
            {
                m_ctl.OnCreateRecordResponse();
            }
        }

        // The remainder of these are for the RecViewCtl to fetch details for display or for itself.
        // They need their own locking.

        public RecordAddResponse CreateRecordResponse
        {
            get
            {
                lock (m_lastRARLock)
                {
                    // Copying the struct while holding the lock means a later response cannot
                    // change the caller's copy halfway through.
                    return m_lastRAR;
                }
            }
        }


        public List<ProvInfo> Providers
        {
            get
            {
                lock (m_provLock)
                {
                    if (m_providers != null)
                    {
                        // A copy lets callers iterate without holding m_provLock while callbacks
                        // replace the list.
                        return new List<ProvInfo>(m_providers);
                    }
                    else
                    {
                        return new List<ProvInfo>();
                    }
                }
            }
        }

        public List<string> Groups
        {
            get
            {
                List<string> retval;
                lock (m_groupLock)
                {
                    // The copy is taken under the lock, so later sorting or replacement by
                    // OnGroups does not affect the caller.
                    retval = new List<string>(m_groups);
                }
                return retval;
            }

        }

        /// <summary>
        /// Linear search by name, taking the first match; false when no providers are known or none
        /// matches.
        /// </summary>
        public bool ProviderMustRequestFields(string providerName)
        {
            lock (m_provLock)
            {
                if (m_providers != null)
                {
                    foreach (ProvInfo pi in m_providers)
                    {
                        if (pi.Name == providerName)
                        {
                            return pi.MustRequestFields;
                        }
                    }
                }
            }
            return false;
        }

        public List<string> Records
        {
            get
            {
                List<string> retval;
                lock (m_recLock)
                {
                    // A snapshot; names added or dropped afterwards reach the control through
                    // PopAddedRecords and PopRemovedRecords.
                    retval = new List<string>(m_records);
                }
                return retval;
            }
        }

        /// <summary>
        /// Read without m_recLock, so it can reflect a newer OnRecords call than the last Records
        /// snapshot.
        /// </summary>
        public bool MoreRecordsAvailable { get => m_fMoreRecordsAvailable; }

        public uint RecordStartPosition { get => m_startPosition; }

        public uint RecordContinuationPosition { get => m_continuationPosition; }

        /// <summary>
        /// Copies and clears in one locked step, so each added name is handed out exactly once.
        /// </summary>
        public List<string> PopAddedRecords()
        {
            List<string> retval;
            lock (m_recLock)
            {
                retval = new List<string>(m_addedRecords);
                m_addedRecords.Clear();
            }
            return retval;

        }
        /// <summary>
        /// Same take-and-clear as PopAddedRecords, for names that OnDropRecord actually removed.
        /// </summary>
        public List<string> PopRemovedRecords()
        {
            List<string> retval;
            lock (m_recLock)
            {
                retval = new List<string>(m_removedRecords);
                m_removedRecords.Clear();
            }
            return retval;
        }

        public List<FieldValue> RecordData
        {
            get
            {
                List<FieldValue> retval;
                lock (m_dataLock)
                {
                    // The copy still refers to the same FieldValue objects.
                    retval = new List<FieldValue>(m_recordData);
                }
                return retval;
            }
        }

        /// <summary>
        /// Hands over the dictionary itself and leaves null behind, so a second call before the
        /// next list update returns null.
        /// </summary>
        public Dictionary<int, string> ListDataSwap
        {
            get
            {
                Dictionary<int, string> retval;
                lock (m_dataLock)
                {
                    retval = m_listData;
                    m_listData = null;
                }
                return retval;
            }
        }

        /// <summary>
        /// Read without a lock; it is the total length from the latest accepted list update.
        /// </summary>
        public int ListDataLength { get => m_listLength; }

        /// <summary>
        /// Sets the filter that OnRecordUpdate and OnListUpdate check; data already stored and the
        /// initial-image flag are left as they are.
        /// </summary>
        public void SetRecordInterest(Domain domain, string provider, string group, string record)
        {
            lock(m_dataLock)
            {
                // null isn't acceptable for Domain, but we need to be able to support
                // suppressing updates for record/list display when we want to
                // browse...
                m_domain = domain;
                m_provider = provider;
                m_group = group;
                m_record = record;
            }
        }

        /// <summary>
        /// Test-and-clear under the lock, so one initial image is reported only once.
        /// </summary>
        public bool PopInitialImage()
        {
            bool retval = false;
            lock (m_dataLock)
            {
                if (m_initialImage)
                {
                    retval = true;
                    m_initialImage = false;
                }
            }
            return retval;
        }

        public RecViewModel()
        {
        }

        /// <summary>
        /// Passed to TrimStart to strip leading zeros.
        /// </summary>
        private static char [] c_zeroChar = { '0' } ;

        private static bool IsCharNumeric(char ch)
        {
            return ch >= '0' && ch <= '9' ;
        }

        /// <summary>
        /// Returns the leading run of all-digit or all-non-digit characters, for example "ab12c"
        /// gives "ab" and "12c" gives "12"; strings of length 0 or 1 come back whole.
        /// </summary>
        private static string NextComparisonChunk(string whole)
        {
            if (whole.Length > 1)
            {
                bool isNumeric = IsCharNumeric(whole[0]);
                for (int i = 1; i < whole.Length; ++i)
                {
                    if (IsCharNumeric(whole[i]) != isNumeric)
                    {
                        return whole.Substring(0, i);
                    }
                }
            }
            return whole;
        }

        /// <summary>
        /// Compares digit runs by value without parsing, so any length works. After leading zeros
        /// are stripped, the shorter string is the smaller number, for example "007" against "10"
        /// becomes "7" against "10" and returns -1. Equal lengths fall back to comparing digit by
        /// digit, and "01" against "1" gives 0. Only the sign of the result matters.
        /// </summary>
        private static int CompareNumbers(string xc, string yc)
        {
            xc = xc.TrimStart(c_zeroChar);
            yc = yc.TrimStart(c_zeroChar);
            if (xc.Length != yc.Length)
            {
                return xc.Length - yc.Length;
            }
            for(int i = 0; i < xc.Length; i++)
            {
                char cx = xc[i];
                char cy = yc[i];
                if (cx != cy)
                {
                    return cx - cy;
                }
            }
            return 0;
        }


        /// <summary>
        /// Walks both names chunk by chunk. For "item9" against "item10", the "item" chunks are
        /// equal, and then "9" against "10" compares as numbers, so "item9" sorts first. Non-digit
        /// chunks use String.Compare.
        /// </summary>
        private static int CompareNames(string x, string y)
        {
            while (x.Length > 0 && y.Length > 0)
            {
                string xc = NextComparisonChunk(x);
                string yc = NextComparisonChunk(y);
                int c;
                if (xc.Length > 0 && yc.Length > 0 && IsCharNumeric(xc[0]) && IsCharNumeric(yc[0]))
                {
                    c = CompareNumbers(xc, yc);
                }
                else
                {
                    c = String.Compare(xc, yc);
                }
                if (c != 0)
                {
                    return c;
                }
                // Each name drops its own chunk length, which can differ when equal numbers have
                // different leading zeros.
                x = x.Substring(xc.Length);
                y = y.Substring(yc.Length);
            }
            // Reached when one name runs out, so "a" against "a1" compares "" with "1", and the
            // shorter name sorts first.
            return String.Compare(x, y);
        }
    }
}
