/*
 * Kinds of base object for a row type. The first three carry labels and take values 0 to 2, while
 * RowOfRowType follows as 3 with no label.
 */
using System;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Doe.Base;

namespace Quest.Toad.DB2.Doe.RowType
{
	public enum BaseObjectClasses : int
	{
		[GlobalizedNameAttribute( "Row Type Global Variable" )]
		RowVariable,
		[GlobalizedNameAttribute( "Row of Table/View" )]
		RowOfTableView,
		[GlobalizedNameAttribute( "Row of Cursor Type Global Variable" )]
		RowOfCursorType,
		// names the DB2 plug-in uses
		RowOfRowType,
	}
}
