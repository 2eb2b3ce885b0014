/*
 * Works out which SQL dialect an ODBC connection speaks. It runs small date-conversion queries in
 * a fixed order and stops at the first one that does not fail. getDBSyntaxType sends each probe
 * through getSQLResult, which opens the connection when needed and turns a failed query into its
 * error text. A probe is therefore judged only by whether that text contains "ERROR".
 */
using System;
using System.Data.Odbc;
using Quest.Analytics.Model.Enums;

namespace Quest.Talsaro.ToadSTSdb
{
    public static class ToadSTSdbConnectionExtension
    {
        /// <summary>
        /// The order is Oracle, MySQL, SQL Server, then two DB2 forms, and the first probe whose
        /// text lacks the uppercase "ERROR" decides the result. If every probe's text contains it,
        /// SQLServerODBC is returned as the fallback. All probes share one connection, which stays
        /// open afterwards.
        /// </summary>
        public static odbcSQLSyntaxType getDBSyntaxType(this OdbcConnection c)
        {

            string rgcs = "02/14/1973";
            
            string res = "";
            res = getSQLResult(c, string.Format("select to_date('{0}','mm/dd/yyyy') from dual", rgcs));

            if (!res.Contains("ERROR"))
            {
                return odbcSQLSyntaxType.oracle;
            }

            res = getSQLResult(c, string.Format("select str_to_date('{0}','%m/%d/%Y')", rgcs));
            if (!res.Contains("ERROR"))
            {
                return odbcSQLSyntaxType.mysql;
            }

            res = getSQLResult(c, string.Format("select convert(datetime, '{0}', 101)", rgcs));
            if (!res.Contains("ERROR"))
            {
                return odbcSQLSyntaxType.SQLServer;
            }

            res = getSQLResult(c, string.Format("select to_date('{0}','mm/dd/yyyy') from SYSIBM.dual", rgcs));
            if (!res.Contains("ERROR"))
            {
                return odbcSQLSyntaxType.DB2;
            }

            // This second DB2 probe uses a different sample value and format mask. It reads from
            // SYSIBM.sysdummy1 instead of SYSIBM.dual.
            res = getSQLResult(c, string.Format("select To_date('{0}', 'YYYY-MM-DD HH24:MI:SS') from SYSIBM.sysdummy1", "1989-08-07 00:00:00"));
            if (!res.Contains("ERROR"))
            {
                return odbcSQLSyntaxType.DB2;
            }
            
            return odbcSQLSyntaxType.SQLServerODBC;
        }


        /// <summary>
        /// Returns the first column of the last row read, "" when the query yields no rows, or the
        /// exception message when executing or reading throws.
        /// </summary>
        public static string getSQLResult(OdbcConnection c, string sql)
        {
            string res = "";
            // Only a closed connection is opened, and it is not closed here. Open sits outside the
            // try, so an error from it reaches the caller instead of becoming result text.
            if (c.State == System.Data.ConnectionState.Closed)
            {
                c.Open();
            }
            using (OdbcCommand cmd = new OdbcCommand(sql, c))
            {
                try
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            res = reader[0].ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    res = ex.Message;
                }
            }
            return res;
        }

    }
}
