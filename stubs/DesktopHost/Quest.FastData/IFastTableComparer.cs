// Stand-in for the desktop host's FastData row comparer (sorting, merging): only the members the parts call.
namespace Quest.FastData
{
    public interface IFastTableComparer
    {
        int[] IncludedColumns { get; }
        int CompareValue(int column, object v1, object v2);
        int CompareRow(object[] row1, object[] row2);
        object[] ProcessRow(object[] row);
    }
}
