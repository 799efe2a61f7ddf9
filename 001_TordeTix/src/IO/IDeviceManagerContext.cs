/*
 * Declares the context of the device manager's state machine. It holds the current state and one
 * instance of each named state (start, searching, connected, file, transmit), along with the known
 * drivers, the chosen driver and device file, and an error report. States work through this
 * interface: they switch CurrentState or call Transition, and they use the On* methods to raise
 * the matching events.
 */
using MiveTra.Events;
using MiveTra.Interfaces;
using MiveTra.Utils;
using System.Collections.Generic;

namespace TordeTix.IO
{
    public interface IDeviceManagerContext
    {
        IDeviceManagerState CurrentState { get; set; }

        IDeviceManagerState DeviceManagerStateTransmit { get; }

        IDeviceManagerState DeviceManagerStateConnected { get; }

        IDeviceManagerState DeviceManagerStateSearching { get; }

        IDeviceManagerState DeviceManagerStateFile { get; }

        IDeviceManagerState DeviceManagerStateStart { get; }

        List<IDeviceDriver> DeviceDrivers { get; }

        IDeviceDriver DeviceDriver { get; set; }

        IDeviceFile DeviceFile { get; set; }

        List<string> ErrorReport { get; }

        Transition CurrentTransition { get; }

        void Transition(Transition transition);


        event System.EventHandler<TransitionEventArgs> StateChanged;

        event System.EventHandler<SampleEventArgs> SamplesAvailable;

        event System.EventHandler<ProgressEventArgs> ProgressChanged;      

        event System.EventHandler<MessageEventArgs> Info;

        event System.EventHandler<MessageEventArgs> Warning;

        event System.EventHandler<MessageEventArgs> Error;

        void ClearDrivers();

        void AddDriver(IDeviceDriver driver);

        void Disconnect();

        IBootloader CreateBootloader(string path, IFirmwareInfo fwRevision);

        /// <summary>
        /// Each On* method is the raising side of the event with the matching name. States can
        /// notify listeners this way, since an event can only be invoked inside the class that
        /// declares it.
        /// </summary>
        void OnProgressChanged(ProgressData progress);

        void OnInfo(string message);

        void OnWarning(string message);

        bool OnError(string message);

        void OnSamplesAvailable(SampleEventArgs sample);

        void OnStateChanged();

        bool CheckConnection(IDeviceDriver driver, IDeviceFile deviceFile);

        bool CheckConnection(IDeviceDriver driver, IFirmwareInfo fwInfo);

        bool CheckConnection();
        
        IDeviceFile CreateDeviceFile(IDeviceDriver driver);

        bool AssignDriverToDeviceFile();

        bool CreateDeviceFileFromDriver();

        string Diagnose();
    }   
}
