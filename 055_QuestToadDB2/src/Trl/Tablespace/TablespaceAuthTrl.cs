/*
 * Builds a grants view for one DB2 tablespace. Init registers two query variants under one Sql
 * object, one for DB2 and one for DB2ZOS. The constructor then picks parameters by connection type
 * so they fill the chosen variant's placeholders. Results are shown in a grid control, reused when
 * the previous control is already a grid. Captions are set only for DB2ZOS, and the USE and TYPE
 * values are rewritten through DBUtil helpers.
 */
using System;
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using System.Windows.Forms;
using Quest.Toad.Cache;

using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Tablespace
{
	public sealed class TablespaceAuthTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
		#region SQL
		private static Sql sqlTablespaceAuth;
		/// <summary>
		/// The DB2 variant groups by grantee and type and takes MAX of USEAUTH, so each grantee and
		/// type pair appears once. Its single placeholder is the tablespace name.
		/// </summary>
		private static string strTablespaceAuth =
			@"SELECT  
				GRANTEE,
				GRANTEETYPE as Type,
				MAX(USEAUTH) as USE 
			FROM SYSCAT.TBSPACEAUTH 
			WHERE TBSPACE = ?   
			GROUP BY GRANTEE, GRANTEETYPE FOR FETCH ONLY with UR";
		/// <summary>
		/// The DB2ZOS variant joins SYSRESAUTH to SYSTABLESPACE on name and database and keeps
		/// OBTYPE 'R' only. It maps USEAUTH 'Y' and 'G' to text in SQL, and any other code becomes
		/// empty. Its two placeholders are the tablespace name, then the database name.
		/// </summary>
		private static string strTablespaceAuth_ZOS =
			@"SELECT 
          SYSIBM.RTRIM(TS.GRANTEE) as GRANTEE,
          SYSIBM.RTRIM(TS.GRANTOR) as GRANTOR,
          TS.GRANTEETYPE as GRANTEETYPE,           
          case max(TS.USEAUTH)
            when 'Y' then 'Yes'
            when 'G' then 'Yes, Grantable'
            else ''
          end as USEAUTH
        FROM SYSIBM.SYSRESAUTH TS, SYSIBM.SYSTABLESPACE TA
        WHERE OBTYPE =  'R' 
          AND (TS.NAME = ? and TA.DBNAME = ?)
          AND TA.NAME = TS.NAME                          
          AND TS.QUALIFIER = TA.DBNAME
        GROUP BY TS.GRANTEE, TS.GRANTOR, TS.GRANTEETYPE,TS.USEAUTH
        ORDER BY TS.GRANTOR, TS.GRANTEE
        FOR FETCH ONLY with UR";

		#endregion SQL

		/// <summary>
		/// Must run before any instance is built, because the constructor assigns the static
		/// sqlTablespaceAuth that is created here.
		/// </summary>
		public static void Init()
		{
			sqlTablespaceAuth = new Sql(typeof(TablespaceAuthTrl), "ShowTablespacesPrivileges", "Show Privileges", strTablespaceAuth, "DB2", "8.1");
			sqlTablespaceAuth.Add(strTablespaceAuth_ZOS, "DB2ZOS", "8.1");
		}

		public TablespaceAuthTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			TrlParser parser = new TrlParser(trl);
			Sql = sqlTablespaceAuth;
			Description = DB2Captions.Grants;
			Name = Description;
			// Parameter order must match placeholder order, so on DB2ZOS the path's Schema part
			// supplies the DBNAME value. Any other connection type throws.
			switch (conn.Type)
			{
				case "DB2":
					Parameters = new object[] { parser.DatabaseObject };
					break;
				case "DB2ZOS":
					Parameters = new object[] { parser.DatabaseObject, parser.Schema };
					break;
				default:
					throw new global::Quest.Toad.Exceptions.BaseException("Wrong DB2 provider type");
			}
		}

		protected override Control GetControl(Control previous)
		{
			BaseGridViewControl control;
			if (previous is BaseGridViewControl)
			{
				control = (BaseGridViewControl)previous;
			}
			else
			{
				control = new BaseGridViewControl();
			}
			control.Trl = this;
			return control;
		}

		/// <summary>
		/// Only DB2ZOS columns get localized captions; DB2 columns keep the names and aliases the
		/// query returns.
		/// </summary>
		protected override void SetColumnCaptions(FastData.FastTable table)
		{
			switch (Connection.Type)
			{
				case "DB2":
					break;
				case "DB2ZOS":
					TrlUtil.SetColumnCaption(table, "GRANTEE", Global.GetString("Grantee"));
					TrlUtil.SetColumnCaption(table, "GRANTOR", Global.GetString("Grantor"));
					TrlUtil.SetColumnCaption(table, "GRANTEETYPE", Global.GetString("Type"));
					TrlUtil.SetColumnCaption(table, "USEAUTH", Global.GetString("Use"));
					break;
			}
		}

		/// <summary>
		/// One array is reused: its single slot holds USE for ReplaceGrant, then TYPE for
		/// ReplaceUGtoUserGroup.
		/// </summary>
		protected override void ReplaceRowValue(FastData.FastTable table)
		{
			string[] cols = { "USE" };
			DBUtil.ReplaceGrant(table, cols);
			cols[0] = "TYPE";
			DBUtil.ReplaceUGtoUserGroup(table, cols);
		}

		#region ITrlHelpTopic Members

		/// <summary>
		/// The setter discards values, so the constructor's Description assignment changes nothing
		/// and the getter always returns DB2Captions.Grants.
		/// </summary>
		public override string Description
		{
			get
			{
				return DB2Captions.Grants;
			}
			set
			{
			}
		}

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
