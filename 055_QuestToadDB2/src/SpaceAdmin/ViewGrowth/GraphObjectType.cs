namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
    /// <summary>Which growth chart an action applies to.</summary>
    public enum GraphObjectType
    {
        Tablespace,
        Table,
        Index
    }
}
