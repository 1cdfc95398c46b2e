namespace ConnectConfig
{
    partial class ZallaVioClientConfig
    {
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZallaVioClientConfig));
            this.cbUseSSL = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbWSTunnel = new System.Windows.Forms.CheckBox();
            this.cbRevocation = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbPasskey = new System.Windows.Forms.TextBox();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbServerAddress = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbMaintainSecCon = new System.Windows.Forms.CheckBox();
            this.tbSecServerAddress = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.labelWebProxyPassword = new System.Windows.Forms.Label();
            this.labelWebProxyUsername = new System.Windows.Forms.Label();
            this.labelWebProxyAddress = new System.Windows.Forms.Label();
            this.tbWebProxyPassword = new System.Windows.Forms.TextBox();
            this.tbWebProxyUsername = new System.Windows.Forms.TextBox();
            this.tbWebProxyAddress = new System.Windows.Forms.TextBox();
            this.tbSOCKSServer = new System.Windows.Forms.TextBox();
            this.labelSOCKS = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.tabPageAdvanced = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.groupBox3.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPageAdvanced.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbUseSSL
            // 
            this.cbUseSSL.AutoSize = true;
            this.cbUseSSL.Location = new System.Drawing.Point(14, 20);
            this.cbUseSSL.Margin = new System.Windows.Forms.Padding(2);
            this.cbUseSSL.Name = "cbUseSSL";
            this.cbUseSSL.Size = new System.Drawing.Size(97, 17);
            this.cbUseSSL.TabIndex = 0;
            this.cbUseSSL.Text = "Use &TLS (SSL)";
            this.cbUseSSL.UseVisualStyleBackColor = true;
            this.cbUseSSL.CheckedChanged += new System.EventHandler(this.cbUseSSL_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.cbWSTunnel);
            this.groupBox3.Controls.Add(this.cbRevocation);
            this.groupBox3.Controls.Add(this.cbUseSSL);
            this.groupBox3.Location = new System.Drawing.Point(5, 9);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox3.Size = new System.Drawing.Size(418, 69);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Options";
            // 
            // cbWSTunnel
            // 
            this.cbWSTunnel.AutoSize = true;
            this.cbWSTunnel.Location = new System.Drawing.Point(14, 44);
            this.cbWSTunnel.Margin = new System.Windows.Forms.Padding(2);
            this.cbWSTunnel.Name = "cbWSTunnel";
            this.cbWSTunnel.Size = new System.Drawing.Size(141, 17);
            this.cbWSTunnel.TabIndex = 2;
            this.cbWSTunnel.Text = "Use W&ebSocket Tunnel";
            this.cbWSTunnel.UseVisualStyleBackColor = true;
            // 
            // cbRevocation
            // 
            this.cbRevocation.AutoSize = true;
            this.cbRevocation.Location = new System.Drawing.Point(157, 20);
            this.cbRevocation.Margin = new System.Windows.Forms.Padding(2);
            this.cbRevocation.Name = "cbRevocation";
            this.cbRevocation.Size = new System.Drawing.Size(159, 17);
            this.cbRevocation.TabIndex = 1;
            this.cbRevocation.Text = "&Check certificate revocation";
            this.cbRevocation.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(133, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "&Secondary server address:";
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageSettings.Controls.Add(this.groupBox2);
            this.tabPageSettings.Controls.Add(this.groupBox1);
            this.tabPageSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPageSettings.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Padding = new System.Windows.Forms.Padding(2);
            this.tabPageSettings.Size = new System.Drawing.Size(429, 285);
            this.tabPageSettings.TabIndex = 0;
            this.tabPageSettings.Text = "Settings";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.tbPasskey);
            this.groupBox2.Controls.Add(this.tbUsername);
            this.groupBox2.Location = new System.Drawing.Point(4, 96);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox2.Size = new System.Drawing.Size(418, 73);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "User log on";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 46);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Pass&key:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 24);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "&Username:";
            // 
            // tbPasskey
            // 
            this.tbPasskey.Location = new System.Drawing.Point(74, 44);
            this.tbPasskey.Margin = new System.Windows.Forms.Padding(2);
            this.tbPasskey.Name = "tbPasskey";
            this.tbPasskey.PasswordChar = '*';
            this.tbPasskey.Size = new System.Drawing.Size(336, 20);
            this.tbPasskey.TabIndex = 4;
            this.tbPasskey.UseSystemPasswordChar = true;
            // 
            // tbUsername
            // 
            this.tbUsername.Location = new System.Drawing.Point(74, 21);
            this.tbUsername.Margin = new System.Windows.Forms.Padding(2);
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(336, 20);
            this.tbUsername.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbServerAddress);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(4, 8);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(418, 72);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connectivity";
            // 
            // tbServerAddress
            // 
            this.tbServerAddress.Location = new System.Drawing.Point(13, 42);
            this.tbServerAddress.Margin = new System.Windows.Forms.Padding(2);
            this.tbServerAddress.Name = "tbServerAddress";
            this.tbServerAddress.Size = new System.Drawing.Size(397, 20);
            this.tbServerAddress.TabIndex = 9;
            this.tbServerAddress.Text = "server:port";
            this.tbServerAddress.TextChanged += new System.EventHandler(this.tbServerAddress_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 25);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Server &address:";
            // 
            // cbMaintainSecCon
            // 
            this.cbMaintainSecCon.AutoSize = true;
            this.cbMaintainSecCon.Location = new System.Drawing.Point(14, 42);
            this.cbMaintainSecCon.Margin = new System.Windows.Forms.Padding(2);
            this.cbMaintainSecCon.Name = "cbMaintainSecCon";
            this.cbMaintainSecCon.Size = new System.Drawing.Size(253, 17);
            this.cbMaintainSecCon.TabIndex = 9;
            this.cbMaintainSecCon.Text = "&Always maintain connection to secondary server";
            this.cbMaintainSecCon.UseVisualStyleBackColor = true;
            // 
            // tbSecServerAddress
            // 
            this.tbSecServerAddress.Location = new System.Drawing.Point(157, 20);
            this.tbSecServerAddress.Name = "tbSecServerAddress";
            this.tbSecServerAddress.Size = new System.Drawing.Size(253, 20);
            this.tbSecServerAddress.TabIndex = 8;
            this.tbSecServerAddress.Text = "server:port";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.cbMaintainSecCon);
            this.groupBox4.Controls.Add(this.tbSecServerAddress);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Location = new System.Drawing.Point(5, 82);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox4.Size = new System.Drawing.Size(418, 68);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Secondary Server";
            // 
            // labelWebProxyPassword
            // 
            this.labelWebProxyPassword.AutoSize = true;
            this.labelWebProxyPassword.Location = new System.Drawing.Point(11, 97);
            this.labelWebProxyPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelWebProxyPassword.Name = "labelWebProxyPassword";
            this.labelWebProxyPassword.Size = new System.Drawing.Size(141, 13);
            this.labelWebProxyPassword.TabIndex = 25;
            this.labelWebProxyPassword.Text = "Web proxy server password:";
            // 
            // labelWebProxyUsername
            // 
            this.labelWebProxyUsername.AutoSize = true;
            this.labelWebProxyUsername.Location = new System.Drawing.Point(11, 72);
            this.labelWebProxyUsername.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelWebProxyUsername.Name = "labelWebProxyUsername";
            this.labelWebProxyUsername.Size = new System.Drawing.Size(142, 13);
            this.labelWebProxyUsername.TabIndex = 23;
            this.labelWebProxyUsername.Text = "Web proxy server username:";
            // 
            // labelWebProxyAddress
            // 
            this.labelWebProxyAddress.AutoSize = true;
            this.labelWebProxyAddress.Location = new System.Drawing.Point(11, 47);
            this.labelWebProxyAddress.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelWebProxyAddress.Name = "labelWebProxyAddress";
            this.labelWebProxyAddress.Size = new System.Drawing.Size(133, 13);
            this.labelWebProxyAddress.TabIndex = 21;
            this.labelWebProxyAddress.Text = "&Web proxy server address:";
            // 
            // tbWebProxyPassword
            // 
            this.tbWebProxyPassword.Location = new System.Drawing.Point(157, 94);
            this.tbWebProxyPassword.Margin = new System.Windows.Forms.Padding(2);
            this.tbWebProxyPassword.Name = "tbWebProxyPassword";
            this.tbWebProxyPassword.PasswordChar = '*';
            this.tbWebProxyPassword.Size = new System.Drawing.Size(253, 20);
            this.tbWebProxyPassword.TabIndex = 26;
            this.tbWebProxyPassword.UseSystemPasswordChar = true;
            // 
            // tbWebProxyUsername
            // 
            this.tbWebProxyUsername.Location = new System.Drawing.Point(157, 69);
            this.tbWebProxyUsername.Margin = new System.Windows.Forms.Padding(2);
            this.tbWebProxyUsername.Name = "tbWebProxyUsername";
            this.tbWebProxyUsername.Size = new System.Drawing.Size(253, 20);
            this.tbWebProxyUsername.TabIndex = 24;
            // 
            // tbWebProxyAddress
            // 
            this.tbWebProxyAddress.Location = new System.Drawing.Point(157, 45);
            this.tbWebProxyAddress.Margin = new System.Windows.Forms.Padding(2);
            this.tbWebProxyAddress.Name = "tbWebProxyAddress";
            this.tbWebProxyAddress.Size = new System.Drawing.Size(253, 20);
            this.tbWebProxyAddress.TabIndex = 22;
            this.tbWebProxyAddress.Text = "server:port";
            // 
            // tbSOCKSServer
            // 
            this.tbSOCKSServer.Location = new System.Drawing.Point(157, 20);
            this.tbSOCKSServer.Name = "tbSOCKSServer";
            this.tbSOCKSServer.Size = new System.Drawing.Size(253, 20);
            this.tbSOCKSServer.TabIndex = 20;
            this.tbSOCKSServer.Text = "server:port";
            this.tbSOCKSServer.TextChanged += new System.EventHandler(this.tbSOCKSServer_TextChanged);
            // 
            // labelSOCKS
            // 
            this.labelSOCKS.AutoSize = true;
            this.labelSOCKS.Location = new System.Drawing.Point(11, 23);
            this.labelSOCKS.Name = "labelSOCKS";
            this.labelSOCKS.Size = new System.Drawing.Size(118, 13);
            this.labelSOCKS.TabIndex = 19;
            this.labelSOCKS.Text = "S&OCKS server address:";
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.labelWebProxyPassword);
            this.groupBox5.Controls.Add(this.labelWebProxyUsername);
            this.groupBox5.Controls.Add(this.labelWebProxyAddress);
            this.groupBox5.Controls.Add(this.tbWebProxyPassword);
            this.groupBox5.Controls.Add(this.tbWebProxyUsername);
            this.groupBox5.Controls.Add(this.tbWebProxyAddress);
            this.groupBox5.Controls.Add(this.tbSOCKSServer);
            this.groupBox5.Controls.Add(this.labelSOCKS);
            this.groupBox5.Location = new System.Drawing.Point(5, 155);
            this.groupBox5.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox5.Size = new System.Drawing.Size(418, 124);
            this.groupBox5.TabIndex = 2;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Proxy Settings";
            // 
            // tabPageAdvanced
            // 
            this.tabPageAdvanced.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageAdvanced.Controls.Add(this.groupBox5);
            this.tabPageAdvanced.Controls.Add(this.groupBox4);
            this.tabPageAdvanced.Controls.Add(this.groupBox3);
            this.tabPageAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tabPageAdvanced.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageAdvanced.Name = "tabPageAdvanced";
            this.tabPageAdvanced.Padding = new System.Windows.Forms.Padding(2);
            this.tabPageAdvanced.Size = new System.Drawing.Size(429, 285);
            this.tabPageAdvanced.TabIndex = 1;
            this.tabPageAdvanced.Text = "Advanced";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageSettings);
            this.tabControl1.Controls.Add(this.tabPageAdvanced);
            this.tabControl1.Location = new System.Drawing.Point(9, 10);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(437, 311);
            this.tabControl1.TabIndex = 11;
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOK.Location = new System.Drawing.Point(292, 329);
            this.butOK.Margin = new System.Windows.Forms.Padding(2);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 12;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(371, 329);
            this.butCancel.Margin = new System.Windows.Forms.Padding(2);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 13;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // ZallaVioClientConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 361);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ZallaVioClientConfig";
            this.Text = "Data Marketplace Client Configuration";
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPageSettings.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabPageAdvanced.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox cbUseSSL;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox cbRevocation;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tabPageSettings;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbPasskey;
        private System.Windows.Forms.TextBox tbUsername;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox tbServerAddress;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbMaintainSecCon;
        private System.Windows.Forms.TextBox tbSecServerAddress;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label labelWebProxyPassword;
        private System.Windows.Forms.Label labelWebProxyUsername;
        private System.Windows.Forms.Label labelWebProxyAddress;
        private System.Windows.Forms.TextBox tbWebProxyPassword;
        private System.Windows.Forms.TextBox tbWebProxyUsername;
        private System.Windows.Forms.TextBox tbWebProxyAddress;
        private System.Windows.Forms.TextBox tbSOCKSServer;
        private System.Windows.Forms.Label labelSOCKS;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TabPage tabPageAdvanced;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.CheckBox cbWSTunnel;
    }
}
