/*
 * Starts the monitor: on Windows 7 or later it makes the process DPI-aware, parses the command
 * line into an instance name and a tab index, then builds the monitor form and runs the message
 * loop. The form is not passed to Application.Run, so closing it does not by itself end the loop.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ConnectMonitor
{
    static class Program
    {
        [
        DllImport("user32.dll")]
        private static extern bool SetProcessDPIAware();

        /// <summary>
        /// Main program entry point.
        /// </summary>
        [STAThread()]
        static void Main()
        {
            if(Environment.OSVersion.Version >= new Version(6,1)) //Windows 7
	            SetProcessDPIAware(); //Allow resizing text and controls with DPI setting

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            CommandLineOptions options = new CommandLineOptions();

            new MonitorForm(options.instanceName, options.openTab);

            Application.Run();
        }

        private class CommandLineOptions
        {
            public string instanceName;
            /// <summary>
            /// Stays -1 when neither /S nor /T sets a tab.
            /// </summary>
            public int openTab = -1;

            public CommandLineOptions()
            {
                string[] args = Environment.GetCommandLineArgs();

                bool isFirst = true;

                // The first entry is the program path, so it is skipped; when several tab options
                // are given, the last one wins.
                foreach(string arg in args)
                {
                    if(isFirst)
                    {
                        isFirst = false;
                        continue;
                    }

                    if(arg.StartsWith("/", StringComparison.Ordinal))
                    {
                        if(arg == "/S")
                        {
                            openTab = 0;
                        }
                        else if(arg.StartsWith("/T", StringComparison.Ordinal))
                        {
                            try //If /T is followed by invalid text, just ignore it.
                            {
                                // For example, "/T3" gives 3, while "/T" or "/Tx" leaves the
                                // previous value.
                                openTab = Convert.ToInt32(arg.Substring(2));
                            }
                            catch(Exception){}
                        }
                    }
                    else if(instanceName == null)
                    {
                        // Only the first non-slash argument is kept; later ones are ignored.
                        instanceName = arg;
                    }
                }
            }
        }
    }
}
