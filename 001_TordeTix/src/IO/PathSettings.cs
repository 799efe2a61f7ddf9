/*
 * Where the program finds and keeps its files. The program data (catalogue, device files, settings,
 * images, help) ships beside the executable in the folder "data"; logs, exported charts and
 * downloads go below the user's documents. The folders the program writes into are created here.
 */
using System;
using System.IO;

namespace TordeTix.IO
{
    public static class PathSettings
    {
        static PathSettings()
        {
            Directory.CreateDirectory(DocumentsPath);
            Directory.CreateDirectory(DownloadPath);
        }

        public static string ExeNameWithoutExtension => typeof(PathSettings).Assembly.GetName().Name;

        public static string ProgramDataPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        public static string DocumentsPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), ExeNameWithoutExtension);

        public static string DownloadPath => Path.Combine(DocumentsPath, "Downloads");

        public static string LogFilename => Path.Combine(DocumentsPath, ExeNameWithoutExtension + ".log");

        public static string SettingsFilename => Path.Combine(ProgramDataPath, "settings.xml");

        public static string HeaderFilename => Path.Combine(ProgramDataPath, "header.xml");

        public static string HelpFilename => "help.html";
    }
}
