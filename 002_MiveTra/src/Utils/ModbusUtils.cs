/*
 * Converts between device values and 16-bit Modbus registers in big-endian word order: the first
 * register holds the most significant word, and each register holds its high byte first. Readers
 * take a DataTypes tag and a register array and reassemble the bytes through BitConverter. Writers
 * go the other way, using ToUshort to reverse little-endian bytes into registers. Strings pack two
 * characters per register, and unknown types throw an exception whose text comes from
 * MessageUtils.BuildMessage.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MiveTra.Utils
{
    public static class ModbusUtils
    {
        /// <summary>
        /// Reads two characters per register, high byte first, each byte becoming the char with
        /// that code, and stops at the first zero byte. {0x4142, 0x4300} gives "ABC", and null
        /// gives an empty string.
        /// </summary>
        public static string ConvertModbusRegistersToString(ushort[] register)
        {
            if(register == null)
            {
                return "";
            }

            StringBuilder stringBuilder = new StringBuilder();
            foreach (ushort v in register)
            {
                byte hi = (byte)(v >> 8);
                byte lo = (byte)(v & 0xFF);

                if(hi == 0)
                {
                    break;
                }
                stringBuilder.Append(Convert.ToChar(hi));

                if(lo == 0)
                {
                    break;
                }
                stringBuilder.Append(Convert.ToChar(lo));
            }
            return stringBuilder.ToString();
        }


        /// <summary>
        /// Packs the string into exactly regs registers using the system's default ANSI code page,
        /// high byte first. "ABC" with regs 3 gives {0x4142, 0x4300, 0}: unused registers stay zero
        /// and bytes beyond regs * 2 are dropped. data must not be null.
        /// </summary>
        public static ushort[] ConvertStringToRegisters(string data, ushort regs)
        {
            ushort[] mbData = new ushort[regs];
            var b = Encoding.Default.GetBytes(data.ToCharArray());
            for (int i = 0; i < mbData.Length; i++)
            {
                int j = i * 2;
                if (j < b.Length)
                {
                    mbData[i] = b[j];
                    mbData[i] <<= 8; j++;
                    if (j < b.Length)
                    {
                        mbData[i] |= b[j];
                    }
                }
            }
            return mbData;
        }

        /// <summary>
        /// Get the number of modbus registers needed for a data type.
        /// </summary>
        /// <param name="type">Data type</param>
        /// <returns>Number of registers</returns>
        public static ushort GetNumberOfRegisters(DataTypes type)
        {
            // Halving the byte size rounds down, so one-byte types would get 0, and the check
            // raises them to one register. single at 4 bytes needs 2 registers, double at 8 needs
            // 4.
            ushort regs = DataUtils.DataSize[type];
            regs /= 2;
            if(regs == 0)
            {
                regs = 1;
            }
            return regs;
        }

        public static double ConvertRegistersToData(DataTypes type, ushort[] register)
        {
            // register must hold at least as many entries as GetNumberOfRegisters gives for type,
            // or indexing throws IndexOutOfRangeException.
            switch (type)
            {
                case DataTypes.u08:
                case DataTypes.@bool:
                    // Casting to byte keeps only the low byte of the first register.
                    return (byte)register[0];
                case DataTypes.s08:
                    // The low byte is read as a signed byte, so 0x00FF is -1.
                    return (sbyte)register[0];
                case DataTypes.single:
                    return (Single)GetSingle(register[0], register[1]);
                case DataTypes.@double:
                    return (double)GetDouble(register[0], register[1],
                        register[2], register[3]);
                case DataTypes.u16:
                    return register[0];
                case DataTypes.s16:
                    // The cast reinterprets the bits, so 0xFFFF reads as -1. s32 likewise turns
                    // 0xFFFFFFFF into -1.
                    return (Int16)register[0];
                case DataTypes.u32:
                    // GetUInt32(0x0001, 0x0002) combines to 0x00010002, which is 65538.
                    return GetUInt32(register[0], register[1]);
                case DataTypes.s32:
                    return (Int32)GetUInt32(register[0], register[1]);
                case DataTypes.timestamp:
                    return GetUInt32(register[0], register[1]);
                case DataTypes.ip4:
                    return GetUInt32(register[0], register[1]);
                default:
                    // The registers are listed in the error text, for example "[1 2]".
                    string s = "[" + string.Join(" ", register) + "]";
                    Exception exception = new Exception("Unbekannter Datentyp.");
                    throw new Exception(MessageUtils.BuildMessage(MethodBase.GetCurrentMethod(),
                        new {type, regs = s},
                        exception));
            }
        }

        public static ushort[] ConvertDataToRegisters(DataTypes type, object data, ushort regs=0)
        {
            ushort[] x = null;
            byte[] buffer;
            // data is first converted with Convert, which rounds fractions. Its OverflowException
            // or FormatException passes out of this method.
            switch (type)
            {
                case DataTypes.@bool:
                    // bool becomes a single register holding 1 or 0.
                    buffer = BitConverter.GetBytes(Convert.ToBoolean(data));
                    x = new ushort[1] { buffer[0] };
                    break;
                case DataTypes.u08:
                    // u08 goes through a 16-bit value, so the register takes the low byte and
                    // holds 0 to 255.
                    buffer = BitConverter.GetBytes(Convert.ToInt16(Convert.ToByte(data)));
                    x = new ushort[1] { buffer[0] };
                    break;
                case DataTypes.s08:
                    // s08 takes the low byte of the value's char code.
                    buffer = BitConverter.GetBytes(Convert.ToChar(data));
                    x = new ushort[1] { buffer[0] };
                    break;
                case DataTypes.single:
                    // For 1.0f the bytes 00 00 80 3F become the registers {0x3F80, 0x0000}.
                    buffer = BitConverter.GetBytes(Convert.ToSingle(data));
                    x = ToUshort(buffer);
                    break;
                case DataTypes.@double:
                    buffer = BitConverter.GetBytes(Convert.ToDouble(data));
                    x = ToUshort(buffer);
                    break;
                case DataTypes.u16:
                    buffer = BitConverter.GetBytes(Convert.ToUInt16(data));
                    x = ToUshort(buffer);
                    break;
                case DataTypes.s16:
                    buffer = BitConverter.GetBytes(Convert.ToInt16(data));
                    x = ToUshort(buffer);
                    break;
                case DataTypes.u32:
                case DataTypes.timestamp:
                case DataTypes.ip4:
                    buffer = BitConverter.GetBytes(Convert.ToUInt32(data));
                    x = ToUshort(buffer);
                    break;
                case DataTypes.s32:
                    buffer = BitConverter.GetBytes(Convert.ToInt32(data));
                    x = ToUshort(buffer);
                    break;
                default:
                    var exception = new Exception("Unbekannter Datentyp.");
                    throw new Exception(MessageUtils.BuildMessage(MethodBase.GetCurrentMethod(),
                        new { type, data, regs },
                        exception));
            }
            return x;
        }

        public static string ConvertDataToString(Type type, object data)
        {
            // Unboxes data as exactly the given type, so a boxed int passed with type Int16 throws
            // InvalidCastException. The text uses the current culture.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return ((bool)data).ToString();
                case TypeCode.Byte:
                    return ((byte)data).ToString();
                case TypeCode.Char:
                    return ((char)data).ToString();
                case TypeCode.Single:
                    return ((Single)data).ToString();
                case TypeCode.Double:
                    return ((double)data).ToString();
                case TypeCode.UInt16:
                    return ((UInt16)data).ToString();
                case TypeCode.Int16:
                    return ((Int16)data).ToString();
                case TypeCode.UInt32:
                    return ((UInt32)data).ToString();
                case TypeCode.Int32:
                    return ((Int32)data).ToString();
                default:
                    var exception = new Exception("Unbekannter Datentyp.");
                    throw new Exception(MessageUtils.BuildMessage(MethodBase.GetCurrentMethod(),
                        new { type, data },
                        exception));
            }
        }


        public static ushort[] ToUshort(byte[] bytes)
        {
            // Reads byte pairs from the end, so the last two bytes form the first register: {0x00,
            // 0x00, 0x80, 0x3F} gives {0x3F80, 0x0000}. With an odd length bytes[0] is not used,
            // and an empty array gives none.
            ushort[] x = new ushort[bytes.Length / 2];
            var j = bytes.Length - 1;
            for (int i = 0; i < x.Length; i++)
            {
                x[i] = bytes[j - i * 2];
                x[i] <<= 8;
                x[i] |= bytes[j - i * 2 - 1];
            }
            return x;
        }

        /// <summary>
        /// Combine two Ushorts to Single.
        /// </summary>
        /// <param name="highOrderValue"></param>
        /// <param name="lowOrderValue"></param>
        /// <returns></returns>
        public static Single GetSingle(ushort highOrderValue, ushort lowOrderValue)
        {
            // The low word's bytes come first because BitConverter is little-endian here.
            // GetSingle(0x3F80, 0) returns 1.0f.
            return BitConverter.ToSingle(BitConverter.GetBytes(lowOrderValue).Concat(
                BitConverter.GetBytes(highOrderValue)).ToArray(), 0);
        }


        public static double GetDouble(ushort b3, ushort b2, ushort b1, ushort b0)
        {
            // b3 is the most significant word, so register[0] goes in as b3 and its bytes end up
            // last in the little-endian array.
            return BitConverter.ToDouble(
                    BitConverter.GetBytes(b0).Concat(
                        BitConverter.GetBytes(b1)).Concat(
                            BitConverter.GetBytes(b2)).Concat(
                                BitConverter.GetBytes(b3)).ToArray(), 0);
        }


        public static uint GetUInt32(ushort highOrderValue, ushort lowOrderValue)
        {
            return BitConverter.ToUInt32(BitConverter.GetBytes(lowOrderValue).Concat(
                BitConverter.GetBytes(highOrderValue)).ToArray(), 0);
        }

    }
}
