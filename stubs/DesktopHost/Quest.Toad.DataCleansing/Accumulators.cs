// Stand-in for the desktop host's data-cleansing run state: the running aggregates the calculated-column formulas keep per column and break value.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Quest.Toad.DataCleansing
{
    public static class Accumulators
    {
        /// <summary>Accumulators keyed by "Column*BreakValue".</summary>
        public static Hashtable AccumulatorDictionary = new Hashtable();

        /// <summary>Distinct values (List&lt;string&gt;) keyed by "Column*BreakValue".</summary>
        public static Hashtable DistinctDictionary = new Hashtable();

        /// <summary>The calculated column being evaluated.</summary>
        public static string CurrentColumn = string.Empty;

        public static void Clear()
        {
            AccumulatorDictionary.Clear();
            DistinctDictionary.Clear();
            CurrentColumn = string.Empty;
        }

        public class Accumulator
        {
            public string Column = string.Empty;
            public string BreakColumn = string.Empty;
            public string BreakValue = string.Empty;
            public string Function = string.Empty;
            public double Total;
            public long Count;
            public double percentileVal;
            public List<double> valueList = new List<double>();
        }
    }
}
