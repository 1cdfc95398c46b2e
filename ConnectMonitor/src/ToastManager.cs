using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MonitorClientLib;

namespace ConnectMonitor
{
    /// <summary>
    /// Shows notifications as toasts: small borderless windows stacked in a corner of a screen.
    /// Show may be called from any thread; the windows are made on the thread that made the
    /// manager, through a hidden control. Clicking a toast closes it and calls back
    /// ShowStatusForNotification with its status id.
    /// </summary>
    public class ToastManager
    {
        public interface IShowStatus
        {
            void ShowStatusForNotification(uint statusId);
            double XScaleFactor { get; }
            double YScaleFactor { get; }
        }

        /// <summary>
        /// Stored in the registry as its integer value; 0, the default, is bottom right.
        /// </summary>
        public enum EToastCorner
        {
            BottomRight,
            BottomLeft,
            TopRight,
            TopLeft
        }

        const int c_toastWidth = 300;
        const int c_toastHeight = 80;
        const int c_toastGap = 4;
        const int c_toastTimeoutms = 6000;

        string m_instanceName;
        IShowStatus m_showStatus;
        Control m_uiThread;
        IntPtr m_hwndMainWindow = IntPtr.Zero;
        List<Toast> m_toasts = new List<Toast>();

        public ToastManager(string instanceName, IShowStatus showStatus)
        {
            m_instanceName = instanceName;
            m_showStatus = showStatus;
            m_uiThread = new Control();
            // The handle ties the control to this (the UI) thread, so Show can post to it.
            IntPtr handle = m_uiThread.Handle;
        }

        /// <summary>
        /// Position the toasts on the screen that holds the application's window rather than by
        /// the other rules.
        /// </summary>
        public bool NotifyWithApp { get; set; }

        /// <summary>
        /// Position the toasts on the primary screen rather than the one under the mouse.
        /// </summary>
        public bool NotifyPrimaryDisplay { get; set; }

        public EToastCorner ToastCorner { get; set; }

        public void SetMainWindow(IntPtr hwnd)
        {
            m_hwndMainWindow = hwnd;
        }

        /// <summary>
        /// Shows a toast for the notification. A Wait notification stays until one with show false
        /// comes for the same id, which closes it; others close after a few seconds.
        /// </summary>
        public void Show(Indication ind, string title, string message, uint id, bool show)
        {
            Control uiThread = m_uiThread;
            if (uiThread != null && uiThread.IsHandleCreated)
            {
                uiThread.BeginInvoke(new MethodInvoker(() => DoShow(ind, title, message, id, show)));
            }
        }

        /// <summary>
        /// Closes every toast; later calls to Show do nothing.
        /// </summary>
        public void Stop()
        {
            foreach (Toast toast in new List<Toast>(m_toasts))
            {
                toast.Close();
            }
            m_toasts.Clear();
            if (m_uiThread != null)
            {
                m_uiThread.Dispose();
                m_uiThread = null;
            }
        }

        void DoShow(Indication ind, string title, string message, uint id, bool show)
        {
            if (m_uiThread == null)
            {
                return;
            }

            // A waiting toast of the same id is replaced or, when show is false, ended.
            foreach (Toast old in new List<Toast>(m_toasts))
            {
                if (old.Waiting && old.Id == id)
                {
                    old.Close();
                }
            }
            if (!show)
            {
                return;
            }

            string caption = "CALVIZO Connect " + title;
            if (m_instanceName != null && m_instanceName != "ConnectExcel")
            {
                caption += " (" + m_instanceName + ")";
            }

            Toast toast = new Toast(this, ind, caption, message, id);
            toast.Size = new Size((int)(c_toastWidth * m_showStatus.XScaleFactor), (int)(c_toastHeight * m_showStatus.YScaleFactor));
            m_toasts.Add(toast);
            PlaceToasts();
            toast.Show();
            if (!toast.Waiting)
            {
                toast.StartTimeout(c_toastTimeoutms);
            }
        }

