/*
 * Starts the application: it asks whether to go on when another same-named process seems to be
 * running, then sets the configured culture, creates the file logger and runs the main window. Any
 * exception from startup or the message loop is shown to the user and logged.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TordeTix.Xml;
using MiveTra.Utils;
using Serilog;
using TordeTix.IO;

namespace TordeTix.Forms
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // A false answer ends Main before the culture, logger or window are set up.
                if (AlreadyRunning() && !MessageUtils.Warning("Es läuft bereits eine Instanz dieses Programms:\r\n" + Application.ExecutablePath + "\r\n\n'OK' = trotzdem starten, 'Abbrechen' = Programm beenden", true))
                {
                    return;
                }

                CultureInfo.CurrentCulture = XmlAppSettings.Culture;
                CultureInfo.CurrentUICulture = XmlAppSettings.Culture;

                CreateLogger();
                Log.Information("Programmstart " + Application.ExecutablePath + " " + Application.ProductVersion);

                Application.EnableVisualStyles();
                // This must run before any window is created, so it comes before the Main form is
                // constructed.
                Application.SetCompatibleTextRenderingDefault(true);

                
                Application.Run(new Main());
            }
            catch (Exception e)
            {
                MessageUtils.Error(e, false);
                Log.Error(e, "Programstart");                
            }
        }
        public static void CreateLogger()
        {
            // The Information minimum drops lower events even though the sink level is Verbose,
            // and the file is capped at 1 GiB.
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Information()
                .WriteTo.File(PathSettings.LogFilename, Serilog.Events.LogEventLevel.Verbose, outputTemplate: "[{Level:u3}] {Timestamp:yyyy-MM-dd HH:mm:ss} {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1073741824)
                .CreateLogger();
        }

        private static bool AlreadyRunning()
        {
            var currentProcess = Process.GetCurrentProcess();
            var processes = Process.GetProcessesByName(currentProcess.ProcessName);

            foreach (var process in processes)
            {
                // True when another same-named process exists and the executing assembly path,
                // with slashes turned to backslashes, equals that process's main module file name.
                if (process.Id != currentProcess.Id && Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == process.MainModule.FileName)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
