/*
 * Computes summary statistics of a sample once, in the constructor, and exposes them as read-only
 * fields. Common.MinMaxSum supplies the extremes and sum, and Common.StDev supplies the spread.
 */
using System;

namespace MiveTra.Utils
{
    public class BasicStats
    {
        public readonly int Count;
        public readonly double Min;
        public readonly double Max;
        public readonly double Sum;
        public readonly double Mean;
        public readonly double StDev;
        public readonly double StdErr;

        public BasicStats(double[] values)
        {
            if (values == null)
            {
                throw new ArgumentNullException();
            }
            Count = values.Length;
            // An empty array leaves every field but Count at zero. For {2, 4, 6}, Sum is 12, Mean
            // is 4 and StdErr is StDev divided by √3.
            if (Count > 0)
            {
                (double min, double max, double sum) = Common.MinMaxSum(values);
                Min = min;
                Max = max;
                Sum = sum;
                Mean = Sum / Count;
                StDev = Common.StDev(values, Mean);
                StdErr = StDev / Math.Sqrt(Count);
            }
        }
    }
}
