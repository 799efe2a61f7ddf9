/*
 * Holds lookup tables and small conversions for the device data types: value ranges keyed by CLR
 * type, type names and byte sizes keyed by DataTypes, German-culture number parsing, rounding of
 * values to a type, and display helpers that pick decimal places and format strings. Each table is
 * built on the first access of its property and then reused, so all callers share one instance.
 * DataSize feeds ModbusUtils.GetNumberOfRegisters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MiveTra.Utils
{
    public static class DataUtils
    {
        static Dictionary<Type, double> minValue;
        /// <summary>
        /// Lowest value of each numeric CLR type as a double. Types not listed, such as double
        /// itself, make the indexer throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<Type, double> MinValue
        {
            get
            {
                if (minValue == null)
                {
                    minValue = new Dictionary<Type, double>()
                    {
                        { typeof(byte), byte.MinValue },
                        { typeof(sbyte), sbyte.MinValue },
                        { typeof(ushort), UInt16.MinValue },
                        { typeof(Int16), Int16.MinValue },
                        { typeof(UInt32), UInt32.MinValue },
                        { typeof(Int32), Int32.MinValue },
                        { typeof(Single), Single.MinValue },
                    };
                }
                return minValue;
            }
        }

        static Dictionary<Type, double> maxValue;
        /// <summary>
        /// Counterpart of MinValue with each type's highest value. UInt32.MaxValue (4294967295) is
        /// held exactly as a double.
        /// </summary>
        public static Dictionary<Type, double> MaxValue
        {
            get
            {
                if (maxValue == null)
                {
                    maxValue = new Dictionary<Type, double>()
                    {
                        {typeof(byte), byte.MaxValue },
                        {typeof(sbyte), sbyte.MaxValue },
                        {typeof(ushort), UInt16.MaxValue },
                        {typeof(Int16), Int16.MaxValue },
                        {typeof(UInt32), UInt32.MaxValue },
                        {typeof(Int32), Int32.MaxValue },
                        {typeof(float), Single.MaxValue }
                    };
                }
                return maxValue;
            }
        }


        static Dictionary<string, DataTypes> dataType;
        /// <summary>
        /// Maps lowercase type names to DataTypes. The match is case-sensitive, and names not
        /// listed, such as "double", are not found.
        /// </summary>
        public static Dictionary<string, DataTypes> DataType
        {
            get
            {
                if (dataType == null)
                {
                    dataType = new Dictionary<string, DataTypes>()
                    {
                        {"u08", DataTypes.u08 },
                        {"s08", DataTypes.s08 },
                        {"u16", DataTypes.u16 },
                        {"s16", DataTypes.s16 },
                        {"single", DataTypes.single },
                        {"s32", DataTypes.s32 },
                        {"u32", DataTypes.u32 },
                        {"string", DataTypes.@string },
                        {"timestamp", DataTypes.timestamp },
                        {"ip4", DataTypes.ip4 },
                        {"datetime", DataTypes.datetime },
                    };
                }
                return dataType;
            }
        }

        static Dictionary<DataTypes, ushort> dataSize;
        /// <summary>
        /// Size in bytes of each type. GetNumberOfRegisters halves it, so datetime at 12 bytes
        /// needs 6 registers, and types without an entry, such as string, make the lookup throw.
        /// </summary>
        public static Dictionary<DataTypes, ushort> DataSize
        {
            get
            {
                if (dataSize == null)
                {
                    dataSize = new Dictionary<DataTypes, ushort>()
                    {
                        { DataTypes.u08, 1 },
                        { DataTypes.s08, 1 },
                        { DataTypes.u16, 2 },
                        { DataTypes.s16, 2 },
                        { DataTypes.single, 4 },
                        { DataTypes.@double, 8 },
                        { DataTypes.s32, 4 },
                        { DataTypes.u32, 4},
                        { DataTypes.timestamp, 4 },
                        { DataTypes.ip4, 4 },
                        { DataTypes.datetime, 12 },
                    };
                }
                return dataSize;
            }
        }
        /// <summary>
        /// Parses with the neutral German culture, where the comma is the decimal separator and the
        /// period groups thousands: "1,5" gives 1.5 but "1.5" gives 15. Null or malformed text
        /// throws.
        /// </summary>
        public static double ToDouble(string d)
        {
            CultureInfo cultureDe = new CultureInfo("de", false);
            return double.Parse(d, cultureDe);
        }

        public static Single ToSingle(string d)
        {
            CultureInfo cultureDe = new CultureInfo("de", false);
            return Single.Parse(d, cultureDe);
        }

        /// <summary>
        /// Converts the value to the target type and back to double, so whole-number types round to
        /// the nearest integer with ties to even (2.5 gives 2, 3.5 gives 4).
        /// </summary>
        public static double AdjustType(double value, DataTypes type)
        {
            // An out-of-range value makes Convert throw OverflowException. The catch returns the
            // input unchanged, so 300 for u08 stays 300.
            try
            {
                switch (type)
                {
                    case DataTypes.u08:
                        return Convert.ToByte(value);
                    case DataTypes.s08:
                        return Convert.ToSByte(value);
                    case DataTypes.u16:
                        return Convert.ToUInt16(value);
                    case DataTypes.s16:
                        return Convert.ToInt16(value);
                    case DataTypes.u32:
                        return Convert.ToUInt32(value);
                    case DataTypes.s32:
                        return Convert.ToInt32(value);
                    case DataTypes.single:
                        // Only float precision is kept, so 0.1 comes back as about 0.10000000149.
                        return Convert.ToSingle(value);
                    case DataTypes.@double:
                        return Convert.ToDouble(value);
                    case DataTypes.timestamp:
                    case DataTypes.ip4:
                        return Convert.ToUInt32(value);
                    // string and other unlisted types pass through untouched.
                    default:
                        return value;
                }
            }
            catch
            {
                return value;
            }
        }

        /// <summary>
        /// Integer types get 0 places, floating types get the digit count of their fractional part,
        /// and all other types get 0.
        /// </summary>
        public static int GetDecimalPlaces(double value, DataTypes type)
        {
            switch (type)
            {
                case DataTypes.u08:
                case DataTypes.s08:
                case DataTypes.u16:
                case DataTypes.s16:
                case DataTypes.u32:
                case DataTypes.timestamp:
                case DataTypes.ip4:
                    return 0;
                case DataTypes.single:
                case DataTypes.@double:
                case DataTypes.@decimal:
                    int dec = 1;
                    try
                    {
                        // Subtracting the truncated integer part leaves the fraction, taken without
                        // its sign. For 3.25 and -3.25 that is 0.25, and its text "0.25" minus the
                        // first two characters has 2 digits.
                        value = Math.Abs(value - (int)value);
                        // Whole values skip this and keep 1, and any exception here also leaves 1.
                        if (value > 0)
                        {
                            var s = value.ToString();
                            dec = s.Remove(0, 2).Length;
                        }
                    }
                    catch
                    {
                    }
                    return dec;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Picks a display format from a scaling factor. Factor 1 gives G6; otherwise each power of
        /// ten adds one fixed decimal, so below 10 gives F0, 100 to 999 gives F2 and 1000 gives F3.
        /// </summary>
        public static string GetFormatString(double factor)
        {
            string formatstr = "";
            if (factor == 1)
            {
                formatstr = "G6";
            }
            else if (factor < 10)
            {
                formatstr = "F0";
            }
            else if (factor < 100)
            {
                formatstr = "F1";
            }
            else if (factor < 1000)
            {
                formatstr = "F2";
            }
            else if (factor < 10000)
            {
                formatstr = "F3";
            }
            else if (factor < 100000)
            {
                formatstr = "F4";
            }
            else if (factor < 1000000)
            {
                formatstr = "F5";
            }
            else if (factor < 10000000)
            {
                formatstr = "F6";
            }
            else
            {
                // From 10,000,000 up, and for NaN, the general format is used again.
                formatstr = "G6";
            }
            return formatstr;
        }

        /// <summary>
        /// Separate hex values
        /// </summary>
        /// <example>
        /// '\xab\xbe\xef' --> 'ab:be:ef' --> string.Format("{0:X}")
        /// </example>
        /// <param name="input">input</param>
        /// <param name="sep">separator char</param>
        /// <returns>Converted string</returns>
        public static string StringToHex(string input, string sep)
        {
            string s = "";
            if (!string.IsNullOrEmpty(input))
            {
                string[] vals = new string[input.Length];
                for (int i = 0; i < input.Length; i++)
                {
                    // Each char becomes its UTF-16 code in uppercase hex without padding, so "A\n"
                    // with ":" gives "41:A". Null or empty input returns an empty string.
                    vals[i] = string.Format("{0:X}", Convert.ToInt32(input[i]));
                }
                s = string.Join(sep, vals);
            }
            return s;
        }
    }
}
