/*
 * Shows, as a grid, who holds USAGE on a DB2 for z/OS distinct type and who granted it. Init must
 * run before any instance is built, because the constructor copies the static Sql object that Init
 * creates. The constructor parses the trl string for the schema and type name used as query
 * parameters. GetControl reuses a passed-in grid control, and the column hooks set captions and
 * hand USAGE values to DBUtil.ReplaceGrant.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.DistinctType 
{

	internal sealed class DistinctTypeAuthTrl : DB2BaseSqlTrl, ITrlHelpTopic  
	{

		/// <summary>
		/// Returns grantee, grantor and USAGE rows for one distinct type (obtype 'D') with trailing
		/// blanks trimmed, sorted by grantee then grantor, read-only under uncommitted-read
		/// isolation.
		/// </summary>
		private static string strDistinctTypeAuth = @"select 
				sysibm.rtrim(a.grantee) Grantee, sysibm.rtrim(a.grantor) Grantor, a.useauth Usage
			from sysibm.sysresauth a 
			where 
				a.granteetype = '' 
				and a.obtype='D' 
				and a.qualifier = ? 
				and a.name = ? 
			order by a.grantee, a.grantor 
			for fetch only with ur ";

        private static Sql sqlDistinctTypeAuth;

        public static void Init()
        {
            sqlDistinctTypeAuth = new Sql(typeof(DistinctTypePropertyTrl), "ShowPrivilegesOnType",
               "ShowPrivileges on Distinct Type", strDistinctTypeAuth, "DB2ZOS", "8.1");
        }

	    public DistinctTypeAuthTrl( string trl, IConnection conn )
			: base( trl, conn )
		{
            TrlParser parser = new TrlParser(trl);

            Name = Quest.Toad.DB2.DB.DB2Captions.Grants;
            Sql = sqlDistinctTypeAuth; /* it's a zos specific call*/
            // The order must match the placeholders: the schema binds to qualifier and the object
            // name binds to name.
            Parameters = new object[] { parser.Schema, parser.DatabaseObject };
		}

		protected override Control GetControl( Control previous )
		{
			BaseGridViewControl ctl = previous as BaseGridViewControl;
			if( ctl == null )
				ctl = new BaseGridViewControl();
			ctl.Trl = this;

			return ctl;
		}

		protected override void SetColumnCaptions( FastTable table )
		{
            FastTable.Columns["GRANTEE"].Caption = DB2Captions.Grantee;
            FastTable.Columns["GRANTOR"].Caption = DB2Captions.Grantor;
            FastTable.Columns["USAGE"].Caption = DB2Captions.Usage;
		}

		
		protected override void ReplaceRowValue(FastTable table)
		{
			string[] columnNames = {"USAGE"};
			DBUtil.ReplaceGrant(table, columnNames);
		}

       
        #region ITrlHelpTopic Members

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
