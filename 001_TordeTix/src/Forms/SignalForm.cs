/*
 * Shows device signals in a singleton form with four views: a checklist of signals, a statistics
 * grid, a growing timestamped table and a time chart. When the device manager reports a new
 * connection, SetupForm walks the signal tree into Signals and rebuilds every view from that list,
 * and the CSV logger is initialised with the same list. Each SamplesAvailable event then pushes
 * the current values into the chart, table and grid on the UI thread. Index i in Signals also
 * indexes Logger, the checklist items, table column i+1 and grid row i, so these must always be
 * rebuilt together. Button enable states follow the device manager's state transitions, while the
 * start and stop buttons only request transmit changes.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;

using TordeTix.IO;
using TordeTix.Rules;
using TordeTix.Utils;
using TordeTix.Xml;

using ScottPlot;
using ScottPlot.Plottable;

using Serilog;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Signal = MiveTra.Utils.Signal;
using Timer = System.Windows.Forms.Timer;

namespace TordeTix.Forms
{
	public class SignalForm : BaseForm
	{
		/// <summary>
		/// Static initializers run in textual order, so the private field is still null here and
		/// ??= always builds one form and stores it in both fields.
		/// </summary>
		public static SignalForm Instance = instance ??= new SignalForm();
		private static SignalForm instance;

		/// <summary>
		/// These indexes follow the order of the six columns added to dataGridViewMesswerte in
		/// InitializeComponent.
		/// </summary>
		private readonly int colLabel = 0;
		private readonly int colValue = 1;
		private readonly int colMin = 2;
		private readonly int colMax = 3;
		private readonly int colMean = 4;
		private readonly int colStdDev = 5;

		private Crosshair CrossHair;

		/// <summary>
		/// Rebuilt by SetupForm and handed to CsvDataLogger.Init, so the logger and this form work
		/// on the same Signal objects.
		/// </summary>
		public List<Signal> Signals = new List<Signal>();
		/// <summary>
		/// One chart line per signal, in the same order as Signals, so a checklist index or a
		/// Signals index selects the matching line.
		/// </summary>
		private List<DataLogger> Logger = [];

		private IContainer components;
		private SplitContainer splitContainer1;
		private Panel panTreeMenu;
		private Panel panBreadcrumbs;
		private TreeView treeViewParameter;
		private DataGridView dataGridViewTable;
		private MiveTra.Controls.GroupButton buttonStartLog;
		private CheckedListBox checkedListSignals;
		private Panel panSignals;
		private CheckBox checkBoxAllSignals;
		private TabControl tabControl1;
		private TabPage tabPageTabelle;
		private TabPage tabPageGrafik;
		private FormsPlot scottPlot;
		private LinkLabel linkLabelLogfile;
		private MiveTra.Controls.GroupButton buttonStopLog;
		private MiveTra.Controls.GroupButton buttonClear;
		private TabPage tabPageMesswerte;
		private DataGridView dataGridViewMesswerte;
		private DataGridViewTextBoxColumn ColumnSignal;
		private DataGridViewTextBoxColumn ColumnAktuell;
		private DataGridViewTextBoxColumn ColumnMin;
		private DataGridViewTextBoxColumn ColumnMax;
		private DataGridViewTextBoxColumn ColumnMittelwert;
		private DataGridViewTextBoxColumn ColumnStandardabweichung;
		private System.Windows.Forms.Label label1;

		public SignalForm()        
		{
			InitializeComponent();
			this.Title = AppStrings.Signals;
			this.TitleVisible = true;
			this.checkedListSignals.Items.Clear();
			// sets form on right side to full size
			this.Dock = DockStyle.Fill;
			// Handle these events
			DeviceManager.StateChanged += DeviceManager_StateChanged;
			DeviceManager.SamplesAvailable += DeviceManager_SamplesAvailable;
			this.checkedListSignals.ItemCheck += this.CheckedListSignals_ItemCheck;
            this.checkedListSignals.SelectedValueChanged += CheckedListSignals_SelectedValueChanged;
			this.checkBoxAllSignals.CheckStateChanged += CheckBoxAllSignals_CheckStateChanged;
			// cross hair
			scottPlot.MouseMove += (s, e) =>
			{
				(double XCoordinate, double YCoordinate) coordinates = scottPlot.GetMouseCoordinates();
				// The X coordinate is an OLE Automation date, because UpdateGraph plots timestamps
				// with ToOADate.
				this.CrossHair.X = coordinates.XCoordinate;
				this.CrossHair.Y = coordinates.YCoordinate;
				scottPlot.Refresh();
			};
			scottPlot.MouseEnter += (s, e) =>
			{
				// The crosshair stays hidden while the CSV logger is logging.
				this.CrossHair.IsVisible = !CsvDataLogger.Instance.IsLogging;
				scottPlot.Refresh();
			};
			scottPlot.MouseLeave += (s, e) =>
			{
				this.CrossHair.IsVisible = false;
				scottPlot.Refresh();
			};

			// The binding keeps the link text equal to the logger's FullLogFilename, and the click
			// handler opens whatever that text holds.
			linkLabelLogfile.DataBindings.Add("Text", CsvDataLogger.Instance, nameof(CsvDataLogger.FullLogFilename));
			linkLabelLogfile.LinkClicked += LinkLabelLogfile_LinkClicked;

			CrossHair = scottPlot.Plot.AddCrosshair(0,0);
			CrossHair.LineStyle = LineStyle.Dot;
			CrossHair.LineColor = Color.DarkBlue;
            // Turns the crosshair's X position back from an OLE date into a readable date and
            // time.
            CrossHair.VerticalLine.PositionFormatter = (double pos) =>
                DateTime.FromOADate(pos).ToString("dd.MM.yyyy H:mm:ss");
			
			Localize();
		}
		#region Events
		/// <summary>
		/// Update signal table and graph from device data.
		/// </summary>
		private void DeviceManager_SamplesAvailable(object sender, MiveTra.Events.SampleEventArgs e)
		{
			try
			{
				// Invoke runs all three updates on the form's UI thread and blocks the caller
				// until they finish; any exception, including one from Invoke itself, is only
				// logged.
				this.Invoke(new MethodInvoker(() =>
				{
					UpdateGraph(scottPlot.Plot, e.TimeStamp);
                    UpdateTable(dataGridViewTable, e.TimeStamp);
                    UpdateMesswerte(dataGridViewMesswerte);
                }));
			}
			catch (Exception ex)
			{
				Log.Warning(ex, "DeviceManager_SamplesAvailable()");
			}
		}
		private void DeviceManager_StateChanged(object sender, TransitionEventArgs e)
        {
			// Each target state sets the cursor and the three log buttons; a state not listed here
			// throws.
			switch (e.Transition.To)
            {
				case DeviceManagerStateStart:
					this.Cursor = Cursors.Default;
					buttonStartLog.Enabled = false;
					buttonStopLog.Enabled = false;
					buttonClear.Enabled = false;
					break;
				case DeviceManagerStateFile:
					this.Cursor = Cursors.Default;
					buttonStartLog.Enabled = false;
					buttonStopLog.Enabled = false;
					buttonClear.Enabled = false;
					// In file mode the parameter tree form is brought to the front.
					DeviceDataTabForm.Instance.SelectForm(ParameterDataTreeViewForm.Instance);
					break;
				case DeviceManagerStateSearching:
					buttonStartLog.Enabled = false;
					buttonStopLog.Enabled = false;
					buttonClear.Enabled = false;
					break;
				case DeviceManagerStateConnected:
					this.Cursor = Cursors.Default;
					buttonStopLog.Enabled = false;			
					// Logging can start only when at least one signal is checked.
					buttonStartLog.Enabled = checkedListSignals.CheckedItems.Count > 0;
					// Only a connect that comes from searching rebuilds the signal list; a return
					// from transmit keeps the data and allows it to be cleared.
					switch (DeviceManager.CurrentTransition.From) // From searching is normal connect request, from transmit is transmit stopped.
					{
						case DeviceManagerStateSearching: 
							this.Subtitle = DeviceFile.Device.Label;
							SetupForm(DeviceFile.SignalTree);
							// Runs after SetupForm so the logger receives the freshly filled
							// Signals list.
							CsvDataLogger.Instance.Init(Signals, DeviceFile.Label, XmlAppSettings.Instance.LoggingInterval, PathSettings.DocumentsPath, DeviceDriver.SerialNumber);
							break;
						case DeviceManagerStateTransmit:
							buttonClear.Enabled = true;
							break;
					} 
					break;
				case DeviceManagerStateTransmit:
					this.Cursor = Cursors.Default;
					buttonStartLog.Enabled = false;
					buttonStopLog.Enabled = true;
					buttonClear.Enabled = false;
					break;
				default: throw new NotImplementedException();
            }
        }
		#endregion Events

		private void LinkLabelLogfile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string filename = linkLabelLogfile.Text;
			try
            {
				// Hands the path to the shell so the file opens in its associated program; any
				// failure is shown to the user and logged, not thrown.
				Process.Start(filename);
			}
			catch (Exception ex)
			{
				string message = $"Fehler beim Öffnen von '{filename}'.\n{ex.Message}";
				MiveTra.Utils.MessageUtils.Warning(message, false);
				Log.Warning(ex, message);
			}
		}
		/// <summary>
		/// Sets all checkboxes in checked list box to the state of the ahead stand checkbox
		/// </summary>
		private void CheckBoxAllSignals_CheckStateChanged(object sender, EventArgs e)
		{
			var checkBoxAll = (CheckBox)sender;
			for (int index = 0; index < checkedListSignals.Items.Count; index++)
			{
				// Each SetItemChecked raises ItemCheck, so chart visibility and the Enable/Read
				// flags follow for every item.
				this.checkedListSignals.SetItemChecked(index, checkBoxAll.Checked);
			}
			if (! CsvDataLogger.Instance.IsLogging) buttonStartLog.Enabled = checkedListSignals.CheckedItems.Count > 0;
        }
		/// <summary>
		/// Checks or unchecks the checkbox of the list item and shows or hides the corresponding chart line.
		/// </summary>
		private void CheckedListSignals_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck fires before the list commits the change, so the new state comes from
			// e.NewValue, not from the list.
			bool enable = (e.NewValue == CheckState.Checked);
			Logger[e.Index].IsVisible = enable;
			scottPlot.Refresh();
			var signal = Signals[e.Index];
			// Enable decides whether UpdateGraph, UpdateTable and UpdateMesswerte use this signal.
			signal.ScalarPar.Enable = enable;
			signal.ScalarPar.Read = enable;
		}
		/// <summary>
		/// Checks state of all checkboxes in checked list box and sets the checkbox ahead to a tri state state. 
        /// But don't raise an event.
		/// </summary>
		private void CheckedListSignals_SelectedValueChanged(object sender, EventArgs e)
		{
			// While logging, the start button keeps the state the transition set, so checking
			// items cannot enable it.
			if (! CsvDataLogger.Instance.IsLogging) buttonStartLog.Enabled = checkedListSignals.CheckedItems.Count > 0;
            // Detaching the handler stops the tri-state update below from re-checking every item;
            // for example, with 3 of 5 items checked the box becomes Indeterminate and the items
            // stay as they are.
            checkBoxAllSignals.CheckStateChanged -= CheckBoxAllSignals_CheckStateChanged;
            if (checkedListSignals.CheckedItems.Count == checkedListSignals.Items.Count)
            {
                checkBoxAllSignals.CheckState = CheckState.Checked;
            }
            else if (checkedListSignals.CheckedItems.Count == 0)
            {
                checkBoxAllSignals.CheckState = CheckState.Unchecked;
            }
            else
            {
                checkBoxAllSignals.CheckState = CheckState.Indeterminate;
            }
            checkBoxAllSignals.CheckStateChanged += CheckBoxAllSignals_CheckStateChanged;
        }		
		/// <summary>
		/// Updates ScottPlot-Chart by rescaling axis and inserting new points to the lines.
		/// </summary>
		private void UpdateGraph(Plot plot, DateTime timestamp)
		{
			// The limits are read once, so every signal in this sample is compared against the
			// same window.
			var axis = plot.GetAxisLimits();
			foreach (var signal in this.Signals)
            {
                if (!signal.ScalarPar.Enable) continue;
                double x = timestamp.ToOADate();
                double value = double.Parse(signal.ScalarPar.Format());
                switch (XmlAppSettings.Instance.SignalsGraphXaxis)
                {
                    case 0:
						// Mode 0 scrolls: once a sample passes the right edge, the window starts
						// at that sample and keeps its width, so a 10 s span becomes [x, x + 10
						// s]; Y only grows to include new values.
						if (x > axis.XMax) plot.SetAxisLimitsX(x, x + axis.XSpan);
                        if (value < axis.YMin) plot.SetAxisLimitsY(value, plot.GetAxisLimits().YMax);
                        if (value > axis.YMax) plot.SetAxisLimitsY(plot.GetAxisLimits().YMin, value);
                        break;
                    case 1:
                        // Mode 1 fits the axes to all data on every enabled signal; any other
                        // setting throws.
                        plot.AxisAuto();
                        break;
                    default: throw new ArgumentOutOfRangeException();
                }
                int index = Signals.IndexOf(signal);
                // The chart line shares the signal's index, so the point lands on that signal's
                // line.
                Logger[index].Add(x, value);
            }
			// update chart
			scottPlot.Refresh();
		}
		/// <summary>
		/// Updates the table with signal values.
		/// </summary>
		private void UpdateTable(DataGridView datagridview, DateTime timestamp)
		{
			// Cell 0 holds the timestamp and cell i+1 holds signal i; disabled signals leave their
			// cell null, so with three signals and the second disabled the row is [ts, "a", null,
			// "c"].
			var row = new object[Signals.Count + 1];
			row[0] = timestamp;
			foreach (var signal in this.Signals)
            {
                if (!signal.ScalarPar.Enable) continue;
                int i = Signals.IndexOf(signal) + 1;
				row[i] = signal.ScalarPar.Format();
			}
			datagridview.ClearSelection();
			datagridview.Rows.Add(row);
			// Selecting the new last row and scrolling to it keeps the newest sample in view.
			var sel = datagridview.Rows.Count - 1;
			datagridview.Rows[sel].Selected = true;
			datagridview.FirstDisplayedScrollingRowIndex = sel;
		}
		/// <summary>
		/// Updates the table with measure values.
		/// </summary>
		private void UpdateMesswerte(DataGridView dgv)
        {
            // Row i is expected to exist from InitMesswerte and to belong to Signals[i].
            for (int i = 0; i < Signals.Count; i++)
            {
                var parameter = Signals[i].ScalarPar;
                var row = dgv.Rows[i];
                row.Cells[colLabel].Value = parameter.Header;
                if (parameter.Enable)
                {
                    // Update runs only for enabled signals, and always before their Stats are
                    // read.
                    Signals[i].Update();
                    row.Cells[colValue].Value = parameter.Format();
                    // "F" prints fixed-point with the culture's default number of decimals, for
                    // example 3.14159 as 3.14 where that default is two.
                    row.Cells[colMin].Value = string.Format("{0:F}", Signals[i].Stats.Min);
                    row.Cells[colMax].Value = string.Format("{0:F}", Signals[i].Stats.Max);
                    row.Cells[colMean].Value = string.Format("{0:F}", Signals[i].Stats.Mean);
                    row.Cells[colStdDev].Value = string.Format("{0:F}", Signals[i].Stats.StDev);
                }
                else
                {
                    row.Cells[colValue].Value = "";
                    row.Cells[colMin].Value = "";
                    row.Cells[colMax].Value = "";
                    row.Cells[colMean].Value = "";
                    row.Cells[colStdDev].Value = "";
                }
            }
        }

        /// <summary>
        /// Leaves the label column alone so each row still names its signal.
        /// </summary>
        private void ClearMesswerte(DataGridView dgv)
        {
            foreach(DataGridViewRow row in dgv.Rows)
            {
                row.Cells[colValue].Value = "";
                row.Cells[colMin].Value = "";
                row.Cells[colMax].Value = "";
                row.Cells[colMean].Value = "";
                row.Cells[colStdDev].Value = "";
            }
        }
        #region Init
        /// <summary>
        /// Extracts signals from signaltree that are in common variant, filters out nested branches. 
        /// Sorts this signal list into Signals-List and fills items of checked list box with the signal label.
        /// </summary>
        public void SetupForm(IGroupNode signalTree)
		{
			// Signals must be filled first because every Init call below sizes its view from it.
			Signals.Clear();
			CreateSignalListRecursiv(signalTree, Signals);
			InitCheckedListBox(checkedListSignals, Signals);
			InitLogger(Signals);
			InitTable(dataGridViewTable, Signals);
			InitChart(scottPlot.Plot, DeviceFile.Label, Signals);
			scottPlot.Refresh();
            InitMesswerte(dataGridViewMesswerte, Signals);
		}

		/// <summary>
		/// Extracts signals from signaltree that are in common variant, filters out nested branches. 
		/// Return this signal list.
		/// </summary>
        private List<Signal> CreateSignalList(IGroupNode signaltree)
		{
			List<Signal> signals = [];	
			CreateSignalListRecursiv(signaltree, signals);
			return signals;
		}

        /// <summary>
        /// The walk descends only into groups that are in a variant, so a whole branch outside the
        /// variants is skipped; signals are added depth-first in tree order.
        /// </summary>
        private void CreateSignalListRecursiv(IGroupNode signaltree, List<Signal> signals)
		{
			if (signaltree.IsInVariants()) // start at first one
			{
				foreach (var child in signaltree.Childs)
				{
					if (child is IScalarParNode)
					{
						if (child.IsInVariants()) // parameter branch is in variant
						{
							// New signals start disabled and unread, matching their unchecked list
							// items and hidden chart lines.
							child.Enable = false;
							child.Read = false;
							signals.Add(new Signal((IScalarParNode)child)); //puts parameter node with all nested under node to list
						}
					}
					else if (child is IGroupNode) // other group branch
					{
						if (child.IsInVariants()) CreateSignalListRecursiv((IGroupNode)child, signals); // go deeper
					}
				}
			}
		}
		private void InitChart(Plot plot, string title, List<Signal> signals)
		{
			if (signals != null)
			{
				// calculate actual x axis
				int interval_msec = 100 * XmlAppSettings.Instance.LoggingInterval;
				var start = DateTime.Now;
				var startTime = start.ToOADate();
				var endTime = (start + TimeSpan.FromMilliseconds(interval_msec)).ToOADate();
				// setup graph
				plot.Title(title);
				plot.SetAxisLimitsX(startTime, endTime);
				// X values are OLE dates, so the axis labels show date and time.
				plot.XAxis.DateTimeFormat(true);
				plot.Legend();
			}
		}
		private void InitLogger(List<Signal> signals)
        {
			// Old lines are removed from both the list and the plot, so a repeated setup does not
			// leave stale lines on the chart.
			Logger.Clear();
            scottPlot.Plot.Clear(typeof(DataLogger));
			if (signals != null)
			{
				foreach (var signal in this.Signals)
				{
					var newLogger = scottPlot.Plot.AddDataLogger();
					newLogger.Label = signal.ScalarPar.Label;
					// Axis limits are left to UpdateGraph, and each line stays hidden until its
					// signal is checked.
					newLogger.ManageAxisLimits = false;
					newLogger.IsVisible = false;
					Logger.Add(newLogger);
				}
			}
		}
		private void InitCheckedListBox(CheckedListBox clb, List<Signal> signals)
		{			
			// The items are cleared before the select-all box is reset, so if its handler fires it
			// has no items to touch and finds none checked.
			clb.Items.Clear();
			this.checkBoxAllSignals.Checked = false;
			signals.ForEach(signal =>
			{
				clb.Items.Add(signal.ScalarPar.Label);
			});
		}
		private void InitTable(DataGridView dgv, List<Signal> signals)
		{
			dgv.Columns.Clear();
			// Column 0 holds the timestamp and each signal then gets one unsortable column,
			// matching the row layout built in UpdateTable.
			dgv.Columns.Add("timestamp", AppStrings.Timestamp);
			dgv.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			foreach (var signal in signals)
			{
				var header = new DataGridViewColumnHeaderCell();
				header.Value = signal.ScalarPar.Header;
				header.Style = new DataGridViewCellStyle()
				{
					Alignment = DataGridViewContentAlignment.MiddleCenter
				};
				dgv.Columns.Add(new DataGridViewTextBoxColumn()
				{
					HeaderCell = header,
					SortMode = DataGridViewColumnSortMode.NotSortable,
					AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells
				});
			}
		}
		private void InitMesswerte(DataGridView dgv, List<Signal> signals)
		{
			dgv.Rows.Clear();
			foreach (var signal in signals)
			{
				var newrow = new DataGridViewRow();
				// CreateCells gives the row one cell per grid column; only the label cell is then
				// filled.
				newrow.CreateCells(dgv, new double[6]);
				newrow.Cells[0].Value = signal.ScalarPar.Header;
				dgv.Rows.Add(newrow);
			}
		}
		#endregion Init
		#region Localization        	
		/// <summary>
		/// Also called from the constructor, so texts are set once at startup and again whenever
		/// localization is reapplied.
		/// </summary>
		public override void Localize()
		{
			this.Title = AppStrings.Signals;
			this.checkBoxAllSignals.Text = AppStrings.AllSignals;
			this.tabPageTabelle.Text = AppStrings.Table;
			this.tabPageGrafik.Text = AppStrings.Grafik;
			this.buttonStartLog.Text = AppStrings.StartLogging; 
			this.buttonStopLog.Text = AppStrings.StopLogging; 
			this.buttonClear.Text = AppStrings.ClearLogData;
		}
		#endregion Localization
		#region Statemachine object
		/// <summary>
		/// These only request a transmit change; the buttons are re-enabled later in
		/// DeviceManager_StateChanged.
		/// </summary>
		private void ButtonStartLog_Click(object sender, EventArgs e) => DeviceManager.StartTransmit(TransmitRequest.Logging);
		private void buttonStopLog_Click(object sender, EventArgs e) => DeviceManager.StopTransmit();
		#endregion
		#region Applications

        /// <summary>
        /// Clears collected values, chart points, signal statistics and grid cells, but keeps the
        /// signal list, columns and chart lines; the button stays disabled until transmit stops
        /// again.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            this.dataGridViewTable.Rows.Clear();
			this.Logger.ForEach(logger => logger.Clear());
			this.scottPlot.Refresh();
			this.Signals.ForEach(s => s.Clear());
			this.ClearMesswerte(this.dataGridViewMesswerte);
			this.buttonClear.Enabled = false;
        }

        #endregion Applications

		/// <summary>
		/// Releases the designer's components before the base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer
		/// <summary>
		/// The three items this adds to checkedListSignals are cleared by the constructor right
		/// after it runs.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			this.splitContainer1 = new SplitContainer();
			this.panSignals = new Panel();
			this.checkedListSignals = new CheckedListBox();
			this.treeViewParameter = new TreeView();
			this.panTreeMenu = new Panel();
			this.checkBoxAllSignals = new CheckBox();
			this.tabControl1 = new TabControl();
			this.tabPageMesswerte = new TabPage();
			this.dataGridViewMesswerte = new DataGridView();
			this.ColumnSignal = new DataGridViewTextBoxColumn();
			this.ColumnAktuell = new DataGridViewTextBoxColumn();
			this.ColumnMin = new DataGridViewTextBoxColumn();
			this.ColumnMax = new DataGridViewTextBoxColumn();
			this.ColumnMittelwert = new DataGridViewTextBoxColumn();
			this.ColumnStandardabweichung = new DataGridViewTextBoxColumn();
			this.tabPageTabelle = new TabPage();
			this.dataGridViewTable = new DataGridView();
			this.tabPageGrafik = new TabPage();
			this.scottPlot = new FormsPlot();
			this.panBreadcrumbs = new Panel();
			this.buttonClear = new MiveTra.Controls.GroupButton();
			this.buttonStopLog = new MiveTra.Controls.GroupButton();
			this.linkLabelLogfile = new LinkLabel();
			this.buttonStartLog = new MiveTra.Controls.GroupButton();
			this.label1 = new System.Windows.Forms.Label();
			((ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panSignals.SuspendLayout();
			this.panTreeMenu.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPageMesswerte.SuspendLayout();
			((ISupportInitialize)(this.dataGridViewMesswerte)).BeginInit();
			this.tabPageTabelle.SuspendLayout();
			((ISupportInitialize)(this.dataGridViewTable)).BeginInit();
			this.tabPageGrafik.SuspendLayout();
			this.panBreadcrumbs.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.BackColor = Color.Transparent;
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.Location = new Point(0, 35);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.BackColor = Color.Transparent;
			this.splitContainer1.Panel1.Controls.Add(this.panSignals);
			this.splitContainer1.Panel1.Controls.Add(this.treeViewParameter);
			this.splitContainer1.Panel1.Controls.Add(this.panTreeMenu);
			this.splitContainer1.Panel1MinSize = 180;
			this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
			this.splitContainer1.Panel2.Controls.Add(this.panBreadcrumbs);
			this.splitContainer1.Size = new Size(1087, 520);
			this.splitContainer1.SplitterDistance = 300;
			this.splitContainer1.SplitterIncrement = 10;
			this.splitContainer1.SplitterWidth = 3;
			this.splitContainer1.TabIndex = 0;
			// 
			// panSignals
			// 
			this.panSignals.BackColor = SystemColors.Window;
			this.panSignals.Controls.Add(this.checkedListSignals);
			this.panSignals.Dock = DockStyle.Fill;
			this.panSignals.Location = new Point(0, 40);
			this.panSignals.Margin = new Padding(0);
			this.panSignals.Name = "panSignals";
			this.panSignals.Padding = new Padding(9, 10, 0, 0);
			this.panSignals.Size = new Size(300, 480);
			this.panSignals.TabIndex = 4;
			// 
			// checkedListSignals
			// 
			this.checkedListSignals.BorderStyle = BorderStyle.None;
			this.checkedListSignals.CheckOnClick = true;
			this.checkedListSignals.Dock = DockStyle.Fill;
			this.checkedListSignals.FormattingEnabled = true;
			this.checkedListSignals.Items.AddRange(new object[] { "1", "2", "3" });
			this.checkedListSignals.Location = new Point(9, 10);
			this.checkedListSignals.Margin = new Padding(0);
			this.checkedListSignals.Name = "checkedListSignals";
			this.checkedListSignals.Size = new Size(291, 470);
			this.checkedListSignals.TabIndex = 3;
			// 
			// treeViewParameter
			// 
			this.treeViewParameter.BackColor = Color.GhostWhite;
			this.treeViewParameter.BorderStyle = BorderStyle.None;
			this.treeViewParameter.Dock = DockStyle.Fill;
			this.treeViewParameter.HideSelection = false;
			this.treeViewParameter.Indent = 19;
			this.treeViewParameter.Location = new Point(0, 40);
			this.treeViewParameter.Name = "treeViewParameter";
			this.treeViewParameter.ShowLines = false;
			this.treeViewParameter.Size = new Size(300, 480);
			this.treeViewParameter.TabIndex = 2;
			// 
			// panTreeMenu
			// 
			this.panTreeMenu.BackColor = SystemColors.Control;
			this.panTreeMenu.Controls.Add(this.checkBoxAllSignals);
			this.panTreeMenu.Dock = DockStyle.Top;
			this.panTreeMenu.Location = new Point(0, 0);
			this.panTreeMenu.Name = "panTreeMenu";
			this.panTreeMenu.Padding = new Padding(3);
			this.panTreeMenu.Size = new Size(300, 40);
			this.panTreeMenu.TabIndex = 1;
			// 
			// checkBoxAllSignals
			// 
			this.checkBoxAllSignals.AutoSize = true;
			this.checkBoxAllSignals.Location = new Point(10, 10);
			this.checkBoxAllSignals.Margin = new Padding(0);
			this.checkBoxAllSignals.Name = "checkBoxAllSignals";
			this.checkBoxAllSignals.Size = new Size(123, 20);
			this.checkBoxAllSignals.TabIndex = 8;
			this.checkBoxAllSignals.Text = "Alle auswählen";
			this.checkBoxAllSignals.UseVisualStyleBackColor = true;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageMesswerte);
			this.tabControl1.Controls.Add(this.tabPageTabelle);
			this.tabControl1.Controls.Add(this.tabPageGrafik);
			this.tabControl1.Dock = DockStyle.Fill;
			this.tabControl1.ItemSize = new Size(100, 35);
			this.tabControl1.Location = new Point(0, 40);
			this.tabControl1.Margin = new Padding(0);
			this.tabControl1.Multiline = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = new Point(20, 3);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(784, 480);
			this.tabControl1.SizeMode = TabSizeMode.Fixed;
			this.tabControl1.TabIndex = 3;
			// 
			// tabPageMesswerte
			// 
			this.tabPageMesswerte.Controls.Add(this.dataGridViewMesswerte);
			this.tabPageMesswerte.Location = new Point(4, 39);
			this.tabPageMesswerte.Margin = new Padding(0);
			this.tabPageMesswerte.Name = "tabPageMesswerte";
			this.tabPageMesswerte.Size = new Size(776, 437);
			this.tabPageMesswerte.TabIndex = 2;
			this.tabPageMesswerte.Text = "Messwerte";
			this.tabPageMesswerte.UseVisualStyleBackColor = true;
			// 
			// dataGridViewMesswerte
			// 
			this.dataGridViewMesswerte.AllowUserToAddRows = false;
			this.dataGridViewMesswerte.AllowUserToDeleteRows = false;
			this.dataGridViewMesswerte.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = Color.AliceBlue;
			this.dataGridViewMesswerte.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewMesswerte.BackgroundColor = SystemColors.Window;
			this.dataGridViewMesswerte.BorderStyle = BorderStyle.None;
			this.dataGridViewMesswerte.CellBorderStyle = DataGridViewCellBorderStyle.None;
			this.dataGridViewMesswerte.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.TopCenter;
			dataGridViewCellStyle2.BackColor = SystemColors.Control;
			dataGridViewCellStyle2.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
			this.dataGridViewMesswerte.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewMesswerte.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewMesswerte.Columns.AddRange(new DataGridViewColumn[] {
				this.ColumnSignal,
				this.ColumnAktuell,
				this.ColumnMin,
				this.ColumnMax,
				this.ColumnMittelwert,
				this.ColumnStandardabweichung});
			this.dataGridViewMesswerte.Dock = DockStyle.Fill;
			this.dataGridViewMesswerte.EditMode = DataGridViewEditMode.EditProgrammatically;
			this.dataGridViewMesswerte.Location = new Point(0, 0);
			this.dataGridViewMesswerte.Margin = new Padding(0);
			this.dataGridViewMesswerte.Name = "dataGridViewMesswerte";
			this.dataGridViewMesswerte.ReadOnly = true;
			this.dataGridViewMesswerte.RowHeadersVisible = false;
			this.dataGridViewMesswerte.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewMesswerte.Size = new Size(776, 437);
			this.dataGridViewMesswerte.TabIndex = 1;
			// 
			// ColumnSignal
			// 
			this.ColumnSignal.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			this.ColumnSignal.HeaderText = "Signal";
			this.ColumnSignal.Name = "ColumnSignal";
			this.ColumnSignal.ReadOnly = true;
			this.ColumnSignal.Width = 71;
			// 
			// ColumnAktuell
			// 
			this.ColumnAktuell.HeaderText = "Aktuell";
			this.ColumnAktuell.Name = "ColumnAktuell";
			this.ColumnAktuell.ReadOnly = true;
			// 
			// ColumnMin
			// 
			this.ColumnMin.HeaderText = "Min";
			this.ColumnMin.Name = "ColumnMin";
			this.ColumnMin.ReadOnly = true;
			// 
			// ColumnMax
			// 
			this.ColumnMax.HeaderText = "Max";
			this.ColumnMax.Name = "ColumnMax";
			this.ColumnMax.ReadOnly = true;
			// 
			// ColumnMittelwert
			// 
			this.ColumnMittelwert.HeaderText = "Mittelwert";
			this.ColumnMittelwert.Name = "ColumnMittelwert";
			this.ColumnMittelwert.ReadOnly = true;
			// 
			// ColumnStandardabweichung
			// 
			this.ColumnStandardabweichung.HeaderText = "Sigma";
			this.ColumnStandardabweichung.Name = "ColumnStandardabweichung";
			this.ColumnStandardabweichung.ReadOnly = true;
			// 
			// tabPageTabelle
			// 
			this.tabPageTabelle.Controls.Add(this.dataGridViewTable);
			this.tabPageTabelle.Location = new Point(4, 39);
			this.tabPageTabelle.Margin = new Padding(0);
			this.tabPageTabelle.Name = "tabPageTabelle";
			this.tabPageTabelle.Size = new Size(776, 437);
			this.tabPageTabelle.TabIndex = 0;
			this.tabPageTabelle.Text = "Tabelle";
			this.tabPageTabelle.UseVisualStyleBackColor = true;
			// 
			// dataGridViewTable
			// 
			this.dataGridViewTable.AllowUserToAddRows = false;
			this.dataGridViewTable.AllowUserToDeleteRows = false;
			this.dataGridViewTable.AllowUserToResizeRows = false;
			dataGridViewCellStyle3.BackColor = Color.AliceBlue;
			this.dataGridViewTable.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridViewTable.BackgroundColor = SystemColors.Window;
			this.dataGridViewTable.BorderStyle = BorderStyle.None;
			this.dataGridViewTable.CellBorderStyle = DataGridViewCellBorderStyle.None;
			this.dataGridViewTable.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.TopCenter;
			dataGridViewCellStyle4.BackColor = SystemColors.Control;
			dataGridViewCellStyle4.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
			this.dataGridViewTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
			this.dataGridViewTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewTable.Dock = DockStyle.Fill;
			this.dataGridViewTable.EditMode = DataGridViewEditMode.EditProgrammatically;
			this.dataGridViewTable.Location = new Point(0, 0);
			this.dataGridViewTable.Margin = new Padding(0);
			this.dataGridViewTable.Name = "dataGridViewTable";
			this.dataGridViewTable.ReadOnly = true;
			this.dataGridViewTable.RowHeadersVisible = false;
			this.dataGridViewTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewTable.Size = new Size(776, 437);
			this.dataGridViewTable.TabIndex = 0;
			// 
			// tabPageGrafik
			// 
			this.tabPageGrafik.Controls.Add(this.scottPlot);
			this.tabPageGrafik.Location = new Point(4, 34);
			this.tabPageGrafik.Margin = new Padding(0);
			this.tabPageGrafik.Name = "tabPageGrafik";
			this.tabPageGrafik.Size = new Size(776, 442);
			this.tabPageGrafik.TabIndex = 1;
			this.tabPageGrafik.Text = "Grafik";
			this.tabPageGrafik.UseVisualStyleBackColor = true;
			// 
			// scottPlot
			// 
			this.scottPlot.Dock = DockStyle.Fill;
			this.scottPlot.Location = new Point(0, 0);
			this.scottPlot.Margin = new Padding(0);
			this.scottPlot.Name = "scottPlot";
			this.scottPlot.Size = new Size(776, 442);
			this.scottPlot.TabIndex = 0;
			// 
			// panBreadcrumbs
			// 
			this.panBreadcrumbs.BackColor = SystemColors.Control;
			this.panBreadcrumbs.Controls.Add(this.label1);
			this.panBreadcrumbs.Controls.Add(this.buttonClear);
			this.panBreadcrumbs.Controls.Add(this.buttonStopLog);
			this.panBreadcrumbs.Controls.Add(this.linkLabelLogfile);
			this.panBreadcrumbs.Controls.Add(this.buttonStartLog);
			this.panBreadcrumbs.Dock = DockStyle.Top;
			this.panBreadcrumbs.Location = new Point(0, 0);
			this.panBreadcrumbs.Name = "panBreadcrumbs";
			this.panBreadcrumbs.Size = new Size(784, 40);
			this.panBreadcrumbs.TabIndex = 2;
			// 
			// buttonClear
			// 
			this.buttonClear.Anchor = AnchorStyles.Left;
			this.buttonClear.FlatAppearance.BorderSize = 0;
			this.buttonClear.FlatStyle = FlatStyle.Flat;
			this.buttonClear.ForeColor = SystemColors.InactiveCaptionText;
			this.buttonClear.IsIndependent = true;
			this.buttonClear.Location = new Point(310, 5);
			this.buttonClear.Margin = new Padding(0);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new Size(140, 30);
			this.buttonClear.TabIndex = 12;
			this.buttonClear.Text = "Löschen Logdaten";
			this.buttonClear.UseVisualStyleBackColor = false;
			this.buttonClear.Click += new EventHandler(this.buttonClear_Click);
			// 
			// buttonStopLog
			// 
			this.buttonStopLog.Anchor = AnchorStyles.Left;
			this.buttonStopLog.Enabled = false;
			this.buttonStopLog.FlatAppearance.BorderSize = 0;
			this.buttonStopLog.FlatStyle = FlatStyle.Flat;
			this.buttonStopLog.ForeColor = Color.Red;
			this.buttonStopLog.IsIndependent = false;
			this.buttonStopLog.Location = new Point(160, 5);
			this.buttonStopLog.Margin = new Padding(0);
			this.buttonStopLog.Name = "buttonStopLog";
			this.buttonStopLog.Size = new Size(140, 30);
			this.buttonStopLog.TabIndex = 11;
			this.buttonStopLog.Text = "Stop Log";
			this.buttonStopLog.UseVisualStyleBackColor = false;
			this.buttonStopLog.Click += new EventHandler(this.buttonStopLog_Click);
			// 
			// linkLabelLogfile
			// 
			this.linkLabelLogfile.AutoSize = true;
			this.linkLabelLogfile.Font = new Font("Verdana", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.linkLabelLogfile.LinkColor = Color.Blue;
			this.linkLabelLogfile.Location = new Point(525, 13);
			this.linkLabelLogfile.Name = "linkLabelLogfile";
			this.linkLabelLogfile.Size = new Size(66, 14);
			this.linkLabelLogfile.TabIndex = 10;
			this.linkLabelLogfile.TabStop = true;
			this.linkLabelLogfile.Text = "LinkLabel";
			// 
			// buttonStartLog
			// 
			this.buttonStartLog.Anchor = AnchorStyles.Left;
			this.buttonStartLog.FlatAppearance.BorderSize = 0;
			this.buttonStartLog.FlatStyle = FlatStyle.Flat;
			this.buttonStartLog.ForeColor = Color.Green;
			this.buttonStartLog.IsIndependent = false;
			this.buttonStartLog.Location = new Point(10, 5);
			this.buttonStartLog.Margin = new Padding(0);
			this.buttonStartLog.Name = "buttonStartLog";
			this.buttonStartLog.Size = new Size(140, 30);
			this.buttonStartLog.TabIndex = 7;
			this.buttonStartLog.Text = "Start Log";
			this.buttonStartLog.UseVisualStyleBackColor = false;
			this.buttonStartLog.Click += new EventHandler(this.ButtonStartLog_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Verdana", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new Point(455, 13);
			this.label1.Name = "label1";
			this.label1.Size = new Size(72, 14);
			this.label1.TabIndex = 13;
			this.label1.Text = "Logdaten:";
			// 
			// SignalForm
			// 
			this.AutoScaleDimensions = new SizeF(8F, 16F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.ControlLight;
			this.ClientSize = new Size(1087, 555);
			this.Controls.Add(this.splitContainer1);
			this.Name = "SignalForm";
			this.Text = "SignalForm";
			this.TitleVisible = true;
			this.Controls.SetChildIndex(this.splitContainer1, 0);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.panSignals.ResumeLayout(false);
			this.panTreeMenu.ResumeLayout(false);
			this.panTreeMenu.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPageMesswerte.ResumeLayout(false);
			((ISupportInitialize)(this.dataGridViewMesswerte)).EndInit();
			this.tabPageTabelle.ResumeLayout(false);
			((ISupportInitialize)(this.dataGridViewTable)).EndInit();
			this.tabPageGrafik.ResumeLayout(false);
			this.panBreadcrumbs.ResumeLayout(false);
			this.panBreadcrumbs.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion Designer
    }
}
