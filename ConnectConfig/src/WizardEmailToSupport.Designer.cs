namespace ConnectConfig
{
    partial class WizardEmailToSupport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardEmailToSupport));
            this.butSaveEmail = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.pgsBarCompressingFiles = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.radioButtonSaveAs = new System.Windows.Forms.RadioButton();
            this.radioButtonEmail = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // butSaveEmail
            // 
            this.butSaveEmail.Enabled = false;
            this.butSaveEmail.Location = new System.Drawing.Point(347, 133);
            this.butSaveEmail.Name = "butSaveEmail";
            this.butSaveEmail.Size = new System.Drawing.Size(75, 23);
            this.butSaveEmail.TabIndex = 3;
            this.butSaveEmail.Text = "Save";
            this.butSaveEmail.UseVisualStyleBackColor = true;
            this.butSaveEmail.Click += new System.EventHandler(this.butSaveEmail_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(428, 133);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 4;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // pgsBarCompressingFiles
            // 
            this.pgsBarCompressingFiles.Location = new System.Drawing.Point(12, 15);
            this.pgsBarCompressingFiles.Name = "pgsBarCompressingFiles";
            this.pgsBarCompressingFiles.Size = new System.Drawing.Size(492, 23);
            this.pgsBarCompressingFiles.Step = 1;
            this.pgsBarCompressingFiles.TabIndex = 0;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblProgress.Location = new System.Drawing.Point(12, 43);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(82, 13);
            this.lblProgress.TabIndex = 5;
            this.lblProgress.Text = "Compressing.....";
            // 
            // radioButtonSaveAs
            // 
            this.radioButtonSaveAs.AutoSize = true;
            this.radioButtonSaveAs.Enabled = false;
            this.radioButtonSaveAs.Location = new System.Drawing.Point(12, 66);
            this.radioButtonSaveAs.Name = "radioButtonSaveAs";
            this.radioButtonSaveAs.Size = new System.Drawing.Size(71, 17);
            this.radioButtonSaveAs.TabIndex = 1;
            this.radioButtonSaveAs.TabStop = true;
            this.radioButtonSaveAs.Text = "Save files";
            this.radioButtonSaveAs.UseVisualStyleBackColor = true;
            this.radioButtonSaveAs.CheckedChanged += new System.EventHandler(this.radioButtonSaveAs_CheckedChanged);
            // 
            // radioButtonEmail
            // 
            this.radioButtonEmail.AutoSize = true;
            this.radioButtonEmail.Enabled = false;
            this.radioButtonEmail.Location = new System.Drawing.Point(12, 92);
            this.radioButtonEmail.Name = "radioButtonEmail";
            this.radioButtonEmail.Size = new System.Drawing.Size(71, 17);
            this.radioButtonEmail.TabIndex = 2;
            this.radioButtonEmail.TabStop = true;
            this.radioButtonEmail.Text = "Email files";
            this.radioButtonEmail.UseVisualStyleBackColor = true;
            this.radioButtonEmail.CheckedChanged += new System.EventHandler(this.radioButtonEmail_CheckedChanged);
            // 
            // WizardEmailToSupport
            // 
            this.AcceptButton = this.butSaveEmail;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(513, 165);
            this.Controls.Add(this.radioButtonEmail);
            this.Controls.Add(this.radioButtonSaveAs);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.pgsBarCompressingFiles);
            this.Controls.Add(this.butSaveEmail);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardEmailToSupport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MDXT Connect Configuration/Log Files";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardEmailToSupport_FormClosing);
            this.Shown += new System.EventHandler(this.WizardEmailToSupport_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button butSaveEmail;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.ProgressBar pgsBarCompressingFiles;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.RadioButton radioButtonSaveAs;
        private System.Windows.Forms.RadioButton radioButtonEmail;
    }
}
