/*
 * Typed wrapper over CollectionBase's inner list for ColumnObject items. Add returns the new
 * item's index and IndexOf returns -1 when the item is absent. The indexer getter uses an as cast,
 * so an entry of another type reads as null.
 */
using System.Collections;

namespace Quest.Toad.Oracle.Doe.Partitions
{
	public sealed class ColumnObjectCollection : CollectionBase
{
    public ColumnObjectCollection()
    {
    }

    public ColumnObject this[int index]
    {
        get { return this.List[index] as ColumnObject; }
        set { this.List[index] = value; }
    }

    public int Add(ColumnObject value)
    {
        return (this.List.Add(value));
    }

    public void Remove(ColumnObject value)
    {
        this.List.Remove(value);
    }

    public int IndexOf(ColumnObject value)
    {
        return (this.List.IndexOf(value));
    }

    public void Insert(int index, ColumnObject value)
    {
        this.List.Insert(index, value);
    }
}
}
