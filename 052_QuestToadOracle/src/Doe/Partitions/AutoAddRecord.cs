/*
 * Pairs a name with a tablespace name, both starting as empty strings when the parameterless
 * constructor is used.
 */
namespace Quest.Toad.Oracle.Doe.Partitions
{
	public sealed class AutoAddRecord
{
    private string _name = string.Empty;
    private string _tablespace = string.Empty;

    public AutoAddRecord()
    {
    }

    public AutoAddRecord(string name, string tablespace)
    {
        _name = name;
        _tablespace = tablespace;
    }

    #region Properties

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public string TablespaceName
    {
        get { return _tablespace; }
        set { _tablespace = value; }
    }
    #endregion Properties
}
}
