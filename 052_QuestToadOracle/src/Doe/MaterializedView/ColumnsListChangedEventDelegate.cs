/*
 * Event handler signature taking a sender and plain EventArgs, returning nothing.
 */
namespace Quest.Toad.Oracle.Doe.MaterializedView
{
    public delegate void ColumnsListChangedEventDelegate(object sender, System.EventArgs e);
}
