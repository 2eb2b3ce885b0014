using System;
using System.Data;
using System.Text;

using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Table
{
	/// <summary>
	/// This class is used to retrieve objects of type Tablespaces.
	/// </summary>
    public sealed class TableTablespacesTrl : SqlTrl
	{
		/// <summary>
		/// Shared by every instance and assigned only in Init.
		/// </summary>
		static Sql m_sqlTableTablespacesTrl;
		#region Constructors and Initialization
		/// <summary>
		/// Creates a trl by querying the specified database for objects using the specified trl
		/// </summary>
		/// <param name="trl">The trl defining the objects</param>
		public TableTablespacesTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			//build our parameters array
			Parameters = new object[]{	parser.Schema,
										parser.DatabaseObject
										};
            // This stays null until Init has run, so Init must be called before any instance is
            // built.
            Sql = m_sqlTableTablespacesTrl;
		}

		/// <summary>
		/// Creates a trl by querying the specified database for objects using the specified trl
		/// </summary>
		/// <param name="trl">The trl defining the object</param>
		public TableTablespacesTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

		/// <summary>
		/// Registers the trl and sql info with the automation system
		/// </summary>
		public static new void Init()
		{
            // UNION removes duplicates, so a tablespace holding the data, indexes and long data of
            // a table appears only once. The IS NOT NULL filters drop index and long-data slots
            // that have no tablespace. The partition branches add each data partition's
            // tablespace, plus its long-data tablespace only where that differs from the
            // partition's own. @PARAMETERS1 is the schema and @PARAMETERS2 the table name,
            // matching the order of Parameters. WITH UR reads without waiting on catalog locks.
            m_sqlTableTablespacesTrl = new Sql(typeof(TableTablespacesTrl), "TableTablespaces", "All Tablespaces related to a table", "SELECT TBSPACE AS TSNAME FROM SYSCAT.TABLES WHERE TABSCHEMA = CAST(@PARAMETERS1 AS VARCHAR(128)) AND TABNAME = CAST(@PARAMETERS2 AS VARCHAR(128)) UNION SELECT INDEX_TBSPACE AS TSNAME FROM SYSCAT.TABLES WHERE TABSCHEMA = CAST(@PARAMETERS1 AS VARCHAR(128)) AND TABNAME = CAST(@PARAMETERS2 AS VARCHAR(128)) AND INDEX_TBSPACE IS NOT NULL UNION SELECT LONG_TBSPACE AS TSNAME FROM SYSCAT.TABLES WHERE TABSCHEMA = CAST(@PARAMETERS1 AS VARCHAR(128)) AND TABNAME = CAST(@PARAMETERS2 AS VARCHAR(128)) AND LONG_TBSPACE IS NOT NULL UNION SELECT TBSPACE AS TSNAME FROM SYSCAT.TABLESPACES WHERE TBSPACEID IN (SELECT TBSPACEID FROM SYSCAT.DATAPARTITIONS WHERE TABSCHEMA = CAST(@PARAMETERS1 AS VARCHAR(128)) AND TABNAME = CAST(@PARAMETERS2 AS VARCHAR(128))) UNION SELECT TS.TBSPACE AS TSNAME FROM SYSCAT.DATAPARTITIONS DP, SYSCAT.TABLESPACES TS WHERE DP.LONG_TBSPACEID <> DP.TBSPACEID AND TS.TBSPACEID = DP.LONG_TBSPACEID AND DP.TABSCHEMA = CAST(@PARAMETERS1 AS VARCHAR(128)) AND DP.TABNAME = CAST(@PARAMETERS2 AS VARCHAR(128)) ORDER BY TSNAME FOR FETCH ONLY WITH UR",
                "DB2","8.1");
        }
		#endregion

		#region Overrides

		/// <summary>
		/// The name for the Tablespaces trl class
		/// </summary>
		public override string Name
		{
			get
			{
                return Global.GetString("Table Tablespaces");
			}
		}

		/// <summary>
		/// Overrides behavior to create nested ColumnTrl objects
		/// </summary>
		/// <param name="row">The row resultign from the sql querry</param>
		/// <returns>The created trl</returns>
		protected override ITrl CreateTrl(FastRow row)
		{
			// TrimEnd strips trailing blanks from the catalog name, and Encode keeps the name
			// usable as one segment of the child location path.
			return new ColumnTrl(this.Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()),
										this.Connection);
		}
		#endregion
    }
}
