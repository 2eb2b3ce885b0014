using System.Data.Odbc;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc
{
    /// <summary>
    /// Quest.Toad.Db.SqlFunction implemented for ODBC.
    /// Takes the first argument and returns it quoted with the ODBC API function
    /// for the driver.
    /// </summary>
    public sealed class OdbcQuoteFunction : SqlFunction
    {
        /// <summary>
        /// Private so only Init creates it; the base constructor with the name "OdbcQuote" is
        /// expected to register the function.
        /// </summary>
        private OdbcQuoteFunction()
            : base("OdbcQuote")
        {
        }

        public override string ImplementCall(Connection conn, string function, string par)
        {
            OdbcConnection odbcconn;
            odbcconn = (OdbcConnection) conn.Db(ConnectionType.Base);
            try
            {
                OdbcCommandBuilder odbcCmdBldr = new OdbcCommandBuilder();
                // Unquoting first keeps an already quoted argument from being quoted twice; the
                // driver's own quote character is used.
                return odbcCmdBldr.QuoteIdentifier(odbcCmdBldr.UnquoteIdentifier(par, odbcconn), odbcconn);
            }
            finally
            {
                // The borrowed base connection is always returned, even if quoting throws.
                conn.Release(odbcconn);
            }
        }

        public override string DescribeCall(string function)
        {
            return Global.GetString("Take the first argument and return it as a quoted literal.");
        }

        /// <summary>
        /// Adds the OdbcQuote call to Toad's SQL evaluator, if it isn't there already.
        /// </summary>
        public static void Init()
        {
            // The instance is discarded; registration relies on the base constructor's side
            // effects.
            new OdbcQuoteFunction();
        }
    }
}
