/*
 * Lists the views and stored procedures of an ODBC connection as one sorted set of query nodes.
 * GenerateData fetches both catalogues over the shared native connection and stores them under two
 * keys in a ListDictionary. GetTrls later reads that cached data and turns each view row and each
 * procedure name into a QueryTrl. The name, description and fixed image indexes describe the list
 * node itself.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Exceptions;
using Quest.Toad.Util;
using Quest.Toad.NativeOdbc;
using System.Collections.Generic;
using System;

namespace Quest.Toad.Odbc.Scheme.QueryList
{
	internal sealed class QueryListTrl : OdbcCachedTrl, ITrlHasColumnList, ITrlImages
	{
		/// <summary>
		/// Keys into the dictionary that GenerateData builds and GetTrls reads, so both sides must
		/// use these same constants.
		/// </summary>
		private const string viewKey = "VIEW";
		private const string procedureKey = "PROC";

		public QueryListTrl(string trl, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(QueryListTrl), trl, null, null), conn)
		{
		}

		public override TrlCollection GetTrls()
		{
			TrlCollection result = new TrlCollection();
			ListDictionary data = Data as ListDictionary;
			// Either key may be missing, for example when GetTables returned null. Each kind is
			// added only if present, so with no data the result is empty.
			if (data != null && data.Contains(viewKey))
			{
				FastTable views = (FastTable)data[viewKey];

				result.AddRange((from dataRow in views.Rows.Cast<FastRow>() select dataRow["TABLE_NAME"].ToString() into viewName select new QueryTrl(Location, viewName, QueryTrl.QueryTypeEnum.View, Connection)).Cast<ITrl>());
			}
			if (data != null && data.Contains(procedureKey))
			{
				IDictionary<string, string> procedures = (IDictionary<string, string>)data[procedureKey];

				result.AddRange((from procedure in procedures select new QueryTrl(Location, procedure.Key, QueryTrl.QueryTypeEnum.Procedure, Connection)).Cast<ITrl>());
			}
			// Views and procedures are sorted together in one list, not grouped by kind.
			result.Sort();
			return result;
		}

		public override int GetTrlCount()
		{
			// The views and procedures GetTrls lists, not the two kinds of them.
			return GetTrls().Count;
		}

		public override string Description
		{
			get { return "List of Queries"; }
		}

		public override string Name
		{
			get { return "Query"; }
		}

		public int ImageIndex
		{
			get { return 197; }
		}

		public int SelectedImageIndex
		{
			get { return 197; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

		protected override object GenerateData
		{
			get
			{
				// Only an OdbcToadConnection gets data. Any other connection yields null, which
				// GetTrls treats as an empty list.
				if (Connection is OdbcToadConnection)
				{
					var result = new System.Collections.Specialized.ListDictionary();
					NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Shared);
					try
					{
						FastTable views = conn.GetTables(null, NativeOdbcConnection.TableTypes.Views);
						if (views != null)
						{
							result.Add(viewKey, views);
						}

						var procedures = conn.GetProcedures(null);
						var procedureList = new Dictionary<string, string>();

						foreach (FastRow dataRow in procedures.Rows)
						{
							// A null or empty PROCEDURE_SCHEM is stored as an empty string.
							// GetTrls reads only the name keys, so the schema value does not reach
							// the QueryTrls.
							String schema = String.Empty;
							if (dataRow["PROCEDURE_SCHEM"] != null && !String.IsNullOrEmpty(dataRow["PROCEDURE_SCHEM"].ToString()))
							{
								schema = dataRow["PROCEDURE_SCHEM"].ToString();
							}
							
							// Procedures that share a name, for example in different schemas,
							// are listed once under that name.
							procedureList[dataRow["PROCEDURE_NAME"].ToString()] = schema;
						}
						result.Add(procedureKey, procedureList);

						return result;
					}
					catch (NativeOdbcException ex)
					{
						// Native ODBC errors are rethrown as DatabaseException, with the
						// connection attached.
						throw new DatabaseException(Global.GetString("ODBC Database Error"), Connection, ex);
					}
					finally
					{
						// Runs after both success and failure: the shared connection is rolled
						// back and then released, so the connection is never left held.
						Connection.RollbackConnection(conn);
						Connection.Release(conn);
					}
				}
				return null;
			}
		}

		public bool HasColumnList
		{
			get
			{
				return true;
			}
		}
	}
}
