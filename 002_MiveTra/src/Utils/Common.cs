/*
 * Sample statistics for BasicStats: the extremes and the sum in one pass, and the population
 * standard deviation around a given mean.
 */
using System;

namespace MiveTra.Utils
{
    public static class Common
    {
        public static (double min, double max, double sum) MinMaxSum(double[] values)
        {
            double min = double.MaxValue, max = double.MinValue, sum = 0;
            foreach (double v in values)
            {
                min = Math.Min(min, v);
                max = Math.Max(max, v);
                sum += v;
            }
            return (min, max, sum);
        }

        public static double StDev(double[] values, double mean)
        {
            double squares = 0;
            foreach (double v in values)
            {
                squares += (v - mean) * (v - mean);
            }
            return Math.Sqrt(squares / values.Length);
        }
    }
}
