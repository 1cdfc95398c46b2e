/*
 * Provides a dialog for editing the BloombergAppliance provider's primary and backup server
 * hostnames and ports and its authentication settings. At construction, ReadConfig first looks for
 * an existing BloombergAppliance provider; if none is found, it loads the client XML file, adds an
 * include for client_bloomberg.xml when that include is missing, and loads the included file. The
 * loaded models and their paths are held in fields that WriteConfig reuses when OK is pressed.
 * WriteConfig validates both ports, copies the control values onto the provider and saves the
 * files. Entering a field shows that property's description in the rich-text pane.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace ConnectConfig
{
  public class WizardBloombergAppliance : Form
  {
		private System.ComponentModel.IContainer components;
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
	/// Set only when no existing provider was found; it is also the path WriteConfig saves
	/// m_clientFileModel to.
	/// </summary>
	private string m_filename;
	/// <summary>
	/// Path of the XML file that holds, or will hold, the provider; WriteConfig saves
	/// m_providerToChangeModel here.
	/// </summary>
	private string m_providerToChangeFileName;
	/// <summary>
	/// Non-null only when the client file was loaded in the not-found branch, so WriteConfig writes
	/// the client file back only when an include may have been added to it.
	/// </summary>
	private ConnectConfig.ConfigModel m_clientFileModel;
	private ConnectConfig.ConfigModel m_providerToChangeModel;

	private string m_formTitle = "CALVIZO Connect Configuration Editor";
	private const string PROVIDER_FILENAME_TO_INCLUDE = "client_bloomberg.xml";

	// return the xml filename that the existing provided is located in (used internally to load the different filename)
	public string GetProviderFilename()
	{
		return m_providerToChangeFileName;
	}

    public WizardBloombergAppliance()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // This must run before ReadConfig, because ReadProviderConfig assigns SelectedItem and that
      // only takes effect for a value already in the list.
      comboAuthenticationType.DataSource     = Enum.GetValues(typeof(ConfigModelProviders.BloombergApplianceProvider.EAuthType));

      ReadConfig();
    }

	private void ReadProviderConfig(ConfigModelProviders.Provider prov)
	{
		// Both calls in ReadConfig check the type first, so this cast does not throw on those
		// paths.
		ConfigModelProviders.BloombergApplianceProvider provBA = (ConfigModelProviders.BloombergApplianceProvider) prov;

		textServerHostName.Text = provBA.ServerHostname;
		// The ports are shown as decimal text and parsed back in WriteConfig.
		textServerPort.Text     = provBA.ServerPort.ToString();
		
		textServerHostName2.Text = provBA.Server2Hostname;
		textServerPort2.Text     = provBA.Server2Port.ToString();

		// When this changes the selection, comboAuthenticationType_SelectedIndexChanged runs and
		// enables the text boxes that match the loaded type.
		comboAuthenticationType.SelectedItem                 = provBA.AuthenticationType;
		textAuthenticationApplication.Text                   = provBA.AuthenticationApplication;
		textAuthenticationDirectoryServiceProperty.Text      = provBA.AuthenticationDirectoryServiceProperty;
		textAuthenticationAuthId.Text                        = provBA.AuthenticationAuthId;
	}

	private void ReadConfig()
	{
		// The result carries the provider, its model and its filename, which become the state that
		// WriteConfig saves.
		Utils.FindProviderResults findProvider = Utils.FindExistingProvider(
		                                                                    new string[] {"BloombergAppliance"},
		                                                                    "BloombergAppliance"
		                                                                    );

        if (findProvider.found)
        {
			// We found the config already configured in either client_bloomberg.xml or another xml file that was included

			if ((findProvider.provider == null) || !(findProvider.provider is ConfigModelProviders.BloombergApplianceProvider))
			{
				// A found entry that is not a BloombergApplianceProvider cannot be edited, so OK
				// is disabled and the fields stay blank.
				butOK.Enabled = false;
			  return;
			}

			// Clearing these makes WriteConfig save only the file in which the provider was found.
			m_filename = null;
			m_clientFileModel = null;

			m_providerToChangeFileName = findProvider.filename;
			m_providerToChangeModel    = findProvider.model;

			ReadProviderConfig(findProvider.provider);
		}
		else
		{
		  // Provider not found, so assume that we are now creating it
			
			m_filename = Utils.BuildClientXMLFilename();

			// Without a client filename there is nothing to load or save, so OK is disabled.
			if (m_filename == null)
			{
				MessageBox.Show("Unable to load existing configuration - filename could not be determined", m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); 
				butOK.Enabled = false;
				return;
			}

			// If the client file does not exist, no model is loaded and m_providerToChangeModel
			// stays null; OK then closes the dialog without writing anything.
			if (File.Exists(m_filename))
			{
				try 
				{
					m_clientFileModel = new ConnectConfig.ConfigModel(null, null);
					m_clientFileModel.LoadFile(m_filename);

					ConfigModel.Include include    = m_clientFileModel.GetInclude(PROVIDER_FILENAME_TO_INCLUDE);
					// This is true only when the include is added here, so the disabling below
					// happens just once, when the include first appears.
					bool                addDisables = false;

					// the file client_bloomberg.xml dosesn't exist vi an include - so we are going to add it!
					if (include == null)
					{
						addDisables = true;
						include = m_clientFileModel.AddInclude(false);
						include.File = PROVIDER_FILENAME_TO_INCLUDE;
					}
		
					
					// The include's file name is converted to a path through FindRelativeConfig,
					// using the client file's path.
					m_providerToChangeFileName = ConnectConfigLib.Connect.FindRelativeConfig(m_filename, include.File);
					if (File.Exists(m_providerToChangeFileName))
					{
						m_providerToChangeModel = new ConnectConfig.ConfigModel(null, null);
						m_providerToChangeModel.LoadFile(m_providerToChangeFileName);

						
						// if we need to create the client_bloomberg.xml file (as it doesn't exist), then we're going
						// to disable the existing Bloomberg and B-Pipe providers

						ConfigModelProviders.Provider prov;

						// The disabled flags change only the in-memory model; they reach disk only
						// if WriteConfig saves this model.
						if (addDisables)
						{
							prov = m_providerToChangeModel.GetExistingProvider("Bloomberg");
							if ((prov != null) && (prov is ConfigModelProviders.BloombergProvider))
							{
								((ConfigModelProviders.BloombergProvider) prov).Enable = false;
							}
					
							prov = m_providerToChangeModel.GetExistingProvider("B-Pipe");
							if ((prov != null) && (prov is ConfigModelProviders.BloombergBPipeProvider))
							{
								((ConfigModelProviders.BloombergBPipeProvider) prov).Enable = false;
							}
						}

						// If the provider is missing, OK stays enabled, but WriteConfig then skips
						// the provider update and still saves both files.
						prov = m_providerToChangeModel.GetExistingProvider("BloombergAppliance");
						if ((prov != null) && (prov is ConfigModelProviders.BloombergApplianceProvider))
						{
							ReadProviderConfig(prov);
						}
						else
						{
							MessageBox.Show("Provider ‘BloombergAppliance’ not found in 'client_bloomberg.xml'", "BloombergAppliance not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else
					{
						// In this case m_providerToChangeModel stays null, so an include just
						// added to the client model is not written by WriteConfig.
						MessageBox.Show("Unable to load existing Bloomberg configuration - filename could not be determined", m_providerToChangeFileName, MessageBoxButtons.OK, MessageBoxIcon.Error); 
					}

				}
				catch(Exception ex)
				{
				  // Any load failure disables OK, so a partly loaded model is never saved.
				  MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); 
				  butOK.Enabled = false;
				}
			}
			
		}

	}

	private void WriteConfig()
	{
		try 
		{
		  // When no provider model is loaded, nothing is written, but the dialog still closes with
		  // OK.
		  if (m_providerToChangeModel != null)
		  {
			ConfigModelProviders.Provider         prov   = m_providerToChangeModel.GetExistingProvider("BloombergAppliance");
			if ((prov != null) && (prov is ConfigModelProviders.BloombergApplianceProvider))
			{
                // the enable set to true
				ConfigModelProviders.BloombergApplianceProvider provBA = ((ConfigModelProviders.BloombergApplianceProvider) prov);


                // Saving always re-enables the provider, even if it had been disabled in the file.
                provBA.Enable                   = true;

			  // get the port number - we do this manually so we can allow for errors	
			  // (numbers only etc)

			  UInt16 val;
			  // TryParse to UInt16 accepts 0 to 65535, and the > 0 test narrows this to 1 to
			  // 65535. For example, "0" parses but is rejected, while "70000" and "" fail to
			  // parse. Returning here keeps the dialog open and leaves both files unsaved.
			  if (UInt16.TryParse(textServerPort.Text, out val) && (val > 0))
			  {
				provBA.ServerPort = val;
			  }
			  else
			  {
				MessageBox.Show("Not a valid server port, must be between 1-65535",  m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); 
				textServerPort.Focus();
				return;
			  }
			  // The hostname is copied only after its port is accepted; the hostname itself is not
			  // checked.
			  provBA.ServerHostname = textServerHostName.Text;

			  // The backup port follows the same rule, so an empty backup port blocks saving.
			  if (UInt16.TryParse(textServerPort2.Text, out val) && (val > 0))
			  {
				provBA.Server2Port = val;
			  }
			  else
			  {
				MessageBox.Show("Not a valid server port, must be between 1-65535",  m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); 
				textServerPort2.Focus();
				return;
			  }
			  provBA.Server2Hostname = textServerHostName2.Text;
			  
			  // The list was filled from the EAuthType enum values, so SelectedItem can be cast
			  // straight back.
			  provBA.AuthenticationType  = (ConfigModelProviders.BloombergApplianceProvider.EAuthType) comboAuthenticationType.SelectedItem;
			  // A disabled field keeps the provider's previous value rather than clearing it.
			  if (textAuthenticationApplication.Enabled)                    { provBA.AuthenticationApplication = textAuthenticationApplication.Text; }
			  if (textAuthenticationDirectoryServiceProperty.Enabled)       { provBA.AuthenticationDirectoryServiceProperty = textAuthenticationDirectoryServiceProperty.Text; }
			  if (textAuthenticationAuthId.Enabled)                         { provBA.AuthenticationAuthId = textAuthenticationAuthId.Text; }
			}

			// The client file is saved first, so that a newly added include is written along with
			// the provider file.
			if (m_clientFileModel != null) { m_clientFileModel.SaveFile(m_filename); }
			m_providerToChangeModel.SaveFile(m_providerToChangeFileName);
		  }


		  Close();
		  this.DialogResult = DialogResult.OK;
		}
		catch(Exception ex)
		{
		  // A save failure shows the message and leaves the dialog open so the user can retry or
		  // cancel.
		  MessageBox.Show(ex.Message, m_formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); 
		}

	}

	private void butCancel_Click(object sender, System.EventArgs e)
	{
		  Close();
	}

	private void butOK_Click(object sender, System.EventArgs e)
	{
	    WriteConfig();
	}

	private void textServerPort_Enter(object sender, System.EventArgs e)
	{
		// Every Enter handler below follows the same pattern: clear the pane, then load the RTF
		// description for the property whose name is passed as a string.
		richTextDescription.Rtf = "";
		richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.BloombergApplianceProvider), 
                                                               "ServerPort");
	}

	private void textServerHostName_Enter(object sender, System.EventArgs e)
    {
        richTextDescription.Rtf = "";
        richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.BloombergApplianceProvider), 
                                                               "ServerHostname");
    }

	/// <summary>
	/// This handler is shared by both port boxes. Digits and control keys such as Backspace pass
	/// through. With MaxLength 5, the text can still be "99999", so WriteConfig's range check is
	/// still needed.
	/// </summary>
	private void textServerPort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
		// prevent text from being entered
		e.Handled = !(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar));
	}

	private void comboAuthenticationType_SelectedIndexChanged(object sender, System.EventArgs e)
	{
	  // This compares enum member names as strings: App or UserApp enables the application box,
	  // Dir enables the directory property box, and AuthId enables the auth ID box. Any other type
	  // disables all three, and WriteConfig then leaves those provider values unchanged.
	  textAuthenticationApplication.Enabled              = ((comboAuthenticationType.SelectedValue.ToString() == "App") || (comboAuthenticationType.SelectedValue.ToString() == "UserApp"));
	  textAuthenticationDirectoryServiceProperty.Enabled = (comboAuthenticationType.SelectedValue.ToString() == "Dir");
	  textAuthenticationAuthId.Enabled                   = (comboAuthenticationType.SelectedValue.ToString() == "AuthId");
	}

	private void comboAuthenticationType_Enter(object sender, System.EventArgs e)
	{
		richTextDescription.Rtf = "";
		richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.BloombergApplianceProvider), 
                                                               "AuthenticationType");
	}

	private void textAuthenticationApplication_Enter(object sender, System.EventArgs e)
	{
		richTextDescription.Rtf = "";
		richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.BloombergApplianceProvider), 
                                                               "AuthenticationApplication");
	}

	private void textAuthenticationDirectoryServiceProperty_Enter(object sender, System.EventArgs e)
	{
		richTextDescription.Rtf = "";
		richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.BloombergApplianceProvider), 
                                                               "AuthenticationDirectoryServiceProperty");
	}

	private void textServerPort2_Enter(object sender, System.EventArgs e)
	{
		richTextDescription.Rtf = "";
		richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.BloombergApplianceProvider), 
                                                               "Server2Port");
	}

	private void textServerHostName2_Enter(object sender, System.EventArgs e)
	{
		richTextDescription.Rtf = "";
		richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.BloombergApplianceProvider), 
                                                               "Server2Hostname");
	}

	private void textAuthenticationAuthId_Enter(object sender, System.EventArgs e)
	{
		richTextDescription.Rtf = "";
		richTextDescription.Rtf = Utils.GetPropertyDescription(typeof(ConfigModelProviders.BloombergApplianceProvider), 
                                                               "AuthenticationAuthId");
	}		

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only managed components are released when disposing is true; the base Form handles the
      // rest.
      if (disposing)
      {
        if (components != null) 
        {
          components.Dispose();
        }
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardBloombergAppliance));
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
      // WizardBloombergAppliance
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
      this.Name = "WizardBloombergAppliance";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "CALVIZO Connect Configuration - Bloomberg Appliance";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
