/*
 * Parses the command line, then either silently removes the add-in from every detected Excel
 * version, silently adds it to the named versions, or shows the setup form. Both silent paths do
 * nothing when any version's configuration is bad, and they discard Write's messages.
 * /SILENTUNINSTALL takes precedence over /ADD.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ExcelAddinSetup {
   static class Program {
      [DllImport( "user32.dll" )]
      static extern bool SetProcessDPIAware();

      /// <summary>
      /// Skips the first argument (the executable path). /ADD makes the next argument a version
      /// display name. Options are case-sensitive, and unknown options or bare arguments are
      /// ignored.
      /// </summary>
      class CommandLineOptions {
         public bool silentUninstall = false;
         public bool topMost = false;
         public List<string> versionsToAdd = new List<string>();
         bool nextIsAddVer = false;

         public CommandLineOptions() {
            string[] args = Environment.GetCommandLineArgs();
            bool isFirst = true;
            foreach( string arg in args ) {
               if( isFirst ) {
                  isFirst = false;
               } else {
                  if( nextIsAddVer ) {
                     string version = arg;
                     // Maps the short name to the shared description so that it equals VersionName
                     // for "16.0".
                     if( version == "Excel 2016" ) {
                        version = AddinConfig.c_Excel2016Description;
                     }
                     versionsToAdd.Add( version );
                     nextIsAddVer = false;
                  } else if( arg.Length > 0 && arg.Substring( 0, 1 ) == "/" ) {
                     if( arg == "/SILENTUNINSTALL" ) {
                        silentUninstall = true;
                     } else if( arg == "/TOP" ) {
                        topMost = true;
                     } else if( arg == "/ADD" ) {
                        nextIsAddVer = true;
                     }
                  }
               }
            }
         }
      }

      [STAThread]
      static void Main() {
         CommandLineOptions cmdLine = new CommandLineOptions();
         if( cmdLine.silentUninstall ) {
            AddinConfig config = new AddinConfig();
            if( !config.Bad ) {
               config.RemoveAll();
               StringBuilder messages = new StringBuilder();
               config.Write( messages );
            }
         } else if( cmdLine.versionsToAdd.Count > 0 ) {
            AddinConfig config = new AddinConfig();
            if( !config.Bad ) {
               foreach( string verToAdd in cmdLine.versionsToAdd ) {
                  foreach( AddinConfig.Version version in config.Versions ) {
                     // This is an exact, case-sensitive match on the display name, e.g. "Excel
                     // 2013". Names matching no detected version are ignored.
                     if( version.VersionName.Equals( verToAdd ) ) {
                        version.SetInstalled( true );
                        break;
                     }
                  }
               }
               StringBuilder messages = new StringBuilder();
               config.Write( messages );
            }
         } else {
            // The DPI-awareness call is made only on OS version 6.1 or later.
            if( Environment.OSVersion.Version >= new Version( 6, 1 ) ) {
               SetProcessDPIAware();
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault( false );
            // /TOP is passed to the form.
            Application.Run( new AddinSetupForm( cmdLine.topMost ) );
         }
      }
   }
}
