/*
 * Lets the user edit an RFA-OMM provider entry in the connection configuration, plus the RSSL port
 * and server list kept in a separate rfa.cfg file. The constructor calls ReadConfig, which either
 * takes an existing provider from Utils.FindExistingProvider or loads the client XML file and its
 * client_rfa.xml include. ReadProviderConfig then copies the provider's properties into the text
 * boxes and reads the RSSL fields through RFAConfigFileHandler. On OK, WriteConfig pushes the text
 * box values back into the provider model and saves whichever models and handler ReadConfig left
 * non-null. The Enabled state of the RSSL text boxes doubles as the flag for whether rfa.cfg is
 * written.
 */
using ConnectConfigLib;
using System;
using System.IO;
using System.Windows.Forms;

namespace ConnectConfig
{
    public class WizardRFAOMM : System.Windows.Forms.Form
    {
        #region Private Fields

        /// <summary>
        /// Client XML path; set only when no existing provider was found, and null otherwise, so
        /// WriteConfig saves the client model only in that case.
        /// </summary>
        private string m_filename;
        /// <summary>
        /// File holding the OMM provider; it is also the base against which a relative rfa.cfg path
        /// is resolved.
        /// </summary>
        private string m_providerToChangeFileName;
        /// <summary>
        /// Loaded only on the fallback path of ReadConfig; when non-null, OK saves it, which
        /// persists an include added in memory.
        /// </summary>
        private ConfigModel m_clientFileModel;
        /// <summary>
        /// Model that contains the OMM provider; when null, WriteConfig saves no XML file at all.
        /// </summary>
        private ConfigModel m_providerToChangeModel;
        /// <summary>
        /// Created only when rfa.cfg was located and exists; when null, WriteConfig leaves rfa.cfg
        /// untouched.
        /// </summary>
        private RFAConfigFileHandler m_configFileHandler;

        /// <summary>
        /// Caption used for the error message boxes.
        /// </summary>
        private string m_formTitle = "CALVIZO Connect Configuration Editor";
        #endregion

        #region Constants

        /// <summary>
        /// Field paths into rfa.cfg used with RFAConfigFileHandler; the RSSL port and server list
        /// are read and written only when the connection list names Connection_RSSL.
        /// </summary>
        private const string CONNECTION_LIST_FIELDID = @"\Sessions\OMMSession\connectionList";
        private const string RSSL_PORT_FIELDID = @"\Connections\Connection_RSSL\rsslPort";
        private const string SERVER_LIST_FIELDID = @"\Connections\Connection_RSSL\serverList";
        /// <summary>
        /// Include name looked up in the client model, and added to it when absent.
        /// </summary>
        private const string PROVIDER_FILENAME_TO_INCLUDE = @"client_rfa.xml";

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns null when ReadConfig returned before assigning the provider file name (wrong
        /// provider type, no client filename, or an exception before the include was resolved).
        /// </summary>
        public string GetProviderFilename()
        {
            return m_providerToChangeFileName;
        }

        /// <summary>
        /// Places a 25-pixel browse button inside each dictionary text box. Its x is the client
        /// width minus 25 plus 1, and y is -1 with height+2, so the button sits flush against the
        /// right edge and over the border.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Create the Button at run time.
            Button btnIndexedDBSelect = new Button();
            btnIndexedDBSelect.Size = new System.Drawing.Size(25, this.textFieldDictionaryFile.ClientSize.Height + 2);
            btnIndexedDBSelect.Location = new System.Drawing.Point(
                this.textFieldDictionaryFile.ClientSize.Width - btnIndexedDBSelect.Width+1 , -1);
            btnIndexedDBSelect.Cursor = Cursors.Default;
            // Style the Button (make it consistent with TextBox style)
            btnIndexedDBSelect.Image = ConnectConfig.Properties.Resources.Folder_Open.ToBitmap();

            // Add the Button control to the TextBox control's Control collection.
            this.textFieldDictionaryFile.Controls.Add(btnIndexedDBSelect);
            // Hook to the buttons click event
            btnIndexedDBSelect.Click += new EventHandler(this.btnFieldDictionary_Click);

            // Same construction for the enumeration dictionary box, wired to its own browse
            // handler.
            Button btnBrowseEnumDictionary = new Button();
            btnBrowseEnumDictionary.Size = new System.Drawing.Size(25, this.textEnumerationDictionaryFile.ClientSize.Height + 2);
            btnBrowseEnumDictionary.Location = new System.Drawing.Point(
                this.textEnumerationDictionaryFile.ClientSize.Width - btnBrowseEnumDictionary.Width + 1, -1);
            btnBrowseEnumDictionary.Cursor = Cursors.Default;
            // Style the Button (make it consistent with TextBox style)
            btnBrowseEnumDictionary.Image = ConnectConfig.Properties.Resources.Folder_Open.ToBitmap();

            // Add the Button control to the TextBox control's Control collection.
            this.textEnumerationDictionaryFile.Controls.Add(btnBrowseEnumDictionary);
            // Hook to the buttons click event
            btnBrowseEnumDictionary.Click += new EventHandler(this.btnBrowseEnumDictionary_Click);

            // Win32 EM_SETMARGINS with EC_RIGHTMARGIN sets only the right margin, which is taken
            // from the high word of lParam.
            const int EM_SETMARGINS = 0xD3;
            const int EC_RIGHTMARGIN = 2;

            // Width << 16 puts 25 in the high word (25 << 16 = 1638400), so typed text stops
            // before the button instead of running under it.
            SendMessage(this.textFieldDictionaryFile.Handle, EM_SETMARGINS,
                            (IntPtr)EC_RIGHTMARGIN, (IntPtr)(btnIndexedDBSelect.Width << 16));
            SendMessage(this.textEnumerationDictionaryFile.Handle, EM_SETMARGINS,
                            (IntPtr)EC_RIGHTMARGIN, (IntPtr)(btnBrowseEnumDictionary.Width << 16));

            // Called after the buttons are added, so Load subscribers see the finished controls.
            base.OnLoad(e);
        }

