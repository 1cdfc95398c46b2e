/*
 * A Windows Forms control for browsing records through a monitor client. The user picks a domain
 * with a radio button, then a provider, a group and a filter text, and the chosen record's fields
 * appear in a list view. Requests go out through MonitorClient, and replies land in RecViewModel,
 * which calls the On* methods here; each of those queues the matching Update method onto the
 * control's thread with BeginInvoke. Choices cascade: a provider requests groups, a group requests
 * records, and a record subscribes to data, with each Clear step closing the previous request
 * first. The m_lastSelected fields let rebuilt lists reselect the user's earlier choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MonitorClientLib;

namespace ConnectMonitor
{
	public class RecViewCtl : UserControl
	{
		/// <summary>
		/// Environment.TickCount at the last dispatched data refresh, compared against the 500 ms
		/// throttle window.
		/// </summary>
		int m_lastRecordUpdate;
		const int c_recordUpdateThrottlems = 500;
		/// <summary>
		/// Set when an update arrives inside the throttle window; the timer callback consumes it
		/// and sends a single refresh.
		/// </summary>
		bool m_fPendingRecordUpdate;
		/// <summary>
		/// Created on the first throttled update and left running with AutoReset. It fires on a
		/// thread-pool thread, so its callback also goes through BeginInvoke.
		/// </summary>
		System.Timers.Timer m_recordUpdateTimer;

		MonitorClientLib.MonitorClient m_client;
		/// <summary>
		/// Values for the virtual list view, indexed by row; missing rows are padded with empty
		/// strings.
		/// </summary>
		List<string> m_listData = new List<string>();

		RecViewModel m_model = new RecViewModel();
		/// <summary>
		/// Milliseconds from DateTime.Now at the last filter keystroke, used for the 300 ms
		/// debounce.
		/// </summary>
		long m_filterChangedTick;
		/// <summary>
		/// The m_requested fields describe what is open on the client. A null provider and filter
		/// mean no record query is open, and a null record means no subscription.
		/// </summary>
		Domain m_requestedDomain = Domain.Invalid;
		string m_requestedProvider;
		string m_requestedGroup;
		string m_requestedFilter;
		string m_requestedRecord;
		/// <summary>
		/// The m_lastSelected fields survive list rebuilds, so replies that repopulate a combo box
		/// or the record list can reselect the user's earlier choice.
		/// </summary>
		Domain m_lastSelectedDomain = Domain.Subscription;
		string m_lastSelectedProvider;
		string m_lastSelectedGroup;
		string m_lastSelectedRecord;
		string m_lastSelectedField;
		/// <summary>
		/// Maps a field name to its row for normal records, so an update rewrites the value cell
		/// instead of adding a row.
		/// </summary>
		Dictionary<string, ListViewItem> m_dataTree = new Dictionary<string, ListViewItem>();
		/// <summary>
		/// Rows of the history table, in display order, indexed by row number.
		/// </summary>
		List<ListViewItem> m_dataList = new List<ListViewItem>();

		/// <summary>
		/// Multipliers for column widths. They affect only columns built after InitScaling runs.
		/// </summary>
		double m_XScaleFactor = 1.0;
		double m_YScaleFactor = 1.0;

		IContainer components;
		SplitContainer m_recordSplitter;
		ListBox m_lbRecords;
		Label label3;
		ListView m_lcData;
		Label label4;
		TextBox m_tbFilter;
		System.Windows.Forms.Timer m_filterTimer;
		Label label2;
		RadioButton m_radSub;
		RadioButton m_radListSub;
		RadioButton m_radPub;
		Button m_butAddRecord;
		RadioButton m_radHist;
		RadioButton m_radLevel2;
		Label label1;
		Label m_recCount;
		ComboBox m_cbProviders;
		Label m_labGroup;
		ComboBox m_cbGroups;


		/// <summary>
		/// The model gets a back-reference so its callbacks reach the On* methods. The columns
		/// built here use scale 1.0, because InitScaling has not run yet.
		/// </summary>
		public RecViewCtl()
		{
			InitializeComponent();
			m_model.SetCtl(this);
			HandleCreated += new EventHandler(RecViewCtl_HandleCreated);
			NormalRecordColumns();
			MonitorForm.ResizeListViewFinalColumn(m_lcData);
		}


		/// <summary>
		/// Stores the factors only; they take effect the next time columns are rebuilt, for example
		/// on a domain switch or a history update.
		/// </summary>
		public void InitScaling(double xScale, double yScale)
		{
			m_XScaleFactor = xScale;
			m_YScaleFactor = yScale;
		}

		/// <summary>
		/// Stretches the splitter to the control's right and bottom edges.
		/// </summary>
		public void FixSizing()
		{
			m_recordSplitter.Width = Width - m_recordSplitter.Left;
			m_recordSplitter.Height= Height - m_recordSplitter.Top;
		}

		/// <summary>
		/// Registers the model as the client's view sink so replies reach it. With a null client,
		/// every request method here skips sending.
		/// </summary>
		public void SetClient(MonitorClientLib.MonitorClient client)
		{
			m_client = client;
			if (m_client != null)
			{
				m_client.SetViewSink(m_model);
			}
		}


		void RecViewCtl_HandleCreated(object sender, EventArgs e)
		{
			m_radSub.Checked = true;
			// On an OS whose major version is 5, grid lines in the data view are turned off.
			if (Environment.OSVersion.Version.Major == 5)
			{
				m_lcData.GridLines = false;
			}
		}


		/// <summary>
		/// Like the other On* notifications, this drops the event until a window handle exists,
		/// because BeginInvoke needs one. Otherwise it queues the update and returns at once.
		/// </summary>
		public void OnProviders()
		{
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(UpdateProviders));
			}
		}

		public void OnGroups()
		{
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(UpdateGroups));
			}
		}

		public void OnRecords()
		{
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(UpdateRecords));
			}
		}

		public void OnRecordAdded()
		{
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(AddRecords));
			}
		}

		public void OnRecordRemoved()
		{
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(RemoveRecords));
			}
		}

		/// <summary>
		/// Runs on the timer's thread. Example: updates at 0, 100 and 300 ms. The first is sent at
		/// once. The second creates the timer and sets the flag, and the third only sets the flag.
		/// The tick near 600 ms then sends one refresh that covers both.
		/// </summary>
		private void OnRecordUpdateTimer(Object source, System.Timers.ElapsedEventArgs e)
		{
			if (m_fPendingRecordUpdate)
			{
				m_fPendingRecordUpdate = false;
				m_lastRecordUpdate = Environment.TickCount;
				BeginInvoke(new MethodInvoker(UpdateRecordData));
			}
		}

		/// <summary>
		/// Sends a refresh at once if 500 ms have passed since the last one; otherwise it marks one
		/// as pending for the timer.
		/// </summary>
		public void OnRecordUpdate()
		{
			if (IsHandleCreated)
			{
				// Throttle record updates to 2 Hz
				int tickNow = Environment.TickCount;
				if (tickNow - m_lastRecordUpdate >= c_recordUpdateThrottlems)
				{
					m_lastRecordUpdate = tickNow;
					BeginInvoke(new MethodInvoker(UpdateRecordData));
				}
				else
				{
					m_fPendingRecordUpdate = true;
					if (m_recordUpdateTimer == null)
					{
						m_recordUpdateTimer = new System.Timers.Timer(c_recordUpdateThrottlems);
						m_recordUpdateTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnRecordUpdateTimer);
						m_recordUpdateTimer.AutoReset = true;
						m_recordUpdateTimer.Enabled = true;
					}
				}
			}
		}

		public void OnListUpdate()
		{
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(UpdateListData));
			}
		}

		public void OnCreateRecordResponse()
		{
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(HandleCreateRecordResponse));
			}
		}


		/// <summary>
		/// Returning false refuses deactivation while a drop-down is open. On activation,
		/// DomainChanged is called explicitly because setting Checked on an already checked button
		/// raises no CheckedChanged. Deactivation clears providers, groups, records and the
		/// subscription.
		/// </summary>
		public bool ActivateView(bool fActive)
		{
			if (IsHandleCreated)
			{
				if (fActive)
				{
					// Force the user back into the view selected at last deactivation
					if (m_lastSelectedDomain == Domain.Subscription)
					{
						m_radSub.Checked = true;
						DomainChanged();
					}
					else if (m_lastSelectedDomain == Domain.ListSubscription)
					{
						m_radListSub.Checked = true;
						DomainChanged();
					}
					else if (m_lastSelectedDomain == Domain.Publishing)
					{
						m_radPub.Checked = true;
						DomainChanged();
					}
					else if (m_lastSelectedDomain == Domain.History)
					{
						m_radHist.Checked = true;
						DomainChanged();
					}
					else if (m_lastSelectedDomain == Domain.TimeAndSales)
					{
						m_radLevel2.Checked = true;
						DomainChanged();
					}
				}
				else
				{
					if (m_cbProviders.DroppedDown || m_cbGroups.DroppedDown)
					{
						// User is picking a provider or group, don't let the session idle timer tear down the connection
						return false;
					}

					ClearProviders();
				}
			}

			return true;
		}


		/// <summary>
		/// Shared by all five domain radio buttons.
		/// </summary>
		void Domain_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (((RadioButton)sender).Checked)
			{
				DomainChanged();
			}
		}

		/// <summary>
		/// CheckedChanged fires for both the radio button losing the check and the one gaining it;
		/// only the one gaining it runs this, so one switch sends one request (two would page their
		/// answers into the list twice). Only Subscription and List Subscription enable Add record.
		/// </summary>
		void DomainChanged()
		{
			// Clearing first unsubscribes and closes the record query while m_requestedDomain
			// still holds the old domain, since those calls send m_requestedDomain.
			ClearProviders();
			m_requestedDomain = Domain.Invalid;
			bool fEnable = false;
			if (m_radSub.Checked)
			{
				m_requestedDomain = Domain.Subscription;
				NormalRecordColumns();
				fEnable = true;
			}
			else if (m_radListSub.Checked)
			{
				m_requestedDomain = Domain.ListSubscription;
				NormalRecordColumns();
				fEnable = true;
			}
			else if (m_radPub.Checked)
			{
				m_requestedDomain = Domain.Publishing;
				NormalRecordColumns();
			}
			else if (m_radHist.Checked)
			{
				m_requestedDomain = Domain.History;
				HistoryColumns();
			}
			else if (m_radLevel2.Checked)
			{
				m_requestedDomain = Domain.TimeAndSales;
				NormalRecordColumns();
			}

			// The domain is remembered only once the request can actually be sent.
			if (m_requestedDomain != Domain.Invalid && m_client != null)
			{
				m_lastSelectedDomain = m_requestedDomain;
				m_client.RequestProviders(m_requestedDomain);
			}
			m_butAddRecord.Enabled = fEnable;
		}

		void OnProviderChanged(object sender, EventArgs e)
		{
			// The call to UpdateGroups (via the RequestGroups call below) will change the selection in m_cbProviders,
			// so save off the new selected provider before calling RequestGroups.
			// It's a little silly that UpdateGroups has a side effect of changing what was selected, but standard Windows behavior dictates
			// that selecting the first item in the group list will select the first item in the record list, etc., etc.
			if (m_cbProviders.SelectedIndex >= 0)
			{
				m_lastSelectedProvider = m_cbProviders.Text;
			}
			RequestGroups();
		}

		/// <summary>
		/// Index 0 is the "(Default)" entry added by UpdateGroups. It is stored as an empty string,
		/// the same group value that RequestRecords sends for it.
		/// </summary>
		void OnGroupChanged(object sender, EventArgs e)
		{
			if (m_cbGroups.SelectedIndex >= 0)
			{
				if (m_cbGroups.SelectedIndex == 0)
				{
					m_lastSelectedGroup = "";
				}
				else
				{
					m_lastSelectedGroup = m_cbGroups.Text;
				}
				RequestRecords();
			}
		}

		/// <summary>
		/// Each keystroke restarts the debounce. Example: keys at 0 and 150 ms lead to one request
		/// on the first timer tick at or after 450 ms.
		/// </summary>
		void OnFilterChanged(object sender, EventArgs e)
		{
			m_filterTimer.Enabled = true;
			m_filterChangedTick = System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
		}

		void OnFilterTimerTick(object sender, EventArgs e)
		{
			if ((System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) - m_filterChangedTick >= 300)
			{
				m_filterTimer.Enabled = false;
				RequestRecords();
			}
		}

		/// <summary>
		/// The old subscription is dropped before anything else. List items can be plain strings,
		/// HistoryName or ExtendedName, and the encoded name, not the display text, is what gets
		/// subscribed. The model is told of interest before the subscribe request goes out.
		/// </summary>
		void OnRecordChosen(object sender, EventArgs e)
		{
			UnsubscribeRec();
			if (m_lbRecords.SelectedIndex >= 0 && m_requestedProvider != null)
			{
				Object ob = m_lbRecords.Items[m_lbRecords.SelectedIndex];
				if (ob is string)
				{
					m_requestedRecord = m_lbRecords.Text;
				}
				else if (ob is HistoryName)
				{
					HistoryName hn = (HistoryName)ob;
					m_requestedRecord = hn.Encoded;
				}
				else if (ob is ExtendedName)
				{
					ExtendedName en = (ExtendedName)ob;
					m_requestedRecord = en.Encoded;
				}
				else
				{
					// try this
					m_requestedRecord = m_lbRecords.Text;
				}
				m_lastSelectedRecord = m_requestedRecord;
				m_model.SetRecordInterest(m_requestedDomain, m_requestedProvider, m_requestedGroup, m_requestedRecord);
				m_client.SubscribeRecord(m_requestedDomain, m_requestedProvider, m_requestedGroup, m_requestedRecord, true);
			}
		}

		private void OnFieldChosen(object sender, EventArgs e)
		{
			// In virtual mode (list subscriptions), field selection is not remembered.
			if (!m_lcData.VirtualMode && m_lcData.SelectedIndices.Count > 0)
			{
				m_lastSelectedField = m_lcData.SelectedItems[0].Text;
			}
		}


		/// <summary>
		/// Walks the column widths, subtracting each one. Example: widths 100 and 200 with x = 150;
		/// 150 is at least 100, so x becomes 50, which is under 200, giving column 1. Positions
		/// past every column map to the last column.
		/// </summary>
		static int ColumnIndexFromXPos(ListView lv, int xpos)
		{
			for (int i = 0;  i < lv.Columns.Count;  ++i)
			{
				int cw = lv.Columns[i].Width;
				if (xpos < cw)
				{
					return i;
				}
				xpos -= cw;
			}
			return lv.Columns.Count - 1;
		}

		/// <summary>
		/// Dragging from the name column copies plain field names. Dragging from any other column
		/// wraps each name in a formula; for example, record ABC, provider P, no group and field
		/// Last gives =CnctSub("ABC","Last",,"PROV:P"). With Ctrl held, items are joined by line
		/// breaks; otherwise by tabs.
		/// </summary>
		void OnDragField(object sender, ItemDragEventArgs e)
		{
			if (m_requestedDomain != Domain.Subscription)
			{
				return;  // can only drag out of subscriptions; they're the only ones that have meaningful field data
			}
			Point mousePosInList = m_lcData.PointToClient(Cursor.Position);
			bool fColumnNotVal = (ColumnIndexFromXPos(m_lcData, mousePosInList.X) != 0);
			bool fCopyAsRow = (ModifierKeys == Keys.Control);

			string excelRecName;
			string excelOptions = "";
			if (ExtendedNameDecoder.IsExtended(m_requestedRecord))
			{
				// Decode the record name for the Excel equation
				ExtendedNameDecoder ned = new ExtendedNameDecoder(m_requestedRecord, true);
				excelRecName = ned.RecName;
				excelOptions = ned.ExcelOptions;
			}
			else
			{
				// Use right part of the name unchanged
				excelRecName = m_requestedRecord;
			}

			string group = "";
			if (m_requestedGroup != "")
			{
				group = " GROUP:" + m_requestedGroup;
			}

			string prefix = (fColumnNotVal ? "=CnctSub(\"" + excelRecName + "\",\"" : "");
			string suffix = (fColumnNotVal ? "\",,\"PROV:" + m_requestedProvider + group + excelOptions + "\")" : "");
			string s = "";
			foreach (ListViewItem item in m_lcData.SelectedItems)
			{
				if (s.Length > 0)
				{
					s += (fCopyAsRow ? "\r\n" : "\t");
				}
				s += prefix + item.Text + suffix;
			}
			// Allow the user to drop it into Excel or wherever.
			m_lcData.DoDragDrop(s, DragDropEffects.Copy);
		}

		/// <summary>
		/// The form is told whether the provider needs a field name. A null RecordName means the
		/// dialog was cancelled. The outcome arrives later through OnCreateRecordResponse.
		/// </summary>
		void OnAddRecord(object sender, EventArgs e)
		{
			AddRecordForm form = new AddRecordForm(m_model.ProviderMustRequestFields(m_requestedProvider));
			form.ShowDialog(this);
			if (form.RecordName != null)
			{
				// Create specified record on this provider.
				// The filter is not changed, so if the record doesn't match the filter, then the user won't see it in this list.
				CreateRecord(m_requestedDomain, m_requestedProvider, m_requestedGroup, form.RecordName, form.FieldName);
			}
		}

		void OnDataResized(object sender, EventArgs e)
		{
			// Normal record views will use the rightmost column to fill the available space.
			// (This is not applicable for history records, hence the check for m_requestedDomain.)
			if (m_requestedDomain != Domain.History)
			{
				MonitorForm.ResizeListViewFinalColumn(m_lcData);
			}
		}

		
		/// <summary>
		/// Also clears the model, the groups, the records and any subscription through the
		/// ClearGroups chain.
		/// </summary>
		void ClearProviders()
		{
			m_model.Clear();
			m_cbProviders.Items.Clear();
			ClearGroups();
		}

		/// <summary>
		/// Reselects the remembered provider, or else the first one. Setting SelectedIndex raises
		/// SelectedIndexChanged, which runs OnProviderChanged and so requests groups.
		/// </summary>
		void UpdateProviders()
		{
			m_cbProviders.Items.Clear();
			ClearGroups();
			List<ProvInfo> providers = m_model.Providers;
			if (providers != null)
			{
				foreach (ProvInfo pi in providers)
				{
					int idx = m_cbProviders.Items.Add(pi.Name);
					if (pi.Name == m_lastSelectedProvider)
					{
						m_cbProviders.SelectedIndex = idx;
					}
				}
			}
			if (m_cbProviders.Items.Count > 0 && m_cbProviders.SelectedIndex < 0)
			{
				m_cbProviders.SelectedIndex = 0;
			}
		}

		void ClearGroups()
		{
			m_cbGroups.Items.Clear();
			ClearRecords();
		}

		/// <summary>
		/// "(Default)" is put at index 0 ahead of the model's groups. Selecting an entry raises
		/// OnGroupChanged, which requests records.
		/// </summary>
		void UpdateGroups()
		{
			m_cbGroups.Items.Clear();
			ClearRecords();

			List<string> groups = m_model.Groups;
			if (groups == null)
			{
				groups = new List<string>();
			}
			groups.Insert(0, "(Default)");

			foreach (string name in groups)
			{
				int idx = m_cbGroups.Items.Add(name);
				if (name == m_lastSelectedGroup)
				{
					m_cbGroups.SelectedIndex = idx;
				}
			}

			if (m_cbGroups.Items.Count > 0 && m_cbGroups.SelectedIndex < 0)
			{
				m_cbGroups.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Returns null for history names that decode as a fields request, so they are left out of
		/// the list. Extended and history names are wrapped so the list box shows the display name
		/// while keeping the encoded one.
		/// </summary>
		object RecordListBoxObject(string recName)
		{
			object recObject = null;
			if (m_requestedDomain == Domain.History)
			{
				HistoryNameDecoder hnd = new HistoryNameDecoder(recName);
				if (!hnd.FieldsRequest)
				{
					recObject = new HistoryName(recName, hnd.DisplayName, hnd.FieldsRequest);
				}
			}
			else if (ExtendedNameDecoder.IsExtended(recName))
			{
				ExtendedNameDecoder decoder = new ExtendedNameDecoder(recName, false);
				recObject = new ExtendedName(recName, decoder.DisplayName);
			}
			else
			{
				recObject = recName;
			}
			return recObject;
		}

		void ShowRecordCount()
		{
			m_recCount.Text = m_lbRecords.Items.Count.ToString();
		}

		/// <summary>
		/// Replies come in pages. A start position of 0 marks a fresh answer and clears the list,
		/// while later pages append. When the model reports more, the next page is requested at
		/// once, so pages chain until done. Reselecting a record raises OnRecordChosen, which
		/// subscribes to it.
		/// </summary>
		void UpdateRecords()
		{
			if (m_model.RecordStartPosition == 0)
			{
				m_lbRecords.Items.Clear();
			}

			List<string> records = m_model.Records;
			if (records != null)
			{
				foreach (string r in records)
				{
					object recObject = RecordListBoxObject(r);
					if (recObject != null)
					{
						int recIdx = m_lbRecords.Items.Add(recObject);
						if (m_lastSelectedRecord == r)
						{
							m_lbRecords.SelectedIndex = recIdx;
						}
					}
				}
			}

			ShowRecordCount();

			if (m_model.MoreRecordsAvailable)
			{
				RequestMoreRecords();
			}
		}

		/// <summary>
		/// Drains the model's queue of newly created records.
		/// </summary>
		void AddRecords()
		{
			foreach (string r in m_model.PopAddedRecords())
			{
				object recObject = RecordListBoxObject(r);
				if (recObject != null)
				{
					int recIdx = m_lbRecords.Items.Add(recObject);
					if (m_lastSelectedRecord == r)
					{
						m_lbRecords.SelectedIndex = recIdx;
					}
				}
			}

			ShowRecordCount();
		}

		/// <summary>
		/// Items.Remove finds wrapped names through their Equals on the encoded name. If the
		/// subscribed record is removed, its subscription is dropped and the data view is cleared.
		/// </summary>
		void RemoveRecords()
		{
			foreach (string r in m_model.PopRemovedRecords())
			{
				object recObject = RecordListBoxObject(r);
				if (recObject != null)
				{
					m_lbRecords.Items.Remove(recObject);
				}
				if (r == m_requestedRecord)
				{
					UnsubscribeRec();
				}
			}

			ShowRecordCount();
		}

		void UpdateRecordData()
		{
			// History data is formatted a bit differently from that of other record types.
			if (m_requestedDomain == Domain.History)
			{
				UpdateRecordDataForHistory();
			}
			else
			{
				UpdateRecordDataForNormalRecord();
			}
		}

		void UpdateListData()
		{
			UpdateRecordDataForList();
		}

		/// <summary>
		/// Arrays are shown as "Array (n): a, b, ...", capped at 100 values. Example: 150 values
		/// gives values 0 to 99; at count 100 it appends ", " and then "..." and stops.
		/// </summary>
		static string ValueString(FieldValue fv)
		{
			string s = null;
			if (fv.Values != null)
			{
				int count = 0;
				s = "Array (" + fv.Values.Count.ToString() + "): ";
				foreach (string v in fv.Values)
				{
					if (count > 0)
					{
						s+= ", ";
						if (count >= 100)
						{
							s+= "...";
							break;
						}
					}
					s += v;
					++count;
				}
			}
			else
			{
				s = fv.Value;
			}
			return s;
		}

		/// <summary>
		/// An initial image resets all rows; later updates rewrite rows in place through
		/// m_dataTree. Columns are auto-sized only for the initial image.
		/// </summary>
		void UpdateRecordDataForNormalRecord()
		{
			// Update data for Subscription or Publishing
			bool fInitImage = m_model.PopInitialImage();
			if (fInitImage)
			{
				ClearRecordData();
			}
			m_lcData.BeginUpdate();

			foreach (FieldValue fv in m_model.RecordData)
			{
				if (m_dataTree.ContainsKey(fv.Name))
				{
					m_dataTree[fv.Name].SubItems[1].Text = ValueString(fv);
				}
				else
				{
					ListViewItem item = m_lcData.Items.Add(fv.Name);
					m_dataTree[fv.Name] = item;
					item.SubItems.Add(ValueString(fv));
					if (fv.Name == m_lastSelectedField)
					{
						m_lcData.Items[item.Index].Selected = true;
						m_lcData.EnsureVisible(item.Index);
					}
				}
			}

			m_lcData.EndUpdate();

			if (fInitImage)
			{
				m_lcData.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
			}
		}

		/// <summary>
		/// Switches to virtual mode on an initial image or on first use. ClearRecordData detaches
		/// the handler whenever it leaves virtual mode, so the handler is attached once.
		/// ListDataSwap holds index-to-value changes.
		/// </summary>
		void UpdateRecordDataForList()
		{
			// Update data for list subscription -- virtual mode timeseries list update
			if (m_model.PopInitialImage() || !m_lcData.VirtualMode)
			{
				ClearRecordData();
				m_lcData.VirtualMode = true;
				m_lcData.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(RetrieveVirtualItem);
			}

			int listlen = m_model.ListDataLength;
			if (m_listData.Capacity < listlen)
			{
				m_listData.Capacity = listlen;
			}
			m_lcData.VirtualListSize = listlen;

			var dict = m_model.ListDataSwap;
			if (dict != null)
			{
				foreach (var pair in dict)
				{
					// Need to grow the list if any of these updates are beyond the end of the old list
					while (m_listData.Count <= pair.Key)
					{
						m_listData.Add("");
					}
					m_listData[pair.Key] = pair.Value;
				}
			}

			m_lcData.Invalidate();
		}

		/// <summary>
		/// The first column is the 1-based row number. Rows past the stored data show a blank
		/// value.
		/// </summary>
		void RetrieveVirtualItem(Object sender, RetrieveVirtualItemEventArgs e)
		{
			e.Item = new ListViewItem((e.ItemIndex+1).ToString());
			if (e.ItemIndex < m_listData.Count)
			{
				e.Item.SubItems.Add(m_listData[e.ItemIndex]);
			}
			else
			{
				e.Item.SubItems.Add("");
			}
		}

		/// <summary>
		/// Column 0 is the item's text. An existing subitem is replaced; otherwise empty subitems
		/// pad the gap. Example: an item with 1 subitem, column 3, gets blanks at 1 and 2 and the
		/// value at 3.
		/// </summary>
		void SetLVI(ListViewItem item, int column, string value)
		{
			if (column == 0)
			{
				item.Text = value;
			}
			else
			{
				if (item.SubItems.Count > column)
				{
					item.SubItems.RemoveAt(column);
					item.SubItems.Insert(column, new ListViewItem.ListViewSubItem(item, value));
				}
				else
				{
					while (item.SubItems.Count < column)
					{
						item.SubItems.Add("");  // add empty items if there are not enough supplied for the column index
					}
					item.SubItems.Add(value);
				}
			}
		}

		/// <summary>
		/// Adds blank rows until the row exists, keeping m_dataList in step with the list view's
		/// items.
		/// </summary>
		void SetLVI(int row, int column, string value)
		{
			ListViewItem lvi = null;
			while (m_dataList.Count <= row)
			{
				lvi = m_lcData.Items.Add("");
				m_dataList.Add(lvi);
			}

			if (row < m_dataList.Count)
			{
				lvi = m_dataList[row];
			}

			SetLVI(lvi, column, value);
		}


		/// <summary>
		/// Array values run down the rows from startRow; a single value fills one row.
		/// </summary>
		void WriteHistValues(FieldValue fv, int startRow, int column)
		{
			if (fv.Values != null)
			{
				for (int i = 0;  i < fv.Values.Count;  ++i)
				{
					SetLVI(startRow + i, column, fv.Values[i]);
				}
			}
			else if (fv.Value != null)
			{
				SetLVI(startRow, column, fv.Value);
			}
		}

		void UpdateRecordDataForHistory()
		{
			// Format shown for time series or for an actual request of field names
			//  [%DATE] | [field1] | [field2] | ...
			//  [val]   | [v1.1]  | [v1.2]  | ...
			//  [val]   | [v2.1]  | [v2.2]  | ...
			//
			// Format shown for attempted retrieval of the global field names:
			//  [%DATE] | [FIELDS] |
			//  [val]   | [name1]  |
			//  [val]   | [name2]  |
			//
			int colwidth = (int)(100.0 * m_XScaleFactor);

			// Unlike normal records, the history table is rebuilt from scratch on every update.
			// ClearRecordData resets the columns to Date alone.
			ClearRecordData();

			List<FieldValue> data = m_model.RecordData;
			Dictionary<string, FieldValue> dictFields = new Dictionary<string, FieldValue>();
			foreach (FieldValue fv in data)
			{
				dictFields.Add(fv.Name, fv);
			}
			List<string> colNames = null;
			if (dictFields.ContainsKey("%FIELDS"))
			{
				// The caller asked specifically about these fields
				colNames = new List<string>(dictFields["%FIELDS"].Values);
			}
			else
			{
				// Asked for a time-series of all fields
				colNames = new List<string>();
				foreach (FieldValue fv in data)
				{
					if (fv.Name != "%DATE")
					{
						colNames.Add(fv.Name);
					}
				}
			}
			colNames.Insert(0, "%DATE");

			// colIdx advances only for names that have data, so absent fields leave no empty
			// columns.
			var colIdx = 0;
			foreach (string name in colNames)
			{
				FieldValue fv = null;
				if (dictFields.ContainsKey(name))
				{
					fv = dictFields[name];

					// Add the column if there's already been one - %DATE automatically defines column 1
					if (colIdx > 0)
					{
						m_lcData.Columns.Add(name, colwidth);
					}

					WriteHistValues(fv, 0, colIdx);

					++colIdx;
				}
			}

			// If the caller requested a time-series of all fields, then there's a second optional table to account for
			if (dictFields.ContainsKey("%METAFIELDS"))
			{
				var metafields = dictFields["%METAFIELDS"];
				List<string> subfieldValues = metafields.Values;

				if (subfieldValues != null)
				{
					List<string> subfields = new List<string>(subfieldValues);

					// Add the first column which is just the field names (another instance of %FIELDS)
					subfields.Insert(0, "%FIELDS");

					// There's an empty line to separate the two tables
					var startingRow = m_lcData.Items.Count + 1;
					
					// We spill to the right before we spill to the bottom, so the additional fields are much less intrusive
					for (int i = 1; i < subfields.Count; ++i)
					{
						SetLVI(startingRow, i, subfields[i]);
					}

					// Move to the next row, since that's where we'll be starting to write
					startingRow += 1;

					// The second table starts again at column 0, reusing existing columns. It adds
					// unnamed ones only where it is wider; for example, 3 existing columns and 5
					// subfields add 2 columns.
					colIdx = 0;
					foreach (string name in subfields)
					{
						FieldValue fv = null;
						if (dictFields.ContainsKey(name))
						{
							fv = dictFields[name];

							// Add the column if there's a second round of columns to show
							if (colIdx >= m_lcData.Columns.Count)
							{
								m_lcData.Columns.Add("", colwidth);
							}

							WriteHistValues(fv, startingRow, colIdx);

							++colIdx;
						}
					}
				}
			}
		}

		void NormalRecordColumns()
		{
			m_lcData.Columns.Clear();
			m_lcData.Columns.Add("Field", (int)(100.0 * m_XScaleFactor));
			m_lcData.Columns.Add("Value", (int)(200.0 * m_XScaleFactor));
		}

		void HistoryColumns()
		{
			m_lcData.Columns.Clear();
			m_lcData.Columns.Add("Date", (int)(100.0 * m_XScaleFactor));
		}

		/// <summary>
		/// FindString matches the first item whose displayed text starts with the name,
		/// case-insensitively. Selecting it raises OnRecordChosen, which subscribes to the record.
		/// </summary>
		void HandleCreateRecordResponse()
		{
			RecViewModel.RecordAddResponse rar = m_model.CreateRecordResponse;
			if (rar.success)
			{
				m_lastSelectedRecord = rar.record;
				// Select the record in the list if it exists (it might not match the filter).
				int iRecord = m_lbRecords.FindString(rar.record);
				if (iRecord >= 0 && iRecord < m_lbRecords.Items.Count)
				{
					m_lbRecords.SelectedIndex = iRecord;
				}
			}
			else
			{
				MessageBox.Show(rar.failureReason, "Unable to create record " + rar.record, MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// The record query is closed only when one is open. Nulling the provider and filter
		/// afterwards keeps it from being closed twice.
		/// </summary>
		void ClearRecords()
		{
			UnsubscribeRec();
			m_lbRecords.Items.Clear();
			if (m_requestedProvider != null && m_requestedFilter != null)
			{
				if (m_client != null)
				{
					// Stop getting record creation and removal notifications for this record query.
					m_client.CloseRecordRequest(m_requestedDomain, m_requestedProvider, m_requestedGroup, m_requestedFilter);
				}
				m_requestedProvider = null;
				m_requestedFilter = null;
			}
		}

		/// <summary>
		/// The provider is read from the combo box's current text.
		/// </summary>
		void RequestGroups()
		{
			ClearGroups();
			m_requestedProvider = m_cbProviders.Text;

			if (m_client != null)
			{
				m_client.RequestGroups(m_requestedDomain, m_requestedProvider);
			}
		}

		/// <summary>
		/// Always starts at position 0. RequestMoreRecords continues from the position the model
		/// reports.
		/// </summary>
		void RequestRecords()
		{
			ClearRecords();
			m_requestedProvider = m_cbProviders.Text;
			m_requestedFilter = m_tbFilter.Text;

			if (m_cbGroups.SelectedIndex > 0)
			{
				m_requestedGroup = m_cbGroups.Text;
			}
			else
			{
				m_requestedGroup = "";
			}

			if (m_client != null)
			{
				m_client.RequestRecords(m_requestedDomain, m_requestedProvider, m_requestedGroup, m_requestedFilter, 0);
			}
		}

		void RequestMoreRecords()
		{
			if (m_model.MoreRecordsAvailable && m_client != null && m_requestedProvider != null && m_requestedFilter != null)
			{
				m_client.RequestRecords(m_requestedDomain, m_requestedProvider, m_requestedGroup, m_requestedFilter, m_model.RecordContinuationPosition);
			}
		}

		/// <summary>
		/// Sends an unsubscribe only when a subscription exists, but always clears the data view.
		/// </summary>
		void UnsubscribeRec()
		{
			if (m_requestedRecord != null && m_requestedProvider != null)
			{
				if (m_client != null)
				{
					m_client.SubscribeRecord(m_requestedDomain, m_requestedProvider, m_requestedGroup, m_requestedRecord, false);
				}
				m_requestedRecord = null;
			}
			ClearRecordData();
		}

		/// <summary>
		/// A null group is sent as an empty string, the default group.
		/// </summary>
		void CreateRecord(Domain domain, string provider, string group, string record, string field)
		{
			if (domain != Domain.Invalid && provider != null && record != null && m_client != null)
			{
				if (group == null)
				{
					group = "";
				}
				m_client.CreateRecord(domain, provider, group, record, field);
			}
		}

		/// <summary>
		/// Leaves virtual mode first: it detaches the handler, zeroes the size and then turns the
		/// mode off. History columns are restored afterwards.
		/// </summary>
		void ClearRecordData()
		{
			if (m_lcData.VirtualMode)
			{
				m_lcData.RetrieveVirtualItem -= new RetrieveVirtualItemEventHandler(RetrieveVirtualItem);
				m_lcData.VirtualListSize = 0;
				m_lcData.VirtualMode = false;
			}
			m_dataTree.Clear();
			m_dataList.Clear();
			m_listData.Clear();
			m_lcData.Items.Clear();
			// Restore correct headers after history data
			if (m_requestedDomain == Domain.History)
			{
				HistoryColumns();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out the child controls and wires their events; all five domain radio
		/// buttons share one CheckedChanged handler.
		/// </summary>
		void InitializeComponent()
		{
			components = new Container();
			m_recordSplitter = new SplitContainer();
			label1 = new Label();
			m_recCount = new Label();
			m_butAddRecord = new Button();
			m_lbRecords = new ListBox();
			label3 = new Label();
			m_lcData = new ListView();
			label4 = new Label();
			m_tbFilter = new TextBox();
			m_filterTimer = new System.Windows.Forms.Timer(components);
			label2 = new Label();
			m_radSub = new RadioButton();
			m_radListSub = new RadioButton();
			m_radPub = new RadioButton();
			m_radHist = new RadioButton();
			m_radLevel2 = new RadioButton();
			m_cbProviders = new ComboBox();
			m_labGroup = new Label();
			m_cbGroups = new ComboBox();
			((ISupportInitialize)m_recordSplitter).BeginInit();
			m_recordSplitter.Panel1.SuspendLayout();
			m_recordSplitter.Panel2.SuspendLayout();
			m_recordSplitter.SuspendLayout();
			SuspendLayout();
			//
			// m_recordSplitter
			//
			m_recordSplitter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_recordSplitter.Location = new Point(0, 93);
			m_recordSplitter.Name = "m_recordSplitter";
			m_recordSplitter.Orientation = Orientation.Horizontal;
			m_recordSplitter.Panel1.Controls.Add(label1);
			m_recordSplitter.Panel1.Controls.Add(m_recCount);
			m_recordSplitter.Panel1.Controls.Add(m_butAddRecord);
			m_recordSplitter.Panel1.Controls.Add(m_lbRecords);
			m_recordSplitter.Panel1.Controls.Add(label3);
			m_recordSplitter.Panel1MinSize = 50;
			m_recordSplitter.Panel2.Controls.Add(m_lcData);
			m_recordSplitter.Panel2MinSize = 50;
			m_recordSplitter.Size = new Size(582, 258);
			m_recordSplitter.SplitterDistance = 127;
			m_recordSplitter.TabIndex = 11;
			//
			// label1
			//
			label1.AutoSize = true;
			label1.Location = new Point(125, 10);
			label1.Name = "label1";
			label1.Size = new Size(108, 13);
			label1.TabIndex = 4;
			label1.Text = "matching current filter";
			//
			// m_recCount
			//
			m_recCount.Location = new Point(79, 10);
			m_recCount.Name = "m_recCount";
			m_recCount.Size = new Size(43, 13);
			m_recCount.TabIndex = 3;
			m_recCount.Text = "0";
			m_recCount.TextAlign = ContentAlignment.TopRight;
			//
			// m_butAddRecord
			//
			m_butAddRecord.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_butAddRecord.Location = new Point(489, 0);
			m_butAddRecord.Name = "m_butAddRecord";
			m_butAddRecord.Size = new Size(88, 23);
			m_butAddRecord.TabIndex = 2;
			m_butAddRecord.Text = "&Add record...";
			m_butAddRecord.UseVisualStyleBackColor = true;
			m_butAddRecord.Click += new EventHandler(OnAddRecord);
			//
			// m_lbRecords
			//
			m_lbRecords.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_lbRecords.FormattingEnabled = true;
			m_lbRecords.IntegralHeight = false;
			m_lbRecords.Location = new Point(3, 29);
			m_lbRecords.Name = "m_lbRecords";
			m_lbRecords.Size = new Size(576, 96);
			m_lbRecords.TabIndex = 1;
			m_lbRecords.SelectedIndexChanged += new EventHandler(OnRecordChosen);
			//
			// label3
			//
			label3.AutoSize = true;
			label3.Location = new Point(3, 10);
			label3.Name = "label3";
			label3.Size = new Size(50, 13);
			label3.TabIndex = 0;
			label3.Text = "&Records:";
			//
			// m_lcData
			//
			m_lcData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_lcData.FullRowSelect = true;
			m_lcData.GridLines = true;
			m_lcData.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			m_lcData.HideSelection = false;
			m_lcData.Location = new Point(3, 4);
			m_lcData.Name = "m_lcData";
			m_lcData.Size = new Size(576, 120);
			m_lcData.TabIndex = 0;
			m_lcData.UseCompatibleStateImageBehavior = false;
			m_lcData.View = View.Details;
			m_lcData.ItemDrag += new ItemDragEventHandler(OnDragField);
			m_lcData.SelectedIndexChanged += new EventHandler(OnFieldChosen);
			m_lcData.Resize += new EventHandler(OnDataResized);
			//
			// label4
			//
			label4.AutoSize = true;
			label4.Location = new Point(3, 68);
			label4.Name = "label4";
			label4.Size = new Size(67, 13);
			label4.TabIndex = 9;
			label4.Text = "Record &filter:";
			label4.TextAlign = ContentAlignment.TopRight;
			//
			// m_tbFilter
			//
			m_tbFilter.Location = new Point(76, 65);
			m_tbFilter.Name = "m_tbFilter";
			m_tbFilter.Size = new Size(286, 20);
			m_tbFilter.TabIndex = 10;
			m_tbFilter.TextChanged += new EventHandler(OnFilterChanged);
			//
			// m_filterTimer
			//
			m_filterTimer.Tick += new EventHandler(OnFilterTimerTick);
			//
			// label2
			//
			label2.AutoSize = true;
			label2.Location = new Point(21, 36);
			label2.Name = "label2";
			label2.Size = new Size(49, 13);
			label2.TabIndex = 5;
			label2.Text = "&Provider:";
			label2.TextAlign = ContentAlignment.TopRight;
			//
			// m_radSub
			//
			m_radSub.AutoSize = true;
			m_radSub.Checked = true;
			m_radSub.Location = new Point(4, 6);
			m_radSub.Name = "m_radSub";
			m_radSub.Size = new Size(83, 17);
			m_radSub.TabIndex = 0;
			m_radSub.TabStop = true;
			m_radSub.Text = "&Subscription";
			m_radSub.UseVisualStyleBackColor = true;
			m_radSub.CheckedChanged += new EventHandler(Domain_SelectedIndexChanged);
			//
			// m_radListSub
			//
			m_radListSub.AutoSize = true;
			m_radListSub.Location = new Point(109, 6);
			m_radListSub.Name = "m_radListSub";
			m_radListSub.Size = new Size(102, 17);
			m_radListSub.TabIndex = 1;
			m_radListSub.TabStop = true;
			m_radListSub.Text = "&List Subscription";
			m_radListSub.UseVisualStyleBackColor = true;
			m_radListSub.CheckedChanged += new EventHandler(Domain_SelectedIndexChanged);
			//
			// m_radPub
			//
			m_radPub.AutoSize = true;
			m_radPub.Location = new Point(233, 6);
			m_radPub.Name = "m_radPub";
			m_radPub.Size = new Size(73, 17);
			m_radPub.TabIndex = 2;
			m_radPub.TabStop = true;
			m_radPub.Text = "P&ublishing";
			m_radPub.UseVisualStyleBackColor = true;
			m_radPub.CheckedChanged += new EventHandler(Domain_SelectedIndexChanged);
			//
			// m_radHist
			//
			m_radHist.AutoSize = true;
			m_radHist.Location = new Point(330, 6);
			m_radHist.Name = "m_radHist";
			m_radHist.Size = new Size(57, 17);
			m_radHist.TabIndex = 3;
			m_radHist.TabStop = true;
			m_radHist.Text = "&History";
			m_radHist.UseVisualStyleBackColor = true;
			m_radHist.CheckedChanged += new EventHandler(Domain_SelectedIndexChanged);
			//
			// m_radLevel2
			//
			m_radLevel2.AutoSize = true;
			m_radLevel2.Location = new Point(408, 6);
			m_radLevel2.Name = "m_radLevel2";
			m_radLevel2.Size = new Size(60, 17);
			m_radLevel2.TabIndex = 4;
			m_radLevel2.TabStop = true;
			m_radLevel2.Text = "L&evel 2";
			m_radLevel2.UseVisualStyleBackColor = true;
			m_radLevel2.CheckedChanged += new EventHandler(Domain_SelectedIndexChanged);
			//
			// m_cbProviders
			//
			m_cbProviders.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cbProviders.FormattingEnabled = true;
			m_cbProviders.Location = new Point(76, 33);
			m_cbProviders.Name = "m_cbProviders";
			m_cbProviders.Size = new Size(286, 21);
			m_cbProviders.TabIndex = 6;
			m_cbProviders.SelectedIndexChanged += new EventHandler(OnProviderChanged);
			//
			// m_labGroup
			//
			m_labGroup.AutoSize = true;
			m_labGroup.Location = new Point(383, 36);
			m_labGroup.Name = "m_labGroup";
			m_labGroup.Size = new Size(39, 13);
			m_labGroup.TabIndex = 7;
			m_labGroup.Text = "&Group:";
			//
			// m_cbGroups
			//
			m_cbGroups.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cbGroups.FormattingEnabled = true;
			m_cbGroups.Location = new Point(425, 33);
			m_cbGroups.Name = "m_cbGroups";
			m_cbGroups.Size = new Size(154, 21);
			m_cbGroups.TabIndex = 8;
			m_cbGroups.SelectedIndexChanged += new EventHandler(OnGroupChanged);
			//
			// RecViewCtl
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_cbGroups);
			Controls.Add(m_cbProviders);
			Controls.Add(m_radLevel2);
			Controls.Add(m_radHist);
			Controls.Add(m_radPub);
			Controls.Add(m_radListSub);
			Controls.Add(m_radSub);
			Controls.Add(m_tbFilter);
			Controls.Add(label4);
			Controls.Add(m_labGroup);
			Controls.Add(m_recordSplitter);
			Controls.Add(label2);
			MinimumSize = new Size(448, 354);
			Name = "RecViewCtl";
			Size = new Size(582, 354);
			m_recordSplitter.Panel1.ResumeLayout(false);
			m_recordSplitter.Panel1.PerformLayout();
			m_recordSplitter.Panel2.ResumeLayout(false);
			((ISupportInitialize)m_recordSplitter).EndInit();
			m_recordSplitter.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// A history record name for the list box. ToString gives the text shown, while equality
		/// and hashing use the encoded name only.
		/// </summary>
		private class HistoryName
		{
			string m_encoded;
			string m_display;
			bool m_isFieldsRequest;

			public HistoryName(string encoded, string display, bool isFieldsRequest)
			{
				m_encoded = encoded;
				m_display = display;
				m_isFieldsRequest = isFieldsRequest;
			}

			public override string ToString()
			{
				return m_display;
			}

			public string Encoded
			{
				get { return m_encoded; }
			}

			public bool FieldsRequest
			{
				get { return m_isFieldsRequest; }
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
				{
					return false;
				}

				HistoryName test = obj as HistoryName;
				if (test == null)
				{
					return false;
				}

				return (test.Encoded == m_encoded);
			}

			public override int GetHashCode()
			{
				return Encoded.GetHashCode();
			}
		}

		/// <summary>
		/// An extended record name for the list box. It shows its display text but compares and
		/// hashes by the encoded name, so RemoveRecords can find it.
		/// </summary>
		private class ExtendedName
		{
			string m_encoded;
			string m_display;

			public ExtendedName(string encoded, string display)
			{
				m_encoded = encoded;
				m_display = display;
			}

			public override string ToString()
			{
				return m_display;
			}

			public string Encoded
			{
				get { return m_encoded; }
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
				{
					return false;
				}

				ExtendedName test = obj as ExtendedName;
				if (test == null)
				{
					return false;
				}

				return (test.Encoded == m_encoded);
			}

			public override int GetHashCode()
			{
				return Encoded.GetHashCode();
			}
		}
	}
}