        Rectangle ToastArea()
        {
            if (NotifyWithApp && m_hwndMainWindow != IntPtr.Zero)
            {
                return Screen.FromHandle(m_hwndMainWindow).WorkingArea;
            }
            if (NotifyPrimaryDisplay)
            {
                return Screen.PrimaryScreen.WorkingArea;
            }
            return Screen.FromPoint(Cursor.Position).WorkingArea;
        }

        /// <summary>
        /// Stacks the open toasts from the chosen corner, the oldest nearest the corner.
        /// </summary>
        void PlaceToasts()
        {
            Rectangle area = ToastArea();
            bool fRight = (ToastCorner == EToastCorner.BottomRight || ToastCorner == EToastCorner.TopRight);
            bool fBottom = (ToastCorner == EToastCorner.BottomRight || ToastCorner == EToastCorner.BottomLeft);
            int offset = c_toastGap;
            foreach (Toast toast in m_toasts)
            {
                int x = fRight ? area.Right - toast.Width - c_toastGap : area.Left + c_toastGap;
                int y = fBottom ? area.Bottom - offset - toast.Height : area.Top + offset;
                toast.Location = new Point(x, y);
                offset += toast.Height + c_toastGap;
            }
        }

        void OnToastClosed(Toast toast, bool fClicked)
        {
            if (m_toasts.Remove(toast))
            {
                PlaceToasts();
            }
            if (fClicked)
            {
                m_showStatus.ShowStatusForNotification(toast.Id);
            }
        }

        /// <summary>
        /// One notification window: a stripe in the indication's colour, the title and the message.
        /// </summary>
        class Toast : Form
        {
            ToastManager m_manager;
            Timer m_timer;
            bool m_fClicked;

            public Toast(ToastManager manager, Indication ind, string caption, string message, uint id)
            {
                m_manager = manager;
                Id = id;
                Waiting = (ind == Indication.Wait);

                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                TopMost = true;
                StartPosition = FormStartPosition.Manual;
                BackColor = SystemColors.Info;
                Text = caption;

                Panel stripe = new Panel();
                stripe.Dock = DockStyle.Left;
                stripe.Width = 6;
                stripe.BackColor = IndColor(ind);

                Label labTitle = new Label();
                labTitle.Dock = DockStyle.Top;
                labTitle.Height = 20;
                labTitle.Font = new Font(Font, FontStyle.Bold);
                labTitle.Text = caption;

                Label labMessage = new Label();
                labMessage.Dock = DockStyle.Fill;
                labMessage.Text = message;

                Controls.Add(labMessage);
                Controls.Add(labTitle);
                Controls.Add(stripe);

                foreach (Control c in new Control[] { this, stripe, labTitle, labMessage })
                {
                    c.Click += new EventHandler(OnClick);
                }
            }

            public uint Id { get; private set; }

            public bool Waiting { get; private set; }

            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }

            public void StartTimeout(int ms)
            {
                m_timer = new Timer();
                m_timer.Interval = ms;
                m_timer.Tick += new EventHandler((sender, e) => Close());
                m_timer.Start();
            }

            void OnClick(object sender, EventArgs e)
            {
                m_fClicked = true;
                Close();
            }

            protected override void OnFormClosed(FormClosedEventArgs e)
            {
                if (m_timer != null)
                {
                    m_timer.Dispose();
                    m_timer = null;
                }
                base.OnFormClosed(e);
                m_manager.OnToastClosed(this, m_fClicked);
            }

            static Color IndColor(Indication ind)
            {
                switch (ind)
                {
                case Indication.OK:
                    return Color.Green;
                case Indication.Warning:
                    return Color.Orange;
                case Indication.Alarm:
                    return Color.Red;
                case Indication.Info:
                    return Color.RoyalBlue;
                default:
                    return Color.Gray;
                }
            }
        }
    }
}
