using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl {
	/// <summary>
	/// An abstract base class for SQL-based TRLs.
	/// </summary>
	public abstract class DB2SqlTrl : BaseSqlTrl {
		/// <summary>
		/// Initializes a new instance of the <see cref="T:DB2SqlTrl" /> class with a completed TRL.
		/// </summary>
		/// <param name="trl">The trl.</param>
		protected DB2SqlTrl(string trl)
			: base(trl) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DB2SqlTrl" /> class with a TRL that will have a section added
		/// and a single-sheet locking connection.
		/// </summary>
		/// <param name="trl">The trl.</param>
		/// <param name="conn">The conn.</param>
		protected DB2SqlTrl(string trl, IConnection conn)
			: base(trl, conn) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DB2SqlTrl" /> class with a parser that will have a section added
		/// and a single-sheet locking connection.
		/// </summary>
		/// <param name="parser">The parser.</param>
		protected DB2SqlTrl(ITrlParser parser)
			: base(parser) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DB2SqlTrl" /> class.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="conn">The conn.</param>
		protected DB2SqlTrl(ITrlParser parser, IConnection conn)
			: base(parser, conn) {
		}

		/// <summary>
		/// Maps catalog flag codes "Y"/"N" to localized captions; any other code has no entry and
		/// is left unchanged by a lookup.
		/// </summary>
		protected static readonly Dictionary<string, string> DictionaryYesNo =
			new Dictionary<string, string>
			{                
				{ "Y", GlobalString.Yes },
				{ "N", GlobalString.No }
			};

		/// <summary>
		/// Rewrites cells in place: for each listed column present in the table, a trimmed non-null
		/// cell value found as a key is replaced by the mapped text. Columns absent from the table
		/// and unmatched values are skipped.
		/// </summary>
		protected void ReplaceRowValues(FastTable table, IDictionary<string, IDictionary<string, string>/*Column, Key[Value]*/> columnsToProcess) {
			if (table == null) {
				throw new ArgumentNullException("table");
			}
			if (columnsToProcess == null) {
				throw new ArgumentNullException("columnsToProcess");
			}

			foreach (FastRow row in table.Rows) {
				foreach (KeyValuePair<string, IDictionary<string, string>> columnToProcess2Dictionary in columnsToProcess) {
					string columnToProcess2 = columnToProcess2Dictionary.Key;
					IDictionary<string, string> valueToKeyDictionary = columnToProcess2Dictionary.Value;

					if (table.Columns.Contains(columnToProcess2)) {
						object value = row[columnToProcess2];

						// DBNull and null cells are left as they are, so ToString is never called
						// on them.
						if (!ReferenceEquals(value, DBNull.Value) && value != null) {
							// Trimmed because catalog CHAR columns are blank-padded, e.g. "Y  "
							// must still match "Y".
							string key = value.ToString().Trim();

							string val;
							if (valueToKeyDictionary.TryGetValue(key, out val)) {
								row[columnToProcess2] = val;
							}
						}
					}
				}
			}
		}
	}
}
