namespace Quest.Toad.DB2.Testing
{
    /// <summary>
    /// Platform of the current database connection
    /// </summary>
    public enum DB2Type
    {
        /// <summary>
        /// Names the platform a test runs against, so platform-specific steps can be picked.
        /// </summary>
        LUW,
        zOS,
        // names the DB2 plug-in uses
        Cursor,
        IndexedRows,
        Real370,
        RowId,
        TimestampOffset,
        XmlReference,
    }
}
