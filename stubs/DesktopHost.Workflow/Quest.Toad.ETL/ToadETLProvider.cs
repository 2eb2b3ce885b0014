// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.ETL
{
    /// <summary>Runs the import/export and profiling steps on a database type (its SQL texts are overridable).</summary>
    public partial class ToadETLProvider
    {
        public ToadETLProvider(string type, IETLDatabaseAccess databaseAccess)
        {
            ProfilerIdentifier = type;
            DatabaseAccess = databaseAccess;
        }

        public string ProfilerIdentifier { get; private set; }
        public IETLDatabaseAccess DatabaseAccess { get; private set; }

        /// <summary>Compares two tables' key columns (counts of matching rows and NULLs).</summary>
        protected virtual string LeftJoinText
        {
            get
            {
                return "SELECT e.acol, j.bcol, c.cnt, d.cnt, c.nulcnt, d.nulcnt, e.ccol\r\n  FROM (SELECT SUM(CASE WHEN {3} THEN 0 ELSE 1 END) AS nulcnt, COUNT(1) AS cnt FROM {0} f) c,\r\n       (SELECT SUM(CASE WHEN {4} THEN 0 ELSE 1 END) AS nulcnt, COUNT(1) AS cnt FROM {1} g) d,\r\n       (SELECT SUM(CASE WHEN {6} THEN 0 ELSE 1 END) AS acol, SUM(CASE WHEN {5} AND {6} THEN 1 ELSE 0 END) AS ccol\r\n          FROM (SELECT * FROM {0} j WHERE {9}) a LEFT JOIN {1} b ON {2}) e,\r\n       (SELECT SUM(CASE WHEN {7} THEN 1 ELSE 0 END) AS bcol\r\n          FROM {1} h WHERE {10} AND NOT EXISTS (SELECT 1 FROM {0} i WHERE {8})) j";
            }
        }

        public string GetLeftJoinText() { return LeftJoinText; }
    }
}
