// Stand-in for Devart dotConnect for MySQL (not served): only the members the parts call.
using System;
using System.Data.Common;

namespace Devart.Data.MySql
{
    /// <summary>An error the MySQL server reported (never thrown here: the parts connect through MySql.Data).</summary>
    public class MySqlException : DbException
    {
        public MySqlException(string message) : base(message) { }
        public MySqlException(string message, Exception inner) : base(message, inner) { }
    }
}
