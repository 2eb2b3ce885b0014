/*
 * Extension methods that reduce a sequence of column values to one aggregate, with overloads for
 * doubles, nullable doubles, strings, dates and times, plus median and standard deviation helpers.
 * Each overload switches on AggregateType and returns 0 for the types it does not handle, so the
 * string, date and time overloads give 0 for Sum, Avg, Median and StDev. GetMergeStepFactColumns
 * stands apart from these. It builds the output column list of a union or merge step by cloning
 * paired FactColumns and renaming secondary columns whose names clash with ones already taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Talsaro.IMDDB.Extensions
{
    public static class AggregateFunctionExtensions
    {
        /// <summary>
        /// On empty input, Count, CountDistinct and Sum return 0. Max, Min, Avg and StDev throw
        /// InvalidOperationException from LINQ, and Median throws its own.
        /// </summary>
        public static double ComputeAggregateValue(this IEnumerable<double> values, AggregateType aggType)
        {
            switch (aggType)
            {
                case AggregateType.Count:
                    return values.Count();
                case AggregateType.CountDistinct:
                    return (from v in values select v).Distinct().Count();
                case AggregateType.Max:
                    return Convert.ToDouble((from v in values select v).Max());
                case AggregateType.Min:
                    return Convert.ToDouble((from v in values select v).Min());
                case AggregateType.Sum:
                    return Convert.ToDouble((from v in values select v).Sum());
                case AggregateType.Avg:
                    return Convert.ToDouble((from v in values select v).Average());
                case AggregateType.Median:
                    return Median(values);
                case AggregateType.StDev:
                    return StdDeviation(values);
            }

            return 0;
        }

        public static double ComputeAggregateValue(this IEnumerable<double?> values, AggregateType aggType)
        {
            // Nulls are dropped before every case, so {1, null, 3} gives Count 2, Sum 4 and Avg 2,
            // and an all-null input behaves like an empty one.
            IEnumerable<double> values2 = (from v in values where v.HasValue select v.Value);
            switch (aggType)
            {
                case AggregateType.Count:
                    return values2.Count();
                case AggregateType.CountDistinct:
                    return (from v in values2 select v).Distinct().Count();
                case AggregateType.Max:
                    return Convert.ToDouble((from v in values2 select v).Max());
                case AggregateType.Min:
                    return Convert.ToDouble((from v in values2 select v).Min());
                case AggregateType.Sum:
                    return Convert.ToDouble((from v in values2 select v).Sum());
                case AggregateType.Avg:
                    return Convert.ToDouble((from v in values2 select v).Average());
                case AggregateType.Median:
                    return Median(values2);
                case AggregateType.StDev:
                    return StdDeviation(values2);
            }

            return 0;
        }

        /// <summary>
        /// Max and Min use the default string comparer, so they return the alphabetically highest
        /// or lowest text rather than a numeric extreme: "9" beats "10".
        /// </summary>
        public static Object ComputeStringAggregateValue(this IEnumerable<String> values, AggregateType aggType)
        {
            switch (aggType)
            {
                case AggregateType.Count:
                    return values.Count<String>();
                case AggregateType.CountDistinct:
                    return (from v in values select v).Distinct().Count();
                case AggregateType.Max:
                    return (from v in values select v).Max();
                case AggregateType.Min:
                    return (from v in values select v).Min();
            }

            return 0;
        }

        /// <summary>
        /// Count and CountDistinct include null entries, with null counting as one distinct value.
        /// Max and Min skip nulls and format the chosen value through toIMDDBFormat.
        /// </summary>
        public static Object ComputeDateAggregateValue(this IEnumerable<DateTime?> values, AggregateType aggType)
        {
            switch (aggType)
            {
                case AggregateType.Count:
                    return values.Count<DateTime?>();
                case AggregateType.CountDistinct:
                    return (from v in values select v).Distinct().Count();
                case AggregateType.Max:
                    return (from v in values select v).Max().toIMDDBFormat();
                case AggregateType.Min:
                    return (from v in values select v).Min().toIMDDBFormat();
            }

            return 0;
        }

        /// <summary>
        /// Same as the date overload, except that the extreme is rendered with GetDisplayTime.
        /// </summary>
        public static Object ComputeTimeAggregateValue(this IEnumerable<DateTime?> values, AggregateType aggType)
        {
            switch (aggType)
            {
                case AggregateType.Count:
                    return values.Count<DateTime?>();
                case AggregateType.CountDistinct:
                    return (from v in values select v).Distinct().Count();
                case AggregateType.Max:
                    return (from v in values select v).Max().GetDisplayTime();
                case AggregateType.Min:
                    return (from v in values select v).Min().GetDisplayTime();
            }

            return 0;
        }

        /// <summary>
        /// Sorts the values and takes the middle element, or averages the two middle ones when the
        /// count is even.
        /// </summary>
        public static Double Median(this IEnumerable<double> values)
        {
            Int32 count = values.Count();

            if (count == 0)
                throw new InvalidOperationException("Cannot compute median for an empty set.");

            // For {5, 1, 3}, count is 3 and halfIndex is 1, so sorted {1, 3, 5} yields 3. For {4,
            // 1, 3, 2}, halfIndex is 2 and the result is (2 + 3) / 2 = 2.5.
            Int32 halfIndex = count / 2;
            // The ordered query is deferred, so it is evaluated again by each ElementAt call and
            // values is enumerated more than once.
            var sortedValues = (from v in values orderby v select v);

            if ((count % 2) != 0)
                return Convert.ToDouble(sortedValues.ElementAt(halfIndex));

            Double valueLo = sortedValues.ElementAt(halfIndex - 1),
                        valueHi = sortedValues.ElementAt(halfIndex);

            return Convert.ToDouble((valueLo + valueHi) / 2);
        }

        /// <summary>
        /// Population standard deviation: the square root of the mean squared distance from the
        /// mean, dividing by n rather than n - 1. For {2, 4} the mean is 3 and the squared
        /// distances are 1 and 1, so the result is 1. Empty input throws from Average.
        /// </summary>
        public static Double StdDeviation(this IEnumerable<Double> values)
        {
            var mean = values.Average();
            return Math.Sqrt(values.Average(v => Math.Pow(v - mean, 2)));
        }

        /// <summary>
        /// Builds the column list for a Union or Merge step from pairs of primary (Key) and
        /// secondary (Value) columns. Every added column is the result of Clone() with
        /// ParentFactName set to PrimaryDatasetName, including secondary ones. Step types other
        /// than Union and Merge return an empty list.
        /// </summary>
        public static MirandaList<FactColumn> GetMergeStepFactColumns(this List<KeyValuePair<FactColumn, FactColumn>> MergeColumnList, IIMDBInterface imdb, DataSetFactStepType MergeType,
                        String PrimaryDatasetName, string SecondaryDatasetFriendlyName)
        {
            MirandaList<FactColumn> MergeSelectedFactColumns = new MirandaList<FactColumn>();
            switch (MergeType)
            {
                // A union keeps only the primary side of each pair; the Value column is not
                // consulted.
                case DataSetFactStepType.Union:

                    foreach (var MergeCol in MergeColumnList)
                    {
                        FactColumn newFCol = (FactColumn)MergeCol.Key.Clone();
                        newFCol.ParentFactName = PrimaryDatasetName;
                        MergeSelectedFactColumns.Add(newFCol);
                    }

                    break;
                case DataSetFactStepType.Merge:

                    //first add the primary table columns
                    foreach (var MergeCol in MergeColumnList)
                    {
                        // A side whose internal name is UnselectedMergeColumn contributes no
                        // column from that pair.
                        if (MergeCol.Key.InternalName != "UnselectedMergeColumn")
                        {
                            FactColumn newFCol = (FactColumn)MergeCol.Key.Clone();
                            newFCol.ParentFactName = PrimaryDatasetName;
                            MergeSelectedFactColumns.Add(newFCol);
                        }
                    }
                    List<String> friendlyNames;
                    //Now add secondary Table columns
                    foreach (var MergeFCPair in MergeColumnList)
                    {
                        if (MergeFCPair.Value.InternalName != "UnselectedMergeColumn")
                        {
                            FactColumn newFCol = (FactColumn)MergeFCPair.Value.Clone();
                            newFCol.ParentFactName = PrimaryDatasetName;

                            //check if column names are not present in the temporary list
                            try
                            {
                                // Single throws unless exactly one column already in the list
                                // matches by internal name or case-insensitive friendly name. A
                                // secondary column with no clash therefore reaches the catch
                                // block, and so does one with two or more matches.
                                var matchingCol = (from v in MergeSelectedFactColumns where (v.InternalName == MergeFCPair.Value.InternalName || v.FriendlyName.ToUpper() == MergeFCPair.Value.FriendlyName.ToUpper()) select v).Single();

                                friendlyNames = (from fcol in MergeSelectedFactColumns select fcol.FriendlyName).ToList();
                                // A clash is resolved by prefixing the secondary dataset's
                                // friendly name, so Amount from a secondary named Sales becomes
                                // Sales:Amount. If that prefixed name is already taken too, the
                                // column is not added at all.
                                newFCol.FriendlyName = (SecondaryDatasetFriendlyName + ":" + newFCol.FriendlyName);
                                if (!friendlyNames.Contains(newFCol.FriendlyName))
                                {
                                    // Name, column name and internal name all follow the new
                                    // friendly name, with the internal name passed through
                                    // CatalogGetValidName, and any domain mapping is cleared.
                                    newFCol.Name = newFCol.FriendlyName;
                                    newFCol.Properties.ColumnName = newFCol.FriendlyName;
                                    newFCol.InternalName = imdb.CatalogGetValidName(newFCol.FriendlyName);
                                    if (newFCol.MappedDomainColumn != null)
                                    {
                                        newFCol.MappedDomainColumn = null;
                                    }
                                    // Date and time columns get their DateComponents initialised
                                    // against the clone before it is added, on both the renamed
                                    // and unrenamed paths.
                                    if (newFCol.DataType == Analytics.Model.Enums.DataType.Date || newFCol.DataType == Analytics.Model.Enums.DataType.Time)
                                        newFCol.DateComponents.Initialize(newFCol);
                                    MergeSelectedFactColumns.Add(newFCol);
                                }
                            }
                            catch
                            {
                                // Reached when no single match exists, so the clone is added under
                                // its own names. An exception thrown later inside the try block
                                // also lands here and adds the clone with whatever renaming was
                                // already applied.
                                if (newFCol.DataType == Analytics.Model.Enums.DataType.Date || newFCol.DataType == Analytics.Model.Enums.DataType.Time)
                                    newFCol.DateComponents.Initialize(newFCol);
                                MergeSelectedFactColumns.Add(newFCol);
                            }

                        }
                    }
                    break;

            }
            return MergeSelectedFactColumns;
        }
    }
}
