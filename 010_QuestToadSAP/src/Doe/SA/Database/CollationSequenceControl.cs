/*
 * Lets the user pick a collation either through the radio group's first item (the default) or from
 * a read-only grid of fixed collation names. The constructor builds the designer layout and then
 * binds a DataTable to the grid. The radio group's change handler enables the grid only for the
 * second item. CollationSequence reads the choice back: the radio group's text for the first item,
 * or the focused grid row's name for the second. The DataTable column names "name" and
 * "description" must match the grid columns' FieldName values, or the columns show nothing and the
 * getter's lookup fails.
 */
namespace Quest.Toad.SAP.Doe.SA.Database {
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Text;
	using System.Windows.Forms;
	
	using Quest.Toad.SAP.Doe.Base.Controls;
	
	/// <summary>
	/// Represents the collation squence control
	/// </summary>
	public partial class CollationSequenceControl:BaseUserControlWithTrl {
		/// <summary>
		/// Constructor
		/// </summary>
		public CollationSequenceControl() {
			// Must run first, because InitGridControl assigns a DataSource to
			// gridControl_collation, which only exists once this call has created it.
			this.InitializeComponent();
			this.InitGridControl();
		}
		/// <summary>
		/// Gets the user defiend collation
		/// </summary>
		public string CollationSequence {
			get {
				// Index 0 is the default item and -1 means no item is selected; both fall through
				// to the radio group's own Text without looking at the grid.
				if (this.radioGroup_collation.SelectedIndex <= 0) {
					return this.radioGroup_collation.Text;
				}
				// The focused row is used even if the user never clicked a row, so whatever row
				// the grid focused after binding can be returned.
				var rowSelected = this.gridView_collation.FocusedRowHandle;
				// A negative handle means no data row is focused, for example in an empty grid;
				// the caller then gets an empty string instead of an exception.
				if (rowSelected < 0) {
					return string.Empty;
				}
				// The cast holds because the grid is bound to a DataTable, so each row comes from
				// the table's DefaultView as a DataRowView.
				var rowView = (DataRowView) this.gridView_collation.GetRow(rowSelected);
				return rowView["name"].ToString();
			}
		}
		/// <summary>
		/// Initializes the grid control
		/// </summary>
		private void InitGridControl() {
			// The column names here are the keys that the grid's FieldName values and the
			// CollationSequence getter both look up.
			var dtCollation = new DataTable();
			var column = new DataColumn();
			column.Caption = "Name";
			column.ColumnName = "name";
			dtCollation.Columns.Add(column);
			
			column = new DataColumn();
			column.Caption = "Description";
			column.ColumnName = "description";
			dtCollation.Columns.Add(column);
			
			// Rows are added in a fixed order and show in that order unless the user sorts the
			// grid. ISO_BINENG is also among them, so choosing it in the grid returns the same
			// name as the default item.
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "874THAIBIN", "Code Page 874,Windows Thai,ISO8859-11,binary ordering"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "932JPN", "Code Page 932,Japanese Shift-JIS with Microsoft extensions"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "936ZHO", "Code Page 936,Simplified Chinese,PRC GBK"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "949KOR", "Code Page 949,Korean KS C 5601-1987 Encoding,Wansung"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "950ZHO_HK", "Code Page 950,Traditional Chinese,Big 5 Encoding with HKSCS"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "950ZHO_TW", "Code Page 1250,Traditional Chinese,Big 5 Encoding"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1250LATIN2", "Code Page 1250,Windows Latin 2,Central/Eastern European"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1250POL", "Code Page 1250,Windows Latin 2,Polish"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1251CYR", "Code Page 1251,Windows Cyrillic"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1252LATIN1", "Code Page 1252,Windows Latin1,Western"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1252LT1ACC", "Code Page 1252,Windows Specialty Latin 1,Western,accented chars not equal"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1252NOR", "Code Page 1252,Windows Latin 1,Norwegian"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1252SPA", "Code Page 1252,Windows Latin 1, Spanish"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1252SWEFIN", "Code Page 1252,Windows Latin 1,Swedish/Finnish"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1253ELL", "Code Page 1253,Windows Greek,ISO8859-7 with extensions"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1254TRK", "Code Page 1254,Windows Turkish,ISO8859-9 with extensions"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1254TRKALT", "Code Page 1254,Windows Turkish,ISO9959-9 with extensions,I-dot equals I-no-dot"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1255HEB", "Code Page 1255,Windows Hebrew,ISO8859-8 with extensions"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1256ARA", "Code Page 1256,Windows Arabic,ISO-8859-6 with extensions"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "1257LIT", "Code Page 1257,Windows Baltic Rim,Lithuanian"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "EUC_CHINA", "Simplified Chinese,GB 2312-80 Encoding"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "EUC_JAPAN", "Japanese EUC JIS X 0208-1990 and JIS X 0212-1990 Encoding"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "EUC_KOREA", "Code Page 1361,Korean KS C 5601-1992 8-bit Encoding,Johab"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "EUC_TAIWAN", "Code Page 964,EUC_TW Encoding"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "ISO1LATIN1", "ISO8859-1,ISO Latin 1,Western,Latin 1 Ordering"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "ISO9LATIN1", "ISO8859-15,ISO Latin 9,Western,Latin 1 Ordering"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "ISO_1", "ISO8859-1,ISO Latin 1,Western"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "ISO_BINENG", "Binary ordering,English ISO/ASCII 7-bit letter case mappings"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "UCA", "Standard default UCA collation"));
			dtCollation.Rows.Add(this.NewCollationRow(dtCollation, "UTF8BIN", "UTF_8,8-bit multibyte encoding for Unicode,binary ordering"));
			// Binding the table only once here means the list never changes at runtime.
			this.gridControl_collation.DataSource = dtCollation;
		}
		/// <summary>
		/// Creates a new collation row
		/// </summary>
		/// <param name="table">the collations</param>
		/// <param name="name">name of the collation</param>
		/// <param name="description">description of the collation</param>
		/// <returns>new collation row</returns>
		private DataRow NewCollationRow(DataTable table, string name, string description) {
			// NewRow builds a row with the table's schema but leaves it detached; the caller has
			// to add it to Rows.
			var row = table.NewRow();
			row["name"] = name;
			row["description"] = description;
			return row;
		}
		/// <summary>
		/// Enable gridView if "Use the following suppiled collation" is selected
		/// </summary>
		/// <param name="sender">the user control</param>
		/// <param name="e">event object</param>
		private void radioGroup_collation_SelectedIndexChanged(object sender, EventArgs e) {
			// Index 1 is the second radio item, whose value is null, so the grid is only needed
			// for that choice.
			var suppliedCollation = this.radioGroup_collation.SelectedIndex==1;
			// The designer starts the grid disabled, so this handler is the only place that turns
			// it on.
			this.gridControl_collation.Enabled = suppliedCollation;
		}
	}
}
