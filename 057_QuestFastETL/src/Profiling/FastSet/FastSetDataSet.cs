using System.Data;

namespace Quest.FastETL.Profiling.FastSet
{
    /// <summary>
    /// The data set a profiling report binds to: an "Overview" table with one row per profiled
    /// column, filled by the profiler that made the results.
    /// </summary>
    public class FastSetDataSet : DataSet
    {
        public FastSetDataSet() : base("FastSet")
        {
            var overview = Tables.Add("Overview");
            overview.Columns.Add("Column", typeof(string));
            overview.Columns.Add("Rows", typeof(int));
            overview.Columns.Add("Nulls", typeof(int));
            overview.Columns.Add("Distinct", typeof(int));
        }
    }
}
