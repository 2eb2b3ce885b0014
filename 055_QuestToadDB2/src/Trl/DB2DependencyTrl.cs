/*
 * Base for DB2 dependency lists. It rewrites catalog object-type codes in a result column into
 * readable names and wraps fetched data in a dependency cache.
 */
using System;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl {
	public abstract class DB2DependencyTrl : DependencyTrl {
		protected DB2DependencyTrl(TrlParser parser, IConnection conn) : base(parser, conn) { }
		protected DB2DependencyTrl(TrlParser parser) : base(parser) { }
		protected DB2DependencyTrl(string trl, IConnection conn) : base(trl, conn) { }
		protected DB2DependencyTrl(string trl) : base(trl) { }

		/// <summary>
		/// Uses this item's own connection, which only the X code consults.
		/// </summary>
		protected internal void TranslateDB2ObjectTypeName(FastTable dt, string colName) {
			TranslateDB2ObjectTypeName(dt, colName, Connection);
		}

		/// <summary>
		/// Changes the table in place and does nothing if the column is absent. Each cell is
		/// trimmed before matching, but it keeps its original text when no case matches.
		/// </summary>
		internal static void TranslateDB2ObjectTypeName(FastTable dt, string colName, IConnection connection) {
			if (!dt.Columns.Contains(colName)) {
				return;
			}
			foreach (FastRow row in dt.Rows) {
				string val = row[colName].ToString().Trim();
				// Matching is case-sensitive: "m" gives Module while "M" gives MQ Table, and "v"
				// gives Variable while "V" gives View.
				switch (val) {
				case "A":
					row[colName] = "Alias";
					break;
				case "F":
					row[colName] = "Function";
					break;
				case "N":
					row[colName] = "Nickname";
					break;
				case "O":
					row[colName] = "Privilege";
					break;
				case "I":
					row[colName] = "Index";
					break;
				case "R":
					row[colName] = "Structured Type";
					break;
				case "M":
				case "S":
					row[colName] = "MQ Table";
					break;
				case "X":
					// The same code maps differently by platform: INDEXEXTENSION on an LUW
					// connection and AUXTABLE on any other.
					row[colName] = (connection.IsLuw()) ? "INDEXEXTENSION" : "AUXTABLE";
					break;
				case "T":
					row[colName] = "Table";
					break;
				case "U":
					row[colName] = "Typed Table";
					break;
				case "H":
					row[colName] = "Hierarchy Table";
					break;
				case "G":
					row[colName] = GlobalString.CGTTable;
					break;
				case "V":
					row[colName] = "View";
					break;
				case "W":
					row[colName] = "Typed View";
					break;
				case "P":
					row[colName] = "Procedure";
					break;
				case "K":
					row[colName] = "Package";
					break;
				case "PK":
					row[colName] = "Primary Key";
					break;
				case "FK":
					row[colName] = "Foreign Key";
					break;
				case "CC":
					row[colName] = "Check";
					break;
				case "UC":
					row[colName] = "Unique";
					break;
				case "TS":
					row[colName] = "Tablespace";
					break;
				case "DB":
					row[colName] = "Database";
					break;
				case "SQ":
					row[colName] = "Sequence";
					break;
				case "m":
					row[colName] = "Module";
					break;
				case "C":
					row[colName] = "CLONETABLE";
					break;
				case "v":
					row[colName] = "Variable";
					break;
				default:
					break;
				}
			}

		}

		/// <summary>
		/// Fetched data is wrapped in a dependency cache bound to this item.
		/// </summary>
		protected override object EncapsulateData(object data) {
			return new DB2.LiveCache.DependencyCache(this, data);
		}
	}
}
