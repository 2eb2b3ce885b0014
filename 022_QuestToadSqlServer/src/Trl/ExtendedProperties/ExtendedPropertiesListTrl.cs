/*
 * Shows the extended properties of one object, named by its database and up to three
 * sp_addextendedproperty levels held in an ExtendedPropsObjectInfo. The factory builds a TRL from
 * those levels. The constructor binds them as parameters to a query that switches to the database
 * and calls sys.fn_listextendedproperty.
 */
using System.Data.SqlClient;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Doe.Common.ExtendedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.ExtendedProperties
{
    /// <summary>
    /// The extended properties of any object, found by its sp_addextendedproperty levels
    /// (sys.fn_listextendedproperty).
    /// </summary>
    public sealed class ExtendedPropertiesListTrl : SSShowTrl, ITrlWithDatabaseAsSchema
    {
        /// <summary>
        /// The level types and names go through sp_executesql as parameters, so only the database
        /// name is built into the text.
        /// </summary>
        private const string Query = @"DECLARE @sql nvarchar(max)
SET @sql = N'USE ' + QUOTENAME(@DatabaseName) + N';
SELECT CAST(p.name AS nvarchar(128)) AS Name, p.value AS Value
FROM sys.fn_listextendedproperty(NULL, @L0Type, @L0Name, @L1Type, @L1Name, @L2Type, @L2Name) p'
EXEC sp_executesql @sql, N'@L0Type varchar(128), @L0Name sysname, @L1Type varchar(128), @L1Name sysname, @L2Type varchar(128), @L2Name sysname',
  @L0Type, @L0Name, @L1Type, @L1Name, @L2Type, @L2Name";

        public ExtendedPropertiesListTrl(string trl, IConnection conn, ExtendedPropsObjectInfo info)
            : base(trl, conn, BaseExtendedPropertiesTrl.CreateControl)
        {
            Name = Common.Strings.displayExtProperties;
            Statement = Query;
            // A missing level is sent as DBNull, which the function receives as NULL.
            Parameters = new object[]
            {
                new SqlParameter("@DatabaseName", info.DatabaseName),
                new SqlParameter("@L0Type", (object)info.Level0Type ?? System.DBNull.Value),
                new SqlParameter("@L0Name", (object)info.Level0Name ?? System.DBNull.Value),
                new SqlParameter("@L1Type", (object)info.Level1Type ?? System.DBNull.Value),
                new SqlParameter("@L1Name", (object)info.Level1Name ?? System.DBNull.Value),
                new SqlParameter("@L2Type", (object)info.Level2Type ?? System.DBNull.Value),
                new SqlParameter("@L2Name", (object)info.Level2Name ?? System.DBNull.Value)
            };
        }

        public static ExtendedPropertiesListTrl GetExtendedPropertiesListTrl(IConnection conn, ExtendedPropsObjectInfo info)
        {
            // Example: column Id of table dbo.Orders (levels SCHEMA dbo, TABLE Orders, COLUMN Id)
            // gives object part Orders and Extra [Id, dbo]. Missing levels become empty strings.
            TrlParser parser = new TrlParser(conn.TypeTrl)
            {
                Type = "EXTENDEDPROPERTIES",
                Schema = info.DatabaseName,
                DatabaseObject = info.Level1Name ?? info.Level0Name,
                Extra = new[] { info.Level2Name ?? string.Empty, info.Level0Name ?? string.Empty }
            };
            return new ExtendedPropertiesListTrl(parser.Trl, conn, info);
        }
    }
}
