using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MonitorClientLib;

namespace ConnectMonitor
{
    /// <summary>
    /// Asks the user for the credentials a provider requests (user name and password, or the
    /// password only) and sends them back through the MonitorClient. Requests arrive on the
    /// client's thread and queue until the UI thread shows them, one at a time; Cancel sends
    /// nothing.
    /// </summary>
    class CredentialForm : Form
    {
        class Request
        {
            public string provclass;
            public string provider;
            public string id;
            public bool passwordOnly;
            public string existingUsername;
        };

        MonitorClient m_client;
        Queue<Request> m_requests = new Queue<Request>();
        bool m_fShowing;

        // thread-safe data access
        object m_lock = new object();

        Label m_labPrompt;
        Label m_labUsername;
        TextBox m_tbUsername;
        Label m_labPassword;
        TextBox m_tbPassword;
        Button m_butOK;
        Button m_butCancel;

        public CredentialForm()
        {
            InitializeComponent();
        }

        public void Init(MonitorClient client)
        {
            m_client = client;
            // The handle ties the form to the UI thread, so requests from the client's thread can
            // be posted to it.
            IntPtr handle = this.Handle;
        }

        public void CredentialRequest(string provclass, string provider, string id, bool passwordOnly, string existingUsername)
        {
            Request request = new Request();
            request.provclass = provclass;
            request.provider = provider;
            request.id = id;
            request.passwordOnly = passwordOnly;
            request.existingUsername = existingUsername;
            lock (m_lock)
            {
                m_requests.Enqueue(request);
            }
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(ShowRequests)); // ensures it gets run on the right thread
            }
        }

        void ShowRequests()
        {
            // A request that arrives while the dialog is up waits for the loop below.
            if (m_fShowing)
            {
                return;
            }
            m_fShowing = true;
            while (true)
            {
                Request request;
                lock (m_lock)
                {
                    if (m_requests.Count == 0)
                    {
                        break;
                    }
                    request = m_requests.Dequeue();
                }

                m_labPrompt.Text = "The provider " + request.provider + " (" + request.provclass + ") needs your " +
                    (request.passwordOnly ? "password." : "user name and password.");
                m_tbUsername.Text = request.existingUsername ?? "";
                m_tbUsername.ReadOnly = request.passwordOnly;
                m_tbPassword.Text = "";
                ActiveControl = (request.passwordOnly || m_tbUsername.Text.Length > 0) ? m_tbPassword : m_tbUsername;

                if (DialogResult.OK == ShowDialog() && m_client != null)
                {
                    m_client.CredentialResponse(request.provclass, request.provider, request.id, m_tbUsername.Text, m_tbPassword.Text);
                }
                m_tbPassword.Text = "";
                // Mono destroys the dialog's window when ShowDialog returns; a new one lets later
                // requests be posted to it. It is made before the queue is checked again, so a
                // request queued while there was none is still shown by this loop.
                IntPtr handle = this.Handle;
            }
            m_fShowing = false;
        }

        void InitializeComponent()
        {
            m_labPrompt = new Label();
            m_labUsername = new Label();
            m_tbUsername = new TextBox();
            m_labPassword = new Label();
            m_tbPassword = new TextBox();
            m_butOK = new Button();
            m_butCancel = new Button();
            SuspendLayout();
            //
            // m_labPrompt
            //
            m_labPrompt.Location = new Point(12, 9);
            m_labPrompt.Name = "m_labPrompt";
            m_labPrompt.Size = new Size(300, 32);
            m_labPrompt.TabIndex = 0;
            //
            // m_labUsername
            //
            m_labUsername.AutoSize = true;
            m_labUsername.Location = new Point(12, 50);
            m_labUsername.Name = "m_labUsername";
            m_labUsername.TabIndex = 1;
            m_labUsername.Text = "&User name:";
            //
            // m_tbUsername
            //
            m_tbUsername.Location = new Point(90, 47);
            m_tbUsername.Name = "m_tbUsername";
            m_tbUsername.Size = new Size(222, 20);
            m_tbUsername.TabIndex = 2;
            //
            // m_labPassword
            //
            m_labPassword.AutoSize = true;
            m_labPassword.Location = new Point(12, 76);
            m_labPassword.Name = "m_labPassword";
            m_labPassword.TabIndex = 3;
            m_labPassword.Text = "&Password:";
            //
            // m_tbPassword
            //
            m_tbPassword.Location = new Point(90, 73);
            m_tbPassword.Name = "m_tbPassword";
            m_tbPassword.Size = new Size(222, 20);
            m_tbPassword.TabIndex = 4;
            m_tbPassword.UseSystemPasswordChar = true;
            //
            // m_butOK
            //
            m_butOK.DialogResult = DialogResult.OK;
            m_butOK.Location = new Point(156, 106);
            m_butOK.Name = "m_butOK";
            m_butOK.Size = new Size(75, 23);
            m_butOK.TabIndex = 5;
            m_butOK.Text = "OK";
            //
            // m_butCancel
            //
            m_butCancel.DialogResult = DialogResult.Cancel;
            m_butCancel.Location = new Point(237, 106);
            m_butCancel.Name = "m_butCancel";
            m_butCancel.Size = new Size(75, 23);
            m_butCancel.TabIndex = 6;
            m_butCancel.Text = "Cancel";
            //
            // CredentialForm
            //
            AcceptButton = m_butOK;
            CancelButton = m_butCancel;
            ClientSize = new Size(324, 141);
            Controls.Add(m_labPrompt);
            Controls.Add(m_labUsername);
            Controls.Add(m_tbUsername);
            Controls.Add(m_labPassword);
            Controls.Add(m_tbPassword);
            Controls.Add(m_butOK);
            Controls.Add(m_butCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CredentialForm";
            ShowInTaskbar = true;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CALVIZO Connect Credentials";
            TopMost = true;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
