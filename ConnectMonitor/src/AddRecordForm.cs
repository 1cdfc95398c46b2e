/*
 * Collects a record name and, when the constructor asks for fields, a field name. EnableOK runs on
 * every text change and keeps OK disabled until the required boxes hold non-blank text. OnOK
 * stores the trimmed values; Cancel closes through CancelButton without setting either property.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ConnectMonitor
{
    /// <summary>
    /// Asks for the name of a record to create, and a field name when the provider must be asked
    /// for fields. RecordName stays null unless the user confirms with a name; FieldName is null
    /// when the provider takes no field.
    /// </summary>
    class AddRecordForm : Form
    {
        bool m_fMustRequestFields;

        Label m_labRecord;
        TextBox m_tbRecord;
        Label m_labField;
        TextBox m_tbField;
        Button m_butOK;
        Button m_butCancel;

        public AddRecordForm(bool mustRequestFields)
        {
            m_fMustRequestFields = mustRequestFields;
            InitializeComponent();
            m_labField.Enabled = mustRequestFields;
            m_tbField.Enabled = mustRequestFields;
            EnableOK();
        }

        public string RecordName { get; private set; }

        public string FieldName { get; private set; }

        void EnableOK()
        {
            // Trimmed before the length check, so "   " counts as empty and OK stays disabled.
            m_butOK.Enabled = m_tbRecord.Text.Trim().Length > 0 &&
                (!m_fMustRequestFields || m_tbField.Text.Trim().Length > 0);
        }

        void OnTextChanged(object sender, EventArgs e)
        {
            EnableOK();
        }

        void OnOK(object sender, EventArgs e)
        {
            RecordName = m_tbRecord.Text.Trim();
            // Null when fields are not requested, whatever the disabled box holds.
            FieldName = m_fMustRequestFields ? m_tbField.Text.Trim() : null;
            DialogResult = DialogResult.OK;
            Close();
        }

        void InitializeComponent()
        {
            m_labRecord = new Label();
            m_tbRecord = new TextBox();
            m_labField = new Label();
            m_tbField = new TextBox();
            m_butOK = new Button();
            m_butCancel = new Button();
            SuspendLayout();
            //
            // m_labRecord
            //
            m_labRecord.AutoSize = true;
            m_labRecord.Location = new Point(12, 15);
            m_labRecord.Name = "m_labRecord";
            m_labRecord.TabIndex = 0;
            m_labRecord.Text = "&Record name:";
            //
            // m_tbRecord
            //
            m_tbRecord.Location = new Point(96, 12);
            m_tbRecord.Name = "m_tbRecord";
            m_tbRecord.Size = new Size(216, 20);
            m_tbRecord.TabIndex = 1;
            m_tbRecord.TextChanged += new EventHandler(OnTextChanged);
            //
            // m_labField
            //
            m_labField.AutoSize = true;
            m_labField.Location = new Point(12, 41);
            m_labField.Name = "m_labField";
            m_labField.TabIndex = 2;
            m_labField.Text = "&Field name:";
            //
            // m_tbField
            //
            m_tbField.Location = new Point(96, 38);
            m_tbField.Name = "m_tbField";
            m_tbField.Size = new Size(216, 20);
            m_tbField.TabIndex = 3;
            m_tbField.TextChanged += new EventHandler(OnTextChanged);
            //
            // m_butOK
            //
            m_butOK.Location = new Point(156, 72);
            m_butOK.Name = "m_butOK";
            m_butOK.Size = new Size(75, 23);
            m_butOK.TabIndex = 4;
            m_butOK.Text = "OK";
            m_butOK.Click += new EventHandler(OnOK);
            //
            // m_butCancel
            //
            m_butCancel.DialogResult = DialogResult.Cancel;
            m_butCancel.Location = new Point(237, 72);
            m_butCancel.Name = "m_butCancel";
            m_butCancel.Size = new Size(75, 23);
            m_butCancel.TabIndex = 5;
            m_butCancel.Text = "Cancel";
            //
            // AddRecordForm
            //
            AcceptButton = m_butOK;
            CancelButton = m_butCancel;
            ClientSize = new Size(324, 107);
            Controls.Add(m_labRecord);
            Controls.Add(m_tbRecord);
            Controls.Add(m_labField);
            Controls.Add(m_tbField);
            Controls.Add(m_butOK);
            Controls.Add(m_butCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AddRecordForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Add record";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
