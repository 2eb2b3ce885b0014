/*
 * Loads the grants held on one DB2 schema and shows them in a grants view. Init registers
 * statements on the static sqlSchemaAuth: a base LUW query, a wider LUW query tagged "11.0", and a
 * z/OS query against sysibm.sysschemaauth. Init must run before any instance is built, because the
 * constructor copies that static into this.Sql. The constructor binds the schema name from the trl
 * as the only parameter, and GetControl attaches the trl to a grants view. Done then reshapes the
 * fetched FastTable by platform before localizing the captions and the TYPE values.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Schema
{
    /// <summary>
    /// Summary description for SchemaAuth.
    /// </summary>
    sealed public class SchemaAuthTrl : SchemaAuthBaseTrl, ITrlHelpTopic
    {
        /// <summary>
        /// Shared by every instance and null until Init runs, so a trl built before Init gets a
        /// null Sql.
        /// </summary>
        static private Sql sqlSchemaAuth;
        /// <summary>
        /// Grouping by grantee and grantee type gives one row per grantee, and MAX merges the flags
        /// of several grant rows: for example, 'N' and 'Y' for CREATEINAUTH collapse to 'Y' because
        /// 'Y' sorts after 'N'. The single ? is filled from Parameters.
        /// </summary>
        static private string strSchemaAuth = "SELECT \r\n" +
                                                "				GRANTEE,\r\n" +
			    							    "				GRANTEETYPE as TYPE,\r\n" +
			    							    "				MAX(CREATEINAUTH) as CREATEINAUTH, \r\n" +
			                                    "				MAX(DROPINAUTH) as DROPINAUTH, \r\n" +
			                                    "			  MAX(ALTERINAUTH) as ALTERINAUTH\r\n" +
			    							    "			FROM SYSCAT.SCHEMAAuth \r\n" +
			    							    "			WHERE SCHEMANAME = ? \r\n" +
			    							    "			GROUP BY GRANTEE, GRANTEETYPE\r\n" +
			    							    "			FOR FETCH ONLY with UR";


        /// <summary>
        /// Builds a new Sql object on every call, replacing any earlier one, and then registers the
        /// variant statements on it with their platform and version tags.
        /// </summary>
        static public void Init()
        {
            sqlSchemaAuth = new Quest.Toad.Db.Sql(typeof(SchemaAuthTrl), "ShowSchemaPrivileges", "Show Privileges", strSchemaAuth, "DB2", "8.1");

            //LUW 11 and higher statement selects additional columns.
            string strSchemaAuth_LUW_11 = "SELECT \r\n" +
                                                "				GRANTEE,\r\n" +
                                                "				GRANTEETYPE as TYPE,\r\n" +
                                                "				MAX(CREATEINAUTH) as CREATEINAUTH, \r\n" +
                                                "				MAX(DROPINAUTH) as DROPINAUTH, \r\n" +
                                                "			  MAX(ALTERINAUTH) as ALTERINAUTH,\r\n" +
                                                "        MAX(SELECTINAUTH) as SELECTINAUTH,\r\n" +
                                                "        MAX(INSERTINAUTH) as INSERTINAUTH,\r\n" +
                                                "        MAX(UPDATEINAUTH) as UPDATEINAUTH,\r\n" +
                                                "        MAX(DELETEINAUTH) as DELETEINAUTH,\r\n" +
                                                "        MAX(EXECUTEINAUTH) as EXECUTEINAUTH,\r\n" +
                                                "        MAX(SCHEMAADMAUTH) as SCHEMAADMAUTH,\r\n" +
                                                "        MAX(ACCESSCTRLAUTH) as ACCESSCTRLAUTH,\r\n" +
                                                "        MAX(DATAACCESSAUTH) as DATAACCESSAUTH,\r\n" +
                                                "        MAX(LOADAUTH) as LOADAUTH\r\n" +
                                                "			FROM SYSCAT.SCHEMAAuth \r\n" +
                                                "			WHERE SCHEMANAME = ? \r\n" +
                                                "			GROUP BY GRANTEE, GRANTEETYPE\r\n" +
                                                "			FOR FETCH ONLY with UR";
            
            // Keeps the base query's GROUP BY and MAX folding, so the extra authority columns
            // collapse per grantee in the same way.
            sqlSchemaAuth.Add(strSchemaAuth_LUW_11, "DB2", "11.0");

            // The z/OS statement does no grouping, so it returns one row per grantee and grantor
            // pair, ordered by both, with names right-trimmed by sysibm.rtrim; Done condenses
            // these rows after the fetch.
            sqlSchemaAuth.Add("SELECT sysibm.rtrim(grantee) AS GRANTEE, sysibm.rtrim(grantor) AS GRANTOR, \r\n" +
                                                    "                                                   CREATEINAUTH, ALTERINAUTH, DROPINAUTH FROM sysibm.sysschemaauth\r\n" +
                                                    "                                                   WHERE schemaname = ?\r\n" +
                                                    "                                                   ORDER BY GRANTEE, GRANTOR\r\n" +
                                                    "                                                   FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
	    }
        public SchemaAuthTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // The parsed DatabaseObject is the schema name that fills the ? in whichever statement
            // runs.
            TrlParser parser = new TrlParser(trl);
            this.Sql = sqlSchemaAuth;
            base.Description = DB2Captions.Grants;
            base.Name = this.Description;
            base.Parameters = new object[] { parser.DatabaseObject };
        }
        /// <summary>
        /// Reuses the previous control when it is already an ObjectGrantsViewControl, so moving
        /// between grant trls keeps one view and only rebinds its Trl; any other control is
        /// replaced with a new view.
        /// </summary>
        protected override Control GetControl(Control previous)
        {
            ObjectGrantsViewControl view;
            if (previous is ObjectGrantsViewControl)
            {
                view = (ObjectGrantsViewControl)previous;
            }
            else
            {
                view = new ObjectGrantsViewControl();
            }
            view.Trl = this;
            return view;
        }

        protected override void Done(object sender, EventArgs args)
        {
            // Base handling runs first so that base.FastTable holds the fetched rows before they
            // are reshaped.
            base.Done(sender, args);
            FastTable table = base.FastTable;
            if (base.Connection.Type == "DB2ZOS")
            {
                // The z/OS rows are condensed by DBUtil.CondenseGrants, and AcceptChanges then
                // commits the edits that step made to the table.
                DBUtil.CondenseGrants(table, true);
                table.AcceptChanges();
                table.Columns[0].Caption = DB2Captions.Grantor;
                table.Columns[1].Caption = DB2Captions.Grantee;
            }
            else
            {
                // The LUW statements return GRANTEE and then the TYPE alias as their first two
                // columns.
                table.Columns[0].Caption = DB2Captions.Grantee;
                table.Columns[1].Caption = DB2Captions.GranteeType;
            }

            // Needed to localize table.
            Localize();
            // Still needed to localize data.
            string[] columnNames = new string[] { "TYPE" };
            // Only the TYPE column has its values rewritten; that column is produced by the LUW
            // statements through the GRANTEETYPE alias.
            DBUtil.ReplaceUGtoUserGroup(table, columnNames);

            return ;
        }
        /// <summary>
        /// Always reports DB2Captions.Grants, the same value the constructor writes to
        /// base.Description and then copies into Name.
        /// </summary>
        public override string Description
        {
            get
            {
                return DB2Captions.Grants;
            }
        }
        
        #region ITrlHelpTopic Members

        /// <summary>
        /// Uses topic "1003" in Toad.chm, the same pair that SchemaDependencyTrl sets in its
        /// constructor.
        /// </summary>
        public string HelpTopic
        {
            get { return "1003"; }
        }

        public string HelpFile
        {
            get { return "Toad.chm"; }
        }

        #endregion

    }
}
