/*
 * Holds progress state that data-bound views can observe, plus small EventArgs payloads for the
 * program's events. ProgressData takes Value, Total and Unit as inputs and derives ValuePercent
 * and Verbose from them. Each setter acts only when the value really changes: it updates the
 * derived properties first and then raises its own change notification, so listeners see derived
 * values that already match. The other classes only carry a value from the raiser to the handlers,
 * set once through the constructor.
 */
using MiveTra.Interfaces;
using MiveTra.Net;
using MiveTra.Utils;
using System;

namespace MiveTra.Events
{

    /// <summary>
    /// Change-notifying progress model; the notification mechanism comes from the
    /// PropertyChangedComponent base class.
    /// </summary>
    public class ProgressData : Controls.PropertyChangedComponent
    {

        private int val;
        private int valuePercent;
        private int total;
        private string unit = ""; 
        private string verbose = "";
        private string title = "";

        /// <summary>
        /// Every argument goes through a property setter, so the derived values and notifications
        /// are set up exactly as for any later change.
        /// </summary>
        public ProgressData(int val, int total, string unit)
        {
            Init(val, total, unit);
        }

        /// <summary>
        /// Value is set before Total, so the percent is first computed against the previous Total
        /// and computed again when the Total setter runs. Example: Init(50, 200, "kB") on a cleared
        /// object gives ValuePercent 0 after Value, then 25 after Total, and Verbose "50 / 200 kB"
        /// only after Unit.
        /// </summary>
        public void Init(int val, int total, string unit)
        {
            // Sequence is important -> Limit! If Total < Value (on init) -> Exception ProgressBar -10002
            this.Value = val;
            this.Total = total;
            this.Unit = unit;
        }

        public void Init(ProgressData data)
        {
            Init(data.Value, data.Total, data.Unit);
        }


        /// <summary>
        /// Resetting to zero makes ValuePercent 0 and Verbose empty, because getVerbose needs both
        /// Value and Total above zero. Title is left unchanged.
        /// </summary>
        public void Clear()
        {
            this.Value = 0;
            this.Total = 0;
            this.Unit = "";
        }

        /// <summary>
        /// Increments the Progress of Value by inc
        /// </summary>
        public ProgressData Inc(int inc)
        {
            // Goes through the Value setter, so the percent, Verbose and notifications follow. A
            // negative inc counts down and an inc of 0 changes nothing. Returning this allows
            // chained calls.
            this.Value += inc;
            return this;
        }

        public int Value
        {
            get => val;
            set
            {
                if (val != value)
                {
                    val = value;
                    // Integer division truncates, so 1 of 3 gives 33. A Total of zero or below
                    // gives 0 instead of a division by zero.
                    ValuePercent = Total > 0 ? (100 * value) / Total : 0;
                    Verbose = getVerbose();
                    OnPropertyChanged("Value");
                }
            }
        }

        public int ValuePercent
        {
            get => valuePercent;
            set
            {
                if (valuePercent != value)
                {
                    valuePercent = value;
                    Verbose = getVerbose();
                    OnPropertyChanged("ValuePercent");
                }
            }
        }

        public int Total
        {
            get => total;
            set
            {
                if (total != value)
                {
                    total = value;
                    // Computed here as well, so changing Total alone keeps the percent in step
                    // with the current Value.
                    ValuePercent = total > 0 ? (100 * Value) / total : 0;
                    Verbose = getVerbose();
                    OnPropertyChanged("Total");
                }
            }
        }

        public string Unit
        {
            get => unit;
            set
            {
                if (unit != value)
                {
                    unit = value;
                    Verbose = getVerbose();
                    OnPropertyChanged("Unit");
                }
            }
        }

        /// <summary>
        /// Title is not part of Verbose, so changing it raises only its own notification.
        /// </summary>
        public string Title
        {
            get => title;
            set
            {
                if (title != value)
                {
                    title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public string Verbose
        {
            get => verbose;
            set
            {
                if (verbose != value)
                {
                    verbose = value;
                    OnPropertyChanged("Verbose");
                }
            }
        }

        public override string ToString()
        {
            return getVerbose();
        }

        private string getVerbose()
        {

            // Example: Value 5, Total 10 and Unit "MB" give "5 / 10 MB". An empty Unit leaves a
            // trailing space.
            return (Value > 0 && Total > 0) ? string.Format("{0} / {1} {2}", Value, Total, Unit) : "";
        }

    }

    public class UpdateInfoEventArgs : EventArgs
    {
        public UpdateInfoEventArgs(UpdateInfo updatestate) => UpdateInfo = updatestate;
        public UpdateInfo UpdateInfo { get; }
    }

    public class ProcessEventArgs : EventArgs
    {
        public ProcessEventArgs(string message, ProcessType @event, ProcessState state, int totalSize)
        {
            Message = message;
            ProcessType = @event;
            ProcessState = state;
            TotalSize = totalSize;
        }

        public string Message { get; }
        public ProcessType ProcessType { get; }
        public ProcessState ProcessState { get; }
        public int TotalSize { get; }
    }

    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string message) => Message = message;
        /// <summary>
        /// Settable, unlike Message, so a handler can write an answer that the raiser reads back
        /// after invoking the event.
        /// </summary>
        public bool Response { get; set; }
        public string Message { get; }
    }


    /// <summary>
    /// Holds the ProgressData reference itself, so a handler sees any later changes made to the
    /// same object.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(ProgressData progress) => Progress = progress;

        public ProgressData Progress { get; }
    }

    public class SampleEventArgs : EventArgs
    {
        public SampleEventArgs(DateTime timeStamp) => TimeStamp = timeStamp;
        public DateTime TimeStamp { get; }
        public Signal Signal { get; }
    }

    public class OpenEventArgs : EventArgs
    {
        public OpenEventArgs(String changed)
        {
            Changed = changed;
        }

        public string Changed { get; }
    }

    public class DeviceDriverEventArgs : EventArgs
    {
        public DeviceDriverEventArgs(IDeviceDriver devicedriver) => DeviceDriver = devicedriver;
        public IDeviceDriver DeviceDriver { get; }
    }

    public class EndpointInfoEventArgs : EventArgs
    {
        /// <summary>
        /// Typed as object; UdpDeviceFinder passes an EndPointInfo here.
        /// </summary>
        public EndpointInfoEventArgs(object endpoint) => Endpoint = endpoint;
        public object Endpoint { get; }
    }


    public class DeviceFileEventArgs : EventArgs
    {
        public DeviceFileEventArgs(IDeviceFile devicefile) => DeviceFile = devicefile;
        public IDeviceFile DeviceFile { get; }
    }

    public class ConnectionChangedEventArgs : EventArgs
    {
        public ConnectionChangedEventArgs(bool connected) => Connected = connected;
        public bool Connected { get; }
    }

}
