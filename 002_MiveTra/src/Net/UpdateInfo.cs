/*
 * Decides for one remote file whether the local copy is current, older or newer, by comparing the
 * host's last-modified time with the local file's last write time, both in UTC. CreateUpdateList
 * builds one instance per pair of link and host time. Each constructor call runs CompareDateTime
 * right away, which sets UpdateState and the German status text shown to users.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MiveTra.Net
{
    public class UpdateInfo
    {
        public static List<UpdateInfo> CreateUpdateList(string[] link, string[] hostLastModified, string referencePath)
        {
            List<UpdateInfo> updateList = null;

            // Links and times are paired by index. Differing lengths give null, not an empty list.
            if (link.Length == hostLastModified.Length)
            {
                updateList = new List<UpdateInfo>();
                for (int i = 0; i < link.Length; i++)
                {
                    updateList.Add(new UpdateInfo(link[i], hostLastModified[i], referencePath));
                }
            }

            return updateList;
        }

        public bool IsUpdateFile()
        {
            var ustate = UpdateState;
            // UpdateAvailable, DowngradeAvailable and NewFile count as files to fetch; all other
            // states do not.
            if (ustate == UpdateState.UpdateAvailable || ustate == UpdateState.DowngradeAvailable || ustate == UpdateState.NewFile)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Local absolute filename
        /// </summary>
        public string LocalFileName => Path.Combine(LocalPath, FileName);
        /// <summary>
        /// File name without path
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Local file last modified UTC Time
        /// </summary>
        public DateTime LocalLastModified => ToUtcDateTime(File.GetLastWriteTimeUtc(LocalFileName));
        private Uri Link { get; set; }

        public Uri GetLink() => Link;

        public UpdateState UpdateState { get; set; }

        public UpdateState GetUpdateState() => UpdateState;

        private string LocalPath { get; set; } = string.Empty;
        public DateTime HostLastModified { get; private set; } = DateTime.MinValue;
        public string UpdateStateText { get; private set; } = "?";

        public UpdateInfo(string link, string hostlastmod, string localpath)
        {
            LocalPath = localpath;
            // Any failure here, such as an invalid link, is swallowed. The instance then keeps
            // UpdateStateText "?" and the default UpdateState, and FileName stays null if the link
            // could not be read.
            try
            {
                Link = new Uri(link);
                FileName = Path.GetFileName(Link.LocalPath);
                HostLastModified = ToUtcDateTime(hostlastmod);
                CompareDateTime();
            }
            catch (Exception) { }
        }

        public void CompareDateTime()
        {
            try
            {
                // LocalLastModified is read again for each comparison, so a later CompareDateTime
                // sees a freshly written file. For a missing local file the last write time is a
                // fixed early placeholder, so the host time is later and an upgrade is reported.
                if (HostLastModified.Equals(LocalLastModified))
                {
                    UpdateState = UpdateState.Current;
                    UpdateStateText = "Aktuell";
                }
                else if (HostLastModified > LocalLastModified)
                {
                    UpdateState = UpdateState.UpdateAvailable;
                    UpdateStateText = "Upgrade verfügbar";
                }
                else if (HostLastModified < LocalLastModified)
                {
                    UpdateState = UpdateState.DowngradeAvailable;
                    UpdateStateText = "Downgrade! Rücksprache erforderlich";
                }
                else
                {
                    UpdateState = UpdateState.NotChecked;
                    UpdateStateText = "Nicht geprüft";
                }
            }
            catch (Exception)
            {
                // Reached when the local time cannot be read, for example when FileName is null
                // and Path.Combine throws.
                UpdateState = UpdateState.CheckFailed;
                UpdateStateText = "Prüfung fehlgeschlagen";
            }
        }

        public DateTime ToUtcDateTime(string dateTime)
        {
            // A string that does not parse gives DateTime.MinValue, and the failure is not
            // reported.
            DateTime.TryParse(dateTime, null, DateTimeStyles.AdjustToUniversal, out DateTime res);
            return res;
        }

        /// <summary>
        /// Formatting and parsing again drops the fraction of a second, so a local time of
        /// 10:00:00.7 equals a host time of 10:00:00.
        /// </summary>
        public DateTime ToUtcDateTime(DateTime dateTime) => ToUtcDateTime(dateTime.ToString());

        public override string ToString()
        {
            return string.Format("Name='{0}', Local='{1}', Host='{2}', Status='{3}'", LocalFileName, LocalLastModified, HostLastModified, UpdateState);
        }
    }
}
