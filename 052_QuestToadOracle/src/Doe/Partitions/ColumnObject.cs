/*
 * Pairs a column name with its data type, both starting empty. ToString returns only the name, so
 * lists and combo boxes holding these objects display column names.
 */
namespace Quest.Toad.Oracle.Doe.Partitions
{
	public sealed class ColumnObject
{
    private string _columnName = "";
    private string _dataType = "";

    public ColumnObject()
    {
    }

    public ColumnObject(string columnName, string dataType)
    {
        _columnName = columnName;
        _dataType = dataType;
    }

    #region Properties

    public string ColumnName
    {
        get { return _columnName; }
        set { _columnName = value; }
    }

    public string DataType
    {
        get { return _dataType; }
        set { _dataType = value; }
    }
    #endregion Properties

    public override string ToString()
    {
        return ColumnName;
    }
}
}
