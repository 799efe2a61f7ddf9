/*
 * Wraps one numeric parameter element of a device description. The value is stored in raw units in
 * the element's value attribute, and the GUI sees it divided by Factor. Parse turns typed text
 * back into a raw value: it multiplies by Factor, fits the result to the data type and checks it
 * against Min and Max. Setting Value writes the attribute, raises a property change and runs the
 * OnChange script through V8.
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
    public class XmlScalarParNode : XmlBaseNode, IScalarParNode
    {
        public XmlScalarParNode(
            XmlNode x,
            IDeviceFile deviceFile
            ) : base(x, deviceFile)
        {
            DataType = x.GetDataType();
            // DataSize is indexed by data type, so TotalByteSize is the size of one value of this
            // type.
            TotalByteSize = DataUtils.DataSize[DataType];
            Unit = XmlUtils.GetAttribute(x, XmlAttributeNames.Unit, "");
            Address = x.GetAddress(XmlAttributeNames.Address, 0);

            Factor = x.GetDouble(XmlAttributeNames.Factor, 1.0);
            // Missing min or max attributes leave the whole double range as limits.
            Min = x.GetDouble(XmlAttributeNames.Min, double.MinValue);
            Max = x.GetDouble(XmlAttributeNames.Max, double.MaxValue);
            Value = x.GetDouble(XmlAttributeNames.Value, 0.0);
            OnChange = XmlUtils.GetAttribute(x, XmlAttributeNames.OnChange, "");
        }



        public DataTypes DataType { get; }
        public string Unit { get; set; }

        /// <summary>
        /// Nothing is cached: every read parses the attribute again, so edits made directly in the
        /// XML are seen at once.
        /// </summary>
        public double Value
        {
            get { return xmlNode.GetDouble(XmlAttributeNames.Value, 0.0); }
            set
            {
                // The equality check stops a rewrite of the same number from raising the event or
                // running the script again.
                if (Value != value)
                {
                    xmlNode.SetDouble(XmlAttributeNames.Value, value);
                    OnPropertyChanged("Value");
                    // Any exception from the script is discarded, so a failing OnChange script
                    // neither blocks nor undoes the stored change.
                    try
                    {
                        V8.Execute(OnChange);
                    }
                    catch (Exception) { }
                }
            }
        }


        public ushort Address { get; }
        public double Min { get; set; }
        public double Max { get; set; }

        /// <summary>
        /// Limits are shown in display units, a limit beyond the decimal range as the end of that
        /// range. The empty setters make writes from bindings do nothing.
        /// </summary>
        public decimal DisplayMin { get { return Min / Factor <= (double)decimal.MinValue ? decimal.MinValue : (decimal)(Min / Factor); } set { } }
        public decimal DisplayMax { get { return Max / Factor >= (double)decimal.MaxValue ? decimal.MaxValue : (decimal)(Max / Factor); } set { } }

        public double Factor { get; set; }
        public string OnChange { get; }

        /// <summary>
        /// Divides a raw value by Factor and formats it with the pattern GetFormatString derives
        /// from Factor. With Factor 10, a raw 235 becomes 23.5 before formatting. Any failure is
        /// rethrown as FormatException.
        /// </summary>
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


        /// <summary>
        /// Same conversion as Format(double), applied to the current Value.
        /// </summary>
        public string Format()
        {
            try
            {
                Double value = Convert.ToDouble(Value);
                string formatString = DataUtils.GetFormatString(Factor);
                value /= Factor;
                return value.ToString(formatString);
            }
            catch (Exception)
            {
                throw new FormatException();
            }
        }


        /// <summary>
        /// Dots become commas, so "23.5" and "23,5" both parse as German decimals. With Factor 10
        /// either gives 235, which AdjustType fits to DataType before the Min/Max check. A dot can
        /// never act as a thousands separator: "1.000" reads as 1. Parse errors and range errors
        /// both surface as FormatException.
        /// </summary>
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
            return string.Format("{0}, Type='{1}', Value='{2}', Unit='{3}', Address='{4}', Min='{5}', Max='{6}'",
                base.ToString(),
                DataType,
                Value,
                Unit,
                Address,
                Min,
                Max
                );
        }

        public override string GetDoc()
        {
            return Label + ": " + Format() + Unit;
        }

        public override string GetHelp()
        {
            string res = base.GetHelp() + "\n";
            // Raw Min and Max go through Format, so the help text shows the range in display
            // units.
            res += "Bereich: (" + Format(Min) + " ... " + Format(Max) + ") " + Unit + "\n";
            return res;
        }

        public string Header
        {
            get
            {
                // The header is the label alone when Unit is null or empty; otherwise it is label,
                // slash, unit.
                if (!String.IsNullOrEmpty(Unit))
                {
                    return Label + "/" + Unit;
                }
                else
                {
                    return Label;
                }
            }
        }


        public decimal DisplayValue
        {
            get { return (decimal)(Value / Factor); }
            // Setting a display value multiplies it back by Factor without going through Parse:
            // 23.5 with Factor 10 stores 235.
            set { if (DisplayValue != value) { Value = (double)value * Factor; } }

        }
    }
}
