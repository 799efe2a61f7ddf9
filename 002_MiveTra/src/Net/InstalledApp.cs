/*
 * Lists installed programs from the Windows uninstall registry keys for the current user and for
 * the machine, including the 32-bit view under Wow6432Node. Each entry with a display name becomes
 * a read-only record. Keys are read in a fixed order, and the first entry seen for a name is kept.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace MiveTra.Net
{
    public class InstalledApp
    {
        public string DisplayName { get; private set; }
        public string DisplayVersion { get; private set; }
        public string InstallDate { get; private set; }
        public int EstimatedSize { get; private set; }

        public InstalledApp(string displayname, string displayversion, string installdate, int estimatedsize)
        {
            DisplayName = displayname;
            DisplayVersion = displayversion;
            InstallDate = installdate;
            EstimatedSize = estimatedsize;
        }

        /// <summary>
        /// Returns the first program whose name contains app_name, using a case-sensitive match, or
        /// null when none does; the full registry scan runs on every call.
        /// </summary>
        public static InstalledApp GetInstalledApp(string app_name)
        {
            return GetInstalledApps().Find((InstalledApp fi) => fi.DisplayName.Contains(app_name));
        }

        /// <summary>
        /// Finds the installed applications.
        /// </summary>
        /// <returns>A list that contains the found installed applications with their names and version numbers.</returns>
        public static List<InstalledApp> GetInstalledApps()
        {
            // Current-user entries are read first, so they win over machine-wide entries with the
            // same name.
            List<InstalledApp> apps = new List<InstalledApp>();
            GetInstalledApps(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", ref apps);
            GetInstalledApps(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", ref apps);
            GetInstalledApps(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall", ref apps);
            return apps;
        }

        private static void GetInstalledApps(RegistryKey regkey, string search, ref List<InstalledApp> apps)
        {
            RegistryKey rk = regkey.OpenSubKey(search);
            // A key that does not exist, for example Wow6432Node on a 32-bit system, is skipped.
            if (rk == null)
                return;
            foreach (string skName in rk.GetSubKeyNames())
            {
                using (RegistryKey sk = rk.OpenSubKey(skName))
                {
                    string displayname = sk.GetValue("DisplayName") as string;
                    if (!string.IsNullOrWhiteSpace(displayname))
                    {
                        // Skips names already collected, so a program listed under several keys
                        // appears once.
                        if (apps.Find((InstalledApp fi) => fi.DisplayName == displayname) == null)
                        {
                            string displayversion = "";
                            try
                            {
                                // A missing value comes back as null, so the version and the date
                                // can be null rather than empty.
                                displayversion = sk.GetValue("DisplayVersion") as string;
                            }
                            catch { }

                            string installdate = "";
                            try
                            {
                                installdate = sk.GetValue("InstallDate") as string;
                            }
                            catch { }

                            // -1 remains when EstimatedSize is missing or not a 32-bit integer,
                            // because the cast then throws.
                            int estimatedsize = -1;
                            try
                            {
                                estimatedsize = (int)sk.GetValue("EstimatedSize");
                            }
                            catch { }


                            var foundapp = new InstalledApp(displayname, displayversion, installdate, estimatedsize);
                            apps.Add(foundapp);

                        }
                    }
                }
            }
            rk.Dispose();
        }
    }
}
