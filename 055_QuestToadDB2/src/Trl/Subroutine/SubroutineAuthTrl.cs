/*
 * Lists who holds EXECUTE authority on one DB2 routine and displays the grants in a grid node.
 * Init must run before any node is built, because the constructor copies the static Sql object it
 * creates. The constructor binds the routine's schema and specific name to the query's two
 * placeholders. Done then relabels the grantee columns and rewrites grant and grantee-type codes
 * before the base completion runs. Show reuses a passed grid or makes a new one and attaches this
 * node to it.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;


namespace Quest.Toad.DB2.Trl.Subroutine
{
	/// <summary>
	/// Tree node that shows the execute grants on a routine.
	/// </summary>
	public sealed class SubroutineAuthTrl : 
		DB2BaseSqlTrl, ITrlShowExtended, ITrlHelpTopic
	{
		/// <summary>
		/// Joins routine grants to routines by schema and specific name; the two '?' markers take
		/// the schema first and the specific name second, matching the Parameters array built in
		/// the constructor. The EXECUTE alias is the column name Done later rewrites.
		/// </summary>
		private static string strSubroutineAuth = "Select a.Grantee as Grantee, a.GranteeType, a.ExecuteAuth as EXECUTE from syscat.routineAuth a, syscat.routines r where r.RoutineSchema = a.Schema and r.SPECIFICNAME = a.SPECIFICNAME and r.RoutineSchema = ? and r.SPECIFICNAME = ? order by a.Grantee FOR FETCH ONLY with UR";
		/// <summary>
		/// Stays null until Init runs; every node constructed earlier would get a null Sql.
		/// </summary>
		private static Sql sqlSubroutineAuth;
		/// <summary>
		/// Only set when the parsed node type is present; FUNCTION and PROCEDURE map to topic
		/// "1003", any other type or a missing type leaves it null.
		/// </summary>
		private readonly string m_HelpTopicID;

        public static void Init()
        {
            sqlSubroutineAuth = new Sql(typeof(SubroutineAuthTrl),
                "ShowPrivilegesOnSubroutine",
                "Show Privileges on Subroutines",
                strSubroutineAuth,
                "DB2", "8.1");
        }
		public SubroutineAuthTrl(string trl, IConnection conn) : base(trl, conn)
		{
			TrlParser tp = new TrlParser(trl);
			Sql = sqlSubroutineAuth;
			Name = DB2.DB.DB2Captions.Grants;
			// Order must match the placeholders in strSubroutineAuth: schema, then specific name.
			Parameters = new object[] {tp.Schema, tp.DatabaseObject};
			string type = tp.Type;
			if (type != null)
			{
                if ((type == "FUNCTION") || (type == "PROCEDURE"))
                {
                    m_HelpTopicID = "1003";
                }
                else
                {
                    m_HelpTopicID = null;
                }
			}
		}

		protected override void Done(object sender, EventArgs args)
		{
			var dt = FastTable;

			TrlUtil.SetColumnCaption(dt, "GRANTEE", Global.GetString("GRANTEE"));
			TrlUtil.SetColumnCaption(dt, "GRANTEETYPE", Global.GetString("GRANTEE TYPE"));

			// Only the EXECUTE column holds grant codes here, so it is the single column handed to
			// ReplaceGrant.
			string[] cols = new [] { "EXECUTE"};
			DB2.DB.DBUtil.ReplaceGrant(dt, cols);

			foreach (var fr in dt.Rows)
			{
				// Turns each grantee type code into readable text, e.g. "U" becomes "User" and "G"
				// becomes "Group".
				DB2.DB.DBUtil.ReplaceRowValue(fr, "GRANTEETYPE", new[]{"U","G"}, new []{"User","Group"});
			}

			// Runs after the table is rewritten, so anything the base completion does sees the
			// translated values.
			base.Done(sender, args);
		}

		public void BindControlAndData(BaseGridViewControl control)
		{
			control.Trl = this;
		}

		public override System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
		{
			BaseGridViewControl control;
			// Reuses the previous grid when it is already the right control type instead of
			// creating a new one.
			if(previous is BaseGridViewControl)
				control = (BaseGridViewControl) previous;
			else
				control = new BaseGridViewControl();

			BindControlAndData(control);
			return control;
		}

		#region ITrlShow Members

		System.Windows.Forms.Control ITrlShow.Show()
		{
			return Show(null);
		}

		#endregion


		#region ITrlHelpTopic Members

		public string HelpTopic
		{
			get
			{
				return this.m_HelpTopicID;
			}
		}

		public string HelpFile
		{
			get { return "Toad.chm"; }
		}

		#endregion
	}
}
