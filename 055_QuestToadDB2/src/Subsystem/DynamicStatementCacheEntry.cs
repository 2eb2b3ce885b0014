/*
 * Holds one row of dynamic statement cache data as a flat set of mutable auto-properties with
 * upper-case, column-style names. The class has no logic, so every value is whatever a caller last
 * assigned.
 */
using System;

namespace Quest.Toad.DB2.Subsystem
{
    /// <summary>
    /// There is no constructor and no validation, so until it is set each string is null, each
    /// number is 0 and each DateTime is DateTime.MinValue.
    /// </summary>
    public sealed class DynamicStatementCacheEntry
    {
        public int STMT_ID { get; set; }
        public string STMT_TOKEN { get; set; }
        public string COLLID { get; set; }
        public string PROGRAM_NAME { get; set; }
        public string STMT_TEXT { get; set; }
        public string INV_DROPALT { get; set; }
        public string INV_REVOKE { get; set; }
        public string INV_LRU { get; set; }
        public string INV_RUNSTATS { get; set; }
        /// <summary>
        /// CACHED_TS, STAT_TS and EXPLAIN_TS are non-nullable DateTime, so an unset timestamp
        /// cannot be told apart from a real DateTime.MinValue.
        /// </summary>
        public DateTime CACHED_TS { get; set; }
        public int USERS { get; set; }
        public int COPIES { get; set; }
        public int LINES { get; set; }
        public string PRIMAUTH { get; set; }
        public string CURSQLID { get; set; }
        public string BIND_QUALIFIER { get; set; }
        public string BIND_ISO { get; set; }
        public string BIND_CDATA { get; set; }
        public string BIND_DYNRL { get; set; }
        public string BIND_DEGRE { get; set; }
        public string BIND_SQLRL { get; set; }
        public string BIND_CHOLD { get; set; }
        public DateTime STAT_TS { get; set; }
        /// <summary>
        /// These STAT_ counters are 32-bit ints, so they top out at 2,147,483,647.
        /// </summary>
        public int STAT_EXEC { get; set; }
        public int STAT_GPAG { get; set; }
        public int STAT_SYNR { get; set; }
        public int STAT_WRIT { get; set; }
        public int STAT_EROW { get; set; }
        public int STAT_PROW { get; set; }
        public int STAT_SORT { get; set; }
        public int STAT_INDX { get; set; }
        public int STAT_RSCN { get; set; }
        public int STAT_PGRP { get; set; }
        /// <summary>
        /// From here to STAT_SUS_OTHW the STAT_ values are doubles rather than integer counts, so
        /// they can hold fractions.
        /// </summary>
        public double STAT_ELAP { get; set; }
        public double STAT_CPU { get; set; }
        public double STAT_SUS_SYNIO { get; set; }
        public double STAT_SUS_LOCK { get; set; }
        public double STAT_SUS_SWIT { get; set; }
        public double STAT_SUS_GLCK { get; set; }
        public double STAT_SUS_OTHR { get; set; }
        public double STAT_SUS_OTHW { get; set; }
        public int STAT_RIDLIMT { get; set; }
        public int STAT_RIDSTOR { get; set; }
        public DateTime EXPLAIN_TS { get; set; }
        public string SCHEMA { get; set; }
        public string STMT_ROWID { get; set; }
        public string BIND_RO_TYPE { get; set; }
        public int BIND_RA_TOT { get; set; }
        /// <summary>
        /// Each Int64 property ending in B has the name of an int property above plus a trailing B,
        /// and gives 64-bit range where the unsuffixed int would top out.
        /// </summary>
        public Int64 STAT_EXECB { get; set; }
        public Int64 STAT_GPAGB { get; set; }
        public Int64 STAT_SYNRB { get; set; }
        public Int64 STAT_WRITB { get; set; }
        public Int64 STAT_EROWB { get; set; }
        public Int64 STAT_PROWB { get; set; }
        public Int64 STAT_SORTB { get; set; }
        public Int64 STAT_INDXB { get; set; }
        public Int64 STAT_RSCNB { get; set; }
        public Int64 STAT_PGRPB { get; set; }
        public Int64 STAT_RIDLIMTB { get; set; }
        public Int64 STAT_RIDSTORB { get; set; }
        public string LITERAL_REPL { get; set; }
        /// <summary>
        /// The doubles after LITERAL_REPL continue the STAT_SUS_ group above, again as fractional
        /// values.
        /// </summary>
        public double STAT_SUS_LATCH { get; set; }
        public double STAT_SUS_PLATCH { get; set; }
        public double STAT_SUS_DRAIN { get; set; }
        public double STAT_SUS_CLAIM { get; set; }
        public double STAT_SUS_LOG { get; set; }
    }
}
