/*
 * Starts the configuration editor. It sets up logging, DPI awareness and visual styles. It then
 * picks which window to open from the first command-line argument and runs that window until it
 * closes.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ConnectConfigLib;

namespace ConnectConfig
{
    class Program
    {
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool SetProcessDPIAware();

        [System.STAThread]
        static void Main()
        {
            Connect.InitLogging();

            // SetProcessDPIAware is called only when the OS version is 6.2 or higher. On earlier
            // versions the process keeps its default DPI handling.
            if (System.Environment.OSVersion.Version >= new System.Version(6, 2))
            {
                SetProcessDPIAware();
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // GetCommandLineArgs puts the executable path at index 0, so the first user argument
            // is args[1]. Any later arguments are ignored.
            string[] args = Environment.GetCommandLineArgs();

            Form form = null;
            if (args.Length > 1)
            {
                string arg = args[1];
                if (arg=="/ClientWizard")
                {
                    form = new WizardServerClient(false);
                }
                else if (arg == "/Garrera")
                {
                    form = new GarreraClientConfig();
                }
                else if (arg=="/ZallaVio" || arg == "/Marketplace")
                {
                    form = new ZallaVioClientConfig(false);
                }
                else if (arg == "/SendToSupport")
                {
                    form = new WizardEmailToSupport();
                }
                else
                {
                    // An argument that matches none of the switches is passed unchanged to
                    // ConfigForm's string constructor. With no argument at all, the parameterless
                    // constructor is used instead.
                    form = new ConfigForm(arg);
                }
            }
            else
            {
                form = new ConfigForm();
            }

            Application.Run(form);
        }
    }
}
