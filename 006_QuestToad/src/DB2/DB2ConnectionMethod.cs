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
    }
}
