namespace ConnectConfig
{
    partial class ConfigForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
            this.m_splitContainerH = new System.Windows.Forms.SplitContainer();
            this.m_tree = new System.Windows.Forms.TreeView();
            this.m_propGrid = new PropertyGridEx();
            this.m_menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openCacheHostConfigurationFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loggingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.auditingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cacheConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excelConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultProvidersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.providerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.profileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.includeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCopyDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addHTTPGetFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.serverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cacheHostToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cacheHostDataFlowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.webSocketsConnectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jSONOverWebSocketConnectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addDataCollectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fIXConnectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tREPConnectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.addCaptureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addTransformationInterfaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addManagedProcessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.removeItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chooseTextEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zallaVioMarketplaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectServerClientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trepSSLEDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bloombergProfessionalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bloombergApplianceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bloombergBPipeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enterpriseMAMAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMAMAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_splitContainerV = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_treeDesc = new System.Windows.Forms.RichTextBox();
            this.addEnvironmentVariableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerH)).BeginInit();
            this.m_splitContainerH.Panel1.SuspendLayout();
            this.m_splitContainerH.Panel2.SuspendLayout();
            this.m_splitContainerH.SuspendLayout();
            this.m_menuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerV)).BeginInit();
            this.m_splitContainerV.Panel1.SuspendLayout();
            this.m_splitContainerV.Panel2.SuspendLayout();
            this.m_splitContainerV.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainerH
            // 
            this.m_splitContainerH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainerH.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainerH.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_splitContainerH.Name = "m_splitContainerH";
            this.m_splitContainerH.Panel1.Controls.Add(this.m_tree);
            this.m_splitContainerH.Panel2.Controls.Add(this.m_propGrid);
            this.m_splitContainerH.Size = new System.Drawing.Size(1167, 546);
            this.m_splitContainerH.SplitterDistance = 378;
            this.m_splitContainerH.TabIndex = 0;
            // 
            // m_tree
            // 
            this.m_tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tree.HideSelection = false;
            this.m_tree.Location = new System.Drawing.Point(0, 0);
            this.m_tree.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_tree.Name = "m_tree";
            this.m_tree.Size = new System.Drawing.Size(378, 546);
            this.m_tree.TabIndex = 0;
            this.m_tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.Tree_AfterSelect);
            this.m_tree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnTreeMouseUp);
            // 
            // m_propGrid
            // 
            this.m_propGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.m_propGrid.DescriptionAreaHeight = 22;
            this.m_propGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_propGrid.LineColor = System.Drawing.SystemColors.ControlDark;
            this.m_propGrid.Location = new System.Drawing.Point(0, 0);
            this.m_propGrid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_propGrid.Name = "m_propGrid";
            this.m_propGrid.Size = new System.Drawing.Size(785, 546);
            this.m_propGrid.TabIndex = 0;
            this.m_propGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.m_propGrid_PropertyValueChanged);
            // 
            // m_menuStrip
            // 
            this.m_menuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.m_menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.insertToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.quickSetupToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.m_menuStrip.Location = new System.Drawing.Point(0, 0);
            this.m_menuStrip.Name = "m_menuStrip";
            this.m_menuStrip.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
            this.m_menuStrip.Size = new System.Drawing.Size(1167, 30);
            this.m_menuStrip.TabIndex = 1;
            this.m_menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem1,
            this.openToolStripMenuItem,
            this.openCacheHostConfigurationFileToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(46, 24);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Size = new System.Drawing.Size(471, 26);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem1
            // 
            this.openToolStripMenuItem1.Name = "openToolStripMenuItem1";
            this.openToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem1.Size = new System.Drawing.Size(471, 26);
            this.openToolStripMenuItem1.Text = "Open...";
            this.openToolStripMenuItem1.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripMenuItem.Image")));
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(471, 26);
            this.openToolStripMenuItem.Text = "Open from Client configuration folder...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openClientToolStripMenuItem_Click);
            // 
            // openCacheHostConfigurationFileToolStripMenuItem
            // 
            this.openCacheHostConfigurationFileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openCacheHostConfigurationFileToolStripMenuItem.Image")));
            this.openCacheHostConfigurationFileToolStripMenuItem.Name = "openCacheHostConfigurationFileToolStripMenuItem";
            this.openCacheHostConfigurationFileToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.O)));
            this.openCacheHostConfigurationFileToolStripMenuItem.Size = new System.Drawing.Size(471, 26);
            this.openCacheHostConfigurationFileToolStripMenuItem.Text = "Open from Cache Host configuration folder...";
            this.openCacheHostConfigurationFileToolStripMenuItem.Click += new System.EventHandler(this.openCacheHostConfigurationFileToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripMenuItem.Image")));
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(471, 26);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(471, 26);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(471, 26);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // insertToolStripMenuItem
            // 
            this.insertToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.licenceToolStripMenuItem,
            this.loggingToolStripMenuItem,
            this.auditingToolStripMenuItem,
            this.supportInfoToolStripMenuItem,
            this.cacheConfigToolStripMenuItem,
            this.excelConfigToolStripMenuItem,
            this.defaultProvidersToolStripMenuItem,
            this.providerToolStripMenuItem,
            this.profileToolStripMenuItem,
            this.includeToolStripMenuItem,
            this.addCopyDirectoryToolStripMenuItem,
            this.addHTTPGetFilesToolStripMenuItem,
            this.toolStripSeparator2,
            this.serverToolStripMenuItem,
            this.toolStripSeparator1,
            this.removeItemToolStripMenuItem});
            this.insertToolStripMenuItem.Name = "insertToolStripMenuItem";
            this.insertToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.insertToolStripMenuItem.Size = new System.Drawing.Size(49, 26);
            this.insertToolStripMenuItem.Text = "&Edit";
            // 
            // licenceToolStripMenuItem
            // 
            this.licenceToolStripMenuItem.Name = "licenceToolStripMenuItem";
            this.licenceToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.licenceToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.licenceToolStripMenuItem.Text = "Licence";
            this.licenceToolStripMenuItem.Click += new System.EventHandler(this.licenceToolStripMenuItem_Click);
            // 
            // loggingToolStripMenuItem
            // 
            this.loggingToolStripMenuItem.Name = "loggingToolStripMenuItem";
            this.loggingToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.loggingToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.loggingToolStripMenuItem.Text = "Logging";
            this.loggingToolStripMenuItem.Click += new System.EventHandler(this.loggingToolStripMenuItem_Click);
            // 
            // auditingToolStripMenuItem
            // 
            this.auditingToolStripMenuItem.Name = "auditingToolStripMenuItem";
            this.auditingToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.auditingToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.auditingToolStripMenuItem.Text = "Auditing";
            this.auditingToolStripMenuItem.Click += new System.EventHandler(this.auditingToolStripMenuItem_Click);
            // 
            // supportInfoToolStripMenuItem
            // 
            this.supportInfoToolStripMenuItem.Name = "supportInfoToolStripMenuItem";
            this.supportInfoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.supportInfoToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.supportInfoToolStripMenuItem.Text = "SupportInfo";
            this.supportInfoToolStripMenuItem.Click += new System.EventHandler(this.supportInfoToolStripMenuItem_Click);
            // 
            // cacheConfigToolStripMenuItem
            // 
            this.cacheConfigToolStripMenuItem.Name = "cacheConfigToolStripMenuItem";
            this.cacheConfigToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.cacheConfigToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.cacheConfigToolStripMenuItem.Text = "CacheConfig";
            this.cacheConfigToolStripMenuItem.Click += new System.EventHandler(this.cacheConfigToolStripMenuItem_Click);
            // 
            // excelConfigToolStripMenuItem
            // 
            this.excelConfigToolStripMenuItem.Name = "excelConfigToolStripMenuItem";
            this.excelConfigToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.excelConfigToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.excelConfigToolStripMenuItem.Text = "ExcelConfig";
            this.excelConfigToolStripMenuItem.Click += new System.EventHandler(this.excelConfigToolStripMenuItem_Click);
            // 
            // defaultProvidersToolStripMenuItem
            // 
            this.defaultProvidersToolStripMenuItem.Name = "defaultProvidersToolStripMenuItem";
            this.defaultProvidersToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.defaultProvidersToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.defaultProvidersToolStripMenuItem.Text = "DefaultProviders";
            this.defaultProvidersToolStripMenuItem.Click += new System.EventHandler(this.defaultProvidersToolStripMenuItem_Click);
            // 
            // providerToolStripMenuItem
            // 
            this.providerToolStripMenuItem.Name = "providerToolStripMenuItem";
            this.providerToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.providerToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.providerToolStripMenuItem.Text = "Add Provider...";
            this.providerToolStripMenuItem.Click += new System.EventHandler(this.providerToolStripMenuItem_Click);
            // 
            // profileToolStripMenuItem
            // 
            this.profileToolStripMenuItem.Name = "profileToolStripMenuItem";
            this.profileToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.profileToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.profileToolStripMenuItem.Text = "Add Profile";
            this.profileToolStripMenuItem.Click += new System.EventHandler(this.profileToolStripMenuItem_Click);
            // 
            // includeToolStripMenuItem
            // 
            this.includeToolStripMenuItem.Name = "includeToolStripMenuItem";
            this.includeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.includeToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.includeToolStripMenuItem.Text = "Add Include";
            this.includeToolStripMenuItem.Click += new System.EventHandler(this.includeToolStripMenuItem_Click);
            // 
            // addCopyDirectoryToolStripMenuItem
            // 
            this.addCopyDirectoryToolStripMenuItem.Name = "addCopyDirectoryToolStripMenuItem";
            this.addCopyDirectoryToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.C)));
            this.addCopyDirectoryToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.addCopyDirectoryToolStripMenuItem.Text = "Add CopyDirectory";
            this.addCopyDirectoryToolStripMenuItem.Click += new System.EventHandler(this.addCopyDirectoryToolStripMenuItem_Click);
            // 
            // addHTTPGetFilesToolStripMenuItem
            // 
            this.addHTTPGetFilesToolStripMenuItem.Name = "addHTTPGetFilesToolStripMenuItem";
            this.addHTTPGetFilesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.H)));
            this.addHTTPGetFilesToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.addHTTPGetFilesToolStripMenuItem.Text = "Add HTTPGetFiles";
            this.addHTTPGetFilesToolStripMenuItem.Click += new System.EventHandler(this.addHTTPGetFilesToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(307, 6);
            // 
            // serverToolStripMenuItem
            // 
            this.serverToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cacheHostToolStripMenuItem,
            this.cacheHostDataFlowToolStripMenuItem,
            this.webSocketsConnectorToolStripMenuItem,
            this.jSONOverWebSocketConnectorToolStripMenuItem,
            this.addDataCollectorToolStripMenuItem,
            this.fIXConnectorToolStripMenuItem,
            this.tREPConnectorToolStripMenuItem,
            this.toolStripSeparator3,
            this.addCaptureToolStripMenuItem,
            this.addTransformationInterfaceToolStripMenuItem,
            this.addManagedProcessToolStripMenuItem,
            this.addEnvironmentVariableToolStripMenuItem});
            this.serverToolStripMenuItem.Name = "serverToolStripMenuItem";
            this.serverToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.serverToolStripMenuItem.Text = "Server";
            // 
            // cacheHostToolStripMenuItem
            // 
            this.cacheHostToolStripMenuItem.Name = "cacheHostToolStripMenuItem";
            this.cacheHostToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.cacheHostToolStripMenuItem.Size = new System.Drawing.Size(397, 26);
            this.cacheHostToolStripMenuItem.Text = "CacheHost";
            this.cacheHostToolStripMenuItem.Click += new System.EventHandler(this.cacheHostToolStripMenuItem_Click);
            // 
            // cacheHostDataFlowToolStripMenuItem
            // 
            this.cacheHostDataFlowToolStripMenuItem.Name = "cacheHostDataFlowToolStripMenuItem";
            this.cacheHostDataFlowToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.F)));
            this.cacheHostDataFlowToolStripMenuItem.Size = new System.Drawing.Size(397, 26);
            this.cacheHostDataFlowToolStripMenuItem.Text = "CacheHost Data Flow";
            this.cacheHostDataFlowToolStripMenuItem.Click += new System.EventHandler(this.cacheHostDataFlowToolStripMenuItem_Click);
            // 
            // webSocketsConnectorToolStripMenuItem
            // 
            this.webSocketsConnectorToolStripMenuItem.Name = "webSocketsConnectorToolStripMenuItem";
            this.webSocketsConnectorToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.W)));
            this.webSocketsConnectorToolStripMenuItem.Size = new System.Drawing.Size(397, 26);
            this.webSocketsConnectorToolStripMenuItem.Text = "WebSockets Connector";
            this.webSocketsConnectorToolStripMenuItem.Click += new System.EventHandler(this.webSocketsConnectorToolStripMenuItem_Click);
            // 
            // jSONOverWebSocketConnectorToolStripMenuItem
            // 
            this.jSONOverWebSocketConnectorToolStripMenuItem.Name = "jSONOverWebSocketConnectorToolStripMenuItem";
            this.jSONOverWebSocketConnectorToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.J)));
            this.jSONOverWebSocketConnectorToolStripMenuItem.Size = new System.Drawing.Size(397, 26);
            this.jSONOverWebSocketConnectorToolStripMenuItem.Text = "JSON over WebSocket Connector";
            this.jSONOverWebSocketConnectorToolStripMenuItem.Click += new System.EventHandler(this.jSONOverWebSocketConnectorToolStripMenuItem_Click);
            // 
            // addDataCollectorToolStripMenuItem
            // 
            this.addDataCollectorToolStripMenuItem.Name = "addDataCollectorToolStripMenuItem";
            this.addDataCollectorToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.D)));
            this.addDataCollectorToolStripMenuItem.Size = new System.Drawing.Size(397, 26);
            this.addDataCollectorToolStripMenuItem.Text = "Data Collector";
            this.addDataCollectorToolStripMenuItem.Click += new System.EventHandler(this.addDataCollectorToolStripMenuItem_Click);
            // 
            // fIXConnectorToolStripMenuItem
            // 
            this.fIXConnectorToolStripMenuItem.Name = "fIXConnectorToolStripMenuItem";
            this.fIXConnectorToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.F)));
            this.fIXConnectorToolStripMenuItem.Size = new System.Drawing.Size(397, 26);
            this.fIXConnectorToolStripMenuItem.Text = "FIX Connector";
            this.fIXConnectorToolStripMenuItem.Click += new System.EventHandler(this.fIXConnectorToolStripMenuItem_Click);
            // 
            // tREPConnectorToolStripMenuItem
            // 
            this.tREPConnectorToolStripMenuItem.Name = "tREPConnectorToolStripMenuItem";
            this.tREPConnectorToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.T)));
            this.tREPConnectorToolStripMenuItem.Size = new System.Drawing.Size(397, 26);
            this.tREPConnectorToolStripMenuItem.Text = "TREP Connector";
            this.tREPConnectorToolStripMenuItem.Click += new System.EventHandler(this.tREPConnectorToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(394, 6);
            // 
            // addCaptureToolStripMenuItem
            // 
            this.addCaptureToolStripMenuItem.Name = "addCaptureToolStripMenuItem";
            this.addCaptureToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.P)));
            this.addCaptureToolStripMenuItem.Size = new System.Drawing.Size(397, 26);
            this.addCaptureToolStripMenuItem.Text = "Add Capture Connector...";
            this.addCaptureToolStripMenuItem.Click += new System.EventHandler(this.addCaptureToolStripMenuItem_Click);
            // 
            // addTransformationInterfaceToolStripMenuItem
            // 
            this.addTransformationInterfaceToolStripMenuItem.Name = "addTransformationInterfaceToolStripMenuItem";
            this.addTransformationInterfaceToolStripMenuItem.Size = new System.Drawing.Size(397, 26);
            this.addTransformationInterfaceToolStripMenuItem.Text = "Add Transformation Interface...";
            this.addTransformationInterfaceToolStripMenuItem.Click += new System.EventHandler(this.addTransformationInterfaceToolStripMenuItem_Click);
            // 
            // addManagedProcessToolStripMenuItem
            // 
            this.addManagedProcessToolStripMenuItem.Name = "addManagedProcessToolStripMenuItem";
            this.addManagedProcessToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.addManagedProcessToolStripMenuItem.Size = new System.Drawing.Size(397, 26);
            this.addManagedProcessToolStripMenuItem.Text = "Add ManagedProcess...";
            this.addManagedProcessToolStripMenuItem.Click += new System.EventHandler(this.addManagedProcessToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(307, 6);
            // 
            // removeItemToolStripMenuItem
            // 
            this.removeItemToolStripMenuItem.Name = "removeItemToolStripMenuItem";
            this.removeItemToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.removeItemToolStripMenuItem.Size = new System.Drawing.Size(310, 26);
            this.removeItemToolStripMenuItem.Text = "Remove item";
            this.removeItemToolStripMenuItem.Click += new System.EventHandler(this.OnEditDelete);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.advancedOptionsToolStripMenuItem,
            this.chooseTextEditorToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(75, 24);
            this.viewToolStripMenuItem.Text = "&Options";
            // 
            // advancedOptionsToolStripMenuItem
            // 
            this.advancedOptionsToolStripMenuItem.Name = "advancedOptionsToolStripMenuItem";
            this.advancedOptionsToolStripMenuItem.Size = new System.Drawing.Size(268, 26);
            this.advancedOptionsToolStripMenuItem.Text = "&Show advanced properties";
            this.advancedOptionsToolStripMenuItem.Click += new System.EventHandler(this.advancedOptionsToolStripMenuItem_Click);
            // 
            // chooseTextEditorToolStripMenuItem
            // 
            this.chooseTextEditorToolStripMenuItem.Name = "chooseTextEditorToolStripMenuItem";
            this.chooseTextEditorToolStripMenuItem.Size = new System.Drawing.Size(268, 26);
            this.chooseTextEditorToolStripMenuItem.Text = "&Choose text editor...";
            this.chooseTextEditorToolStripMenuItem.Click += new System.EventHandler(this.chooseTextEditorToolStripMenuItem_Click);
            // 
            // quickSetupToolStripMenuItem
            // 
            this.quickSetupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zallaVioMarketplaceToolStripMenuItem,
            this.connectServerClientToolStripMenuItem,
            this.trepSSLEDToolStripMenuItem,
            this.bloombergProfessionalToolStripMenuItem,
            this.bloombergApplianceToolStripMenuItem,
            this.bloombergBPipeToolStripMenuItem,
            this.enterpriseMAMAToolStripMenuItem,
            this.openMAMAToolStripMenuItem});
            this.quickSetupToolStripMenuItem.Name = "quickSetupToolStripMenuItem";
            this.quickSetupToolStripMenuItem.Size = new System.Drawing.Size(102, 24);
            this.quickSetupToolStripMenuItem.Text = "&Quick Setup";
            // 
            // zallaVioMarketplaceToolStripMenuItem
            // 
            this.zallaVioMarketplaceToolStripMenuItem.Name = "zallaVioMarketplaceToolStripMenuItem";
            this.zallaVioMarketplaceToolStripMenuItem.Size = new System.Drawing.Size(314, 26);
            this.zallaVioMarketplaceToolStripMenuItem.Text = "CALVIZO Data Marketplace";
            this.zallaVioMarketplaceToolStripMenuItem.Click += new System.EventHandler(this.ZallaVioMarketplaceToolStripMenuItem_Click);
            // 
            // connectServerClientToolStripMenuItem
            // 
            this.connectServerClientToolStripMenuItem.Name = "connectServerClientToolStripMenuItem";
            this.connectServerClientToolStripMenuItem.Size = new System.Drawing.Size(314, 26);
            this.connectServerClientToolStripMenuItem.Text = "Connect Server Client";
            this.connectServerClientToolStripMenuItem.Click += new System.EventHandler(this.connectServerClientToolStripMenuItem_Click);
            // 
            // trepSSLEDToolStripMenuItem
            // 
            this.trepSSLEDToolStripMenuItem.Name = "trepSSLEDToolStripMenuItem";
            this.trepSSLEDToolStripMenuItem.Size = new System.Drawing.Size(314, 26);
            this.trepSSLEDToolStripMenuItem.Text = "TREP RDM Consumer (RFA-OMM)";
            this.trepSSLEDToolStripMenuItem.Click += new System.EventHandler(this.RFAOMMToolStripMenuItem_Click);
            // 
            // bloombergProfessionalToolStripMenuItem
            // 
            this.bloombergProfessionalToolStripMenuItem.Name = "bloombergProfessionalToolStripMenuItem";
            this.bloombergProfessionalToolStripMenuItem.Size = new System.Drawing.Size(314, 26);
            this.bloombergProfessionalToolStripMenuItem.Text = "Bloomberg Professional";
            this.bloombergProfessionalToolStripMenuItem.Click += new System.EventHandler(this.bloombergProfessionalToolStripMenuItem_Click);
            // 
            // bloombergApplianceToolStripMenuItem
            // 
            this.bloombergApplianceToolStripMenuItem.Name = "bloombergApplianceToolStripMenuItem";
            this.bloombergApplianceToolStripMenuItem.Size = new System.Drawing.Size(314, 26);
            this.bloombergApplianceToolStripMenuItem.Text = "Bloomberg Appliance";
            this.bloombergApplianceToolStripMenuItem.Click += new System.EventHandler(this.bloombergApplianceToolStripMenuItem_Click);
            // 
            // bloombergBPipeToolStripMenuItem
            // 
            this.bloombergBPipeToolStripMenuItem.Name = "bloombergBPipeToolStripMenuItem";
            this.bloombergBPipeToolStripMenuItem.Size = new System.Drawing.Size(314, 26);
            this.bloombergBPipeToolStripMenuItem.Text = "Bloomberg B-Pipe";
            this.bloombergBPipeToolStripMenuItem.Click += new System.EventHandler(this.bloombergBPipeToolStripMenuItem_Click);
            // 
            // enterpriseMAMAToolStripMenuItem
            // 
            this.enterpriseMAMAToolStripMenuItem.Name = "enterpriseMAMAToolStripMenuItem";
            this.enterpriseMAMAToolStripMenuItem.Size = new System.Drawing.Size(314, 26);
            this.enterpriseMAMAToolStripMenuItem.Text = "MAMA 5";
            this.enterpriseMAMAToolStripMenuItem.Click += new System.EventHandler(this.enterpriseMAMAToolStripMenuItem_Click);
            // 
            // openMAMAToolStripMenuItem
            // 
            this.openMAMAToolStripMenuItem.Name = "openMAMAToolStripMenuItem";
            this.openMAMAToolStripMenuItem.Size = new System.Drawing.Size(314, 26);
            this.openMAMAToolStripMenuItem.Text = "OpenMAMA (MAMA 6)";
            this.openMAMAToolStripMenuItem.Click += new System.EventHandler(this.openMAMAToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.showHelpToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(55, 24);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(186, 26);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.OnHelpAbout);
            // 
            // showHelpToolStripMenuItem
            // 
            this.showHelpToolStripMenuItem.Name = "showHelpToolStripMenuItem";
            this.showHelpToolStripMenuItem.Size = new System.Drawing.Size(186, 26);
            this.showHelpToolStripMenuItem.Text = "Show help file";
            this.showHelpToolStripMenuItem.Click += new System.EventHandler(this.ConfigForm_HelpRequested);
            // 
            // m_splitContainerV
            // 
            this.m_splitContainerV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainerV.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.m_splitContainerV.Location = new System.Drawing.Point(0, 30);
            this.m_splitContainerV.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_splitContainerV.Name = "m_splitContainerV";
            this.m_splitContainerV.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_splitContainerV.Panel1.Controls.Add(this.m_splitContainerH);
            this.m_splitContainerV.Panel2.Controls.Add(this.panel1);
            this.m_splitContainerV.Size = new System.Drawing.Size(1167, 627);
            this.m_splitContainerV.SplitterDistance = 546;
            this.m_splitContainerV.SplitterWidth = 5;
            this.m_splitContainerV.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.m_treeDesc);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1167, 76);
            this.panel1.TabIndex = 0;
            // 
            // m_treeDesc
            // 
            this.m_treeDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_treeDesc.BackColor = System.Drawing.SystemColors.Control;
            this.m_treeDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_treeDesc.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_treeDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_treeDesc.Location = new System.Drawing.Point(4, 4);
            this.m_treeDesc.Margin = new System.Windows.Forms.Padding(4);
            this.m_treeDesc.Name = "m_treeDesc";
            this.m_treeDesc.ReadOnly = true;
            this.m_treeDesc.Size = new System.Drawing.Size(1157, 70);
            this.m_treeDesc.TabIndex = 0;
            this.m_treeDesc.Text = "";
            this.m_treeDesc.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.OnOpenInclude);
            // 
            // addEnvironmentVariableToolStripMenuItem
            // 
            this.addEnvironmentVariableToolStripMenuItem.Name = "addEnvironmentVariableToolStripMenuItem";
            this.addEnvironmentVariableToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.E)));
            this.addEnvironmentVariableToolStripMenuItem.Size = new System.Drawing.Size(397, 26);
            this.addEnvironmentVariableToolStripMenuItem.Text = "Add Environment variable...";
            this.addEnvironmentVariableToolStripMenuItem.Click += new System.EventHandler(this.addEnvVarToolStripMenuItem_Click);
            // 
            // ConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1167, 657);
            this.Controls.Add(this.m_splitContainerV);
            this.Controls.Add(this.m_menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "ConfigForm";
            this.Text = "Connect Configuration Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigForm_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ConfigForm_HelpRequested);
            this.m_splitContainerH.Panel1.ResumeLayout(false);
            this.m_splitContainerH.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerH)).EndInit();
            this.m_splitContainerH.ResumeLayout(false);
            this.m_menuStrip.ResumeLayout(false);
            this.m_menuStrip.PerformLayout();
            this.m_splitContainerV.Panel1.ResumeLayout(false);
            this.m_splitContainerV.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerV)).EndInit();
            this.m_splitContainerV.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.SplitContainer m_splitContainerV;
        private System.Windows.Forms.SplitContainer m_splitContainerH;
        private System.Windows.Forms.TreeView m_tree;
        private PropertyGridEx m_propGrid;
        private System.Windows.Forms.MenuStrip m_menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loggingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem licenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem supportInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cacheConfigToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem excelConfigToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem providerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem profileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem includeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem auditingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem advancedOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultProvidersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openCacheHostConfigurationFileToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RichTextBox m_treeDesc;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem removeItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem chooseTextEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addCopyDirectoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addHTTPGetFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serverToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cacheHostToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tREPConnectorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addManagedProcessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addCaptureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quickSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectServerClientToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem webSocketsConnectorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trepSSLEDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bloombergProfessionalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bloombergApplianceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enterpriseMAMAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openMAMAToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem addDataCollectorToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem fIXConnectorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cacheHostDataFlowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jSONOverWebSocketConnectorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zallaVioMarketplaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bloombergBPipeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addTransformationInterfaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addEnvironmentVariableToolStripMenuItem;
    }
}
