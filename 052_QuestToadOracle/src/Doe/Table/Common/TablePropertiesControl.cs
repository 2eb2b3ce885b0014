/*
 * Declares a handler for table name changes and a callback that returns a list of columns.
 */
namespace Quest.Toad.Oracle.Doe.Table.Common
{
	using Quest.Toad.Forms;
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using Quest.Toad;
	using Quest.Toad.Util;
	using DevExpress.XtraEditors;
	using Quest.Toad.GlobalizedProperties;
	using Quest.Toad.Doe;

	using Quest.Toad.Oracle.Doe.Table.Common;
	using Quest.Toad.Oracle.Doe.Table.Enums;

	#region Delegates

	public delegate void TableNameChangedEventHandler(object source, EventArgs arg);

	/// <summary>
	/// The list is a non-generic ArrayList, so callers must cast its elements.
	/// </summary>
	public delegate System.Collections.ArrayList CreateColumnsListDelegate();

	#endregion
}
