/*
 * Reads the Excel add-in lists for each Office version found under the current user's registry,
 * lets callers mark this add-in as installed or removed per version, and then writes the lists
 * back. The constructor calls Read, which builds one Version for each Office subkey that has an
 * Excel\Options key. Each Version parses its OPEN, OPEN1, OPEN2… values into an installed flag
 * plus a list of other add-ins. SetInstalled only changes in-memory state and marks the version
 * dirty. Write then resolves the add-in folder, rewrites the OPEN values of dirty versions that
 * are not bad, and deletes legacy entries from each version's Add-in Manager key.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Windows.Forms;

namespace ExcelAddinSetup {
   class AddinConfig {
      /// <summary>
      /// Matched as a substring of OPEN values and Add-in Manager value names. A match is left out
      /// of the rewritten list and deleted from Add-in Manager.
      /// </summary>
      const string c_legacyAddinName = "ExcelConsumerTM.dll";
      /// <summary>
      /// Appended to the install folder to form the path that is written, and matched as a
      /// substring to recognise an existing current entry.
      /// </summary>
      const string c_addinName = "CALVIZO Connect Garrera.xla";
      /// <summary>
      /// Read from the machine's stored environment registry key rather than from this process's
      /// environment block.
      /// </summary>
      const string c_homeEnvVar = "CALVIZOConnectTMHome";
      /// <summary>
      /// Shared with Program, which maps the command-line name "Excel 2016" to this exact text so
      /// that it equals VersionName for "16.0".
      /// </summary>
      public const string c_Excel2016Description = "Excel 2016 (and later)";

      /// <summary>
      /// Read runs here, so Versions and ReadMessages are filled before any caller can use the
      /// object.
      /// </summary>
      public AddinConfig() {
         m_readMessages = new StringBuilder();
         Read();
      }
      StringBuilder m_readMessages;
      /// <summary>
      /// Collects diagnostics from reading, such as an OPEN value that is not a string or a legacy
      /// add-in that was found.
      /// </summary>
      public string ReadMessages {
         get { return m_readMessages.ToString(); }
      }

      /// <summary>
      /// Holds one entry per Office version subkey that has Excel\Options, in registry enumeration
      /// order.
      /// </summary>
      List<Version> m_versions;
      public List<Version> Versions {
         get { return m_versions; }
      }

      /// <summary>
      /// Only marks each version; the registry changes when Write is called.
      /// </summary>
      public void RemoveAll() {
         foreach( Version version in Versions ) {
            version.SetInstalled( false );
         }
      }

      /// <summary>
      /// True when any version has a malformed OPEN value. Program skips all changes in that case.
      /// </summary>
      public bool Bad {
         get {
            bool isBad = false;
            foreach( Version version in Versions ) {
               if( version.Bad ) {
                  isBad = true;
                  break;
               }
            }
            return isBad;
         }
      }

      /// <summary>
      /// True when any version's intended state differs from what was read, including versions
      /// where a legacy entry was found.
      /// </summary>
      public bool Dirty {
         get {
            bool isDirty = false;
            foreach( Version version in Versions ) {
               if( version.Dirty ) {
                  isDirty = true;
                  break;
               }
            }
            return isDirty;
         }
      }

      /// <summary>
      /// Returns null if the key is missing, the value is absent or not of kind String, or an
      /// exception occurs. The reason is appended to messages.
      /// </summary>
      string ReadSysEnvVarFromRegistry( string varname, StringBuilder messages ) {
         string value = null;
         try {
            string subKey = @"SYSTEM\CurrentControlSet\Control\Session Manager\Environment";

            RegistryKey environmentKey =
               Registry.LocalMachine.OpenSubKey( subKey );

            if( environmentKey != null ) {
               object o = environmentKey.GetValue( varname );
               if( o != null && environmentKey.GetValueKind( varname ) == RegistryValueKind.String ) {
                  value = (string)o;
               }
            } else {
               messages.Append( subKey + " registry key not found" );
            }
         } catch( Exception e ) {
            messages.AppendLine( "Failed to read home directory system environment variable from registry: " + e.Message );
         }
         return value;
      }

      /// <summary>
      /// Returns false if a version's Options key cannot be opened for writing or an OPEN value
      /// fails to write. An unopenable key stops processing of the remaining versions.
      /// </summary>
      public bool Write( StringBuilder messages ) {
         // The folder where the executing addin assembly lives
         string assyDir = null;

         // But we prefer to set it to the folder specified by system env variable CALVIZOConnectTMHome
         string homeDir = ReadSysEnvVarFromRegistry( c_homeEnvVar, messages );

         if( homeDir != null ) {
            // Ensures a trailing backslash and then appends bin, so "C:\Home" becomes
            // "C:\Home\bin\".
            if( homeDir.Length > 0 && homeDir.Substring( homeDir.Length - 1 ) != "\\" ) {
               homeDir += @"\";
            }
            homeDir += @"bin\";
         }

         // If CALVIZOConnectTMHome isn't set, default to the executing assy's dir
         if( homeDir != null ) {
            assyDir = homeDir;
         } else {
            // Used when the home variable is unset or unreadable.
            assyDir = AppDomain.CurrentDomain.BaseDirectory;
         }

         // Adds a backslash only if one is missing. The resulting path is then wrapped in double
         // quotes, e.g. "C:\Home\bin\" followed by the add-in file name.
         if( assyDir.Length > 0 && assyDir.Substring( assyDir.Length - 1 ) != "\\" ) {
            assyDir += @"\";
         }

         // Assumes the .xla file is at the same directory as the exe/bin file
         string ourAddinPath = "\"" + assyDir + c_addinName + "\"";
         bool successful = true;
         foreach( Version version in Versions ) {
            // For RegName "16.0" this opens SOFTWARE\Microsoft\Office\16.0\Excel\Options with
            // write access.
            string keyName = @"SOFTWARE\Microsoft\Office\" + version.RegName + @"\Excel\Options";
            RegistryKey excelOptions = Registry.CurrentUser.OpenSubKey( keyName, true );
            if( excelOptions == null ) {
               messages.AppendLine( version.VersionName + @": unable to open [" + keyName + "] for writing" );
               successful = false;
               break;
            } else {
               // WriteAddins returns true for versions that are unchanged or bad, so only real
               // write failures clear successful.
               if( !version.WriteAddins( excelOptions, ourAddinPath, messages ) ) {
                  successful = false;
               }
            }

            // Add-in Manager cleanup runs for every version whose Options key opened, whether or
            // not it was dirty.
            keyName = @"SOFTWARE\Microsoft\Office\" + version.RegName + @"\Excel\Add-in Manager";
            RegistryKey addinMgrKey = Registry.CurrentUser.OpenSubKey( keyName, true );
            if( addinMgrKey != null ) {
               version.RemoveUncheckedOldRefs( addinMgrKey );
            }
         }
         return successful;
      }

      /// <summary>
      /// Subkeys without Excel\Options, or whose Options key throws on opening, are skipped
      /// silently.
      /// </summary>
      void Read() {
         m_versions = new List<Version>();
         RegistryKey rootKey = Registry.CurrentUser.OpenSubKey( @"SOFTWARE\Microsoft\Office" );
         if( rootKey != null ) {
            foreach( string subKeyName in rootKey.GetSubKeyNames() ) {
               RegistryKey excelOptions = null;
               try {
                  excelOptions = rootKey.OpenSubKey( subKeyName + @"\Excel\Options" );
               } catch(Exception) {
               }
               if( excelOptions != null ) {
                  Version v = new Version( subKeyName, excelOptions, m_readMessages );
                  m_versions.Add( v );
               }
            }
         }
      }

      public class Version {
         readonly string m_version;
         readonly string m_versionName;
         /// <summary>
         /// OPEN values that are neither ours nor legacy. On write they keep their order and
         /// precede our entry.
         /// </summary>
         List<string> m_otherAddins;

         bool m_installed = false;
         bool m_dirty = false;
         bool m_bad = false;

         /// <summary>
         /// Known numbers get product names. Anything else becomes "Excel " plus the number, e.g.
         /// "9.0" gives "Excel 9.0".
         /// </summary>
         public Version( string version, RegistryKey excelOptions, StringBuilder messages ) {
            m_version = version;
            if( version == "16.0" ) {
               m_versionName = AddinConfig.c_Excel2016Description;
            } else if( version == "15.0" ) {
               m_versionName = "Excel 2013";
            } else if( version == "14.0" ) {
               m_versionName = "Excel 2010";
            } else if( version == "12.0" ) {
               m_versionName = "Excel 2007";
            } else if( version == "11.0" ) {
               m_versionName = "Excel 2003";
            } else if( version == "10.0" ) {
               m_versionName = "Excel XP";
            } else {
               m_versionName = "Excel " + version;
            }
            ReadAddins( excelOptions, messages );
         }

         public string RegName {
            get { return m_version; }
         }

         public string VersionName {
            get { return m_versionName; }
         }

         public bool Installed {
            get { return m_installed; }
         }
         public bool Dirty {
            get { return m_dirty; }
         }

         public bool Bad {
            get { return m_bad; }
         }

         /// <summary>
         /// Dirty is set only on an actual change and is never cleared here. Setting the same value
         /// again leaves a clean version untouched by WriteAddins.
         /// </summary>
         public void SetInstalled( bool installed ) {
            if(installed != m_installed ) {
               m_installed = installed;
               m_dirty = true;
            }
         }

         public override string ToString() {
            return VersionName;
         }

         /// <summary>
         /// 0 gives "OPEN" and 2 gives "OPEN2".
         /// </summary>
         string OpenName( int openNum ) {
            string name = "OPEN";
            if( openNum > 0 ) {
               name += openNum;
            }
            return name;
         }

         // Read "OPEN" (the first addin) and "OPENn" where n = 1,2,3....
         void ReadAddins( RegistryKey excelOptions, StringBuilder messages ) {
            // Scans upward from OPEN and stops at the first missing name, so OPEN3 is ignored if
            // OPEN2 is absent.
            m_otherAddins = new List<string>();
            int openNum = 0;
            while( true ) {
               // First key is named "OPEN", the rest are named "OPENn", where n = 1,2,3...
               string keyName = OpenName( openNum );
               object o = excelOptions.GetValue( keyName );
               if( o == null ) {
                  break;
               } else {
                  // A non-string value marks the version bad and stops the scan. WriteAddins then
                  // leaves it untouched rather than rewriting a list that was only partly read.
                  if( excelOptions.GetValueKind( keyName ) != RegistryValueKind.String ) {
                     messages.AppendLine( "Unable to read add-ins configuration for " + m_versionName + " (" + keyName + @" is not a string)" );
                     m_bad = true;
                     break;
                  } else {
                     string addinPath = (string)o;
                     // The legacy entry is not kept in m_otherAddins, so the rewrite drops it.
                     // Dirty forces that rewrite, and installed makes the current path take its
                     // place.
                     if( addinPath.IndexOf( c_legacyAddinName ) >= 0 ) { // This variant is used in old builds of the app
                        messages.AppendLine( m_versionName + " has the old '" + c_legacyAddinName + "' add-in installed. This will be updated." );
                        m_dirty = true;
                        m_installed = true;
                     } else if( addinPath.IndexOf( c_addinName ) >= 0 ) {
                        m_installed = true;
                     } else {
                        m_otherAddins.Add( addinPath );
                     }
                  }
               }
               ++openNum;
            }
         }

         /// <summary>
         /// Rewrites names sequentially from OPEN. With others [A, B] and installed set, the result
         /// is OPEN=A, OPEN1=B, OPEN2=our path.
         /// </summary>
         public bool WriteAddins(RegistryKey excelOptions, string ourAddinPath, StringBuilder messages) {
            if( !Dirty || Bad ) {
               return true;
            }

            List<string> addinPaths = new List<string>( m_otherAddins );
            if( m_installed ) {
               addinPaths.Add( ourAddinPath );
            }

            int openNum = 0;
            foreach( string addinPath in addinPaths ) {
               string keyName = OpenName( openNum );
               try {
                  excelOptions.SetValue( keyName, addinPath );
               }
               catch( Exception e ) {
                  messages.AppendLine( m_versionName + ": failed to write addin [" + addinPath + "] to " + keyName + ": " + e.Message );
                  return false;
               }
               ++openNum;
            }

            // Remove the next one, if it exists
            string removeKeyName = OpenName( openNum );
            try {
               if( excelOptions.GetValue( removeKeyName ) != null ) {
                  excelOptions.DeleteValue( removeKeyName );
               }
            }
            catch( Exception e ) {
               messages.AppendLine( m_versionName + ": failed to delete value " + removeKeyName + ": " + e.Message );
            }
            messages.AppendLine( "Updated add-ins for " + m_versionName );
            return true;
         }

         /// <summary>
         /// Deletes every value whose name contains the legacy file name. Individual delete
         /// failures are ignored.
         /// </summary>
         public void RemoveUncheckedOldRefs( RegistryKey addinMgrKey ) {
            foreach( string s in addinMgrKey.GetValueNames() ) {
               if( s.IndexOf( c_legacyAddinName ) >= 0 ) {
                  try {
                     addinMgrKey.DeleteValue( s );
                  }
                  catch( Exception ) {
                  }
               }
            }
         }
      }
   }
}
