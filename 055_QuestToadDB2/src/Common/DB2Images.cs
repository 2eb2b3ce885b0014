namespace Quest.Toad.DB2.Common
{
    /// <summary>
    /// Positions of the DB2 node pictures in the application's image list (the same numbers the
    /// nodes set directly, e.g. 80 for a schema, 112 for a tablespace).
    /// </summary>
    public enum DB2Images
    {
        Schema = 80,
        Plan = 102,
        Synonym = 109,
        Table = 111,
        Tablespace = 112,
        UserDefinedType = 232,
        Package = 236,
        BufferPool = 113,
        TablespaceFolder = 117,
        Parameters = 118
    }
}
