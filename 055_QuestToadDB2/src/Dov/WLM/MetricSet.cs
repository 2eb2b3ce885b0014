/*
 * Declares three internal data holders with no behavior: MetricSet pairs an integer ID with a
 * FastRow, Metric holds a name/value string pair, and Detail holds partition, element and value
 * strings.
 */
using Quest.FastData;

namespace Quest.Toad.DB2.Dov.WLM
{
    internal class MetricSet
    {
        public int Id { get; set; }
        public FastRow Row { get; set; }
    }

    internal class Metric
    {
        public string metric_name { get; set; }
        public string metric_value { get; set; }
    }

    internal class Detail
    {
        public string partition { get; set; }
        public string element { get; set; }
        public string value { get; set; }
    }
}
