/*
 * Scans for devices on the interface chosen in the application settings: serial ports,
 * UDP-discovered LAN devices or devices behind a network gateway. Every candidate driver must pass
 * a connection test and a ping before it is added to the context. The driver list is emptied on
 * entry, so only this scan's results count. The next state follows from whether drivers were found
 * and whether a device file is already loaded: connected when a driver and a file can be matched,
 * file when only a file exists, start otherwise.
 */
using MiveTra.Interfaces;
using MiveTra.IO;
using MiveTra.Net;
using MiveTra.Utils;
using TordeTix.Xml;
using System;
using System.Collections.Generic;

namespace TordeTix.IO
{
    class DeviceManagerStateSearching : DeviceManagerStateBase
    {
        private List<string> ErrorReport { get { return Context.ErrorReport; } }
        public DeviceManagerStateSearching(IDeviceManagerContext context) : base(context) { }
        public override void Entry()
        {
            Context.ClearDrivers();
        }
        public override void Search()
        {
            ErrorReport.Clear();
            // The setting is stored as an int and compared with the enum values; any other value
            // throws before any scan runs.
            switch (XmlAppSettings.Instance.CommunicationInterface)
            {
                case (int)CommunicationInterface.Com:
                    ScanSerialDevices();
                    break;
                case (int)CommunicationInterface.Lan:
                    ScanLanDevices();
                    break;
                case (int)CommunicationInterface.Net:
                    ScanGatewayDevices();
                    break;
                default:
                    throw new Exception($"Unbekanntes Kommunikationsinterface in ScanDevices(): '{XmlAppSettings.Instance.CommunicationInterface}'.");
            }
            if (Context.DeviceDrivers.Count > 0)  // ok
            {
                if (Context.DeviceFile != null)  // Firmware Update active
                {
                    // With a file loaded, a found driver is first matched to that file. Failing
                    // that, the context tries to build a file from a driver instead, and if both
                    // fail the state falls back to file mode.
                    if (Context.AssignDriverToDeviceFile())
                    {
                        // Found the right device for deviceFile
                        Context.Transition(new Transition(this, Context.DeviceManagerStateConnected));
                        Context.OnStateChanged();
                    }
                    else
                    {
                        if (Context.CreateDeviceFileFromDriver())
                        {
                            // Found the right device for deviceFile
                            Context.Transition(new Transition(this, Context.DeviceManagerStateConnected));
                            Context.OnStateChanged();
                        }
                        else
                        {
                            // Found no device driver with a template file
                            Context.Transition(new Transition(this, Context.DeviceManagerStateFile));
                            Context.OnStateChanged();
                        }
                    }
                }
                else // open file from template library
                {
                    if (Context.CreateDeviceFileFromDriver())
                    {
                        Context.Transition(new Transition(this, Context.DeviceManagerStateConnected));
                        Context.OnStateChanged();
                    }
                    else
                    {
                        Context.Transition(new Transition(this, Context.DeviceManagerStateStart));
                        Context.OnStateChanged();
                    }
                }
            }
            else // no device found, restore state or change to default state DeviceManagerStateStart
            {  
                // When no driver answered, a loaded file keeps the tool in file mode; otherwise it
                // returns to start.
                if (Context.DeviceFile != null)
                {
                    Context.Transition(new Transition(this, Context.DeviceManagerStateFile));
                    Context.OnStateChanged();
                }
                else
                {
                    Context.Transition(new Transition(this, Context.DeviceManagerStateStart));
                    Context.OnStateChanged();
                }
            }
        }
        /// <summary>
        /// Every serial setting from the header file is tried on every port, so one port can yield
        /// several drivers.
        /// </summary>
        private void ScanSerialDevices()
        {
            IDeviceDriver device = null;
            PortManager.RescanPorts(); // Test available serial ports
            if (PortManager.Ports.Count > 0)
            {
                foreach (var port in PortManager.Ports)
                {
                    foreach (var serialsetting in XmlHeaderFile.Instance.SerialSettingList)
                    {
                        // Settings whose protocol is Udp are tried on serial ports only when
                        // ComPortUseAd232 is enabled.
                        if (serialsetting.Protocol != CommunicationProtocol.Udp || XmlAppSettings.Instance.ComPortUseAd232)
                        {
                            device = DeviceManager.CreateModbusSerialDriver(port.PortName, serialsetting);
                            if (device != null && device.TestConnection())
                            {
                                if (device.Ping())
                                {
                                    Context.AddDriver(device);
                                }
                                else
                                {
                                    // A driver that connected but missed the ping is closed before
                                    // the next setting tries the same port.
                                    device.Close();
                                    device = null;
                                }
                            }
                        }
                    }
                    // Unless ScanAllPorts is set, a driver found so far ends the port loop here.
                    if (Context.DeviceDrivers.Count > 0 && !XmlAppSettings.Instance.ScanAllPorts)
                    {
                        break;  // We have enough
                    }
                }
            }
            else
                Context.OnWarning("Es sind keine seriellen Ports verfügbar !");
        }
        /// <summary>
        /// Unlike the gateway scan, failures go into the error report: the driver text when the
        /// ping fails, or its connection info when the connection test fails.
        /// </summary>
        private void ScanLanDevices()
        {
            List<EndPointInfo> endpoints = UdpDeviceFinder.GetAdDeviceEndpoints();
            ErrorReport.Clear();
            foreach (var endpoint in endpoints)
            {
                IDeviceDriver device = DeviceManager.CreateModbusIpDriver(endpoint);
                if (device != null)
                {
                    if (device.TestConnection())
                    {
                        if (device.Ping())
                        {
                            Context.AddDriver(device);
                        }
                        else
                        {
                            ErrorReport.Add(device.ToString());
                        }
                    }
                    else
                    {
                        ErrorReport.Add(device.ConnectionInfo);
                    }
                }
            }
        }
        private void ScanGatewayDevices()
        {
            List<EndPointInfo> endpoints = UdpDeviceFinder.GetNetGatewayEndpoints();
            foreach (var endpoint in endpoints)
            {
                IDeviceDriver device = DeviceManager.CreateModbusIpDriver(endpoint);
                // Short-circuiting means a driver is pinged only after its connection test passes;
                // failing endpoints are dropped without a report entry.
                if (device != null && device.TestConnection() && device.Ping())
                {
                    Context.AddDriver(device);
                }
            }
        }
    }
}
