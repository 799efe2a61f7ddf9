/*
 * Shows merged measurement logs as a table and as a time chart. Opening files builds one CsvFile,
 * and the signal list, table and chart are then rebuilt from it in turn. Column 0 holds the
 * timestamps, and each later column becomes one scatter plot. The checked list shows or hides
 * those plots by position, so the list order and the plot order must match. Mouse handlers move a
 * crosshair and a highlight marker over the chart, and the menu saves the merged data as CSV or
 * the chart as an image.
 */
using MiveTra.Csv;
using MiveTra.Utils;
using TordeTix.IO;
using TordeTix.Utils;
using ScottPlot.Plottable;
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TordeTix.Forms
{
    public partial class VarioViewForm : BaseForm
    {
        /// <summary>
        /// The shared form is created the first time the class is initialized, because instance is
        /// still null when this initializer runs.
        /// </summary>
        public static VarioViewForm Instance = instance ?? (instance = new VarioViewForm());
        private static VarioViewForm instance = null;
        /// <summary>
        /// Stays null until a file is opened; InitMenu uses that to decide whether the save and
        /// export items are enabled.
        /// </summary>
        private MiveTra.Csv.CsvFile Csv = null;

        /// <summary>
        /// Created anew by each InitChart call, so it exists only after a file has been opened.
        /// </summary>
        private ScottPlot.Plottable.MarkerPlot HighlightedPoint = null;
        private Crosshair CrossHair = null;
        
        private IContainer components = null;

        /// <summary>
        /// Point index of the last highlight; starts at -1 so the first nearest point always counts
        /// as a change.
        /// </summary>
        private int LastHighlightedIndex = -1;

        public VarioViewForm()
        {
            // Event handlers are attached after InitializeComponent because the controls do not
            // exist before it runs.
            InitializeComponent();
            this.Title = "Signale";
            this.TitleVisible = true;
            checkedListSignals.ItemCheck += CheckedListSignals_ItemCheck;
            checkBoxAllSignals.CheckedChanged += CheckBoxAllSignals_CheckedChanged;
            Localize();
        }

        
        private void formsPlot1_MouseMove(object sender, MouseEventArgs e)
        {
            // determine point nearest the cursor
            (double coordinateX, double coordinateY) = scottPlot.GetMouseCoordinates();
            // Passing the ratio of pixel scales lets the nearest-point search weigh x and y
            // distances as they appear on screen, not in raw data units.
            double xyRatio = scottPlot.Plot.XAxis.Dims.PxPerUnit / scottPlot.Plot.YAxis.Dims.PxPerUnit;
            foreach (var plottable in scottPlot.Plot.GetPlottables())
            {
                if (plottable is ScottPlot.Plottable.ScatterPlot)
                {
                    (double pointX, double pointY, int pointIndex) = ((ScottPlot.Plottable.ScatterPlot)plottable).GetPointNearest(coordinateX, coordinateY, xyRatio);

                    // place the highlight over the point of interest
                    HighlightedPoint.X = pointX;
                    HighlightedPoint.Y = pointY;
                    HighlightedPoint.IsVisible = true;

                    // stop at the first plot whose nearest point changed
                    if (LastHighlightedIndex != pointIndex)
                    {
                        LastHighlightedIndex = pointIndex;
                        break;
                    }
                }
            }
            
            scottPlot.Refresh(false, false);
        }

        private void CheckBoxAllSignals_CheckedChanged(object sender, EventArgs e)
        {
            // Each SetItemChecked raises ItemCheck, so the chart re-fits its axes and redraws once
            // for every signal.
            for(int i = 0; i < checkedListSignals.Items.Count; i++)
            {
                checkedListSignals.SetItemChecked(i, checkBoxAllSignals.Checked);
            }
        }

        private void CheckedListSignals_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the state changes, so CurrentValue is the old state and the
            // plot gets the opposite of it.
            bool isVisible = !(e.CurrentValue == CheckState.Checked);
            // List index i maps to plottable i because both skip the timestamp column and
            // InitChart adds the scatters first. For headers [Time, A, B], list item 1 (B) toggles
            // plottables[1], the scatter for B; the marker and crosshair come after the scatters.
            var plot = scottPlot.Plot.GetPlottables()[e.Index] as ScatterPlot;
            plot.IsVisible = isVisible;
            // Re-fits the axes after the visibility change.
            scottPlot.Plot.AxisAuto();
            scottPlot.Refresh();
        }

        private void InitChart()
        {
            scottPlot.Plot.Clear();

            // X values are OLE Automation dates, which count days as a double, so a timestamp at
            // noon ends in .5.
            double[] dates = Csv.GetTimestampColumn().Select(x => x.ToOADate()).ToArray();
            // Starts at 1 because column 0 is the time axis; all plots start hidden to match the
            // unchecked signal list.
            for (int i = 1; i < Csv.ColCount; i++)
            {
                double[] data = Csv.GetDataColumn(i);
                var scatter = scottPlot.Plot.AddScatter(dates, data);
                // NaN values are skipped when drawing instead of breaking the line.
                scatter.OnNaN = ScatterPlot.NanBehavior.Ignore;
                scatter.IsVisible = false;
                scatter.Label = Csv.Header[i];
            }
            
            // create a new marker for the highlighted point
            HighlightedPoint = scottPlot.Plot.AddPoint(0, 0);
            HighlightedPoint.Color = Color.Red;
            HighlightedPoint.MarkerSize = 10;
            HighlightedPoint.MarkerShape = ScottPlot.MarkerShape.openCircle;
            HighlightedPoint.IsVisible = false;

            // format the plot
            scottPlot.Plot.Title(Csv.FileName, true);
            // Tick labels read the x values as OLE dates, matching the conversion above.
            scottPlot.Plot.XAxis.DateTimeFormat(true);
            scottPlot.Plot.Legend(true, ScottPlot.Alignment.LowerRight);
            CrossHair = scottPlot.Plot.AddCrosshair(0, 0);
            CrossHair.LineStyle = ScottPlot.LineStyle.Solid;
            CrossHair.LineColor = Color.DarkBlue;
            CrossHair.IsVisible = false;
            // Converts the crosshair position back from an OLE date into a readable timestamp
            // label.
            CrossHair.VerticalLine.PositionFormatter = pos => DateTime.FromOADate(pos).ToString("dd.MM.yyyy H:mm:ss");

            // The crosshair follows the cursor in plot coordinates and is shown only while the
            // mouse is over the chart.
            scottPlot.MouseMove += (s, e) =>
            {
                (double x, double y) = scottPlot.GetMouseCoordinates();
                CrossHair.X = x;
                CrossHair.Y = y;
                scottPlot.Refresh();
            };

            scottPlot.MouseEnter += (s, e) =>
            {
                CrossHair.IsVisible = true;
                scottPlot.Refresh();
            };

            scottPlot.MouseLeave += (s, e) =>
            {
                CrossHair.IsVisible = false;
                scottPlot.Refresh();
            };
            
            scottPlot.Refresh();
        }

        private void InitSignalSelector()
        {
            checkedListSignals.Items.Clear();
            checkedListSignals.Items.AddRange(Csv.Header.Cells.ToArray());
            // Drops the timestamp header so the list indices line up with the scatter plots.
            checkedListSignals.Items.RemoveAt(0);
            
            for (int i = 0; i < checkedListSignals.Items.Count; i++)
            {
                checkedListSignals.SetItemChecked(i, false);
            }
        }

        private void InitTable()
        {
            DataGridView dt = dataGridViewTable;
            dt.Columns.Clear();
            dt.Rows.Clear();

            // The table, unlike the chart, also shows the timestamp column; null header cells
            // become empty text.
            for (int i = 0; i < Csv.ColCount; i++)
            {
                dt.Columns.Add(new DataGridViewTextBoxColumn()
                {
                    HeaderText = Csv.Header[i] ?? "",
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                });
            }
            dt.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            // Creates all rows in one call, then fills them cell by cell from the row-major
            // Csv[r][c]; a file without rows adds none.
            if (Csv.RowCount > 0) dt.Rows.Add(Csv.RowCount);
            for (int r = 0; r < Csv.RowCount; r++)
            {
                for (int c = 0; c < Csv.ColCount; c++)
                {
                    dt[c, r].Value = Csv[r][c];
                }
            }
            dt.Refresh();
        }

        private void öffnenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog()
            {
                Multiselect = true,
                Title = "Log-Datei(en) öffnen",
                DefaultExt = "csv|txt",
                Filter = "Log-Dateien(*.csv; *.txt)|*.csv;*.txt"
            };

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // If merging throws, Csv is not replaced and the views keep showing the
                    // previous data.
                    Csv = CsvFile.MergeFiles(dlg.FileNames);
                    Subtitle = Csv.FileName;
                    // The signal list is rebuilt before the chart, and InitMenu runs last, once
                    // Csv is set.
                    InitSignalSelector();
                    InitTable();
                    InitChart();
                    InitMenu();
                }
                catch (Exception ex)
                {
                    MessageUtils.Warning(AppStrings.FilesOpenFailed);
                    Log.Error(ex, nameof(öffnenToolStripMenuItem_Click));
                }
            }
        }

        private void InitMenu()
        {
            // The designer starts both items disabled; they are enabled only once a file has
            // loaded.
            bool hasContent = Csv != null;
            zusammenfügenundspeichernToolStripMenuItem.Enabled = hasContent;
            exportPictureToolStripMenuItem.Enabled = hasContent;
        }

        private void zusammenfügenundspeichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog()
            {
                Title = "csv-Datei speichern",
                DefaultExt = "csv",
                Filter = "csv-Dateien|*.csv",
                FileName = Csv?.FileName
            };

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Csv.Save(dlg.FileName);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, nameof(zusammenfügenundspeichernToolStripMenuItem_Click));
                    MessageUtils.Error(ex, false);
                }
            }
        }
       
        private void exportPictureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog()
            {
                Title = "Datei als Grafik speichern",
                Filter = "png-Dateien (*.png)|*.png|JPEG-Dateien (*.jpg)|*.jpg|Bitmap-Dateien (*.bmp)|*.bmp"
            };

            // File.Exists gives false for a null name, so the name is filled in only when Csv
            // names a file on disk. For example, C:\logs\run1.csv becomes run1.png inside
            // PathSettings.DocumentsPath.
            if (File.Exists(Csv?.FileName))
            {
                dlg.FileName = Path.GetFileName(Csv.FileName);
                dlg.FileName = Path.ChangeExtension(dlg.FileName, "png");
                dlg.FileName = Path.Combine(PathSettings.DocumentsPath, dlg.FileName);
            }

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Saves the chart as it is drawn now, with only the visible signals.
                    scottPlot.Plot.SaveFig(dlg.FileName);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, nameof(exportPictureToolStripMenuItem_Click));
                    MessageUtils.Error(ex, false);
                }
            }
        }

        public override void Localize()
        {
            // Runs at the end of the constructor and replaces the designer's fixed texts with
            // those from AppStrings.
            dateiToolStripMenuItem.Text = AppStrings.File;
            öffnenToolStripMenuItem.Text = AppStrings.OpenLogfiles;
            zusammenfügenundspeichernToolStripMenuItem.Text = AppStrings.MergeAndSave;
            exportPictureToolStripMenuItem.Text = AppStrings.SaveGraph;
            tabPageTable.Text = AppStrings.Table;
            tabPageGraph.Text = AppStrings.Grafik;
            checkBoxAllSignals.Text = AppStrings.AllSignals;
        }
    }
}
