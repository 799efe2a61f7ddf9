/*
 * Tests the library classes directly, with no processes or forms: hex files, Modbus register
 * conversion, CSV logs, update lists, time formats, serial settings and statistics. Inputs are
 * written to temp files with unique names and read back through the class under test.
 */
using MiveTra.Csv;
using MiveTra.Hex;
using MiveTra.Net;
using MiveTra.Utils;
using MiveTra.Xml;
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using Xunit;

namespace TordeTix.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// CSV lines and times below are written with ToString and parsed back, so both sides must
        /// use the program's culture.
        /// </summary>
        public LibraryTests() => Rig.ProgramCulture();

        /// <summary>
        /// A new GUID keeps names unique across tests and runs; the name argument is appended as a
        /// suffix.
        /// </summary>
        static string TempFile(string name) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);

        [Fact]
        public void HexFileReadsIntelHexWithSegmentAddress()
        {
            string file = TempFile(".hex");
            File.WriteAllLines(file, new[]
            {
                ":0400000001020304F2",
                ":020000021000EC",
                ":02000000AABB99",
                ":00000001FF",
            });
            var hex = new HexFile(file);
            // Two data records of 4 and 2 bytes are read, around an extended segment address
            // record and ending with an end-of-file record.
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, hex.GetData(0, 4));
            // Data records are collected in file order; a byte past the end reads as erased flash.
            Assert.Equal(new byte[] { 0xAA, 0xBB, 0xFF }, hex.GetData(4, 3));
            // Only data bytes count: 4 + 2 = 6.
            Assert.Equal(6, hex.GetBytesToWrite());
        }

        [Fact]
        public void HexFileRoundTripsBytesAndCountsPages()
        {
            byte[] image = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            string file = TempFile(".hex");
            new HexFile(image).Save(file);
            var hex = new HexFile(file);
            Assert.Equal(image, hex.GetData(0, 300));
            // 300 bytes in 128-byte pages take 128 + 128 + 44, so three pages, the last one partly
            // filled.
            Assert.Equal(3, hex.GetPagesToWrite(128));
        }

        [Fact]
        public void ModbusRegistersConvertBigEndian()
        {
            // 1.0 as an IEEE single is 0x3F800000; the high word goes first.
            Assert.Equal(new ushort[] { 0x3F80, 0 }, ModbusUtils.ConvertDataToRegisters(DataTypes.single, 1.0));
            // The first register is the high word: 1 × 65536 + 2 = 65538.
            Assert.Equal(65538, ModbusUtils.ConvertRegistersToData(DataTypes.u32, new ushort[] { 1, 2 }));
            Assert.Equal(-1, ModbusUtils.ConvertRegistersToData(DataTypes.s16, new ushort[] { 0xFFFF }));
            // Only the low byte counts for s08, and 0xFF is -1 as a signed byte.
            Assert.Equal(-1, ModbusUtils.ConvertRegistersToData(DataTypes.s08, new ushort[] { 0x00FF }));
            // Each register holds two characters, high byte first; the zero byte ends the string.
            Assert.Equal("ABC", ModbusUtils.ConvertModbusRegistersToString(new ushort[] { 0x4142, 0x4300 }));
            // The third argument is the register count, so the string is padded with a zero
            // register to three.
            Assert.Equal(new ushort[] { 0x4142, 0x4300, 0 }, ModbusUtils.ConvertStringToRegisters("ABC", 3));
            Assert.Equal(2, ModbusUtils.GetNumberOfRegisters(DataTypes.ip4));
            Assert.Equal(2, ModbusUtils.GetNumberOfRegisters(DataTypes.timestamp));
            // A string type has no numeric value, and the conversion throws a plain Exception.
            Assert.Throws<Exception>(() => ModbusUtils.ConvertRegistersToData(DataTypes.@string, new ushort[] { 1 }));
        }

        [Fact]
        public void DataUtilsFitsValuesToTheirType()
        {
            Assert.Equal(DataTypes.single, DataUtils.DataType["single"]);
            Assert.False(DataUtils.DataType.ContainsKey("double"));
            // 2.5 comes back as 2 for u08, while 300 is returned unchanged and not limited to the
            // byte range.
            Assert.Equal(2, DataUtils.AdjustType(2.5, DataTypes.u08));
            Assert.Equal(300, DataUtils.AdjustType(300, DataTypes.u08));
            Assert.Equal("F1", DataUtils.GetFormatString(10));
        }

        [Fact]
        public void CsvFileWritesReadsAndMergesLogs()
        {
            string a = TempFile("_a.txt"), b = TempFile("_b.txt");
            var first = new CsvFile { FileName = a, Header = new CsvRow() };
            first.Header.Cells.AddRange(new[] { "Zeitstempel", "T [°C]" });
            first.Save();
            var row = new CsvRow();
            row.Cells.AddRange(new[] { new DateTime(2026, 1, 2, 10, 0, 0).ToString(), 1.5.ToString() });
            first.SaveRow(row);
            File.WriteAllLines(b, new[] { "Zeitstempel;P [bar]", $"{new DateTime(2026, 1, 2, 9, 0, 0)};" });

            var read = new CsvFile(a);
            // The header is not counted as a row.
            Assert.Equal(1, read.RowCount);
            Assert.Equal(new[] { 1.5 }, read.GetDataColumn(1));

            var merged = CsvFile.MergeFiles(new[] { a, b });
            Assert.Equal(new[] { "Zeitstempel", "T [°C]", "P [bar]" }, merged.Header.Cells);
            Assert.Equal(2, merged.RowCount);
            // The merged rows are ordered by time, so b's 9:00 row comes before a's 10:00 row.
            Assert.Equal(new DateTime(2026, 1, 2, 9, 0, 0), merged.GetTimestampColumn().First());
            // b's row has no temperature, so that cell reads as NaN.
            Assert.True(double.IsNaN(merged.GetDataColumn(1)[0]));
            // An index past the header's three cells gives null instead of throwing.
            Assert.Null(merged.Header[5]);
        }

        [Fact]
        public void UpdateListComparesHostAndLocalTimes()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var stamp = new DateTime(2026, 3, 1, 12, 0, 0, DateTimeKind.Utc);
            foreach (var name in new[] { "same.xml", "older.xml", "newer.xml" })
                File.WriteAllText(Path.Combine(dir, name), "x");
            File.SetLastWriteTimeUtc(Path.Combine(dir, "same.xml"), stamp);
            File.SetLastWriteTimeUtc(Path.Combine(dir, "older.xml"), stamp.AddDays(-1));
            File.SetLastWriteTimeUtc(Path.Combine(dir, "newer.xml"), stamp.AddDays(1));
            // "r" writes the time in RFC 1123 form, as the host list carries it.
            string host = stamp.ToString("r");
            var csv = new Updater().CreateCsvFromString(string.Join("\n",
                new[] { "same.xml", "older.xml", "newer.xml", "missing.xml" }.Select(n => $"http://localhost/{n};{host}")));

            var list = UpdateInfo.CreateUpdateList(csv.Col(0), csv.Col(1), dir);
            // Local same as host is current, older is an update, newer is a downgrade, and a
            // missing local file is offered as an update.
            Assert.Equal(new[] { UpdateState.Current, UpdateState.UpdateAvailable, UpdateState.DowngradeAvailable, UpdateState.UpdateAvailable },
                list.Select(u => u.UpdateState).ToArray());
            // A name list and a time list of different lengths give null.
            Assert.Null(UpdateInfo.CreateUpdateList(new[] { "a" }, new string[0], dir));
        }

        [Fact]
        public void TimesReadBackAsWrittenInTheEnglishCultureToo()
        {
            // The program's culture when its language is English.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en");
            try
            {
                // Formatting and parsing must be exact inverses in this culture as well.
                Assert.Equal(2682061, TimeUtils.ParseTimestamp(TimeUtils.FormatTimestamp(2682061)));
                Assert.Equal(new[] { 24, 12, 2026, 18, 30, 0 }, TimeUtils.ParseRtc(TimeUtils.FormatRtc(new[] { 24, 12, 2026, 18, 30, 0 })));
            }
            finally
            {
                // The culture is restored even on failure, so later tests on this thread read
                // numbers as the program does.
                Rig.ProgramCulture();
            }
        }

        [Fact]
        public void SerialSettingsParseTextAndFallBackOnErrors()
        {
            // Spaces after commas are accepted, "o" means odd parity and "2" two stop bits.
            var s = new SerialSettings("9600, 7, o, 2");
            Assert.Equal((9600, 7, Parity.Odd, StopBits.Two), (s.Baud, s.Databits, s.Parity, s.Stopbits));
            // The class in TordeTix.Xml reads the same text the same way.
            Assert.Equal(Parity.Odd, new TordeTix.Xml.SerialSettings("9600, 7, o, 2").Parity);
            var bad = new SerialSettings("fast,8");
            // An unreadable baud rate gives the defaults 19200, 8, even, one.
            Assert.Equal((19200, 8, Parity.Even, StopBits.One), (bad.Baud, bad.Databits, bad.Parity, bad.Stopbits));
            var stats = new BasicStats(new double[] { 2, 4, 6 });
            Assert.Equal((2.0, 6.0, 12.0, 4.0), (stats.Min, stats.Max, stats.Sum, stats.Mean));
            // Population deviation: squares 4, 0, 4 sum to 8, divided by the three values.
            Assert.Equal(Math.Sqrt(8.0 / 3), stats.StDev, 10);
        }
    }
}
