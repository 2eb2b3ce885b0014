/*
 * Lists the contexts in which a given DB2 for z/OS role is used, and shows them in a grid. The
 * static Init builds the shared query, and each constructor instance picks it up and binds the
 * parsed object name as the role parameter. When the query finishes, Done sets column captions and
 * turns the flag column into Yes/No text. Show then either binds this instance to a grid or puts a
 * copy of the fetched table into it.
 */
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security
{
	public sealed class RoleContextsTrl : DB2BaseSqlTrl, ITrlShowCopy
	{
		#region Members
		/// <summary>
		/// The first branch gives each context's default role, flagged 'Y'. The second gives each
		/// role granted to an authid within a context, flagged blank. A role that is both a default
		/// and a granted role yields two rows.
		/// </summary>
		private const string StrRoleContextsZos = "\r\n" +
			"SELECT TRUSTED_CONTEXT, AUTHID, DEFAULTCONTEXTROLE\r\n" +
			"FROM\r\n" +
			"(\r\n" +
				"SELECT NAME AS TRUSTED_CONTEXT, SYSTEMAUTHID AS AUTHID, DEFAULTROLE AS ROLE, 'Y' AS DEFAULTCONTEXTROLE\r\n" +
				"FROM SYSIBM.SYSCONTEXT\r\n" +
				"\r\n" +
				"UNION ALL\r\n" +
				"\r\n" +
				"SELECT NAME AS TRUSTED_CONTEXT, AUTHID, ROLE, ' ' AS DEFAULTCONTEXTROLE\r\n" +
				"FROM SYSIBM.SYSCONTEXT c\r\n" +
				"INNER JOIN SYSIBM.SYSCONTEXTAUTHIDS ca\r\n" +
				"  ON ca.CONTEXTID = c.CONTEXTID\r\n" +
			") t\r\n" +
			"WHERE ROLE = ?\r\n";

		/// <summary>
		/// This is null until Init runs, so Init must be called before any constructor.
		/// </summary>
		private static Sql _sqlRoleContexts;
		#endregion
		#region Constructors
		protected override void Done( object sender, System.EventArgs args )
		{
			SetColumnCaptions( new Dictionary<string, string>()
			{
				{"TRUSTED_CONTEXT", Global.GetString("Trusted Context")},
				{"AUTHID", DB2Captions.AuthorizationID},
				{"DEFAULTCONTEXTROLE", Global.GetString("Default Context Role")}
			} );

			SetCellValues( new Dictionary<string, IDictionary<string, string>>()
			{ { "DEFAULTCONTEXTROLE", DictionaryYesNo } }
			);

			base.Done( sender, args );
		}

		public static void Init()
		{
			_sqlRoleContexts = new Sql( typeof( RolePropertyTrl ), "ShowRoleContexts", "Show Role Contexts", StrRoleContextsZos, "DB2ZOS", "9.1" );
		}

		public RoleContextsTrl(string trl, IConnection conn) : base(trl, conn)
		{
			Sql = _sqlRoleContexts;
			Name = GlobalString.TrustedContexts;
			// The parsed name fills the query's single ? placeholder.
			Parameters = new object[] {Parser.DatabaseObject};
		}
		#endregion
		#region Public methods
		public override System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
		{
			return Show( previous, false );
		}
		#endregion
		#region ITrlShow
		public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous, bool copy)
		{
			// An existing grid control is reused; for any other control, or null, a new one is
			// made.
			BaseGridViewControl c = previous is BaseGridViewControl? (BaseGridViewControl) previous : new BaseGridViewControl();

			if (copy)
			{
				// The grid gets a detached copy of the table, so later refreshes leave this view
				// unchanged.
				c.Grid.DataSource = FastTable.Copy();
			}
			else
			{
				c.Trl = this;
			}

			return c;
		}

		public System.Windows.Forms.Control Show()
		{
			return Show( null );
		}
		#endregion
		#region ITrlShowExtended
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
