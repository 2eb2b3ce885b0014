/*
 * Shows the schema privileges held by one grantee for DB2 LUW and z/OS. Init registers four query
 * texts in one static Sql, tagged by platform type and version: LUW 8.1, LUW 11.0 with more
 * authority columns, z/OS 8.1 and z/OS 9. Done reshapes the loaded FastTable through ProcessDone,
 * which condenses and hides GRANTEE only on DB2ZOS and takes its captions and grant columns from
 * SchemaAuthBaseTrl. For a copy of a view that has not loaded, GetColumns picks the column set by
 * platform and major version.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
    /// <summary>
    /// User Auth Trl
    /// </summary>
    public sealed class UserSchemaAuthTrl : BaseAuthTrl, ITrlShowCopy
    {
        #region Private Constants

        /// <summary>
        /// The inner join with SYSCAT.SCHEMATA keeps only grants on schemas present in the catalog.
        /// The placeholders are grantee type, then grantee.
        /// </summary>
        const string StrSchemaAuth = @"
SELECT 
    a.SCHEMANAME as SCHEMA, a.GRANTOR, CREATEINAUTH,
    DROPINAUTH , ALTERINAUTH
FROM SYSCAT.SCHEMAAuth as a, SYSCAT.SCHEMATA as t
WHERE GRANTEETYPE = ? AND a.SCHEMANAME = t.SCHEMANAME AND
GRANTEE = ?
ORDER BY a.SCHEMANAME, GRANTOR
FOR FETCH ONLY with UR";

        /// <summary>
        /// Uses the same join and filter as the base query, adding the data, admin and load
        /// authorities at the schema level.
        /// </summary>
        const string StrSchemaAuth_LUW11 = @"
SELECT 
    a.SCHEMANAME as SCHEMA, a.GRANTOR, 
    CREATEINAUTH,
    DROPINAUTH,
    ALTERINAUTH,
    SELECTINAUTH,
    INSERTINAUTH,
    UPDATEINAUTH,
    DELETEINAUTH,
    EXECUTEINAUTH,
    SCHEMAADMAUTH,
    ACCESSCTRLAUTH,
    DATAACCESSAUTH,
    LOADAUTH
FROM SYSCAT.SCHEMAAuth as a, SYSCAT.SCHEMATA as t
WHERE GRANTEETYPE = ? AND a.SCHEMANAME = t.SCHEMANAME AND
GRANTEE = ?
ORDER BY a.SCHEMANAME, GRANTOR
FOR FETCH ONLY with UR";

        /// <summary>
        /// Empty-table layout for LUW below major version 11, as chosen by GetColumns.
        /// </summary>
        readonly FastColumn[] _schemaAuthColumns = {
            new FastColumn("SCHEMA", typeof(string)),
            new FastColumn("GRANTOR", typeof(string)),
            new FastColumn("CREATEINAUTH", typeof(string)),
            new FastColumn("DROPINAUTH", typeof(string))
        };

        /// <summary>
        /// Empty-table layout for LUW at major version 11 or later.
        /// </summary>
        readonly FastColumn[] _schemaAuthColumns_LUW11 = {
            new FastColumn("SCHEMA", typeof(string)),
            new FastColumn("GRANTOR", typeof(string)),
            new FastColumn("CREATEINAUTH", typeof(string)),
            new FastColumn("DROPINAUTH", typeof(string)),
            new FastColumn("ALTERINAUTH", typeof(string)),
            new FastColumn("INSERTINAUTH", typeof(string)),
            new FastColumn("UPDATEINAUTH", typeof(string)),
            new FastColumn("DELETEINAUTH", typeof(string)),
            new FastColumn("EXECUTEINAUTH", typeof(string)),
            new FastColumn("SCHEMAADMAUTH", typeof(string)),
            new FastColumn("ACCESSCTRLAUTH", typeof(string)),
            new FastColumn("DATAACCESSAUTH", typeof(string)),
            new FastColumn("LOADAUTH", typeof(string))
        };


        /// <summary>
        /// Empty-table layout for every DB2ZOS connection. It includes GRANTEE so the hiding in
        /// ProcessDone has a column to work on.
        /// </summary>
        readonly FastColumn[] _schemaAuthColumnsZos = {
            new FastColumn("SCHEMA", typeof(string)),
            new FastColumn("GRANTOR", typeof(string)),
            new FastColumn("GRANTEE", typeof(string)),
            new FastColumn("CREATEINAUTH", typeof(string)),
            new FastColumn("ALTERINAUTH", typeof(string)),
            new FastColumn("DROPINAUTH", typeof(string))
        };
        #endregion

        static Sql _sqlSchemaAuth;
        public static void Init()
        {
            _sqlSchemaAuth = new Sql(typeof(UserSchemaAuthTrl), "ShowPrivilegesOnSchema", "Show Privileges", StrSchemaAuth, "DB2", "8.1");
            _sqlSchemaAuth.Add(StrSchemaAuth_LUW11, "DB2", "11.0");

          // This z/OS text compares the first placeholder with a string literal instead of a
          // GRANTEETYPE column. It still keeps two placeholders in the same order as the other
          // texts.
          _sqlSchemaAuth.Add(@"
SELECT
    SYSIBM.RTRIM(SCHEMANAME) as SCHEMA,
    SYSIBM.RTRIM(GRANTOR) as GRANTOR,
    SYSIBM.RTRIM(GRANTEE) as GRANTEE, 
    CREATEINAUTH,
    ALTERINAUTH,
    DROPINAUTH
FROM SYSIBM.SYSSCHEMAAUTH 
WHERE '' = ? AND GRANTEE = ?
ORDER BY SCHEMANAME, GRANTOR
FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
          
       // Registered under version string 9; unlike the 8.1 text, it filters on GRANTEETYPE.
       _sqlSchemaAuth.Add(@"SELECT
  SYSIBM.RTRIM(SCHEMANAME) as SCHEMA,
  SYSIBM.RTRIM(GRANTOR) as GRANTOR,
  SYSIBM.RTRIM(GRANTEE) as GRANTEE, 
  CREATEINAUTH,
  ALTERINAUTH,
  DROPINAUTH
FROM SYSIBM.SYSSCHEMAAUTH 
WHERE GRANTEETYPE = ? AND GRANTEE = ?
ORDER BY SCHEMANAME, GRANTOR
FOR FETCH ONLY WITH UR", "DB2ZOS", "9");
          
        }

        #region Constructor

        public UserSchemaAuthTrl(string trl, IConnection conn)
            :
            base(trl, conn)
        {
            Sql = _sqlSchemaAuth;
            Name = GlobalString.Schemas;
        }

        #endregion

        #region Override Members

        protected override void Done(object sender, EventArgs args)
        {
            ProcessDone(FastTable);
            base.Done(sender, args);
        }

        private void ProcessDone(FastTable table)
        {
            // Grants are condensed by SCHEMA, the column the schema queries return.
            if (Connection.Type == "DB2ZOS")
            {
                 DBUtil.CondenseGrants(table, true, true, "SCHEMA");
                table.AcceptChanges(); //need this so row state is unchanged and the user can't apply data from the gird
                TrlUtil.HideColumn(table, "GRANTEE"); //we only need this for link up as datatable with stored proc
            }

            // Captions and grant columns come from static members of SchemaAuthBaseTrl, so changes
            // there also change this view.
            SetColumnCaptions(SchemaAuthBaseTrl.localizeDictionary);

            DBUtil.ReplaceGrant(table, SchemaAuthBaseTrl.strArray);
        }

        public override Control Show(Control previous)
        {
            return Show(previous, false);
        }

        public Control Show(Control previous, bool copy)
        {
            // Reuses a previous grid view or makes a new one; the grid options are reapplied on
            // every call.
            BaseGridViewControl bgv = previous as BaseGridViewControl;
            if (bgv == null)
                bgv = new BaseGridViewControl();
            bgv.Grid.AllowOpenInReportDesigner = false;
            bgv.Grid.AllowOpenInTableBrowser = false;
            bgv.Grid.ShowNavigatorPanel = Grid.SettingOverride.False;
            bgv.Grid.ColumnAutoWidth = false;

            if (!copy)
            {
                bgv.Trl = this;
            }
            else
            {
                // An empty table uses GetColumns so its layout follows the connection. It then
                // gets the same ProcessDone treatment as a loaded result.
                if (IsNew)
                {
                    FastTable newTable = new FastTable();
                    newTable.Columns.AddRange(GetColumns());

                    ProcessDone(newTable);
                    bgv.Grid.DataSource = newTable;
                }
                else
                    bgv.Grid.DataSource = FastTable.Copy();

            }
            return bgv;
        }

        /// <summary>
        /// Platform is tested before version, so a DB2ZOS connection gets the z/OS layout whatever
        /// its version. Example: LUW 10.5 has Major 10 and gets the base layout, while LUW 11.1 has
        /// Major 11 and gets the LUW11 layout.
        /// </summary>
        private FastColumn[] GetColumns()
        {
            if (Connection.Type == "DB2ZOS")
            {
                return _schemaAuthColumnsZos;
            }
            if (Connection.Version.Major >= 11)
            {
                return _schemaAuthColumns_LUW11;
            }
            return _schemaAuthColumns;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }

        #endregion

        #region IAddin Members

        public string HelpTopic
        {
            get { return "1003"; }
        }

        #endregion

        #region IHelp Members

        public string HelpFile
        {
            get { return "Toad.chm"; }
        }

        #endregion
    }

}
