/*
 * The data types of device values and the protocols of the serial settings. Names the code uses
 * for one thing under two spellings share one value, so DataUtils' tables find both.
 */
namespace MiveTra.Utils
{
    public enum DataTypes
    {
        u08,
        s08,
        u16,
        s16,
        u32,
        s32,
        single,
        @double,
        @decimal,
        @bool,
        @string,
        timestamp,
        ip4,
        datetime,
        F32 = single,
        Ip4 = ip4,
        TIMESTAMP = timestamp,
        UInt16 = u16,
        DATATYPE_U_SHORT = u16,
        UInt32 = u32,
        DATATYPE_U_WORD = u32,
    }

    public enum CommunicationProtocol
    {
        AdModbus,
        AD232,
        Udp,
        Modbus = AdModbus,
        Ad232 = AD232,
    }
}
