/*
 * Queries FTDI USB-serial adapters through the D2XX driver to map COM port names to adapter
 * details. All members share one static FTDI handle and one status field. They open each adapter
 * in turn, ask for its COM port and close it again, so calls from several threads at once would
 * interfere. Ports are matched by exact comparison of the COM name.
 */
using FTD2XX_NET;
using System;
using System.Collections.Generic;

namespace TordeTix.IO
{
    public static class Ftdi
    {
        private static FTDI ftdi = new FTDI();
        /// <summary>
        /// Overwritten by every driver call.
        /// </summary>
        private static FTDI.FT_STATUS status;
        /// <summary>
        /// Determines the number of Ftdi devices connected to the system
        /// </summary>
        public static uint NumberOfDevices
        {
            // The driver is asked on every read, so two reads can differ if adapters are plugged
            // in between.
            get 
            {
                uint numdevs = 0;
                status = ftdi.GetNumberOfDevices(ref numdevs);
                return numdevs; 
            }
        }
        /// <summary>
        /// Builds a list of Ftdi devices connected to the system
        /// </summary>
        public static FTDI.FT_DEVICE_INFO_NODE[] GetDeviceList()
        {
            // Determine the number of FTDI devices connected to the machine
            // Allocate storage for device info list
            FTDI.FT_DEVICE_INFO_NODE[] devicelist = new FTDI.FT_DEVICE_INFO_NODE[NumberOfDevices];
            // Populate our device list
            status = ftdi.GetDeviceList(devicelist);
            // Returns null rather than a partial list when the driver call fails.
            if (status == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                return devicelist;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Opens each listed adapter by serial number and compares its COM port with portname. On a
        /// match, the serial, description, type and ID go into a new node; null is returned when no
        /// adapter owns the port.
        /// </summary>
        public static FTDI.FT_DEVICE_INFO_NODE GetDeviceInfoNode(string portname)
        {
            FTDI.FT_DEVICE_INFO_NODE info = null;
            string comport = "";
            // Determine the number of FTDI devices connected to the machine
            // Allocate storage for device info list
            FTDI.FT_DEVICE_INFO_NODE[] devicelist = new FTDI.FT_DEVICE_INFO_NODE[NumberOfDevices];
            // Populate our device list
            status = ftdi.GetDeviceList(devicelist);
            if (status != FTDI.FT_STATUS.FT_OK) return info;
            // Closed first so the loop starts from a closed shared handle.
            if (ftdi.IsOpen) ftdi.Close();
            for (uint i=0; i< devicelist.Length; i++)
            {
                status = ftdi.OpenBySerialNumber(devicelist[i].SerialNumber);
                if (status != FTDI.FT_STATUS.FT_OK)
                {
                    status = ftdi.Close();
                    continue;
                }
                // Find the right port
                status = ftdi.GetCOMPort(out comport);
                if (comport == portname)
                {
                    // Found the right port
                    info = new FTDI.FT_DEVICE_INFO_NODE();
                    // Read device specific info
                    status = ftdi.GetSerialNumber(out info.SerialNumber);
                    status = ftdi.GetDescription(out info.Description);
                    status = ftdi.GetDeviceType(ref info.Type);
                    status = ftdi.GetDeviceID(ref info.ID);
                    break;
                }
            }
            status = ftdi.Close();
            return info;
        }
        /// <summary>
        /// Same check as IsFtdiPort, but adapters are opened by index and the details are read from
        /// the open device; info stays empty when nothing matches.
        /// </summary>
        public static bool _IsFtdiPort(string portname, ref string info)
        {
            info = "";
            for(uint i=0; i< NumberOfDevices; i++)
            {
                status = ftdi.Close();
                status = ftdi.OpenByIndex(i);
                if (status == FTDI.FT_STATUS.FT_OK)
                {
                    string comport;
                    status = ftdi.GetCOMPort(out comport);
                    if (comport == portname)
                    {
                        string serial, desc;
                        uint id = 0;
                        FTDI.FT_DEVICE type = FTDI.FT_DEVICE.FT_DEVICE_UNKNOWN;
                        status = ftdi.GetDeviceID(ref id);
                        status = ftdi.GetSerialNumber(out serial);
                        status = ftdi.GetDescription(out desc);
                        status = ftdi.GetDeviceType(ref type);
                        info = $"FTDI[Desc='{desc}', ID='{id}', SerNr='{serial}', Type='{type}']";
                        status = ftdi.Close();
                        return true;
                    }
                }
                status = ftdi.Close();
            }
            return false;
        }
        /// <summary>
        /// The details come from the device list; each adapter is opened by location id only to
        /// read its COM port, and info is set only for the matching one.
        /// </summary>
        public static bool IsFtdiPort(string portname, ref string info)
        {
            info = ""; // maybe not the right port
            string comport = "";
            bool   found   = false;
            var    devlist = GetDeviceList() ?? new FTDI.FT_DEVICE_INFO_NODE[0];
            // Find the right port
            foreach (var item in devlist)
            {
                if (ftdi.IsOpen) status = ftdi.Close();
                status = ftdi.OpenByLocation(item.LocId);
                status = ftdi.GetCOMPort(out comport);
                if (comport.Equals(portname))
                {
                    info  = $"FTDI[Desc:'{item.Description}', LocalID:'{item.LocId}', ID:'{item.ID}', SerNr:'{item.SerialNumber}', Type:'{item.Type}']";
                    found = true;
                    break;
                }
            }
            status = ftdi.Close();
            return found;
        }
        /// <summary>
        /// Collects the COM names of all adapters that open and report a port; adapters failing
        /// either step are left out.
        /// </summary>
        public static string[] GetFtdiPortNames()
        {
            uint numdevs       = NumberOfDevices;
            var  comportnameList = new List<string>();
            for (uint i = 0; i < numdevs; i++)
            {
                status = ftdi.Close();
                status = ftdi.OpenByIndex(i);
                if (status == FTDI.FT_STATUS.FT_OK)
                {
                    string comport;
                    status = ftdi.GetCOMPort(out comport);
                    if (status == FTDI.FT_STATUS.FT_OK)
                    {
                        comportnameList.Add(comport);
                    }
                }
                status = ftdi.Close();
            }
            return comportnameList.ToArray();
        }
        /// <summary>
        /// Example: for a port no adapter owns, the node is null, every placeholder gets null, and
        /// the result shows all five fields as empty quotes.
        /// </summary>
        public static string GetExtendedPortInfo(string portname)
        {
            var info = GetDeviceInfoNode(portname);
            string str = "FTDI[Desc:'{0}', LocalID:'{1}', ID:'{2}', SerNr:'{3}', Type:'{4}']";
            object[] obj = {info?.Description,
                            info?.LocId,
                            info?.ID,
                            info?.SerialNumber,
                            info?.Type};
            return String.Format(str, obj);
        }
    }
}
