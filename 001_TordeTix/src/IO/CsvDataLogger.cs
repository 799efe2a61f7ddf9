/*
 * Records the values of a signal list into one CSV text file per day, driven by a Windows Forms
 * timer whose ticks run on the UI message loop. The logger is a single shared instance; it is
 * created empty and must receive its signals, file name base, path and interval through Init
 * before Start. On each tick it stamps the time and derives the file name from that date. It
 * creates the file with a header if needed, raises SampleRequest so subscribers can refresh signal
 * values, then appends one row.
 */
using MiveTra.Csv;
using MiveTra.Events;
using MiveTra.Interfaces;
using MiveTra.Utils;
using TordeTix.Utils;
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TordeTix.IO
{
    public class CsvDataLogger : IDataLogger, INotifyPropertyChanged
    {
        #region Interface-Implementierungen
        public event PropertyChangedEventHandler PropertyChanged;

        
        #endregion
        #region Privat
        private uint manufacturingNumber;
        /// <summary>
        /// Moved forward to the tick's date whenever a tick falls on a later day than the stored
        /// one.
        /// </summary>
        private DateTime toDay = DateTime.Today;
        private bool isLogging;
        private DateTime currentTimestamp = System.DateTime.Now;
        private string baseLogFilename = "";
        private string logPath="";
        private string fullLogFilename ="";

        /// <summary>
        /// Its Interval backs LogIntervalMilliseconds; it only ticks after Start.
        /// </summary>
        private Timer IntervalTimer = new Timer() { Enabled = false };
        #endregion

        #region Singleton
        private static CsvDataLogger instance;
        private CsvDataLogger(List<Signal> signals
            , string basefilename
            , int logInterval = 1000
            , string logpath = "")
        {
            Init(signals, basefilename, logInterval, logpath, 0);
        }

        /// <summary>
        /// Created on first access with no signals, an empty file name base, 1000 ms and an empty
        /// path; Init must supply real values before logging starts.
        /// </summary>
        public static CsvDataLogger Instance
        {
            get
            {
                return instance != null
                    ? instance
                    : ( instance = new CsvDataLogger( null, "", 1000, ""));
            }
        }
        #endregion
        #region Properties    
        public List<Signal> Signals { get;  set; }
        private CsvFile csvFile { get; set; }
        public bool IsLogging
        {
            get { return isLogging;}
            set
            {
                if (isLogging != value)
                {
                    isLogging = value;
                    OnPropertyChanged(nameof(IsLogging));
                }
            }
        }
        public DateTime CurrentTimestamp
        {
            get { return currentTimestamp; }
            private set
            {
                if (currentTimestamp != value)
                {
                    currentTimestamp = value;
                    OnPropertyChanged(nameof(CurrentTimestamp));
                }
            }
        }
        public string BaseLogFilename
        {
            get { return baseLogFilename; }
            private set
            {
                if (baseLogFilename != value)
                {
                    baseLogFilename = value;
                    OnPropertyChanged(nameof(BaseLogFilename));
                }
            }
        }
        public string LogPath
        {
            get { return logPath; }
            set
            {
                if (logPath != value)
                {
                    logPath = value;
                    OnPropertyChanged(nameof(LogPath));
                }
            }
        }
        public string FullLogFilename
        {
            get { return fullLogFilename; }
            set
            {
                if (fullLogFilename != value)
                {
                    fullLogFilename = value;
                    OnPropertyChanged(nameof(FullLogFilename));
                }
            }
        }
        /// <summary>
        /// Raises PropertyChanged on every assignment, even for an unchanged value; Timer.Interval
        /// rejects values below 1 with ArgumentOutOfRangeException.
        /// </summary>
        public int LogIntervalMilliseconds { 
            get { return IntervalTimer.Interval; } 
            set { IntervalTimer.Interval = value; OnPropertyChanged(nameof(LogIntervalMilliseconds)); }
        }
        
        #endregion

        #region Events
        public event EventHandler<SampleEventArgs> SampleRequest;
        public event EventHandler<EventArgs> SampleOverflow;
        public event EventHandler<EventArgs> LoggingStopped;
        public event EventHandler<EventArgs> LoggingStarted;
        #endregion
        #region public
        /// <summary>
        /// Assigns the backing fields directly, so only LogIntervalMilliseconds raises
        /// PropertyChanged here; the manufacturing number becomes part of every log file name.
        /// </summary>
        public void Init(List<Signal> signals
            , string basefilename
            , int logInterval
            , string logpath
            ,uint manNumber)
        {
            baseLogFilename = basefilename;
            logPath = logpath;
            currentTimestamp = System.DateTime.Now;
            manufacturingNumber = manNumber;
            Signals = signals;           
            LogIntervalMilliseconds = logInterval;
        }

        /// <summary>
        /// For an existing file, a CsvFile is loaded unless the held instance is that file. A missing
        /// file is created at once with the header row.
        /// </summary>
        private void CreateCsvFile()
        {
            if (File.Exists(FullLogFilename))
            {
                if (csvFile?.FileName != FullLogFilename) csvFile = new CsvFile(FullLogFilename);
                else return;
            }
            else
            {
                csvFile = new CsvFile()
                {
                    FileName = FullLogFilename,
                    Header = CreateHeader(),
                };
                csvFile.Save();
            }

        }

        /// <summary>
        /// Start subscribes the tick handler once, however often it is called, and Stopp removes it.
        /// </summary>
        public void Start()
        {

            IntervalTimer.Start();
            IntervalTimer.Tick -= IntervalTimer_Elapsed;
            IntervalTimer.Tick += IntervalTimer_Elapsed;
            IsLogging = true;
            OnStart();
        }
        public void Stopp()
        {
            IntervalTimer.Stop();
            IntervalTimer.Tick -= IntervalTimer_Elapsed;
            IsLogging = false;
            OnStopp();
        }
 
        public DataTable GetDataTable(DateTime start, DateTime end)
        {
            throw new Exception("GetDataTable() ist noch nicht implementiert.");

        }
        /// <summary>
        /// Writes the tick time followed by one cell per signal, in the same order as the header. A
        /// disabled signal gives an empty cell, and null Signals throws, which the tick handler
        /// catches.
        /// </summary>
        private void AppendSamples()
        {
            var row = new CsvRow();
            row.Cells.Add($"{CurrentTimestamp}");
            Signals.ForEach(s => {
                string txt = s.ScalarPar.Enable ? s.ScalarPar.Format() : "";
                   
                row.Cells.Add(txt);
            });
            csvFile.SaveRow(row);
        }
        #endregion
        #region private
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        private void OnSampleRequest()
        {
            SampleRequest?.Invoke(this, new SampleEventArgs(CurrentTimestamp));
        }
        private void OnSampleOverflow()
        {
            SampleOverflow?.Invoke(this, new EventArgs());
        }
        private void OnStopp()
        {
            LoggingStopped?.Invoke(this, new EventArgs());
        }
        private void OnStart()
        {
            LoggingStarted?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Example: base "Test", manufacturing number 42 and the tick date give
        /// "Test_42_yyyyMMdd.txt" inside logPath, so a new file starts each day.
        /// </summary>
        private string CreateLogFileName()
        {
            string datum = CurrentTimestamp.ToString("yyyyMMdd");
            string logFileName = System.IO.Path.Combine(logPath
                , $"{baseLogFilename}_{manufacturingNumber}_{datum}.txt");
            return logFileName;

        }
        /// <summary>
        /// With null Signals the header is an empty row; otherwise it is "Zeitstempel" plus each
        /// signal's header, matching the cells that AppendSamples writes.
        /// </summary>
        private CsvRow CreateHeader()
        {
            var result = new CsvRow();
            if (Signals != null)
            {
                result.Cells.Add("Zeitstempel");
                Signals.ForEach(sig =>
                {
                    result.Cells.Add(sig.ScalarPar.Header);
                });
                
            }
            return result;
        }
        #endregion

        #region Event-Handler
        private void IntervalTimer_Elapsed(object sender, EventArgs e)
        {
            try
            {
                // The timestamp is set first because the file name, the SampleRequest arguments
                // and the row's first cell all use it.
                CurrentTimestamp = System.DateTime.Now;
                if (CurrentTimestamp.Date > toDay) toDay = CurrentTimestamp.Date;
                FullLogFilename = CreateLogFileName();
                CreateCsvFile();
                // Subscribers are invoked synchronously before AppendSamples, so values they
                // update in the handler appear in this tick's row.
                OnSampleRequest();
                AppendSamples();
                
                // Reapplies the current interval and restarts the timer only if it is still
                // enabled.
                IntervalTimer.Interval = LogIntervalMilliseconds;
                if (IntervalTimer.Enabled) IntervalTimer.Start();
                else IntervalTimer.Stop();

            }
            catch (Exception ex)
            {
                // A failure is logged and only LoggingStopped is raised; the timer and IsLogging
                // are left unchanged, so the next tick tries again.
                Log.Warning(ex, $"{nameof(IntervalTimer_Elapsed)}()");
                OnStopp();

            }
        }
        #endregion
    }
}
