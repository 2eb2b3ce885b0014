/*
 * Declares a callback that takes an integer progress value for record moves.
 */
namespace Quest.Toad.Oracle.Doe.Table.Columns
{
	delegate void MoveRecordDelegate(int progress);
}
