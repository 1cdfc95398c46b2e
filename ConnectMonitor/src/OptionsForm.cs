/*
 * Init copies the public fields into the controls, and OnOK copies the controls back into the
 * fields. Cancel closes through its DialogResult and leaves the fields as they were. Either
 * notification radio button re-runs the enabling of the toast-only controls. The corner list's
 * item order must match EToastCorner, because the selected index is used as the enum value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ConnectMonitor
{
    /// <summary>
    /// The Options dialog. The caller sets the public fields and calls Init; on OK the fields hold
    /// what the user chose. The reset button calls back the delegate given to the constructor
    /// straight away, whatever the dialog later returns.
    /// </summary>
    class OptionsForm : Form
    {
        public delegate void ResetSuppressedNotifications();

        public bool m_fAlwaysOnTop;
        public bool m_fWindowsNotif;
        public bool m_fPositionInApp;
        public bool m_fForcePrimaryDisplay;
        /// <summary>
        /// Its integer value is the index in m_cbCorner, since the items are listed in the same
        /// order as EToastCorner.
        /// </summary>
        public ToastManager.EToastCorner m_notifCorner;

        ResetSuppressedNotifications m_resetSuppressed;

        CheckBox m_cbAlwaysOnTop;
        GroupBox m_grpNotifications;
        RadioButton m_radToast;
        RadioButton m_radWindowsNotif;
        CheckBox m_cbPositionInApp;
        CheckBox m_cbPrimaryDisplay;
        Label m_labCorner;
        ComboBox m_cbCorner;
        Button m_butResetSuppressed;
        Button m_butOK;
        Button m_butCancel;

        public OptionsForm(ResetSuppressedNotifications resetSuppressed)
        {
            m_resetSuppressed = resetSuppressed;
            InitializeComponent();
        }

        /// <summary>
        /// Shows the public fields in the controls.
        /// </summary>
        public void Init()
        {
            m_cbAlwaysOnTop.Checked = m_fAlwaysOnTop;
            m_radWindowsNotif.Checked = m_fWindowsNotif;
            // Setting both radio buttons leaves exactly one of them checked, whatever state an
            // earlier Init left.
            m_radToast.Checked = !m_fWindowsNotif;
            m_cbPositionInApp.Checked = m_fPositionInApp;
            m_cbPrimaryDisplay.Checked = m_fForcePrimaryDisplay;
            // A corner value the list does not hold (from a hand-edited registry) shows the first.
            int corner = (int)m_notifCorner;
            m_cbCorner.SelectedIndex = (corner >= 0 && corner < m_cbCorner.Items.Count) ? corner : 0;
            // CheckedChanged fires only when a value actually changes, so the toast-only controls
            // are enabled or disabled here as well.
            EnableToastOptions();
        }

        void EnableToastOptions()
        {
            // Position and corner apply to toasts only.
            m_cbPositionInApp.Enabled = m_radToast.Checked;
            m_cbPrimaryDisplay.Enabled = m_radToast.Checked;
            m_cbCorner.Enabled = m_radToast.Checked;
        }

        /// <summary>
        /// A switch unchecks one radio button and checks the other, so this runs twice; each run
        /// only reads m_radToast.
        /// </summary>
        void OnNotifKindChanged(object sender, EventArgs e)
        {
            EnableToastOptions();
        }

        void OnResetSuppressed(object sender, EventArgs e)
        {
            // The constructor accepts a null delegate, and then the button does nothing.
            if (m_resetSuppressed != null)
            {
                m_resetSuppressed();
            }
        }

        void OnOK(object sender, EventArgs e)
        {
            m_fAlwaysOnTop = m_cbAlwaysOnTop.Checked;
            m_fWindowsNotif = m_radWindowsNotif.Checked;
            m_fPositionInApp = m_cbPositionInApp.Checked;
            m_fForcePrimaryDisplay = m_cbPrimaryDisplay.Checked;
            // Init always sets an index and the list is DropDownList, so the index stays 0 to 3;
            // for example, "Top right" at index 2 becomes TopRight.
            m_notifCorner = (ToastManager.EToastCorner)m_cbCorner.SelectedIndex;
            DialogResult = DialogResult.OK;
            Close();
        }

        void InitializeComponent()
        {
            m_cbAlwaysOnTop = new CheckBox();
            m_grpNotifications = new GroupBox();
            m_radToast = new RadioButton();
            m_radWindowsNotif = new RadioButton();
            m_cbPositionInApp = new CheckBox();
            m_cbPrimaryDisplay = new CheckBox();
            m_labCorner = new Label();
            m_cbCorner = new ComboBox();
            m_butResetSuppressed = new Button();
            m_butOK = new Button();
            m_butCancel = new Button();
            m_grpNotifications.SuspendLayout();
            SuspendLayout();
            //
            // m_cbAlwaysOnTop
            //
            m_cbAlwaysOnTop.AutoSize = true;
            m_cbAlwaysOnTop.Location = new Point(12, 12);
            m_cbAlwaysOnTop.Name = "m_cbAlwaysOnTop";
            m_cbAlwaysOnTop.TabIndex = 0;
            m_cbAlwaysOnTop.Text = "Keep the monitor window &always on top";
            //
            // m_grpNotifications
            //
            m_grpNotifications.Controls.Add(m_radToast);
            m_grpNotifications.Controls.Add(m_radWindowsNotif);
            m_grpNotifications.Controls.Add(m_cbPositionInApp);
            m_grpNotifications.Controls.Add(m_cbPrimaryDisplay);
            m_grpNotifications.Controls.Add(m_labCorner);
            m_grpNotifications.Controls.Add(m_cbCorner);
            m_grpNotifications.Location = new Point(12, 40);
            m_grpNotifications.Name = "m_grpNotifications";
            m_grpNotifications.Size = new Size(330, 150);
            m_grpNotifications.TabIndex = 1;
            m_grpNotifications.TabStop = false;
            m_grpNotifications.Text = "Notifications";
            //
            // m_radToast
            //
            m_radToast.AutoSize = true;
            m_radToast.Location = new Point(10, 20);
            m_radToast.Name = "m_radToast";
            m_radToast.TabIndex = 0;
            m_radToast.Text = "Show pop-up &notifications";
            m_radToast.CheckedChanged += new EventHandler(OnNotifKindChanged);
            //
            // m_radWindowsNotif
            //
            m_radWindowsNotif.AutoSize = true;
            m_radWindowsNotif.Location = new Point(10, 42);
            m_radWindowsNotif.Name = "m_radWindowsNotif";
            m_radWindowsNotif.TabIndex = 1;
            m_radWindowsNotif.Text = "Use &Windows notifications";
            m_radWindowsNotif.CheckedChanged += new EventHandler(OnNotifKindChanged);
            //
            // m_cbPositionInApp
            //
            m_cbPositionInApp.AutoSize = true;
            m_cbPositionInApp.Location = new Point(28, 66);
            m_cbPositionInApp.Name = "m_cbPositionInApp";
            m_cbPositionInApp.TabIndex = 2;
            m_cbPositionInApp.Text = "Position notifications with the &application";
            //
            // m_cbPrimaryDisplay
            //
            m_cbPrimaryDisplay.AutoSize = true;
            m_cbPrimaryDisplay.Location = new Point(28, 90);
            m_cbPrimaryDisplay.Name = "m_cbPrimaryDisplay";
            m_cbPrimaryDisplay.TabIndex = 3;
            m_cbPrimaryDisplay.Text = "Show notifications on the &primary display";
            //
            // m_labCorner
            //
            m_labCorner.AutoSize = true;
            m_labCorner.Location = new Point(28, 119);
            m_labCorner.Name = "m_labCorner";
            m_labCorner.TabIndex = 4;
            m_labCorner.Text = "&Corner:";
            //
            // m_cbCorner
            //
            m_cbCorner.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cbCorner.Items.AddRange(new object[] { "Bottom right", "Bottom left", "Top right", "Top left" });
            m_cbCorner.Location = new Point(80, 116);
            m_cbCorner.Name = "m_cbCorner";
            m_cbCorner.Size = new Size(140, 21);
            m_cbCorner.TabIndex = 5;
            //
            // m_butResetSuppressed
            //
            m_butResetSuppressed.Location = new Point(12, 200);
            m_butResetSuppressed.Name = "m_butResetSuppressed";
            m_butResetSuppressed.Size = new Size(200, 23);
            m_butResetSuppressed.TabIndex = 2;
            m_butResetSuppressed.Text = "&Reset suppressed notifications...";
            m_butResetSuppressed.Click += new EventHandler(OnResetSuppressed);
            //
            // m_butOK
            //
            m_butOK.Location = new Point(186, 236);
            m_butOK.Name = "m_butOK";
            m_butOK.Size = new Size(75, 23);
            m_butOK.TabIndex = 3;
            m_butOK.Text = "OK";
            m_butOK.Click += new EventHandler(OnOK);
            //
            // m_butCancel
            //
            m_butCancel.DialogResult = DialogResult.Cancel;
            m_butCancel.Location = new Point(267, 236);
            m_butCancel.Name = "m_butCancel";
            m_butCancel.Size = new Size(75, 23);
            m_butCancel.TabIndex = 4;
            m_butCancel.Text = "Cancel";
            //
            // OptionsForm
            //
            AcceptButton = m_butOK;
            CancelButton = m_butCancel;
            ClientSize = new Size(354, 271);
            Controls.Add(m_cbAlwaysOnTop);
            Controls.Add(m_grpNotifications);
            Controls.Add(m_butResetSuppressed);
            Controls.Add(m_butOK);
            Controls.Add(m_butCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OptionsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Options";
            m_grpNotifications.ResumeLayout(false);
            m_grpNotifications.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
