/*
 * Reads database_properties rows whose name ends in TABLESPACE and exposes the default permanent
 * and temporary tablespace names by row position.
 */
using System.Text;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Tablespace
{
    public sealed class TablespaceDefaults : SqlTrl
    { 
        private static readonly Sql listTablespaceDefaults = new Sql(typeof(TablespaceDefaults), "listGrantsTableView", "Get default tablespaces for the database");

        public TablespaceDefaults(string location, IConnection conn) : base(location, conn)
        {
            Sql = listTablespaceDefaults;
            Name = Description = Util.Global.GetString("Default Tablespaces");
        }


        public static void Init()
        {
            // Rows are ordered by property name; the two properties below depend on that order
            // placing the permanent default first and the temporary one second.
            listTablespaceDefaults.Add(
                "SELECT * FROM database_properties WHERE  property_name like '%TABLESPACE' order by 1",
                "Oracle", "7.3"
            );
        }

        /// <summary>
        /// Takes column 1, the property value, from the first row, so at least one row must be
        /// returned.
        /// </summary>
        public string DefaultPermanentTablespace
        {
            get
            {
                FastTable fastTable = FastTable;
                return fastTable.Rows[0][1].ToString();
            }
        }


        /// <summary>
        /// Takes column 1 of the second row, so at least two rows must be returned.
        /// </summary>
        public string DefaultTemporaryTablespace
        {
            get
            {
                FastTable fastTable = FastTable;
                return fastTable.Rows[1][1].ToString();
            }
        }
   }
}
