namespace Quest.DataCompare.PL
{
    /// <summary>An object picked for the compare: reading a schema can be limited to these names.</summary>
    public class DatabaseObject
    {
        public DatabaseObject(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
