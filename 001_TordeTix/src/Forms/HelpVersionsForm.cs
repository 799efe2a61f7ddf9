/*
 * Hilfe > Versionen: the program data files against the update server, as the Updater's table
 * (file, local and host time, state). "Update prüfen" checks again; "Update alle" downloads every
 * file with an update and checks again.
 */
using MiveTra.Controls;
using MiveTra.Net;
using MiveTra.Utils;
using TordeTix.IO;
using TordeTix.Utils;
using TordeTix.Xml;
using System;
using System.Windows.Forms;

namespace TordeTix.Forms
{
    public class HelpVersionsForm : ButtonTextForm
    {
        private static HelpVersionsForm instance;

        /// <summary>
        /// The table is display only: it is read-only, has no new-row line and has no row headers.
        /// </summary>
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells };

        private HelpVersionsForm()
        {
            TitleVisible = true;
            Title = AppStrings.Versions;
            Workspace.Controls.Add(grid);
            // BringToFront moves the grid to the front of the z-order, so it is shown over the
            // message text box that the base form docks into the workspace.
            grid.BringToFront();
            AddButton(AppStrings.UpdateCheck, AppStrings.TooltipUpdateCheck).Click += (s, e) => CheckUpdates();
            AddButton(AppStrings.UpdateAll, AppStrings.TooltipUpdateAll).Click += (s, e) =>
            {
                try
                {
                    // A failed download is reported, and the check below still runs. The table
                    // then shows whatever state the files are in after the attempt.
                    Updater.Instance.DownloadUpdates(XmlHeaderFile.Instance.Oem.UpdateUriScript, PathSettings.ProgramDataPath);
                }
                catch (Exception ex)
                {
                    MessageUtils.Error(ex);
                }
                CheckUpdates();
            };
            // Each time the form becomes visible, the table is rebuilt from a fresh check; hiding
            // it does nothing.
            VisibleChanged += (s, e) => { if (Visible) CheckUpdates(); };
        }

        public static HelpVersionsForm Instance => instance ?? (instance = new HelpVersionsForm());

        private void CheckUpdates()
        {
            grid.DataSource = Updater.Instance.CheckUpdates(XmlHeaderFile.Instance.Oem.UpdateUriScript, PathSettings.ProgramDataPath);
            // The subtitle is taken right after the table is refilled, joined with ", ".
            Subtitle = Updater.Instance.GetUpdateReport(", ");
        }
    }
}
