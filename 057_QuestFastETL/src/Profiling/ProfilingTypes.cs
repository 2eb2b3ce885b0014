using System;
using Quest.FastData;

namespace Quest.FastETL.Profiling
{
    [Flags]
    public enum ProfilingOptionFlags
    {
        None = 0,
        Basic = 1,
        Distinct = 2,
        Unique = 4,
        Statistics = 8,
        Patterns = 16,
        Domains = 32,
        Histogram = 64,
        Everything = Basic | Distinct | Unique | Statistics | Patterns | Domains | Histogram
    }

    public enum ProfilingSampleType
    {
        TopRows,
        FirstNRows = TopRows,
        FirstRows = TopRows,
        RandomSample,
        Random = RandomSample
    }

    /// <summary>Kinds of data a profiler recognises in text; the low bit marks padded (trimmed) values.</summary>
    [Flags]
    public enum DatatypeTypes
    {
        Integer = 0,
        IntegerTrim = 1,
        Date = 2,
        DateTrim = Date | IntegerTrim,
        Double = 4,
        DoubleTrim = Double | IntegerTrim,
        UnsignedInteger = 6,
        UnsignedIntegerTrim = UnsignedInteger | IntegerTrim,
        String = 8,
        StringTrim = String | IntegerTrim
    }

    /// <summary>The result of profiling one data set.</summary>
    public interface IProfileResult : IDisposable
    {
        BaseProfiler Profiler { get; }
        ProfilingOptions Options { get; }
        int Count { get; }
        DateTime Timestamp { get; }
        IColumnProfilerResult GetColumnData(string column);
        FastTable GetFullData();
    }

    /// <summary>The profile of one column; -1 (or NaN) where a figure was not computed.</summary>
    public interface IColumnProfilerResult
    {
        IProfileResult ParentResult { get; }
        string ColumnName { get; }
        int Nulls { get; }
        int Missing { get; }
        int Distinct { get; }
        int Unique { get; }
        double Variance { get; }
    }
}
