using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Utilities.Common
{
    /// <summary>
    /// Statistics options of one index for a z/OS utility (RUNSTATS, REORG, LOAD STATISTICS):
    /// whether statistics are collected and the correlation statistics to collect.
    /// </summary>
    public class IndexStatisticsZOS : DB2BaseUtilObject
    {
        public IndexStatisticsZOS(string indexSchema, string indexName, DatabaseVersion version)
            : base(indexSchema, indexName)
        {
            DB2InstanceVersion = version;
            Correlation = new CorrelationZOS(version);
            CollectStatistics = true;
        }

        public IndexStatisticsZOS(ITrl indexTrl)
            : this(indexTrl.Parser.Schema, indexTrl.Parser.DatabaseObject, indexTrl.Connection.Version)
        {
            Connection = indexTrl.Connection;
        }

        /// <summary>Name of the index's table.</summary>
        public string TabName { get; set; }

        /// <summary>Creator (schema) of the index's table.</summary>
        public string TabCreator { get; set; }

        public bool CollectStatistics { get; set; }

        public CorrelationZOS Correlation { get; set; }

        /// <summary>The index entry of the utility statement: "schema"."name" followed by its correlation options.</summary>
        public virtual string GetScript(string linePrefix = "")
        {
            if (!CollectStatistics)
                return string.Empty;
            return linePrefix + DB2TrlParser.DoubleQuote(Schema) + "." + DB2TrlParser.DoubleQuote(Name) + " " + Correlation.GetScript(linePrefix + "  ");
        }
    }
}
