using System;
namespace ConnectConfig {
    partial class WizardEnterpriseMAMA {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardEnterpriseMAMA));
            this.label12 = new System.Windows.Forms.Label();
            this.lable11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.textMainTransport = new System.Windows.Forms.TextBox();
            this.textPropertiesFile = new System.Windows.Forms.TextBox();
            this.textPropertiesDirectory = new System.Windows.Forms.TextBox();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lablel1 = new System.Windows.Forms.Label();
            this.textDefaultSubSource = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textDefaultPubSource = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textPubTransport = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.richTextDescription = new System.Windows.Forms.RichTextBox();
            this.comboEntitlements = new System.Windows.Forms.ComboBox();
            this.comboBridge = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 137);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(103, 17);
            this.label12.TabIndex = 8;
            this.label12.Text = "Main &transport:";
            // 
            // lable11
            // 
            this.lable11.AutoSize = true;
            this.lable11.Location = new System.Drawing.Point(16, 107);
            this.lable11.Name = "lable11";
            this.lable11.Size = new System.Drawing.Size(99, 17);
            this.lable11.TabIndex = 6;
            this.lable11.Text = "Properties &file:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 78);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(136, 17);
            this.label10.TabIndex = 4;
            this.label10.Text = "Properties &directory:";
            // 
            // textMainTransport
            // 
            this.textMainTransport.Location = new System.Drawing.Point(231, 133);
            this.textMainTransport.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textMainTransport.Name = "textMainTransport";
            this.textMainTransport.Size = new System.Drawing.Size(440, 22);
            this.textMainTransport.TabIndex = 9;
            this.textMainTransport.Enter += new System.EventHandler(this.textMainTransport_Enter);
            // 
            // textPropertiesFile
            // 
            this.textPropertiesFile.Location = new System.Drawing.Point(231, 103);
            this.textPropertiesFile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textPropertiesFile.Name = "textPropertiesFile";
            this.textPropertiesFile.Size = new System.Drawing.Size(440, 22);
            this.textPropertiesFile.TabIndex = 7;
            this.textPropertiesFile.Enter += new System.EventHandler(this.textPropertiesFile_Enter);
            // 
            // textPropertiesDirectory
            // 
            this.textPropertiesDirectory.Location = new System.Drawing.Point(231, 74);
            this.textPropertiesDirectory.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textPropertiesDirectory.Name = "textPropertiesDirectory";
            this.textPropertiesDirectory.Size = new System.Drawing.Size(440, 22);
            this.textPropertiesDirectory.TabIndex = 5;
            this.textPropertiesDirectory.Enter += new System.EventHandler(this.textPropertiesDirectory_Enter);
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(463, 405);
            this.butOK.Margin = new System.Windows.Forms.Padding(4);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(100, 28);
            this.butOK.TabIndex = 16;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(571, 405);
            this.butCancel.Margin = new System.Windows.Forms.Padding(4);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(100, 28);
            this.butCancel.TabIndex = 17;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 18);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "&Entitlements:";
            // 
            // lablel1
            // 
            this.lablel1.AutoSize = true;
            this.lablel1.Location = new System.Drawing.Point(16, 48);
            this.lablel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lablel1.Name = "lablel1";
            this.lablel1.Size = new System.Drawing.Size(53, 17);
            this.lablel1.TabIndex = 2;
            this.lablel1.Text = "&Bridge:";
            // 
            // textDefaultSubSource
            // 
            this.textDefaultSubSource.Location = new System.Drawing.Point(231, 162);
            this.textDefaultSubSource.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textDefaultSubSource.Name = "textDefaultSubSource";
            this.textDefaultSubSource.Size = new System.Drawing.Size(440, 22);
            this.textDefaultSubSource.TabIndex = 11;
            this.textDefaultSubSource.Enter += new System.EventHandler(this.textDefaultSubSource_Enter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 166);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(184, 17);
            this.label1.TabIndex = 10;
            this.label1.Text = "Default &subscription source:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 225);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(172, 17);
            this.label4.TabIndex = 14;
            this.label4.Text = "Default p&ublishing source:";
            // 
            // textDefaultPubSource
            // 
            this.textDefaultPubSource.Location = new System.Drawing.Point(231, 222);
            this.textDefaultPubSource.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textDefaultPubSource.Name = "textDefaultPubSource";
            this.textDefaultPubSource.Size = new System.Drawing.Size(440, 22);
            this.textDefaultPubSource.TabIndex = 15;
            this.textDefaultPubSource.Enter += new System.EventHandler(this.textDefaultPubSource_Enter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 196);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(138, 17);
            this.label5.TabIndex = 12;
            this.label5.Text = "&Publishing transport:";
            // 
            // textPubTransport
            // 
            this.textPubTransport.Location = new System.Drawing.Point(231, 192);
            this.textPubTransport.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textPubTransport.Name = "textPubTransport";
            this.textPubTransport.Size = new System.Drawing.Size(440, 22);
            this.textPubTransport.TabIndex = 13;
            this.textPubTransport.Enter += new System.EventHandler(this.textPubTransport_Enter);
            // 
            // label6
            // 
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label6.Location = new System.Drawing.Point(16, 267);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(655, 2);
            this.label6.TabIndex = 46;
            // 
            // richTextDescription
            // 
            this.richTextDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextDescription.Cursor = System.Windows.Forms.Cursors.Default;
            this.richTextDescription.Location = new System.Drawing.Point(16, 281);
            this.richTextDescription.Margin = new System.Windows.Forms.Padding(4);
            this.richTextDescription.Name = "richTextDescription";
            this.richTextDescription.ReadOnly = true;
            this.richTextDescription.Size = new System.Drawing.Size(655, 117);
            this.richTextDescription.TabIndex = 47;
            this.richTextDescription.Text = "";
            // 
            // comboEntitlements
            // 
            this.comboEntitlements.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboEntitlements.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboEntitlements.FormattingEnabled = true;
            this.comboEntitlements.Items.AddRange(new object[] {
            "Non-entitled (MAMA)",
            "Entitled (EntMAMA)"});
            this.comboEntitlements.Location = new System.Drawing.Point(231, 15);
            this.comboEntitlements.Margin = new System.Windows.Forms.Padding(4);
            this.comboEntitlements.Name = "comboEntitlements";
            this.comboEntitlements.Size = new System.Drawing.Size(440, 24);
            this.comboEntitlements.TabIndex = 1;
            this.comboEntitlements.SelectedIndexChanged += new System.EventHandler(this.comboEntitlements_SelectedIndexChanged);
            this.comboEntitlements.Enter += new System.EventHandler(this.comboEntitlements_Enter);
            // 
            // comboBridge
            // 
            this.comboBridge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBridge.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBridge.FormattingEnabled = true;
            this.comboBridge.Items.AddRange(new object[] {
            "Non-entitled (MAMA)",
            "Entitled (EntMAMA)"});
            this.comboBridge.Location = new System.Drawing.Point(231, 44);
            this.comboBridge.Margin = new System.Windows.Forms.Padding(4);
            this.comboBridge.Name = "comboBridge";
            this.comboBridge.Size = new System.Drawing.Size(440, 24);
            this.comboBridge.TabIndex = 3;
            this.comboBridge.Enter += new System.EventHandler(this.comboBridge_Enter);
            // 
            // WizardEnterpriseMAMA
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(684, 444);
            this.Controls.Add(this.comboBridge);
            this.Controls.Add(this.comboEntitlements);
            this.Controls.Add(this.richTextDescription);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textDefaultPubSource);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textPubTransport);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textDefaultSubSource);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.lable11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.textMainTransport);
            this.Controls.Add(this.textPropertiesFile);
            this.Controls.Add(this.textPropertiesDirectory);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lablel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardEnterpriseMAMA";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MDXT Connect Configuration - MAMA 5";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lable11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textMainTransport;
        private System.Windows.Forms.TextBox textPropertiesFile;
        private System.Windows.Forms.TextBox textPropertiesDirectory;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lablel1;
        private System.Windows.Forms.TextBox textDefaultSubSource;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textDefaultPubSource;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textPubTransport;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RichTextBox richTextDescription;
        private System.Windows.Forms.ComboBox comboEntitlements;
        private System.Windows.Forms.ComboBox comboBridge;
    }
}
