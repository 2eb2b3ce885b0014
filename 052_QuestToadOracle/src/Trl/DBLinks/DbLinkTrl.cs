/*
 * Represents one database link as a tree node with two children, one for its properties and one
 * for its DDL script. Both children are built from this node's location with a suffix added. The
 * node also gives DDL source by generating a script when asked, and builds the DROP statement for
 * the link.
 */
using System.Collections.Generic;
using System.Text;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Oracle.Doe;

namespace Quest.Toad.Oracle.Trl.DBLinks
{

	public sealed class DbLinkTrl : ObjectTrl, ITrlDrop, ITrlSource
	{
		private const string PUBLIC = "PUBLIC";

		public DbLinkTrl(string uri, IConnection conn) : base(uri, conn)
		{
			Description = Global.GetString("DB Link {0}", TrlParser.Decode(Name));
		}

		public override TrlCollection GetTrls()
		{
			DBLinkInfoTrl info = new DBLinkInfoTrl(TrlParser.Decode(Location) + "/PROPERTIES", Connection);
			Quest.Toad.Oracle.Trl.DDLScript.DDLScriptTrl ddlScript = new Quest.Toad.Oracle.Trl.DDLScript.DDLScriptTrl(TrlParser.Decode(Location) + "/SCRIPT", Connection);
			ITrl[] trls = new ITrl[2];
			trls[0] = info;
			trls[1] = ddlScript;
			TrlCollection coll = new TrlCollection(trls);
			TrlParser parser = new TrlParser(Location);
			OracleToadConnection conn = (OracleToadConnection)Connection;
			// The script child is removed only when both conditions hold: the user is not DBA and
			// the link belongs to PUBLIC. DBA users, and links in ordinary schemas, keep both
			// children.
			if (!conn.IsDba && PUBLIC == parser.Schema)
			{
				coll.Remove(ddlScript);
			}
			return coll;
		}

		public override bool InSchema
		{
			get
			{
				return false;
			}
		}

		public override int ImageIndex
		{
			get
			{
				return 84;
			}

		}

		#region ITrlSource Members

		public string Source
		{
			get
			{
				Quest.Toad.Oracle.Trl.DDLScript.DDLScriptTrl ddlScript = new Quest.Toad.Oracle.Trl.DDLScript.DDLScriptTrl(Location + "/SCRIPT", Connection);
				// DDLScript runs the whole generation on the calling thread, so every read of
				// Source or RecreateSource queries the database again.
				return ddlScript.DDLScript;
			}
		}

		public string RecreateSource
		{
			get { return Source; }
		}

		#endregion

		#region ITrlDrop

		public override string DisplayName
		{
			get { return TrlParser.Decode(Name); }
		}

		public string GetDropSql(object options)
		{
			string schema = PUBLIC;
			TrlParser trlParser = new TrlParser(this);
			StringBuilder sb = new StringBuilder();
			sb.Append("DROP ");
			// Example: a link X in schema PUBLIC gives DROP PUBLIC DATABASE LINK "X", and the same
			// link in any other schema gives DROP DATABASE LINK "X". The name is quoted but used
			// exactly as it appears in the URI.
			if (trlParser.Schema.Equals(schema))
				sb.Append(schema).Append(" ");
			sb.Append("DATABASE LINK \"");
			sb.Append(trlParser.DatabaseObject);
			sb.Append("\"");
			return sb.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}

		#endregion

	}
}
