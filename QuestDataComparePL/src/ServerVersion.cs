namespace Quest.DataCompare.PL
{
    /// <summary>The version a database's server reported when the schema was read.</summary>
    public class ServerVersion
    {
        public string Value { get; set; }

        public override string ToString()
        {
            return Value;
        }
    }
}
