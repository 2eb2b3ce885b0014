/*
 * Handler signature like ColumnsListChangedEventDelegate: a sender plus EventArgs, with no return
 * value.
 */
namespace Quest.Toad.Oracle.Doe.MaterializedView
{
    public delegate void QueryChangedEventDelegate(object sender, System.EventArgs e);
}
