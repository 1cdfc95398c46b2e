/*
 * Tests the add-in setup program against the current user's Excel option keys, both in process
 * through AddinConfig and AddinSetupForm and as a separate mono process given command-line
 * switches. Each version's Options key holds values whose data is an add-in path, and the tests
 * read them back as sorted name=value strings. The constructor resets the Office key so Excel 2016
 * holds one foreign add-in and Excel 2013 holds none, and Dispose deletes it, so tests share no
 * state under that key.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ExcelAddinSetup;
using Microsoft.Win32;
using Xunit;

namespace Tests.ExcelAddinSetup {
   // Mono keeps the registry in files: HKCU under $HOME/.mono/registry, HKLM under MONO_REGISTRY_PATH,
   // both read once per process; the test command (README) points them at folders of the run's own.
   // Each test starts from no Office key.
   [Collection( "Registry" )]
   public class ExcelAddinSetupTests : IDisposable {
      const string Office = @"SOFTWARE\Microsoft\Office";
      const string Addin = "CALVIZO Connect Garrera.xla";
      /// <summary>
      /// Run launches the assembly that defines AddinConfig, so the switch tests exercise the same
      /// setup code under mono.
      /// </summary>
      static readonly string Exe = typeof( AddinConfig ).Assembly.Location;

      public ExcelAddinSetupTests() {
         // Passing false makes the delete a no-op when the key is missing, as on the first test of
         // a run.
         Registry.CurrentUser.DeleteSubKeyTree( Office, false );
         SetOpen( "16.0", "OPEN", @"""C:\Other\Other.xla""" );
         // With a null name only the key is created, so Excel 2013 is present with no values and
         // Opens returns an empty array for it.
         SetOpen( "15.0", null, null );
      }

      public void Dispose() {
         Registry.CurrentUser.DeleteSubKeyTree( Office, false );
      }

      static void SetOpen( string version, string name, object value, RegistryValueKind kind = RegistryValueKind.String ) {
         using( RegistryKey key = Registry.CurrentUser.CreateSubKey( Office + @"\" + version + @"\Excel\Options" ) ) {
            if( name != null ) {
               key.SetValue( name, value, kind );
            }
         }
      }

      static string[] Opens( string version ) {
         using( RegistryKey key = Registry.CurrentUser.OpenSubKey( Office + @"\" + version + @"\Excel\Options" ) ) {
            // Sorting by name gives a fixed order, so the foreign OPEN comes before any value
            // whose name sorts after it. The key must exist, or key is null here.
            return key.GetValueNames().OrderBy( n => n ).Select( n => n + "=" + key.GetValue( n ) ).ToArray();
         }
      }

      static void Run( string args ) {
         // The exe path is quoted because it may contain spaces; a run over a minute or a non-zero
         // exit fails the test.
         using( Process p = Process.Start( new ProcessStartInfo( "mono", "\"" + Exe + "\" " + args ) { UseShellExecute = false } ) ) {
            Assert.True( p.WaitForExit( 60000 ) );
            Assert.Equal( 0, p.ExitCode );
         }
      }

      static void AssertOurs( string value ) {
         // Our value is recognised only by its ending, the add-in file name followed by the
         // closing quote, whatever folder comes before it.
         Assert.EndsWith( Addin + "\"", value );
      }

      // Clicks OK on every message box that opens while the form is being driven.
      static void ConfirmMessageBoxes( Form owner ) {
         // A Windows Forms timer ticks on the UI thread, so it also fires while a modal message
         // box runs. Every 200 ms it closes every open form except the owner.
         Timer timer = new Timer { Interval = 200 };
         timer.Tick += ( s, e ) => {
            foreach( Form f in Application.OpenForms.Cast<Form>().Where( f => f != owner ).ToList() ) {
               f.Close();
            }
         };
         // The timer lives only as long as the form, so it cannot close windows in a later step or
         // test.
         owner.Disposed += ( s, e ) => timer.Dispose();
         timer.Start();
      }

      [Fact]
      public void WindowTicksAndUnticksVersions() {
         using( AddinSetupForm form = new AddinSetupForm( true ) ) {
            form.Show();
            Assert.True( form.TopMost );
            CheckedListBox list = form.Controls.OfType<CheckedListBox>().Single();
            Assert.Equal( new[] { "Excel 2013", AddinConfig.c_Excel2016Description }, list.Items.Cast<object>().Select( o => o.ToString() ).OrderBy( s => s ) );
            list.SetItemChecked( list.Items.Cast<AddinConfig.Version>().ToList().FindIndex( v => v.RegName == "15.0" ), true );
            ConfirmMessageBoxes( form );
            // Only 15.0 was ticked, so it gains just our add-in while 16.0 keeps only its foreign
            // entry.
            form.AcceptButton.PerformClick();
         }
         AssertOurs( Assert.Single( Opens( "15.0" ) ) );
         Assert.Equal( new[] { @"OPEN=""C:\Other\Other.xla""" }, Opens( "16.0" ) );

         // A fresh form reads the registry again, so 15.0 must show as ticked; unticking it and
         // accepting removes our value.
         using( AddinSetupForm form = new AddinSetupForm( false ) ) {
            form.Show();
            CheckedListBox list = form.Controls.OfType<CheckedListBox>().Single();
            int index = list.Items.Cast<AddinConfig.Version>().ToList().FindIndex( v => v.RegName == "15.0" );
            Assert.True( list.GetItemChecked( index ) );
            list.SetItemChecked( index, false );
            ConfirmMessageBoxes( form );
            form.AcceptButton.PerformClick();
         }
         Assert.Empty( Opens( "15.0" ) );
      }

      [Fact]
      public void AddSwitchInstallsNamedVersionsWithoutWindow() {
         // Versions are chosen by their list text. In 16.0 the foreign OPEN stays first and ours
         // goes under a name that sorts after it.
         Run( "/ADD \"Excel 2016\" /ADD \"Excel 2013\"" );
         string[] opens16 = Opens( "16.0" );
         Assert.Equal( @"OPEN=""C:\Other\Other.xla""", opens16[0] );
         AssertOurs( opens16[1] );
         AssertOurs( Assert.Single( Opens( "15.0" ) ) );
      }

      [Fact]
      public void SilentUninstallRemovesFromEveryVersion() {
         // Ours sits under OPEN1 in 16.0 and under OPEN in 15.0, so removal must find it by value
         // under either name.
         SetOpen( "16.0", "OPEN1", @"""C:\bin\" + Addin + @"""" );
         SetOpen( "15.0", "OPEN", @"""C:\bin\" + Addin + @"""" );
         Run( "/SILENTUNINSTALL" );
         Assert.Equal( new[] { @"OPEN=""C:\Other\Other.xla""" }, Opens( "16.0" ) );
         Assert.Empty( Opens( "15.0" ) );
      }

      [Fact]
      public void LegacyAddinIsReplacedOnWrite() {
         // An unquoted path to the older dll counts as installed but dirty and is named in
         // ReadMessages; Write replaces it with one value that is ours.
         SetOpen( "15.0", "OPEN", @"C:\Old\ExcelConsumerTM.dll" );
         AddinConfig config = new AddinConfig();
         AddinConfig.Version v15 = config.Versions.Single( v => v.RegName == "15.0" );
         Assert.True( v15.Installed );
         Assert.True( v15.Dirty );
         Assert.Contains( "ExcelConsumerTM.dll", config.ReadMessages );
         Assert.True( config.Write( new StringBuilder() ) );
         AssertOurs( Assert.Single( Opens( "15.0" ) ) );
      }

      [Fact]
      public void NonStringValueMakesVersionBadAndUnwritten() {
         // A DWord value marks the config Bad. Neither an in-process Write asked to install nor a
         // silent uninstall changes that value.
         SetOpen( "15.0", "OPEN", 1, RegistryValueKind.DWord );
         AddinConfig config = new AddinConfig();
         Assert.True( config.Bad );
         Assert.Contains( "Excel 2013", config.ReadMessages );
         config.Versions.Single( v => v.RegName == "15.0" ).SetInstalled( true );
         config.Write( new StringBuilder() );
         Assert.Equal( new[] { "OPEN=1" }, Opens( "15.0" ) );

         Run( "/SILENTUNINSTALL" );
         Assert.Equal( new[] { "OPEN=1" }, Opens( "15.0" ) );
      }

      [Fact]
      public void HomePathComesFromSystemEnvironmentKey() {
         using( RegistryKey env = Registry.LocalMachine.CreateSubKey( @"SYSTEM\CurrentControlSet\Control\Session Manager\Environment" ) ) {
            env.SetValue( "CALVIZOConnectTMHome", @"D:\Home" );
         }
         AddinConfig config = new AddinConfig();
         config.Versions.Single( v => v.RegName == "15.0" ).SetInstalled( true );
         Assert.True( config.Write( new StringBuilder() ) );
         // The home folder in the machine environment key sets the written path: D:\Home gives
         // "D:\Home\bin\" plus the add-in file name, quoted.
         Assert.Equal( new[] { @"OPEN=""D:\Home\bin\" + Addin + @"""" }, Opens( "15.0" ) );
      }
   }
}
