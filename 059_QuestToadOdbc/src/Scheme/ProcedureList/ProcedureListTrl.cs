/*
 * Lists the procedures of one schema in the object tree. GenerateData fetches the procedure list
 * through the ODBC connection and, on PostgreSQL, adds an OID column taken from pg_proc. GetTrls
 * turns each cached row into a ProcedureTrl carrying its name, its owner and, when present, its
 * OID. Name and the image indexes ask the connection whether it is Vertica, which gets the label
 * "Functions" and image 87.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ProcedureList
{
	internal sealed class ProcedureListTrl : OdbcCachedTrl, ITrlImages
	{
		public ProcedureListTrl(string trl, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof (ProcedureListTrl), trl, null, null), conn)
		{
		}

		public override TrlCollection GetTrls()
		{
			var tcoll = new TrlCollection();
			var table = (FastTable) Data;
			if (table != null)
			{
				foreach (FastRow row in table)
				{
					var owner = string.Empty;
					var procedureName = row["PROCEDURE_NAME"].ToString();
					// A null or empty PROCEDURE_SCHEM leaves the owner as the empty string.
					if (row["PROCEDURE_SCHEM"] != null && !string.IsNullOrEmpty(row["PROCEDURE_SCHEM"].ToString()))
					{
						owner = row["PROCEDURE_SCHEM"].ToString();
					}

					ProcedureTrl childTrl = null;
					// The OID column exists only when the PostgreSQL join in GenerateData ran. A
					// row that was left unmatched holds no int there, so it falls back to the
					// name-only constructor.
					if (table.Columns.Contains("OID") && row["OID"] is int)
					{
						int oid = (int) row["OID"];
						childTrl = new ProcedureTrl(Location, oid, procedureName, owner, Connection);
					}
					else
					{
						childTrl = new ProcedureTrl(Location, procedureName, owner, Connection);
					}

					AssignExtraColumn(childTrl, owner);
					tcoll.Add(childTrl);
				}
			}
			return (tcoll);
		}

		public override int GetTrlCount()
		{
			var lst = Data as FastTable;
			if (lst != null)
			{
				return (lst.Rows.Count);
			}
			return (0);
		}

		public override string Description
		{
			get { return ("List of Procedures"); }
		}

		/// <summary>
		/// The name presented to the TreeView
		/// </summary>
		public override string Name
		{
			get
			{
				var connection = (NativeOdbcConnection) Connection.Db();

				string p;
				try
				{
					// The return inside try still runs the finally block, so the connection is
					// released on every path.
					if (connection.IsVertica)
					{
						return ("Functions");
					}

					p = connection.DataSourceInformation.ProcedureTerm;
				}
				finally
				{
					Connection.Release(connection);
				}

				// A driver that reports no procedure term gets the default label "Procedures".
				if (string.IsNullOrEmpty(p))
				{
					return ("Procedures");
				}

				return OdbcUtil.ToDisplayName(p, true);
			}
		}

		public int ImageIndex
		{
			get
			{
				var connection = (NativeOdbcConnection) Connection.Db();
				try
				{
					if (connection.IsVertica)
					{
						return (87);
					}

					return (96);
				}
				finally
				{
					Connection.Release(connection);
				}
			}
		}
		public int SelectedImageIndex
		{
			get
			{
				var connection = (NativeOdbcConnection) Connection.Db();
				try
				{
					if (connection.IsVertica)
					{
						return (87);
					}
					else
					{
						return (96);
					}
				}
				finally
				{
					Connection.Release(connection);
				}
			}
		}
		public int StateImageIndex { get { return (-1); } }


		protected override object GenerateData
		{
			get
			{
				var connection = (NativeOdbcConnection) Connection.Db();
				try
				{
					FastTable results = connection.GetProcedures(Parser.Schema);

					// a cheap hack: join proc names with procedure OIDs
					// the result is not per the FastTable specs, but we try to use it wisely
					if (Connection.Type == "PostgreSQL")
					{
						var adapter = (ToadDataAdapter) Connection.Adapter(GetPostgresProceduresOID, Parser.Schema);
						var pgProcedures = adapter.Fill();
						FastTable t = pgProcedures[0];
						// OIDs are attached only when both lists have the same row count. Each
						// result row takes the first remaining pg_proc row with the same name, and
						// that row is then removed. Repeated names therefore get distinct OIDs in
						// order: two rows named f match the first f and then the second f.
						if (t.Rows.Count == results.Rows.Count)
						{
							results.Columns.Add("OID", typeof(Int32));
							foreach (FastRow r in results.Rows)
							{
								FastRow mapRow = null;
								string procedureName = r["PROCEDURE_NAME"].ToString();
								for (var i = 0; i < t.Rows.Count; i++)
								{
									string pgName = t.Rows[i]["name"].ToString();
									if (procedureName.Equals(pgName))
									{
										mapRow = t.Rows[i];
										break;
									}
								}

								// A name with no match stops the loop, leaving that row and every
								// later row without an OID.
								if (mapRow == null)
								{
									break;
								}
								r["OID"] = mapRow["oid"];
								t.Rows.Remove(mapRow);
							}
						}
					}

					return results;
				}
				catch (NativeOdbcException e)
				{
					throw (new DatabaseException(Util.Global.GetString("ODBC Database Error"), Connection, e));
				}
				finally
				{
					Connection.RollbackConnection(connection);
					Connection.Release(connection);
				}
			}
		}

		// Matches the PostgreSQL procedure names with their oids
		private static String GetPostgresProceduresOID =
			"select proc.oid as oid, proc.proname as name\r\n" +
			"from pg_proc proc join pg_namespace nsp on nsp.oid = proc.pronamespace\r\n" +
			"where nsp.nspname = ? ";
	}
}
