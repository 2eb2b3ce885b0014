/*
 * Lists table-style privileges (select, insert, update, delete, control, alter, index) that
 * grantees of one type hold on a nickname, read from SYSCAT.TABAUTH. Init registers the statement
 * for DB2 LUW from 8.1. Each instance copies it and binds schema, nickname and grantee type. Done
 * condenses rows only on z/OS connections, then captions and converts the privilege columns.
 */
namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
	using System;
	using System.Collections.Generic;
	using Quest.Toad.DB2.Common;
	using Quest.Toad.DB2.DB;
	using Quest.Toad.Db;

	public sealed class NicknameGrantsTrl : BaseGrantsTrl
	{
		public static void Init()
		{
			_sqlNicknameAuth = new Sql(typeof(NicknameGrantsTrl), "EditNicknamePrivileges", "Edit Nickname Privileges", StrNicknameGrants, DB2TypeNames.DB2, "8.1");
		}

		public NicknameGrantsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = _sqlNicknameAuth;

			Name = GlobalString.Nicknames;
			// Matches (TabSchema, TabName, GranteeType) in that order.
			Parameters = new object[] { Parser.Schema, Parser.DatabaseObject, GranteeTypeChar() };
		}

		/// <summary>
		/// Handle the done event by renaming headers.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="args">The event args.</param>
		protected override void Done(object sender, EventArgs args)
		{
			// The condense step depends on Connection.Type, so on DB2 LUW the rows reach
			// captioning unchanged.
			if (Connection.Type == DB2TypeNames.DB2ZOS)
			{
				DBUtil.CondenseGrants(FastTable, true);
			}

			SetColumnCaptions(
				new Dictionary<string, string>
				{
					{ "GRANTEE", DB2Captions.Grantee },
					{ "GRANTOR", DB2Captions.Grantor },
					{ "SELECT", DB2Captions.Select },
					{ "INSERT", DB2Captions.Insert },
					{ "UPDATE", DB2Captions.Update },
					{ "DELETE", DB2Captions.Delete },
					{ "CONTROL", DB2Captions.Control },
					{ "INDEX", DB2Captions.Index },
					{ "ALTER", DB2Captions.Alter }
				});

			string[] columns = { "SELECT", "INSERT", "UPDATE", "DELETE", "CONTROL", "ALTER", "INDEX", "REFERENCE" };
			DBUtil.ReplaceGrant(FastTable, columns);

			base.Done(sender, args);
		}

		/// <summary>
		/// Aliases turn each *AUTH column into the short upper-case names that the caption map and
		/// column list use.
		/// </summary>
		private const string StrNicknameGrants =
		@"
SELECT Grantee, Grantor, SELECTAUTH  as Select,  INSERTAUTH as Insert, UPDATEAUTH  as Update, 
    DELETEAUTH as Delete, CONTROLAUTH as Control, ALTERAUTH  as Alter, INDEXAUTH  as Index 		
FROM SYSCAT.TABAUTH 
WHERE (TabSchema, TabName, GranteeType) = (?, ?, ?)  
ORDER BY Grantee, Grantor 
FOR FETCH ONLY with UR";
		private static Sql _sqlNicknameAuth;
	}
}
