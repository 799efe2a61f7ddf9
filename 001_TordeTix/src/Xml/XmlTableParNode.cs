/*
 * Wraps a two-column table parameter in which every row holds a pair of numbers. Each column has
 * its own data type, unit, limits and factor, read as two-element arrays. The table lives in the
 * element's value attribute and is read afresh on every access. The indexer and the Value setter
 * write it back whole and raise change events, but run no script. RowCount is fixed from the table
 * size at construction and bounds the loops in the Value setter and GetDoc.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using MiveTra.Xml;
using System;
using System.Globalization;
using System.Xml;

namespace TordeTix.Xml
{
    public class XmlTableParNode : XmlBaseNode, ITableParNode
    {
        public XmlTableParNode(
            XmlNode x,
            IDeviceFile deviceFile
            ) : base(x, deviceFile)
        {
            DataType = x.GetDataTypes();
            // A missing value attribute gives an empty 0 by 0 table, so RowCount becomes 0.
            Value = x.GetValueTable(XmlAttributeNames.Value, new double[0, 0]);
            Unit = x.GetStringsFromAttribute(XmlAttributeNames.Unit);
            RowCount = Value.GetLength(0);
            // Each row holds one value of each column's type: if the types take 4 and 2 bytes, 10
            // rows give 60 bytes.
            TotalByteSize = RowCount * (DataUtils.DataSize[DataType[0]] + DataUtils.DataSize[DataType[1]]);
            Address = x.GetAddressTable();
            Min = x.GetDoubles(XmlAttributeNames.Min);
            // When GetDoubles returns null, each column falls back to the float range for limits
            // and to factor 1.
            if (Min == null)
            {
                Min = new double[] { float.MinValue, float.MinValue };
            }
            Max = x.GetDoubles(XmlAttributeNames.Max);
            if (Max == null)
            {
                Max = new double[] { float.MaxValue, float.MaxValue };
            }
            Factor = x.GetDoubles(XmlAttributeNames.Factor);
            if (Factor == null)
            {
                Factor = new double[] { 1.0, 1.0 };
            }

        }




        public int RowCount
        {
            get { return rowCount; }
            // The event fires even when the count is unchanged, because the call sits outside the
            // if.
            set { if (rowCount != value) { rowCount = value; } OnPropertyChanged("RowCount"); }
        }

        int rowCount = 0;


        /// <summary>
        /// The setter ignores null, so the single defaults stay if GetDataTypes returns null.
        /// </summary>
        private DataTypes[] dataType = { DataTypes.single, DataTypes.single };

        public DataTypes[] DataType
        {
            get { return dataType; }
            set
            {
                // Compares references, not contents: a new array with the same types still raises
                // the event.
                if (dataType != value && value != null)
                {
                    dataType = value;
                    OnPropertyChanged("DataType");
                }
            }
        }

        /// <summary>
        /// Empty units stay in place when the unit attribute yields null, because the setter
        /// refuses null.
        /// </summary>
        private string[] unit = { "", "" };

        public string[] Unit
        {
            get { return unit; }
            set
            {
                if (unit != value && value != null)
                {
                    unit = value;
                    OnPropertyChanged("Unit");
                }
            }
        }

        public double this[int row, int col]
        {
            // Each access parses the whole table to reach one cell. Writes raise "Item" rather
            // than "Value".
            get { double[,] val = xmlNode.GetValueTable(XmlAttributeNames.Value, null); return val[row, col]; }
            set
            {
                double[,] val = xmlNode.GetValueTable(XmlAttributeNames.Value, null);
                if (val[row, col] != value)
                {
                    val[row, col] = value;
                    xmlNode.SetValueTable(XmlAttributeNames.Value, val);
                    OnPropertyChanged("Item");
                }
            }
        }

        public double[,] Value
        {
            get { return xmlNode.GetValueTable(XmlAttributeNames.Value, new double[0, 0]); }
            set
            {
                // Only the first RowCount rows and first two columns are compared and copied, so
                // value needs at least that many rows or the indexing throws. The event fires
                // once, however many rows changed.
                double[,] val = xmlNode.GetValueTable(XmlAttributeNames.Value, null);
                bool changed = false;
                for (int row = 0; row < RowCount; row++)
                {
                    if (val[row, 0] != value[row, 0] || val[row, 1] != value[row, 1])
                    {
                        val[row, 0] = value[row, 0];
                        val[row, 1] = value[row, 1];
                        changed = true;
                    }
                }
                if (changed)
                {
                    xmlNode.SetValueTable(XmlAttributeNames.Value, val);
                    OnPropertyChanged("Value");
                }
            }
        }


        public ushort[,] Address { get; }
        public double[] Min { get; set; }
        public double[] Max { get; set; }
        public double[] Factor { get; set; }

        /// <summary>
        /// col picks the column, 0 or 1, whose factor is used.
        /// </summary>
        public string Format(double fromModel, int col)
        {
            try
            {
                Double value = Convert.ToDouble(fromModel);
                string formatString = DataUtils.GetFormatString(Factor[col]);
                value /= Factor[col];
                return value.ToString(formatString);
            }
            catch (Exception)
            {
                throw new FormatException();
            }
        }


        /// <summary>
        /// Same conversion as the scalar node, using column col's factor, type and limits. With
        /// Factor[1] of 100, "1.25" in column 1 gives 125.
        /// </summary>
        public double Parse(string fromGui, int col)
        {
            try
            {
                fromGui = fromGui.Replace('.', ',');
                double value = double.Parse(fromGui, new CultureInfo("de", false));
                value *= Factor[col];
                value = DataUtils.AdjustType(value, DataType[col]);
                if (value > Max[col] || value < Min[col])
                    throw new ArgumentOutOfRangeException();
                return value;
            }
            catch (Exception)
            {
                throw new FormatException();
            }
        }

        public override string GetDoc()
        {
            // Starts with the two units, then adds one line per row, numbered from 1. Value is
            // reparsed from the XML for each cell.
            string block = Unit[0] + "; " + Unit[1] + "\n";
            for (int i = 0; i < RowCount; i++)
            {
                block += string.Format("{0}: {1}; {2}\n", i + 1, Format(Value[i, 0], 0), Format(Value[i, 1], 1));
            }
            return Label + ": \n" + block;
        }

        public override string ToString()
        {
            return string.Format("{0}, Value='{1}', Unit='{2}', Address='{3}', Min='{4}', Max='{5}'",
                base.ToString(),
                Value,
                Unit,
                Address,
                Min,
                Max
                );
        }

    }
}
