/*
 * Lists package privileges for grantees of one type, using sysibm.syspackauth on z/OS and
 * syscat.packageauth on DB2 LUW. Init registers both texts. Each instance binds the first
 * qualifier, the package name and the grantee type. Done chooses its condense and conversion steps
 * by Connection.Type, because the two texts return different privilege columns.
 */
namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
	using System;
	using System.Collections.Generic;
	using Quest.Toad.DB2.Common;
	using Quest.Toad.DB2.DB;
	using Quest.Toad.Db;

	public sealed class PackageGrantsTrl : BaseGrantsTrl
	{
		public static void Init()
		{
			_sqlPackageAuth = new Sql(typeof(PackageGrantsTrl), "EditPackagePrivileges", "Edit Package Privileges", StrPackageGrantsZos, DB2TypeNames.DB2ZOS, "8.1");
			_sqlPackageAuth.Add(StrPackageGrantsLuw, DB2TypeNames.DB2, "8.1");
		}

		public PackageGrantsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = _sqlPackageAuth;

			Name = GlobalString.Packages;
			// Parser.Schema fills collid on z/OS and pkgschema on LUW.
			Parameters = new object[] { Parser.Schema, Parser.DatabaseObject, GranteeTypeChar() };
		}

		/// <summary>
		/// Handle the done event by renaming headers.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="args">The event args.</param>
		protected override void Done(object sender, EventArgs args)
		{
			if (Connection.Type == DB2TypeNames.DB2ZOS)
			{
				DBUtil.CondenseGrants(FastTable, true);
			}

			// The caption map covers the columns of both texts, COPYAUTH from z/OS and CONTROLAUTH
			// from LUW.
			SetColumnCaptions(
				new Dictionary<string, string>
				{
					{ "GRANTEE", DB2Captions.Grantee },
					{ "GRANTOR", DB2Captions.Grantor },
					{ "COPYAUTH", DB2Captions.Copy },
					{ "CONTROLAUTH", DB2Captions.Control },
					{ "BINDAUTH", DB2Captions.Bind },
					{ "EXECUTEAUTH", DB2Captions.Execute }
				});

			// z/OS returns BINDAUTH, COPYAUTH and EXECUTEAUTH, while LUW returns CONTROLAUTH,
			// BINDAUTH and EXECUTEAUTH, so each branch lists exactly its own text's columns.
			if (Connection.Type == DB2TypeNames.DB2ZOS)
			{
				string[] columns = { "BINDAUTH", "COPYAUTH", "EXECUTEAUTH" };
				DBUtil.ReplaceGrant(FastTable, columns);
			}
			else
			{
				string[] columns = { "CONTROLAUTH", "BINDAUTH", "EXECUTEAUTH" };
				DBUtil.ReplaceGrant(FastTable, columns);
			}

			base.Done(sender, args);
		}

		private const string StrPackageGrantsZos =
		@"
SELECT 
    SYSIBM.RTRIM(Grantee) as GRANTEE, SYSIBM.RTRIM(Grantor) as GRANTOR, 
    BINDAUTH, COPYAUTH, EXECUTEAUTH  
from sysibm.syspackauth 
where collid = ? and name = ? and granteetype = ? 
order by Grantee, Grantor 
FOR FETCH ONLY with UR";

		private const string StrPackageGrantsLuw =
		@"
SELECT 
    Grantee, Grantor, 
    CONTROLAUTH, BINDAUTH, EXECUTEAUTH  
from syscat.packageauth 
where pkgschema = ? and pkgname = ? and granteetype = ? 
order by Grantee, Grantor 
FOR FETCH ONLY with UR";

		private static Sql _sqlPackageAuth;
	}
}
