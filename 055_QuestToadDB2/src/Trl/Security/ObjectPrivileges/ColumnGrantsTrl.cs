/*
 * Lists column-level privileges that grantees of one type hold on one table's columns, read from
 * Syscat.Colauth on DB2 LUW or Sysibm.SysColAuth on z/OS. Init builds the shared statement once.
 * Each instance copies it and binds schema, table name and grantee type. Once rows are loaded,
 * Done relabels the grid and converts the UPDATE and REFERENCE columns.
 */
namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
	using System;
	using Quest.FastData;
	using Quest.Toad.DB2.Common;
	using Quest.Toad.DB2.DB;
	using Quest.Toad.Db;
	using Quest.Toad.Util;

	public sealed class ColumnGrantsTrl : BaseGrantsTrl
	{
		public static void Init()
		{
			// Must run before any instance is built, because the constructor copies this static
			// field. The LUW text is keyed to DB2 from 8.1, and the z/OS text is added for DB2ZOS.
			_sqlColumnAuth = new Sql(typeof(ColumnGrantsTrl), "EditObjectColumnPrivileges", "Edit Object Column Privileges", StrColumnGrantsLuw, DB2TypeNames.DB2, "8.1");
			_sqlColumnAuth.Add(StrColumnGrantsZos, DB2TypeNames.DB2ZOS, "8.1");
		}

		public ColumnGrantsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = _sqlColumnAuth;

			Name = GlobalString.ColumnGrantsByObject;
			// Order must match the three placeholders: schema, table name, grantee type.
			Parameters = new object[] { Parser.Schema, Parser.DatabaseObject, GranteeTypeChar() };
		}

		/// <summary>
		/// Handle the done event by renaming headers.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="args">The event args.</param>
		protected override void Done(object sender, EventArgs args)
		{
			// With no table, captioning, conversion and base.Done are all skipped.
			if (FastTable == null)
				return;

			FastTable.RenameCaption("NAME", DB2Captions.ColumnName);
			FastTable.RenameCaption("REFERENCE", DB2Captions.Reference);
			FastTable.RenameCaption("UPDATE", DB2Captions.Update);

			string[] columns = { "UPDATE", "REFERENCE" };
			DBUtil.ReplaceGrant(FastTable, columns);

			base.Done(sender, args);
		}

		/// <summary>
		/// Each catalog row holds one privilege. PrivType||Grantable yields a code such as 'UG',
		/// which gives G in Update and N in Reference.
		/// </summary>
		private const string StrColumnGrantsLuw =
		@"
Select ColName as Name, 
    Case PrivType ||Grantable 
    when 'UG' then 'G' 
    when 'UN' then 'Y' 
    else 'N' 
    end as Update, 
    Case PrivType || Grantable 
    when 'RG' then 'G' 
    when 'RN' then 'Y' 
    else 'N' 
    end as Reference, 
    Grantee, Grantor, GranteeType 
From Syscat.Colauth 

Where TabSchema = ? and TabName = ? and GranteeType = ? 
FOR FETCH ONLY with UR";

		private const string StrColumnGrantsZos =
		@"
Select Cols.ColName as Name, 
    Case Cols.Privilege 
    when ' ' then Auth.UpdateAuth 
    else 'N' 
    end as Update, 
    Case Cols.Privilege 
    when 'R' then Auth.ReferencesAuth 
    else 'N' 
    end as Reference, 
    Cols.Grantee, Cols.Grantor 

From Sysibm.SysColAuth Cols 
Left outer join Sysibm.SysTabAuth Auth 
    On Cols.Timestamp = Auth.Timestamp 

Where Cols.Creator = ? and Cols.TName = ? and Cols.GranteeType = ? 
FOR FETCH ONLY with UR";

		private static Sql _sqlColumnAuth;
	}
}
