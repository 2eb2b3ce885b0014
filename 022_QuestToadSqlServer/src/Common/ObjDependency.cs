namespace Quest.Toad.SqlServer.Common
{
    /// <summary>
    /// Kinds of objects in a dependency list (the ObjectType column of the dependency queries).
    /// </summary>
    public enum ObjDependency : short
    {
        Unknown = 0,
        Table = 1,
        View = 2,
        StoredProc = 3,
        UDF = 4,
        UDDT = 5,
        UDT = 6,
        Assembly = 7,
        Trigger = 8,
        XMLSchemaCollection = 9,
        PartitionScheme = 10,
        PartitionFunction = 11,
        Sequence = 12,
        Synonym = 13
    }
}
