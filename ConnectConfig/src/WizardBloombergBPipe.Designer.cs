namespace ConnectConfig
{
    partial class WizardBloombergBPipe
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textServerHostName;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RichTextBox richTextDescription;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textServerPort;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboAuthenticationType;
        private System.Windows.Forms.TextBox textAuthenticationApplication;
        private System.Windows.Forms.TextBox textAuthenticationDirectoryServiceProperty;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textServerPort2;
        private System.Windows.Forms.TextBox textServerHostName2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelAuthId;
        private System.Windows.Forms.TextBox textAuthenticationAuthId;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardBloombergBPipe));
            this.label2 = new System.Windows.Forms.Label();
            this.textServerHostName = new System.Windows.Forms.TextBox();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.textServerPort = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.richTextDescription = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboAuthenticationType = new System.Windows.Forms.ComboBox();
            this.textAuthenticationApplication = new System.Windows.Forms.TextBox();
            this.textAuthenticationDirectoryServiceProperty = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.textServerPort2 = new System.Windows.Forms.TextBox();
            this.textServerHostName2 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.labelAuthId = new System.Windows.Forms.Label();
            this.textAuthenticationAuthId = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 15);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Server &hostname:";
            // 
            // textServerHostName
            // 
            this.textServerHostName.Location = new System.Drawing.Point(223, 12);
            this.textServerHostName.Margin = new System.Windows.Forms.Padding(2);
            this.textServerHostName.Name = "textServerHostName";
            this.textServerHostName.Size = new System.Drawing.Size(331, 20);
            this.textServerHostName.TabIndex = 1;
            this.textServerHostName.Enter += new System.EventHandler(this.textServerHostName_Enter);
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOK.Location = new System.Drawing.Point(398, 373);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 16;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(478, 373);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 17;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // textServerPort
            // 
            this.textServerPort.Location = new System.Drawing.Point(223, 38);
            this.textServerPort.MaxLength = 5;
            this.textServerPort.Name = "textServerPort";
            this.textServerPort.Size = new System.Drawing.Size(331, 20);
            this.textServerPort.TabIndex = 3;
            this.textServerPort.Enter += new System.EventHandler(this.textServerPort_Enter);
            this.textServerPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textServerPort_KeyPress);
            // 
            // label6
            // 
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label6.Location = new System.Drawing.Point(12, 225);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(541, 2);
            this.label6.TabIndex = 46;
            // 
            // richTextDescription
            // 
            this.richTextDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextDescription.Cursor = System.Windows.Forms.Cursors.Default;
            this.richTextDescription.Location = new System.Drawing.Point(13, 241);
            this.richTextDescription.Name = "richTextDescription";
            this.richTextDescription.ReadOnly = true;
            this.richTextDescription.Size = new System.Drawing.Size(541, 126);
            this.richTextDescription.TabIndex = 47;
            this.richTextDescription.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Server &port:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 118);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Authentication &type:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 145);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(132, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Authentication &application:";
            // 
            // comboAuthenticationType
            // 
            this.comboAuthenticationType.BackColor = System.Drawing.SystemColors.Window;
            this.comboAuthenticationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAuthenticationType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboAuthenticationType.FormattingEnabled = true;
            this.comboAuthenticationType.Location = new System.Drawing.Point(224, 115);
            this.comboAuthenticationType.Name = "comboAuthenticationType";
            this.comboAuthenticationType.Size = new System.Drawing.Size(331, 21);
            this.comboAuthenticationType.TabIndex = 9;
            this.comboAuthenticationType.SelectedIndexChanged += new System.EventHandler(this.comboAuthenticationType_SelectedIndexChanged);
            this.comboAuthenticationType.Enter += new System.EventHandler(this.comboAuthenticationType_Enter);
            // 
            // textAuthenticationApplication
            // 
            this.textAuthenticationApplication.Location = new System.Drawing.Point(224, 142);
            this.textAuthenticationApplication.Name = "textAuthenticationApplication";
            this.textAuthenticationApplication.Size = new System.Drawing.Size(331, 20);
            this.textAuthenticationApplication.TabIndex = 11;
            this.textAuthenticationApplication.Enter += new System.EventHandler(this.textAuthenticationApplication_Enter);
            // 
            // textAuthenticationDirectoryServiceProperty
            // 
            this.textAuthenticationDirectoryServiceProperty.Location = new System.Drawing.Point(224, 168);
            this.textAuthenticationDirectoryServiceProperty.Name = "textAuthenticationDirectoryServiceProperty";
            this.textAuthenticationDirectoryServiceProperty.Size = new System.Drawing.Size(331, 20);
            this.textAuthenticationDirectoryServiceProperty.TabIndex = 13;
            this.textAuthenticationDirectoryServiceProperty.Enter += new System.EventHandler(this.textAuthenticationDirectoryServiceProperty_Enter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 171);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(199, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Authentication &directory service property:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 93);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Backup server p&ort:";
            // 
            // textServerPort2
            // 
            this.textServerPort2.Location = new System.Drawing.Point(223, 90);
            this.textServerPort2.MaxLength = 5;
            this.textServerPort2.Name = "textServerPort2";
            this.textServerPort2.Size = new System.Drawing.Size(331, 20);
            this.textServerPort2.TabIndex = 7;
            this.textServerPort2.Enter += new System.EventHandler(this.textServerPort2_Enter);
            this.textServerPort2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textServerPort_KeyPress);
            // 
            // textServerHostName2
            // 
            this.textServerHostName2.Location = new System.Drawing.Point(223, 64);
            this.textServerHostName2.Margin = new System.Windows.Forms.Padding(2);
            this.textServerHostName2.Name = "textServerHostName2";
            this.textServerHostName2.Size = new System.Drawing.Size(331, 20);
            this.textServerHostName2.TabIndex = 5;
            this.textServerHostName2.Enter += new System.EventHandler(this.textServerHostName2_Enter);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 67);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(128, 13);
            this.label8.TabIndex = 4;
            this.label8.Text = "Backup server h&ostname:";
            // 
            // labelAuthId
            // 
            this.labelAuthId.AutoSize = true;
            this.labelAuthId.Location = new System.Drawing.Point(13, 197);
            this.labelAuthId.Name = "labelAuthId";
            this.labelAuthId.Size = new System.Drawing.Size(116, 13);
            this.labelAuthId.TabIndex = 14;
            this.labelAuthId.Text = "Authentication a&uth ID:";
            // 
            // textAuthenticationAuthId
            // 
            this.textAuthenticationAuthId.Location = new System.Drawing.Point(224, 194);
            this.textAuthenticationAuthId.Name = "textAuthenticationAuthId";
            this.textAuthenticationAuthId.Size = new System.Drawing.Size(331, 20);
            this.textAuthenticationAuthId.TabIndex = 15;
            this.textAuthenticationAuthId.Enter += new System.EventHandler(this.textAuthenticationAuthId_Enter);
            // 
            // WizardBloombergBPipe
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(563, 405);
            this.Controls.Add(this.labelAuthId);
            this.Controls.Add(this.textAuthenticationAuthId);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textAuthenticationDirectoryServiceProperty);
            this.Controls.Add(this.textAuthenticationApplication);
            this.Controls.Add(this.comboAuthenticationType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.richTextDescription);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textServerHostName2);
            this.Controls.Add(this.textServerHostName);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.textServerPort2);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textServerPort);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardBloombergBPipe";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CALVIZO Connect Configuration - Bloomberg B-Pipe";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
