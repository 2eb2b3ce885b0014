using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ObjectList
{
	/// <summary>
	/// An object list of a browser definition whose data is the definition's SQL (for the server
	/// version), run with the schema as its "Schema" parameter; one object node per row.
	/// </summary>
	public class ObjectListSqlTrl : BackgroundCachedTrl, ITrlImages, ITrlHasColumnList, ITrlType, ITrlList
	{
		private readonly ObjectListDefinition _definition;
		private readonly DataVersion _version;

		public ObjectListSqlTrl(ObjectListDefinition definition, string trl, IConnection conn)
			: base(trl, conn)
		{
			_definition = definition;
			_version = definition.Definition.GetVersion(conn);
			Name = definition.Description;
			Description = Parser.Schema == null ? definition.Description : Global.GetString("{0} {1}", definition.Description, Parser.Schema);
		}

		public ObjectListDefinition Definition
		{
			get { return _definition; }
		}

		protected override object BackgroundData
		{
			get
			{
				if (_version == null)
					return new FastTable();
				Dictionary<string, object> values = new Dictionary<string, object>();
				values["Schema"] = Parser.Schema;
				values["Owner"] = Parser.Schema;
				Connection connection = (Connection)Connection;
				IDbConnectionRelease release = new IDbConnectionRelease(connection);
				try
				{
					if (_version.SetSchemaFirst && !string.IsNullOrEmpty(Parser.Schema))
						connection.ChangeSchema(release.Session, Parser.Schema);
					if (_version.DataType == DataTypeEnum.Schema)
						return CatalogData(release.Session as Quest.Toad.NativeOdbc.NativeOdbcConnection, _version.SqlOrSchema);
					return connection.QueryTable(_version.SqlOrSchema, _version.GetParameters(values));
				}
				finally
				{
					release.Dispose();
				}
			}
		}

		/// <summary>
		/// The rows of an ODBC catalog collection (the ODBC catalog functions of the driver): Tables,
		/// Views, Procedures, Databases (the catalogs or schemas); an unknown collection or a session that
		/// is not native ODBC gives no rows.
		/// </summary>
		private FastTable CatalogData(Quest.Toad.NativeOdbc.NativeOdbcConnection session, string collection)
		{
			if (session == null)
				return new FastTable();
			// Without a schema in the path: every schema's objects, or, where the driver reports databases as
			// catalogs (MariaDB), those of the connection's current database.
			string schema = !string.IsNullOrEmpty(Parser.Schema) ? Parser.Schema : session.HasCatalogSupport ? session.CurrentSchema : null;
			switch (collection)
			{
				case "Tables": return session.GetTables(schema, Quest.Toad.NativeOdbc.NativeOdbcConnection.TableTypes.Tables) ?? new FastTable();
				case "Views": return session.GetTables(schema, Quest.Toad.NativeOdbc.NativeOdbcConnection.TableTypes.Views) ?? new FastTable();
				case "Procedures":
					if (schema != null)
						return session.GetProcedures(schema) ?? new FastTable();
					// A driver that lists only the current schema's procedures without one (PostgreSQL): those
					// of every schema the schema list shows.
					FastTable all = new FastTable();
					foreach (FastRow row in session.GetSchemaList().Rows)
					{
						FastTable procedures = session.GetProcedures(row[0].ToString());
						if (procedures != null && all.Columns.Count == 0)
							all = procedures.Clone();
						if (procedures != null)
							foreach (FastRow procedure in procedures.Rows)
								all.AddRowAccepted(procedure.ItemArray);
					}
					return all;
				case "Databases": return session.GetSchemaList() ?? new FastTable();
				default: return new FastTable();
			}
		}

		/// <summary>Borrows the connection's session and hands it back.</summary>
		private sealed class IDbConnectionRelease : System.IDisposable
		{
			private readonly Connection connection;
			public IDbConnectionRelease(Connection connection)
			{
				this.connection = connection;
				Session = connection.Db(ConnectionType.Background);
			}
			public System.Data.IDbConnection Session { get; private set; }
			public void Dispose()
			{
				connection.Release(Session);
			}
		}

		public int ImageIndex
		{
			get { return _definition.ImageIndex; }
		}

		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

		public bool HasColumnList
		{
			get { return _definition.ColumnTab != null; }
		}

		public bool InSchema
		{
			get { return _definition.InSchema; }
		}

		public string ParentDescription
		{
			get { return null; }
		}

		public string SubFolder
		{
			get { return null; }
		}

		protected virtual ITrl CreateTrl(FastRow row)
		{
			string name = BaseTrlDefinition.FindColumnString(row, _definition.NameColumn);
			string owner = BaseTrlDefinition.FindColumnString(row, _definition.OwnerColumn);
			// A catalog row is catalog, schema, name, ... (PROCEDURE_* for procedures); a driver that reports
			// databases as catalogs (MariaDB) gives no schema, and the object's schema is its catalog.
			if (_version.DataType == DataTypeEnum.Schema && row.Table.Columns.Count > 2)
			{
				if (string.IsNullOrEmpty(name)) name = System.Convert.ToString(row[2]);
				if (string.IsNullOrEmpty(owner)) owner = System.Convert.ToString(row[1]);
				if (string.IsNullOrEmpty(owner)) owner = System.Convert.ToString(row[0]);
			}
			if (string.IsNullOrEmpty(name) && row.Table.Columns.Count > 0 && row[0] != null)
				name = row[0].ToString();
			if (string.IsNullOrEmpty(name))
				return null;
			// The object's node: this list's location with the row's schema (owner) and name.
			TrlParser parser = new TrlParser(Location);
			parser.Schema = string.IsNullOrEmpty(owner) ? Parser.Schema : owner;
			parser.DatabaseObject = name;
			string trl = parser.Trl;
			ObjectTrl ret = _definition.ListImplementation.CreateObjectTrl(Connection, trl, _definition);
			if (_definition.CommentColumn != null)
				ret.CachedComment = BaseTrlDefinition.FindColumnString(row, _definition.CommentColumn);
			if (_definition.SystemObjectColumn != null)
				ObjectListDefinition.SetSystemObject(ret, BaseTrlDefinition.FindColumnData(row, _definition.SystemObjectColumn));
			return ret;
		}

		public override TrlCollection GetTrls()
		{
			TrlCollection ret = new TrlCollection();
			FastTable table = Data as FastTable;
			if (table == null)
				return ret;
			bool includeSystem = ((OdbcConnectMediator)Connection.ConnectOptions).IncludeSystemTables;
			foreach (FastRow row in table.Rows)
			{
				ObjectTrl subTrl = CreateTrl(row) as ObjectTrl;
				if (subTrl != null && (includeSystem || !subTrl.SystemObject))
					ret.Add(subTrl);
			}
			return ret;
		}
	}
}
