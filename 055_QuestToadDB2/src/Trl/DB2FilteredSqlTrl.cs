using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl {
	/// <summary>
	/// An abstract base class for SQL gathered with filtering.
	/// </summary>
	public abstract class DB2FilteredSqlTrl : FilteredSqlTrl {
		/// <summary>
		/// Initializes a new instance of the <see cref="T:DB2FilteredSqlTrl" /> class with a completed TRL.
		/// </summary>
		/// <param name="trl">The trl.</param>
		protected DB2FilteredSqlTrl(string trl)
		: base(trl) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DB2FilteredSqlTrl" /> class with a TRL that will have a section added
		/// and a single-sheet locking connection.
		/// </summary>
		/// <param name="trl">The trl.</param>
		/// <param name="conn">The conn.</param>
		protected DB2FilteredSqlTrl(string trl, IConnection conn)
		: base(trl, conn) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DB2FilteredSqlTrl" /> class with a parser that will have a section added
		/// and a single-sheet locking connection.
		/// </summary>
		/// <param name="parser">The parser.</param>
		protected DB2FilteredSqlTrl(ITrlParser parser)
		: base(parser) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DB2FilteredSqlTrl" /> class.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="conn">The conn.</param>
		protected DB2FilteredSqlTrl(ITrlParser parser, IConnection conn)
		: base(parser, conn) {
		}
	}
}
