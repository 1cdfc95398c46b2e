/*
 * Runs a tray-resident monitor window for one named instance. A MonitorClient connection delivers
 * status-tree changes, notifications, credential requests and show-window requests through the
 * nested ClientSink. Most of these reach the form's public methods, which use BeginInvoke to move
 * the work onto the UI thread. Status and EventHistory hold the data, and the form pushes it into
 * the tree view and the event list when the window opens or an update arrives. Notifications go
 * either to a ToastManager or to the tray balloon, depending on settings kept in the current
 * user's registry. A user close only hides the window; Exit releases the icon, the toasts and the
 * client before ending the application.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using MonitorClientLib;

namespace ConnectMonitor
{
	/// <summary>
	/// The form also implements ToastManager.IShowStatus, so a ToastManager created with this form
	/// as its target can call back into it. Those callbacks, such as
	/// ShowStatusForNotification(uint), can arrive off the UI thread.
	/// </summary>
	public class MonitorForm : System.Windows.Forms.Form , ToastManager.IShowStatus
	{
        /// <summary>
        /// These indices follow the order in which InitializeComponent adds the pages to
        /// m_tabControl (status, event history, record viewer). They do not follow the pages'
        /// TabIndex values, which are 0, 2 and 1. Reordering the pages means changing these values
        /// too.
        /// </summary>
        const int c_tabPageStatus = 0;
        const int c_tabPageEvents = 1;
        const int c_tabPageRecordViewer = 2;

		/// <summary>
		/// Every setting below is a DWORD under this key in HKEY_CURRENT_USER. The booleans are
		/// stored as 0 or 1, and the toast corner is stored as its integer enum value.
		/// </summary>
		const string c_configKey = @"Software\IxviLin Ltd\CALVIZO Connect\ConnectMonitor";
		const string c_configAlwaysOnTopValue = "AlwaysOnTop";
		/// <summary>
		/// This value is the inverse of m_fToastNotify: 1 means balloon notifications, 0 means
		/// toasts.
		/// </summary>
		const string c_configUseWindowsNotifications = "UseWindowsNotifications";
		const string c_configNotifPositionInApp = "NotificationPositionInApp";
		const string c_configNotifPrimaryDisplay = "NotificationPrimaryDisplay";
		const string c_configNotifToastCorner = "NotificationToastCorner";
        /// <summary>
        /// This value is only read here, at startup, and is passed to the MonitorClient
        /// constructor. No option in the form writes it.
        /// </summary>
        const string c_configLogProto = "LogProto";

        bool m_fAlwaysOnTop = false;
        Status m_status;
        EventHistory m_eventHistory;
        CredentialForm m_credentialForm;
        MonitorClient m_monclient;
        /// <summary>
        /// Holds the status id of the most recent balloon or toast click target.
        /// ShowStatusForNotification() reads it after a BeginInvoke hop, so it carries the id
        /// across threads.
        /// </summary>
        uint m_lastNotificationId = 0;
        /// <summary>
        /// A value of -1 means no show request is pending. ShowMonitor stores the requested tab
        /// here, and DoShowMonitor consumes it and resets it.
        /// </summary>
        int m_showMonitorTab = -1;
		ToastManager m_toastMan;
		bool m_fNotifyPositionInApp = false;
		bool m_fNotifyPrimaryDisplay = false;
		ToastManager.EToastCorner m_toastCorner;
        bool m_fLogProto = false;
        string m_instanceName;
        /// <summary>
        /// This flag stays true until the first OpenWindow finishes. It gates the one-time DPI
        /// scaling of columns and icons and the initial tree expansion.
        /// </summary>
        bool m_firstOpen = true;
        /// <summary>
        /// The scale factors are DPI divided by 96, so they stay 1.0 until InitScaleFactors runs on
        /// the first open. Layout done before then uses unscaled sizes.
        /// </summary>
        double m_XScaleFactor = 1.0;
        double m_YScaleFactor = 1.0;
        /// <summary>
        /// Holds the application window handle reported by the client. It is kept so that a
        /// ToastManager created later in SetToastNotify can still be given it.
        /// </summary>
        IntPtr m_hwndAppWindow = IntPtr.Zero;
        /// <summary>
        /// Defaults to toasts. InitSettings can turn this off when the registry holds a nonzero
        /// UseWindowsNotifications value.
        /// </summary>
        bool m_fToastNotify = true;

		/// <summary>
		/// openTab below 0 builds the form hidden in the tray. A value of 0 or more selects that
		/// tab and opens the window at once.
		/// </summary>
		public MonitorForm(string instanceName, int openTab)
		{
            m_instanceName = instanceName;
            m_status = new Status();
            m_eventHistory = new EventHistory();

			InitializeComponent();
            // FixSizing runs right after the designer layout and before any scaling or client
            // attachment.
            m_recViewContent.FixSizing();

            // List-view insertion line is handled only on XP and later
            if (Environment.OSVersion.Version.Major == 5)
            {
                // GridLines is turned off when the OS major version is 5.
                m_lvEventHistory.GridLines = false;
            }

            // Ensure instname is non-null for notify functions
            if (instanceName == null)
            {
                // Only the local parameter is replaced. m_instanceName, set above, keeps the value
                // exactly as it was passed in.
                instanceName = "ConnectExcel";
            }

            // Read settings from registry
            InitSettings();

            // InitSettings must run before this check because it sets m_fToastNotify and the three
            // placement fields that are copied into the manager. If toasts are off, no
            // ToastManager exists until the options turn them on.
            if (m_fToastNotify)
            {
                // Init toast manager
                m_toastMan = new ToastManager(instanceName, this);
                m_toastMan.NotifyWithApp = m_fNotifyPositionInApp;
                m_toastMan.NotifyPrimaryDisplay = m_fNotifyPrimaryDisplay;
                m_toastMan.ToastCorner = m_toastCorner;
            }

            // Ensure window handle is loaded to allow Invoke calls
            IntPtr handle = this.Handle;

            // Init credential dialog
            m_credentialForm = new CredentialForm();
            
            // Init the client. Note that this must occur before the client socket connects, to ensure that
            // the call-backs for notification and status receipt have a suitable target.
            m_monclient = new MonitorClient(instanceName, new ClientSink(this, m_status, m_eventHistory, m_credentialForm), m_fLogProto);

            // Inject the client into the status processor - needed to know where to read the status data from
            m_status.Init(m_monclient.GetAppDataDirectory());

            // And into the credential dialog
            m_credentialForm.Init(m_monclient);

            // Begin client operations
            m_monclient.Start();
            
            // Init the window title
            if (instanceName != "ConnectExcel")
            {
                // A non-default instance name is appended to the balloon title, the tray tooltip
                // and the caption, so several monitors can be told apart. For example, an instance
                // named "B" gives a caption ending " - B".
                string inst = " (" + instanceName + ")";
                m_notifyIcon.BalloonTipTitle += inst;
                m_notifyIcon.Text += inst;
                this.Text += " - " + instanceName;
            }

            // Activate recview
            m_recViewContent.SetClient(m_monclient);

            // Select the appropriate tab
            if (openTab >= 0)
            {
                // Setting SelectedIndex raises OnTabSelected. OpenWindow then refreshes both views
                // and activates the record viewer if its tab is the one showing.
                m_tabControl.SelectedIndex = openTab;
                OpenWindow();
            }
            else
            {
                // Init the status tree - the connect pane. Otherwise, do it when we open the window
                DoUpdateStatus();       // forces client to load before visible status child = true
            }

            // Start checking the connection
            m_conCheckTimer.Enabled = true;

            // Make sure the handle is initialised
            m_showMonitorTab = -1;
            // The earlier read of Handle normally creates the handle already, so this call only
            // matters if it does not exist at this point.
            if (!IsHandleCreated)
            {
                CreateHandle();
            }
        }

        /// <summary>
        /// The tray menu's "View Status" item opens the window the same way a tray double-click
        /// does.
        /// </summary>
        private void viewStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenWindow();
        }

        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Exit();
        }

        /// <summary>
        /// The record viewer is deactivated on every close attempt, including those that only hide
        /// the window.
        /// </summary>
        private void MonitorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_recViewContent.ActivateView(false);
            
            // Minimise the window unless the program is terminating
            if (CloseReason.UserClosing == e.CloseReason)
            {
                // Cancelling the close keeps the form and its tray icon alive, so the user can
                // reopen it from the tray. The form is only hidden.
                Hide();
                e.Cancel = true;
            }
            else if (CloseReason.ApplicationExitCall != e.CloseReason)
            {
                // Application.Exit, called from Exit, raises FormClosing again with
                // ApplicationExitCall. That case is excluded here so Exit is not re-entered. Other
                // reasons, such as a system shutdown, start the full teardown.
                Exit();
            }
        }

        private void m_notifyIcon_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OpenWindow();
        }

        private void m_notifyIcon_BalloonTipClicked(object sender, System.EventArgs e)
        {
            // Clicking the balloon shows the status node of the last balloon, whose id Notify
            // stored in m_lastNotificationId.
            ShowStatusForNotification();
        }

        private void ShowStatusForNotification()
        {
            // The tab is selected before the window opens, so OpenWindow sees the status tab when
            // it decides whether to activate the record viewer.
            m_tabControl.SelectedIndex = c_tabPageStatus;
            OpenWindow();
            m_statusTree.Select();
            // The tree is refreshed inside OpenWindow before the node is looked up by id, so a
            // node that was just added can be found.
            m_status.SelectItem(m_statusTree, m_lastNotificationId);
        }

        private void conCheckTimer_Tick(object sender, System.EventArgs e)
        {
            // The timer ticks every 4000 ms. Once the client reports it is no longer connected,
            // the whole application shuts down, even while the window is hidden.
            if (!m_monclient.Connected)
            {
                Exit();
            }
        }

        private void OnTabSelected(object sender, System.EventArgs e)
        {
            // The record viewer is active only while its tab is showing.
            if (m_tabControl.SelectedIndex == c_tabPageRecordViewer)
            {
                m_recViewContent.ActivateView(true);
            }
            else
            {
                m_recViewContent.ActivateView(false);
            }
        }

        #region Always On Top

        private void MonitorForm_Activated(object sender, EventArgs e)
        {
            // Set to active
            this.Opacity = 1.0;
            // When the window is active it is fully opaque and not topmost, whatever the
            // always-on-top setting is.
            this.TopMost = false;
        }

        private void MonitorForm_Deactivate(object sender, EventArgs e)
        {
            // Set to always on top/opacity
            if (m_fAlwaysOnTop)
            {
                // Only when the always-on-top option is set does the inactive window float above
                // others at 60% opacity. It returns to opaque in MonitorForm_Activated.
                this.Opacity = 0.6;
                this.TopMost = true;
            }
        }

        /// <summary>
        /// Nothing happens, including the registry write, unless the value actually changes.
        /// Turning the option off also restores full opacity, so the window is not left faded.
        /// </summary>
        private void SetAlwaysOnTop(bool alwaysOnTop)
        {
            if (m_fAlwaysOnTop != alwaysOnTop)
            {
                m_fAlwaysOnTop = alwaysOnTop;
                TopMost = m_fAlwaysOnTop;
                if (!m_fAlwaysOnTop)
                {
                    Opacity = 1.0;
                }

                // Save the setting
                RegistryKey key = Registry.CurrentUser.CreateSubKey(c_configKey);
                // The boolean is stored as a DWORD (0 or 1). InitSettings reads it back by casting
                // to int.
                key.SetValue(c_configAlwaysOnTopValue, m_fAlwaysOnTop, RegistryValueKind.DWord);
            }
        }

        #endregion

        #region options
        /// <summary>
        /// The update applies only if at least one of the four values differs from the current
        /// state. Turning toasts off leaves any existing ToastManager in place. Notify stops
        /// routing to it because it checks m_fToastNotify.
        /// </summary>
        private void SetToastNotify(bool enableToast, bool withApp, bool primaryDisplay, ToastManager.EToastCorner toastCorner)
        {
            if (m_fToastNotify != enableToast || withApp != m_fNotifyPositionInApp ||
                m_fNotifyPrimaryDisplay != primaryDisplay || m_toastCorner != toastCorner)
            {
                if (enableToast)
                {
                    if (m_toastMan == null)
                    {
                        // A manager created here is too late for the constructor's setup, so it
                        // receives the application window handle that SetAppWindow has already
                        // stored.
                        m_toastMan = new ToastManager(m_instanceName, this);
                        m_toastMan.SetMainWindow(m_hwndAppWindow);
                    }
                    m_toastMan.NotifyWithApp = withApp;
                    m_toastMan.NotifyPrimaryDisplay = primaryDisplay;
                    m_toastMan.ToastCorner = toastCorner;
                }

                m_fToastNotify = enableToast;
                m_fNotifyPositionInApp = withApp;
                m_fNotifyPrimaryDisplay = primaryDisplay;
                m_toastCorner = toastCorner;

                // Save the setting to the registry - note that the setting is the inverse of
                // the m_fToastNotify setting.
                bool useWindowsNotifications = !m_fToastNotify;
                // CreateSubKey opens the key if it exists and creates it otherwise. This lets the
                // first save work on a machine with no stored settings.
                RegistryKey key = Registry.CurrentUser.CreateSubKey(c_configKey);
                key.SetValue(c_configUseWindowsNotifications, useWindowsNotifications, RegistryValueKind.DWord);
                key.SetValue(c_configNotifPositionInApp, m_fNotifyPositionInApp, RegistryValueKind.DWord);
                key.SetValue(c_configNotifPrimaryDisplay, m_fNotifyPrimaryDisplay, RegistryValueKind.DWord);
                key.SetValue(c_configNotifToastCorner, (int)m_toastCorner, RegistryValueKind.DWord);
            }
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The callback passed to OptionsForm asks for confirmation before it clears every
            // suppression kept in m_status.
            OptionsForm optsForm = new OptionsForm(new OptionsForm.ResetSuppressedNotifications(
                () => {
                    if (DialogResult.Yes == MessageBox.Show("Are you sure to wish to re-enable all suppressed notifications?",
                        "Reset notifications", MessageBoxButtons.YesNo))
                    {
                        m_status.ResetSuppressedNotifications();
                    }
                }));

            optsForm.m_fAlwaysOnTop = m_fAlwaysOnTop;
            // The dialog shows the Windows-notifications choice, which is the inverse of
            // m_fToastNotify. It is inverted again when the result is applied below.
            optsForm.m_fWindowsNotif = !m_fToastNotify;
            optsForm.m_fPositionInApp = m_fNotifyPositionInApp;
            optsForm.m_fForcePrimaryDisplay = m_fNotifyPrimaryDisplay;
            optsForm.m_notifCorner = m_toastCorner;
            optsForm.Init();

            // Cancelling the dialog changes nothing. On OK, each setter compares against the
            // current state and writes the registry only for real changes.
            if (DialogResult.OK == optsForm.ShowDialog())
            {
                SetAlwaysOnTop(optsForm.m_fAlwaysOnTop);
                SetToastNotify(!optsForm.m_fWindowsNotif, optsForm.m_fPositionInApp, optsForm.m_fForcePrimaryDisplay, optsForm.m_notifCorner);
            }
        }
        #endregion

        private void OnDoubleClickEvent(object sender, EventArgs e)
        {
            if (m_lvEventHistory.FocusedItem != null)
            {
                // The focused row's index is mapped through EventHistory to the status id recorded
                // with that event.
                uint id = m_eventHistory.GetStatusIdFromIndex(m_lvEventHistory.FocusedItem.Index);
                if (m_status.SelectItem(m_statusTree, id))
                {
                    // The view moves to the status tab only when SelectItem reports that it found
                    // the node, so an event whose source node is gone leaves the view where it
                    // was.
                    m_tabControl.SelectedIndex = c_tabPageStatus;
                }
            }
        }

        private void OnEventListResized(object sender, EventArgs e)
        {
            ResizeEventListColumns();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // Escape is detected by comparing the message's WParam with Keys.Escape, not
                // keyData. Other keys go straight to the base handler.
                if (msg.WParam.ToInt32() == (int)Keys.Escape)
                {
                    // The window hides only when ActivateView(false) returns true. Otherwise
                    // Escape falls through to the base handler at the end.
                    if (m_recViewContent.ActivateView(false) == true)
                    {
                        Hide();//If user press ESC ,will close Monitor   
                    }
                }
                else
                {
                    return base.ProcessCmdKey(ref msg, keyData);
                }
            }
            catch (Exception ex)
            {
                // After the message box, execution continues to the base handler below, so the key
                // is still processed normally.
                MessageBox.Show("Key Overrided Events Error:" + ex.Message);//Will not get the message if user press ESC
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Each value is unboxed as an int inside its own try block. A stored DWORD arrives as an
        /// int. A missing value returns the boxed bool default false, which throws
        /// InvalidCastException when cast. That exception is caught, so the field keeps its initial
        /// value. If the key does not exist at all, every field keeps its default.
        /// </summary>
        private void InitSettings()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(c_configKey);
            if (key != null)
            {
                // Always on top
                object data = key.GetValue(c_configAlwaysOnTopValue, false);
                if (data != null)
                {
                    try
                    {
                        m_fAlwaysOnTop = ((int)data != 0);
                        // TopMost is applied at once so that the startup state matches the saved
                        // option before the window is ever shown.
                        TopMost = m_fAlwaysOnTop;
                    }
                    catch (InvalidCastException)
                    {
                    }
                }

                // Use Windows notifications
                data = key.GetValue(c_configUseWindowsNotifications, false);
                if (data != null)
                {
                    try
                    {
                        // A stored 0 means toasts, and any nonzero value means Windows balloons.
                        m_fToastNotify = ((int)data == 0);
                    }
                    catch (InvalidCastException)
                    {
                    }
                }

                // Position notifications in App
                data = key.GetValue(c_configNotifPositionInApp, false);
                if (data != null)
                {
                    try
                    {
                        m_fNotifyPositionInApp = ((int)data != 0);
                    }
                    catch (InvalidCastException)
                    {
                    }
                }

                // Position notifications on Primary display
                data = key.GetValue(c_configNotifPrimaryDisplay, false);
                if (data != null)
                {
                    try
                    {
                        m_fNotifyPrimaryDisplay = ((int)data != 0);
                    }
                    catch (InvalidCastException)
                    {
                    }
                }

                // Position notifications in corner
                data = key.GetValue(c_configNotifToastCorner, 0);
                if (data != null)
                {
                    try
                    {
                        // When the value is absent, the default is a boxed 0. A stored value that
                        // cannot be unboxed to the enum leaves m_toastCorner at its default.
                        m_toastCorner = (ToastManager.EToastCorner)data;
                    }
                    catch (InvalidCastException)
                    {
                    }
                }

                // Log protocol
                data = key.GetValue(c_configLogProto, false);
                if (data != null)
                {
                    try
                    {
                        m_fLogProto = ((int)data != 0);
                    }
                    catch (InvalidCastException)
                    {
                    }
                }
            }
        }

        void OpenWindow()
        {
            this.Show();
            // The user32 SetForegroundWindow call comes before Activate. This brings a window
            // opened from the tray or from a background request to the front.
            SetForegroundWindow(this.Handle);
            Activate();

            // InitScaleFactors must run before ResizeEventListColumns(true), because the column
            // scaling multiplies by XScaleFactor.
            if (m_firstOpen)
            {
                // Get scale factor from graphics
                InitScaleFactors();
            }

            // Scale the event list columns on first open, then fit the last column to the available width
            ResizeEventListColumns(m_firstOpen);
            
            // Before showing a window, update the status with the real data (this forces a reload in case
            // the time has not been updated since the program opened)
            DoUpdateStatus();
            // Both views are rebuilt from their stores on every open, because updates are only
            // applied while the form's handle exists.
            DoUpdateHistory();

            if (m_tabControl.SelectedIndex == c_tabPageRecordViewer)
            {
                m_recViewContent.ActivateView(true);
            }
            
            // Initialise the window positions and expansion on first open
            if (m_firstOpen)
            {
                // The initial expansion runs once, after the first status load, so later opens
                // keep the user's expanded and collapsed nodes.
                m_status.SetTreeInitialExpansion(m_statusTree);
                m_firstOpen = false;
            }
        }

        /// <summary>
        /// DpiX and DpiY are divided by 96 to get the scale factors. Their rounded average picks
        /// the icon size. For example, 144 dpi gives scale factors of 1.5 and a size of 144, which
        /// selects the 24-pixel icons. 120 dpi selects the 20-pixel icons, and 192 dpi or more
        /// selects the 32-pixel icons. Below 120 the designer's default list stays.
        /// </summary>
        void InitScaleFactors()
        {
            Graphics gfx = this.CreateGraphics();

            m_XScaleFactor = ((double)gfx.DpiX) / 96.0;
            m_YScaleFactor = ((double)gfx.DpiY) / 96.0;
            int size = (int)((((double)gfx.DpiX) + ((double)gfx.DpiY)) / 2.0 + 0.5);

            gfx.Dispose();

            // Factors are passed through the public properties to the record viewer before the
            // tree is positioned, so both use the same scale.
            m_recViewContent.InitScaling(XScaleFactor, YScaleFactor);

            PositionStatusTree();

            if (size >= 192)
            {
                m_statusTree.ImageList = m_statusIcons32;
                m_lvEventHistory.SmallImageList = m_statusIcons32;
            }
            else if (size >= 144)
            {
                m_statusTree.ImageList = m_statusIcons24;
                m_lvEventHistory.SmallImageList = m_statusIcons24;
            }
            else if (size >= 120)
            {
                m_statusTree.ImageList = m_statusIcons20;
                m_lvEventHistory.SmallImageList = m_statusIcons20;
            }
        }

        public double XScaleFactor
        {
            get
            {
                return m_XScaleFactor;
            }
        }

        public double YScaleFactor
        {
            get
            {
                return m_YScaleFactor;
            }
        }

        /// <summary>
        /// Each step checks for null and clears the field, so a second call is harmless. This
        /// matters because the timer, a disconnect and the menu can all reach Exit.
        /// </summary>
        private void Exit()
        {
            // Remove icon from tray
            if (null != m_notifyIcon)
            {
                m_notifyIcon.Visible = false;
                // Clearing Icon before Dispose removes the tray icon at once, so no stale icon is
                // left in the notification area after exit.
                m_notifyIcon.Icon = null;
                m_notifyIcon.Dispose();
                m_notifyIcon = null;
            }

            // Force any open toasts to close since they can act on non-extant componants, potentially
            // causing a crash.
            if (null != m_toastMan)
            {
                m_toastMan.Stop();
                m_toastMan = null;
            }

            if (null != m_monclient)
            {
                m_monclient.Dispose();
                m_monclient = null;

                if (null != m_recViewContent)
                {
                    // The record viewer is detached from the disposed client so it holds no
                    // reference to a client that no longer works.
                    m_recViewContent.SetClient(null);
                }
            }

            // Application.Exit raises FormClosing with ApplicationExitCall, which
            // MonitorForm_FormClosing deliberately lets through.
            Application.Exit();
        }

        /// <summary>
        /// Scaling is requested only on the first open, because ScaleListViewCols multiplies the
        /// current widths and repeated calls would keep growing them.
        /// </summary>
        void ResizeEventListColumns(bool scaleCols = false)
        {
            if (scaleCols)
            {
                ScaleListViewCols(m_lvEventHistory);
            }
            ResizeListViewFinalColumn(m_lvEventHistory);
        }

        /// <summary>
        /// The last column takes whatever client width the other columns leave. For example, a
        /// width of 581 minus 132 and 120 gives 329. If the fixed columns already fill the view,
        /// the last column is left unchanged.
        /// </summary>
        static public void ResizeListViewFinalColumn(ListView lv)
        {
            // Resize the dynamically-sized last column to fit the list-view.
            if (lv.Columns.Count > 0)
            {
                int sizeFixedCols = 0;
                for (int i = 0; i < lv.Columns.Count - 1; i++)
                {
                    sizeFixedCols += lv.Columns[i].Width;
                }

                int freeSize = lv.ClientSize.Width - sizeFixedCols;
                if (freeSize > 0)
                {
                    lv.Columns[lv.Columns.Count - 1].Width = freeSize - 1;
                    lv.Columns[lv.Columns.Count - 1].Width = freeSize;  // due to bugginess in rendering
                }
            }
        }

        void ScaleListViewCols(ListView lv)
        {
            // Resize each column in proportion to screen resolution
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                // Each width is multiplied and truncated. At a scale of 1.5 the designer widths
                // 132, 120 and 200 become 198, 180 and 300.
                lv.Columns[i].Width = (int)(lv.Columns[i].Width * XScaleFactor);
            }
        }

        private void MonitorForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            // The page index to show
            int topicIndex = 0;

            // Determine which content we are displaying
            switch (m_tabControl.SelectedIndex)
            {
            case c_tabPageStatus:
                // Help topic ids 1 to 3 follow the tab order. Any other SelectedIndex, such as -1,
                // leaves topicIndex at 0 and no help opens.
                topicIndex = 1;
                break;
            case c_tabPageEvents:
                topicIndex = 2;
                break;
            case c_tabPageRecordViewer:
                topicIndex = 3;
                break;
            }

            if (0 != topicIndex)
            {
                string topicIndexString = topicIndex.ToString();
                // The help file is found under the resource home directory supplied by the client,
                // so this handler needs m_monclient to be non-null.
                Help.ShowHelp(this, m_monclient.GetResHomeDirectory() + @"\docs\Garrera.chm", HelpNavigator.TopicId, topicIndexString);
            }
        }

        private void OnStatusTreeMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Right-button context menu
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                Point p = new Point(e.X, e.Y);
                TreeNode node = m_statusTree.GetNodeAt(p);
                if (node != null)
                {
                    // The right-clicked node is selected first, because the suppress menu item's
                    // handler acts on m_statusTree.SelectedNode.
                    m_statusTree.SelectedNode = node;

                    // Update the check-box state of the "suppress notifications" to reflect the
                    // status. It can be one of a three state, because of the capability of cascading
                    // the state to subordinate nodes.
                    switch (m_status.GetNotifySuppression(node))
                    {
                    case Status.ENotifySuppression.Unsuppressed:
                        m_suppressNotificationsMenuItem.Enabled = true;
                        m_suppressNotificationsMenuItem.Checked = false;
                        break;
                    case Status.ENotifySuppression.Suppressed:
                        m_suppressNotificationsMenuItem.Enabled = true;
                        m_suppressNotificationsMenuItem.Checked = true;
                        break;
                    case Status.ENotifySuppression.ParentSuppressed:
                        // A node suppressed through an ancestor is shown checked but disabled, so
                        // it cannot be toggled on its own from here.
                        m_suppressNotificationsMenuItem.Enabled = false;
                        m_suppressNotificationsMenuItem.Checked = true;
                        break;
                    }

                    m_statusPopupMenu.Show(m_statusTree, p);
                }
            }
        }

        private void OnTreeSuppressNotifications(object sender, System.EventArgs e)
        {
            // switch the suppression state of the selected node
            if (m_statusTree.SelectedNode != null)
            {
                // The change happens in m_status only. Nothing here refreshes the tree, and later
                // checks in Notify use the new state.
                m_status.ToggleNotifySuppression(m_statusTree.SelectedNode);
            }
        }

        private void OnStatusTreeSelect(object sender, TreeViewEventArgs e)
        {
            // PopulateInfoPanel fills the property list and reports whether there is anything to
            // show. The lower panel is collapsed when there is not.
            bool fShowInfoView = m_status.PopulateInfoPanel(m_infoView, m_statusTree.SelectedNode);
            m_infoSplitter.Panel2Collapsed = !fShowInfoView;
            if (fShowInfoView)
            {
                // Resize the info view
                if (m_infoView.Items.Count > 0)
                {
                    ListViewItem lvlast = m_infoView.Items[m_infoView.Items.Count - 1];
                    // This is the bottom edge of the last row, in list coordinates.
                    int iLastInfoRowHeight = lvlast.Position.Y + lvlast.Bounds.Height;

                    // The divider position in the splitter contol:
                    m_infoSplitter.SplitterDistance = m_infoSplitter.Height - iLastInfoRowHeight -
                        (int)(10.0 * YScaleFactor);

                    m_infoView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                }

                InfoViewResize();
            }
        }

        // Resize the var-width column of the listview holding the info view for the selected
        // tree-view object.
        void InfoViewResize()
        {
            if (m_infoView.Columns.Count >= 2)
            {
                // The value column fills the width left after the property column, minus 8 pixels.
                // For example, 578 - 150 - 8 = 420.
                m_infoView.Columns[1].Width = (m_infoView.Width - m_infoView.Columns[0].Width - 4 - 4);
            }
        }

        private void OnInfoViewResize(object sender, EventArgs e)
        {
            // The value column is recalculated only while the lower panel is visible.
            if (!m_infoSplitter.Panel2Collapsed)
            {
                InfoViewResize();
            }
        }

        private void m_infoSplitter_Panel1_Resize(object sender, System.EventArgs e)
        {
            PositionStatusTree();
        }

        void PositionStatusTree()
        {
            // Resize the tree inside panel 1 (probably not in the most efficient way)
            // Size, not Width/Height: Mono's SplitterPanel reports those as 0 while its tab is hidden.
            int width = m_infoSplitter.Panel1.Size.Width;
            int height = m_infoSplitter.Panel1.Size.Height;
            // One scaled pixel is subtracted and the result truncated. At a scale of 1.5 a
            // 584-pixel panel gives a 582-pixel tree.
            m_statusTree.Width = (int)(width - 1.0 * XScaleFactor);
            m_statusTree.Height = (int)(height - 1.0 * YScaleFactor);
        }

        private void m_infoSplitter_Panel2_Resize(object sender, System.EventArgs e)
        {
            // Resize the list view inside panel 2
            int width = m_infoSplitter.Panel2.Size.Width;
            int height = m_infoSplitter.Panel2.Size.Height;
            // This matches PositionStatusTree for the lower panel, keeping the info list one
            // scaled pixel inside its panel.
            m_infoView.Width = (int)(width - 1.0 * XScaleFactor);
            m_infoView.Height = (int)(height - 1.0 * YScaleFactor);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // The components container owns the tray icon, the context menus, the timer and
                // the image lists, so they are released here.
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Receives the MonitorClient callbacks. It writes incoming data into the shared Status,
        /// EventHistory and CredentialForm objects, then asks the form to refresh. The form's
        /// public methods post that refresh to the UI thread.
        /// </summary>
        class ClientSink : MonitorClient.ISink
        {
            MonitorForm m_mainForm;
            Status m_status;
            EventHistory m_eventHistory;
            CredentialForm m_credForm;
            public ClientSink(MonitorForm form, Status status, EventHistory eventHistory, CredentialForm credForm)
            {
                m_mainForm = form;
                m_status = status;
                m_eventHistory = eventHistory;
                m_credForm = credForm;
            }
            public override void OnStatus(uint id, uint idParent, string name, string value, Indication ind, bool initialImage)
            {
                // A refresh is posted only when Update reports a change. Updates that leave the
                // data unchanged cost no UI work.
                if (m_status.Update(new Status.NodeUpdate(id, idParent, name, value, ind, initialImage)))
                {
                    m_mainForm.UpdateStatus();
                }
            }
            /// <summary>
            /// A NodeUpdate built from the id alone is passed to Update for a status deletion.
            /// </summary>
            public override void OnStatusDelete(uint id)
            {
                if (m_status.Update(new Status.NodeUpdate(id)))
                {
                    m_mainForm.UpdateStatus();
                }
            }
            public override void OnNotify(uint id, string balloonTitle, string message, Indication ind, bool showNotification, bool addEventHistory, DateTime datetime)
            {
                // A Wait indication is forwarded even when showNotification is false. The show
                // flag is passed along, so the toast path receives it, while the balloon path in
                // Notify shows nothing without it.
                if (showNotification || Indication.Wait == ind)
                {
                    m_mainForm.Notify(id, balloonTitle, message, ind, showNotification);
                }
                if (addEventHistory)
                {
                    // The history view is refreshed only when Add reports that the item was
                    // accepted.
                    if (m_eventHistory.Add(new EventHistory.Item(id, message, balloonTitle, ind, datetime)))
                    {
                        m_mainForm.UpdateHistory();
                    }
                }
            }
            public override void OnShowMonitor(int tab)
            {
                m_mainForm.ShowMonitor(tab);
            }
            public override void OnAppWindow(UInt64 hwnd)
            {
                // The 64-bit value is converted through long into an IntPtr.
                m_mainForm.SetAppWindow(( IntPtr )( long )hwnd);
            }
            public override void OnCredentialRequest(string provclass, string provider, string id, bool passwordOnly, string existingUsername)
            {
                // Credential requests go straight to the credential dialog, without going through
                // the form.
                m_credForm.CredentialRequest(provclass, provider, id, passwordOnly, existingUsername);
            }
            public override void OnDisconnected()
            {
                m_mainForm.NotifyDisconnected();
            }
        }
        #region ToastManager.IShowStatus

        /// <summary>
        /// Nothing is scheduled if no window handle exists. The constructor forces the handle early
        /// so that callbacks arriving after the client starts can be posted.
        /// </summary>
        public void UpdateStatus()
        {
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(DoUpdateStatus)); // ensures it gets run on the right thread
            }
        }

        void DoUpdateStatus()
        {
            // Runs on the UI thread and applies the status data held by Status to the tree.
            m_status.ProcessUpdates(m_statusTree);
        }

        /// <summary>
        /// Part of IShowStatus, through which a ToastManager asks for a node to be shown. The id is
        /// stored before the hop to the UI thread, where the parameterless overload reads it.
        /// </summary>
        public void ShowStatusForNotification(uint statusId)
        {
            m_lastNotificationId = statusId;
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(ShowStatusForNotification)); // ensures it gets run on the right thread
            }
        }

        public void Notify(uint id, string balloonTitle, string message, MonitorClientLib.Indication ind, bool show)
        {
            // A notification suppressed for this id, or through an ancestor of its node, is
            // dropped, and neither toast nor balloon appears.
            if (!m_status.IsNotifySuppressed(id))
            {
                // Switch notification method - Windows balloon or toast
                if (m_fToastNotify)
                {
                    // The toast path calls the manager directly on the calling thread, with the
                    // show flag passed through. Only the balloon path switches threads here.
                    m_toastMan.Show(ind, balloonTitle, message, id, show);
                }
                else if (show)
                {
                    // Mono's NotifyIcon makes the balloon a window of the calling thread, which
                    // must be the UI thread for it to be drawn and closed.
                    if (InvokeRequired)
                    {
                        // The same call is re-posted to the UI thread with the same arguments. The
                        // UI-thread call then finds InvokeRequired false and goes on to show the
                        // balloon.
                        BeginInvoke(new MethodInvoker(() => Notify(id, balloonTitle, message, ind, show)));
                        return;
                    }

                    // Save the ID of the notification
                    m_lastNotificationId = id;

                    // Put the message into the tooltip
                    m_notifyIcon.BalloonTipText = message;

                    // length of time in milliseconds that the balloon tip should be displayed if the user does not move the mouse over the 
                    // balloon tip and the operating system is Windows 2000 or earlier. If the user moves the mouse over the balloon tip, 
                    // the balloon tip will be displayed until the mouse is moved away, regardless of the value specified for this property. 
                    // If the operating system is Windows Vista or later, this value is ignored and the balloon tip remains visible until 
                    // the user moves the mouse or clicks the balloon tip. 
                    int balloonTimeout = 3000;

                    // Map from indication to icon
                    switch (ind)
                    {
                    case Indication.Alarm:
                        m_notifyIcon.BalloonTipIcon = ToolTipIcon.Error;
                        break;
                    case Indication.Warning:
                        m_notifyIcon.BalloonTipIcon = ToolTipIcon.Warning;
                        break;
                    case Indication.Info:
                        m_notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
                        break;
                    case Indication.Wait:
                        m_notifyIcon.BalloonTipIcon = ToolTipIcon.None;
                        // Wait notifications request 6000 ms instead of the 3000 ms used for the
                        // other indications.
                        balloonTimeout = 6000;
                        break;
                    default:
                        m_notifyIcon.BalloonTipIcon = ToolTipIcon.None;
                        break;
                    }

                    // Title of balloon tip
                    m_notifyIcon.BalloonTipTitle = "CALVIZO Connect " + balloonTitle;

                    // Show
                    m_notifyIcon.ShowBalloonTip(balloonTimeout);
                }
            }
        }

        /// <summary>
        /// Uses the same handle check and BeginInvoke hop as UpdateStatus, for the event list.
        /// </summary>
        public void UpdateHistory()
        {
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(DoUpdateHistory)); // ensures it gets run on the right thread
            }
        }
        
        void DoUpdateHistory()
        {
            m_eventHistory.ProcessUpdates(m_lvEventHistory);
        }
        
        /// <summary>
        /// The tab travels to the UI thread through m_showMonitorTab rather than as an argument. A
        /// newer request that arrives before the posted call runs replaces the older one.
        /// </summary>
        public void ShowMonitor(int tab)
        {
            // The index in the tab control of the window to show. The remote will update this whenever it needs or wishes
            // to display something new, or not at all.
            // If it is invalid, nothing is shown.
            m_showMonitorTab = tab;
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(DoShowMonitor)); // ensures it gets run on the right thread
            }
        }

        void DoShowMonitor()
        {
            // The window opens before the tab is chosen, so the record viewer is activated once:
            // by OpenWindow if its tab already shows, else by OnTabSelected.
            OpenWindow();
            // The tab is selected after the window is shown. OnTabSelected then activates the
            // record viewer if that tab is chosen.
            m_tabControl.SelectedIndex = m_showMonitorTab;
            m_showMonitorTab = -1;
        }

        /// <summary>
        /// The handle is kept even if no ToastManager exists yet. SetToastNotify passes it to a
        /// manager created later.
        /// </summary>
        public void SetAppWindow(IntPtr hwnd)
        {
            m_hwndAppWindow = hwnd;
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(DoSetAppWindow));
            }
        }

        void DoSetAppWindow()
        {
            if (null != m_toastMan)
            {
                m_toastMan.SetMainWindow(m_hwndAppWindow);
            }
        }

        /// <summary>
        /// Together with conCheckTimer_Tick, this is one of the two paths by which a lost
        /// connection ends the program.
        /// </summary>
        public void NotifyDisconnected()
        {
            if (IsHandleCreated)
            {
                // Since quitting on disconnection involves disposal of forms, doing it from the background thread
                // introduces lockup. Here, instead, we defer the exit to the actions queued on the UI thread.
                BeginInvoke(new MethodInvoker(DoNotifyDisconnected));
            }
        }

        void DoNotifyDisconnected()
        {
            Exit();
        }

        #endregion

        #region Window import
		/// <summary>
		/// This is the user32 function used by OpenWindow to bring the window to the front.
		/// </summary>
		[DllImport ( "user32.dll" )]
		static public extern bool SetForegroundWindow( IntPtr hWnd );
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Created in the components container and visible from startup. It is the form's presence
        /// in the tray while the window is hidden.
        /// </summary>
        private System.Windows.Forms.NotifyIcon m_notifyIcon;
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem viewStatusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.TabControl m_tabControl;
        private System.Windows.Forms.TabPage tabPageStatus;
        private System.Windows.Forms.TabPage tabPageRecView;
        /// <summary>
        /// This is the designer's default icon list for the tree and event list. It stays in use
        /// below 120 dpi.
        /// </summary>
        private System.Windows.Forms.ImageList m_statusIcons;
        /// <summary>
        /// The interval is 4000 ms. It is enabled at the end of the constructor, once the client
        /// has started.
        /// </summary>
        private System.Windows.Forms.Timer m_conCheckTimer;
        private RecViewCtl m_recViewContent;
        private TreeView m_statusTree;
        private MenuStrip menuStrip1;
        private TabPage tabPageEventHistory;
        private ListView m_lvEventHistory;
        private ColumnHeader colTime;
        private ColumnHeader colEvent;
        private ContextMenuStrip m_statusPopupMenu;
        private System.Windows.Forms.ToolStripMenuItem m_suppressNotificationsMenuItem;
        private Label label1;
        private ColumnHeader colSource;
        private SplitContainer m_infoSplitter;
        private ListView m_infoView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ToolStripMenuItem m_optionsToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private Label label2;
        /// <summary>
        /// Alternate icon lists for higher DPI, chosen once by InitScaleFactors. They keep the same
        /// four image keys in the same order, so image indices stay valid.
        /// </summary>
        private ImageList m_statusIcons20;
        private ImageList m_statusIcons24;
        private ImageList m_statusIcons32;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitorForm));
            this.m_notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.tabPageStatus = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.m_infoSplitter = new System.Windows.Forms.SplitContainer();
            this.m_statusTree = new System.Windows.Forms.TreeView();
            this.m_statusIcons = new System.Windows.Forms.ImageList(this.components);
            this.m_infoView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.tabPageEventHistory = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.m_lvEventHistory = new System.Windows.Forms.ListView();
            this.colTime = new System.Windows.Forms.ColumnHeader();
            this.colSource = new System.Windows.Forms.ColumnHeader();
            this.colEvent = new System.Windows.Forms.ColumnHeader();
            this.tabPageRecView = new System.Windows.Forms.TabPage();
            this.m_recViewContent = new RecViewCtl();
            this.m_conCheckTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.m_optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_statusPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_suppressNotificationsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_statusIcons20 = new System.Windows.Forms.ImageList(this.components);
            this.m_statusIcons24 = new System.Windows.Forms.ImageList(this.components);
            this.m_statusIcons32 = new System.Windows.Forms.ImageList(this.components);
            this.m_contextMenuStrip.SuspendLayout();
            this.m_tabControl.SuspendLayout();
            this.tabPageStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_infoSplitter)).BeginInit();
            this.m_infoSplitter.Panel1.SuspendLayout();
            this.m_infoSplitter.Panel2.SuspendLayout();
            this.m_infoSplitter.SuspendLayout();
            this.tabPageEventHistory.SuspendLayout();
            this.tabPageRecView.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.m_statusPopupMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_notifyIcon
            // 
            this.m_notifyIcon.BalloonTipText = "Hello";
            this.m_notifyIcon.BalloonTipTitle = "Garrera Excel Monitor";
            this.m_notifyIcon.ContextMenuStrip = this.m_contextMenuStrip;
            this.m_notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("m_notifyIcon.Icon")));
            this.m_notifyIcon.Text = "Garrera Excel Monitor";
            this.m_notifyIcon.Visible = true;
            this.m_notifyIcon.BalloonTipClicked += new System.EventHandler(this.m_notifyIcon_BalloonTipClicked);
            this.m_notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_notifyIcon_MouseDoubleClick);
            // 
            // m_contextMenuStrip
            // 
            this.m_contextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.m_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewStatusToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.m_contextMenuStrip.Name = "m_contextMenuStrip";
            this.m_contextMenuStrip.Size = new System.Drawing.Size(135, 48);
            // 
            // viewStatusToolStripMenuItem
            // 
            this.viewStatusToolStripMenuItem.Name = "viewStatusToolStripMenuItem";
            this.viewStatusToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.viewStatusToolStripMenuItem.Text = "View Status";
            this.viewStatusToolStripMenuItem.Click += new System.EventHandler(this.viewStatusToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // m_tabControl
            // 
            this.m_tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tabControl.Controls.Add(this.tabPageStatus);
            this.m_tabControl.Controls.Add(this.tabPageEventHistory);
            this.m_tabControl.Controls.Add(this.tabPageRecView);
            this.m_tabControl.Location = new System.Drawing.Point(8, 27);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.m_tabControl.Size = new System.Drawing.Size(594, 380);
            this.m_tabControl.TabIndex = 1;
            this.m_tabControl.SelectedIndexChanged += new System.EventHandler(this.OnTabSelected);
            // 
            // tabPageStatus
            // 
            this.tabPageStatus.Controls.Add(this.label2);
            this.tabPageStatus.Controls.Add(this.m_infoSplitter);
            this.tabPageStatus.Location = new System.Drawing.Point(4, 22);
            this.tabPageStatus.Name = "tabPageStatus";
            this.tabPageStatus.Size = new System.Drawing.Size(586, 354);
            this.tabPageStatus.TabIndex = 0;
            this.tabPageStatus.Text = "Status";
            this.tabPageStatus.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 338);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(223, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Right-click an item to suppress its notifications";
            // 
            // m_infoSplitter
            // 
            this.m_infoSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_infoSplitter.Location = new System.Drawing.Point(0, 1);
            this.m_infoSplitter.Name = "m_infoSplitter";
            this.m_infoSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_infoSplitter.Panel1
            // 
            this.m_infoSplitter.Panel1.Controls.Add(this.m_statusTree);
            this.m_infoSplitter.Panel1.Resize += new System.EventHandler(this.m_infoSplitter_Panel1_Resize);
            this.m_infoSplitter.Panel1MinSize = 50;
            // 
            // m_infoSplitter.Panel2
            // 
            this.m_infoSplitter.Panel2.Controls.Add(this.m_infoView);
            this.m_infoSplitter.Panel2.Resize += new System.EventHandler(this.m_infoSplitter_Panel2_Resize);
            this.m_infoSplitter.Panel2Collapsed = true;
            this.m_infoSplitter.Panel2MinSize = 20;
            this.m_infoSplitter.Size = new System.Drawing.Size(584, 332);
            this.m_infoSplitter.TabIndex = 3;
            // 
            // m_statusTree
            // 
            this.m_statusTree.BackColor = System.Drawing.SystemColors.Window;
            this.m_statusTree.ImageIndex = 0;
            this.m_statusTree.ImageList = this.m_statusIcons;
            this.m_statusTree.Location = new System.Drawing.Point(0, 1);
            this.m_statusTree.Name = "m_statusTree";
            this.m_statusTree.SelectedImageIndex = 0;
            this.m_statusTree.Size = new System.Drawing.Size(579, 316);
            this.m_statusTree.TabIndex = 1;
            this.m_statusTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnStatusTreeSelect);
            this.m_statusTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnStatusTreeMouseUp);
            // 
            // m_statusIcons
            // 
            this.m_statusIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_statusIcons.ImageStream")));
            this.m_statusIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.m_statusIcons.Images.SetKeyName(0, "tick.ico");
            this.m_statusIcons.Images.SetKeyName(1, "warn.ico");
            this.m_statusIcons.Images.SetKeyName(2, "cross.ico");
            this.m_statusIcons.Images.SetKeyName(3, "bluecirc.ico");
            // 
            // m_infoView
            // 
            this.m_infoView.BackColor = System.Drawing.SystemColors.Window;
            this.m_infoView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.m_infoView.GridLines = true;
            this.m_infoView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_infoView.HideSelection = false;
            this.m_infoView.Location = new System.Drawing.Point(0, 0);
            this.m_infoView.Name = "m_infoView";
            this.m_infoView.Scrollable = false;
            this.m_infoView.ShowItemToolTips = true;
            this.m_infoView.Size = new System.Drawing.Size(578, 268);
            this.m_infoView.TabIndex = 0;
            this.m_infoView.UseCompatibleStateImageBehavior = false;
            this.m_infoView.View = System.Windows.Forms.View.Details;
            this.m_infoView.Resize += new System.EventHandler(this.OnInfoViewResize);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Property";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Value";
            this.columnHeader2.Width = 300;
            // 
            // tabPageEventHistory
            // 
            this.tabPageEventHistory.Controls.Add(this.label1);
            this.tabPageEventHistory.Controls.Add(this.m_lvEventHistory);
            this.tabPageEventHistory.Location = new System.Drawing.Point(4, 22);
            this.tabPageEventHistory.Name = "tabPageEventHistory";
            this.tabPageEventHistory.Size = new System.Drawing.Size(586, 354);
            this.tabPageEventHistory.TabIndex = 2;
            this.tabPageEventHistory.Text = "Event History";
            this.tabPageEventHistory.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 336);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(199, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Double-click an event to view its source.";
            // 
            // m_lvEventHistory
            // 
            this.m_lvEventHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lvEventHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTime,
            this.colSource,
            this.colEvent});
            this.m_lvEventHistory.FullRowSelect = true;
            this.m_lvEventHistory.GridLines = true;
            this.m_lvEventHistory.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_lvEventHistory.HideSelection = false;
            this.m_lvEventHistory.Location = new System.Drawing.Point(0, 2);
            this.m_lvEventHistory.Name = "m_lvEventHistory";
            this.m_lvEventHistory.ShowItemToolTips = true;
            this.m_lvEventHistory.Size = new System.Drawing.Size(581, 329);
            this.m_lvEventHistory.SmallImageList = this.m_statusIcons;
            this.m_lvEventHistory.TabIndex = 0;
            this.m_lvEventHistory.UseCompatibleStateImageBehavior = false;
            this.m_lvEventHistory.View = System.Windows.Forms.View.Details;
            this.m_lvEventHistory.DoubleClick += new System.EventHandler(this.OnDoubleClickEvent);
            this.m_lvEventHistory.Resize += new System.EventHandler(this.OnEventListResized);
            // 
            // colTime
            // 
            this.colTime.Text = "Time";
            this.colTime.Width = 132;
            // 
            // colSource
            // 
            this.colSource.Text = "Event Source";
            this.colSource.Width = 120;
            // 
            // colEvent
            // 
            this.colEvent.Text = "Event";
            this.colEvent.Width = 200;
            // 
            // tabPageRecView
            // 
            this.tabPageRecView.Controls.Add(this.m_recViewContent);
            this.tabPageRecView.Location = new System.Drawing.Point(4, 22);
            this.tabPageRecView.Name = "tabPageRecView";
            this.tabPageRecView.Size = new System.Drawing.Size(586, 354);
            this.tabPageRecView.TabIndex = 1;
            this.tabPageRecView.Text = "Record Viewer";
            this.tabPageRecView.UseVisualStyleBackColor = true;
            // 
            // m_recViewContent
            // 
            this.m_recViewContent.AutoSize = true;
            this.m_recViewContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_recViewContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_recViewContent.Location = new System.Drawing.Point(0, 0);
            this.m_recViewContent.Margin = new System.Windows.Forms.Padding(4);
            this.m_recViewContent.MinimumSize = new System.Drawing.Size(411, 354);
            this.m_recViewContent.Name = "m_recViewContent";
            this.m_recViewContent.Size = new System.Drawing.Size(586, 354);
            this.m_recViewContent.TabIndex = 0;
            // 
            // m_conCheckTimer
            // 
            this.m_conCheckTimer.Interval = 4000;
            this.m_conCheckTimer.Tick += new System.EventHandler(this.conCheckTimer_Tick);
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_optionsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(608, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // m_optionsToolStripMenuItem
            // 
            this.m_optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem});
            this.m_optionsToolStripMenuItem.Name = "m_optionsToolStripMenuItem";
            this.m_optionsToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.m_optionsToolStripMenuItem.Text = "Edit";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.optionsToolStripMenuItem.Text = "Options...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // m_statusPopupMenu
            // 
            this.m_statusPopupMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.m_statusPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_suppressNotificationsMenuItem});
            this.m_statusPopupMenu.Name = "m_statusPopupMenu";
            this.m_statusPopupMenu.Size = new System.Drawing.Size(193, 26);
            // 
            // m_suppressNotificationsMenuItem
            // 
            this.m_suppressNotificationsMenuItem.Name = "m_suppressNotificationsMenuItem";
            this.m_suppressNotificationsMenuItem.Size = new System.Drawing.Size(192, 22);
            this.m_suppressNotificationsMenuItem.Text = "Suppress Notifications";
            this.m_suppressNotificationsMenuItem.Click += new System.EventHandler(this.OnTreeSuppressNotifications);
            // 
            // m_statusIcons20
            // 
            this.m_statusIcons20.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_statusIcons20.ImageStream")));
            this.m_statusIcons20.TransparentColor = System.Drawing.Color.Transparent;
            this.m_statusIcons20.Images.SetKeyName(0, "tick20.ico");
            this.m_statusIcons20.Images.SetKeyName(1, "warn20.ico");
            this.m_statusIcons20.Images.SetKeyName(2, "cross20.ico");
            this.m_statusIcons20.Images.SetKeyName(3, "bluecirc20.ico");
            // 
            // m_statusIcons24
            // 
            this.m_statusIcons24.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_statusIcons24.ImageStream")));
            this.m_statusIcons24.TransparentColor = System.Drawing.Color.Transparent;
            this.m_statusIcons24.Images.SetKeyName(0, "tick24.ico");
            this.m_statusIcons24.Images.SetKeyName(1, "warn24.ico");
            this.m_statusIcons24.Images.SetKeyName(2, "cross24.ico");
            this.m_statusIcons24.Images.SetKeyName(3, "bluecirc24.ico");
            // 
            // m_statusIcons32
            // 
            this.m_statusIcons32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_statusIcons32.ImageStream")));
            this.m_statusIcons32.TransparentColor = System.Drawing.Color.Transparent;
            this.m_statusIcons32.Images.SetKeyName(0, "tick32.ico");
            this.m_statusIcons32.Images.SetKeyName(1, "warn32.ico");
            this.m_statusIcons32.Images.SetKeyName(2, "cross32.ico");
            this.m_statusIcons32.Images.SetKeyName(3, "bluecirc32.ico");
            // 
            // MonitorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 413);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.m_tabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(624, 452);
            this.Name = "MonitorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Garrera Excel Monitor";
            this.Activated += new System.EventHandler(this.MonitorForm_Activated);
            this.Deactivate += new System.EventHandler(this.MonitorForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MonitorForm_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MonitorForm_HelpRequested);
            this.m_contextMenuStrip.ResumeLayout(false);
            this.m_tabControl.ResumeLayout(false);
            this.tabPageStatus.ResumeLayout(false);
            this.tabPageStatus.PerformLayout();
            this.m_infoSplitter.Panel1.ResumeLayout(false);
            this.m_infoSplitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_infoSplitter)).EndInit();
            this.m_infoSplitter.ResumeLayout(false);
            this.tabPageEventHistory.ResumeLayout(false);
            this.tabPageEventHistory.PerformLayout();
            this.tabPageRecView.ResumeLayout(false);
            this.tabPageRecView.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.m_statusPopupMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
    }
}
