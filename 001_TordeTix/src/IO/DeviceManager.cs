/*
 * Holds the application's single device manager: the list of found drivers, the selected driver
 * and device file, and a state machine whose current state receives search, open, transmit and
 * disconnect requests. States call back into it through IDeviceManagerContext to change state, add
 * drivers and raise the events the UI observes. A driver is matched by looking up its firmware id
 * to get a description file and then checking the connection against that file. CreateBootloader
 * wraps the selected driver for a firmware update and forwards its progress and messages. Diagnose
 * gathers port, network and update state into one text report.
 */
using MiveTra.Controls;
using MiveTra.Events;
using MiveTra.Interfaces;
using MiveTra.IO;
using MiveTra.Net;
using MiveTra.Utils;
using TordeTix.Xml;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Xml;

namespace TordeTix.IO
{
    /// <summary>
    /// Verwaltung von Geräten im System und den XML-Dateien
    /// mit informationen über den Flashaufbau
    /// </summary>
    public class DeviceManager : PropertyChangedComponent, IDeviceManagerContext
    {
        #region Fields

        /// <summary>
        /// Filled on first read of Instance; the constructor is private, so Instance is the only
        /// way to get a manager.
        /// </summary>
        private static DeviceManager instance = null;
        private IDeviceFile deviceFile;
        private IDeviceDriver deviceDriver;

        /// <summary>
        /// The same list that DeviceDrivers returns; drivers are kept in the order AddDriver
        /// received them, and each one enters the list closed.
        /// </summary>
        public List<IDeviceDriver> deviceDrivers = new List<IDeviceDriver>();

        #endregion Fields

        #region Properties

