namespace Quest.Toad.DB2
{
    /// <summary>
    /// Catalog is the default value, so a method that was never set reads as Catalog.
    /// </summary>
    public enum DB2ConnectionMethod
    {
        Catalog,
        FreeForm,
        CustomDefinedConnString,
        // members the DB2 plug-in (055) uses
        GUI = 3,
        ODBCDriver = 4,
    }
}
