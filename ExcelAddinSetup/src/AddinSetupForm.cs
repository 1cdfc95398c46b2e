/*
 * Fills a checked list with the Version objects of a new AddinConfig and shows the config's
 * ReadMessages in a read-only box. A user's tick on a version that isn't Bad goes straight to that
 * Version through SetInstalled, so OK only has to call Write; any messages it returns are shown as
 * information or error, and on failure the dialog stays open.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ExcelAddinSetup {
   /// <summary>
   /// Lists the Excel versions AddinConfig found, one checkable entry each, checked where the
   /// add-in is installed; OK writes the changes.
   /// </summary>
   class AddinSetupForm : Form {
      AddinConfig m_config;
      Label m_label;
      CheckedListBox m_versionList;
      TextBox m_messages;
      Button m_ok;
      Button m_cancel;

      public AddinSetupForm( bool topMost ) {
         InitializeComponent();
         TopMost = topMost;
         m_config = new AddinConfig();
         foreach( AddinConfig.Version version in m_config.Versions ) {
            m_versionList.Items.Add( version, version.Installed );
         }
         m_messages.Text = m_config.ReadMessages;
      }

      void InitializeComponent() {
         m_label = new Label();
         m_versionList = new CheckedListBox();
         m_messages = new TextBox();
         m_ok = new Button();
         m_cancel = new Button();
         SuspendLayout();

         m_label.AutoSize = true;
         m_label.Location = new Point( 12, 9 );
         m_label.Text = "Install the add-in for:";

         m_versionList.CheckOnClick = true;
         m_versionList.Location = new Point( 12, 29 );
         m_versionList.Size = new Size( 300, 94 );
         m_versionList.ItemCheck += new ItemCheckEventHandler( VersionList_ItemCheck );

         m_messages.Location = new Point( 12, 131 );
         m_messages.Multiline = true;
         m_messages.ReadOnly = true;
         m_messages.ScrollBars = ScrollBars.Vertical;
         m_messages.Size = new Size( 300, 60 );

         m_ok.Location = new Point( 156, 199 );
         m_ok.Size = new Size( 75, 23 );
         m_ok.Text = "OK";
         m_ok.Click += new EventHandler( OK_Click );

         m_cancel.DialogResult = DialogResult.Cancel;
         m_cancel.Location = new Point( 237, 199 );
         m_cancel.Size = new Size( 75, 23 );
         m_cancel.Text = "Cancel";

         AcceptButton = m_ok;
         CancelButton = m_cancel;
         ClientSize = new Size( 324, 234 );
         Controls.Add( m_label );
         Controls.Add( m_versionList );
         Controls.Add( m_messages );
         Controls.Add( m_ok );
         Controls.Add( m_cancel );
         FormBorderStyle = FormBorderStyle.FixedDialog;
         Icon = Properties.Resources.TPI;
         MaximizeBox = false;
         MinimizeBox = false;
         StartPosition = FormStartPosition.CenterScreen;
         Text = "Excel Add-in Setup";
         ResumeLayout( false );
         PerformLayout();
      }

      void VersionList_ItemCheck( object sender, ItemCheckEventArgs e ) {
         AddinConfig.Version version = (AddinConfig.Version)m_versionList.Items[e.Index];
         // A version whose add-ins could not be read is never written, so its state stays as read.
         if( version.Bad ) {
            // Putting NewValue back to CurrentValue cancels the toggle the click started, so
            // CheckOnClick cannot change this box.
            e.NewValue = e.CurrentValue;
         } else {
            // ItemCheck fires before the checked state changes, so NewValue, not the list's
            // checked items, carries the state to store.
            version.SetInstalled( e.NewValue == CheckState.Checked );
         }
      }

      void OK_Click( object sender, EventArgs e ) {
         StringBuilder messages = new StringBuilder();
         bool successful = m_config.Write( messages );
         if( messages.Length > 0 ) {
            MessageBox.Show( this, messages.ToString(), Text, MessageBoxButtons.OK,
               successful ? MessageBoxIcon.Information : MessageBoxIcon.Error );
         }
         if( successful ) {
            DialogResult = DialogResult.OK;
            Close();
         }
      }
   }
}
