/*
 * Represents one stored procedure in the ODBC object tree. Its location string carries the name,
 * the owner and optionally an OID, and Owner, Name and OID are read back from it. Drop statements,
 * PostgreSQL bind parameters and script text are built per driver, mostly by creating a
 * ProcedureSourceTrl and reading its first result row. GetTrls assembles the detail tabs from the
 * scheme definition and adds the script tab when the connection supports procedure source.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Text;
using Quest.FastData;
using Quest.Toad;
using Quest.Toad.Be;
using Quest.Toad.Db;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Editor;
using Quest.Toad.Formatting;
using Quest.Toad.Gui;
using Quest.Toad.Interfaces;
using Quest.Toad.Interfaces.ImageList;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ProcedureList
{
	public sealed class ProcedureTrl : ObjectTrl, ITrlDrop, ITrlDropOption, ICloneable, ITrlSource
	{
		/// <summary>
		/// -1 marks an unknown OID; ProcedureSourceTrl uses the PostgreSQL definition lookup only
		/// for values of 0 or more.
		/// </summary>
		int _oid = -1;

		public ProcedureTrl(string trl, int oid, string procedureName, string owner, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(ProcedureTrl), trl, procedureName, owner) + "/" + oid, conn)
		{
			OID = oid;
		}

		public ProcedureTrl(string trl, string procedureName, string owner, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(ProcedureTrl), trl, procedureName, owner), conn)
		{
			// initialize OID on the reopen of document to parse OID from the location.
			if (Parser.Extra != null && Parser.Extra.Length > 1)
			{
				var extra = Parser.Extra[1];
				int oid;
				if (int.TryParse(extra, out oid))
				{
					OID = oid;
				}
			}
		}

		public override string Description
		{
			get
			{
				return "Procedure " + ProcedureWithOwner;
			}
		}

		public string ProcedureWithOwner
		{
			get
			{
				// Without an owner the bare name is used, e.g. P rather than S.P.
				if (string.IsNullOrEmpty(Owner))
				{
					return this.Name;
				}
				return Owner + "." + Name;
			}

		}

		public string Owner
		{
			get
			{
				if (Parser.Extra != null && Parser.Extra.Length > 0)
				{
					return Parser.Extra[0];
				}
				return string.Empty;
			}
		}

		public override string Name
		{
			get
			{
				return Parser.DatabaseObject;
			}
		}

		#region ITrlDrop Members

		public object DropOptions
		{
			get { return null; }
		}

		public object GenerateSqlDropOptions
		{
			get { return DropOptions; }
		}

		public int OID
		{
			get { return _oid; }
			set { _oid = value; }
		}

		/// <summary>
		/// Driver checks run in this order, so the first match wins; unmatched drivers get a plain
		/// DROP PROCEDURE with TrlScheme.ObjectName.
		/// </summary>
		public string GetDropSql(object options)
		{
			StringBuilder sb = new StringBuilder();
			if (((OdbcToadConnection)Connection).OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				sb.Append(GetDropSqlNetezza());
			}
			else if (((OdbcToadConnection)Connection).IsPostgreSql)
			{
				sb.Append(GetDropSqlPostreSQL());
			}
			else if (((OdbcToadConnection)Connection).OdbcDBType.IndexOf("Teradata", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				sb.Append(GetDropSqlTeradata());
			}
			else if (((OdbcToadConnection)Connection).OdbcDBType.IndexOf("Vertica", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				sb.Append(GetDropSqlVertica());
			}
			else
			{
				sb.Append("DROP PROCEDURE ");
				sb.Append(TrlScheme.ObjectName(this));
			}
			return sb.ToString();
		}

		private string GetDropSqlVertica()
		{
			var sb = new StringBuilder();
			// Each drop helper reads row 0 of a new script trl's table, so it relies on the source
			// query having returned that row.
			ProcedureSourceTrl trl = new ProcedureSourceTrl(this);
			sb.Append("DROP FUNCTION ");
			sb.Append(Name);
			sb.Append(" (");
			// The argument type list is part of the statement, e.g. DROP FUNCTION f (INT,
			// VARCHAR).
			sb.Append(trl.FastTable.Rows[0]["function_argument_type"]);
			sb.Append(")");
			return sb.ToString();
		}

		/// <summary>
		/// Creates one input parameter for each comma-separated entry of the args column, typed
		/// from the trimmed entry and named Param_1, Param_2 and so on. For example, "integer,
		/// text" gives two parameters.
		/// </summary>
		internal OdbcParameterCollection ListOfBindVariablePostgres()
		{
			var bindVariables = new OdbcParameterCollection();
			ProcedureSourceTrl trl = new ProcedureSourceTrl(this);
			var args = trl.FastTable.Rows[0]["args"].ToString();
			// Empty or missing args give an empty collection.
			if (string.IsNullOrEmpty(args)) return bindVariables;

			string[] argList = args.Split(new[] { ',' });

			if (argList.Length > 0)
			{
				for (int i = 0; i < argList.Length; i++)
				{
					string dbType = argList[i];
					if (dbType != null) dbType = dbType.Trim();
					var parameter = (OdbcParameter)Connection.CreateParameter(dbType, null);
					parameter.Direction = ParameterDirection.Input;
					parameter.ParameterName = string.Format("Param_{0}", i + 1);
					bindVariables.Add(parameter);
				}
			}
			return bindVariables;

		}

		string GetDropSqlPostreSQL()
		{
			StringBuilder sb = new StringBuilder();
			ProcedureSourceTrl trl = new ProcedureSourceTrl(this);
			sb.Append("DROP FUNCTION ");
			sb.Append(Name);
			sb.Append(" (");
			// args supplies the signature, e.g. DROP FUNCTION f (integer).
			sb.Append(trl.FastTable.Rows[0]["args"]);
			sb.Append(")");
			return sb.ToString();
		}

		string GetDropSqlTeradata()
		{
			StringBuilder sb = new StringBuilder();
			ProcedureSourceTrl trl = new ProcedureSourceTrl(this);
			sb.Append("DROP ");
			// TABLEKIND M selects DROP MACRO; anything else is dropped as a procedure.
			if (trl.FastTable.Rows[0]["TABLEKIND"].ToString() == "M")
			{
				sb.Append("MACRO ");
			}
			else
			{
				sb.Append("PROCEDURE ");
			}
			sb.Append(Name);
			return sb.ToString();
		}

		string GetDropSqlNetezza()
		{
			StringBuilder sb = new StringBuilder();
			ProcedureSourceTrl trl = new ProcedureSourceTrl(this);
			sb.Append("DROP PROCEDURE ");
			sb.Append(Name);
			// ARGUMENTS is appended right after the name, with no separator.
			sb.Append(trl.FastTable.Rows[0]["ARGUMENTS"]);
			return sb.ToString();
		}
		#endregion

		#region Static Members

		/// <summary>
		/// Opens a new editor seeded with a driver-specific snippet name. An unmatched driver
		/// inserts the empty name, and senders other than the object palette do nothing.
		/// </summary>
		public static void CreateProcedure(object sender, ITrl[] trls)
		{
			if (sender is ObjectPaletteControl objPalette)
			{
				string dbObject = string.Empty;
				if (((OdbcToadConnection)objPalette.Connection).OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					dbObject = "netezza_proc";
				}
				else if (((OdbcToadConnection)objPalette.Connection).IsPostgreSql)
				{
					dbObject = "postgresql_proc";
				}
				else if (((OdbcToadConnection)objPalette.Connection).IsRedShift)
				{
					dbObject = "redshift_proc";
				}
				else if (((OdbcToadConnection)objPalette.Connection).OdbcDBType.IndexOf("Teradata", StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					dbObject = "teradata_proc";
				}
				else if (((OdbcToadConnection)objPalette.Connection).OdbcDBType.IndexOf("DB2/400 SQL", StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					dbObject = "iseries_proc";
				}
				else if (((OdbcToadConnection)objPalette.Connection).OdbcDBType.IndexOf("Vertica", StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					dbObject = "vertica_proc";
				}

				EditorForm editor = new EditorForm();
				editor.InsertSnippet(dbObject);
				editor.Connection = objPalette.Connection;
				editor.SelectedDatabase = objPalette.CurrentSchema;
				Global.MainForm.AddDocument(editor);
			}
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}

		public object Clone()
		{
			// Passes this location, with null name and owner, to the parsing constructor, which
			// reads the OID back from the location.
			return new ProcedureTrl(this.Location, null, null, this.Connection);
		}

		#endregion

		public string Source
		{
			get
			{
				return RecreateSource;
			}
		}

		public string RecreateSource
		{
			get
			{
				// Connections that do not support procedure source get a localized comment
				// instead.
				if (((OdbcToadConnection)Connection).SupportProcedureSource)
				{
					ProcedureSourceTrl procedureSourceTrl = new ProcedureSourceTrl(this);
					return procedureSourceTrl.Source;
				}
				return Global.GetString("/*Toad doesn't support scripting procedures for this database.*/");
			}
		}

		public override int ImageIndex
		{
			get
			{
				// A shared connection is borrowed only to check the driver; both image properties
				// roll it back and release it in finally.
				var conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Shared);
				try
				{
					if (conn.IsVertica)
						return (87);
					return (96);
				}
				finally
				{
					Connection.RollbackConnection(conn);
					Connection.Release(conn);
				}
			}
		}

		public override int SelectedImageIndex
		{
			get
			{
				var conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Shared);
				try
				{
					if (conn.IsVertica)
						return (87);
					return (96);
				}
				finally
				{
					Connection.RollbackConnection(conn);
					Connection.Release(conn);
				}
			}
		}

		public override int StateImageIndex
		{
			get
			{
				return -1;
			}
		}

		/// <summary>
		/// First adds each tab that the scheme lists for this type and that can handle the
		/// connection.
		/// </summary>
		public override TrlCollection GetTrls()
		{
			TrlCollection trls = new TrlCollection();
			SchemeDefinition scheme = ((OdbcToadConnection)Connection).SchemeDefinition;
			TypeTrlDefinition typeTrlDefinition = scheme.GetType(Parser.Type);
			foreach (BaseTrlDefinition def in typeTrlDefinition.TabTrls)
			{
				if (def.CanHandle(Connection))
				{
					trls.Add(def.BaseTrlImplementation.CreateTrl(Connection, Location, def));
				}
			}
			// When this type is the schema type, also adds one child per in-schema type, reusing
			// one parser with the object cleared and Type swapped for each entry.
			if (scheme.SchemaType == typeTrlDefinition)
			{
				TrlParser parser = new TrlParser(this);
				parser.DatabaseObject = null;
				foreach (TypeTrlDefinition def in scheme.Types)
				{
					if (def.InSchema)
					{
						parser.Type = def.Id;
						trls.Add(def.BaseTrlImplementation.CreateTrl(Connection, parser.Trl, def));
					}
				}
			}

			if (((OdbcToadConnection)Connection).SupportProcedureSource)
			{
				// The script tab is added last.
				trls.Add(new ProcedureSourceTrl(this));
			}

			return trls;
		}

		/// <summary>
		/// Counts Input and Input/Output rows, case-insensitively, from the procedure-columns
		/// catalog; Output rows and null type names are skipped. For example, Input, Output and
		/// Input/Output give 2.
		/// </summary>
		public int NumberOfColumnParameters
		{
			get
			{
				int i = 0;
				NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Shared);
				try
				{
					FastTable ft = conn.GetProcedureColumns(Parser.Schema, Name);
					foreach (FastRow fRow in ft.Rows)
					{
						if (fRow["COLUMN_TYPE_NAME"] != null)
						{
							if (fRow["COLUMN_TYPE_NAME"].ToString().Equals("Input", StringComparison.InvariantCultureIgnoreCase) ||
							fRow["COLUMN_TYPE_NAME"].ToString().Equals("Input/Output", StringComparison.InvariantCultureIgnoreCase))
							{
								i++;
							}
						}
					}
				}
				finally
				{
					Connection.RollbackConnection(conn);
					Connection.Release(conn);
				}
				return i;
			}
		}
	}
}
