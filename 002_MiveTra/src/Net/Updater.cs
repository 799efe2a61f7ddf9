/*
 * Coordinates update checks for the application through one shared instance. CheckUpdates or
 * DownloadUpdates fetches a CSV from a URI whose first column holds file links and whose second
 * holds the host's last-modified times. It turns the rows into UpdateInfo objects for a local
 * folder and stores that list, which UpdateFilesAvailable and GetUpdateReport then read.
 * CheckUpdates only reports each file's state in a DataTable, while DownloadUpdates fetches every
 * file that needs it and compares its time again. The downloads themselves go through
 * NetUtils.Instance.
 */
using MiveTra.Controls;
using MiveTra.Csv;
using MiveTra.Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace MiveTra.Net
{
    public class Updater : PropertyChangedComponent
    {
        private static Updater instance;
        /// <summary>
        /// Created on first access, without locking.
        /// </summary>
        public static Updater Instance => instance ?? (instance = new Updater());

        /// <summary>
        /// These counts are set only by GetUpdateReport and keep their last values until it runs
        /// again.
        /// </summary>
        public int UpdateAvailableCount { get; private set; }
        public int UpdateCurrentCount { get; private set; }
        public int UpdateNotCheckedCount { get; private set; }
        public int UpdateNewCount { get; private set; }
        public int DowngradeAvailableCount { get; private set; }

        private List<UpdateInfo> UpdateInfos;

        public bool UpdateFilesAvailable()
        {
            // False until a check or a download has stored a list.
            if (UpdateInfos == null)
                return false;
            List<UpdateInfo> updates = UpdateInfos.FindAll(u => u.IsUpdateFile());
            return updates.Count > 0;
        }

        public event EventHandler<ProgressEventArgs> ProgressChanged;
        private void OnProgressChanged(ProgressData progress) => ProgressChanged?.Invoke(null, new ProgressEventArgs(progress));

        public event EventHandler<ProcessEventArgs> Transmission;
        private void OnTransmission(string msg, ProcessType @event, ProcessState state, int totalSize) => Transmission?.Invoke(null, new ProcessEventArgs(msg, @event, state, totalSize));

        public event EventHandler<UpdateInfoEventArgs> UpdateInfoAvailable;
        private void OnUpdateInfoAvailable(UpdateInfo updatestate) => UpdateInfoAvailable?.Invoke(null, new UpdateInfoEventArgs(updatestate));

        public string GetAssemblyVersion()
        {
            Version v = Version.Parse(Application.ProductVersion);
            if (v.Revision == 0)
                return string.Format("{0}.{1}.{2}", v.Major, v.Minor, v.Build);
            else
                return string.Format("{0}.{1}.{2}.{3}", v.Major, v.Minor, v.Build, v.Revision);
        }

        public string GetUpdateReport(string sep = ", ")
        {
            // Returns an empty string until a list has been stored.
            List<UpdateInfo> updates = UpdateInfos;
            string res = "";
            if (updates != null)
            {

                List<UpdateInfo> updateNotChecked = updates.FindAll(u => u.GetUpdateState() == UpdateState.NotChecked);
                List<UpdateInfo> updateCurrent = updates.FindAll(u => u.GetUpdateState() == UpdateState.Current);
                List<UpdateInfo> updatesAvailable = updates.FindAll(u => u.GetUpdateState() == UpdateState.UpdateAvailable);
                List<UpdateInfo> updatesNew = updates.FindAll(u => u.GetUpdateState() == UpdateState.NewFile);
                List<UpdateInfo> downgradesAvailable = updates.FindAll(u => u.GetUpdateState() == UpdateState.DowngradeAvailable);

                UpdateNotCheckedCount = updateNotChecked.Count;
                UpdateCurrentCount = updateCurrent.Count;
                UpdateAvailableCount = updatesAvailable.Count;
                UpdateNewCount = updatesNew.Count;
                DowngradeAvailableCount = downgradesAvailable.Count;


                List<string> updateNotCheckedList = new List<string>();
                updateNotChecked.ForEach(u => { updateNotCheckedList.Add(u.FileName); });

                List<string> updateAvailableList = new List<string>();
                updatesAvailable.ForEach(u => { updateAvailableList.Add(u.FileName); });

                List<string> updateNewList = new List<string>();
                updatesNew.ForEach(u => { updateNewList.Add(u.FileName); });

                List<string> downgradeAvailableList = new List<string>();
                downgradesAvailable.ForEach(u => { downgradeAvailableList.Add(u.FileName); });

                List<string> parts = new List<string>();
                // Example with three files, two current and one upgrade named a.bin: "Gesamt: 3,
                // Aktuell: 2, Upgrades: 1 (a.bin)". The names inside the parentheses are always
                // joined with ", " whatever sep is. Current files are counted but not named.
                parts.Add(string.Format("Gesamt: {0}", updates.Count));
                if (UpdateCurrentCount > 0) parts.Add(string.Format("Aktuell: {0}", UpdateCurrentCount));
                if (UpdateAvailableCount > 0) parts.Add(string.Format("Upgrades: {0} ({1})", UpdateAvailableCount, string.Join(", ", updateAvailableList)));
                if (UpdateNewCount > 0) parts.Add(string.Format("Neu: {0} ({1})", UpdateNewCount, string.Join(", ", updateNewList)));
                if (DowngradeAvailableCount > 0) parts.Add(string.Format("Downgrades: {0} ({1})", DowngradeAvailableCount, string.Join(", ", downgradeAvailableList)));
                if (UpdateNotCheckedCount > 0) parts.Add(string.Format("Ungeprüft: {0} ({1})", UpdateNotCheckedCount, string.Join(", ", updateNotCheckedList)));

                res = string.Join(sep, parts);

            }
            return res;

        }

        public DataTable CheckUpdates(string uri, string path)
        {
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new DataColumn[] { new DataColumn("Datei"), new DataColumn("Lokal"), new DataColumn("Host"), new DataColumn("Status") });

            // Any failure is swallowed, such as a download that yields a null CsvFile or columns
            // of unequal length that yield a null list. In that case the table comes back with
            // headers only and the stored list stays as it was.
            try
            {
                CsvFile csv = CreateCsvFromUri(uri);

                List<UpdateInfo> updates = UpdateInfo.CreateUpdateList(csv.Col(0), csv.Col(1), path);
                foreach (UpdateInfo update in updates)
                {
                    dt.Rows.Add(update.FileName, update.LocalLastModified, update.HostLastModified, update.UpdateStateText);
                }

                this.UpdateInfos = updates;

            }
            catch (Exception) { }

            return dt;
        }

        public void DownloadUpdates(string uri, string path)
        {
            // Unlike CheckUpdates, nothing here is caught, so errors reach the caller.
            CsvFile csv = CreateCsvFromUri(uri);

            List<UpdateInfo> updates = UpdateInfo.CreateUpdateList(csv.Col(0), csv.Col(1), path);

            foreach (UpdateInfo update in updates)
            {
                if (update.IsUpdateFile())
                {
                    DownloadFile(update);
                }
            }

            // The list is stored only after every needed file has been downloaded. A failure
            // part-way leaves the earlier list in place.
            this.UpdateInfos = updates;
        }

        public CsvFile CreateCsvFromUri(string updateUri)
        {
            string csvString = "";
            try
            {
                // Any download or parse error gives null instead of an exception.
                csvString = NetUtils.Instance.DownloadString(updateUri);
                return CreateCsvFromString(csvString);
            }
            catch (Exception) { }
            return null;
        }

        public CsvFile CreateCsvFromString(string csvString)
        {
            try
            {
                CsvFile csv = new CsvFile();
                csv.AppendRows(csvString);
                return csv;
            }
            catch (Exception) { }

            return null;
        }

        public void DownloadFile(in UpdateInfo updateInfo)
        {
            NetUtils.Instance.DownloadFile(updateInfo);
            // Unless the state is UpdateDenied after the download, the timestamps are compared
            // again, so UpdateState and the status text match the file now on disk.
            if (updateInfo.UpdateState != UpdateState.UpdateDenied)
            {
                updateInfo.CompareDateTime();
            }
        }

        public void DownloadFile(Uri uri, string local_file)
        {
            // An empty file name is rejected like null.
            if (uri == null)
                throw new ArgumentNullException("uri");
            if (string.IsNullOrEmpty(local_file))
                throw new ArgumentNullException("local_file");
            NetUtils.Instance.DownloadFile(uri, local_file);
        }







    }
}
