/*
 * Lists the groups that hold privileges on one DB2 LUW schema in a plain grid. Init registers a
 * base statement and a longer one tagged "11.0" on the static sqlGroup, which the constructor
 * assigns, so Init must run first. The schema name parsed from the trl is the single parameter.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Dov;
using Quest.Toad.Util;
using Quest.FastData;
using System;

namespace Quest.Toad.DB2.Trl.Schema
{
    /// <summary>
    /// Summary description for SchemaGroupTrl.
    /// </summary>
    public sealed class SchemaGroupTrl : SchemaAuthBaseTrl, ITrlShowExtended
    {
        static private Sql sqlGroup;
        /// <summary>
        /// Filters on GRANTEETYPE = 'G' and does no grouping, unlike SchemaAuthTrl, so a group with
        /// several SCHEMAAUTH rows appears once per row.
        /// </summary>
        static string sqlStatementGroup = "select GRANTEE, CREATEINAUTH, DROPINAUTH, ALTERINAUTH  " +
			"from SYSCAT.SCHEMAAuth  " +
			"where GRANTEETYPE = 'G' AND  SCHEMANAME =  ?  " +
			"for FETCH ONLY with UR";

        //Additional columns added in LUW version 11
        static string sqlStatementGroup_LUW11 = "select GRANTEE,   \r\n  CREATEINAUTH, \r\n  DROPINAUTH, \r\n  ALTERINAUTH,\r\n  SELECTINAUTH,\r\n  INSERTINAUTH,\r\n  UPDATEINAUTH,\r\n  DELETEINAUTH,\r\n  EXECUTEINAUTH,\r\n  SCHEMAADMAUTH,\r\n  ACCESSCTRLAUTH,\r\n  DATAACCESSAUTH,\r\n  LOADAUTH \r\n" +
            "from SYSCAT.SCHEMAAuth \r\n" +
            "where GRANTEETYPE = 'G' AND  SCHEMANAME =  ?\r\n" +
            "for FETCH ONLY with UR";

        static public void Init()
        {
            sqlGroup = new Sql(typeof(SchemaGroupTrl), "ShowGroupPrivileges", "Show Privileges (Group)", sqlStatementGroup, "DB2", "8.1");

            sqlGroup.Add(sqlStatementGroup_LUW11, "DB2", "11.0");

        }
        public SchemaGroupTrl(string trl, Connection conn)
            : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);
            this.Sql = sqlGroup;
            this.Description = Global.GetString("Privileges (Group)");
            this.Name = this.Description;
            this.Parameters = new object[] { parser.DatabaseObject };
        }
        /// <summary>
        /// Localize runs before base.Done here, the reverse of the order used in SchemaAuthTrl.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            //Localize col headers if required.
            Localize();
            base.Done(sender, args);
        }
        #region ITrl Members

        /// <summary>
        /// Return a GridView
        /// </summary>
        /// <param name="previous"></param>
        /// <returns></returns>
        public override Control Show(Control previous)
        {
            // Reuses a previous BaseGridViewControl and rebinds its Trl; otherwise it creates a
            // new grid.
            BaseGridViewControl view = (previous is BaseGridViewControl) ? (BaseGridViewControl)previous : new BaseGridViewControl();
            view.Trl = this;

            return view;
        }

        /// <summary>
        /// The explicit ITrlShow path passes null, so it always gets a new grid.
        /// </summary>
        Control ITrlShow.Show()
        {
            return this.Show(null);
        }
        #endregion
    }
}
