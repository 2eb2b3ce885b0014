/*
 * Lists the saved queries of the connection's current database. Init registers the list statement
 * in a shared statement object under MySQL 5.0.0. The constructor binds the current schema as its
 * single parameter. Each result row becomes an SSASQueryTrl with its statement, comment and cube
 * name already filled.
 */
using System;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Data;
using Quest.Toad.Filter;
using System.Text;

namespace Quest.Toad.CloudDB.Trl.SSAS.Queries
{
    public class SSASQueryListTrl : SSASBaseListTrl
    {
        /// <summary>
        /// Type marker also used by SSASQueryColumnTrl when it re-parses a cube column location.
        /// </summary>
        public static readonly string TypeView = "CUBEQUERY";

        public SSASQueryListTrl(string location, IConnection conn) : base (location, conn) {
            Sql = listMSASQuery;
            Description = Global.GetString("Queries ");
            Name = Global.GetString("Queries");

            string db = conn.CurrentSchema(conn.Db());
            Parameters = new object[] { db };
        }

        private static Quest.Toad.Db.Sql listMSASQuery =
          new Quest.Toad.Db.Sql(typeof(SSASQueryListTrl),
          "ShowSSASQuery",
          "Provide all saved queries for a Analysis Services.");

        /// <summary>
        /// Init has to run before a list query, since it is what adds a statement to the shared
        /// listMSASQuery.
        /// </summary>
        public static void Init() {
            string statement =
                   @"Select Query_Name, Sql_Statement, Comment, Cube_Name from _TOADLS.STOREDQUERYTABLE Where Database_Name =  ?";
            listMSASQuery.Add(statement, "MySQL", "5.0.0");
        }
     
        protected override ITrl CreateTrl(FastRow row)
        {
            // Rows from a result without a Query_Name column produce no child object.
            if (!row.Table.Columns.Contains("Query_Name"))
            {
                return null;
            }
            

            // TrimEnd with an empty array trims trailing whitespace; the trimmed name is encoded
            // before it is appended to this location.
            SSASQueryTrl tableTrl = new SSASQueryTrl(Location + "/" + TrlParser.Encode(row["Query_Name"].ToString().TrimEnd(new char[] { })), Connection);
            // Presetting OriginalSql spares the child its lazy lookup of the statement.
            tableTrl.OriginalSql = row["Sql_Statement"].ToString().TrimEnd (new char [] {});
            tableTrl.SetComment(row);
            tableTrl.SetCubeName(row);
            return tableTrl;
        }

        /// <summary>
        /// The getter returns the fixed text "Queries", not the localized value assigned in the
        /// constructor.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Queries";
            }
        }

        public override int ImageIndex
        {
            get
            {
                return (int)ObjectImage.MSASQuery;
            }
        }
    }
}
