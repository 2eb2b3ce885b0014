using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.VersionControl;

namespace Quest.Toad.DB2
{
	/// <summary>
	/// Version control support for DB2: reports the last change stamp of the user objects (tables,
	/// views, routines, triggers, sequences) read from the catalog of LUW or z/OS.
	/// </summary>
	internal class DB2VersionControlExtension : BaseVersionControlExtension
	{
		/// <summary>Rows returned when the stamps are ordered by date (the most recent changes only).</summary>
		private const int LimitRows = 100;

		public DB2VersionControlExtension(IConnection connection)
			: base(connection)
		{
		}

		/// <summary>
		/// When set, GetLastModificationStamps returns the most recently changed objects first and
		/// at most LimitRows of them (for the recent changes list).
		/// </summary>
		public bool EnableOrderByDateAndLimitRows { get; set; }

		private const string LuwStampsSql = @"
SELECT CASE TYPE WHEN 'V' THEN 'VIEW' ELSE 'TABLE' END AS OBJTYPE, TABSCHEMA AS OBJSCHEMA, TABNAME AS OBJNAME, CAST(NULL AS VARCHAR(128)) AS SPECIFICNAME, ALTER_TIME AS CHANGED
FROM SYSCAT.TABLES WHERE TYPE IN ('T', 'V')
UNION ALL
SELECT CASE ROUTINETYPE WHEN 'P' THEN 'PROCEDURE' ELSE 'FUNCTION' END, ROUTINESCHEMA, ROUTINENAME, SPECIFICNAME, ALTER_TIME
FROM SYSCAT.ROUTINES WHERE ROUTINETYPE IN ('P', 'F') AND ORIGIN IN ('Q', 'E')
UNION ALL
SELECT 'TRIGGER', TRIGSCHEMA, TRIGNAME, CAST(NULL AS VARCHAR(128)), CREATE_TIME
FROM SYSCAT.TRIGGERS
UNION ALL
SELECT 'SEQUENCE', SEQSCHEMA, SEQNAME, CAST(NULL AS VARCHAR(128)), ALTER_TIME
FROM SYSCAT.SEQUENCES WHERE SEQTYPE = 'S'";

		private const string ZosStampsSql = @"
SELECT CASE TYPE WHEN 'V' THEN 'VIEW' ELSE 'TABLE' END AS OBJTYPE, CREATOR AS OBJSCHEMA, NAME AS OBJNAME, CAST(NULL AS VARCHAR(128)) AS SPECIFICNAME, ALTEREDTS AS CHANGED
FROM SYSIBM.SYSTABLES WHERE TYPE IN ('T', 'V')
UNION ALL
SELECT CASE ROUTINETYPE WHEN 'P' THEN 'PROCEDURE' ELSE 'FUNCTION' END, SCHEMA, NAME, SPECIFICNAME, ALTEREDTS
FROM SYSIBM.SYSROUTINES WHERE ROUTINETYPE IN ('P', 'F') AND ORIGIN IN ('Q', 'E')
UNION ALL
SELECT 'TRIGGER', SCHEMA, NAME, CAST(NULL AS VARCHAR(128)), CREATEDTS
FROM SYSIBM.SYSTRIGGERS
UNION ALL
SELECT 'SEQUENCE', SCHEMA, NAME, CAST(NULL AS VARCHAR(128)), ALTEREDTS
FROM SYSIBM.SYSSEQUENCES WHERE SEQTYPE = 'S'";

		public override IDictionary<ITrl, DateTime?> GetLastModificationStamps(ITrl scopeTrl)
		{
			Dictionary<ITrl, DateTime?> result = new Dictionary<ITrl, DateTime?>();

			IDbConnection dbc = Connection.DbWithoutTransaction();
			try
			{
				using (IDbCommand comm = dbc.CreateCommand())
				{
					// The union is wrapped in a derived table so that the scope filter and the
					// order apply to all kinds; system schemas are never versioned.
					string sql = "SELECT OBJTYPE, OBJSCHEMA, OBJNAME, SPECIFICNAME, CHANGED FROM (" +
						(Connection.IsZos() ? ZosStampsSql : LuwStampsSql) +
						"\r\n) T WHERE OBJSCHEMA NOT LIKE 'SYS%'";

					if (scopeTrl != null && scopeTrl.Parser != null && scopeTrl.Parser.Type == "SCHEMA")
					{
						sql += " AND OBJSCHEMA = ?";
						IDbDataParameter schema = comm.CreateParameter();
						schema.DbType = DbType.String;
						schema.Value = scopeTrl.Name;
						comm.Parameters.Add(schema);
					}

					if (EnableOrderByDateAndLimitRows)
					{
						sql += " ORDER BY CHANGED DESC FETCH FIRST " + LimitRows + " ROWS ONLY";
					}
					comm.CommandText = sql;

					using (IDataReader reader = comm.ExecuteReader())
					{
						while (reader.Read())
						{
							try
							{
								string type = reader.GetString(0).TrimEnd();
								string schema = reader.GetString(1).TrimEnd();
								string name = reader.GetString(2).TrimEnd();
								string specificName = reader.IsDBNull(3) ? null : reader.GetString(3).TrimEnd();
								DateTime? changed = reader.IsDBNull(4) ? null : (DateTime?)reader.GetDateTime(4);

								// Routines are located by their specific name, with an empty
								// module segment (as TrlFactory builds them).
								string location = Connection.TypeTrl + type + "/" + schema + "/" + name;
								if (specificName != null)
									location += "/" + specificName + "/";

								ITrl trl = TrlScheme.CreateTrl(location, Connection);
								if (trl != null && !result.ContainsKey(trl))
									result.Add(trl, changed);
							}
							catch (Exception ex)
							{
								// A row that cannot be turned into a node is only reported.
								NotificationManager.PreProcessException(ex);
							}
						}
					}
				}
			}
			finally
			{
				Connection.Release(dbc);
			}

			return result;
		}
	}
}
