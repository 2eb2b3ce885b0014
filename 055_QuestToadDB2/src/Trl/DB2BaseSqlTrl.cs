/*
 * Gives DB2 SQL-backed items a shared post-query pipeline: when the query finishes, Done reshapes
 * the result table and only then runs the base completion. Subclasses plug in through hooks for
 * direct table edits, maps of column captions and cell values, and hidden columns, and they may
 * supply a control through GetControl. The caption and value maps are generated once for each
 * concrete type and kept in static dictionaries that all instances of that type share.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl {
	/// <summary>
	/// SQL class for Schema objects.
	/// </summary>
	public abstract class DB2BaseSqlTrl : BaseSqlTrl, ITrlShowExtended, ITrlShow {
		/// <summary>
		/// Keyed on the runtime type. A null map from the generator is stored as well, so the
		/// generator is not called again for that type.
		/// </summary>
		private static readonly Dictionary<Type, IDictionary<string, string>> ColumnCaptionsByType =
			new Dictionary<Type, IDictionary<string, string>>();

		private static readonly Dictionary<Type, IDictionary<string, IDictionary<string, string>>> CellValuesByType =
			new Dictionary<Type, IDictionary<string, IDictionary<string, string>>>();

		protected static Dictionary<string, string> DictionaryYesNo { get { return TrlUtil.DictionaryYesNo; } }
		protected static Dictionary<string, string> DictionaryUserGroupRole { get { return TrlUtil.DictionaryUserGroupRole; } }

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DB2BaseSqlTrl" /> class with a TRL that will have a section added
		/// and a single-sheet locking connection.
		/// </summary>
		/// <param name="trl">The trl.</param>
		/// <param name="conn">The conn.</param>
		protected DB2BaseSqlTrl(string trl, IConnection conn)
			: base(trl, conn) {
			// Falls back to the cached SQL for this item only when the base constructor left Sql
			// unset.
			if ( Sql == null ) {
				Sql = TrlSqlCache.GetSql(this);
			}
		}

		protected virtual Control GetControl(Control previous) {
			return null;
		}

		protected virtual void SetColumnCaptions(FastTable table) { }
		protected virtual void ReplaceRowValue(FastTable table) { }

		/// <summary>
		/// Steps run in this order: default column processing, the subclass's per-table hooks, the
		/// cached caption and value maps, hiding, and finally base completion. Because of this
		/// order, the cached value maps act on values that ReplaceRowValue has already changed.
		/// </summary>
		protected override void Done(object sender, EventArgs args) {
			TrlUtil.ProcessDefaultColumns(this);

			SetColumnCaptions(FastTable);
			ReplaceRowValue(FastTable);

			var columnCaptions = GetColumnCaptions();
			if (columnCaptions != null) {
				TrlUtil.SetColumnCaptions(FastTable, columnCaptions);
			}

			var cellValues = GetCellValues();
			if (cellValues != null) {
				TrlUtil.SetCellValues(FastTable, cellValues);
			}

			var hiddenColumns = GetHiddenColumns();
			if (hiddenColumns != null) {
				foreach (var hiddenColumn in hiddenColumns) {
					TrlUtil.HideColumn(FastTable, hiddenColumn);
				}
			}
			base.Done(sender, args);
		}

		/// <summary>
		/// Gets a control suitable for data presentation. Overridden from TrlShow
		/// </summary>
		/// <param name="previous">Optional previously used control for reuse purpose.</param>
		/// <returns>A Control that will be used in the Object Manager.</returns>
		public virtual Control Show(Control previous) {
			// Returns null unless a subclass overrides GetControl.
			Control ret = GetControl(previous);
			return ret;
		}

		Control ITrlShow.Show() {
			return Show(null);
		}

		protected void SetColumnCaptions(IDictionary<string, string> captions) {
			TrlUtil.SetColumnCaptions(FastTable, captions);
		}

		protected void SetCellValues(IDictionary<string, IDictionary<string, string>/*oldValueToNewValueDictionary*/> columnsToProcess) {
			TrlUtil.SetCellValues(FastTable, columnsToProcess);
		}

		protected internal virtual Sql GenerateSql() {
			return null;
		}

		/// <summary>
		/// The result is cached by type, so the first instance's map serves every later instance of
		/// the same class. GenerateColumnCaptions must therefore not depend on per-instance state.
		/// </summary>
		private IDictionary<string, string> GetColumnCaptions() {
			var type = GetType();

			IDictionary<string, string> columnCaptions;
			if (!ColumnCaptionsByType.TryGetValue(type, out columnCaptions)) {
				columnCaptions = GenerateColumnCaptions();
				ColumnCaptionsByType[type] = columnCaptions;
			}

			return columnCaptions;
		}

		protected virtual IDictionary<string, string> GenerateColumnCaptions() {
			return null;
		}

		private IDictionary<string, IDictionary<string, string>> GetCellValues() {
			var type = GetType();

			IDictionary<string, IDictionary<string, string>> cellValues;
			if (!CellValuesByType.TryGetValue(type, out cellValues)) {
				cellValues = GenerateCellValues();
				CellValuesByType[type] = cellValues;
			}

			return cellValues;
		}

		protected virtual IDictionary<string, IDictionary<string, string>> GenerateCellValues() {
			return null;
		}

		protected virtual ICollection<string> GetHiddenColumns() {
			return null;
		}

		/// <summary>
		/// The SQL is named after the concrete type's full name, so each subclass gets its own
		/// name.
		/// </summary>
		protected Sql NewSql(string description, string sql, string database, string version) {
			return new Sql(GetType(), GetType().FullName, description, sql, database, version);
		}
	}
}
