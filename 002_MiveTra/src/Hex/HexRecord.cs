/*
 * Represents one Intel HEX line: byte count, 16-bit offset, record type, data bytes and checksum.
 * A record is made either by parsing a line of text, where the checksum is taken as written and
 * not checked, or from an address and data, where the checksum is computed. GetRecordStr turns a
 * record back into uppercase text.
 */
using System;

namespace MiveTra.Hex
{
    public class HexRecord
    {
        private int mRecordLength = 0;
        private int mOffset = 0;
        private RecordTypes mRecordType = RecordTypes.DataRecord;
        private int mUSBA = 0;
        private byte[] mRecordData = new byte[0];
        private byte mCheckSum = 0;

        public HexRecord()
        {
            mRecordLength = 0;
            mOffset = 0;
            mRecordType = RecordTypes.DataRecord;
            mUSBA = 0;
            mCheckSum = 0;
        }

        public HexRecord(string NewRecord, int USBA)
        {
            // Fields sit at fixed positions after the leading colon: count at 1, offset at 3, type
            // at 7, data from 9, and the checksum in the last two characters.
            mRecordLength = Convert.ToByte(NewRecord.Substring(1, 2), 16);
            mOffset = Convert.ToInt32(NewRecord.Substring(3, 4), 16);
            mRecordType = (RecordTypes)Convert.ToByte(NewRecord.Substring(7, 2), 16);
            mCheckSum = Convert.ToByte(NewRecord.Substring(NewRecord.Length - 2, 2), 16);

            switch (mRecordType)
            {
                case RecordTypes.DataRecord:
                    mUSBA = USBA;
                    break;
                case RecordTypes.ExtendedSegmentAddressRecord:
                    // The first four data characters hold the segment, which shifted left by 4
                    // becomes the byte base. All other non-data types keep a base of 0.
                    mUSBA = Convert.ToInt32(NewRecord.Substring(9, 4), 16) << 4;
                    break;
            }

            mRecordData = new byte[mRecordLength];
            for (int i = 0; i < mRecordLength; i++)
            {
                mRecordData[i] = Convert.ToByte(NewRecord.Substring(9 + i * 2, 2), 16);
            }
        }

        public HexRecord(int startAdress, byte[] data)
        {
            // The array is stored as given, not copied. The upper 16 address bits go to the base
            // and the lower 16 to the offset.
            mRecordData = data;
            mRecordLength = data.Length;
            mUSBA = (startAdress >> 16);
            mOffset = startAdress & 0xFFFF;
            mRecordType = RecordTypes.DataRecord;
            mCheckSum = GetCheckSum();
        }

        public int USBA => mUSBA;

        public int RecordLength => mRecordLength;

        public int Offset => mOffset;

        public RecordTypes RecordTyp{
            get => mRecordType;
            set{
                mRecordType = value;
                // Changing the type recomputes the checksum; writing data through the indexer does
                // not.
                mCheckSum = GetCheckSum();
            }
        }

        public byte this[int index]
        {
            get
            {
                return mRecordData[index];
            }
            set
            {
                mRecordData[index] = value;
            }
        }
        
        public string GetRecordStr()
        {
            string str = ":";
            str += string.Format("{0:X02}", mRecordLength);
            str += string.Format("{0:X04}", mOffset);
            str += string.Format("{0:X02}", (byte)mRecordType);
            for(int i = 0; i < mRecordLength; i++){
                str += string.Format("{0:X02}", mRecordData[i]);
            }
            str += string.Format("{0:X02}", mCheckSum);
            return str;
        }

        public byte GetCheckSum()
        {
            // Example: count 2, offset 0, type value 2 and data 10 00 sum to 20 (0x14), and its
            // two's complement masked to one byte is 0xEC.
            int sum = mRecordLength + ((mOffset >> 8) & 0xff) + (mOffset & 0xff) + (int)mRecordType;
            for (int i = 0; i < mRecordLength; i++)
            {
                sum += mRecordData[i];
            }
            return Convert.ToByte((-sum) & 0xFF);
        }
    }
}
