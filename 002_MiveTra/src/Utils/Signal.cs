/*
 * Collects a growing series of readings from a scalar parameter node and rebuilds a BasicStats
 * over the whole series after every change.
 */
using System.Collections.Generic;
using System.Linq;
using MiveTra.Interfaces;

namespace MiveTra.Utils
{
    public class Signal
    {
        public List<double> Values { get; private set; } = new List<double>();

        public Signal(IScalarParNode scalarPar)
        {
            ScalarPar = scalarPar;
        }

        public void Update()
        {
            Update(double.Parse(ScalarPar.Format()));
        }

        public void Update(double val)
        {
            Values.Add(val);
            // Stats is recomputed from a fresh copy of all values, so each update costs time in
            // proportion to the series length.
            Stats = new BasicStats(Values.ToArray());
        }

        public void Clear()
        {
            Values.Clear();
            ScalarPar.Value = 0;
            Stats = new BasicStats(Values.ToArray());
        }

        /// <summary>
        /// Null until the first Update or Clear.
        /// </summary>
        public BasicStats Stats { get; private set; }
        public IScalarParNode ScalarPar { get; }
        public int Count { get { return Values.Count; } }
    }
}
