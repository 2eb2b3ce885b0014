/*
 * Supplies ODBC-specific left-join profiling SQL to the ETL layer by overriding LeftJoinText. One
 * of three templates is chosen: a SWITCH-based one for Access, Excel and TextCsv sources, a CASE
 * WHEN one when the subtype is "Impala", and otherwise the base template.
 */
using System;
using Quest.FastETL;
using Quest.Toad.ETL;
using Quest.Toad.Db;

namespace Quest.Toad.Odbc
{
   public class OdbcETLProvider : ToadETLProvider
    {
        /// <summary>
        /// Stays null when the two-argument constructor is used, and only the value "Impala"
        /// changes which template is returned.
        /// </summary>
        private string subProvider;

        public OdbcETLProvider(string type, IETLDatabaseAccess databaseAccess)
            : base(type, databaseAccess)
        { 
        }

        public OdbcETLProvider(string type, string subtype, IETLDatabaseAccess databaseAccess)
            : this(type,databaseAccess)
        {
            this.subProvider = subtype;
        }

        protected override string LeftJoinText
        {
            get
            {
                // The profiler identifier is tested first, so an Access, Excel or TextCsv source
                // gets the SWITCH template even when subProvider is "Impala". The numbered
                // placeholders are filled by the caller, with {0} and {1} used as the two compared
                // tables.
                switch (ProfilerIdentifier)
                {
                    case "Access":
                    case "Excel":
                    case "TextCsv":
                        return "SELECT e.acol, j.bcol, c.cnt, d.cnt, c.nulcnt, d.nulcnt, e.ccol\r\n  FROM (SELECT SUM(SWITCH({3},0,1,1)) AS nulcnt, COUNT(1) AS cnt FROM {0} f) c,\r\n       (SELECT SUM(SWITCH({4},0,1,1)) AS nulcnt, COUNT(1) AS cnt FROM {1} g) d,\r\n       (SELECT SUM(SWITCH({6},0,1,1)) AS acol, SUM(SWITCH({5} AND {6},1,1,0)) AS ccol\r\n          FROM (SELECT * FROM {0} j WHERE {9}) a LEFT JOIN {1} b ON {2}) e,\r\n       (SELECT SUM(SWITCH({7},1,1,0)) AS bcol\r\n          FROM {1} h WHERE {10} AND NOT EXISTS (SELECT 1 FROM {0} i WHERE {8})) j";
                }
                //check for Impala provider
                if (!string.IsNullOrEmpty(subProvider))
                 {
                    // Equals is an ordinal, case-sensitive match, so a subtype such as "impala"
                    // falls through to the base template.
                    if (subProvider.Equals("Impala"))
                        return LeftJoinTextFoImpala;
                }

                return base.LeftJoinText;
            }
        }

        /// <summary>
        /// Keeps the same query shape and placeholder numbering as the SWITCH template. Each
        /// SWITCH(x,0,1,1) becomes CASE WHEN x THEN 0 ELSE 1 END, and each SWITCH(x,1,1,0) becomes
        /// CASE WHEN x THEN 1 ELSE 0 END. The added "AND TRUE" leaves the filter unchanged.
        /// </summary>
        private string LeftJoinTextFoImpala
        {
            get
            {
                //Impala provider doesn’t have SWITCH function, need to use the CASE …. WHEN
                return "SELECT e.acol, j.bcol, c.cnt, d.cnt, c.nulcnt, d.nulcnt, e.ccol\r\n  FROM (SELECT SUM(CASE WHEN {3} THEN 0 ELSE 1 END) AS nulcnt, COUNT(1) AS cnt FROM {0} f) c,\r\n       (SELECT SUM(CASE WHEN {4} THEN 0 ELSE 1 END) AS nulcnt, COUNT(1) AS cnt FROM {1} g) d,\r\n       (SELECT SUM(CASE WHEN {6} THEN 0 ELSE 1 END) AS acol, SUM(CASE WHEN {5} AND {6} THEN 1 ELSE 0 END) AS ccol\r\n          FROM (SELECT * FROM {0} j WHERE {9}) a LEFT JOIN {1} b ON {2}) e,\r\n       (SELECT SUM(CASE WHEN {7} THEN 1 ELSE 0 END) AS bcol\r\n          FROM {1} h WHERE {10} AND TRUE AND NOT EXISTS (SELECT 1 FROM {0} i WHERE {8})) j";
            }
        }

    }
}
