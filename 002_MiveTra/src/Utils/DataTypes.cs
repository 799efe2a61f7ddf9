/*
 * The data types of device values and the protocols of the serial settings.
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
    }

    public enum CommunicationProtocol
    {
        AdModbus,
        AD232,
        Udp,
    }
}
