/*
 * Lists stored procedures, either in one schema or across every schema, and turns each result row
 * into a ProcedureTrl. Init must run first: it registers the query variants in
 * CommonSql.ListProcedures and creates ListAllProceduresSql. Without it, the no-schema constructor
 * assigns a null Sql. The constructor chooses between the two queries by whether the location
 * names a schema. CreateTrl then reads the columns that query returns. The type helpers turn an
 * object type into a folder caption and an icon.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Oracle.Trl.Privileges;
using System.Windows.Forms;
using System.Windows;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Common;

namespace Quest.Toad.Oracle.Trl.Procedures {
	public class ProcedureListTrl : SqlTrl, ITrlImages, ITrlHelpTopic, ITrlListSource, ITrlExtraColumnsAvailable, ITrlTypeExtended {
		/// <summary>
		/// Stays 0 in the no-schema case, because only the schema constructor sets it.
		/// </summary>
		private int imageIndex = 0;

		public ProcedureListTrl (string trl, TrlParser parser, IConnection conn) : base(trl, conn) {
			// With a schema, the query is bound to it as :f1 and the caption and icon follow the
			// parsed type; without one, the all-schema query runs with no parameters.
			if (Parser.Schema != null) {
				Name = ConvertTypeName(parser.Type);
				this.Parameters = new Object[] { parser.Schema };
				this.Description = string.Format("{0} {1}", Name, parser.Schema);
				Sql = CommonSql.ListProcedures;
				this.imageIndex = GetImageIndex(parser.Type);
			}
			else {
				Sql = ListAllProceduresSql;
				this.Description = GlobalString.Procedures;
			}
		}

		public ProcedureListTrl (string trl, IConnection conn) : this(trl, new TrlParser(trl), conn) { }

		protected override void Done (object sender, EventArgs args) {
			base.Done(sender, args);

		}

		public override string Name {
			get {
				return GlobalString.Procedures;
			}
		}
		#region styles 9i
		/// <summary>
		/// {0} picks the dba_ or all_ dictionary views. debuginfo becomes 'true'/'false' and
		/// defaults to 'false' when no probe row exists. AUTHID defaults to CURRENT_USER. Rows are
		/// ordered by type, then name.
		/// </summary>
		private static string sqlProcedures9i = @"SELECT o.object_name, o.object_type, DECODE (o.status, 'VALID', 'true', 'false') valid, o.last_ddl_time, o.object_id, o.created, NVL((select DECODE(NVL (c.debuginfo, 'F'), 'T', 'true', 'F', 'false') from sys.all_probe_objects c where c.object_id = o.object_id), 'false') debuginfo, (SELECT NVL (p.AUTHID, 'CURRENT_USER') AUTHID FROM SYS.{0}_procedures p WHERE owner = :f1 and object_name(+) = o.object_name GROUP BY object_name, AUTHID) AUTHID , STATUS FROM SYS.{0}_objects o WHERE o.owner = :f1 AND object_type = 'PROCEDURE' ORDER BY 2, 1";
		#endregion
		#region styles 8i
		/// <summary>
		/// Same column layout as the 9i query, with AUTHID always NULL.
		/// </summary>
		private static string sqlProcedures8i = @"SELECT object_name, object_type, DECODE (status, 'VALID', 'true', 'false') valid, last_ddl_time, object_id, created, NVL((select DECODE(NVL (c.debuginfo, 'F'), 'T', 'true', 'F', 'false') from sys.all_probe_objects c where c.object_id = o.object_id), 'false') debuginfo, NULL AUTHID , STATUS FROM SYS.{0}_objects o WHERE owner = :f1 AND object_type = 'PROCEDURE' ORDER BY 2, 1";
		#endregion
		protected override object EncapsulateData (object data) {
			return new FilterLiveCache(this, data);
		}

		public static void Init ( ) {
			#region 9i
			// Each query is registered once for DBA and once for non-DBA users, with the matching
			// view prefix.
			CommonSql.ListProcedures.Add(string.Format(sqlProcedures9i, "dba"), "Oracle", "9.0", "DBA");
			CommonSql.ListProcedures.Add(string.Format(sqlProcedures9i, "all"), "Oracle", "9.0", "NONDBA");

			#endregion
			#region 8i
			CommonSql.ListProcedures.Add(string.Format(sqlProcedures8i, "dba"), "Oracle", "8.1", "DBA");
			CommonSql.ListProcedures.Add(string.Format(sqlProcedures8i, "all"), "Oracle", "8.1", "NONDBA");

			#endregion
			// Needs to exist before any no-schema instance is created.
			ListAllProceduresSql = new Sql(typeof(ProcedureListTrl), "ListAllProcedures", "List all procedures in the server instance");
			#region sqlProcedures7_8

			ListAllProceduresSql.Add(string.Format(sqlProceduresAll, "dba"), "Oracle", "8.1", "DBA");
			ListAllProceduresSql.Add(string.Format(sqlProceduresAll, "all"), "Oracle", "8.1", "NONDBA");
			#endregion
		}

		protected override ITrl CreateTrl (FastRow row) {
			ProcedureTrl trl;
			if (Parser.Schema == null) {
				// In the all-schema query, column 8 is owner, so the location becomes
				// list/owner/name and the schema is shown. No row is passed on here.
				trl = new ProcedureTrl(Location + "/" + TrlParser.Encode(row[8].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
				trl.ShowSchema = true;
			}
			else {
				// In schema mode the full row is passed to the new node.
				trl = new ProcedureTrl(Location + "/" + TrlParser.Encode(row[0]), Connection, row);
			}
			return trl;
		}

		#region sqlProcedures 8.1 All
		/// <summary>
		/// Column order: name, type, valid, last DDL, id, created, debuginfo, STATUS, owner;
		/// CreateTrl depends on owner being index 8.
		/// </summary>
		private static string sqlProceduresAll = @"SELECT   object_name, object_type, DECODE (status,'VALID', 'true', 'false') valid, last_ddl_time, object_id, created, NVL((SELECT   DECODE(NVL(c.debuginfo, 'F'),'T', 'true', 'F','false')FROM  sys.all_probe_objects c WHERE c.object_id = o.object_id), 'false'), STATUS, owner FROM   SYS.{0}_objects o WHERE   object_type = 'PROCEDURE' ORDER BY   owner, object_name";
		private static Sql ListAllProceduresSql;
		#endregion

		/// <summary>
		/// Unrecognised types fall back to the Procedures caption.
		/// </summary>
		public static string ConvertTypeName (string typeName) {
			switch (typeName) {
				case "PROCEDURE":
					return Global.GetString("Procedures");
				case "FUNCTION":
					return Global.GetString("Functions");
				case "PACKAGE":
					return Global.GetString("Packages");
				case "PACKAGE BODY":
					return Global.GetString("Package Bodies");
			}
			return Global.GetString("Procedures");
		}
		/// <summary>
		/// Package and package body share one icon; unknown types get the procedure icon.
		/// </summary>
		public static int GetImageIndex (string typeName) {
			switch (typeName) {
				case "PROCEDURE":
					return ImageList.Procedure;
				case "FUNCTION":
					return ImageList.Function;
				case "PACKAGE":
					return ImageList.Package;
				case "PACKAGE BODY":
					return ImageList.Package;
			}
			return ImageList.Procedure;
		}

		#region ITrlImages Members

		public int ImageIndex {
			get {
				return this.imageIndex;
			}
		}

		public int SelectedImageIndex {
			get {
				return imageIndex;
			}
		}
		public int StateImageIndex {
			get {
				return -1;
			}
		}

		#endregion

		#region ITrlHelpTopic Members

		public string HelpTopic {
			get {
                return  "";
			}
		}

		public string HelpFile {
			get {
                return  "";
			}
		}
		#endregion

		#region ITrlListSource Members

		public bool Sources {
			get {
				return true;
			}
		}

		#endregion

		#region ITrlListCaption Members

		public string Caption {
			get {
				return Description;
			}
		}

		#endregion

		#region ITrlMakerHandler Members

		public string DeeperTrlLocation {
			get {
				return null;
			}
		}

		#endregion

		#region ITrlExtraColumnsAvailable Members

		public virtual List<TrlExtraColumn> ExtraColumnsAvailable {
			get {
				List<TrlExtraColumn> columns = new List<TrlExtraColumn>();
				columns.Add(new SimpleExtraColumn(Global.GetString("Status"), "STATUS",false));
				// "3" refers to the last_ddl_time column position in the list queries.
				columns.Add(new SimpleExtraColumn(Global.GetString("Last DDL"), "3", false));
				return columns;
			}
		}

		#endregion

		#region ITrlAvailableInSchema Members

		public bool AvailableInSchema (string schema) {
			return true;
		}

		#endregion

		#region ITrlTypeExtended Members

		public bool SupportsAllSchemas {
			get {
				return true;
			}
		}

		public bool InSchema {
			get {
				return true;
			}
		}

		public string ParentDescription {
			get {
				return null;
			}
		}

		public string SubFolder {
			get {
				return null;
			}
		}
		#endregion


		#region ITrlCategorized Members

		public bool SupportsColumnCategories {
			get {
				return false;
			}
		}

		#endregion
	}

}
