/*
 * Loads the device catalogue once from the header file and answers lookups on it. The private
 * constructor reads, in order, the OEM data, serial settings, device file references and device
 * entries. Only then does it build the device groups, which are built against the finished device
 * list. All lookups are linear searches over these lists, and file names are resolved under
 * ProgramDataPath.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using MiveTra.Interfaces;
using TordeTix.IO;

namespace TordeTix.Xml {
    public class XmlHeaderFile: IHeaderFile
    {
        private XmlDocument xDoc;
        private static XmlHeaderFile instance;

        /// <summary>
        /// Replaced in the constructor by the list built from the file-list entries.
        /// </summary>
        public List<IDeviceFileRef> DeviceFileRefList { get; } = new List<IDeviceFileRef>();
        public List<IDevice> DeviceList { get; } = new List<IDevice>();
        public List<IDeviceGroup> DeviceTree { get; } = new List<IDeviceGroup>();

        private XmlHeaderFile() {
            xDoc = new XmlDocument();
            xDoc.Load(PathSettings.HeaderFilename);
            Oem = new XmlOem(xDoc.SelectSingleNode("header/oem"));
            SerialSettingList = CreateSerialSettings ();
            DeviceFileRefList = CreateDeviceFileInfos(xDoc.SelectNodes("//filelist/file"));
            CreateDeviceList(xDoc.SelectNodes("//header/devicelist/device"));
            // Must run after CreateDeviceList, because each group receives the complete device
            // list.
            CreateDeviceTree(xDoc.SelectNodes("//header/devicegroup"), DeviceTree);
        }


        private void CreateDeviceList(XmlNodeList xmlNodeList) {
            foreach (XmlNode n in xmlNodeList) {
                XmlDevice device = new XmlDevice();
                device.Init(n);
                DeviceList.Add(device);
            }
        }

        private IDevice SearchDevice { get; set; }

        public static XmlHeaderFile Instance {
            get {
                // The first access loads the header file; a load error propagates from here to the
                // caller.
                return instance ?? (instance = new XmlHeaderFile());
            }
        }

        public IOem Oem { get; }
        public List<ISerialSettings> SerialSettingList { get; }
        

        public IDevice GetDeviceById (string device_id) {
            // Returns null when no device has this id.
            return this.DeviceList.Find((device) => { return device.Id == device_id;  });
        }

        public IDevice GetDeviceByFwId(string fwid) {
            IDevice res = null;
            // Matches by substring, so a firmware id "XY-12" matches a device listing "XY". The
            // loop does not stop, so the last matching device in the list wins, and null means
            // none matched.
            DeviceList.ForEach(device =>
            {
                foreach (var id in device.FwId) {
                    if (fwid.Contains(id) == true) {
                        res = device;
                    }
                }
            });

            return res;
        }

        public List<IDevice> GetDevicesByFileId(string fileid) {
            return DeviceList.FindAll((device) => device.FileId == fileid);
        }

        
        public string GetFullDeviceFilename (string file_id) {
            var info = DeviceFileRefList.Find((file) => { return file.Id == file_id; });

            if (info == null) {
                // An unknown file id is reported as a missing file, with the id as the file name.
                throw new System.IO.FileNotFoundException("File-ID nicht gefunden", file_id);
            }

            return System.IO.Path.Combine(PathSettings.ProgramDataPath, info.Filename);
        }
        
        public string FindDeviceFileNameByVariantId (string device_id) {
            // An unknown variant id leaves device null, so the next line throws a
            // NullReferenceException.
            var device = DeviceList.Find((dev) => dev.Id == device_id);
            return GetFullDeviceFilename(device.FileId);
        }

        public IDeviceFileRef GetDeviceFileInfo(string devicefilename) {
            // Compares the bare file name from the header, not the full path; returns null when
            // absent.
            return DeviceFileRefList.Find((info) => info.Filename == devicefilename);
        }


        //-----------------------------------------------------------------------
        // XML into objects
        //-----------------------------------------------------------------------
        private List<ISerialSettings> CreateSerialSettings () {
            var @return = new List<ISerialSettings>();
            foreach (XmlNode n in xDoc.SelectNodes("//serialsettings/serialsetting")) {
                var serial = new XmlSerialSettings(n);
                @return.Add(serial);
            }
            return @return;
        }

        private List<IDeviceFileRef> CreateDeviceFileInfos (XmlNodeList xlist) {
            var @return = new List<IDeviceFileRef>();
            foreach (XmlNode n in xlist) {
                var finfo = new XmlDeviceFileInfo(n);
                @return.Add(finfo);
            }
            return @return;
        }

        private void CreateDeviceTree (XmlNodeList xDeviceGroupNodes, List<IDeviceGroup> deviceGroups) {
            foreach (XmlNode node in xDeviceGroupNodes) {
                var dg = new XmlDeviceGroup(node, DeviceList);
                deviceGroups.Add(dg);
            }            
        }
    }
}
