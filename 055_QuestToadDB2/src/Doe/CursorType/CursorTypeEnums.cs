/*
 * Declares cursor result-set kinds and base-object classes, with values counted from 0.
 * RowOfRowType gets 3 and, unlike the rest, has no GlobalizedName text.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.CursorType
{
	public enum ResultSetType
	{
		[GlobalizedName("Generic")]
		Generic,

		[GlobalizedName("Row Type")]
		RowType,

		[GlobalizedName("Anchored Row Type")]
		AnchoredRowType
	}

	public enum BaseObjectClasses
	{
		[GlobalizedName("Row Type Global Variable")]
		RowVariable,

		[GlobalizedName("Row of Table/View")]
		RowOfTableView,

		[GlobalizedName("Row of Cursor Type Global Variable")]
		RowOfCursorType,
		// names the DB2 plug-in uses
		RowOfRowType,
	}

}
