/*
 * Holds an Intel HEX image both as a list of HexRecord lines and as a flat byte buffer. Loading
 * from a file parses each line into a record and appends the bytes of data records to the buffer
 * in file order, ignoring their addresses. Building from bytes goes the other way: it cuts the
 * array into 16-byte data records and closes with an end-of-file record, which Save writes out
 * line by line. Reads through the indexer never throw, so GetData and the byte constructor get
 * 0xFF as filler past the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MiveTra.Hex
{
    public class HexFile
    {
        public string FileName { get; }  // created in constructor
        /// <summary>
        /// Upper segment base carried from one parsed line to the next, so each data record takes
        /// the base set by the last extended segment address record before it.
        /// </summary>
        private int USBA = 0;

        /// <summary>
        /// Offset of the first record; this throws when there are no records.
        /// </summary>
        public int DataOffset => Records[0].Offset;

        private readonly List<HexRecord> Records = new List<HexRecord>();
        private readonly List<byte> ByteBuffer = new List<byte>();

        public HexFile(string filename)
        {
            this.FileName = filename;
            // read hex file into collection
            string[] hexFile = File.ReadAllLines(filename);


            foreach (string row in hexFile)
            {
                AddRecord(row);
            }
        }

        public HexFile(byte[] newBytes)
        {
            ByteBuffer.AddRange(newBytes);

            // A length that is not a multiple of 16 still yields a full last record. Example: 20
            // bytes give records at 0 and 16, and the second holds bytes 16 to 19 followed by
            // twelve 0xFF read past the end.
            for (int i = 0; i < newBytes.Length; i += 16)
            {
                byte[] record = new byte[16];
                for (int j = 0; j < 16; j++)
                {
                    record[j] = this[i + j];
                }
                AddRecord(i, record);
            }
            HexRecord eof = new HexRecord();
            eof.RecordTyp = RecordTypes.EOFRecord;
            Records.Add(eof);
        }

        public void Save(string fileName)
        {
            // Records are written in list order, so a HexFile built from bytes saves as its data
            // records followed by the end-of-file line.
            StreamWriter Writer = new StreamWriter(fileName);
            foreach (HexRecord h in Records)
            {
                Writer.WriteLine(h.GetRecordStr());
            }
            Writer.Close();
        }

        public bool Verify(byte[] verifyBytes)
        {
            // Only the first Size bytes are compared. verifyBytes must be at least that long, and
            // any extra bytes are ignored.
            for (int i = 0; i < ByteBuffer.Count; i++)
            {
                if (verifyBytes[i] != this[i])
                {
                    return false;
                }
            }
            return true;
        }


        public byte this[int index]
        {
            get
            {
                // Reads out of range return 0xFF and writes out of range are dropped, so the
                // buffer never grows through the indexer.
                try { return ByteBuffer[index]; }
                catch { return 0xFF; }
            }
            set
            {
                try { ByteBuffer[index] = value; }
                catch { }
            }
        }

        public byte[] GetData()
        {
            return ByteBuffer.ToArray();
        }

        public byte[] GetData(int startAdress, int length)
        {
            byte[] res = new byte[length];
            for (int i = 0; i < length; i++)
            {
                res[i] = this[startAdress + i];
            }
            return res;
        }

        public void GetData(int startAdress, int length, ref byte[] buffer, int bufferOffset)
        {
            for (int i = 0; i < length; i++)
            {
                buffer[bufferOffset + i] = this[startAdress + i];
            }
        }

        public HexRecord AddRecord(int startAdress, byte[] data)
        {
            HexRecord h;
            // At each 64 KiB boundary above the first, an extended segment address record is
            // written before the data. Example: 0x10000 gives the bytes 0x10 and 0x00, that is
            // segment 0x1000, which times 16 is 0x10000 again.
            if (startAdress > 0xFFFF && startAdress % 0x10000 == 0)
            {
                h = new HexRecord(0, new byte[] { (byte)(startAdress >> 12), (byte)(startAdress >> 4) });
                h.RecordTyp = RecordTypes.ExtendedSegmentAddressRecord;
                Records.Add(h);
            }

            h = new HexRecord(startAdress, data);
            Records.Add(h);
            return h;
        }

        private HexRecord AddRecord(string NewRecord)
        {
            HexRecord h = new HexRecord(NewRecord, USBA);
            USBA = h.USBA;
            Records.Add(h);
            // Only data records add bytes. All other lines are kept in Records for Save but add
            // nothing to the buffer.
            if (h.RecordTyp == RecordTypes.DataRecord)
            {
                for (int i = 0; i < h.RecordLength; i++)
                {
                    ByteBuffer.Add(h[i]);
                }
            }
            return h;
        }

        public int Size => ByteBuffer.Count;

        public int FindString(string s)
        {
            StringBuilder str = new StringBuilder();
            foreach (byte b in ByteBuffer)
            {
                // Each byte becomes the char with the same code, so the text search matches the
                // image byte for byte.
                str.Append(Convert.ToChar(b));
            }
            return str.ToString().IndexOf(s);
        }

        public bool ContainsBootloader()
        {
            // A match at index 0 counts as absent, just like no match (-1).
            return FindString("Bootloader") > 0;
        }

        public int GetBootloaderPosition()
        {
            return FindString("Bootloader") - 2;
        }

        public int GetBytesToWrite()
        {

            if (ContainsBootloader() == false)
                return Size;

            // Example: "Bootloader" found at index 100 gives a position of 98 and 96 bytes to
            // write.
            return GetBootloaderPosition() - 2;
        }

        public int GetPagesToWrite(int pagesize)
        {
            // Rounds up to whole pages. Example: 96 bytes with pagesize 64 give 1 page, and since
            // 64 < 96 one more is added, for 2.
            int bytesToWrite = GetBytesToWrite();
            int pagesToWrite = bytesToWrite / pagesize;
            if (pagesToWrite * pagesize < bytesToWrite)
                pagesToWrite ++;

            return pagesToWrite;
        }

        public override string ToString()
        {
           return string.Format("Name='{0}', ContainsBootloader='{1}', TotalSize={2} Bytes", Path.GetFileName(FileName), ContainsBootloader(), this.GetBytesToWrite());
        }

    }
}