        /// <summary>
        /// Zugriff auf den Singleton des DeviceManagers.
        /// </summary>
        public static DeviceManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new DeviceManager();
                return instance;
            }
        }

        /// <summary>
        /// Zustandserveraltung und Wechsel.
        /// https://refactoring.guru/design-patterns/state
        /// </summary>
        public event EventHandler<TransitionEventArgs> StateChanged;
        /// <summary>
        /// Reports CurrentTransition, so it reflects the last completed Transition; Transition
        /// itself does not raise this event.
        /// </summary>
        public void OnStateChanged()
        {
            StateChanged?.Invoke(this, new TransitionEventArgs(CurrentTransition));
        }

        public event EventHandler<SampleEventArgs> SamplesAvailable;
        public void OnSamplesAvailable(SampleEventArgs sample)
        {
            // The sample, driver-found, info, warning and error events pass null as sender, while
            // StateChanged and ProgressChanged pass this manager.
            SamplesAvailable?.Invoke(null, sample);
        }

        public event EventHandler<DeviceDriverEventArgs> DeviceDriverFound;
        private void OnDeviceDriverFound(IDeviceDriver driver)
        {
            DeviceDriverFound?.Invoke(null, new DeviceDriverEventArgs(driver));
        }

        public event EventHandler<MessageEventArgs> Info;
        public void OnInfo(string message)
        {
            Info?.Invoke(null, new MessageEventArgs(message));
        }

        public event EventHandler<MessageEventArgs> Warning;
        public void OnWarning(string message)
        {
            Warning?.Invoke(null, new MessageEventArgs(message));
        }

        public event EventHandler<MessageEventArgs> Error;
        /// <summary>
        /// All handlers share one args object, so with several subscribers the last one to set
        /// Response decides the result; with no subscriber the result is false.
        /// </summary>
        public bool OnError(string message)
        {
            if (Error != null)
            {
                MessageEventArgs args = new MessageEventArgs(message);
                Error(null, args);
                return args.Response;
            }
            return false;
        }

        /// <summary>
        /// Der aktuelle Status des DeviceManagers.
        /// </summary>
        public IDeviceManagerState CurrentState { get; set; }
        public IDeviceManagerState DeviceManagerStateTransmit { get; }
        public IDeviceManagerState DeviceManagerStateConnected { get; }
        public IDeviceManagerState DeviceManagerStateSearching { get; }
        public IDeviceManagerState DeviceManagerStateFile { get; }
        public IDeviceManagerState DeviceManagerStateStart { get; }

        /// <summary>
        /// Liste der gefundenen Treiber
        /// </summary>
        public List<IDeviceDriver> DeviceDrivers => deviceDrivers;

        /// <summary>
        /// DeviceFile für Geräte-Darstellung.
        /// </summary>
        public IDeviceFile DeviceFile
        {
            get => deviceFile;
            set
            {
                // Reference comparison: assigning the same object again raises no PropertyChanged.
                if (deviceFile != value)
                {
                    deviceFile = value;
                    OnPropertyChanged(nameof(DeviceFile));
                }
            }
        }

        /// <summary>
        /// DeviceDriver
        /// </summary>
        public IDeviceDriver DeviceDriver
        {
            get => deviceDriver;
            set
            {
                if (deviceDriver != value)
                {
                    deviceDriver = value;
                    OnPropertyChanged(nameof(DeviceDriver));
                }
            }
        }

        /// <summary>
        /// Diagnostikreport
        /// </summary>
        public List<string> ErrorReport { get; }

        /// <summary>
        /// Der Transfer den der DeviceManager mit CurrentState durchgeführt hat.
        /// </summary>
        public Transition CurrentTransition { get; private set; }
        #endregion Properties

        #region ctor

        /// <summary>
        /// Ctor. Interner Ctor wegen Singleton-Implementierung.
        /// </summary>
        private DeviceManager()
        {
            // Each state gets this manager as its context, and the manager starts in the Start
            // state.
            DeviceManagerStateStart = new DeviceManagerStateStart(this);
            DeviceManagerStateFile = new DeviceManagerStateFile(this);
            DeviceManagerStateTransmit = new DeviceManagerStateTransmit(this);
            DeviceManagerStateConnected = new DeviceManagerStateConnected(this);
            DeviceManagerStateSearching = new DeviceManagerStateSearching(this);
            CurrentState = DeviceManagerStateStart;
            ErrorReport = new List<string>();
        }

        /// <summary>
        /// Wechselt in den Zustand transition.to
        /// Führt exit und entry des aktuellen Zustand durch.
        /// </summary>
        /// <param name="transition"></param>
        public void Transition(Transition transition)
        {
            // Order matters: the old state's Exit runs before CurrentState changes, and the new
            // state's Entry runs before CurrentTransition is set, so during Entry
            // CurrentTransition still names the previous transition. transition.To must not be
            // null, or Entry throws.
            CurrentState?.Exit();
            CurrentState = transition.To;
            CurrentState.Entry();
            CurrentTransition = transition;
        }

        #endregion ctor

        #region Öffnen der Geräteinfos

        /// <summary>
        /// Öffnet die XMl-Datei aus dem Dateisystem.
        /// </summary>
        /// <param name="path"></param>
        public void OpenFileFromFilesystem(string path)
        {
            // Like the other public actions, this only forwards to the current state; a state that
            // doesn't override the call ignores it.
            CurrentState.OpenFile(path);
        }

        /// <summary>
        /// Öffnet ein Device anhand einer Vorlage.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="variant_str"></param>
        public void OpenFileFromTemplate(String path, string variant_str)
        {
            CurrentState.OpenTemplate(path, variant_str);
        }

        /// <summary>
        /// Generiert die in DeviceDriver gefundene Datendatei.
        /// </summary>
        public void OpenFileFromDriver(IDeviceDriver driver)
        {
            CurrentState.OpenFile(driver);
        }
        #endregion Öffnen der Geräteinfos

        #region DeviceDriver

        /// <summary>
        /// Löscht die Treiberliste
        /// </summary>
        public void ClearDrivers()
        {
            // Each driver is closed before the list is emptied, and clearing DeviceDriver raises
            // PropertyChanged if a driver was selected.
            deviceDrivers.ForEach(x => x.Close());
            deviceDrivers.Clear();
            DeviceDriver = null;
        }

        /// <summary>
        /// Hinzufügung eines Treibers
        /// </summary>
        /// <param name="driver"></param>
        public void AddDriver(IDeviceDriver driver)
        {
            if (driver == null)
                return;

            // Contains uses Equals, so a driver already listed is not added twice and raises no
            // second DeviceDriverFound.
            if (deviceDrivers.Contains(driver))
                return;
            driver.Close();

            deviceDrivers.Add(driver);
            OnDeviceDriverFound(driver);
        }

        /// <summary>
        /// Starten einer Transmission.
        /// </summary>
        /// <param name="request"></param>
        public void StartTransmit(TransmitRequest request, string fileName = "")
        {
            CurrentState.StartTransmit(request, fileName);
        }

        /// <summary>
        /// Abbruch einer laufenden Transmission.
        /// </summary>
        public void StopTransmit()
        {
            CurrentState.StopTransmit();
        }

        /// <summary>
        /// Suche auf der Schnittstelle nach verbundenen Geräten.
        /// </summary>
        public void Search()
        {
            CurrentState.Search();
        }

        public event EventHandler<ProgressEventArgs> ProgressChanged;
        public void OnProgressChanged(ProgressData progress)
        {
            ProgressChanged?.Invoke(this, new ProgressEventArgs(progress));
        }
        #endregion DeviceDriver

        #region FileInfo vs. DeviceDriver

        /// <summary>
        /// Testen, ob die selektierte Resource auf dem Device anwendbar ist.
        /// </summary>
        /// <param name="driver"></param>
        /// <param name="deviceFile"></param>
        /// <returns></returns>
        public bool CheckConnection(IDeviceDriver driver, IDeviceFile deviceFile)
        {
            // Both steps must pass: the port or socket has to answer TestConnection, and then Find
            // has to match the file's firmware id.
            if (driver.TestConnection())
            {
                if (driver.Find(deviceFile.Device.FwId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Testen, ob die selektierte Resource auf dem Device anwendbar ist.
        /// </summary>
        /// <param name="driver"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool CheckConnection(IDeviceDriver driver, IFirmwareInfo info)
        {
            if (driver.TestConnection())
            {
                if (driver.Find(info.FwId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Testen, ob die selektierte Resource auf dem Device anwendbar ist.
        /// </summary>
        /// <returns></returns>
        public bool CheckConnection()
        {
            // Uses the current selection; with DeviceDriver or DeviceFile null this throws instead
            // of returning false.
            return CheckConnection(DeviceDriver, DeviceFile);
        }

        /// <summary>
        /// Liest die Informationsdatei für das Device des DeviceDrivers aus den XML-Daten.
        /// Wenn die Check-Funktion true zurückgibt, gilt die Anwendung als kompatibel.
        /// </summary>
        /// <param name="driver"></param>
        /// <returns></returns>
        public IDeviceFile CreateDeviceFile(IDeviceDriver driver)
        {
            string xml = "";
            try
            {
                // The driver's SlaveId is used as the firmware id to look up the device in the
                // header file. An unknown id ends in the general catch, which reports through
                // OnError, and null is returned.
                IDevice d = XmlHeaderFile.Instance.GetDeviceByFwId(driver.SlaveId);
                xml = XmlHeaderFile.Instance.GetFullDeviceFilename(d?.FileId);
                XmlDeviceFile info = new XmlDeviceFile(xml, d.Id);
                if (CheckConnection(driver, info))
                {
                    return info;
                }
            }
            catch (Microsoft.ClearScript.ScriptEngineException ex)
            {
                // A script error is reported with the file path and the engine's error details.
                OnError(xml + "\n" + ex.ErrorDetails);
            }
            catch (Exception ex)
            {
                OnError(ex.Message);
            }
            // null means no matching, loadable or compatible file was found.
            return null;
        }
        /// <summary>
        /// Gibt die VariantId der Xml-Datei heraus.
        /// </summary>
        /// <param name="xmlfile"></param>
        /// <returns></returns>
        public static string GetVariantIdFromXmlFile(String xmlfile)
        {
            XmlDocument xd = new XmlDocument();
            xd.Load(xmlfile);
            // Returns the id attribute of the variant subnode under the root element.
            return XmlUtils.GetAttributeFromSubnode(xd.DocumentElement, "variant", "id");
        }

        #endregion FileInfo vs. DeviceDriver

        #region DeviceDrivers

        /// <summary>
        /// Erzeugt einen Geräteservice-Treiber für das
        /// Modbus-Protokoll nach Parameterübergabe
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="serialSetting"></param>
        /// <returns></returns>
        public static IDeviceDriverSerial CreateModbusSerialDriver(String portName, ISerialSettings serialSetting)
        {
            IDeviceDriverSerial driver = null;
            AdSerialPort port = new AdSerialPort(portName, serialSetting);

            // Modbus gets an RTU driver with the slave address from the app settings, AD232 gets
            // its own driver with no slave address set here, and any other protocol returns null.
            switch (serialSetting.Protocol)
            {
                case CommunicationProtocol.AdModbus:
                    driver = new DeviceDriverModbusRtu(port);
                    driver.SlaveAddress = XmlAppSettings.Instance.SlaveAddress;
                    break;
                case CommunicationProtocol.AD232:
                    driver = new DeviceDriverAd232(port);
                    break;
                default:
                    break;
            }
            return driver;
        }

        /// <summary>
        /// Erzeugt einen Geräteservice-Treiber für das
        /// Modbus-IpProtokoll nach Parameterübergabe
        /// </summary>
        /// <param name="endPointInfo"></param>
        /// <returns></returns>
        public static IDeviceDriver CreateModbusIpDriver(EndPointInfo endPointInfo)
        {
            // The standard Modbus TCP port; the driver writes it into the endpoint.
            IDeviceDriver driver = new DeviceDriverModbusTcp(endPointInfo, EndPointInfo.ModbusTcpPort);
            driver.SlaveAddress = XmlAppSettings.Instance.SlaveAddress;
            return driver;
        }

        #endregion DeviceDrivers

        #region Bootloader

        /// <summary>
        /// Erzeugt einen Bootloader für dieses Gerät und reicht
        /// Fortschritt, Meldungen und Fehler bei Transfers an die Observer.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fwRevision"></param>
        public IBootloader CreateBootloader(string path, IFirmwareInfo fwRevision)
        {
            IBootloader bl;
            int flash = fwRevision.FlashSize;
            int page = fwRevision.PageSize;

            // Type-pattern switch: the bootloader kind depends on the selected driver's class and
            // on the BootloaderType text, and unknown combinations throw.
            switch (DeviceDriver)
            {
                case DeviceDriverModbusRtu driver:
                    switch (fwRevision.BootloaderType)
                    {
                        // adboot and xboot get flash and page size from the firmware info, while
                        // samba takes only the path and the driver.
                        case "adboot":
                            bl = new BootloaderAd232(path, flash, page, driver);
                            break;
                        case "xboot":
                            bl = new BootloaderAvr109(path, flash, page, driver);
                            break;
                        case "samba":
                            bl = new BootloaderSamba(path, driver);
                            break;
                        default:
                            throw new Exception($"Kann Bootloader '{fwRevision.BootloaderType}' nicht erzeugen.");
                    }
                    break;
                // The AD232 driver accepts only adboot; any other type throws.
                case DeviceDriverAd232 driver:
                    if (fwRevision.BootloaderType == "adboot")
                        bl = new BootloaderAd232(path, flash, page, driver);
                    else
                        throw new Exception($"Bootloader '{fwRevision.BootloaderType}' für den BaseDeviceDriver '{driver}' nicht vorgesehen.");
                    bl = new BootloaderAd232(path, flash, page, driver);
                    break;
                default:
                    throw new Exception($"BaseDeviceDriver '{DeviceDriver}' unbekannt.");
            }

            // The bootloader's events are passed on through the manager's own events; the Response
            // from OnError is not given back to the bootloader.
            bl.ProgressChanged += (s, e) => OnProgressChanged(e.Progress);
            bl.Info += (s, e) => OnInfo(e.Message);
            bl.Warning += (s, e) => OnWarning(e.Message);
            bl.Error += (s, e) => OnError(e.Message);

            return bl;
        }

        #endregion Bootloader

        #region Diagnostics_and_Debugging
        /// <summary>
        /// Systemtest
        /// </summary>
        /// <returns></returns>
        public bool AssignDriverToDeviceFile()
        {
            // Picks the first driver, in adding order, that passes CheckConnection against the
            // current DeviceFile; DeviceFile must be set.
            foreach (IDeviceDriver driver in DeviceDrivers)
            {
                if (CheckConnection(driver, DeviceFile))
                {
                    DeviceDriver = driver;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Überprüft mit allen Treibern die Zuordnung der DeviceFiles.
        /// </summary>
        /// <returns></returns>
        public bool CreateDeviceFileFromDriver()
        {
            // Tries each driver in order; each failed attempt may raise Error through
            // CreateDeviceFile, and the first success sets both DeviceDriver and DeviceFile.
            foreach (IDeviceDriver driver in DeviceDrivers)
            {
                IDeviceFile info = CreateDeviceFile(driver);
                if (info != null)
                {
                    DeviceDriver = driver;
                    DeviceFile = info;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Diagnostic aller Systemteile.
        /// </summary>
        /// <returns></returns>
        public string Diagnose()
        {
            List<String> res = new List<string>();
            bool networkAvailable = NetworkInterface.GetIsNetworkAvailable();

            // Ports are rescanned first so the count and the list are current.
            PortManager.RescanPorts();
            res.Add($"Serielle Schnittstellen ({PortManager.Ports.Count})");
            // The port names form one entry with line breaks inside it.
            res.Add(String.Join("\n", PortManager.Ports));

            res.Add("");
            res.Add($"LAN");
            res.Add("Netzwerk verfügbar: " + (networkAvailable ? "ja" : "nein"));
            if (networkAvailable)
            {
                List<NetworkInterface> adapters = new List<NetworkInterface>();
                foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Keeps only adapters that are up, are not loopback or tunnel, have a
                    // non-negative speed and have no "virtual" in name or description.
                    if (n.OperationalStatus == OperationalStatus.Up &&
                        n.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                        n.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
                        n.Speed >= 0 &&
                        n.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0 &&
                        n.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0 &&
                        !n.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase)
                        )
                        adapters.Add(n);
                }
                adapters.ForEach(ni =>
                {
                    // Speed is in bits per second, so 1000000000 prints 1Gb/s and 100000000 prints
                    // 0.1Gb/s.
                    res.Add($"{ni.Name}['{ni.Description}', Status:'{ni.OperationalStatus}', Speed:'{ni.Speed / 1000000000.0}Gb/s', Type:'{ni.NetworkInterfaceType}']");
                });

                // The internet check runs only when a network is available.
                res.Add("Zugriff auf Internet: " + (NetUtils.Instance.InternetAvailable ? "ja" : "nein"));
            }

            res.Add("");
            res.Add($"Updatestatus Gerätedateien");
            res.Add(Updater.Instance.GetUpdateReport(", "));

            // The empty entries become blank lines that separate the sections.
            return String.Join("\n", res);
        }

        #endregion Diagnostics_and_Debugging

        /// <summary>
        /// Trennt eine aktive Verbindung zum Device.
        /// </summary>
        public void Disconnect()
        {
            // Forwarded to the current state like the other actions; a state without its own
            // Disconnect does nothing.
            CurrentState.Disconnect();
        }
    }
}
