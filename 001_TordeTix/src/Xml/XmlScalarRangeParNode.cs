/*
 * Wraps a parameter that holds a pair of numbers, stored as column 0 of a two-row value table in
 * the element. Each half has its own address from the address table and its own label. Min, Max,
 * Factor and DataType are shared by both halves. Value0 and Value1 each read and write one cell,
 * raise a change event named Value and run the OnChange script. Their display counterparts divide
 * by Factor and route GUI input through Parse.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using MiveTra.Xml;
using Microsoft.ClearScript.V8;
using System;
using System.Globalization;
using System.Xml;

namespace TordeTix.Xml
{
    public class XmlScalarRangeParNode : XmlBaseNode, IScalarRangeParNode
    {
        public XmlScalarRangeParNode(
            XmlNode x,
            IDeviceFile deviceFile
            ) : base(x, deviceFile)
        {
            DataType = x.GetDataType();
            // Holds two values of DataType, one per half.
            TotalByteSize = 2 * DataUtils.DataSize[DataType];
            Unit = XmlUtils.GetAttribute(x, XmlAttributeNames.Unit, "");

            // Only rows 0 and 1 of column 0 are used. A table with fewer than two rows makes the
            // indexing throw.
            double[,] val = x.GetValueTable(XmlAttributeNames.Value, null);
            Value = new double[2] { val[0, 0], val[1, 0] };

            Address = new ushort[2];
            // Address rows follow the value rows: row 0 belongs to Value0, row 1 to Value1.
            ushort[,] add = x.GetAddressTable();
            Address[0] = add[0, 0];
            Address[1] = add[1, 0];

            // Default limits here are the float range, not the double range used by the single
            // scalar node.
            Min = x.GetDouble(XmlAttributeNames.Min, float.MinValue);
            Max = x.GetDouble(XmlAttributeNames.Max, float.MaxValue);
            Factor = x.GetDouble(XmlAttributeNames.Factor, 1.0);
            OnChange = XmlUtils.GetAttribute(x, XmlAttributeNames.OnChange, "");

            Label0 = XmlUtils.GetAttribute(x, "label0", "");
            Label1 = XmlUtils.GetAttribute(x, "label1", "");
        }

        public DataTypes DataType { get; }
        public string Unit { get; set; }

        /// <summary>
        /// Private view of both cells at once. The setter writes both in one SetValueTable call, so
        /// the attribute is rewritten once and the event and script fire once even when both halves
        /// change.
        /// </summary>
        private double[] Value
        {
            get
            {
                double[,] val = xmlNode.GetValueTable(XmlAttributeNames.Value, null);
                return new double[2] { val[0, 0], val[1, 0] };
            }
            set
            {
                double[,] val = xmlNode.GetValueTable(XmlAttributeNames.Value, null);
                // Only column 0 of the first two rows is overwritten; every other cell of the
                // table is written back as read.
                if (val[0, 0] != value[0] || val[1, 0] != value[1])
                {
                    val[0, 0] = value[0];
                    val[1, 0] = value[1];
                    xmlNode.SetValueTable(XmlAttributeNames.Value, val);
                    OnPropertyChanged("Value");
                    try
                    {
                        V8.Execute(OnChange);
                    }
                    catch (Exception) { }
                }
            }
        }

        private ushort[] Address { get; }
        public double Min { get; set; }
        public double Max { get; set; }
        public double Factor { get; set; }
        public string OnChange { get; set; }


        /// <summary>
        /// Reads the attribute afresh on each access, so it always reflects the XML.
        /// </summary>
        public double Value0
        {
            get
            {
                double[,] val = xmlNode.GetValueTable(XmlAttributeNames.Value, null);
                return val[0, 0];
            }
            set
            {
                // The whole table is read, one cell changed and the table written back, which
                // leaves the other half untouched.
                double[,] val = xmlNode.GetValueTable(XmlAttributeNames.Value, null);
                if (val[0, 0] != value)
                {
                    val[0, 0] = value;
                    xmlNode.SetValueTable(XmlAttributeNames.Value, val);
                    // Both halves report "Value", so a listener cannot tell which half changed and
                    // has to reread both.
                    OnPropertyChanged("Value");
                    try
                    {
                        V8.Execute(OnChange);
                    }
                    catch (Exception) { }
                }
            }
        }

        public double Value1
        {
            get
            {
                double[,] val = xmlNode.GetValueTable(XmlAttributeNames.Value, null);
                return val[1, 0];
            }
            set
            {
                double[,] val = xmlNode.GetValueTable(XmlAttributeNames.Value, null);
                if (val[1, 0] != value)
                {
                    val[1, 0] = value;
                    xmlNode.SetValueTable(XmlAttributeNames.Value, val);
                    OnPropertyChanged("Value");
                    try
                    {
                        V8.Execute(OnChange);
                    }
                    catch (Exception) { }
                }
            }
        }

        public string Label0 { get; set; }
        public string Label1 { get; set; }

        public ushort Address0 { get { return Address[0]; } }
        public ushort Address1 { get { return Address[1]; } }

        public string Format(double fromModel)
        {
            try
            {
                Double value = Convert.ToDouble(fromModel);
                string formatString = DataUtils.GetFormatString(Factor);
                value /= Factor;
                return value.ToString(formatString);
            }
            catch (Exception)
            {
                throw new FormatException();
            }
        }

        public double Parse(string fromGui)
        {
            try
            {
                fromGui = fromGui.Replace('.', ',');
                double value = double.Parse(fromGui, new CultureInfo("de", false));
                value *= Factor;
                value = DataUtils.AdjustType(value, DataType);
                if (value > Max || value < Min)
                    throw new ArgumentOutOfRangeException();
                return value;
            }
            catch (Exception)
            {
                throw new FormatException();
            }
        }



        public override string ToString()
        {
            return string.Format("{0}, Value='{1}', Unit='{2}', Address='{3}', Min='{4}', Max='{5}'",
                base.ToString(),
                string.Join("|", Value),
                Unit,
                string.Join("|", Address),
                Min,
                Max
                );
        }

        public override string GetDoc()
        {
            // Shows both halves in display units. The unit follows the closing bracket with no
            // space.
            return Label + ": (" + Format(Value0) + " ... " + Format(Value1) + ")" + Unit;
        }

        public override string GetHelp()
        {
            string res = base.GetHelp() + "\n";
            res += "Bereich: (" + Format(Min) + " ... " + Format(Max) + ") " + Unit + "\n";
            return res;
        }

        public decimal DisplayValue0
        {
            get { return (decimal)(Value0 / Factor); }
            set
            {
                if (DisplayValue0 != value)
                {
                    // The decimal is turned into text and parsed again, so it is multiplied by
                    // Factor, fitted to DataType and checked against Min and Max. With Factor 10,
                    // a display value of 2.5 becomes "2.5" or "2,5" (both parse as 2.5) and stores
                    // 25. Out-of-range input throws FormatException out of the setter.
                    Value0 = Parse(value.ToString());
                }
            }

        }

        public decimal DisplayValue1
        {
            get { return (decimal)(Value1 / Factor); }
            set { if (DisplayValue1 != value) { Value1 = Parse(value.ToString()); } }

        }

        /// <summary>
        /// Display limits in display units, a limit beyond the decimal range as the end of that
        /// range; writes are ignored.
        /// </summary>
        public decimal DisplayMin { get { return Min / Factor <= (double)decimal.MinValue ? decimal.MinValue : (decimal)(Min / Factor); } set { } }
        public decimal DisplayMax { get { return Max / Factor >= (double)decimal.MaxValue ? decimal.MaxValue : (decimal)(Max / Factor); } set { } }
    }
}