        /// <summary>
        /// P/Invoke used only for the margin messages above.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        #endregion
        #region Windows Forms Designer

        #region UI Controls

        private System.Windows.Forms.Label labelDefulatPublishingService;
        private System.Windows.Forms.Label labelEnumDictionaryFile;
        private System.Windows.Forms.Label lableFieldDictionaryFile;
        private System.Windows.Forms.TextBox textDefaultPublishingService;
        private System.Windows.Forms.TextBox textEnumerationDictionaryFile;
        private System.Windows.Forms.TextBox textFieldDictionaryFile;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.TextBox textApplicationID;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textUsername;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textPosition;
        private System.Windows.Forms.Label labelPosition;
        private System.Windows.Forms.TextBox textDefaultSubscriptionService;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textServerList;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textRSSLPort;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RichTextBox richTextDescription;

        #endregion


        /// Required designer variable.
        private System.ComponentModel.IContainer components;

        /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// Required method for Designer support.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardRFAOMM));
            this.labelDefulatPublishingService = new System.Windows.Forms.Label();
            this.labelEnumDictionaryFile = new System.Windows.Forms.Label();
            this.lableFieldDictionaryFile = new System.Windows.Forms.Label();
            this.textDefaultPublishingService = new System.Windows.Forms.TextBox();
            this.textEnumerationDictionaryFile = new System.Windows.Forms.TextBox();
            this.textFieldDictionaryFile = new System.Windows.Forms.TextBox();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.textApplicationID = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textUsername = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textPosition = new System.Windows.Forms.TextBox();
            this.labelPosition = new System.Windows.Forms.Label();
            this.textDefaultSubscriptionService = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textServerList = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textRSSLPort = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.richTextDescription = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // labelDefulatPublishingService
            // 
            this.labelDefulatPublishingService.AutoSize = true;
            this.labelDefulatPublishingService.Location = new System.Drawing.Point(16, 166);
            this.labelDefulatPublishingService.Name = "labelDefulatPublishingService";
            this.labelDefulatPublishingService.Size = new System.Drawing.Size(174, 17);
            this.labelDefulatPublishingService.TabIndex = 10;
            this.labelDefulatPublishingService.Text = "Default &publishing service:";
            // 
            // labelEnumDictionaryFile
            // 
            this.labelEnumDictionaryFile.AutoSize = true;
            this.labelEnumDictionaryFile.Location = new System.Drawing.Point(16, 137);
            this.labelEnumDictionaryFile.Name = "labelEnumDictionaryFile";
            this.labelEnumDictionaryFile.Size = new System.Drawing.Size(179, 17);
            this.labelEnumDictionaryFile.TabIndex = 8;
            this.labelEnumDictionaryFile.Text = "&Enumeration dictionary file:";
            // 
            // lableFieldDictionaryFile
            // 
            this.lableFieldDictionaryFile.AutoSize = true;
            this.lableFieldDictionaryFile.Location = new System.Drawing.Point(16, 107);
            this.lableFieldDictionaryFile.Name = "lableFieldDictionaryFile";
            this.lableFieldDictionaryFile.Size = new System.Drawing.Size(129, 17);
            this.lableFieldDictionaryFile.TabIndex = 6;
            this.lableFieldDictionaryFile.Text = "&Field dictionary file:";
            // 
            // textDefaultPublishingService
            // 
            this.textDefaultPublishingService.Location = new System.Drawing.Point(231, 162);
            this.textDefaultPublishingService.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textDefaultPublishingService.Name = "textDefaultPublishingService";
            this.textDefaultPublishingService.Size = new System.Drawing.Size(440, 22);
            this.textDefaultPublishingService.TabIndex = 11;
            this.textDefaultPublishingService.Enter += new System.EventHandler(this.textDefaultPublishingService_Enter);
            // 
            // textEnumerationDictionaryFile
            // 
            this.textEnumerationDictionaryFile.Location = new System.Drawing.Point(231, 133);
            this.textEnumerationDictionaryFile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textEnumerationDictionaryFile.Name = "textEnumerationDictionaryFile";
            this.textEnumerationDictionaryFile.Size = new System.Drawing.Size(440, 22);
            this.textEnumerationDictionaryFile.TabIndex = 9;
            this.textEnumerationDictionaryFile.Enter += new System.EventHandler(this.textEnumerationDictionaryFile_Enter);
            // 
            // textFieldDictionaryFile
            // 
            this.textFieldDictionaryFile.Location = new System.Drawing.Point(231, 103);
            this.textFieldDictionaryFile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textFieldDictionaryFile.Name = "textFieldDictionaryFile";
            this.textFieldDictionaryFile.Size = new System.Drawing.Size(440, 22);
            this.textFieldDictionaryFile.TabIndex = 7;
            this.textFieldDictionaryFile.Enter += new System.EventHandler(this.textFieldDictionaryFile_Enter);
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(463, 434);
            this.butOK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(100, 28);
            this.butOK.TabIndex = 18;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(571, 434);
            this.butCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(100, 28);
            this.butCancel.TabIndex = 19;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // textApplicationID
            // 
            this.textApplicationID.Location = new System.Drawing.Point(231, 44);
            this.textApplicationID.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textApplicationID.Name = "textApplicationID";
            this.textApplicationID.Size = new System.Drawing.Size(440, 22);
            this.textApplicationID.TabIndex = 3;
            this.textApplicationID.Enter += new System.EventHandler(this.textApplicationID_Enter);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 48);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(138, 17);
            this.label3.TabIndex = 2;
            this.label3.Text = "&DACS application ID:";
            // 
            // textUsername
            // 
            this.textUsername.Location = new System.Drawing.Point(231, 15);
            this.textUsername.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textUsername.Name = "textUsername";
            this.textUsername.Size = new System.Drawing.Size(440, 22);
            this.textUsername.TabIndex = 1;
            this.textUsername.Enter += new System.EventHandler(this.textUsername_Enter);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 18);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "&Username:";
            // 
            // textPosition
            // 
            this.textPosition.Location = new System.Drawing.Point(231, 74);
            this.textPosition.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textPosition.Name = "textPosition";
            this.textPosition.Size = new System.Drawing.Size(440, 22);
            this.textPosition.TabIndex = 5;
            this.textPosition.Enter += new System.EventHandler(this.textPosition_Enter);
            // 
            // labelPosition
            // 
            this.labelPosition.AutoSize = true;
            this.labelPosition.Location = new System.Drawing.Point(16, 78);
            this.labelPosition.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new System.Drawing.Size(102, 17);
            this.labelPosition.TabIndex = 4;
            this.labelPosition.Text = "DACS &position:";
            // 
            // textDefaultSubscriptionService
            // 
            this.textDefaultSubscriptionService.Location = new System.Drawing.Point(231, 192);
            this.textDefaultSubscriptionService.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textDefaultSubscriptionService.Name = "textDefaultSubscriptionService";
            this.textDefaultSubscriptionService.Size = new System.Drawing.Size(440, 22);
            this.textDefaultSubscriptionService.TabIndex = 13;
            this.textDefaultSubscriptionService.Enter += new System.EventHandler(this.textDefaultSubscriptionService_Enter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 196);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(186, 17);
            this.label1.TabIndex = 12;
            this.label1.Text = "Default &subscription service:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 255);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 17);
            this.label4.TabIndex = 16;
            this.label4.Text = "Server &list:";
            // 
            // textServerList
            // 
            this.textServerList.Location = new System.Drawing.Point(231, 251);
            this.textServerList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textServerList.Name = "textServerList";
            this.textServerList.Size = new System.Drawing.Size(440, 22);
            this.textServerList.TabIndex = 17;
            this.textServerList.Enter += new System.EventHandler(this.textServerList_Enter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 225);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 17);
            this.label5.TabIndex = 14;
            this.label5.Text = "&RSSL port:";
            // 
            // textRSSLPort
            // 
            this.textRSSLPort.Location = new System.Drawing.Point(231, 222);
            this.textRSSLPort.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textRSSLPort.Name = "textRSSLPort";
            this.textRSSLPort.Size = new System.Drawing.Size(440, 22);
            this.textRSSLPort.TabIndex = 15;
            this.textRSSLPort.Enter += new System.EventHandler(this.textRSSLPort_Enter);
            // 
            // label6
            // 
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label6.Location = new System.Drawing.Point(16, 297);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(655, 2);
            this.label6.TabIndex = 46;
            // 
            // richTextDescription
            // 
            this.richTextDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextDescription.Cursor = System.Windows.Forms.Cursors.Default;
            this.richTextDescription.Location = new System.Drawing.Point(16, 310);
            this.richTextDescription.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.richTextDescription.Name = "richTextDescription";
            this.richTextDescription.ReadOnly = true;
            this.richTextDescription.Size = new System.Drawing.Size(655, 117);
            this.richTextDescription.TabIndex = 47;
            this.richTextDescription.Text = "";
            // 
            // WizardRFAOMM
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(684, 474);
            this.Controls.Add(this.richTextDescription);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textServerList);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textRSSLPort);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textDefaultSubscriptionService);
            this.Controls.Add(this.labelDefulatPublishingService);
            this.Controls.Add(this.labelEnumDictionaryFile);
            this.Controls.Add(this.lableFieldDictionaryFile);
            this.Controls.Add(this.textDefaultPublishingService);
            this.Controls.Add(this.textEnumerationDictionaryFile);
            this.Controls.Add(this.textFieldDictionaryFile);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.textApplicationID);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textUsername);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textPosition);
            this.Controls.Add(this.labelPosition);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardRFAOMM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CALVIZO Connect Configuration - TREP RDM Consumer (RFA-OMM)";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        #region Constructor

        /// <summary>
        /// InitializeComponent must run first because ReadConfig writes into the text boxes and may
        /// disable butOK.
        /// </summary>
        public WizardRFAOMM()
        {
            InitializeComponent();

            ReadConfig();
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Returns the bare file name when the chosen file lies directly in the client user config
        /// folder, the full path otherwise, and string.Empty on cancel, which callers take as "keep
        /// current text".
        /// </summary>
        private string OpenFileDialog(string existingPath)
        {
            // Initialise the open file dialog to the current or to the standard conf folder if none is indicated
            string initialDirectory = System.IO.Path.Combine(Connect.GetClientUserDir(), "config");
            // A rooted path such as C:\dict\a.def starts the dialog in C:\dict; a relative or
            // empty path starts it in the config folder.
            if (System.IO.Path.IsPathRooted(existingPath))
            {
                initialDirectory = System.IO.Path.GetDirectoryName(existingPath);
            }

            OpenFileDialog openFileDialog = new OpenFileDialog();
            // Path.GetDirectoryName returns null for a root like C:\, in which case the dialog
            // opens with its own default folder.
            if (initialDirectory != null)
            {
                openFileDialog.InitialDirectory = initialDirectory;
            }

            if (DialogResult.OK == openFileDialog.ShowDialog())
            {
                // Exact, case-sensitive string comparison: a path differing only in letter case or
                // a trailing separator keeps its full form.
                if (System.IO.Path.GetDirectoryName(openFileDialog.FileName) == System.IO.Path.Combine(Connect.GetClientUserDir(), "config"))
                {
                    return System.IO.Path.GetFileName(openFileDialog.FileName);
                }
                return openFileDialog.FileName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Disabling the RSSL boxes also makes WriteConfig skip writing rfa.cfg.
        /// </summary>
        private void ChangeStatusOfControls(bool enable)
        {
            textRSSLPort.Enabled = enable;
            textServerList.Enabled = enable;
        }

        private void ReadProviderConfig(ConfigModelProviders.Provider prov)
        {
            // Throws InvalidCastException for other provider types; both callers check the type
            // before calling.
            ConfigModelProviders.RFAOMMProvider ommProv = (ConfigModelProviders.RFAOMMProvider)prov;

            // Only the exact session "OMMSession" with config file "rfa.cfg" reads RSSL settings;
            // any other combination disables the RSSL boxes.
            if (ommProv.Session == "OMMSession" && ommProv.ConfigFile == @"rfa.cfg")
            {
                // rfa.cfg is resolved relative to the provider file, not the client file.
                string rfaCFGFilename = Connect.FindRelativeConfig(m_providerToChangeFileName, ommProv.ConfigFile);
                if (System.IO.File.Exists(rfaCFGFilename))
                {
                    m_configFileHandler = new RFAConfigFileHandler(rfaCFGFilename);

                    string conValue;

                    // Check, whether connection_list equals connection_RSSL
                    if (m_configFileHandler.TryGetFieldValue<string>(CONNECTION_LIST_FIELDID, out conValue))
                    {
                        // Surrounding double quotes are trimmed before comparing, so both
                        // Connection_RSSL and "Connection_RSSL" match.
                        if (conValue.Trim("\"".ToCharArray()) != "Connection_RSSL")
                        {
                            ChangeStatusOfControls(false);
                        }
                        else
                        {
                            // conValue is reused; port and server list are shown as stored,
                            // without quote trimming.
                            if (m_configFileHandler.TryGetFieldValue<string>(RSSL_PORT_FIELDID, out conValue))
                            {
                                textRSSLPort.Text = conValue;
                            }
                            if (m_configFileHandler.TryGetFieldValue<string>(SERVER_LIST_FIELDID, out conValue))
                            {
                                textServerList.Text = conValue;
                            }
                        }
                    }
                }
                else
                {
                    ChangeStatusOfControls(false);
                }
            }
            else
            {
                ChangeStatusOfControls(false);
            }

            // Present configured properties
            textUsername.Text = ommProv.UserName;
            textApplicationID.Text = ommProv.ApplicationID;
            textPosition.Text = ommProv.Position;
            textFieldDictionaryFile.Text = ommProv.FieldDictionaryFile;
            textEnumerationDictionaryFile.Text = ommProv.EnumDictionaryFile;
            textDefaultPublishingService.Text = ommProv.DefaultPubService;
            textDefaultSubscriptionService.Text = ommProv.DefaultSubService;
        }

        /// <summary>
        /// Two paths: reuse a provider already found by Utils.FindExistingProvider, or load the
        /// client file and the provider file it includes. Every early exit disables OK.
        /// </summary>
        private void ReadConfig()
        {

            // Find provider with RFA-OMM: if exists, copy to controls of dialog window, if not create new default entry
            Utils.FindProviderResults fpres = Utils.FindExistingProvider(new string[]{"RFA-OMM"},"OMM");
            if (fpres.found)
            {
                // A found entry that is not an RFAOMMProvider leaves all fields empty and disables
                // OK.
                if (fpres.provider == null || !(fpres.provider is ConfigModelProviders.RFAOMMProvider))
                {
                    butOK.Enabled = false;
                    return;
                }
                // Clearing the client model means OK later saves only the provider file.
                m_filename = null;
                m_clientFileModel = null;
                m_providerToChangeFileName = fpres.filename;
                m_providerToChangeModel = fpres.model;
                ReadProviderConfig(fpres.provider);
            }
            else
            {
                // Fallback path used when no provider was found.
                m_filename = Utils.BuildClientXMLFilename();
                if (m_filename == null)
                {
                    MessageBox.Show("Unable to load existing configuration - filename could not be determined", 
                        this.m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    butOK.Enabled = false;
                    return;
                }
                // If the client file does not exist, nothing is loaded. OK stays enabled, but
                // WriteConfig then has no model or handler and only closes.
                if (System.IO.File.Exists(m_filename))
                {
                    try
                    {
                        // Load the two models
                        m_clientFileModel = new ConfigModel(null, null);
                        m_clientFileModel.LoadFile(m_filename);
                        ConfigModel.Include providerInclude = m_clientFileModel.GetInclude(PROVIDER_FILENAME_TO_INCLUDE);
                        bool includeAdded = false;
                        // includeAdded is true only when the include was missing and has
                        // just been added to the in-memory client model. The include reaches disk
                        // only when OK saves m_clientFileModel.
                        if (providerInclude == null)
                        {
                            includeAdded = true;
                            // Create new provider include
                            providerInclude = m_clientFileModel.AddInclude(false);
                            providerInclude.File = PROVIDER_FILENAME_TO_INCLUDE;
                        }
                        // The include's file is resolved relative to the client XML file.
                        m_providerToChangeFileName = Connect.FindRelativeConfig(m_filename, providerInclude.File);
                        if (System.IO.File.Exists(m_providerToChangeFileName))
                        {
                            m_providerToChangeModel = new ConfigModel(null, null);
                            m_providerToChangeModel.LoadFile(m_providerToChangeFileName);

                            // Only when the include is new is the RMDS RFA provider in the same
                            // file disabled; the change reaches disk when OK saves the provider
                            // model.
                            if (includeAdded)
                            {
                                // get RMDS RFA provider and disable it
                                ConfigModelProviders.Provider rmdsProvider = m_providerToChangeModel.GetExistingProvider("RMDS");
                                if (rmdsProvider != null && rmdsProvider is ConfigModelProviders.RFAProvider)
                                {
                                    ((ConfigModelProviders.RFAProvider)rmdsProvider).Enable = false;
                                }
                            }


                            // The provider is looked up by the name "OMM" and must be an
                            // RFAOMMProvider to be shown.
                            ConfigModelProviders.Provider ommProv = m_providerToChangeModel.GetExistingProvider("OMM");
                            if (ommProv != null && ommProv is ConfigModelProviders.RFAOMMProvider)
                            {
                                ReadProviderConfig(ommProv);
                            }
                            else
                            {
                                // The models stay loaded, so OK still saves both files, with only
                                // the RMDS change and the added include.
                                MessageBox.Show("Provider ‘OMM’ not found in 'client_rfa.xml'", "OMM not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            // The provider model stays null, so OK saves nothing, not even the
                            // client model with its added include.
                            MessageBox.Show("Unable to load existing rfa configuration - filename could not be determined", 
                            m_providerToChangeFileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Any load failure, such as malformed XML, disables OK, so no partially
                        // loaded model can be saved.
                        MessageBox.Show(ex.Message, this.m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        butOK.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Saves in order: client XML, provider XML, then rfa.cfg. An exception shows a message and
        /// keeps the dialog open, but files saved before it stay changed.
        /// </summary>
        private void WriteConfig()
        {
            try
            {
                //  Write back RFA OMM provider info to provider xml file (write back all changed !)
                if (m_providerToChangeModel != null)
                {
                    ConfigModelProviders.Provider ommProv = m_providerToChangeModel.GetExistingProvider("OMM");
                    if (ommProv != null && ommProv is ConfigModelProviders.RFAOMMProvider)
                    {
                        ConfigModelProviders.RFAOMMProvider p = (ConfigModelProviders.RFAOMMProvider)ommProv;
                        // The provider is always re-enabled on OK.
                        p.Enable = true;
                        p.UserName = textUsername.Text;
                        p.ApplicationID = textApplicationID.Text;
                        p.Position = textPosition.Text;
                        p.FieldDictionaryFile = textFieldDictionaryFile.Text;
                        p.EnumDictionaryFile = textEnumerationDictionaryFile.Text;
                        p.DefaultPubService = textDefaultPublishingService.Text;
                        p.DefaultSubService = textDefaultSubscriptionService.Text;
                    }
                    if (m_clientFileModel != null)
                    {
                        m_clientFileModel.SaveFile(m_filename);
                    }
                    m_providerToChangeModel.SaveFile(m_providerToChangeFileName);
                }
                // The Enabled flag stands for the connection-type check made in
                // ReadProviderConfig.
                if (m_configFileHandler != null  && textRSSLPort.Enabled) // False, if wrong connection type
                {
                    // Write back the RSSL_Client data to separate config file, if enabled
                    m_configFileHandler.SetFieldValue(RSSL_PORT_FIELDID, textRSSLPort.Text);
                    m_configFileHandler.SetFieldValue(SERVER_LIST_FIELDID, textServerList.Text);
                    m_configFileHandler.SaveChanges();
                }

                // Reached only when every save succeeded.
                Close();
                DialogResult = DialogResult.OK;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// butCancel also carries DialogResult.Cancel, so closing reports Cancel to the caller.
        /// </summary>
        private void butCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            WriteConfig();
        }

        /// <summary>
        /// An empty result from the dialog leaves the current text unchanged.
        /// </summary>
        private void btnFieldDictionary_Click(object sender, EventArgs e)
        {
            string sChosenFileName = OpenFileDialog(textFieldDictionaryFile.Text);
            if (!String.IsNullOrEmpty(sChosenFileName))
            {
                textFieldDictionaryFile.Text = sChosenFileName;
            }
        }

        /// <summary>
        /// Same behavior as the field dictionary browse handler.
        /// </summary>
        private void btnBrowseEnumDictionary_Click(object sender, EventArgs e)
        {
            string sChosenFileName = OpenFileDialog(textEnumerationDictionaryFile.Text);
            if (!String.IsNullOrEmpty(sChosenFileName))
            {
                textEnumerationDictionaryFile.Text = sChosenFileName;
            }
        }

        #endregion

        #region Show description

        /// <summary>
        /// Each Enter handler shows the RTF description of the RFAOMMProvider property that the
        /// focused box maps to; WriteConfig writes the same properties.
        /// </summary>
        private void textUsername_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.RFAOMMProvider), "UserName");
        }

        private void textApplicationID_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.RFAOMMProvider), "ApplicationID");
        }

        private void textPosition_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.RFAOMMProvider), "Position");
        }

        private void textFieldDictionaryFile_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.RFAOMMProvider), "FieldDictionaryFile");
        }

        private void textEnumerationDictionaryFile_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.RFAOMMProvider), "EnumDictionaryFile");
        }

        private void textDefaultPublishingService_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.RFAOMMProvider), "DefaultPubService");
        }

        private void textDefaultSubscriptionService_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.RFAOMMProvider), "DefaultSubService");
        }

        /// <summary>
        /// The RSSL fields belong to rfa.cfg, not to the provider type, so their descriptions are
        /// fixed RTF text.
        /// </summary>
        private void textRSSLPort_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = @"{\rtf {\b rsslPort}\par The port number of the server to connect to (default 14002).";
        }

        private void textServerList_Enter(object sender, EventArgs e)
        {
            richTextDescription.Rtf = "";
            richTextDescription.Rtf = @"{\rtf {\b serverList}\par A comma- or space-separated list of hostname[:port] combinations providing redundant servers to which RSSL_Cons_Adapter connects. " +
                "Port defaults to RSSL port when not specified.";
        }
        #endregion
    }
}
