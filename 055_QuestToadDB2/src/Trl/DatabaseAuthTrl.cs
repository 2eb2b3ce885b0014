/*
 * Shows which grantees hold each database-level authority on one DB2 for z/OS database, read from
 * SYSIBM.SYSDBAUTH. Init must run first, because it builds the shared static Sql object that every
 * constructor assigns. The constructor binds the database name from the TRL as the only query
 * parameter. When results arrive, SetColumnCaptions labels the columns and condenses the grants,
 * ReplaceRowValue passes the authority columns to DBUtil.ReplaceGrant, and GetControl shows the
 * result in a grid. Any connection type other than DB2ZOS makes both the constructor and
 * SetColumnCaptions throw.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Exceptions;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Util.VDT;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl
{
    /// <summary>
    /// Database Auth Trl Class
    /// </summary>
    public sealed class DatabaseAuthTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        /// <summary>
        /// Shared by every instance and null until Init runs, so a node built before Init would be
        /// given a null Sql.
        /// </summary>
        private static Sql sqlDatabaseAuth;

        /// <summary>
        /// Static Init function
        /// </summary>
        public static void Init()
        {
            // Registers only the z/OS statement, under the DB2ZOS provider with version tag 8.1.
            // Each call overwrites the field without checking whether it is already set.
            sqlDatabaseAuth = new Sql(typeof(DatabaseAuthTrl),
                "ShowDatabasesPrivileges",
                "Show Privileges",
                strDatabaseAuth_ZOS, "DB2ZOS", "8.1");
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="trl">The TRL string</param>
        /// <param name="conn">The connection object attached to this node</param>
        public DatabaseAuthTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);

            Sql = sqlDatabaseAuth;
            // The Description setter below discards its value, so Name is read back from the
            // getter and ends up as DB2Captions.Grants.
            Description = DB2Captions.Grants;
            Name = Description;

            string strType = conn.Type;
            switch (strType)
            {
                // The database name from the TRL fills the single ? in WHERE NAME = ?, so the
                // array has exactly one element.
                case "DB2ZOS":
                    Parameters = new object[1] { parser.DatabaseObject };
                    break;
                // Every other connection type, plain DB2 included, fails construction with a
                // BaseException.
                default:
                    throw new BaseException("Wrong DB2 provider type");


            }
        }

        /// <summary>
        /// Returns the BaseGridViewControl
        /// </summary>
        /// <param name="previous">Control to compare to and see if we can use instead of creating a new one</param>
        protected override Control GetControl(Control previous)
        {
            Quest.Toad.Dov.BaseGridViewControl control;

            // Reuses the previous control when it is already a grid; anything else, null included,
            // gets a new grid.
            if (previous is Quest.Toad.Dov.BaseGridViewControl)
                control = (Quest.Toad.Dov.BaseGridViewControl)previous;
            else
                control = new Quest.Toad.Dov.BaseGridViewControl();

            // Set on both reused and new grids, so a reused grid is pointed at this node instead
            // of the one it showed before.
            control.Trl = this;
            return control;
        }

        /// <summary>
        /// Sets the captions for all the function's properties
        /// </summary>
        /// <param name="table">Table to set the captions on</param>
        protected override void SetColumnCaptions(Quest.FastData.FastTable table)
        {
            string strType = Connection.Type;
            switch (strType)
            {
                // Captions are matched by column name, so these names must follow the aliases and
                // column names in the SELECT.
                case "DB2ZOS":
                    TrlUtil.SetColumnCaption(table, "GRANTEE", Global.GetString("Grantee"));
                    TrlUtil.SetColumnCaption(table, "CREATETABAUTH", Global.GetString("Create Tab"));
                    TrlUtil.SetColumnCaption(table, "CREATETSAUTH", Global.GetString("Create TS"));
                    TrlUtil.SetColumnCaption(table, "DBADMAUTH", Global.GetString("DB Adm"));
                    TrlUtil.SetColumnCaption(table, "DBCTRLAUTH", Global.GetString("DB Ctrl"));
                    TrlUtil.SetColumnCaption(table, "DBMAINTAUTH", Global.GetString("DB Maint"));
                    TrlUtil.SetColumnCaption(table, "DISPLAYDBAUTH", Global.GetString("Display DB"));
                    TrlUtil.SetColumnCaption(table, "DROPAUTH", Global.GetString("Drop"));
                    TrlUtil.SetColumnCaption(table, "IMAGCOPYAUTH", Global.GetString("Image Copy"));
                    TrlUtil.SetColumnCaption(table, "LOADAUTH", Global.GetString("Load"));
                    TrlUtil.SetColumnCaption(table, "REORGAUTH", Global.GetString("Reorg"));
                    TrlUtil.SetColumnCaption(table, "RECOVERDBAUTH", Global.GetString("Recover"));
                    TrlUtil.SetColumnCaption(table, "REPAIRAUTH", Global.GetString("Repair"));
                    TrlUtil.SetColumnCaption(table, "STARTDBAUTH", Global.GetString("Start"));
                    TrlUtil.SetColumnCaption(table, "STATSAUTH", Global.GetString("Stats"));
                    TrlUtil.SetColumnCaption(table, "STOPAUTH", Global.GetString("Stop"));
					DBUtil.CondenseGrants(FastTable, false);
                    break;
                default:
                    throw new BaseException("Wrong DB2 provider type");
            }            
        }

        /// <summary>
        /// Replace information on the selected table
        /// </summary>
        /// <param name="table">Table to set the captions on</param>
        protected override void ReplaceRowValue(Quest.FastData.FastTable table)
        {
            // Get Grants
            string[] strsGrant = new string[] { "CREATETABAUTH", "CREATETSAUTH", "DBADMAUTH", 
                                    "DBCTRLAUTH", "DBMAINTAUTH", "DISPLAYDBAUTH", 
                                    "DROPAUTH", "IMAGCOPYAUTH", "LOADAUTH",
                                    "REORGAUTH", "RECOVERDBAUTH", "REPAIRAUTH", 
                                    "STARTDBAUTH", "STATSAUTH", "STOPAUTH"};

            // Every column the SELECT returns except GRANTEE is listed here; a column added to the
            // query has to be added to this list as well.
            DBUtil.ReplaceGrant(table, strsGrant);
        }

        /// <summary>
        /// Gets the object's description
        /// </summary>
        public override string Description
        {
            get { return DB2Captions.Grants; }
            // Assignments are ignored, so the description always stays DB2Captions.Grants.
            set { }
        }

        #region ITRLHelpTopic
        /// <summary>
        /// Returns the HelpTopic of the Object
        /// </summary>
        public string HelpTopic
        {
            get { return "24"; }
        }

        /// <summary>
        /// Returns the HelpFile of the Object
        /// </summary>
        public string HelpFile
        {
            get { return "TS90.chm"; }
        }
        #endregion ITRLHelpTopic Members

        #region SQL
        /// <summary>
        /// SQL listing the privileges on a z/OS database
        /// </summary>
        private static string strDatabaseAuth_ZOS = @"SELECT  
				SYSIBM.RTRIM(GRANTEE) as GRANTEE,			  
				CREATETABAUTH,
				CREATETSAUTH,
				DBADMAUTH,
				DBCTRLAUTH,
				DBMAINTAUTH,
				DISPLAYDBAUTH,
				DROPAUTH,
				IMAGCOPYAUTH,
				LOADAUTH,
				REORGAUTH,
				RECOVERDBAUTH,
				REPAIRAUTH,
				STARTDBAUTH,
				STATSAUTH,
				STOPAUTH
			FROM SYSIBM.SYSDBAUTH 
			WHERE NAME = ?   
			ORDER BY GRANTEE
			FOR FETCH ONLY with UR";
        #endregion

    }
}
