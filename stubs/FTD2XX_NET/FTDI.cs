/*
 * Stand-in for FTDI's D2XX managed wrapper (FTD2XX_NET). The adapters it talks to are a device
 * this machine lacks, so it reports what a machine without FTDI adapters reports: every call
 * succeeds, and there are no devices and no open device.
 */
namespace FTD2XX_NET
{
    public class FTDI
    {
        /// <summary>
        /// The library's FT_STATUS has more members than this stub, with further statuses between
        /// FT_IO_ERROR and FT_OTHER_ERROR, so FT_OTHER_ERROR has a smaller number here than there.
        /// </summary>
        public enum FT_STATUS
        {
            FT_OK,
            FT_INVALID_HANDLE,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED,
            FT_IO_ERROR,
            FT_OTHER_ERROR,
        }

        public enum FT_DEVICE
        {
            FT_DEVICE_BM,
            FT_DEVICE_AM,
            FT_DEVICE_100AX,
            FT_DEVICE_UNKNOWN,
            FT_DEVICE_2232,
            FT_DEVICE_232R,
        }

        public class FT_DEVICE_INFO_NODE
        {
            public string SerialNumber;
            public string Description;
            public FT_DEVICE Type;
            public uint ID;
            public uint LocId;
        }

        public bool IsOpen => false;

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = 0;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist) => FT_STATUS.FT_OK;

        public FT_STATUS Close() => FT_STATUS.FT_OK;

        public FT_STATUS OpenBySerialNumber(string serialnumber) => FT_STATUS.FT_DEVICE_NOT_FOUND;

        public FT_STATUS OpenByIndex(uint index) => FT_STATUS.FT_DEVICE_NOT_FOUND;

        public FT_STATUS OpenByLocation(uint location) => FT_STATUS.FT_DEVICE_NOT_FOUND;

        public FT_STATUS GetCOMPort(out string comportname)
        {
            comportname = "";
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        public FT_STATUS GetSerialNumber(out string serialnumber)
        {
            serialnumber = "";
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        public FT_STATUS GetDescription(out string description)
        {
            description = "";
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        public FT_STATUS GetDeviceType(ref FT_DEVICE devicetype) => FT_STATUS.FT_DEVICE_NOT_OPENED;

        public FT_STATUS GetDeviceID(ref uint deviceid) => FT_STATUS.FT_DEVICE_NOT_OPENED;
    }
}
